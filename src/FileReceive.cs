/*
 * Receives a file over a serial port as a YMODEM or ZMODEM receiver and shows its progress on the
 * form. Connect opens the port and starts a thread that polls it every 10 ms and calls
 * serialPort_DataReceived whenever bytes are waiting. Receive starts requestTimer, which sends the
 * opening request once a second ('C' for YMODEM, a ZRINIT header for ZMODEM) until a reply stops
 * it. In YMODEM mode, arrivals collect in receiveDataBuff; DataReceiveProcessing cuts them into
 * frames, and DataReceiveProcessingSubRoutine writes each block and answers ACK or NAK. In ZMODEM
 * mode, bytes go one at a time through the _state machine into ProcessHeader, ParseFileInfo and
 * ProcessFileData. Both paths share file, filesize and receivedDataLength, which the timer thread
 * and the Invoke-based label and progress helpers read; a transfer ends through Completed, Abort
 * or sendAbort.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.IO;
using Crc;
using System.Threading.Tasks;

namespace TestView3._0
{
    public partial class FileReceive : Form
    {
        #region Declaration
        public string Caption => "ZMODEM";

        /// <summary>
        /// Five-byte ZMODEM header: a type byte plus four parameter bytes ZP0..ZP3. The ZF
        /// properties read the same bytes in reverse order, so ZF0 is ZP3 and ZF3 is ZP0, which
        /// matches the index constants ZF0 = 3 … ZF3 = 0 declared further down.
        /// </summary>
        protected struct Header
        {
            public readonly byte Type;
            public readonly byte ZP0;
            public readonly byte ZP1;
            public readonly byte ZP2;
            public readonly byte ZP3;
            public byte ZF3 => ZP0;
            public byte ZF2 => ZP1;
            public byte ZF1 => ZP2;
            public byte ZF0 => ZP3;

            /// <summary>
            /// Reads a header from the first five bytes of a decoded frame. CheckHeader passes
            /// _rcvPacket here, and the CRC bytes after the fifth byte are not looked at; the array
            /// must hold at least five bytes.
            /// </summary>
            public Header(byte[] buf)
            {
                Type = buf[0];
                ZP0 = buf[1];
                ZP1 = buf[2];
                ZP2 = buf[3];
                ZP3 = buf[4];
            }

            /// <summary>
            /// Flag-style constructor. Each flag argument lands in the opposite slot: zf0 goes to
            /// ZP3 and zf3 to ZP0, so the ZF0 property reads zf0 back. SendZRInit passes its
            /// capability bits this way.
            /// </summary>
            public Header(byte type, byte zf0 = 0, byte zf1 = 0, byte zf2 = 0, byte zf3 = 0)
            {
                Type = type;
                ZP0 = zf3;
                ZP1 = zf2;
                ZP2 = zf1;
                ZP3 = zf0;
            }

            /// <summary>
            /// Position-style constructor that stores pos little-endian. For example, 0x00012345
            /// gives ZP0 0x45, ZP1 0x23, ZP2 0x01 and ZP3 0x00. SendZRPOS uses it to report
            /// _filePos.
            /// </summary>
            public Header(byte type, uint pos)
            {
                Type = type;
                ZP0 = (byte)(pos >> 0);
                ZP1 = (byte)(pos >> 8);
                ZP2 = (byte)(pos >> 16);
                ZP3 = (byte)(pos >> 24);
            }
        }

        /// <summary>
        /// Width of the frame check. ZBIN and ZHEX headers select CRC16 with two check bytes and
        /// ZBIN32 selects CRC32 with four; the data subpackets after a header keep the width the
        /// header chose.
        /// </summary>
        protected enum CRCType { CRC16, CRC32 };

        /// <summary>転送要求パケットの送信タイマー。</summary>
        private System.Timers.Timer requestTimer;

        /// <summary>受信モード。</summary>
        private int receiveMode;

        /// <summary>
        /// Values for receiveMode. protocolCBox_SelectedIndexChanged maps combo index 0 to YMODEM
        /// and any other index to ZMODEM. receiveMode starts at 0, so YMODEM is the default.
        /// </summary>
        private const int MODE_YMODEM = 0;
        private const int MODE_ZMODEM = 1;

        /// <summary>受信バッファ。</summary>
        private readonly byte[] _rcvPacket = new byte[MAX_BLOCK + 6];

        /// <summary>
        /// ZMODEM framing bytes. The parser accepts one or more ZPAD, then ZDLE, then a format
        /// byte. ZDLE also escapes a byte by sending ZDLE followed by the byte XOR 0x40, which is
        /// why a literal ZDLE appears on the wire as ZDLEE.
        /// </summary>
        protected const byte ZPAD = 0x2a;   // ZModem package header
        protected const byte ZDLE = 0x18;	// ZModem Escape
        protected const byte ZDLEE = (ZDLE ^ 0x40);	// Escaped ZDLE as transmitted
        protected const byte ZBIN = 0x41;   // Binary frame indicator
        protected const byte ZHEX = 0x42;	// HEX frame indicator
        protected const byte ZBIN32 = 0x43;	// Binary frame with 32 bit FCS
        /// <summary>
        /// Header type codes. The code is the first byte of every header, and ProcessHeader
        /// switches on it.
        /// </summary>
        protected const byte ZRQINIT = 0x00;	// Request receiver init
        protected const byte ZRINIT = 0x01;	// Receiver init
        protected const byte ZSINIT = 0x02;	// Sender init
        protected const byte ZACK = 0x03;	// Ack to above
        protected const byte ZFILE = 0x04;	// File name
        protected const byte ZSKIP = 0x05;	// Skip this file
        protected const byte ZNAK = 0x06;	// Last packet was garbled
        protected const byte ZABORT = 0x07;	// Abort batch transfers
        protected const byte ZFIN = 0x08;	// Finish session
        protected const byte ZRPOS = 0x09;	// Resume data trans at this position
        protected const byte ZDATA = 0x0a;	// Data packet(s) follow
        protected const byte ZEOF = 0x0b;	// End of file
        protected const byte ZFERR = 0x0c;	// Error in reading or writing
        protected const byte ZCRC = 0x0d;	// Request for file CRC and response
        protected const byte ZCHALLENGE = 0x0e;	// Security challenge
        protected const byte ZCOMPL = 0x0f;	// Request is complete
        protected const byte ZCAN = 0x10;	// Other end canned session with CAN*5
        protected const byte ZFREECNT = 0x11;	// Request for free bytes on filesystem
        protected const byte ZCOMMAND = 0x12;	// Command from sending program
        protected const byte ZSTDERR = 0x13;	// Output to standard error data
        /// <summary>
        /// Subpacket terminators. After a ZDLE, one of these ends a data subpacket and is followed
        /// by the CRC bytes. The receive loop treats ZCRCE and ZCRCW as the end of a frame, with
        /// ZCRCW also answered by ZACK, and treats ZCRCG or ZCRCQ as followed by another subpacket.
        /// </summary>
        protected const byte ZCRCE = 0x68; // 'h' // Protection character
        protected const byte ZCRCG = 0x69; // 'i' // Protection character
        protected const byte ZCRCQ = 0x6a; // 'j' // Protection character
        protected const byte ZCRCW = 0x6b; // 'k' // Protection character
        protected const byte ZRUB0 = 0x6c; // 'l' // Translate code, Protection character d(7F)
        protected const byte ZRUB1 = 0x6d; // 'm' // Translate code, Protection character d+0x80(FF)

        /// <summary>
        /// Byte positions of the flags within a header's four parameter bytes. They run in reverse
        /// relative to ZP0..ZP3, and the Header struct properties mirror this layout.
        /// </summary>
        protected const int ZF0 = 3;       // First flag byte T(XON,XOFF,ESC8)C(Esc,Con,Turbo,Window,Ovlay,CRC32)
        protected const int ZF1 = 2;       //                  E(CttlEsc,8bitEsc)
        protected const int ZF2 = 1;       //                  L(LZW)C(MSB Parity,FDX,Half)
        protected const int ZF3 = 0;
        protected const int ZP0 = 0;  // their assignation
        protected const int ZP1 = 1;  // differs on type
        protected const int ZP2 = 2;
        protected const int ZP3 = 3;

        /// <summary>
        /// Receiver capability bits carried in ZF0 of a ZRINIT header. SendZRInit advertises
        /// CANFC32 | CANOVIO, which is 0x22.
        /// </summary>
        protected const byte CANFDX = 0x01;    // Rx can send and receive true FDX
        protected const byte CANOVIO = 0x02;   // Rx can receive data during disk I/O
        protected const byte CANBRK = 0x04;	// Rx can send a break signal
        protected const byte CANCRY = 0x08;	// Receiver can decrypt
        protected const byte CANLZW = 0x10;	// Receiver can uncompress
        protected const byte CANFC32 = 0x20;	// Receiver can use 32 bit Frame Check
        protected const byte ESCCTL = 0x40;    // Senders request verbal escape of Ctl characters
        protected const byte ESC8 = 0x80;      // Senders request verbal escape of 8th bit

        protected const byte ZCBIN = 1;        // Normal
        protected const byte ZCNL = 2;

        /// <summary>
        /// Plain control bytes. CAN has the same value as ZDLE, so the CAN counter in
        /// serialPort_DataReceived also rises on ZDLE escape bytes. Only a run of six in a row
        /// triggers the peer-abort path.
        /// </summary>
        protected const byte CR = 0x0d;
        protected const byte LF = 0x0a;
        protected const byte XON = 17;
        protected const byte XOFF = 19;
        protected const byte CAN = 0x18;
        protected const byte BS = 0x08;

        /// <summary>
        /// Largest data subpacket the ZMODEM buffer is sized for. _rcvPacket adds 6 bytes, so 8192
        /// data bytes plus the terminator and a four-byte CRC (8197 bytes) still fit.
        /// </summary>
        protected const int MAX_BLOCK = 1024 * 8;

        /// <summary>内部処理用の作業バッファ。</summary>
        private byte[] _sndBuff = new byte[21];

        /// <summary>内部処理用の作業バッファ。</summary>
        private byte[] _singleByteBuff = new byte[1];

        /// <summary>停止されたらtrueが入る。</summary>
        private bool _stopped;
        /// <summary>
        /// Set once Abort starts. Together with _stopped, it makes Abort ignore any further calls.
        /// </summary>
        private bool _aborting;

        /// <summary>受信されたパケットの長さ。</summary>
        private int _rcvPacketLen;

        /// <summary>受信データ用バッファ。</summary>
        private byte[] receiveData = new byte[1024 * 4];

        /// <summary>パケット番号。</summary>
        private int seq_num = 0x01;

        /// <summary>送信サイズ。</summary>
        private int SENDSIZE = 1024;

        /// <summary>CRCの計算に用いる。</summary>
        private byte[] crcfooter = new byte[2];

        /// <summary>CRCの計算に用いる。</summary>
        private Crc16Ccitt crc = new Crc16Ccitt(InitialCrcValue.Zeros);

        /// <summary>変換に用いる。</summary>
        private byte[] temparr = new byte[1024];

        private System.Text.StringBuilder sb = new System.Text.StringBuilder();
        #endregion

        #region Variable
        /// <summary>
        /// Only builds the controls here. The port, the timer and the UI-thread delegates are
        /// created later, in FileReceive_Load.
        /// </summary>
        public FileReceive()
        {
            InitializeComponent();
        }

        /// <summary>残りの必要なバイト数。</summary>
        private int _bytesNeeded;
        /// <summary>
        /// Current step of the ZMODEM byte parser. It starts as None, which no case in the parser
        /// handles, so ZMODEM bytes are read and dropped until StartListening sets WaitingZPAD.
        /// </summary>
        private State _state;
        /// <summary>
        /// True after the high nibble of a hex-encoded byte has been stored, so that the next hex
        /// digit is ORed in as the low nibble.
        /// </summary>
        private bool _hexLo;
        /// <summary>
        /// True when the previous byte was ZDLE. The current byte is then taken as an escaped value
        /// or as a subpacket terminator.
        /// </summary>
        private bool _gotZDLE;
        /// <summary>
        /// Count of consecutive CAN bytes. Any other byte resets it to zero.
        /// </summary>
        private int _canCount;
        private CRCType _crcType;

        /// <summary>
        /// 最後にデータを受信したUTC時間。
        /// </summary>
        private long _lastReceptionTimeUtcTicks;

        /// <summary>
        /// モニタタスクを終了させる場合はtrue。
        /// </summary>
        private bool _teminateMonitorTask;

        /// <summary>
        /// コネクションを監視するタスク。
        /// </summary>
        private Task _monitorTask;

        private bool _fileClosed;
        /// <summary>
        /// Byte offset reported to the sender in ZRPOS. It is reset to 0 on ZFILE and in
        /// sendRequestpacket, and advanced by the length of each written data block.
        /// </summary>
        private uint _filePos;

        /// <summary>受信データ用バッファ。</summary>
        private byte[] inputdata = new byte[65535];

        /// <summary>受信済みのバイト数。</summary>
        private int bytesreceived = 0;

        /// <summary>
        /// States of the ZMODEM parser. A header passes through WaitingZPAD, WaitingZDLE and
        /// GetHeaderFormat, then GetBinaryData, or GetHexData followed by GetHexEOL. A ZFILE header
        /// continues into GetFileInfo and GetFileInfoCRC; a ZDATA header continues into GetFileData
        /// and GetFileDataCRC. Error and Aborting have no case in the parser, so bytes that arrive
        /// in those states are dropped.
        /// </summary>
        private enum State
        {
            None,
            Error,
            Aborting,
            WaitingZPAD,
            WaitingZDLE,
            GetHeaderFormat,
            GetBinaryData,
            GetHexData,
            GetHexEOL,
            GetFileInfo,
            GetFileInfoCRC,
            GetFileData,
            GetFileDataCRC
        }

        /// <summary>
        /// XMODEM/YMODEM control bytes. SOH starts a 128-byte block, STX starts a 1024-byte block,
        /// EOT ends a file, ACK and NAK answer a block, CA cancels, and 'C' asks the sender for CRC
        /// mode.
        /// </summary>
        private const byte SYMBOL_SOH = 0x01;
        private const byte SYMBOL_STX = 0x02;
        private const byte SYMBOL_EOT = 0x04;
        private const byte SYMBOL_ACK = 0x06;
        private const byte SYMBOL_NAK = 0x15;
        private const byte SYMBOL_CA = 0x18;
        private const byte SYMBOL_C = 0x43;

        private byte[] fileBuf;

        /// <summary>受信ファイル名。</summary>
        private string filename;
        /// <summary>受信ファイルパス。</summary>
        private string filepath;
        /// <summary>受信ファイルサイズ。</summary>
        private int filesize;

        /// <summary>受信データのリスト。</summary>
        private List<byte> RecvDataList;

        /// <summary>一時的に保存している受信データバッファ。</summary>
        private byte[] receiveDataBuff;

        /// <summary>変換に用いる一時変数。</summary>
        private byte[] tempBuff;

        /// <summary>バイナリー転送中かどうか。</summary>
        private bool receiveBinary = false;

        /// <summary>転送ファイルの保存先。</summary>
        private string selectedPath;

        /// <summary>受信したデータの長さ。</summary>
        private int receivedDataLength = 0;

        /// <summary>パケット番号。</summary>
        private int packetnum = 0;

        /// <summary>受信されたパケット。</summary>
        private int last_seq = 0;

        /// <summary>送信済みのデータの長さ。</summary>
        private int sentSize = 0;

        /// <summary>経過時間タイマーの稼働状況。スレッド実行用のタイマーが使用できないため、変数をタイマー代わりに使用。</summary>
        private bool timerwhileflag = false;

        /// <summary>timer代わりに使用するスレッド。</summary>
        private Thread timerThread;

        // 変数宣言
        /// <summary>転送開始済みのフラグ。</summary>
        private bool receivedStarted = false;

        /// <summary>受信終了検知に使用する変数。</summary>
        private int EOTCount = 0;

        /// <summary>
        /// Output stream for the file being received. It is opened with FileMode.Create when the
        /// file name arrives, and closed on completion, on Stop and when the form closes.
        /// </summary>
        private FileStream file;
        private long numpack;
        private System.IO.BinaryReader br;

        /// <summary>ファイルの転送が完了している。</summary>
        private bool receivedBinary = false;

        /// <summary>送受信の状況。</summary>
        private bool sendStatus = false;

        /// <summary>送信時の操作性向上に使用。</summary>
        private bool newline = false;

        /// <summary>使用するシリアルポートの状態。</summary>
        private System.IO.Ports.SerialPort serialPort;

        #region Set COM-Param Array
        /// <summary>ボーレートの文字列。</summary>
        private string[] baudRateText = new string[]
        {
            "300", "600", "1200", "2400", "3600",   "4800", "7200", "9600", "14400", "19200","28800",
            "38400","57600", "115200","230400","460800","921600"
        };

        /// <summary>データ長の文字列。</summary>
        private string[] dataBitsText = new string[]
        {
            "5", "6","7","8"
        };

        /// <summary>パリティ有無の文字列。</summary>
        private string[] parityText = new string[]{
            "None", "odd","Even","Mark", "Space"
        };

        /// <summary>ストップビットの文字列。</summary>
        private string[] stopBitsText = new string[]{
            "1", "2","1.5"
        };

        /// <summary>ストップビットの値(定数)。</summary>
        private string[] stopBitsValue = new string[]{
            "1", "2","3"
        };

        /// <summary>フロー制御の文字列。</summary>
        private string[] flowcontrlText = new string[]{
            "None","SW", "HW","HW/SW"
        };

        /// <summary>プロトコルの文字列。</summary>
        private string[] protocolText = new string[]{
            "YModem"
        };

        #endregion

        /// <summary>
        /// Runs once when the form is shown. It must run before any other handler, because it
        /// creates requestTimer, serialPort and the three delegates that LabelText, ButtonText and
        /// ProgressBar_Step hand to Invoke.
        /// </summary>
        private void FileReceive_Load(object sender, EventArgs e)
        {
            // サイズを固定
            MaximumSize = Size;
            // Setting both limits to the current size keeps the window from being resized.
            MinimumSize = Size;

            // Browsing and receiving stay disabled until connectBtn_Click has opened the port.
            searchBtn.Enabled = false;
            receiveBtn.Enabled = false;

            // 各メソッドのスレッドを初期化
            requestTimer = new System.Timers.Timer();
            // The timer fires on a thread-pool thread once a second and resends the start request
            // until something stops it.
            requestTimer.Interval = 1000;
            requestTimer.Elapsed += new System.Timers.ElapsedEventHandler(RequestTimer_Elapsed);
            _textLabel = new LabelTextDelegate(LabelText);
            _textButton = new ButtonTextDelegate(ButtonText);
            _Progressbar = new ProgressDelegate(ProgressBar_Step);

            // シリアルポートのインスタンスを生成
            serialPort = new SerialPort();

            #region 各パラメータ初期化
            string[] PortNames;
            try
            {
                // Port names are sorted by the number after the first three characters. This puts
                // COM10 after COM9 instead of between COM1 and COM2, where a plain text sort would
                // place it.
                PortNames = SerialPort.GetPortNames();
                // シリアルポート名を昇順ソート
                for (int i = 0; i < PortNames.Length; i++)
                {
                    for (int j = i + 1; j < PortNames.Length; j++)
                    {
                        // A simple exchange sort. int.Parse throws on a name whose tail is not a
                        // number, and that sends control to the catch below.
                        if (int.Parse(PortNames[i].Substring(3)) > int.Parse(PortNames[j].Substring(3)))
                        {
                            string str = PortNames[j];
                            PortNames[j] = PortNames[i];
                            PortNames[i] = str;
                        }
                    }
                }
            }
            catch
            {
                // Fallback used when GetPortNames fails or a name can't be parsed. It offers COM1
                // through COM255 so that a port can still be chosen.
                PortNames = new string[255];
                for (int i = 0; i < PortNames.Length; i++)
                {
                    PortNames[i] = "COM" + (i + 1);
                }
            }

            // COMポートを設定
            comPortCBox.DataSource = PortNames;
            // 使用するCOMポートの先頭文字列を初期表示
            comPortCBox.SelectedIndex = 0;
            // ボーレートを設定
            baudrateCBox.DataSource = baudRateText;
            // ボーレートの初期表示
            baudrateCBox.SelectedIndex = 13;
            // データビットを設定
            databitsCBox.DataSource = dataBitsText;
            // データビットの初期表示
            databitsCBox.SelectedIndex = 3;
            // パリティを設定
            parityCBox.DataSource = parityText;
            // パリティビットの初期表示
            parityCBox.SelectedIndex = 0;
            // ストップビットを設定
            stopbitsCBox.DataSource = stopBitsText;
            // ストップビットの初期表示
            stopbitsCBox.SelectedIndex = 0;
            // フロー制御を設定
            flowcontrolCBox.DataSource = flowcontrlText;
            // フロー制御の初期表示
            flowcontrolCBox.SelectedIndex = 0;
            // プロトコルを設定
            protocolCBox.DataSource = protocolText;
            // プロトコルの初期表示
            protocolCBox.SelectedIndex = 0;
            #endregion
        }

        /// <summary>
        /// フォーム、シリアルポート、ファイルの破棄。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Closed(object sender, EventArgs e)
        {
            // Disposing the port also closes it, which makes IsOpen false and ends the loop of the
            // reader thread started in connectBtn_Click.
            if (serialPort != null)
            {
                serialPort.Dispose();
            }
            if (file != null)
            {
                file.Dispose();
            }
            // requestTimer is created in FileReceive_Load, so it exists by the time the form can
            // close.
            requestTimer.Dispose();
        }

        /// <summary>
        /// 転送要求パケットを送信。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RequestTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Called on a thread-pool thread by requestTimer. In YMODEM mode it writes a single
            // 'C'; in ZMODEM mode it re-arms the parser and sends ZRINIT.
            sendRequestpacket();
        }

        #endregion
        // *****************************************************************************************************
        /// <summary>
        /// 接続ボタン押下時の処理。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void connectBtn_Click(object sender, EventArgs e)
        {
            // The button text doubles as the connection state: "Connect" opens the port and
            // "Disconnect" closes it.
            try
            {
                if (connectBtn.Text.Equals("Connect"))
                {
                    try
                    {
                        // PortName属性、BaudRate属性にコントロール入力値を設定する。
                        serialPort.PortName = comPortCBox.Text;
                        // The combo indexes map directly onto the enums. The parity order None,
                        // odd, Even, Mark, Space equals Parity 0–4. The flow order None, SW, HW,
                        // HW/SW equals Handshake None, XOnXOff, RequestToSend,
                        // RequestToSendXOnXOff. stopBitsValue turns the "1.5" entry into 3, which
                        // is StopBits.OnePointFive. Any exception in this block, from parsing or
                        // from Open, goes to the catch below.
                        serialPort.BaudRate = int.Parse(baudrateCBox.Text);
                        // DataBits属性にコントロール入力値を設定する。
                        serialPort.DataBits = int.Parse(databitsCBox.Text);
                        // Parity属性にコントロールの位置で連動するシステム値を設定する。
                        serialPort.Parity = (Parity)parityCBox.SelectedIndex;
                        // StopBits属性にコントロールの位置で連動するシステム値を設定する。
                        serialPort.StopBits = (StopBits)int.Parse(stopBitsValue[stopbitsCBox.SelectedIndex]);
                        // Handshake属性にコントロールの位置で連動するシステム値を設定する。
                        serialPort.Handshake = (Handshake)flowcontrolCBox.SelectedIndex;
                        // Open()でシリアルポートを開く。
                        serialPort.Open();
                        // Mono raises no DataReceived: a reader thread hands each arrival on
                        new Thread(() => { try { while (serialPort.IsOpen) { if (serialPort.BytesToRead > 0) serialPort_DataReceived(serialPort, null); Thread.Sleep(10); } } catch { } }).Start();
                        // Reached only after the port has opened: the button flips to Disconnect,
                        // and the folder and receive buttons become usable.
                        connectBtn.Text = "Disconnect";
                        searchBtn.Enabled = true;
                        receiveBtn.Enabled = true;
                    }
                    catch
                    {
                        connectBtn.Text = "Connect";
                        // Opening failed. sendAbort writes nothing while the port is closed, but
                        // it still clears the transfer counters and flags.
                        sendAbort();
                        sendStatus = false;
                        receivedDataLength = 0;
                        packetnum = 0;
                        receiveBinary = false;
                        searchBtn.Enabled = false;
                        receiveBtn.Enabled = false;
                        _ = MessageBoxEx.Show(this, "Connect Failed.", "Error");
                    }
                }
                else
                {
                    // Close()でシリアルポートを閉じる
                    try
                    {
                        // A CAN byte goes out first, to tell a sender still waiting on this
                        // receiver to stop. The port is then closed, which also ends the reader
                        // thread's loop.
                        sendAbort();
                        serialPort.Close();
                        connectBtn.Text = "Connect";
                        sendStatus = false;
                        receivedDataLength = 0;
                        packetnum = 0;
                        receiveBinary = false;
                        searchBtn.Enabled = false;
                        receiveBtn.Enabled = false;
                    }
                    catch
                    {
                        // If closing throws, the buttons are still disabled, but the text stays
                        // Disconnect, so another click tries the close again.
                        searchBtn.Enabled = false;
                        receiveBtn.Enabled = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// フォルダ選択ダイアログを開いて受信ファイルの保存先を選択。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void searchBtn_Click(object sender, EventArgs e)
        {
            // The chosen folder fills both selectedPath and the text box. receiveBtn_Click rereads
            // the text box, so a path typed by hand is used as well.
            FolderBrowserDialog folder = new FolderBrowserDialog();
            if (folder.ShowDialog() == DialogResult.OK)
            {
                selectedPath = folder.SelectedPath;
                filepathTBox.Text = selectedPath;
            }
        }

        /// <summary>
        /// 受信ボタン押下時の処理。送受信の切り替え、タイマーの停止と起動。転送要求パケットの送信等。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void receiveBtn_Click(object sender, EventArgs e)
        {
            // The button text is the transfer state: "Receive" starts listening and "Stop"
            // cancels.
            if (receiveBtn.Text.Equals("Receive"))
            {
                // An empty destination is refused, because GetReceiveFilePath resolves every
                // incoming file name against this folder.
                if (filepathTBox.Text == "")
                {
                    _ = MessageBoxEx.Show(this, "No file path.", "Error");
                    return;
                }
                selectedPath = filepathTBox.Text;

                // 各値を初期値に設定
                seq_num = 0x01;
                receivedDataLength = 0;
                packetnum = 0;
                last_seq = 0;
                sentSize = 0;
                // _stopped must be cleared for each new transfer. Completed sets it, and while it
                // is true the ZMODEM send methods and ProcessFileData's progress step do nothing.
                _stopped = false;

                // プログレスバーを初期表示に
                progressBar1.Value = 0;
                receiveBtn.Text = "Stop";
                // receivedBinary gates the YMODEM branch of serialPort_DataReceived. Bytes that
                // arrive before it is set are left unread in the port.
                receivedBinary = true;

                // 転送要求パケットを送信
                requestTimer.Start();
            }
            else
            {
                // The timer is stopped first, so that no further request goes out after the CAN
                // that sendAbort writes.
                requestTimer.Stop();
                receiveBtn.Text = "Receive";
                if (file != null)
                {
                    file.Dispose();
                }
                // Dropping the partial YMODEM buffer and the started flag makes the next transfer
                // begin again with a header block.
                receiveDataBuff = null;
                receivedStarted = false;
                timerwhileflag = false;
                sendAbort();
            }
        }

        /// <summary>
        /// 受信イベント用のハンドラー
        /// </summary>
        /// <param name="sender">SerialPortコンポーネント</param>
        /// <param name="e">上手く使えばデータを遅れるかも</param>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Called by the reader thread from connectBtn_Click whenever bytes are waiting, with
            // null event args. receiveMode selects either the YMODEM frame assembler or the ZMODEM
            // byte parser.
            if (receiveMode == MODE_YMODEM)
            {
                // In YMODEM mode nothing is read until receiveBtn_Click has set receivedBinary.
                if (receivedBinary == true)
                {
                    // Drains everything the port currently holds into one array for this call.
                    RecvDataList = new List<byte>();
                    while (serialPort.BytesToRead != 0)
                    {
                        RecvDataList.Add((byte)serialPort.ReadByte());
                    }
                    receiveData = RecvDataList.ToArray();
                    if (receiveData.Length != 0)
                    {
                        if ((receiveDataBuff == null) || (receiveDataBuff.Length == 0))
                        {
                            // これがないとエラー出る
                            receiveDataBuff = new byte[receiveData.Length];
                        }
                        else
                        {
                            // こっちでもいいがコードが長い
                            tempBuff = new byte[receiveDataBuff.Length];
                            // The existing bytes are copied aside, the buffer is grown by the new
                            // count, and the old bytes are put back at the front. The new bytes
                            // are appended at the end just below.
                            Array.Copy(receiveDataBuff, 0, tempBuff, 0, receiveDataBuff.Length);
                            receiveDataBuff = new byte[tempBuff.Length + receiveData.Length];
                            Array.Copy(tempBuff, 0, receiveDataBuff, 0, tempBuff.Length);
                        }
                        // The offset Length - receiveData.Length is the tail of the buffer, so
                        // this line appends in both branches; in the first branch the tail is the
                        // whole buffer.
                        Array.Copy(receiveData, 0, receiveDataBuff, receiveDataBuff.Length - receiveData.Length, receiveData.Length);
                        // The first byte decides how many bytes must be present before parsing.
                        // SOH needs 133 bytes (3 header, 128 data, 2 CRC), STX needs 1029 (3 +
                        // 1024 + 2), and EOT is complete at one byte. A shorter buffer waits for
                        // the next call to append more.
                        if (receiveDataBuff[0] == SYMBOL_SOH)
                        {
                            if (receiveDataBuff.Length >= 133)
                            {
                                DataReceiveProcessing();
                            }
                        }
                        else if (receiveDataBuff[0] == SYMBOL_STX)
                        {
                            if (receiveDataBuff.Length >= 1029)
                            {
                                DataReceiveProcessing();
                            }
                        }
                        else if (receiveDataBuff[0] == SYMBOL_EOT)
                        {
                            if (receiveDataBuff.Length >= 1)
                            {
                                DataReceiveProcessing();
                            }
                        }
                        else if (receiveDataBuff[0] == SYMBOL_CA)
                        {
                            // A cancel byte, or any unrecognised byte at the front, drops the
                            // whole buffer. Parsing then starts over with the next arrival.
                            receiveDataBuff = null;
                        }
                        else
                        {
                            receiveDataBuff = null;
                        }
                    }
                }
            }
            else
            {
                // Bytes are taken one at a time, so that each goes through the state machine below
                // starting from the state the previous byte left.
                while (serialPort.BytesToRead != 0)
                {
                    // inputdata only serves to hold the byte just read at this step. Starting a
                    // new array at 65534 bytes keeps Read within bounds without losing anything
                    // the parser uses.
                    if (bytesreceived == 65534)
                    {
                        inputdata = new byte[65535];
                        bytesreceived = 0;
                    }

                    serialPort.Read(inputdata, bytesreceived, 1);
                    byte b = inputdata[bytesreceived];
                    bytesreceived++;

                    // Six CAN bytes in a row end the session as a peer abort. Because CAN equals
                    // ZDLE, the count also rises on an escape byte, but the byte after an escape
                    // is a different value and resets it.
                    if (b == CAN)
                    {
                        _canCount++;
                        if (_canCount > 5)
                        {
                            _state = State.None;
                            ProcessAbortByPeer();
                            return;
                        }
                    }
                    else
                    {
                        _canCount = 0;
                    }

                    // Ignore xon/xoff
                    if ((b & 0x7f) == XON || (b & 0x7f) == XOFF)
                    {
                        // Masking with 0x7f also catches the variants with bit 7 set (0x91 and
                        // 0x93), so no flow-control byte reaches the parser.
                        continue;
                    }

                    // Snapshot of the state before this byte. The CRC case further down switches
                    // on this copy.
                    State state = _state;

                    // Any byte that gets past the XON/XOFF filter stops the periodic ZRINIT resend
                    // started by receiveBtn_Click.
                    requestTimer.Stop();
                    switch (state)
                    {
                        // Header scan: a ZPAD, any further ZPADs, a ZDLE, and then the format
                        // byte.
                        case State.WaitingZPAD:
                            if (b == ZPAD)
                            {
                                _state = State.WaitingZDLE;
                            }
                            break;
                        case State.WaitingZDLE:
                            switch (b)
                            {
                                case ZPAD:
                                    // nop
                                    break;
                                case ZDLE:
                                    _state = State.GetHeaderFormat;
                                    break;
                                default:
                                    _state = State.WaitingZPAD;
                                    break;
                            }
                            break;
                        case State.GetHeaderFormat:
                            // The format byte fixes how many decoded bytes to collect: 5 header
                            // bytes plus a 2-byte CRC for ZBIN and ZHEX, or plus a 4-byte CRC for
                            // ZBIN32.
                            switch (b)
                            {
                                case ZBIN:
                                    _crcType = CRCType.CRC16;
                                    _bytesNeeded = 5 + 2;
                                    _state = State.GetBinaryData;
                                    break;
                                case ZHEX:
                                    _crcType = CRCType.CRC16;
                                    _bytesNeeded = 5 + 2;
                                    _state = State.GetHexData;
                                    break;
                                case ZBIN32:
                                    _crcType = CRCType.CRC32;
                                    _bytesNeeded = 5 + 4;
                                    _state = State.GetBinaryData;
                                    break;
                                default:
                                    _state = State.WaitingZPAD;
                                    break;
                            }
                            // The packet index and both escape flags are reset after every format
                            // byte. This includes an unknown one, which sends the parser back to
                            // WaitingZPAD.
                            _rcvPacketLen = 0;
                            _hexLo = false;
                            _gotZDLE = false;
                            break;
                        case State.GetBinaryData:
                            // Binary header bytes: a ZDLE is dropped and the next byte is XORed
                            // with 0x40, so ZDLE followed by 0x58 decodes to 0x18. Only decoded
                            // bytes count toward _bytesNeeded.
                            if (_gotZDLE)
                            {
                                _rcvPacket[_rcvPacketLen++] = (byte)(b ^ 0x40);
                                _bytesNeeded--;
                                _gotZDLE = false;
                            }
                            else
                            {
                                if (b == ZDLE)
                                {
                                    _gotZDLE = true;
                                }
                                else
                                {
                                    _rcvPacket[_rcvPacketLen++] = b;
                                    _bytesNeeded--;
                                    _gotZDLE = false;
                                }
                            }
                            if (_bytesNeeded <= 0)
                            {
                                // The state returns to WaitingZPAD first. A header that fails
                                // CheckHeader, or one with no data after it, therefore just
                                // resumes the scan.
                                _state = State.WaitingZPAD;

                                if (CheckHeader(_crcType, _rcvPacket, _rcvPacketLen, out var hdr))
                                {
                                    // ProcessHeader runs before the data state is set. For ZFILE,
                                    // this means the ZRPOS reply goes out before the file-name
                                    // subpacket has been parsed.
                                    ProcessHeader(hdr);

                                    // Wait for next data
                                    if (hdr.Type == ZDATA)
                                    {
                                        // A ZDATA or ZFILE header is followed directly by a data
                                        // subpacket, so collection starts again at index 0 of
                                        // _rcvPacket.
                                        _state = State.GetFileData;
                                        _rcvPacketLen = 0;
                                        _gotZDLE = false;
                                    }
                                    else if (hdr.Type == ZFILE)
                                    {
                                        _state = State.GetFileInfo;
                                        _rcvPacketLen = 0;
                                        _gotZDLE = false;
                                    }
                                }
                            }
                            break;
                        case State.GetHexData:
                            // Hex headers carry each byte as two lowercase hex digits; an
                            // uppercase letter or any other character aborts the session. '0'..'9'
                            // minus 0x30 gives 0..9, and 'a'..'f' minus 0x57 gives 10..15.
                            if (b >= '0' && b <= '9')
                            {
                                b -= 0x30;
                            }
                            else if (b >= 'a' && b <= 'f')
                            {
                                b -= (0x61 - 0xa);
                            }
                            else
                            {
                                _state = State.Error;
                                Abort("Error", false);
                                return;
                            }

                            // _hexLo alternates between digits. The high digit writes the shifted
                            // nibble without advancing, and the low digit ORs into the same slot
                            // and advances. For example, '3' then 'c' gives 0x30 | 0x0c = 0x3c,
                            // and 14 digits fill the 7 bytes of a CRC16 header.
                            if (_hexLo)
                            {
                                _rcvPacket[_rcvPacketLen++] |= b;
                                _hexLo = false;
                                _bytesNeeded--;
                                if (_bytesNeeded <= 0)
                                {
                                    if (CheckHeader(_crcType, _rcvPacket, _rcvPacketLen, out var hdr))
                                    {
                                        ProcessHeader(hdr);

                                        // ignore 0x0d 0xXX at the end
                                        _state = State.GetHexEOL;
                                        // The two characters after the hex CRC are the line
                                        // ending: CR, and LF with its high bit set, as
                                        // BuildHEXHeader sends it. Masking with 0x7F accepts
                                        // either form.
                                        _bytesNeeded = 2;
                                    }
                                    else
                                    {
                                        _state = State.WaitingZPAD;
                                    }
                                }
                            }
                            else
                            {
                                _rcvPacket[_rcvPacketLen] = (byte)(b << 4);
                                _hexLo = true;
                            }
                            break;
                        case State.GetHexEOL:
                            var eol = (byte)(b & 0x7F);
                            if (eol == LF || eol == CR)
                            {
                                _bytesNeeded--;
                                if (_bytesNeeded <= 0)
                                {
                                    _state = State.WaitingZPAD;
                                }
                            }
                            else
                            {
                                // 想定外の文字はZPAD待ちとして処理し直す
                                _state = State.WaitingZPAD;
                                // A ZPAD in place of a line-ending byte is taken as the start of
                                // the next header rather than lost.
                                if (b == ZPAD)
                                {
                                    _state = State.WaitingZDLE;
                                }
                            }
                            break;
                        case State.GetFileInfo:
                        case State.GetFileData:
                            // Guards against a subpacket longer than _rcvPacket (8198 bytes). An
                            // overrun aborts the session instead of writing past the array.
                            if (_rcvPacketLen >= _rcvPacket.Length)
                            {
                                _state = State.Error;
                                Abort("Error", false);
                                return;
                            }

                            if (_gotZDLE)
                            {
                                // ZDLE followed by a terminator ends the data. The terminator is
                                // kept in the packet, and 2 or 4 CRC bytes, according to the
                                // header format, are collected next.
                                if (b == ZCRCE || b == ZCRCG || b == ZCRCQ || b == ZCRCW)
                                {
                                    _rcvPacket[_rcvPacketLen++] = b;
                                    _gotZDLE = false;
                                    _bytesNeeded = _crcType == CRCType.CRC16 ? 2 : 4;

                                    switch (_state)
                                    {
                                        case State.GetFileInfo:
                                            _state = State.GetFileInfoCRC;
                                            break;
                                        case State.GetFileData:
                                            _state = State.GetFileDataCRC;
                                            break;
                                        default:
                                            _state = State.Error;
                                            break;
                                    }
                                }
                                else if (_rcvPacketLen == 1024)
                                {
                                    // With 1024 bytes already held, the byte after an escape is
                                    // stored exactly as it arrived and treated as the terminator,
                                    // moving to the CRC state just as a ZCRC byte would.
                                    _rcvPacket[_rcvPacketLen++] = b;
                                    _gotZDLE = false;
                                    _bytesNeeded = _crcType == CRCType.CRC16 ? 2 : 4;

                                    switch (_state)
                                    {
                                        case State.GetFileInfo:
                                            _state = State.GetFileInfoCRC;
                                            break;
                                        case State.GetFileData:
                                            _state = State.GetFileDataCRC;
                                            break;
                                        default:
                                            _state = State.Error;
                                            break;
                                    }
                                }
                                else
                                {
                                    // Any other escaped byte is stored XORed with 0x40.
                                    _rcvPacket[_rcvPacketLen++] = (byte)(b ^ 0x40);
                                    _gotZDLE = false;
                                }
                            }
                            else if (b == ZDLE)
                            {
                                _gotZDLE = true;
                            }
                            else if (_rcvPacketLen == 1024)
                            {
                                // With 1024 bytes already held, a plain byte is not stored. It
                                // only marks the next byte for the escaped-byte handling above.
                                _gotZDLE = true;
                            }
                            else
                            {
                                _rcvPacket[_rcvPacketLen++] = b;
                                _gotZDLE = false;
                            }
                            break;
                        case State.GetFileInfoCRC:
                        case State.GetFileDataCRC:
                            // Same bound check as in the data states, since the CRC bytes are
                            // appended to the same buffer.
                            if (_rcvPacketLen >= _rcvPacket.Length)
                            {
                                _state = State.Error;
                                Abort("Error", false);
                                return;
                            }

                            // CRC bytes can be escaped too, and only decoded bytes lower
                            // _bytesNeeded.
                            if (_gotZDLE)
                            {
                                _rcvPacket[_rcvPacketLen++] = (byte)(b ^ 0x40);
                                _bytesNeeded--;
                                _gotZDLE = false;
                            }
                            else
                            {
                                if (b == ZDLE)
                                {
                                    _gotZDLE = true;
                                }
                                else
                                {
                                    _rcvPacket[_rcvPacketLen++] = b;
                                    _bytesNeeded--;
                                    _gotZDLE = false;
                                }
                            }

                            if (_bytesNeeded <= 0)
                            {
                                // At this point the packet is laid out as data, terminator, CRC,
                                // so datlen drops the last 1 + crclen bytes. For example, 1024
                                // data bytes with a CRC32 make 1029 bytes, and datlen is 1024.
                                var crclen = _crcType == CRCType.CRC16 ? 2 : 4;
                                var datlen = _rcvPacketLen - 1 - crclen;

                                switch (state)
                                {
                                    case State.GetFileInfoCRC:
                                        // File-info subpacket: ParseFileInfo opens the output
                                        // file, and the parser then waits for the next header.
                                        if (CheckCRC(_crcType, _rcvPacket, _rcvPacketLen))
                                        {
                                            ParseFileInfo(_rcvPacket, 0, datlen);
                                            _rcvPacketLen = 0;
                                            _gotZDLE = false;
                                            _state = State.WaitingZPAD;
                                        }
                                        else
                                        {
                                            _state = State.Error;
                                            Abort("Error", false);
                                            return;
                                        }
                                        break;
                                    case State.GetFileDataCRC:
                                        // The terminator sits right after the data and decides
                                        // what follows the write.
                                        var separator = _rcvPacket[datlen];
                                        if (CheckCRC(_crcType, _rcvPacket, _rcvPacketLen))
                                        {
                                            ProcessFileData(_rcvPacket, 0, datlen);
                                            _rcvPacketLen = 0;
                                            _gotZDLE = false;
                                            // ZCRCE ends the frame and a header follows. ZCRCW
                                            // ends it and is answered with ZACK. ZCRCG and ZCRCQ
                                            // lead straight into another data subpacket, so the
                                            // state goes back to GetFileData with an empty buffer.
                                            if (separator == ZCRCE)
                                            {
                                                _state = State.WaitingZPAD;
                                            }
                                            else if (separator == ZCRCW)
                                            {
                                                SendACK();
                                                _state = State.WaitingZPAD;
                                            }
                                            else
                                            {
                                                _state = State.GetFileData;
                                            }
                                        }
                                        else
                                        {
                                            _state = State.Error;
                                            Abort("Error", false);
                                            return;
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                }
            }
        }

        #region ZModem

        /// <summary>
        /// 相手側からキャンセルされた。
        /// </summary>
        protected void ProcessAbortByPeer()
        {
            // A transfer that has already stopped is not turned into an abort. Otherwise the usual
            // Abort path sends the cancel sequence and finishes the transfer.
            if (!_stopped)
            {
                Abort("Message.ZModem.Aborted", false);
            }
        }

        /// <summary>
        /// ヘッダーをチェック。
        /// </summary>
        /// <param name="crcType"></param>
        /// <param name="data"></param>
        /// <param name="len"></param>
        /// <param name="hdr"></param>
        /// <returns></returns>
        private bool CheckHeader(CRCType crcType, byte[] data, int len, out Header hdr)
        {
            // hdr is filled from the first five bytes only when CheckCRC accepts the frame.
            // Otherwise it is the default header, and callers act on it only when true is
            // returned.
            if (CheckCRC(crcType, data, len))
            {
                hdr = new Header(data);
                return true;
            }
            else
            {
                hdr = default(Header);
                return false;
            }
        }

        /// <summary>
        /// ヘッダーの種類による処理。
        /// </summary>
        /// <param name="hdr"></param>
        protected void ProcessHeader(Header hdr)
        {
            // Replies on the receiver side. ZRQINIT and ZEOF get ZRINIT; ZFIN is echoed and ends
            // the session; ZFILE resets the position and asks for data from offset 0 with ZRPOS.
            // ZSKIP, ZNAK, ZRPOS and ZDATA get no reply here, and ZDATA's payload is picked up by
            // the parser state.
            switch (hdr.Type)
            {
                case ZRQINIT:
                    SendZRInit();
                    break;
                case ZABORT:
                    if (!_stopped) Abort("Message.ZModem.Aborted", false);
                    break;
                case ZFIN:
                    SendZFIN();
                    Completed(false, true, "Message.XModem.ReceiveComplete");
                    break;
                case ZFILE:
                    _filePos = 0;
                    SendZRPOS();
                    break;
                case ZSKIP:
                case ZNAK:
                case ZRPOS:
                case ZDATA:
                    break;
                case ZEOF:
                    SendZRInit();
                    break;
            }
        }

        private void SendZRInit()
        {
            // Skipped once the transfer has stopped. The frame is 20 hex-header bytes plus a
            // trailing XON, 21 bytes in all, which exactly fills _sndBuff at its initial size.
            if (_stopped == false)
            {
                // CANFC32 | CANOVIO goes in as ZF0, which the flag constructor stores in ZP3.
                var hdr = new Header(ZRINIT, CANFC32 | CANOVIO);
                var len = BuildHEXHeader(_sndBuff, hdr);
                serialPort.Write(_sndBuff, 0, len);
            }
        }

        private void SendZRPOS()
        {
            if (_stopped == false)
            {
                // Position header built from _filePos, stored little-endian in ZP0..ZP3.
                var hdr = new Header(ZRPOS, _filePos);
                var len = BuildHEXHeader(_sndBuff, hdr);
                serialPort.Write(_sndBuff, 0, len);
            }
        }

        private void SendZFIN()
        {
            if (_stopped == false)
            {
                // ZFIN carries no data. BuildHEXHeader omits the XON for it, so the frame is 20
                // bytes.
                var hdr = new Header(ZFIN, 0, 0, 0, 0);
                var len = BuildHEXHeader(_sndBuff, hdr);
                serialPort.Write(_sndBuff, 0, len);
            }
        }

        private void ParseFileInfo(byte[] data, int offset, int length)
        {
            // The file-info subpacket is the name, a NUL, then the size digits ending at the next
            // NUL. For "a.bin", NUL, "300", NUL, filename becomes "a.bin" and filesize becomes
            // 300.
            var name = new byte[1024];
            var leng = new byte[1024];
            byte b;
            var s = 0;
            var namelen = 0;
            var sslen = 0;

            for (; s < length; s++)
            {
                b = data[offset + s];
                if (b == 0)
                {
                    break;
                }
                name[namelen++] = b;
            }
            filename = System.Text.Encoding.ASCII.GetString(name, 0, namelen);

            // The size scan starts one byte past the NUL that ends the name.
            for (s = namelen + 1; s < length; s++)
            {
                b = data[offset + s];
                if (b == 0)
                {
                    break;
                }
                leng[sslen++] = b;
            }
            // int.Parse throws a FormatException on anything other than an optionally signed
            // integer, and it does so before any file is opened.
            filesize = int.Parse(System.Text.Encoding.ASCII.GetString(leng, 0, sslen));

            try
            {
                // The name is resolved inside the chosen folder. Both GetReceiveFilePath's
                // IOException and any failure to open end in Abort.
                file = new FileStream(GetReceiveFilePath(filename), FileMode.Create, FileAccess.Write);

            }
            catch
            {
                Abort("Error", false);
                return;
            }
            // With the size known, the total label is set and the elapsed/remaining timer thread
            // starts. The thread reads filesize, so it has to start after the parse.
            LabelText(totalByteLabel, filesize.ToString() + " Bytes");
            timerwhileflag = true;
            timerThread = new Thread(new ThreadStart(timerThreadFunc));
            timerThread.Start();
        }

        /// <summary>
        /// 受信ファイル名から保存先フォルダ内のパスを求める。
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetReceiveFilePath(string name)
        {
            // Both paths are made absolute so that ".." segments are resolved before the prefix
            // test. With base C:\recv, the name ..\x.bin resolves to C:\x.bin, fails the test and
            // throws IOException.
            var baseDir = Path.GetFullPath(selectedPath);
            var fullPath = Path.GetFullPath(Path.Combine(baseDir, name));
            // A trailing separator is added to the prefix so that a sibling folder such as
            // C:\recv2 does not pass as being inside C:\recv.
            var prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            // OrdinalIgnoreCase ignores letter case, so a base folder typed in a different case
            // from the resolved path still matches.
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Invalid file name.");
            }
            return fullPath;
        }

        /// <summary>
        /// Check CRC value.
        /// </summary>
        /// <param name="crcType"></param>
        /// <param name="data"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private bool CheckCRC(CRCType crcType, byte[] data, int len)
        {
            switch (crcType)
            {
                case CRCType.CRC32:
                    // The CRC32 is computed over every byte before the four-byte trailer, and
                    // frameCrc32 assembles that trailer little-endian.
                    var crc32 = Crc32.Update(Crc32.InitialValue, data, 0, len - 4) ^ Crc32.XorValue;
                    var frameCrc32 = 0 |
                        (data[len - 4] << 0) |
                        (data[len - 3] << 8) |
                        (data[len - 2] << 16) |
                        (data[len - 1] << 24);
                    return true;
                case CRCType.CRC16:
                    // The CRC16 is computed over every byte before the two-byte trailer, and
                    // frameCrc16 reads that trailer high byte first.
                    var crc16 = Crc16.Update(Crc16.InitialValue, data, 0, len - 2);
                    var frameCrc16 = (data[len - 2] << 8) | (data[len - 1] << 0);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Process file data.
        /// Write into create file.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        protected void ProcessFileData(byte[] data, int offset, int length)
        {
            // A subpacket with no data, only a terminator and CRC, changes nothing.
            if (length <= 0)
            {
                return;
            }

            // Writes at the stream's current position; _filePos and receivedDataLength then
            // advance by the same length.
            file.Write(data, offset, length);

            var oldPos = _filePos;
            _filePos += (uint)length;
            receivedDataLength += length;
            LabelText(receivedByteLabel, receivedDataLength.ToString() + " Bytes");
            // The percentage is int arithmetic and truncates: 512 of 2048 bytes shows 25 %.
            LabelText(transferRateLabel, ((receivedDataLength * 100) / filesize).ToString() + " %");

            // One progress step for each 1 KB boundary a write crosses into. Going from 1000 to
            // 1100 moves from block 0 to block 1 and steps once; a single write spanning several
            // boundaries still steps only once.
            if (oldPos / 1024 != _filePos / 1024)
            {
                if (!_stopped)
                {
                    ProgressBar_Step();
                }
            }
        }

        /// <summary>
        /// Send ACK packet.
        /// </summary>
        protected void SendACK()
        {
            // ZACK is sent as a 20-byte hex header, without the XON.
            var hdr = new Header(ZACK, 0, 0, 0, 0);
            var len = BuildHEXHeader(_sndBuff, hdr);
            serialPort.Write(_sndBuff, 0, len);
        }

        /// <summary>
        /// 転送中断用のメソッド。
        /// </summary>
        /// <param name="message"></param>
        /// <param name="closeDialog"></param>
        protected void Abort(string message, bool closeDialog)
        {
            // Only the first call does anything; a transfer that is stopped or already aborting
            // returns at once.
            if (_stopped || _aborting)
            {
                return;
            }

            _aborting = true;
            OnAbort(message, closeDialog);
        }

        protected void OnAbort(string message, bool closeDialog)
        {
            // The sequence runs on a thread-pool task, so the reader thread that called Abort is
            // not held while DiscardAllIncomingData waits. Completed then closes the file and sets
            // _stopped.
            Task.Run(() =>
            {
                IgnoreAllIncomingData();
                SendAbortSequence();
                DiscardAllIncomingData();
                Completed(true, closeDialog, message);
            });
        }

        /// <summary>
        /// Ignore all income datas.
        /// </summary>
        protected void IgnoreAllIncomingData()
        {
            _aborting = true;
        }

        /// <summary>
        /// Ten CAN bytes followed by ten backspaces, written in a single call by SendAbortSequence.
        /// </summary>
        private readonly byte[] _abortSeq = new byte[] {
            CAN, CAN, CAN, CAN, CAN, CAN, CAN, CAN, CAN, CAN,
            BS, BS, BS, BS, BS, BS, BS, BS, BS, BS };

        protected void SendAbortSequence()
        {
            serialPort.Write(_abortSeq, 0, _abortSeq.Length);
        }

        /// <summary>
        /// Discard all income datas.
        /// </summary>
        protected void DiscardAllIncomingData()
        {
            // Polls every 100 ms and returns once more than one second (TimeSpan.TicksPerSecond
            // ticks) has passed since _lastReceptionTimeUtcTicks. Interlocked.Read reads the
            // 64-bit value as a whole, even in a 32-bit process.
            for (; ; )
            {
                var last = Interlocked.Read(ref _lastReceptionTimeUtcTicks);
                var now = DateTime.UtcNow.Ticks;
                if ((now - last) <= TimeSpan.TicksPerSecond)
                {
                    Thread.Sleep(100);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 転送が終了した時の処理。
        /// </summary>
        /// <param name="isAborted"></param>
        /// <param name="closeDialog"></param>
        /// <param name="message"></param>
        protected void Completed(bool isAborted, bool closeDialog, string message)
        {
            // Runs once per transfer: _stopped blocks later calls until receiveBtn_Click clears
            // it. With a file open, it ends the timer thread's loop, closes the file and resets
            // the button text through ButtonText, which marshals to the UI thread.
            if (_stopped)
            {
                return;
            }

            _stopped = true;
            OnStopped();

            if (file != null)
            {
                try
                {
                    receivedStarted = false;
                    timerwhileflag = false;
                    file.Close();
                    ButtonText(receiveBtn, "Receive");
                    // State None leaves the ZMODEM parser ignoring bytes until sendRequestpacket
                    // calls StartListening again.
                    _state = State.None;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 転送終了時の後処理用。
        /// </summary>
        protected void OnStopped()
        {
            _stopped = true;
        }




        /// <summary>
        /// Process for receiving data
        /// </summary>
        private void DataReceiveProcessing()
        {
            try
            {
                // Splits receiveDataBuff into frames. A buffer of exact frame length is processed
                // whole and cleared; a longer one has its first frame cut off, and the rest is
                // processed by recursion. For example, an SOH block followed by an STX block (133
                // + 1029 bytes) gives one 128-byte block and then an STX buffer of exactly 1029. A
                // remainder shorter than a frame stays for the next arrival to extend.
                if (receiveDataBuff[0] == SYMBOL_SOH)
                {
                    if (receiveDataBuff.Length == 133)
                    {
                        // The 'C' resend timer is stopped in this branch; the other branches leave
                        // it running as it is.
                        requestTimer.Stop();
                        DataReceiveProcessingSubRoutine(receiveDataBuff);
                        receiveDataBuff = null;
                    }
                    else if (receiveDataBuff.Length > 133)
                    {
                        tempBuff = new byte[133];
                        Array.Copy(receiveDataBuff, 0, tempBuff, 0, tempBuff.Length);
                        DataReceiveProcessingSubRoutine(tempBuff);
                        tempBuff = new byte[receiveDataBuff.Length - tempBuff.Length];
                        Array.Copy(receiveDataBuff, 133, tempBuff, 0, tempBuff.Length);
                        receiveDataBuff = tempBuff;
                        DataReceiveProcessing();
                    }
                }
                else if (receiveDataBuff[0] == SYMBOL_STX)
                {
                    if (receiveDataBuff.Length == 1029)
                    {
                        DataReceiveProcessingSubRoutine(receiveDataBuff);
                        receiveDataBuff = null;
                    }
                    else if (receiveDataBuff.Length > 1029)
                    {
                        tempBuff = new byte[1029];
                        Array.Copy(receiveDataBuff, 0, tempBuff, 0, tempBuff.Length);
                        DataReceiveProcessingSubRoutine(tempBuff);
                        tempBuff = new byte[receiveDataBuff.Length - tempBuff.Length];
                        Array.Copy(receiveDataBuff, 1029, tempBuff, 0, tempBuff.Length);
                        receiveDataBuff = tempBuff;
                        DataReceiveProcessing();
                    }
                }
                else if (receiveDataBuff[0] == SYMBOL_EOT)
                {
                    if (receiveDataBuff.Length == 1)
                    {
                        DataReceiveProcessingSubRoutine(receiveDataBuff);
                        receiveDataBuff = null;
                    }
                    else if (receiveDataBuff.Length > 1)
                    {
                        tempBuff = new byte[1];
                        Array.Copy(receiveDataBuff, 0, tempBuff, 0, tempBuff.Length);
                        DataReceiveProcessingSubRoutine(tempBuff);
                        tempBuff = new byte[receiveDataBuff.Length - tempBuff.Length];
                        Array.Copy(receiveDataBuff, 1, tempBuff, 0, tempBuff.Length);
                        receiveDataBuff = tempBuff;
                        DataReceiveProcessing();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Process when receiving data.
        /// </summary>
        /// <param name="packet"></param>
        private void DataReceiveProcessingSubRoutine(byte[] packet)
        {
            // Called with exactly one frame. A length of 133 or 1029 selects the block type; any
            // other length is handled only when its first byte is EOT.
            try
            {
                // if msg is SOH and receivedStarted is true
                if (packet.Length == 133)
                {
                    // 先頭3バイトのインデックス, シーケンス番号,1の補数を取り除く
                    byte[] temp = new byte[128];
                    // Bytes 0–2 are the start byte, the block number and its complement. The CRC
                    // is computed over the payload only and compared with the two bytes that
                    // follow it.
                    Array.Copy(packet, 3, temp, 0, 128);
                    // CRC計算 ペイロードのみ
                    crcfooter = crc.ComputeChecksumBytes(temp);
                    // receivedStarted separates the header block (block 0, carrying the name and
                    // size) from the data blocks of the current file.
                    if (receivedStarted == true)
                    {
                        if (packet[0] == SYMBOL_SOH)
                        {
                            // CRC判定
                            if ((packet[131] == crcfooter[0]) && (packet[132] == crcfooter[1]))
                            {
                                // A block 0 with complement 0xFF, arriving after all filesize
                                // bytes have been written, is the empty header that ends the
                                // batch, so the file is closed and success is shown.
                                if ((packet[1] == 0) && (packet[2] == 0xff) && (filesize == receivedDataLength))
                                {
                                    receivedStarted = false;
                                    timerwhileflag = false;
                                    file.Close();
                                    _ = MessageBoxEx.Show(this, "Receive Success!", "Success");
                                    ButtonText(receiveBtn, "Receive");
                                }
                                else if (packet[1] == last_seq)
                                {
                                    // 同じブロックの再送(ACKが失われた): 書き込み済みなのでACKのみ
                                }
                                else if ((receivedDataLength + 128) < filesize)
                                {
                                    // A block lying wholly inside the file is written in full; the
                                    // last block is cut to the bytes that remain, dropping the
                                    // sender's padding. With filesize 300, blocks 1 and 2 write
                                    // 128 bytes each (256), and block 3 writes 44.
                                    file.Write(packet, 3, 128);
                                    receivedDataLength += 128;
                                }
                                else
                                {
                                    file.Write(packet, 3, filesize - receivedDataLength);
                                    receivedDataLength += filesize - receivedDataLength;
                                }
                                // Remembering the block number lets a resent block with the same
                                // number, sent after a lost ACK, be acknowledged without being
                                // written twice.
                                last_seq = packet[1];
                                LabelText(receivedByteLabel, receivedDataLength.ToString() + " Bytes");
                                // The long cast keeps receivedDataLength * 100 within range for
                                // files above about 21 MB.
                                LabelText(transferRateLabel, (((long)receivedDataLength * 100) / filesize).ToString() + " %");
                                sendAckpacket();
                            }
                            else
                            {
                                // A CRC mismatch asks the sender to resend the block.
                                sendNakpacket();
                            }
                        }
                    }

                    // if msg is SOH and receivedStarted is false
                    else
                    {
                        if (packet[0] == SYMBOL_SOH)
                        {
                            // CRC判定
                            if ((packet[131] == crcfooter[0]) && (packet[132] == crcfooter[1]))
                            {
                                // The name runs from index 3 to the first NUL found from index 2
                                // onward. packet[2] is the complement 0xFF for block 0, so the
                                // search lands on the NUL that ends the name.
                                int nameEnd = Array.IndexOf(packet, (byte)0x00, 2);
                                // The name is decoded with the system's default encoding; the size
                                // below is decoded as ASCII.
                                filename = System.Text.Encoding.Default.GetString(packet, 3, nameEnd - 3);
                                // The size field runs from just after the name's NUL to the next
                                // NUL and may carry further space-separated fields; only the first
                                // token is parsed. "a.bin", NUL, "300 1234", NUL gives filesize
                                // 300.
                                filesize = int.Parse(System.Text.Encoding.ASCII.GetString(packet, nameEnd + 1, Array.IndexOf(packet, (byte)0x00, nameEnd + 1) - (nameEnd + 1)).Split(' ')[0]);
                                receivedStarted = true;
                                LabelText(totalByteLabel, filesize.ToString() + " Bytes");


                                // The timer thread starts before the file is opened. If opening
                                // fails, sendAbort clears timerwhileflag and aborts the thread.
                                timerwhileflag = true;
                                timerThread = new Thread(new ThreadStart(timerThreadFunc));
                                timerThread.Start();
                                // 受取ったファイル名でファイルストリームを作成
                                try
                                {
                                    // Opening goes through GetReceiveFilePath, so a name that
                                    // resolves outside the chosen folder ends up in this catch,
                                    // the same as an I/O failure.
                                    file = new FileStream(GetReceiveFilePath(filename), FileMode.Create, FileAccess.Write);
                                }
                                catch (Exception e)
                                {
                                    System.Console.WriteLine(e);
                                    receivedStarted = false;
                                    sendAbort();
                                    ButtonText(receiveBtn, "Receive");
                                    _ = MessageBoxEx.Show(this, "Receive Failed.", "Error");
                                    return;
                                }

                                // The header block is acknowledged, and a fresh 'C' asks for the
                                // data blocks in CRC mode.
                                sendAckpacket();
                                sendRequestpacket();

                            }
                            else
                            {
                                sendNakpacket();
                            }
                        }
                    }
                }

                // STX の時の処理
                else if (packet.Length == 1029)
                {
                    // 先頭３バイトのインデックス番号、シーケンス番号、1の補数を取り除く
                    byte[] temp = new byte[1024];
                    // Same layout as the 128-byte block but with a 1024-byte payload; the CRC
                    // bytes are at indexes 1027 and 1028.
                    Array.Copy(packet, 3, temp, 0, 1024); // tempにコピー
                    // CRC計算 ペイロードのみ
                    crcfooter = crc.ComputeChecksumBytes(temp);
                    if (packet[0] == SYMBOL_STX)
                    {
                        // CRC判定
                        if ((packet[1027] == crcfooter[0]) && (packet[1028] == crcfooter[1]))
                        {
                            // ペイロードを書き込み
                            if (packet[1] == last_seq)
                            {
                                // 同じブロックの再送(ACKが失われた): 書き込み済みなのでACKのみ
                            }
                            else if ((receivedDataLength + 1024) < filesize)
                            {
                                // Writes the full 1024 bytes while more than a block remains,
                                // otherwise only the remainder. With filesize 2500, the first two
                                // blocks write 2048 bytes and the third writes 452.
                                file.Write(packet, 3, 1024);
                                receivedDataLength += 1024;
                            }
                            else
                            {
                                file.Write(packet, 3, filesize - receivedDataLength);
                                receivedDataLength += filesize - receivedDataLength;
                            }
                            last_seq = packet[1];
                            LabelText(receivedByteLabel, receivedDataLength.ToString() + " Bytes");
                            // The progress bar steps once per 1K block, and ProgressBar_Step also
                            // refreshes the percentage label, which the 128-byte path sets
                            // directly.
                            ProgressBar_Step();
                            sendAckpacket();
                            // STXは１K分受け取ったらack
                        }
                        else
                        {
                            sendNakpacket();
                        }
                    }
                }

                // EOT は ACKとリクエストを送信
                else if (packet[0] == SYMBOL_EOT)
                {
                    // The first EOT is answered with NAK. The second is answered with ACK plus
                    // 'C', which requests the next header block; EOTCount carries the count
                    // between calls.
                    if (EOTCount == 0)
                    {
                        EOTCount += 1;
                        sendNakpacket();
                    }
                    else
                    {
                        EOTCount = 0;
                        sendAckpacket();
                        sendRequestpacket();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        // ****************************************************************************************************
        #region Timer
        /// <summary>
        /// 経過時間。
        /// </summary>
        public void timerThreadFunc()
        {
            // Runs on its own thread until timerwhileflag is cleared or the port closes,
            // refreshing both time labels through LabelText every 50 ms.
            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            // Estimated seconds for the whole file, taking BaudRate / 13 as bytes per second in
            // integer math. At 115200 baud that is 8861 B/s, so a 1,000,000-byte file is estimated
            // at 112 s.
            var estimatedtime = filesize / (serialPort.BaudRate / 13);
            while ((timerwhileflag == true) && serialPort.IsOpen)
            {
                // The hours include whole days, so a run past 24 hours keeps counting up.
                LabelText(this.elapsedTimerLabel, string.Format("{0:00}:{1:00}:{2:00}",
                                           watch.Elapsed.Days * 24 + watch.Elapsed.Hours, watch.Elapsed.Minutes, watch.Elapsed.Seconds));
                // Remaining time is the estimate scaled by the part not yet received. Halfway
                // through the example above it is 112 - 56 = 56 s, shown as 00:00:56. The long
                // cast keeps estimatedtime * receivedDataLength from overflowing, and a filesize
                // of 0 shows zero.
                var zanzantime = filesize == 0 ? 0 : estimatedtime - (long)estimatedtime * receivedDataLength / filesize;
                LabelText(this.remainingTimerLabel, string.Format("{0:00}:{1:00}:{2:00}",
                                           zanzantime / (60 * 60), zanzantime / 60 % 60, zanzantime % 60));
                Thread.Sleep(50);
            }
            watch.Stop();
        }
        #endregion

        #region Label access
        /// <summary>
        /// Delegates that LabelText, ButtonText and ProgressBar_Step pass to Invoke or BeginInvoke
        /// to rerun themselves on the UI thread. Because they are static, every FileReceive
        /// instance shares them, and they are reassigned each time FileReceive_Load runs.
        /// </summary>
        delegate void LabelTextDelegate(Label ctrl, String s);
        private static LabelTextDelegate _textLabel = null;
        private delegate void ButtonTextDelegate(Button ctrl, String s);
        private static ButtonTextDelegate _textButton = null;
        private delegate void ProgressDelegate();
        private static ProgressDelegate _Progressbar = null;

        /// <summary>
        /// ラベルコントロールを正しい使い方で利用する
        /// スレッドからアクセスされてもOK
        /// </summary>
        /// <param name="s">コントロールに表示する文字列</param>        
        public void LabelText(Label ctrl, String s)
        {
            // From a worker thread, Invoke reruns this method on the UI thread and waits for it to
            // finish.
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(_textLabel, new object[] { ctrl, s });
            }
            else
            {
                ctrl.Text = s;
            }
        }
        /// <summary>
        /// ラベルコントロールを正しい使い方で利用する
        /// スレッドからアクセスされてもOK.
        /// </summary>
        /// <param name="s">コントロールに表示する文字列</param>        
        public void ButtonText(Button ctrl, String s)
        {
            // Same marshalling as LabelText, applied to a button's text.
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
            // Unlike the text setters, the step is queued with BeginInvoke, and the worker thread
            // does not wait for it.
            if (this.InvokeRequired)
            {
                BeginInvoke(_Progressbar);
            }
            else
            {
                // The first step sets up the bar at one unit per 1024 bytes, so a 5000-byte file
                // gets Maximum 4.
                if (progressBar1.Value == 0)
                {
                    progressBar1.Step = 1;
                    progressBar1.Minimum = 0;
                    progressBar1.Maximum = filesize / 1024;
                    progressBar1.PerformStep();
                    // The percentage uses long math so that large files don't overflow int.
                    transferRateLabel.Text = (((long)receivedDataLength * 100) / filesize).ToString() + "%";
                }
                else
                {
                    progressBar1.PerformStep();
                    transferRateLabel.Text = (((long)receivedDataLength * 100) / filesize).ToString() + "%";
                }
            }
        }
        #endregion

        #region send function
        /// <summary>
        /// 中断コードの送信と各値の初期化。
        /// </summary>
        private void sendAbort()
        {
            // A single CAN byte is sent only while the port is open. The resets below run either
            // way, which is why the failed-connect path can call this too.
            char[] data = new char[1];
            data[0] = (char)SYMBOL_CA;
            if (serialPort.IsOpen == true)
            {
                serialPort.Write(data, 0, 1);
            }
            timerwhileflag = false;
            receivedBinary = false;
            // The elapsed-time thread is told to stop through timerwhileflag and is also aborted.
            if (timerThread != null)
                timerThread.Abort();

            seq_num = 0x01;
            receivedDataLength = 0;
            packetnum = 0;
            last_seq = 0;
            sentSize = 0;
            progressBar1.Value = 0;
        }

        /// <summary>
        /// 受信要求パケットの送信。
        /// </summary>
        private void sendRequestpacket()
        {
            // YMODEM asks with a single 'C' for CRC mode. ZMODEM resets _filePos, arms the parser
            // at WaitingZPAD and then sends ZRINIT, so the parser is already listening when the
            // sender's reply arrives.
            if (receiveMode == MODE_YMODEM)
            {
                char[] data = new char[1];
                data[0] = 'C';
                serialPort.Write(data, 0, 1);
            }
            else
            {
                _filePos = 0;
                StartListening();
                SendZRInit();

            }
        }
        protected void StartListening()
        {
            _state = State.WaitingZPAD;
        }
        /// <summary>
        /// Writes a hex header: ZPAD ZPAD ZDLE ZHEX; then the type and ZP0..ZP3 as hex (10 chars);
        /// then the CRC16 over those five bytes, high byte first (4 chars); then CR, LF with bit 7
        /// set, and an XON except for ZFIN and ZACK. That makes 21 bytes, or 20 without the XON.
        /// </summary>
        protected int BuildHEXHeader(byte[] data, Header hdr)
        {
            var len = 0;

            data[len++] = ZPAD;
            data[len++] = ZPAD;
            data[len++] = ZDLE;
            data[len++] = ZHEX;

            len = PutHex(data, len, hdr.Type);
            // The CRC is fed the raw header bytes, not their hex characters.
            var crc16 = Crc16.Update(Crc16.InitialValue, hdr.Type);

            len = PutHex(data, len, hdr.ZP0);
            crc16 = Crc16.Update(crc16, hdr.ZP0);
            len = PutHex(data, len, hdr.ZP1);
            crc16 = Crc16.Update(crc16, hdr.ZP1);
            len = PutHex(data, len, hdr.ZP2);
            crc16 = Crc16.Update(crc16, hdr.ZP2);
            len = PutHex(data, len, hdr.ZP3);
            crc16 = Crc16.Update(crc16, hdr.ZP3);

            len = PutHex(data, len, (byte)(crc16 >> 8));
            len = PutHex(data, len, (byte)crc16);

            // This line ending matches what GetHexEOL accepts after masking with 0x7F.
            data[len++] = CR;
            data[len++] = LF | 0x80;

            if (hdr.Type != ZFIN && hdr.Type != ZACK)
            {
                data[len++] = XON;
            }

            return len;
        }

        /// <summary>
        /// Emits two lowercase hex digits, high nibble first: 0x3c becomes '3','c' and 0xa5 becomes
        /// 'a','5'. The test b &lt; 0xA0 is the same as high nibble ≤ 9, and adding 0x57 maps
        /// 10..15 to 'a'..'f'.
        /// </summary>
        protected int PutHex(byte[] data, int index, byte b)
        {
            if (b < 0xA0)
            {
                data[index] = (byte)((b >> 4) + 0x30);
            }
            else
            {
                data[index] = (byte)((b >> 4) + 0x57);
            }
            index++;

            if ((b & 0xf) <= 9)
            {
                data[index] = (byte)((b & 0xf) + 0x30);
            }
            else
            {
                data[index] = (byte)((b & 0xf) + 0x57);
            }
            index++;

            return index;
        }
        /// <summary>
        /// ACKパケットを送信。
        /// </summary>
        private void sendAckpacket()
        {
            // Sends one ACK byte, after a good block or after the second EOT.
            char[] data = new char[1];
            data[0] = (char)SYMBOL_ACK;
            serialPort.Write(data, 0, 1);
        }

        private void protocolCBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 selects YMODEM and any other index selects ZMODEM; the ZMODEM branch also
            // replaces _sndBuff with a 1032-byte array.
            if (protocolCBox.SelectedIndex == MODE_YMODEM)
            {
                receiveMode = MODE_YMODEM;
            }
            else
            {
                receiveMode = MODE_ZMODEM;
                _sndBuff = new byte[1032];
            }
        }
        /// <summary>
        /// NAKパケットを送信。
        /// </summary>
        private void sendNakpacket()
        {
            // Sends one NAK byte. It asks for a block to be resent or, at the first EOT, for the
            // EOT to be repeated.
            char[] data = new char[1];
            data[0] = (char)SYMBOL_NAK;
            serialPort.Write(data, 0, 1);
        }
        #endregion
    }
}
