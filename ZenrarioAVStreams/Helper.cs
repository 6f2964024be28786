namespace Zenrario.Common
{
	/// <summary>
	/// Conversions shared by the stream classes.
	/// </summary>
	public class Helper
	{
		/// <summary>
		/// Joins the low 14 bits of each little-endian 16-bit word into plain bytes, so
		/// FF 1F 00 E8 Fx 07 gives 7F FE 80 01. A last partial byte is dropped.
		/// </summary>
		public static byte[] FourteenToSixteen(byte[] src, int offset, int words)
		{
			byte[] result = new byte[words * 14 / 8];
			int bits = 0;
			int value = 0;
			int pos = 0;
			for (int i = 0; i < words; i++)
			{
				value = (value << 14) | (((src[offset + 2 * i + 1] << 8) | src[offset + 2 * i]) & 0x3fff);
				bits += 14;
				while (bits >= 8 && pos < result.Length)
				{
					bits -= 8;
					result[pos++] = (byte)(value >> bits);
				}
				value &= (1 << bits) - 1;
			}
			return result;
		}
	}
}
