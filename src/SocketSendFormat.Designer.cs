namespace TestView3._0
{
    partial class SocketSendFormat
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SocketSendFormat));
            this.dataFormatCancelBtn = new System.Windows.Forms.Button();
            this.dataFormatSaveBtn = new System.Windows.Forms.Button();
            this.Enable3ChkBox = new System.Windows.Forms.CheckBox();
            this.Enable2ChkBox = new System.Windows.Forms.CheckBox();
            this.Enable1ChkBox = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.delay1Label = new System.Windows.Forms.Label();
            this.delay3TBox = new System.Windows.Forms.TextBox();
            this.LF3ChkBox = new System.Windows.Forms.CheckBox();
            this.CR3ChkBox = new System.Windows.Forms.CheckBox();
            this.data3TBox = new System.Windows.Forms.RichTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.delay2TBox = new System.Windows.Forms.TextBox();
            this.LF2ChkBox = new System.Windows.Forms.CheckBox();
            this.CR2ChkBox = new System.Windows.Forms.CheckBox();
            this.data2TBox = new System.Windows.Forms.RichTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.delay1TBox = new System.Windows.Forms.TextBox();
            this.LF1ChkBox = new System.Windows.Forms.CheckBox();
            this.CR1ChkBox = new System.Windows.Forms.CheckBox();
            this.data1TBox = new System.Windows.Forms.RichTextBox();
            this.delay1msLabel = new System.Windows.Forms.Label();
            this.intervalTBox = new System.Windows.Forms.TextBox();
            this.LF0ChkBox = new System.Windows.Forms.CheckBox();
            this.CR0ChkBox = new System.Windows.Forms.CheckBox();
            this.IntervalChkBox = new System.Windows.Forms.CheckBox();
            this.hexModeChkbox = new System.Windows.Forms.CheckBox();
            this.data0TBox = new System.Windows.Forms.RichTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.autoSendChkBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // dataFormatCancelBtn
            // 
            this.dataFormatCancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.dataFormatCancelBtn.Location = new System.Drawing.Point(249, 464);
            this.dataFormatCancelBtn.Name = "dataFormatCancelBtn";
            this.dataFormatCancelBtn.Size = new System.Drawing.Size(75, 23);
            this.dataFormatCancelBtn.TabIndex = 17;
            this.dataFormatCancelBtn.Text = "Cancel";
            this.dataFormatCancelBtn.UseVisualStyleBackColor = true;
            this.dataFormatCancelBtn.Click += new System.EventHandler(this.dataFormatCancelBtn_Click);
            // 
            // dataFormatSaveBtn
            // 
            this.dataFormatSaveBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.dataFormatSaveBtn.Location = new System.Drawing.Point(151, 464);
            this.dataFormatSaveBtn.Name = "dataFormatSaveBtn";
            this.dataFormatSaveBtn.Size = new System.Drawing.Size(75, 23);
            this.dataFormatSaveBtn.TabIndex = 16;
            this.dataFormatSaveBtn.Text = "Start";
            this.dataFormatSaveBtn.UseVisualStyleBackColor = true;
            this.dataFormatSaveBtn.Click += new System.EventHandler(this.dataFormatSaveBtn_Click);
            // 
            // Enable3ChkBox
            // 
            this.Enable3ChkBox.AutoSize = true;
            this.Enable3ChkBox.Enabled = false;
            this.Enable3ChkBox.Location = new System.Drawing.Point(12, 410);
            this.Enable3ChkBox.Name = "Enable3ChkBox";
            this.Enable3ChkBox.Size = new System.Drawing.Size(15, 14);
            this.Enable3ChkBox.TabIndex = 135;
            this.Enable3ChkBox.UseVisualStyleBackColor = true;
            this.Enable3ChkBox.CheckedChanged += new System.EventHandler(this.Enable3ChkBox_CheckedChanged);
            // 
            // Enable2ChkBox
            // 
            this.Enable2ChkBox.AutoSize = true;
            this.Enable2ChkBox.Enabled = false;
            this.Enable2ChkBox.Location = new System.Drawing.Point(12, 305);
            this.Enable2ChkBox.Name = "Enable2ChkBox";
            this.Enable2ChkBox.Size = new System.Drawing.Size(15, 14);
            this.Enable2ChkBox.TabIndex = 134;
            this.Enable2ChkBox.UseVisualStyleBackColor = true;
            this.Enable2ChkBox.CheckedChanged += new System.EventHandler(this.Enable2ChkBox_CheckedChanged);
            // 
            // Enable1ChkBox
            // 
            this.Enable1ChkBox.AutoSize = true;
            this.Enable1ChkBox.Enabled = false;
            this.Enable1ChkBox.Location = new System.Drawing.Point(12, 200);
            this.Enable1ChkBox.Name = "Enable1ChkBox";
            this.Enable1ChkBox.Size = new System.Drawing.Size(15, 14);
            this.Enable1ChkBox.TabIndex = 133;
            this.Enable1ChkBox.UseVisualStyleBackColor = true;
            this.Enable1ChkBox.CheckedChanged += new System.EventHandler(this.Enable1ChkBox_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(280, 365);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 12);
            this.label7.TabIndex = 132;
            this.label7.Text = "Delay";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(280, 260);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 12);
            this.label6.TabIndex = 131;
            this.label6.Text = "Delay";
            // 
            // delay1Label
            // 
            this.delay1Label.AutoSize = true;
            this.delay1Label.Location = new System.Drawing.Point(280, 155);
            this.delay1Label.Name = "delay1Label";
            this.delay1Label.Size = new System.Drawing.Size(37, 12);
            this.delay1Label.TabIndex = 130;
            this.delay1Label.Text = "Delay";
            // 
            // delay3TBox
            // 
            this.delay3TBox.Enabled = false;
            this.delay3TBox.Location = new System.Drawing.Point(323, 361);
            this.delay3TBox.MaxLength = 5;
            this.delay3TBox.Name = "delay3TBox";
            this.delay3TBox.Size = new System.Drawing.Size(51, 21);
            this.delay3TBox.TabIndex = 129;
            this.delay3TBox.Text = "100";
            this.delay3TBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.delay3TBox.TextChanged += new System.EventHandler(this.intervalTBox_TextChanged);
            this.delay3TBox.LostFocus += new System.EventHandler(this.intervalTBox_LostFocus);
            // 
            // LF3ChkBox
            // 
            this.LF3ChkBox.AutoSize = true;
            this.LF3ChkBox.Enabled = false;
            this.LF3ChkBox.Location = new System.Drawing.Point(146, 364);
            this.LF3ChkBox.Name = "LF3ChkBox";
            this.LF3ChkBox.Size = new System.Drawing.Size(75, 16);
            this.LF3ChkBox.TabIndex = 128;
            this.LF3ChkBox.Text = "LF(0x0A)";
            this.LF3ChkBox.UseVisualStyleBackColor = true;
            // 
            // CR3ChkBox
            // 
            this.CR3ChkBox.AutoSize = true;
            this.CR3ChkBox.Enabled = false;
            this.CR3ChkBox.Location = new System.Drawing.Point(66, 364);
            this.CR3ChkBox.Name = "CR3ChkBox";
            this.CR3ChkBox.Size = new System.Drawing.Size(78, 16);
            this.CR3ChkBox.TabIndex = 127;
            this.CR3ChkBox.Text = "CR(0x0D)";
            this.CR3ChkBox.UseVisualStyleBackColor = true;
            // 
            // data3TBox
            // 
            this.data3TBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.data3TBox.Enabled = false;
            this.data3TBox.Location = new System.Drawing.Point(33, 386);
            this.data3TBox.Name = "data3TBox";
            this.data3TBox.Size = new System.Drawing.Size(428, 62);
            this.data3TBox.TabIndex = 126;
            this.data3TBox.Text = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(377, 365);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 12);
            this.label4.TabIndex = 125;
            this.label4.Text = "ms(50~60000)";
            // 
            // delay2TBox
            // 
            this.delay2TBox.Enabled = false;
            this.delay2TBox.Location = new System.Drawing.Point(323, 256);
            this.delay2TBox.MaxLength = 5;
            this.delay2TBox.Name = "delay2TBox";
            this.delay2TBox.Size = new System.Drawing.Size(51, 21);
            this.delay2TBox.TabIndex = 124;
            this.delay2TBox.Text = "100";
            this.delay2TBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.delay2TBox.TextChanged += new System.EventHandler(this.intervalTBox_TextChanged);
            this.delay2TBox.LostFocus += new System.EventHandler(this.intervalTBox_LostFocus);
            // 
            // LF2ChkBox
            // 
            this.LF2ChkBox.AutoSize = true;
            this.LF2ChkBox.Enabled = false;
            this.LF2ChkBox.Location = new System.Drawing.Point(146, 259);
            this.LF2ChkBox.Name = "LF2ChkBox";
            this.LF2ChkBox.Size = new System.Drawing.Size(75, 16);
            this.LF2ChkBox.TabIndex = 123;
            this.LF2ChkBox.Text = "LF(0x0A)";
            this.LF2ChkBox.UseVisualStyleBackColor = true;
            // 
            // CR2ChkBox
            // 
            this.CR2ChkBox.AutoSize = true;
            this.CR2ChkBox.Enabled = false;
            this.CR2ChkBox.Location = new System.Drawing.Point(66, 259);
            this.CR2ChkBox.Name = "CR2ChkBox";
            this.CR2ChkBox.Size = new System.Drawing.Size(78, 16);
            this.CR2ChkBox.TabIndex = 122;
            this.CR2ChkBox.Text = "CR(0x0D)";
            this.CR2ChkBox.UseVisualStyleBackColor = true;
            // 
            // data2TBox
            // 
            this.data2TBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.data2TBox.Enabled = false;
            this.data2TBox.Location = new System.Drawing.Point(33, 281);
            this.data2TBox.Name = "data2TBox";
            this.data2TBox.Size = new System.Drawing.Size(428, 62);
            this.data2TBox.TabIndex = 121;
            this.data2TBox.Text = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(377, 260);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 12);
            this.label3.TabIndex = 120;
            this.label3.Text = "ms(50~60000)";
            // 
            // delay1TBox
            // 
            this.delay1TBox.Enabled = false;
            this.delay1TBox.Location = new System.Drawing.Point(323, 151);
            this.delay1TBox.MaxLength = 5;
            this.delay1TBox.Name = "delay1TBox";
            this.delay1TBox.Size = new System.Drawing.Size(51, 21);
            this.delay1TBox.TabIndex = 119;
            this.delay1TBox.Text = "100";
            this.delay1TBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.delay1TBox.TextChanged += new System.EventHandler(this.intervalTBox_TextChanged);
            this.delay1TBox.LostFocus += new System.EventHandler(this.intervalTBox_LostFocus);
            // 
            // LF1ChkBox
            // 
            this.LF1ChkBox.AutoSize = true;
            this.LF1ChkBox.Enabled = false;
            this.LF1ChkBox.Location = new System.Drawing.Point(146, 154);
            this.LF1ChkBox.Name = "LF1ChkBox";
            this.LF1ChkBox.Size = new System.Drawing.Size(75, 16);
            this.LF1ChkBox.TabIndex = 118;
            this.LF1ChkBox.Text = "LF(0x0A)";
            this.LF1ChkBox.UseVisualStyleBackColor = true;
            // 
            // CR1ChkBox
            // 
            this.CR1ChkBox.AutoSize = true;
            this.CR1ChkBox.Enabled = false;
            this.CR1ChkBox.Location = new System.Drawing.Point(66, 154);
            this.CR1ChkBox.Name = "CR1ChkBox";
            this.CR1ChkBox.Size = new System.Drawing.Size(78, 16);
            this.CR1ChkBox.TabIndex = 117;
            this.CR1ChkBox.Text = "CR(0x0D)";
            this.CR1ChkBox.UseVisualStyleBackColor = true;
            // 
            // data1TBox
            // 
            this.data1TBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.data1TBox.Enabled = false;
            this.data1TBox.Location = new System.Drawing.Point(33, 176);
            this.data1TBox.Name = "data1TBox";
            this.data1TBox.Size = new System.Drawing.Size(428, 62);
            this.data1TBox.TabIndex = 116;
            this.data1TBox.Text = "";
            // 
            // delay1msLabel
            // 
            this.delay1msLabel.AutoSize = true;
            this.delay1msLabel.Location = new System.Drawing.Point(377, 155);
            this.delay1msLabel.Name = "delay1msLabel";
            this.delay1msLabel.Size = new System.Drawing.Size(84, 12);
            this.delay1msLabel.TabIndex = 115;
            this.delay1msLabel.Text = "ms(50~60000)";
            // 
            // intervalTBox
            // 
            this.intervalTBox.Location = new System.Drawing.Point(323, 38);
            this.intervalTBox.MaxLength = 5;
            this.intervalTBox.Name = "intervalTBox";
            this.intervalTBox.Size = new System.Drawing.Size(51, 21);
            this.intervalTBox.TabIndex = 114;
            this.intervalTBox.Text = "100";
            this.intervalTBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.intervalTBox.TextChanged += new System.EventHandler(this.intervalTBox_TextChanged);
            this.intervalTBox.LostFocus += new System.EventHandler(this.intervalTBox_LostFocus);
            // 
            // LF0ChkBox
            // 
            this.LF0ChkBox.AutoSize = true;
            this.LF0ChkBox.Location = new System.Drawing.Point(146, 41);
            this.LF0ChkBox.Name = "LF0ChkBox";
            this.LF0ChkBox.Size = new System.Drawing.Size(75, 16);
            this.LF0ChkBox.TabIndex = 113;
            this.LF0ChkBox.Text = "LF(0x0A)";
            this.LF0ChkBox.UseVisualStyleBackColor = true;
            // 
            // CR0ChkBox
            // 
            this.CR0ChkBox.AutoSize = true;
            this.CR0ChkBox.Location = new System.Drawing.Point(66, 41);
            this.CR0ChkBox.Name = "CR0ChkBox";
            this.CR0ChkBox.Size = new System.Drawing.Size(78, 16);
            this.CR0ChkBox.TabIndex = 112;
            this.CR0ChkBox.Text = "CR(0x0D)";
            this.CR0ChkBox.UseVisualStyleBackColor = true;
            // 
            // IntervalChkBox
            // 
            this.IntervalChkBox.AutoSize = true;
            this.IntervalChkBox.Location = new System.Drawing.Point(254, 41);
            this.IntervalChkBox.Name = "IntervalChkBox";
            this.IntervalChkBox.Size = new System.Drawing.Size(64, 16);
            this.IntervalChkBox.TabIndex = 111;
            this.IntervalChkBox.Text = "Interval";
            this.IntervalChkBox.UseVisualStyleBackColor = true;
            this.IntervalChkBox.CheckedChanged += new System.EventHandler(this.IntervalChkBox_CheckedChanged);
            // 
            // hexModeChkbox
            // 
            this.hexModeChkbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hexModeChkbox.AutoSize = true;
            this.hexModeChkbox.Location = new System.Drawing.Point(295, 12);
            this.hexModeChkbox.Name = "hexModeChkbox";
            this.hexModeChkbox.Size = new System.Drawing.Size(82, 16);
            this.hexModeChkbox.TabIndex = 110;
            this.hexModeChkbox.Text = "Hex Mode";
            this.hexModeChkbox.UseVisualStyleBackColor = true;
            this.hexModeChkbox.CheckedChanged += new System.EventHandler(this.hexModeChkbox_CheckedChanged);
            // 
            // data0TBox
            // 
            this.data0TBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.data0TBox.Location = new System.Drawing.Point(33, 63);
            this.data0TBox.Name = "data0TBox";
            this.data0TBox.Size = new System.Drawing.Size(428, 68);
            this.data0TBox.TabIndex = 109;
            this.data0TBox.Text = "";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(377, 42);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(84, 12);
            this.label8.TabIndex = 108;
            this.label8.Text = "ms(50~60000)";
            // 
            // autoSendChkBox
            // 
            this.autoSendChkBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.autoSendChkBox.AutoSize = true;
            this.autoSendChkBox.Location = new System.Drawing.Point(383, 12);
            this.autoSendChkBox.Name = "autoSendChkBox";
            this.autoSendChkBox.Size = new System.Drawing.Size(78, 16);
            this.autoSendChkBox.TabIndex = 107;
            this.autoSendChkBox.Text = "AutoSend";
            this.autoSendChkBox.UseVisualStyleBackColor = true;
            this.autoSendChkBox.CheckedChanged += new System.EventHandler(this.autoSendChkBox_CheckedChanged);
            // 
            // SocketSendFormat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 498);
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
            this.Controls.Add(this.data0TBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.autoSendChkBox);
            this.Controls.Add(this.dataFormatCancelBtn);
            this.Controls.Add(this.dataFormatSaveBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SocketSendFormat";
            this.Text = "Socket Send Format";
            this.Load += new System.EventHandler(this.SocketSendFormat_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button dataFormatCancelBtn;
        private System.Windows.Forms.Button dataFormatSaveBtn;
        private System.Windows.Forms.CheckBox Enable3ChkBox;
        private System.Windows.Forms.CheckBox Enable2ChkBox;
        private System.Windows.Forms.CheckBox Enable1ChkBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label delay1Label;
        private System.Windows.Forms.TextBox delay3TBox;
        private System.Windows.Forms.CheckBox LF3ChkBox;
        private System.Windows.Forms.CheckBox CR3ChkBox;
        private System.Windows.Forms.RichTextBox data3TBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox delay2TBox;
        private System.Windows.Forms.CheckBox LF2ChkBox;
        private System.Windows.Forms.CheckBox CR2ChkBox;
        private System.Windows.Forms.RichTextBox data2TBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox delay1TBox;
        private System.Windows.Forms.CheckBox LF1ChkBox;
        private System.Windows.Forms.CheckBox CR1ChkBox;
        private System.Windows.Forms.RichTextBox data1TBox;
        private System.Windows.Forms.Label delay1msLabel;
        private System.Windows.Forms.TextBox intervalTBox;
        private System.Windows.Forms.CheckBox LF0ChkBox;
        private System.Windows.Forms.CheckBox CR0ChkBox;
        private System.Windows.Forms.CheckBox IntervalChkBox;
        private System.Windows.Forms.CheckBox hexModeChkbox;
        private System.Windows.Forms.RichTextBox data0TBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox autoSendChkBox;
    }
}
