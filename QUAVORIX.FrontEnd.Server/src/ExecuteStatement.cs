using System.Xml;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// A statement that a till sends in an &lt;execute&gt; element with its transaction, run in the
    /// same database transaction once the transaction is stored. An optional server attribute
    /// (oracle, sqlserver, db2, postgres, sqlite) limits it to one kind of database; ":transactionID"
    /// in the text becomes the stored transaction's id.
    /// </summary>
    internal class ExecuteStatement
    {
        private readonly string _statement;
        private readonly string _server;

        public ExecuteStatement(XmlNode executeNode)
        {
            _statement = executeNode.InnerText;
            _server = executeNode.Attributes?["server"]?.Value;
        }

        /// <summary>
        /// Runs for a transaction inserted or updated now; not for one deleted or already stored.
        /// </summary>
        public void Execute(long transactionID, GenericDbCommand cmd, TransactionProcessingStatus status)
        {
            if (status != TransactionProcessingStatus.Inserted && status != TransactionProcessingStatus.Updated)
                return;
            if (!string.IsNullOrEmpty(_server) && !string.Equals(_server, ServerName(cmd.Connection.Provider), System.StringComparison.OrdinalIgnoreCase))
                return;
            cmd.ClearParameters();
            cmd.CommandText = _statement.Replace(":transactionID", transactionID.ToString());
            Trace.TrcFull("Execute statement of transaction {0}: {1}", transactionID, cmd.CommandText);
            cmd.ExecuteNonQuery();
        }

        private static string ServerName(ProviderType provider)
        {
            return provider == ProviderType.SqlServer ? "sqlserver" : provider.ToString().ToLower();
        }
    }
}
