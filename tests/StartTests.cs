/*
 * Checks Form1's startup against init.ini: with no file, the form writes a default one, and an
 * existing file is read but left unchanged; each form is built and disposed on the shared UI
 * thread that Ui runs.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TestView3._0;
using Xunit;

namespace TestView.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Creates and shows the form through Ui.Run, since WinForms controls must be used on the
        /// thread that made them.
        /// </summary>
        private static Form1 Start() => Ui.Run(() => { var f = new Form1(); f.Show(); return f; });

        [Fact]
        public void FirstStartWritesInitIniAndLoadsMacroOne()
        {
            File.Delete(Ui.IniPath);
            var form = Start();
            Assert.Equal(new[] { "Port", "Setting", "Transfer", "Windows", "About" },
                form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
            var lines = File.ReadAllLines(Ui.IniPath);
            Assert.Equal(new[] { " [Serial]", "9600", " [Macro]", "Test<20>Data<0d><0a>" }, lines.Take(4));
            Assert.Equal(15, lines.Length);
            // After the four set lines, the default file holds eleven empty lines.
            Assert.All(lines.Skip(4), l => Assert.Equal("", l));
            // Tags are hex bytes: <20> is a space and <0d><0a> is CR LF.
            Assert.Equal(Encoding.ASCII.GetBytes("Test Data\r\n"), form.MacroValue[0]);
            Ui.Do(form.Dispose);
        }

        [Fact]
        public void AnExistingInitIniIsReadNotRewritten()
        {
            var text = " [Serial]\n115200\n [Macro]\nAT<0d>\n<zz>ok\n";
            File.WriteAllText(Ui.IniPath, text);
            var form = Start();
            Assert.Equal(text, File.ReadAllText(Ui.IniPath));
            Assert.Equal(Encoding.ASCII.GetBytes("AT\r"), form.MacroValue[0]);
            // A tag that isn't hex, <zz>, is dropped, leaving "ok".
            Assert.Equal(Encoding.ASCII.GetBytes("ok"), form.MacroValue[1]);
            Ui.Do(form.Dispose);
        }
    }
}
