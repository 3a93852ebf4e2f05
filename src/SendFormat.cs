/*
 * Edits up to four send payloads for the owning ComPorts form and hands the result back to it.
 * Slot 0 is the main payload; slots 1 to 3 are extra payloads, each with its own delay, and only
 * slot 1's row is made visible when Interval is on. On load, a trailing CR and/or LF (as text
 * characters or as the hex pairs "0D"/"0A") is stripped from each payload and shown as checkbox
 * state; on Start/Send it is appended again. The constructor keeps the caller's arrays by
 * reference, so edits land in them. Results leave either through DialogResult OK and the public
 * properties, or through a direct SendAction call.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System;
using System.Drawing;

namespace TestView3._0
{
    public class SendFormat : Form
    {
        private bool autoSendValue = false;
        private bool hexModeValue = false;
        private bool isShowDialog = false;
        /// <summary>
        /// Per-slot settings, indexed 0 to 3 to match the control lists below; the constructor
        /// replaces them with the caller's arrays, so those must hold at least four entries.
        /// </summary>
        private bool[] intervalSend = new bool[4];
        private bool[] crCheckedValue = new bool[4];
        private bool[] lfCheckedValue = new bool[4];
        private int[] interval = new int[4];
        private string[] sendData = new string[4];
        /// <summary>
        /// Static delegate that ShowMessageBox marshals through; it is assigned in DataFormat_Load,
        /// so marshalled calls rely on the form having loaded.
        /// </summary>
        private static MessageBoxDelegate _MessageBox = null;
        /// <summary>
        /// Receives crChecked/lfChecked on close, hex mode changes while not modal, and SendAction
        /// when not shown as a dialog.
        /// </summary>
        private ComPorts parentForm = null;
        /// <summary>
        /// Control lists built in DataFormat_Load, each ordered by slot index so one loop variable
        /// addresses a whole row; they stay null until Load runs.
        /// </summary>
        private List<CheckBox> cr_chkbox = null;
        private List<CheckBox> lf_chkbox = null;
        private List<CheckBox> interval_chkbox = null;
        private List<TextBox> interval_tbox = null;
        private List<RichTextBox> data_tbox = null;

        private IContainer components = null;
        private CheckBox autoSendChkBox;
        private Label label2;
        private RichTextBox data0TBox;
        private Button dataFormatSaveBtn;
        private Button dataFormatCancelBtn;
        private CheckBox hexModeChkbox;
        private CheckBox IntervalChkBox;
        private CheckBox CR0ChkBox;
        private CheckBox LF0ChkBox;
        private TextBox intervalTBox;
        private TextBox delay1TBox;
        private CheckBox LF1ChkBox;
        private CheckBox CR1ChkBox;
        private RichTextBox data1TBox;
        private Label delay1msLabel;
        private TextBox delay2TBox;
        private CheckBox LF2ChkBox;
        private CheckBox CR2ChkBox;
        private RichTextBox data2TBox;
        private Label label3;
        private TextBox delay3TBox;
        private CheckBox LF3ChkBox;
        private CheckBox CR3ChkBox;
        private RichTextBox data3TBox;
        private Label label4;
        private Label delay1Label;
        private Label label6;
        private Label label7;
        private CheckBox Enable1ChkBox;
        private CheckBox Enable2ChkBox;
        private CheckBox Enable3ChkBox;

        private delegate void MessageBoxDelegate(string data, string id);

        /// <summary>
        /// isShowDialog selects how results leave: true means the caller reads the properties after
        /// DialogResult OK, false means the Start/Send button calls parentForm.SendAction directly.
        /// </summary>
        public SendFormat(ComPorts comports, bool autosend, bool hexMode, int[] interval, bool[] intervalSend, string[] sendData, bool isShowDialog, bool[] crChecked, bool[] lfChecked)
        {
            parentForm = comports;
            this.autoSendValue = autosend;
            hexModeValue = hexMode;
            this.interval = interval;
            this.intervalSend = intervalSend;
            this.sendData = sendData;
            this.isShowDialog = isShowDialog;
            this.crCheckedValue = crChecked;
            this.lfCheckedValue = lfChecked;
            InitializeComponent();

            // The fixed 494x537 size makes room for the extra rows; 494x224 cuts the form off
            // above slot 2 and slot 3, which sit at y=256 and beyond.
            // IntervalChkBox_CheckedChanged repeats the same switch.
            if (intervalSend[0] == true)
            {
                this.MinimumSize = new Size(494, 537);
                this.MaximumSize = new Size(494, 537);
                this.data1TBox.Visible = true;
                this.Enable1ChkBox.Visible = true;
                this.CR1ChkBox.Visible = true;
                this.LF1ChkBox.Visible = true;
                this.delay1Label.Visible = true;
                this.delay1msLabel.Visible = true;
                this.delay1TBox.Visible = true;
            }
            else
            {
                this.MinimumSize = new Size(494, 224);
                this.MaximumSize = new Size(494, 224);
                this.data1TBox.Visible = false;
                this.Enable1ChkBox.Visible = false;
                this.CR1ChkBox.Visible = false;
                this.LF1ChkBox.Visible = false;
                this.delay1Label.Visible = false;
                this.delay1msLabel.Visible = false;
                this.delay1TBox.Visible = false;
            }
        }

        /// <summary>
        /// The lists and the delegate are built before any Checked value is assigned, because
        /// assigning Checked raises CheckedChanged handlers that index interval_chkbox.
        /// </summary>
        private void DataFormat_Load(object sender, EventArgs e)
        {
            _MessageBox = new MessageBoxDelegate(ShowMessageBox);
            cr_chkbox = new List<CheckBox> { CR0ChkBox, CR1ChkBox, CR2ChkBox, CR3ChkBox };
            lf_chkbox = new List<CheckBox> { LF0ChkBox, LF1ChkBox, LF2ChkBox, LF3ChkBox };
            interval_chkbox = new List<CheckBox> { IntervalChkBox, Enable1ChkBox, Enable2ChkBox, Enable3ChkBox };
            interval_tbox = new List<TextBox> { intervalTBox, delay1TBox, delay2TBox, delay3TBox };
            data_tbox = new List<RichTextBox> { data0TBox, data1TBox, data2TBox, data3TBox };
            // Assigning these can fire autoSendChkBox_CheckedChanged and
            // hexModeChkbox_CheckedChanged, so a non-modal load may already call
            // parentForm.ChangeHexMode here.
            autoSendChkBox.Checked = autoSendValue;
            hexModeChkbox.Checked = hexModeValue;

            for (int i = 0; i < 4; i++)
            {
                cr_chkbox[i].Checked = crCheckedValue[i];
                lf_chkbox[i].Checked = lfCheckedValue[i];
                // Strips one trailing line ending from each payload and ticks the matching boxes,
                // undoing what dataFormatSaveBtn_Click appended. Hex example: "41420D0A" ends in
                // "0A" preceded by "0D", so CR and LF are ticked and "4142" remains; "41420D"
                // ticks only CR. Text example: "AB\r\n" becomes "AB" with both ticked. The
                // stripped value is written back into sendData, which is the caller's array.
                if (hexModeValue == true)
                {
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
                // Setting slot 0's Interval box fires IntervalChkBox_CheckedChanged, and setting
                // boxes 1 to 3 fires their Enable handlers, so row enabling follows from these
                // assignments.
                interval_chkbox[i].Checked = intervalSend[i];
                // intervalValue and sendDataValue return the same interval and sendData arrays
                // used above.
                interval_tbox[i].Text = intervalValue[i] + "";
                data_tbox[i].Text = sendDataValue[i];
            }
            // Button caption: "Start" for repeating sends, "Send" for a single send; AutoSend
            // below also forces "Start".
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

            // With AutoSend on, every slot 0 control is locked.
            if (autoSendChkBox.Checked == true)
            {
                this.intervalTBox.Enabled = false;
                this.data0TBox.Enabled = false;
                this.hexModeChkbox.Enabled = false;
                this.IntervalChkBox.Enabled = false;
                this.CR0ChkBox.Enabled = false;
                this.LF0ChkBox.Enabled = false;
                dataFormatSaveBtn.Text = "Start";
            }

            else
            {
                this.intervalTBox.Enabled = true;
                this.data0TBox.Enabled = true;
                this.hexModeChkbox.Enabled = true;
                this.IntervalChkBox.Enabled = true;
                this.CR0ChkBox.Enabled = true;
                this.LF0ChkBox.Enabled = true;
            }
        }

        /// <summary>
        /// Reading crChecked/lfChecked refreshes their arrays from the checkboxes before the parent
        /// receives them, so box states reach the parent however the form closed.
        /// </summary>
        private void DataFormat_Closed(object sender, EventArgs e)
        {
            parentForm.crChecked = crChecked;
            parentForm.lfChecked = lfChecked;
        }

        /// <summary>
        /// AutoSend locks slot 0 controls and unticks and disables slots 1 to 3; turning it off
        /// unlocks slot 0 and re-enables those boxes only while Interval is ticked, leaving them
        /// unticked.
        /// </summary>
        private void autoSendChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if(autoSendChkBox.Checked == true)
            {
                this.intervalTBox.Enabled = false;
                this.data0TBox.Enabled = false;
                this.hexModeChkbox.Enabled = false;
                this.IntervalChkBox.Enabled = false;
                this.CR0ChkBox.Enabled = false;
                this.LF0ChkBox.Enabled = false;
                dataFormatSaveBtn.Text = "Start";
                for (int i = 1; i < 4; i++)
                {
                    interval_chkbox[i].Enabled = false;
                    interval_chkbox[i].Checked = false;
                }
            }
            else
            {
                this.intervalTBox.Enabled = true;
                this.data0TBox.Enabled = true;
                this.hexModeChkbox.Enabled = true;
                this.IntervalChkBox.Enabled = true;
                this.CR0ChkBox.Enabled = true;
                this.LF0ChkBox.Enabled = true;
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
        /// Shared by all four delay boxes. Text that fails to parse, or any value above 60000, is
        /// replaced by 100 while typing; empty text is left alone so the field can be cleared
        /// before new digits are entered.
        /// </summary>
        private void intervalTBox_TextChanged(object sender, EventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            try
            {
                if (!textbox.Text.Equals(""))
                {
                    if (int.Parse(textbox.Text) > 60000)
                    {
                        if (int.Parse(textbox.Text) < 0)
                        {
                            textbox.Text = 100 + "";
                        }
                        else
                        {
                            textbox.Text = 100 + "";
                        }
                    }
                }
            }

            catch
            {
                textbox.Text = 100 + "";
            }
        }

        /// <summary>
        /// On leaving the box, anything not parsing to 0..60000, including empty text, becomes 100.
        /// </summary>
        private void intervalTBox_LostFocus(object sender, EventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            try
            {
                if (int.Parse(textbox.Text) > 60000 || int.Parse(textbox.Text) < 0)
                {
                    textbox.Text = 100 + "";
                }
            }
            catch
            {
                textbox.Text = 100 + "";
            }
        }

        /// <summary>
        /// Stores the edited values into the shared arrays, appends line endings, then either
        /// closes as a dialog or sends through the parent.
        /// </summary>
        private void dataFormatSaveBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // AutoSend path: values are copied without hex checking or range clamping.
                if (autoSendChkBox.Checked == true)
                {
                    autoSendValue = true;
                    hexModeValue = hexModeChkbox.Checked;
                    for (int i = 0; i < 4 ; i++)
                    {
                        interval[i] = int.Parse(interval_tbox[i].Text);
                        sendData[i] = data_tbox[i].Text;
                        intervalSend[i] = interval_chkbox[i].Checked;
                    }
                }
                else
                {
                    // Manual path: in hex mode, slot 0 and every ticked extra slot must be
                    // non-empty and contain only hex digits, otherwise a message is shown and
                    // nothing is stored or sent. hexModeValue and autoSendValue are already
                    // updated when that early return happens.
                    autoSendValue = false;
                    if (hexModeChkbox.Checked == true)
                    {
                        hexModeValue = true;
                        Regex r = new Regex("^[a-fA-F0-9]+$");
                        if (!r.IsMatch(data_tbox[0].Text))
                        {                            
                            ShowMessageBox("Please enter a HEX Value." ,"HEX Error");
                            return;
                        }
                        for(int i=1; i<4; i++)
                        {
                            if(interval_chkbox[i].Checked == true)
                            {
                                if (!r.IsMatch(data_tbox[i].Text))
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
                        // Delays below 1 or above 60000 are reset to 100 in the box before being
                        // read, e.g. "0" is stored as 100.
                        if (int.Parse(interval_tbox[i].Text) < 1 || int.Parse(interval_tbox[i].Text) > 60000)
                        {
                            interval_tbox[i].Text = 100 + "";
                        }
                        this.intervalSend[i] = interval_chkbox[i].Checked;
                        interval[i] = int.Parse(interval_tbox[i].Text);
                        sendData[i] = data_tbox[i].Text;
                    }
                }
                // Appends to all four slots, ticked or not. Example: hex "4142" with CR and LF
                // ticked becomes "41420D0A"; text "AB" with LF ticked becomes "AB\n".
                // DataFormat_Load strips these again on the next open.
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
                        if (this.cr_chkbox[i].Checked == true)
                        {
                            sendData[i] += "\r";
                        }
                        if (this.lf_chkbox[i].Checked == true)
                        {
                            sendData[i] += "\n";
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

            if(isShowDialog == true)
            {
                // Setting DialogResult on a form shown with ShowDialog closes it and returns OK to
                // the caller.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                parentForm.SendAction(hexModeValue, autoSendValue, interval, sendData, intervalSend);
            }        
        }

        private void dataFormatCancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public bool autoSendChecked
        {
            get
            {
                return autoSendValue;
            }
        }
        public bool hexModeChecked
        {
            get
            {
                return hexModeValue;
            }
        }

        public int[] intervalValue
        {
            get
            {
                return interval;
            }
        }
        public bool[] intervalChecked
        {
            get
            {
                return intervalSend;
            }
        }
        /// <summary>
        /// Copies the current checkbox states into crCheckedValue before returning it; this reads
        /// cr_chkbox, so it needs DataFormat_Load to have run.
        /// </summary>
        public bool[] crChecked
        {
            get
            {
                for (int i = 0; i < 4; i++)
                {
                    crCheckedValue[i] = cr_chkbox[i].Checked;
                }
                return crCheckedValue;
            }
        }

        /// <summary>
        /// Same refresh as crChecked, for the LF boxes.
        /// </summary>
        public bool[] lfChecked
        {
            get
            {
                for (int i = 0; i < 4; i++)
                {
                    lfCheckedValue[i] = lf_chkbox[i].Checked;
                }
                return lfCheckedValue;
            }
        }

        /// <summary>
        /// Only a non-modal form pushes hex mode changes to the parent at once; a modal caller
        /// reads hexModeChecked after OK.
        /// </summary>
        private void hexModeChkbox_CheckedChanged(object sender, EventArgs e)
        {
            if(isShowDialog == false)
            {
                hexModeValue = hexModeChkbox.Checked;
                parentForm.ChangeHexMode(hexModeValue);
            }
        }

        public string[] sendDataValue
        {
            get
            {
                return sendData;
            }
        }

        /// <summary>
        /// Each Enable box switches its whole row together: payload, CR, LF and delay.
        /// </summary>
        private void Enable1ChkBox_CheckedChanged(object sender, EventArgs e)
        {
            data1TBox.Enabled = Enable1ChkBox.Checked;
            CR1ChkBox.Enabled = Enable1ChkBox.Checked;
            LF1ChkBox.Enabled = Enable1ChkBox.Checked;
            delay1TBox.Enabled = Enable1ChkBox.Checked;
        }

        private void Enable2ChkBox_CheckedChanged(object sender, EventArgs e)
        {
            data2TBox.Enabled = Enable2ChkBox.Checked;
            CR2ChkBox.Enabled = Enable2ChkBox.Checked;
            LF2ChkBox.Enabled = Enable2ChkBox.Checked;
            delay2TBox.Enabled = Enable2ChkBox.Checked;
        }

        private void Enable3ChkBox_CheckedChanged(object sender, EventArgs e)
        {
            data3TBox.Enabled = Enable3ChkBox.Checked;
            CR3ChkBox.Enabled = Enable3ChkBox.Checked;
            LF3ChkBox.Enabled = Enable3ChkBox.Checked;
            delay3TBox.Enabled = Enable3ChkBox.Checked;
        }

        /// <summary>
        /// Unticking Interval also unticks slots 1 to 3, which through their Enable handlers
        /// disables their rows.
        /// </summary>
        private void IntervalChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if(IntervalChkBox.Checked == true)
            {
                this.MinimumSize = new Size(494, 537);
                this.MaximumSize = new Size(494, 537);
                this.data1TBox.Visible = true;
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
                this.MinimumSize = new Size(494, 224);
                this.MaximumSize = new Size(494, 224);
                this.data1TBox.Visible = false;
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
        /// Safe to call from any thread: off the UI thread it posts back through BeginInvoke using
        /// the delegate assigned in DataFormat_Load.
        /// </summary>
        public void ShowMessageBox(string data, string id)
        {
            if (InvokeRequired)
            {
                BeginInvoke(_MessageBox, data, id);
            }
            else
            {
                MessageBoxEx.Show(this, data, id);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the handlers. The four delay boxes share the
        /// intervalTBox_TextChanged and intervalTBox_LostFocus handlers, and the rows for slots 1
        /// to 3 start disabled until their Enable box is ticked.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SendFormat));
            this.autoSendChkBox = new CheckBox();
            this.label2 = new Label();
            this.data0TBox = new RichTextBox();
            this.dataFormatSaveBtn = new Button();
            this.dataFormatCancelBtn = new Button();
            this.hexModeChkbox = new CheckBox();
            this.IntervalChkBox = new CheckBox();
            this.CR0ChkBox = new CheckBox();
            this.LF0ChkBox = new CheckBox();
            this.intervalTBox = new TextBox();
            this.delay1TBox = new TextBox();
            this.LF1ChkBox = new CheckBox();
            this.CR1ChkBox = new CheckBox();
            this.data1TBox = new RichTextBox();
            this.delay1msLabel = new Label();
            this.delay2TBox = new TextBox();
            this.LF2ChkBox = new CheckBox();
            this.CR2ChkBox = new CheckBox();
            this.data2TBox = new RichTextBox();
            this.label3 = new Label();
            this.delay3TBox = new TextBox();
            this.LF3ChkBox = new CheckBox();
            this.CR3ChkBox = new CheckBox();
            this.data3TBox = new RichTextBox();
            this.label4 = new Label();
            this.delay1Label = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.Enable1ChkBox = new CheckBox();
            this.Enable2ChkBox = new CheckBox();
            this.Enable3ChkBox = new CheckBox();
            this.SuspendLayout();
            // 
            // autoSendChkBox
            // 
            this.autoSendChkBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.autoSendChkBox.AutoSize = true;
            this.autoSendChkBox.Location = new Point(383, 12);
            this.autoSendChkBox.Name = "autoSendChkBox";
            this.autoSendChkBox.Size = new Size(78, 16);
            this.autoSendChkBox.TabIndex = 0;
            this.autoSendChkBox.Text = "AutoSend";
            this.autoSendChkBox.UseVisualStyleBackColor = true;
            this.autoSendChkBox.CheckedChanged += new EventHandler(this.autoSendChkBox_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(377, 42);
            this.label2.Name = "label2";
            this.label2.Size = new Size(84, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "ms(50~60000)";
            // 
            // data0TBox
            // 
            this.data0TBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.data0TBox.Location = new Point(33, 63);
            this.data0TBox.Name = "data0TBox";
            this.data0TBox.Size = new Size(428, 68);
            this.data0TBox.TabIndex = 4;
            this.data0TBox.Text = "";
            // 
            // dataFormatSaveBtn
            // 
            this.dataFormatSaveBtn.Anchor = AnchorStyles.Bottom;
            this.dataFormatSaveBtn.Location = new Point(152, 463);
            this.dataFormatSaveBtn.Name = "dataFormatSaveBtn";
            this.dataFormatSaveBtn.Size = new Size(75, 23);
            this.dataFormatSaveBtn.TabIndex = 105;
            this.dataFormatSaveBtn.Text = "Start";
            this.dataFormatSaveBtn.UseVisualStyleBackColor = true;
            this.dataFormatSaveBtn.Click += new EventHandler(this.dataFormatSaveBtn_Click);
            // 
            // dataFormatCancelBtn
            // 
            this.dataFormatCancelBtn.Anchor = AnchorStyles.Bottom;
            this.dataFormatCancelBtn.Location = new Point(250, 463);
            this.dataFormatCancelBtn.Name = "dataFormatCancelBtn";
            this.dataFormatCancelBtn.Size = new Size(75, 23);
            this.dataFormatCancelBtn.TabIndex = 106;
            this.dataFormatCancelBtn.Text = "Cancel";
            this.dataFormatCancelBtn.UseVisualStyleBackColor = true;
            this.dataFormatCancelBtn.Click += new EventHandler(this.dataFormatCancelBtn_Click);
            // 
            // hexModeChkbox
            // 
            this.hexModeChkbox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.hexModeChkbox.AutoSize = true;
            this.hexModeChkbox.Location = new Point(295, 12);
            this.hexModeChkbox.Name = "hexModeChkbox";
            this.hexModeChkbox.Size = new Size(82, 16);
            this.hexModeChkbox.TabIndex = 8;
            this.hexModeChkbox.Text = "Hex Mode";
            this.hexModeChkbox.UseVisualStyleBackColor = true;
            this.hexModeChkbox.CheckedChanged += new EventHandler(this.hexModeChkbox_CheckedChanged);
            // 
            // IntervalChkBox
            // 
            this.IntervalChkBox.AutoSize = true;
            this.IntervalChkBox.Location = new Point(254, 41);
            this.IntervalChkBox.Name = "IntervalChkBox";
            this.IntervalChkBox.Size = new Size(64, 16);
            this.IntervalChkBox.TabIndex = 9;
            this.IntervalChkBox.Text = "Interval";
            this.IntervalChkBox.UseVisualStyleBackColor = true;
            this.IntervalChkBox.CheckedChanged += new EventHandler(this.IntervalChkBox_CheckedChanged);
            // 
            // CR0ChkBox
            // 
            this.CR0ChkBox.AutoSize = true;
            this.CR0ChkBox.Location = new Point(66, 41);
            this.CR0ChkBox.Name = "CR0ChkBox";
            this.CR0ChkBox.Size = new Size(78, 16);
            this.CR0ChkBox.TabIndex = 10;
            this.CR0ChkBox.Text = "CR(0x0D)";
            this.CR0ChkBox.UseVisualStyleBackColor = true;
            // 
            // LF0ChkBox
            // 
            this.LF0ChkBox.AutoSize = true;
            this.LF0ChkBox.Location = new Point(146, 41);
            this.LF0ChkBox.Name = "LF0ChkBox";
            this.LF0ChkBox.Size = new Size(75, 16);
            this.LF0ChkBox.TabIndex = 11;
            this.LF0ChkBox.Text = "LF(0x0A)";
            this.LF0ChkBox.UseVisualStyleBackColor = true;
            // 
            // intervalTBox
            // 
            this.intervalTBox.Location = new Point(323, 38);
            this.intervalTBox.MaxLength = 5;
            this.intervalTBox.Name = "intervalTBox";
            this.intervalTBox.Size = new Size(51, 21);
            this.intervalTBox.TabIndex = 12;
            this.intervalTBox.Text = "100";
            this.intervalTBox.TextAlign = HorizontalAlignment.Right;
            this.intervalTBox.TextChanged += new EventHandler(this.intervalTBox_TextChanged);
            this.intervalTBox.LostFocus += new EventHandler(this.intervalTBox_LostFocus);
            // 
            // delay1TBox
            // 
            this.delay1TBox.Enabled = false;
            this.delay1TBox.Location = new Point(323, 151);
            this.delay1TBox.MaxLength = 5;
            this.delay1TBox.Name = "delay1TBox";
            this.delay1TBox.Size = new Size(51, 21);
            this.delay1TBox.TabIndex = 18;
            this.delay1TBox.Text = "100";
            this.delay1TBox.TextAlign = HorizontalAlignment.Right;
            this.delay1TBox.TextChanged += new EventHandler(this.intervalTBox_TextChanged);
            this.delay1TBox.LostFocus += new EventHandler(this.intervalTBox_LostFocus);
            // 
            // LF1ChkBox
            // 
            this.LF1ChkBox.AutoSize = true;
            this.LF1ChkBox.Enabled = false;
            this.LF1ChkBox.Location = new Point(146, 154);
            this.LF1ChkBox.Name = "LF1ChkBox";
            this.LF1ChkBox.Size = new Size(75, 16);
            this.LF1ChkBox.TabIndex = 17;
            this.LF1ChkBox.Text = "LF(0x0A)";
            this.LF1ChkBox.UseVisualStyleBackColor = true;
            // 
            // CR1ChkBox
            // 
            this.CR1ChkBox.AutoSize = true;
            this.CR1ChkBox.Enabled = false;
            this.CR1ChkBox.Location = new Point(66, 154);
            this.CR1ChkBox.Name = "CR1ChkBox";
            this.CR1ChkBox.Size = new Size(78, 16);
            this.CR1ChkBox.TabIndex = 16;
            this.CR1ChkBox.Text = "CR(0x0D)";
            this.CR1ChkBox.UseVisualStyleBackColor = true;
            // 
            // data1TBox
            // 
            this.data1TBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.data1TBox.Enabled = false;
            this.data1TBox.Location = new Point(33, 176);
            this.data1TBox.Name = "data1TBox";
            this.data1TBox.Size = new Size(428, 62);
            this.data1TBox.TabIndex = 14;
            this.data1TBox.Text = "";
            // 
            // delay1msLabel
            // 
            this.delay1msLabel.AutoSize = true;
            this.delay1msLabel.Location = new Point(377, 155);
            this.delay1msLabel.Name = "delay1msLabel";
            this.delay1msLabel.Size = new Size(84, 12);
            this.delay1msLabel.TabIndex = 13;
            this.delay1msLabel.Text = "ms(50~60000)";
            // 
            // delay2TBox
            // 
            this.delay2TBox.Enabled = false;
            this.delay2TBox.Location = new Point(323, 256);
            this.delay2TBox.MaxLength = 5;
            this.delay2TBox.Name = "delay2TBox";
            this.delay2TBox.Size = new Size(51, 21);
            this.delay2TBox.TabIndex = 24;
            this.delay2TBox.Text = "100";
            this.delay2TBox.TextAlign = HorizontalAlignment.Right;
            this.delay2TBox.TextChanged += new EventHandler(this.intervalTBox_TextChanged);
            this.delay2TBox.LostFocus += new EventHandler(this.intervalTBox_LostFocus);
            // 
            // LF2ChkBox
            // 
            this.LF2ChkBox.AutoSize = true;
            this.LF2ChkBox.Enabled = false;
            this.LF2ChkBox.Location = new Point(146, 259);
            this.LF2ChkBox.Name = "LF2ChkBox";
            this.LF2ChkBox.Size = new Size(75, 16);
            this.LF2ChkBox.TabIndex = 23;
            this.LF2ChkBox.Text = "LF(0x0A)";
            this.LF2ChkBox.UseVisualStyleBackColor = true;
            // 
            // CR2ChkBox
            // 
            this.CR2ChkBox.AutoSize = true;
            this.CR2ChkBox.Enabled = false;
            this.CR2ChkBox.Location = new Point(66, 259);
            this.CR2ChkBox.Name = "CR2ChkBox";
            this.CR2ChkBox.Size = new Size(78, 16);
            this.CR2ChkBox.TabIndex = 22;
            this.CR2ChkBox.Text = "CR(0x0D)";
            this.CR2ChkBox.UseVisualStyleBackColor = true;
            // 
            // data2TBox
            // 
            this.data2TBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.data2TBox.Enabled = false;
            this.data2TBox.Location = new Point(33, 281);
            this.data2TBox.Name = "data2TBox";
            this.data2TBox.Size = new Size(428, 62);
            this.data2TBox.TabIndex = 20;
            this.data2TBox.Text = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(377, 260);
            this.label3.Name = "label3";
            this.label3.Size = new Size(84, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "ms(50~60000)";
            // 
            // delay3TBox
            // 
            this.delay3TBox.Enabled = false;
            this.delay3TBox.Location = new Point(323, 361);
            this.delay3TBox.MaxLength = 5;
            this.delay3TBox.Name = "delay3TBox";
            this.delay3TBox.Size = new Size(51, 21);
            this.delay3TBox.TabIndex = 30;
            this.delay3TBox.Text = "100";
            this.delay3TBox.TextAlign = HorizontalAlignment.Right;
            this.delay3TBox.TextChanged += new EventHandler(this.intervalTBox_TextChanged);
            this.delay3TBox.LostFocus += new EventHandler(this.intervalTBox_LostFocus);
            // 
            // LF3ChkBox
            // 
            this.LF3ChkBox.AutoSize = true;
            this.LF3ChkBox.Enabled = false;
            this.LF3ChkBox.Location = new Point(146, 364);
            this.LF3ChkBox.Name = "LF3ChkBox";
            this.LF3ChkBox.Size = new Size(75, 16);
            this.LF3ChkBox.TabIndex = 29;
            this.LF3ChkBox.Text = "LF(0x0A)";
            this.LF3ChkBox.UseVisualStyleBackColor = true;
            // 
            // CR3ChkBox
            // 
            this.CR3ChkBox.AutoSize = true;
            this.CR3ChkBox.Enabled = false;
            this.CR3ChkBox.Location = new Point(66, 364);
            this.CR3ChkBox.Name = "CR3ChkBox";
            this.CR3ChkBox.Size = new Size(78, 16);
            this.CR3ChkBox.TabIndex = 28;
            this.CR3ChkBox.Text = "CR(0x0D)";
            this.CR3ChkBox.UseVisualStyleBackColor = true;
            // 
            // data3TBox
            // 
            this.data3TBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.data3TBox.Enabled = false;
            this.data3TBox.Location = new Point(33, 386);
            this.data3TBox.Name = "data3TBox";
            this.data3TBox.Size = new Size(428, 62);
            this.data3TBox.TabIndex = 26;
            this.data3TBox.Text = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(377, 365);
            this.label4.Name = "label4";
            this.label4.Size = new Size(84, 12);
            this.label4.TabIndex = 25;
            this.label4.Text = "ms(50~60000)";
            // 
            // delay1Label
            // 
            this.delay1Label.AutoSize = true;
            this.delay1Label.Location = new Point(280, 155);
            this.delay1Label.Name = "delay1Label";
            this.delay1Label.Size = new Size(37, 12);
            this.delay1Label.TabIndex = 31;
            this.delay1Label.Text = "Delay";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(280, 260);
            this.label6.Name = "label6";
            this.label6.Size = new Size(37, 12);
            this.label6.TabIndex = 32;
            this.label6.Text = "Delay";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(280, 365);
            this.label7.Name = "label7";
            this.label7.Size = new Size(37, 12);
            this.label7.TabIndex = 33;
            this.label7.Text = "Delay";
            // 
            // Enable1ChkBox
            // 
            this.Enable1ChkBox.AutoSize = true;
            this.Enable1ChkBox.Enabled = false;
            this.Enable1ChkBox.Location = new Point(12, 200);
            this.Enable1ChkBox.Name = "Enable1ChkBox";
            this.Enable1ChkBox.Size = new Size(15, 14);
            this.Enable1ChkBox.TabIndex = 35;
            this.Enable1ChkBox.UseVisualStyleBackColor = true;
            this.Enable1ChkBox.CheckedChanged += new EventHandler(this.Enable1ChkBox_CheckedChanged);
            // 
            // Enable2ChkBox
            // 
            this.Enable2ChkBox.AutoSize = true;
            this.Enable2ChkBox.Enabled = false;
            this.Enable2ChkBox.Location = new Point(12, 305);
            this.Enable2ChkBox.Name = "Enable2ChkBox";
            this.Enable2ChkBox.Size = new Size(15, 14);
            this.Enable2ChkBox.TabIndex = 36;
            this.Enable2ChkBox.UseVisualStyleBackColor = true;
            this.Enable2ChkBox.CheckedChanged += new EventHandler(this.Enable2ChkBox_CheckedChanged);
            // 
            // Enable3ChkBox
            // 
            this.Enable3ChkBox.AutoSize = true;
            this.Enable3ChkBox.Enabled = false;
            this.Enable3ChkBox.Location = new Point(12, 410);
            this.Enable3ChkBox.Name = "Enable3ChkBox";
            this.Enable3ChkBox.Size = new Size(15, 14);
            this.Enable3ChkBox.TabIndex = 37;
            this.Enable3ChkBox.UseVisualStyleBackColor = true;
            this.Enable3ChkBox.CheckedChanged += new EventHandler(this.Enable3ChkBox_CheckedChanged);
            // 
            // SendFormat
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(478, 498);
            this.Controls.Add(this.Enable3ChkBox);
            this.Controls.Add(this.Enable2ChkBox);
            this.Controls.Add(this.Enable1ChkBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.delay1Label);
            this.Controls.Add(this.delay3TBox);
            this.Controls.Add(this.LF3ChkBox);
            this.Controls.Add(this.CR3ChkBox);
            this.Controls.Add(this.data3TBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.delay2TBox);
            this.Controls.Add(this.LF2ChkBox);
            this.Controls.Add(this.CR2ChkBox);
            this.Controls.Add(this.data2TBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.delay1TBox);
            this.Controls.Add(this.LF1ChkBox);
            this.Controls.Add(this.CR1ChkBox);
            this.Controls.Add(this.data1TBox);
            this.Controls.Add(this.delay1msLabel);
            this.Controls.Add(this.intervalTBox);
            this.Controls.Add(this.LF0ChkBox);
            this.Controls.Add(this.CR0ChkBox);
            this.Controls.Add(this.IntervalChkBox);
            this.Controls.Add(this.hexModeChkbox);
            this.Controls.Add(this.dataFormatCancelBtn);
            this.Controls.Add(this.dataFormatSaveBtn);
            this.Controls.Add(this.data0TBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.autoSendChkBox);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendFormat";
            this.Text = "Send Format";
            this.FormClosed += new FormClosedEventHandler(this.DataFormat_Closed);
            this.Load += new EventHandler(this.DataFormat_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
