/*
 * Computes a 32-bit CRC byte by byte, most significant bit first, from a 256-entry table that
 * generate builds for polynomial 0x04C11DB7. The table is static and shared, so Init must run once
 * before any GetCRC call.
 */
namespace NorlaNix
{
	class FastCRC
	{
		public readonly uint POLYNOMIAL = 0x04C11DB7;
		public readonly uint MASK = 0x80000000;
		
		public FastCRC()
		{
		}
		
		public static uint[] crc_table = new uint[256];
		
		public bool Init()
		{
			generate();
			return true;
		}
		
		
		public void generate()
		{
			for (int index = 0; index < 256; ++index)
			{
				int n_bit_in;
				uint result = (uint)index << 24;
				for (n_bit_in = 0; n_bit_in < 8; ++n_bit_in)
				{
					if ((result & MASK) == 0)
					{
						result = result << 1;
					}
					else
					{
						// For index 1, the set bit reaches bit 31 after seven plain shifts, and
						// the eighth step folds in the polynomial, so crc_table[1] is 0x04C11DB7.
						result = (result << 1) ^ POLYNOMIAL;
					}
				}
				crc_table[index] = result;
			}
		}
        
		public bool GetCRC(byte[] buffer, int length, ref uint crc)
		{
			int index;
			int i = 0;
			// The register starts at 0 and gets no final XOR, so the single byte 0x01 selects
			// index 1 and yields 0x04C11DB7.
			uint result = 0;
			for (int n_length_in = 0; n_length_in < length; ++n_length_in)
			{
				index = ((int)(result >> 24) ^ buffer[i++]) & 0xFF;
				result = (result << 8) ^ crc_table[index];
			}
			crc = result;
			return true;
		}
	}
}
