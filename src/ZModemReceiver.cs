/*
 * Receives a file over ZModem and writes it to disk. OnStart creates or truncates the target file,
 * starts listening and sends ZRINIT. The ProcessHeader and ProcessFileData overrides then take
 * each incoming header and data chunk. Data is appended in arrival order while _filePos counts the
 * bytes written, and ZRPOS reports that count back to the sender. Every outgoing header is built
 * in the single _sndBuff and is skipped once OnStopped has set _stopped. Dispose closes the file.
 */
using System.IO;
using System.Threading.Tasks;

namespace TestView3._0
{
    class ZModemReceiver : ZModem
    {
        private readonly string _filename;
        private FileStream _fileStream;
        private uint _filePos;
        /// <summary>
        /// Shared by all three Send methods, so each header is built and sent before the next one
        /// overwrites it.
        /// </summary>
        private readonly byte[] _sndBuff = new byte[1032];
        private bool _stopped;

        public ZModemReceiver(string filename)
        {
            _filename = filename;
        }

        public bool IsReceivingTask => true;

        protected override void OnStart()
        {
            _fileStream = new FileStream(_filename, FileMode.Create);
            _filePos = 0;
            StartListening();
            SendZRInit();
        }

        protected override void OnAbort(string message, bool closeDialog)
        {
            // The abort sequence runs on a thread-pool task, so the caller does not wait for it to
            // go out.
            Task.Run(() =>
            {
                IgnoreAllIncomingData();
                SendAbortSequence();
                DiscardAllIncomingData();
            });
        }

        protected override void OnStopped()
        {
            _stopped = true;
        }

        private void SendZRInit()
        {
            if (_stopped) return;
            var len = BuildHEXHeader(_sndBuff, new Header(ZRINIT, 0x22, 0, 0, 0));
            SendPacket(_sndBuff, len);
        }

        private void SendZRPOS()
        {
            if (_stopped) return;
            var len = BuildHEXHeader(_sndBuff, new Header(ZRPOS, _filePos));
            SendPacket(_sndBuff, len);
        }

        private void SendZFIN()
        {
            if (_stopped) return;
            var len = BuildHEXHeader(_sndBuff, new Header(ZFIN, 0, 0, 0, 0));
            SendPacket(_sndBuff, len);
        }

        protected override void ProcessHeader(Header hdr)
        {
            switch (hdr.Type)
            {
                case ZRQINIT:
                    SendZRInit();
                    break;
                case ZFIN:
                    SendZFIN();
                    break;
                case ZFILE:
                    {
                        // A new file offer restarts at offset 0, so the ZRPOS that follows asks
                        // the sender to start from the beginning; bytes already written go.
                        _fileStream.SetLength(0);
                        _filePos = 0;
                        SendZRPOS();
                        break;
                    }
                case ZEOF:
                    // After end of file, ZRINIT is sent again to signal that the receiver is
                    // ready.
                    SendZRInit();
                    break;
            }
        }

        protected override void ProcessFileData(byte[] data, int offset, int length)
        {
            // Zero or negative lengths are dropped, so the uint cast below only ever adds a
            // positive count.
            if (length <= 0) return;
            _fileStream.Write(data, offset, length);
            _filePos += (uint)length;
        }

        protected override void ProcessAbortByPeer()
        {
        }

        public void Dispose()
        {
            if (_fileStream != null)
            {
                _fileStream.Dispose();
            }
        }
    }
}
