using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.Reflection;

namespace TestView3._0
{
    /// <summary>
    /// Form that lists serial ports in a DataGridView. The row index of each port is also its slot
    /// in every per-port array below, so the code depends on the row order staying the same as the
    /// slot order.
    /// </summary>
    public class ComPorts : Form
    {
        // MultiThreading으로 인한 오류를 방지하기 위한 Thread 처리 Delegate
        delegate void MessageBoxDelegate(string data, string id);
        delegate void ButtonEnableDelegate(Button button, bool enable);
        delegate void GridViewRefreshDelegate();
        delegate void GridViewReceiveDelegate(int idx);
        delegate void GridViewSendDelegate(int idx);
        /// <summary>
        /// Sets any cell by row and column. The value travels boxed, so a counter passed through it
        /// is fixed at the value it had when the call was made, not when the UI thread runs it.
        /// </summary>
        delegate void GridViewCellDelegate(int idx, int column, object value);

        /// <summary>
        /// Ring-indicator bit in the status word that GetCommModemStatus fills in; ShowPinStates
        /// masks with it to drive the RI cell in column 8.
        /// </summary>
        private const uint MS_RING_ON = 0x0040;   // 벨소리
        /// <summary>
        /// Settings handed in by the owner. Index 0 is a space-separated list of port names, 8 to
        /// 17 are the serial and flow options parsed in Com_Ports_Load, and 18 is the auto-connect
        /// switch.
        /// </summary>
        private string[] passValue;
        /// <summary>
        /// Modeless send window, kept so the Send button brings the existing one forward instead of
        /// opening another; Com_Ports_Closed closes it if it has not been disposed.
        /// </summary>
        public SendFormat sendFormat;

        // Thread List
        private int idxcount = 0;   // 연결된 포트 갯수
        /// <summary>
        /// One send thread per slot. SendAction(int) starts or restarts it, while
        /// PortCloseClickevent and PortStopClickevent join it after clearing its sendwhileflag
        /// slot.
        /// </summary>
        private Thread[] sendThreadList;
        /// <summary>
        /// Receive threads are started by PortConnect and PortOpenClickevent before the port is
        /// actually open; each loop just idles until the connect thread's Open succeeds.
        /// </summary>
        private Thread[] receiveThreadList;
        /// <summary>
        /// Connect-and-timer threads, one per slot; a new connect aborts any thread still alive in
        /// the slot before replacing it, so each row has at most one poller.
        /// </summary>
        private Thread[] timerThreadList;
        /// <summary>
        /// The SerialPort for each row, filled in order as ports are added and never cleared, so
        /// slots 0 to idxcount-1 always hold a port.
        /// </summary>
        private SerialPort[] serialPortList;
        private SerialPortClass[] serialPortClassList;

        // control
        private bool[] sendRTSAuto;
        /// <summary>
        /// True when the port's handshake includes XOnXOff; it is set at load and by
        /// PortSetupClickevent and handed back to the Setup dialog as the row's current choice.
        /// </summary>
        private bool[] sendSWFlow;
        /// <summary>
        /// When true for a slot, the send loops only write and the receive paths only read while
        /// the port sees CTS held. Being static, one set of flags is shared by every ComPorts
        /// instance.
        /// </summary>
        public static bool[] receiveCTS;              // CTS
        /// <summary>
        /// Same gate as receiveCTS but on the DSR line; when both are set, both lines must be held
        /// at once.
        /// </summary>
        public static bool[] receiveDSR;              // DSR
        /// <summary>
        /// Receive software-flow option per slot, set from the add-port and Setup dialogs and shown
        /// again by PortSetupClickevent.
        /// </summary>
        private bool[] receiveSWFlow;
        /// <summary>
        /// Received totals per slot, in bytes for hex reads and characters for text reads, shown in
        /// column 10. They are zeroed by Clear, Disconnect, a row close and a failed open.
        /// </summary>
        public static ulong[] receiveCountList;
        /// <summary>
        /// Written totals per slot, added around each Write in sendThread and SendAction(int) and
        /// shown in column 9.
        /// </summary>
        public static ulong[] sendCountList;

        /// <summary>
        /// Last CTS state painted for each slot. The connect thread repaints the cell only when the
        /// live pin differs from this value, so the grid is not rewritten every 100 ms.
        /// </summary>
        private bool[] beforectsStatus;
        private bool[] beforedsrStatus;
        private bool[] beforedcdStatus;
        /// <summary>
        /// Last RI state painted. It is changed by ShowPinStates and SerialPort_PinChanged and
        /// reset to false when the connect loop ends.
        /// </summary>
        private bool[] beforeriStatus;

        private string[] tempString;

        // Thread powerOff : the value is true, the thread executes the loop
        private bool[] sendwhileflag = new bool[256];
        /// <summary>
        /// Clearing a slot ends that receive loop at its next pass. PortConnect sets every slot to
        /// true, while Disconnect and Com_Ports_Closed clear every slot.
        /// </summary>
        private bool[] receivewhileflag = new bool[256];
        /// <summary>
        /// Keeps each connect thread's polling loop alive; clearing it makes the thread leave the
        /// loop and paint its row as Closed.
        /// </summary>
        private bool[] timerwhileflag = new bool[256];

        /// <summary>
        /// onbtn and offbtn paint the output lines RTS and DTR (columns 3 and 4); onrbtn and
        /// offrbtn paint the input lines CTS, DSR, DCD and RI (columns 5 to 8). PortSetupClickevent
        /// compares cell values with offbtn, so cells must hold these same Image objects.
        /// </summary>
        Image onbtn;
        Image offbtn;
        Image onrbtn;
        Image offrbtn;

        // 보내는 문자 event flag ---------------
        public bool autoSend = true;
        /// <summary>
        /// The four send entries share their index: interval[i] is the pause in ms after entry i,
        /// periodSendData[i] its text or hex, and intervalSend[i] whether it is sent. crChecked and
        /// lfChecked only travel to and from SendFormat in this class.
        /// </summary>
        private bool[] intervalSend = new bool[4];
        private int[] interval = new int[4];
        private string[] periodSendData = new string[4];
        public bool[] crChecked = new bool[4];
        public bool[] lfChecked = new bool[4];
        // --------------------------------------

        int terminalOpenCount = 0;

        // serial 설정값 저장용
        int defaultBaudrate;
        /// <summary>
        /// Defaults applied to ports listed at load and offered back to the Setup dialog;
        /// comPortsSetupBtn_Click overwrites them with the values it applies.
        /// </summary>
        int defaultDatabits;
        int defaultParity;
        int defaultHandshake;
        string defaultStopbits;
        /// <summary>
        /// defaultRts is only assigned for RTS modes 0 and 1, so with an RTS handshake it keeps its
        /// earlier value, false on first load.
        /// </summary>
        bool defaultRts;
        bool defaultDtr;
        bool defaultCts;
        bool defaultDsr;
        bool defaultReceiveSWFlowcontrol;

        // 폼 사이즈 변경
        public int formXSize = 915;
        /// <summary>
        /// The form height grows by 23 px per row, matching the grid's row template height; these
        /// bases and paddings feed Size, MaximumSize and MinimumSize.
        /// </summary>
        public int formYSize = 126;
        private int formXSize_MAXPADDING = 8;
        private int formYSize_MAXPADDING = 16;

        /// <summary>
        /// When set, sends parse entries as hex digits through StringToByteArrayFastest instead of
        /// writing them as text.
        /// </summary>
        public bool hexMode;
        /// <summary>
        /// Set by the Show Hex checkbox; receive threads read it on every pass to choose between
        /// hex pairs and plain text in the terminal.
        /// </summary>
        public bool showHexMode;
        /// <summary>
        /// Owning window. It supplies FAST_MODE, MDIMODE, PRODUCTION_MODE, LastBaudrate and
        /// terminalFormList, whose index matches this form's row index.
        /// </summary>
        private Form1 mainForm;
        /// <summary>
        /// Marshalling delegates assigned in Com_Ports_Load. The UI helpers pass them to
        /// BeginInvoke, so worker threads may only call the helpers after Load has run.
        /// </summary>
        private static MessageBoxDelegate _MessageBox;
        private static GridViewRefreshDelegate _GridViewRefresh;
        private static GridViewReceiveDelegate _GridViewReceive;
        private static GridViewSendDelegate _GridViewSend;
        private static GridViewCellDelegate _GridViewCell;
        private static ButtonEnableDelegate _ButtonEnable;
        /// <summary>
        /// One-shot refresh of the counter columns. It is started after stop, close and setup
        /// actions, fires once 500 ms later on a thread-pool thread, and its handler stops it.
        /// </summary>
        System.Timers.Timer refreshTimer;

        /// <summary>
        /// Only stores the owner and settings and builds the controls; ports, arrays and delegates
        /// are created later in Com_Ports_Load.
        /// </summary>
        public ComPorts(Form1 mainForm, string[] passValue)
        {
            this.mainForm = mainForm;
            this.passValue = passValue;
            InitializeComponent();
        }

        // ComPort Load
        private void Com_Ports_Load(object sender, EventArgs e)
        {
            // Load allocates the 256-slot arrays and the marshalling delegates, parses the default
            // serial settings from passValue, adds one row per new existing port and optionally
            // connects. FAST_MODE first asks Windows for a 1 ms timer period so the short
            // Thread.Sleep pauses in the send and receive loops land closer to their request.
            if (mainForm.FAST_MODE)
            {
                timeBeginPeriod(1);
            }

            // The Tile button is only shown in production mode.
            if (mainForm.PRODUCTION_MODE)
            {
                comPortsTileBtn.Visible = true;
            }
            else
            {
                comPortsTileBtn.Visible = false;
            }

            // Starting state: only Connect can be pressed until ports are opened.
            comPortsConnectBtn.Enabled = true;      // connect
            comPortsDisconnectBtn.Enabled = false;  // disconnect
            comPortsSendDataBtn.Enabled = false;   // send
            comPortsStopDataBtn.Enabled = false;  // stop
            // Default send entries: a 100 ms interval, a fixed text and every entry unchecked.
            for (int i = 0; i < 4; i++)
			{
                interval[i] = 100;
                periodSendData[i] = "test-data.";
                intervalSend[i] = false;
            }

            // Not started here; it only runs after actions that change the counters.
            refreshTimer = new System.Timers.Timer();
            refreshTimer.Interval = 500;
            refreshTimer.Elapsed += RefreshTimer_Elapsed;

            // These delegates must be assigned before any worker thread starts, because the
            // marshalling helpers pass them to BeginInvoke.
            _MessageBox = new MessageBoxDelegate(ShowMessageBox);
            _GridViewRefresh = new GridViewRefreshDelegate(this.GridViewRefresh);
            _GridViewReceive = new GridViewReceiveDelegate(this.GridViewReceive);
            _GridViewSend = new GridViewSendDelegate(this.GridViewSend);
            _GridViewCell = new GridViewCellDelegate(this.GridViewCell);
            _ButtonEnable = new ButtonEnableDelegate(this.SetButtonEnable);

            // Every per-port array has 256 slots indexed by row, so at most 256 ports can be
            // listed.
            sendThreadList = new Thread[256];
            receiveThreadList = new Thread[256];
            timerThreadList = new Thread[256];
            serialPortList = new SerialPort[256];
            serialPortClassList = new SerialPortClass[256];

            sendRTSAuto = new bool[256];
            sendSWFlow = new bool[256];
            receiveCTS = new bool[256];
            receiveDSR = new bool[256];
            receiveSWFlow = new bool[256];
            receiveCountList = new ulong[256];
            sendCountList = new ulong[256];

            beforectsStatus = new bool[256];
            beforedsrStatus = new bool[256];
            beforedcdStatus = new bool[256];
            beforeriStatus = new bool[256];

            tempString = new string[256];

            // Rows are only added by code and cells are read-only; RTS and DTR toggles go through
            // datagridviewcell_Click instead of cell editing.
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.ReadOnly = true;
            bool checkExist = false;

            // Images are cached once so cells can later be compared by reference against offbtn.
            this.onbtn = TestView3._0.Properties.Resources.onbtn_s;
            this.offbtn = TestView3._0.Properties.Resources.offbtn_s;
            this.onrbtn = TestView3._0.Properties.Resources.onrbtn_s;
            this.offrbtn = TestView3._0.Properties.Resources.offrbtn_s;

            // set default 설정값
            defaultBaudrate = int.Parse(passValue[8]);
            // passValue[8] to [11] hold the baud rate, the data bits, the parity as a Parity enum
            // number and the stop bits as a StopBits name; int.Parse throws on a non-number, which
            // stops the load at that point.
            defaultDatabits = int.Parse(passValue[9]);
            defaultParity = int.Parse(passValue[10]);
            defaultStopbits = passValue[11];
            // passValue[12] picks the RTS use: 0 means no handshake with RTS low, 1 means no
            // handshake with RTS held high, and any other value means the driver's RequestToSend
            // handshake.
            if (int.Parse(passValue[12]) == 0)
            {
                defaultHandshake = (int)Handshake.None;
                defaultRts = false;
            }
            else if (int.Parse(passValue[12]) == 1)
            {
                defaultHandshake = (int)Handshake.None;
                defaultRts = true;
            }
            else
			{
                defaultHandshake = (int)Handshake.RequestToSend;
            }
            // passValue[13]: 0 drops DTR and 1 raises it; any other value leaves defaultDtr at its
            // current value.
            if (int.Parse(passValue[13]) == 0)
            {
                defaultDtr = false;
            }
            else if (int.Parse(passValue[13]) == 1)
            {
                defaultDtr = true;
            }
            // passValue[14] = 1 adds XOn/XOff flow, combined with RTS when [12] is 2. For example,
            // [12]=2 with [14]=1 gives RequestToSendXOnXOff, and [12]=0 with [14]=1 gives XOnXOff
            // with RTS low.
            if (int.Parse(passValue[14]) == 1)
            {
                if (int.Parse(passValue[12]) == 2)
                {
                    defaultHandshake = (int)Handshake.RequestToSendXOnXOff;
                }
                else
                {
                    defaultHandshake = (int)Handshake.XOnXOff;
                }
            }
            // passValue[15], [16] and [17]: any non-zero value turns on CTS receive gating, DSR
            // receive gating and receive software flow respectively.
            if (int.Parse(passValue[15]) == 0)
            {
                defaultCts = false;
            }
            else
            {
                defaultCts = true;
            }            
            if (int.Parse(passValue[16]) == 0)
            {
                defaultDsr = false;
            }
            else
            {
                defaultDsr = true;
            }
            if (int.Parse(passValue[17]) == 0)
            {
                defaultReceiveSWFlowcontrol = false;
            }
            else
            {
                defaultReceiveSWFlowcontrol = true;
            }

            // Names are split on single spaces. A double space yields an empty name, which fails
            // the GetPortNames check below and is skipped.
            string[] comNameArr = passValue[0].Split(' ');
            for (int i = 0; i < comNameArr.Length; i++)
			{
                checkExist = false;
                // Scans the rows already listed, so a name given twice, or already shown, gets
                // only one row.
                for (int j = 0; j < idxcount; j++)
                {
                    if (comNameArr[i] == serialPortList[j].PortName)
                    {
                        checkExist = true;
                        break;
                    }
                }

                // 동일한 포트가 없는 경우
                if (!checkExist)
				{
                    // Only names the system reports right now are added; any other name is skipped
                    // without a message.
                    if (Array.Exists(SerialPort.GetPortNames(), comName => comName.Equals(comNameArr[i])))
                    {
                        // The new port takes the next free slot, which is also the index of the
                        // row added below.
                        int idx = idxcount;
                        SerialPort port = new SerialPort();

                        port.PortName = comNameArr[i];
                        port.BaudRate = defaultBaudrate;
                        port.DataBits = defaultDatabits;
                        port.Parity = (Parity)defaultParity;
                        port.StopBits = (StopBits)Enum.Parse(typeof(StopBits), defaultStopbits, true);
                        port.Handshake = (Handshake)defaultHandshake;
                        port.RtsEnable = defaultRts;
                        port.DtrEnable = defaultDtr;

                        // send RTS 자동처리
                        if (defaultHandshake > 1)
                        {
                            // Handshake values above 1 are RequestToSend (2) and
                            // RequestToSendXOnXOff (3), where the driver drives RTS itself.
                            this.sendRTSAuto[idx] = true;
                        }
                        else
                        {
                            this.sendRTSAuto[idx] = false;
                        }
                        // Both software-flow flags follow the handshake: true for XOnXOff (1) and
                        // RequestToSendXOnXOff (3).
                        if (defaultHandshake == (int)Handshake.XOnXOff || defaultHandshake == (int)Handshake.RequestToSendXOnXOff)
                        {
                            this.sendSWFlow[idx] = true;
                            this.receiveSWFlow[idx] = true;
                        }
                        else
                        {
                            this.sendSWFlow[idx] = false;
                            this.receiveSWFlow[idx] = false;
                        }
                        // 유저가 선택했던 CTS와 DSR receive가능 여부
                        receiveCTS[idx] = defaultCts;
                        receiveDSR[idx] = defaultDsr;

                        // Stored before the row is added, so the slot index and the row index stay
                        // in step.
                        serialPortList[idx] = port;

                        dataGridView1.Rows.Add();
                        // RTS and DTR start painted off even when the settings raise them; the
                        // connect thread repaints them once the port opens.
                        dataGridView1.Rows[idx].Cells[3].Value = offbtn;    // RTS-Disable
                        dataGridView1.Rows[idx].Cells[4].Value = offbtn;    // DTR-Disable
                        dataGridView1.Rows[idx].Cells[0].Value = port.PortName;
                        // Option text reads baud/parity/data bits/stop bits, for example
                        // 9600/None/8/One.
                        dataGridView1.Rows[idx].Cells[2].Value = defaultBaudrate + "/" + Enum.Parse(typeof(Parity), defaultParity + "", true) + "/" + defaultDatabits + "/" + Enum.Parse(typeof(StopBits), defaultStopbits, true);

                        idxcount++;
                    }
                }
            }
            
            // 폼크기 조정
            this.Size = new System.Drawing.Size(formXSize, formYSize + (23 * idxcount));
            // The window grows 23 px per row; for example, three ports give a height of 126 + 69 =
            // 195 and a maximum size of 923 by 211.
            this.MaximumSize = new System.Drawing.Size((formXSize + formXSize_MAXPADDING), (formYSize + (23 * idxcount)) + formYSize_MAXPADDING);
            this.MinimumSize = new Size(formXSize, formYSize);

            //자동연결옵션 체크했을 때
            if (int.Parse(passValue[18]) == 1) 
            {
                // passValue[18] = 1 opens every listed port as soon as the form loads.
                this.PortConnect();
            }

            if (dataGridView1.Rows.Count > 0)
            {
                // Leaves no row selected after loading, so the context-menu actions start with an
                // empty selection.
                dataGridView1.Rows[0].Selected = false;
            }
            
        }

