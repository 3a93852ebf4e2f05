/*
 * Sends one file over a serial port with YModem from a fixed-size form. Load fills the combo
 * boxes, and connectBtn_Click uses them to set up the port. sendBtn_Click reads the whole file and
 * starts SendFile on its own thread. SendFile builds block 0, the 1024-byte data blocks and the
 * closing block, and hands each to SendBlock and SendUntilAck, which wait for replies through
 * ReadReply. The shared sendStatus flag, cleared by Stop, Disconnect or closing the form, ends any
 * wait.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace TestView3._0
{
    /// <summary>
    /// Sends one file by YModem: block 0 with its name and size, 1024-byte STX blocks, EOT, and the
    /// empty block 0 that ends the batch. The replies are read on the sending thread.
    /// </summary>
    public partial class FileSend : Form
    {
        #region Declaration
        /// <summary>
        /// The YModem control bytes: SOH heads a 128-byte block and STX a 1024-byte block. EOT ends
        /// the file, ACK and NAK accept or reject, CAN cancels, and 'C' is the receiver's request
        /// to start with CRC checks.
        /// </summary>
        private const byte SYMBOL_SOH = 0x01;
        private const byte SYMBOL_STX = 0x02;
        private const byte SYMBOL_EOT = 0x04;
        private const byte SYMBOL_ACK = 0x06;
        private const byte SYMBOL_NAK = 0x15;
        private const byte SYMBOL_CA = 0x18;
        private const byte SYMBOL_C = 0x43;

        /// <summary>送信サイズ。</summary>
        private const int SENDSIZE = 1024;

        /// <summary>応答を待つ時間(ミリ秒)。</summary>
        private const int REPLY_TIMEOUT = 60000;

        /// <summary>CRCの計算に用いる。</summary>
        private Crc16Ccitt crc = new Crc16Ccitt(InitialCrcValue.Zeros);

        /// <summary>使用するシリアルポート。</summary>
        private SerialPort serialPort;

        /// <summary>送信スレッド。</summary>
        private Thread sendThread;

        /// <summary>送信中はtrue、Stopでfalse。</summary>
        private bool sendStatus = false;

        /// <summary>送信ファイルサイズ。</summary>
        private int filesize;

        /// <summary>送信済みのデータの長さ。</summary>
        private int sentSize = 0;

        /// <summary>
        /// Load selects index 13 of this list, which is 115200.
        /// </summary>
        private string[] baudRateText = new string[]
        {
            "300", "600", "1200", "2400", "3600",   "4800", "7200", "9600", "14400", "19200","28800",
            "38400","57600", "115200","230400","460800","921600"
        };
        private string[] dataBitsText = new string[] { "5", "6", "7", "8" };
        /// <summary>
        /// Order matters here. connectBtn_Click casts the selected index straight to Parity, so
        /// None, Odd, Even, Mark and Space must stay at 0 to 4.
        /// </summary>
        private string[] parityText = new string[] { "None", "odd", "Even", "Mark", "Space" };
        private string[] stopBitsText = new string[] { "1", "2", "1.5" };
        /// <summary>
        /// Parallel to stopBitsText. StopBits has One = 1, Two = 2 and OnePointFive = 3, so "1.5"
        /// maps to 3.
        /// </summary>
        private string[] stopBitsValue = new string[] { "1", "2", "3" };
        private string[] flowcontrlText = new string[] { "None", "SW", "HW", "HW/SW" };
        private string[] protocolText = new string[] { "YModem" };
        #endregion

        public FileSend()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disables the file and send buttons until a port opens. It also sets the static delegates
        /// that the sending thread's UI helpers need, and loads the option lists with their
        /// defaults.
        /// </summary>
        private void FileSend_Load(object sender, EventArgs e)
        {
            // サイズを固定
            MaximumSize = Size;
            MinimumSize = Size;

            searchBtn.Enabled = false;
            sendBtn.Enabled = false;

            _textLabel = new LabelTextDelegate(LabelText);
            _textButton = new ButtonTextDelegate(ButtonText);
            _Progressbar = new ProgressDelegate(ProgressBar_Step);
            _MessageBox = new MessageBoxDelegate(ShowMessageBox);

            serialPort = new SerialPort();

            string[] PortNames;
            try
            {
                PortNames = SerialPort.GetPortNames();
                // シリアルポート名を昇順ソート
                Array.Sort(PortNames, (a, b) => int.Parse(a.Substring(3)) - int.Parse(b.Substring(3)));
            }
            catch
            {
                PortNames = new string[255];
                for (int i = 0; i < PortNames.Length; i++)
                {
                    PortNames[i] = "COM" + (i + 1);
                }
            }

            comPortCBox.DataSource = PortNames;
            comPortCBox.SelectedIndex = 0;
            baudrateCBox.DataSource = baudRateText;
            baudrateCBox.SelectedIndex = 13;
            databitsCBox.DataSource = dataBitsText;
            databitsCBox.SelectedIndex = 3;
            parityCBox.DataSource = parityText;
            parityCBox.SelectedIndex = 0;
            stopbitsCBox.DataSource = stopBitsText;
            stopbitsCBox.SelectedIndex = 0;
            flowcontrolCBox.DataSource = flowcontrlText;
            flowcontrolCBox.SelectedIndex = 0;
            protocolCBox.DataSource = protocolText;
            protocolCBox.SelectedIndex = 0;
        }

        private void Form_Closed(object sender, EventArgs e)
        {
            sendStatus = false;
            if (serialPort != null)
            {
                serialPort.Dispose();
            }
        }

        private void connectBtn_Click(object sender, EventArgs e)
        {
            if (connectBtn.Text.Equals("Connect"))
            {
                try
                {
                    serialPort.PortName = comPortCBox.Text;
                    serialPort.BaudRate = int.Parse(baudrateCBox.Text);
                    serialPort.DataBits = int.Parse(databitsCBox.Text);
                    // Each combo box index is used directly as the enum value, so it relies on the
                    // order of the option arrays above.
                    serialPort.Parity = (Parity)parityCBox.SelectedIndex;
                    serialPort.StopBits = (StopBits)int.Parse(stopBitsValue[stopbitsCBox.SelectedIndex]);
                    serialPort.Handshake = (Handshake)flowcontrolCBox.SelectedIndex;
                    serialPort.Open();
                    connectBtn.Text = "Disconnect";
                    searchBtn.Enabled = true;
                    sendBtn.Enabled = true;
                }
                catch
                {
                    _ = MessageBoxEx.Show(this, "Connect Failed.", "Error");
                }
            }
            else
            {
                // Clearing the flag first makes a running ReadReply stop waiting. Closing the port
                // then makes SendFile's next write throw, which SendFile reports as a failure.
                sendStatus = false;
                serialPort.Close();
                connectBtn.Text = "Connect";
                searchBtn.Enabled = false;
                sendBtn.Enabled = false;
            }
        }

        /// <summary>
        /// ファイル選択ダイアログを開いて送信ファイルを選択。
        /// </summary>
        private void searchBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                filepathTBox.Text = fileDialog.FileName;
            }
        }

        /// <summary>
        /// 送信ボタン押下時の処理。Stopは送信中の転送を取り消す。
        /// </summary>
        private void sendBtn_Click(object sender, EventArgs e)
        {
            if (sendBtn.Text.Equals("Send"))
            {
                // The thread gets its own copy of the name and bytes, so editing the path box
                // during a send has no effect.
                if (!File.Exists(filepathTBox.Text))
                {
                    _ = MessageBoxEx.Show(this, "No file path.", "Error");
                    return;
                }
                byte[] data = File.ReadAllBytes(filepathTBox.Text);
                string name = Path.GetFileName(filepathTBox.Text);
                filesize = data.Length;
                sentSize = 0;
                progressBar1.Value = 0;
                progressBar1.Step = 1;
                // Allows one progress step per 1024-byte block and at least one step. For example,
                // 2500 bytes gives (2500 + 1023) / 1024 = 3 steps, and an empty file gives 1.
                progressBar1.Maximum = Math.Max(1, (filesize + SENDSIZE - 1) / SENDSIZE);
                totalByteLabel.Text = filesize.ToString() + " Bytes";
                sendBtn.Text = "Stop";
                sendStatus = true;
                sendThread = new Thread(() => SendFile(name, data));
                sendThread.Start();
            }
            else
            {
                // Stop only clears the flag. The sending thread sees it in ReadReply, fails the
                // transfer and restores the button text itself.
                sendStatus = false;
            }
        }

        /// <summary>
        /// YModemでファイルを送信する。
        /// </summary>
        private void SendFile(string name, byte[] data)
        {
            bool sent = false;
            var watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Drops stale input so an old 'C' or ACK is not taken as this transfer's reply.
                serialPort.DiscardInBuffer();
                // The receiver asks with 'C' and block 0 carries the name and size. After its ACK,
                // the receiver sends another 'C' before the data. Each step runs only if the one
                // before succeeded.
                sent = WaitFor(SYMBOL_C) && SendBlock(0, BuildFirstBlock(name, data.Length)) && WaitFor(SYMBOL_C);
                for (int seq = 1; sent && sentSize < data.Length; seq++)
                {
                    // sentSize moves only after an ACK, so 2500 bytes go as blocks 1 to 3 with
                    // sentSize 1024, 2048 and then 2500. An empty file sends no data block.
                    sent = SendBlock(seq, BuildDataBlock(data, sentSize));
                    if (sent)
                    {
                        sentSize = Math.Min(data.Length, sentSize + SENDSIZE);
                        ProgressBar_Step();
                        ShowTimes(watch);
                    }
                }
                // EOT is resent on NAK until it is ACKed. After the next 'C', an all-zero block 0
                // tells the receiver that no file follows.
                sent = sent && SendUntilAck(new byte[] { SYMBOL_EOT }) && WaitFor(SYMBOL_C) && SendBlock(0, new byte[128]);
                // Any failure, Stop included, sends five CAN bytes to cancel the receiver.
                if (!sent)
                {
                    // 中断: CANを送る
                    serialPort.Write(new byte[] { SYMBOL_CA, SYMBOL_CA, SYMBOL_CA, SYMBOL_CA, SYMBOL_CA }, 0, 5);
                }
            }
            catch (Exception)
            {
                // Any exception, such as a write to a port closed by Disconnect, counts as a
                // failed send.
                sent = false;
            }
            // Runs on every path so that a new send can start: the flag is cleared and the button
            // shows Send again.
            sendStatus = false;
            ButtonText(sendBtn, "Send");
            if (sent)
                ShowMessageBox("Send Success!", "Success");
            else
                ShowMessageBox("Send Failed.", "Error");
        }

        /// <summary>
        /// ブロック0: ファイル名、NUL、10進のサイズ、NULを128バイトまで0で埋める。
        /// </summary>
        public static byte[] BuildFirstBlock(string name, int size)
        {
            // For example, "a.txt" with size 2500 gives the 11 bytes of "a.txt", NUL, "2500", NUL,
            // followed by 117 zeros. Info longer than 128 bytes is cut off, and non-ASCII
            // characters become '?'.
            byte[] block = new byte[128];
            byte[] info = System.Text.Encoding.ASCII.GetBytes(name + "\0" + size + "\0");
            Array.Copy(info, block, Math.Min(info.Length, block.Length));
            return block;
        }

        /// <summary>
        /// offsetからの1024バイト、最後のブロックは0x1Aで埋める。
        /// </summary>
        public static byte[] BuildDataBlock(byte[] data, int offset)
        {
            byte[] block = new byte[SENDSIZE];
            // For example, 2500 bytes at offset 2048 copy 452 bytes and pad the other 572 with
            // 0x1A. Every block is 1024 bytes, so data always goes as STX.
            int length = Math.Min(SENDSIZE, data.Length - offset);
            Array.Copy(data, offset, block, 0, length);
            for (int i = length; i < SENDSIZE; i++)
                block[i] = 0x1A;
            return block;
        }

        /// <summary>
        /// ブロックを送信しACKを待つ。
        /// </summary>
        private bool SendBlock(int seq, byte[] payload)
        {
            // The packet is the header, seq, its ones' complement, the payload, then the CRC high
            // byte first. That makes 1029 bytes for a data block and 133 for block 0. The byte
            // casts keep only 8 bits, so seq 256 is sent as 0 with complement 0xFF.
            byte[] packet = new byte[payload.Length + 5];
            packet[0] = payload.Length == SENDSIZE ? SYMBOL_STX : SYMBOL_SOH;
            packet[1] = (byte)seq;
            packet[2] = (byte)~seq;
            Array.Copy(payload, 0, packet, 3, payload.Length);
            Array.Copy(crc.ComputeChecksumBytes(payload), 0, packet, payload.Length + 3, 2);
            return SendUntilAck(packet);
        }

        /// <summary>
        /// 送信してACKを待つ。NAKなら再送(EOTはNAK、EOT、ACK)、CANや無応答なら中断。
        /// </summary>
        private bool SendUntilAck(byte[] packet)
        {
            // Makes up to 10 writes: ACK returns true and NAK sends again. CAN, Stop, a closed
            // port or 60 seconds of silence fail at once.
            for (int retry = 0; retry < 10; retry++)
            {
                serialPort.Write(packet, 0, packet.Length);
                int reply = ReadReply(SYMBOL_ACK, SYMBOL_NAK);
                if (reply == SYMBOL_ACK)
                    return true;
                if (reply != SYMBOL_NAK)
                    return false;
            }
            return false;
        }

        private bool WaitFor(byte symbol)
        {
            return ReadReply(symbol, symbol) == symbol;
        }

        /// <summary>
        /// 送信スレッドで応答を読む。他のバイトは読み捨てる。CAN、Stop、時間切れは-1。
        /// </summary>
        private int ReadReply(byte first, byte second)
        {
            // Polls every 5 ms instead of blocking in ReadByte, so Stop or a closed port ends the
            // wait quickly. The 60-second limit counts from this call, not from the start of the
            // transfer.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (sendStatus && serialPort.IsOpen && watch.ElapsedMilliseconds < REPLY_TIMEOUT)
            {
                if (serialPort.BytesToRead > 0)
                {
                    int b = serialPort.ReadByte();
                    if (b == first || b == second)
                        return b;
                    if (b == SYMBOL_CA)
                        return -1;
                }
                else
                {
                    Thread.Sleep(5);
                }
            }
            return -1;
        }

        private void ShowTimes(System.Diagnostics.Stopwatch watch)
        {
            LabelText(sentByteLabel, sentSize.ToString() + " Bytes");
            // The percentage is computed in long because sentSize * 100 would overflow int above
            // about 21 MB. The zero check guards the division for an empty file.
            LabelText(transferRateLabel, (filesize == 0 ? 100 : (int)((long)sentSize * 100 / filesize)).ToString() + " %");
            LabelText(elapsedTimerLabel, string.Format("{0:00}:{1:00}:{2:00}", (int)watch.Elapsed.TotalHours, watch.Elapsed.Minutes, watch.Elapsed.Seconds));
            // Scales elapsed time by bytes left over bytes sent. For example, 10 s for 1024 of
            // 4096 bytes gives 10 * 3072 / 1024 = 30 s. Hours come from TotalHours, so they do not
            // wrap at 24.
            var remaining = sentSize == 0 ? TimeSpan.Zero : TimeSpan.FromTicks(watch.Elapsed.Ticks * (filesize - sentSize) / sentSize);
            LabelText(remainingTimerLabel, string.Format("{0:00}:{1:00}:{2:00}", (int)remaining.TotalHours, remaining.Minutes, remaining.Seconds));
        }

        #region Label access
        /// <summary>
        /// These are static delegates set in FileSend_Load. The helpers below pass them to Invoke
        /// or BeginInvoke to rerun themselves on the UI thread.
        /// </summary>
        delegate void LabelTextDelegate(Label ctrl, String s);
        private static LabelTextDelegate _textLabel = null;
        private delegate void ButtonTextDelegate(Button ctrl, String s);
        private static ButtonTextDelegate _textButton = null;
        private delegate void ProgressDelegate();
        private static ProgressDelegate _Progressbar = null;
        private delegate void MessageBoxDelegate(string data, string id);
        private static MessageBoxDelegate _MessageBox = null;

        public void LabelText(Label ctrl, String s)
        {
            if (ctrl.InvokeRequired)
            {
                // Invoke waits, so the sending thread blocks until the UI thread has set the text.
                ctrl.Invoke(_textLabel, new object[] { ctrl, s });
            }
            else
            {
                ctrl.Text = s;
            }
        }

        public void ButtonText(Button ctrl, String s)
        {
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(_textButton, new object[] { ctrl, s });
            }
            else
            {
                ctrl.Text = s;
            }
        }

        public void ProgressBar_Step()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(_Progressbar);
            }
            else
            {
                progressBar1.PerformStep();
            }
        }

        public void ShowMessageBox(string data, string id)
        {
            if (this.InvokeRequired)
            {
                // The call is queued without waiting, so the sending thread can end while the
                // message box is still open.
                this.BeginInvoke(_MessageBox, new object[] { data, id });
                return;
            }
            MessageBoxEx.Show(this, data, id);
        }
        #endregion
    }
}
