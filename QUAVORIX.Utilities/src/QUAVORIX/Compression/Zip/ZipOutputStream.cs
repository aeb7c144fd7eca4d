using System;
using System.IO;
using System.IO.Compression;

namespace QUAVORIX.Compression.Zip
{
	/// <summary>
	/// Writes a zip archive to a stream, one entry after the other: PutNextEntry, Write..., then
	/// Finish and Close.
	/// </summary>
	public class ZipOutputStream : IDisposable
	{
		private readonly Stream baseStream;
		private ZipArchive archive;
		private Stream entryStream;
		private CompressionLevel level = CompressionLevel.Optimal;

		public ZipOutputStream(Stream baseStream)
		{
			this.baseStream = baseStream;
			archive = new ZipArchive(baseStream, ZipArchiveMode.Create, true);
		}

		/// <summary>Compression level of the next entries: 0 stores, 1-3 fast, 4-9 best.</summary>
		public void SetLevel(int level)
		{
			this.level = level <= 0 ? CompressionLevel.NoCompression : level <= 3 ? CompressionLevel.Fastest : CompressionLevel.Optimal;
		}

		public void PutNextEntry(ZipEntry entry)
		{
			CloseEntry();
			ZipArchiveEntry archiveEntry = archive.CreateEntry(entry.Name, level);
			archiveEntry.LastWriteTime = entry.DateTime;
			entryStream = archiveEntry.Open();
		}

		/// <summary>Writes data of the current entry.</summary>
		public void Write(byte[] buffer, int offset, int count)
		{
			entryStream.Write(buffer, offset, count);
		}

		/// <summary>Ends the archive; the base stream stays open until Close.</summary>
		public void Finish()
		{
			CloseEntry();
			if (archive != null) archive.Dispose();
			archive = null;
		}

		public void Close()
		{
			Finish();
			baseStream.Close();
		}

		public void Dispose()
		{
			Close();
		}

		private void CloseEntry()
		{
			if (entryStream != null) entryStream.Dispose();
			entryStream = null;
		}
	}
}
