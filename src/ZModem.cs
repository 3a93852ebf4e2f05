/*
 * The ZModem engine a transfer task is built on. Start takes an open port, calls OnStart and from
 * then on reads the port on a thread of its own: once StartListening has been called, each header
 * that arrives goes to ProcessHeader, each data subpacket after ZDATA to ProcessFileData, and a run
 * of CANs to ProcessAbortByPeer. A frame that fails its check calls OnAbort; the end of reading
 * calls OnStopped.
 */
using System;
using System.IO.Ports;
using System.Threading;
using Crc;

namespace TestView3._0
{
    /// <summary>
    /// Parsing state lives in the fields below and is advanced byte by byte by the reader thread
    /// that Start creates.
    /// </summary>
    abstract class ZModem
    {
        /// <summary>
        /// The five bytes of a header in wire order: Type, then ZP0 to ZP3.
        /// </summary>
        protected struct Header
        {
            public readonly byte Type;
            public readonly byte ZP0;
            public readonly byte ZP1;
            public readonly byte ZP2;
            public readonly byte ZP3;

            public Header(byte[] buf)
            {
                Type = buf[0];
                ZP0 = buf[1];
                ZP1 = buf[2];
                ZP2 = buf[3];
                ZP3 = buf[4];
            }

            /// <summary>
            /// Flag form: ZF0 is the last byte on the wire, so zf0 lands in ZP3 and zf3 in ZP0.
            /// </summary>
            public Header(byte type, byte zf0 = 0, byte zf1 = 0, byte zf2 = 0, byte zf3 = 0)
            {
                Type = type;
                ZP0 = zf3;
                ZP1 = zf2;
                ZP2 = zf1;
                ZP3 = zf0;
            }

            /// <summary>
            /// Position form, low byte first: pos 0x00001234 gives ZP0 0x34, ZP1 0x12, and ZP2 and
            /// ZP3 0.
            /// </summary>
            public Header(byte type, uint pos)
            {
                Type = type;
                ZP0 = (byte)(pos >> 0);
                ZP1 = (byte)(pos >> 8);
                ZP2 = (byte)(pos >> 16);
                ZP3 = (byte)(pos >> 24);
            }
        }

        protected const byte ZPAD = 0x2a;   // ZModem package header
        protected const byte ZDLE = 0x18;   // ZModem Escape
        protected const byte ZBIN = 0x41;   // Binary frame indicator
        protected const byte ZHEX = 0x42;   // HEX frame indicator
        protected const byte ZBIN32 = 0x43; // Binary frame with 32 bit FCS
        protected const byte ZRQINIT = 0x00;    // Request receiver init
        protected const byte ZRINIT = 0x01; // Receiver init
        protected const byte ZACK = 0x03;   // Ack to above
        protected const byte ZFILE = 0x04;  // File name
        protected const byte ZFIN = 0x08;   // Finish session
        protected const byte ZRPOS = 0x09;  // Resume data trans at this position
        protected const byte ZDATA = 0x0a;  // Data packet(s) follow
        protected const byte ZEOF = 0x0b;   // End of file
        protected const byte ZCRCE = 0x68;  // CRC next, frame ends, header follows
        protected const byte ZCRCW = 0x6b;  // CRC next, frame ends, ZACK expected
        protected const byte ZRUB0 = 0x6c;  // Translate code, 0x7f
        protected const byte ZRUB1 = 0x6d;  // Translate code, 0xff
        protected const byte CR = 0x0d;
        protected const byte LF = 0x0a;
        protected const byte XON = 17;
        protected const byte XOFF = 19;
        protected const byte CAN = 0x18;
        /// <summary>
        /// Largest data subpacket accepted; _rcvPacket adds room for the end byte and up to 4 CRC
        /// bytes.
        /// </summary>
        protected const int MAX_BLOCK = 1024 * 8;

        /// <summary>
        /// None is where Start leaves the parser; no case handles it, so every byte except for CAN
        /// counting is dropped until StartListening.
        /// </summary>
        private enum State { None, WaitingZPAD, WaitingZDLE, GetHeaderFormat, GetHeader, GetSubpacket, GetSubpacketCRC }

