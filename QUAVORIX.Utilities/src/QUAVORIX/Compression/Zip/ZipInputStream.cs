using System;
using System.IO;
using System.IO.Compression;

namespace QUAVORIX.Compression.Zip
{
	/// <summary>
	/// A zip archive read from a stream; CompressionHelper.ZipStreamToFilesArray extracts it.
	/// </summary>
	public class ZipInputStream : IDisposable
	{
		internal ZipArchive Archive { get; }

		public ZipInputStream(Stream baseStream)
		{
			Archive = new ZipArchive(baseStream, ZipArchiveMode.Read);
		}

		public void Dispose()
		{
			Archive.Dispose();
		}
	}
}
