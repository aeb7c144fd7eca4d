/*
 * Writes transaction, withdrawal and generic XML-described records into the database of an alias,
 * and reads subsidy usage per card. Each XML node names a table; its typed child elements become
 * parameterised columns through GetDBValue and InsertFields, after the insert methods have put the
 * row's own id or its master reference first. Master and child rows share one GenericDbCommand and
 * its transaction, and the master id reaches the child inserts through a ref parameter.
 * Duplicate-key errors are turned into InsertResult values; for master rows the transaction is
 * rolled back and restarted before existing rows are updated. Stored procedure lists, transaction
 * sequences and print-type helpers are cached per alias across calls.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.ServiceModel;
using System.Text;
using System.Xml;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;

using Trace = QUAVORIX.Core.Debug.Trace;

#endregion

namespace QUAVORIX.FrontEnd.Server
{
    public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
    {
        /// <summary>
        /// Sums subsidy amount and subsidy count for one card and subsidy over bookkeeping dates
        /// from startDate to endDate, both inclusive, optionally limited to a time-of-day window
        /// given in seconds after midnight; the results come back through the ref parameters. Rows
        /// with a non-null delete_operator_id are left out.
        /// </summary>
        public void GetSubsidyPassagesSpentInTimeSlot2(string dbAlias, int subsidyID, string cardNum,
            DateTime startDate, DateTime endDate, int startTimeSeconds, int endTimeSeconds, ref int numPassages, ref decimal amountSpent)
        {
            GenericDbCommand cmd = null;
            Stopwatch sw = Stopwatch.StartNew();

            // The seconds are shown as clock times by adding them to today's midnight; the end
            // time is printed only when it is positive.
            Trace.Trc("GetSubsidyPassageSpent Alias={0}, SubsidyID={1}, CardNum='{2}', StartDate={3}, startTime={4}{5}",
                dbAlias, subsidyID, cardNum, startDate, DateTime.Today.AddSeconds(startTimeSeconds).TimeOfDay.ToString(),
                endTimeSeconds <= 0 ? "" : (", endTime=" + DateTime.Today.AddSeconds(endTimeSeconds).TimeOfDay.ToString()));
            try
            {
                cmd = CreateCommand(dbAlias);

                string timeConstraintSQL = null;
                // The window filter is built only when at least one bound is non-zero; with both
                // zero every time of day counts.
                if (startTimeSeconds != 0 || endTimeSeconds != 0)
                {
                    string function;
                    // Each provider needs its own SQL for the time of day in seconds. Oracle, SQL
                    // Server and SQLite take the seconds between bookkeeping_date and trans_date
                    // modulo SECONDS_IN_DAY. Postgres adds up hour, minute and second of
                    // trans_date, and DB2 uses MIDNIGHT_SECONDS.
                    switch (cmd.Connection.Provider)
                    {
                        case ProviderType.Oracle:
                            function = String.Format("MOD((t.trans_date - t.bookkeeping_date) * {0}, {0})", DateTimeUtilities.SECONDS_IN_DAY);
                            break;
                        case ProviderType.SqlServer:
                            function = string.Format("DATEDIFF(second, t.bookkeeping_date, t.trans_date) % {0}", DateTimeUtilities.SECONDS_IN_DAY);
                            break;
                        case ProviderType.SQLite:
                            function = string.Format("(strftime('%s',t.trans_date) - strftime('%s',t.bookkeeping_date)) % {0}",
                                DateTimeUtilities.SECONDS_IN_DAY);
                            break;
                        case ProviderType.Postgres:
                            function = "(DATE_PART('hour', t.trans_date) * 60 + DATE_PART('minute', t.trans_date)) * 60 + DATE_PART('second', t.trans_date)";
                            break;
                        case ProviderType.DB2:
                            function = "MIDNIGHT_SECONDS(t.trans_date)";
                            break;
                        // Other providers get no time filter, so the sum covers the whole day;
                        // only a log warning records this.
                        default:
                            function = null;
                            Trace.Log("Warning: time constraint not applied to subsidy usage calculation");
                            break;
                    }

                    if (!String.IsNullOrEmpty(function))
                    {
                        // With f as the time expression: start 28800, end 36000 gives " AND (f >=
                        // 28800 AND f <= 36000)". Start 79200, end 21600 (start after end) gives "
                        // AND (f >= 79200 OR f <= 21600)", a window across midnight. Start 0, end
                        // 36000 gives " AND (1 = 1 AND f <= 36000)". Start 28800, end 0 gives "
                        // AND (f >= 28800)".
                        timeConstraintSQL = string.Format(" AND ({0}{1})", 
                            startTimeSeconds > 0 ? string.Format("{0} >= {1}", function, startTimeSeconds) : "1 = 1",
                            endTimeSeconds > 0 ? 
                                startTimeSeconds <= endTimeSeconds ? 
                                    string.Format(" AND {0} <= {1}", function, endTimeSeconds) :
                                    string.Format(" OR {0} <= {1}", function, endTimeSeconds) :
                                "");
                    }
                }

                // Placeholder {4} is the end date and {3} the optional window, which formats as
                // empty when null. Dates and the card number go in as literals from
                // SqlHelper.TO_DATE and SqlHelper.Quote. COALESCE turns the sums of an empty match
                // into 0.
                cmd.CommandText = string.Format("SELECT COALESCE(SUM(ts.subsidy_amount),0), COALESCE(SUM(ts.num_subsidies),0) " +
                    " FROM transactions t JOIN trans_subsidies ts ON ts.transaction_id=t.id AND ts.subsidy_id = {0}" +
                    " WHERE t.bookkeeping_date >= {1} AND t.bookkeeping_date <= {4}" +
                    " AND t.card_num = {2} AND t.delete_operator_id IS NULL{3}",
                    subsidyID, SqlHelper.TO_DATE(startDate), SqlHelper.Quote(cardNum), timeConstraintSQL, SqlHelper.TO_DATE(endDate));

                using (var reader = cmd.ExecuteReader())
                {
                    // The else branch sets both outputs to zero, so the ref values do not keep the
                    // caller's input when no row is read.
                    if (reader.Read())
                    {
                        amountSpent = Convert.ToDecimal(reader[0]);
                        numPassages = Convert.ToInt32(reader[1]);
                    }
                    else
                    {
                        amountSpent = 0;
                        numPassages = 0;
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are logged with the alias and rethrown unchanged.
                Trace.LogException(e, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                // Runs on success and on failure; the slow-call trace below is written only when
                // the call took more than one second.
                CloseCommand(cmd);

                if (sw.ElapsedMilliseconds > 1000)
                {
                    Trace.Trc("GetSubsidyPassageSpent. Alias={0}, CardNum={1} end in {2} ms",
                        dbAlias, SqlHelper.Quote(cardNum), sw.ElapsedMilliseconds);
                }
            }
        }

        /// <summary>
        /// Maps the status to a procedure family and runs that family for the transaction id:
        /// Inserted runs INSERT_TRANSACTION, DeletedOnDB runs VOID_TRANSACTION and Updated runs
        /// UPDATE_TRANSACTION. Any other status runs nothing.
        /// </summary>
        private void ExecuteAfterProcedures(GenericDbCommand cmd, TransactionProcessingStatus status, long transactionID)
        {
            string procedureFamily;

            switch (status)
            {
                case TransactionProcessingStatus.Inserted:
                    procedureFamily = "INSERT_TRANSACTION";
                    break;

                case TransactionProcessingStatus.DeletedOnDB:
                    procedureFamily = "VOID_TRANSACTION";
                    break;

                case TransactionProcessingStatus.Updated:
                    procedureFamily = "UPDATE_TRANSACTION";
                    break;

                default:
                    return;
            }

            ExecuteProcedureFamily(cmd, procedureFamily, transactionID);
        }

        /// <summary>
        /// Runs each stored procedure whose name ends with procedureFamily, passing
        /// procedureParameter as its only argument. The list is looked up once per alias and family
        /// and kept in _afterProcedures, so procedures created after that first lookup are not
        /// picked up by this code.
        /// </summary>
        private void ExecuteProcedureFamily(GenericDbCommand cmd, string procedureFamily, long procedureParameter)
        {
            Trace.TrcFull("## Calling ExecuteAfterProcedure on {0} for ID {1}", procedureFamily, procedureParameter);
            // A null command or a blank family makes this a no-op.
            if (cmd == null || string.IsNullOrWhiteSpace(procedureFamily))
            {
                return;
            }
            // Parameters are cleared because the procedure calls embed the id as a literal; the
            // command's previous CommandText is overwritten below as well.
            cmd.ClearParameters();
            // The key pairs the alias with the family, so each database keeps its own list.
            Tuple<string, string> key = new Tuple<string, string>(cmd.Connection.DbAlias, procedureFamily);
            StringCollection procs;
            if (!_afterProcedures.TryGetValue(key, out procs))
            {
                procs = new StringCollection();
                // Each provider has its own catalog query and call syntax. Every entry stored is a
                // format string whose {0} takes the parameter; for DB2 a procedure
                // X_INSERT_TRANSACTION is stored as "CALL X_INSERT_TRANSACTION({0})".
                if (cmd.Connection.Provider == ProviderType.SqlServer)
                {
                    // The pattern '%' plus the family matches names ending with the family, and
                    // UPPER lets the match ignore the stored case.
                    cmd.CommandText = "SELECT routine_name FROM information_schema.routines WHERE UPPER(routine_name) LIKE '%"
                        + procedureFamily + "' AND UPPER(routine_type)='PROCEDURE'";
                    GenericDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        procs.Add("EXECUTE " + rdr[0] + " {0} ");
                    }
                    rdr.Close();
                }
                else if (cmd.Connection.Provider == ProviderType.DB2)
                {
                    cmd.CommandText = "SELECT procname FROM syscat.procedures WHERE procname LIKE '%"
                           + procedureFamily + "' AND procschema=current schema";
                    GenericDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        procs.Add("CALL " + rdr[0] + "({0})");
                    }
                    rdr.Close();
                }
                else if (cmd.Connection.Provider == ProviderType.Postgres)
                {
                    // Postgres stores unquoted names in lower case, so the family is lowered here,
                    // and the routine is invoked through SELECT.
                    cmd.CommandText = "SELECT routine_name FROM information_schema.routines WHERE routine_name LIKE '%"
                        + procedureFamily.ToLower() + "'";
                    GenericDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        procs.Add("SELECT " + rdr[0] + "({0})");
                    }
                    rdr.Close();
                }
                else
                {
                    // Every other provider, Oracle included, is queried through user_objects, and
                    // each call is wrapped in an anonymous BEGIN ... END block.
                    cmd.CommandText = "SELECT object_name FROM user_objects WHERE object_name LIKE '%"
                        + procedureFamily + "' AND object_type='PROCEDURE'";
                    GenericDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        procs.Add("BEGIN " + rdr[0] + "({0}); END;");
                    }
                    rdr.Close();
                }
                // An empty list is cached as well, so a family without procedures costs one
                // catalog query per alias. TryAdd does not replace a list that is already stored.
                _afterProcedures.TryAdd(key, procs);
            }
            foreach (string proc in procs)
            {
                // With procedureParameter 42 the template "EXECUTE P {0} " becomes "EXECUTE P 42
                // ". The procedures run one after another, in the order the catalog returned them,
                // on this same command.
                cmd.CommandText = string.Format(proc, procedureParameter);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the next transaction id for the alias from a per-alias
        /// TransactionsSequenceCache, which is created on first use. The lock on
        /// transactionSequences covers both the lookup and GetNextval, so calls through this method
        /// reach a cache one at a time.
        /// </summary>
        private long GetTransactionSequence(string dbAlias, GenericDbCommand cmd)
        {
            lock (transactionSequences)
            {
                TransactionsSequenceCache tsc;

                // Any failure of the lookup is taken as a missing alias: the catch creates the
                // cache and registers it under that alias.
                try
                {
                    tsc = transactionSequences[dbAlias];
                }
                catch
                {
                    tsc = new TransactionsSequenceCache();
                    transactionSequences.Add(dbAlias, tsc);
                }

                return tsc.GetNextval(cmd);
            }
        }

        /// <summary>
        /// Perform the insert of a transaction in the database.
        /// </summary>
        /// <param name="node">The node to be inserted</param>
        /// <param name="cmd">The command object on which perform the insert</param>
        /// <returns>An InsertResult structure which stores the execution result</returns>
        private InsertResult InsertTransactionRecord(string dbAlias, XmlNode node, GenericDbCommand cmd, ref long transactionID, bool isMasterRecord, bool isOffline)
        {
            // Builds and runs one INSERT for a master row or a child row of a transaction.
            // transactionID is shared by ref: the master sets it and each child writes it into
            // transaction_id. The result is Inserted; Duplicated; or TransDeleted, when a
            // duplicate master arrives carrying a delete timestamp and the stored row gets marked
            // deleted.
            Trace.TrcFull("## InsertTransactionRecord. Start");

            StringBuilder sbSQL = new StringBuilder();
            StringBuilder sbValues = new StringBuilder();

            string tableName = CheckIdentifier(node.Name);

            // Starts from an empty parameter list, because the same command is reused for the
            // master and for every child insert.
            cmd.Parameters.Clear();

            // On Oracle, DB2 and Postgres this code draws the id and inserts it explicitly. On the
            // other providers the id column is left out and filled by the database; SQL Server
            // reads it back through SCOPE_IDENTITY.
            bool insertIDField =
                cmd.Connection.Provider == ProviderType.Oracle ||
                cmd.Connection.Provider == ProviderType.DB2 ||
                cmd.Connection.Provider == ProviderType.Postgres;

            // A master row is identified by its trans_date, till_id and trans_num child elements,
            // so all three must be present in the node.
            if (isMasterRecord)
            {
                //Check if master record already exists
                string trans_date = node.SelectSingleNode("trans_date").InnerText;
                DateTime dtTransDate;
                // A 15-character value is read as yyyyMMddTHHmmss. A value of any other length
                // must be exactly yyyyMMdd, or ParseExact throws FormatException.
                if (trans_date.Length == 15)
                {
                    dtTransDate = DateTime.ParseExact(
                       trans_date,
                       "yyyyMMddTHHmmss",
                       CultureInfo.InvariantCulture);
                }
                else
                {
                    dtTransDate = DateTime.ParseExact(
                         trans_date,
                         "yyyyMMdd",
                         CultureInfo.InvariantCulture);
                }

                int tillID = Convert.ToInt32(node.SelectSingleNode("till_id").InnerText);
                int transNum = Convert.ToInt32(node.SelectSingleNode("trans_num").InnerText);

                // Looks for an existing row with the same till, date and number; 0 means none was
                // found or the lookup failed.
                transactionID = GetTransactionID(cmd, tillID, dtTransDate, transNum);

                // Only a master with no existing row, on an explicit-id provider, draws a new id.
                // A found id is kept and reused for the insert below.
                if (transactionID == 0 && insertIDField)
                {
                    //Get a new transaction id if this is a master record and we don't have a transaction ID

                    if (tableName == "transactions")
                    {
                        // The transactions table draws from the per-alias cached sequence. Other
                        // master tables read seq_ plus the table name from dual, so a table foo
                        // uses seq_foo.nextval.
                        transactionID = GetTransactionSequence(dbAlias, cmd);
                    }
                    else
                    {
                        cmd.CommandText = "SELECT seq_" + tableName + ".nextval FROM dual";
                        transactionID = Convert.ToInt64(cmd.ExecuteScalar());
                    }

                    Trace.Trc("## InsertTransactionRecord. Master record found. Transaction ID: {0}", transactionID);
                    Trace.Trc("## InsertTransactionRecord. TransDate: {0}, TillID: {1}, TransNum: {2}", dtTransDate.ToString("dd.MM.yyyy HH:mm:ss"), tillID, transNum);
                }
            }

            Trace.TrcFull("## InsertTransactionRecord. Inserting in table {0}", tableName);

            // sbSQL collects "INSERT INTO table (columns" and sbValues the matching "(values";
            // InsertFields closes both lists and joins them.
            sbSQL.Append("INSERT INTO " + tableName + "\n");

            if (isMasterRecord)
            {
                //Master record stable id
                if (insertIDField)
                {
                    // The id is bound as an Int64 parameter whose name, from MakeParamName, is the
                    // same one placed in the VALUES list.
                    string id_p = cmd.MakeParamName("id");
                    var p = cmd.CreateParameter();
                    p.ParameterName = id_p;
                    p.Value = transactionID;
                    p.DbType = DbType.Int64;
                    cmd.AddParameter(p);

                    sbSQL.Append("(id");
                    sbValues.Append("(" + id_p);
                }
                else
                {
                    // Without an id column both lists open with a bare "(", and InsertFields
                    // recognises that so it adds no leading comma.
                    sbSQL.Append("(");
                    sbValues.Append("(");
                }
                // Offline masters get offline_trans as the literal 1; a comma is needed only when
                // the id column came first.
                if (isOffline)
                {
                    if (insertIDField)
                    {
                        sbSQL.Append(",");
                        sbValues.Append(",");
                    }
                    sbSQL.Append("offline_trans");
                    sbValues.Append("1");
                }
            }
            else
            {
                //Reference the id of the mastert using the same column of the master
                sbSQL.Append("(transaction_id");
                // A child row always starts with transaction_id, bound to the master id held in
                // transactionID.
                sbValues.Append("(" + cmd.MakeParamName("transaction_id"));

                var p = cmd.CreateParameter();
                p.ParameterName = cmd.MakeParamName("transaction_id");
                p.Value = transactionID;
                p.DbType = DbType.Int64;
                cmd.AddParameter(p);
            }

            // Insert all the fields which are not NULL
            InsertFields(node, cmd, sbValues, sbSQL);

            // Insert the record into the db
            try
            {
                // For a SQL Server master, SELECT SCOPE_IDENTITY() is appended, so one
                // ExecuteScalar both runs the insert and returns the identity it created.
                if (isMasterRecord && cmd.Connection.Provider == ProviderType.SqlServer)
                {
                    cmd.CommandText += "\nSELECT SCOPE_IDENTITY()";
                    // A non-zero id here came from GetTransactionID, meaning the row already
                    // exists; the duplicate path is then entered by throwing, without running the
                    // insert.
                    if (transactionID == 0)
                    {
                        // only grab generated id when id is really to be generated by the database
                        transactionID = Convert.ToInt64(cmd.ExecuteScalar());
                    }
                    else
                    {
                        throw new DbException(DbException.ErrorTypes.DuplicatedKey);
                    }
                }
                else
                {
                    // Child rows, and masters on the other providers, run as a plain insert.
                    cmd.ExecuteNonQuery();
                }
            }
            catch (DbException e)
            {
                // Verify if the exception is for a duplicated record
                if (isMasterRecord && e.ErrorType == DbException.ErrorTypes.DuplicatedKey)
                {
                    Trace.TrcFull("## InsertTransactionRecord. DuplicatedKey exception");
                    // The transaction is rolled back and a new one begun on the same connection,
                    // so any earlier work on this command's transaction is discarded with it.
                    cmd.Transaction.Rollback();
                    cmd.Transaction = cmd.Connection.BeginTransaction();
                    //If the record was deleted in all the till we have the delete_timestamp of the deleted trans
                    if (transactionID != 0)
                    {
                        // A delete_timestamp parameter means the incoming record carries deletion
                        // data. The delete values are read before the parameters are cleared,
                        // since Clear drops them; this path also reads delete_operator_id and
                        // delete_type.
                        if (cmd.Parameters.Contains(cmd.MakeParamName("delete_timestamp")))
                        {
                            object deleteOperatorId = ((IDbDataParameter)cmd.Parameters[cmd.MakeParamName("delete_operator_id")]).Value;
                            object deleteType = ((IDbDataParameter)cmd.Parameters[cmd.MakeParamName("delete_type")]).Value;
                            DateTime deleteTimestamp = (DateTime)((IDbDataParameter)cmd.Parameters[cmd.MakeParamName("delete_timestamp")]).Value;
                            cmd.Parameters.Clear();
                            // The values go in as literals. The delete_timestamp IS NULL condition
                            // leaves rows that are already deleted untouched, so result 0 means
                            // the row was already deleted or no row has this id.
                            cmd.CommandText = String.Format("UPDATE transactions SET delete_operator_id={0},delete_timestamp={1}, delete_type={2} WHERE id={3} AND delete_timestamp IS NULL",
                                deleteOperatorId, SqlHelper.TO_DATE(deleteTimestamp), deleteType, transactionID);

                            int result = cmd.ExecuteNonQuery();

                            // On Postgres the update is committed at once and a new transaction is
                            // started for the work that follows.
                            if (cmd.Connection.Provider == ProviderType.Postgres)
                            {
                                cmd.Transaction.Commit();
                                cmd.Transaction = cmd.Connection.BeginTransaction();
                            }

                            // One or more marked rows gives TransDeleted; otherwise execution goes
                            // on to copy fields.
                            if (result > 0)
                            {
                                return InsertResult.TransDeleted;
                            }
                        }
                        // Each managed print document count, plus the fiscal, date, comment and
                        // expense fields, is copied from the incoming record onto the existing
                        // row, but only when the record carried that field.
                        foreach (PrintDocType type in GetPrintDocumentTypes(cmd))
                        {
                            UpdateField(cmd, GetPrintDocumentCountFieldName(cmd, type), transactionID);
                        }
                        UpdateField(cmd, "fiscal_receipt", transactionID);
                        UpdateField(cmd, "fiscal_invoice", transactionID);
                        UpdateField(cmd, "fiscal_invoice_is_direct", transactionID);
                        UpdateField(cmd, "receipt_date", transactionID);
                        UpdateField(cmd, "invoice_date", transactionID);
                        UpdateField(cmd, "comment_text", transactionID);
                        UpdateField(cmd, "total_expenses", transactionID);
                    }
                    // A duplicate master is reported as Duplicated even when fields were copied.
                    return InsertResult.Duplicated;
                }
                else if (e.ErrorType == DbException.ErrorTypes.DuplicatedKey)
                {
                    // A duplicate child row is not an error and causes no rollback. trans_cards
                    // and trans_printjobs rows are updated from the incoming node instead; rows of
                    // other tables are left as they are.
                    Trace.TrcFull("## InsertTransactionRecord. Child duplicatedKey exception");
                    // if there has been an exception inserting a child of the transaction
                    // that is in relation 0-1 with transaction, it is not an error
                    if (tableName == "trans_cards")
                    {
                        UpdateDeletedTransCard(node, cmd, transactionID);
                    }
                    if (tableName == "trans_printjobs")
                    {
                        UpdatePrintJob(node, cmd, transactionID);
                    }
                    return InsertResult.Duplicated;
                }

                // Any other DbException is logged and rethrown; exceptions of other types are not
                // handled here at all.
                Trace.TrcFull("## InsertTransactionRecord. Exception generated: {0}", e.Message);
                Trace.Trc("## InsertTransactionRecord. Re-throwing exception");
                throw;
            }

            if (isMasterRecord)
            {
                Trace.Trc("## InsertTransactionRecord ID {0}. Successfully inserted", transactionID);
            }

            return InsertResult.Inserted;
        }

        /// <summary>
        /// Print document types and their column names come from the helper cached for the
        /// command's alias.
        /// </summary>
        private IEnumerable<PrintDocType> GetPrintDocumentTypes(GenericDbCommand cmd)
        {
            return GetPrintDocTypeHelper(cmd).ManagedPrintDocumentTypes;
        }

        private string GetPrintDocumentCountFieldName(GenericDbCommand cmd, PrintDocType documentType)
        {
            return GetPrintDocTypeHelper(cmd).GetDbFieldName(documentType);
        }

        /// <summary>
        /// Creates the helper for an alias on first use and reuses it on every later call.
        /// </summary>
        private PrintDocTypeHelper GetPrintDocTypeHelper(GenericDbCommand cmd)
        {
            if (!_printDocTypeHelpers.ContainsKey(cmd.Connection.DbAlias))
            {
                new DbDataAccess(cmd);
                _printDocTypeHelpers[cmd.Connection.DbAlias] = new PrintDocTypeHelper();
            }
            return _printDocTypeHelpers[cmd.Connection.DbAlias];
        }

        /// <summary>
        /// Inserts one withdrawal master or child row; withdrawalTransID is shared by ref, set by a
        /// master and written into a child's reference column. Unlike the transaction insert, every
        /// id here comes from SelectNextval on all providers, and a master is inserted without
        /// first looking for an existing row.
        /// </summary>
        private InsertResult InsertWithdrawalTransactionRecord(XmlNode node, GenericDbCommand cmd, ref long withdrawalTransID, bool isMasterRecord)
        {
            Trace.TrcFull("## InsertWithdrawalTransactionRecord. Start");

            StringBuilder sbSQL = new StringBuilder();
            StringBuilder sbValues = new StringBuilder();

            string tableName = CheckIdentifier(node.Name);

            cmd.Parameters.Clear();

            // A master always takes a new id from its table's sequence, inside the command's
            // transaction.
            if (isMasterRecord)
            {
                //Get a new withdrawalTrans id if this is a master record and we don't have a transaction ID
                withdrawalTransID = cmd.Connection.SelectNextval(cmd.Transaction, tableName);

                Trace.Trc("## InsertWithdrawalTransactionRecord. Master record found. WithdrawalTransaction ID: {0}", withdrawalTransID);

                //Check if master record already exists
                string trans_date = node.SelectSingleNode("withdrawal_date").InnerText;
                DateTime dtTransDate;
                // The date takes the same two forms as for transactions; the parsed date, till and
                // number feed only the trace line below.
                if (trans_date.Length == 15)
                {
                    dtTransDate = DateTime.ParseExact(
                       trans_date,
                       "yyyyMMddTHHmmss",
                       CultureInfo.InvariantCulture);
                }
                else
                {
                    dtTransDate = DateTime.ParseExact(
                         trans_date,
                         "yyyyMMdd",
                         CultureInfo.InvariantCulture);
                }

                int tillID = Convert.ToInt32(node.SelectSingleNode("till_id").InnerText);
                int transNum = Convert.ToInt32(node.SelectSingleNode("withdrawal_num").InnerText);

                Trace.Trc("## InsertWithdrawalTransactionRecord. WithdrawalDate: {0}, TillID: {1}, WithdrawalNum: {2}", dtTransDate.ToString("dd.MM.yyyy HH:mm:ss"), tillID, transNum);
            }

            Trace.TrcFull("## InsertWithdrawalTransactionRecord. Inserting in table {0}", tableName);

            sbSQL.Append("INSERT INTO " + tableName + "\n");

            if (isMasterRecord)
            {
                //Master record stable id
                string id_p = cmd.MakeParamName("id");
                var p = cmd.CreateParameter();
                p.ParameterName = id_p;
                p.Value = withdrawalTransID;
                p.DbType = DbType.Int64;
                cmd.AddParameter(p);

                sbSQL.Append("(id");
                sbValues.Append("(" + id_p);
            }
            else
            {
                //Reference the id of the mastert using the same column of the master
                string reference_field;
                // A child with any attribute takes its reference column name from the
                // reference_field attribute; a child with no attributes uses withdrawal_trans_id.
                if (node.Attributes.Count > 0)
                {
                    reference_field = CheckIdentifier(node.Attributes["reference_field"].Value);
                }
                else
                {
                    reference_field = "withdrawal_trans_id";
                }

                // A child row gets its own id from its table's sequence, plus the master id in the
                // reference column.
                sbSQL.Append("(id, " + reference_field);
                sbValues.Append("(" + cmd.MakeParamName("id") + ", " + cmd.MakeParamName(reference_field));

                var p = cmd.CreateParameter();
                p.ParameterName = cmd.MakeParamName("id");
                p.Value = cmd.Connection.SelectNextval(cmd.Transaction, tableName);
                p.DbType = DbType.Int64;
                cmd.AddParameter(p);
                p = cmd.CreateParameter();
                p.ParameterName = cmd.MakeParamName(reference_field);
                p.Value = withdrawalTransID;
                p.DbType = DbType.Int64;
                cmd.AddParameter(p);
            }

            // Insert all the fields which are not NULL
            InsertFields(node, cmd, sbValues, sbSQL);

            // Insert the record into the db
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (DbException e)
            {
                Trace.TrcFull("## InsertWithdrawalTransactionRecord. Exception generated: {0}", e.Message);
                // Verify if the exception is for a duplicated record
                if (isMasterRecord && e.ErrorType == DbException.ErrorTypes.DuplicatedKey)
                {
                    Trace.TrcFull("## InsertWithdrawalTransactionRecord. DuplicatedKey exception");
                    // The transaction is restarted as for transaction masters.
                    // GetWithdrawalTransID then finds the existing row from the withdrawal_date
                    // and till_id parameters still on the command, so it has to run before those
                    // parameters are cleared.
                    cmd.Transaction.Rollback();
                    cmd.Transaction = cmd.Connection.BeginTransaction();
                    withdrawalTransID = GetWithdrawalTransID(cmd);
                    // As with transactions, an incoming deletion marks the stored row deleted only
                    // if it is not deleted yet; this table's update sets no delete_type.
                    if (withdrawalTransID != 0 && cmd.Parameters.Contains(cmd.MakeParamName("delete_timestamp")))
                    {
                        object deleteOperatorId = ((IDbDataParameter)cmd.Parameters[cmd.MakeParamName("delete_operator_id")]).Value;
                        DateTime deleteTimestamp = (DateTime)((IDbDataParameter)cmd.Parameters[cmd.MakeParamName("delete_timestamp")]).Value;
                        cmd.Parameters.Clear();
                        cmd.CommandText = String.Format("UPDATE withdrawal_transactions SET delete_operator_id={0},delete_timestamp={1} WHERE id={2} AND delete_timestamp IS NULL",
                            deleteOperatorId, SqlHelper.TO_DATE(deleteTimestamp), withdrawalTransID);

                        int result = cmd.ExecuteNonQuery();

                        if (cmd.Connection.Provider == ProviderType.Postgres)
                        {
                            cmd.Transaction.Commit();
                            cmd.Transaction = cmd.Connection.BeginTransaction();
                        }

                        if (result > 0)
                        {
                            return InsertResult.TransDeleted;
                        }
                    }

                    // A duplicate master with no deletion applied is Duplicated, and no fields are
                    // copied onto the existing row.
                    return InsertResult.Duplicated;
                }
                else if (e.ErrorType == DbException.ErrorTypes.DuplicatedKey)
                {
                    // Child duplicates are ignored, with no rollback.
                    Trace.TrcFull("## InsertWithdrawalTransactionRecord. Child duplicatedKey exception");
                    // if the exception is generated for the other childs it is not a problem
                    return InsertResult.Duplicated;
                }
                Trace.Trc("## InsertWithdrawalTransactionRecord. Re-throwing exception");
                throw;
            }

            if (isMasterRecord)
            {
                Trace.Trc("## InsertWithdrawalTransactionRecord ID {0}. Successfully inserted", withdrawalTransID);
            }

            return InsertResult.Inserted;
        }

        /// <summary>
        /// Inserts one XML-described record in its own transaction and returns true only when the
        /// row was inserted; masterID is passed through by ref. Commit is called for every outcome
        /// that does not throw, Duplicated and Error included.
        /// </summary>
        public bool InsertXMLRecord(string dbAlias, XmlNode node, ref int masterID)
        {
            GenericDbCommand cmd = null;

            try
            {
                cmd = CreateCommand(dbAlias);
                cmd.Transaction = cmd.Connection.BeginTransaction();

                bool success = (InsertXMLRecord(node, cmd, ref masterID) == InsertResult.Inserted);

                cmd.Transaction.Commit();

                return success;
            }
            catch (Exception e)
            {
                // On failure the transaction is rolled back if the command was created; the error
                // is then logged and rethrown.
                if (cmd != null)
                {
                    cmd.Transaction.Rollback();
                }

                Trace.LogException(e, "Database alias: " + dbAlias);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Generic insert: the node name is the table, typed child elements are the columns, and a
        /// reference_field attribute marks a child row. masterID carries the id of the last
        /// inserted master into the following children, and a negative value makes a child return
        /// Error.
        /// </summary>
        private InsertResult InsertXMLRecord(XmlNode node, GenericDbCommand cmd, ref int masterID)
        {
            StringBuilder sbSQL = new StringBuilder();
            StringBuilder sbValues = new StringBuilder();

            string tableName = CheckIdentifier(node.Name);

            cmd.Parameters.Clear();

            // If there a unique_key attribute then try to delete a existing row with the same unique key before performing the
            // insert of the new
            XmlAttribute attType = node.Attributes["unique_key"];
            // With a unique_key attribute, rows matching the listed columns are deleted first, so
            // the insert replaces them. For unique_key="till_id, code" this builds "DELETE FROM
            // table WHERE till_id=P AND code=Q", where P and Q are the names MakeParamName gives.
            if (attType != null)
            {
                string[] columns = attType.Value.Split(new Char[] { ',' });
                StringBuilder sbSQLDel = new StringBuilder();
                sbSQLDel.Append("DELETE FROM " + tableName + "\n");

                for (int i = 0; i < columns.Length; i++)
                {
                    string column = columns[i].Trim();
                    XmlNode keyNode = node.SelectSingleNode(column);
                    string keyColumn = CheckIdentifier(keyNode.Name);

                    GenericDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = cmd.MakeParamName(keyColumn);
                    p.Value = GetDBValue(keyNode);
                    // A key column without a supported type attribute yields null and aborts the
                    // whole record with an exception.
                    if (p.Value != null)
                    {
                        cmd.AddParameter(p);
                    }
                    else
                    {
                        throw new Exception("The unique key field specified not found.");
                    }
                    if (i == 0)
                    {
                        sbSQLDel.Append("WHERE ");
                    }
                    else
                    {
                        sbSQLDel.Append("AND ");
                    }
                    sbSQLDel.Append(keyColumn + "=" + p.ParameterName + " \n");
                }

                cmd.CommandText = sbSQLDel.ToString();
                cmd.ExecuteNonQuery();
            }

            // The key parameters are dropped, so the INSERT starts with an empty parameter list.
            cmd.Parameters.Clear();

            // Every row, master or child, gets a new id from its table's sequence within the
            // command's transaction.
            int insertID = cmd.Connection.SelectNextval(cmd.Transaction, tableName);
            sbSQL.Append("INSERT INTO " + tableName + "\n");

            // The comparison goes through ToUpper, so activity_log matches as well.
            if (tableName.ToUpper() == "ACTIVITY_LOG")
            {
                Trace.TrcFull("****  ACTIVITY_LOG ID used {0}  ****", insertID);
            }

            sbSQL.Append("(id");

            sbValues.Append("(" + cmd.MakeParamName("id"));

            var idParam = cmd.CreateParameter();
            idParam.ParameterName = cmd.MakeParamName("id");
            idParam.Value = insertID;
            cmd.AddParameter(idParam);

            //
            // When reference_field is set then use for this column the master id
            //
            if (node.Attributes["reference_field"] != null)
            {
                // A child needs a master id of zero or more. After a duplicate master, masterID is
                // -1, and each following child returns Error without inserting.
                if (masterID >= 0)
                {
                    string reference_field = CheckIdentifier(node.Attributes["reference_field"].Value);

                    sbSQL.Append("," + reference_field);

                    sbValues.Append("," + cmd.MakeParamName(reference_field));
                    var p = cmd.CreateParameter();
                    p.ParameterName = cmd.MakeParamName(reference_field);
                    p.Value = masterID;
                    cmd.AddParameter(p);
                }
                else
                {
                    return InsertResult.Error;
                }
            }
            else
            {
                //
                // This is a master node. Provide the new master id
                //
                masterID = insertID;
            }

            // Insert all the fields which are not NULL
            InsertFields(node, cmd, sbValues, sbSQL);

            // Insert the record into the db
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (DbException e)
            {
                // Duplicate keys become Duplicated. A failed master also resets masterID to -1 so
                // its children are refused, while a failed child leaves masterID as it was.
                if (e.ErrorType == DbException.ErrorTypes.DuplicatedKey)
                {
                    //
                    // Because of the failure of the target operation, the unused master id is dropped
                    //
                    if (masterID == insertID)
                    {
                        masterID = -1;
                    }

                    return InsertResult.Duplicated;
                }
                throw;
            }

            // After an activity_log insert, the procedures ending in INSERT_ACTIVITY_LOG run with
            // the new id, in the same transaction, before the caller commits.
            if (tableName.ToUpper() == "ACTIVITY_LOG")
            {
                ExecuteProcedureFamily(cmd, "INSERT_ACTIVITY_LOG", insertID);
            }
            return InsertResult.Inserted;
        }

        /// <summary>
        /// Read the data from the given XML node into a data structure
        /// </summary>
        /// <param name="node">XML node containing the data</param>
        /// <returns>XMLData object containing the parsed value</returns>
        private object GetDBValue(XmlNode node)
        {
            // The type attribute selects the conversion. A missing or unknown type returns null,
            // which callers treat as no value: InsertFields skips the column, and a unique key
            // column throws.
            string phpDataType = null;

            if (node.Attributes["type"] != null)
            {
                phpDataType = node.Attributes["type"].Value;
            }

            string valueString = node.InnerText;

            switch (phpDataType)
            {
                case "int":
                    {
                        // XmlConvert reads XML Schema forms independent of the current culture,
                        // such as "12.50" for a decimal; malformed text throws.
                        return XmlConvert.ToInt32(valueString);
                    }
                case "decimal":
                    {
                        return XmlConvert.ToDecimal(valueString);
                    }
                case "string":
                    {
                        return valueString;
                    }
                case "date":
                    {
                        // The text must match one of the dateFormats patterns exactly, and the
                        // result is taken as local time.
                        return DateTime.ParseExact(valueString, dateFormats, CultureInfo.InvariantCulture,
                            DateTimeStyles.AssumeLocal);
                    }
                case "binary":
                    {
                        // Binary values are Base64 text, decoded to a byte array.
                        return Convert.FromBase64String(valueString);
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Insert the fields in the current transaction to the DB
        /// </summary>
        private void InsertFields(XmlNode node, GenericDbCommand cmd, StringBuilder param, StringBuilder sql)
        {
            // The child elements are copied to a list first; each typed one then becomes a
            // parameter and a column. With sql "INSERT INTO t\n(id", param "(P(id)" and an int
            // child a, the command becomes "INSERT INTO t\n(id,a)\nVALUES\n(P(id),P(a))", where
            // P(x) is the name MakeParamName gives for x.
            List<XmlNode> child_nodes = new List<XmlNode>();
            // "*" selects element children only, so the node's text and attributes never become
            // columns.
            foreach (XmlNode inner_node in node.SelectNodes("*"))
            {
                child_nodes.Add(inner_node);
            }

            foreach (XmlNode child_node in child_nodes)
            {
                object columnValue = GetDBValue(child_node);
                string columnName = child_node.Name;

                if (columnValue != null)
                {
                    // The return value is ignored; the call only throws on a name that is not an
                    // identifier, before that name is put into the SQL.
                    CheckIdentifier(columnName);

                    GenericDbDataParameter p = cmd.CreateParameter();
                    p.Value = columnValue;
                    p.ParameterName = cmd.MakeParamName(columnName);
                    cmd.AddParameter(p);

                    // The comma is decided from the column list alone: a trailing '(' means this
                    // is the first column, and the value list is kept in step with it.
                    if (sql[sql.Length - 1] != '(')
                    {
                        sql.Append(",");
                        param.Append(",");
                    }
                    sql.Append(columnName);
                    param.Append(cmd.MakeParamName(columnName));
                }
            }

            // With no column at all, such as a bare "(" start and no typed children, the command
            // ends in "()\nVALUES\n()".
            sql.Append(")\nVALUES\n");
            sql.Append(param);
            sql.Append(")");

            cmd.CommandText = sql.ToString();
        }

        /// <summary>
        /// Ensures that a table or column name consists only of letters, digits and underscores
        /// </summary>
        private static string CheckIdentifier(string name)
        {
            // char.IsLetterOrDigit accepts Unicode letters and digits, not only ASCII ones.
            // Spaces, dots, quotes and similar characters are refused with ArgumentException, so
            // "trans_date" passes and "trans date" throws.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Invalid database identifier.");
            }
            foreach (char c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                {
                    throw new ArgumentException("Invalid database identifier: " + name);
                }
            }
            return name;
        }

        /// <summary>
        /// Looks up the id of an existing transaction by date, till and number. It uses a separate
        /// command in the same transaction, so rows written earlier in that transaction are seen.
        /// </summary>
        private long GetTransactionID(GenericDbCommand cmd, int tillID, DateTime transDate, int transNum)
        {
            GenericDbCommand lookupCmd = null;

            try
            {
                lookupCmd = cmd.Connection.CreateCommand();
                lookupCmd.Transaction = cmd.Transaction;
                // The date is written as a literal by SqlHelper.TO_DATE and compared for equality,
                // so it must match the stored trans_date exactly.
                lookupCmd.CommandText = string.Format("SELECT id FROM transactions WHERE trans_date={0} AND till_id={1} AND trans_num={2}",
                    SqlHelper.TO_DATE(transDate), tillID, transNum);
                return SafeConvert.ToInt64(lookupCmd.ExecuteScalar());
            }
            catch (Exception e)
            {
                // Any error is logged and reported as 0, which callers read as no existing row.
                Trace.LogException(e);
                return 0;
            }
            finally
            {
                // lookupCmd is still null if CreateCommand threw.
                lookupCmd?.Dispose();
            }
        }

        /// <summary>
        /// Finds the existing withdrawal by date and till, reading both from the parameters of the
        /// command whose insert just failed. They must have been bound as DateTime and int, that is
        /// with the date and int types in the XML; any failure, a missing parameter included,
        /// yields 0.
        /// </summary>
        private long GetWithdrawalTransID(GenericDbCommand cmd)
        {
            try
            {
                using (GenericDbCommand selectCmd = cmd.Connection.CreateCommand())
                {
                    selectCmd.Transaction = cmd.Transaction;
                    DateTime dateVal = (DateTime)((IDbDataParameter)cmd.Parameters[cmd.MakeParamName("withdrawal_date")]).Value;
                    int tillID = (int)((IDbDataParameter)cmd.Parameters[cmd.MakeParamName("till_id")]).Value;
                    selectCmd.CommandText = String.Format("SELECT id FROM withdrawal_transactions WHERE withdrawal_date={0} AND till_id={1}", SqlHelper.TO_DATE(dateVal), tillID);
                    return Convert.ToInt64(selectCmd.ExecuteScalar());
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return 0;
            }
        }

        /// <summary>
        /// Copies one column from the failed insert onto the existing transactions row, only when
        /// the incoming record carried that column. The value goes into the SQL as text from
        /// SqlHelper.ToChar, on a separate command in the same transaction.
        /// </summary>
        private void UpdateField(GenericDbCommand cmd, string fieldName, object transactionID)
        {
            if (cmd.Parameters.Contains(cmd.MakeParamName(fieldName)))
            {
                object value = ((IDbDataParameter)cmd.Parameters[cmd.MakeParamName(fieldName)]).Value;
                using (GenericDbCommand updateCmd = cmd.Connection.CreateCommand())
                {
                    updateCmd.Transaction = cmd.Transaction;
                    updateCmd.CommandText = string.Format("UPDATE transactions SET {0}={1} WHERE id={2}", fieldName, SqlHelper.ToChar(value), transactionID);
                    updateCmd.ExecuteNonQuery();
                }
            }
        }
    }
}
