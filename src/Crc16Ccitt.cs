/*
 * The CRC-16 (poly 0x1021) of a YMODEM block from the given start value, as two bytes, high byte
 * first, the order they are sent in.
 */
using Crc;

namespace TestView3._0
{
    public class Crc16Ccitt
    {
        private readonly ushort initialValue;

        public Crc16Ccitt(InitialCrcValue initialValue)
        {
            this.initialValue = (ushort)initialValue;
        }

        public byte[] ComputeChecksumBytes(byte[] bytes)
        {
            ushort crc = Crc16.Update(initialValue, bytes, 0, bytes.Length);
            return new byte[] { (byte)(crc >> 8), (byte)crc };
        }
    }
}
