/*
 * Exercises the File Send and File Receive windows over YModem on two linked ports, COM1 and COM2.
 * One test pairs the two windows, one lets lrzsz's sb send, and the others play the sender by hand
 * through a SerialPort, writing blocks and reading the receiver's one-byte replies. Each test gets
 * its own temporary folder whose in subfolder is the default destination; Dispose closes both
 * windows and deletes the folder. Message waits for a result box, takes its text and closes it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TestView3._0;
using Xunit;

namespace TestView.Tests
{
    /// <summary>
    /// Transfer > File Send and File Receive as Form1 opens them, by YModem over the stand-in pair
    /// (COM1 and COM2 in the working folder).
    /// </summary>
    public class FileTransferTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test has a fresh folder and its own
        /// data.bin.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ymodem-" + Guid.NewGuid().ToString("N"));

        public FileTransferTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "in"));
        }

        public void Dispose()
        {
            Ui.CloseAll(Ui.Get<Form>(Ui.Main, "fileSendForm"), Ui.Get<Form>(Ui.Main, "fileReceiveForm"));
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Picks the port and connects; the button must read Disconnect before the form is used.
        /// </summary>
        private static T Open<T>(string handler, string field, string port) where T : Form
        {
            Ui.Click(Ui.Main, handler);
            var form = Ui.Get<T>(Ui.Main, field);
            Ui.Do(() => Ui.Get<ComboBox>(form, "comPortCBox").SelectedItem = port);
            Ui.Click(form, "connectBtn_Click");
            Assert.Equal("Disconnect", Ui.Run(() => Ui.Get<Button>(form, "connectBtn").Text));
            return form;
        }

        private FileReceive OpenReceive(string port = "COM2", string destination = null)
        {
            var receive = Open<FileReceive>("fileReceiveToolStripMenuItem_Click", "fileReceiveForm", port);
            // the destination as a user types it into the box
            Ui.Do(() => Ui.Get<TextBox>(receive, "filepathTBox").Text = destination ?? Path.Combine(folder, "in"));
            Ui.Click(receive, "receiveBtn_Click");
            return receive;
        }

        private static string Message(string caption)
        {
            var box = Ui.WaitForm(caption, 60000);
            var text = Ui.Get<string>(box, "msgbox_text");
            // on the thread that showed it (FileReceive shows its own from its reader thread), and
            // again while a close that came before its modal loop ran is lost
            for (int i = 0; i < 20 && Ui.Run(() => Application.OpenForms.Cast<Form>().Contains(box)); i++)
            {
                // Up to 20 tries 250 ms apart, about five seconds, after which the text is
                // returned anyway.
                box.Invoke((Action)box.Close);
                Thread.Sleep(250);
            }
            return text;
        }

        private string MakeFile(int size)
        {
            var data = new byte[size];
            // Seeded by size, so a given size always yields the same bytes; every file is named
            // data.bin, the name checked on the receiving side.
            new Random(size).NextBytes(data);
            var path = Path.Combine(folder, "data.bin");
            File.WriteAllBytes(path, data);
            return path;
        }

        [Fact]
        public void FileSendToFileReceiveDeliversTheFileByteForByte()
        {
            var path = MakeFile(3000);
            OpenReceive();
            var send = Open<FileSend>("fileSendToolStripMenuItem_Click", "fileSendForm", "COM1");
            Ui.Do(() => Ui.Get<TextBox>(send, "filepathTBox").Text = path);
            Ui.Click(send, "sendBtn_Click");
            // The receiver's box is awaited before the sender's.
            Assert.Equal("Receive Success!", Message("Success"));
            Assert.Equal("Send Success!", Message("Success"));
            Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(Path.Combine(folder, "in", "data.bin")));
            Assert.Equal("3000 Bytes", Ui.Run(() => Ui.Get<Label>(send, "sentByteLabel").Text));
        }

        [Fact]
        public void FileReceiveTakesWhatLrzszSbSends()
        {
            var path = MakeFile(1500);
            OpenReceive("COM1");
            // sb -k sends 1024-byte blocks through the device linked to COM1, and must exit within
            // 10 seconds after success.
            var sb = Process.Start(new ProcessStartInfo("sh", $"-c 'sb -k {path} < /dev/ttyS91 > /dev/ttyS91'") { UseShellExecute = false });
            Assert.Equal("Receive Success!", Message("Success"));
            Assert.True(sb.WaitForExit(10000));
            Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(Path.Combine(folder, "in", "data.bin")));
        }

        /// <summary>A YModem block as a sender writes it: SOH (128) or STX (1024), seq, ~seq, payload, CRC.</summary>
        private static void WriteBlock(SerialPort peer, int seq, byte[] payload)
        {
            var crc = new Crc16Ccitt(InitialCrcValue.Zeros).ComputeChecksumBytes(payload);
            // SOH for a 128-byte payload, STX otherwise; seq is cut to a byte and followed by
            // 255-seq (seq 1 then 254), and the CRC goes last.
            var block = new byte[] { (byte)(payload.Length == 128 ? 0x01 : 0x02), (byte)seq, (byte)(255 - seq) }.Concat(payload).Concat(crc).ToArray();
            peer.Write(block, 0, block.Length);
        }

        /// <summary>The receiver's answer, past the 'C's with which it asks for blocks.</summary>
        private static int ReadReply(SerialPort peer)
        {
            int b;
            // ReadByte throws TimeoutException after ReadTimeout, 10 seconds here, if no reply
            // comes.
            while ((b = peer.ReadByte()) == 'C') { }
            return b;
        }

        [Fact]
        public void ABlockSentAgainAfterItsAckWasLostIsWrittenOnce()
        {
            var data = File.ReadAllBytes(MakeFile(1500));
            OpenReceive("COM1");
            using (var peer = new SerialPort("COM2", 115200) { ReadTimeout = 10000 })
            {
                peer.Open();
                // Block 0 carries the name and size 1500; each accepted block is answered with
                // 0x06.
                WriteBlock(peer, 0, FileSend.BuildFirstBlock("data.bin", 1500));
                Assert.Equal(0x06, ReadReply(peer));
                WriteBlock(peer, 1, FileSend.BuildDataBlock(data, 0));
                Assert.Equal(0x06, ReadReply(peer));
                // Block 1 again, as if its ACK was lost: it is acknowledged once more, and the
                // final comparison shows it was not written twice.
                WriteBlock(peer, 1, FileSend.BuildDataBlock(data, 0));
                Assert.Equal(0x06, ReadReply(peer));
                // Offset 1024 holds the last 476 bytes padded to a full block; the file still ends
                // at the stated 1500 bytes.
                WriteBlock(peer, 2, FileSend.BuildDataBlock(data, 1024));
                Assert.Equal(0x06, ReadReply(peer));
                // The first EOT is answered with 0x15, the second with 0x06.
                peer.Write(new byte[] { 0x04 }, 0, 1);
                Assert.Equal(0x15, ReadReply(peer));
                peer.Write(new byte[] { 0x04 }, 0, 1);
                Assert.Equal(0x06, ReadReply(peer));
                // An empty block 0 ends the batch.
                WriteBlock(peer, 0, new byte[128]);
                Assert.Equal("Receive Success!", Message("Success"));
            }
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, "in", "data.bin")));
        }

        [Fact]
        public void ReceiveIntoAFolderThatIsNotThereCancelsAndSaysSo()
        {
            OpenReceive("COM1", Path.Combine(folder, "missing"));
            using (var peer = new SerialPort("COM2", 115200) { ReadTimeout = 10000 })
            {
                peer.Open();
                WriteBlock(peer, 0, FileSend.BuildFirstBlock("data.bin", 1500));
                // With no destination folder, the receiver answers the first block with 0x18 and
                // reports failure.
                Assert.Equal(0x18, ReadReply(peer));
                Assert.Equal("Receive Failed.", Message("Error"));
            }
        }

        [Fact]
        public void StopCancelsTheTransferWithCan()
        {
            var path = MakeFile(5000);
            var send = Open<FileSend>("fileSendToolStripMenuItem_Click", "fileSendForm", "COM1");
            using (var peer = new SerialPort("COM2", 115200) { ReadTimeout = 10000 })
            {
                peer.Open();
                Ui.Do(() => Ui.Get<TextBox>(send, "filepathTBox").Text = path);
                Ui.Click(send, "sendBtn_Click");
                // as a receiver asks: again each second until the sender answers (it drops what came before it starts)
                for (int i = 0; i < 10 && peer.BytesToRead == 0; i++) { peer.Write("C"); Thread.Sleep(1000); }
                // 133 bytes: SOH, seq 0, 0xFF, 128 payload bytes and two CRC bytes.
                var block = new byte[133];
                for (int n = 0; n < block.Length; n += peer.Read(block, n, block.Length - n)) { }
                Assert.Equal(new byte[] { 0x01, 0x00, 0xFF }, block.Take(3));
                // Clicking the button mid-transfer stops it: the sender shows Send Failed. and
                // writes 0x18.
                Ui.Click(send, "sendBtn_Click");
                Assert.Equal("Send Failed.", Message("Error"));
                Assert.Equal(0x18, peer.ReadByte());
            }
        }

        [Fact]
        public void SendWithoutAFileAndReceiveWithoutAFolderAreRefused()
        {
            var send = Open<FileSend>("fileSendToolStripMenuItem_Click", "fileSendForm", "COM1");
            // Posted so the modal No file path. box does not block the test thread; the Send
            // button keeps its text afterwards.
            Ui.Main.BeginInvoke((Action)(() => Ui.Click(send, "sendBtn_Click")));
            Assert.Equal("No file path.", Message("Error"));
            Assert.Equal("Send", Ui.Run(() => Ui.Get<Button>(send, "sendBtn").Text));

            var receive = Open<FileReceive>("fileReceiveToolStripMenuItem_Click", "fileReceiveForm", "COM2");
            Ui.Main.BeginInvoke((Action)(() => Ui.Click(receive, "receiveBtn_Click")));
            Assert.Equal("No file path.", Message("Error"));
        }

        [Fact]
        public void BlocksAreLaidOutPaddedAndCheckedAsYModemWants()
        {
            var first = FileSend.BuildFirstBlock("a.txt", 3000);
            Assert.Equal(128, first.Length);
            // Name, NUL, size in decimal, NUL, then zero fill to 128 bytes.
            Assert.Equal("a.txt\03000\0", System.Text.Encoding.ASCII.GetString(first, 0, 11));
            Assert.All(first.Skip(11), b => Assert.Equal(0, b));

            var data = Enumerable.Range(0, 1500).Select(i => (byte)i).ToArray();
            var last = FileSend.BuildDataBlock(data, 1024);
            Assert.Equal(data.Skip(1024), last.Take(476));
            // Offset 1024 of 1500 leaves 476 data bytes; the rest of the block is 0x1A.
            Assert.All(last.Skip(476), b => Assert.Equal(0x1A, b));

            // high byte first: CRC-16/XMODEM of "123456789" is 0x31C3
            Assert.Equal(new byte[] { 0x31, 0xC3 }, new Crc16Ccitt(InitialCrcValue.Zeros).ComputeChecksumBytes(System.Text.Encoding.ASCII.GetBytes("123456789")));
        }
    }
}
