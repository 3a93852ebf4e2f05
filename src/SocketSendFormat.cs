/*
 * Lets the user edit up to four socket send slots, each with a data string, optional CR/LF suffix
 * and a delay, and hands the result to the owning SocketPorts form. The constructor takes the
 * caller's current settings, and the Load handler copies them into the controls. It also strips
 * any trailing CR/LF from the data and turns it into the CR and LF checkboxes, in hex ("0D"/"0A")
 * or text ('\r'/'\n') form. The Start/Send button reverses this: it validates, appends the
 * suffixes again and calls SendAction. Checkbox handlers keep the enabled state and window height
 * in step with the AutoSend, Interval and per-slot Enable choices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TestView3._0
{
    public partial class SocketSendFormat : Form
    {
        /// <summary>
        /// Settings shared by Load, the save click and the public read-only properties; each array
        /// is indexed by slot 0 to 3.
        /// </summary>
        private bool autoSendValue = false;
        private bool hexModeValue = false;
        private int[] interval = new int[4];
        private bool[] intervalSend = new bool[] { false, false, false, false };
        private string[] sendData = new string[4];
        /// <summary>
        /// Static so one delegate instance is reused by ShowMessageBox when it marshals to the UI
        /// thread; it is assigned in the Load handler.
        /// </summary>
        private static MessageBoxDelegate _MessageBox;
        private SocketPorts parentForm;
        /// <summary>
        /// The five lists put the per-slot controls in slot order, so index i in each list refers
        /// to the same row; they are built in Load.
        /// </summary>
        private List<CheckBox> cr_chkbox;
        private List<CheckBox> lf_chkbox;
        private List<CheckBox> interval_chkbox;
        private List<TextBox> interval_tbox;
        private List<RichTextBox> data_tbox;

        /// <summary>
        /// The array arguments are stored by reference, not copied, so the trimming done in Load
        /// and the values written on save change the caller's arrays directly.
        /// </summary>
        public SocketSendFormat(SocketPorts socketPorts, bool autosend, bool hexMode, int[] interval, bool[] intervalSend, string[] sendData)
        {
            parentForm = socketPorts;
            autoSendValue = autosend;
            hexModeValue = hexMode;
            this.interval = interval;
            this.intervalSend = intervalSend;
            this.sendData = sendData;

            InitializeComponent();
            // Slot 0's interval flag picks the starting height: 537 shows all four rows, 224 shows
            // only slot 0; rows 2 and 3 sit at y 281 and below, so only row 1 is hidden
            // explicitly.
            if (intervalSend[0] == true)
            {
                this.MinimumSize = new System.Drawing.Size(494, 537);
                this.MaximumSize = new System.Drawing.Size(494, 537);
                data1TBox.Visible = true;
                this.Enable1ChkBox.Visible = true;
                this.CR1ChkBox.Visible = true;
                this.LF1ChkBox.Visible = true;
                this.delay1Label.Visible = true;
                this.delay1msLabel.Visible = true;
                this.delay1TBox.Visible = true;
            }
            else
            {
                this.MinimumSize = new System.Drawing.Size(494, 224);
                this.MaximumSize = new System.Drawing.Size(494, 224);
                data1TBox.Visible = false;
                this.Enable1ChkBox.Visible = false;
                this.CR1ChkBox.Visible = false;
                this.LF1ChkBox.Visible = false;
                this.delay1Label.Visible = false;
                this.delay1msLabel.Visible = false;
                this.delay1TBox.Visible = false;
            }
        }

        private void SocketSendFormat_Load(object sender, EventArgs e)
        {
            _MessageBox = ShowMessageBox;

            // The lists must exist before the Checked assignments below, because those raise
            // CheckedChanged handlers that index interval_chkbox.
            cr_chkbox = new List<CheckBox>() { CR0ChkBox, CR1ChkBox, CR2ChkBox, CR3ChkBox };
            lf_chkbox = new List<CheckBox>() { LF0ChkBox, LF1ChkBox, LF2ChkBox, LF3ChkBox };
            interval_chkbox = new List<CheckBox>() { IntervalChkBox, Enable1ChkBox, Enable2ChkBox, Enable3ChkBox };
            interval_tbox = new List<TextBox>() { intervalTBox, delay1TBox, delay2TBox, delay3TBox };
            data_tbox = new List<RichTextBox>() { data0TBox, data1TBox, data2TBox, data3TBox };

            // Setting hexModeChkbox.Checked here raises hexModeChkbox_CheckedChanged when the
            // value differs from the designer default, so the parent is told the mode during load.
            autoSendChkBox.Checked = autoSendValue;
            hexModeChkbox.Checked = hexModeValue;
            for (int i = 0; i < 4; i++)
            {
                // Suffix detection follows the stored mode. In hex, "41420D0A" ends in "0A"
                // preceded by "0D", so both boxes are checked and the data becomes "4142";
                // "41420D" checks only CR.
                if (hexModeValue == true)
                {
                    // The length guards keep Substring in range for short strings; an empty string
                    // matches nothing and is left unchanged.
                    if (sendData[i].Length >= 2 && sendData[i].Substring(sendData[i].Length - 2, 2).Equals("0A"))
                    {
                        if (sendData[i].Length >= 4 && sendData[i].Substring(sendData[i].Length - 4, 2).Equals("0D"))
                        {
                            cr_chkbox[i].Checked = true;
                            lf_chkbox[i].Checked = true;
                            sendData[i] = sendData[i].Substring(0, sendData[i].Length - 4);
                        }
                        else
                        {
                            lf_chkbox[i].Checked = true;
                            sendData[i] = sendData[i].Substring(0, sendData[i].Length - 2);
                        }
                    }
                    else if (sendData[i].Length >= 2 && sendData[i].Substring(sendData[i].Length - 2, 2).Equals("0D"))
                    {
                        cr_chkbox[i].Checked = true;
                        sendData[i] = sendData[i].Substring(0, sendData[i].Length - 2);
                    }
                }
                else
                {
                    // Text mode does the same with characters: "AB\r\n" checks CR and LF and
                    // leaves "AB"; a lone trailing '\r' checks only CR.
                    if (sendData[i].Length >= 1 && sendData[i][sendData[i].Length - 1].Equals('\n'))
                    {
                        if (sendData[i].Length >= 2 && sendData[i][sendData[i].Length - 2].Equals('\r'))
                        {
                            cr_chkbox[i].Checked = true;
                            lf_chkbox[i].Checked = true;
                            sendData[i] = sendData[i].Substring(0, sendData[i].Length - 2);
                        }
                        else
                        {
                            lf_chkbox[i].Checked = true;
                            sendData[i] = sendData[i].Substring(0, sendData[i].Length - 1);
                        }
                    }
                    else if (sendData[i].Length >= 1 && sendData[i][sendData[i].Length - 1].Equals('\r'))
                    {
                        cr_chkbox[i].Checked = true;
                        sendData[i] = sendData[i].Substring(0, sendData[i].Length - 1);
                    }
                }

                // Checking an Enable box here fires its handler, which enables that row's data,
                // CR, LF and delay controls.
                interval_chkbox[i].Checked = intervalSend[i];
                // intervalValue and sendDataValue return the same arrays as interval and sendData,
                // so the text shown is the trimmed data from above.
                interval_tbox[i].Text = intervalValue[i].ToString();
                data_tbox[i].Text = sendDataValue[i];
            }

            if (IntervalChkBox.Checked == true)
            {
                intervalTBox.Enabled = true;
                dataFormatSaveBtn.Text = "Start";
            }
            else
            {
                intervalTBox.Enabled = false;
                dataFormatSaveBtn.Text = "Send";
            }
            // Runs after the Interval block, so when AutoSend is on the button reads "Start"
            // whatever the Interval choice set.
            if (autoSendChkBox.Checked == true)
            {
                intervalTBox.Enabled = false;
                data0TBox.Enabled = false;
                hexModeChkbox.Enabled = false;
                IntervalChkBox.Enabled = false;
                CR0ChkBox.Enabled = false;
                LF0ChkBox.Enabled = false;
                dataFormatSaveBtn.Text = "Start";
            }
            else
            {
                intervalTBox.Enabled = true;
                data0TBox.Enabled = true;
                hexModeChkbox.Enabled = true;
                IntervalChkBox.Enabled = true;
                CR0ChkBox.Enabled = true;
                LF0ChkBox.Enabled = true;
            }
        }

        /// <summary>
        /// AutoSend locks the slot 0 controls. It also unchecks and disables the Enable boxes of
        /// slots 1 to 3, and their handlers then disable those rows. Turning it off re-enables the
        /// Enable boxes only when the Interval box is checked.
        /// </summary>
        private void autoSendChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (autoSendChkBox.Checked == true)
            {
                intervalTBox.Enabled = false;
                data0TBox.Enabled = false;
                hexModeChkbox.Enabled = false;
                IntervalChkBox.Enabled = false;
                for (int i = 1; i < 4; i++)
                {
                    interval_chkbox[i].Enabled = false;
                    interval_chkbox[i].Checked = false;
                }
                CR0ChkBox.Enabled = false;
                LF0ChkBox.Enabled = false;
                dataFormatSaveBtn.Text = "Start";
            }
            else
            {
                intervalTBox.Enabled = true;
                data0TBox.Enabled = true;
                hexModeChkbox.Enabled = true;
                IntervalChkBox.Enabled = true;
                CR0ChkBox.Enabled = true;
                LF0ChkBox.Enabled = true;
                if (interval_chkbox[0].Checked == true)
                {
                    for (int i = 1; i < 4; i++)
                    {
                        interval_chkbox[i].Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Validates while typing. Empty text is allowed so the box can be cleared. Any text
        /// int.Parse rejects, or a value above 60000, is replaced with "100". A negative number
        /// such as "-5" passes here and is caught on LostFocus.
        /// </summary>
        private void intervalTBox_TextChanged(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            try
            {
                if (!t.Text.Equals(""))
                {
                    if (int.Parse(t.Text) > 60000)
                    {
                        t.Text = 100.ToString();
                    }
                }
            }
            catch
            {
                t.Text = 100.ToString();
            }
        }

        /// <summary>
        /// Validates again when focus leaves: empty or unparsable text, values above 60000 and
        /// negative values all become "100".
        /// </summary>
        private void intervalTBox_LostFocus(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            try
            {
                if (int.Parse(t.Text) > 60000)
                {
                    t.Text = 100.ToString();
                }
                else if (int.Parse(t.Text) < 0)
                {
                    t.Text = 100.ToString();
                }
            }
            catch
            {
                t.Text = 100.ToString();
            }
        }

        /// <summary>
        /// With AutoSend on, all four slots are copied as typed with no hex or range check.
        /// Otherwise, in hex mode, slot 0 and each enabled later slot must match the hex pattern;
        /// the pattern needs at least one character, so empty data is rejected. Delays outside 1 to
        /// 60000 are reset to 100 before storing.
        /// </summary>
        private void dataFormatSaveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                if (autoSendChkBox.Checked == true)
                {
                    autoSendValue = true;
                    hexModeValue = hexModeChkbox.Checked;
                    for (int i = 0; i < 4; i++)
                    {
                        interval[i] = int.Parse(interval_tbox[i].Text);
                        sendData[i] = data_tbox[i].Text;
                        intervalSend[i] = interval_chkbox[i].Checked;
                    }
                }
                else
                {
                    autoSendValue = false;
                    if (hexModeChkbox.Checked == true)
                    {
                        hexModeValue = true;
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[a-fA-F0-9]+$");
                        if (!regex.IsMatch(data_tbox[0].Text))
                        {
                            ShowMessageBox("Please enter a HEX Value.", "HEX Error");
                            // Returning here skips SendAction; hexModeValue and autoSendValue have
                            // already been updated.
                            return;
                        }
                        for (int i = 1; i < 4; i++)
                        {
                            if (interval_chkbox[i].Checked == true)
                            {
                                if (!regex.IsMatch(data_tbox[i].Text))
                                {
                                    ShowMessageBox("Please enter a HEX Value.", "HEX Error");
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        hexModeValue = false;
                    }

                    for (int i = 0; i < 4; i++)
                    {
                        if (int.Parse(interval_tbox[i].Text) < 1 || int.Parse(interval_tbox[i].Text) > 60000)
                        {
                            interval_tbox[i].Text = 100.ToString();
                        }
                        intervalSend[i] = interval_chkbox[i].Checked;
                        interval[i] = int.Parse(interval_tbox[i].Text);
                        sendData[i] = data_tbox[i].Text;
                    }
                }

                // CR and LF are appended for every slot whose box is checked, enabled or not. In
                // hex mode "4142" with both boxes checked becomes "41420D0A", the form that Load
                // strips again.
                if (hexModeChkbox.Checked == true)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (cr_chkbox[i].Checked == true)
                        {
                            sendData[i] += "0D";
                        }
                        if (lf_chkbox[i].Checked == true)
                        {
                            sendData[i] += "0A";
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (cr_chkbox[i].Checked == true)
                        {
                            sendData[i] += '\r';
                        }
                        if (lf_chkbox[i].Checked == true)
                        {
                            sendData[i] += '\n';
                        }
                    }
                }
            }
            catch
            {
                for (int i = 0; i < 4; i++)
                {
                    interval[i] = 100;
                }
            }

            parentForm.SendAction(hexModeValue, autoSendValue, interval, sendData, intervalSend);
            // A one-off send (no AutoSend, slot 0 interval off) leaves the form open so the user
            // can send again.
            if (autoSendValue == true || intervalSend[0] == true)
            {
                this.Close();
            }
        }

        private void dataFormatCancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void IntervalChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (IntervalChkBox.Checked == true)
            {
                this.MinimumSize = new System.Drawing.Size(494, 537);
                this.MaximumSize = new System.Drawing.Size(494, 537);
                data1TBox.Visible = true;
                this.Enable1ChkBox.Visible = true;
                this.CR1ChkBox.Visible = true;
                this.LF1ChkBox.Visible = true;
                this.delay1Label.Visible = true;
                this.delay1msLabel.Visible = true;
                this.delay1TBox.Visible = true;
                intervalTBox.Enabled = true;
                dataFormatSaveBtn.Text = "Start";
                for (int i = 1; i < 4; i++)
                {
                    interval_chkbox[i].Enabled = true;
                }
            }
            else
            {
                this.MinimumSize = new System.Drawing.Size(494, 224);
                this.MaximumSize = new System.Drawing.Size(494, 224);
                data1TBox.Visible = false;
                this.Enable1ChkBox.Visible = false;
                this.CR1ChkBox.Visible = false;
                this.LF1ChkBox.Visible = false;
                this.delay1Label.Visible = false;
                this.delay1msLabel.Visible = false;
                this.delay1TBox.Visible = false;
                intervalTBox.Enabled = false;
                dataFormatSaveBtn.Text = "Send";
                for (int i = 1; i < 4; i++)
                {
                    interval_chkbox[i].Checked = false;
                    interval_chkbox[i].Enabled = false;
                }
            }
        }

        /// <summary>
        /// These read-only properties expose the stored values, and the arrays are the same
        /// instances passed to the constructor.
        /// </summary>
        public bool autoSendChecked { get { return autoSendValue; } }

        public bool hexModeChecked { get { return hexModeValue; } }

        public int[] intervalValue { get { return interval; } }

        public bool[] intervalChecked { get { return intervalSend; } }

        /// <summary>
        /// The parent is told about the mode change at once, before Start/Send is pressed.
        /// </summary>
        private void hexModeChkbox_CheckedChanged(object sender, EventArgs e)
        {
            hexModeValue = hexModeChkbox.Checked;
            parentForm.ChangeHexMode(hexModeValue);
        }

        public string[] sendDataValue { get { return sendData; } }

        /// <summary>
        /// Each Enable box switches its row's data box, CR, LF and delay controls together; the
        /// three handlers differ only in the row they touch.
        /// </summary>
        private void Enable1ChkBox_CheckedChanged(object sender, EventArgs e)
        {
            data1TBox.Enabled = Enable1ChkBox.Checked;
            this.CR1ChkBox.Enabled = Enable1ChkBox.Checked;
            this.LF1ChkBox.Enabled = Enable1ChkBox.Checked;
            this.delay1TBox.Enabled = Enable1ChkBox.Checked;
        }

        private void Enable2ChkBox_CheckedChanged(object sender, EventArgs e)
        {
            data2TBox.Enabled = Enable2ChkBox.Checked;
            this.CR2ChkBox.Enabled = Enable2ChkBox.Checked;
            this.LF2ChkBox.Enabled = Enable2ChkBox.Checked;
            this.delay2TBox.Enabled = Enable2ChkBox.Checked;
        }

        private void Enable3ChkBox_CheckedChanged(object sender, EventArgs e)
        {
            data3TBox.Enabled = Enable3ChkBox.Checked;
            this.CR3ChkBox.Enabled = Enable3ChkBox.Checked;
            this.LF3ChkBox.Enabled = Enable3ChkBox.Checked;
            this.delay3TBox.Enabled = Enable3ChkBox.Checked;
        }

        /// <summary>
        /// When called off the UI thread, the call is posted with BeginInvoke and returns before
        /// the box is shown; on the UI thread it shows the box directly, owned by this form.
        /// </summary>
        public void ShowMessageBox(string data, string id)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(_MessageBox, new object[] { data, id });
                return;
            }
            MessageBoxEx.Show(this, data, id);
        }
        private delegate void MessageBoxDelegate(string data, string id);

    }
}
