/*
 * The handler may change the download source flags, the checksum or ref abortOperation.
 */
namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeDownloadSnapshot(ref bool downloadFromFile, ref bool downloadFromDB, ref long bitmapsChecksum, ref bool abortOperation);
}
