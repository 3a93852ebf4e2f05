/*
 * Starting values for a CRC register: all zeros or one of two nonzero seeds.
 */
namespace TestView3._0
{
	public enum InitialCrcValue
	{
		Zeros,
		NonZero1 = 0xffff,
		NonZero2 = 0x1D0F
	}
}
