namespace QUAVORIX.FrontEnd.BusinessLogic
{
    // Warning: don't change order of any element. You could create a problem in ui
    public enum SnapshotDownloadMode
    {
        /// <summary>
        /// Positional values; do not reorder.
        /// </summary>
        NotSpecified,
        CentralDB,
        File
    }
}
