/*
 * Intercepts each key press before the point-of-sale logic handles it and routes it by function
 * code to restaurant-specific behaviour; setting the ref flag processed to true marks the key as
 * consumed, while leaving it alone lets the key continue. Most cases hand off to helpers, and some
 * also set AbortMacro to stop the rest of a key macro. The helpers here cover forcing promotions
 * back on, choosing a default till printer, spreading shared-printer activation over P2P
 * notifications, substituting broken articles and blocking menu decomposition. The default-printer
 * choice and the multisplit path reach into non-public fields of library objects by reflection, so
 * they depend on those field names. State shared across calls includes _defaultTillPrinter, the
 * _originalExtra* printer lists and the forced-promotions flag and mode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using QUAVORIX.Messaging;
using QUAVORIX.FrontEnd.SharedClasses;
using Messaging = QUAVORIX.Messaging;
using QUAVORIX.Translation;
using Utils = QUAVORIX.Utilities;
using System.Security.Cryptography;


namespace Plugin.BrareVik.Frontend
{
	public partial class RestaurationPlugin : IPlugin
	{
		#region IPlugin Membri di

		/// <summary>
		/// Runs before the standard handling of a key; cases that never set processed leave the
		/// decision to the caller's default processing, and several cases set processed before
		/// their permission check so a denied key is still swallowed.
		/// </summary>
		private void PM_OnBeforeKeyPress(QUAVORIX.Core.DataClasses.KeyData key, ref bool processed)
		{
			// Recorded for every key, before any early return below.
			_lastFunctionCode = key.FunctionCode;
			// Recomputed on every press, so the flag is true only while the last key was FUP with
			// the SalesAreaTransactionRules parameter and forceComment as secondary parameter, and
			// any other key clears it.
			_mandatoryTransactionComment = ((key.FunctionCode == (int)BLogic.PosFunctionCode.FUP && key.FunctionParameter == (int)BLogic.FunctionKey5Params.SalesAreaTransactionRules && key.SecondaryFunctionParameter == (int)BLogic.VerifyType.forceComment));
			// While the articles manager is in its own mode it receives every key and its result
			// alone decides processed; none of the cases below run.
			if (_articlesMgr != null && _articlesMgr.Enabled) {
				processed = _articlesMgr.ProcessKeyPresses(key.FunctionCode, key.FunctionParameter);
				return;
			}
			switch (key.FunctionCode)
			{
				case (int)BLogic.PosFunctionCode.ART:
					int brokenArticleId = key.FunctionParameter;
					// Only articles the manager marks as broken are diverted; a normal article
					// passes through with processed unchanged and is sold as usual.
					if (_articlesMgr != null && _articlesMgr.IsArticleBroken(brokenArticleId)) { // Selected article is broken
						DbArticle brokenArticle = _bl.DB.GetArticleByID(brokenArticleId);
						// If the article record cannot be loaded the key is left unprocessed, so
						// the standard sale path still handles it.
						if (brokenArticle == null) {
							return;
						}
						// Set before substitution, so the broken article itself is never sold,
						// even when the user declines every substitute.
						processed = true;
						SubstituteBrokenArticle(brokenArticle);
					}
					break;

				case (int)BLogic.PosFunctionCode.PRC:
					// The RestFRSplitted custom field is set by the multisplit case below once a
					// split yields two or more parts with articles; from then on this function is
					// refused.
					if (_bl.CurrentTransaction != null && SafeConvert.ToBoolean(_bl.CurrentTransaction.GetCustomField("RestFRSplitted"))) {
						_bl.MessageBox(new MessageBoxParameters(Trl.T("You cannot use this funciotn as a multi split have already been performed on this transaction."), MessageBoxParameters.Icons.INFORMATION));
						processed = true;
						_bl.AbortMacro = true;
					}
					break;

				case (int)PermissionManager.PermissionCode.MenuUpgradeDowngrade:
					// Consumed before the permission check, so a denied operator gets no fallback
					// handling.
					processed = true;
					if (!_permissionManager.CheckPermission((int)PermissionManager.PermissionCode.MenuUpgradeDowngrade, "BrareVikUpgradeDowngradeMenu", false)) {
						break;
					}
					// Only a function parameter of 2 passes true; every other value passes false.
					ProcessMenuUpgradeDowngrade(key.FunctionParameter == 2);
					break;

				case (int)PermissionManager.PermissionCode.ManageBrokenArticles:
					processed = true;
					if (!_permissionManager.CheckPermission((int)PermissionManager.PermissionCode.ManageBrokenArticles, "BrareVikManageBrokenArtKeys", false)) {
						break;
					}

					// Broken-article management can only start from a transaction with no data,
					// because once the mode is on the articles manager captures all following
					// keys.
					if (_bl.CurrentTransaction.HasDataDefined) {
						_bl.MsgInfo(Trl.T("Unable to use this function with an outstanding transaction."), int.MaxValue);
						break;
					}

					// After this call the articles manager reports Enabled, so the next presses
					// take the early branch at the top of this method.
					_articlesMgr.SetManageBrokenArticleMode(key.FunctionParameter, true);
					break;

				case (int)PermissionManager.PermissionCode.ManageBrokenArticlesCounter:
					// The counter-mode key is always consumed, whatever the articles manager
					// decides.
					_articlesMgr.CheckAndSetCounterMode(key);
					processed = true;
					break;

				case (int)PermissionManager.PermissionCode.MultisplitBill:
					// A SplitNum above zero is treated, per the message, as a divide-into closing
					// in progress, and a multisplit is refused with the macro aborted.
					if (_bl.CurrentTransaction != null && _bl.CurrentTransaction.SplitNum > 0) {
						_bl.MessageBox(new MessageBoxParameters(Trl.T("You cannot multisplit a transaction while closing a divide into operation."), MessageBoxParameters.Icons.WARNING));
						processed = true;
						_bl.AbortMacro = true;
						break;
					}

					SplitManager multisplitManager = new SplitManager(_bl, this, SplitType.Multisplit);
					if (multisplitManager.SetupSplitTransactions(_bl.CurrentTransaction)) {
						// Reads the SplitManager's non-public field named "transactions" by
						// reflection, so this depends on that field keeping its name and its
						// Dictionary<int, Transaction> type.
						Dictionary<int, Transaction> transactions = (Dictionary<int, Transaction>)multisplitManager.GetType().GetField("transactions", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(multisplitManager);
						if (transactions != null) {
							//BEGIN Modification for Customer Loyalty Program//
							int lstCountTransactions = 0;
							// Counts the split parts holding at least one article; for example
							// three parts with one left empty gives 2.
							foreach (KeyValuePair<int, Transaction> kvTransaction in transactions) {
								if (kvTransaction.Value != null && kvTransaction.Value.GetArticlesNumber(_bl) > 0) {
									lstCountTransactions++;
								}
							}

							// The flag is set on every non-null part only when at least two parts
							// are non-empty; a split that leaves all articles in one part sets
							// nothing and does not block PRC later.
							if (lstCountTransactions > 1) {
								foreach (KeyValuePair<int, Transaction> kvTransaction in transactions) {
									if (kvTransaction.Value != null) {
                                        kvTransaction.Value.SetCustomField("RestFRSplitted", true);
									}
								}
							}
							//END Modification for Customer Loyalty Program//

							bool ctn = true;
							// Subscribers can veto the save by setting ctn to false; the items are
							// then refreshed and no part is saved.
							if (OnBeforeSaveSplittedTransaction != null) {
								QUAVORIX.Debug.Trace.Trc("PLUGIN VoucherManager: OnBeforeSellNewVoucher");
								OnBeforeSaveSplittedTransaction(transactions, ref ctn);
							}
							if (!ctn) {
								_bl.RefreshTransactionItems();
								break;
							}
						}

						// The transaction returned by the save becomes the current one; a null
						// result leaves the current transaction as it was.
						Transaction activeTransaction = multisplitManager.SaveTransactions(key.FunctionParameter, key.SecondaryFunctionParameter);
						if (activeTransaction != null) {
							_bl.CurrentTransaction = activeTransaction;
							// Only a transaction tied to a table gets its suspended table locked
							// for the current operator.
							if (activeTransaction.Table != null) {
								// The table is locked for the current operator; the returned
								// information about any earlier lock is not read here.
								_bl.DB.Suspensions.LockSuspendedTable(activeTransaction.Table.Data.GUID, "", _bl.CurrentOperator);
							}
						}
					}
					// Runs whether or not setup succeeded, so the screen always shows the current
					// transaction afterwards.
					_bl.RefreshTransactionItems();
					// In total state the promotions are flagged for full recalculation, since the
					// split changed the transaction contents.
					if (_bl.InTotalState) {
						_bl.CurrentTransaction.SetCalculateAllPromotions(_bl, true);
					}
					break;

				case (int)PermissionManager.PermissionCode.BillSplit:
					// This case checks permission through the business logic, not the permission
					// manager, and never sets processed.
					if (!_bl.CheckPermission("BrareVikBillSplit")) {
						break;
					}
					if (_bl.CurrentTransaction.HasDataDefined) {
						_bl.MsgInfo(Trl.T("Unable to use this function with an outstanding transaction."), int.MaxValue);
						break;
					}
					SplitManager billsplitManager = new SplitManager(_bl, this, SplitType.ExpensesBill);
					// Printing uses the key's function parameter and happens only when the
					// expense-bill transactions were loaded.
					if (billsplitManager.LoadTansactionForExpensesBill()) {
						billsplitManager.PrintExpensesBillsTransactions(key.FunctionParameter);
					}
					_bl.RefreshTransactionItems();
					break;

				case (int)PermissionManager.PermissionCode.OnBeforePrePrintExec:
					// The pre-print handler receives processed by reference and decides it itself.
					ProcessOnBeforePrePrint(ref processed, key.FunctionCode, key.FunctionParameter);
					break;
				case (int)PermissionManager.PermissionCode.ViewSplitNoteBeforePrint:
					processed = true;
					if (!_permissionManager.CheckPermission((int)PermissionManager.PermissionCode.ViewSplitNoteBeforePrint, "RestaurationSplitNotePreview", false)) {
						break;
					}
					ProcessPreviewSplitNote(key.FunctionParameter);
					break;
				case (int)PermissionManager.PermissionCode.Basket:
					CreateBasket(key.FunctionParameter);
					processed = true;
					break;
				case (int)BLogic.PosFunctionCode.GST:
					// Disable GST if the serving suggestion is enabled
					bool suggestServingActive = false;
					// BinarySearch on OtherFields finds the option by name, so it relies on that
					// list being sorted the way NonStandardField compares; a negative index means
					// the option is absent and treated as off.
					int soi = _bl.DB.Shop.OtherFields.BinarySearch(new NonStandardField("GUESTS_NUM_AUTO_CALCULATION", 0));
					if (soi >= 0) {
						suggestServingActive = SafeConvert.ToBoolean(_bl.DB.Shop.OtherFields[soi].Value);
					}
					// With automatic guest calculation on, the GST key is swallowed and only an
					// information message is shown.
					if (suggestServingActive) {
						processed = true;
						_bl.MsgInfo(Trl.T("Guests number is automatically calculated"));
					}
					break;
				case (int)BLogic.PosFunctionCode.RIT:
					Trace.Trc("Key: Remove item type {0}", key.FunctionParameter);
					// The remove-item-type handler's return value alone decides whether the key is
					// consumed.
					processed = ProcessRemoveItemType(key.FunctionParameter);
					break;
				case (int)BLogic.PosFunctionCode.TOT:
					// A failed weight check blocks the total key; returning here has the same
					// effect as break since nothing follows the switch.
					if (!ValidateMenusItemWeight(_bl.CurrentTransaction)) {
						// the validation method itself shows an error message
						processed = true;
						return;
					}
					break;
				case (int)PermissionManager.PermissionCode.Service:
					processed = true;
					ShowServices();
					break;
				case (int)PermissionManager.PermissionCode.ArticleFeatures:
					processed = true;
					ProcessArticleFeatures();
					break;
				case (int)PermissionManager.PermissionCode.Pricelevel:
					//This key activates a panel with one button for each pricelevel
					//of the selected article. By clicking on the button is possible
					//to assign the pricelevel to the article
					processed = true;
					ProcessArticlePricelevel(key);
					break;
				case (int)PermissionManager.PermissionCode.OperatorChangeForMerge:
					processed = true;
					if (!_permissionManager.CheckPermission((int)PermissionManager.PermissionCode.OperatorChangeForMerge, "RestaurationFRChangeOpMergePermission", false)) {
						break;
					}
					ProcessChangeOperatorMergePermission(key.FunctionParameter);
					break;
				case (int)BLogic.PosFunctionCode.CRS:
					ProcessCallCourseKey(key.FunctionParameter);
					break;
				case (int)BLogic.PosFunctionCode.CHG:
					ProcessCourseKey(key.FunctionParameter);
					break;
				case (int)PermissionManager.PermissionCode.UpdeferredArticleTransformation:
					processed = true;

					if (!_permissionManager.CheckPermission((int)PermissionManager.PermissionCode.UpdeferredArticleTransformation, "RestaurationFRCUpsideArticleMenu", false)) {
						break;
					}

					UpsideManager upsideManger = new UpsideManager(_bl);
					// With no selected item the whole transaction is passed, so the conversion
					// then works on the transaction itself.
					TransItem curtransitem = _bl.CurrentTransaction.GetSelected();
					if (curtransitem == null) {
						curtransitem = _bl.CurrentTransaction;
					}
					if (!upsideManger.ProcessConversion(curtransitem)) {
						_bl.MsgError(Trl.T("Unable to execute the function."));
					}
					// The event fires even when the conversion failed and the error message was
					// shown.
					if (OnAfterUpsideConversion != null) {
						OnAfterUpsideConversion(_bl.CurrentTransaction);
					}
					break;
				case (int)BLogic.PosFunctionCode.FUP:
					switch (key.FunctionParameter) {
						// Parameter 9 restores the original operator; the same code is sent as FUP
						// 9 further down to undo an operator change.
						case 9:     // OP2EXT
							ResetOriginalOperator();
							break;
						case (int)BLogic.FunctionKey5Params.TIL:
							// For non-managers the plugin leaves the key untouched, so the
							// standard TIL function runs for them.
							if (!SafeConvert.ToBoolean(_bl.CurrentOperator["is_manager"])) {
								//This function is free for all cashers
								break;
							}
							// A manager cannot run it with an outstanding transaction; the key is
							// consumed and the macro aborted.
							if (_bl.CurrentTransaction != null && _bl.CurrentTransaction.HasDataDefined) {
								_bl.MsgWarning(Trl.T("It is not possible to execute a function key\nwith a outstanding transaction!"));
								_bl.AbortMacro = true;
								processed = true;
								break;
							}
							// The journal entry and activity log are written before any permission
							// change, so the attempt is recorded even if the next step refuses.
							_bl.JM.JournalTime(_bl, Trl.TS("Executed function: {0}", key.FunctionParameter));
							DbActivityLog actLog = new DbActivityLog(_bl.DB.Till.ID, _bl.CurrentOperator);
							actLog.SetDataFunctionKey(key.FunctionParameter, key.SecondaryFunctionParameter);
							_bl.DB.InsertActivityLog(_bl.GetCurrentTransactionGUID(), actLog);
							// Only when the merge-permission operator change succeeds: permission
							// overrides are reset to grant DeleteOtherTransaction to the current
							// operator, the function key runs under them, FUP 9 is sent and the
							// overrides are cleared. If it fails nothing runs, but the key is
							// still consumed.
							if (ProcessChangeOperatorMergePermission(2)) {
								LogFunction(((int)PermissionManager.PermissionCode.OperatorChangeForMerge).ToString(), Trl.T("Get permission for storno transaction."));
								_bl.ClearPermissionOverrides();
								_bl.AddPermissionOverride(_bl.CurrentOperator.ID, "DeleteOtherTransaction", false);
								// ^ Removes all other operators' permissions & adds passed one.
								_bl.ProcessFunctionKey(key.FunctionParameter, key.SecondaryFunctionParameter);
								//Reset Permissions & restores original operator (calling OP2EXT internally)
								_bl.ProcessFunctionKey(9, 0);
								// Cleared again after the FUP 9 round trip so no override outlives
								// this key.
								_bl.ClearPermissionOverrides();
								ResetOriginalOperator();
							}
							processed = true;
							break;
						case (int)BLogic.FunctionKey5Params.CSC:
							//Check that the operator is a manager
							if (!SafeConvert.ToBoolean(_bl.CurrentOperator["is_manager"])) {
								//This function is free for all cashers
								break;
							}
							if (_bl.CurrentTransaction != null && _bl.CurrentTransaction.HasDataDefined) {
								_bl.MsgWarning(Trl.T("It is not possible to execute a function key\nwith a outstanding transaction!"));
								_bl.AbortMacro = true;
								processed = true;
								break;
							}
							_bl.JM.JournalTime(_bl, Trl.TS("Executed function: {0}", key.FunctionParameter));
							DbActivityLog actLog_CSC = new DbActivityLog(_bl.DB.Till.ID, _bl.CurrentOperator);
							actLog_CSC.SetDataFunctionKey(key.FunctionParameter, key.SecondaryFunctionParameter);
							_bl.DB.InsertActivityLog(_bl.GetCurrentTransactionGUID(), actLog_CSC);

							// Kept so a failed till close can put the secondary shift back as it
							// was.
							DbShift savedSecondaryShift = _bl.SecondaryShift;
							//First ask if we need a different closing operator
							if (_bl.MsgQuestion(Trl.T("Would you like to work with another operator than yourself?"))) {
								//Let him select the other operator
								if (_bl.PermissionsSupervisor != null) {
									// This break leaves the inner parameter switch, so processed
									// stays false for this refusal.
									_bl.MsgInfo(Trl.T("A supervisor has already been selected, it is not possible to use this function again."));
									break;
								}
								//Close the shift for the second operator
								int[] operatorIdList = SelectWorkingOperators(true);
								DbOperator startOperator = _bl.CurrentOperator;
								DbShift openingShift = null;
								//If the special till needs to know about the other operator,
								//has to be called in this loop in order to close the right session.
								foreach (int id in operatorIdList) {
									// If a previous iteration switched operator, the permissions
									// are reset through BLogic's ResetPermissions method found by
									// reflection, when it exists, and the starting operator is put
									// back before the next closing.
									if (_bl.CurrentOperator == null || _bl.CurrentOperator.ID != startOperator.ID) {
										System.Reflection.MethodInfo resetPermissions = typeof(BLogic).GetMethod("ResetPermissions", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
										if (resetPermissions != null) {
											resetPermissions.Invoke(_bl, new object[0]);
										}
										_bl.CurrentOperator = startOperator;
									}
									//Set to NULL the current shift for the second operator in order to create the second shift
									_bl.CheckOpening(id, true, out openingShift);
									// On failure this break exits only the foreach loop; execution
									// then falls through to processed = true below.
									if (!ProcessManagerSecondaryClosing(id)) {
										_bl.MsgError(Trl.T("Unable to perform secondary closing"));
										processed = true;
										break;
									}

									// The till is closed only when the PayTransaction permission
									// is granted; without it the secondary closing stands alone.
									if (_permissionManager.CheckPermission((int)BLogic.FunctionKey5Params.CSC, "PayTransaction", false)) {
										//Close the till
										if (!_bl.CloseTill(DbShift.ShiftLevel.SHIFT, key.SecondaryFunctionParameter)) {
											_bl.SecondaryShift = savedSecondaryShift;
											_bl.ProcessKey(new KeyData((int)BLogic.PosFunctionCode.FUP, 9));
											ResetOriginalOperator();
										}
									}
								}
							} else           // The current operator will close the shift
							{
								if (_permissionManager.CheckPermission((int)BLogic.FunctionKey5Params.CSC, "PayTransaction", false)) {
									//Close the till
									if (!_bl.CloseTill(DbShift.ShiftLevel.SHIFT, key.SecondaryFunctionParameter)) {
										_bl.SecondaryShift = savedSecondaryShift;
										_bl.ProcessKey(new KeyData((int)BLogic.PosFunctionCode.FUP, 9));
										ResetOriginalOperator();
									}
								}
							}
							processed = true;
							break;
					}
					break;
				case (int)PermissionManager.PermissionCode.VoidTransaction:
					processed = true;
					ProcessVoidItem();
					break;
				case (int)PermissionManager.PermissionCode.ReorderKiosk:
					processed = true;
					TransferOwnTablesOwnershipToActiveOperator();
					break;
				case (int)PermissionManager.PermissionCode.SpecialShiftAcc:
					processed = true;
					_shiftReport.PrintReportByShifts(key);
					break;
				case (int)PermissionManager.PermissionCode.ReopenTable:
					processed = true;
					if (!_permissionManager.CheckPermission((int)PermissionManager.PermissionCode.ReopenTable, "RestaurationFRReopenTable", false)) {
						break;
					}
					ReopenTableLogic.ProcessReopenTableKey(_bl, this);
					break;
				case (int)BLogic.PosFunctionCode.LOGIN:
					//Check if the current operator is a manager and is not the operator used to open the till
					if (originalOperator != null && !ManagerCanPayTransaction()) {
						processed = true;
					}
					break;
				case (int)PermissionManager.PermissionCode.ActivateDeactivatePromotions:
					processed = true;

					if (!_permissionManager.CheckPermission((int)PermissionManager.PermissionCode.ActivateDeactivatePromotions, "RestaurationFRActivateDeactivatePromo", false)) {
						break;
					}

					// Promotion management needs the till online and a local database that is not
					// refreshing; either condition stops it with a message.
					if (!_bl.DB.Online) {
						_bl.MsgError(Trl.T("This function is not available when the till is offline"));
						break;
					}

					if (_bl.DBM.RefreshingLocalDB) {
						_bl.MsgWarning(Trl.T("The local database is refreshing."), int.MaxValue);
						break;
					}

					PromotionsManager promosManager = new PromotionsManager(_bl);
					promosManager.ManagePromotions();
					break;
				case (int)BLogic.PosFunctionCode.SusTra:
					// Suspended transactions by table are always handled here and never passed on.
					ProcessSuspendedTransactionsByTable(key.FunctionParameter, key.SecondaryFunctionParameter);
					processed = true;
					break;
				case (int)PermissionManager.PermissionCode.Multiply:
					// Consumed only when the selected or last menu blocks decomposition; otherwise
					// the standard multiply runs.
					processed = CheckForMenuDecomposition();
					break;
				case (int)PermissionManager.PermissionCode.SingleMenu:
					// Only parameter 2 of the single-menu key goes through the decomposition
					// check.
					if (key.FunctionParameter != 2) {
						break;
					}
					processed = CheckForMenuDecomposition();
					break;
				case (int)PermissionManager.PermissionCode.SubstitutedArticlesReport:
					// A denied report leaves the key unprocessed, unlike most permission-guarded
					// cases here.
					if (!_permissionManager.CheckPermission((int)PermissionManager.PermissionCode.SubstitutedArticlesReport, "TillReport", false)) {
						break;
					}
					_shiftReport.PrintReportSubstitutedArticles(key);
					processed = true;
					break;
				case (int)PermissionManager.PermissionCode.ViewSharedPrintersStatus:
					processed = true;
					ViewSharePrinterActivations();
					break;
				case (int)PermissionManager.PermissionCode.SetTillDefaultPrinter:
					processed = true;
					SetTillDefaultPrinter();
					break;
				case (int)PermissionManager.PermissionCode.FR_GroupItemsOnScreen:
					processed = true;
					GroupItemsOnScreen();
					break;
				case (int)PermissionManager.PermissionCode.FR_DrawerCount:
					ValidateFinalDrawerCounts();
					processed = true;
					break;
				case (int)PermissionManager.PermissionCode.FR_OpenCloseProductionCenters:
					if (!_permissionManager.CheckPermission((int)PermissionManager.PermissionCode.FR_OpenCloseProductionCenters, "RestaurationFRActivateDeactivateProdCenters", false)) {
						break;
					}
					OpenCloseProductionCenters();
					processed = true;
					break;
				case (int)PermissionManager.PermissionCode.EnablePromotionsForSaleTransaction:
					processed = true;
					ProcessKeyEnableAllPromotions(key.FunctionParameter);
					break;
			}
		}

		/// <summary>
		/// True unless the till option RF_DISABLE_PROMOTIONS is set, and the forced flag overrides
		/// that option; for example option true and flag false gives false, option true and flag
		/// true gives true.
		/// </summary>
		protected bool _promotionsEnabled
		{
			get
			{
				return (!SafeConvert.ToBoolean(_bl.DB.Till["RF_DISABLE_PROMOTIONS"]) || _promotionsForciblyEnabled);
			}
		}

		/// <summary>
		/// Toggles promotions enabling/inhibition on a transaction.
		/// </summary>
		/// <param name="myTransaction">Transaction for which to change the enabling/inhibition status.</param>
		/// <param name="doInhibit">If true, enabling will be revoked.</param>
		private void TogglePromotionsEnabling(Transaction myTransaction, bool doInhibit)
		{
			// Acts only when the inhibition state actually changes, then recalculates promotions;
			// the item list is refreshed only if the transaction is the one on screen.
			if (myTransaction != null && myTransaction.InhibitAllPromotions != doInhibit) {
				myTransaction.InhibitAllPromotions = doInhibit;
				_bl.PRM.CalculatePromotions(myTransaction);
				if (myTransaction == _bl.CurrentTransaction) {
					_bl.RefreshTransactionItems();
				}
			}
		}

		/// <summary>
		/// Does nothing unless the till disables promotions and the operator has the permission;
		/// the integer parameter is cast to EnablePromotionsMode, and a value outside the three
		/// handled modes still enables promotions but shows no message.
		/// </summary>
		private void ProcessKeyEnableAllPromotions(int enablePromosMode)
		{
			//Check if till option is configured
			if (!SafeConvert.ToBoolean(_bl.DB.Till["RF_DISABLE_PROMOTIONS"]))
				return;

			if (!_permissionManager.CheckPermission((int)PermissionManager.PermissionCode.EnablePromotionsForSaleTransaction, "RestaurationFREnablePromotionsApplication", false))
				return;

			_promotionsForciblyEnabled = true;
			_enablePromotionsMode = (EnablePromotionsMode)enablePromosMode;
			// The current transaction is re-enabled at once; the stored mode governs how long the
			// forced flag applies.
			TogglePromotionsEnabling(_bl.CurrentTransaction, false);  //Enable promotions of current transaction

			switch (_enablePromotionsMode) {
				case EnablePromotionsMode.currentTransaction:
					_bl.MsgInfo(Trl.T("Promotions application has been enabled for the current transaction"));
					break;

				case EnablePromotionsMode.untilLogout:
					_bl.MsgInfo(Trl.T("Promotions application has been enabled until next logout"));
					break;

				case EnablePromotionsMode.untilRestart:
					_bl.MsgInfo(Trl.T("Promotions application has been enabled until next till restart"));
					break;
			}
		}

		private void SetTillDefaultPrinter()
		{
			// With no extra printers, standard or fiscal, there is nothing to choose from.
			if (_originalExtraPrinters.Count + _originalExtraFiscalPrinters.Count == 0) {
				_bl.MsgError(Trl.T("No extra printers have been defined for this till."));
				return;
			}
			Trace.Trc("SetTillDefaultPrinter called");

			// Each row carries its DbSharedPrinter as payload; fiscal printers get a dot in the
			// Fiscal column and the current default gets a tick and a yellow background.
			ChoiceListParameters choiceParams = new ChoiceListParameters(Trl.T("Choose default till printer"), true);
			choiceParams.ListFont = new Font("Arial", 20, FontStyle.Regular);
			choiceParams.CellLines = new List<ChoiceListLine>();

			ChoiceListLine headerLine = new ChoiceListLine(null, false);
			headerLine.BackgroundColor = Color.LightGray;
			headerLine.AddCell(60, Trl.T("Printer"), ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.Min);
			headerLine.AddCell(20, Trl.T("Fiscal"), ContentAlignment.MiddleCenter, ChoiceListLineCellGrid.Min);
			headerLine.AddCell(20, Trl.T("Default"), ContentAlignment.MiddleCenter, ChoiceListLineCellGrid.Min);
			choiceParams.Header = headerLine;

			foreach (DbSharedPrinter printer in _originalExtraPrinters) {
				bool default_mark = _defaultTillPrinter != null && _defaultTillPrinter.ID == printer.ID;
				ChoiceListLine cellLine = new ChoiceListLine(printer, true);
				cellLine.AddCell(60, printer.Description, ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.Min);
				cellLine.AddCell(20, string.Empty, ContentAlignment.MiddleCenter, ChoiceListLineCellGrid.Min);
				cellLine.AddCell(20, default_mark ? "✓" : string.Empty, ContentAlignment.MiddleCenter, ChoiceListLineCellGrid.Min);
				cellLine.BackgroundColor = default_mark ? Color.Yellow : Color.White;
				choiceParams.CellLines.Add(cellLine);
			}

			foreach (DbSharedPrinter printer in _originalExtraFiscalPrinters) {
				bool default_mark = _defaultTillPrinter != null && _defaultTillPrinter.ID == printer.ID;
				ChoiceListLine cellLine = new ChoiceListLine(printer, true);
				cellLine.AddCell(60, printer.Description, ContentAlignment.MiddleLeft, ChoiceListLineCellGrid.Min);
				cellLine.AddCell(20, "●", ContentAlignment.MiddleCenter, ChoiceListLineCellGrid.Min);
				cellLine.AddCell(20, default_mark ? "✓" : string.Empty, ContentAlignment.MiddleCenter, ChoiceListLineCellGrid.Min);
				cellLine.BackgroundColor = default_mark ? Color.Yellow : Color.White;
				choiceParams.CellLines.Add(cellLine);
			}

			// Picking the printer that is already default clears the default, so the same key
			// toggles it; any other pick becomes the new default. In both branches the database
			// printer arrays are rebuilt.
			object choice = _bl.ChoiceList(choiceParams);
			if (choice != null && choice is DbSharedPrinter) {
				DbSharedPrinter newDefaultPrinter = choice as DbSharedPrinter;
				Trace.Trc("Selected shared printer: {0} {1}", newDefaultPrinter.Code, newDefaultPrinter.Description);
				if (_defaultTillPrinter != null && _defaultTillPrinter.ID == newDefaultPrinter.ID) {
					_defaultTillPrinter = null;
					UpdateExtraPrinters();
				} else {
					_defaultTillPrinter = newDefaultPrinter;
					UpdateExtraPrinters();
				}
			}
		}

		/// <summary>
		/// With no default both original lists are restored in full; with a default only printers
		/// with its ID are kept. For example extra printers with IDs 1 and 2, fiscal printer 3 and
		/// default 2 give extra [2] and fiscal empty.
		/// </summary>
		private void UpdateExtraPrinters()
		{
			Trace.Trc("Restauration plugin:UpdateExtraPrinters ENTER");
			List<DbSharedPrinter> newExtraPrinters = new List<DbSharedPrinter>();

			foreach (DbSharedPrinter printer in _originalExtraPrinters) {
				if (_defaultTillPrinter == null || printer.ID == _defaultTillPrinter.ID) {
					newExtraPrinters.Add(printer);
				}
			}

			// Overwrites the database object's non-public extraPrinters field by reflection, so
			// this depends on that field name and an array type.
			_bl.DB.GetType().GetField("extraPrinters", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(_bl.DB, newExtraPrinters.ToArray());

			// Reused for the fiscal list; the array written above was already copied out by
			// ToArray.
			newExtraPrinters.Clear();
			foreach (DbSharedPrinter printer in _originalExtraFiscalPrinters) {
				if (_defaultTillPrinter == null || printer.ID == _defaultTillPrinter.ID) {
					newExtraPrinters.Add(printer);
				}
			}
			_bl.DB.GetType().GetField("extraFiscalPrinters", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(_bl.DB, newExtraPrinters.ToArray());
			Trace.Trc("Restauration plugin: UpdateExtraPrinters EXIT");
		}

		private void ViewSharePrinterActivations()
		{
			Trace.Trc("Restauration plugin: opening ViewSharedPrintersForm");
			// Shown modally; every active-state change made in the form raises the handler below
			// before the form is disposed.
			ViewSharedPrintersForm form = new ViewSharedPrintersForm(SharedPrinters);
			form.OnPrinterActiveChange += Form_OnPrinterActiveChange;
			form.ShowDialog();
			form.Dispose();
		}

		/// <summary>
		/// Each change is applied locally, broadcast to other tills and then persisted.
		/// </summary>
		private void Form_OnPrinterActiveChange(RFSharedPrinter sharedPrinter)
		{
			Trace.Trc("Restauration plugin: active status of shared printer {0} {1} has been changed to {2}", sharedPrinter.SourcePrinter.Code, sharedPrinter.SourcePrinter.Description, sharedPrinter.Active);
			SetSharedPrinterActive(sharedPrinter);
			SendP2PSharePrinterActivationStatus(sharedPrinter);
			SaveSharedPrintersStatus();
		}

		/// <summary>
		/// Nothing is sent when P2P messaging is not set up.
		/// </summary>
		private void SendP2PSharePrinterActivationStatus(RFSharedPrinter sharedPrinter)
		{
			//Check if P2P is even enabled
			if (_bl.MSP == null) {
				return;
			}

			//Prepare P2P notification
			XmlStringWriter writer = new XmlStringWriter();
			// Writes restauration-plugin / shared-printer-activation with the printer ID and
			// active flag; ProcessSharedPrinterActivation reads the same child element names.
			writer.WriteStartElement("restauration-plugin");
			writer.WriteStartElement("shared-printer-activation");
			writer.WriteElement("shared-printer-id", sharedPrinter.SourcePrinter.ID);
			writer.WriteElement("active", sharedPrinter.Active);
			writer.WriteEndElement();
			writer.WriteEndElement();

			_bl.MSP.SendNotification(writer.ToString(), null, null);
		}

		private void ProcessSharedPrinterActivation(XmlNode mainNode)
		{
			// Expects the shared-printer-activation element as mainNode, with the two children
			// written by SendP2PSharePrinterActivationStatus.
			int sharedPrinterID = SafeConvert.ToInt32(mainNode.SelectSingleNode("shared-printer-id").InnerText);
			bool active = SafeConvert.ToBoolean(mainNode.SelectSingleNode("active").InnerText);

			// An unknown printer ID is ignored, but the status is saved in every case.
			if (SharedPrinters.ContainsKey(sharedPrinterID)) {
				RFSharedPrinter sharedPrinter = SharedPrinters[sharedPrinterID];
				Trace.Trc("Restauration plugin: received status change notification for shared printer {0} {1}; new active status: {2}", sharedPrinter.SourcePrinter.Code, sharedPrinter.SourcePrinter.Description, active);
				// Activation is always applied, while deactivation is applied only when the
				// printer has a backup printer; in both cases only if the state actually changes.
				if (active || sharedPrinter.BackupPrinter != null) {
					if (active != sharedPrinter.Active) {
						sharedPrinter.Active = active;
						SetSharedPrinterActive(sharedPrinter);
					}
				}
			}
			SaveSharedPrintersStatus();
		}

		private void SubstituteBrokenArticle(DbArticle brokenArticle)
		{
			// The substitution group comes from the article's rf_substitution_group_id field and
			// the candidates from the articles manager.
			int substitutionGroupId = SafeConvert.ToInt32(brokenArticle["rf_substitution_group_id"]);

			DbArticle[] substArticles = _articlesMgr.GetSubstitutionArticles(substitutionGroupId);
			if (substArticles.Length == 0) {
				_bl.MsgInfo(Trl.T("There are no valid substitution articles"));
				return;
			}

			//Ask if the broken article has to be substituted
			string substtArticleCodeForAdding = null;
			// One candidate gets a yes/no question; several go to the article chooser, which
			// leaves the code null when nothing is chosen.
			if (substArticles.Length == 1) {
				string articleCode = substArticles[0].Code;
				string articleDescription = substArticles[0].ShortDescription;
				//One article to select
				if (_bl.MsgQuestion(Trl.T("Attention! Selected article is broken.\nDo you want to substitute it with\n{0}-{1}?", articleCode, articleDescription))) {
					substtArticleCodeForAdding = articleCode;
				}
			} else {
				//More than one article to select
				_bl.ChooseArticle(substArticles, true, false, out substtArticleCodeForAdding);
			}

			//Add the substituting article to transaction
			if (substtArticleCodeForAdding != null) {
				TransItem substtTransItem = _bl.CurrentTransaction.AddArticle(_bl, substtArticleCodeForAdding, null, TransItem.EnterMode.Manually);
				// The substitute item stores the broken article's ID, linking the two on the
				// transaction.
				substtTransItem.SetCustomField("rf-substituted-article-id", brokenArticle.ID);
				// Raised so the rest of the business logic reacts to the new item.
				_bl.CoordinEvent(BLogic.BLogicEvents.Item);
				Trace.Trc("Broken article '{0}' substituted with '{1}'", brokenArticle.Code, substtArticleCodeForAdding);
			}
		}

		private bool CheckForMenuDecomposition()
		{
			// Uses the selected menu, else the last menu in the transaction; with neither the
			// check passes.
			TransMenu tmenu = GetSelectedTransMenu() ?? GetLastTransMenu();
			bool suppress_user_input = false;
			if (tmenu != null) {
				int menuId = tmenu.Data.ID;
				// The block flag is read from the menu's database record, not from the transaction
				// menu.
				var blockField = _bl.DB.GetMenuByID(menuId).OtherFields.Find(i => i.Name == "RF_BLOCK_MENU_DECOMPOSITION");
				if (blockField != null && (Convert.ToBoolean(blockField.Value))) {
					suppress_user_input = true;
					_bl.MessageBox(new MessageBoxParameters(Trl.T("You cannot decompose the selected menu into single articles."), MessageBoxParameters.Icons.ERROR));
				}
			}
			// True means the key must be swallowed, which the callers store in processed.
			return suppress_user_input;
		}

		/// <summary>
		/// Gets the selected TransMenu from transaction if present or null.
		/// </summary>
		/// <returns></returns>
		private TransMenu GetSelectedTransMenu()
		{
			if (_bl.CurrentTransaction == null) {
				return null;
			}

			// The as-cast gives null when the selected item is not a menu, so a selected article
			// also yields null.
			TransMenu curTransMenu = _bl.CurrentTransaction.GetSelected() as TransMenu;
			if (curTransMenu != null) {
				return curTransMenu;
			}

			return null;
		}

		#endregion
	}
}
