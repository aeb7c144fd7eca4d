using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.Server.FileDistributionManager
{
    /// <summary>
    /// This class implements a simple accessor for local file system files.
    /// </summary>
    class LocalFileSystemStorageAccess : StorageAccessBase
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="repositoryBaseDir">Repository base dir</param>
        internal LocalFileSystemStorageAccess(string repositoryBaseDir)
            : base(repositoryBaseDir)
        {
        }

        /// <summary>
        /// Determines whether the file exists.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public override bool Exists(string fileName)
        {
            return File.Exists(GetFullPath(fileName));
        }

        /// <summary>
        /// Gets the length of the file.
        /// </summary>
        /// <param name="fileName">The file name or url.</param>
        public override long Length(string fileName)
        {
            FileInfo f = new System.IO.FileInfo(GetFullPath(fileName));
            return f.Length;
        }

        /// <summary>
        /// Moves the file to another location.
        /// </summary>
        /// <param name="fileName">The current name of the file.</param>
        /// <param name="finalFileName">The destination for the file.</param>
        public override void Move(string fileName, string finalFileName)
        {
            CreateFileDirectory(finalFileName);

            File.Move(
                GetFullPath(fileName),
                GetFullPath(finalFileName)
            );
        }

        /// <summary>
        /// Deletes the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public override void Delete(string fileName)
        {
            string fileFullPath = GetFullPath(fileName);
            if (File.Exists(fileFullPath))
                File.Delete(fileFullPath);
        }

        /// <summary>
        /// Appends the chunk of data at the end of the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="chunkData">The chunk data.</param>
        /// <param name="chunkSize">Size of the chunk.</param>
        public override void AppendChunk(string fileName, byte[] chunkData, int chunkSize)
        {
            CreateFileDirectory(fileName);

            using (FileStream fs = new FileStream(GetFullPath(fileName), FileMode.Append, FileAccess.Write, FileShare.None))
            {
                fs.Write(chunkData, 0, chunkSize);
            }
        }

        /// <summary>
        /// Reads an amount of bytes from an offset position.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="offset">Byte offset position to start reading.</param>
        /// <param name="buffer">Buffer where to send the readed data.</param>
        /// <returns>Returns the amount of bytes readed.</returns>
        public override int ReadChunk(string fileName, long offset, byte[] buffer)
        {
            using (FileStream fs = new FileStream(GetFullPath(fileName), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                fs.Seek(offset, SeekOrigin.Begin);
                return fs.Read(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Reads the text from a file based in a directory name and a file name producing a string.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public override string ReadTextFile(string fileName)
        {
            using (StreamReader reader = new StreamReader(GetFullPath(fileName)))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Writes the text into a file based upon a directory name and a file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="text">The text.</param>
        public override void WriteTextFile(string fileName, string text)
        {
            CreateFileDirectory(fileName);

            using (StreamWriter writer = new StreamWriter(GetFullPath(fileName)))
            {
                writer.Write(text);
            }
        }

        /// <summary>
        /// Pushes a file to the distribution system using www protocol.
        /// </summary>
        /// <param name="sourceFileName">Source file.</param>
        /// <param name="destinationUrl">Destination URL.</param>
        /// <returns>Returns true if the file was uploaded successfully.</returns>
        public override bool UploadFile(string sourceFileName, string destinationUrl)
        {
            CreateFileDirectory(destinationUrl);

            File.Copy(sourceFileName, destinationUrl, true);
            return true;
        }

        /// <summary>
        /// Downloads the file from the distribution system using www protocol.
        /// </summary>
        /// <param name="sourceUrl">The source URL.</param>
        /// <param name="destFileName">The destination file full name.</param>
        /// <returns>Returns true if the file was downloaded successfully.</returns>
        public override bool DownloadFile(string sourceUrl, string destFileName)
        {
            CreateFileDirectory(destFileName);

            File.Copy(sourceUrl, destFileName, true);
            return true;
        }

        /// <summary>
        /// Gets the legacy file names.
        /// </summary>
        /// <param name="remoteDirectory">The remote directory.</param>
        /// <returns>List of files.</returns>
        public override string[] GetFileNames(string remoteDirectory)
        {
            string directoryName = GetFullPath(remoteDirectory);
            List<string> allFiles = Directory.GetFiles(directoryName).ToList();
            foreach (string subDirectoryName in Directory.GetDirectories(directoryName))
            {
                allFiles.AddRange(GetFileNames(subDirectoryName));
            }

            return allFiles.ToArray();
        }
    }
}
