/*
 * Configures up to four socket rows, each with a type, a remote IPv4 address, a local port, a
 * remote port and a port count, plus a connect-on-open flag. Load fills the drop-downs. OK checks
 * every row whose type is not None. The caller then reads the choices through PassValue as one
 * flat string array.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace TestView3._0
{
    /// <summary>
    /// Form to open up to four rows of TCP/UDP ports
    /// </summary>
    public partial class OpenTCPUDPPort : Form
    {
        /// <summary>
        /// Twenty-one slots: five for each of the four rows, then the connect flag at index 20.
        /// </summary>
        string[] sendValue = new string[21];
        string[] typeText = new string[] { "None", "TCP Client", "TCP Server", "UDP" };
        string[] portCountText = new string[] { "0 Ports", "1 Ports", "2 Ports", "4 Ports", "8 Ports", "16 Ports", "24 Ports", "32 Ports", "64 Ports" };
        /// <summary>
        /// Matches portCountText by position, so the selected index picks the number string; index
        /// 3 gives "4".
        /// </summary>
        string[] portCountValue = new string[] { "0", "1", "2", "4", "8", "16", "24", "32", "64" };

        public OpenTCPUDPPort()
        {
            InitializeComponent();
        }

        private void OpenTCPUDPPort_Load(object sender, EventArgs e)
        {
            //Block resizing
            this.MaximumSize = this.Size;
            this.MinimumSize = this.Size;

            for (int j = 0; j < 4; j++)
            {
                typeCBox[j].Items.AddRange(typeText);
                typeCBox[j].SelectedIndex = 0;
                countCBox[j].Items.AddRange(portCountText);
                // Index 1 is "1 Ports", so each row starts with type None and one port.
                countCBox[j].SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Event handler for the OK button: every row in use needs an IPv4 address
        /// </summary>
        private void openTCPUDPPortOkButton_Click(object sender, EventArgs e)
        {
            for (int j = 0; j < 4; j++)
            {
                IPAddress address;
                // The four-part check rejects short forms that TryParse accepts, such as "10.1",
                // which parses as 10.0.0.1. The family check rejects IPv6 text.
                if (typeCBox[j].SelectedIndex != 0 && (remoteIPTBox[j].Text.Split('.').Length != 4
                    || !IPAddress.TryParse(remoteIPTBox[j].Text, out address) || address.AddressFamily != AddressFamily.InterNetwork))
                {
                    _ = MessageBoxEx.Show(this, "Please enter an IPv4 address.", "IP Error");
                    remoteIPTBox[j].Focus();
                    // Returns at the first bad row without setting DialogResult, so the dialog
                    // stays open.
                    return;
                }
            }
            this.DialogResult = DialogResult.OK;
        }

        private void openTCPUDPPortCancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Sends back the array values from the form: five a row, then connect on open
        /// </summary>
        public string[] PassValue
        {
            get
            {
                for (int j = 0; j < 4; j++)
                {
                    // Row j fills indexes j*5 to j*5+4 with type, remote IP, local port, remote
                    // port and count value; row 2 starts at index 10.
                    sendValue[j * 5] = typeCBox[j].Text;
                    sendValue[j * 5 + 1] = remoteIPTBox[j].Text;
                    sendValue[j * 5 + 2] = localPortNumBox[j].Value.ToString();
                    sendValue[j * 5 + 3] = remotePortNumBox[j].Value.ToString();
                    sendValue[j * 5 + 4] = portCountValue[countCBox[j].SelectedIndex];
                }
                sendValue[20] = connectChkBox.Checked ? "1" : "0";
                return sendValue;
            }
        }
    }
}
