/*
 * Builds a grid of TCP client, TCP server and UDP endpoints from a flat settings array, opens them
 * on background threads, sends and receives on them, and shows each row's status, byte counters
 * and run time. A grid row index is also the slot index into the socket, thread and counter arrays
 * and into mainForm.socketTerminalFormList, so row i, socketPortList[i] and receiveCountList[i]
 * all describe one endpoint. Connect starts a creation thread and a run-time thread per row; each
 * creation thread stores its socket in the row's slot and starts a blocking receive thread.
 * Sending runs once on the UI thread or in per-row send threads governed by sendwhileflag. Worker
 * threads mostly reach the grid through the InvokeRequired helpers at the end, and
 * DisconnectAction turns a failed socket back into a row status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Text.RegularExpressions;
using System.Timers;
using System.Diagnostics;

namespace TestView3._0
{
    public partial class SocketPorts : Form
    {

        /// <summary>
        /// winmm timer-resolution calls; Load and Closed pair timeBeginPeriod(1) with
        /// timeEndPeriod(1) under FAST_MODE so the Thread.Sleep delays in the send, receive and
        /// timer loops can run at about 1 ms granularity instead of the default system tick.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "timeBeginPeriod")]
        public static extern uint timeBeginPeriod(uint uMilliseconds);
        [System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint = "timeEndPeriod")]
        public static extern uint timeEndPeriod(uint uMilliseconds);

        /// <summary>
        /// Owner form: supplies FAST_MODE, PRODUCTION_MODE and MDIMODE, holds the terminal windows
        /// array indexed by row, and has its socketPorts reference cleared when this form closes.
        /// </summary>
        private Form1 mainForm;
        /// <summary>
        /// Single send-settings window; the Send button creates it only when it is null or
        /// disposed, and Closed closes it if still open.
        /// </summary>
        public SocketSendFormat socketSendFormat;
        /// <summary>
        /// Read as four groups of five entries, group j at j*5: type ("TCP Client", "TCP Server",
        /// "UDP" or "None"), destination IP, local port, destination port, row count; passValue[20]
        /// equal to "1" connects at load.
        /// </summary>
        private string[] passValue;
        /// <summary>
        /// Set in Load to the last IPv4 address the host's DNS entry lists; used for server and UDP
        /// source cells and as the UDP bind address.
        /// </summary>
        private string localIP;
        /// <summary>
        /// Number of rows added in Load; every per-row loop over the socket, thread and counter
        /// arrays stops here.
        /// </summary>
        private int idxcount;
        /// <summary>
        /// Sixty-four slots indexed by grid row; a server slot holds the listener until a client is
        /// accepted and then the accepted socket.
        /// </summary>
        private Socket[] socketPortList;
        private Thread[] sendThreadList;
        private Thread[] receiveThreadList;
        private Thread[] timerThreadList;
        /// <summary>
        /// Per-row byte counters with 256 slots, incremented by worker threads and copied into the
        /// Send Bytes and Recv Bytes columns by the grid helpers.
        /// </summary>
        public static ulong[] receiveCountList;
        public static ulong[] sendCountList;

        /// <summary>
        /// Gates the receive loops and makes DisconnectAction return at once; set before connecting
        /// and cleared first on Disconnect and on close, so sockets closed on purpose are not
        /// treated as failures.
        /// </summary>
        private bool receiveWhileFlag;

        /// <summary>
        /// Current send settings, replaced wholesale by SendAction; send threads read hexMode,
        /// autoSend and intervalSend live on every pass.
        /// </summary>
        private bool hexMode;
        private bool autoSend = true;
        /// <summary>
        /// Four send slots: slot 0 is sent whenever sending runs, slots 1 to 3 only when their
        /// intervalSend flag is true, each followed by its own interval in milliseconds.
        /// </summary>
        private bool[] intervalSend = new bool[4];
        private int[] interval = new int[4];
        private string[] periodSendData = new string[4];

        /// <summary>
        /// Mirrors the Show Hex check box; receive paths read it for each chunk to pick hex or
        /// ASCII output in the terminal windows.
        /// </summary>
        private bool showHexMode = false;

        /// <summary>
        /// Counts terminal windows newly opened by one Terminal click; zero afterwards triggers the
        /// close-all branch.
        /// </summary>
        private int terminalOpenCount = 0;

        /// <summary>
        /// Receive buffer shared by the asynchronous UDP receive chain; 4096 bytes, cleared after
        /// each datagram is reported.
        /// </summary>
        private byte[] tempUDPBuf = new byte[4096];

        /// <summary>
        /// Form size with no rows; Load adds 23 pixels of height per row, matching the grid's
        /// RowTemplate height, and the padding values widen only the maximum size.
        /// </summary>
        public int formXSize = 812;
        public int formYSize = 114;
        private int formXSize_MAXPADDING = 8;
        private int formYSize_MAXPADDING = 16;

        /// <summary>
        /// Only designer initialization runs here; Load reads mainForm and passValue, which the
        /// two-argument constructor supplies.
        /// </summary>
        public SocketPorts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The settings array must hold at least 21 entries, since Load reads groups 0 to 3 and
        /// index 20.
        /// </summary>
        public SocketPorts(Form1 mainForm, string[] passValue)
        {
            this.mainForm = mainForm;
            this.passValue = passValue;
            InitializeComponent();
        }

        /// <summary>
        /// sendwhileflag ends every send loop when cleared; timerwhileflag does the same for every
        /// run-time thread.
        /// </summary>
        bool sendwhileflag = false;
        bool receivewhileflag = false;
        bool timerwhileflag = false;

        /// <summary>
        /// Applies the mode flags, resets the four send slots, binds the marshalling delegates,
        /// sizes the per-row arrays, creates the grid rows from passValue and either connects right
        /// away or leaves only Connect enabled.
        /// </summary>
        private void SocketPorts_Load(object sender, EventArgs e)
        {
            // Raises timer resolution for the life of the form; the matching timeEndPeriod(1) is
            // in SocketPorts_Closed.
            if (mainForm.FAST_MODE == true)
            {
                timeBeginPeriod(1);
            }
            if (mainForm.PRODUCTION_MODE == true)
            {
                socketPortsTileBtn.Visible = true;
            }
            else
            {
                socketPortsTileBtn.Visible = false;
            }
            // Defaults for the four send slots: 100 ms interval, a fixed ASCII payload and slots
            // disabled until SendAction replaces these arrays.
            for (int i = 0; i < 4; i++)
            {
                interval[i] = 100;
                periodSendData[i] = @"test-data.";
                intervalSend[i] = false;
            }
            // One-shot refresh: the Elapsed handler stops the timer after its first tick, so each
            // Start gives a single grid refresh 500 ms later.
            refreshTimer = new System.Timers.Timer();
            refreshTimer.Interval = 500;
            refreshTimer.Elapsed += RefreshTimer_Elapsed;
            // These delegates are what the helpers hand to BeginInvoke when called off the UI
            // thread, so they must be bound before any connect or send starts.
            _MessageBox = new MessageBoxDelegate(ShowMessageBox);
            _disconnect = new DisconnectDelegate(DisconnectAction);
            _GridViewRefresh = new GridViewRefreshDelegate(GridViewRefresh);
            _SocketGridViewReceive = new SocketGridViewReceiveDelegate(SocketGridViewReceive);
            _SocketGridViewSend = new SocketGridViewSendDelegate(SocketGridViewSend);
            // Fixed capacity: rows past 64 would overflow these arrays, so the total count from
            // passValue must stay at 64 or below.
            socketPortList = new System.Net.Sockets.Socket[64];
            sendThreadList = new Thread[64];
            receiveThreadList = new Thread[64];
            timerThreadList = new Thread[64];
            receiveCountList = new ulong[256];
            sendCountList = new ulong[256];

            // Keeps overwriting localIP, so the last IPv4 entry wins; IPv6 entries are skipped.
            foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    localIP = ip.ToString();
                }
            }

            //DataGridView chage
            dataGridView1.AllowUserToAddRows = false;
            // Rows are only ever added by the loop below and cells only set from code, so user
            // editing and the blank new-row line are switched off.
            dataGridView1.ReadOnly = true;

            idxcount = 0;
            bool flagExist = false;
            // Each enabled group expands into count rows with consecutive port numbers; for
            // example a "TCP Client" group with destination port 5000 and count 3 yields
            // destinations host:5000, host:5001 and host:5002.
            for (int j = 0; j < 4; j++)
            {
                if (!passValue[j * 5].Equals("None"))
                {
                    for (int k = 0; k < int.Parse(passValue[j * 5 + 4]); k++)
                    {
                        flagExist = false;

                        // Skips a row already present for the same endpoint: destination column
                        // for TCP clients, source column (localIP:port) for servers and UDP, so
                        // two groups naming the same port create one row.
                        for (int l = 0; l < dataGridView1.RowCount; l++)
                        {
                            if (passValue[j * 5].Equals("TCP Client"))
                            {
                                // Rows of other types leave this column empty, so a null cell is
                                // passed over rather than compared.
                                if (dataGridView1.Rows[l].Cells[3].Value == null)
                                    continue;
                                if ((passValue[j * 5 + 1] + ":" + (int.Parse(passValue[j * 5 + 3]) + k).ToString()) == dataGridView1.Rows[l].Cells[3].Value.ToString())
                                {
                                    flagExist = true;
                                    break;
                                }
                            }
                            else if (passValue[j * 5].Equals("TCP Server"))
                            {
                                if (dataGridView1.Rows[l].Cells[2].Value == null)
                                    continue;
                                if ((localIP + ":" + (int.Parse(passValue[j * 5 + 2]) + k).ToString()) == dataGridView1.Rows[l].Cells[2].Value.ToString())
                                {
                                    flagExist = true;
                                    break;
                                }
                            }
                            else if (passValue[j * 5].Equals("UDP"))
                            {
                                if (dataGridView1.Rows[l].Cells[2].Value == null)
                                    continue;
                                if ((localIP + ":" + (int.Parse(passValue[j * 5 + 2]) + k).ToString()) == dataGridView1.Rows[l].Cells[2].Value.ToString())
                                {
                                    flagExist = true;
                                    break;
                                }
                            }
                        }

                        if (flagExist == false)
                        {

                            // idxcount equals the current row count here, so the index of the row
                            // just added is idxcount.
                            int idx = idxcount;
                            dataGridView1.Rows.Add();
                            // Column 0 keeps the type string; connect, disconnect and send all
                            // branch on its exact text.
                            dataGridView1.Rows[idx].Cells[0].Value = passValue[j * 5];
                            if (passValue[j * 5].Equals("TCP Client"))
                            {
                                // Initial status text matters: socketConnectAction opens only rows
                                // whose status is neither "Listening" nor "Connected".
                                dataGridView1.Rows[idx].Cells[1].Value = "Disconnected";
                                dataGridView1.Rows[idx].Cells[3].Value = passValue[j * 5 + 1] + ":" + (int.Parse(passValue[j * 5 + 3]) + k).ToString();
                            }
                            else if (passValue[j * 5].Equals("TCP Server"))
                            {
                                dataGridView1.Rows[idx].Cells[1].Value = "Closed";
                                dataGridView1.Rows[idx].Cells[2].Value = localIP + ":" + (int.Parse(passValue[j * 5 + 2]) + k).ToString();
                            }
                            else if (passValue[j * 5].Equals("UDP"))
                            {
                                dataGridView1.Rows[idx].Cells[1].Value = "Disconnected";
                                dataGridView1.Rows[idx].Cells[2].Value = localIP + ":" + (int.Parse(passValue[j * 5 + 2]) + k).ToString();
                                dataGridView1.Rows[idx].Cells[3].Value = passValue[j * 5 + 1] + ":" + (int.Parse(passValue[j * 5 + 3]) + k).ToString();
                            }
                            idxcount++;
                        }
                    }
                }
            }
            // Height grows by 23 pixels per row; with 3 rows the form becomes 812 by 183, and its
            // maximum 820 by 199.
            this.Size = new Size(formXSize, formYSize + (23 * idxcount));
            this.MaximumSize = new Size(formXSize + formXSize_MAXPADDING, formYSize + (23 * idxcount) + formYSize_MAXPADDING);
            this.MinimumSize = new Size(formXSize, formYSize);
            // Auto-connect path; receiveWhileFlag must be true before socketConnectAction or early
            // failures would be ignored by DisconnectAction.
            if (passValue[20].Equals("1"))
            {
                receiveWhileFlag = true;
                socketConnectAction();
            }
            else
            {
                //Default disabled btns
                socketPortsConnectBtn.Enabled = true;
                socketPortsDisconnectBtn.Enabled = false;
                socketPortsSendDataBtn.Enabled = false;
                socketPortsStopDataBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Shuts down on form close: restores timer resolution, closes the send window, stops all
        /// loops, waits for send threads, then disposes terminals and sockets and drops the owner's
        /// reference.
        /// </summary>
        private void SocketPorts_Closed(object sender, EventArgs e)
        {
            if (mainForm.FAST_MODE == true)
            {
                timeEndPeriod(1);
            }
            if (socketSendFormat != null)
            {
                if (!socketSendFormat.IsDisposed)
                {
                    socketSendFormat.Close();
                }
            }
            // Tells the owner the form is gone so its menu can offer it again.
            mainForm.tCPUDPPortToolStripMenuItemChange = true;
            // Flags are cleared before the joins below; a send thread only leaves its loop after
            // seeing sendwhileflag false, so joining first would wait forever.
            timerwhileflag = false;
            receiveWhileFlag = false;
            sendwhileflag = false;
            refreshTimer.Dispose();
            try
            {
                // Blocks the UI thread until each send thread finishes its current send and Sleep.
                for (int i = 0; i < idxcount; i++)
                {
                    if (sendThreadList[i] != null)
                    {
                        sendThreadList[i].Join();
                    }
                }
                sendThreadList = new Thread[64];
                // Disposing sockets makes blocking Receive calls in receive threads throw; with
                // receiveWhileFlag already false, their DisconnectAction calls return at once.
                for (int i = 0; i < idxcount; i++)
                {
                    if (mainForm.socketTerminalFormList[i] != null)
                    {
                        mainForm.socketTerminalFormList[i].Dispose();
                    }
                    if (socketPortList[i] != null)
                        socketPortList[i].Dispose();
                }
                mainForm.socketPorts = null;
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Created in Load; its Elapsed event arrives on a thread-pool thread.
        /// </summary>
        private System.Timers.Timer refreshTimer;
        /// <summary>
        /// Runs once per Start: refreshes then stops, so late counter changes from threads that
        /// were still finishing are shown.
        /// </summary>
        public void RefreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            GridViewRefresh();
            refreshTimer.Stop();
        }

        /// <summary>
        /// Copies both byte counters of every row into the grid; from a non-UI thread it re-queues
        /// itself on the UI thread and returns.
        /// </summary>
        public void GridViewRefresh()
        {
            // Check first.
            if (this.InvokeRequired)
            {
                // Then call Invoke if needed.
                this.BeginInvoke(_GridViewRefresh);
                return;
            }
            for (int i = 0; i < dataGridView1.RowCount; i++)
            {
                SocketGridViewSend(i);
                SocketGridViewReceive(i);
            }
            dataGridView1.Refresh();
        }

        /// <summary>
        /// receiveWhileFlag is raised before starting so failures during connect reach
        /// DisconnectAction.
        /// </summary>
        private void socketPortsConnectBtn_Click(object sender, EventArgs e)
        {
            receiveWhileFlag = true;
            socketConnectAction();
        }

        /// <summary>
        /// Flips the buttons to connected state, then for each row not already Listening or
        /// Connected starts a creation thread for its type, shows its counters and starts its
        /// run-time thread; exceptions stop the loop silently.
        /// </summary>
        private void socketConnectAction()
        {
            socketPortsConnectBtn.Enabled = false;
            socketPortsDisconnectBtn.Enabled = true;
            socketPortsSendDataBtn.Enabled = true;
            socketPortsStopDataBtn.Enabled = false;
            try
            {
                for (int i = 0; i < dataGridView1.RowCount; i++)
                {
                    // A copy per pass: the for variable i is shared by all lambdas, so capturing
                    // it would give the threads whatever value i held when they ran.
                    int idx = i;
                    // Listening and Connected rows are left alone, so pressing Connect again only
                    // reopens rows that dropped.
                    if (!dataGridView1.Rows[idx].Cells[1].Value.ToString().Equals("Listening") && !dataGridView1.Rows[idx].Cells[1].Value.ToString().Equals("Connected"))
                    {
                        if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("TCP Client"))
                        {
                            // Cells hold "ip:port"; the text before the first colon is the host
                            // and the text after it the port, e.g. "host:5001" gives port 5001.
                            string ipAddress = dataGridView1.Rows[idx].Cells[3].Value.ToString().Substring(0, dataGridView1.Rows[idx].Cells[3].Value.ToString().IndexOf(':'));
                            int destPortNum = int.Parse(dataGridView1.Rows[idx].Cells[3].Value.ToString().Substring(dataGridView1.Rows[idx].Cells[3].Value.ToString().IndexOf(':') + 1));
                            Thread portThread = new Thread(() => MakeTCPClient(ipAddress, destPortNum, idx));
                            portThread.Start();
                        }
                        else if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("TCP Server"))
                        {
                            int listenPortNum = int.Parse(dataGridView1.Rows[idx].Cells[2].Value.ToString().Substring(dataGridView1.Rows[idx].Cells[2].Value.ToString().IndexOf(':') + 1));
                            Thread portThread = new Thread(() => MakeTCPServer(listenPortNum, idx));
                            portThread.Start();
                        }
                        else if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("UDP"))
                        {
                            string ipAddress = dataGridView1.Rows[idx].Cells[3].Value.ToString().Substring(0, dataGridView1.Rows[idx].Cells[3].Value.ToString().IndexOf(':'));
                            int destPortNum = int.Parse(dataGridView1.Rows[idx].Cells[3].Value.ToString().Substring(dataGridView1.Rows[idx].Cells[3].Value.ToString().IndexOf(':') + 1));
                            int listenPortNum = int.Parse(dataGridView1.Rows[idx].Cells[2].Value.ToString().Substring(dataGridView1.Rows[idx].Cells[2].Value.ToString().IndexOf(':') + 1));

                            Thread portThread = new Thread(() => MakeUDP(listenPortNum, ipAddress, destPortNum, idx));
                            portThread.Start();
                        }

                        // Shows the current counters immediately instead of waiting for the first
                        // timer tick.
                        SocketGridViewSend(idx);
                        SocketGridViewReceive(idx);

                        // Each row gets its own timer thread; a later timerwhileflag clear stops
                        // all of them together.
                        Thread runTimerThread = new Thread(() => timerThread(idx));
                        timerThreadList[idx] = runTimerThread;
                        timerwhileflag = true;
                        timerThreadList[idx].Start();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// receiveWhileFlag is cleared before closing so receive threads that fail on the closed
        /// sockets do not run DisconnectAction.
        /// </summary>
        private void socketPortsDisconnectBtn_Click(object sender, EventArgs e)
        {
            receiveWhileFlag = false;
            receiveThreadList = new Thread[64];
            socketDisconnectAction();
        }

        /// <summary>
        /// Resets buttons, stops run-time and send loops, disposes terminal windows, closes every
        /// row's socket, resets statuses and counters and schedules one final grid refresh.
        /// </summary>
        private void socketDisconnectAction()
        {
            socketPortsConnectBtn.Enabled = true;
            socketPortsDisconnectBtn.Enabled = false;
            socketPortsSendDataBtn.Enabled = false;
            socketPortsStopDataBtn.Enabled = false;
            // Run-time threads see this on their next 50 ms pass and exit, freezing the Run Times
            // column.
            timerwhileflag = false;
            for (int i = 0; i < idxcount; i++)
            {
                if (mainForm.socketTerminalFormList[i] != null)
                {
                    mainForm.socketTerminalFormList[i].Dispose();
                }
            }

            try
            {
                // Clearing sendwhileflag ends the send loops; replacing the array only drops the
                // references, it does not wait for those threads.
                sendwhileflag = false;
                sendThreadList = new Thread[64];
            }
            catch
            {
                sendThreadList = new Thread[64];
            }
            // Closing each socket also unblocks any receive thread waiting on it.
            for (int i = 0; i < idxcount; i++)
            {
                int idx = i;
                if (socketPortList[idx] != null)
                {

                    socketPortList[idx].Close();
                }

                // TCP clients lose their local endpoint and servers their remote one, since a
                // reconnect produces new values.
                if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("TCP Client"))
                {
                    dataGridView1.Rows[idx].Cells[1].Value = "Disconnected";
                    dataGridView1.Rows[idx].Cells[2].Value = "";
                }
                else if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("TCP Server"))
                {
                    dataGridView1.Rows[idx].Cells[1].Value = "Closed";
                    dataGridView1.Rows[idx].Cells[3].Value = "";
                }
                else if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("UDP"))
                {
                    dataGridView1.Rows[idx].Cells[1].Value = "Disconnected";
                }
                // Counters restart from zero, so a reconnect counts only new traffic.
                sendCountList[idx] = 0;
                receiveCountList[idx] = 0;
            }
            timerThreadList = new Thread[64];
            // Send and receive threads may still add bytes after this point; the delayed refresh
            // picks them up.
            refreshTimer.Start();
        }

        /// <summary>
        /// Resets both counters in memory and in the grid for every row without touching
        /// connections.
        /// </summary>
        private void socketPortsClearBtn_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < idxcount; i++)
            {
                sendCountList[i] = 0;
                receiveCountList[i] = 0;
                dataGridView1.Rows[i].Cells[4].Value = 0;
                dataGridView1.Rows[i].Cells[5].Value = 0;
            }
        }

        /// <summary>
        /// Lets the send window switch hexMode alone; running send threads read the field on their
        /// next pass.
        /// </summary>
        public void ChangeHexMode(bool hexMode)
        {
            this.hexMode = hexMode;
        }

        /// <summary>
        /// Stores the send window's settings, validates hex input when sending once, then either
        /// starts per-row send threads (interval or auto mode) or sends slot 0 once to every open
        /// socket from the calling thread.
        /// </summary>
        public void SendAction(bool get_hexMode, bool get_autoSend, int[] get_interval, string[] get_periodSendData, bool[] get_intervalSend)
        {
            this.hexMode = get_hexMode;
            this.autoSend = get_autoSend;
            this.interval = get_interval;
            this.periodSendData = get_periodSendData;
            this.intervalSend = get_intervalSend;
            // Validation only guards one-shot hex sending; in interval mode only slot 0 is checked
            // here through the same branch when autoSend is false, and auto mode sends a built-in
            // pattern.
            if ((hexMode == true) && (autoSend == false))
            {
                Regex hexRegex = new Regex(@"^[a-fA-F0-9]+$");
                Regex RNRegex = new Regex(@"(\r\n|\r|\n)");
                // A $-anchored pattern also matches before a trailing newline, so "0A\n" passes
                // hexRegex; the second test rejects any CR or LF, and an empty string fails the +
                // quantifier.
                if ((!hexRegex.IsMatch(periodSendData[0])) || (RNRegex.IsMatch(periodSendData[0])))
                {
                    ShowMessageBox("Please enter a HEX Value.", "HEX Error");
                    return;
                }
                else
                {
                    // Slots 1 to 3 are checked only when enabled, since disabled slots are never
                    // sent.
                    for (int i = 1; i < 4; i++)
                    {
                        if (intervalSend[i] == true)
                        {
                            if ((!hexRegex.IsMatch(periodSendData[i])) || (RNRegex.IsMatch(periodSendData[i])))
                            {
                                ShowMessageBox("Please enter a HEX Value.", "HEX Error");
                                return;
                            }
                        }
                    }
                }
            }

            // Continuous mode: Send is disabled and Stop enabled until the Stop button clears
            // sendwhileflag.
            if ((intervalSend[0] == true) || (autoSend == true))
            {
                sendwhileflag = true;
                socketPortsSendDataBtn.Enabled = false;
                socketPortsStopDataBtn.Enabled = true;
            }

            // Both encodings of slot 0 are built; hexMode picks which one is sent. "0A1B" decodes
            // to 2 bytes, while the ASCII form of it is 4 bytes.
            byte[] sendbuf = StringToByteArrayFastest(periodSendData[0]);
            byte[] sendbufNR = System.Text.Encoding.ASCII.GetBytes(periodSendData[0]);


            for (int i = 0; i < idxcount; i++)
            {
                int idx = i;
                try
                {
                    if (socketPortList[idx] != null)
                    {
                        // Each row gets a new send thread reading its socket from the slot at
                        // start time.
                        if ((intervalSend[0] == true) || (autoSend == true))
                        {
                            Thread portSendThread = new Thread(() => sendThread(socketPortList[idx], idx));
                            sendThreadList[idx] = portSendThread;
                            // TCP sockets start only when connected; UDP sockets start anyway
                            // because an unconnected UDP socket still sends with SendTo.
                            if (socketPortList[idx].Connected == true)
                            {
                                sendThreadList[idx].Start();
                            }
                            else
                            {
                                if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("UDP") == true)
                                {
                                    sendThreadList[idx].Start();
                                }

                            }
                        }
                        else
                        {
                            // One-shot path: TCP sockets use Send, UDP sockets SendTo with the
                            // row's destination.
                            bool flagUDP = false;
                            if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("UDP") == true)
                            {
                                flagUDP = true;
                            }
                            if (flagUDP == false)
                            {
                                if (hexMode == true)
                                {
                                    // Counted before sending, so a failing Send still adds to the
                                    // counter before the catch runs.
                                    sendCountList[idx] += (ulong)(sendbuf.Length);
                                    socketPortList[idx].Send(sendbuf);
                                }
                                else
                                {
                                    // Text mode counts characters of the string, which equals the
                                    // ASCII byte count for single-byte characters.
                                    sendCountList[idx] += (ulong)(periodSendData[0].Length);
                                    socketPortList[idx].Send(sendbufNR);
                                }
                            }
                            else
                            {
                                string ipAddress = dataGridView1.Rows[idx].Cells[3].Value.ToString().Substring(0, dataGridView1.Rows[idx].Cells[3].Value.ToString().IndexOf(':'));
                                int destPortNum = int.Parse(dataGridView1.Rows[idx].Cells[3].Value.ToString().Substring(dataGridView1.Rows[idx].Cells[3].Value.ToString().IndexOf(':') + 1));
                                // The destination is re-parsed from the grid on every send, so it
                                // always follows the row's Destination cell.
                                EndPoint UDPEndPoint = new IPEndPoint(IPAddress.Parse(ipAddress), destPortNum);
                                if (hexMode == true)
                                {
                                    sendCountList[idx] += (ulong)(sendbuf.Length);
                                    socketPortList[idx].SendTo(sendbuf, UDPEndPoint);
                                }
                                else
                                {
                                    sendCountList[idx] += (ulong)(periodSendData[0].Length);
                                    socketPortList[idx].SendTo(sendbufNR, UDPEndPoint);
                                }
                            }
                        }

                    }
                }
                catch
                {
                    // Any send failure, including a null dereference or parse error, goes through
                    // DisconnectAction for that row.
                    DisconnectAction(idx);
                }
            }
        }

        /// <summary>
        /// Opens the send settings window with the current values, at a fixed position and as an
        /// MDI child when MDIMODE is on; it does not send anything itself.
        /// </summary>
        private void socketPortsSendDataBtn_Click(object sender, EventArgs e)
        {
            if (socketSendFormat == null || socketSendFormat.IsDisposed)
            {
                socketSendFormat = new SocketSendFormat(this, this.autoSend, this.hexMode, this.interval, this.intervalSend, this.periodSendData);
                socketSendFormat.StartPosition = FormStartPosition.Manual;
                socketSendFormat.Location = new Point(80, 120);
                if (mainForm.MDIMODE == true)
                {
                    socketSendFormat.MdiParent = mainForm;
                    socketSendFormat.Show();
                }
                else
                {
                    socketSendFormat.Show();
                }
            }
        }

        /// <summary>
        /// Stops continuous sending without closing sockets and restores the Send button.
        /// </summary>
        private void socketPortsStopDataBtn_Click(object sender, EventArgs e)
        {
            socketPortsSendDataBtn.Enabled = true;
            socketPortsStopDataBtn.Enabled = false;

            try
            {
                // Send threads finish their current send and Sleep before seeing this and leaving.
                sendwhileflag = false;
                sendThreadList = new Thread[64];
            }
            catch 
            {
                sendThreadList = new Thread[64];
            }
            try
            {
                // Immediate refresh of counters; errors from rows in an odd state are ignored.
                for (int i = 0; i < idxcount; i++)
                {
                    SocketGridViewSend(i);
                    SocketGridViewReceive(i);
                }
            }
            catch { }
            // Second refresh 500 ms later catches bytes counted by threads that were still
            // finishing.
            refreshTimer.Start();
        }

        /// <summary>
        /// Opens or brings forward a terminal window for every connected TCP row and every UDP row
        /// with a socket; if none qualifies and no continuous send is running, existing terminal
        /// windows are disposed instead.
        /// </summary>
        private void socketPortsTerminalBtn_Click(object sender, EventArgs e)
        {
            terminalOpenCount = 0;
            for (int i = 0; i < idxcount; i++)
            {
                if (socketPortList[i] != null)
                {
                    if (socketPortList[i].Connected == true)
                    {
                        TerminalFormOpen(i);
                    }
                    else
                    {
                        if (dataGridView1.Rows[i].Cells[0].Value.ToString().Equals("UDP") == true)
                        {
                            TerminalFormOpen(i);
                        }

                    }
                }
            }
            // terminalOpenCount only rises in TerminalFormOpen when a new window is made, so
            // activating existing windows also leaves it at zero.
            if (terminalOpenCount == 0)
            {
                if (socketPortsStopDataBtn.Enabled == false)
                {
                    for (int i = 0; i < idxcount; i++)
                    {
                        if (mainForm.socketTerminalFormList[i] != null)
                        {
                            mainForm.socketTerminalFormList[i].Dispose();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Finds an existing terminal by title, which is the type plus the row's endpoint, e.g.
        /// "UDP_" followed by the source cell; otherwise creates one, stores it in the owner's
        /// array at the row index and shows it.
        /// </summary>
        private void TerminalFormOpen(int index)
        {
            int idx = index;
            string idxName = "";
            bool UDPFlag = false;
            // The title is rebuilt on each pass; only the comparison depends on frm.
            foreach (Form frm in Application.OpenForms)
            {
                if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("TCP Client"))
                {
                    idxName = "TCP Client_" + dataGridView1.Rows[idx].Cells[3].Value.ToString();
                }
                else if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("TCP Server"))
                {
                    idxName = "TCP Server_" + dataGridView1.Rows[idx].Cells[2].Value.ToString();
                }
                else if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("UDP"))
                {
                    idxName = "UDP_" + dataGridView1.Rows[idx].Cells[2].Value.ToString();
                    UDPFlag = true;
                }
                // A match activates that window and returns, so each endpoint has at most one
                // terminal open by title.
                if (frm.Text == idxName)
                {
                    frm.Activate();
                    return;
                }
            }
            SocketTerminalForm socketTerminalForm;
            // UDP terminals also get the destination host and port, parsed from the Destination
            // cell.
            if (UDPFlag == true)
            {
                string udpIP = dataGridView1.Rows[idx].Cells[3].Value.ToString().Substring(0, dataGridView1.Rows[idx].Cells[3].Value.ToString().IndexOf(':'));
                int udpPort = int.Parse(dataGridView1.Rows[idx].Cells[3].Value.ToString().Substring(dataGridView1.Rows[idx].Cells[3].Value.ToString().IndexOf(':') + 1));
                socketTerminalForm = new SocketTerminalForm(mainForm, socketPortList[idx], idx, idxName, udpIP, udpPort);
            }
            else
            {
                socketTerminalForm = new SocketTerminalForm(mainForm, socketPortList[idx], idx, idxName);
            }
            // Storing at the row index is what lets the receive paths write into this window.
            mainForm.socketTerminalFormList[idx] = socketTerminalForm;
            if (mainForm.MDIMODE == true)
            {
                mainForm.socketTerminalFormList[idx].MdiParent = mainForm;
                mainForm.socketTerminalFormList[idx].Show();
            }
            else
            {
                mainForm.socketTerminalFormList[idx].Show();
            }
            terminalOpenCount++;
        }

        /// <summary>
        /// Runs on a creation thread: binds a TCP listener on all interfaces at the given port,
        /// marks the row Listening, stores the listener in the row's slot and starts an
        /// asynchronous accept; errors go only to the console.
        /// </summary>
        private void MakeTCPServer(int listenPortNumber, int gridViewIndex)
        {
            try
            {
                Socket socketPort = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint ipep = new IPEndPoint(IPAddress.Any, listenPortNumber);
                socketPort.Bind(ipep);
                // Backlog of 10 pending connections, though the accept callback takes one client
                // and then closes the listener.
                socketPort.Listen(10);
                SocketGridViewCell(gridViewIndex, 1, "Listening");
                // Both branches store the socket in the same slot.
                if (idxcount > gridViewIndex)
                {
                    socketPortList[gridViewIndex] = socketPort;
                }
                else
                {
                    socketPortList[gridViewIndex] = socketPort;
                }
                // The listener is passed as the async state so the callback can find its row by
                // socket identity.
                socketPort.BeginAccept(TCPServerAcceptCallback, socketPort);
            }
            catch (Exception ex) 
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Runs on a creation thread: stores a new TCP socket in the row's slot, connects after a
        /// short delay, starts the receive thread and shows Connected and the local endpoint; any
        /// failure goes to DisconnectAction.
        /// </summary>
        private void MakeTCPClient(string ipAddress, int destPortNumber, int idx)
        {
            try
            {
                Socket socketPort = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // The socket is stored before Connect so a Disconnect during the blocking Connect
                // can close it through the slot.
                if (idxcount > idx)
                {
                    socketPortList[idx] = socketPort;
                }
                else
                {
                    socketPortList[idx] = socketPort;
                }
                // Fixed 500 ms pause before the blocking Connect; a refused or unreachable target
                // throws into the catch below.
                Thread.Sleep(500);
                socketPort.Connect(ipAddress, destPortNumber);
                // The lambda reads the slot when the thread starts, so it receives on whatever
                // socket the slot holds then.
                Thread portReceiveThread = new Thread(() => receiveThread(socketPortList[idx], idx));
                receiveThreadList[idx] = portReceiveThread;
                Thread.Sleep(100);
                receiveThreadList[idx].Start();
                SocketGridViewCell(idx, 1, "Connected");
                // Source shows the OS-chosen local endpoint; it is cleared again when the row
                // disconnects.
                SocketGridViewCell(idx, 2, socketPort.LocalEndPoint.ToString());
            }
            catch (Exception ex)
            {
                DisconnectAction(idx);
            }
        }

        /// <summary>
        /// Runs on a creation thread: binds a UDP socket to localIP on the listen port, stores it
        /// in the row's slot, starts a blocking receive thread and marks the row Connected; errors
        /// go only to the console.
        /// </summary>
        private void MakeUDP(int listenPortNumber, string ipAddress, int destPortNumber, int index)
        {
            try
            {
                int udpidx = index;
                // Binds to the specific localIP rather than all interfaces, so datagrams arriving
                // on other addresses are not received.
                IPEndPoint ipep = new IPEndPoint(IPAddress.Parse(localIP), listenPortNumber);
                // Passed to the receive thread as the starting value of the ref sender endpoint,
                // which ReceiveFrom overwrites with each sender.
                EndPoint UDPEndPoint = new IPEndPoint(IPAddress.Any, destPortNumber);
                Socket socketPort = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                socketPort.Bind(ipep);
                Thread.Sleep(50);

                if (idxcount > udpidx)
                {
                    socketPortList[udpidx] = socketPort;
                }
                else
                {
                    socketPortList[udpidx] = socketPort;
                }

                Thread.Sleep(50);
                Thread receiveThread = new Thread(() => receiveThreadUDP(socketPortList[udpidx], udpidx, UDPEndPoint));
                receiveThreadList[udpidx] = receiveThread;
                Thread.Sleep(50);
                receiveThreadList[udpidx].Start();
                // UDP is connectionless; "Connected" here only means the socket is bound and
                // receiving.
                SocketGridViewCell(udpidx, 1, "Connected");
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Completes one asynchronous UDP receive into tempUDPBuf, counts it, writes it to the
        /// row's terminal, clears the buffer and starts the next receive, so each call keeps the
        /// chain going.
        /// </summary>
        private void UDPReceiveCallback(IAsyncResult ar)
        {
            try
            {
                AsyncObject obj = new AsyncObject(4096);
                Socket socket = (Socket)ar.AsyncState;
                for (int i = 0; i < idxcount; i++)
                {
                    // The row is found by matching the socket passed as async state against every
                    // slot.
                    if (socketPortList[i].Equals(socket))
                    {
                        EndPoint clientEP = new IPEndPoint(IPAddress.Any, 0);
                        // Zero bytes ends the chain for that socket, since the next
                        // BeginReceiveFrom is only issued when data arrived.
                        int receivenum = socket.EndReceiveFrom(ar, ref clientEP);
                        if (receivenum > 0)
                        {
                            receiveCountList[i] += (ulong)receivenum;
                            SocketGridViewReceive(i);
                            if (mainForm.socketTerminalFormList != null)
                            {
                                if (mainForm.socketTerminalFormList[i] != null)
                                {
                                    if (!mainForm.socketTerminalFormList[i].IsDisposed)
                                    {
                                        if (showHexMode)
                                        {
                                            // Hex output uses only the received length, e.g. bytes
                                            // 0x41 0x0A become "41 0A" plus a newline.
                                            mainForm.socketTerminalFormList[i].WriteTextBoxHex(BitConverter.ToString(tempUDPBuf, 0, receivenum).Replace('-', ' ') + "\n");
                                        }
                                        else
                                        {
                                            mainForm.socketTerminalFormList[i].WriteTextBox(System.Text.Encoding.ASCII.GetString(tempUDPBuf));
                                        }
                                    }
                                }
                            }
                            // The buffer is zeroed before reuse, so the next datagram starts from
                            // a clean buffer.
                            Array.Clear(tempUDPBuf, 0, tempUDPBuf.Length);
                            socketPortList[i].BeginReceiveFrom(tempUDPBuf, 0, tempUDPBuf.Length, SocketFlags.None, ref clientEP, UDPReceiveCallback, socketPortList[i]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Accepts one client on a server row: finds the row by its listener, replaces the slot
        /// with the accepted socket, starts the receive thread, closes the listener and shows
        /// Connected with the client's endpoint.
        /// </summary>
        private void TCPServerAcceptCallback(IAsyncResult ar)
        {
            int idx;
            try
            {
                Socket socket = (Socket)ar.AsyncState;
                idx = 0;
                while (idx < idxcount)
                {
                    // Only a slot still holding this listener matches; after a relisten the slot
                    // holds the new listener.
                    if (socket.Equals(socketPortList[idx]))
                    {
                        Socket workingSocket = socket.EndAccept(ar);
                        AsyncObject acceptObj = new AsyncObject(4096);
                        acceptObj.WorkingSocket = workingSocket;
                        // From here the row sends and receives on the accepted socket; send
                        // threads and terminals read this slot.
                        socketPortList[idx] = workingSocket;
                        Thread portReceiveThread = new Thread(() => receiveThread(socketPortList[idx], idx));
                        receiveThreadList[idx] = portReceiveThread;
                        receiveThreadList[idx].Start();
                        // Closing the listener limits each server row to one client;
                        // DisconnectAction rebinds a new listener when that client drops.
                        socket.Close();
                        SocketGridViewCell(idx, 1, "Connected");
                        SocketGridViewCell(idx, 3, workingSocket.RemoteEndPoint.ToString());
                        break;
                    }
                    idx++;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Completes one asynchronous TCP receive described by an AsyncObject: finds the row by
        /// socket, handles a zero-byte close by resetting the row, otherwise counts the data,
        /// writes it to the terminal and issues the next BeginReceive.
        /// </summary>
        public void SocketDataReceived(IAsyncResult ar)
        {
            int idx = -1;
            try
            {

                AsyncObject obj = (AsyncObject)ar.AsyncState;
                for (int i = 0; i < idxcount; i++)
                {
                    // Searching all slots means a socket no longer in any slot is silently
                    // ignored.
                    if (socketPortList[i].Equals(obj.WorkingSocket))
                    {
                        idx = i;
                        int receivenum = obj.WorkingSocket.EndReceive(ar);
                        // Zero bytes means the peer closed; the socket is closed and the row reset
                        // here directly, with no relisten for servers.
                        if(receivenum <= 0)
                        {
                            obj.WorkingSocket.Close();
                            if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("TCP Client"))
                            {
                                dataGridView1.Rows[idx].Cells[1].Value = "Disconnected";
                                dataGridView1.Rows[idx].Cells[2].Value = "";
                            }
                            else if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("TCP Server"))
                            {
                                dataGridView1.Rows[idx].Cells[1].Value = "Closed";
                                dataGridView1.Rows[idx].Cells[3].Value = "";
                            }
                            else if (dataGridView1.Rows[idx].Cells[0].Value.ToString().Equals("UDP"))
                            {
                                dataGridView1.Rows[idx].Cells[1].Value = "Disconnected";
                            }
                            return;
                        }
                        // Counters are per row and only grow until Clear, Disconnect or close
                        // resets them.
                        receiveCountList[i] += (ulong)receivenum;

                        SocketGridViewReceive(i);

                        if (mainForm.socketTerminalFormList != null)
                        {
                            if (mainForm.socketTerminalFormList[i] != null)
                            {
                                if (!mainForm.socketTerminalFormList[i].IsDisposed)
                                {
                                    if (showHexMode)
                                    {
                                        mainForm.socketTerminalFormList[i].WriteTextBoxHex(BitConverter.ToString(obj.Buffer, 0, receivenum).Replace('-', ' ') + "\n");
                                    }
                                    else
                                    {
                                        mainForm.socketTerminalFormList[i].WriteTextBox(System.Text.Encoding.ASCII.GetString(obj.Buffer));
                                    }
                                }
                            }
                        }

                        // Buffer is cleared before the next receive reuses it.
                        obj.ClearBuffer();
                        obj.WorkingSocket.BeginReceive(obj.Buffer, 0, 4096, SocketFlags.None, SocketDataReceived, obj);
                    }
                }
                // Short pause after each completion, which also holds the callback thread for 30
                // ms.
                Thread.Sleep(30);

            }
            catch (Exception ex)
            {
                // idx stays -1 if the exception occurred before the row was found.
                DisconnectAction(idx);
            }
        }

        /// <summary>
        /// Per-row run-time clock: every 50 ms while timerwhileflag holds, writes elapsed time into
        /// Run Times and refreshes the send counter; stops when the flag is cleared or when
        /// DisconnectAction aborts it.
        /// </summary>
        public void timerThread(int index)
        {
            int idx = index;
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            while (timerwhileflag)
            {
                // Hours include whole days, so 1 day, 2 hours, 3 minutes and 4 seconds shows as
                // "26:03:04".
                SocketGridViewCell(idx, 6, string.Format("{0:00}:{1:00}:{2:00}",
                stopWatch.Elapsed.Days * 24 + stopWatch.Elapsed.Hours,
                stopWatch.Elapsed.Minutes,
                stopWatch.Elapsed.Seconds));
                // Keeps Send Bytes moving while send threads count, since send threads never
                // refresh the grid themselves.
                SocketGridViewSend(idx);
                Thread.Sleep(50);
            }
            stopWatch.Stop();
        }

        /// <summary>
        /// Blocking TCP receive loop for one row, reading up to 1024 bytes per call while
        /// receiveWhileFlag holds; peer close or any error sends the row to DisconnectAction.
        /// </summary>
        public void receiveThread(Socket socketPort, int index)
        {

            byte[] bytes = new byte[1024];
            try
            {
                while (receiveWhileFlag)
                {
                    // Blocks until data, peer close or an exception; closing the socket from
                    // another thread makes it throw into the catch below.
                    int receivenum = socketPort.Receive(bytes);
                    // A zero return is an orderly close by the peer.
                    if (receivenum <= 0)
                    {
                        DisconnectAction(index);
                        return;
                    }
                    // Counter updates come from this thread without locking.
                    receiveCountList[index] += (ulong)receivenum;

                    SocketGridViewReceive(index);

                    if (mainForm.socketTerminalFormList != null)
                    {
                        if (mainForm.socketTerminalFormList[index] != null)
                        {
                            if (!mainForm.socketTerminalFormList[index].IsDisposed)
                            {
                                if (showHexMode)
                                {
                                    mainForm.socketTerminalFormList[index].WriteTextBoxHex(BitConverter.ToString(bytes, 0, receivenum).Replace('-', ' ') + "\n");
                                }
                                else
                                {
                                    // Text mode decodes only the bytes received, as ASCII.
                                    mainForm.socketTerminalFormList[index].WriteTextBox(System.Text.Encoding.ASCII.GetString(bytes, 0, receivenum));
                                }
                            }
                        }
                    }

                    // The buffer is cleared after each read, though only receivenum bytes are
                    // used.
                    Array.Clear(bytes, 0, 1024);

                    // Paces the loop at one read per 30 ms, so heavy traffic arrives in larger
                    // chunks.
                    Thread.Sleep(30);
                }
            }
            catch (Exception ex)
            {
                DisconnectAction(index);
            }
        }

        /// <summary>
        /// Blocking UDP receive loop for one row, up to 1024 bytes per datagram; each ReceiveFrom
        /// overwrites endPoint with the sender, and errors go to DisconnectAction.
        /// </summary>
        public void receiveThreadUDP(Socket socketPort, int index, EndPoint endPoint)
        {

            byte[] bytes = new byte[1024];
            try
            {
                while (receiveWhileFlag)
                {
                    // A datagram larger than the 1024-byte buffer makes ReceiveFrom throw, which
                    // ends this loop through the catch.
                    int receivenum = socketPort.ReceiveFrom(bytes, ref endPoint);
                    if (receivenum < 0)
                    {
                        socketPort.Close();
                        dataGridView1.Rows[index].Cells[1].Value = "Disconnected";
                        return;
                    }
                    receiveCountList[index] += (ulong)receivenum;
                    SocketGridViewReceive(index);

                    if (mainForm.socketTerminalFormList != null)
                    {
                        if (mainForm.socketTerminalFormList[index] != null)
                        {
                            if (!mainForm.socketTerminalFormList[index].IsDisposed)
                            {
                                if (showHexMode)
                                {
                                    mainForm.socketTerminalFormList[index].WriteTextBoxHex(BitConverter.ToString(bytes, 0, receivenum).Replace('-', ' ') + "\n");
                                }
                                else
                                {
                                    mainForm.socketTerminalFormList[index].WriteTextBox(System.Text.Encoding.ASCII.GetString(bytes, 0, receivenum));
                                }
                            }
                        }
                    }

                    // Cleared between datagrams so no bytes from a longer earlier datagram remain.
                    Array.Clear(bytes, 0, 1024);

                    Thread.Sleep(30);
                }
            }
            catch (Exception ex)
            {
                DisconnectAction(index);
            }
        }

        /// <summary>
        /// Continuous sender for one row, run until sendwhileflag clears: auto mode cycles 286-byte
        /// chunks of a fixed pattern every 30 ms; otherwise it sends slot 0, then each enabled slot
        /// 1 to 3, each followed by its interval. UDP uses SendTo to the row's destination, TCP
        /// uses Send and also stops when the socket is no longer connected.
        /// </summary>
        public void sendThread(Socket socketPort, int index)
        {
            string small = @"abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
            // Lines "a" to the full 52 letters, each ending in "\n": 1378 letters plus 52 newlines
            // make 1430 bytes.
            string autosmall = "a\n" +
                "ab\n" +
                "abc\n" +
                "abcd\n" +
                "abcde\n" +
                "abcdef\n" +
                "abcdefg\n" +
                "abcdefgh\n" +
                "abcdefghi\n" +
                "abcdefghij\n" +
                "abcdefghijk\n" +
                "abcdefghijkl\n" +
                "abcdefghijklm\n" +
                "abcdefghijklmn\n" +
                "abcdefghijklmno\n" +
                "abcdefghijklmnop\n" +
                "abcdefghijklmnopq\n" +
                "abcdefghijklmnopqr\n" +
                "abcdefghijklmnopqrs\n" +
                "abcdefghijklmnopqrst\n" +
                "abcdefghijklmnopqrstu\n" +
                "abcdefghijklmnopqrstuv\n" +
                "abcdefghijklmnopqrstuvw\n" +
                "abcdefghijklmnopqrstuvwx\n" +
                "abcdefghijklmnopqrstuvwxy\n" +
                "abcdefghijklmnopqrstuvwxyz\n" +
                "abcdefghijklmnopqrstuvwxyzA\n" +
                "abcdefghijklmnopqrstuvwxyzAB\n" +
                "abcdefghijklmnopqrstuvwxyzABC\n" +
                "abcdefghijklmnopqrstuvwxyzABCD\n" +
                "abcdefghijklmnopqrstuvwxyzABCDE\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEF\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFG\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGH\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHI\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJ\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJK\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKL\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLM\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMN\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNO\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOP\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQ\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQR\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRS\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRST\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTU\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUV\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVW\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWX\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXY\n" +
                "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ\n";

            StringBuilder strBuild = new StringBuilder("a\nab\nabc\nabcd\nabcde\nabcdef\nabcdefg\nabcdefgh\nabcdefghi\n" +
                                                       "abcdefghij\nabcdefghijk\nabcdefghijkl\nabcdefghijklm\nabcdefghijklmn\nabcdefghijklmno\n" +
                                                       "abcdefghijklmnop\nabcdefghijklmnopq\nabcdefghijklmnopqr\nabcdefghijklmnopqrs\n" +
                                                       "abcdefghijklmnopqrst\nabcdefghijklmnopqrstu\nabcdefghijklmnopqrstuv\nabcdefghijklmnopqrstuvw\n" +
                                                       "abcdefghijklmnopqrstuvwx\nabcdefghijklmnopqrstuvwxy\nabcdefghijklmnopqrstuvwxyz\n" +
                                                       "abcdefghijklmnopqrstuvwxyzA\nabcdefghijklmnopqrstuvwxyzAB\nabcdefghijklmnopqrstuvwxyzABC\n" +
                                                       "abcdefghijklmnopqrstuvwxyzABCD\nabcdefghijklmnopqrstuvwxyzABCDE\nabcdefghijklmnopqrstuvwxyzABCDEF\n" +
                                                       "abcdefghijklmnopqrstuvwxyzABCDEFG\nabcdefghijklmnopqrstuvwxyzABCDEFGH\nabcdefghijklmnopqrstuvwxyzABCDEFGHI\n" +
                                                       "abcdefghijklmnopqrstuvwxyzABCDEFGHIJ\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJK\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKL\n" +
                                                       "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLM\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMN\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNO\n" +
                                                       "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOP\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQ\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQR\n" +
                                                       "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRS\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRST\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTU\n" +
                                                       "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUV\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVW\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWX\n" +
                                                       "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXY\nabcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ\n");
            // arrayMOD = 1430 / 286 = 5, so offsets 0, 286, 572, 858 and 1144 walk the whole
            // 1430-byte pattern in five sends and then wrap.
            int cnt = 0, arrayLimit = 286, sendDelay = 30;
            int[] tmpInterval = new int[4];
            int arrayMOD = 1430 / arrayLimit;
            byte[] endNRArr = new byte[] { (byte)0x0A };
            byte[] arraySmallNRBytes = System.Text.Encoding.ASCII.GetBytes(small);
            byte[] arraySmallBytes = System.Text.Encoding.ASCII.GetBytes(autosmall);


            // Payloads are encoded once when the thread starts; a later change of text needs a
            // Stop and a new Send to take effect, while hexMode and intervalSend are still read
            // live.
            byte[] sendbuf = StringToByteArrayFastest(periodSendData[0]);
            byte[] sendbufNR = System.Text.Encoding.ASCII.GetBytes(periodSendData[0]);
            byte[] sendbuf1 = StringToByteArrayFastest(periodSendData[1]);
            byte[] sendbufNR1 = System.Text.Encoding.ASCII.GetBytes(periodSendData[1]);
            byte[] sendbuf2 = StringToByteArrayFastest(periodSendData[2]);
            byte[] sendbufNR2 = System.Text.Encoding.ASCII.GetBytes(periodSendData[2]);
            byte[] sendbuf3 = StringToByteArrayFastest(periodSendData[3]);
            byte[] sendbufNR3 = System.Text.Encoding.ASCII.GetBytes(periodSendData[3]);
            List<byte[]> hexlist = new List<byte[]>
            {
                sendbuf,
                sendbuf1,
                sendbuf2,
                sendbuf3
            };
            List<byte[]> notHexlist = new List<byte[]>
            {
                sendbufNR,
                sendbufNR1,
                sendbufNR2,
                sendbufNR3
            };

            bool flagUDP = false;
            // Destination is parsed for every row type; for a server row the cell holds the
            // connected client's endpoint.
            string udpIP = dataGridView1.Rows[index].Cells[3].Value.ToString().Substring(0, dataGridView1.Rows[index].Cells[3].Value.ToString().IndexOf(':'));
            int udpPort = int.Parse(dataGridView1.Rows[index].Cells[3].Value.ToString().Substring(dataGridView1.Rows[index].Cells[3].Value.ToString().IndexOf(':') + 1));
            EndPoint UDPEndPoint = new IPEndPoint(IPAddress.Parse(udpIP), udpPort);
            if (dataGridView1.Rows[index].Cells[0].Value.ToString().Equals("UDP") == true)
            {
                flagUDP = true;
            }
            // Intervals are copied at start; with FAST_MODE each is shortened by 1 ms, so 100
            // becomes 99.
            int[] sendInterval = new int[4];
            for (int i = 0; i < 4; i++)
            {
                if (mainForm.FAST_MODE)
                {
                    sendInterval[i] = interval[i] - 1; //Actual 15.625ms -> 14.625
                }
                else
                {
                    sendInterval[i] = interval[i];
                }
            }
            // The row type is fixed for the thread, so the branch is chosen once.
            if (flagUDP == true)
            {
                while (sendwhileflag)
                {
                    if (autoSend)
                    {
                        try
                        {
                            sendCountList[index] += (ulong)arrayLimit;
                            // cnt selects the chunk; with cnt 4 this sends bytes 1144 to 1429,
                            // then cnt wraps to 0.
                            socketPort.SendTo(arraySmallBytes, arrayLimit * cnt, arrayLimit, SocketFlags.None, UDPEndPoint);
                            cnt++;
                            if (cnt >= arrayMOD)
                            {
                                cnt = 0;
                            }
                            Thread.Sleep(sendDelay);
                        }
                        catch (Exception ex)
                        {
                            // On a UDP send error the socket is closed and the loop ends with
                            // break.
                            socketPortList[index].Close();
                            System.Console.WriteLine(ex);
                            break;
                        }
                    }
                    else
                    {
                        try
                        {
                            if (hexMode == true)
                            {
                                sendCountList[index] += (ulong)(hexlist[0].Length);
                                socketPort.SendTo(hexlist[0], UDPEndPoint);
                                Thread.Sleep(sendInterval[0]);
                                // Slots 1 to 3 follow slot 0 within one pass; the flag is
                                // rechecked before each so Stop takes effect between slots.
                                for (int i = 1; i < 4; i++)
                                {
                                    if (!sendwhileflag)
                                        break;
                                    if (intervalSend[i] == true)
                                    {
                                        sendCountList[index] += (ulong)(hexlist[i].Length);
                                        socketPort.SendTo(hexlist[i], UDPEndPoint);
                                        Thread.Sleep(sendInterval[i]);
                                    }
                                }
                            }
                            else
                            {
                                sendCountList[index] += (ulong)(notHexlist[0].Length);
                                socketPort.SendTo(notHexlist[0], UDPEndPoint);
                                Thread.Sleep(sendInterval[0]);
                                for (int i = 1; i < 4; i++)
                                {
                                    if (!sendwhileflag)
                                        break;
                                    if (intervalSend[i])
                                    {
                                        sendCountList[index] += (ulong)(notHexlist[i].Length);
                                        socketPort.SendTo(notHexlist[i], UDPEndPoint);
                                        Thread.Sleep(sendInterval[i]);

                                    }
                                }
                            }
                        }
                        catch
                        {
                            socketPortList[index].Close();
                            break;
                        }
                    }
                }
            }
            else
            {
                // A TCP loop also ends as soon as the socket reports it is not connected.
                while (sendwhileflag && socketPort.Connected)
                {
                    if (autoSend)
                    {
                        try
                        {
                            sendCountList[index] += (ulong)arrayLimit;
                            // Same 286-byte chunking as the UDP branch, sent on the connected
                            // stream.
                            socketPort.Send(arraySmallBytes, arrayLimit * cnt, arrayLimit, SocketFlags.None);
                            cnt++;
                            if (cnt >= arrayMOD)
                            {
                                cnt = 0;
                            }
                            Thread.Sleep(sendDelay);
                        }
                        catch (Exception ex)
                        {
                            // Unlike the UDP branch there is no break here; leaving the loop
                            // depends on its condition.
                            socketPortList[index].Close();
                            System.Console.WriteLine(ex);
                        }
                    }
                    else
                    {
                        try
                        {
                            if (hexMode == true)
                            {
                                sendCountList[index] += (ulong)(hexlist[0].Length);
                                socketPort.Send(hexlist[0]);
                                Thread.Sleep(sendInterval[0]);
                                for (int i = 1; i < 4; i++)
                                {
                                    // Rechecks both the flag and the connection between slots.
                                    if (!sendwhileflag || !socketPort.Connected)
                                        break;
                                    if (intervalSend[i] == true)
                                    {
                                        sendCountList[index] += (ulong)(hexlist[i].Length);
                                        socketPort.Send(hexlist[i]);
                                        Thread.Sleep(sendInterval[i]);
                                    }
                                }
                            }
                            else
                            {
                                sendCountList[index] += (ulong)(notHexlist[0].Length);
                                socketPort.Send(notHexlist[0]);
                                Thread.Sleep(sendInterval[0]);
                                for (int i = 1; i < 4; i++)
                                {
                                    if (!sendwhileflag || !socketPort.Connected)
                                        break;
                                    if (intervalSend[i] == true)
                                    {
                                        sendCountList[index] += (ulong)(notHexlist[i].Length);
                                        socketPort.Send(notHexlist[i]);
                                        Thread.Sleep(sendInterval[i]);

                                    }
                                }
                            }
                        }
                        catch
                        {
                            socketPortList[index].Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decodes a hex string two characters per byte; an odd length makes the first character a
        /// byte of its own, so "ABC" gives 0x0A, 0xBC. Characters are not validated; GetHexVal maps
        /// any character arithmetically.
        /// </summary>
        public byte[] StringToByteArrayFastest(string hex)
        {
            byte[] arr;
            // Odd length: one extra leading byte, then the remaining pairs shifted by one
            // character.
            if (hex.Length % 2 == 1)
            {
                arr = new byte[(hex.Length >> 1) + 1];
                arr[0] = (byte)GetHexVal(hex[0]);
                for (int i = 0; i < (hex.Length >> 1); ++i)
                {
                    // Pair i starts at character 2i+1 after the lone leading digit; high nibble
                    // shifted left by 4 plus low nibble.
                    arr[i + 1] = (byte)((GetHexVal(hex[(i << 1) + 1]) << 4) + (GetHexVal(hex[(i << 1) + 1 + 1])));
                }
            }
            else
            {
                arr = new byte[hex.Length >> 1];
                for (int i = 0; i < (hex.Length >> 1); ++i)
                {
                    // Even length: pair i covers characters 2i and 2i+1, e.g. "1F" gives (1 << 4)
                    // + 15 = 31.
                    arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
                }
            }

            return arr;
        }
        /// <summary>
        /// Maps one hex digit to 0 to 15 by code point alone, without range checks.
        /// </summary>
        public static int GetHexVal(char hex)
        {
            int val = (int)hex;
            // Below 58 is a digit ('7' is 55, minus 48 gives 7), below 97 is uppercase ('F' is 70,
            // minus 55 gives 15), anything else is treated as lowercase ('f' is 102, minus 87
            // gives 15).
            return val - (val < 58 ? 48 : (val < 97 ? 55 : 87));
        }

        /// <summary>
        /// Delegate types and static instances bound in Load; the helpers pass them to BeginInvoke
        /// to rerun themselves on the UI thread.
        /// </summary>
        private delegate void MessageBoxDelegate(string data, string id);
        private static MessageBoxDelegate _MessageBox;

        private delegate void DisconnectDelegate(int index);
        private static DisconnectDelegate _disconnect;

        private delegate void GridViewRefreshDelegate();
        private static GridViewRefreshDelegate _GridViewRefresh;

        private delegate void SocketGridViewReceiveDelegate(int idx);
        private static SocketGridViewReceiveDelegate _SocketGridViewReceive;

        private delegate void SocketGridViewSendDelegate(int idx);
        private static SocketGridViewSendDelegate _SocketGridViewSend;



        /// <summary>
        /// Shows a message box owned by this form, queued to the UI thread when called from
        /// elsewhere.
        /// </summary>
        public void ShowMessageBox(string data, string id)
        {
            // Check first.
            if (this.InvokeRequired)
            {
                // Then call Invoke if needed.
                this.BeginInvoke(_MessageBox, new object[] { data, id });
                return;
            }

            MessageBoxEx.Show(this, data, id);
        }

        /// <summary>
        /// Handles a failed or closed row on the UI thread: closes its socket, stops its run-time
        /// thread, resets its status, rebinds a listener for a server that was not Closed, and
        /// re-enables Connect.
        /// </summary>
        public void DisconnectAction(int closeNum)
        {
            // Skipped entirely after Disconnect or close, when sockets are being closed on
            // purpose.
            if (!receiveWhileFlag)
                return;
            // Check first.
            if (this.InvokeRequired)
            {
                // Then call Invoke if needed.
                this.BeginInvoke(_disconnect, new object[] { closeNum });
                return;
            }
            // The slot must be non-null; a row whose socket was never created throws here.
            socketPortList[closeNum].Close();
            if (idxcount > closeNum)
            {
                try
                {
                    // Stops only this row's clock; other rows keep counting.
                    if (timerThreadList[closeNum] != null)
                    {
                        timerThreadList[closeNum].Abort();
                    }
                }
                catch
                {

                }
            }
            if (dataGridView1 != null)
            {
                if (dataGridView1.Rows.Count != 0)
                {
                    if (dataGridView1.Rows[closeNum].Cells[0].Value.ToString().Equals("TCP Client"))
                    {
                        dataGridView1.Rows[closeNum].Cells[1].Value = "Disconnected";
                        dataGridView1.Rows[closeNum].Cells[2].Value = "";
                    }
                    else if (dataGridView1.Rows[closeNum].Cells[0].Value.ToString().Equals("TCP Server"))
                    {
                        // A server row that had a client (status Connected) goes back to listening
                        // on the same port, so it can accept the next client; a Closed row stays
                        // closed.
                        if (!dataGridView1.Rows[closeNum].Cells[1].Value.Equals("Closed"))
                        {
                            int listenPortNum = int.Parse(dataGridView1.Rows[closeNum].Cells[2].Value.ToString().Substring(dataGridView1.Rows[closeNum].Cells[2].Value.ToString().IndexOf(':') + 1));
                            dataGridView1.Rows[closeNum].Cells[3].Value = "";
                            // Called on the UI thread here, so the Listening status update inside
                            // it is applied directly.
                            MakeTCPServer(listenPortNum, closeNum);
                        }
                    }
                    else if (dataGridView1.Rows[closeNum].Cells[0].Value.ToString().Equals("UDP"))
                    {
                        dataGridView1.Rows[closeNum].Cells[1].Value = "Disconnected";
                    }
                }
            }
            // Connect is re-enabled so the user can reopen rows that dropped; rows still Listening
            // or Connected are skipped by it.
            socketPortsConnectBtn.Enabled = true;
        }
        /// <summary>
        /// Copies the row's receive counter into Recv Bytes (column 5), queued to the UI thread
        /// when needed.
        /// </summary>
        public void SocketGridViewReceive(int idx)
        {
            // Check first.
            if (this.InvokeRequired)
            {
                // Then call Invoke if needed.
                this.BeginInvoke(_SocketGridViewReceive, new object[] { idx });
                return;
            }
            dataGridView1.Rows[idx].Cells[5].Value = receiveCountList[idx];
        }

        /// <summary>
        /// Sets any cell of a row on the UI thread; the anonymous delegate captures the arguments,
        /// so no separate delegate field is needed.
        /// </summary>
        public void SocketGridViewCell(int idx, int cell, object value)
        {
            // Check first.
            if (this.InvokeRequired)
            {
                // Then call Invoke if needed.
                this.BeginInvoke((MethodInvoker)delegate { SocketGridViewCell(idx, cell, value); });
                return;
            }
            dataGridView1.Rows[idx].Cells[cell].Value = value;
        }

        /// <summary>
        /// Copies the row's send counter into Send Bytes (column 4), queued to the UI thread when
        /// needed.
        /// </summary>
        public void SocketGridViewSend(int idx)
        {
            // Check first.
            if (this.InvokeRequired)
            {
                // Then call Invoke if needed.
                this.BeginInvoke(_SocketGridViewSend, new object[] { idx });
                return;
            }
            dataGridView1.Rows[idx].Cells[4].Value = sendCountList[idx];
        }

        /// <summary>
        /// Asks the owner form to tile its windows; the button is visible only in PRODUCTION_MODE.
        /// </summary>
        private void socketPortsTileBtn_Click(object sender, EventArgs e)
        {
            mainForm.TileEventRequest();
        }

        /// <summary>
        /// Receive paths read showHexMode for each chunk, so the switch applies from the next data
        /// received.
        /// </summary>
        private void SocketShowHexChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if(SocketShowHexChkBox.Checked == true)
            {
                showHexMode = true;
            }
            else
            {
                showHexMode = false;
            }
        }
    }
}
