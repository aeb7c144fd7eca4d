/*
 * Records configured front-end actions (key presses, barcode and card reads, added items, manual
 * promotions) as FrontendLog entries, collects them for the current transaction, and sends them to
 * the database or prints them. The configuration is loaded in PM_OnDataAvailable, and only entries
 * whose LogMode is not NoLog are kept. Every entry built by the private CreateFrontendLog is
 * appended to TransactionFrontendLogs. That list is kept in transaction custom fields across
 * suspend/retrieve and hold/delete, written into the transaction's serialization, and sent as
 * unlinked records on new transaction, shutdown or suspend. Printing and sending run on
 * thread-pool threads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;

namespace Plugin.AdvancedFrontendLog.Frontend
{
    public class AdvancedFELogPlugin : IPlugin
    {
        BLogic BL;
        PluginManager PM;
        /// <summary>
        /// Current transaction's collected entries. Init and shutdown replace it with a new list
        /// instead of clearing it, so a list already queued for a background send is not emptied.
        /// Suspend sets it to null, and CreateFrontendLog recreates it on the next entry.
        /// </summary>
        List<FrontendLog> TransactionFrontendLogs;
        /// <summary>
        /// Configuration rows with LogMode other than NoLog. Null before the first load and after a
        /// failed load; the handlers that loop over it are attached only after a successful load.
        /// </summary>
        List<DbFrontEndFunctionLog> EnabledLogFunctions;
        /// <summary>
        /// Custom-field key for the live list. Suspend uses the separate key
        /// "SuspendedFrontendLog", so the two stored lists do not overwrite each other.
        /// </summary>
        private const string FrontedLogCustomFieldName = "FrontendLog";
        /// <summary>
        /// Entry created by a key press whose item details are only known after the item is added.
        /// PM_OnAfterAddItem completes it. Every key press resets it.
        /// </summary>
        private FrontendLog afterAddItemLog;
        /// <summary>
        /// Entry kept from a function key with parameter 5. PM_OnBeforeInsertActivityLog adds the
        /// secondary operator to it. Every key press resets it.
        /// </summary>
        private FrontendLog afterActivityLog;
        /// <summary>
        /// Shared by all PrintLog calls so that queued printouts run one at a time, even though
        /// each is queued as a separate thread-pool item.
        /// </summary>
        private object printoutLock = new object();
		
		#region IPlugin Members
		/// <summary>
		/// Attaches the handlers that do not depend on configuration. The key, barcode, card and
		/// activity handlers are attached later by PM_OnDataAvailable, once it knows which function
		/// names are enabled.
		/// </summary>
		public void Register(BLogic bl, PluginManager PM)
		{
			this.BL = bl;
			this.PM = PM;
			this.TransactionFrontendLogs = new List<FrontendLog>();

			PM.OnDataAvailable += this.PM_OnDataAvailable;
			PM.OnAfterInitTransaction += this.PM_OnAfterInitTransaction;
			PM.OnShutdown += this.PM_OnShutdown;

			PM.OnBeforeSuspendTable += this.PM_OnBeforeSuspendTable;

		    PM.OnSerializeToDbTransItemOutOfElement += this.PM_OnSerializeToDbTransItemOutOfElement;

		    PM.OnAfterRetrieveTable += this.PM_OnAfterRetrieveTable;

			PM.OnAfterAddItem += this.PM_OnAfterAddItem;
		    PM.OnBeforeDeleteModifyTransaction += this.PM_OnBeforeDeleteModifyTransaction;

		    PM.OnAfterCloseTransaction += this.PM_OnAfterCloseTransaction;

		    PM.OnBeforeCloseTransaction += this.PM_OnBeforeCloseTransaction;

			
		}

		
		
		/// <summary>
		/// Stores the current list object under the FrontendLog custom field of the given
		/// transaction.
		/// </summary>
		private void SaveFrontedLogsToCustomField(Transaction transaction)
		{
			transaction.SetCustomField($"{FrontedLogCustomFieldName}", this.TransactionFrontendLogs);
		}

		/// <summary>
		/// Appends stored entries to the current list instead of replacing it. A missing field, a
		/// value of another type, or an empty list leaves the current list unchanged.
		/// </summary>
		private void RestoreFrontedLogsFromCustomField(Transaction transaction)
		{
			List<FrontendLog> frontendLogs = transaction.GetCustomField($"{FrontedLogCustomFieldName}") as List<FrontendLog>;
			if (frontendLogs != null && 
				frontendLogs.Count > 0)
			{
				this.TransactionFrontendLogs.AddRange(frontendLogs);
			}
		}

		/// <summary>
		/// Saves the list into the transaction before it closes, so
		/// PM_OnSerializeToDbTransItemOutOfElement can read it back from the custom field.
		/// </summary>
		private void PM_OnBeforeCloseTransaction(Transaction transaction, ref bool abort)
		{
			this.SaveFrontedLogsToCustomField(transaction);
		}

		/// <summary>
		/// Attached only when an SBARCODEREAD entry is configured. Each matching entry, compared
		/// case-insensitively, adds one log whose description is the raw barcode. A print is queued
		/// only in LogAndPrint mode.
		/// </summary>
		private void PM_OnBarcodeRead(BarcodeInfo info, ref bool processed)
        {
            foreach (DbFrontEndFunctionLog fLog in this.EnabledLogFunctions)
            {
                if ("SBARCODEREAD" == fLog.FunctionName.ToUpper())
                {
                    FrontendLog log = this.CreateFrontendLog(fLog, info.Barcode);

                    if (log.functionLog.LogMode == LogMode.LogAndPrint)
                    {
                        ThreadPool.QueueUserWorkItem(this.PrintLog, log);
                    }
                }
            }
        }

        private void PM_OnCardRead(CardInfo info , ref bool processed)
        {
            // Card reads flagged as barcodes are ignored here; barcodes are logged by
            // PM_OnBarcodeRead instead.
            if (info != null && !info.IsBarcode)
            {
                foreach (DbFrontEndFunctionLog fLog in this.EnabledLogFunctions)
                {
                    if ("SMSRREAD" == fLog.FunctionName.ToUpper())
                    {
                        // Only the first track becomes the description.
                        string cardNumber = info.Tracks[0];

                        FrontendLog log = this.CreateFrontendLog(fLog, cardNumber);
                        if (log.functionLog.LogMode == LogMode.LogAndPrint)
                        {
                            ThreadPool.QueueUserWorkItem(this.PrintLog, log);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attached only when an F5 entry is configured. When the inserted activity has code 5 and
        /// a pending entry exists, copies the activity's secondary operator ID into it. The entry
        /// object is already in TransactionFrontendLogs, so the stored entry is updated too.
        /// </summary>
        private void PM_OnBeforeInsertActivityLog(DbActivityLog activity, List<LocalDBClassBase> extraRecords)
        {
            if (this.afterActivityLog == null) return;

            if (activity.FunctionCode == 5)
            {
                this.afterActivityLog.PermissionOperatorID = activity.SecondaryOperatorID;
            }
        }
		
		
		private void PM_OnAfterCloseTransaction(Transaction transaction)
		{
			// Empties the list object in place; the field keeps pointing to the same list.
			this.TransactionFrontendLogs.Clear();
		}

        private void PM_OnBeforeDeleteModifyTransaction(Transaction transaction, TransactionResumeData.DeleteTypes deleteType, bool interactive, ref bool abortOperation)
        {
            // For HOLD and DELETE only, entries saved in the transaction are pulled back into the
            // live list. The field is then removed, so a later read of that transaction does not
            // add them again.
            if (deleteType == TransactionResumeData.DeleteTypes.HOLD ||
                deleteType == TransactionResumeData.DeleteTypes.DELETE)
            {
                this.RestoreFrontedLogsFromCustomField(transaction);
            
                transaction.DeleteCustomField($"{FrontedLogCustomFieldName}");
            }
        }

        /// <summary>
        /// Stores the live list under "SuspendedFrontendLog". When the SEND_LOGS_ON_SUSPEND system
        /// parameter is true, the entries are also sent in the background. Entries without a table
        /// GUID are first given the table's GUID, hall and table ID, and every entry gets the
        /// customer's card number when a customer is set. The field is then set to null, so the
        /// next table starts a new list.
        /// </summary>
        private void PM_OnBeforeSuspendTable(Transaction transaction,ref bool interruptOperation)
        {
            if (this.TransactionFrontendLogs != null)
            {
                transaction.SetCustomField("SuspendedFrontendLog", this.TransactionFrontendLogs);

                if (SafeConvert.ToBoolean(BL.DB.SystemParameters["SEND_LOGS_ON_SUSPEND"]))
                {
                    List<FrontendLog> linkedToTransactionLogs = new List<FrontendLog>();
                    foreach(FrontendLog log in this.TransactionFrontendLogs)
                    {
                        if (log.TableGuid == null)
                        {
                            log.TableGuid = transaction.Table.Data.GUID;
                            log.HallID = transaction.Table.Hall.ID;
                            log.TableID = transaction.Table.Data.TableID;
                        }

                        if (transaction.Customer != null)
                        {
                            log.CardNum = transaction.Customer.Data.CardNum;
                        }
                        linkedToTransactionLogs.Add(log);
                    }
                    this.SendUnlinkedLogsToServerAsync(linkedToTransactionLogs);
                }
                this.TransactionFrontendLogs = null;
            }
        }

	    private void PM_OnAfterRetrieveTable(ref Transaction transaction)
	    {
		    // Uses a direct cast instead of "as": null passes, but a value of another type would
		    // throw InvalidCastException.
		    List<FrontendLog> suspendedLogs = (List<FrontendLog>) transaction.GetCustomField("SuspendedFrontendLog");

		    // Need to merge suspended logs and transaction generated logs
		    if (suspendedLogs != null &&
		        suspendedLogs.Count > 0)
		    {
			    // Entries already in the live list come first; suspended entries matching one on
			    // the five key fields are dropped.
			    this.TransactionFrontendLogs = this.MergeLogs(this.TransactionFrontendLogs, suspendedLogs);
		    }

		    // Clears the stored copy so a later retrieve of the same table does not merge it
		    // again.
		    transaction.SetCustomField("SuspendedFrontendLog", null);
	    }

	    /// <summary>
	    /// Builds a new list: list1's entries in order, then list2's. Any entry equal on
	    /// FunctionName, Timestamp, TransItemHashCode, TillID and OperatorID to one already added
	    /// is skipped, so duplicates within list1 are removed too. A null list counts as empty, and
	    /// the result is never null. Example: list1 [A, B], list2 [B2, C], where B2 matches B on
	    /// all five fields, gives [A, B, C]. Each entry is compared against everything added so
	    /// far, so the cost grows with the square of the count.
	    /// </summary>
	    List<FrontendLog> MergeLogs(List<FrontendLog> list1, List<FrontendLog> list2)
	    {
			List<FrontendLog> mergedLogs = new List<FrontendLog>();
		    if (list1 != null)
		    {
			    foreach (FrontendLog log1 in list1)
			    {
				    bool frontendLogAlreadyPresent = false;
				    foreach (FrontendLog log in mergedLogs)
				    {
					    // The OR keeps the flag true once a match is found, because the inner loop
					    // does not break.
					    frontendLogAlreadyPresent =
						    frontendLogAlreadyPresent ||
						    log.FunctionName == log1.FunctionName &&
						    log.Timestamp == log1.Timestamp &&
						    log.TransItemHashCode == log1.TransItemHashCode &&
						    log.TillID == log1.TillID &&
						    log.OperatorID == log1.OperatorID;
				    }

				    if (!frontendLogAlreadyPresent)
				    {
					    mergedLogs.Add(log1);
				    }
			    }
		    }
		    if (list2 != null)
		    {
			    foreach (FrontendLog log2 in list2)
			    {
				    bool frontendLogAlreadyPresent = false;
				    foreach (FrontendLog log in mergedLogs)
				    {
					    frontendLogAlreadyPresent =
						    frontendLogAlreadyPresent || 
						    log.FunctionName == log2.FunctionName &&
					        log.Timestamp == log2.Timestamp &&
					        log.TransItemHashCode == log2.TransItemHashCode &&
					        log.TillID == log2.TillID &&
					        log.OperatorID == log2.OperatorID;
				    }

				    if (!frontendLogAlreadyPresent)
				    {
					    mergedLogs.Add(log2);
				    }
			    }
		    }
		    return mergedLogs;

	    }

        /// <summary>
        /// Copies identifying data from the item into the log. The item's hash code is stored first
        /// and links the entry to that item instance. The type checks run in order and the first
        /// match wins. Returns true only for a recognized type; false for null or any other type.
        /// The hash code is still stored for an unrecognized item.
        /// </summary>
        private bool AssignItemProperties(TransItem item, FrontendLog log)
        {
            if (item != null)
            {
                log.TransItemHashCode = item.GetHashCode();

                if (item is TransArticle)
                {
                    log.ArticleID = ((TransArticle)item).Data.ID;
                    log.Quantity = ((TransArticle)item).GetSafeQuantity(BL);
                    log.TotalAmount = ((TransArticle)item).GetTotalPrice(BL);
                    return true;
                }
                else if (item is TransMenu)
                {
                    log.MenuID = ((TransMenu)item).Data.ID;
                    log.Quantity = ((TransMenu)item).GetQuantity(BL);
                    log.TotalAmount = ((TransMenu)item).GetTotalPrice(BL);
                    return true;
                }
                else if (item is TransDiscount)
                {
                    log.DiscountID = ((TransDiscount)item).Data.ID;
                    log.Quantity = ((TransDiscount)item).Quantity;
                    ((TransDiscount)item).CalculateDiscount(BL, false);
                    log.TotalAmount = ((TransDiscount)item).TotalDiscount;
                    return true;
                }
                else if (item is TransPayment) 
                {
                    log.PaymentID = ((TransPayment)item).Data.ID;
                    log.TotalAmount = ((TransPayment)item).Amount;
                    return true;
                }
                else if (item is TransPromotion)
                {
                    log.PromotionID = ((TransPromotion)item).Data.ID;
                    log.Quantity = ((TransPromotion)item).Quantity;
                    log.TotalAmount = ((TransPromotion)item).Amount;
                    return true;
                }
                else if (item is TransCustomer )
                {
                    log.CardNum = ((TransCustomer)item).Data.CardNum;
                    return true;
                }
                else if (item is TransArticleComment)
                {
                    log.ArticleCommentID = ((TransArticleComment)item).Data.ID;
                    log.Quantity = ((TransArticleComment)item).Quantity;
                    return true;
                }
                else if (item is TransSubsidy)
                {
                    // Subsidy ID comes from GetData(BL), not from a Data property like the other
                    // types.
                    log.SubsidyID = ((TransSubsidy)item).GetData(BL).ID;
                    log.Quantity = ((TransSubsidy)item).NumPassages;
                    log.TotalAmount = ((TransSubsidy)item).Amount;
                    return true;
                }
                else if (item is TransTable )
                {
                    log.TableID = ((TransTable)item).Data.TableID;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// When a key press left a pending entry, the first added item of a recognized type
        /// completes it. That entry is then printed if needed and released. For an unrecognized
        /// item, AssignItemProperties returns false and the entry waits for the next added item.
        /// With no pending entry, only manual promotions are logged.
        /// </summary>
        private void PM_OnAfterAddItem(TransItem item)
        {
            
            if (this.afterAddItemLog != null)
            {
                if (this.AssignItemProperties(item, this.afterAddItemLog))
                {
                    if (this.afterAddItemLog.functionLog.LogMode == LogMode.LogAndPrint)
                    {
                        ThreadPool.QueueUserWorkItem(this.PrintLog, this.afterAddItemLog);
                    }

                    this.afterAddItemLog = null;
                }
            }
            else if (item is TransManualPromotion && this.EnabledLogFunctions != null)
            {
                foreach (DbFrontEndFunctionLog fLog in this.EnabledLogFunctions)
                {
                    // One promotion can produce two entries for the same configured function: one
                    // for the activation barcode and one for the variable barcode.
                    if ("SBARCODEPROMOTION" == fLog.FunctionName.ToUpper())
                    {

                        TransManualPromotion tManualPromo = item as TransManualPromotion;

                        if (tManualPromo.ActivationBarcode != null)
                        {
                            FrontendLog log = this.CreateFrontendLog(fLog, Trl.T("Promo Barcode : {0}", tManualPromo.ActivationBarcode));

                            if (log.functionLog.LogMode == LogMode.LogAndPrint)
                            {
                                ThreadPool.QueueUserWorkItem(this.PrintLog, log);
                            }
                        }
                        if (tManualPromo.ActivationVariableBarcode != null && tManualPromo.Data != null && tManualPromo.Data != null)
                        {
                            FrontendLog log = this.CreateFrontendLog(fLog, Trl.T("Promo Barcode FixedPart : {0} VariableBarcode : {1}", tManualPromo.Data.VariableBarcodeFixedPart, tManualPromo.ActivationVariableBarcode));

                            if (log.functionLog.LogMode == LogMode.LogAndPrint)
                            {
                                ThreadPool.QueueUserWorkItem(this.PrintLog, log);
                            }

                        }
                    }
                }
            }
        }
		
		
        /// <summary>
        /// Runs while a transaction is written for the database. A storno transaction of type Start
        /// is skipped entirely. Otherwise, entries saved in the transaction's custom field are
        /// merged into the live list. Each entry gets the current customer's card number and is
        /// written inside the transaction's element.
        /// </summary>
        private void PM_OnSerializeToDbTransItemOutOfElement(XmlStringWriter writer, TransItem item)
        {
            Transaction transaction = item as Transaction;
            if (transaction != null)
            {
                if (transaction.StornoDetails != null &&
                    transaction.StornoDetails.StornoType == StornoDetail.TransactionStornoType.Start)
                {
                    return;
                }

                List<FrontendLog> logs = transaction.GetCustomField($"{FrontedLogCustomFieldName}") as List<FrontendLog>;
                // Assigning the merged result replaces the live list with a new list object, which
                // is what is then serialized.
                this.TransactionFrontendLogs = this.MergeLogs(this.TransactionFrontendLogs, logs);

                if (this.TransactionFrontendLogs != null)
                {
                    foreach (FrontendLog log in this.TransactionFrontendLogs)
                    {
                        if (transaction.Customer != null)
                        {
                            log.CardNum = transaction.Customer.Data.CardNum;
                        }
                        log.SerializeToDB(writer);
                    }
                }
                TransTable table = transaction.Table;
                
                if (table != null)
                {
                    // Adds an "execute" element that deletes this table's rows with a null
                    // transaction_id, the unlinked rows sent earlier, for example on suspend.
                    // Example: if the suspended entries reached the table table_guid G with no
                    // transaction, they are deleted when the transaction for G is written.
                    string query = $"DELETE FROM trans_frontend_logs WHERE table_guid = {SqlHelper.Quote(table.Data.GUID)} AND transaction_id IS NULL";
                    writer.WriteElement("execute", query);
                }
            }
        }

		private void PM_OnShutdown()
		{
			// Sends on the calling thread, unlike the background sends at init and suspend.
			this.SendUnlinkedLogsToServer(this.TransactionFrontendLogs);
			this.TransactionFrontendLogs = new List<FrontendLog>();
		}

		/// <summary>
		/// Sends any logs still pending from the previous transaction in the background, then
		/// attaches a new empty list to the new transaction.
		/// </summary>
		private void PM_OnAfterInitTransaction()
		{
			this.SendUnlinkedLogsToServerAsync(this.TransactionFrontendLogs);
			this.TransactionFrontendLogs = new List<FrontendLog>();

            // CurrentTransaction is read after the new list is assigned, so the new transaction
            // receives the empty list, not the one being sent.
            this.SaveFrontedLogsToCustomField(BL.CurrentTransaction);
        }
		
		/// <summary>
		/// Loads only the functions whose LogMode is not NoLog. Each handler is removed before the
		/// load, so reloading the data never subscribes a handler twice and a failed load leaves
		/// none attached. The key handler is
		/// attached only when at least one function is enabled, and the device and activity
		/// handlers only when their own function name is configured.
		/// </summary>
		private void PM_OnDataAvailable()
		{
			try
			{
				PM.OnBeforeKeyPress -= this.PM_OnBeforeKeyPress;
				PM.OnBeforeInsertActivityLog -= this.PM_OnBeforeInsertActivityLog;
				PM.OnBarcodeRead -= this.PM_OnBarcodeRead;
				PM.OnCardRead -= this.PM_OnCardRead;

				this.EnabledLogFunctions = new List<DbFrontEndFunctionLog>();

				// A failure in this query or in reading a row jumps to the catch block, which
				// leaves EnabledLogFunctions null.
				foreach (DbFrontEndFunctionLog fLog in this.BL.DB.SelectObjectArray<DbFrontEndFunctionLog>("SELECT * FROM frontend_function_log", int.MaxValue, false))
				{
					if (fLog.LogMode != LogMode.NoLog)
					{
						this.EnabledLogFunctions.Add(fLog);
					}
				}

				if (this.EnabledLogFunctions.Count > 0)
				{
					PM.OnBeforeKeyPress += this.PM_OnBeforeKeyPress;
				}

				foreach(DbFrontEndFunctionLog log in this.EnabledLogFunctions)
				{
					// Compared in upper case. A configured name other than F5, SBARCODEREAD or
					// SMSRREAD adds no extra handler; key names are matched in PM_OnBeforeKeyPress
					// instead.
					switch(log.FunctionName.ToUpper())
					{
						case "F5":
							PM.OnBeforeInsertActivityLog += this.PM_OnBeforeInsertActivityLog;
							break;
						case "SBARCODEREAD":
							PM.OnBarcodeRead += this.PM_OnBarcodeRead;
							break;
						case "SMSRREAD":
							PM.OnCardRead += this.PM_OnCardRead;
							break;
						default:
							break;
					}
				}
			}
			catch(Exception ex)
			{
				// With the list null, the public CreateFrontendLog returns null, and
				// PM_OnAfterAddItem skips the manual-promotion branch.
				this.EnabledLogFunctions = null;

				this.BL.MsgError(Trl.T("Unable to load the Frontend log configuration from the DB.\r\nThe plugin AdvancedFrontendLog will be disabled."));

				Trace.LogException(ex);
			}
		}
		#endregion
		 

		/// <summary>
		/// Takes an object so it fits the thread-pool callback signature. Only a FrontendLog
		/// prints. The job is built from the log, and the till's job template is loaded. When that
		/// template is blank, nothing is printed. Exceptions are logged and not rethrown, because
		/// an unhandled exception on a thread-pool thread ends the process.
		/// </summary>
		private void PrintLog(object log)
		{
            // Blocking printout to avoid concurrency
            lock (this.printoutLock)
            {
                try
                {
                    FrontendLog frlog = log as FrontendLog;
                    if (frlog != null)
                    {
                        string job = frlog.SerializeToPrinter(this.BL.DB);

                        string customTemplate = this.BL.DB.GetTemplateByIDOrFile(this.BL.DB.Till.JobTemplateID, "");

                        if (customTemplate.Trim() != "")
                        {

                            string commandStream = this.BL.TransformXmlDataPageProcess(job, customTemplate);

                            Trace.Trc(job);

                            this.BL.PrintBill(commandStream);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                }
            }
		}

		/// <summary>
		/// Takes an object so it can also be queued on the thread pool. A null or empty list
		/// inserts nothing. Otherwise all entries go to the database in one complex record.
		/// </summary>
		private void SendUnlinkedLogsToServer(object state)
		{
			List<FrontendLog> toSendLogs = state as List<FrontendLog>;
			if (toSendLogs != null &&
				toSendLogs.Count > 0)
			{
				DbComplexRecord record = new DbComplexRecord();
				
				foreach (FrontendLog log in toSendLogs)
				{
					record.Records.Add(log);
				}
				BL.DB.InsertComplexRecord(record);
			}
		}

		private void SendUnlinkedLogsToServerAsync(List<FrontendLog> toSendLogs)
		{
			ThreadPool.QueueUserWorkItem(this.SendUnlinkedLogsToServer, toSendLogs);
		}

		/// <summary>
		/// Attached only when at least one function is enabled. Builds the name to match: "F" plus
		/// the parameter for function keys, otherwise the numeric function code as text. For
		/// example, parameter 5 gives "F5" and code 100 gives "100". Unlike the other lookups, the
		/// comparison is case-sensitive. Only the first matching configured entry is used.
		/// </summary>
		private void PM_OnBeforeKeyPress(KeyData key, ref bool processed)
		{
			this.afterAddItemLog = null;
			this.afterActivityLog = null;

			string functionNameMatch = "";

			if (key.FunctionCode == KeyData.KeyFunction)
			{
				functionNameMatch = "F" + key.FunctionParameter;
			}
			else
			{
				functionNameMatch = key.FunctionCode.ToString();
			}
            foreach (DbFrontEndFunctionLog fLog in this.EnabledLogFunctions)
            {
				if (functionNameMatch == fLog.FunctionName)
				{
                    bool log2printadd = true;
                    // The entry is appended to the live list here, before the switch decides what
                    // extra data it gets.
                    FrontendLog log = this.CreateFrontendLog(fLog, key.KeyText);
					switch (key.FunctionCode)
					{
                        case 2:
                        case 3:
                        case 16:
                        case 17:
                        case 29:
                        case 36:
                        case 55:
                        case 58:
                        case 89:
                            this.LogAfterAddItemKey(log, key);
                            // Printing for these codes is left to PM_OnAfterAddItem, because the
                            // item is not known yet.
                            log2printadd = false;
                            break;
                        case KeyData.KeyCustomer:
                            this.LogKeyCustomer(log, key);
                            break;
                        case KeyData.KeyQuantity:
                        case KeyData.KeyPromoForMarkedArticles:
                        case KeyData.KeyTransComment:
                        case 8:
                        case 12:
                        case 22:
                        case 48:
                        case 90:
                        case 109:
                        case 112:
                        case 115:
                        case 121:
                            this.LogApplyFunctionOnSelectedItem(log, key);
                            break;
                        case 110:
                        case 111:
                        case 117:
                        case 118:
                            this.LogApplyFunctionOnLastItem(log, key);
                            break;
                        case 100:
                            this.LogSpecifyLaterItem(log, key);
                            break;
                        case KeyData.KeyFunction:
                            switch (key.FunctionParameter)
                            {
                                case 0:
                                case 1:
                                case 2:
                                case 3:
                                case 6:
                                case 8:
                                case 9:
                                case 11:
                                case 15:
                                case 25:
                                case 38:
                                case 39:
                                case 55:
                                case 56:
                                case 76:
                                case 110:
                                case 120:
                                case 134:
                                case 902:
                                case 903:
                                case 904:
                                    // When the transaction already has data, the entry stays in
                                    // the list and can still be printed. Only the unlinked mark is
                                    // skipped.
                                    if (!this.BL.CurrentTransaction.HasDataDefined)
                                    {
                                        this.LogSimpleKeyPress(log, key);
                                    }
                                    break;
                                case 5:
                                    this.LogSimpleKeyPress(log, key);
                                    this.afterActivityLog = log; // to make the extension to the log when switch operator
                                    break;
                                default:
                                    this.LogSimpleKeyPress(log, key);
                                    break;
                            }

                            break;
                        default:
                            this.LogSimpleKeyPress(log, key);
                            break;
                    }
                    if (log.functionLog.LogMode == LogMode.LogAndPrint && log2printadd)
                    {
                        ThreadPool.QueueUserWorkItem(this.PrintLog, log);
                    }
					// Stops after the first matching entry, so one key press yields at most one
					// log.
					break;
				}
			}
		}

		/// <summary>
		/// Looks up the configured entry by name, ignoring case, and builds a log from the first
		/// match. Returns null when the configuration is not loaded or the name is not enabled.
		/// </summary>
		public FrontendLog CreateFrontendLog(string functionName, string logDescription)
		{
            if (this.EnabledLogFunctions == null)
            {
                return null;
            }
            foreach (DbFrontEndFunctionLog fLog in this.EnabledLogFunctions)
            {
                if (functionName.ToUpper() == fLog.FunctionName.ToUpper())
                {
                    return CreateFrontendLog(fLog, logDescription);
                }
            }
            
            return null;
			
		}
		/// <summary>
		/// Stamps shop, till, operator, supervisor and table data onto a new entry and appends it
		/// to the live list. When the database object is null, a bare entry is returned and not
		/// appended.
		/// </summary>
		private FrontendLog CreateFrontendLog(DbFrontEndFunctionLog log, string description)
		{
			FrontendLog flog = new FrontendLog();

            if(this.BL.DB == null)
            {
                return flog;
            }

			if (this.BL.DB.Shop != null)
			{
				flog.ShopID = this.BL.DB.Shop.ID;
			}
			if (this.BL.DB.Till != null)
			{
				flog.TillID = this.BL.DB.Till.ID;
			}

			if (this.BL.CurrentOperator != null)
			{
				flog.OperatorID = this.BL.CurrentOperator.ID;

                // this is to recovery somewhere a supervisor login
                FieldInfo supervisorfield = this.BL.GetType().GetField("permissionsSupervisor", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

                if (supervisorfield != null)
                {
                    DbOperator supervisorOperator = (DbOperator)supervisorfield.GetValue(this.BL);
                    if (supervisorOperator != null)
                    {
                        flog.PermissionOperatorID = supervisorOperator.ID;
                    }
                }
			}

            flog.functionLog = log;
			flog.FunctionName = log.FunctionName;
			flog.Description = description;

			if (this.BL.CurrentTransaction != null)
			{
				if (this.BL.CurrentTransaction.Table != null)
				{
					flog.HallID = this.BL.CurrentTransaction.Table.Hall.ID;
					flog.TableID = this.BL.CurrentTransaction.Table.Data.TableID;
					flog.TableGuid = this.BL.CurrentTransaction.Table.Data.GUID;
				}
			}
			// After a suspend the list is null; it is recreated here so the next entry can be
			// stored.
			if (this.TransactionFrontendLogs == null)
			{
				this.TransactionFrontendLogs = new List<FrontendLog>();
			}

			this.TransactionFrontendLogs.Add(flog);

			return flog;

		}

		private void LogSimpleKeyPress(FrontendLog log, KeyData key)
		{
			// Marks the entry as not tied to a transaction item.
			log.linkedToTransaction = false;
		}

		private void LogAfterAddItemKey(FrontendLog log, KeyData key)
		{
			afterAddItemLog = log;
		}

		private void LogKeyCustomer(FrontendLog log, KeyData key)
		{
			// The key's function parameter is used as the customer ID.
			log.CardNum  = this.BL.DB.GetCustomerByID(key.FunctionParameter).CardNum;
		}

		/// <summary>
		/// Fills item data only when the selected item's quantity can change. For payments, only
		/// vouchers are filled.
		/// </summary>
		private void LogKeyQuantity(FrontendLog log, KeyData key)
		{
			TransItem selectedItem = this.BL.CurrentTransaction.GetSelected();

            if (selectedItem != null)
            {
                if (selectedItem is TransMenu && !selectedItem.QuantityNotChangeable)
                {
                    log.MenuID = ((TransMenu)selectedItem).Data.ID;
                    log.TransItemHashCode = selectedItem.GetHashCode();
                    log.Quantity = ((TransMenu)selectedItem).GetQuantity(BL);
                    log.TotalAmount = ((TransMenu)selectedItem).GetTotalPrice(BL);
                }
                else if (selectedItem is TransArticle && !selectedItem.QuantityNotChangeable)
                {
                    log.ArticleID = ((TransArticle)selectedItem).Data.ID;
                    log.TransItemHashCode = selectedItem.GetHashCode();
                    log.Quantity = ((TransArticle)selectedItem).GetQuantity(BL);
                    log.TotalAmount = ((TransArticle)selectedItem).GetTotalPrice(BL);
                }
                else if (selectedItem is TransSubsidy && !selectedItem.QuantityNotChangeable)
                {
                    log.SubsidyID = ((TransSubsidy)selectedItem).GetData(BL).ID;
                    log.TransItemHashCode = selectedItem.GetHashCode();
                    log.Quantity = ((TransSubsidy)selectedItem).NumPassages;
                }
                else if (selectedItem is TransPayment && !selectedItem.QuantityNotChangeable && ((TransPayment)selectedItem).IsVoucher)
                {
                    log.PaymentID = ((TransPayment)selectedItem).Data.ID;
                    log.TransItemHashCode = selectedItem.GetHashCode();
                    log.Quantity = ((TransPayment)selectedItem).VoucherQuantity;
                }
                else if (selectedItem is TransArticleComment && !selectedItem.QuantityNotChangeable)
                {
                    log.PaymentID = ((TransArticleComment)selectedItem).Data.ID;
                    log.TransItemHashCode = selectedItem.GetHashCode();
                    log.Quantity = ((TransArticleComment)selectedItem).Quantity;
                }
            }
		}
		
		/// <summary>
		/// Only a selected menu is described; any other selection leaves the entry without item
		/// data.
		/// </summary>
		private void LogSpecifyLaterItem(FrontendLog log, KeyData key)
		{
			TransItem selectedItem = this.BL.CurrentTransaction.GetSelected();

            if (selectedItem != null &&
                selectedItem is TransMenu)
            {
                this.AssignItemProperties(selectedItem, log);
            }
		}


        private void LogApplyFunctionOnLastItem(FrontendLog log, KeyData key)
        {
            // Uses the last article entered, not the selection.
            TransItem item = this.BL.CurrentTransaction.LastArticleEntered;
            if (item != null)
            {
                this.ApplyLogOnItem(item, log, key);
            }
        }

        private void LogApplyFunctionOnSelectedItem(FrontendLog log, KeyData key)
        {
            TransItem selectedItem = this.BL.CurrentTransaction.GetSelected();
            if (selectedItem != null)
            {
                this.ApplyLogOnItem(selectedItem, log, key);
            }
        }

        /// <summary>
        /// Leaves the entry without item data when the key's change is blocked on this item:
        /// quantity, marked-promotion and comment keys on a fixed-quantity item, and the price key
        /// on a fixed-price item.
        /// </summary>
        private void ApplyLogOnItem(TransItem item, FrontendLog log, KeyData key)
        {
            if(item != null)
            {
                if ((key.FunctionCode == KeyData.KeyQuantity && item.QuantityNotChangeable) ||
                    (key.FunctionCode == KeyData.KeyPromoForMarkedArticles && item.QuantityNotChangeable) ||
                    (key.FunctionCode == KeyData.KeyTransComment && item.QuantityNotChangeable) ||
                    (key.FunctionCode == KeyData.KeyPrice && item.PriceNotChangeable))
                {
                    return;
                }
                else
                {
                    this.AssignItemProperties(item, log);
                }
            }
        }
    }
}
