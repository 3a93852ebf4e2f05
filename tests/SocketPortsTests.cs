/*
 * Runs Port > TCP/UDP Port end to end, with the tests' own loopback sockets as the remote peers. A
 * test opens the dialog through Open, or WithDialog and Fill, then waits on grid cells with
 * WaitCell and reads or sends through its peers. Column 1 holds the state, 2 and 3 the local and
 * remote endpoints, and 4 and 5 count bytes sent and received. Each peer goes into peers, so
 * Dispose can close every SocketPorts window first and the peer sockets after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TestView3._0;
using Xunit;

namespace TestView.Tests
{
    /// <summary>
    /// Port > TCP/UDP Port as a user runs it, with the tests' own sockets on 127.0.0.1 as peers. Run them in a
    /// network namespace with loopback alone (tests/run.sh runs them so), where SocketPorts' local address is 127.0.0.1.
    /// </summary>
    public class SocketPortsTests : IDisposable
    {
        /// <summary>
        /// Indexes in the type combo box; Server gives rows captioned "TCP Server" and Client "TCP
        /// Client".
        /// </summary>
        const int None = 0, Client = 1, Server = 2, Udp = 3;
        static readonly IPAddress Lo = IPAddress.Loopback;
        /// <summary>
        /// Sockets and listeners of the running test; xUnit makes a new instance for each test, so
        /// this list never spans tests.
        /// </summary>
        readonly List<IDisposable> peers = new List<IDisposable>();

        /// <summary>Closes Socket Ports (and so its terminals and Send window) while its peers are still there.</summary>
        public void Dispose()
        {
            // Closes the app's windows while the peers still exist, so its sockets shut down
            // against live ends.
            foreach (var f in Ui.Run(() => Application.OpenForms.OfType<SocketPorts>().ToArray()))
            {
                Ui.Do(f.Close);
                Ui.WaitUntil(() => f.IsDisposed, "Socket Ports to close");
            }
            peers.ForEach(p => p.Dispose());
        }

        T Peer<T>(T peer) where T : IDisposable { peers.Add(peer); return peer; }

        /// <summary>
        /// Only the listener's socket is registered; disposing it stops the listener.
        /// </summary>
        TcpListener Listen(int port) { var l = new TcpListener(Lo, port); l.Start(); peers.Add(l.Server); return l; }

        /// <summary>
        /// Waits at most 15 seconds for the app to connect, failing otherwise.
        /// </summary>
        Socket Accept(TcpListener l) { var t = l.AcceptSocketAsync(); Assert.True(t.Wait(15000)); return Peer(t.Result); }

        /// <summary>
        /// Registers the TcpClient and returns its socket; Connect throws SocketException when
        /// nothing listens, which one test relies on.
        /// </summary>
        Socket Connect(int port) { var c = Peer(new TcpClient()); c.Connect(Lo, port); return c.Client; }

        /// <summary>
        /// Clicks the real menu item rather than calling its handler.
        /// </summary>
        static void OpenDialog() => Ui.Get<ToolStripMenuItem>(Ui.Main, "tCPUDPPortToolStripMenuItem").PerformClick();

        /// <summary>Port > TCP/UDP Port; each row is (type, local port, remote port, count index); OK.</summary>
        static SocketPorts Open(bool connect, params (int type, int local, int remote, int count)[] rows)
        {
            Ui.WithDialog("Open TCP/UDP Port", OpenDialog, d =>
            {
                Fill(d, connect, rows);
                Ui.Get<Button>(d, "openTCPUDPPortOkButton").PerformClick();
            });
            return (SocketPorts)Ui.WaitForm("Socket Ports");
        }

        /// <summary>
        /// Row j sets the jth control of each array, so rows past the given ones keep their
        /// defaults; count is a combo index, not a number of ports.
        /// </summary>
        static void Fill(Form d, bool connect, (int type, int local, int remote, int count)[] rows)
        {
            for (int j = 0; j < rows.Length; j++)
            {
                Ui.Get<ComboBox[]>(d, "typeCBox")[j].SelectedIndex = rows[j].type;
                Ui.Get<NumericUpDown[]>(d, "localPortNumBox")[j].Value = rows[j].local;
                Ui.Get<NumericUpDown[]>(d, "remotePortNumBox")[j].Value = rows[j].remote;
                Ui.Get<ComboBox[]>(d, "countCBox")[j].SelectedIndex = rows[j].count;
            }
            Ui.Get<CheckBox>(d, "connectChkBox").Checked = connect;
        }

        static void Press(Form f, string button) => Ui.Do(() => Ui.Get<Button>(f, button).PerformClick());

        static void Check(Form f, string box, bool on) => Ui.Do(() => Ui.Get<CheckBox>(f, box).Checked = on);

        static void Write(Form f, string box, string text) => Ui.Do(() => Ui.Get<Control>(f, box).Text = text);

        /// <summary>
        /// A null cell reads as "", so blank cells compare equal to "".
        /// </summary>
        static string Cell(SocketPorts sp, int row, int col) =>
            Ui.Run(() => Ui.Get<DataGridView>(sp, "dataGridView1").Rows[row].Cells[col].Value?.ToString() ?? "");

        static string[] Row(SocketPorts sp, int row) => Enumerable.Range(0, 4).Select(c => Cell(sp, row, c)).ToArray();

        static void WaitCell(SocketPorts sp, int row, int col, string value) =>
            Ui.WaitUntil(() => Cell(sp, row, col) == value, $"row {row} column {col} to be {value}");

        static string TerminalText(int idx) => Ui.Run(() => Ui.Get<TextBox>(Ui.Main.socketTerminalFormList[idx], "terminalTextBox").Text);

        /// <summary>Raises the terminal box's own key events, as typing in it does.</summary>
        static void Type(int idx, object key)
        {
            // A Keys value becomes KeyDown arguments and any other value is cast to char for
            // KeyPress; the object cast gives both branches one type.
            var e = key is Keys k ? (object)new KeyEventArgs(k) : new KeyPressEventArgs((char)key);
            // Control's protected OnKeyDown and OnKeyPress raise the box's events, so the
            // terminal's own handlers run.
            Ui.Do(() => typeof(Control).GetMethod(key is Keys ? "OnKeyDown" : "OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Ui.Get<TextBox>(Ui.Main.socketTerminalFormList[idx], "terminalTextBox"), new[] { e }));
        }

        static string Read(Socket s, int count)
        {
            var buf = new byte[count];
            int got = 0, n;
            s.ReceiveTimeout = 5000;
            // Reads until count bytes arrive or the peer closes (Receive returns 0); a timeout
            // throws, and a closed peer with nothing sent yields "".
            while (got < count && (n = s.Receive(buf, got, count - got, SocketFlags.None)) > 0)
                got += n;
            return Encoding.ASCII.GetString(buf, 0, got);
        }

        /// <summary>Once the sending stops, the peer gets nothing more.</summary>
        static void AssertNothingMoreArrives(Socket peer)
        {
            // The first pause lets in-flight bytes land so they can be drained; any byte arriving
            // during the second pause fails the test.
            Thread.Sleep(300);
            while (peer.Available > 0) peer.Receive(new byte[peer.Available]);
            Thread.Sleep(300);
            Assert.Equal(0, peer.Available);
        }

        /// <summary>What the message box the action shows says; the box is then closed.</summary>
        static string MessageFrom(string caption, Action action)
        {
            string text = null;
            // The message text comes from the box's msgbox_text field before the box is closed.
            Ui.WithDialog(caption, action, box => { text = Ui.Get<string>(box, "msgbox_text"); box.Close(); });
            return text;
        }

        [Fact]
        public void OkOpensTheSocketPortsWindowWithARowPerPort()
        {
            // Two servers from 47100 (count index 2), a client to 47110, a None row and a UDP row
            // 47120 to 47130.
            var sp = Open(false, (Server, 47100, 1, 2), (Client, 1, 47110, 1), (None, 1, 1, 1), (Udp, 47120, 47130, 1));
            Assert.Same(Ui.Main, Ui.Run(() => sp.MdiParent));
            // The None row gets no grid row: 2 + 1 + 1 = 4.
            Assert.Equal(4, Ui.Run(() => Ui.Get<DataGridView>(sp, "dataGridView1").RowCount));
            Assert.Equal(new[] { "TCP Server", "Closed", "127.0.0.1:47100", "" }, Row(sp, 0));
            // The second server takes the next port, 47101.
            Assert.Equal(new[] { "TCP Server", "Closed", "127.0.0.1:47101", "" }, Row(sp, 1));
            Assert.Equal(new[] { "TCP Client", "Disconnected", "", "127.0.0.1:47110" }, Row(sp, 2));
            Assert.Equal(new[] { "UDP", "Disconnected", "127.0.0.1:47120", "127.0.0.1:47130" }, Row(sp, 3));
            Assert.True(Ui.Run(() => Ui.Get<Button>(sp, "socketPortsConnectBtn").Enabled));
        }

        [Fact]
        public void ConnectListensConnectsAndBindsThenDisconnectClosesThemAll()
        {
            // The listener and UDP peer exist before Connect, so the client and UDP rows have
            // something to reach.
            var listener = Listen(47210);
            var udp = Peer(new UdpClient(new IPEndPoint(Lo, 47230)));
            var sp = Open(false, (Server, 47200, 1, 1), (Client, 1, 47210, 1), (Udp, 47220, 47230, 1));
            Press(sp, "socketPortsConnectBtn");
            WaitCell(sp, 0, 1, "Listening");
            var accepted = Accept(listener);
            WaitCell(sp, 1, 1, "Connected");
            Assert.Equal(accepted.RemoteEndPoint.ToString(), Cell(sp, 1, 2));
            WaitCell(sp, 2, 1, "Connected");
            // Two zero bytes, so received becomes 2.
            udp.Send(new byte[2], 2, new IPEndPoint(Lo, 47220));
            WaitCell(sp, 2, 5, "2");
            var client = Connect(47200);
            WaitCell(sp, 0, 1, "Connected");
            // The server row's remote endpoint is the test client's local one.
            Assert.Equal(client.LocalEndPoint.ToString(), Cell(sp, 0, 3));

            Press(sp, "socketPortsDisconnectBtn");
            // Read without waiting: the states have changed by the time the click returns.
            Assert.Equal(new[] { "Closed", "Disconnected", "Disconnected" }, Enumerable.Range(0, 3).Select(r => Cell(sp, r, 1)));
            // Both TCP peers see end of stream after Disconnect.
            Assert.Equal("", Read(client, 1));
            Assert.Equal("", Read(accepted, 1));
            // The server port no longer accepts.
            Assert.Throws<SocketException>(() => Connect(47200));
        }

        [Fact]
        public void ReceivedBytesAreCountedAndShownAsTextOrHex()
        {
            var udp = Peer(new UdpClient(new IPEndPoint(Lo, 47320)));
            // connect set, so the rows connect as the window opens.
            var sp = Open(true, (Server, 47300, 1, 1), (Udp, 47310, 47320, 1));
            WaitCell(sp, 0, 1, "Listening");
            WaitCell(sp, 1, 1, "Connected");
            var peer = Connect(47300);
            WaitCell(sp, 0, 1, "Connected");
            Press(sp, "socketPortsTerminalBtn");
            // A terminal's caption is the row type and its local endpoint.
            Assert.Equal("TCP Server_127.0.0.1:47300", Ui.Run(() => Ui.Main.socketTerminalFormList[0].Text));
            peer.Send(Encoding.ASCII.GetBytes("hello"));
            udp.Send(Encoding.ASCII.GetBytes("udp"), 3, new IPEndPoint(Lo, 47310));
            WaitCell(sp, 0, 5, "5");
            WaitCell(sp, 1, 5, "3");
            Ui.WaitUntil(() => TerminalText(0) == "hello" && TerminalText(1) == "udp", "the text in each row's terminal");
            Check(sp, "SocketShowHexChkBox", true);
            peer.Send(new byte[] { 0x41, 0x01, 0xFF });
            // 5 + 3 = 8 bytes received.
            WaitCell(sp, 0, 5, "8");
            // Hex mode shows each byte as two uppercase digits separated by spaces, after the
            // earlier text.
            Ui.WaitUntil(() => TerminalText(0).StartsWith("hello41 01 FF"), "the hex in the terminal");
        }

        [Fact]
        public void TerminalsSendTypedKeysAndF1ToF12Macros()
        {
            // Keeps the list object and swaps in M1 to M12; put back in finally.
            var macros = Ui.Main.MacroValue;
            Ui.Main.MacroValue = Enumerable.Range(1, 12).Select(i => Encoding.ASCII.GetBytes("M" + i)).ToList();
            try
            {
                var listener = Listen(47410);
                var udp = Peer(new UdpClient(new IPEndPoint(Lo, 47430)));
                udp.Client.ReceiveTimeout = 5000;
                var sp = Open(true, (Client, 1, 47410, 1), (Udp, 47420, 47430, 1));
                var peer = Accept(listener);
                WaitCell(sp, 0, 1, "Connected");
                WaitCell(sp, 1, 1, "Connected");
                Press(sp, "socketPortsTerminalBtn");
                Assert.Equal(new[] { "TCP Client_127.0.0.1:47410", "UDP_127.0.0.1:47420" },
                    Ui.Run(() => Ui.Main.socketTerminalFormList.Take(2).Select(t => t.Text).ToArray()));

                // "a", CR, "M1" and "M12" make 1 + 1 + 2 + 3 = 7 bytes.
                Type(0, 'a'); Type(0, '\r'); Type(0, Keys.F1); Type(0, Keys.F12);
                Assert.Equal("a\rM1M12", Read(peer, 7));
                WaitCell(sp, 0, 4, "7");
                var from = new IPEndPoint(IPAddress.Any, 0);
                Type(1, 'u'); Type(1, Keys.F2);
                Assert.Equal("u", Encoding.ASCII.GetString(udp.Receive(ref from)));
                // The datagrams come from the row's own local port.
                Assert.Equal("127.0.0.1:47420", from.ToString());
                Assert.Equal("M2", Encoding.ASCII.GetString(udp.Receive(ref from)));
                // "u" plus "M2" is 3 bytes sent.
                WaitCell(sp, 1, 4, "3");
            }
            finally
            {
                Ui.Main.MacroValue = macros;
            }
        }

        [Fact]
        public void SendWindowSendsOnceInHexAtIntervalsAndAutomaticallyUntilStop()
        {
            var listener = Listen(47510);
            var sp = Open(true, (Client, 1, 47510, 1));
            var peer = Accept(listener);
            WaitCell(sp, 0, 1, "Connected");
            Press(sp, "socketPortsSendDataBtn");
            var send = Ui.WaitForm("Socket Send Format");
            // Automatic sending off, so each press sends once.
            Check(send, "autoSendChkBox", false);
            Check(send, "LF0ChkBox", true);
            Write(send, "data0TBox", "abc");
            Press(send, "dataFormatSaveBtn");
            // With LF0 checked a line feed follows the data.
            Assert.Equal("abc\n", Read(peer, 4));
            Check(send, "hexModeChkbox", true);
            Check(send, "LF0ChkBox", false);
            // Hex pairs become bytes 0x41 0x42 0x0d.
            Write(send, "data0TBox", "41420d");
            Press(send, "dataFormatSaveBtn");
            Assert.Equal("AB\r", Read(peer, 3));
            // 4 + 3 = 7 bytes sent.
            WaitCell(sp, 0, 4, "7");

            // Repeats every 50 ms.
            Check(send, "IntervalChkBox", true);
            Write(send, "intervalTBox", "50");
            Write(send, "data0TBox", "5859");
            Press(send, "dataFormatSaveBtn");
            // Starting interval sending closes the Send window.
            Ui.WaitUntil(() => send.IsDisposed, "the Send window to close on Start");
            // Each pass sends "XY"; three passes are read.
            Assert.Equal("XYXYXY", Read(peer, 6));
            Press(sp, "socketPortsStopDataBtn");
            AssertNothingMoreArrives(peer);

            Press(sp, "socketPortsSendDataBtn");
            send = Ui.WaitForm("Socket Send Format");
            Check(send, "autoSendChkBox", true);
            Press(send, "dataFormatSaveBtn");
            // The automatic pattern starts with growing prefixes, each ended by LF; 600 bytes are
            // read and only the start is checked.
            Assert.StartsWith("a\nab\nabc\nabcd\n", Read(peer, 600));
            Press(sp, "socketPortsStopDataBtn");
            AssertNothingMoreArrives(peer);
        }

        [Fact]
        public void ClearZeroesTheCountersAndAPeerGoingAwayShows()
        {
            var listener = Listen(47610);
            var sp = Open(true, (Server, 47600, 1, 1), (Client, 1, 47610, 1));
            var serverPeer = Accept(listener);
            WaitCell(sp, 0, 1, "Listening");
            var clientPeer = Connect(47600);
            WaitCell(sp, 0, 1, "Connected");
            clientPeer.Send(new byte[3]);
            serverPeer.Send(new byte[4]);
            Press(sp, "socketPortsTerminalBtn");
            // Types into the client row's terminal, slot 1.
            Type(1, 'x');
            WaitCell(sp, 0, 5, "3");
            WaitCell(sp, 1, 5, "4");
            WaitCell(sp, 1, 4, "1");
            Press(sp, "socketPortsClearBtn");
            // Clear zeroes both counters of both rows.
            Assert.Equal(new[] { "0", "0", "0", "0" }, new[] { Cell(sp, 0, 4), Cell(sp, 0, 5), Cell(sp, 1, 4), Cell(sp, 1, 5) });

            clientPeer.Close();
            // A server whose peer leaves returns to Listening with its remote endpoint blank.
            WaitCell(sp, 0, 1, "Listening");
            Assert.Equal("", Cell(sp, 0, 3));
            serverPeer.Close();
            WaitCell(sp, 1, 1, "Disconnected");
            Assert.Equal("", Cell(sp, 1, 2));
            // The server still accepts a new connection afterwards.
            Connect(47600);
            WaitCell(sp, 0, 1, "Connected");
        }

        [Fact]
        public void ARowWhosePortIsTakenLeavesTheOtherRowsToConnectShowAndClose()
        {
            // Takes port 47900 so row 0 cannot bind.
            Listen(47900);
            var sp = Open(false, (Server, 47900, 1, 2));
            Press(sp, "socketPortsTerminalBtn");
            // Terminal before any connection opens no terminal.
            Assert.Empty(Ui.Run(() => Application.OpenForms.OfType<SocketTerminalForm>().ToArray()));
            Press(sp, "socketPortsConnectBtn");
            WaitCell(sp, 1, 1, "Listening");
            var peer = Connect(47901);
            WaitCell(sp, 1, 1, "Connected");
            // Row 0 stays Closed while row 1 listens and connects.
            Assert.Equal("Closed", Cell(sp, 0, 1));
            Press(sp, "socketPortsTerminalBtn");
            // Terminal slots follow row numbers, so row 1's terminal is in slot 1.
            var terminal = Ui.Run(() => Ui.Main.socketTerminalFormList[1]);
            Assert.Equal("TCP Server_127.0.0.1:47901", Ui.Run(() => terminal.Text));

            Ui.Do(sp.Close);
            // Closing the port window disposes its terminal, ends the connection and clears
            // Ui.Main.socketPorts.
            Assert.True(Ui.Run(() => terminal.IsDisposed));
            Assert.Equal("", Read(peer, 1));
            Assert.Null(Ui.Main.socketPorts);
        }

        [Fact]
        public void AFailedUdpSendEndsTheAutomaticSending()
        {
            Ui.WithDialog("Open TCP/UDP Port", OpenDialog, d =>
            {
                Fill(d, true, new[] { (Udp, 47920, 47930, 1) });
                Ui.Get<TextBox[]>(d, "remoteIPTBox")[0].Text = "127.255.255.255";     // refused: a broadcast needs SO_BROADCAST
                Ui.Get<Button>(d, "openTCPUDPPortOkButton").PerformClick();
            });
            var sp = (SocketPorts)Ui.WaitForm("Socket Ports");
            WaitCell(sp, 0, 1, "Connected");
            Press(sp, "socketPortsSendDataBtn");
            var send = Ui.WaitForm("Socket Send Format");
            Check(send, "autoSendChkBox", true);
            Press(send, "dataFormatSaveBtn");
            WaitCell(sp, 0, 1, "Disconnected");
            // A pause in which a loop still running would keep raising the count.
            Thread.Sleep(300);
            Press(sp, "socketPortsStopDataBtn");
            Assert.Equal("286", Cell(sp, 0, 4));    // the one block tried, not one for each pass of a spinning loop
        }

        [Fact]
        public void DialogHandsBackFiveValuesARowAndRefusesABadAddress()
        {
            OpenTCPUDPPort dialog = null;
            string[] passed = null;
            Ui.WithDialog("Open TCP/UDP Port", OpenDialog, d =>
            {
                dialog = (OpenTCPUDPPort)d;
                // Count indexes 3 and 8 appear as "4" and "64" below.
                Fill(d, false, new[] { (Client, 47700, 47701, 3), (Udp, 47702, 47703, 8) });
                Ui.Get<TextBox[]>(d, "remoteIPTBox")[1].Text = "127.0.0.2";
                // Read before the bad address is typed into row 3.
                passed = dialog.PassValue.ToArray();
                Ui.Get<TextBox[]>(d, "remoteIPTBox")[3].Text = "bad";     // a None row is not looked at
            });
            // Five values per row for four rows, then "0" for the unchecked connect box; the None
            // rows keep their defaults.
            Assert.Equal(new[] { "TCP Client", "127.0.0.1", "47700", "47701", "4",
                                 "UDP", "127.0.0.2", "47702", "47703", "64",
                                 "None", "127.0.0.1", "7200", "7200", "1",
                                 "None", "127.0.0.1", "7300", "7300", "1", "0" }, passed);
            // Too few octets, an IPv6 address and an octet over 255.
            foreach (var bad in new[] { "127.0.0", "::1", "1.2.3.400" })
            {
                Ui.Do(() => Ui.Get<TextBox[]>(dialog, "remoteIPTBox")[1].Text = bad);
                Assert.Equal("Please enter an IPv4 address.", MessageFrom("IP Error", () => Ui.Get<Button>(dialog, "openTCPUDPPortOkButton").PerformClick()));
                // After each refusal the dialog stays open with no result.
                Assert.True(Ui.Run(() => dialog.Visible && dialog.DialogResult == DialogResult.None));
            }
            Ui.Do(() => Ui.Get<Button>(dialog, "openTCPUDPPortCancelButton").PerformClick());
            Ui.WaitUntil(() => !dialog.Visible, "the dialog to close");
            // The menu item is enabled again after Cancel.
            Assert.True(Ui.Run(() => Ui.Get<ToolStripMenuItem>(Ui.Main, "tCPUDPPortToolStripMenuItem").Enabled));
        }

        [Fact]
        public void TheSendWindowRefusesABadHexValue()
        {
            var peer = Peer(new UdpClient(new IPEndPoint(Lo, 47810)));
            var sp = Open(true, (Udp, 47800, 47810, 1));
            WaitCell(sp, 0, 1, "Connected");
            Press(sp, "socketPortsSendDataBtn");
            var send = Ui.WaitForm("Socket Send Format");
            Check(send, "autoSendChkBox", false);
            Check(send, "hexModeChkbox", true);
            // A non-hex digit, a space between pairs, and an empty value.
            foreach (var bad in new[] { "4G", "41 42", "" })
            {
                Write(send, "data0TBox", bad);
                Assert.Equal("Please enter a HEX Value.", MessageFrom("HEX Error", () => Ui.Get<Button>(send, "dataFormatSaveBtn").PerformClick()));
            }
            // No refused value reached the peer or the sent count.
            Assert.Equal(0, peer.Available);
            Assert.Equal("0", Cell(sp, 0, 4));
        }
    }
}
