using System.Windows.Forms;

namespace TestView3._0
{
    partial class FileSend
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileSend));
            this.remainingTimerLabel = new System.Windows.Forms.Label();
            this.transferRateLabel = new System.Windows.Forms.Label();
            this.sentByteLabel = new System.Windows.Forms.Label();
            this.totalByteLabel = new System.Windows.Forms.Label();
            this.elapsedTimerLabel = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.sendBtn = new System.Windows.Forms.Button();
            this.protocolCBox = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.searchBtn = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.filepathTBox = new System.Windows.Forms.TextBox();
            this.connectBtn = new System.Windows.Forms.Button();
            this.flowcontrolCBox = new System.Windows.Forms.ComboBox();
            this.databitsCBox = new System.Windows.Forms.ComboBox();
            this.baudrateCBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.stopbitsCBox = new System.Windows.Forms.ComboBox();
            this.parityCBox = new System.Windows.Forms.ComboBox();
            this.comPortCBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // remainingTimerLabel
            // 
            this.remainingTimerLabel.AutoSize = true;
            this.remainingTimerLabel.Location = new System.Drawing.Point(369, 290);
            this.remainingTimerLabel.Name = "remainingTimerLabel";
            this.remainingTimerLabel.Size = new System.Drawing.Size(27, 12);
            this.remainingTimerLabel.TabIndex = 73;
            this.remainingTimerLabel.Text = "0.00";
            this.remainingTimerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // transferRateLabel
            // 
            this.transferRateLabel.AutoSize = true;
            this.transferRateLabel.Location = new System.Drawing.Point(155, 328);
            this.transferRateLabel.Name = "transferRateLabel";
            this.transferRateLabel.Size = new System.Drawing.Size(25, 12);
            this.transferRateLabel.TabIndex = 72;
            this.transferRateLabel.Text = "0 %";
            this.transferRateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sentByteLabel
            // 
            this.sentByteLabel.AutoSize = true;
            this.sentByteLabel.Location = new System.Drawing.Point(369, 309);
            this.sentByteLabel.Name = "sentByteLabel";
            this.sentByteLabel.Size = new System.Drawing.Size(47, 12);
            this.sentByteLabel.TabIndex = 71;
            this.sentByteLabel.Text = "0 Bytes";
            this.sentByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // totalByteLabel
            // 
            this.totalByteLabel.AutoSize = true;
            this.totalByteLabel.Location = new System.Drawing.Point(151, 309);
            this.totalByteLabel.Name = "totalByteLabel";
            this.totalByteLabel.Size = new System.Drawing.Size(47, 12);
            this.totalByteLabel.TabIndex = 70;
            this.totalByteLabel.Text = "0 Bytes";
            this.totalByteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // elapsedTimerLabel
            // 
            this.elapsedTimerLabel.AutoSize = true;
            this.elapsedTimerLabel.Location = new System.Drawing.Point(151, 290);
            this.elapsedTimerLabel.Name = "elapsedTimerLabel";
            this.elapsedTimerLabel.Size = new System.Drawing.Size(27, 12);
            this.elapsedTimerLabel.TabIndex = 69;
            this.elapsedTimerLabel.Text = "0.00";
            this.elapsedTimerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(251, 290);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(98, 12);
            this.label17.TabIndex = 68;
            this.label17.Text = "Remaining Time";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(51, 290);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(84, 12);
            this.label16.TabIndex = 67;
            this.label16.Text = "Elapsed Time";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(54, 328);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(81, 12);
            this.label15.TabIndex = 66;
            this.label15.Text = "Transfer Rate";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(256, 309);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(93, 12);
            this.label14.TabIndex = 65;
            this.label14.Text = "Sent Bytes";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(66, 309);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(69, 12);
            this.label13.TabIndex = 64;
            this.label13.Text = "Total Bytes";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(27, 242);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(40, 12);
            this.label11.TabIndex = 63;
            this.label11.Text = "Status";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(14, 217);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(91, 12);
            this.label12.TabIndex = 62;
            this.label12.Text = "Transfer Status";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(29, 261);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(440, 18);
            this.progressBar1.TabIndex = 61;
            // 
            // sendBtn
            // 
            this.sendBtn.Location = new System.Drawing.Point(392, 179);
            this.sendBtn.Name = "sendBtn";
            this.sendBtn.Size = new System.Drawing.Size(86, 23);
            this.sendBtn.TabIndex = 60;
            this.sendBtn.Text = "Send";
            this.sendBtn.UseVisualStyleBackColor = true;
            this.sendBtn.Click += new System.EventHandler(this.sendBtn_Click);
            // 
            // protocolCBox
            // 
            this.protocolCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.protocolCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.protocolCBox.FormattingEnabled = true;
            this.protocolCBox.Location = new System.Drawing.Point(109, 181);
            this.protocolCBox.Name = "protocolCBox";
            this.protocolCBox.Size = new System.Drawing.Size(87, 20);
            this.protocolCBox.TabIndex = 59;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(52, 184);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(51, 12);
            this.label10.TabIndex = 58;
            this.label10.Text = "Protocol";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // searchBtn
            // 
            this.searchBtn.Location = new System.Drawing.Point(392, 151);
            this.searchBtn.Name = "searchBtn";
            this.searchBtn.Size = new System.Drawing.Size(86, 23);
            this.searchBtn.TabIndex = 57;
            this.searchBtn.Text = "Search";
            this.searchBtn.UseVisualStyleBackColor = true;
            this.searchBtn.Click += new System.EventHandler(this.searchBtn_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(37, 156);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 12);
            this.label8.TabIndex = 56;
            this.label8.Text = "File";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(14, 129);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(92, 12);
            this.label9.TabIndex = 55;
            this.label9.Text = "Transfer Option";
            // 
            // filepathTBox
            // 
            this.filepathTBox.Location = new System.Drawing.Point(109, 153);
            this.filepathTBox.Name = "filepathTBox";
            this.filepathTBox.Size = new System.Drawing.Size(267, 21);
            this.filepathTBox.TabIndex = 54;
            // 
            // connectBtn
            // 
            this.connectBtn.Location = new System.Drawing.Point(392, 63);
            this.connectBtn.Name = "connectBtn";
            this.connectBtn.Size = new System.Drawing.Size(86, 23);
            this.connectBtn.TabIndex = 53;
            this.connectBtn.Text = "Connect";
            this.connectBtn.UseVisualStyleBackColor = true;
            this.connectBtn.Click += new System.EventHandler(this.connectBtn_Click);
            // 
            // flowcontrolCBox
            // 
            this.flowcontrolCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.flowcontrolCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.flowcontrolCBox.FormattingEnabled = true;
            this.flowcontrolCBox.Location = new System.Drawing.Point(289, 93);
            this.flowcontrolCBox.Name = "flowcontrolCBox";
            this.flowcontrolCBox.Size = new System.Drawing.Size(87, 20);
            this.flowcontrolCBox.TabIndex = 52;
            // 
            // databitsCBox
            // 
            this.databitsCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.databitsCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.databitsCBox.FormattingEnabled = true;
            this.databitsCBox.Location = new System.Drawing.Point(289, 65);
            this.databitsCBox.Name = "databitsCBox";
            this.databitsCBox.Size = new System.Drawing.Size(87, 20);
            this.databitsCBox.TabIndex = 51;
            // 
            // baudrateCBox
            // 
            this.baudrateCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudrateCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.baudrateCBox.FormattingEnabled = true;
            this.baudrateCBox.Location = new System.Drawing.Point(289, 39);
            this.baudrateCBox.Name = "baudrateCBox";
            this.baudrateCBox.Size = new System.Drawing.Size(87, 20);
            this.baudrateCBox.TabIndex = 50;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(207, 96);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 12);
            this.label5.TabIndex = 49;
            this.label5.Text = "Flow Control";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(228, 68);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 12);
            this.label6.TabIndex = 48;
            this.label6.Text = "Data Bits";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(220, 42);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(63, 12);
            this.label7.TabIndex = 47;
            this.label7.Text = "Baud Rate";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // stopbitsCBox
            // 
            this.stopbitsCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stopbitsCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.stopbitsCBox.FormattingEnabled = true;
            this.stopbitsCBox.Location = new System.Drawing.Point(109, 93);
            this.stopbitsCBox.Name = "stopbitsCBox";
            this.stopbitsCBox.Size = new System.Drawing.Size(87, 20);
            this.stopbitsCBox.TabIndex = 46;
            // 
            // parityCBox
            // 
            this.parityCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.parityCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.parityCBox.FormattingEnabled = true;
            this.parityCBox.Location = new System.Drawing.Point(109, 65);
            this.parityCBox.Name = "parityCBox";
            this.parityCBox.Size = new System.Drawing.Size(87, 20);
            this.parityCBox.TabIndex = 45;
            // 
            // comPortCBox
            // 
            this.comPortCBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comPortCBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.comPortCBox.FormattingEnabled = true;
            this.comPortCBox.Location = new System.Drawing.Point(109, 39);
            this.comPortCBox.Name = "comPortCBox";
            this.comPortCBox.Size = new System.Drawing.Size(87, 20);
            this.comPortCBox.TabIndex = 44;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(48, 96);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 12);
            this.label4.TabIndex = 43;
            this.label4.Text = "Stop Bits";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(66, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 12);
            this.label3.TabIndex = 42;
            this.label3.Text = "Parity";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 12);
            this.label2.TabIndex = 41;
            this.label2.Text = "Port Number";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 12);
            this.label1.TabIndex = 40;
            this.label1.Text = "Com Port";
            // 
            // FileSend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 354);
            this.Controls.Add(this.remainingTimerLabel);
            this.Controls.Add(this.transferRateLabel);
            this.Controls.Add(this.sentByteLabel);
            this.Controls.Add(this.totalByteLabel);
            this.Controls.Add(this.elapsedTimerLabel);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.sendBtn);
            this.Controls.Add(this.protocolCBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.searchBtn);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.filepathTBox);
            this.Controls.Add(this.connectBtn);
            this.Controls.Add(this.flowcontrolCBox);
            this.Controls.Add(this.databitsCBox);
            this.Controls.Add(this.baudrateCBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.stopbitsCBox);
            this.Controls.Add(this.parityCBox);
            this.Controls.Add(this.comPortCBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FileSend";
            this.Text = "FileSend";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_Closed);
            this.Load += new System.EventHandler(this.FileSend_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label remainingTimerLabel;
        private Label transferRateLabel;
        private Label sentByteLabel;
        private Label totalByteLabel;
        private Label elapsedTimerLabel;
        private Label label17;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label11;
        private Label label12;
        private ProgressBar progressBar1;
        private Button sendBtn;
        private ComboBox protocolCBox;
        private Label label10;
        private Button searchBtn;
        private Label label8;
        private Label label9;
        private TextBox filepathTBox;
        private Button connectBtn;
        private ComboBox flowcontrolCBox;
        private ComboBox databitsCBox;
        private ComboBox baudrateCBox;
        private Label label5;
        private Label label6;
        private Label label7;
        private ComboBox stopbitsCBox;
        private ComboBox parityCBox;
        private ComboBox comPortCBox;
        private Label label4;
        private Label label3;
        private Label label2;
        private Label label1;
    }
}
