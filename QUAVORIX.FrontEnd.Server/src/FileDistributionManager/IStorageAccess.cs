/*
 * Declares file storage behind a write-only repository base directory, covering file queries and
 * changes, chunked binary transfer through caller-supplied buffers, whole-file text access, and
 * URL-based transfers that report success as a bool.
 */
namespace QUAVORIX.FrontEnd.Server.FileDistributionManager
{
    public interface IStorageAccess
    {
        /// <summary>
        /// This property is write-only, so callers that need the base directory later must keep
        /// their own copy.
        /// </summary>
        string RepositoryBaseDir { set; }

        bool Exists(string fileName);
        long Length(string fileName);
        void Move(string originalFileName, string finalFileName);
        void Delete(string fileName);
        int ReadChunk(string fileName, long offset, byte[] buffer);
        void AppendChunk(string fileName, byte[] chunkData, int chunkSize);
        string ReadTextFile(string fileName);
        void WriteTextFile(string fileName, string text);
        bool UploadFile(string sourceFileName, string destinationUrl);
        bool DownloadFile(string sourceUrl, string destinationFileName);
        string[] GetFileNames(string remoteDirectory);
    }
}
