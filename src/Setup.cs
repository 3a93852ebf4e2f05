/*
 * Serial port settings dialog. It is seeded with the current settings through one of two
 * constructors, fills its combo boxes and check boxes on Load, and hands the user's choices back
 * through PassValue. The first constructor takes the settings as separate values. The second
 * parses a slash-separated summary string and derives a handshake code from the RTS-auto and
 * software-flow flags. Pressing Enter in any input, or clicking OK, sets DialogResult to OK, while
 * Cancel closes the form. PassValue reads the controls at the moment it is called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TestView3._0
{
    public partial class Setup : Form
    {
        /// <summary>
        /// Reused result buffer for PassValue; each read overwrites and returns this same array.
        /// </summary>
        private string[] sendValue = new string[10];

        private int defaultBaudrate;
        private int defaultDatabits;
        private int defaultParity;
        /// <summary>
        /// Handshake code as built by the second constructor: 0 none, 1 software flow only, 2 RTS
        /// auto only, 3 both.
        /// </summary>
        private int defaultHandshake;
        private string defaultStopbits;
        private bool defaultRTSAuto;
        private bool defaultRts;
        private bool defaultDtr;
        private bool sendSWFlow;
        private bool defaultCts;
        private bool defaultDsr;
        private bool defaultReceiveSWFlowcontrol;

        /// <summary>
        /// The combo box items are these strings, so Setup_Load selects a baud rate by matching its
        /// formatted number, e.g. 115200 selects "115200".
        /// </summary>
        private string[] baudRateText = new string[] {
            "300", "600", 
            "1200", "2400", "4800", "9600",
            "19200", "38400", "57600", "115200",
            "230400","460800","921600"
        };

        private string[] dataBitsText = new string[] { "5", "6", "7", "8" };
        
        /// <summary>
        /// Parity is passed around as an index into this array, so the order of its entries
        /// matters.
        /// </summary>
        private string[] parityText = new string[] { "None", "odd", "Even", "Mark", "Space" };
        private string[] stopBitsText = new string[] { "1", "2"};
        /// <summary>
        /// Maps the stop-bits combo index to the value that PassValue returns.
        /// </summary>
        private string[] stopBitsValue = new string[] { "1", "2" };

        private string[] rtsText = new string[] { "Clear", "Set", "Auto" };

        private string[] dtrText = new string[] { "Clear", "Set" };

        public Setup(int defaultBaudrate, int defaultDatabits, int defaultParity,string defaultStopbits,int defaultHandshake,
            bool defaultRts, bool defaultDtr, bool defaultCts, bool defaultDsr ,bool defaultReceiveSWFlowcontrol)
        {
            this.defaultBaudrate = defaultBaudrate;
            this.defaultDatabits = defaultDatabits;
            this.defaultParity = defaultParity;
            this.defaultStopbits = defaultStopbits;
            this.defaultHandshake = defaultHandshake;

            this.defaultRts = defaultRts;
            this.defaultDtr = defaultDtr;

            this.defaultCts = defaultCts;
            this.defaultDsr = defaultDsr;

            this.defaultReceiveSWFlowcontrol = defaultReceiveSWFlowcontrol;

            InitializeComponent();
        }
        public Setup(string info,bool defaultRTSAuto ,bool rtsEnable, bool dtrEnable, bool sendSWFlow,bool receiveCts, bool receiveDsr,bool receiveSWFlowcontrol)
        {
            // Fields are baud/parity/data bits/stop bits; e.g. "9600/None/8/One" gives 9600,
            // parity index 0, 8 data bits and stop bits "1".
            string[] data = info.Split('/');

            defaultBaudrate = int.Parse(data[0]);

            defaultDatabits = int.Parse(data[2]);

            // The match ignores case, so "Odd" matches "odd"; a name not in the list gives -1,
            // which leaves the parity box with no selection.
            defaultParity = Array.FindIndex(parityText, parity => parity.Equals(data[1], StringComparison.OrdinalIgnoreCase));

            // Any stop-bits text other than "One" becomes "2".
            if(data[3].Equals("One"))
            {
                defaultStopbits = "1";
            }
            else
            {
                defaultStopbits = "2";
            }

            // Example: RTS auto with software flow gives 3, and neither gives 0.
            if(defaultRTSAuto)
            {
                if(sendSWFlow)
                {
                    defaultHandshake = 3;
                }
                else
                {
                    defaultHandshake = 2;
                }
            }
            else
            {
                if(sendSWFlow)
                {
                    defaultHandshake = 1;
                }
                else
                {
                    defaultHandshake = 0;
                }

            }

            defaultRts = rtsEnable;
            defaultDtr = dtrEnable;

            defaultCts = receiveCts;
            defaultDsr = receiveDsr;

            defaultReceiveSWFlowcontrol = receiveSWFlowcontrol;

            InitializeComponent();
        }


        private void Setup_Load(object sender, EventArgs e)
        {
            this.baudRateCBox.Items.AddRange(baudRateText);
            this.baudRateCBox.SelectedItem = defaultBaudrate.ToString();

            this.dataBitsCBox.Items.AddRange(dataBitsText);
            this.dataBitsCBox.SelectedItem = defaultDatabits.ToString();

            this.parityCBox.Items.AddRange(parityText);
            this.parityCBox.SelectedIndex = defaultParity;

            this.stopBitsCBox.Items.AddRange(stopBitsText);
            // Stop bits "1" maps to index 0 and "2" maps to index 1.
            this.stopBitsCBox.SelectedIndex = Int16.Parse(defaultStopbits)-1;

            this.rtsCBox.BindingContext = new BindingContext();
            this.rtsCBox.Items.AddRange(rtsText);
            // Codes 2 and 3 both include RTS auto, so they select "Auto" regardless of the plain
            // RTS flag.
            if (defaultHandshake > 1)
            {
                this.rtsCBox.SelectedIndex = 2;
            }
            else
            {
                if (defaultRts)
                {
                    this.rtsCBox.SelectedIndex = 1;
                }
                else
                {
                    this.rtsCBox.SelectedIndex = 0;
                }
            }

            this.dtrCBox.BindingContext = new BindingContext();
            this.dtrCBox.Items.AddRange(dtrText);
            if (defaultDtr)
            {
                this.dtrCBox.SelectedIndex = 1;
            }
            else
            {
                this.dtrCBox.SelectedIndex = 0;
            }

            // The box is set from the handshake code first, but the defaultReceiveSWFlowcontrol
            // block below overwrites it, so that flag decides its final state.
            if(defaultHandshake == 1 || defaultHandshake == 3)
            {
                sendSWFlowChkBox.Checked = true;
            }
            else
            {
                sendSWFlowChkBox.Checked = false;
            }

            if (defaultCts ==  true)
            {
                ctsChkBox.Checked = true;
            }
            else
            {
                ctsChkBox.Checked = false;
            }

            if (defaultDsr == true)
            {
                dsrChkBox.Checked = true;
            }
            else
            {
                dsrChkBox.Checked = false;
            }

            if (defaultReceiveSWFlowcontrol == true)
            {
                sendSWFlowChkBox.Checked = true;
            }
            else
            {
                sendSWFlowChkBox.Checked = false;
            }

        }

        private void OK_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Enter)
            {
                // On a form shown with ShowDialog, setting DialogResult closes it and returns OK
                // to the caller.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Layout: 0 baud text, 1 data bits text, 2 parity index, 3 stop bits "1" or "2", 4 RTS
        /// index (0 Clear, 1 Set, 2 Auto), 5 DTR index, 6 and 9 both the XON/XOFF box, 7 CTS box, 8
        /// DSR box; the flags are "1" or "0".
        /// </summary>
        public string[] PassValue
        {
            get
            {
                sendValue[0] = baudRateCBox.Text;
                sendValue[1] = dataBitsCBox.Text;

                sendValue[2] = parityCBox.SelectedIndex.ToString();

                sendValue[3] = stopBitsValue[stopBitsCBox.SelectedIndex];

                sendValue[4] = rtsCBox.SelectedIndex.ToString();

                sendValue[5] = dtrCBox.SelectedIndex.ToString();

                if (sendSWFlowChkBox.Checked)
                {
                    sendValue[6] = (1).ToString();
                    sendValue[9] = (1).ToString();
                }
                else
                {
                    sendValue[6] = (0).ToString();
                    sendValue[9] = (0).ToString();
                }

                if (ctsChkBox.Checked)
                {
                    sendValue[7] = (1).ToString();
                }
                else
                {
                    sendValue[7] = (0).ToString();
                }

                if (dsrChkBox.Checked)
                {
                    sendValue[8] = (1).ToString();
                }
                else
                {
                    sendValue[8] = (0).ToString();
                }

                return sendValue;
            }
        }

        private void openComPortOkButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void openComPortCancelButton_Click(object sender, EventArgs e)
        {
            // Closing a dialog shown with ShowDialog this way reports DialogResult.Cancel to the
            // caller.
            Close();
        }
    }
}
