using System;
using System.Net.Sockets;

namespace TestView3._0
{
    /// <summary>
    /// The state handed to the socket callbacks: a receive buffer and the socket it belongs to.
    /// </summary>
    public class AsyncObject
    {
        public byte[] Buffer;
        public Socket WorkingSocket;

        public AsyncObject(int bufferSize)
        {
            Buffer = new byte[bufferSize];
        }

        public void ClearBuffer()
        {
            Array.Clear(Buffer, 0, Buffer.Length);
        }
    }
}
