using System;

namespace QUAVORIX.Update.Components
{
    /// <summary>
    /// One file of the server's file list: where it lies on the server and in the download cache,
    /// and the CRC and time of both copies.
    /// </summary>
    public class DownloadFile
    {
        public string LocalFilePath;
        public string ServerFilePath;
        public bool IsFramekwork;
        public uint ServerFileCRC;
        public DateTime ServerModifiedTime;
        public uint LocalFileCRC;
        public DateTime LocalModifiedTime;
        public bool ToDownload;
    }
}
