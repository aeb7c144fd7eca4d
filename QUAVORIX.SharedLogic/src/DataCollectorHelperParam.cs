/*
 * Holds the paths and file extension that DataCollectorHelper reads while collecting. The *BaseDir
 * values and FilesPath are source locations. The *Dir values are names appended to the temporary
 * folder. Both kinds are joined by plain concatenation, so they must end with a separator.
 */
namespace QUAVORIX.SharedLogic
{
  public class DataCollectorHelperParam
  {
    public string SourceIniFileName { get; set; }
    public string AuditLogBaseDir { get; set; }
    public string DataToSendBaseDir { get; set; }
    public string DbTransactionsBaseDir { get; set; }
    public string JournalsBaseDir { get; set; }
    public string TransactionsBaseDir { get; set; }
    public string OfflineTransactionsBaseDir { get; set; }
    public string DbTransactionsDir { get; set; }
    public string TransactionsDir { get; set; }
    public string OfflineTransactionsDir { get; set; }
    public string JournalDir { get; set; }
    public string LocalDbDirectory { get; set; }
    public string FilesPath { get; set; }
    public string JournalFileExtension { get; set; }

    /// <summary>
    /// The argument order differs from the property order: transactionsDir comes before
    /// dbTransactionsDir. Callers must pass values in the constructor's order.
    /// </summary>
    public DataCollectorHelperParam(string sourceIniFileName, string filesPath, string auditLogBaseDir, string dataToSendBaseDir, string dbTransactionsBaseDir, string journalsBaseDir, string transactionsBaseDir, string offlineTransactionsBaseDir, string transactionsDir, string dbTransactionsDir, string offlineTransactionsDir, string journalDir, string localDbDirectory, string journalFileExtension)
    {
      this.SourceIniFileName = sourceIniFileName;
      this.FilesPath = filesPath;
      this.AuditLogBaseDir = auditLogBaseDir;
      this.DataToSendBaseDir = dataToSendBaseDir;
      this.DbTransactionsBaseDir = dbTransactionsBaseDir;
      this.JournalsBaseDir = journalsBaseDir;
      this.TransactionsBaseDir = transactionsBaseDir;
      this.OfflineTransactionsBaseDir = offlineTransactionsBaseDir;
      this.TransactionsDir = transactionsDir;
      this.DbTransactionsDir = dbTransactionsDir;
      this.OfflineTransactionsDir = offlineTransactionsDir;
      this.JournalDir = journalDir;
      this.LocalDbDirectory = localDbDirectory;
      this.JournalFileExtension = journalFileExtension;
    }
  }
}
