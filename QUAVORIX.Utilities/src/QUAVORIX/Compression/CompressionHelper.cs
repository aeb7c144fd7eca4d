using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using QUAVORIX.Compression.Zip;

namespace QUAVORIX.Compression
{
	/// <summary>
	/// GZip of strings, byte arrays, files and serialized objects, and zip archives of files.
	/// "GZipXToArray" methods give gzip data, "GZipArrayToX" methods take gzip data. Strings are UTF-8.
	/// </summary>
	public static class CompressionHelper
	{
		#region GZip

		public static byte[] GzipCompress(byte[] data)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress, true))
				{
					gzip.Write(data, 0, data.Length);
				}
				return output.ToArray();
			}
		}

		public static byte[] GZipStringToArray(string text)
		{
			return GzipCompress(Encoding.UTF8.GetBytes(text));
		}

		public static string GZipArrayToString(byte[] data)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (GZipStream gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
				{
					gzip.CopyTo(output);
				}
				return Encoding.UTF8.GetString(output.ToArray());
			}
		}

		/// <summary>Unpacks gzip data into a new file.</summary>
		public static void GZipArrayToFile(byte[] data, string fileName)
		{
			GZipArrayToFile(data, data.Length, fileName, false);
		}

		/// <summary>Unpacks gzip data into the file, added at its end when append is true.</summary>
		public static void GZipArrayToFile(byte[] data, string fileName, bool append)
		{
			GZipArrayToFile(data, data.Length, fileName, append);
		}

		/// <summary>Unpacks the first length bytes of data (gzip) into the file.</summary>
		public static void GZipArrayToFile(byte[] data, int length, string fileName, bool append)
		{
			using (GZipStream gzip = new GZipStream(new MemoryStream(data, 0, length), CompressionMode.Decompress))
			using (FileStream output = new FileStream(fileName, append ? FileMode.Append : FileMode.Create, FileAccess.Write))
			{
				gzip.CopyTo(output);
			}
		}

		public static byte[] GZipFileToArray(string fileName)
		{
			return GZipFileToArray(fileName, 0, int.MaxValue);
		}

		/// <summary>Gzips at most count bytes of the file, starting at startPosition.</summary>
		public static byte[] GZipFileToArray(string fileName, long startPosition, int count)
		{
			using (FileStream input = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (MemoryStream output = new MemoryStream())
			{
				input.Position = startPosition;
				using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress, true))
				{
					byte[] buffer = new byte[81920];
					int read;
					long left = count;
					while (left > 0 && (read = input.Read(buffer, 0, (int)Math.Min(buffer.Length, left))) > 0)
					{
						gzip.Write(buffer, 0, read);
						left -= read;
					}
				}
				return output.ToArray();
			}
		}

		/// <summary>Binary-serializes the object and gzips it.</summary>
		public static byte[] CompressObject(this object value, CompressionLevel level)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (GZipStream gzip = new GZipStream(output, level, true))
				{
					new BinaryFormatter().Serialize(gzip, value);
				}
				return output.ToArray();
			}
		}

		/// <summary>Inverse of CompressObject.</summary>
		public static object DecompressObject(byte[] data)
		{
			using (GZipStream gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
			{
				return new BinaryFormatter().Deserialize(gzip);
			}
		}

		#endregion

		#region Zip

		/// <summary>Names of the entries of the zip file (folders end with '/').</summary>
		public static StringCollection GetZipFileContents(string zipFileName)
		{
			StringCollection result = new StringCollection();
			using (ZipArchive archive = ZipFile.OpenRead(zipFileName))
			{
				foreach (ZipArchiveEntry entry in archive.Entries)
				{
					result.Add(entry.FullName);
				}
			}
			return result;
		}

		public static FilesArray ZipFileToFilesArray(string zipFileName)
		{
			using (ZipArchive archive = ZipFile.OpenRead(zipFileName))
			{
				return ToFilesArray(archive);
			}
		}

		public static FilesArray ZipStreamToFilesArray(ZipInputStream zipStream)
		{
			return ToFilesArray(zipStream.Archive);
		}

		/// <summary>Zips the files: key is the file path, value the entry name.</summary>
		public static void CompressFiles(string zipFileName, Dictionary<string, string> files)
		{
			using (ZipArchive archive = new ZipArchive(File.Create(zipFileName), ZipArchiveMode.Create))
			{
				foreach (KeyValuePair<string, string> file in files)
				{
					archive.CreateEntryFromFile(file.Key, file.Value);
				}
			}
		}

		/// <summary>
		/// Zips the files of baseDirectory matching searchPatterns (with compressSubDirectories, those
		/// of its subdirectories matching subDirectoriesPattern instead), named relative to
		/// baseDirectory. No archive is written when no file matches. With deleteCompressedFiles the
		/// files, and the subdirectories left empty, are deleted afterwards. Returns the file count.
		/// </summary>
		public static int CompressFiles(string zipFileName, string baseDirectory, bool compressSubDirectories,
			string subDirectoriesPattern, bool deleteCompressedFiles, params string[] searchPatterns)
		{
			if (string.IsNullOrEmpty(subDirectoriesPattern)) subDirectoriesPattern = "*";
			string[] directories = compressSubDirectories ? Directory.GetDirectories(baseDirectory, subDirectoriesPattern) : new[] { baseDirectory };
			List<string> fileNames = new List<string>();
			foreach (string directory in directories)
			{
				foreach (string searchPattern in searchPatterns)
				{
					fileNames.AddRange(Directory.GetFiles(directory, searchPattern));
				}
			}
			if (fileNames.Count == 0) return 0;

			ZipFiles(zipFileName, baseDirectory, fileNames);
			if (deleteCompressedFiles)
			{
				fileNames.ForEach(File.Delete);
				foreach (string directory in Directory.GetDirectories(baseDirectory, subDirectoriesPattern))
				{
					if (Directory.GetFiles(directory).Length == 0 && Directory.GetDirectories(directory).Length == 0)
						Directory.Delete(directory);
				}
			}
			return fileNames.Count;
		}

		/// <summary>
		/// Zips every file under directory (subdirectories included), named relative to it, and
		/// lists the archive written in zipFilesList.
		/// </summary>
		public static void CompressAllFiles(string zipFileName, string directory, ref List<string> zipFilesList)
		{
			string zipFullName = Path.GetFullPath(zipFileName);
			List<string> fileNames = new List<string>();
			foreach (string fileName in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
			{
				if (Path.GetFullPath(fileName) != zipFullName) fileNames.Add(fileName);
			}
			ZipFiles(zipFileName, directory, fileNames);
			if (!zipFilesList.Contains(zipFileName)) zipFilesList.Add(zipFileName);
		}

		private static void ZipFiles(string zipFileName, string baseDirectory, List<string> fileNames)
		{
			using (ZipArchive archive = new ZipArchive(File.Create(zipFileName), ZipArchiveMode.Create))
			{
				foreach (string fileName in fileNames)
				{
					string entryName = fileName.StartsWith(baseDirectory) ? fileName.Substring(baseDirectory.Length) : Path.GetFileName(fileName);
					archive.CreateEntryFromFile(fileName, entryName.TrimStart('\\', '/'));
				}
			}
		}

		private static FilesArray ToFilesArray(ZipArchive archive)
		{
			FilesArray result = new FilesArray();
			foreach (ZipArchiveEntry entry in archive.Entries)
			{
				if (entry.Name == "") continue; // folder
				using (Stream input = entry.Open())
				using (MemoryStream content = new MemoryStream())
				{
					input.CopyTo(content);
					result.Add(entry.FullName, content.ToArray());
				}
			}
			return result;
		}

		#endregion
	}
}
