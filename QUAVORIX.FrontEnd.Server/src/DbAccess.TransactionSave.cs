/*
 * Stores transactions that arrive as UTF-8 XML into the database and updates the print job,
 * signature and serialized-data rows that belong to them. SaveTransaction2 first checks the till's
 * registration and the XML signature when the alias requires signing. It then opens one database
 * transaction, voids and deletes any resumed transactions, and feeds each child node to
 * InsertTransactionRecord. If the first record turns out to be a duplicate, it refreshes only the
 * fiscal data, print job, signatures and serialized data before it runs execute nodes and
 * after-procedures and commits. SaveMasterDetail and SaveWithdrawalTransaction use the same
 * pattern of begin, insert per node, execute and commit, and roll back and rethrow on any
 * exception. All helpers share the caller's GenericDbCommand and clear its parameter list around
 * their own statements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using QUAVORIX.Compression;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate.Engine;
using QUAVORIX.DbUpdate.Shared;
using QUAVORIX.Serialization;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// Summary description for DbAccess.
    /// </summary>
    public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
    {
        //type of execute statements: client statements

        /// <summary>
        /// This is the new method, used by the new communication routines
        /// </summary>
        /// <param name="node"></param>
        /// <param name="cmd"></param>
        /// <param name="transactionID"></param>
        private Boolean UpdateTransSignatures(XmlNode node, GenericDbCommand cmd, Object transactionID)
        {
            // The signature row is updated only when all three child nodes exist and a transaction
            // ID is supplied. Otherwise execution falls through to the trace and the method
            // returns false.
            XmlNode printNumNode = node.SelectSingleNode("print_num");
            XmlNode compressedFileNode = node.SelectSingleNode("compressed_file");
            XmlNode operationTypeNode = node.SelectSingleNode("operation_type");

            // A false return tells SaveTransaction2 to insert the signature node as a new record
            // through InsertTransactionRecord instead.
            if (compressedFileNode != null && transactionID != null && printNumNode != null && operationTypeNode != null)
            {
                // Convert.ToInt64 throws a FormatException on non-numeric text, and the caller
                // turns that into a rollback.
                long printNum = Convert.ToInt64(printNumNode.InnerText);
                //Check if row exists
                cmd.ClearParameters();
                // Only the operation type is bound as a parameter. The print number and
                // transaction ID are formatted straight into the SQL text.
                AddOperationTypeParameter(cmd, operationTypeNode.InnerText);
                cmd.CommandText = string.Format("SELECT transaction_id FROM trans_signatures WHERE print_num = {0} "
                    + " AND transaction_id = {1} AND operation_type = {2}", printNum, transactionID, cmd.MakeParamName("operationType"));
                // ExecuteScalar yields null when no row matches, so a null or empty result means
                // there is no existing signature row to update.
                object result = cmd.ExecuteScalar();
                // The parameters are cleared right after the lookup because the UPDATE below
                // rebuilds its own list in a different order.
                cmd.ClearParameters();
                //Update signature image (compressed_file)
                if (result != null && result.ToString() != "")
                {
                    cmd.ClearParameters();
                    GenericDbDataParameter param = cmd.CreateParameter();
                    param.ParameterName = cmd.MakeParamName("job");
                    // The node text is Base64. The decoded bytes are stored as they are, without
                    // compressing them here, and invalid Base64 throws a FormatException.
                    param.Value = System.Convert.FromBase64String(compressedFileNode.InnerText);
                    cmd.AddParameter(param);
                    // The operation type has to be added again because the list was cleared after
                    // the SELECT.
                    AddOperationTypeParameter(cmd, operationTypeNode.InnerText);
                    cmd.CommandText = $"UPDATE trans_signatures SET compressed_file = {cmd.MakeParamName("job")} WHERE transaction_id = {transactionID} AND print_num = {printNum} AND operation_type = {cmd.MakeParamName("operationType")}";
                    cmd.ExecuteNonQuery();
                    cmd.ClearParameters();
                    // True is returned only after an existing row was found and the UPDATE ran.
                    return true;
                }
            }
            // This is reached both when a required node or the ID is missing and when no matching
            // row exists.
            Trace.Trc("The transaction signature ID is not found.\nTransaction signature image not updated.");
            return false;
        }

        private void AddOperationTypeParameter(GenericDbCommand cmd, string operationType)
        {
            // The parameter name "operationType" must match the placeholder that callers write
            // with MakeParamName("operationType").
            AddValueParameter(cmd, "operationType", operationType);
        }

        /// <summary>
        /// 
        /// Add or update Transaction print job in the trans_printjobs
        /// Parameters:
        /// node: the xml <trans_printjobs> node that contains all values necessary for print jobs
        /// cmd: the valid connection
        /// transactionID: the transaction ID associated to the print jobs. If this is null we are dealing with an update and
        /// we do nothing
        /// </summary>
        /// <param name="node"></param>
        /// <param name="cmd"></param>
        /// <param name="transactionID"></param>
        private void UpdatePrintJob(XmlNode node, GenericDbCommand cmd, object transactionID)
        {

            // A null ID skips the write. SaveTransaction2 passes a boxed long, and Convert.ToInt32
            // throws an OverflowException if that value exceeds the int range.
            if (transactionID != null)
            {
                UpdateOrInsertPrintJob(cmd, node, Convert.ToInt32(transactionID));
            }
            else
            {
                Trace.Trc("The transaction ID is not found.\nPrint Job not updated.");
            }
        }
        private void UpdateOrInsertPrintJob(GenericDbCommand cmd, XmlNode transPrintJobNode, int transactionId)
        {
            if (transPrintJobNode != null)
            {
                // GetPrintJob returns the existing row, or inserts the node's values with a
                // placeholder compressed body. The result is therefore non-null whenever the node
                // is present.
                var myTransPrintJob = GetPrintJob(cmd, transactionId, new DbTransPrintJobs(transPrintJobNode));
                if (myTransPrintJob != null)
                {
                    //We first try to get the values from compressed_job_data, if it is missing we then try with job_data

                    foreach (var isCompressed in new bool[] { true, false })
                    {
                        // The first pass reads compressed_job_data and the second reads job_data.
                        // A missing node gives a null value, and the update then returns false so
                        // the loop moves on.
                        var printJobValue = transPrintJobNode?.SelectSingleNode(GetPrintJobDataFieldName(isCompressed))?.InnerText;
                        if (isCompressed == false)
                        {
                            // Plain job_data text is GZip-compressed and then Base64-encoded so
                            // that it goes through the same string overload, which decodes it back
                            // to bytes. Both sources end up as compressed bytes.
                            printJobValue = Convert.ToBase64String(CompressionHelper.GZipStringToArray(printJobValue));
                        }
                        if (UpdateTransPrintJobValue(cmd, myTransPrintJob, printJobValue))
                        {
                            // The loop stops at the first source that was actually written, so
                            // compressed data wins when both are present.
                            break;
                        }
                    }
                }
            }
        }
        private string GetPrintJobDataFieldName(Boolean isCompressed)
        {
            // The same mapping names the columns in the UPDATE, so the XML node names and the
            // column names must stay identical.
            return isCompressed ? "compressed_job_data" : "job_data";
        }

        private Boolean UpdateTransPrintJobValue(GenericDbCommand cmd, DbTransPrintJobs myTransPrintJob, String transPrintJobValue)
        {
            // Returning false on null or empty text is what makes UpdateOrInsertPrintJob fall back
            // to the next data source.
            if (string.IsNullOrEmpty(transPrintJobValue))
            {
                return false;
            }
            // Invalid Base64 throws a FormatException here, before any SQL runs.
            var bytes = Convert.FromBase64String(transPrintJobValue);
            return UpdateTransPrintJobValue(cmd, myTransPrintJob, bytes);
        }


        private Boolean UpdateTransPrintJobValue(GenericDbCommand cmd, DbTransPrintJobs myTransPrintJob, Byte[] transPrintJobValue)
        {
            // The result is false only for a null print job. A successful UPDATE returns true even
            // if it touched zero rows.
            var ret = false;
            if (myTransPrintJob != null)
            {
                cmd.ClearParameters();
                // The job bytes are bound to the parameter "job", and the parameter object is kept
                // so its generated name can be put into the SQL text.
                var genericDbDataParameter = AddCompressedJobParameter(cmd, transPrintJobValue);
                try
                {
                    // This nulls job_data and writes compressed_job_data, so afterwards only the
                    // compressed column holds the job. For transaction 42 the text ends in "WHERE
                    // transaction_id = 42".
                    cmd.CommandText = $"UPDATE trans_printjobs SET " +
                                $"{GetPrintJobDataFieldName(false)} = NULL, " +
                                $"{GetPrintJobDataFieldName(true)} = {genericDbDataParameter.ParameterName} " +
                                String.Format("WHERE transaction_id = {0}", myTransPrintJob.TransactionId);
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    // The parameters are cleared even when ExecuteNonQuery throws, so the shared
                    // command is not left with a stale "job" parameter.
                    cmd.ClearParameters();
                }
                // This is set only after ExecuteNonQuery returned without throwing.
                ret = true;
            }
            return ret;
        }

        private GenericDbDataParameter AddCompressedJobParameter(GenericDbCommand cmd, Byte[] transPrintJobValue)
        {
            // Several statements use the fixed name "job", so the parameter list must be cleared
            // before each of them to avoid adding the name twice.
            var genericDbDataParameter = cmd.CreateParameter();
            genericDbDataParameter.ParameterName = cmd.MakeParamName("job");
            genericDbDataParameter.Value = transPrintJobValue;

            cmd.AddParameter(genericDbDataParameter);
            return genericDbDataParameter;
        }

        private DbTransPrintJobs GetPrintJob(GenericDbCommand cmd, int transactionId, DbTransPrintJobs defaultValue)
        {
            var dataAccess = new DbDataAccess(cmd);
            // The lookup selects every column for the transaction, and only the first returned row
            // is used.
            var items = DataMgr.SelectRecordsFullSQL<DbTransPrintJobs>(dataAccess, String.Format("SELECT * FROM trans_printjobs WHERE transaction_id = {0}", transactionId));
            var ret = (items != null && items.Length > 0) ? items[0] : null;
            // If no row exists and a default object is given, that object is inserted and
            // returned. If no row exists and no default is given, the method returns null.
            if (ret == null && defaultValue != null)
            {
                ret = defaultValue;
                // The caller's default object is modified and becomes the returned print job, with
                // its TransactionId set.
                ret.TransactionId = transactionId;

                cmd.ClearParameters();
                // The generated INSERT text leaves out the compressed column. That column and its
                // parameter are spliced in below, at the front of both the column list and the
                // VALUES list.
                cmd.CommandText = DataMgr.GetSqlInsertStatement(dataAccess, ret, false);
                // The placeholder GZip-compressed XML gives the new row a compressed body until a
                // later UPDATE overwrites it.
                var dataParameter = AddCompressedJobParameter(cmd, CompressionHelper.GZipStringToArray("<transaction>Not printed</transaction>"));
                // This depends on the exact upper-case texts "TRANS_PRINTJOBS(" and "VALUES (" in
                // the generated SQL. For example, "INSERT INTO TRANS_PRINTJOBS(A) VALUES (1)"
                // becomes "INSERT INTO TRANS_PRINTJOBS(COMPRESSED_JOB_DATA,A) VALUES (<job>,1)".
                cmd.CommandText = SurelyReplace(cmd.CommandText, "TRANS_PRINTJOBS(", "TRANS_PRINTJOBS(COMPRESSED_JOB_DATA,");
                cmd.CommandText = SurelyReplace(cmd.CommandText, "VALUES (", "VALUES (" + dataParameter.ParameterName + ",");
                try
                {
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    // The parameters are cleared so that the UPDATE that usually follows can add
                    // its own "job" parameter.
                    cmd.ClearParameters();
                }
            }
            return ret;
        }


        private string SurelyReplace(string target, string original, string replacement)
        {
            // The check only reports a missing text through Trace.Assert. String.Replace then
            // returns the target unchanged when nothing matches, and it changes every occurrence,
            // not just the first.
            Trace.Assert(target.IndexOf(original) >= 0, "String to replace not found in target string");
            return target.Replace(original, replacement);
        }

        /// <summary>
        /// To be called from outside, i.e. NOT from Kds Web service or TM
        /// </summary>
        /// <param name="dbAlias"></param>
        /// <param name="xmlData"></param>
        /// <param name="transactionDate"></param>
        /// <param name="tillID"></param>
        /// <param name="transNum"></param>
        public void InsertUpdatePrintJob(string dbAlias, string xmlData, DateTime transactionDate, int tillID, int transNum, DateTime bookkeepingDate)
        {
            GenericDbCommand cmd = null;
            try
            {
                // This command has no database transaction begun on it, so the lookup, the
                // optional insert and the update run as separate statements.
                cmd = CreateCommand(dbAlias);
                // The transaction is located by till, date and number. The date is rendered into
                // SQL text by SqlHelper.TO_DATE.
                cmd.CommandText = String.Format("SELECT id FROM transactions WHERE till_id = {0} AND trans_date = {1} AND trans_num = {2} ",
                    tillID, SqlHelper.TO_DATE(transactionDate, false), transNum);
                object transactionId = cmd.ExecuteScalar();


                // A null or empty scalar means no transaction matches, and then nothing is
                // written.
                if (transactionId != null && transactionId.ToString() != "")
                {
                    // A row created here is marked as not automatically inserted and carries the
                    // caller's bookkeeping date.
                    var defaultValue = new DbTransPrintJobs() { IsAutomaticInsert = false, BookkeepingDate = bookkeepingDate };
                    var myPrintJob = GetPrintJob(cmd, Convert.ToInt32(transactionId), defaultValue);
                    // The XML is compressed here and passed as bytes, which skips the Base64
                    // overload used for XML nodes.
                    var compressedValue = CompressionHelper.GZipStringToArray(xmlData);
                    UpdateTransPrintJobValue(cmd, myPrintJob, compressedValue);
                }
                else
                {
                    // The doubled backslash puts one literal backslash into the trace text.
                    Trace.Trc("The ID of transaction with \nTill ID = {0}\nTransaction date = {1}\nTrans num = {2} is not found.\nPrint Job not inserted\\updated.",
                   tillID, SqlHelper.TO_DATE(transactionDate, false), transNum);
                }
            }
            finally
            {
                // The command is closed whether the write succeeded or threw.
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// To be called from outside, i.e. NOT from Kds Web service or TM
        /// </summary>
        /// <param name="dbAlias"></param>
        /// <param name="xmlData"></param>
        /// <param name="transactionDate"></param>
        /// <param name="tillID"></param>
        /// <param name="transNum"></param>
        public void InsertUpdateSerializedData(string dbAlias, string xmlData, DateTime transactionDate, int tillID, int transNum)
        {
            GenericDbCommand cmd = null;
            try
            {
                cmd = CreateCommand(dbAlias);
                cmd.CommandText = String.Format("SELECT id FROM transactions WHERE till_id = {0} AND trans_date = {1} AND trans_num = {2} ",
                    tillID, SqlHelper.TO_DATE(transactionDate, false), transNum);
                // A zero ID is treated as not found, so the insert or update is skipped.
                long transactionID = SafeConvert.ToInt64(cmd.ExecuteScalar());

                if (transactionID != 0)
                {
                    // The serialized XML is stored GZip-compressed, the same as print jobs.
                    byte[] compressedData = CompressionHelper.GZipStringToArray(xmlData);
                    InsertUpdateSerializedData(compressedData, cmd, transactionID);
                }
                else
                {
                    Trace.Trc("The ID of transaction with \nTill ID = {0}\nTransaction date = {1}\nTrans num = {2} is not found.\nSerialized data not inserted\\updated.",
                   tillID, SqlHelper.TO_DATE(transactionDate, false), transNum);
                }
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// This works as an upsert keyed on transaction_id. It tries an UPDATE first and inserts
        /// only when no row was changed.
        /// </summary>
        private void InsertUpdateSerializedData(byte[] compressedData, GenericDbCommand cmd, long transactionID)
        {
            cmd.ClearParameters();

            GenericDbDataParameter param = cmd.CreateParameter();
            param.ParameterName = cmd.MakeParamName("xmlData");
            param.Value = compressedData;
            // The single "xmlData" parameter is reused by both the UPDATE and the INSERT, so it is
            // not cleared between them. It is still attached to the command when the method
            // returns.
            cmd.AddParameter(param);

            cmd.CommandText = String.Format("UPDATE trans_serialized_data SET compressed_serialized_data = {0} " +
                "WHERE transaction_id = {1}", cmd.MakeParamName("xmlData"), transactionID);

            //If 0 rows were updated we need to insert the record
            if (cmd.ExecuteNonQuery() == 0)
            {
                // This runs only when the UPDATE affected zero rows, which means no
                // serialized-data row existed for the transaction.
                cmd.CommandText = String.Format("INSERT INTO trans_serialized_data (transaction_id, compressed_serialized_data) " +
                    "VALUES ({0}, {1})", transactionID, cmd.MakeParamName("xmlData"));
                cmd.ExecuteNonQuery();
            }

        }

        private void UpdateDeletedTransCard(XmlNode node, GenericDbCommand cmd, object transactionID)
        {
            // The SET list is built from the node's children. Only the five *_delete columns go
            // into it, while card_type and hash_code go into the WHERE clause.
            StringBuilder query = new StringBuilder("UPDATE trans_cards SET ");
            bool wasAmountSpecified = false;
            // If the XML omits card_type or hash_code, both fall back to the text "0".
            string cardType = "0";
            string hashCode = "0";
            cmd.ClearParameters();
            foreach (XmlNode child in node.SelectNodes("*"))
            {
                string columnName = child.Name;
                // "continue" skips a child entirely. "break" leaves the switch so that the column
                // is appended to the SET list.
                switch (columnName)
                {
                    case "card_type":
                        cardType = child.InnerText;
                        continue;
                    case "hash_code":
                        hashCode = child.InnerText;
                        continue;
                    case "cash_balance_delete":
                    case "voucher_balance_delete":
                    case "bonus_balance_delete":
                    case "credit_balance_delete":
                    case "operation_num_delete":
                        break;
                    default:
                        continue;
                }
                query.AppendFormat("{0}={1},", columnName, cmd.MakeParamName(columnName));
                // Amounts are parsed with the invariant culture, so "12.50" becomes 12.50m. Text
                // that cannot be parsed throws before any SQL runs.
                AddValueParameter(cmd, columnName, Convert.ToDecimal(child.InnerText, CultureInfo.InvariantCulture));
                wasAmountSpecified = true;
            }
            // If no amount column was present, no statement is executed.
            if (wasAmountSpecified)
            {
                // This removes the trailing comma. For cash_balance_delete and
                // bonus_balance_delete on transaction 7, the text becomes "UPDATE trans_cards SET
                // cash_balance_delete=<p>,bonus_balance_delete=<p> WHERE transaction_id=7 AND
                // hash_code=<p> AND card_type=<p>".
                query.Length--;
                query.AppendFormat(" WHERE transaction_id={0} AND hash_code={1} AND card_type={2}", transactionID, cmd.MakeParamName("hashCode"), cmd.MakeParamName("cardType"));
                AddValueParameter(cmd, "hashCode", hashCode);
                // The card type is bound as an int, so non-numeric text throws a FormatException.
                // The hash code is bound as a string.
                AddValueParameter(cmd, "cardType", Convert.ToInt32(cardType, CultureInfo.InvariantCulture));
                cmd.CommandText = query.ToString();
                cmd.ExecuteNonQuery();
            }
            // The parameters are cleared on both paths, so the shared command leaves this method
            // empty.
            cmd.ClearParameters();
        }

        private void AddValueParameter(GenericDbCommand cmd, string name, object value)
        {
            // The caller passes the bare name, and MakeParamName adds whatever provider-specific
            // form the command needs. The same bare name must be used in the SQL text.
            GenericDbDataParameter param = cmd.CreateParameter();
            param.ParameterName = cmd.MakeParamName(name);
            param.Value = value;
            cmd.AddParameter(param);
        }

        [Obsolete("use public InsertResult SaveTransaction2(string dbAlias, byte[] data, bool isOffline, out InsertSignatureError signatureError)")]
        public InsertResult SaveTransaction(string dbAlias, byte[] data, bool isOffline)
        {
            InsertSignatureError signatureError;
            // This wrapper delegates to SaveTransaction2 and throws away the signature error
            // detail.
            return SaveTransaction2(dbAlias, data, isOffline, out signatureError);
        }

        public InsertResult SaveTransaction2(string dbAlias, byte[] data, bool isOffline, out InsertSignatureError signatureError)
        {
            GenericDbCommand cmd = null;
            // The result stays Error if the root has no children other than execute nodes.
            var result = InsertResult.Error;
            signatureError = InsertSignatureError.NoError;

            Trace.TrcFull("## SaveTransaction. Start");
            try
            {
                //The master-detail operation is executed within a transaction. It'll be rolled back for any exception...
                var dbConfigurationParameters = GetSecurityParametersPerDbAlias(dbAlias);
                // The whole document is loaded first because the signature check covers the full
                // XML, including the signature element.
                XmlDocument doc = new XmlDocument();  //for the xml signature check
                var xmlString = Encoding.UTF8.GetString(data);
                // Malformed XML throws here. No command exists yet, so the catch has nothing to
                // roll back and simply logs and rethrows.
                doc.LoadXml(xmlString);
                Trace.TrcFull("## SaveTransaction. Xml Load");

                var root = doc.DocumentElement;
                // The "transactions" child is the master record, and the till ID is read from it.
                // A missing till_id child inside it throws a NullReferenceException.
                var tillIDNode = root.SelectSingleNode("transactions");
                int tillID = tillIDNode != null ? Convert.ToInt32(tillIDNode.SelectSingleNode("till_id").InnerText) : 0;

                // Registration and signature checks finish before any database connection is
                // opened, so a rejected transaction never starts a database transaction.
                if (dbConfigurationParameters.TransactionSigningRequired)
                {
                    var clientInfo = GetClientInfoPerDbAlias(dbAlias, tillID);

                    bool isRegistrationGracePeriodActive = false;
                    // NotRegistered fails at once, and the two pending-registration statuses
                    // depend on a grace date. Any other status goes straight on to signature
                    // verification.
                    switch (clientInfo.SecurityStatus)
                    {
                        case DbSSClient.SecurityStatuses.NotRegistered:
                            Trace.Trc("ERROR: Till is not registered");
                            signatureError = InsertSignatureError.TillIsNotRegistered;
                            return InsertResult.ErrorWithSignature;
                        case DbSSClient.SecurityStatuses.RegisterWithOTP:
                        case DbSSClient.SecurityStatuses.RegisterAuto:
                            if (clientInfo.SecurityRegistrationLimit.HasValue)
                            {
                                // The limit is compared with today's date and counts as still
                                // valid on the limit day itself. A limit of today is active, while
                                // a limit of yesterday is expired.
                                if (clientInfo.SecurityRegistrationLimit.Value >= DateTime.Today)
                                {
                                    Trace.Trc(String.Format("WARNING: Till is still waiting to be registered, but a grace period was granted up to {0:d}.",
                                        clientInfo.SecurityRegistrationLimit.Value));
                                    isRegistrationGracePeriodActive = true;
                                }
                                else
                                {
                                    Trace.Trc(String.Format("ERROR: Till is still waiting to be registered; a grace period was granted up to {0:d} but was expired.",
                                        clientInfo.SecurityRegistrationLimit.Value));
                                    signatureError = InsertSignatureError.GracePeriodExpired;
                                    return InsertResult.ErrorWithSignature;
                                }
                            }
                            else
                            {
                                Trace.Trc("ERROR: Till is still waiting to be registered and no grace period has been granted");
                                signatureError = InsertSignatureError.NoGracePeriod;
                                return InsertResult.ErrorWithSignature;
                            }
                            break;
                    }

                    // Verify signature.
                    if (!isRegistrationGracePeriodActive)
                    {
                        // The checker receives every public key stored for the client, together
                        // with the full document.
                        IEnumerable<string> publicKeys = GetClientPublicKeys(dbAlias, clientInfo.ID);
                        var checkResult = new XmlSignatureChecker().CheckSignature(publicKeys, doc);

                        if (checkResult != XmlSignatureChecker.SignatureCheckResult.Ok)
                        {
                            Trace.Trc(String.Format("ERROR: Transaction signature check failed: {0}", checkResult.ToString()));
                            // Results that are not listed leave signatureError at NoError, but
                            // they still return ErrorWithSignature.
                            switch (checkResult)
                            {
                                case XmlSignatureChecker.SignatureCheckResult.SignatureNotFound:
                                    signatureError = InsertSignatureError.SignatureNotFound;
                                    break;
                                case XmlSignatureChecker.SignatureCheckResult.SignatureNotValid:
                                    signatureError = InsertSignatureError.SignatureNotValid;
                                    break;
                                case XmlSignatureChecker.SignatureCheckResult.Exception:
                                    signatureError = InsertSignatureError.Exception;
                                    break;
                            }
                            return InsertResult.ErrorWithSignature;
                        }
                    }
                }

                cmd = CreateCommand(dbAlias);
                // Every write below goes into this one database transaction, which is committed at
                // the end or rolled back in the catch.
                cmd.Transaction = cmd.Connection.BeginTransaction();
                // The status starts as Inserted and may become DeletedInXml, DeletedOnDB or
                // Updated. It is passed to the execute statements and the after-procedures.
                TransactionProcessingStatus processingStatus = TransactionProcessingStatus.Inserted;

                if (root == null)
                {
                    Trace.Trc("## SaveTransaction. Xml root element is missing");
                    return InsertResult.Error;
                }

                // The signature element is removed after verification so that the record loop does
                // not treat it as a table node.
                var signature = root["xml-signature"];
                if (signature != null)
                {
                    root.RemoveChild(signature);
                }

                if (tillIDNode != null)
                {
                    XmlNode operatorDelIdNode = tillIDNode.SelectSingleNode("delete_operator_id");
                    // A non-zero delete_operator_id in the master node marks a transaction that
                    // the XML itself reports as deleted.
                    if (operatorDelIdNode != null && SafeConvert.ToInt32(operatorDelIdNode.InnerText) != 0)
                        processingStatus = TransactionProcessingStatus.DeletedInXml;

                    // Each resumed date names an earlier transaction with the same till and
                    // trans_num. That transaction is voided if it is still live and is then
                    // deleted.
                    XmlNodeList resumedTransDateNodeList = tillIDNode.SelectNodes("resumed-_trans-_date");
                    if (resumedTransDateNodeList != null)
                    {
                        foreach (XmlNode resumedTransNode in resumedTransDateNodeList)
                        {
                            DateTime transDate;
                            // A 15-character value is parsed as date plus time, for example
                            // "20240131T235959". Any other length is parsed as a date only, and a
                            // mismatch throws a FormatException, which rolls everything back.
                            if (resumedTransNode.InnerText.Length == "yyyyMMddTHHmmss".Length)
                            {
                                transDate = DateTime.ParseExact(resumedTransNode.InnerText, "yyyyMMddTHHmmss", CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                transDate = DateTime.ParseExact(resumedTransNode.InnerText, "yyyyMMdd", CultureInfo.InvariantCulture);
                            }
                            // The trans_num is read from the master node, so a resumed date
                            // without trans_num throws.
                            int transNum = Convert.ToInt32(tillIDNode.SelectSingleNode("trans_num").InnerText);
                            Trace.TrcFull("## SaveTransaction. TransDate: {0} TillID: {1}", transDate.ToString("dd.MM.yyyy HH:mm:ss"), tillID);

                            // Only rows that are not yet voided are found, so an already voided
                            // transaction is not voided a second time.
                            cmd.CommandText = string.Format("SELECT id FROM transactions WHERE trans_date={0} AND till_id={1} AND trans_num={2} AND delete_timestamp IS NULL",
                                SqlHelper.TO_DATE(transDate, false), tillID, transNum);

                            var returnId = SafeConvert.ToInt32(cmd.ExecuteScalar());
                            if (returnId != 0)
                            {
                                Trace.TrcFull("## SaveTransaction. Performing void");
                                // The void stamps the database's current time and copies the
                                // original operator into delete_operator_id. The after-procedures
                                // then run with DeletedOnDB for that ID.
                                cmd.CommandText = "UPDATE transactions SET delete_timestamp=GETDATE(), " +
                                                    string.Format("delete_operator_id=operator_id WHERE id={0}", returnId);
                                cmd.ExecuteNonQuery();

                                ExecuteAfterProcedures(cmd, TransactionProcessingStatus.DeletedOnDB, returnId);
                            }

                            Trace.TrcFull("## SaveTransaction. Performing delete from transactions");
                            // This delete matches on date, till and number alone, so it removes
                            // the row just voided as well as any already voided ones.
                            cmd.CommandText = string.Format("DELETE FROM transactions WHERE trans_date={0} AND till_id={1} AND trans_num={2}",
                                                SqlHelper.TO_DATE(transDate, false), tillID, transNum);
                            cmd.ExecuteNonQuery();

                            // The resumed node is removed from the master node before the record
                            // loop passes that node to InsertTransactionRecord.
                            tillIDNode.RemoveChild(resumedTransNode);
                        }
                    }
                }

                // The duplicate handling applies only while the first record is processed, and
                // isFirstSql is cleared after any other first result.
                bool isFirstSql = true;
                // InsertTransactionRecord fills this by ref with the master's key. Detail inserts,
                // the update helpers, the execute statements and the after-procedures all reuse
                // it.
                long primaryKeyReturned = 0;

                foreach (XmlNode node in root.SelectNodes("*"))
                {
                    if (node.Name == "execute")
                    {
                        // Execute nodes are run after all records are written, using the final key
                        // and status.
                        continue;
                    }

                    // Once the master turns out to be deleted on the database, the listed detail
                    // tables are skipped. All other nodes are still written.
                    if (processingStatus == TransactionProcessingStatus.DeletedOnDB)
                    {
                        //If this transaction was void only the basic informations have to be changed
                        switch (node.Name.ToUpper())
                        {
                            case "TRANS_ARTICLES": continue;
                            case "TRANS_ARTICLE_DISCOUNTS": continue;
                            case "TRANS_ARTICLE_PROMOTIONS": continue;
                            case "TRANS_DISCOUNTS": continue;
                            case "TRANS_FISCAL_DATA": continue;
                            case "TRANS_MENUS": continue;
                            case "TRANS_MENU_PROMOTIONS": continue;
                            case "TRANS_PAYMENTS": continue;
                            case "TRANS_PROMOTIONS": continue;
                            case "TRANS_REFUND_VOUCHERS": continue;
                            case "TRANS_SE_FISCAL_UNIT": continue;
                            case "TRANS_SERVICES": continue;
                            case "TRANS_SUBSIDIES": continue;
                            case "TRANS_TAXES": continue;
                            case "TRANS_TICKET_RESTAURANT": continue;
                            case "TRANS_VATS": continue;
                        }
                    }

                    Trace.TrcFull("## SaveTransaction. Before InsertTransactionRecord");
                    result = InsertTransactionRecord(dbAlias, node, cmd, ref primaryKeyReturned, isFirstSql, isOffline);

                    // The loop continues in DeletedOnDB mode, and the switch above filters out the
                    // remaining detail nodes.
                    if (result == InsertResult.TransDeleted)
                    {
                        Trace.TrcFull("## SaveTransaction. TransDeleted");
                        processingStatus = TransactionProcessingStatus.DeletedOnDB;
                        isFirstSql = false;
                    }
                    else if (result == InsertResult.Duplicated & isFirstSql)
                    {
                        // A duplicate first record means the transaction already exists, so the
                        // remaining nodes are not inserted. Only fiscal data, the print job,
                        // signatures and serialized data are refreshed, and then the loop ends.
                        if (doc.DocumentElement != null)
                        {
                            var trasFiscalDataNode = doc.DocumentElement.SelectSingleNode("trans_fiscal_data");
                            if (trasFiscalDataNode != null)
                            {
                                // Fiscal data is inserted with isFirstSql and isOffline both
                                // false, and its own result is overwritten at the end of this
                                // block.
                                result = InsertTransactionRecord(dbAlias, trasFiscalDataNode, cmd, ref primaryKeyReturned, false, false);
                            }
                            var transPrintJobNode = doc.DocumentElement.SelectSingleNode("trans_printjobs");
                            if (transPrintJobNode != null)
                            {
                                // The long key is boxed here, and UpdatePrintJob converts it to
                                // int.
                                UpdatePrintJob(transPrintJobNode, cmd, primaryKeyReturned);
                            }
                            XmlNodeList transSignatureNodes = doc.DocumentElement.SelectNodes("trans_signatures");
                            if (transSignatureNodes != null)
                            {
                                foreach (XmlNode transSignatureNode in transSignatureNodes)
                                {
                                    // Each signature node updates its existing row, or is inserted
                                    // as a new record when UpdateTransSignatures finds no row to
                                    // update.
                                    if (!UpdateTransSignatures(transSignatureNode, cmd, primaryKeyReturned))
                                    {
                                        result = InsertTransactionRecord(dbAlias, transSignatureNode, cmd, ref primaryKeyReturned, false, false);
                                    }
                                }
                            }

                            var transSerializedDataNode = doc.DocumentElement.SelectSingleNode("trans_serialized_data");
                            if (transSerializedDataNode != null)
                            {
                                var compressedDataNode = transSerializedDataNode.SelectSingleNode("compressed_serialized_data");
                                if (compressedDataNode != null)
                                {
                                    // The Base64 text is decoded and stored as it is, so it must
                                    // already be compressed.
                                    var compressedBytes = Convert.FromBase64String(compressedDataNode.InnerText);
                                    InsertUpdateSerializedData(compressedBytes, cmd, primaryKeyReturned);
                                }
                            }

                            // The result is forced back to Duplicated, whatever the helper inserts
                            // returned, so that the status below becomes Updated.
                            result = InsertResult.Duplicated;
                        }
                        else
                        {
                            if (result == InsertResult.Updated)
                            {
                                //If only fiscal data nodes are sent then we process the Signatures nodes here
                                XmlNodeList transSignatureNodes = doc.DocumentElement.SelectNodes("trans_signatures");
                                if (transSignatureNodes != null)
                                {
                                    foreach (XmlNode transSignatureNode in transSignatureNodes)
                                    {
                                        if (!UpdateTransSignatures(transSignatureNode, cmd, primaryKeyReturned))
                                        {
                                            result = InsertTransactionRecord(dbAlias, transSignatureNode, cmd, ref primaryKeyReturned, false, false);
                                        }
                                    }
                                }
                            }
                        }

                        Trace.TrcFull("## SaveTransaction. TransDuplicated");
                        // The break skips every remaining node of the document.
                        break;
                    }
                    else
                    {
                        // Any result other than TransDeleted or a first-record duplicate clears
                        // the flag, so later duplicates are handled only by
                        // InsertTransactionRecord.
                        isFirstSql = false;
                    }
                }

                // Here result holds the outcome of the last processed record. A duplicate leaves
                // the deleted statuses as they are and changes only Inserted to Updated.
                if ((result == InsertResult.Duplicated) && (processingStatus == TransactionProcessingStatus.Inserted))
                {
                    processingStatus = TransactionProcessingStatus.Updated;
                }

                XmlNodeList executeNodes = root.SelectNodes("execute");
                if (executeNodes != null && executeNodes.Count > 0)
                {
                    // If execute nodes are present while execute statements are disabled, a
                    // SecurityException is thrown and all the work is rolled back.
                    if (!_enableExecuteStatements)
                    {
                        throw new SecurityException("The usage of this method was disabled for security reasons");
                    }

                    foreach (var executeNode in executeNodes)
                    {
                        ExecuteStatement statement = new ExecuteStatement((XmlNode)executeNode);
                        // Every statement receives the master key and the final processing status.
                        statement.Execute(primaryKeyReturned, cmd, processingStatus);
                    }
                }

                // The after-procedures run inside the same database transaction, so a failure in
                // them also rolls back the records.
                ExecuteAfterProcedures(cmd, processingStatus, primaryKeyReturned);
                cmd.Transaction.Commit();
            }
            catch (Exception ex)
            {
                Trace.TrcFull("## SaveTransaction. Exception generated {0}", ex.Message);

                // A rollback is attempted only if a database transaction was started. Failures
                // before CreateCommand have nothing to undo.
                if (cmd?.Transaction != null)
                {
                    cmd.Transaction.Rollback();
                }

                Trace.LogException(ex, "Database alias: " + dbAlias, false);
                // The exception is rethrown after logging, so callers see exceptions rather than
                // an Error result.
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }

            Trace.TrcFull("## SaveTransaction. Returning value: {0}", result.ToString());
            // Duplicated is returned for an existing transaction, even though its fiscal data,
            // print job, signatures and serialized data may have been updated.
            return result;
        }

        public InsertResult SaveMasterDetail(string dbAlias, byte[] data)
        {
            GenericDbCommand cmd = null;
            int masterID = 0;
            InsertResult result = InsertResult.Error;

            try
            {

                cmd = CreateCommand(dbAlias);
                cmd.Transaction = cmd.Connection.BeginTransaction();

                XmlDocument doc = new XmlDocument();
                var xmlString = Encoding.UTF8.GetString(data);
                doc.LoadXml(xmlString);

                // Each child of the root element except execute nodes is inserted. masterID is set
                // by ref, and result ends up holding the last record's outcome.
                foreach (XmlNode node in doc.SelectNodes("*/*"))
                {
                    if (node.Name != "execute")
                    {
                        result = InsertXMLRecord(node, cmd, ref masterID);
                    }
                }


                foreach (XmlNode node in doc.SelectNodes("*/execute"))
                {
                    bool allowExecution = true;

                    // The optional server attribute limits a statement to one provider. A provider
                    // not listed in the switch runs every statement.
                    XmlAttribute attr = node.Attributes["server"];
                    if (attr != null)
                    {
                        switch (cmd.Connection.Provider)
                        {
                            case ProviderType.Oracle:
                                allowExecution = (attr.Value == "oracle"); break;
                            case ProviderType.SqlServer:
                                allowExecution = (attr.Value == "sqlserver"); break;
                            case ProviderType.DB2:
                                allowExecution = (attr.Value == "db2"); break;
                            case ProviderType.Postgres:
                                allowExecution = (attr.Value == "postgres"); break;
                            default:
                                break;
                        }
                    }

                    // Statements run only after a master record produced a positive ID.
                    if (allowExecution && masterID > 0)
                    {
                        if (!_enableExecuteStatements)
                        {
                            throw new SecurityException("The usage of this method was disabled for security reasons");
                        }

                        cmd.ClearParameters();

                        string statement = node.InnerText;
                        // Every ":masterID" in the statement text becomes the ID as plain text.
                        // For example, with masterID 15, "WHERE id = :masterID" becomes "WHERE id
                        // = 15".
                        statement = statement.Replace(":masterID", masterID.ToString());

                        cmd.CommandText = statement;
                        cmd.ExecuteNonQuery();
                    }
                }

                // The inserts and statements are committed together. Any exception rolls all of
                // them back and is rethrown.
                cmd.Transaction.Commit();
            }
            catch (Exception ex)
            {
                if (cmd != null && cmd.Transaction != null)
                {
                    cmd.Transaction.Rollback();
                }

                Trace.LogException(ex, "Database alias: " + dbAlias, false);

                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }

            return result;
        }

        public InsertResult SaveWithdrawalTransaction(string dbAlias, byte[] data)
        {
            GenericDbCommand cmd = null;
            var result = InsertResult.Error;

            Trace.TrcFull("## SaveWithdrawalTransaction. Start");
            try
            {
                //The master-detail operation is executed within a transaction. It'll be rolled back for any exception...
                // open connection
                cmd = CreateCommand(dbAlias);
                // All withdrawal records and statements share this one database transaction.
                cmd.Transaction = cmd.Connection.BeginTransaction();

                XmlDocument doc = new XmlDocument();
                var xmlString = Encoding.UTF8.GetString(data);
                doc.LoadXml(xmlString);
                Trace.TrcFull("## SaveWithdrawalTransaction. Xml Load");

                var root = doc.DocumentElement;

                // The first-record flag, the deleted flag and the returned key work as they do in
                // SaveTransaction2, but they are tracked as plain booleans.
                bool isFirstSQL = true;
                bool isExecutePresent = false;

                long primaryKeyReturned = 0;
                bool isDeletedTrans = false;
                foreach (XmlNode node in root.SelectNodes("*"))
                {
                    if (node.Name == "execute")
                    {
                        Trace.TrcFull("## SaveWithdrawalTransaction. Execute present");
                        isExecutePresent = true;
                        continue;
                    }

                    // After the header is found deleted, the item and currency detail nodes are
                    // skipped, and other nodes are still written.
                    if (isDeletedTrans)
                    {
                        //If this transaction was void,only the basic informations have to be changed
                        switch (node.Name.ToUpper())
                        {
                            case "WITHDRAWAL_TRANS_ITEMS": 
                            case "WITHDRAWAL_TRANS_CURR": 
                                continue;
                            default: break;
                        }
                    }

                    Trace.TrcFull("## SaveWithdrawalTransaction. Before InsertWithdrawalTransactionRecord");
                    result = InsertWithdrawalTransactionRecord(node, cmd, ref primaryKeyReturned, isFirstSQL);
                    if (result == InsertResult.TransDeleted)
                    {
                        Trace.TrcFull("## SaveWithdrawalTransaction. TransDeleted");
                        isDeletedTrans = true;
                        isFirstSQL = false;
                        // The continue skips the isFirstSQL reset below, which is already false
                        // here.
                        continue;
                    }
                    else if (result == InsertResult.Duplicated && isFirstSQL)
                    {
                        Trace.TrcFull("## SaveWithdrawalTransaction. TransDuplicated");
                        // A duplicate first record stops the loop, and the remaining nodes are not
                        // written.
                        break;
                    }

                    isFirstSQL = false;
                }

                // The execute block also runs without execute nodes when the last record returned
                // TransDeleted. In that case the loop below finds nothing to execute.
                if (isExecutePresent || result == InsertResult.TransDeleted)
                {
                    Trace.TrcFull("## SaveWithdrawalTransaction. Performing execute");
                    String delStatus;
                    // ":DeleteFlag" becomes "-1" when the last result was TransDeleted and "0"
                    // when the XML has a delete_operator_id node. Otherwise it becomes "1".
                    if (result == InsertResult.TransDeleted)
                        delStatus = "-1";
                    else if (root.SelectSingleNode("withdrawal_transactions/delete_operator_id") != null)
                        delStatus = "0";
                    else
                        delStatus = "1";

                    foreach (XmlNode child in root.SelectNodes("execute"))
                    {
                        bool execute = true;
                        // This is the same provider filter as in SaveMasterDetail. A provider not
                        // listed runs every statement.
                        XmlAttribute attr = child.Attributes["server"];
                        if (attr != null)
                        {
                            switch (cmd.Connection.Provider)
                            {
                                case ProviderType.Oracle:
                                    execute = (attr.Value == "oracle"); break;
                                case ProviderType.SqlServer:
                                    execute = (attr.Value == "sqlserver"); break;
                                case ProviderType.DB2:
                                    execute = (attr.Value == "db2"); break;
                                case ProviderType.Postgres:
                                    execute = (attr.Value == "postgres"); break;
                                default: break;
                            }
                        }

                        // Statements need a non-zero withdrawal key, and execute statements must
                        // be enabled.
                        if (execute && primaryKeyReturned != 0)
                        {
                            if (!_enableExecuteStatements)
                            {
                                throw new SecurityException("The usage of this method was disabled for security reasons");
                            }

                            cmd.ClearParameters();

                            string statement = child.InnerText;
                            // Both placeholders are replaced as plain text at every occurrence.
                            // For key 9 and delete flag "1", ":WithdrawalTransID" becomes "9" and
                            // ":DeleteFlag" becomes "1".
                            statement = statement.Replace(":WithdrawalTransID", primaryKeyReturned.ToString());
                            statement = statement.Replace(":DeleteFlag", delStatus);

                            cmd.CommandText = statement;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // This runs only when the last record's result was Updated. The void family below
                // depends only on whether the header was deleted, so both families can run.
                if (result == InsertResult.Updated)
                {
                    ExecuteProcedureFamily(cmd, "INSERT_WITHDRAWAL_TRANSACTION", primaryKeyReturned);
                }

                if (isDeletedTrans)
                {
                    ExecuteProcedureFamily(cmd, "VOID_WITHDRAWAL_TRANSACTION", primaryKeyReturned);
                }

                // The records, the statements and the procedure calls are committed together.
                cmd.Transaction.Commit();
            }
            catch (Exception ex)
            {
                Trace.TrcFull("## SaveWithdrawalTransaction. Exception generated {0}", ex.Message);

                if (cmd?.Transaction != null)
                {
                    cmd.Transaction.Rollback();
                }

                Trace.LogException(ex, "Database alias: " + dbAlias, false);
                throw;
            }
            finally
            {
                CloseCommand(cmd);
            }

            Trace.TrcFull("## SaveWithdrawalTransaction. Returning value: {0}", result.ToString());
            return result;
        }

        protected int GetClosedShiftsMaxDays(string dbAlias)
        {
            // The alias is upper-cased so that aliases differing only in case share one cache
            // entry.
            dbAlias = dbAlias.ToUpper();
            int maxDays;
            // The first call for an alias reads system_parameters, and later calls return the
            // cached value without querying again.
            if (!cachedClosedShiftsMaxDaysByDbAlias.ContainsKey(dbAlias))
            {
                GenericDbCommand cmd = CreateCommand(dbAlias);
                try
                {
                    cmd.CommandText = "SELECT closed_shifts_days FROM system_parameters";
                    maxDays = SafeConvert.ToInt32(cmd.ExecuteScalar());
                    // The value is cached only after the query succeeded. If it throws, the
                    // command is still closed and nothing is cached.
                    cachedClosedShiftsMaxDaysByDbAlias[dbAlias] = maxDays;
                }
                finally
                {
                    CloseCommand(cmd);
                }
            }
            else
            {
                maxDays = cachedClosedShiftsMaxDaysByDbAlias[dbAlias];
            }
            return maxDays;
        }
    }
}
