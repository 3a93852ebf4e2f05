/*
 * Main MDI window of a serial and socket terminal tool. Menu handlers open setup dialogs and then
 * port windows, restyle, tile and close the terminal windows kept in two shared 256-slot static
 * arrays, and open single-instance file transfer windows. Macro byte strings come from init.ini in
 * the startup folder, which holds a " [Serial]" line, the last baud rate, a " [Macro]" line and up
 * to 12 macro lines. Form1_Load creates the arrays and loads the macros, the COM port handler
 * rewrites the file with the new baud rate while keeping the macro lines, and the macro handler
 * reloads them after its dialog. Tiling stacks the port windows at the top left and passes their
 * total height to TileEvent, which lays out a grid of terminals below them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Drawing;

namespace TestView3._0
{
    public partial class Form1 : Form
    {
        //Variable
        public bool PRODUCTION_MODE = false;
        /// <summary>
        /// When true, Form1_Load makes this form an MDI container and every window opened from the
        /// menus gets it as MdiParent; TileEventRequest does nothing when it is false.
        /// </summary>
        public bool MDIMODE = true;
        public bool FAST_MODE = false;

        //Form List
        public ComPorts comPorts;
        /// <summary>
        /// Replaced each time the TCP/UDP dialog returns OK; the menu item is then disabled, so a
        /// second socket port window can only be opened after something sets
        /// tCPUDPPortToolStripMenuItemChange back to true.
        /// </summary>
        public SocketPorts socketPorts;
        /// <summary>
        /// Kept so the File Send item reuses the open window; a new one is made only when this is
        /// null or the previous window has been disposed.
        /// </summary>
        FileSend fileSendForm;
        FileReceive fileReceiveForm;
        /// <summary>
        /// Static, so every Form1 instance and every caller of terminalFormList share one array; it
        /// stays null until Form1_Load allocates 256 slots. Some loops here stop at the first null
        /// slot and others skip nulls and scan all 256.
        /// </summary>
        public static TerminalForm[] terminalFormListArray;
        public static SocketTerminalForm[] socketTerminalFormListArray;

        //Terminal Setting
        private Font TerminalFont = new Font("굴림",9);
        /// <summary>
        /// Applied to open terminals only when the font dialog is accepted; until then terminals
        /// keep whatever they were created with.
        /// </summary>
        private Color TerminalFontColor = Color.White;
        /// <summary>
        /// Matches a whole string of one or more hex digits, so GetHexVal only ever sees 0-9, A-F
        /// or a-f, and an empty tag such as "&lt;&gt;" fails and is dropped.
        /// </summary>
        private Regex HexPattern = new Regex("^[a-fA-F0-9]+$");

        /// <summary>
        /// Default 9600; handed to the COM port and macro dialogs, written as the second line of
        /// init.ini, and replaced by PassValue[8] once a COM port opens.
        /// </summary>
        public int LastBaudrate = 9600;

        //Macro List
        public List<byte[]> MacroValue;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets IsMdiContainer before the control loop because that is what adds the MdiClient
        /// whose background the loop recolors.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            if (MDIMODE)
                this.IsMdiContainer = true;
            foreach (Control ctl1 in this.Controls)
            {
                if (ctl1 is MdiClient)
                {
                    ctl1.BackColor = Color.LightSlateGray;
                }
            }
            // The arrays exist only from here on, so anything that reads terminalFormList before
            // Load sees null; each new Form1 load replaces the shared arrays with empty ones.
            terminalFormListArray = new TerminalForm[256];
            socketTerminalFormListArray = new SocketTerminalForm[256];
            MacroValue = new List<byte[]>();
            // Any exception while opening or reading the file falls to the catch, which overwrites
            // init.ini with a default layout.
            try
            {
                using StreamReader file = new StreamReader(Application.StartupPath+"\\init.ini");
                // Lines before the header, including the [Serial] section and the baud line, are
                // skipped; the header must match exactly, leading space and case included.
                bool line_macro = false;
                int num_macro = 0;
                while (file.Peek() >= 0)
                {
                    string readData = file.ReadLine();
                    if (readData.Equals(" [Macro]"))
                    {
                        line_macro = true;
                    }
                    else if (line_macro)
                    {
                        // Every line after the header becomes an entry, blank ones too (as
                        // zero-length arrays), so index i stays the i-th macro line.
                        MacroValue.Add(GetMacroValue(readData));
                        num_macro++;
                        // Caps MacroValue at 12 entries; further lines in the file are not read.
                        if (num_macro == 12) break;
                    }
                }

                file.Close();
            }
            catch
            {
                // Default file: serial header, the current LastBaudrate, macro header, one sample
                // macro and 11 blank lines, giving 12 macro lines in all.
                StreamWriter file = new StreamWriter(Application.StartupPath + "\\init.ini");
                file.WriteLine(" [Serial]");
                file.WriteLine(LastBaudrate);
                file.WriteLine(" [Macro]");
                file.WriteLine("Test<20>Data<0d><0a>");
                for (int i = 1; i < 12; i++)
                    file.WriteLine("");
                file.Close();
                // Only the sample is loaded here, so MacroValue has one entry after a fresh file.
                // Traced through GetMacroValue it gives 11 bytes: T, e, s, t, 0x20, D, a, t, a,
                // 0x0D, 0x0A.
                MacroValue.Add(GetMacroValue("Test<20>Data<0d><0a>"));
            }


        
        }

        private void TestView_Closed(object sender, EventArgs e)
        {
            
        }

        private void RequiredThread()
        {
        }


        /// <summary>
        /// Exposes the Enabled flag of the COM Port menu item, which cOMPortToolStripMenuItem_Click
        /// clears after opening a port; setting it true lets another port window be opened.
        /// </summary>
        public bool cOMPortToolStripMenuItemChange
        {
            get
            {
                return cOMPortToolStripMenuItem.Enabled;
            }
            set
            {
                cOMPortToolStripMenuItem.Enabled = value; 
            }
        }

        /// <summary>
        /// Same as cOMPortToolStripMenuItemChange, for the TCP/UDP Port menu item that
        /// tCPUDPPortToolStripMenuItem_Click disables.
        /// </summary>
        public bool tCPUDPPortToolStripMenuItemChange
        {
            get
            {
                return tCPUDPPortToolStripMenuItem.Enabled;
            }
            set
            {
                tCPUDPPortToolStripMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Instance access to the static array; assigning it replaces the array seen by every Form1
        /// and by all loops in this class.
        /// </summary>
        public TerminalForm[] terminalFormList
        {
            get
            {
                return terminalFormListArray;
            }
            set
            {
                terminalFormListArray = value;
            }
        }

        public SocketTerminalForm[] socketTerminalFormList
        {
            get
            {
                return socketTerminalFormListArray;
            }
            set
            {
                socketTerminalFormListArray = value;
            }
        }

        /// <summary>
        /// The dialog always opens with white preselected, whatever color is current; Cancel
        /// changes nothing, any other result stores the choice and pushes it to the open terminals.
        /// </summary>
        private void FontForTerminalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FontDialog fontDialog = new FontDialog();
            fontDialog.ShowColor = true;
            fontDialog.Color = Color.White;
            if (fontDialog.ShowDialog() != DialogResult.Cancel)
            {
                this.TerminalFont = fontDialog.Font;
                this.TerminalFontColor = fontDialog.Color;
                if (terminalFormList != null)
                {
                    // Stops at the first null slot, so a terminal stored after a gap keeps its old
                    // font; disposed windows are passed over.
                    for (int i = 0; i < terminalFormList.Length; i++)
                    {
                        if (terminalFormList[i] == null)
                            break;
                        else if(!terminalFormList[i].IsDisposed)
                        {
                            terminalFormList[i].TerminalFont = TerminalFont;
                            terminalFormList[i].TerminalFontColor = TerminalFontColor;
                        }
                    }
                }

                if (socketTerminalFormList != null)
                {
                    for (int i = 0; i < socketTerminalFormList.Length; i++)
                    {
                        if (socketTerminalFormList[i] == null)
                            break;
                        else if (!socketTerminalFormList[i].IsDisposed)
                        {
                            socketTerminalFormList[i].TerminalFont = TerminalFont;
                            socketTerminalFormList[i].TerminalFontColor = TerminalFontColor;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Opens the serial setup dialog 100 pixels right of and below the main window's top-left
        /// corner, seeded with the last baud rate; only OK creates a port window.
        /// </summary>
        private void cOMPortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenComPort_ListBox openSerialPortSetting = new OpenComPort_ListBox(LastBaudrate);
            Point Pos = this.Location;
            openSerialPortSetting.StartPosition = FormStartPosition.Manual;
            openSerialPortSetting.Location = new Point(Pos.X + 100, Pos.Y + 100);
            if (DialogResult.OK == openSerialPortSetting.ShowDialog())
            {
                // The port window is built before the settings are saved, so a failure in the save
                // block below still leaves it shown and the menu item disabled.
                this.comPorts = new ComPorts(this,openSerialPortSetting.PassValue);
                try
                {
                    // PassValue[8] must parse as an int; if it or any file step throws, the empty
                    // catch skips the rest of the save and init.ini is left as it was.
                    LastBaudrate = int.Parse(openSerialPortSetting.PassValue[8]);
                    // Reads the current macro lines back so the rewrite below keeps them; up to 12
                    // are collected, exactly as Form1_Load reads them.
                    StreamReader file = new StreamReader(Application.StartupPath + "\\init.ini");

                    int num_macro = 0;
                    bool line_macro = false;
                    string[] values = new string[12];
                    string readData;
                    while (file.Peek() >= 0)
                    {
                        readData = file.ReadLine();
                        if (readData.Equals(" [Macro]"))
                        {
                            line_macro = true;
                        }
                        else if (line_macro)
                        {
                            values[num_macro] = readData;
                            num_macro++;
                            if (num_macro == 12) break;
                        }
                    }
                    file.Close();
                    // StreamWriter overwrites the file: new baud rate, then only the num_macro
                    // lines collected, so a file with fewer than 12 macro lines is rewritten with
                    // that same smaller count.
                    StreamWriter writeFile = new StreamWriter(Application.StartupPath + "\\init.ini");
                    writeFile.WriteLine(" [Serial]");
                    writeFile.WriteLine(LastBaudrate);
                    writeFile.WriteLine(" [Macro]");
                    for(int i=0; i<num_macro; i++)
                        writeFile.WriteLine(values[i]);
                    writeFile.Close();
                }
                catch
                {
                    
                }

                if (MDIMODE)
                {
                    this.comPorts.MdiParent = this;
                    this.comPorts.Show();
                }
                else
                    this.comPorts.Show();
                this.cOMPortToolStripMenuItem.Enabled = false;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // after PassValue has been read.
            openSerialPortSetting.Dispose();
        }

        /// <summary>
        /// Same flow as the COM port handler, with the dialog at the same offset, but nothing is
        /// written to init.ini.
        /// </summary>
        private void tCPUDPPortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenTCPUDPPort openTCPUDPPort = new OpenTCPUDPPort();
            Point Pos = this.Location;
            openTCPUDPPort.StartPosition = FormStartPosition.Manual;
            openTCPUDPPort.Location = new Point(Pos.X + 100, Pos.Y + 100);
            if (DialogResult.OK == openTCPUDPPort.ShowDialog())
            {
                this.socketPorts = new SocketPorts(this,openTCPUDPPort.PassValue);
                if (MDIMODE)
                {
                    this.socketPorts.MdiParent = this;
                    this.socketPorts.Show();
                }
                else
                    this.socketPorts.Show();
                this.tCPUDPPortToolStripMenuItem.Enabled = false;
            }
            openTCPUDPPort.Dispose();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// On OK, reloads macro lines from init.ini: entries are overwritten in place by index and
        /// appended past the current count, so index i still matches the i-th line; entries beyond
        /// the lines read keep their old bytes, and any exception is ignored.
        /// </summary>
        private void macroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Macro macro = new Macro(LastBaudrate);
            Point Pos = this.Location;
            macro.StartPosition = FormStartPosition.Manual;
            macro.Location = new Point(Pos.X + 100, Pos.Y + 100);
            if (DialogResult.OK == macro.ShowDialog())
            {
                try
                {
                    using StreamReader file = new StreamReader(Application.StartupPath + "\\init.ini");
                    int num_macro = 0;
                    bool line_macro = false;
                    String readData="";
                    while (file.Peek() >= 0)
                    {
                        readData = file.ReadLine();
                        if (readData.Equals(" [Macro]"))
                        {
                            line_macro = true;
                        }
                        else if (line_macro)
                        {
                            if (num_macro < MacroValue.Count)
                                MacroValue[num_macro] = GetMacroValue(readData);
                            else
                                MacroValue.Add(GetMacroValue(readData));
                            num_macro++;
                            if (num_macro == 12) break;
                        }
                    }
                        file.Close();
                }
                catch
                {
                    
                }
            }
            macro.Dispose();
        }

        private void tileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TileEventRequest();
        }

        /// <summary>
        /// Runs only in MDI mode. When both port windows exist, both must be Enabled or nothing is
        /// tiled; with one port window, only that one is used. Port windows stack from the
        /// top-left, each one's send format window sits to its right, and terminals start below
        /// their combined height.
        /// </summary>
        public void TileEventRequest()
        {
            if (this.MDIMODE)
            {
                if (comPorts != null && socketPorts != null)
                {
                    if (comPorts.Enabled && socketPorts.Enabled)
                    {
                        this.comPorts.Location = new Point(0, 0);
                        if (PRODUCTION_MODE)
                        {
                            // In production mode a port window is shrunk to formYSize + 92 when
                            // taller, e.g. formYSize 300 caps the height at 392; shorter windows
                            // are left alone.
                            if (comPorts.Size.Height > comPorts.formYSize + 92)
                            {
                                comPorts.Size = new Size(comPorts.Size.Width, comPorts.formYSize + 92);
                            }
                        }
                        
                        comPorts.BringToFront();
                        if (comPorts.sendFormat != null)
                        {
                            if (!comPorts.sendFormat.IsDisposed)
                            {
                                comPorts.sendFormat.Location = new Point(comPorts.Size.Width, 0);
                                comPorts.sendFormat.BringToFront();
                            }
                        }

                        // The socket port window goes straight below the COM port window, so its Y
                        // equals the COM window's height after any shrink.
                        this.socketPorts.Location = new Point(0, comPorts.Size.Height);
                        if (PRODUCTION_MODE)
                        {
                            if (socketPorts.Size.Height > socketPorts.formYSize + 92)
                            {
                                socketPorts.Size = new Size(socketPorts.Size.Width, socketPorts.formYSize + 92);
                            }
                        }

                        socketPorts.BringToFront();
                        if (socketPorts.socketSendFormat != null)
                        {
                            if (!socketPorts.socketSendFormat.IsDisposed)
                            {
                                // Uses the socket window's own Y so its send format window lines
                                // up with it and not with the top row.
                                socketPorts.socketSendFormat.Location = new Point(socketPorts.Size.Width, socketPorts.Location.Y);
                                socketPorts.socketSendFormat.BringToFront();
                            }
                        }

                        // The sum of both heights is where the terminal grid starts.
                        TileEvent(comPorts.Size.Height + socketPorts.Size.Height);
                    }
                }
                else if (comPorts != null)
                {
                    if (comPorts.Enabled)
                    {
                        comPorts.Location = new Point(0, 0);
                        if (PRODUCTION_MODE)
                        {
                            if (comPorts.Size.Height > comPorts.formYSize + 92)
                            {
                                comPorts.Size = new Size(comPorts.Size.Width, comPorts.formYSize + 92);
                            }
                        }
                        comPorts.BringToFront();
                        if (comPorts.sendFormat != null)
                        {
                            if (!comPorts.sendFormat.IsDisposed)
                            {
                                comPorts.sendFormat.Location = new Point(comPorts.Size.Width, 0);
                                comPorts.sendFormat.BringToFront();
                            }
                        }
                        TileEvent(comPorts.Size.Height);
                    }
                }
                else
                {
                    if (socketPorts != null && socketPorts.Enabled)
                    {
                        socketPorts.Location = new Point(0, 0);
                        if (PRODUCTION_MODE)
                        {
                            if (socketPorts.Size.Height > socketPorts.formYSize + 92)
                            {
                                socketPorts.Size = new Size(socketPorts.Size.Width, socketPorts.formYSize + 92);
                            }
                        }

                        socketPorts.BringToFront();
                        if (socketPorts.socketSendFormat != null)
                        {
                            if (!socketPorts.socketSendFormat.IsDisposed)
                            {
                                socketPorts.socketSendFormat.Location = new Point(socketPorts.Size.Width, socketPorts.Location.Y);
                                socketPorts.socketSendFormat.BringToFront();
                            }
                        }
                        TileEvent(socketPorts.Size.Height);
                    }
                }
            }
        }

        /// <summary>
        /// Starts every tile at 1920x1080 and shrinks it to fit the form, reserving 20 pixels of
        /// width and 92 of height. Serial terminals are placed first and socket terminals continue
        /// from the same tileIndex, so both kinds share one grid.
        /// </summary>
        private void TileEvent(int terminalStartPointY)
        {
            int num_terminal=0;
            int tileIndex=0;
            int useScreenSizeY=0;
            int terminalStandardX = 1920;
            int terminalStandardY = 1080;
            int minusScreenSizeX = 20;
            


            int minusScreenSizeY = 92;
            int width = this.Width;
            int height = this.Height;
            tileIndex = 0;
            useScreenSizeY = 0;
            width -= minusScreenSizeX;
            if (terminalFormList != null)
            {
                // This count skips null slots and scans all 256, and restores every live terminal
                // to Normal state so the Size and Location set later take effect.
                for (int i = 0; i < terminalFormList.Length; i++)
                {
                    if (terminalFormList[i] != null)
                    {
                        if (!terminalFormList[i].IsDisposed)
                        {
                            terminalFormList[i].WindowState = FormWindowState.Normal;
                            num_terminal++;
                        }
                            
                    }
                        
                }
            }
            if(socketTerminalFormList != null)
            {
                for (int i = 0; i < socketTerminalFormList.Length; i++)
                {
                    if (socketTerminalFormList[i] != null)
                    {
                        if (!socketTerminalFormList[i].IsDisposed)
                        {
                            socketTerminalFormList[i].WindowState = FormWindowState.Normal;
                            num_terminal++;
                        }

                    }
                }
            }


            // With no live terminals nothing is moved.
            if (num_terminal > 0)
            {
                // One to three terminals go side by side in a single row at the same size.
                if (num_terminal < 4)
                {
                    //Same Width For All
                    {
                        // Example: width 1319 after the 20-pixel margin and 3 terminals: 1920 * 3
                        // > 1319, so each is 1319 / 3 = 439 wide.
                        if (terminalStandardX * num_terminal > width)
                            terminalStandardX = width / num_terminal;
                        // Example: form height 800 and start Y 300: 1080 + 300 + 92 > 800, so each
                        // terminal is 800 - 392 = 408 tall.
                        if (terminalStandardY + terminalStartPointY + minusScreenSizeY > height)
                            terminalStandardY = height - (terminalStartPointY + minusScreenSizeY);
                        for (int i = 0; i < terminalFormList.Length; i++)
                        {
                            if (terminalFormList[i] != null)
                            {
                                if (!terminalFormList[i].IsDisposed)
                                {
                                    terminalFormList[i].Size = new Size(terminalStandardX, terminalStandardY);
                                    terminalFormList[i].Location = new Point(tileIndex * terminalStandardX, terminalStartPointY);
                                    terminalFormList[i].BringToFront();
                                    tileIndex++;
                                }
                            }
                        }
                        if (socketTerminalFormList != null)
                        {
                            for (int i = 0; i < socketTerminalFormList.Length; i++)
                            {
                                if (socketTerminalFormList[i] != null)
                                {
                                    if (!socketTerminalFormList[i].IsDisposed)
                                    {
                                        socketTerminalFormList[i].Size = new Size(terminalStandardX, terminalStandardY);
                                        socketTerminalFormList[i].Location = new Point(tileIndex * terminalStandardX, terminalStartPointY);
                                        socketTerminalFormList[i].BringToFront();
                                        tileIndex++;
                                    }
                                }
                            }
                        }
                    }
                    
                }
                else
                {
                    // Looks for the first grid that holds all terminals, trying i columns by i - 1
                    // rows, then i by i, for i from 2 to 8. Example: 5 terminals fail 2x1 and 2x2
                    // and take 3x2; 7 fail 3x2 and take 3x3. More than 64 live terminals match no
                    // grid and stay where they are.
                    for (int i = 2; i <= 8; i++)
                    {
                        if (i * (i - 1) >= num_terminal)
                        {
                            if (terminalStandardX * i > width)
                                terminalStandardX = width / i;
                            // Row height splits the space left below the port windows and the
                            // 92-pixel reserve evenly over i - 1 rows.
                            if (terminalStandardY * (i - 1) + (terminalStartPointY + minusScreenSizeY) > height)
                                terminalStandardY = (height - (terminalStartPointY + minusScreenSizeY)) / (i - 1);
                            for (int j = 0; j < terminalFormList.Length; j++)
                            {
                                if (terminalFormList[j] != null)
                                {
                                    if (!terminalFormList[j].IsDisposed)
                                    {
                                        terminalFormList[j].Size = new Size(terminalStandardX, terminalStandardY);
                                        // Column is tileIndex % i and row is tileIndex / i; e.g.
                                        // with i = 3, tileIndex 4 lands in column 1, row 1, one
                                        // tile width right and one tile height below the start.
                                        if (tileIndex < i)
                                        {
                                            terminalFormList[j].Location = new Point(tileIndex * terminalStandardX, terminalStartPointY);
                                            terminalFormList[j].BringToFront();
                                        }
                                        else
                                        {
                                            terminalFormList[j].Location = new Point((tileIndex % i) * terminalStandardX, terminalStartPointY + (terminalStandardY * (tileIndex / i)));
                                            terminalFormList[j].BringToFront();
                                        }

                                        tileIndex++;
                                    }
                                }
                            }
                            if (socketTerminalFormList != null)
                            {
                                for (int j = 0; j < socketTerminalFormList.Length; j++)
                                {
                                    if (socketTerminalFormList[j] != null)
                                    {
                                        if (!socketTerminalFormList[j].IsDisposed)
                                        {
                                            socketTerminalFormList[j].Size = new Size(terminalStandardX, terminalStandardY);
                                            if (tileIndex < i)
                                            {
                                                socketTerminalFormList[j].Location = new Point(tileIndex * terminalStandardX, terminalStartPointY);
                                                socketTerminalFormList[j].BringToFront();
                                            }
                                            else
                                            {
                                                socketTerminalFormList[j].Location = new Point((tileIndex % i) * terminalStandardX, terminalStartPointY + (terminalStandardY * (tileIndex / i)));
                                                socketTerminalFormList[j].BringToFront();
                                            }

                                            tileIndex++;
                                        }
                                    }
                                }
                            }
                            // The first grid that fits ends the search, so larger grids are never
                            // tried.
                            break;
                        }
                        // Square grid, reached when i by i - 1 was too small; the height is split
                        // over i rows.
                        if (i * i >= num_terminal)
                        {
                            if (terminalStandardX * i > width)
                                terminalStandardX = width / i;
                            // Same fitting rule as above, but over i rows, e.g. 7 terminals at i =
                            // 3 get three rows.
                            if (terminalStandardY * i + (terminalStartPointY + minusScreenSizeY) > height)
                                terminalStandardY = (height - (terminalStartPointY + minusScreenSizeY)) / i;
                            for (int j = 0; j < terminalFormList.Length; j++)
                            {
                                if (terminalFormList[j] != null)
                                {
                                    if (!terminalFormList[j].IsDisposed)
                                    {
                                        terminalFormList[j].Size = new Size(terminalStandardX, terminalStandardY);
                                        if (tileIndex < i)
                                        {
                                            terminalFormList[j].Location = new Point(tileIndex * terminalStandardX, terminalStartPointY);
                                            terminalFormList[j].BringToFront();
                                        }
                                        else
                                        {
                                            terminalFormList[j].Location = new Point((tileIndex % i) * terminalStandardX, terminalStartPointY + (terminalStandardY * (tileIndex / i)));
                                            terminalFormList[j].BringToFront();
                                        }
                                        tileIndex++;
                                    }
                                }
                            }
                            if (socketTerminalFormList != null)
                            {
                                for (int j = 0; j < socketTerminalFormList.Length; j++)
                                {
                                    if (socketTerminalFormList[j] != null)
                                    {
                                        if (!socketTerminalFormList[j].IsDisposed)
                                        {
                                            socketTerminalFormList[j].Size = new Size(terminalStandardX, terminalStandardY);
                                            if (tileIndex < i)
                                            {
                                                socketTerminalFormList[j].Location = new Point(tileIndex * terminalStandardX, terminalStartPointY);
                                                socketTerminalFormList[j].BringToFront();
                                            }
                                            else
                                            {
                                                socketTerminalFormList[j].Location = new Point((tileIndex % i) * terminalStandardX, terminalStartPointY + (terminalStandardY * (tileIndex / i)));
                                                socketTerminalFormList[j].BringToFront();
                                            }
                                            tileIndex++;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Closes every terminal window but leaves the port windows open. The serial loop skips
        /// null slots; the socket loop stops at the first one.
        /// </summary>
        private void closeTerminalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (terminalFormList != null)
            {
                for (int i = 0; i < terminalFormList.Length; i++)
                {
                    if (terminalFormList[i] != null)
                    {
                        if (!terminalFormList[i].IsDisposed)
                        {
                            terminalFormList[i].Close();
                        }

                    }

                }
            }
            if (socketTerminalFormList != null)
            {
                for (int i = 0; i < socketTerminalFormList.Length; i++)
                {
                    if (socketTerminalFormList[i] == null)
                        break;
                    else if (!socketTerminalFormList[i].IsDisposed)
                    {
                        socketTerminalFormList[i].Close();
                    }
                }
            }
        }

        /// <summary>
        /// Closes serial terminals, then the COM port window, socket terminals, the socket port
        /// window and both file windows; the main form stays open and the port menu items are not
        /// re-enabled here.
        /// </summary>
        private void closeAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (terminalFormList != null)
            {
                for (int i = 0; i < terminalFormList.Length; i++)
                {
                    if (terminalFormList[i] != null)
                    {
                        if (!terminalFormList[i].IsDisposed)
                        {
                            terminalFormList[i].Close();
                        }

                    }

                }
            }
            if (comPorts != null)
            {
                if (!comPorts.IsDisposed)
                    comPorts.Close();
            }
            if (socketTerminalFormList != null)
            {
                for (int i = 0; i < socketTerminalFormList.Length; i++)
                {
                    if (socketTerminalFormList[i] == null)
                        break;
                    else if (!socketTerminalFormList[i].IsDisposed)
                    {
                        socketTerminalFormList[i].Close();
                    }
                }
            }
            if (socketPorts != null)
            {
                 if (!socketPorts.IsDisposed)
                    socketPorts.Close();
            }
            if (fileSendForm != null)
            {
                 if (!fileSendForm.IsDisposed)
                     fileSendForm.Close();
            }
            if (fileReceiveForm != null)
            {
                 if (!fileReceiveForm.IsDisposed)
                     fileReceiveForm.Close();
            }
        }

        /// <summary>
        /// Single instance: a click while the window is open does nothing, and a new one is made
        /// only after the old one is disposed.
        /// </summary>
        private void fileSendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fileSendForm == null || fileSendForm.IsDisposed)
            {
                fileSendForm = new FileSend();
                if (MDIMODE)
                {
                    fileSendForm.MdiParent = this;
                    fileSendForm.Show();
                }
                else
                {
                    fileSendForm.Show();
                }
            }
        }

        private void fileReceiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (fileReceiveForm == null || fileReceiveForm.IsDisposed)
            {
                fileReceiveForm = new FileReceive();
                if (MDIMODE)
                {
                    fileReceiveForm.MdiParent = this;
                    fileReceiveForm.Show();
                }
                else
                {
                    fileReceiveForm.Show();
                }
            }
        }

        /// <summary>
        /// Turns macro text into bytes: each plain character becomes one ASCII byte, and a tag like
        /// &lt;0d0a&gt; becomes the bytes of its hex digits. A tag whose content is not all hex is
        /// dropped with its brackets, and a '&lt;' with no closing '&gt;' takes the rest of the
        /// line as its tag. Example: "AB&lt;0d&gt;" gives 0x41, 0x42, 0x0D.
        /// </summary>
        public byte[] GetMacroValue(string value)
        {
            int valueCount = 0;
            String valueString;
            byte[] convertingArray = new byte[1024];
            byte[] convertedArray;
            for (int j = 0; j < value.Length; j++)
            {
                if (value[j].Equals('<'))
                {
                    // Skips the '<'; the inner loop leaves j on the '>', which the for loop's j++
                    // then steps past.
                    j++;
                    valueString = "";
                    while (j < value.Length && !value[j].Equals('>'))
                    {
                        valueString += value[j];
                        j++;
                    }
                
                    if (HexPattern.IsMatch(valueString))
                    {
                        convertedArray = StringToByteArrayFastest(valueString);
                        // Appends the decoded bytes at the current write position, which then
                        // moves past them.
                        Array.Copy(convertedArray, 0, convertingArray, valueCount, convertedArray.Length);
                        valueCount += convertedArray.Length;
                    }
                }
                else
                {
                    // Encoding.ASCII writes one byte for this character; characters outside ASCII
                    // come out as '?'.
                    System.Text.Encoding.ASCII.GetBytes(value,j,1, convertingArray,valueCount);
                    valueCount++;
                }
                  
            }

            // Copies only the valueCount bytes written, so the result is exactly as long as the
            // macro, e.g. 3 bytes for "AB<0d>" and 0 for a blank line.
            convertedArray = convertingArray;
            convertingArray = new byte[valueCount];
            Array.Copy(convertedArray, convertingArray, valueCount);
            return convertingArray;
        }

        /// <summary>
        /// Converts pairs of hex digits to bytes, high nibble first. An odd-length string gets its
        /// first digit alone as the first byte: "abc" becomes 0x0A, 0xBC, while "0d0a" becomes
        /// 0x0D, 0x0A.
        /// </summary>
        public byte[] StringToByteArrayFastest(string hex)
        {
            byte[] arr;
            if (hex.Length % 2 == 1)
            {
                arr = new byte[(hex.Length >> 1) + 1];

                arr[0] = (byte)GetHexVal(hex[0]);
                for (int i = 0; i < (hex.Length >> 1); i++)
                {
                    arr[i + 1] = (byte)((GetHexVal(hex[(i << 1) + 1]) << 4) + (GetHexVal(hex[(i << 1) + 2])));
                }
            }
            else
            {
                arr = new byte[hex.Length >> 1];
                for (int i = 0; i < (hex.Length >> 1); i++)
                {
                    arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
                }
            }

            return arr;
        }

        /// <summary>
        /// Maps a hex digit by its character code: '0'-'9' (48-57) minus 48, 'A'-'F' (65-70) minus
        /// 55 and 'a'-'f' (97-102) minus 87, all giving 0-15. It does not check its input;
        /// GetMacroValue only passes strings that matched HexPattern.
        /// </summary>
        public static int GetHexVal(char hex)
        {
            int val = (int)hex;
            return val - (val < 58 ? 48 : (val < 97 ? 55 : 87));
        }

        /// <summary>
        /// Passes a web address to Process.Start for the system to open.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example");
        }

        /// <summary>
        /// Shows the About dialog modally at the same 100-pixel offset from the main window as the
        /// other dialogs.
        /// </summary>
        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            About about = new About();
            Point Pos = this.Location;
            about.StartPosition = FormStartPosition.Manual;
            about.Location = new Point(Pos.X + 100, Pos.Y + 100);
            about.ShowDialog();
        }
    }
}