        // ComPort Close
        private void Com_Ports_Closed(object sender, EventArgs e)
        {
            // Closing undoes the timer period requested in Com_Ports_Load, closes the send window,
            // signals every worker loop to stop, disposes the terminals and closes the ports. Like
            // Load, the timer call is skipped unless FAST_MODE is on.
            if(mainForm.FAST_MODE)
            {
                timeEndPeriod(1);
            }

            if (sendFormat != null && !sendFormat.IsDisposed)
                this.sendFormat.Close();

            mainForm.cOMPortToolStripMenuItemChange = true;

            // Clearing all three flag arrays lets every worker loop end at its next check; the
            // threads are not waited for, so they can still be finishing while the ports close
            // below.
            for (int i = 0; i < 256; i++)
            {
                timerwhileflag[i] = false;
                sendwhileflag[i] = false;
                receivewhileflag[i] = false;
            }
            // Terminal windows share the row index; each one is disposed before its port is
            // closed.
            for (int i = 0; i < idxcount; i++)
            {
                if (mainForm.terminalFormList[i] != null)
                {
                    mainForm.terminalFormList[i].Dispose();
                }
                serialPortList[i].Close();
            }
            mainForm.comPorts = null;
        }
        // Connect
        private void comPortsConnectBtn_Click(object sender, EventArgs e)
        {
            this.PortConnect();
        }

        /// <summary>
        /// Starts a connect-and-timer thread and a receive thread for every listed port that is not
        /// open. The buttons switch to the connected state before any port has actually opened; a
        /// port whose open fails shows Conn Err and re-enables Connect from its own thread.
        /// </summary>
        private void PortConnect()
        {
            comPortsConnectBtn.Enabled = false;     // connect
            comPortsDisconnectBtn.Enabled = true;  // disconnect
            comPortsSendDataBtn.Enabled = true;    // send
            comPortsStopDataBtn.Enabled = false;  // stop
            comPortsSetupBtn.Enabled = true;

            // Every receive slot is re-armed here, including slots whose threads may still be
            // running from an earlier open.
            for (int i = 0; i < 256; i++)
            {
                receivewhileflag[i] = true;
            }
            for (int k = 0; k < idxcount; k++)
            {
                // A fresh variable on each pass, because the lambdas below capture it; capturing k
                // would let threads see a later value of the shared loop variable.
                int idx = k;

                try
                {
                    // Ports that are already open are left alone, so pressing Connect again only
                    // opens ports that failed or were closed.
                    if (!serialPortList[idx].IsOpen)
                    {
                        dataGridView1.Rows[idx].Cells[1].Value = "Connecting";

                        Thread action = new Thread(() => { ConnectAndTimerThread(idx); });
                        // An older connect thread that is still alive is aborted before its slot
                        // is reused, so only one thread polls each row.
                        if (timerThreadList[idx] != null)
                        {
                            if (timerThreadList[idx].IsAlive)
                            {
                                timerThreadList[idx].Abort();
                            }
                            timerThreadList[idx] = action;
                        }
                        else
                        {
                            timerThreadList[idx] = action;
                        }
                        // The flag must be set before Start, or the new thread's polling loop
                        // would exit at its first check.
                        timerwhileflag[idx] = true;
                        timerThreadList[idx].Start();

                        // 수신 쓰레드 시작
                        if (receiveThreadList[idx] != null)
                        {
                            // A receive thread still alive from an earlier open is kept, since its
                            // loop only waits for IsOpen; a finished one is replaced.
                            if (!receiveThreadList[idx].IsAlive)
                            {
                                // The lambda reads serialPortList[idx] when the thread runs, and
                                // by then the slot is filled.
                                action = new Thread(() => { receiveThread(serialPortList[idx], idx); });
                                receiveThreadList[idx] = action;
                                receiveThreadList[idx].Start();
                            }
                        }
                        else
                        {
                            action = new Thread(() => { receiveThread(serialPortList[idx], idx); });
                            receiveThreadList[idx] = action;
                            receiveThreadList[idx].Start();
                        }


                    }
                }
                catch(Exception)
                {
                    // A failure on one port doesn't stop the loop from starting the others.
                    continue;
                }
            }
        }

        /// <summary>
        /// Stops and closes every port. The buttons are reset, the terminals are disposed and every
        /// flag is cleared, with the timer loops first; then the receive totals are copied to the
        /// grid and each port is closed and its counters zeroed. Threads are signalled but not
        /// joined, and the refresh timer started at the end repaints both counter columns from the
        /// zeroed counters 500 ms later.
        /// </summary>
        private void comPortsDisconnectBtn_Click(object sender, EventArgs e)
        {
            /*
             * 1. Button Enable / disable
             * 2. All Send/timer Thread Stop ( only timer Thread Stop )                        
             * 3. Send/recive Count 값 임시저장하고, 0으로 변경
             * 4. All COM Port Close -> Open(x) -> 커넥션 끊김
             */

            comPortsConnectBtn.Enabled = true;     // connect
            comPortsDisconnectBtn.Enabled = false;  // disconnect
            comPortsSendDataBtn.Enabled = false;    // send
            comPortsStopDataBtn.Enabled = false;  // stop
            comPortsSetupBtn.Enabled = true;

            // Ending the timer loops first lets each connect thread paint its row as Closed once
            // it sees the flag or the closed port.
            for (int i = 0; i < 256; i++)
            {                
                timerwhileflag[i] = false;
            }

            // Terminals are disposed while their ports are still open.
            for (int i = 0; i < idxcount; i++)
            {
                if (mainForm.terminalFormList[i] != null)
                {
                    mainForm.terminalFormList[i].Dispose();
                }
            }

            // port close 에러 방지
            try
            {
                for (int i = 0; i < 256; i++)
                {
                    sendwhileflag[i] = false;
                }
            }
            catch { }


            // port close 에러 방지
            try
            {
                for (int i = 0; i < 256; i++)
                {
                    receivewhileflag[i] = false;
                }
            }
            catch { }

            // port close 에러 방지
            try
            {
                // Copies the last receive total into column 10 before the counters are reset
                // below.
                for (int i = 0; i < idxcount; i++)
                {
                    dataGridView1.Rows[i].Cells[10].Value = receiveCountList[i];
                }
            }
            catch { }

            for (int idx = 0; idx < idxcount; idx++)
            {
                try
                {
                    // Close can throw, for example when the device is gone; the row then shows
                    // Close-err and its counters keep their values.
                    serialPortList[idx].Close();

                    receiveCountList[idx] = 0;
                    sendCountList[idx] = 0;

                }
                catch
                {
                    dataGridView1.Rows[idx].Cells[1].Value = "Close-err";
                }
            }

            // Starts the one-shot 500 ms refresh of the counter columns.
            this.refreshTimer.Start();
        }

        /// <summary>
        /// Stores the send settings, checks hex entries for one-shot sends, arms every send flag
        /// and starts sending on each open port. The caller's arrays are kept by reference, not
        /// copied. Continuous sending (auto pattern, or entry 0 on an interval) disables Setup and
        /// Send and enables Stop.
        /// </summary>
        public void SendAction(bool get_hexMode, bool get_autoSend, int[] get_interval, string[] get_periodSendData, bool[] get_intervalSend)
        {
            this.hexMode = get_hexMode;
            this.autoSend = get_autoSend;
            this.interval = get_interval;
            this.periodSendData = get_periodSendData;
            this.intervalSend = get_intervalSend;

            // Hex input is only checked for one-shot sends here; entry 0 is always checked, and
            // entries 1 to 3 only when they are enabled.
            if(hexMode == true && autoSend == false)
            {                
                // reg2 is needed because $ in .NET also matches just before a final newline, so a
                // value such as 0A1B followed by a newline passes the first pattern and is only
                // rejected by the second.
                Regex reg = new Regex("^[a-fA-F0-9]+$"); // 대소문자 구분
                Regex reg2 = new Regex(@"(\r\n|\r|\n)"); // 엔터치면 자동으로 들어가는 문자

                if (!reg.IsMatch(periodSendData[0]) || reg2.IsMatch(periodSendData[0]))
                {
                    ShowMessageBox("Please enter a HEX Value.", "HEX Error");

                    return;
                }
                for (int i = 1; i < 4; i++)
                {
                    if (intervalSend[i] == true)
                    {
                        if (!reg.IsMatch(periodSendData[i]) || reg2.IsMatch(periodSendData[i]))
                        {
                            ShowMessageBox("Please enter a HEX Value.", "HEX Error");

                            return;
                        }
                    }
                }                
            }

            // All 256 send flags are set, not just those of the open ports.
            for (int i = 0; i < 256; i++)
            {
                sendwhileflag[i] = true;
            }

            if ((intervalSend[0] == true) || (autoSend == true))
            {
                comPortsSetupBtn.Enabled = false;           // comPort Setup
                comPortsSendDataBtn.Enabled = false;        // Data Send
                comPortsStopDataBtn.Enabled = true;         // Data Send Stop
            }

            // A closed port gets its thread slot cleared, so a later SendAction(idx) creates a
            // fresh thread.
            for (int idx = 0; idx < idxcount; idx++)
            {
                if (serialPortList[idx].IsOpen)
                {
                    this.SendAction(idx);
                }
                else
                {
                    sendThreadList[idx] = null;
                }
            }
        }

        /// <summary>
        /// For continuous sends, starts or restarts the send thread for one slot; otherwise writes
        /// entry 0 once, right now, on the calling thread.
        /// </summary>
        public void SendAction(int idx)
        {
            if ((intervalSend[0] == true) || (autoSend == true))
            {
                // All three branches end the same way: no thread, a finished thread, or a live one
                // aborted first each leave exactly one new thread running with the current
                // settings.
                if (sendThreadList[idx] == null)
                {
                    Thread action = new Thread(() => { sendThread(serialPortList[idx], idx); });
                    sendThreadList[idx] = action;
                    sendThreadList[idx].Start();
                }
                else
                {
                    if (!sendThreadList[idx].IsAlive)
                    {
                        Thread action = new Thread(() => { sendThread(serialPortList[idx], idx); });
                        sendThreadList[idx] = action;
                        sendThreadList[idx].Start();
                    }
                    else
                    {
                        sendThreadList[idx].Abort();
                        Thread action = new Thread(() => { sendThread(serialPortList[idx], idx); });
                        sendThreadList[idx] = action;
                        sendThreadList[idx].Start();
                    }
                }
            }
            else
            {
                // One-shot send of entry 0. hexCount rounds odd lengths up to match
                // StringToByteArrayFastest; for example, ABC gives 2 bytes, 0x0A and 0xBC.
                string sendText = periodSendData[0];

                int hexCount = 0;
                if (sendText.Length % 2 == 0)
                {
                    hexCount = (sendText.Length) / 2;
                }
                else
                {
                    hexCount = ((sendText.Length) / 2) + 1;
                }

                // Nothing is sent or counted if the port closed in the meantime.
                if (serialPortList[idx].IsOpen)
                {
                    if (hexMode)
                    {
                        sendCountList[idx] += (ulong)hexCount;
                        serialPortList[idx].Write(StringToByteArrayFastest(sendText), 0, hexCount);
                    }
                    else
                    {
                        // Text is counted in characters; Write(string) encodes them with the
                        // port's encoding.
                        sendCountList[idx] += (ulong)sendText.Length;
                        serialPortList[idx].Write(sendText);
                    }
                }
            }
        }

