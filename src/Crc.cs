/*
 * The frame checks of XMODEM, YMODEM and ZMODEM: CRC-16/XMODEM (poly 0x1021, MSB first, init 0)
 * and the reflected CRC-32 (poly 0xEDB88320, init and final xor 0xFFFFFFFF).
 */
namespace Crc
{
    public static class Crc16
    {
        public const ushort InitialValue = 0;

        /// <summary>
        /// Shifts the byte into the high 8 bits, then runs eight MSB-first steps that xor 0x1021
        /// whenever the top bit falls out.
        /// </summary>
        public static ushort Update(ushort crc, byte value)
        {
            crc ^= (ushort)(value << 8);
            for (int i = 0; i < 8; i++)
            {
                crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }

        public static ushort Update(ushort crc, byte[] data, int offset, int count)
        {
            // Processes data[offset] through data[offset + count - 1]; a count of 0 returns crc
            // unchanged.
            for (int i = offset; i < offset + count; i++)
            {
                crc = Update(crc, data[i]);
            }
            return crc;
        }
    }

    public static class Crc32
    {
        public const uint InitialValue = 0xFFFFFFFF;
        public const uint XorValue = 0xFFFFFFFF;

        /// <summary>
        /// This is the reflected form: low bit first, poly 0xEDB88320. The caller starts from
        /// InitialValue and xors the result with XorValue itself, because this method applies
        /// neither. That also lets a long input be fed in pieces.
        /// </summary>
        public static uint Update(uint crc, byte[] data, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return crc;
        }
    }
}
