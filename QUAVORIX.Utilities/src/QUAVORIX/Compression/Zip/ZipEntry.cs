using System;

namespace QUAVORIX.Compression.Zip
{
	/// <summary>
	/// Description of one file put into a ZipOutputStream. Size and Crc are informative: the
	/// archive computes its own.
	/// </summary>
	public class ZipEntry
	{
		/// <summary>Name of the entry inside the archive (relative path).</summary>
		public string Name { get; }
		public DateTime DateTime { get; set; } = DateTime.Now;
		public long Size { get; set; }
		public long Crc { get; set; }

		public ZipEntry(string name)
		{
			Name = name;
		}
	}
}
