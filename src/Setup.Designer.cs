namespace TestView3._0
{
    partial class Setup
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
            this.openComPortCancelButton = new System.Windows.Forms.Button();
            this.openComPortOkButton = new System.Windows.Forms.Button();
            this.dsrChkBox = new System.Windows.Forms.CheckBox();
            this.ctsChkBox = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.dtrCBox = new System.Windows.Forms.ComboBox();
            this.rtsCBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.stopBitsCBox = new System.Windows.Forms.ComboBox();
            this.parityCBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dataBitsCBox = new System.Windows.Forms.ComboBox();
            this.baudRateCBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.sendSWFlowChkBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // openComPortCancelButton
            // 
            this.openComPortCancelButton.Location = new System.Drawing.Point(186, 203);
            this.openComPortCancelButton.Name = "openComPortCancelButton";
            this.openComPortCancelButton.Size = new System.Drawing.Size(75, 23);
            this.openComPortCancelButton.TabIndex = 58;
            this.openComPortCancelButton.Text = "Cancel";
            this.openComPortCancelButton.UseVisualStyleBackColor = true;
            this.openComPortCancelButton.Click += new System.EventHandler(this.openComPortCancelButton_Click);
            // 
            // openComPortOkButton
            // 
            this.openComPortOkButton.Location = new System.Drawing.Point(84, 203);
            this.openComPortOkButton.Name = "openComPortOkButton";
            this.openComPortOkButton.Size = new System.Drawing.Size(75, 23);
            this.openComPortOkButton.TabIndex = 57;
            this.openComPortOkButton.Text = "OK";
            this.openComPortOkButton.UseVisualStyleBackColor = true;
            this.openComPortOkButton.Click += new System.EventHandler(this.openComPortOkButton_Click);
            // 
            // dsrChkBox
            // 
            this.dsrChkBox.AutoSize = true;
            this.dsrChkBox.Location = new System.Drawing.Point(143, 159);
            this.dsrChkBox.Name = "dsrChkBox";
            this.dsrChkBox.Size = new System.Drawing.Size(48, 16);
            this.dsrChkBox.TabIndex = 55;
            this.dsrChkBox.Text = "DSR";
            this.dsrChkBox.UseVisualStyleBackColor = true;
            this.dsrChkBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // ctsChkBox
            // 
            this.ctsChkBox.AutoSize = true;
            this.ctsChkBox.Location = new System.Drawing.Point(143, 131);
            this.ctsChkBox.Name = "ctsChkBox";
            this.ctsChkBox.Size = new System.Drawing.Size(49, 16);
            this.ctsChkBox.TabIndex = 54;
            this.ctsChkBox.Text = "CTS";
            this.ctsChkBox.UseVisualStyleBackColor = true;
            this.ctsChkBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(56, 132);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(29, 12);
            this.label10.TabIndex = 48;
            this.label10.Text = "RTS";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(24, 103);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(76, 12);
            this.label9.TabIndex = 47;
            this.label9.Text = "Flow Control";
            // 
            // dtrCBox
            // 
            this.dtrCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dtrCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.dtrCBox.FormattingEnabled = true;
            this.dtrCBox.Location = new System.Drawing.Point(88, 159);
            this.dtrCBox.Name = "dtrCBox";
            this.dtrCBox.Size = new System.Drawing.Size(48, 20);
            this.dtrCBox.TabIndex = 46;
            this.dtrCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // rtsCBox
            // 
            this.rtsCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rtsCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rtsCBox.FormattingEnabled = true;
            this.rtsCBox.Location = new System.Drawing.Point(88, 128);
            this.rtsCBox.Name = "rtsCBox";
            this.rtsCBox.Size = new System.Drawing.Size(48, 20);
            this.rtsCBox.TabIndex = 45;
            this.rtsCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(56, 163);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 44;
            this.label7.Text = "DTR";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(22, 132);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 43;
            this.label8.Text = "H/W";
            // 
            // stopBitsCBox
            // 
            this.stopBitsCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stopBitsCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.stopBitsCBox.FormattingEnabled = true;
            this.stopBitsCBox.Location = new System.Drawing.Point(241, 56);
            this.stopBitsCBox.Name = "stopBitsCBox";
            this.stopBitsCBox.Size = new System.Drawing.Size(75, 20);
            this.stopBitsCBox.TabIndex = 42;
            this.stopBitsCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // parityCBox
            // 
            this.parityCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parityCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.parityCBox.FormattingEnabled = true;
            this.parityCBox.Location = new System.Drawing.Point(84, 56);
            this.parityCBox.Name = "parityCBox";
            this.parityCBox.Size = new System.Drawing.Size(75, 20);
            this.parityCBox.TabIndex = 41;
            this.parityCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(180, 60);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 12);
            this.label6.TabIndex = 40;
            this.label6.Text = "Stop Bits";
            // 
            // dataBitsCBox
            // 
            this.dataBitsCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dataBitsCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.dataBitsCBox.FormattingEnabled = true;
            this.dataBitsCBox.Location = new System.Drawing.Point(241, 25);
            this.dataBitsCBox.Name = "dataBitsCBox";
            this.dataBitsCBox.Size = new System.Drawing.Size(75, 20);
            this.dataBitsCBox.TabIndex = 39;
            this.dataBitsCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // baudRateCBox
            // 
            this.baudRateCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudRateCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.baudRateCBox.FormattingEnabled = true;
            this.baudRateCBox.Location = new System.Drawing.Point(84, 25);
            this.baudRateCBox.Name = "baudRateCBox";
            this.baudRateCBox.Size = new System.Drawing.Size(75, 20);
            this.baudRateCBox.TabIndex = 38;
            this.baudRateCBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 60);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 12);
            this.label5.TabIndex = 37;
            this.label5.Text = "Parity Bits";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(180, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 12);
            this.label4.TabIndex = 36;
            this.label4.Text = "Data Bits";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 12);
            this.label3.TabIndex = 35;
            this.label3.Text = "Baudrate";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(203, 132);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 12);
            this.label11.TabIndex = 49;
            this.label11.Text = "S/W";
            // 
            // sendSWFlowChkBox
            // 
            this.sendSWFlowChkBox.AutoSize = true;
            this.sendSWFlowChkBox.Location = new System.Drawing.Point(241, 131);
            this.sendSWFlowChkBox.Name = "sendSWFlowChkBox";
            this.sendSWFlowChkBox.Size = new System.Drawing.Size(87, 16);
            this.sendSWFlowChkBox.TabIndex = 50;
            this.sendSWFlowChkBox.Text = "XON/XOFF";
            this.sendSWFlowChkBox.UseVisualStyleBackColor = true;
            this.sendSWFlowChkBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            // 
            // Setup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(346, 248);
            this.Controls.Add(this.openComPortCancelButton);
            this.Controls.Add(this.openComPortOkButton);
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
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Setup";
            this.Text = "Setup";
            this.Load += new System.EventHandler(this.Setup_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OK_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button openComPortCancelButton;
        private System.Windows.Forms.Button openComPortOkButton;
        private System.Windows.Forms.CheckBox dsrChkBox;
        private System.Windows.Forms.CheckBox ctsChkBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox dtrCBox;
        private System.Windows.Forms.ComboBox rtsCBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox stopBitsCBox;
        private System.Windows.Forms.ComboBox parityCBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox dataBitsCBox;
        private System.Windows.Forms.ComboBox baudRateCBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox sendSWFlowChkBox;
    }
}
