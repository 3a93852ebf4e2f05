/*
 * Marks a slice of a byte array by buffer, offset and length without copying it, and Set repoints
 * the same instance and returns it so calls can chain.
 */
namespace TestView3._0
{
    public class ByteDataFragment
    {
        private byte[] _buffer;
        private int _offset;
        private int _length;

        public ByteDataFragment()
        {
        }

        public ByteDataFragment(byte[] data, int offset, int length)
        {
            Set(data, offset, length);
        }

        public ByteDataFragment Set(byte[] buffer, int offset, int length)
        {
            _buffer = buffer;
            _offset = offset;
            _length = length;
            return this;
        }

        public byte[] Buffer => _buffer;

        public int Offset => _offset;

        public int Length => _length;
    }
}
