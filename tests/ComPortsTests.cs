/*
 * Drives the COM Ports window through the main form's menu on two linked ports, A and B, where
 * what one port writes arrives at the other. Each test opens its ports with Open, acts through the
 * window's handlers and checks the grid: column 1 holds the state, 2 the settings, 3 to 7 the RTS,
 * DTR, CTS, DSR and DCD images, 9 the bytes sent, 10 the bytes received and 11 the running time.
 * The counters are also read from ComPorts' static lists, indexed by row. Dispose closes the
 * window and waits until the main form drops it.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TestView3._0;
using Xunit;

namespace TestView.Tests
{
    /// <summary>
    /// The COM Ports window as Form1 opens it, on the stand-in pair /dev/ttyS90 and /dev/ttyS91
    /// (a null-modem cable, each port's CTS following its RTS and DSR and DCD its DTR).
    /// </summary>
    public class ComPortsTests : IDisposable
    {
        private const string A = "/dev/ttyS90", B = "/dev/ttyS91";

        private ComPorts ports;

        private DataGridView Grid => Ui.Get<DataGridView>(ports, "dataGridView1");

        private object Cell(int row, int column) => Ui.Run(() => Grid.Rows[row].Cells[column].Value);

        /// <summary>
        /// A name not in the list gives IndexOf -1, which SetSelected rejects with an exception, so
        /// the test fails here; parity is a combo index, 1 being Odd as the Setup test shows.
        /// </summary>
        private static void Pick(Form dialog, string[] names, string baudrate, int parity = 0, bool connect = true)
        {
            var list = Ui.Get<ListBox>(dialog, "comportListBox");
            list.ClearSelected();
            foreach (var name in names)
                list.SetSelected(list.Items.IndexOf(name), true);
            Ui.Get<ComboBox>(dialog, "baudRateCBox").SelectedItem = baudrate;
            Ui.Get<ComboBox>(dialog, "parityCBox").SelectedIndex = parity;
            Ui.Get<CheckBox>(dialog, "connectChkBox").Checked = connect;
            Ui.Get<Button>(dialog, "openComPortOkButton").PerformClick();
        }

        private void Open(string[] names, string baudrate = "19200", int parity = 0, bool connect = true)
        {
            Ui.WithDialog("Open COM Port", () => Ui.Click(Ui.Main, "cOMPortToolStripMenuItem_Click"), d => Pick(d, names, baudrate, parity, connect));
            // The window is taken only once visible; with connect set, every row must then read
            // Open before the test goes on.
            Ui.WaitUntil(() => Ui.Main.comPorts != null && Ui.Main.comPorts.Visible, "COM Ports window");
            ports = Ui.Main.comPorts;
            if (connect)
                for (int i = 0; i < names.Length; i++)
                {
                    int row = i;
                    Ui.WaitUntil(() => "Open".Equals(Grid.Rows[row].Cells[1].Value), "port open");
                }
        }

        private ulong Count(int row, int column) => Convert.ToUInt64(Cell(row, column));

        private void Select(params int[] rows) => Ui.Do(() =>
        {
            Grid.ClearSelection();
            foreach (var row in rows)
                Grid.Rows[row].Selected = true;
        });

        private void WaitCount(int row, int column, ulong count) =>
            Ui.WaitUntil(() => count.Equals(Grid.Rows[row].Cells[column].Value), $"row {row} column {column} = {count}");

        /// <summary>
        /// Waits 300 ms for bytes already on the way, then requires the count to stay the same over
        /// the next 300 ms.
        /// </summary>
        private static void AssertNothingMoreArrives(int row)
        {
            System.Threading.Thread.Sleep(300);
            var count = ComPorts.receiveCountList[row];
            System.Threading.Thread.Sleep(300);
            Assert.Equal(count, ComPorts.receiveCountList[row]);
        }

        private TerminalForm Terminal(int index) => Ui.Main.terminalFormList[index];

        private static string TerminalText(TerminalForm terminal) => Ui.Run(() => Ui.Get<TextBox>(terminal, "terminalTextBox").Text);

        private static void Type(TerminalForm terminal, string text)
        {
            foreach (var c in text)
                Ui.Call(terminal, "terminalTextBox_KeyPress", null, new KeyPressEventArgs(c));
        }

        public void Dispose()
        {
            Ui.CloseAll(ports);
            Ui.WaitUntil(() => Ui.Main.comPorts == null, "COM Ports closed");
        }

        [Fact]
        public void OpenDialogOpensRowsConnectsAndStoresTheBaudrate()
        {
            Open(new[] { A, B });
            // Settings read baud/parity/data bits/stop bits, and the baud rate is stored on the
            // second line of the ini file.
            Assert.Equal(new object[] { A, "19200/None/8/One" }, new[] { Cell(0, 0), Cell(0, 2) });
            Assert.Equal("19200", File.ReadAllLines(Ui.IniPath)[1]);
            Image on = Ui.Get<Image>(ports, "onbtn"), onr = Ui.Get<Image>(ports, "onrbtn");
            // Row 1, columns 3 to 7: RTS and DTR show the on image, CTS, DSR and DCD the onr
            // image.
            Assert.Equal(new[] { on, on, onr, onr, onr }, Enumerable.Range(3, 5).Select(c => Cell(1, c)));
            var time = Cell(0, 11);
            // Column 11 must change within the 3000 limit, showing the run time is refreshed.
            Ui.WaitUntil(() => !Equals(time, Grid.Rows[0].Cells[11].Value), "run time ticking", 3000);

            Ui.Click(ports, "comPortsDisconnectBtn_Click");
            Ui.WaitUntil(() => "Closed".Equals(Grid.Rows[0].Cells[1].Value) && "Closed".Equals(Grid.Rows[1].Cells[1].Value), "closed");
        }

        [Fact]
        public void APortThatCannotOpenShowsConnErr()
        {
            // a port name that is no serial device: Open fails on it
            System.Diagnostics.Process.Start("ln", "-sf /dev/null /dev/ttyS92").WaitForExit();
            try
            {
                // Opened without connecting, so the failure comes from the Connect button; the
                // finally removes the link even when the wait fails.
                Open(new[] { "/dev/ttyS92" }, connect: false);
                Ui.Click(ports, "comPortsConnectBtn_Click");
                Ui.WaitUntil(() => "Conn Err".Equals(Grid.Rows[0].Cells[1].Value), "Conn Err");
            }
            finally
            {
                File.Delete("/dev/ttyS92");
            }
        }

        [Fact]
        public void TerminalsSendTypedKeysAndMacrosAndShowWhatArrives()
        {
            Open(new[] { A, B });
            Ui.Click(ports, "comPortsTerminalBtn_Click");
            Assert.Equal(new[] { A, B }, new[] { Terminal(0).Text, Terminal(1).Text });

            // Three bytes typed on B: row 1 sent 3 and row 0 received 3.
            Type(Terminal(1), "hi\r");
            WaitCount(0, 10, 3);
            WaitCount(1, 9, 3);
            Ui.WaitUntil(() => TerminalText(Terminal(0)).StartsWith("hi"), "typed text on the other port");

            var macro = Ui.Main.MacroValue[0];
            Ui.Call(Terminal(1), "terminalTextBox_KeyDown", null, new KeyEventArgs(Keys.F1));
            // The F1 macro adds its length to the 3 bytes row 0 already received; its text is
            // trimmed before the Contains check.
            WaitCount(0, 10, 3 + (ulong)macro.Length);
            Ui.WaitUntil(() => TerminalText(Terminal(0)).Contains(Encoding.ASCII.GetString(macro).Trim()), "macro 1 on the other port");

            Ui.Do(() => Ui.Get<CheckBox>(ports, "SerialShowHexChkBox").Checked = true);
            Type(Terminal(0), "AB");
            // With hex display on, "AB" arrives on the other terminal as 41 42 and a newline.
            Ui.WaitUntil(() => TerminalText(Terminal(1)).EndsWith("41 42\n"), "hex on the other port");

            // with every terminal open, the button closes them
            Ui.Click(ports, "comPortsTerminalBtn_Click");
            Assert.True(Terminal(0).IsDisposed && Terminal(1).IsDisposed);
        }

        [Fact]
        public void SendWindowSendsTextHexAndTheTestPatternUntilStop()
        {
            Open(new[] { A, B });
            Ui.Click(ports, "comPortsSendDataBtn_Click");
            var send = ports.sendFormat;
            // The Send Format save button starts each send below.
            Action start = () => Ui.Click(send, "dataFormatSaveBtn_Click");
            Ui.Do(() =>
            {
                Ui.Get<CheckBox>(send, "autoSendChkBox").Checked = false;
                Ui.Get<RichTextBox>(send, "data0TBox").Text = "ping";
            });
            start();
            // Both ports send "ping", so each row receives 4.
            WaitCount(0, 10, 4);
            WaitCount(1, 10, 4);

            Ui.Do(() =>
            {
                Ui.Get<CheckBox>(send, "hexModeChkbox").Checked = true;
                Ui.Get<RichTextBox>(send, "data0TBox").Text = "414243";
                Ui.Get<CheckBox>(send, "LF0ChkBox").Checked = true;
            });
            start();
            // Hex 414243 is 3 bytes and the LF box adds one, so the counts go from 4 to 8.
            WaitCount(0, 10, 8);
            Assert.Equal(8UL, ComPorts.sendCountList[1]);

            Ui.Do(() => Ui.Get<RichTextBox>(send, "data0TBox").Text = "zz");
            // Posted to the UI thread so the modal HEX Error box does not hold up the test thread,
            // which waits for it and closes it.
            Ui.Main.BeginInvoke(start);
            var box = Ui.WaitForm("HEX Error");
            Assert.Equal("Please enter a HEX Value.", Ui.Get<string>(box, "msgbox_text"));
            Ui.Do(box.Close);

            Ui.Do(() => Ui.Get<CheckBox>(send, "autoSendChkBox").Checked = true);
            start();
            // With auto send on, the test pattern runs until Stop; passing 1000 received bytes
            // shows it is flowing.
            Ui.WaitUntil(() => ComPorts.receiveCountList[0] > 1000, "the test pattern");
            Ui.Click(ports, "comPortsStopDataBtn_Click");
            AssertNothingMoreArrives(0);
        }

        [Fact]
        public void RowMenuActsOnTheSelectedRowsOnly()
        {
            Open(new[] { A, B });
            Select(0);
            // With only row 0 selected, Close leaves row 1 open.
            Ui.Click(ports, "PortCloseClickevent");
            Assert.Equal(new object[] { "Closed", "Open" }, new[] { Cell(0, 1), Cell(1, 1) });
            Ui.Click(ports, "PortOpenClickevent");
            Ui.WaitUntil(() => "Open".Equals(Grid.Rows[0].Cells[1].Value), "row 0 open again");

            // A terminal built directly on row 0's port at index 0, so its bytes count against row
            // 0.
            Type(Ui.Run(() => new TerminalForm(Ui.Main, Ui.Get<SerialPort[]>(ports, "serialPortList")[0], 0)), "xyz");
            WaitCount(1, 10, 3);
            WaitCount(0, 9, 3);
            Select(1);
            Ui.Click(ports, "PortClearClickevent");
            // Clear on row 1 zeroes row 1 only: row 0 keeps its 3 sent bytes.
            Assert.Equal(new[] { 3UL, 0UL }, new[] { Count(0, 9), Count(1, 10) });

            // Send from the row menu: the test pattern goes out of row 0 only, until Stop
            Select(0);
            Ui.WithDialog("Send Format", () => Ui.Click(ports, "PortSendClickevent"), d => Ui.Click(d, "dataFormatSaveBtn_Click"));
            Ui.WaitUntil(() => ComPorts.receiveCountList[1] > 100, "the test pattern on row 1");
            // Row 1 sends nothing, so the pattern comes from row 0 alone.
            Assert.Equal(0UL, ComPorts.sendCountList[1]);
            Ui.Click(ports, "PortStopClickevent");
            AssertNothingMoreArrives(1);
        }

        [Fact]
        public void SetupAppliesToEveryPortAndTheRowSetupShowsOddParity()
        {
            Open(new[] { A, B });
            Ui.WithDialog("Setup", () => Ui.Click(ports, "comPortsSetupBtn_Click"), d =>
            {
                Ui.Get<ComboBox>(d, "baudRateCBox").SelectedItem = "57600";
                Ui.Get<Button>(d, "openComPortOkButton").PerformClick();
            });
            // Setup from the toolbar applies to both ports, checked on the first two entries of
            // serialPortList, and rewrites the stored baud rate.
            Ui.WaitUntil(() => Ui.Get<SerialPort[]>(ports, "serialPortList").Take(2).All(p => p.BaudRate == 57600), "new baudrate on every port");
            Assert.Equal("57600", File.ReadAllLines(Ui.IniPath)[1]);
            Ui.CloseAll(ports);
            Ui.WaitUntil(() => Ui.Main.comPorts == null, "COM Ports closed");

            // a pty drops parity, so the Odd port is only looked at, not reconfigured
            Open(new[] { A }, parity: 1, connect: false);
            // Parity index 1 shows as Odd in the settings column.
            Assert.Equal("19200/Odd/8/One", Cell(0, 2));
            Select(0);
            Ui.WithDialog("Setup", () => Ui.Click(ports, "PortSetupClickevent"), d =>
            {
                Assert.Equal("odd", Ui.Get<ComboBox>(d, "parityCBox").Text);
                // The row Setup dialog holds the parity as the index string "1" in PassValue[2].
                Assert.Equal("1", ((Setup)d).PassValue[2]);
                d.Close();
            });
        }

        [Fact]
        public void RtsAndDtrCellsToggleTheLinesThatCtsDsrAndDcdFollow()
        {
            Open(new[] { A, B });
            Image off = Ui.Get<Image>(ports, "offbtn"), offr = Ui.Get<Image>(ports, "offrbtn");
            // Column 3 is RTS of row 0; turning it off shows offbtn there, and CTS of the same row
            // (column 5) follows to offrbtn.
            Ui.Call(ports, "datagridviewcell_Click", Grid, new DataGridViewCellEventArgs(3, 0));
            Assert.Equal(off, Cell(0, 3));
            Ui.WaitUntil(() => Grid.Rows[0].Cells[5].Value == offr, "CTS off");
            Ui.Call(ports, "datagridviewcell_Click", Grid, new DataGridViewCellEventArgs(4, 0));
            // Turning DTR off drops both DSR and DCD of row 0, while row 1's CTS stays on.
            Ui.WaitUntil(() => Grid.Rows[0].Cells[6].Value == offr && Grid.Rows[0].Cells[7].Value == offr, "DSR and DCD off");
            Assert.Equal(Ui.Get<Image>(ports, "onrbtn"), Cell(1, 5));
        }

        [Fact]
        public void AddPortAddsRowsAndClearZeroesTheCounters()
        {
            Open(new[] { A });
            // A is already open, so picking A and B yields just one new row, B.
            Ui.WithDialog("Open COM Port", () => Ui.Click(ports, "comPortsAddPortBtn_Click"), d => Pick(d, new[] { A, B }, "19200"));
            Ui.WaitUntil(() => Grid.Rows.Count == 2 && "Open".Equals(Grid.Rows[1].Cells[1].Value), "added row open");
            Assert.Equal(B, Cell(1, 0));

            Type(Ui.Run(() => new TerminalForm(Ui.Main, Ui.Get<SerialPort[]>(ports, "serialPortList")[1], 1)), "12");
            // Two bytes from B's port arrive at row 0; Clear then zeroes sent and received counts
            // of both rows, new ulong[4] being four zeros.
            WaitCount(0, 10, 2);
            Ui.Click(ports, "comPortsClearBtn_Click");
            Assert.Equal(new ulong[4], new[] { Count(0, 9), Count(0, 10), Count(1, 9), Count(1, 10) });
        }
    }
}
