namespace TestView3._0
{
    partial class SocketPorts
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SocketPorts));
            this.socketPortsStopDataBtn = new System.Windows.Forms.Button();
            this.socketPortsSendDataBtn = new System.Windows.Forms.Button();
            this.socketPortsClearBtn = new System.Windows.Forms.Button();
            this.socketPortsDisconnectBtn = new System.Windows.Forms.Button();
            this.socketPortsConnectBtn = new System.Windows.Forms.Button();
            this.socketPortsTerminalBtn = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Source = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Destination = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SendBytes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiveBytes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Runningtime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.socketPortsTileBtn = new System.Windows.Forms.Button();
            this.SocketShowHexChkBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // socketPortsStopDataBtn
            // 
            this.socketPortsStopDataBtn.Location = new System.Drawing.Point(374, 9);
            this.socketPortsStopDataBtn.Name = "socketPortsStopDataBtn";
            this.socketPortsStopDataBtn.Size = new System.Drawing.Size(75, 23);
            this.socketPortsStopDataBtn.TabIndex = 15;
            this.socketPortsStopDataBtn.Text = "Stop";
            this.socketPortsStopDataBtn.UseVisualStyleBackColor = true;
            this.socketPortsStopDataBtn.Click += new System.EventHandler(this.socketPortsStopDataBtn_Click);
            // 
            // socketPortsSendDataBtn
            // 
            this.socketPortsSendDataBtn.Location = new System.Drawing.Point(293, 9);
            this.socketPortsSendDataBtn.Name = "socketPortsSendDataBtn";
            this.socketPortsSendDataBtn.Size = new System.Drawing.Size(75, 23);
            this.socketPortsSendDataBtn.TabIndex = 14;
            this.socketPortsSendDataBtn.Text = "Send";
            this.socketPortsSendDataBtn.UseVisualStyleBackColor = true;
            this.socketPortsSendDataBtn.Click += new System.EventHandler(this.socketPortsSendDataBtn_Click);
            // 
            // socketPortsClearBtn
            // 
            this.socketPortsClearBtn.Location = new System.Drawing.Point(212, 9);
            this.socketPortsClearBtn.Name = "socketPortsClearBtn";
            this.socketPortsClearBtn.Size = new System.Drawing.Size(75, 23);
            this.socketPortsClearBtn.TabIndex = 13;
            this.socketPortsClearBtn.Text = "Clear";
            this.socketPortsClearBtn.UseVisualStyleBackColor = true;
            this.socketPortsClearBtn.Click += new System.EventHandler(this.socketPortsClearBtn_Click);
            // 
            // socketPortsDisconnectBtn
            // 
            this.socketPortsDisconnectBtn.Location = new System.Drawing.Point(122, 9);
            this.socketPortsDisconnectBtn.Name = "socketPortsDisconnectBtn";
            this.socketPortsDisconnectBtn.Size = new System.Drawing.Size(84, 23);
            this.socketPortsDisconnectBtn.TabIndex = 11;
            this.socketPortsDisconnectBtn.Text = "Disconnect";
            this.socketPortsDisconnectBtn.UseVisualStyleBackColor = true;
            this.socketPortsDisconnectBtn.Click += new System.EventHandler(this.socketPortsDisconnectBtn_Click);
            // 
            // socketPortsConnectBtn
            // 
            this.socketPortsConnectBtn.Location = new System.Drawing.Point(12, 9);
            this.socketPortsConnectBtn.Name = "socketPortsConnectBtn";
            this.socketPortsConnectBtn.Size = new System.Drawing.Size(104, 23);
            this.socketPortsConnectBtn.TabIndex = 10;
            this.socketPortsConnectBtn.Text = "Connect/Listen";
            this.socketPortsConnectBtn.UseVisualStyleBackColor = true;
            this.socketPortsConnectBtn.Click += new System.EventHandler(this.socketPortsConnectBtn_Click);
            // 
            // socketPortsTerminalBtn
            // 
            this.socketPortsTerminalBtn.Location = new System.Drawing.Point(455, 9);
            this.socketPortsTerminalBtn.Name = "socketPortsTerminalBtn";
            this.socketPortsTerminalBtn.Size = new System.Drawing.Size(75, 23);
            this.socketPortsTerminalBtn.TabIndex = 16;
            this.socketPortsTerminalBtn.Text = "Terminal";
            this.socketPortsTerminalBtn.UseVisualStyleBackColor = true;
            this.socketPortsTerminalBtn.Click += new System.EventHandler(this.socketPortsTerminalBtn_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Port,
            this.Status,
            this.Source,
            this.Destination,
            this.SendBytes,
            this.ReceiveBytes,
            this.Runningtime});
            this.dataGridView1.Location = new System.Drawing.Point(12, 38);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(775, 88);
            this.dataGridView1.TabIndex = 9;
            // 
            // Port
            // 
            this.Port.HeaderText = "Port";
            this.Port.Name = "Port";
            this.Port.Width = 80;
            // 
            // Status
            // 
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.Width = 90;
            // 
            // Source
            // 
            this.Source.HeaderText = "Source";
            this.Source.Name = "Source";
            this.Source.Width = 150;
            // 
            // Destination
            // 
            this.Destination.HeaderText = "Destination";
            this.Destination.Name = "Destination";
            this.Destination.Width = 150;
            // 
            // SendBytes
            // 
            dataGridViewCellStyle2.Format = "N0";
            this.SendBytes.DefaultCellStyle = dataGridViewCellStyle2;
            this.SendBytes.HeaderText = "Send Bytes";
            this.SendBytes.Name = "SendBytes";
            // 
            // ReceiveBytes
            // 
            dataGridViewCellStyle3.Format = "N0";
            this.ReceiveBytes.DefaultCellStyle = dataGridViewCellStyle3;
            this.ReceiveBytes.HeaderText = "Recv Bytes";
            this.ReceiveBytes.Name = "ReceiveBytes";
            // 
            // Runningtime
            // 
            this.Runningtime.HeaderText = "Run Times";
            this.Runningtime.Name = "Runningtime";
            // 
            // socketPortsTileBtn
            // 
            this.socketPortsTileBtn.Location = new System.Drawing.Point(536, 9);
            this.socketPortsTileBtn.Name = "socketPortsTileBtn";
            this.socketPortsTileBtn.Size = new System.Drawing.Size(75, 23);
            this.socketPortsTileBtn.TabIndex = 17;
            this.socketPortsTileBtn.Text = "Tile";
            this.socketPortsTileBtn.UseVisualStyleBackColor = true;
            this.socketPortsTileBtn.Click += new System.EventHandler(this.socketPortsTileBtn_Click);
            // 
            // SocketShowHexChkBox
            // 
            this.SocketShowHexChkBox.AutoSize = true;
            this.SocketShowHexChkBox.Location = new System.Drawing.Point(702, 13);
            this.SocketShowHexChkBox.Name = "SocketShowHexChkBox";
            this.SocketShowHexChkBox.Size = new System.Drawing.Size(82, 16);
            this.SocketShowHexChkBox.TabIndex = 18;
            this.SocketShowHexChkBox.Text = "Show Hex";
            this.SocketShowHexChkBox.UseVisualStyleBackColor = true;
            this.SocketShowHexChkBox.CheckedChanged += new System.EventHandler(this.SocketShowHexChkBox_CheckedChanged);
            // 
            // SocketPorts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 138);
            this.Controls.Add(this.SocketShowHexChkBox);
            this.Controls.Add(this.socketPortsTileBtn);
            this.Controls.Add(this.socketPortsStopDataBtn);
            this.Controls.Add(this.socketPortsSendDataBtn);
            this.Controls.Add(this.socketPortsClearBtn);
            this.Controls.Add(this.socketPortsDisconnectBtn);
            this.Controls.Add(this.socketPortsConnectBtn);
            this.Controls.Add(this.socketPortsTerminalBtn);
            this.Controls.Add(this.dataGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SocketPorts";
            this.Text = "Socket Ports";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SocketPorts_Closed);
            this.Load += new System.EventHandler(this.SocketPorts_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button socketPortsStopDataBtn;
        private System.Windows.Forms.Button socketPortsSendDataBtn;
        private System.Windows.Forms.Button socketPortsClearBtn;
        private System.Windows.Forms.Button socketPortsDisconnectBtn;
        private System.Windows.Forms.Button socketPortsConnectBtn;
        private System.Windows.Forms.Button socketPortsTerminalBtn;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Port;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn Source;
        private System.Windows.Forms.DataGridViewTextBoxColumn Destination;
        private System.Windows.Forms.DataGridViewTextBoxColumn SendBytes;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiveBytes;
        private System.Windows.Forms.DataGridViewTextBoxColumn Runningtime;
        private System.Windows.Forms.Button socketPortsTileBtn;
        private System.Windows.Forms.CheckBox SocketShowHexChkBox;
    }
}
