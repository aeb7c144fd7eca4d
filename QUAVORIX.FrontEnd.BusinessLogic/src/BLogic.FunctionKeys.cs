/*
 * Dispatches a till function key to the code that carries it out, and records what ran.
 * ProcessFunctionKey first asks a KeyData, built from the key number and parameter, whether the
 * key is allowed for the current transaction. It then writes a journal line and, for most keys, a
 * database activity log row. Keys that FunctionsManager can handle are passed to it and the method
 * returns. All other keys go through a large switch that checks permissions and till state before
 * calling the matching operation. Branches that complete collect audit messages in a dictionary
 * keyed by LogActivity, and these are written through AuditLogManager at the end when a till is
 * configured.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Functions;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{

	public partial class BLogic : MarshalByRefObject, IDisposable,
		IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
	{
		#region Function keys

		/// <summary>
		/// Handles a function key received
		/// </summary>
		public void ProcessFunctionKey(int functionNum, int functionParameter)
		{
			// IsAllowed fills errorMsg. A null or empty message means the key is refused without
			// showing anything.
			string errorMsg;

			// The KeyData carries both the function number and its parameter, so IsAllowed can
			// judge the pair against this BLogic and CurrentTransaction. When it refuses, nothing
			// below runs, not even the journal line.
			if (!new KeyData(KeyData.KeyFunction, functionNum)
				{
					SecondaryFunctionParameter = functionParameter
				}.IsAllowed(this, CurrentTransaction, out errorMsg))
			{
				if (!string.IsNullOrEmpty(errorMsg))
				{
					MsgError(errorMsg, int.MaxValue);
				}
				// AbortMacro is set on every refusal, whether or not an error was shown, before
				// the method returns.
				AbortMacro = true;
				return;
			}

			// Key 0 and the logout and operator-permission keys get neither a journal line nor an
			// activity log row here. Every other key is journaled with its number.
			switch (functionNum)
			{
				case 0:
				case KeyData.FuncLogout:
				case KeyData.FuncOperatorPermissions:
				case KeyData.FuncMergeOperatorPermissions:
					break;
				default:
					JM.JournalTime(this, Trl.TS("Executed function: {0}", functionNum));

					// The listed keys, among them insert customer, pause and both drawer keys, are
					// journaled but get no DbActivityLog row. Every other key gets a row tied to
					// the till ID, the current operator and the current transaction GUID.
					if (functionNum != KeyData.FuncInsertCustomer && functionNum != 30
																 && functionNum != 37
																 && functionNum != 31
																 && functionNum != 32
																 && functionNum != 38
																 && functionNum != 39
																 && functionNum != KeyData.FuncPause
																 && functionNum != KeyData.FuncOpenDrawer
																 && functionNum != KeyData.FuncOpenSecondDrawer)
					{
						DbActivityLog dbActivityLog = new DbActivityLog(DB.Till.ID, this.CurrentOperator);
						dbActivityLog.SetDataFunctionKey(functionNum, functionParameter);
						DB.InsertActivityLog(this.GetCurrentTransactionGUID(), dbActivityLog);
					}
					break;
			}

			// Holds one audit message per LogActivity. Dictionary.Add throws on a duplicate key,
			// so each branch adds a given LogActivity at most once. ConnectAndSend, for example,
			// uses three different keys.
			Dictionary<LogActivity, string> additionalLoggings = new Dictionary<LogActivity, string>();

			// A key claimed by FunctionsManager has already been journaled and activity-logged
			// above. It returns right after Execute, so it never reaches the audit loop at the
			// end. CurrentTransaction is passed by ref, so Execute can replace it.
			if (FunctionsManager.CanHandle(functionNum))
            {
				FunctionsManager.Execute(this, ref CurrentTransaction, functionNum, functionParameter);
				return;
            }

			switch (functionNum)
			{
				case KeyData.FuncLogout:
					OperatorLogout();
					break;
				case KeyData.FuncPause:
					OperatorPause();
					break;
				case KeyData.FuncOperatorPermissions:
				case KeyData.FuncMergeOperatorPermissions:
					// The parameter maps as follows: 0 gives NextTransaction, 1 gives NextKey and
					// 2 gives NextLogout. Any other value, such as 5 or -1, falls back to
					// NextTransaction, the same as 0.
					ResetPermissionTypes resetType;
					switch (functionParameter)
					{
						case 0:
							resetType = ResetPermissionTypes.NextTransaction;
							break;
						case 1:
							resetType = ResetPermissionTypes.NextKey;
							break;
						case 2:
							resetType = ResetPermissionTypes.NextLogout;
							break;
						default:
							resetType = ResetPermissionTypes.NextTransaction;
							break;
					}
					// Both permission keys call the same method. The bool argument is true only
					// for the merge key, and only the audit text tells them apart.
					if (functionNum == KeyData.FuncMergeOperatorPermissions)
					{
						additionalLoggings.Add(LogActivity.UserEnabling, "MergeOperatorPermissions - ResetType: " + resetType.ToString());
					}
					else
					{
						additionalLoggings.Add(LogActivity.UserEnabling, "OperatorPermissions - ResetType: " + resetType.ToString());
					}
					OperatorPermissions(functionNum, functionNum == KeyData.FuncMergeOperatorPermissions, resetType);
					break;
				case KeyData.FuncChangeOperator:
					// A failed permission check ends the branch before the audit entry is added,
					// so a refused change leaves no audit record.
					if (!CheckPermission("ChangeOperator"))
					{
						break;
					}
					additionalLoggings.Add(LogActivity.UserEnabling, "ChangeOperator");
					ChangeOperator(functionParameter, CurrentTransaction);
					break;
				case KeyData.FuncResetPermissionOverrides:
					ResetPermissions();
					// The audit entry is added whether or not an operator switch follows below.
					additionalLoggings.Add(LogActivity.UserEnabling, "ResetPermissionOverrides");

					// The operator is swapped back only when OriginalOperator is set. The dump
					// transaction is cleaned and any suspended multi-split removed while
					// CurrentOperator still holds the changed operator. The multi-split manager is
					// serialized only after CurrentOperator is restored.
					if (OriginalOperator != null)
					{
						CleanDumpTransaction();
						Trace.TrcFull("ProcessFunctionKey method => CLEAN dump transaction when FuncResetPermissionOverrides button is pressed.");

						if (MultiSplitManager.IsMultiSplitManagerToBeDeserialized(this))
						{
							MultiSplitManager.CleanSuspendedMultiSplit(this);
						}

						// This runs before the assignment, so the first display line shows the
						// operator being left. Each code is right-aligned in ten characters.
						UserDisplay.Display(Trl.T("From op.: {0,10}", CurrentOperator.Code), Trl.T("To   op.: {0,10}", OriginalOperator.Code));
						CurrentOperator = OriginalOperator;
						MultiSplitManager.SerializeCurrentMultiSplitManager(this);
					}

					// Runs whether or not the operator was switched, so the item list is refreshed
					// in both cases.
					RefreshTransactionItems();
					break;
				case KeyData.FuncStornoWithdrawal:
					// Both the StornoTransaction permission and the payment and closing check must
					// pass. The parameter is cast straight to DbWithdrawal.Types.
					if (!CheckPermission("StornoTransaction") || !CanManagePaymentsAndCloseTransactions(true, true))
					{
						break;
					}
					ProcessStornoWithdrawal((DbWithdrawal.Types)functionParameter);
					break;
				case KeyData.FuncResetPrepaymentCardBalanceAlphanumerickeypad:
					if (!CanManagePaymentsAndCloseTransactions(true, true))
					{
						break;
					}
					// The parameter's decimal string is parsed into ResetPrepaymentMode. The three
					// reset keys differ only in their bool arguments: false here, true for the
					// numeric keypad, and true plus an extra true for the by-customer variant.
					PPM.ResetPrepaymentCardBalance((KeyData.ResetPrepaymentMode)Enum.Parse(typeof(KeyData.ResetPrepaymentMode), functionParameter.ToString()), false, ref CurrentTransaction);
					break;
				case KeyData.FuncResetPrepaymentCardBalanceNumerickeypad:
					if (!CanManagePaymentsAndCloseTransactions(true, true))
					{
						break;
					}
					PPM.ResetPrepaymentCardBalance((KeyData.ResetPrepaymentMode)Enum.Parse(typeof(KeyData.ResetPrepaymentMode), functionParameter.ToString()), true, ref CurrentTransaction);
					break;
				case KeyData.FuncResetPrepaymentCardBalanceByCustomer:
					if (!CanManagePaymentsAndCloseTransactions(true, true))
					{
						break;
					}
					PPM.ResetPrepaymentCardBalance((KeyData.ResetPrepaymentMode)Enum.Parse(typeof(KeyData.ResetPrepaymentMode), functionParameter.ToString()), true, ref CurrentTransaction, true);
					break;
				case KeyData.FuncInsertCustomer:
					Trace.Trc("Key: Insert customer, customer template ID={0}", functionParameter);
					// The parameter is traced as a customer template ID. The second argument tells
					// InsertCustomer whether the transaction already has a customer.
					InsertCustomer(functionParameter, CurrentTransaction.Customer != null);
					break;
				case KeyData.FuncUpdateCustomer:
					// Updating a customer needs DBM.Online. Offline, an error is shown and nothing
					// is updated.
					if (!DBM.Online)
					{
						MsgError(Trl.T("This function is not available when the till is offline"));
						break;
					}
					Trace.Trc("Key: Update customer");
					ProcessUpdateCustomer(CurrentTransaction);
					break;
				case KeyData.FuncAssociateBarcode:
					Trace.Trc("Key: Assign barcode");
					ProcessAssignBarcode(CurrentTransaction);
					break;
				case KeyData.FuncAssignOperatorToTableGroups:
					Trace.Trc("Key: Assign operator to table groups");
					AssignOperatorToTableGroups();
					break;
				case KeyData.FuncAssignTableGroupToOperators:
					Trace.Trc("Key: Assign table group to operators");
					AssignTableGroupToOperators();
					break;
				case KeyData.FuncAssignOwnTablesToOperators:
					Trace.Trc("Key: Assign own tables to operators");
					AssignOwnTablesToOperators();
					break;
				case KeyData.FuncAssignOwnTablesToTableGroups:
					Trace.Trc("Key: Assign own tables to table groups");
					AssignOwnTablesToTableGroups();
					break;
				case KeyData.FuncTransferOwnTablesOwnership:
					if (!CheckPermission("TransferOwnTablesOwnershipToOp"))
					{
						break;
					}
					Trace.Trc("Key: Transfer own tables ownership to operator : {0}", functionParameter);
					TransferOwnTablesOwnership(functionParameter);
					break;
				case KeyData.FuncGetTableOwnership:
					if (!CheckPermission("GetTableOwnership"))
					{
						break;
					}
					Trace.Trc("Key: Get table ownership");
					GetTableOwnership();
					break;
				case KeyData.FuncGetAllTablesOwnershipsOfOperators:
					if (!CheckPermission("GetTableOwnership"))
					{
						break;
					}
					Trace.Trc("Key: Get all tables ownerships of operator");
					GetAllTablesOwnershipsOfOperators();
					break;
				case KeyData.FuncMoveTableBill:
					if (!CheckPermission("MoveTableBill"))
					{
						break;
					}
					Trace.Trc("Key: Move table bill mode:{0}", functionParameter);
					MoveTableBill(functionParameter);
					break;
				case KeyData.FuncAssignSingleTableOwnership:
					if (!CheckPermission("TransferOwnTablesOwnershipToOp"))
					{
						break;
					}
					Trace.Trc("Key: Transfer single table ownership to operator");
					TransferSingleTableOwnership(functionParameter, CurrentTransaction);
					break;
				case KeyData.FuncResumeDeletedTable:
					Trace.Trc("Key: Resume a deleted table");
					DBM.Suspensions.ResumeDeletedTable(CurrentTransaction);
					break;
				case KeyData.FuncDisconnectServer:
					DBM.DisconnectServer(this);
					// Recorded under LogActivity.Offline after DisconnectServer returns.
					additionalLoggings.Add(LogActivity.Offline, "DisconnectServer");
					break;
				case KeyData.FuncCopyJournalToDB:
					if (DBM.Online)
					{
						// The journal upload is queued on the thread pool, so the key returns
						// before sending ends. No audit entry is added for it.
						ThreadPool.QueueUserWorkItem(DB.SendJournalsTracesToDb);
					}
					else
					{
						MsgError(Trl.T("This function is not available when the till is offline"));
					}
					break;
				case KeyData.FuncCopyJournalToFile:
					// The warning opens before the copy and the finally block closes it even if
					// the copy throws. The audit entry is added only after a successful copy, and
					// an exception leaves the method before the audit loop.
					WarningInformation(Trl.T("Exporting journal files..."));
					try
					{
						DB.CopyJournalsToFile();
						additionalLoggings.Add(LogActivity.DataExport, "CopyJournalToFile");
					}
					finally
					{
						WarningClose();
					}
					break;
				case KeyData.FuncConnectAndSend:
					// The parameter sets the two flags as follows: 0 gives (true, false), 1 gives
					// (false, false), 2 gives (true, true) and 3 gives (false, true). Any other
					// value, such as 4, gives (false, false) like 1.
					DBM.ConnectAndSend(this, ref CurrentTransaction, DB.SystemParameters?.TimeZoneID,
						functionParameter == 0 || functionParameter == 2,
						functionParameter == 2 || functionParameter == 3);
					string message = "ConnectAndSend";
					// Values outside 0 to 3 add no suffix, leaving the plain text
					// "ConnectAndSend".
					switch (functionParameter)
					{
						case 0:
							message += " - Check for new program version";
							break;
						case 1:
							message += " - Don't check for new program version";
							break;
						case 2:
							message += " - P2P check for new program version";
							break;
						case 3:
							message += " - P2P don't check for new program version";
							break;
					}

					// All three entries are added after ConnectAndSend returns, since its outcome
					// is not checked here.
					additionalLoggings.Add(LogActivity.Online, message + " - Connection");
					additionalLoggings.Add(LogActivity.DataExport, message + " - Data export");
					additionalLoggings.Add(LogActivity.Offline, message + " - Disconnection");
					break;
				case KeyData.FuncConnectServer:
					DBM.ReconnectServerImmediate(this, ref CurrentTransaction);
					additionalLoggings.Add(LogActivity.Online, "ConnectServer");
					break;
				case KeyData.FuncForceDisconnectionFromP2P:
					P2PM.ForceDisconnectionFromP2P(false);
					break;
				case KeyData.FuncConnectToP2P:
					P2PM.ConnectToP2P(false);
					break;
				case KeyData.ListDevicesInP2P:
					// The device list is shown only when MSP exists, has started and DB.MSPStopped
					// is false. Otherwise an informational message is shown.
					if (MSP != null && MSP.Started && !DB.MSPStopped)
					{
						MSP.ShowListDevicesInP2P();
					}
					else
					{
						MsgInfo(Trl.T("The P2P is not active in this moment." + "\n" + "Please retry later."), 20);
					}
					break;
				case KeyData.FuncDatabaseSnapshot:
					// The snapshot request uses DownloadMode CentralDB. The null-conditional
					// access passes a null TimeZoneID when SystemParameters is missing.
					DBM.DownloadSnapshotBackground(this, CurrentTransaction, DB.SystemParameters?.TimeZoneID, new DownloadSnapshotData { DownloadMode = SnapshotDownloadMode.CentralDB });
					break;
				case KeyData.FuncReadConfig:
					// CurrentTransaction is passed by ref, so the refresh from file can replace
					// it.
					DBM.RefreshSnapshotFromFile(this, ref CurrentTransaction, DB.SystemParameters?.TimeZoneID);
					break;
				case KeyData.FuncExportAllTransactions:
					// The four export keys share one pattern: open a warning, export, add the
					// audit entry only on success, and close the warning in finally. The offline
					// variants pass true.
					WarningInformation(Trl.T("Exporting transactions..."));

					try
					{
						DB.ExportTransactionsToFile(false);
						additionalLoggings.Add(LogActivity.DataExport, "ExportAllTransactions");
					}
					finally
					{
						WarningClose();
					}
					break;
				case KeyData.FuncExportOfflineTransactions:
					WarningInformation(Trl.T("Exporting transactions..."));

					try
					{
						DB.ExportTransactionsToFile(true);
						additionalLoggings.Add(LogActivity.DataExport, "ExportOfflineTransactions");
					}
					finally
					{
						WarningClose();
					}
					break;
				case KeyData.FuncP2PExportAllTransactions:
					WarningInformation(Trl.T("Exporting transactions..."));
					try
					{
						// The two P2P keys call ExportAllTransactionsToFile instead of
						// ExportTransactionsToFile, with the same true-for-offline argument.
						DB.ExportAllTransactionsToFile(false);
						additionalLoggings.Add(LogActivity.DataExport, "P2PExportAllTransactions");
					}
					finally
					{
						WarningClose();
					}
					break;
				case KeyData.FuncP2PExportOfflineTransactions:
					WarningInformation(Trl.T("Exporting transactions..."));
					try
					{
						DB.ExportAllTransactionsToFile(true);
						additionalLoggings.Add(LogActivity.DataExport, "P2PExportOfflineTransactions");
					}
					finally
					{
						WarningClose();
					}
					break;
				case KeyData.FuncShutdownWindows:
					// If the operator declines the question, nothing happens. Only a yes calls
					// TerminateProgram with the Shutdown event.
					if (!MsgQuestion(Trl.T("Do you want to close QUAVORIX" + "\n" + "and shutdown the till?")))
					{
						break;
					}
					TerminateProgram(BLogicEvents.Shutdown);
					break;
				case KeyData.FuncRebootWindows:
					if (!MsgQuestion(Trl.T("Do you want to close QUAVORIX" + "\n" + "and reboot the till?")))
					{
						break;
					}
					TerminateProgram(BLogicEvents.Reboot);
					break;
				case KeyData.FuncOpenDrawer:
					// The first argument picks the second drawer. The second argument is true only
					// when the parameter is 0.
					ManuallyOpenDrawer(false, functionParameter == 0);
					break;
				case KeyData.FuncOpenSecondDrawer:
					ManuallyOpenDrawer(true, functionParameter == 0);
					break;
				case KeyData.FuncReport:
					if (!CheckPermission("TillReport"))
					{
						break;
					}
					// The report template is looked up by the parameter ID or by the file name
					// "ReportTemplate.xslt". A null result shows an error that names the ID.
					ReportGenerator rg = new ReportGenerator(this);
					DbReportTemplate rt = DB.GetReportTemplateByIDOrFile(functionParameter, "ReportTemplate.xslt");
					if (rt != null)
					{
						try
						{
							// Exceptions from ExecuteReport are caught here, shown as an error and
							// logged. The key then ends normally, with no audit entry added.
							rg.ExecuteReport(rt, Training);
						}
						catch (Exception ex)
						{
							MsgError("Problem occurred processing report template");
							Trace.LogException(ex);
						}
					}
					else
					{
						MsgError(Trl.T("Report template with ID={0} not found", functionParameter));
					}
					break;
				case KeyData.FuncPrintEJByDate:
					{
						// In each fiscal key, a missing fiscal printer breaks and a failed
						// permission returns. Neither path has added an audit entry, so both end
						// the same way.
						if (!IsFiscalPrinterPresent())
						{
							break;
						}
						if (!CheckPermission("FiscalManagement"))
						{
							return;
						}
						FiscalPrinterPrintByDateData fiscPrintByDateData = new FiscalPrinterPrintByDateData();
						// One PromptDateParameters is reused for both prompts. Its title and
						// DateValue are reset to today before the second prompt, so the first
						// answer is not offered again.
						PromptDateParameters dtdFrom = new PromptDateParameters()
						{
							Title = Trl.T("Insert journal from date"),
							DateValue = DateTime.Now.Date
						};
						// CoordinEvent returns an object that is cast to bool. False ends the
						// branch without printing.
						if (!(bool)CoordinEvent(BLogicEvents.PromptDate, dtdFrom))
						{
							break;
						}
						fiscPrintByDateData.DateFrom = dtdFrom.DateValue;
						dtdFrom.Title = Trl.T("Insert journal to date");
						dtdFrom.DateValue = DateTime.Now.Date;
						if (!(bool)CoordinEvent(BLogicEvents.PromptDate, dtdFrom))
						{
							break;
						}
						fiscPrintByDateData.DateTo = dtdFrom.DateValue;
						// DateTime.Now includes the time of day. A DateTo of today at midnight
						// therefore passes, while any later day fails. For example, at 15:00 a
						// DateTo of today passes and one of tomorrow is rejected.
						if (fiscPrintByDateData.DateTo > DateTime.Now)
						{
							MsgError(Trl.T("Date to must be smaller or equal than today"));
							return;
						}
						// Equal dates are allowed, so a one-day range prints.
						if (fiscPrintByDateData.DateFrom > fiscPrintByDateData.DateTo)
						{
							MsgError(Trl.T("Date from must be smaller or equal than date to"));
							return;
						}
						// Hands the validated range to the PrintEJByDate event. Its return value
						// is not used.
						CoordinEvent(BLogicEvents.PrintEJByDate, fiscPrintByDateData);
						break;
					}
				case KeyData.FuncPrintEJByNumber:
					{
						if (!IsFiscalPrinterPresent())
						{
							break;
						}
						if (!CheckPermission("FiscalManagement"))
						{
							return;
						}
						FiscalPrinterPrintByNumData fiscPrintByNumData = new FiscalPrinterPrintByNumData();
						// MaxLength limits each closure number to four characters. The same
						// KeypadParameters is reused for the second number, with only its message
						// changed.
						KeypadParameters kpnFrom = new KeypadParameters(Trl.T("Closure number from"));
						kpnFrom.MaxLength = 4;
						KeypadResult kpnResult;
						// Cancelling either keypad returns without printing.
						if (!NumericKeypad(kpnFrom, out kpnResult))
						{
							return;
						}
						fiscPrintByNumData.ClosingNumFrom = kpnResult.IntValue;
						kpnFrom.Message = Trl.T("Closure number to");
						if (!NumericKeypad(kpnFrom, out kpnResult))
						{
							return;
						}
						fiscPrintByNumData.ClosingNumTo = kpnResult.IntValue;
						// Equal numbers are allowed, for example 12 to 12, while 13 to 12 is
						// rejected.
						if (fiscPrintByNumData.ClosingNumFrom > fiscPrintByNumData.ClosingNumTo)
						{
							MsgError(Trl.T("Number from must be smaller or equal than number to"));
							return;
						}
						CoordinEvent(BLogicEvents.PrintEJByNumber, fiscPrintByNumData);
						break;
					}
				case KeyData.FuncPrintFiscalRepByDate:
					{
						if (!IsFiscalPrinterPresent())
						{
							break;
						}
						if (!CheckPermission("FiscalManagement"))
						{
							return;
						}
						FiscalPrinterPrintByDateData fiscRepByDateData = new FiscalPrinterPrintByDateData();
						PromptDateParameters dtdFrom = new PromptDateParameters()
						{
							Title = Trl.T("Insert report from date"),
							DateValue = DateTime.Now.Date
						};
						// This follows the same two-prompt and validation path as the journal by
						// date, but ends in PrintFiscalReportByDate.
						if (!(bool)CoordinEvent(BLogicEvents.PromptDate, dtdFrom))
						{
							break;
						}
						fiscRepByDateData.DateFrom = dtdFrom.DateValue;
						dtdFrom.Title = Trl.T("Insert report to date");
						dtdFrom.DateValue = DateTime.Now.Date;
						if (!(bool)CoordinEvent(BLogicEvents.PromptDate, dtdFrom))
						{
							break;
						}
						fiscRepByDateData.DateTo = dtdFrom.DateValue;
						if (fiscRepByDateData.DateTo > DateTime.Now)
						{
							MsgError(Trl.T("Date to must be smaller or equal than today"));
							return;
						}
						if (fiscRepByDateData.DateFrom > fiscRepByDateData.DateTo)
						{
							MsgError(Trl.T("Date from must be smaller or equal than date to"));
							return;
						}
						CoordinEvent(BLogicEvents.PrintFiscalReportByDate, fiscRepByDateData);
						break;
					}
				case KeyData.FuncPrintFiscalRepByNumber:
					{
						if (!IsFiscalPrinterPresent())
						{
							break;
						}
						if (!CheckPermission("FiscalManagement"))
						{
							return;
						}
						FiscalPrinterPrintByNumData fiscRepByNumData = new FiscalPrinterPrintByNumData();
						KeypadParameters kpnFrom = new KeypadParameters(Trl.T("Closure number from"));
						kpnFrom.MaxLength = 4;
						KeypadResult kpnResult;
						// This follows the same keypad path as the journal by number, but ends in
						// PrintFiscalReportByNumber.
						if (!NumericKeypad(kpnFrom, out kpnResult))
						{
							return;
						}
						fiscRepByNumData.ClosingNumFrom = kpnResult.IntValue;
						kpnFrom.Message = Trl.T("Closure number to");
						if (!NumericKeypad(kpnFrom, out kpnResult))
						{
							return;
						}
						fiscRepByNumData.ClosingNumTo = kpnResult.IntValue;
						if (fiscRepByNumData.ClosingNumFrom > fiscRepByNumData.ClosingNumTo)
						{
							MsgError(Trl.T("Number from must be smaller or equal than number to"));
							return;
						}
						CoordinEvent(BLogicEvents.PrintFiscalReportByNumber, fiscRepByNumData);
						break;
					}
				case KeyData.FuncCloseFiscalPrinter:
					if (!IsFiscalPrinterPresent())
					{
						break;
					}
					// Closing the fiscal printer is refused in training mode as well as without
					// FiscalManagement permission.
					if (Training || !CheckPermission("FiscalManagement"))
					{
						return;
					}
					CoordinEvent(BLogicEvents.CloseFiscalPrinter);
					break;
				case KeyData.FuncSetFiscalInvoiceNumber:
					{
						if (!IsFiscalPrinterPresent())
						{
							break;
						}
						if (!CheckPermission("FiscalManagement"))
						{
							return;
						}
						// Cancelling the input ends the branch. Only a string returned by the
						// event is shown as an error, and any other result, null included, counts
						// as success.
						if (!StringInput(Trl.T("Enter fiscal printer invoice number"), out string input))
						{
							break;
						}
						if (CoordinEvent(BLogicEvents.SetFiscalInvoiceNumber, input) is string errorMessage)
						{
							MsgError(errorMessage);
						}
						break;
					}
				case KeyData.FuncGenerateTillKeys:
					if (!CheckPermission("GenerateTillKeys"))
					{
						return;
					}
					ProcessKeyGenerateTillKeys();
					break;
				case KeyData.FuncRemoveTillKeys:
					if (!CheckPermission("RemoveTillKeys"))
					{
						return;
					}
					ProcessKeyRemoveTillKeys();
					break;
				case KeyData.FuncPrimaryClosing:
					// CheckTillIsOrderTakingOnly returning true blocks the closing. Primary
					// closing runs at Personal level and secondary closing at Cashpoint level,
					// both with the key parameter.
					if (!CheckPermission("CloseTill") || CheckTillIsOrderTakingOnly(true, true))
					{
						return;
					}
					CloseTill(DbShift.ShiftLevel.Personal, functionParameter);
					break;
				case KeyData.FuncSecondaryClosing:
					// Secondary closing checks only CanManagePaymentsAndCloseTransactions, with no
					// CheckPermission call here.
					if (!CanManagePaymentsAndCloseTransactions(true, true))
					{
						break;
					}
					CloseTill(DbShift.ShiftLevel.Cashpoint, functionParameter);
					break;
				case KeyData.FuncReprintPrimaryShift:
					if (!CheckPermission("GenericFunction") || CheckTillIsOrderTakingOnly(true, true))
					{
						break;
					}
					ReprintShiftReport(DbShift.ShiftLevel.Personal, functionParameter);
					break;
				case KeyData.FuncReprintSecondaryShift:
					if (!CheckPermission("GenericFunction") || !CanManagePaymentsAndCloseTransactions(true, true))
					{
						break;
					}
					ReprintShiftReport(DbShift.ShiftLevel.Cashpoint, functionParameter);
					break;
				case KeyData.FuncEFTReaderLogin:
					CCM.EFTLogin(CurrentOperator);
					break;
				case KeyData.FuncEFTReaderLogout:
					// The logout, end-of-day and init EFT keys each log the operator out after
					// their EFT step.
					CCM.EFTLogout(false);
					OperatorLogout();
					break;
				case KeyData.FuncEFTReaderEndOfDay:
					CoordinEvent(BLogicEvents.EftTerminalEndOfDay);
					OperatorLogout();
					break;
				case KeyData.FuncEFTReaderInit:
					CCM.EFTTerminalInit();
					OperatorLogout();
					break;
				case KeyData.FuncEFTResumeBackground:
					CCM.ResumeBackgroundTransaction(ref CurrentTransaction);
					break;
				case KeyData.FuncAbortCreditCardOperation:
					CoordinEvent(BLogicEvents.AbortEFTAuthorization);
					break;
				case KeyData.FuncSetTransNum:
					ChangeNextTransactionNum();
					break;
				case KeyData.FuncSetReceiptNum:
					ChangeNextReceiptNum();
					break;
				case KeyData.FuncSetInvoiceNum:
					ChangeNextInvoiceNum();
					break;
				case KeyData.FuncSetOrderNum:
					ChangeNextOrderNum();
					break;
				case KeyData.FuncFiscalBillVATCode:
					SetTransactionFiscalCode(CurrentTransaction);
					break;
				case KeyData.FuncChangeDefaultPricelevelLogout:
					// The new price level is applied first. DB.DefaultPricelevel is then set to
					// whatever GetPricelevelByID returns for the same ID.
					SetNewPricelevel(functionParameter, true, true);
					DB.DefaultPricelevel = DB.GetPricelevelByID(functionParameter);
					break;
				case KeyData.FuncCloseApplication:
					// The permission is checked first, so only a permitted operator is asked to
					// confirm closing.
					if (!CheckPermission("EndProgram") || !MsgQuestion(Trl.T("Do you want to close QUAVORIX and" + "\n" + "return to the Operating System?")))
					{
						break;
					}
					TerminateProgram(BLogicEvents.CloseApp);
					break;
				case KeyData.FuncMinimizeApplication:
					if (!CheckPermission("MinimizeProgram"))
					{
						break;
					}
					CoordinEvent(BLogicEvents.MinimizeApplication);
					break;
				case KeyData.FuncTrainingModeOn:
					if (!CheckPermission("Training"))
					{
						break;
					}
					// A training shift blocks both switching training on and switching it off.
					if (TrainingShift)
					{
						MsgWarning(Trl.T("The current operator shift is in training mode and cannot be changed"));
						break;
					}
					SetTraining(true, CurrentTransaction);
					break;
				case KeyData.FuncTrainingModeOff:
					if (!CheckPermission("Training"))
					{
						break;
					}
					if (TrainingShift)
					{
						MsgWarning(Trl.T("The current operator shift is in training mode and cannot be changed"));
						break;
					}
					SetTraining(false, CurrentTransaction);
					break;
				case KeyData.FuncShowJournal:
					// Convert.ToBoolean on an int is true for any non-zero value, so 0 gives false
					// and 1 or 5 give true. The same holds for FuncChangeArticlePrice.
					ProcessShowJournal(Convert.ToBoolean(functionParameter));
					break;
				case KeyData.FuncDeposit:
					if (!CanManagePaymentsAndCloseTransactions(true, true))
					{
						break;
					}
					// Deposit and withdrawal share one method. The first argument is true only for
					// withdrawal.
					ProcessWithdrawalDepositKey(false, functionParameter, CurrentTransaction);
					break;
				case KeyData.FuncWithdrawal:
					if (!CanManagePaymentsAndCloseTransactions(true, true))
					{
						break;
					}
					ProcessWithdrawalDepositKey(true, functionParameter, CurrentTransaction);
					break;
				case KeyData.FuncInitialDrawerCount:
					if (!CheckPermission("InitialDrawerCount") || !CanManagePaymentsAndCloseTransactions(true, true))
					{
						break;
					}
					JM.JournalTime(this, Trl.TS("Open Initial Drawer count form"));
					// A null shift is passed by ref. Its value after the call is not read here.
					DbShift shiftForDrawerCount_Initial = null;
					ProcessDrawerContents(DrawerCountType.Initial, CallingDrawerCount.ByFunction, ref shiftForDrawerCount_Initial);
					break;
				case KeyData.FuncFinalDrawerCount:
					if (!CheckPermission("FinalDrawerCount") || !CanManagePaymentsAndCloseTransactions(true, true))
					{
						break;
					}
					JM.JournalTime(this, Trl.TS("Open Final Drawer count form"));
					DbShift shiftForDrawerCount_Final = null;
					ProcessDrawerContents(DrawerCountType.Final, CallingDrawerCount.ByFunction, ref shiftForDrawerCount_Final);
					break;
				case KeyData.FuncOnlyPrintDrawerCount:
					if (!CheckPermission("OnlyPrintDrawerCount") || !CanManagePaymentsAndCloseTransactions(true, true))
					{
						break;
					}
					JM.JournalTime(this, Trl.TS("Open Print drawer count from"));
					DbShift shiftForDrawerCount_PrintOnly = null;
					// Only parameters 0 and 1 open a count. Any other value journals the line
					// above but opens nothing.
					if (functionParameter == 0)
					{
						ProcessDrawerContents(DrawerCountType.PrintOnly, CallingDrawerCount.ByFunction, ref shiftForDrawerCount_PrintOnly);
					}
					else if (functionParameter == 1)
					{
						ProcessDrawerContents(DrawerCountType.PrintOnlyAndCheck, CallingDrawerCount.ByFunction, ref shiftForDrawerCount_PrintOnly);
					}
					break;
				case KeyData.FuncFinalDrawerCountForAnotherShift:
					if (!CheckPermission("FinalDrawerCountForAnotherShift") || CheckTillIsOrderTakingOnly(true, true))
					{
						break;
					}
					JM.JournalTime(this, Trl.TS("Drawer count for another shift"));
					ProcessDrawerCountForAnotherShift(functionParameter);
					break;
				case KeyData.FuncSetPrintoutType:
					if (!CheckPermission("SetPrintoutType"))
					{
						break;
					}
					string pt = Trl.TS("KeepDefault");
					DbPayment.PrintoutType ptValue = DbPayment.PrintoutType.KeepDefault;
					// Parameters outside 1 to 4 keep PrintoutType.KeepDefault with the "KeepDefault"
					// label.
					switch (functionParameter)
					{
						case 1:
							ptValue = DbPayment.PrintoutType.NoPrintout;
							pt = Trl.TS("No Printout");
							break;
						case 2:
							ptValue = DbPayment.PrintoutType.Bill;
							pt = Trl.TS("Bill");
							break;
						case 3:
							ptValue = DbPayment.PrintoutType.Receipt;
							pt = Trl.TS("Receipt");
							break;
						case 4:
							ptValue = DbPayment.PrintoutType.Invoice;
							pt = Trl.TS("Invoice");
							break;
					}
					// The journal records the raw parameter with its label. For example, 3 gives
					// "3 - Receipt" and 7 gives "7 - KeepDefault".
					JM.JournalTime(this, Trl.TS("Set the printout type : {0} - {1}", functionParameter, pt));
					SetPrintoutType(ptValue);
					break;
				case KeyData.FuncPresenceControl:
					ProcessPresenceControl(functionParameter);
					break;
				case KeyData.FuncTestScaleDllCrc:
					CoordinEvent(BLogicEvents.TestScaleDllCrc);
					break;
				case KeyData.FuncUseTemplateForNextBill:
					Trace.Trc("Forced bill template for next print. ID: {0}", functionParameter);
					// A parameter of 0 shows "reset" and any other ID shows "selected". The value
					// is stored in forcedBillTemplateID either way. Receipts use the separate
					// forcedReceiptTemplateID field.
					if (functionParameter == 0)
					{
						UserDisplay.Display(Trl.T("Template"), Trl.T("reset"));
					}
					else
					{
						UserDisplay.Display(Trl.T("Template"), Trl.T("selected"));
					}
					forcedBillTemplateID = functionParameter;
					break;
				case KeyData.FuncUseTemplateForNextReceipt:
					Trace.Trc("Forced receipt template for next print. ID: {0}", functionParameter);
					if (functionParameter == 0)
					{
						UserDisplay.Display(Trl.T("Template"), Trl.T("reset"));
					}
					else
					{
						UserDisplay.Display(Trl.T("Template"), Trl.T("selected"));
					}
					forcedReceiptTemplateID = functionParameter;
					break;
				case KeyData.FuncChangeArticlePrice:
					ProcessChangeArticlePrice(Convert.ToBoolean(functionParameter), CurrentTransaction);
					break;
				case KeyData.FuncTransferBalance:
					if (!CheckPermission("PayTransaction"))
					{
						break;
					}
					// The parameter's decimal string is parsed into TransferBalanceMode, after the
					// PayTransaction permission check.
					PPM.ProcessTransferBalance((KeyData.TransferBalanceMode)Enum.Parse(typeof(KeyData.TransferBalanceMode), functionParameter.ToString()), ref CurrentTransaction);
					break;
				case KeyData.FuncChangePassword:
					additionalLoggings.Add(LogActivity.UserEnabling, "ChangePassword");
					// The second argument is true for any parameter greater than 0. The audit
					// entry is added before the password change runs.
					ProcessChangePassword(false, (functionParameter > 0));
					break;
				case KeyData.FuncUnlockLoginForAnotherOperator:
					UnlockLoginForAnotherOperator();
					break;
				case KeyData.FuncShowTillConfiguration:
					ProcessShowTillConfiguration();
					break;
				case KeyData.FuncSplitMeal:
					// Splitting a meal needs both MC.IsAllowedFunctionSplitMeal and the PrintMeal
					// permission.
					if (!MC.IsAllowedFunctionSplitMeal || !CheckPermission("PrintMeal"))
					{
						break;
					}
					ProcessSplitMeal(functionParameter);
					break;
				case KeyData.FuncShowTransactionsFromTable:
					// The second argument is true only when the parameter is 0.
					SelectTransactionsTableFromScreen(true, functionParameter == 0);
					break;
				case KeyData.FuncForceVersion:
					if (CheckPermission("AutoupdateForceVersion"))
					{
						ProcessForceVersion(CurrentTransaction);
					}
					break;
			}

			// Without a configured till, the collected audit entries are dropped.
			if (DB.Till == null)
                return;

			// Each entry is written separately, with the key number as a prefix. For example, key
			// 12 with "ConnectServer" is written as "12-ConnectServer". The operator ID is null
			// when there is no current operator.
			foreach (var key in additionalLoggings.Keys)
			{
				additionalLoggings.TryGetValue(key, out string message);
				AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, key, $"{functionNum}-{message}", CurrentOperator?.ID, GetProductVersion());
			}
		}

		#endregion
	}
}
