using System.Collections.Generic;

namespace QUAVORIX.Compression
{
	/// <summary>
	/// Files extracted from a zip archive: entry names and contents, by index.
	/// </summary>
	public class FilesArray
	{
		private readonly List<string> names = new List<string>();
		private readonly List<byte[]> contents = new List<byte[]>();

		public int FilesCount
		{
			get { return names.Count; }
		}

		public string GetFileName(int index)
		{
			return names[index];
		}

		public byte[] GetFile(int index)
		{
			return contents[index];
		}

		internal void Add(string name, byte[] content)
		{
			names.Add(name);
			contents.Add(content);
		}
	}
}