        private SerialPort _port;
        private State _state;
        private bool _hex, _hexLo, _crc32, _gotZDLE, _isData, _ignore;
        /// <summary>
        /// _bytesNeeded counts header or CRC bytes still to read, _canCount the current run of CAN
        /// bytes, _rcvPacketLen the bytes stored in _rcvPacket.
        /// </summary>
        private int _bytesNeeded, _canCount, _rcvPacketLen;
        private readonly byte[] _rcvPacket = new byte[MAX_BLOCK + 6];
        /// <summary>
        /// Sized for the longest hex header BuildHEXHeader writes: 4 lead bytes, 14 hex digits, CR,
        /// LF and XON make 21.
        /// </summary>
        private readonly byte[] _ackBuff = new byte[21];
        /// <summary>
        /// Written by the reader thread and read by DiscardAllIncomingData on another thread, hence
        /// the Interlocked calls.
        /// </summary>
        private long _lastReceptionTimeUtcTicks;

        protected abstract void OnStart();
        protected abstract void OnAbort(string message, bool closeDialog);
        protected abstract void OnStopped();
        protected abstract void ProcessHeader(Header hdr);
        protected abstract void ProcessFileData(byte[] data, int offset, int length);
        protected abstract void ProcessAbortByPeer();

        public void Start(SerialPort port)
        {
            _port = port;
            _state = State.None;
            OnStart();
            // OnStart runs on the caller's thread before any reading begins; the reader is a
            // background thread, so it does not keep the process alive.
            new Thread(ReadPort) { IsBackground = true }.Start();
        }

        private void ReadPort()
        {
            var buf = new byte[4096];
            try
            {
                while (_port.IsOpen)
                {
                    // Read is only called when bytes are waiting, so the loop polls every 10 ms
                    // instead of blocking; it ends when the port closes or any exception escapes,
                    // and both lead to OnStopped.
                    int n = _port.BytesToRead > 0 ? _port.Read(buf, 0, buf.Length) : 0;
                    if (n == 0)
                    {
                        Thread.Sleep(10);
                        continue;
                    }
                    // Stamped even while _ignore is set, which lets DiscardAllIncomingData wait
                    // for a quiet line; ignored bytes are read and dropped.
                    Interlocked.Exchange(ref _lastReceptionTimeUtcTicks, DateTime.UtcNow.Ticks);
                    for (int i = 0; i < n && !_ignore; i++)
                    {
                        Parse(buf[i]);
                    }
                }
            }
            catch (Exception)
            {
            }
            OnStopped();
        }

        protected void StartListening()
        {
            _ignore = false;
            _state = State.WaitingZPAD;
        }

        protected void SendPacket(byte[] data, int length)
        {
            _port.Write(data, 0, length);
        }

