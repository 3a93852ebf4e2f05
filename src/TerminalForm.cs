/*
 * A terminal window for one serial port: keys typed into its text box go out of the port as raw
 * bytes, F1 to F12 send the main form's macros, and WriteTextBox appends incoming text from any
 * thread. Each byte written is added to the shared send counter at this window's index.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace TestView3._0
{
    public partial class TerminalForm : Form
    {
        delegate void WriteTextBoxDelegate(string text);

        private Form1 mainForm;
        private SerialPort serialPort;
        protected int index;
        private WriteTextBoxDelegate _WriteTextBox;

        /// <summary>
        /// Chains to the protected constructor first, so the window and its title exist before the
        /// port is stored; a subclass calling the protected constructor directly gets no port.
        /// </summary>
        public TerminalForm(Form1 mainForm, SerialPort serialPort, int index) : this(mainForm, index, serialPort.PortName)
        {
            this.serialPort = serialPort;
        }

        protected TerminalForm(Form1 mainForm, int index, string name)
        {
            this.mainForm = mainForm;
            this.index = index;
            InitializeComponent();
            this.Text = name;
            _WriteTextBox = new WriteTextBoxDelegate(WriteTextBox);
        }

        public Font TerminalFont
        {
            get { return terminalTextBox.Font; }
            set { terminalTextBox.Font = value; }
        }

        public Color TerminalFontColor
        {
            get { return terminalTextBox.ForeColor; }
            set { terminalTextBox.ForeColor = value; }
        }

        public void WriteTextBox(string text)
        {
            // From another thread the append is posted to the UI thread with BeginInvoke and the
            // call returns at once, without waiting for the text to appear.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(_WriteTextBox, new object[] { text });
                return;
            }
            terminalTextBox.AppendText(text);
        }

        protected virtual void SendBytes(byte[] data)
        {
            try
            {
                if (serialPort.IsOpen)
                {
                    serialPort.Write(data, 0, data.Length);
                    // The counter grows only after Write returns; a closed port or a throwing
                    // write leaves it unchanged, and the exception is swallowed.
                    ComPorts.sendCountList[index] += (ulong)data.Length;
                }
            }
            catch { }
        }

        // Enter comes as '\r', so it goes out as CR
        private void terminalTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The cast keeps the low 8 bits of the char; setting Handled stops the box from
            // echoing the key, so it shows only what WriteTextBox adds.
            SendBytes(new byte[] { (byte)e.KeyChar });
            e.Handled = true;
        }

        // F1 to F12 send macros 1 to 12
        private void terminalTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 to F12 are consecutive in Keys, so F1 gives 0 and F12 gives 11, and other keys
            // fall outside 0 to 11. A key in range is consumed even when its macro is missing or
            // empty.
            int macro = e.KeyCode - Keys.F1;
            if (macro >= 0 && macro < 12)
            {
                if (mainForm.MacroValue != null && macro < mainForm.MacroValue.Count && mainForm.MacroValue[macro].Length > 0)
                {
                    SendBytes(mainForm.MacroValue[macro]);
                }
                e.Handled = true;
            }
        }
    }
}
