/*
 * Finds pending duplicate print requests in a central database table, reprints each one on this
 * till, and writes the outcome back to the same row. Requests arrive two ways: a one-second timer
 * that queries all pending rows for this till at intervals set by operator idleness, and peer TCP
 * messages that carry a single record ID. Both paths go through one SQL-driven method guarded by a
 * busy flag, so a second caller returns while a batch runs. Each row is reprinted through
 * BL.ReprintTransaction, then marked completed with the new operation type and print number, or
 * marked with error code 1 or 2.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Xsl;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Messaging;
using QUAVORIX.DbHelper;
using QUAVORIX.Debug;
using QUAVORIX.Utilities;
using System.Xml.XPath;
using System.Data;
using System.Timers;

namespace Plugin.PrintFiscalCopy_CountryFR.FrontEnd
{
    public class Plugin : IPlugin
    {
        /// <summary>
        /// Starts at construction time, so the first timer-driven check comes at least one minute
        /// after the plugin is created.
        /// </summary>
        private DateTime lastCheckDT = DateTime.Now;
        private BLogic BL;
        private Timer checkTimer;
        /// <summary>
        /// True while a batch is being queried and processed. It is set under checkLock and cleared
        /// in a finally block.
        /// </summary>
        private bool checkingForPrintDuplicateRequests;
        private readonly object checkLock = new object();

        /// <summary>
        /// The timer is started here and keeps firing every second for the plugin's lifetime. Its
        /// Elapsed handler runs on a thread-pool thread, so it can overlap with peer message
        /// handling.
        /// </summary>
        public void Register(BLogic BL, PluginManager PM)
        {
            this.BL = BL;
            PM.OnDataAvailable += new NotificationEvent(PM_OnDataAvailable);

            this.checkTimer = new Timer(1000);
            this.checkTimer.Elapsed += new ElapsedEventHandler(this.CheckTimer_Elapsed);
            this.checkTimer.Start();
        }

        private void CheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            double minutesSinceLastCheck = DateTime.Now.Subtract(this.lastCheckDT).TotalMinutes;
            // LastOperatorActivity is taken as ticks, and there are 10,000,000 ticks per second.
            // For example, a difference of 450,000,000 ticks gives 45 seconds.
            int iSecondsSinceLastKeystroke = (int)((DateTime.Now.Ticks - this.BL.LastOperatorActivity) / 10000000);

            // Polls after one minute if the operator has been idle for 30 seconds, and after two
            // minutes regardless. For example, 90 seconds since the last check with a keystroke 10
            // seconds ago skips; at 120 seconds it runs.
            if ((minutesSinceLastCheck >= 1 && iSecondsSinceLastKeystroke >= 30) || minutesSinceLastCheck >= 2)
            {
                // Reset before the check, so the following ticks see less than a minute and do not
                // start the check again.
                this.lastCheckDT = DateTime.Now;
                this.CheckForPrintDuplicateRequests();
            }
        }

        private void PM_OnDataAvailable()
        {
            if (BL.MSP != null)
            {
                // Removing before adding leaves exactly one subscription, even if data-available
                // is raised several times.
                BL.MSP.UnknownTcpMessageHandler -= new UnknownTcpMessageNotification(MSP_UnknownTcpMessageHandler);
                BL.MSP.UnknownTcpMessageHandler += new UnknownTcpMessageNotification(MSP_UnknownTcpMessageHandler);
            }
        }

        private void MSP_UnknownTcpMessageHandler(XmlDocument doc, StringCollection messageParts)
        {
            XmlNode header = null;

            if (doc != null)
            {
                // The relative path is evaluated from the document node, so it matches only a root
                // element of that name. Messages with any other root are ignored.
                header = doc.SelectSingleNode("request-duplicate-print");

                if (header != null)
                {
                    int recordID = SafeConvert.ToInt32(header["record-id"].InnerText);
                    Trace.Trc(string.Format("Received duplicate print request with ID {0} via P2P", recordID));
                    // If a batch is already running, this request is dropped here. It stays
                    // pending in the table, where a till-wide timer poll can select it later.
                    this.ProcessPrintDuplicateRequest(recordID);
                }
            }
        }

        private void CheckForPrintDuplicateRequests()
        {
            if (this.BL.DB.Till != null)
            {
                // action_type 0 marks a pending row, because both completion and error set it to
                // 1.
                this.CheckForPrintDuplicateRequests(string.Format(
                    "SELECT * FROM duplicate_print_requests WHERE action_type = 0 AND till_id = {0}",
                    this.BL.DB.Till.ID));
            }
        }

        private void ProcessPrintDuplicateRequest(int requestRecordID)
        {
            this.CheckForPrintDuplicateRequests(string.Format(
                "SELECT * FROM duplicate_print_requests WHERE action_type = 0 AND id = {0}", requestRecordID));
        }

        private void CheckForPrintDuplicateRequests(string sql)
        {
            try
            {
                // Returning before the lock means an offline check never touches the busy flag.
                if (!this.BL.DB.Online)
                {
                    return;
                }

                // Timer polls and peer messages both come here. While one batch is running, any
                // further call returns without doing anything. The flag is set only after the
                // online check, so returning early while offline never leaves it set.
                lock (this.checkLock)
                {
                    if (this.checkingForPrintDuplicateRequests)
                    {
                        return;
                    }

                    this.checkingForPrintDuplicateRequests = true;
                }

                try
                {
                    DataTable dtRequests = this.BL.DB.CentralDbSelectDataTable(sql);

                    // Rows are handled one after another. Failures after a row's ID is read are
                    // caught inside the per-row method, so later rows still run.
                    foreach (DataRow requestRow in dtRequests.Rows)
                    {
                        this.ProcessPrintDuplicateRequest(requestRow);
                    }
                }
                finally
                {
                    // Clearing the flag in finally keeps a failed query from blocking all later
                    // polls.
                    this.checkingForPrintDuplicateRequests = false;
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        private void ProcessPrintDuplicateRequest(DataRow requestRow)
        {
            // Read outside the try block because the catch needs the ID to mark the row as an
            // error.
            int recordID = Convert.ToInt32(requestRow["id"]);
            int transactionID;
            int transNum;
            DateTime transDate;
            string opType;
            int requestingOperatorID;
            BLogic.ReprintTransDocType docType;

            try
            {
                transactionID = Convert.ToInt32(requestRow["transaction_id"]);
                transNum = Convert.ToInt32(requestRow["trans_num"]);
                transDate = Convert.ToDateTime(requestRow["trans_date"]);
                opType = Convert.ToString(requestRow["operation_type"]);
                requestingOperatorID = Convert.ToInt32(requestRow["requesting_operator_id"]);
                // "T" or "E" selects Bill. Any other value, including an empty one, selects
                // Invoice.
                docType = (opType == "T" || opType == "E") ?
                    BLogic.ReprintTransDocType.Bill : BLogic.ReprintTransDocType.Invoice;

                Trace.Trc(string.Format("Processing duplicate print request with ID {0}; transactionID: {1}, transNum: {2}, \r\ntransDate: {3}, opType: {4}, signingOperatorID: {5}, docType: {6}",
                    recordID, transactionID, transNum, transDate, opType, requestingOperatorID, docType));

                int billTemplateID = this.BL.DB.Till.BillTemplateID;

                // A zero template ID is only logged, and processing continues with the
                // "BillTemplate.xslt" file name as the fallback lookup.
                if (billTemplateID == 0)
                {
                    Trace.Log("PrintFiscalCopy_CountryFR WARNING: Till.BillTemplateID is 0");
                }

                string xslTemplate = this.BL.DB.GetTemplateByIDOrFile(billTemplateID, "BillTemplate.xslt");

                if (string.IsNullOrWhiteSpace(xslTemplate))
                {
                    Trace.Log("PrintFiscalCopy_CountryFR WARNING: xslTemplate is empty");
                }

                SignatureOperationType newOpType = default(SignatureOperationType);
                int newPrintNum = 0;

                // A true result marks the row completed, a false result gives error code 1, and an
                // exception gives error code 2.
                if (this.BL.ReprintTransaction(transNum, 0, billTemplateID, xslTemplate, docType, 0, transDate,
                    requestingOperatorID, out newOpType, out newPrintNum, true, null, false, true))
                {
                    Trace.Trc(string.Format("Request completed successfully; newOpType: {0}, newPrintNum: {1}",
                        newOpType, newPrintNum));

                    this.MarkRequestAsCompleted(recordID, newOpType, newPrintNum);
                }
                else
                {
                    Trace.Trc("Call to BL.ReprintTransaction failed");
                    this.MarkRequestAsError(recordID, 1);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                this.MarkRequestAsError(recordID, 2);
            }
        }

        private void MarkRequestAsCompleted(int recordID, SignatureOperationType newOpType, int newPrintNum)
        {
            try
            {
                // A successful row also gets action_type 1; error_code 0 is what marks it as a
                // success. The new operation type is stored as its quoted character string.
                string sql = string.Format(
                    "UPDATE duplicate_print_requests SET action_type = 1, error_code = 0, \r\noperation_type = {0}, print_num = {1} WHERE id = {2}",
                    SqlHelper.Quote(newOpType.ToCharString()), newPrintNum, recordID);
                // The update is sent as a pre-statement of an otherwise empty complex record. If
                // it fails, the row stays at action_type 0 and a later till-wide poll selects it
                // again.
                DbComplexRecord recordUpdate = new DbComplexRecord();
                recordUpdate.PreStatements.Add(sql);
                this.BL.DB.InsertComplexRecord(recordUpdate);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// errorCode is 1 when the reprint returns false and 2 when processing throws.
        /// </summary>
        private void MarkRequestAsError(int recordID, int errorCode)
        {
            try
            {
                string sql = string.Format(
                    "UPDATE duplicate_print_requests SET action_type = 1, error_code = {0} WHERE id = {1}",
                    errorCode, recordID);
                DbComplexRecord recordUpdate = new DbComplexRecord();
                recordUpdate.PreStatements.Add(sql);
                this.BL.DB.InsertComplexRecord(recordUpdate);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }
    }
}