        /// <summary>
        /// Only switches the flag. A running send thread keeps the mode it read when it started,
        /// until it is restarted.
        /// </summary>
        public void ChangeHexMode(bool hexMode)
        {
            this.hexMode = hexMode;
        }

        /// <summary>
        /// Opens the modeless send window once and reuses it afterwards; in MDI mode it becomes a
        /// child of the main form. Both paths place it at the fixed point (120, 80), and errors
        /// while bringing it forward are ignored.
        /// </summary>
        private void comPortsSendDataBtn_Click(object sender, EventArgs e)
        {
            if (sendFormat == null || sendFormat.IsDisposed)
            {
                sendFormat = new SendFormat(this, autoSend, hexMode, interval, intervalSend, periodSendData, false, crChecked, lfChecked);

                Point public_point = this.MdiParent.Location;
                sendFormat.StartPosition = FormStartPosition.Manual;
                sendFormat.Location = new Point(120, 80);
                if (mainForm.MDIMODE)
				{
                    sendFormat.MdiParent = mainForm;
                    sendFormat.Show();
                }
				else
				{
                    sendFormat.Show();
                }
            }
            else
            {
                try
                {
                    sendFormat.Location = new System.Drawing.Point(120, 80);
                    sendFormat.BringToFront();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Stops sending on every port by clearing all send flags; each thread ends on its own at
        /// its next flag check, and the refresh timer repaints the counters 500 ms later.
        /// </summary>
        private void comPortsStopDataBtn_Click(object sender, EventArgs e)
        {
            comPortsSendDataBtn.Enabled = true;     // Data Send
            comPortsStopDataBtn.Enabled = false;  // Data Send Stop
            comPortsSetupBtn.Enabled = true;

            // port close 에러 방지
            try
            {
                for (int i = 0; i < 256; i++)
                {
                    sendwhileflag[i] = false;
                }
            }
            catch { }

            this.refreshTimer.Start();
        }

        /// <summary>
        /// Resets both counters of every row, in memory and on screen.
        /// </summary>
        private void comPortsClearBtn_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < idxcount; i++)
            {
                sendCountList[i] = 0;
                receiveCountList[i] = 0;
                dataGridView1.Rows[i].Cells[9].Value = 0;
                dataGridView1.Rows[i].Cells[10].Value = 0;
            }
        }

        /// <summary>
        /// Opens or activates a terminal for each open port. Only newly created terminals are
        /// counted, so when none was created (every terminal already existed, or no port is open)
        /// and no send is running, all terminals are disposed. Pressing the button again therefore
        /// closes them.
        /// </summary>
        private void comPortsTerminalBtn_Click(object sender, EventArgs e)
        {
            terminalOpenCount = 0;
            for (int i = 0; i < idxcount; i++)
            {
                if (serialPortList[i].IsOpen)
                {
                    this.TerminalFormOpen(i);
                }
            }

            // A running send is detected through the Stop button being enabled; while it is, the
            // terminals stay open.
            if (terminalOpenCount == 0 && !comPortsStopDataBtn.Enabled)
			{
                for (int i = 0; i < idxcount; i++)
                {
                    if (mainForm.terminalFormList[i] != null)
                    {
                        mainForm.terminalFormList[i].Dispose();
                    }
                }
            }
        }
        
        /// <summary>
        /// Looks for an open form whose title equals the port name and activates it instead of
        /// creating a second terminal. Only a newly created terminal is counted and stored in
        /// terminalFormList at the row's index.
        /// </summary>
        private void TerminalFormOpen(int index)
        {
            foreach (Form child in Application.OpenForms)
            {
                if (child.Text.Equals(serialPortList[index].PortName))
                {
                    child.Activate();
                    return;
                }
            }

            TerminalForm terminalForm = new TerminalForm(mainForm, serialPortList[index], index);
            if (mainForm.MDIMODE)
			{
                terminalForm.MdiParent = mainForm;
                terminalForm.Show();
            }
            else
            {
                terminalForm.Show();
            }

            mainForm.terminalFormList[index] = terminalForm;
            terminalOpenCount++;
        }

        /// <summary>
        /// Toggles RTS (column 3) or DTR (column 4) on an open port and repaints the matching
        /// image; RTS is left alone while the handshake drives it. Clicks on a closed port, on
        /// another column or on the header row (RowIndex -1, which throws on the array read) do
        /// nothing, because the exception is swallowed.
        /// </summary>
        private void datagridviewcell_Click(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                DataGridView cellBtn = (DataGridView)sender;
                int nRowIndex = e.RowIndex;
                int nColumnIndex = e.ColumnIndex;
                if (serialPortList[nRowIndex].IsOpen)
                {
                    if (nColumnIndex == 3)   // RTS
                    {
                        DataGridViewImageCell btncell = (DataGridViewImageCell)dataGridView1.Rows[nRowIndex].Cells[3];
                        if (serialPortList[nRowIndex].Handshake != Handshake.RequestToSend && serialPortList[nRowIndex].Handshake != Handshake.RequestToSendXOnXOff)
                        {
                            if (serialPortList[nRowIndex].RtsEnable == true)
                            {
                                serialPortList[nRowIndex].RtsEnable = false;
                                dataGridView1.Rows[nRowIndex].Cells[3].Value = offbtn;
                            }
                            else
                            {
                                serialPortList[nRowIndex].RtsEnable = true;
                                dataGridView1.Rows[nRowIndex].Cells[3].Value = onbtn;
                            }
                        }
                    }
                    else if (nColumnIndex == 4) // DTR
                    {
                        DataGridViewImageCell btncell = (DataGridViewImageCell)dataGridView1.Rows[nRowIndex].Cells[4];
                        if (serialPortList[nRowIndex].DtrEnable == true)
                        {
                            serialPortList[nRowIndex].DtrEnable = false;
                            dataGridView1.Rows[nRowIndex].Cells[4].Value = offbtn;
                        }
                        else
                        {
                            serialPortList[nRowIndex].DtrEnable = true;
                            dataGridView1.Rows[nRowIndex].Cells[4].Value = onbtn;
                        }
                    }
                }
            }
            catch
            { }
        }

        // timermain
        public void ConnectAndTimerThread(int index)
        {
            // Runs on its own thread for one port. It opens the port, paints the initial line
            // states, then polls about every 100 ms, updating the run time, the CTS/DSR/DCD/RI
            // images and both counters until its flag is cleared or the port closes; finally it
            // paints the row as Closed.
            int idx = index;
            Stopwatch stopWatch;

            // 포트 연결
            try
            {
                // RTS is dropped while the port opens and restored from defaultRts after Open
                // succeeds.
                serialPortList[idx].RtsEnable = false;
                serialPortList[idx].Open();
                GridViewCell(idx, 1, "Open");
                // The stopwatch starts only after a successful open, so Run Times counts connected
                // time.
                stopWatch = new Stopwatch();
                stopWatch.Start();
            }
            catch (Exception)
            {
                // 포트 이상있음
                serialPortList[idx].Close();
                // On a failed open the row is reset: counters zeroed and shown, Connect re-enabled
                // through the marshalling helper, and the slot's receive thread aborted.
                receiveCountList[idx] = 0;
                sendCountList[idx] = 0;

                GridViewCell(idx, 1, "Conn Err");

                this.SetButtonEnable(comPortsConnectBtn, true);
                GridViewCell(idx, 9, sendCountList[idx]);
                GridViewCell(idx, 10, receiveCountList[idx]);

                // on a first connect the receive thread may not be stored yet
                receiveThreadList[idx]?.Abort();
                return;
            }

            try
            {
                // If setting RTS throws, the catch paints the RTS cell off; under an RTS handshake
                // the cell is never painted on.
                serialPortList[idx].RtsEnable = this.defaultRts;
                if (serialPortList[idx].Handshake != Handshake.RequestToSend && serialPortList[idx].Handshake != Handshake.RequestToSendXOnXOff)
                {
                    if (serialPortList[idx].RtsEnable == true)
                    {
                        GridViewCell(idx, 3, onbtn);
                    }
                }
            }
            catch
            {
                GridViewCell(idx, 3, offbtn);
            }

            // DTR keeps the value it had before Open, so only its image needs painting.
            if (serialPortList[idx].DtrEnable == true)
            {
                GridViewCell(idx, 4, onbtn);
            }

            // Initial states are painted whatever they are and then stored, so the loop below only
            // repaints a cell when its line changes.
            if (serialPortList[idx].CtsHolding == true)
            {
                GridViewCell(idx, 5, onrbtn);
                beforectsStatus[idx] = true;
            }
            else
            {
                GridViewCell(idx, 5, offrbtn);
                beforectsStatus[idx] = false;
            }

            if (serialPortList[idx].DsrHolding == true)
            {
                GridViewCell(idx, 6, onrbtn);
                beforedsrStatus[idx] = true;
            }
            else
            {
                GridViewCell(idx, 6, offrbtn);
                beforedsrStatus[idx] = false;
            }

            if (serialPortList[idx].CDHolding == true)
            {
                GridViewCell(idx, 7, onrbtn);
                beforedcdStatus[idx] = true;
            }
            else
            {
                GridViewCell(idx, 7, offrbtn);
                beforedcdStatus[idx] = false;
            }

            // RI is read through the Win32 modem status, because SerialPort has no property for
            // it.
            ShowPinStates(serialPortList[idx], idx);

            GridViewCell(idx, 9, sendCountList[idx]);
            GridViewCell(idx, 10, receiveCountList[idx]);

            // The loop ends when Disconnect, a close or the form closing clears the flag, or when
            // any path closes the port.
            while (timerwhileflag[idx] && serialPortList[idx].IsOpen)
            {
                // Hours include whole days; for example, 1 day 2 h 3 min 4 s shows as 26:03:04.
                GridViewCell(idx, 11, String.Format("{0:00}:{1:00}:{2:00}", stopWatch.Elapsed.Days * 24 + stopWatch.Elapsed.Hours, stopWatch.Elapsed.Minutes, stopWatch.Elapsed.Seconds));

                //CTS
                if (serialPortList[idx].CtsHolding == true && beforectsStatus[idx] == false)
                {
                    GridViewCell(idx, 5, onrbtn);
                    beforectsStatus[idx] = true;
                }
                else if (serialPortList[idx].CtsHolding == false && beforectsStatus[idx] == true)
                {
                    GridViewCell(idx, 5, offrbtn);
                    beforectsStatus[idx] = false;
                }


                //DSR
                if (serialPortList[idx].DsrHolding == true && beforedsrStatus[idx] == false)
                {
                    GridViewCell(idx, 6, onrbtn);
                    beforedsrStatus[idx] = true;
                }
                else if (serialPortList[idx].DsrHolding == false && beforedsrStatus[idx] == true)
                {
                    GridViewCell(idx, 6, offrbtn);
                    beforedsrStatus[idx] = false;
                }

                //DCD
                if (serialPortList[idx].CDHolding == true && beforedcdStatus[idx] == false)
                {
                    GridViewCell(idx, 7, onrbtn);
                    beforedcdStatus[idx] = true;
                }
                else if (serialPortList[idx].CDHolding == false && beforedcdStatus[idx] == true)
                {
                    GridViewCell(idx, 7, offrbtn);
                    beforedcdStatus[idx] = false;
                }
                // Pinstate
                ShowPinStates(serialPortList[idx], idx);

                // Counters are posted to columns 9 and 10 on every pass, so the grid lags the
                // threads by at most one pass.
                GridViewSend(idx);
                GridViewReceive(idx);

                // Roughly ten polls a second per port; in FAST_MODE the actual sleep stays closer
                // to 100 ms.
                Thread.Sleep(100);
            }
            stopWatch.Stop();

            // connection 끊어짐            
            try
            {
                // Row reset after the loop. Every stored pin state is cleared, so the next open
                // repaints all cells from scratch.
                GridViewCell(idx, 1, "Closed");
                GridViewCell(idx, 3, offbtn);
                GridViewCell(idx, 4, offbtn);
                GridViewCell(idx, 5, offrbtn);
                beforectsStatus[idx] = false;
                GridViewCell(idx, 6, offrbtn);
                beforedsrStatus[idx] = false;
                GridViewCell(idx, 7, offrbtn);
                beforedcdStatus[idx] = false;
                GridViewCell(idx, 8, offrbtn);
                beforeriStatus[idx] = false;
            }
            catch { }
        }

        /// <summary>
        /// Reads the ring-indicator line. It takes the Win32 handle from the private _handle field
        /// of the port's base stream by reflection and calls GetCommModemStatus; if the field is
        /// not found or the call fails, nothing changes. The RI cell is repainted only when the bit
        /// differs from beforeriStatus[idx].
        /// </summary>
        private void ShowPinStates(SerialPort serialPort, int idx)
        {
            uint dwModemStatus = 0;

            object baseStream = serialPort.BaseStream;
            var handle = (SafeFileHandle)baseStream.GetType()
                .GetField("_handle", BindingFlags.Instance | BindingFlags.NonPublic)
                ?.GetValue(baseStream);

            if (handle != null && GetCommModemStatus(handle, ref dwModemStatus))
            {

                //Ring
                if (((dwModemStatus & MS_RING_ON) == MS_RING_ON) && beforeriStatus[idx] == false)
                {
                    dataGridView1.Rows[idx].Cells[8].Value = onrbtn;
                    beforeriStatus[idx] = true;
                }
                else if (((dwModemStatus & MS_RING_ON) != MS_RING_ON) && (beforeriStatus[idx] == true))
                {
                    dataGridView1.Rows[idx].Cells[8].Value = offrbtn;
                    beforeriStatus[idx] = false;
                }
            }
        }

