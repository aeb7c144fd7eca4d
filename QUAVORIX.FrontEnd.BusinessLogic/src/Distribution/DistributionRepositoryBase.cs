/*
 * Adapts a LocalDB to the distribution repository interface by passing each call to the database,
 * its DBM connection state, or the distribution client's static checksum check.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution {
    public class DistributionRepositoryBase : IDistributionRepositoryBase {
        protected LocalDB DB;
        public DistributionRepositoryBase(LocalDB db) {
            DB = db;
        }

        /// <summary>
        /// Read from DB.BL.DBM on every access rather than cached, so two reads can differ.
        /// </summary>
        public bool Online { get { return DB.BL.DBM.Online; } }
        public bool ConnectSendActive { get { return DB.BL.DBM.ConnectSendActive; } }
        public bool TableExists(string tableName) { return DB.TableExists(tableName); }
        public DbSystemParameters GetSystemParameters() {
            // DistributionGroupManager takes DistributionGroupFilePrefix from this row and refuses
            // to download when it is empty.
            return DB.SelectObject<DbSystemParameters>("SELECT * FROM system_parameters");
        }

        /// <summary>
        /// Virtual, so a derived repository can resolve subdirectories differently.
        /// </summary>
        public virtual string GetDistributionSubdirectory(string subDirectory) {
            return DB.GetDistributionSubdirectory(subDirectory);
        }
        public QUAVORIX.FrontEnd.Server.FileDistributionManager.DistributionClient.GetFileResults GetFile(string localFileName, string remoteDirectory, string remoteFileName, int fileCRC, long fileSize) {
            return DB.GetFile(localFileName, remoteDirectory, remoteFileName, fileCRC, fileSize);
        }
        /// <summary>
        /// Does not use DB; DistributionFile calls it before GetFile so that a matching local file
        /// skips the download.
        /// </summary>
        public bool FileCRCOK(string localFullFileName, int fileCRC) {
            return QUAVORIX.FrontEnd.Server.FileDistributionManager.DistributionClient.FileCRCOK(localFullFileName, fileCRC);
        }
    }
}
