namespace QUAVORIX.Compression.Checksums
{
	/// <summary>
	/// Adler-32 checksum (as in zlib) over bytes.
	/// </summary>
	public class Adler32
	{
		private const uint Base = 65521;
		private uint checksum = 1;

		/// <summary>The checksum of the data given so far.</summary>
		public long Value
		{
			get { return checksum; }
		}

		public void Update(byte[] buffer, int offset, int count)
		{
			uint a = checksum & 0xFFFF, b = checksum >> 16;
			for (int i = offset; i < offset + count; i++)
			{
				a = (a + buffer[i]) % Base;
				b = (b + a) % Base;
			}
			checksum = (b << 16) | a;
		}
	}
}
