/*
 * Downloads one media file of a distribution group into its local folder. It creates the folder
 * when needed and skips the transfer when the local copy already passes the CRC check. Parameters
 * arrive as DownloadParams, which pairs the cancellation manager with a MediaParams giving owner,
 * local and remote folders, file name, CRC and size. TryDownload runs the work through TryExecute,
 * so any thrown error becomes a traced false result. Only GenericError results are retried, for up
 * to four attempts.
 */
using System;
using System.IO;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Server;
using FileDistributionManager = QUAVORIX.FrontEnd.Server.FileDistributionManager;

namespace QUAVORIX.FrontEnd.BusinessLogic.Distribution
{
    public class DistributionFile : DistributionTaskBase, IDistributionDownload, ITaskRunner {
        #region Nested Classes
        public class DownloadParams {
            #region nested
            /// <summary>
            /// Describes one file. The cleanup path builds these with only owner id, owner code and
            /// file name, leaving folders empty and CRC and size at 0.
            /// </summary>
            public class MediaParams {
                #region Properties
                public int OwnerId { get; internal set; }
                public string OwnerCode { get; internal set; }
                public string LocalFullDirectory { get; internal set; }
                public string RemoteSubDirectory { get; internal set; }
                public string AssignedFilename { get; internal set; }
                public int FileCRC { get; internal set; }
                public long FileSize { get; internal set; }

                #endregion

                #region CTors
                public MediaParams(int ownerId, string ownerCode, string localFullDirectory, string remoteSubDirectory, string assignedFilename, int fileCRC, long fileSize) {
                    OwnerId = ownerId;
                    OwnerCode = ownerCode;
                    LocalFullDirectory = localFullDirectory;
                    RemoteSubDirectory = remoteSubDirectory;
                    AssignedFilename = assignedFilename;
                    FileCRC = fileCRC;
                    FileSize = fileSize;
                }
                #endregion
            }
            #endregion

            #region Properties
            public ICancellationTokenManager Ctm { get; set; }
            public MediaParams MediaData { get; set; }
            #endregion

            #region CTors
            public DownloadParams(ICancellationTokenManager ctm, MediaParams mediaData) {
                    Ctm = ctm;
                    MediaData = mediaData;
                }
            #endregion
        }
        #endregion

        #region CTors
        public DistributionFile(IDistributionRepositoryBase repository) : base(repository) { }
        #endregion

        #region IDistributionDownload

        protected IDistributionRepositoryBase Repository { get { return DistributionRepositoryBase; } }

        /// <summary>
        /// An argument of any other type becomes null through the cast, so Download throws and the
        /// result is false.
        /// </summary>
        public bool TryDownload<T>(T dp) {
            return TryExecute<DownloadParams, bool>(Download, dp as DownloadParams);
        }

        protected bool Download(DownloadParams dp) {
            const int RETRY_COUNT = 4;

            if (dp == null) { throw new Exception("DistributionItemFile: DownloadParam null"); }
            if (Repository == null) { throw new Exception("Download media repository is null during download"); }

            DownloadParams.MediaParams mp = dp.MediaData;
            // This check runs before the folder is created, so a row without a file name leaves no
            // new folder behind.
            if (string.IsNullOrEmpty(mp.AssignedFilename)) { throw new Exception($"Download media assigned file name invalid, local folder: {mp.LocalFullDirectory}, OwnerId: {mp.OwnerId}"); }

            if (!Directory.Exists(mp.LocalFullDirectory)) {
                DirectoryInfo di = Directory.CreateDirectory(mp.LocalFullDirectory);
                Trace.Trc($"Create folder {di.FullName}");
            }

            // Starting at GenericError lets the loop run at least once. If cancellation is already
            // requested, the loop is skipped and the method returns false.
            FileDistributionManager.DistributionClient.GetFileResults result = FileDistributionManager.DistributionClient.GetFileResults.GenericError;
            int i = 0;
            // Each pass re-checks the local file, so a file that becomes valid between attempts
            // stops the loop. Any result other than GenericError, including OK and FileMissing,
            // ends the loop.
            while (i < RETRY_COUNT && result == FileDistributionManager.DistributionClient.GetFileResults.GenericError && !IsCancellationRequested(dp.Ctm)) {
                string localFile = Path.Combine(mp.LocalFullDirectory, mp.AssignedFilename);

                if (Repository.FileCRCOK(localFile, mp.FileCRC)) {
                    result = FileDistributionManager.DistributionClient.GetFileResults.OK;
                } else {
                    Trace.Trc($"## Distribution media, download {Path.Combine(mp.RemoteSubDirectory, mp.AssignedFilename)}");
                    result = Repository.GetFile(localFile, mp.RemoteSubDirectory, mp.AssignedFilename, mp.FileCRC, mp.FileSize);
                }
                // FileMissing is not counted as an attempt, and because it also ends the loop, the
                // four-attempts trace below is not written for it.
                if (result == FileDistributionManager.DistributionClient.GetFileResults.FileMissing) {
                    Trace.Trc($"Unable to download file for distribution detail with ID {mp.OwnerCode}\n  Remote filename: {mp.AssignedFilename}\n  The remote file is missing");
                } else {
                    i++;
                }
            }
            // For example, GenericError, GenericError, OK gives i = 3 and returns true, while four
            // GenericErrors give i = 4, write this trace and return false.
            if (i == RETRY_COUNT && result != FileDistributionManager.DistributionClient.GetFileResults.OK) {
                Trace.Trc($"Unable to download file for distribution detail with ID {mp.OwnerCode}\n  Remote filename: {mp.AssignedFilename}");
            }
            return result == FileDistributionManager.DistributionClient.GetFileResults.OK;
        }

        /// <summary>
        /// It take no action since only parent node (Medias, Articles, Menus) delete the folder if all child are unused 
        /// </summary>
        public bool TryCleanUp(ICancellationTokenManager ctm) { return false; }
        #endregion
    }
}