        private void Parse(byte b)
        {
            // ZDLE has the same value as CAN, so five escape bytes in a row also count; once the
            // run reaches five, each further CAN calls ProcessAbortByPeer again. This check runs
            // in every state, None included.
            if (b == CAN && ++_canCount >= 5)
            {
                _state = State.None;
                ProcessAbortByPeer();
                return;
            }
            if (b != CAN)
            {
                _canCount = 0;
            }
            // Flow-control bytes are dropped with or without the high bit (0x11, 0x91, 0x13,
            // 0x93), in headers and data alike.
            if ((b & 0x7f) == XON || (b & 0x7f) == XOFF)
            {
                return;
            }

            switch (_state)
            {
                case State.WaitingZPAD:
                    if (b == ZPAD) _state = State.WaitingZDLE;
                    break;
                case State.WaitingZDLE:
                    // Extra ZPADs before the ZDLE are allowed; any other byte restarts the search.
                    if (b == ZDLE) _state = State.GetHeaderFormat;
                    else if (b != ZPAD) _state = State.WaitingZPAD;
                    break;
                case State.GetHeaderFormat:
                    _hex = b == ZHEX;
                    _crc32 = b == ZBIN32;
                    // Five header bytes plus the CRC: 5+4 for ZBIN32, 5+2 for ZBIN and ZHEX, since
                    // hex headers always use CRC-16. An unknown format byte returns to
                    // WaitingZPAD.
                    _bytesNeeded = _crc32 ? 9 : 7;
                    _rcvPacketLen = 0;
                    _hexLo = false;
                    _gotZDLE = false;
                    _state = (b == ZBIN || b == ZHEX || b == ZBIN32) ? State.GetHeader : State.WaitingZPAD;
                    break;
                case State.GetHeader:
                    if (_hex)
                    {
                        // Only lowercase hex digits are taken and anything else drops the header;
                        // each byte takes two digits, high nibble first, and _bytesNeeded falls
                        // only after the low one.
                        int v = b >= '0' && b <= '9' ? b - '0' : b >= 'a' && b <= 'f' ? b - 'a' + 10 : -1;
                        if (v < 0)
                        {
                            _state = State.WaitingZPAD;
                            return;
                        }
                        if (_hexLo) _rcvPacket[_rcvPacketLen++] |= (byte)v;
                        else _rcvPacket[_rcvPacketLen] = (byte)(v << 4);
                        _hexLo = !_hexLo;
                        if (_hexLo) return;
                    }
                    else if (!Unescape(ref b))
                    {
                        return;
                    }
                    else
                    {
                        _rcvPacket[_rcvPacketLen++] = b;
                    }
                    // The CRC bytes are stored with the header, so CheckCRC sees all 7 or 9 bytes.
                    if (--_bytesNeeded > 0) return;
                    _state = State.WaitingZPAD;
                    if (!CheckCRC(_rcvPacket, _rcvPacketLen))
                    {
                        OnAbort("Error", false);
                        return;
                    }
                    var hdr = new Header(_rcvPacket);
                    // _state is already WaitingZPAD, so a handler calling StartListening changes
                    // nothing; ZDATA and ZFILE then override it because a data subpacket follows
                    // their header.
                    ProcessHeader(hdr);
                    if (hdr.Type == ZDATA || hdr.Type == ZFILE)
                    {
                        // A ZFILE subpacket is still read and checked, but only ZDATA payload
                        // reaches ProcessFileData.
                        _isData = hdr.Type == ZDATA;
                        _rcvPacketLen = 0;
                        _state = State.GetSubpacket;
                    }
                    break;
                case State.GetSubpacket:
                case State.GetSubpacketCRC:
                    // Taken before Unescape clears _gotZDLE: only a ZDLE-escaped byte in 0x68 to
                    // 0x6b ends the data, and Unescape leaves that range unchanged.
                    bool escaped = _gotZDLE || b == ZDLE;
                    if (!Unescape(ref b)) return;
                    // Running past MAX_BLOCK plus the trailer aborts the frame instead of writing
                    // past the buffer.
                    if (_rcvPacketLen >= _rcvPacket.Length)
                    {
                        _state = State.WaitingZPAD;
                        OnAbort("Error", false);
                        return;
                    }
                    _rcvPacket[_rcvPacketLen++] = b;
                    if (_state == State.GetSubpacket)
                    {
                        if (escaped && b >= ZCRCE && b <= ZCRCW)
                        {
                            // The end byte stays in the buffer, and the CRC covers it together
                            // with the data.
                            _bytesNeeded = _crc32 ? 4 : 2;
                            _state = State.GetSubpacketCRC;
                        }
                        return;
                    }
                    if (--_bytesNeeded > 0) return;
                    int crcLen = _crc32 ? 4 : 2;
                    // Layout is data, end byte, CRC: 100 data bytes with CRC-32 make _rcvPacketLen
                    // 105 and put the end byte at 105-4-1 = 100.
                    byte end = _rcvPacket[_rcvPacketLen - crcLen - 1];
                    if (!CheckCRC(_rcvPacket, _rcvPacketLen))
                    {
                        _state = State.WaitingZPAD;
                        OnAbort("Error", false);
                        return;
                    }
                    if (_isData) ProcessFileData(_rcvPacket, 0, _rcvPacketLen - crcLen - 1);
                    _rcvPacketLen = 0;
                    // ZCRCW asks for an acknowledgement, sent from this reader thread as a hex
                    // ZACK with zero flags.
                    if (end == ZCRCW)
                    {
                        SendPacket(_ackBuff, BuildHEXHeader(_ackBuff, new Header(ZACK)));
                    }
                    // ZCRCE and ZCRCW end the frame and a header comes next; the other end codes
                    // keep reading subpackets.
                    _state = (end == ZCRCE || end == ZCRCW) ? State.WaitingZPAD : State.GetSubpacket;
                    break;
            }
        }

