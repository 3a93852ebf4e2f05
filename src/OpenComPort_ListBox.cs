/*
 * A dialog that lists serial ports and line settings, lets the user pick one or more ports, and
 * hands the choices back as a string array. On load it builds the port list, falling back twice if
 * a step throws, and fills the combo boxes with defaults, preselecting the baud rate given to the
 * constructor. OK, or Return in any hooked control, sets DialogResult to OK, and the caller then
 * reads PassValue, which samples the controls at that moment. Cancel just closes the form.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using Microsoft.Win32;
using System.Management;


namespace TestView3._0
{
	/// <summary>
	/// Form to open a COM port 
	/// </summary>
	public class OpenComPort_ListBox :  Form
    {
        /// <summary>
        /// Baud rate preselected on load; if its text is not one of baudRateText the box is left
        /// with no selection and PassValue returns an empty baud string.
        /// </summary>
        private int LastBaudrate;

        /// <summary>
        /// Shared result buffer: PassValue fills slots 0 and 8 to 18 and returns this same instance
        /// each time, so slots 1 to 7 stay null.
        /// </summary>
        string[] sendValue = new string[19];
        string[] comPortCountText = new string[] { "0 Ports", "1 Ports", "2 Ports", "4 Ports", "8 Ports", "16 Ports", "24 Ports", "32 Ports", "64 Ports" };
        string[] comPortCountValue = new string[] { "0", "1", "2", "4", "8", "16", "24", "32", "64" };
        string[] baudRateText = new string[] { "300", "600", "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200", "230400", "460800", "921600" };
        string[] dataBitsText = new string[] { "5", "6", "7", "8" };
        /// <summary>
        /// PassValue sends the parity index, not this text, so the order None, odd, Even, Mark,
        /// Space gives 0 to 4, matching the System.IO.Ports.Parity enum values.
        /// </summary>
        string[] parityText = new string[] { "None", "odd", "Even", "Mark", "Space" };
        string[] stopBitsText = new string[] { "1", "2" };
        /// <summary>
        /// Value passed back for each stop-bits index, looked up in PassValue.
        /// </summary>
        string[] stopBitsValue = new string[] { "1", "2" };
        string[] rtsText = new string[] { "Clear", "Set", "Auto" };
        string[] dtrText = new string[] { "Clear", "Set" };

        /// <summary>
        /// Clarify all of the objects to be used in the dialog
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox baudRateCBox;
		private System.Windows.Forms.ComboBox dataBitsCBox;
		private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox stopBitsCBox;
		private System.Windows.Forms.ComboBox parityCBox;
		private System.Windows.Forms.ComboBox dtrCBox;
		private System.Windows.Forms.ComboBox rtsCBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox sendSWFlowChkBox;
		private System.Windows.Forms.CheckBox ctsChkBox;
		private System.Windows.Forms.CheckBox dsrChkBox;
		private System.Windows.Forms.CheckBox connectChkBox;
        private System.Windows.Forms.Button openComPortOkButton;
        private System.Windows.Forms.Button openComPortCancelButton;
        private System.Windows.Forms.ListBox comportListBox;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Constructs the Open Com Port window and initializes any needed objects
        /// </summary>
        public OpenComPort_ListBox(int LastBaudrate)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.LastBaudrate = LastBaudrate;
        }
        private void OpenComPort_Listbox_Load(object sender, EventArgs e)
        {
            //Block resizing
            this.MaximumSize = this.Size;
            // Equal minimum and maximum sizes fix the window at its designed size.
            this.MinimumSize = this.Size;

            try
            {
                String[] comportNames = SerialPort.GetPortNames();

                // Exchange sort on the number after the "COM" prefix, so COM2 comes before COM10
                // (2 < 10), which a plain string sort would reverse; a name whose fourth character
                // onward is not an integer makes int.Parse throw and sends control to the
                // fallback.
                for (int i = 0; i < comportNames.Length; i++)
                {
                    for (int j = i + 1; j < comportNames.Length; j++)
                    {
                        if (int.Parse(comportNames[i].Substring(3)) > int.Parse(comportNames[j].Substring(3)))
                        {
                            String temp = comportNames[j];
                            comportNames[j] = comportNames[i];
                            comportNames[i] = temp;
                        }
                    }
                }

                // WMI lookup of Plug and Play devices in the Ports class, used only to attach a
                // readable caption to each port name.
                ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE PNPClass=\"Ports\"");

                foreach (ManagementObject queryObj in searcher.Get())
                {
                    for (int i = 0; i < comportNames.Length; i++)
                    {
                        // Matching "(COMn)" with the parentheses keeps COM1 from matching a
                        // caption that holds "(COM10)".
                        if (queryObj["Caption"].ToString().IndexOf("(" + comportNames[i] + ")") >= 0)
                        {
                            // The port becomes "COMn: caption"; PassValue cuts at the first ':' to
                            // recover the bare name, and the break lets each device label at most
                            // one port.
                            comportNames[i] += ": " + queryObj["Caption"];
                            break;
                        }
                    }
                }
                searcher.Dispose();
                comportListBox.DataSource = comportNames;
            }

            catch
            {
                try
                {
                    // First fallback: bare names with no captions, ordered by
                    // StringAsNumericComparer.
                    String[] comportNames = SerialPort.GetPortNames();
                    Array.Sort<string>(comportNames, new StringAsNumericComparer());
                    comportListBox.DataSource = comportNames;
                }

                catch
                {
                    // Last fallback when even the port enumeration fails: a fixed list COM1
                    // through COM255.
                    String[] comportNames = new String[255];

                    for (int i = 0; i < comportNames.Length; i++)
                    {
                        comportNames[i] = "COM" + (i + 1).ToString();
                    }

                    comportListBox.DataSource = comportNames;
                }
            }

            //Fill the combo boxes with default values
            baudRateCBox.Items.AddRange(baudRateText);
            baudRateCBox.SelectedItem = LastBaudrate.ToString();

            dataBitsCBox.Items.AddRange(dataBitsText);
            // Index 3 is "8" data bits.
            dataBitsCBox.SelectedIndex = 3;

            parityCBox.Items.AddRange(parityText);
            parityCBox.SelectedIndex = 0;

            stopBitsCBox.Items.AddRange(stopBitsText);
            stopBitsCBox.SelectedIndex = 0;

            //X changing the binding context as not a fancy user object
            rtsCBox.BindingContext = new BindingContext();
            rtsCBox.Items.AddRange(rtsText);
            // Index 1 is "Set".
            rtsCBox.SelectedIndex = 1;

            //X changing the binding context as not a fancy user object
            dtrCBox.BindingContext = new BindingContext();
            dtrCBox.Items.AddRange(dtrText);
            // Index 1 is "Set".
            dtrCBox.SelectedIndex = 1;
        }

        /// <summary>
        /// Event handler for the OK button
        /// </summary>
		private void openComPortOkButton_Click(object sender, EventArgs e)
		{
			// On a modal dialog, setting DialogResult closes the form and returns this value to
			// the caller.
			this.DialogResult = DialogResult.OK;
		}

        /// <summary>
        /// Event handler for when a key is pressed down
        /// </summary>
		private void OK_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// This handler is hooked to the form, the list box, every combo box and every check
			// box, so Return in any of them confirms the dialog.
			if(e.KeyCode == Keys.Return)
			{
				this.DialogResult = DialogResult.OK;
			}
		}

        /// <summary>
        /// Event handler for the cancel button
        /// </summary>
		private void openComPortCancelButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}
        
        /// <summary>
        /// Sends back the array values from the form
        /// </summary>
		public string[] PassValue
		{
			get
			{
				//Returns values: sendvalue[0] = name (required), the rest are optional.
				string concString = "";

				// Joins every selected port with single spaces; for a captioned entry only the
				// text before the first ':' is kept.
				for(int i = 0; i < comportListBox.Items.Count; i++)
				{				
					if(comportListBox.GetSelected(i))
					{
						if(comportListBox.Items[i].ToString().IndexOf(':') >= 0)
						{
							concString += comportListBox.Items[i].ToString().Substring(0, comportListBox.Items[i].ToString().IndexOf(':')) + " ";
						}
						else
						{
							concString += comportListBox.Items[i].ToString() + " ";
						}						
					}
				}

				// Drops the trailing space, so selecting COM1 and COM3 gives "COM1 COM3"; gives an
				// empty string when nothing is selected.
				sendValue[0] = concString.Length > 0 ? concString.Substring(0, concString.Length - 1) : "";
				sendValue[8] = baudRateCBox.Text;
				sendValue[9] = dataBitsCBox.Text;
				// Parity, RTS and DTR are sent as list indices, so reordering parityText, rtsText
				// or dtrText changes the meaning of the values returned.
				sendValue[10] = parityCBox.SelectedIndex.ToString();
				sendValue[11] = stopBitsValue[stopBitsCBox.SelectedIndex];

				sendValue[12] = rtsCBox.SelectedIndex.ToString();
				sendValue[13] = dtrCBox.SelectedIndex.ToString();

				if(sendSWFlowChkBox.Checked)
				{
					// The XON/XOFF box sets slots 14 and 17 to the same value.
					sendValue[14] = (1).ToString();
					sendValue[17] = (1).ToString();
				}
				else
				{
					sendValue[14] = (0).ToString();
					sendValue[17] = (0).ToString();
				}
				if(ctsChkBox.Checked)
				{
					sendValue[15] = (1).ToString();
				}
				else
				{
					sendValue[15] = (0).ToString();
				}
				if(dsrChkBox.Checked)
				{
					sendValue[16] = (1).ToString();
				}
				else
				{
					sendValue[16] = (0).ToString();
				}
				// Slot 18 carries the "Connect On Open" choice, which starts checked.
				if(connectChkBox.Checked)
				{
					sendValue[18] = (1).ToString();
				}
				else
				{
					sendValue[18] = (0).ToString();
				}

				return sendValue;
			}
		}

        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on an explicit Dispose, not from a finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Initialize all of the objects
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenComPort_ListBox));
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.baudRateCBox = new System.Windows.Forms.ComboBox();
            this.dataBitsCBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.stopBitsCBox = new System.Windows.Forms.ComboBox();
            this.parityCBox = new System.Windows.Forms.ComboBox();
            this.dtrCBox = new System.Windows.Forms.ComboBox();
            this.rtsCBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.sendSWFlowChkBox = new System.Windows.Forms.CheckBox();
            this.ctsChkBox = new System.Windows.Forms.CheckBox();
            this.dsrChkBox = new System.Windows.Forms.CheckBox();
            this.connectChkBox = new System.Windows.Forms.CheckBox();
            this.openComPortOkButton = new System.Windows.Forms.Button();
            this.openComPortCancelButton = new System.Windows.Forms.Button();
            this.comportListBox = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(37, 176);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "Baudrate";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(229, 177);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 12);
            this.label4.TabIndex = 11;
            this.label4.Text = "Data Bits";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(222, 207);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "Parity Bits";
            // 
            // baudRateCBox
            // 
            this.baudRateCBox.BackColor = System.Drawing.SystemColors.Window;
            this.baudRateCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudRateCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.baudRateCBox.FormattingEnabled = true;
            this.baudRateCBox.Location = new System.Drawing.Point(98, 172);
            this.baudRateCBox.Name = "baudRateCBox";
            this.baudRateCBox.Size = new System.Drawing.Size(75, 20);
            this.baudRateCBox.TabIndex = 12;
            this.baudRateCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // dataBitsCBox
            // 
            this.dataBitsCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataBitsCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.dataBitsCBox.FormattingEnabled = true;
            this.dataBitsCBox.Location = new System.Drawing.Point(290, 173);
            this.dataBitsCBox.Name = "dataBitsCBox";
            this.dataBitsCBox.Size = new System.Drawing.Size(75, 20);
            this.dataBitsCBox.TabIndex = 13;
            this.dataBitsCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(37, 206);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 12);
            this.label6.TabIndex = 15;
            this.label6.Text = "Stop Bits";
            // 
            // stopBitsCBox
            // 
            this.stopBitsCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stopBitsCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.stopBitsCBox.FormattingEnabled = true;
            this.stopBitsCBox.Location = new System.Drawing.Point(98, 202);
            this.stopBitsCBox.Name = "stopBitsCBox";
            this.stopBitsCBox.Size = new System.Drawing.Size(75, 20);
            this.stopBitsCBox.TabIndex = 14;
            this.stopBitsCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // parityCBox
            // 
            this.parityCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parityCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.parityCBox.FormattingEnabled = true;
            this.parityCBox.Location = new System.Drawing.Point(290, 203);
            this.parityCBox.Name = "parityCBox";
            this.parityCBox.Size = new System.Drawing.Size(75, 20);
            this.parityCBox.TabIndex = 15;
            this.parityCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // dtrCBox
            // 
            this.dtrCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dtrCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.dtrCBox.FormattingEnabled = true;
            this.dtrCBox.Location = new System.Drawing.Point(98, 294);
            this.dtrCBox.Name = "dtrCBox";
            this.dtrCBox.Size = new System.Drawing.Size(48, 20);
            this.dtrCBox.TabIndex = 21;
            this.dtrCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // rtsCBox
            // 
            this.rtsCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rtsCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rtsCBox.FormattingEnabled = true;
            this.rtsCBox.Location = new System.Drawing.Point(98, 263);
            this.rtsCBox.Name = "rtsCBox";
            this.rtsCBox.Size = new System.Drawing.Size(48, 20);
            this.rtsCBox.TabIndex = 20;
            this.rtsCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(66, 298);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 19;
            this.label7.Text = "DTR";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(28, 267);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 18;
            this.label8.Text = "H/W";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(18, 242);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(76, 12);
            this.label9.TabIndex = 22;
            this.label9.Text = "Flow Control";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(66, 267);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 12);
            this.label10.TabIndex = 23;
            this.label10.Text = "RTS";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(221, 267);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 12);
            this.label11.TabIndex = 24;
            this.label11.Text = "S/W";
            // 
            // sendSWFlowChkBox
            // 
            this.sendSWFlowChkBox.AutoSize = true;
            this.sendSWFlowChkBox.Location = new System.Drawing.Point(261, 266);
            this.sendSWFlowChkBox.Name = "sendSWFlowChkBox";
            this.sendSWFlowChkBox.Size = new System.Drawing.Size(87, 16);
            this.sendSWFlowChkBox.TabIndex = 25;
            this.sendSWFlowChkBox.Text = "XON/XOFF";
            this.sendSWFlowChkBox.UseVisualStyleBackColor = true;
            this.sendSWFlowChkBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // ctsChkBox
            // 
            this.ctsChkBox.AutoSize = true;
            this.ctsChkBox.Location = new System.Drawing.Point(156, 266);
            this.ctsChkBox.Name = "ctsChkBox";
            this.ctsChkBox.Size = new System.Drawing.Size(49, 16);
            this.ctsChkBox.TabIndex = 29;
            this.ctsChkBox.Text = "CTS";
            this.ctsChkBox.UseVisualStyleBackColor = true;
            this.ctsChkBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // dsrChkBox
            // 
            this.dsrChkBox.AutoSize = true;
            this.dsrChkBox.Location = new System.Drawing.Point(156, 294);
            this.dsrChkBox.Name = "dsrChkBox";
            this.dsrChkBox.Size = new System.Drawing.Size(48, 16);
            this.dsrChkBox.TabIndex = 30;
            this.dsrChkBox.Text = "DSR";
            this.dsrChkBox.UseVisualStyleBackColor = true;
            this.dsrChkBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // connectChkBox
            // 
            this.connectChkBox.AutoSize = true;
            this.connectChkBox.Checked = true;
            this.connectChkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.connectChkBox.Location = new System.Drawing.Point(36, 338);
            this.connectChkBox.Name = "connectChkBox";
            this.connectChkBox.Size = new System.Drawing.Size(125, 16);
            this.connectChkBox.TabIndex = 32;
            this.connectChkBox.Text = "Connect On Open";
            this.connectChkBox.UseVisualStyleBackColor = true;
            this.connectChkBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // openComPortOkButton
            // 
            this.openComPortOkButton.Location = new System.Drawing.Point(109, 368);
            this.openComPortOkButton.Name = "openComPortOkButton";
            this.openComPortOkButton.Size = new System.Drawing.Size(75, 23);
            this.openComPortOkButton.TabIndex = 33;
            this.openComPortOkButton.Text = "OK";
            this.openComPortOkButton.UseVisualStyleBackColor = true;
            this.openComPortOkButton.Click += new System.EventHandler(this.openComPortOkButton_Click);
            // 
            // openComPortCancelButton
            // 
            this.openComPortCancelButton.Location = new System.Drawing.Point(219, 368);
            this.openComPortCancelButton.Name = "openComPortCancelButton";
            this.openComPortCancelButton.Size = new System.Drawing.Size(75, 23);
            this.openComPortCancelButton.TabIndex = 34;
            this.openComPortCancelButton.Text = "Cancel";
            this.openComPortCancelButton.UseVisualStyleBackColor = true;
            this.openComPortCancelButton.Click += new System.EventHandler(this.openComPortCancelButton_Click);
            // 
            // comportListBox
            // 
            this.comportListBox.FormattingEnabled = true;
            this.comportListBox.ItemHeight = 12;
            this.comportListBox.Location = new System.Drawing.Point(28, 39);
            this.comportListBox.Name = "comportListBox";
            this.comportListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.comportListBox.Size = new System.Drawing.Size(337, 124);
            this.comportListBox.TabIndex = 11;
            this.comportListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 12);
            this.label1.TabIndex = 35;
            this.label1.Text = "COM Port";
            // 
            // OpenComPort_ListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 415);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comportListBox);
            this.Controls.Add(this.openComPortCancelButton);
            this.Controls.Add(this.openComPortOkButton);
            this.Controls.Add(this.connectChkBox);
            this.Controls.Add(this.dsrChkBox);
            this.Controls.Add(this.ctsChkBox);
            this.Controls.Add(this.sendSWFlowChkBox);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.dtrCBox);
            this.Controls.Add(this.rtsCBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.stopBitsCBox);
            this.Controls.Add(this.parityCBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.dataBitsCBox);
            this.Controls.Add(this.baudRateCBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenComPort_ListBox";
            this.Text = "Open COM Port";
            this.Load += new System.EventHandler(this.OpenComPort_Listbox_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