        /// <summary>
        /// Shows the Setup dialog preloaded with the defaults. On OK it applies the choice to every
        /// listed port, updates the defaults and rewrites init.ini. PassValue is read as 0 baud, 1
        /// data bits, 2 parity, 3 stop bits, 4 RTS mode, 5 DTR, 6 software flow, 7 CTS, 8 DSR, 9
        /// receive software flow.
        /// </summary>
        private void comPortsSetupBtn_Click(object sender, EventArgs e) // RUN SETUP BTN
        {
            Setup serialSetting = new Setup(mainForm.LastBaudrate, this.defaultDatabits, this.defaultParity, this.defaultStopbits, this.defaultHandshake, this.defaultRts, this.defaultDtr, this.defaultCts, this.defaultDsr, this.defaultReceiveSWFlowcontrol);

            // The dialog is placed 100 px right of and below the MDI parent's corner, so this form
            // needs an MdiParent.
            Point public_point = this.MdiParent.Location;
            serialSetting.StartPosition = FormStartPosition.Manual;
            serialSetting.Location = new Point(public_point.X + 100, public_point.Y + 100);

            if (DialogResult.OK == serialSetting.ShowDialog())
            {
                // The init.ini rewrite sits inside the per-port loop, so it repeats once per port
                // with the same content; with no ports listed, nothing is written or applied.
                for (int i = 0; i < idxcount; i++)
                {
                    try
                    {
                        mainForm.LastBaudrate = int.Parse(serialSetting.PassValue[0]);
                        // Main init.ini 파일의 Last Baudrate 수정
                        StreamReader sr = new StreamReader(Application.StartupPath + @"\init.ini");
                        // Only lines after a line equal to space plus [Macro] are kept, at most
                        // 12. If that marker is missing, the file is rewritten with an empty macro
                        // section.
                        int index = 0;
                        bool isMacro = false;
                        string[] macroArr = new string[12];
                        while (sr.Peek() >= 0)
                        {
                            string str = sr.ReadLine();
                            if (str.Equals(" [Macro]"))
                            {
                                isMacro = true;
                                continue;
                            }

                            if (isMacro == true)
                            {
                                macroArr[index] = str;
                                index++;
                                if (index == 12)
                                {
                                    break;
                                }
                            }
                        }
                        sr.Close();

                        // The file is replaced by a [Serial] section holding only the baud rate,
                        // followed by the kept macro lines. A failure while reading or writing is
                        // swallowed, and the settings are still applied below.
                        StreamWriter sw = new StreamWriter(Application.StartupPath + @"\init.ini");
                        sw.WriteLine(" [Serial]");
                        sw.WriteLine(serialSetting.PassValue[0]);
                        sw.WriteLine(" [Macro]");
                        for (int j = 0; j < index; j++)
                        {
                            sw.WriteLine(macroArr[j]);
                        }
                        sw.Close();
                    }
                    catch { }

                    try
                    {
                        defaultBaudrate = int.Parse(serialSetting.PassValue[0]);
                        serialPortList[i].BaudRate = this.defaultBaudrate;
                        defaultDatabits = int.Parse(serialSetting.PassValue[1]);
                        serialPortList[i].DataBits = defaultDatabits;
                        defaultParity = int.Parse(serialSetting.PassValue[2]);
                        serialPortList[i].Parity = (Parity)defaultParity;
                        defaultStopbits = serialSetting.PassValue[3];
                        serialPortList[i].StopBits = (StopBits)Enum.Parse(typeof(StopBits), this.defaultStopbits, true);

                        // RTS modes 0 and 1 set the line directly; mode 2 hands RTS to the
                        // RequestToSend handshake and leaves defaultRts as it was.
                        if (int.Parse(serialSetting.PassValue[4]) == 0)
                        {
                            serialPortList[i].Handshake = Handshake.None;
                            defaultRts = false;
                            serialPortList[i].RtsEnable = false;
                        }
                        else if (int.Parse(serialSetting.PassValue[4]) == 1)
                        {
                            serialPortList[i].Handshake = Handshake.None;
                            defaultRts = true;
                            serialPortList[i].RtsEnable = true;
                        }
                        else
                        {
                            serialPortList[i].Handshake = Handshake.RequestToSend;
                        }
                        if (int.Parse(serialSetting.PassValue[5]) == 0)
                        {
                            serialPortList[i].DtrEnable = false;
                            defaultDtr = false;
                        }
                        else if (int.Parse(serialSetting.PassValue[5]) == 1)
                        {
                            serialPortList[i].DtrEnable = true;
                            defaultDtr = true;
                        }
                        // Software flow upgrades the handshake chosen above: RequestToSend becomes
                        // RequestToSendXOnXOff, and None becomes XOnXOff.
                        if (int.Parse(serialSetting.PassValue[6]) == 1)
                        {
                            if (int.Parse(serialSetting.PassValue[4]) == 2)
                            {
                                serialPortList[i].Handshake = Handshake.RequestToSendXOnXOff;
                            }
                            else
                            {
                                serialPortList[i].Handshake = Handshake.XOnXOff;
                            }
                            defaultReceiveSWFlowcontrol = true;
                        }
                        else
                        {
                            defaultReceiveSWFlowcontrol = false;
                        }
                        // defaultHandshake takes the port's resulting handshake, so the next Setup
                        // dialog opens with it.
                        defaultHandshake = (int)serialPortList[i].Handshake;
                        if (int.Parse(serialSetting.PassValue[7]) == 0)
                        {
                            receiveCTS[i] = false;
                            defaultCts = false;
                        }
                        else
                        {
                            receiveCTS[i] = true;
                            defaultCts = true;

                        }
                        if (int.Parse(serialSetting.PassValue[8]) == 0)
                        {
                            receiveDSR[i] = false;
                            defaultDsr = false;
                        }
                        else
                        {
                            receiveDSR[i] = true;
                            defaultDsr = true;
                        }
                        if (int.Parse(serialSetting.PassValue[9]) == 0)
                        {
                            receiveSWFlow[i] = false;
                        }
                        else
                        {
                            receiveSWFlow[i] = true;
                        }
                        // The Option column shows the requested values, with parity and stop bits
                        // turned into their enum names.
                        dataGridView1.Rows[i].Cells[2].Value = serialSetting.PassValue[0] + "/" + Enum.Parse(typeof(Parity), serialSetting.PassValue[2], true) + "/" + serialSetting.PassValue[1] + "/" + Enum.Parse(typeof(StopBits), serialSetting.PassValue[3], true);
                    }
                    catch
                    {
                        // A setting the port rejects closes it and marks the row Conn Err; break
                        // leaves the remaining ports with their old settings.
                        serialPortList[i].Close();
                        dataGridView1.Rows[i].Cells[1].Value = "Conn Err";
                        this.SetButtonEnable(comPortsConnectBtn, true);
                        receiveThreadList[i]?.Abort();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds ports chosen in a dialog whose PassValue has the same layout as the constructor's
        /// passValue: 0 names, 8 to 17 settings, 18 auto-connect. Names already listed, or not
        /// reported by the system, are skipped; each added port takes the next slot and row.
        /// </summary>
        private void comPortsAddPortBtn_Click(object sender, EventArgs e)
        {
            OpenComPort_ListBox OpenPort = new OpenComPort_ListBox(mainForm.LastBaudrate);

            Point public_point = this.MdiParent.Location;
            OpenPort.StartPosition = FormStartPosition.Manual;
            OpenPort.Location = new Point(public_point.X + 100, public_point.Y + 100);

            if (DialogResult.OK == OpenPort.ShowDialog())
            {
                bool checkExist = false;
                string[] comNameArr = OpenPort.PassValue[0].Split(' ');
                for (int i = 0; i < comNameArr.Length; i++)
                {
                    checkExist = false;
                    for (int j = 0; j < idxcount; j++)
                    {
                        if (comNameArr[i] == serialPortList[j].PortName)
                        {
                            checkExist = true;
                            break;
                        }
                    }

                    if (checkExist == false)
                    { 
                        if (Array.Exists(SerialPort.GetPortNames(), comName => comName.Equals(comNameArr[i])))
                        {
                            int idx = idxcount;
                            SerialPort port = new SerialPort();

                            port.PortName = comNameArr[i];
                            // Unlike Com_Ports_Load, these values go straight onto the port and
                            // leave the default fields unchanged.
                            port.BaudRate = int.Parse(OpenPort.PassValue[8]);
                            port.DataBits = int.Parse(OpenPort.PassValue[9]);
                            port.Parity = (Parity)int.Parse(OpenPort.PassValue[10]);
                            port.StopBits = (StopBits)Enum.Parse(typeof(StopBits), OpenPort.PassValue[11], true);
                            if (int.Parse(OpenPort.PassValue[12]) == 0)
                            {
                                port.Handshake = Handshake.None;
                                port.RtsEnable = false;
                            }
                            else if (int.Parse(OpenPort.PassValue[12]) == 1)
                            {
                                port.Handshake = Handshake.None;
                                port.RtsEnable = true;
                            }
                            else
                            {
                                port.Handshake = Handshake.RequestToSend;
                            }
                            if (int.Parse(OpenPort.PassValue[13]) == 0)
                            {
                                port.DtrEnable = false;
                            }
                            else if (int.Parse(OpenPort.PassValue[13]) == 1)
                            {
                                port.DtrEnable = true;
                            }
                            if (int.Parse(OpenPort.PassValue[14]) == 1)
                            {
                                if (int.Parse(OpenPort.PassValue[12]) == 2)
                                {
                                    port.Handshake = Handshake.RequestToSendXOnXOff;
                                }
                                else
                                {
                                    port.Handshake = Handshake.XOnXOff;
                                }
                            }
                            if (int.Parse(OpenPort.PassValue[15]) == 0)
                            {
                                receiveCTS[idx] = false;
                            }
                            else
                            {
                                receiveCTS[idx] = true;
                            }
                            if (int.Parse(OpenPort.PassValue[16]) == 0)
                            {
                                receiveDSR[idx] = false;
                            }
                            else
                            {
                                receiveDSR[idx] = true;
                            }
                            if (int.Parse(OpenPort.PassValue[17]) == 0)
                            {
                                receiveSWFlow[idx] = false;
                            }
                            else
                            {
                                receiveSWFlow[idx] = true;
                            }

                            serialPortList[idx] = port;

                            dataGridView1.Rows.Add();
                            dataGridView1.Rows[idx].Cells[3].Value = offbtn;
                            dataGridView1.Rows[idx].Cells[4].Value = offbtn;
                            dataGridView1.Rows[idx].Cells[0].Value = port.PortName;
                            dataGridView1.Rows[idx].Cells[2].Value = OpenPort.PassValue[8] + "/" + Enum.Parse(typeof(Parity), OpenPort.PassValue[10], true) + "/" + OpenPort.PassValue[9] + "/" + Enum.Parse(typeof(StopBits), OpenPort.PassValue[11], true);

                            idxcount++;
                        }
                    }
                }

                // Only Size and MaximumSize grow; MinimumSize keeps the value set at load.
                this.Size = new System.Drawing.Size(formXSize, formYSize + (23 * idxcount));
                this.MaximumSize = new System.Drawing.Size((formXSize + formXSize_MAXPADDING), (formYSize + (23 * idxcount)) + formYSize_MAXPADDING);

                //자동연결옵션 체크했을 때
                if (int.Parse(OpenPort.PassValue[18]) == 1)
                {
                    // Auto-connect opens every port that is not open yet, not only the newly added
                    // ones.
                    this.PortConnect();
                }
            }
        }

        /// <summary>
        /// Edits the send settings in a modal SendFormat and copies them back on OK. Nothing is
        /// sent, and running send threads keep the settings they started with.
        /// </summary>
        private void dataFormatBtn_Click(object sender, EventArgs e)
        {
            SendFormat sendFormat = new SendFormat(this, autoSend, hexMode, interval, intervalSend, periodSendData, false, crChecked, lfChecked);

            if (DialogResult.OK == sendFormat.ShowDialog())
            {
                hexMode = sendFormat.hexModeChecked;
                autoSend = sendFormat.autoSendChecked;
                interval = sendFormat.intervalValue;
                intervalSend = sendFormat.intervalChecked;
                periodSendData = sendFormat.sendDataValue;
            }
        }

        /// <summary>
        /// Send loop for one port, run on its own thread until sendwhileflag[index] is cleared. In
        /// auto mode it writes successive chunks of a built-in test text sized by baud rate;
        /// otherwise it cycles through the four user entries, sleeping each entry's interval. When
        /// CTS or DSR gating is set for the slot, writes wait until those lines are high. The mode
        /// and entries are taken when the thread starts, so changes apply only after a restart.
        /// </summary>
        public void sendThread(SerialPort serialPort, int index)
        {
            // Test text of 52 lines: line n holds the first n letters of a to z then A to Z,
            // followed by a newline, 1430 characters in all. Every chunk size chosen below (1, 13,
            // 26, 55, 65, 143, 286, 715, 1430) divides 1430 evenly, so the chunks tile the text
            // exactly.
            string autoCountData = "a\nab\nabc\nabcd\nabcde\nabcdef\nabcdefg\nabcdefgh\nabcdefghi\nabcdefghij\nabcdefghijk\nabcdefghijkl\nabcdefghijklm\nabcdefghijklmn\nabcdefghijklmno\nabcdefghijklmnop\nabcdefghijklmnopq\nabcdefghijklmnopqr\nabcdefghijklmnopqrs\nabcdefghijklmnopqrst\nabcdefghijklmnopqrstu\nabcdefghijklmnopqrstuv\nabcdefghijklmnopqrstuvw\nabcdefghijklmnopqrstuvwx\nabcdefghijklmnopqrstuvwxy\nabcdefghijklmnopqrstuvwxyz\nabcdefghijklmnopqrstuvwxyzA\nabcdefghijklmnopqrstuvwxyzAB\nabcdefghijklmnopqrstuvwxyzABC\nabcdefghijklmnopqrstuvwxyzABCD\nabcdefghijklmnopqrstuvwxyzABCDE\nabcdefghijklmnopqrstuvwxyzABCDEF\nabcdefghijklmnopqrstuvwxyzABCDEFG\nabcdefghijklmnopqrstuvwxyzABCDEFGH\nabcdefghijklmnopqrstuvwxyzABCDEFGHI\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJ\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJK\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKL\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLM\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMN\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNO\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOP\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQ\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQR\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRS\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRST\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTU\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUV\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVW\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWX\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXY\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ\n";
            int countIndex = 0;
            
            int powerSendByte;
            int sendDelay;

            // Power (Send Byte / Delay)
            if (serialPort.BaudRate == 300)
            {
                // Each listed baud rate maps to a chunk size and a pause in ms between chunks. For
                // example, 9600 writes 26 characters every 28 ms and 115200 writes 143 every 25
                // ms; any rate not listed uses 143 characters every 20 ms.
                powerSendByte = 1; sendDelay = 40;
            }
            else if (serialPort.BaudRate == 600)
            {
                powerSendByte = 1; sendDelay = 20;
            }
            else if (serialPort.BaudRate == 1200)
            {
                powerSendByte = 13; sendDelay = 100;
            }
            else if (serialPort.BaudRate == 2400)
            {
                powerSendByte = 13; sendDelay = 52;
            }
            else if (serialPort.BaudRate == 3600)
            {
                powerSendByte = 13; sendDelay = 40;
            }
            else if (serialPort.BaudRate == 4800)
            {
                powerSendByte = 13; sendDelay = 26;
            }
            else if (serialPort.BaudRate == 7200)
            {
                powerSendByte = 13; sendDelay = 20;
            }
            else if (serialPort.BaudRate == 9600)
            {
                powerSendByte = 26; sendDelay = 28;
            }
            else if (serialPort.BaudRate == 14400)
            {
                powerSendByte = 26; sendDelay = 20;
            }
            else if (serialPort.BaudRate == 19200)
            {
                powerSendByte = 55; sendDelay = 25;
            }
            else if (serialPort.BaudRate == 28800)
            {
                powerSendByte = 55; sendDelay = 25;
            }
            else if (serialPort.BaudRate == 38400)
            {
                powerSendByte = 55; sendDelay = 25;
            }
            else if (serialPort.BaudRate == 57600)
            {
                powerSendByte = 65; sendDelay = 20;
            }
            else if (serialPort.BaudRate == 115200)
            {
                powerSendByte = 143; sendDelay = 25;
            }
            else if (serialPort.BaudRate == 230400)
            {
                powerSendByte = 286; sendDelay = 25;
            }
            else if (serialPort.BaudRate == 460800)
            {
                powerSendByte = 715; sendDelay = 25;
            }
            else if (serialPort.BaudRate == 921600)
            {
                powerSendByte = 1430; sendDelay = 32;
            }
            else
            {
                powerSendByte = 143; sendDelay = 20;
            }

            // Number of chunks in one pass over the text; for example, 1430 / 26 = 55 chunks at
            // 9600 baud, after which countIndex wraps back to 0.
            int autoCount = 1430 / powerSendByte;
            // Each auto write adds one whole chunk length to the send counter.
            ulong autoAllByte = (ulong)powerSendByte;

            string[] sendAuto = new string[autoCount];
            // Pre-cut chunks, used by the ungated auto loop; the gated loops cut the same chunk
            // with Substring on each write.
            for (int i = 0; i < autoCount; i++)
			{
                sendAuto[i] = autoCountData.Substring(powerSendByte * i, powerSendByte);
			}


            if (autoSend == true)
            {
                // The four auto variants differ only in which input lines must be held before a
                // write. Each also waits for BytesToWrite to reach 0, so a chunk is written only
                // after the previous one has left the output buffer.
                if (receiveCTS[index] == true && receiveDSR[index] == true)
			    {
                    while (sendwhileflag[index] == true && serialPort.IsOpen == true)
				    {
					    try
					    {
						    if (serialPort.DsrHolding == true && serialPort.CtsHolding == true && serialPort.BytesToWrite == 0)
						    {
                                sendCountList[index] += autoAllByte;
							    serialPort.Write(autoCountData.Substring(powerSendByte * countIndex, powerSendByte));
							    countIndex++;
							    if (countIndex >= autoCount)
							    {
								    countIndex = 0;
							    }
						    }
						    // The pause runs whether or not a chunk was written, so a low line or
						    // a full buffer just delays the next try.
						    Thread.Sleep(sendDelay);
					    }
					    catch (Exception)
                        {
						    // Any failure, such as a write on a port closing underneath, backs off
						    // for 1 s and retries while the flag stays set.
						    Thread.Sleep(1000);
					    }
				    }
			    }
			    else if (receiveCTS[index] == true)
			    {
				    while (sendwhileflag[index] == true && serialPort.IsOpen == true)
				    {
					    try
					    {
						    if (serialPort.CtsHolding == true && serialPort.BytesToWrite == 0)
						    {
                                sendCountList[index] += autoAllByte;
							    serialPort.Write(autoCountData.Substring(powerSendByte * countIndex, powerSendByte));
							    countIndex++;
							    if (countIndex >= autoCount)
							    {
								    countIndex = 0;
							    }
						    }
						    Thread.Sleep(sendDelay);
					    }
					    catch (Exception)
					    {
                            Thread.Sleep(1000);
					    }
				    }
				    }
				    else if (receiveDSR[index] == true)
				    {
					    while (sendwhileflag[index] == true && serialPort.IsOpen == true)
					    {
						    try
						    {
							    if (serialPort.DsrHolding == true && serialPort.BytesToWrite == 0)
							    {
                                    sendCountList[index] += autoAllByte;
								    serialPort.Write(autoCountData.Substring(powerSendByte * countIndex, powerSendByte));
								    countIndex++;
								    if (countIndex >= autoCount)
								    {
									    countIndex = 0;
								    }
							    }
							    Thread.Sleep(sendDelay);
						    }
						    catch (Exception)
						    {
							    Thread.Sleep(1000);
						    }
					    }
				    }
			    else
			    {
				    while (sendwhileflag[index] == true)
				    {
					    try
					    {
						    if (serialPort.BytesToWrite == 0)
						    {
							    serialPort.Write(sendAuto[countIndex]);
                                sendCountList[index] += autoAllByte;
							    countIndex++;
							    if (countIndex >= autoCount)
							    {
								    countIndex = 0;
							    }
						    }
						    Thread.Sleep(sendDelay);
					    }
					    catch (Exception)
					    {
                            Thread.Sleep(1000);
					    }
				    }
			    }


            }
            else
            {
                // Entry mode. Every entry is converted to bytes up front whether or not hex mode
                // is on; the byte arrays are only written in hex mode.
                int[] intervalTime = new int[4];
                // Holds the same array as periodSendData, not a copy.
                String[] tempPeriodSendData = periodSendData;

                byte[] firstArray = StringToByteArrayFastest(tempPeriodSendData[0]);
                byte[] secondArray = StringToByteArrayFastest(tempPeriodSendData[1]);
                byte[] thirdArray = StringToByteArrayFastest(tempPeriodSendData[2]);
                byte[] fourthArray = StringToByteArrayFastest(tempPeriodSendData[3]);

                List<byte[]> conversionPeriodDataList = new List<byte[]>() { firstArray, secondArray, thirdArray, fourthArray };
                List<String> tempPeriodDataList = new List<String>() { tempPeriodSendData[0], tempPeriodSendData[1], tempPeriodSendData[2], tempPeriodSendData[3] };

                ulong[] periodByteSize = new ulong[4];
                
                // In FAST_MODE each interval is shortened by 1 ms, so 100 becomes 99.
                for (int i = 0; i < 4; i++)
                {
                    periodByteSize[i] = (ulong)tempPeriodDataList[i].Length;
                    if (mainForm.FAST_MODE)
                        intervalTime[i] = interval[i] - 1;
                    else
                        intervalTime[i] = interval[i];
                }

                bool[] getIntervalSend = this.intervalSend;
                int[] getPeriodByteLength = new int[4];

                ulong[] tempPeriodByte = new ulong[4];
                // Hex byte counts round odd lengths up, matching StringToByteArrayFastest; for
                // example, A1B2C is 3 bytes: 0x0A, 0x1B and 0x2C.
                for (int i = 0; i < 4; i++)
                {
                    if (tempPeriodDataList[i].Length % 2 == 0)
                    {
                        getPeriodByteLength[i] = (tempPeriodDataList[i].Length) / 2;
                    }
                    else
                    {
                        getPeriodByteLength[i] = ((tempPeriodDataList[i].Length) / 2) + 1;
                    }
                    tempPeriodByte[i] = (ulong)(getPeriodByteLength[i]);
                }
                if (hexMode)
               	{

                    // In the gated variants, entry 0 is written on every cycle whenever the lines
                    // are held, whatever intervalSend[0] says, and entries 1 to 3 only when
                    // checked. Each checked entry's pause elapses even if its write was held back.
                    if (receiveCTS[index] == true && receiveDSR[index] == true)
				    {
					    while (sendwhileflag[index] == true && serialPort.IsOpen == true)
					    {
						    try
						    {
							    if (serialPort.DsrHolding == true && serialPort.CtsHolding == true)
							    {
                                    sendCountList[index] += tempPeriodByte[0];
								    serialPort.Write(conversionPeriodDataList[0], 0, getPeriodByteLength[0]);
							    }
							    Thread.Sleep(intervalTime[0]);
							    for (int i = 1; i < 4; i++)
							    {
								    // The flag and the port are re-checked between entries, so a
								    // stop takes effect within one interval rather than one full
								    // cycle.
								    if (sendwhileflag[index] == false || serialPort.IsOpen == false)
								    {
									    break;
								    }
								    if (getIntervalSend[i])
								    {
									    if (serialPort.DsrHolding == true && serialPort.CtsHolding == true)
									    {
                                            sendCountList[index] += tempPeriodByte[i];
										    serialPort.Write(conversionPeriodDataList[i], 0, getPeriodByteLength[i]);
									    }
									    Thread.Sleep(intervalTime[i]);
								    }
							    }

						    }
						    catch (Exception)
						    {
							    Thread.Sleep(1000);
						    }

					    }
				    }
				    else if (receiveCTS[index] == true)
				    {
					    while (sendwhileflag[index] == true && serialPort.IsOpen == true)
					    {
						    try
						    {
							    if (serialPort.CtsHolding == true)
							    {
                                    sendCountList[index] += tempPeriodByte[0];
								    serialPort.Write(conversionPeriodDataList[0], 0, getPeriodByteLength[0]);
							    }
							    Thread.Sleep(intervalTime[0]);
							    for (int i = 1; i < 4; i++)
							    {
								    if (sendwhileflag[index] == false || serialPort.IsOpen == false)
								    {
									    break;
								    }
								    if (getIntervalSend[i])
								    {
									    if (serialPort.CtsHolding == true)
									    {
                                            sendCountList[index] += tempPeriodByte[i];
										    serialPort.Write(conversionPeriodDataList[i], 0, getPeriodByteLength[i]);
									    }
									    Thread.Sleep(intervalTime[i]);
								    }
							    }

						    }
						    catch (Exception)
						    {
							    Thread.Sleep(1000);
						    }

					    }
				    }
				    else if (receiveDSR[index] == true)
				    {
					    while (sendwhileflag[index] == true && serialPort.IsOpen == true)
					    {
						    try
						    {
							    if (serialPort.DsrHolding == true)
							    {
                                    sendCountList[index] += tempPeriodByte[0];
								    serialPort.Write(conversionPeriodDataList[0], 0, getPeriodByteLength[0]);
							    }
							    Thread.Sleep(intervalTime[0]);
							    for (int i = 1; i < 4; i++)
							    {
								    if (sendwhileflag[index] == false || serialPort.IsOpen == false)
								    {
									    break;
								    }
								    if (getIntervalSend[i])
								    {
									    if (serialPort.DsrHolding == true)
									    {
                                            sendCountList[index] += tempPeriodByte[i];
										    serialPort.Write(conversionPeriodDataList[i], 0, getPeriodByteLength[i]);
									    }
									    Thread.Sleep(intervalTime[i]);
								    }
							    }

						    }
						    catch (Exception)
						    {
							    Thread.Sleep(1000);
						    }
					    }
				    }
				    else
				    {
					    // Ungated variant: every entry, entry 0 included, is written only when its
					    // intervalSend flag is set.
					    while (sendwhileflag[index] == true && serialPort.IsOpen == true)
					    {
						    try
						    {
							    for (int i = 0; i < 4; i++)
							    {
								    if (sendwhileflag[index] == false || serialPort.IsOpen == false)
								    {
									    break;
								    }
								    if (getIntervalSend[i])
								    {
                                        sendCountList[index] += tempPeriodByte[i];
									    serialPort.Write(conversionPeriodDataList[i], 0, getPeriodByteLength[i]);
									    Thread.Sleep(intervalTime[i]);
								    }
							    }
						    }
						    catch (Exception)
						    {
							    Thread.Sleep(1000);
						    }
					    }
				    }

                }
                else
                {

				    // The text variants mirror the hex ones but write the strings with
				    // Write(string) and count their length in characters.
				    if (receiveCTS[index] == true && receiveDSR[index] == true)
				    {
					    while (sendwhileflag[index] == true && serialPort.IsOpen == true)
					    {
						    try
						    {
							    if (serialPort.DsrHolding == true && serialPort.CtsHolding == true)
							    {
                                    sendCountList[index] += periodByteSize[0];
                                    serialPort.Write(tempPeriodDataList[0]);
							    }
							    Thread.Sleep(intervalTime[0]);
							    for (int i = 1; i < 4; i++)
							    {
								    if (sendwhileflag[index] == false || serialPort.IsOpen == false)
								    {
									    break;
								    }
								    if (getIntervalSend[i])
								    {
									    if (serialPort.DsrHolding == true && serialPort.CtsHolding == true)
									    {
                                            sendCountList[index] += periodByteSize[i];
                                            serialPort.Write(tempPeriodDataList[i]);
									    }
									    Thread.Sleep(intervalTime[i]);
								    }
							    }
						    }
						    catch (Exception)
						    {
							    Thread.Sleep(1000);
						    }
					    }
				    }
				    else if (receiveCTS[index] == true)
				    {
					    while (sendwhileflag[index] == true && serialPort.IsOpen == true)
					    {
						    try
						    {
							    if (serialPort.CtsHolding == true)
							    {
                                    sendCountList[index] += periodByteSize[0];
                                    serialPort.Write(tempPeriodDataList[0]);
							    }
							    Thread.Sleep(intervalTime[0]);
							    for (int i = 1; i < 4; i++)
							    {
								    if (sendwhileflag[index] == false || serialPort.IsOpen == false)
								    {
									    break;
								    }
								    if (getIntervalSend[i])
								    {
									    if (serialPort.CtsHolding == true)
									    {
                                            sendCountList[index] += periodByteSize[i];
                                            serialPort.Write(tempPeriodDataList[i]);
									    }
									    Thread.Sleep(intervalTime[i]);
								    }
							    }
						    }
						    catch (Exception)
						    {
							    Thread.Sleep(1000);
						    }
					    }
				    }
				    else if (receiveDSR[index] == true)
				    {
					    while (sendwhileflag[index] == true && serialPort.IsOpen == true)
					    {
						    try
						    {
							    if (serialPort.DsrHolding == true)
							    {
                                    sendCountList[index] += periodByteSize[0];
                                    serialPort.Write(tempPeriodDataList[0]);
							    }
							    Thread.Sleep(intervalTime[0]);
							    for (int i = 1; i < 4; i++)
							    {
								    if (sendwhileflag[index] == false || serialPort.IsOpen == false)
								    {
									    break;
								    }
								    if (getIntervalSend[i])
								    {
									    if (serialPort.DsrHolding == true)
									    {
                                            sendCountList[index] += periodByteSize[i];
                                            serialPort.Write(tempPeriodDataList[i]);
									    }
									    Thread.Sleep(intervalTime[i]);
								    }
							    }

						    }
						    catch (Exception)
						    {
							    Thread.Sleep(1000);
						    }
					    }
				    }
				    else
				    {
					    while (sendwhileflag[index] == true && serialPort.IsOpen == true)
					    {
						    try
						    {
							    for (int i = 0; i < 4; i++)
							    {
								    if (sendwhileflag[index] == false || serialPort.IsOpen == false)
								    {
									    break;
								    }
								    if (getIntervalSend[i])
								    {
                                        sendCountList[index] += periodByteSize[i];
                                        serialPort.Write(tempPeriodDataList[i]);
									    Thread.Sleep(intervalTime[i]);
								    }
							    }
						    }
						    catch (Exception)
						    {
							    Thread.Sleep(1000);
						    }
					    }
				    }
                }
            }

			// Runs once the send loop has ended, and only in FAST_MODE.
			if(mainForm.FAST_MODE)
            {
                timeEndPeriod(1);
            }
        }

        /// <summary>
        /// PinChanged handler: finds the row by port name and, on a Ring event, flips the RI image
        /// and beforeriStatus. Other pin events are ignored.
        /// </summary>
        public void SerialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            SerialPort serialPort = (SerialPort)sender;
            int i;

            for (i = 0; i < idxcount; i++)
            {
                if (serialPortList[i].PortName.Equals(serialPort.PortName))
                {
                    //Ring
                    if (e.EventType == SerialPinChange.Ring)
                    {
                        if (beforeriStatus[i] == false)
                        {
                            dataGridView1.Rows[i].Cells[8].Value = onrbtn;
                            beforeriStatus[i] = true;
                        }
                        else if (beforeriStatus[i] == true)
                        {
                            dataGridView1.Rows[i].Cells[8].Value = offrbtn;
                            beforeriStatus[i] = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DataReceived handler: finds the row by port name, reads whatever is buffered as text,
        /// adds its length to the receive counter, shows the total in column 10 and passes the text
        /// to the row's terminal. With gating on, it returns without reading while a required line
        /// is low, so the data stays buffered; it also returns after the first matching row.
        /// </summary>
        public void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {           
            SerialPort serialPort = (SerialPort)sender;
            string text;
            int i = 0;

            for (i = 0; i < idxcount; i++)
            {
                int idx = i;
                if (serialPortList[idx].PortName.Equals(serialPort.PortName))
                {
                    if ((receiveCTS[idx] == false) && (receiveDSR[idx] == false))
                    {
                        text = serialPort.ReadExisting();
                        receiveCountList[idx] += (ulong)text.Length;

                        dataGridView1.Rows[idx].Cells[10].Value = receiveCountList[idx];

                        if (mainForm.terminalFormList[idx] != null && !mainForm.terminalFormList[idx].IsDisposed)
                        {
                            mainForm.terminalFormList[idx].WriteTextBox(text);
                        }
                    }
                    else
                    {
                        if (receiveCTS[idx] == true && serialPort.CtsHolding != true)
                        { return; }

                        if (receiveDSR[idx] == true && serialPort.DsrHolding != true)
                        { return; }

                        text = serialPort.ReadExisting();
                        receiveCountList[idx] += (ulong)text.Length;

                        dataGridView1.Rows[idx].Cells[10].Value = receiveCountList[idx];
                        if (mainForm.terminalFormList[idx] != null && !mainForm.terminalFormList[idx].IsDisposed)
                        {
                            mainForm.terminalFormList[idx].WriteTextBox(text);
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Receive loop for one slot, started before the port opens. On each pass, if the port is
        /// open and the gating lines allow it, it drains the input buffer, adds to the counter,
        /// forwards the data to the row's terminal if there is one, and posts the new total to
        /// column 10.
        /// </summary>
        public void receiveThread(SerialPort serialPort, int index)
        {
            string text;
            int intervalReceiveBytes;
            byte[] receiveBytes = new byte[4096];

            //환경 변수 구축
            int receiveDelay = 1;
            // The poll pause is 1,000,000 / baud ms, clamped to 20..50: 9600 gives 104, clamped to
            // 50; 38400 gives 26; 115200 gives 8, raised to 20. The baud rate is read once, so a
            // later Setup change keeps the old pause until a new receive thread starts.
            if (serialPort != null)
            {
                receiveDelay = 1000000 / serialPort.BaudRate;
            }

            if (receiveDelay > 50)
            {
                receiveDelay = 50;
            }
            else if(receiveDelay < 20)
			{
                receiveDelay = 20;
			}

            // Only receivewhileflag[index] ends the loop; while the port is closed, each pass just
            // sleeps.
            while (receivewhileflag[index])
            {
                // Disconnect or Close may close the port between the IsOpen check and the read
                try
                {
                // 포트가 열려있는 상태일 때
                if (serialPort.IsOpen)
                {
                    // CTS / DSR 인식 체크박스 둘 다 해제되어 있을 때 수신하는 if문
                    if ((receiveCTS[index] == false) && (receiveDSR[index] == false))
                    {
  
                        intervalReceiveBytes = serialPort.BytesToRead;
                        if (intervalReceiveBytes > 0)
                        {
                            if (mainForm.terminalFormList[index] != null && !mainForm.terminalFormList[index].IsDisposed)
                            {
                                if (showHexMode)
                                {
                                    // The hex view reads exactly the counted bytes and prints them
                                    // as space-separated pairs with a trailing newline; for
                                    // example, bytes 0x0A and 0x1B print as 0A 1B.
                                    serialPort.Read(receiveBytes, 0, intervalReceiveBytes);
                                    receiveCountList[index] += (ulong)intervalReceiveBytes;
                                    mainForm.terminalFormList[index].WriteTextBox(BitConverter.ToString(receiveBytes, 0, intervalReceiveBytes).Replace('-', ' ') + "\n");
                                }
                                else
                                {
                                    // The text view counts the characters returned by
                                    // ReadExisting, not raw bytes.
                                    text = serialPort.ReadExisting();
                                    receiveCountList[index] += (ulong)text.Length;
                                    mainForm.terminalFormList[index].WriteTextBox(text);
                                }
                            }
                            else
                            {
                                // With no terminal open, the data is still read, so it leaves the
                                // input buffer and is counted, just not shown.
                                text = serialPort.ReadExisting();
                                receiveCountList[index] += (ulong)text.Length;
                            }
                            GridViewReceive(index);
                        }
                    }
                    else
                    {
                        // CTS 신호가 high가 되어야 수신이 가능
                        if (receiveCTS[index] == false || serialPort.CtsHolding == true)
                        {
                            // DSR 신호가 high가 되어야 수신이 가능
                            if (receiveDSR[index] == false || serialPort.DsrHolding == true)
                            {
                                intervalReceiveBytes = serialPort.BytesToRead;
                                if (intervalReceiveBytes > 0)
                                {
                                    if (mainForm.terminalFormList[index] != null && !mainForm.terminalFormList[index].IsDisposed)
                                    {
                                        if (showHexMode)
                                        {
                                            serialPort.Read(receiveBytes, 0, intervalReceiveBytes);
                                            receiveCountList[index] += (ulong)intervalReceiveBytes;
                                            mainForm.terminalFormList[index].WriteTextBox(BitConverter.ToString(receiveBytes, 0, intervalReceiveBytes).Replace('-', ' ') + "\n");
                                        }
                                        else
                                        {
                                            text = serialPort.ReadExisting();
                                            receiveCountList[index] += (ulong)text.Length;
                                            mainForm.terminalFormList[index].WriteTextBox(text);
                                        }
                                    }
                                    else
                                    {
                                        text = serialPort.ReadExisting();
                                        receiveCountList[index] += (ulong)text.Length;
                                    }
                                    GridViewReceive(index);
                                }
                            }
                        }
                    }
                }
                }
                catch (Exception)
                {
                }

                // The sleep also follows a swallowed exception, so a failing port is retried at
                // the normal poll rate.
                Thread.Sleep(receiveDelay);
            }
        }
        
        // fastest HEX String Change
        public byte[] StringToByteArrayFastest(string hex)
        {
            // Turns a hex string into bytes two digits at a time. An odd length makes the first
            // digit a lone low nibble, so ABC gives {0x0A, 0xBC} and 1A2B gives {0x1A, 0x2B}; an
            // empty string gives an empty array. Characters are not checked here.
            byte[] arr;
            if (hex.Length % 2 == 1)
            {
                arr = new byte[(hex.Length >> 1) + 1];

                arr[0] = (byte)(GetHexVal(hex[0]));
                for(int i = 0; i < (hex.Length >> 1); ++i)
                {
                    // The first digit is already used, so pair i sits at positions 2i+1 and 2i+2.
                    arr[i + 1] = (byte)((GetHexVal(hex[(i << 1) + 1]) << 4) + (GetHexVal(hex[(i << 1) + 1 + 1])));
                }
            }
            else
            {
                arr = new byte[hex.Length >> 1];
                for (int i = 0; i < (hex.Length >> 1); ++i)
                {
                    // Pair i sits at positions 2i and 2i+1; the first digit becomes the high
                    // nibble.
                    arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
                }
            }
            return arr;
        }

        /// <summary>
        /// Maps by ASCII code: below 58 subtract 48 ('0'..'9' to 0..9), below 97 subtract 55
        /// ('A'..'F' to 10..15), otherwise subtract 87 ('a'..'f' to 10..15). For example, 'B' (66)
        /// gives 11 and 'f' (102) gives 15.
        /// </summary>
        public static int GetHexVal(char hex)
        {
            int val = (int)hex;
            return val - (val < 58 ? 48 : (val < 97 ? 55 : 87));
        }

        /// <summary>
        /// This and the helpers below check InvokeRequired. Off the UI thread they post themselves
        /// with BeginInvoke and return at once, so the caller never waits and the change happens
        /// later on the UI thread.
        /// </summary>
        public void ShowMessageBox(string data, string id)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(_MessageBox, new object[] { data, id });
                return;
            }
            MessageBoxEx.Show(this, data, id);
        }
        /// <summary>
        /// Used by connect threads and setup failures to re-enable Connect.
        /// </summary>
        public void SetButtonEnable(Button button, bool enable)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(_ButtonEnable, new object[] { button, enable });
                return;
            }
            button.Enabled = enable;
        }
        /// <summary>
        /// Repaints both counter columns for every row and forces a redraw; the refresh timer calls
        /// it from a thread-pool thread.
        /// </summary>
        public void GridViewRefresh()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(_GridViewRefresh);
                return;
            }
            for (int idx = 0; idx < dataGridView1.RowCount; idx++)
            {
                dataGridView1.Rows[idx].Cells[9].Value = sendCountList[idx];
                dataGridView1.Rows[idx].Cells[10].Value = receiveCountList[idx];
            }
            dataGridView1.Refresh();
        }
        /// <summary>
        /// Only the row index is posted, so the receive total is read when the UI thread runs this,
        /// not when the call was made.
        /// </summary>
        public void GridViewReceive(int idx)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(_GridViewReceive, new object[] { idx });
                return;
            }
            dataGridView1.Rows[idx].Cells[10].Value = receiveCountList[idx];
        }
        // The connect threads set the grid's cells through here: under Mono a cell set from another
        // thread races the grid's painting and can crash the program.
        public void GridViewCell(int idx, int column, object value)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(_GridViewCell, new object[] { idx, column, value });
                return;
            }
            // The posted value is the one captured at the call; for example, sendCountList[idx]
            // passed in shows the total at posting time.
            dataGridView1.Rows[idx].Cells[column].Value = value;
        }

		/// <summary>
		/// Receive threads read showHexMode on every pass, so the change applies from their next
		/// read.
		/// </summary>
		private void SerialShowHexChkBox_CheckedChanged(object sender, EventArgs e)
		{
            if(SerialShowHexChkBox.Checked == true)
			{
                showHexMode = true;
			}
            else
			{
                showHexMode = false;
            }
		}

        private void comPortsTileBtn_Click(object sender, EventArgs e)
        {
            mainForm.TileEventRequest();
        }

        /// <summary>
        /// Like GridViewReceive, the send total is read when the UI thread runs this.
        /// </summary>
        public void GridViewSend(int idx)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(_GridViewSend, new object[] { idx });
                return;
            }
            dataGridView1.Rows[idx].Cells[9].Value = sendCountList[idx];
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread; stopping it here makes each
        /// Start produce a single refresh 500 ms later.
        /// </summary>
        public void RefreshTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            GridViewRefresh();
            refreshTimer.Stop();
        }

		/// <summary>
		/// A right click on a cell builds a new context menu each time and shows it at the pointer.
		/// The menu actions act on the grid's selected rows, not on the cell that was clicked.
		/// </summary>
		private void Grid_MouseUp(object sender, MouseEventArgs e)
		{
            if (e.Button == MouseButtons.Right)
            {
                // On which point the mouse pointer is on DataGridView.
                DataGridView.HitTestInfo hit = this.dataGridView1.HitTest(e.X, e.Y);
                // Clicks on headers or empty grid space show no menu.
                if (hit.Type != DataGridViewHitTestType.Cell)
                {
                    return;
                }

                ContextMenu dgridRelativeMenu = new ContextMenu();

                dgridRelativeMenu.MenuItems.Add(new MenuItem("Open", new System.EventHandler(PortOpenClickevent)));
                dgridRelativeMenu.MenuItems.Add(new MenuItem("Close", new System.EventHandler(PortCloseClickevent)));
                dgridRelativeMenu.MenuItems.Add(new MenuItem("Setup", new System.EventHandler(PortSetupClickevent)));
                dgridRelativeMenu.MenuItems.Add(new MenuItem("Clear", new System.EventHandler(PortClearClickevent)));
                dgridRelativeMenu.MenuItems.Add(new MenuItem("Send", new System.EventHandler(PortSendClickevent)));
                dgridRelativeMenu.MenuItems.Add(new MenuItem("Stop", new System.EventHandler(PortStopClickevent)));

                // Setting the context menu for the datagridview.
                dataGridView1.ContextMenu = dgridRelativeMenu;

                // Showing up the context menu - first it have to know x and y coordinates
                // where to show up. we are calculting them from the mouse's x and y value.
                dataGridView1.ContextMenu.Show(dataGridView1, e.Location);
            }
        }

        /// <summary>
        /// Per-row version of PortConnect for the selected rows. It enables Disconnect but leaves
        /// the other buttons unchanged, and only re-arms the receive flag of each selected row.
        /// </summary>
        private void PortOpenClickevent(Object sender, EventArgs e)
        {
            comPortsDisconnectBtn.Enabled = true;     // disconnect
            for (int k = 0; k < dataGridView1.SelectedRows.Count; k++)
            {
                // Declared inside the loop, so each thread's lambda captures its own row index.
                int idx = dataGridView1.SelectedRows[k].Index;
                
                receivewhileflag[idx] = true;

                try
                {
                    if (!serialPortList[idx].IsOpen)
                    {
                        dataGridView1.Rows[idx].Cells[1].Value = "Connecting";

                        Thread action = new Thread(() => { ConnectAndTimerThread(idx); });
                        if (timerThreadList[idx] != null)
                        {
                            if (timerThreadList[idx].IsAlive)
                            {
                                timerThreadList[idx].Abort();
                            }
                            timerThreadList[idx] = action;
                        }
                        else
                        {
                            timerThreadList[idx] = action;
                        }
                        timerwhileflag[idx] = true;
                        timerThreadList[idx].Start();

                        // 수신 쓰레드 시작
                        if (receiveThreadList[idx] != null)
                        {
                            if (!receiveThreadList[idx].IsAlive)
                            {
                                action = new Thread(() => { receiveThread(serialPortList[idx], idx); });
                                receiveThreadList[idx] = action;
                                receiveThreadList[idx].Start();
                            }
                        }
                        else
                        {
                            action = new Thread(() => { receiveThread(serialPortList[idx], idx); });
                            receiveThreadList[idx] = action;
                            receiveThreadList[idx].Start();
                        }
                    }
                }
                catch (Exception)
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Closes the selected rows one by one. For each row it stops the connect loop, disposes
        /// the terminal, ends and joins the send and receive threads, closes the port, paints the
        /// row off with its final counts and then zeroes the counters.
        /// </summary>
        private void PortCloseClickevent(object sender, EventArgs e)
        {
            comPortsConnectBtn.Enabled = true;     // connect
            for (int k = 0; k < dataGridView1.SelectedRows.Count; k++)
            {
                int idx = dataGridView1.SelectedRows[k].Index;

                // The connect thread is not joined; it sees the flag or the closed port and
                // repaints the row as Closed itself.
                timerwhileflag[idx] = false;
                if (mainForm.terminalFormList.Length >= idx)
                {
                    if (mainForm.terminalFormList[idx] != null)
                    {
                        mainForm.terminalFormList[idx].Dispose();
                    }
                }
                try
                {
                    // Join blocks the UI thread until the send loop checks its flag, which can
                    // take up to an entry's interval or the 1 s error pause.
                    sendwhileflag[idx] = false;
                    if (sendThreadList[idx] != null)
                    {
                        sendThreadList[idx].Join();
                    }
                    sendThreadList[idx] = null;
                }
                catch
                {
                    sendThreadList[idx] = null;
                }

                try
                {
                    // The receive loop checks its flag once per pass, so this Join waits up to its
                    // 20 to 50 ms poll pause.
                    receivewhileflag[idx] = false;
                    if (receiveThreadList[idx] != null)
                    {
                        receiveThreadList[idx].Join();
                    }
                    receiveThreadList[idx] = null;
                }
                catch
                {
                    receiveThreadList[idx] = null;
                }

                // port close 에러 방지
                try
                {
                    dataGridView1.Rows[idx].Cells[10].Value = receiveCountList[idx];
                }
                catch { }

                try
                {
                    serialPortList[idx].Close();
                    dataGridView1.Rows[idx].Cells[1].Value = "Closed";
                    dataGridView1.Rows[idx].Cells[3].Value = offbtn;
                    dataGridView1.Rows[idx].Cells[4].Value = offbtn;
                    dataGridView1.Rows[idx].Cells[5].Value = offrbtn;
                    dataGridView1.Rows[idx].Cells[6].Value = offrbtn;
                    dataGridView1.Rows[idx].Cells[7].Value = offrbtn;
                    dataGridView1.Rows[idx].Cells[8].Value = offrbtn;
                    // Final totals are painted before the counters are zeroed, and the row keeps
                    // them until the refresh timer started below repaints the columns 500 ms
                    // later.
                    dataGridView1.Rows[idx].Cells[9].Value = sendCountList[idx];
                    dataGridView1.Rows[idx].Cells[10].Value = receiveCountList[idx];

                    receiveCountList[idx] = 0;
                    sendCountList[idx] = 0;
                }
                catch
                {
                    dataGridView1.Rows[idx].Cells[1].Value = "Close-err";
                }
                // Slots are emptied so the next open or send creates new threads.
                timerThreadList[idx] = null;
                sendThreadList[idx] = null;
                receiveThreadList[idx] = null;

                refreshTimer.Start();
            }
        }

        /// <summary>
        /// Zeroes the counters of the selected rows only.
        /// </summary>
        private void PortClearClickevent(object sender, EventArgs e)
        {
            for (int k = 0; k < dataGridView1.SelectedRows.Count; k++)
            {
                int idx = dataGridView1.SelectedRows[k].Index;

                sendCountList[idx] = 0;
                receiveCountList[idx] = 0;
                dataGridView1.Rows[idx].Cells[9].Value = 0;
                dataGridView1.Rows[idx].Cells[10].Value = 0;
            }
        }

        /// <summary>
        /// Opens Setup for the selected rows, preloaded from the last selected row (row 0 when
        /// nothing is selected), and applies the result to every selected row.
        /// </summary>
        private void PortSetupClickevent(object sender, EventArgs e) // RUN SETUP BTN
        {
            int idx = 0;
            bool rtsEnable = false;
            for (int i = 0; i < dataGridView1.SelectedRows.Count; i++)
            {
                idx = dataGridView1.SelectedRows[i].Index;

                // The RTS state is read from the image held in the cell, compared by reference
                // with offbtn.
                if (dataGridView1.Rows[idx].Cells[3].Value.Equals(offbtn))
                {
                    rtsEnable = false;
                }
                else
                {
                    rtsEnable = true;
                }
            }

            // This Setup overload takes the row's Option text, for example 9600/None/8/One, plus
            // its RTS, DTR and flow flags.
            Setup serialSetting = new Setup(dataGridView1.Rows[idx].Cells[2].Value.ToString(), this.sendRTSAuto[idx], rtsEnable, serialPortList[idx].DtrEnable, this.sendSWFlow[idx], receiveCTS[idx], receiveDSR[idx], receiveSWFlow[idx]);

            Point public_point = this.MdiParent.Location;
            serialSetting.StartPosition = FormStartPosition.Manual;
            // The dialog is placed 100 px up and left of the mouse pointer.
            serialSetting.Location = new Point(Cursor.Position.X - 100, Cursor.Position.Y - 100);

            if (DialogResult.OK == serialSetting.ShowDialog())
            {
                for (int j = 0; j < dataGridView1.SelectedRows.Count; j++)
                {
                    try
                    {
                        idx = dataGridView1.SelectedRows[j].Index;
                        serialPortList[idx].BaudRate = int.Parse(serialSetting.PassValue[0]);
                        serialPortList[idx].DataBits = int.Parse(serialSetting.PassValue[1]);
                        serialPortList[idx].Parity = (Parity)int.Parse(serialSetting.PassValue[2]);
                        serialPortList[idx].StopBits = (StopBits)Enum.Parse(typeof(StopBits), serialSetting.PassValue[3], true);
                        // Same RTS mode mapping as the Setup button, but this one also repaints
                        // the RTS image and updates sendRTSAuto.
                        if (int.Parse(serialSetting.PassValue[4]) == 0)
                        {
                            serialPortList[idx].Handshake = Handshake.None;
                            serialPortList[idx].RtsEnable = false;

                            dataGridView1.Rows[idx].Cells[3].Value = offbtn;
                            this.sendRTSAuto[idx] = false;
                        }
                        else if (int.Parse(serialSetting.PassValue[4]) == 1)
                        {
                            serialPortList[idx].Handshake = Handshake.None;
                            serialPortList[idx].RtsEnable = true;
                            dataGridView1.Rows[idx].Cells[3].Value = onbtn;

                            this.sendRTSAuto[idx] = false;
                        }
                        else
                        {
                            serialPortList[idx].Handshake = Handshake.RequestToSend;
                            dataGridView1.Rows[idx].Cells[3].Value = offbtn;

                            this.sendRTSAuto[idx] = true;
                        }
                        if (int.Parse(serialSetting.PassValue[5]) == 0)
                        {
                            serialPortList[idx].DtrEnable = false;
                            dataGridView1.Rows[idx].Cells[4].Value = offbtn;
                        }
                        else if (int.Parse(serialSetting.PassValue[5]) == 1)
                        {
                            serialPortList[idx].DtrEnable = true;
                            dataGridView1.Rows[idx].Cells[4].Value = onbtn;
                        }
                        // Software flow upgrades the handshake as in comPortsSetupBtn_Click and
                        // also records sendSWFlow for the row.
                        if (int.Parse(serialSetting.PassValue[6]) == 1)
                        {
                            if (int.Parse(serialSetting.PassValue[4]) == 2)
                            {
                                serialPortList[idx].Handshake = Handshake.RequestToSendXOnXOff;
                            }
                            else
                            {
                                serialPortList[idx].Handshake = Handshake.XOnXOff;
                            }
                            this.sendSWFlow[idx] = true;
                        }
                        else
                        {
                            this.sendSWFlow[idx] = false;
                        }
                        if (int.Parse(serialSetting.PassValue[7]) == 0)
                        {
                            receiveCTS[idx] = false;
                        }
                        else
                        {
                            receiveCTS[idx] = true;
                        }
                        if (int.Parse(serialSetting.PassValue[8]) == 0)
                        {
                            receiveDSR[idx] = false;
                        }
                        else
                        {
                            receiveDSR[idx] = true;
                        }
                        if (int.Parse(serialSetting.PassValue[9]) == 0)
                        {
                            receiveSWFlow[idx] = false;
                        }
                        else
                        {
                            receiveSWFlow[idx] = true;
                        }
                        dataGridView1.Rows[idx].Cells[2].Value = serialSetting.PassValue[0] + "/" + Enum.Parse(typeof(Parity), serialSetting.PassValue[2], true) + "/" + serialSetting.PassValue[1] + "/" + Enum.Parse(typeof(StopBits), serialSetting.PassValue[3], true);
                    }
                    catch
                    {
                        // On failure, the Option text is rebuilt from the port's actual settings,
                        // then the port is closed and marked Conn Err; unlike the Setup button,
                        // the loop goes on to the next selected row.
                        dataGridView1.Rows[idx].Cells[2].Value = serialPortList[idx].BaudRate + "/" + serialPortList[idx].Parity + "/" + serialPortList[idx].DataBits + "/" + serialPortList[idx].StopBits;
                        serialPortList[idx].Close();
                        dataGridView1.Rows[idx].Cells[1].Value = "Conn Err";
                        this.SetButtonEnable(comPortsConnectBtn, true);
                        receiveThreadList[idx].Abort();
                    }
                }
                // Started once after all rows, so the counters are repainted 500 ms later.
                refreshTimer.Start();
            }
        }

        /// <summary>
        /// Edits the send settings in a modal SendFormat and, on OK, starts sending on the selected
        /// open rows only. Here hex entries are checked whenever hex mode is on, for continuous
        /// sends too.
        /// </summary>
        private void PortSendClickevent(object sender, EventArgs e)
        {
            // Stop is enabled before the dialog opens, so it stays enabled even if the dialog is
            // cancelled.
            comPortsStopDataBtn.Enabled = true;     // Data Send Stop
            int idx = 0;

            SendFormat sendFormat = new SendFormat(this, autoSend, hexMode, interval, intervalSend, periodSendData, true, crChecked, lfChecked);

            sendFormat.StartPosition = FormStartPosition.Manual;
            sendFormat.Location = new Point(Cursor.Position.X - 100, Cursor.Position.Y - 100);
            if (DialogResult.OK == sendFormat.ShowDialog())
            {
                hexMode = sendFormat.hexModeChecked;
                autoSend = sendFormat.autoSendChecked;
                interval = sendFormat.intervalValue;
                intervalSend = sendFormat.intervalChecked;
                periodSendData = sendFormat.sendDataValue;
                crChecked = sendFormat.crChecked;
                lfChecked = sendFormat.lfChecked;

                if (hexMode == true)
                {
                    Regex reg = new Regex("^[a-fA-F0-9]+$"); // 대소문자 구분
                    Regex reg2 = new Regex(@"(\r\n|\r|\n)"); // 엔터치면 자동으로 들어가는 문자

                    if (!reg.IsMatch(periodSendData[0]) || reg2.IsMatch(periodSendData[0]))
                    {
                        ShowMessageBox("Please enter a HEX Value.", "HEX Error");

                        return;
                    }
                    for (int i = 1; i < 4; i++)
                    {
                        if (intervalSend[i] == true)
                        {
                            if (!reg.IsMatch(periodSendData[i]) || reg2.IsMatch(periodSendData[i]))
                            {
                                ShowMessageBox("Please enter a HEX Value.", "HEX Error");

                                return;
                            }
                        }
                    }
                }

                for (int i = 0; i < dataGridView1.SelectedRows.Count; i++)
                {
                    idx = dataGridView1.SelectedRows[i].Index;

                    // Only the selected rows' flags are set, so rows stopped elsewhere stay
                    // stopped.
                    sendwhileflag[idx] = true;

                    if (serialPortList[idx].IsOpen)
                    {
                        this.SendAction(idx);
                    }
                    else
                    {
                        sendThreadList[idx] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Stops and joins the send threads of the selected rows while other rows keep sending;
        /// only Send is re-enabled, and Stop keeps its state.
        /// </summary>
        private void PortStopClickevent(object sender, EventArgs e)
        {
            comPortsSendDataBtn.Enabled = true;     // Data Send
            int idx = 0;

            for (int i = 0; i < dataGridView1.SelectedRows.Count; i++)
            {
                idx = dataGridView1.SelectedRows[i].Index;

                try
                {
                    sendwhileflag[idx] = false;
                    if (sendThreadList[idx] != null)
                    {
                        // Join can block the UI for up to one send interval, or for the 1 s error
                        // pause.
                        sendThreadList[idx].Join();
                    }
                    sendThreadList[idx] = null;
                }
                catch
                {
                    sendThreadList[idx] = null;
                }

                // port close 에러 방지
                try
                {
                    dataGridView1.Rows[idx].Cells[10].Value = receiveCountList[idx];
                }
                catch { }
            }
            refreshTimer.Start();
        }

        /// <summary>
        /// Standard designer disposal of the components container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The order in Columns.AddRange fixes the cell indices used throughout: 0
        /// Port, 1 Status, 2 Option, 3 RTS, 4 DTR, 5 CTS, 6 DSR, 7 DCD, 8 RI, 9 Send Bytes, 10 Recv
        /// Bytes, 11 Run Times; the two byte columns format with N0 group separators.
        /// CellContentClick goes to datagridviewcell_Click and MouseUp to Grid_MouseUp, while Load
        /// and FormClosed go to Com_Ports_Load and Com_Ports_Closed.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComPorts));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Option = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RTS = new System.Windows.Forms.DataGridViewImageColumn();
            this.DTR = new System.Windows.Forms.DataGridViewImageColumn();
            this.CTS = new System.Windows.Forms.DataGridViewImageColumn();
            this.DSR = new System.Windows.Forms.DataGridViewImageColumn();
            this.DCD = new System.Windows.Forms.DataGridViewImageColumn();
            this.RI = new System.Windows.Forms.DataGridViewImageColumn();
            this.SendBytes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceiveBytes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Runningtime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comPortsConnectBtn = new System.Windows.Forms.Button();
            this.comPortsDisconnectBtn = new System.Windows.Forms.Button();
            this.comPortsSetupBtn = new System.Windows.Forms.Button();
            this.comPortsClearBtn = new System.Windows.Forms.Button();
            this.comPortsSendDataBtn = new System.Windows.Forms.Button();
            this.comPortsStopDataBtn = new System.Windows.Forms.Button();
            this.comPortsTerminalBtn = new System.Windows.Forms.Button();
            this.comPortsAddPortBtn = new System.Windows.Forms.Button();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn3 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn4 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn5 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewImageColumn6 = new System.Windows.Forms.DataGridViewImageColumn();
            this.comPortsTileBtn = new System.Windows.Forms.Button();
            this.SerialShowHexChkBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToDeleteRows = false;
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
            this.dataGridView1.ColumnHeadersHeight = 32;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Port,
            this.Status,
            this.Option,
            this.RTS,
            this.DTR,
            this.CTS,
            this.DSR,
            this.DCD,
            this.RI,
            this.SendBytes,
            this.ReceiveBytes,
            this.Runningtime});
            this.dataGridView1.Location = new System.Drawing.Point(12, 41);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(875, 108);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.datagridviewcell_Click);
            this.dataGridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Grid_MouseUp);
            // 
            // Port
            // 
            this.Port.HeaderText = "Port";
            this.Port.Name = "Port";
            this.Port.Width = 60;
            // 
            // Status
            // 
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.Width = 70;
            // 
            // Option
            // 
            this.Option.HeaderText = "Option";
            this.Option.Name = "Option";
            this.Option.Width = 200;
            // 
            // RTS
            // 
            this.RTS.HeaderText = "RTS";
            this.RTS.Image = global::TestView3._0.Properties.Resources.offbtn_s;
            this.RTS.Name = "RTS";
            this.RTS.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.RTS.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.RTS.Width = 40;
            // 
            // DTR
            // 
            this.DTR.HeaderText = "DTR";
            this.DTR.Image = global::TestView3._0.Properties.Resources.offbtn_s;
            this.DTR.Name = "DTR";
            this.DTR.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DTR.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.DTR.Width = 40;
            // 
            // CTS
            // 
            this.CTS.HeaderText = "CTS";
            this.CTS.Image = global::TestView3._0.Properties.Resources.offrbtn_s;
            this.CTS.Name = "CTS";
            this.CTS.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.CTS.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.CTS.Width = 40;
            // 
            // DSR
            // 
            this.DSR.HeaderText = "DSR";
            this.DSR.Image = global::TestView3._0.Properties.Resources.offrbtn_s;
            this.DSR.Name = "DSR";
            this.DSR.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DSR.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.DSR.Width = 40;
            // 
            // DCD
            // 
            this.DCD.HeaderText = "DCD";
            this.DCD.Image = global::TestView3._0.Properties.Resources.offrbtn_s;
            this.DCD.Name = "DCD";
            this.DCD.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DCD.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.DCD.Width = 40;
            // 
            // RI
            // 
            this.RI.HeaderText = "RI";
            this.RI.Image = global::TestView3._0.Properties.Resources.offrbtn_s;
            this.RI.Name = "RI";
            this.RI.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.RI.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.RI.Width = 40;
            // 
            // SendBytes
            // 
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            this.SendBytes.DefaultCellStyle = dataGridViewCellStyle2;
            this.SendBytes.HeaderText = "Send Bytes";
            this.SendBytes.Name = "SendBytes";
            // 
            // ReceiveBytes
            // 
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            this.ReceiveBytes.DefaultCellStyle = dataGridViewCellStyle3;
            this.ReceiveBytes.HeaderText = "Recv Bytes";
            this.ReceiveBytes.Name = "ReceiveBytes";
            // 
            // Runningtime
            // 
            this.Runningtime.HeaderText = "Run Times";
            this.Runningtime.Name = "Runningtime";
            // 
            // comPortsConnectBtn
            // 
            this.comPortsConnectBtn.Location = new System.Drawing.Point(12, 12);
            this.comPortsConnectBtn.Name = "comPortsConnectBtn";
            this.comPortsConnectBtn.Size = new System.Drawing.Size(75, 23);
            this.comPortsConnectBtn.TabIndex = 1;
            this.comPortsConnectBtn.Text = "Connect";
            this.comPortsConnectBtn.UseVisualStyleBackColor = true;
            this.comPortsConnectBtn.Click += new System.EventHandler(this.comPortsConnectBtn_Click);
            // 
            // comPortsDisconnectBtn
            // 
            this.comPortsDisconnectBtn.Location = new System.Drawing.Point(93, 12);
            this.comPortsDisconnectBtn.Name = "comPortsDisconnectBtn";
            this.comPortsDisconnectBtn.Size = new System.Drawing.Size(84, 23);
            this.comPortsDisconnectBtn.TabIndex = 2;
            this.comPortsDisconnectBtn.Text = "Disconnect";
            this.comPortsDisconnectBtn.UseVisualStyleBackColor = true;
            this.comPortsDisconnectBtn.Click += new System.EventHandler(this.comPortsDisconnectBtn_Click);
            // 
            // comPortsSetupBtn
            // 
            this.comPortsSetupBtn.Location = new System.Drawing.Point(183, 12);
            this.comPortsSetupBtn.Name = "comPortsSetupBtn";
            this.comPortsSetupBtn.Size = new System.Drawing.Size(75, 23);
            this.comPortsSetupBtn.TabIndex = 3;
            this.comPortsSetupBtn.Text = "Setup";
            this.comPortsSetupBtn.UseVisualStyleBackColor = true;
            this.comPortsSetupBtn.Click += new System.EventHandler(this.comPortsSetupBtn_Click);
            // 
            // comPortsClearBtn
            // 
            this.comPortsClearBtn.Location = new System.Drawing.Point(264, 12);
            this.comPortsClearBtn.Name = "comPortsClearBtn";
            this.comPortsClearBtn.Size = new System.Drawing.Size(75, 23);
            this.comPortsClearBtn.TabIndex = 4;
            this.comPortsClearBtn.Text = "Clear";
            this.comPortsClearBtn.UseVisualStyleBackColor = true;
            this.comPortsClearBtn.Click += new System.EventHandler(this.comPortsClearBtn_Click);
            // 
            // comPortsSendDataBtn
            // 
            this.comPortsSendDataBtn.Location = new System.Drawing.Point(345, 12);
            this.comPortsSendDataBtn.Name = "comPortsSendDataBtn";
            this.comPortsSendDataBtn.Size = new System.Drawing.Size(75, 23);
            this.comPortsSendDataBtn.TabIndex = 5;
            this.comPortsSendDataBtn.Text = "Send";
            this.comPortsSendDataBtn.UseVisualStyleBackColor = true;
            this.comPortsSendDataBtn.Click += new System.EventHandler(this.comPortsSendDataBtn_Click);
            // 
            // comPortsStopDataBtn
            // 
            this.comPortsStopDataBtn.Location = new System.Drawing.Point(426, 12);
            this.comPortsStopDataBtn.Name = "comPortsStopDataBtn";
            this.comPortsStopDataBtn.Size = new System.Drawing.Size(75, 23);
            this.comPortsStopDataBtn.TabIndex = 6;
            this.comPortsStopDataBtn.Text = "Stop";
            this.comPortsStopDataBtn.UseVisualStyleBackColor = true;
            this.comPortsStopDataBtn.Click += new System.EventHandler(this.comPortsStopDataBtn_Click);
            // 
            // comPortsTerminalBtn
            // 
            this.comPortsTerminalBtn.Location = new System.Drawing.Point(507, 12);
            this.comPortsTerminalBtn.Name = "comPortsTerminalBtn";
            this.comPortsTerminalBtn.Size = new System.Drawing.Size(75, 23);
            this.comPortsTerminalBtn.TabIndex = 7;
            this.comPortsTerminalBtn.Text = "Terminal";
            this.comPortsTerminalBtn.UseVisualStyleBackColor = true;
            this.comPortsTerminalBtn.Click += new System.EventHandler(this.comPortsTerminalBtn_Click);
            // 
            // comPortsAddPortBtn
            // 
            this.comPortsAddPortBtn.Location = new System.Drawing.Point(812, 12);
            this.comPortsAddPortBtn.Name = "comPortsAddPortBtn";
            this.comPortsAddPortBtn.Size = new System.Drawing.Size(75, 23);
            this.comPortsAddPortBtn.TabIndex = 8;
            this.comPortsAddPortBtn.Text = "Add port";
            this.comPortsAddPortBtn.UseVisualStyleBackColor = true;
            this.comPortsAddPortBtn.Click += new System.EventHandler(this.comPortsAddPortBtn_Click);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.HeaderText = "RTS";
            this.dataGridViewImageColumn1.Image = global::TestView3._0.Properties.Resources.offbtn;
            this.dataGridViewImageColumn1.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewImageColumn1.Width = 40;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.HeaderText = "DTR";
            this.dataGridViewImageColumn2.Image = global::TestView3._0.Properties.Resources.offbtn;
            this.dataGridViewImageColumn2.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewImageColumn2.Width = 40;
            // 
            // dataGridViewImageColumn3
            // 
            this.dataGridViewImageColumn3.HeaderText = "CTS";
            this.dataGridViewImageColumn3.Image = global::TestView3._0.Properties.Resources.offrbtn;
            this.dataGridViewImageColumn3.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.dataGridViewImageColumn3.Name = "dataGridViewImageColumn3";
            this.dataGridViewImageColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewImageColumn3.Width = 40;
            // 
            // dataGridViewImageColumn4
            // 
            this.dataGridViewImageColumn4.HeaderText = "DSR";
            this.dataGridViewImageColumn4.Image = global::TestView3._0.Properties.Resources.offrbtn;
            this.dataGridViewImageColumn4.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.dataGridViewImageColumn4.Name = "dataGridViewImageColumn4";
            this.dataGridViewImageColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewImageColumn4.Width = 40;
            // 
            // dataGridViewImageColumn5
            // 
            this.dataGridViewImageColumn5.HeaderText = "DCD";
            this.dataGridViewImageColumn5.Image = global::TestView3._0.Properties.Resources.offrbtn;
            this.dataGridViewImageColumn5.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.dataGridViewImageColumn5.Name = "dataGridViewImageColumn5";
            this.dataGridViewImageColumn5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewImageColumn5.Width = 40;
            // 
            // dataGridViewImageColumn6
            // 
            this.dataGridViewImageColumn6.HeaderText = "RI";
            this.dataGridViewImageColumn6.Image = global::TestView3._0.Properties.Resources.offrbtn;
            this.dataGridViewImageColumn6.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.dataGridViewImageColumn6.Name = "dataGridViewImageColumn6";
            this.dataGridViewImageColumn6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewImageColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewImageColumn6.Width = 40;
            // 
            // comPortsTileBtn
            // 
            this.comPortsTileBtn.Location = new System.Drawing.Point(588, 12);
            this.comPortsTileBtn.Name = "comPortsTileBtn";
            this.comPortsTileBtn.Size = new System.Drawing.Size(75, 23);
            this.comPortsTileBtn.TabIndex = 9;
            this.comPortsTileBtn.Text = "Tile";
            this.comPortsTileBtn.UseVisualStyleBackColor = true;
            this.comPortsTileBtn.Click += new System.EventHandler(this.comPortsTileBtn_Click);
            // 
            // SerialShowHexChkBox
            // 
            this.SerialShowHexChkBox.AutoSize = true;
            this.SerialShowHexChkBox.Location = new System.Drawing.Point(720, 16);
            this.SerialShowHexChkBox.Name = "SerialShowHexChkBox";
            this.SerialShowHexChkBox.Size = new System.Drawing.Size(82, 16);
            this.SerialShowHexChkBox.TabIndex = 10;
            this.SerialShowHexChkBox.Text = "Show Hex";
            this.SerialShowHexChkBox.UseVisualStyleBackColor = true;
            this.SerialShowHexChkBox.CheckedChanged += new System.EventHandler(this.SerialShowHexChkBox_CheckedChanged);
            // 
            // ComPorts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(899, 161);
            this.Controls.Add(this.SerialShowHexChkBox);
            this.Controls.Add(this.comPortsTileBtn);
            this.Controls.Add(this.comPortsAddPortBtn);
            this.Controls.Add(this.comPortsTerminalBtn);
            this.Controls.Add(this.comPortsStopDataBtn);
            this.Controls.Add(this.comPortsSendDataBtn);
            this.Controls.Add(this.comPortsClearBtn);
            this.Controls.Add(this.comPortsSetupBtn);
            this.Controls.Add(this.comPortsDisconnectBtn);
            this.Controls.Add(this.comPortsConnectBtn);
            this.Controls.Add(this.dataGridView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ComPorts";
            this.Text = "COM Ports";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Com_Ports_Closed);
            this.Load += new System.EventHandler(this.Com_Ports_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Cells are addressed by column number, so the column order in InitializeComponent must
        /// match the indices used in the code.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button comPortsConnectBtn;
        private System.Windows.Forms.Button comPortsDisconnectBtn;
        private System.Windows.Forms.Button comPortsSetupBtn;
        private System.Windows.Forms.Button comPortsClearBtn;
        private System.Windows.Forms.Button comPortsSendDataBtn;
        private System.Windows.Forms.Button comPortsTerminalBtn;
        private System.Windows.Forms.Button comPortsAddPortBtn;
        private System.Windows.Forms.Button comPortsStopDataBtn;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn3;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn4;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn5;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Port;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn Option;
        private System.Windows.Forms.DataGridViewImageColumn RTS;
        private System.Windows.Forms.DataGridViewImageColumn DTR;
        private System.Windows.Forms.DataGridViewImageColumn CTS;
        private System.Windows.Forms.DataGridViewImageColumn DSR;
        private System.Windows.Forms.DataGridViewImageColumn DCD;
        private System.Windows.Forms.DataGridViewImageColumn RI;
        private System.Windows.Forms.DataGridViewTextBoxColumn SendBytes;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiveBytes;
        private System.Windows.Forms.DataGridViewTextBoxColumn Runningtime;
        private System.Windows.Forms.Button comPortsTileBtn;
        private System.Windows.Forms.CheckBox SerialShowHexChkBox;

        // DLL -Input / External
        [DllImport("kernel32.dll", EntryPoint = "GetCommModemStatus", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool GetCommModemStatus(SafeFileHandle hFile, ref uint Status);

        /// <summary>
        /// winmm timer-resolution calls; every timeBeginPeriod(1) is meant to be matched by a
        /// timeEndPeriod(1) with the same value.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "timeBeginPeriod")]
        public static extern uint timeBeginPeriod(uint uMilliseconds);

        [DllImport("winmm.dll", EntryPoint = "timeEndPeriod")]
        public static extern uint timeEndPeriod(uint uMilliseconds);
    }
}
