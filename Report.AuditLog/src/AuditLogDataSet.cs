using System.Data;

namespace Report.AuditLog
{
    /// <summary>
    /// Data of the audit log report: table AuditLog, one row per audit log entry, newest first.
    /// </summary>
    public class AuditLogDataSet : DataSet
    {
        public AuditLogDataSet()
        {
            DataSetName = "AuditLogDataSet";
            Tables.Add("AuditLog");
        }
    }
}