        /// <summary>
        /// Takes a ZDLE escape: false while the escaped byte is still to come.
        /// </summary>
        private bool Unescape(ref byte b)
        {
            // After ZDLE, ZRUB0 and ZRUB1 map to 0x7f and 0xff, the frame-end codes 0x68 to 0x6b
            // pass unchanged, and any other byte has its 0x40 bit flipped.
            if (_gotZDLE)
            {
                _gotZDLE = false;
                if (b == ZRUB0) b = 0x7f;
                else if (b == ZRUB1) b = 0xff;
                else if (b < ZCRCE || b > ZCRCW) b ^= 0x40;
                return true;
            }
            _gotZDLE = b == ZDLE;
            return !_gotZDLE;
        }

        private bool CheckCRC(byte[] data, int len)
        {
            if (_crc32)
            {
                // The CRC-32 trailer is read low byte first.
                uint crc = Crc32.Update(Crc32.InitialValue, data, 0, len - 4) ^ Crc32.XorValue;
                return crc == (uint)(data[len - 4] | data[len - 3] << 8 | data[len - 2] << 16 | data[len - 1] << 24);
            }
            // The CRC-16 trailer is read high byte first.
            return Crc16.Update(Crc16.InitialValue, data, 0, len - 2) == (data[len - 2] << 8 | data[len - 1]);
        }

        protected int BuildHEXHeader(byte[] data, Header hdr)
        {
            var len = 0;
            data[len++] = ZPAD;
            data[len++] = ZPAD;
            data[len++] = ZDLE;
            data[len++] = ZHEX;
            var bytes = new byte[] { hdr.Type, hdr.ZP0, hdr.ZP1, hdr.ZP2, hdr.ZP3 };
            var crc16 = Crc16.Update(Crc16.InitialValue, bytes, 0, bytes.Length);
            // The CRC-16 is taken over the five header bytes, then all seven bytes go out as two
            // lowercase hex digits each, 14 digits in all.
            foreach (var b in new byte[] { hdr.Type, hdr.ZP0, hdr.ZP1, hdr.ZP2, hdr.ZP3, (byte)(crc16 >> 8), (byte)crc16 })
            {
                data[len++] = (byte)"0123456789abcdef"[b >> 4];
                data[len++] = (byte)"0123456789abcdef"[b & 0xf];
            }
            data[len++] = CR;
            // LF goes out with its high bit set; ZFIN and ZACK get no trailing XON, so those
            // headers are 20 bytes and others 21.
            data[len++] = LF | 0x80;
            if (hdr.Type != ZFIN && hdr.Type != ZACK)
            {
                data[len++] = XON;
            }
            return len;
        }

        /// <summary>
        /// Takes effect from the reader's next byte: the rest of the current buffer is skipped, and
        /// later reads are made but not parsed until StartListening.
        /// </summary>
        protected void IgnoreAllIncomingData()
        {
            _ignore = true;
        }

        /// <summary>
        /// Ten CANs to cancel at the peer, then ten backspaces.
        /// </summary>
        private readonly byte[] _abortSeq = new byte[] {
            CAN, CAN, CAN, CAN, CAN, CAN, CAN, CAN, CAN, CAN,
            0x08, 0x08, 0x08, 0x08, 0x08, 0x08, 0x08, 0x08, 0x08, 0x08 };

        protected void SendAbortSequence()
        {
            SendPacket(_abortSeq, _abortSeq.Length);
        }

        /// <summary>
        /// Returns once nothing has arrived for a second.
        /// </summary>
        protected void DiscardAllIncomingData()
        {
            // The reader stamps every read, so this returns only after a full second with nothing
            // read; if nothing was read since the process began, the stamp is 0 and it returns at
            // once.
            while (DateTime.UtcNow.Ticks - Interlocked.Read(ref _lastReceptionTimeUtcTicks) <= TimeSpan.TicksPerSecond)
            {
                Thread.Sleep(100);
            }
        }
    }
}
