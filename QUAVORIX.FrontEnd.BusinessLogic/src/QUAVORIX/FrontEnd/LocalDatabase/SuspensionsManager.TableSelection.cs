/*
 * Resolves conflicts when a till resumes a suspended table bill, and decides whether an operator
 * may work on a table or on its bills. ChooseTableToKeep runs ChecksAndLockTable on two
 * transactions for the same bill, then lets ChooseCorrectTable merge one into the other and clear
 * the discarded one. ChoseRightTable shows a choice list when several suspended records compete
 * and clears every record not picked. Access checks go through CanOperatorWorkOnTable, which the
 * bill-level status check and the lock check both call, and they share BL and its current
 * operator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
	public partial class SuspensionsManager
	{
		/// <summary>
		/// Runs the pre-resume checks in a fixed order: synchronization, training mode, operator
		/// rights, then the lock. It returns true only if every check passes. When interactive is
		/// false, problems only go to the trace and the lock step is skipped.
		/// </summary>
		private bool ChecksAndLockTable(int tableID, int billNum, bool interactive, int operatorID, DbSuspendedTable suspended, Transaction resumedTransaction, int currentOperatorID, DbTable table)
		{
			// Message used only when the lock result reports the bill as deleted; it takes the
			// table code and the bill number.
			const string msg =
"Error: The Table: {0} - Bill: {1}\nwas deleted/closed on another Till.\nThis operation will be aborted!";

			// A table still syncing is refused before anything else, so no lock is taken on a
			// record that may still change.
			if (BL.DBM.Suspensions.WaitSyncTables(suspended.GUID))
			{
				if (interactive)
				{
					string message = Trl.T("Currently this table is in synchronization phase.\nPlease try again later");
					BL.MsgWarning(message, 5);
				}
				else
					Trace.Trc(Trl.T("Currently this table is in synchronization phase.\nSelection aborted"));
				return false;
			}

			// A bill suspended in training mode and the current session must match; a mismatch in
			// either direction aborts.
			if (resumedTransaction.Training != BL.Training)
			{
				if (interactive)
				{
					if (resumedTransaction.Training)
					{
						BL.MsgWarning(Trl.T("You cannot retrieve a table suspended in training mode\n if you are not in training mode"), int.MaxValue);
						// Only a training bill can be cleared from here, after the operator
						// confirms; this also raises SuspendedTablesChanged so views refresh.
						if (BL.MsgQuestion(Trl.T("Do You want to clear the training suspended table?"), int.MaxValue))
						{
							BL.DBM.Suspensions.ClearSuspendTable(suspended, false, "ChecksAndLockTable1");
							BL.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, true);
						}
					}
					else
					{
						BL.MsgWarning(Trl.T("You cannot retrieve a normal table suspended\n if you are in training mode"), int.MaxValue);
					}
				}
				else
				{
					Trace.Trc("RetrieveTable: cannot retrieve a table made in a different training mode, table is in {0} and current transaction is in {1}",
						resumedTransaction.Training ? "training mode" : "normal mode",
						resumedTransaction.Training ? "normal mode" : "training mode");
				}
				return false;
			}

			// The access check runs only when operatorID is 0 or the current operator matches
			// currentOperatorID; otherwise it is skipped.
			if (operatorID == 0 || (BL.CurrentOperator != null && BL.CurrentOperator.ID == currentOperatorID))
			{
				if (!CanOperatorWorkOnTable(tableID, currentOperatorID, resumedTransaction.Table.Data, interactive))
					return false;
			}

			// Locking applies only to tables configured with LockTable and only in interactive
			// use, because breaking a lock needs the operator to answer.
			if (table != null && table.LockTable && interactive)
			{
				SuspensionsManager.TableLockedInformation inf = BL.DBM.Suspensions.LockSuspendedTable(suspended.GUID, String.Empty, BL.CurrentOperator, table.HallID);
				// Both a normal lock and a lock held by a till that is no longer reachable count
				// as a conflict; the message says who held it and where.
				if (inf.IsLocked || inf.IsLockedByNotAvailableTill)
				{
					string messError;
					if (inf.WasDeleted)
					{
						messError = Trl.T(msg, table.Code, billNum);
					}
					else if (BL.NodeType == MSPNodeType.Server && inf.IsLockedByNotAvailableTill)
					{
						// The unavailable-till wording is used only on a server node; other nodes
						// fall through to the generic lock messages.
						messError = Trl.T(
"Warning!!!\nThe table was locked at {0:HH:mm:ss}\nby the operator {1}-{2}\non till {3}-{4} that now is not available",
							inf.LockTimestamp, inf.LockOperatorCode, inf.LockOperatorDescription, inf.LockTillCode, inf.LockTillDescription);
					}
					else
					{
						// An empty additional key means a plain till lock; a key with the
						// PayAtTable prefix carries a terminal ID, which is extracted for the
						// message.
						if (String.IsNullOrEmpty(inf.LockAdditionalKey))
						{
							messError = Trl.T(
"The table was locked at {0:HH:mm:ss}\nby the operator {1}-{2}\non till {3}-{4}",
								inf.LockTimestamp, inf.LockOperatorCode, inf.LockOperatorDescription, inf.LockTillCode, inf.LockTillDescription);
						}
						else if (inf.LockAdditionalKey.StartsWith(PayAtTableManager.PrefixLockAdditionalKey))
						{
							//  the lock additional key is the ID of the terminal
							messError = Trl.T(
"The table was locked at {0:HH:mm:ss}\nby the operator {1}-{2}\non PayAtTable terminal {3} of till {4}-{5}",
								inf.LockTimestamp, inf.LockOperatorCode, inf.LockOperatorDescription, PayAtTableManager.GetTerminalIdFromLockAdditionalKey(inf.LockAdditionalKey), inf.LockTillCode, inf.LockTillDescription);
						}
						else   // unknown lock additional key
						{
							messError = Trl.T(
"The table was locked at {0:HH:mm:ss}\nby the operator {1}-{2}\nof till {3}-{4}\nAdditional information: {5} ",
								inf.LockTimestamp, inf.LockOperatorCode, inf.LockOperatorDescription, inf.LockTillCode, inf.LockTillDescription, inf.LockAdditionalKey);
						}
					}

					// Breaking is offered only if the bill was not deleted, no split is running,
					// the lock is not unbreakable and the operator has BreakTableLock; otherwise
					// the error is shown and the resume fails.
					if (!inf.WasDeleted && !inf.SplitInProgress && BL.CheckPermission("BreakTableLock", true) && !inf.UnbreakableLock)
					{
						messError += Trl.T("\nDo you want to break the lock and continue anyway?");
						if (!BL.MsgQuestion(messError, int.MaxValue))
							return false;
						else
						{
							// After the operator agrees, the old lock is released and the new lock
							// is reported to TMS; off mobile devices the returned text goes into
							// this GUID's lock file.
							BL.DBM.Suspensions.UnlockSuspendedTable(resumedTransaction.Table, true);
							string notificationMsg = BL.TMS.NotifyTableLock(suspended.GUID, String.Empty, BL.CurrentOperator, table.HallID);
							if (BL.NodeType != MSPNodeType.MobileDevice && !String.IsNullOrEmpty(notificationMsg))
								BL.DBM.WriteFile(TablesLockFileName(suspended.GUID), notificationMsg);
						}
					}
					else
					{
						BL.MsgError(messError, int.MaxValue);
						// A bill reported as deleted is also cleared locally, so the stale record
						// is not offered again.
						if (inf.WasDeleted)
							BL.DBM.Suspensions.ClearSuspendTable(suspended, true, "ChecksAndLockTable2");
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Handles two transactions carrying the same bill number. Both must pass
		/// ChecksAndLockTable before the operator picks which items to keep. Returns the kept
		/// transaction, or null on a mobile device or when a check fails. BL.CurrentOperator must
		/// not be null here.
		/// </summary>
		private Transaction ChooseTableToKeep(Transaction firstTransaction, Transaction secondTransaction, int operatorID, DbSuspendedTable firstTable, DbSuspendedTable secondTable)
		{
			if (BL.NodeType == MSPNodeType.MobileDevice)
				return null;

			if (!ChecksAndLockTable(firstTransaction.Table.Table.ID, firstTransaction.Table.Data.BillNum, true, operatorID, firstTable, firstTransaction, BL.CurrentOperator.ID, firstTransaction.Table.Table))
				return null;

			// If the second check fails, the first table's lock is released again, so a failed
			// attempt leaves no lock behind.
			if (!ChecksAndLockTable(secondTransaction.Table.Table.ID, secondTransaction.Table.Data.BillNum, true, operatorID, secondTable, secondTransaction, BL.CurrentOperator.ID, secondTransaction.Table.Table))
			{
				if (firstTransaction.Table.Table.LockTable)
					BL.DBM.Suspensions.UnlockSuspendedTable(firstTransaction.Table, true);
				return null;
			}

			Trace.Trc("Warning!!!\n" +
				"Detected an abnormal situation.\n" +
				"There are more times the same bills on the table.\n" +
				"Usually this is caused by the same bill managed, by two different Tills at the same time.\n" +
				"The operator must chose the right table items, the others will be DELETED.");

			string message;
			message = Trl.T("Warning!!!\nDetected two times the same table bill {0}.\nPlease chose the right items and table, the others will be DELETED.", secondTransaction.Table.Data.BillNum);
			BL.MsgWarning(message, showMsgProblemTimerPeriodSec);

			// A temporary MultiSplitManager in ChooseCorrectTable mode carries the first
			// transaction as source and the second as destination into ChooseCorrectTable. The
			// finally block resets BL.MSM to null even if the choice throws.
			BL.MSM = new MultiSplitManager(BL, MultiSplitModes.Unknown);
			BL.MSM.ChooseCorrectTable = true;
			Transaction resumedTransaction;
			try
			{
				BL.MSM.InitializeSplitTransaction(firstTransaction);
				// The source copy is built by InitializeSplitTransaction, so the guest count is
				// copied over explicitly.
				BL.MSM.SourceTransaction.SetGuestsNum(BL, firstTransaction.GuestsNum);
				BL.MSM.DestinationTransaction = secondTransaction;

				resumedTransaction = ChooseCorrectTable(BL.MSM);

				resumedTransaction.TableOperatorID = BL.CurrentOperator.ID;

				// A kept transaction with no bookkeeping date (DateTime.MinValue) takes the
				// current one from BL.
				if (resumedTransaction.BookkeepingDate == DateTime.MinValue)
					resumedTransaction.BookkeepingDate = BL.BookkeepingDate;
			}
			finally
			{
				BL.MSM = null;
			}
			return resumedTransaction;
		}

		/// <summary>
		/// This method is used when on the bill server are more bill open with same bill number.
		/// </summary>
		/// <param name="multiSplitManager">Information about the Split Table.</param>
		/// <returns>The right bill table to use in BLogic.</returns>
		public Transaction ChooseCorrectTable(IMultiSplitManager multiSplitManager)
		{
			// The form's answer picks which transaction is cleared; the one named other is the one
			// kept and returned. A true result discards the source, and false discards the
			// destination.
			Transaction chosenOne, other;

			if (BL.OpenChooseCorrectTableItemsForm())
			{
				chosenOne = multiSplitManager.SourceTransaction;
				other = multiSplitManager.DestinationTransaction;
			}
			else
			{
				chosenOne = multiSplitManager.DestinationTransaction;
				other = multiSplitManager.SourceTransaction;
			}

			// add prepritns
			other.SetPreprintCount(BL, other.PreprintCount + chosenOne.PreprintCount);
			if (chosenOne.PrePrintSignatures != null)
			{
				if (other.PrePrintSignatures == null)
					other.PrePrintSignatures = new List<PrePrintData>();
				other.PrePrintSignatures.AddRange(chosenOne.PrePrintSignatures);
			}
			if (chosenOne.RePrintSignatures != null)
			{
				if (other.RePrintSignatures == null)
					other.RePrintSignatures = new List<RePrintData>();
				other.RePrintSignatures.AddRange(chosenOne.RePrintSignatures);
			}

			// Age-check state always comes from the discarded transaction and overwrites the kept
			// one's values.
			other.CurrentCustomerAge = chosenOne.CurrentCustomerAge;
			other.MaxCheckAgeResult = chosenOne.MaxCheckAgeResult;

			// add the callers
			foreach (var course in chosenOne.GetTransactionItems<TransCourseCaller>())
			{
				other.AddItemNoCheck(BL, course.GetACopy(BL, false, true));
			}

			// delete the menus
			foreach (var menu in chosenOne.GetTransactionItems<TransMenu>())
			{
				if (menu.Deleted)
					continue;
				menu.Selected = true;
				BL.VoidItem(chosenOne, BL.CurrentOperator, menu, "VoidArticle", false);
			}

			// delete the articles
			foreach (var article in chosenOne.GetTransactionItems<TransArticle>())
			{
				if (article.Deleted || article.BelongsToMenu || article.Data.IsContainer || article.Data.IsAddition)
					continue;
				article.Selected = true;
				BL.VoidItem(chosenOne, BL.CurrentOperator, article, "VoidArticle", false);
			}

			// add the other items
			foreach (TransItem item in chosenOne.GetItems(typeof(TransItem), false))
			{
				if ((item is TransArticle && ((TransArticle)item).Deleted
					|| (item is TransMenu && ((TransMenu)item).Deleted))
					|| (item is TransArticleComment && ((TransArticleComment)item).Deleted))
				{
					// delete item
					other.AddItemNoCheck(BL, item.GetACopy(BL, true, true));
				}
			}

			Trace.Trc("The operator chose the table with GUID {0}.", other.Table.Data.GUID);
			Trace.Trc("Crear the table with GUID {0} because is a duplicate", chosenOne.Table.Data.GUID);

			// The activity log records the hall, table and bill of the discarded transaction under
			// ResumeBillFailedChooseTable.
			DbActivityLog activityLog = new DbActivityLog(BL.DB.Till.ID, BL.CurrentOperator);
			activityLog.ActivityType = DbActivityLog.ActivityTypes.ResumeBillFailedChooseTable;
			activityLog.BillNum = chosenOne.Table.Data.BillNum;
			activityLog.HallNum = chosenOne.Table.Hall.Code;
			activityLog.OperationTimestamp = DateTime.Now;
			activityLog.TableNum = chosenOne.Table.Table.Code;
			BL.DB.InsertActivityLog(chosenOne?.GUID, activityLog);

			// Both tables are unlocked and LastTableUnlockedGUID is reset before the discarded
			// record is cleared, with this till marked as the last to touch it.
			BL.DBM.Suspensions.UnlockSuspendedTable(other.Table, true);
			BL.DBM.Suspensions.UnlockSuspendedTable(chosenOne.Table, true);
			BL.DBM.Suspensions.LastTableUnlockedGUID = "";
			chosenOne.Table.Data.LastOperationTillID = BL.DB.Till.ID;
			BL.DBM.Suspensions.ClearSuspendTable(chosenOne.Table.Data, false, "CloseCorrectTable");
			return other;
		}

		/// <summary>
		/// Lets the operator pick one suspended record out of several competing ones; every other
		/// record in the list is cleared. The caller's list is changed in place: records the
		/// operator may not work on are removed, and it is emptied whenever null is returned.
		/// </summary>
		private DbSuspendedTable ChoseRightTable(ref List<DbSuspendedTable> suspendedTables)
		{
			// On a mobile device nothing is offered; the list is emptied and null returned.
			if (BL.NodeType == MSPNodeType.MobileDevice) //there are no other bills here
			{
				suspendedTables.Clear();
				return null;
			}

			// The loop runs over a copy so records can be removed from the list while iterating.
			// Records whose table is not found are kept.
			foreach (DbSuspendedTable st in suspendedTables.ToList())
			{
				DbTable dbTable = DB.GetTableByID(st.TableID);
				if (dbTable != null)
				{
					if (!BL.DBM.Suspensions.CanOperatorWorkOnTable(dbTable.ID, BL.CurrentOperator.ID, st, false))
					{
						suspendedTables.Remove(st);
					};
				}
			}
			if (suspendedTables.Count == 0)
			{
				suspendedTables.Clear();
				return null;
			}

			// Column widths are percentages that sum to 100 in both layouts: 22+19+24+35 on a
			// pocket PC and 10+10+8+10+15+23+24 elsewhere. The footer cell spans all 100.
			List<int> column = new List<int>();
			decimal total = 0.0m;
			QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListParameters choiceParameters = new ChoiceListParameters(Trl.T("Wrong duplicated Tables"), true, "ChooseRightTableSuspended");
			choiceParameters.HeightPercent = 200; // Force the windows to take two pages
			choiceParameters.CellLines = new List<ChoiceListLine>();
			choiceParameters.ListFont = new Font("Arial", 11f, FontStyle.Regular);
			choiceParameters.CloseOnClick = false;
			choiceParameters.Printable = false;
			choiceParameters.PrintCaption = false;
			ChoiceListLine chLineH = new ChoiceListLine(null, false);
			// The pocket PC layout packs two values per cell, for example hall 3 and table 12 as
			// "3/12", and drops the last-update column.
			if (DB.Till.IsPocketPC)
			{
				column.AddRange(new List<int>() { 22, 19, 24, 35 });
				chLineH.AddCell(column[0], Trl.T("Hall/\nTable"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.LeftRight);
				chLineH.AddCell(column[1], Trl.T("Bill/\nGuest"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.LeftRight);
				chLineH.AddCell(column[2], Trl.T("Total"), ContentAlignment.TopRight, ChoiceListLineCellGrid.LeftRight);
				chLineH.AddCell(column[3], Trl.T("Till"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.LeftRight);
			}
			else
			{
				column.AddRange(new List<int>() { 10, 10, 8, 10, 15, 23, 24 });
				chLineH.AddCell(column[0], Trl.T("Hall"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.LeftRight);
				chLineH.AddCell(column[1], Trl.T("Table"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.LeftRight);
				chLineH.AddCell(column[2], Trl.T("Bill"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.LeftRight);
				chLineH.AddCell(column[3], Trl.T("Guests"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.LeftRight);
				chLineH.AddCell(column[4], Trl.T("Subtotal"), ContentAlignment.TopRight, ChoiceListLineCellGrid.LeftRight);
				chLineH.AddCell(column[5], Trl.T("Last Update"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.LeftRight);
				chLineH.AddCell(column[6], Trl.T("Till"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left);
			}
			choiceParameters.CellLines.Add(chLineH);
			// Each row's key is its DbSuspendedTable, which ChoiceList returns when that row is
			// picked. Rows whose table is not found are skipped and left out of the total.
			foreach (DbSuspendedTable suspended in suspendedTables)
			{
				DbTable table = DB.GetTableByID(suspended.TableID);
				if (table == null)
					continue;
				DbTill dbTill = DB.GetTillByID(suspended.CreationTillID);
				// A guest count of -1 is shown as an empty cell.
				string bg = suspended.GuestsNum == -1 ? "" : suspended.GuestsNum.ToString();
				ChoiceListLine chLine = new ChoiceListLine(suspended, true);
				if (DB.Till.IsPocketPC)
				{
					string hallCode = DB.GetHallByID(table.HallID).Code.ToString() + "/" + table.Code;
					chLine.AddCell(column[0], hallCode, ContentAlignment.TopCenter);
					chLine.AddCell(column[1], suspended.BillNum + "/" + bg, ContentAlignment.TopCenter);
					chLine.AddCell(column[2], suspended.Subtotal.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight);
					if (dbTill == null)
						chLine.AddCell(column[3], "", ContentAlignment.TopCenter);
					else
						chLine.AddCell(column[3], string.Format("{0:8}", dbTill.Description), ContentAlignment.TopCenter);
				}
				else
				{
					DbHall hall = DB.GetHallByID(table.HallID);
					chLine.AddCell(column[0], hall.Code.ToString(), ContentAlignment.TopCenter);
					chLine.AddCell(column[1], table.Code, ContentAlignment.TopCenter);
					chLine.AddCell(column[2], suspended.BillNum.ToString(), ContentAlignment.TopCenter);
					chLine.AddCell(column[3], bg, ContentAlignment.TopCenter);
					chLine.AddCell(column[4], suspended.Subtotal.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight);
					chLine.AddCell(column[5], suspended.LastOperationTimestamp.ToString("g", Trl.LocalFormat), ContentAlignment.TopCenter);
					if (dbTill == null)
						chLine.AddCell(column[6], "", ContentAlignment.TopCenter);
					else
						chLine.AddCell(column[6], dbTill.Description, ContentAlignment.TopCenter);
				}
				// The footer total is the sum of the shown rows' subtotals.
				total = total + suspended.Subtotal;
				choiceParameters.CellLines.Add(chLine);
			}
			ChoiceListLine chLineF = new ChoiceListLine(null, false);
			chLineF.AddCell(100, Trl.T("Total amount: {0:C}", total));
			choiceParameters.CellLines.Add(chLineF);
			object resultKey = BL.ChoiceList(choiceParameters);
			
			// Any result other than a DbSuspendedTable, including null, counts as no choice:
			// nothing is cleared and the list is emptied.
			if (resultKey != null && resultKey is DbSuspendedTable)
			{
				DbSuspendedTable choosed = (DbSuspendedTable)resultKey;
				Trace.Trc("The operator chose the table with GUID {0}", choosed.GUID);
				foreach (DbSuspendedTable suspended in suspendedTables)
				{
					// Records are matched by GUID, so only the picked one survives.
					if (suspended.GUID != choosed.GUID)
					{
						Trace.Trc("Crear the table with GUID {0} because is a duplicate", suspended.GUID);
						BL.DBM.Suspensions.ClearSuspendTable(suspended, false, "ChoseRightTable");
					}
				}
				return choosed;
			}

			suspendedTables.Clear();
			return null;
		}

		/// <summary>
		/// Fills in the guest count only when askGuests is set and the count is unset (negative) or
		/// still the default. A till default above -1 is applied first, then the keypad is shown if
		/// the till is set to ask. Returns true whenever the keypad was shown, even if it was
		/// cancelled, and false when only the default was applied.
		/// </summary>
		private bool AskGuestNumber(Transaction current, bool askGuests)
		{
			bool added = false;
			if (askGuests && ((current.GuestsNum < 0) || current.GuestNumSetToDefault))
			{
				if (DB.Till.DefaultGuestNum > -1)
					current.SetGuestsNum(BL, DB.Till.DefaultGuestNum);

				if (DB.Till.AskGuestNumber != DbTill.AskGuestNumberTypes.NoAsk)
				{
					KeypadParameters par = new KeypadParameters(Trl.T("Enter number\nof guests"), 4);
					// A known count, for example the till default of 2, is prefilled so confirming
					// keeps it.
					if (current.GuestsNum >= 0)
						par.DefaultValue = current.GuestsNum.ToString();
					KeypadResult resultK;
					if (BL.NumericKeypad(par, out resultK))
					{
						current.SetGuestsNum(BL, resultK.IntValue);
					}

					added = true;
				}
			}
			return added;
		}

		/// <summary>
		/// Combines the table-level check, made with no bill, with per-bill checks. With no bills
		/// the table-level result is returned. When the bill count reaches the table's
		/// DefaultBillsNum, the result is FreeBill if any bill is workable and LockedTable
		/// otherwise. Below that limit a free table gives FreeBill at once.
		/// </summary>
		public QUAVORIX.FrontEnd.UserInterface.Interfaces.TableStatus CanOperatorWorkOnTableBills(int tableID, DbOperator operatorDb, List<DbSuspendedTable> suspendedTransactions)
		{
			TableStatus tableStatus = CanOperatorWorkOnTable(tableID, operatorDb, null, false) ? TableStatus.FreeTable : TableStatus.LockedTable;
			if (suspendedTransactions == null || suspendedTransactions.Count == 0)
				return tableStatus;
			var table = DB.GetTableByID(tableID);
			// For example, with DefaultBillsNum 2 and two bills, only the second of which the
			// operator may use, the loop returns FreeBill at the second bill.
			if (table != null && suspendedTransactions.Count >= table.DefaultBillsNum)
			{
				foreach (DbSuspendedTable item in suspendedTransactions)
				{
					if (CanOperatorWorkOnTable(tableID, operatorDb, item, false))
						return TableStatus.FreeBill;
				}
				return TableStatus.LockedTable;
			}
			switch (tableStatus)
			{
				case TableStatus.FreeTable:
					return TableStatus.FreeBill;
				default:
					foreach (DbSuspendedTable item in suspendedTransactions)
					{
						if (CanOperatorWorkOnTable(tableID, operatorDb, item, false))
							return TableStatus.FreeBill;
					}
					return TableStatus.LockedTable;
			}
		}

		/// <summary>
		/// Convenience overload that resolves the operator by ID; messages are shown by default.
		/// </summary>
		public bool CanOperatorWorkOnTable(int tableID, int operatorID, DbSuspendedTable suspendedTransaction = null, bool showMessages = true)
		{
			var operatorDb = BL.DB.GetOperatorByID(operatorID);
			return CanOperatorWorkOnTable(tableID, operatorDb, suspendedTransaction, showMessages);
		}

		public bool CanOperatorWorkOnTable(int tableID, DbOperator operatorDb, DbSuspendedTable suspendedTransaction, bool showMessages)
		{
			// Check custom method to use
			DbTable table = DB.GetTableByID(tableID);
			bool canOperatorWorkOnTable;
			// The plugin manager may decide first; when it returns true, its out value is the
			// answer and none of the checks below run.
			if (BL.PM.CanOperatorWorkOnTable(table, operatorDb, suspendedTransaction, showMessages, out canOperatorWorkOnTable))
				return canOperatorWorkOnTable;

			if (table == null)
				return false; // table doesn't exists or is deleted

			// An unknown operator (null) or a shared table passes without any further check.
			if (operatorDb != null && !table.SharedTable)
			{
				// An operator listed as an additional operator on the bill is allowed regardless
				// of table groups.
				if (suspendedTransaction != null && suspendedTransaction.AdditionalOperatorIDs.Contains(operatorDb.ID))
				{
					return true;
				}

				// The group check applies when the table has a group or the bill adds groups. One
				// matching group, or the UseOtherTable permission, is enough; passing it skips the
				// owner check below.
				if (table.TableGroupId != 0 || (suspendedTransaction != null && suspendedTransaction.AdditionalTableGroupIDs.Count > 0))
				{ // Check if the operator is enabled to operate on this table based on the operator's table groups
					DbOperatorTableGroup[] dbOperatorTableGroups = BL.DB.GetOperatorTableGroups(operatorDb.ID);
					bool operatorTableGroupEnable = false;
					if (dbOperatorTableGroups != null)
					{
						foreach (var dbOperatorTableGroup in dbOperatorTableGroups)
						{
							if (dbOperatorTableGroup.TableGroupID == table.TableGroupId || (suspendedTransaction != null && suspendedTransaction.AdditionalTableGroupIDs.Contains(dbOperatorTableGroup.TableGroupID)))
							{
								operatorTableGroupEnable = true;
								break;
							}
						}
					}

					if (!operatorTableGroupEnable && !BL.CheckPermission(operatorDb, "UseOtherTable"))
					{
						if (showMessages)
						{
							// The warning covers a table group ID that cannot be found, so the
							// operator still learns why access was refused.
							var dbTableGroup = BL.DB.GetTableGroupByID(table.TableGroupId);
							if (dbTableGroup == null)
							{
								BL.MsgWarning(Trl.T("The table is assigned to group with id {0}\nbut the group data was not found\nPlease check groups visibility", table.TableGroupId), int.MaxValue);
							}
							else
							{
								BL.MsgWarning(Trl.T("You cannot serve the table group {0} - {1}", dbTableGroup.Code, dbTableGroup.Description), int.MaxValue);
							}
						}
						return false;
					}
				}
				else if (suspendedTransaction != null && suspendedTransaction.CreationOperatorID != 0 && suspendedTransaction.CreationOperatorID != operatorDb.ID && !BL.CheckPermission(operatorDb, "UseOtherTable"))
				{ // Check if the operator is enabled to operate on this tablex
					if (showMessages)
					{
						var bookedOperator = BL.DB.GetOperatorByID(suspendedTransaction.CreationOperatorID);
						BL.MsgWarning(Trl.T("The bill is owned by operator {0} - {1}\nYou are not allowed to operate on this bill", bookedOperator?.Code, bookedOperator?.Description), int.MaxValue);
					}
					return false;
				}
			}
			return true;
		}
	}
}
