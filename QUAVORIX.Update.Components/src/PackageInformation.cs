using System;

namespace QUAVORIX.Update.Components
{
    /// <summary>
    /// The update package as the server's update configuration describes it, with its file counts.
    /// </summary>
    public class PackageInformation
    {
        public string PackageName { get; set; } = "";
        public DateTime ActivationDate { get; set; } = DateTime.MinValue;
        public int TotalFiles { get; set; }
        public int FilesToDownload { get; set; }
        public bool Activated { get; set; }
    }
}
