using System;
using System.Collections.Generic;
using System.IO;

namespace QUAVORIX.Update.Components
{
    /// <summary>
    /// Downloads the files of an update into the update cache, one after the other, and raises
    /// DownloadComplete when every file arrived with the server's CRC.
    /// </summary>
    internal class Downloader
    {
        private readonly Updater updater;

        public delegate void DownloadCompleteEvent(PackageInformation package);
        public event DownloadCompleteEvent DownloadComplete;
        public event Updater.FileDownloadedEvent FileDownloaded;
        public event NotifyPackageInformationEvent NotifyPackageInformation;

        public Downloader(Updater updater)
        {
            this.updater = updater;
        }

        /// <summary>
        /// Files already in the cache with the server's CRC and time are skipped. The updater's
        /// SyncDownloadResult ends as Failed when a file could not be downloaded, otherwise as the
        /// result of installing the update (UpToDate when nothing changed).
        /// </summary>
        public void DownloadVersion(PackageInformation package, List<DownloadFile> files)
        {
            foreach (DownloadFile file in files)
            {
                if (!file.ToDownload)
                    continue;
                bool ok;
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file.LocalFilePath));
                    updater.Trace("Downloading {0}", file.ServerFilePath);
                    ok = WebCommunicator.DownloadFile(file, updater);
                }
                catch (Exception ex)
                {
                    updater.Trace("Download of {0} failed: {1}", file.ServerFilePath, ex.Message);
                    ok = false;
                }
                if (!ok)
                {
                    updater.Trace("File {0} does not match the server's CRC, download aborted", file.ServerFilePath);
                    updater.SyncDownloadResult = UpdateResult.Failed;
                    updater.IsDownloading = false;
                    return;
                }
                file.LocalFileCRC = file.ServerFileCRC;
                file.LocalModifiedTime = new FileInfo(file.LocalFilePath).LastWriteTime;
                file.ToDownload = false;
                FileDownloaded?.Invoke(file.LocalFilePath);
                if (package != null)
                {
                    package.FilesToDownload--;
                    NotifyPackageInformation?.Invoke(package);
                }
            }

            UpdateResult result = UpdateResult.UpToDate;
            Updater.DownloadCompleteEvent onInstalled = r => result = r;
            updater.DownloadComplete += onInstalled;
            try
            {
                DownloadComplete?.Invoke(package);
            }
            finally
            {
                updater.DownloadComplete -= onInstalled;
            }
            updater.SyncDownloadResult = result;
        }
    }
}
