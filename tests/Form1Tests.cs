/*
 * Drives the main window's menu handlers through the Ui helper and checks what they visibly do.
 * The Macro dialog is traced through init.ini and into the decoded MacroValue bytes. The tests
 * also cover startup loading of that file, the terminal font, Tile, Close Terminal and Close All,
 * About and Help. All tests share the one main window Ui.Main, so each saves what it changes
 * (init.ini text, LastBaudrate, MacroValue) and puts it back in finally, or closes its child
 * windows with CloseAllChildren. OpenSocketTerminals gives terminals with no traffic, and Start
 * builds a second Form1 so its Load can be watched reading init.ini.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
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
    /// <summary>The menus of the main window: Setting, Windows and About.</summary>
    public class Form1Tests
    {
        /// <summary>
        /// Shorthand for the shared main window; anything a test changes on it stays for later
        /// tests unless undone.
        /// </summary>
        private static Form1 F => Ui.Main;

        /// <summary>
        /// Matches on caption across every open form, so it can wait for a dialog to be gone
        /// without holding the form object.
        /// </summary>
        private static bool IsOpen(string title) => Application.OpenForms.Cast<Form>().Any(f => f.Text == title);

        /// <summary>
        /// Port > TCP/UDP Port with one UDP row of the given count, not connected (the port window's
        /// timer threads stay off), and a terminal for each row as its Terminal button opens them.
        /// </summary>
        private static (SocketPorts, SocketTerminalForm[]) OpenSocketTerminals(int count)
        {
            // The dialog's row controls are arrays and only row 0 is filled, so other rows keep
            // their defaults; unchecking connect leaves the sockets unopened.
            Ui.WithDialog("Open TCP/UDP Port", () => Ui.Click(F, "tCPUDPPortToolStripMenuItem_Click"), d =>
            {
                Ui.Get<ComboBox[]>(d, "typeCBox")[0].SelectedItem = "UDP";
                Ui.Get<ComboBox[]>(d, "countCBox")[0].SelectedItem = count + " Ports";
                Ui.Get<CheckBox>(d, "connectChkBox").Checked = false;
                Ui.Get<Button>(d, "openTCPUDPPortOkButton").PerformClick();
            });
            // Polls until Form1.socketPorts is a live, visible window instead of reading the field
            // straight after the click.
            Ui.WaitUntil(() => F.socketPorts != null && !F.socketPorts.IsDisposed && F.socketPorts.Visible, "Socket Ports");
            var ports = Ui.Run(() => F.socketPorts);
            for (int i = 0; i < count; i++)
                Ui.Call(ports, "TerminalFormOpen", i);
            return (ports, Ui.Run(() => F.socketTerminalFormList.Take(count).ToArray()));
        }

        /// <summary>
        /// A second main window, started as Program.Main starts one; fails on what its Load throws,
        /// which Mono hands to the UI thread's ThreadException, not to Show.
        /// </summary>
        private static Form1 Start()
        {
            // Set by the handler on the UI thread and read after Ui.Run has returned.
            Exception error = null;
            ThreadExceptionEventHandler failed = (s, e) => error = e.Exception;
            var form = Ui.Run(() =>
            {
                var f = new Form1();
                // Attached only around Show, so just an exception raised while the form loads is
                // caught; the finally detaches it even if Show throws, keeping it off later tests.
                Application.ThreadException += failed;
                try { f.Show(); } finally { Application.ThreadException -= failed; }
                return f;
            });
            Assert.Null(error);
            return form;
        }

        /// <summary>
        /// Close All, then a poll until the main window has no MDI children left.
        /// </summary>
        private static void CloseAllChildren()
        {
            Ui.Click(F, "closeAllToolStripMenuItem_Click");
            Ui.WaitUntil(() => F.MdiChildren.Length == 0, "every child window to close");
            // If the field still points at a disposed port window it is nulled, so the next test
            // starts with no port window recorded.
            Ui.Do(() => { if (F.socketPorts != null && F.socketPorts.IsDisposed) F.socketPorts = null; });
        }

        [Fact]
        public void MacroDialogOkWritesInitIniAndTheFKeysSendIt_CancelChangesNothing()
        {
            // Keeps init.ini's text (null when absent), the baud rate and a copy of the macros,
            // all put back in finally.
            var (ini, baud, saved) = (File.Exists(Ui.IniPath) ? File.ReadAllText(Ui.IniPath) : null, Ui.Run(() => F.LastBaudrate), Ui.Run(() => F.MacroValue.ToList()));
            // The layout the dialog reads: section lines, the baud line, then twelve macro lines,
            // macro 1 set and the eleven trailing newlines leaving macros 2 to 12 empty.
            File.WriteAllText(Ui.IniPath, " [Serial]\n9600\n [Macro]\nTest<20>Data<0d><0a>\n" + new string('\n', 11));
            // Differs from the file's 9600, so the file check below shows OK writes the current
            // LastBaudrate rather than copying the old line.
            Ui.Do(() => F.LastBaudrate = 19200);
            try
            {
                Ui.WithDialog("Macro", () => Ui.Click(F, "macroToolStripMenuItem_Click"), d =>
                {
                    // One label per function key, F1 through F12.
                    Assert.Equal(Enumerable.Range(1, 12).Select(i => "F" + i), Ui.Get<Label[]>(d, "macroLabel").Select(l => l.Text));
                    var boxes = Ui.Get<TextBox[]>(d, "macroTBox");
                    Assert.Equal("Test<20>Data<0d><0a>", boxes[0].Text);
                    boxes[0].Text = "AT<0d>";
                    // "<zz>" is not a hex pair; the reload shows it dropped while "<41>" becomes
                    // 'A'.
                    boxes[1].Text = "<zz>ok<41>";
                    // Uppercase hex digits are accepted too: "<0A>" becomes a line feed.
                    boxes[11].Text = "end<0A>";
                    Ui.Get<Button>(d, "macroOkButton").PerformClick();
                });
                // Waits for the reload, seen when macro 12 becomes the four bytes "end\n".
                Ui.WaitUntil(() => F.MacroValue.Count == 12 && F.MacroValue[11].Length == 4, "MacroValue to reload");
                // The file keeps each box's text as typed, escapes included, with the baud line
                // now 19200 and unused macros empty; only MacroValue holds decoded bytes.
                Assert.Equal(new[] { " [Serial]", "19200", " [Macro]", "AT<0d>", "<zz>ok<41>" }.Concat(Enumerable.Repeat("", 9)).Concat(new[] { "end<0A>" }),
                    File.ReadAllLines(Ui.IniPath));
                var macros = Ui.Run(() => F.MacroValue.ToArray());
                // "<0d>" is byte 13, so "AT<0d>" gives the three bytes "AT\r", "<zz>ok<41>" gives
                // "okA", and an empty box gives no bytes.
                Assert.Equal(new[] { "AT\r", "okA", "" }, macros.Take(3).Select(Encoding.ASCII.GetString));
                Assert.Equal("end\n", Encoding.ASCII.GetString(macros[11]));

                // F1 in a terminal sends the new macro 1
                using (var receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    // Bounds the wait so a missing datagram fails the test instead of hanging it.
                    receiver.Client.ReceiveTimeout = 5000;
                    // A terminal built straight on a UDP socket whose remote port is the
                    // receiver's ephemeral port, so anything it sends reaches the receiver.
                    var terminal = Ui.Run(() => new SocketTerminalForm(F, socket, 0, "UDP_test", "127.0.0.1", ((IPEndPoint)receiver.Client.LocalEndPoint).Port));
                    // The key handler is private on the base TerminalForm, so it is found there by
                    // reflection and run with a null sender and F1.
                    var keyDown = typeof(TerminalForm).GetMethod("terminalTextBox_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
                    Ui.Do(() => keyDown.Invoke(terminal, new object[] { null, new KeyEventArgs(Keys.F1) }));
                    IPEndPoint from = null;
                    // Exactly macro 1's decoded bytes arrive, so F1 sends MacroValue[0] as
                    // reloaded after OK.
                    Assert.Equal("AT\r", Encoding.ASCII.GetString(receiver.Receive(ref from)));
                    Ui.Do(terminal.Dispose);
                }

                // Byte snapshot so Cancel can be shown to write nothing.
                var before = File.ReadAllBytes(Ui.IniPath);
                Ui.WithDialog("Macro", () => Ui.Click(F, "macroToolStripMenuItem_Click"), d =>
                {
                    Ui.Get<TextBox[]>(d, "macroTBox")[0].Text = "changed";
                    Ui.Get<Button>(d, "macroCancelButton").PerformClick();
                });
                Ui.WaitUntil(() => !IsOpen("Macro"), "Macro to close");
                Assert.Equal(before, File.ReadAllBytes(Ui.IniPath));
                // MacroValue also still holds the macro saved by OK, not the text typed before
                // Cancel.
                Assert.Equal("AT\r", Ui.Run(() => Encoding.ASCII.GetString(F.MacroValue[0])));
            }
            finally
            {
                // Restored in place on the UI thread, so the list object Form1 holds stays the
                // same one.
                Ui.Do(() => { F.LastBaudrate = baud; F.MacroValue.Clear(); F.MacroValue.AddRange(saved); });
                // When no file existed before, the one written by this test is left as it is.
                if (ini != null) File.WriteAllText(Ui.IniPath, ini);
            }
        }

        [Fact]
        public void AMacroWithAnOpenBracketUnclosedLoadsAtStartAndAfterTheMacroDialog()
        {
            var (ini, saved) = (File.Exists(Ui.IniPath) ? File.ReadAllText(Ui.IniPath) : null, Ui.Run(() => F.MacroValue.ToList()));
            // Macro 1 "AT<0d" has no closing bracket.
            var text = " [Serial]\n9600\n [Macro]\nAT<0d\n" + new string('\n', 11);
            File.WriteAllText(Ui.IniPath, text);
            Form1 form = null;
            try
            {
                form = Start();
                // Starting leaves the file untouched, so this unclosed bracket does not count as a
                // read failure, unlike the overlong macro in the next test.
                Assert.Equal(text, File.ReadAllText(Ui.IniPath));
                // The unclosed "<0d" at the end of the line still decodes to byte 13.
                Assert.Equal("AT\r", Encoding.ASCII.GetString(form.MacroValue[0]));

                Form dialog = null;
                // The dialog is opened from the shared main window F; its MacroValue is checked
                // below.
                Ui.WithDialog("Macro", () => Ui.Click(F, "macroToolStripMenuItem_Click"), d =>
                {
                    dialog = d;
                    Ui.Get<TextBox[]>(d, "macroTBox")[1].Text = "ok<41";
                    Ui.Get<Button>(d, "macroOkButton").PerformClick();
                });
                // Polls the captured dialog object itself for disposal before MacroValue is read.
                Ui.WaitUntil(() => dialog.IsDisposed, "Macro to close");
                // Through the OK path, "ok<41" also decodes despite the missing bracket.
                Assert.Equal(new[] { "AT\r", "okA" }, Ui.Run(() => F.MacroValue.Take(2).Select(Encoding.ASCII.GetString).ToArray()));
            }
            finally
            {
                // Closes the second window even when an assertion failed; form is still null if
                // Start threw.
                Ui.CloseAll(form);
                Ui.Do(() => { F.MacroValue.Clear(); F.MacroValue.AddRange(saved); });
                if (ini != null) File.WriteAllText(Ui.IniPath, ini);
            }
        }

        [Fact]
        public void AnInitIniThatFailsWhileReadingIsWrittenAnewWithTheDefaultsAtStart()
        {
            var ini = Ui.Run(() => File.Exists(Ui.IniPath) ? File.ReadAllText(Ui.IniPath) : null); // the main window has started on the usual init.ini
            // a macro longer than the 1024 bytes GetMacroValue makes room for throws while reading
            File.WriteAllText(Ui.IniPath, " [Serial]\n9600\n [Macro]\n" + new string('x', 1100) + "\n" + new string('\n', 11));
            Form1 form = null;
            try
            {
                form = Start();
                // After the failed read the file holds the defaults: baud 9600, macro 1
                // "Test<20>Data<0d><0a>", eleven empty lines.
                Assert.Equal(new[] { " [Serial]", "9600", " [Macro]", "Test<20>Data<0d><0a>" }.Concat(Enumerable.Repeat("", 11)), File.ReadAllLines(Ui.IniPath));
                // "<20>" is a space and "<0d><0a>" is CR LF.
                Assert.Equal("Test Data\r\n", Encoding.ASCII.GetString(form.MacroValue[0]));
            }
            finally
            {
                Ui.CloseAll(form);
                if (ini != null) File.WriteAllText(Ui.IniPath, ini);
            }
        }

        [Fact]
        public void FontForTerminalAppliesToEverySerialAndSocketTerminal()
        {
            // Two UDP terminals, not connected.
            var (_, sockets) = OpenSocketTerminals(2);
            var serial = Ui.Run(() =>
            {
                // A serial terminal on a port that is never opened here, put by hand in slot 0 of
                // terminalFormList so the font menu reaches it.
                var t = new TerminalForm(F, new SerialPort("COM9"), 0) { MdiParent = F };
                t.Show();
                return F.terminalFormList[0] = t;
            });
            FontDialog dialog = null;
            Ui.WithDialog("Font", () => Ui.Click(F, "FontForTerminalToolStripMenuItem_Click"), d =>
            {
                // The dialog form holds its FontDialog in a field named owner, read by reflection
                // so the chosen font and colour can be compared.
                dialog = Ui.Get<FontDialog>(d, "owner");
                var lists = d.Controls.OfType<ListBox>().ToArray();
                lists.Single(l => l.Items.Contains("Bold")).SelectedItem = "Bold";
                lists.Single(l => l.Items.Contains("14")).SelectedItem = "14";
                // Picks the one combo box inside a group box; index 11 is a colour the check below
                // requires not to be white.
                d.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<ComboBox>()).Single().SelectedIndex = 11;
                d.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            });
            try
            {
                // Waits for the picked size 14 to show on the serial terminal.
                Ui.WaitUntil(() => serial.TerminalFont.Size == 14, "the font to apply");
                Ui.Do(() =>
                {
                    Assert.True(dialog.Font.Bold, dialog.Font.ToString());
                    Assert.NotEqual(System.Drawing.Color.White.ToArgb(), dialog.Color.ToArgb());
                    // Socket terminals are viewed as TerminalForm so one loop checks all three
                    // against the dialog's font and colour.
                    foreach (var t in sockets.Cast<TerminalForm>().Append(serial))
                    {
                        Assert.Equal(dialog.Font, t.TerminalFont);
                        Assert.Equal(dialog.Color, t.TerminalFontColor);
                    }
                });
            }
            finally
            {
                // The serial terminal was added by hand, so it is closed and its slot cleared
                // before Close All.
                Ui.Do(() => { serial.Close(); F.terminalFormList[0] = null; });
                CloseAllChildren();
            }
        }

        [Fact]
        public void TileLaysThePortWindowThenFourTerminalsTwoByTwoBelowIt()
        {
            var (ports, terminals) = OpenSocketTerminals(4);
            Ui.Click(F, "tileToolStripMenuItem_Click");
            Ui.Do(() =>
            {
                // Tile places the port window at the top left.
                Assert.Equal(new System.Drawing.Point(0, 0), ports.Location);
                var bounds = terminals.Select(x => x.Bounds).ToArray();
                // Every terminal gets the first one's size.
                Assert.All(bounds, b => Assert.Equal(bounds[0].Size, b.Size));
                // Two columns: terminals 0 and 2 at x = 0, terminals 1 and 3 starting where
                // terminal 0 ends.
                Assert.Equal(new[] { 0, bounds[0].Right, 0, bounds[0].Right }, bounds.Select(b => b.Left));
                // The first row starts under the port window, the second under the first terminal.
                Assert.Equal(new[] { ports.Height, ports.Height, bounds[0].Bottom, bounds[0].Bottom }, bounds.Select(b => b.Top));
                // The right column still fits inside the main window's client area.
                Assert.True(bounds[3].Right <= F.ClientSize.Width, bounds[3] + " in " + F.ClientSize);
            });
            CloseAllChildren();
        }

        [Fact]
        public void CloseTerminalClosesTheTerminalsAndCloseAllEveryChildWindow()
        {
            var (ports, terminals) = OpenSocketTerminals(2);
            // Opens the FileSend and FileReceive windows, which Close Terminal must leave open.
            Ui.Click(F, "fileSendToolStripMenuItem_Click");
            Ui.Click(F, "fileReceiveToolStripMenuItem_Click");
            Ui.Click(F, "closeTerminalToolStripMenuItem_Click");
            Ui.WaitUntil(() => terminals.All(t => t.IsDisposed), "the terminals to close");
            // Only the non-terminal children remain, sorted by caption for a fixed order.
            Assert.Equal(new[] { "FileReceive", "FileSend", "Socket Ports" }, Ui.Run(() => F.MdiChildren.Select(f => f.Text).OrderBy(s => s).ToArray()));
            CloseAllChildren();
            // Close All took the port window with the other children.
            Assert.True(Ui.Run(() => ports.IsDisposed));
        }

        [Fact]
        public void AboutShowsNameAndVersion_HelpHandsTheAddressToTheBrowser()
        {
            Ui.WithDialog("About", () => Ui.Click(F, "aboutToolStripMenuItem1_Click"), d =>
            {
                Assert.Equal("TestView 3", Ui.Get<Label>(d, "nameLabel").Text);
                // "Version" then a number with at least one dotted part after it.
                Assert.Matches(@"^Version \d+(\.\d+)+$", Ui.Get<Label>(d, "versionLabel").Text);
                Ui.Get<Button>(d, "okButton").PerformClick();
            });
            Ui.WaitUntil(() => !IsOpen("About"), "About to close");

            // An executable copy of the stubs browser script is placed at a relative path shaped
            // like Help's address; the test then waits for browser.log to record an open of that
            // address.
            Directory.CreateDirectory("https:");
            File.Copy("../../../../stubs/browser", "https:/www.vendor.example", true);
            Process.Start("chmod", "+x https:/www.vendor.example").WaitForExit();
            // Removes an older log so it cannot satisfy the wait.
            File.Delete("browser.log");
            Ui.Click(F, "helpToolStripMenuItem_Click");
            Ui.WaitUntil(() => File.Exists("browser.log") && File.ReadAllText("browser.log").Contains("open https://www.vendor.example"), "the browser stand-in");
        }
    }
}
