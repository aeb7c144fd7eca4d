using System.IO;

namespace QUAVORIX.Compression.Checksums
{
	/// <summary>
	/// CRC-32 (IEEE 802.3, as in zip and gzip) over bytes or a file's contents.
	/// </summary>
	public class Crc32
	{
		private static readonly uint[] table = CreateTable();
		private uint crc;

		/// <summary>The CRC of the data given so far.</summary>
		public long Value
		{
			get { return crc; }
		}

		public void Reset()
		{
			crc = 0;
		}

		public void Update(byte[] buffer)
		{
			Update(buffer, 0, buffer.Length);
		}

		public void Update(byte[] buffer, int offset, int count)
		{
			uint c = crc ^ 0xFFFFFFFF;
			for (int i = offset; i < offset + count; i++)
			{
				c = table[(c ^ buffer[i]) & 0xFF] ^ (c >> 8);
			}
			crc = c ^ 0xFFFFFFFF;
		}

		/// <summary>Adds the whole contents of the file.</summary>
		public void Update(string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				byte[] buffer = new byte[81920];
				int read;
				while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					Update(buffer, 0, read);
				}
			}
		}

		private static uint[] CreateTable()
		{
			uint[] result = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
				{
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
				}
				result[n] = c;
			}
			return result;
		}
	}
}
