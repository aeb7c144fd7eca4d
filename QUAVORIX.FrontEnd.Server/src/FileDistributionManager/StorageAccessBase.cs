using System.IO;

namespace QUAVORIX.FrontEnd.Server.FileDistributionManager
{
    /// <summary>
    /// This class implements a common base class for distribution file system access for.
    /// distribution file functions.
    /// </summary>
    internal abstract class StorageAccessBase : IStorageAccess
    {
        string _repositoryBaseDir;

        /// <summary>
        /// Determines if the specified file exists.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public abstract bool Exists(string fileName);

        /// <summary>
        /// Gets the length of the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public abstract long Length(string fileName);

        /// <summary>
        /// Moves the file to another location.
        /// </summary>
        /// <param name="originalFileName">The current location of the file.</param>
        /// <param name="finalFileName">Name of the file.</param>
        public abstract void Move(string originalFileName, string finalFileName);

        /// <summary>
        /// Delete the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public abstract void Delete(string fileName);

        /// <summary>
        /// Reads an amount of bytes from an offset position.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="offset">Byte offset position to start reading.</param>
        /// <param name="buffer">Buffer where to send the readed data.</param>
        /// <returns>Returns the amount of bytes readed.</returns>
        public abstract int ReadChunk(string fileName, long offset, byte[] buffer);

        /// <summary>
        /// Appends the chunk of data to the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="chunkData">The chunk data.</param>
        /// <param name="chunkSize">Size of the chunk.</param>
        public abstract void AppendChunk(string fileName, byte[] chunkData, int chunkSize);

        /// <summary>
        /// Reads the text from a file based upon a directory name and a file name, producing a string.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public abstract string ReadTextFile(string fileName);

        /// <summary>
        /// Writes the specified text to a file based upon a directory name and a file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="text">The text.</param>
        public abstract void WriteTextFile(string fileName, string text);

        /// <summary>
        /// Pushes a file to the distribution system using www protocol.
        /// </summary>
        /// <param name="sourceFileName">Source file.</param>
        /// <param name="destinationUrl">Destination URL.</param>
        /// <returns>Returns true if the file was uploaded successfully.</returns>
        public abstract bool UploadFile(string sourceFileName, string destinationUrl);

        /// <summary>
        /// Downloads the file from the distribution system using www protocol.
        /// </summary>
        /// <param name="sourceUrl">The source URL.</param>
        /// <param name="destinationFileName">The destination file full name.</param>
        /// <returns>Returns true if the file was downloaded successfully.</returns>
        public abstract bool DownloadFile(string sourceUrl, string destinationFileName);

        /// <summary>
        /// Gets the legacy file names.
        /// </summary>
        /// <param name="remoteDirectory">The remote directory.</param>
        /// <returns>List of files.</returns>
        public abstract string[] GetFileNames(string remoteDirectory);

        /// <summary>
        /// Sets the repository base directory.
        /// </summary>
        public string RepositoryBaseDir { set { _repositoryBaseDir = value; } }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="repositoryBaseDir">Repository base dir</param>
        internal StorageAccessBase(string repositoryBaseDir)
        {
            _repositoryBaseDir = repositoryBaseDir;
        }

        /// <param name="fileName">Name of the file.</param>
        protected string GetFullPath(string fileName)
        {
            return Path.Combine(_repositoryBaseDir, fileName);
        }

        /// <param name="fileName">Name of the file.</param>
        protected void CreateFileDirectory(string fileName)
        {
            string directoryName = Path.GetDirectoryName(GetFullPath(fileName));
            if (directoryName != null)
            {
                Directory.CreateDirectory(directoryName);
            }
        }
    }
}
