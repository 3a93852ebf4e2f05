/*
 * Loads the macro lines of init.ini in the startup folder into the twelve text boxes and, on OK,
 * writes the file again. The baud rate given to the constructor is written back under the serial
 * header, because saving replaces the whole file and not only the macro part.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TestView3._0
{
    /// <summary>
    /// Edits the 12 macros of init.ini, each as text with &lt;hex&gt; escapes.
    /// </summary>
    public partial class Macro : Form
    {
        /// <summary>
        /// Only written back by the OK handler.
        /// </summary>
        private int LastBaudrate;

        public Macro(int LastBaudrate)
        {
            InitializeComponent();
            this.LastBaudrate = LastBaudrate;
        }

        private void Macro_Load(object sender, EventArgs e)
        {
            // A missing or unreadable file leaves the boxes as the designer made them, empty.
            try
            {
                StreamReader file = new StreamReader(Application.StartupPath + "\\init.ini");
                int num_macro = 0;
                bool line_macro = false;
                // Stops at end of file or after twelve macro lines; every line before the exact
                // header " [Macro]", leading space included, is skipped.
                while (file.Peek() >= 0 && num_macro < 12)
                {
                    string readData = file.ReadLine();
                    if (readData.Equals(" [Macro]"))
                    {
                        line_macro = true;
                    }
                    else if (line_macro)
                    {
                        macroTBox[num_macro].Text = readData;
                        num_macro++;
                    }
                }
                file.Close();
            }
            catch
            {
            }
        }

        private void macroOkButton_Click(object sender, EventArgs e)
        {
            // Replaces init.ini in full, in the layout Macro_Load reads back: serial header, baud
            // rate, macro header, then the twelve boxes in order.
            StreamWriter file = new StreamWriter(Application.StartupPath + "\\init.ini");
            file.WriteLine(" [Serial]");
            file.WriteLine(LastBaudrate);
            file.WriteLine(" [Macro]");
            for (int i = 0; i < 12; i++)
                file.WriteLine(macroTBox[i].Text);
            file.Close();
            // Setting DialogResult closes the modal dialog and reports OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        private void macroCancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
