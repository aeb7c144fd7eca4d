using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Server.FileDistributionManager;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    /// <summary>
    /// This interface defines a (Distribution) Repository. (Distribution DataAccess between Business and Data Layers).
    /// </summary>
    public interface IDistributionRepositoryBase : IRepositoryBase
    {
        /// <summary>
        /// Tables the exists.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <returns></returns>
        bool TableExists(string tableName);
        /// <summary>
        /// Gets the system parameters.
        /// </summary>
        /// <returns></returns>
        DbSystemParameters GetSystemParameters();
        /// <summary>
        /// Returns the distribution path for the given subdirectory name.
        /// </summary>
        string GetDistributionSubdirectory(string subDirectory);
        /// <summary>
        /// Gets the file.
        /// </summary>
        /// <param name="localFileName">Name of the local file.</param>
        /// <param name="remoteDirectory">The remote directory.</param>
        /// <param name="remoteFileName">Name of the remote file.</param>
        /// <param name="fileCRC">The file CRC.</param>
        /// <param name="fileSize">Size of the file.</param>
        /// <returns></returns>
        DistributionClient.GetFileResults GetFile(string localFileName, string remoteDirectory, string remoteFileName, int fileCRC, long fileSize);
        /// <summary>
        /// Files the CRCOK.
        /// </summary>
        /// <param name="localFullFileName">Name of the local full file.</param>
        /// <param name="fileCRC">The file CRC.</param>
        /// <returns></returns>
        bool FileCRCOK(string localFullFileName, int fileCRC);
    }
}
