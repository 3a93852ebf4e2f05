/*
 * Terminal window that sends bytes over a socket the caller supplies. When a UDP endpoint is set,
 * each send goes to that address; otherwise it goes to the connected peer.
 */
using System.Net;
using System.Net.Sockets;

namespace TestView3._0
{
    /// <summary>
    /// A terminal on a TCP connection, or on a UDP port that sends to its remote address.
    /// </summary>
    public class SocketTerminalForm : TerminalForm
    {
        private Socket socket;
        private EndPoint udpEndPoint;

        public SocketTerminalForm(Form1 mainForm, Socket socket, int index, string name) : base(mainForm, index, name)
        {
            this.socket = socket;
        }

        public SocketTerminalForm(Form1 mainForm, Socket socket, int index, string name, string udpIP, int udpPort) : this(mainForm, socket, index, name)
        {
            // IPAddress.Parse throws on text that is not an address, so the caller must pass a
            // valid IP.
            udpEndPoint = new IPEndPoint(IPAddress.Parse(udpIP), udpPort);
        }

        public void WriteTextBoxHex(string text)
        {
            WriteTextBox(text);
        }

        protected override void SendBytes(byte[] data)
        {
            try
            {
                if (udpEndPoint != null)
                    socket.SendTo(data, udpEndPoint);
                else
                    socket.Send(data);
                // Added only after a send that did not throw; a failed send is neither reported
                // nor counted.
                SocketPorts.sendCountList[index] += (ulong)data.Length;
            }
            catch { }
        }
    }
}
