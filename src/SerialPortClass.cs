/*
 * Reads incoming serial data for one port, which is identified by an index shared with the main
 * form's terminal list and the static receive counters on ComPorts. The constructor hooks the
 * port's DataReceived event and onDisposed unhooks it, so onDisposed must be called before the
 * instance is dropped, or the port keeps calling into it. On each event the handler can first
 * require the CTS and DSR lines to be asserted. It then reads what is buffered as text or as a hex
 * dump, adds the amount read to the port's counter, shows it in the terminal window if one is
 * open, and asks ComPorts to refresh its grid row.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace TestView3._0
{
    class SerialPortClass
    {
        /// <summary>
        /// Port passed in by the caller; this class only subscribes to its event and reads from it.
        /// </summary>
        private SerialPort serialPort;
        /// <summary>
        /// When set, received data is read only while the CTS input line is asserted.
        /// </summary>
        private bool receiveCTS;
        /// <summary>
        /// When set, received data is read only while the DSR input line is asserted.
        /// </summary>
        private bool receiveDSR;

        /// <summary>
        /// Slot of this port in mainForm.terminalFormList and ComPorts.receiveCountList; both lists
        /// are indexed with it.
        /// </summary>
        private int index;

        private Form1 mainForm;
        private ComPorts comPorts;

        public SerialPortClass(Form1 mainForm,ComPorts comPorts, SerialPort serialPort, bool receiveCTS, bool receiveDSR,int index)
        {
            this.comPorts = comPorts;
            this.mainForm = mainForm;
            this.index = index;
            this.receiveCTS = receiveCTS;
            this.receiveDSR = receiveDSR;

            this.serialPort = serialPort;

            this.serialPort.DataReceived += new SerialDataReceivedEventHandler(SerialPort_DataReceived);
        }
        

        public void onDisposed()
        {
            // A fresh delegate still removes the earlier subscription, because delegates compare
            // equal by target and method.
            serialPort.DataReceived -= new SerialDataReceivedEventHandler(SerialPort_DataReceived);
        }

        /// <summary>
        /// SerialPort raises this event on a worker thread, not on the UI thread.
        /// </summary>
        public void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string readData;
            int length;
            // Used only in hex mode; one event reads at most 4096 bytes and leaves any rest in the
            // driver buffer.
            Byte[] readBytes = new byte[4096];

            if (serialPort.IsOpen)
            {
                // No line gating is enabled, so whatever is buffered is read straight away.
                if (!receiveCTS && !receiveDSR)
                {
                    length = serialPort.BytesToRead;
                    if (length > 0)
                    {
                        // If no terminal window is open, the else branch below still reads and
                        // counts the data so it leaves the buffer.
                        if (mainForm.terminalFormList[index] != null && !mainForm.terminalFormList[index].IsDisposed)
                        {
                            // autoSend forces text display even when hexMode is also set.
                            if (comPorts.autoSend)
                            {
                                readData = serialPort.ReadExisting();
                                // Counts decoded characters, not raw bytes, because ReadExisting
                                // returns a string decoded with the port's encoding.
                                ComPorts.receiveCountList[index] += (ulong)readData.Length;
                                mainForm.terminalFormList[index].WriteTextBox(readData);
                            }
                            else
                            {
                                if (comPorts.hexMode)
                                {
                                    length = serialPort.Read(readBytes, 0, Math.Min(length, readBytes.Length));
                                    ComPorts.receiveCountList[index] += (ulong)length;
                                    // Example: bytes 0x0D 0x0A become "0D-0A" from BitConverter,
                                    // then "0D 0A" plus a newline, so each chunk read shows as one
                                    // line.
                                    mainForm.terminalFormList[index].WriteTextBox(BitConverter.ToString(readBytes, 0, length).Replace('-', ' ') + "\n");
                                }
                                else
                                {
                                    readData = serialPort.ReadExisting();
                                    ComPorts.receiveCountList[index] += (ulong)readData.Length;
                                    mainForm.terminalFormList[index].WriteTextBox(readData);
                                }
                            }
                        }
                        else
                        {
                            // The data is read and counted even with no window to show it in.
                            ComPorts.receiveCountList[index] += (ulong)serialPort.ReadExisting().Length;
                        }
                        // The grid row is refreshed after every read, whether or not a window
                        // showed the data.
                        comPorts.GridViewReceive(index);
                    }

                }
                else if((!receiveCTS || serialPort.CtsHolding) && (!receiveDSR || serialPort.DsrHolding))
                {
                    // Reached only when every enabled handshake line is asserted; if one is low,
                    // nothing is read and the bytes stay in the driver buffer.
                    length = serialPort.BytesToRead;
                    if (length > 0)
                    {
                        if (mainForm.terminalFormList[index] != null && !mainForm.terminalFormList[index].IsDisposed)
                        {
                            if (comPorts.autoSend)
                            {
                                readData = serialPort.ReadExisting();
                                ComPorts.receiveCountList[index] += (ulong)readData.Length;
                                mainForm.terminalFormList[index].WriteTextBox(readData);
                            }
                            else
                            {
                                if(comPorts.hexMode)
                                {
                                    length = serialPort.Read(readBytes, 0, Math.Min(length, readBytes.Length));
                                    ComPorts.receiveCountList[index] += (ulong)length;
                                    mainForm.terminalFormList[index].WriteTextBox(BitConverter.ToString(readBytes, 0, length).Replace('-', ' ') + "\n");
                                }
                                else
                                {
                                    readData = serialPort.ReadExisting();
                                    ComPorts.receiveCountList[index] += (ulong)readData.Length;
                                    mainForm.terminalFormList[index].WriteTextBox(readData);
                                }
                            }
                        }
                        else
                        {
                            ComPorts.receiveCountList[index] += (ulong)serialPort.ReadExisting().Length;
                        }
                        comPorts.GridViewReceive(index);
                    }
                }
            }
        }

    }
}
