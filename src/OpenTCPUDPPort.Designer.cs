namespace TestView3._0
{
    partial class OpenTCPUDPPort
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
            this.typeCBox = new System.Windows.Forms.ComboBox[4];
            this.remoteIPTBox = new System.Windows.Forms.TextBox[4];
            this.localPortNumBox = new System.Windows.Forms.NumericUpDown[4];
            this.remotePortNumBox = new System.Windows.Forms.NumericUpDown[4];
            this.countCBox = new System.Windows.Forms.ComboBox[4];
            this.headerLabel = new System.Windows.Forms.Label[5];
            this.connectChkBox = new System.Windows.Forms.CheckBox();
            this.openTCPUDPPortOkButton = new System.Windows.Forms.Button();
            this.openTCPUDPPortCancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // headerLabel: the columns
            // 
            string[] headerText = new string[] { "Type", "Remote IP", "Local Port", "Remote Port", "Count" };
            int[] columnX = new int[] { 18, 136, 256, 336, 416 };
            for (int i = 0; i < 5; i++)
            {
                this.headerLabel[i] = new System.Windows.Forms.Label();
                this.headerLabel[i].AutoSize = true;
                this.headerLabel[i].Location = new System.Drawing.Point(columnX[i], 17);
                this.headerLabel[i].Name = "headerLabel" + i;
                this.headerLabel[i].Text = headerText[i];
                this.Controls.Add(this.headerLabel[i]);
            }
            // 
            // typeCBox, remoteIPTBox, localPortNumBox, remotePortNumBox, countCBox: one row a port type
            // 
            for (int j = 0; j < 4; j++)
            {
                int y = 40 + j * 30;
                this.typeCBox[j] = new System.Windows.Forms.ComboBox();
                this.typeCBox[j].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.typeCBox[j].FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                this.typeCBox[j].Location = new System.Drawing.Point(18, y);
                this.typeCBox[j].Name = "typeCBox" + j;
                this.typeCBox[j].Size = new System.Drawing.Size(105, 20);
                this.typeCBox[j].TabIndex = j * 5;
                this.remoteIPTBox[j] = new System.Windows.Forms.TextBox();
                this.remoteIPTBox[j].Location = new System.Drawing.Point(136, y);
                this.remoteIPTBox[j].MaxLength = 15;
                this.remoteIPTBox[j].Name = "remoteIPTBox" + j;
                this.remoteIPTBox[j].Size = new System.Drawing.Size(105, 21);
                this.remoteIPTBox[j].TabIndex = j * 5 + 1;
                this.remoteIPTBox[j].Text = "127.0.0.1";
                this.localPortNumBox[j] = new System.Windows.Forms.NumericUpDown();
                this.localPortNumBox[j].Location = new System.Drawing.Point(256, y);
                this.localPortNumBox[j].Maximum = 65535;
                this.localPortNumBox[j].Minimum = 1;
                this.localPortNumBox[j].Name = "localPortNumBox" + j;
                this.localPortNumBox[j].Size = new System.Drawing.Size(68, 21);
                this.localPortNumBox[j].TabIndex = j * 5 + 2;
                this.localPortNumBox[j].Value = 7000 + j * 100;
                this.remotePortNumBox[j] = new System.Windows.Forms.NumericUpDown();
                this.remotePortNumBox[j].Location = new System.Drawing.Point(336, y);
                this.remotePortNumBox[j].Maximum = 65535;
                this.remotePortNumBox[j].Minimum = 1;
                this.remotePortNumBox[j].Name = "remotePortNumBox" + j;
                this.remotePortNumBox[j].Size = new System.Drawing.Size(68, 21);
                this.remotePortNumBox[j].TabIndex = j * 5 + 3;
                this.remotePortNumBox[j].Value = 7000 + j * 100;
                this.countCBox[j] = new System.Windows.Forms.ComboBox();
                this.countCBox[j].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                this.countCBox[j].FlatStyle = System.Windows.Forms.FlatStyle.Popup;
                this.countCBox[j].Location = new System.Drawing.Point(416, y);
                this.countCBox[j].Name = "countCBox" + j;
                this.countCBox[j].Size = new System.Drawing.Size(75, 20);
                this.countCBox[j].TabIndex = j * 5 + 4;
                this.Controls.Add(this.typeCBox[j]);
                this.Controls.Add(this.remoteIPTBox[j]);
                this.Controls.Add(this.localPortNumBox[j]);
                this.Controls.Add(this.remotePortNumBox[j]);
                this.Controls.Add(this.countCBox[j]);
            }
            // 
            // connectChkBox
            // 
            this.connectChkBox.AutoSize = true;
            this.connectChkBox.Checked = true;
            this.connectChkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.connectChkBox.Location = new System.Drawing.Point(18, 170);
            this.connectChkBox.Name = "connectChkBox";
            this.connectChkBox.Size = new System.Drawing.Size(125, 16);
            this.connectChkBox.TabIndex = 20;
            this.connectChkBox.Text = "Connect On Open";
            this.connectChkBox.UseVisualStyleBackColor = true;
            // 
            // openTCPUDPPortOkButton
            // 
            this.openTCPUDPPortOkButton.Location = new System.Drawing.Point(160, 205);
            this.openTCPUDPPortOkButton.Name = "openTCPUDPPortOkButton";
            this.openTCPUDPPortOkButton.Size = new System.Drawing.Size(75, 23);
            this.openTCPUDPPortOkButton.TabIndex = 21;
            this.openTCPUDPPortOkButton.Text = "OK";
            this.openTCPUDPPortOkButton.UseVisualStyleBackColor = true;
            this.openTCPUDPPortOkButton.Click += new System.EventHandler(this.openTCPUDPPortOkButton_Click);
            // 
            // openTCPUDPPortCancelButton
            // 
            this.openTCPUDPPortCancelButton.Location = new System.Drawing.Point(270, 205);
            this.openTCPUDPPortCancelButton.Name = "openTCPUDPPortCancelButton";
            this.openTCPUDPPortCancelButton.Size = new System.Drawing.Size(75, 23);
            this.openTCPUDPPortCancelButton.TabIndex = 22;
            this.openTCPUDPPortCancelButton.Text = "Cancel";
            this.openTCPUDPPortCancelButton.UseVisualStyleBackColor = true;
            this.openTCPUDPPortCancelButton.Click += new System.EventHandler(this.openTCPUDPPortCancelButton_Click);
            // 
            // OpenTCPUDPPort
            // 
            this.AcceptButton = this.openTCPUDPPortOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 245);
            this.Controls.Add(this.connectChkBox);
            this.Controls.Add(this.openTCPUDPPortOkButton);
            this.Controls.Add(this.openTCPUDPPortCancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenTCPUDPPort";
            this.Text = "Open TCP/UDP Port";
            this.Load += new System.EventHandler(this.OpenTCPUDPPort_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox[] typeCBox;
        private System.Windows.Forms.TextBox[] remoteIPTBox;
        private System.Windows.Forms.NumericUpDown[] localPortNumBox;
        private System.Windows.Forms.NumericUpDown[] remotePortNumBox;
        private System.Windows.Forms.ComboBox[] countCBox;
        private System.Windows.Forms.Label[] headerLabel;
        private System.Windows.Forms.CheckBox connectChkBox;
        private System.Windows.Forms.Button openTCPUDPPortOkButton;
        private System.Windows.Forms.Button openTCPUDPPortCancelButton;
    }
}
