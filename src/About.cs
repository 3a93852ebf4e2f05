/*
 * Shows the program name and, once InitializeComponent has run, the product version; OK closes the
 * dialog.
 */
using System;
using System.Windows.Forms;

namespace TestView3._0
{
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
            versionLabel.Text = "Version " + Application.ProductVersion;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
