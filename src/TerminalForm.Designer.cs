namespace TestView3._0
{
    partial class TerminalForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.terminalTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // terminalTextBox
            // 
            this.terminalTextBox.BackColor = System.Drawing.Color.Black;
            this.terminalTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.terminalTextBox.Font = new System.Drawing.Font("굴림", 9F);
            this.terminalTextBox.ForeColor = System.Drawing.Color.White;
            this.terminalTextBox.Location = new System.Drawing.Point(0, 0);
            this.terminalTextBox.MaxLength = 0;
            this.terminalTextBox.Multiline = true;
            this.terminalTextBox.Name = "terminalTextBox";
            this.terminalTextBox.ReadOnly = true;
            this.terminalTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.terminalTextBox.Size = new System.Drawing.Size(384, 261);
            this.terminalTextBox.TabIndex = 0;
            this.terminalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.terminalTextBox_KeyDown);
            this.terminalTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.terminalTextBox_KeyPress);
            // 
            // TerminalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 261);
            this.Controls.Add(this.terminalTextBox);
            this.Name = "TerminalForm";
            this.Text = "TerminalForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox terminalTextBox;
    }
}
