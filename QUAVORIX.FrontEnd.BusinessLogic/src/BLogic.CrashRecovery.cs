/*
 * Merges one suspended table into another, attaches explicit reservations to tables, and keeps
 * crash-recovery files: a startup marker, per-operator drawer-count dumps and current-transaction
 * dumps. Dump writes take a snapshot on the caller's thread and serialize it on a thread-pool
 * thread, and every write, delete and clean takes dumpSyncObject. A caller that finds a dump
 * already running skips its own dump instead of waiting. On restore, a dumped transaction is
 * checked against the live suspension data and the item-ID counter is advanced past it. The item
 * comparison helpers recursively check that two items have matching sub-items or dependant items.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;

using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Persistence;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.Messaging;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
	public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
	{
		/// <summary>
		/// The two tables are ordered so the same pair always yields the same master whichever one
		/// the user picked first. Both bills are retrieved and locked, frozen items abort the join,
		/// and the joined bill's movable items, guests and customer are moved into the master. The
		/// master is then re-suspended and the joined table is cleared.
		/// </summary>
		public void JoinTables(SelectTableResult source, SelectTableResult destination)
		{
			DbTable stMaster = DB.GetTableByID(source.TableID);
			DbTable stJoined = DB.GetTableByID(destination.TableID);

            if (stMaster is null || stJoined is null)
            {
                MsgError(Translation.Trl.T("Unable to retrieve tables data. Operation aborted"), int.MaxValue);
                return;
            }

			// Whichever code compares lower under AlphanumComparer becomes the master, so the join
			// result does not depend on which table was the source.
			if(AlphanumComparer.Instance.Compare(stMaster.Code, stJoined.Code) > 0)
			{
				DbTable tempDbTable = stMaster;
				stMaster = stJoined;
				stJoined = tempDbTable;
			}

			// Both transactions are created empty here and are only filled by RetrieveTable below.
			Transaction transaMaster = new Transaction(DB.Counters.GetNextTransItemID(), this.DB.Till.ID, this.CurrentOperator, this.DB.Till.ID, this);
            Transaction transaJoined = new Transaction(DB.Counters.GetNextTransItemID(), this.DB.Till.ID, this.CurrentOperator, this.DB.Till.ID, this);
            if (!this.DBM.Suspensions.RetrieveTable(ref transaMaster, stMaster.ID, 1, false, true, false, CurrentOperator.ID))
			{
				MsgError(Translation.Trl.T("Unable to retrieve master transaction. Operation aborted"), int.MaxValue);
				return;
			}

			foreach(TransItem item in transaMaster.GetTransactionItems<TransItem>(true))
			{
				if(item.IsFrozen())
				{
					MsgError(Translation.Trl.T("Master transaction contains a frozen item. Operation aborted"), int.MaxValue);
					// Only the master is unlocked here because the joined table has not been
					// retrieved yet; clearing LastTableUnlockedGUID follows every unlock in this
					// method.
					DBM.Suspensions.UnlockSuspendedTable(transaMaster.Table,true);
					DBM.Suspensions.LastTableUnlockedGUID = "";
					return;
				}
			}

			if(!this.DBM.Suspensions.RetrieveTable(ref transaJoined, stJoined.ID, 1, false, true, false, CurrentOperator.ID))
			{
				MsgError(Translation.Trl.T("Unable to retrieve joined transaction. Operation aborted"), int.MaxValue);
				return;
			}

			foreach(TransItem item in transaJoined.GetTransactionItems<TransItem>(true))
			{

				if(item.IsFrozen())
				{
					MsgError(Translation.Trl.T("Joined transaction contains a frozen item. Operation aborted"),int.MaxValue);
					// Both tables are locked at this point, so both must be unlocked before
					// returning.
					DBM.Suspensions.UnlockSuspendedTable(transaMaster.Table,true);
					DBM.Suspensions.UnlockSuspendedTable(transaJoined.Table,true);
					DBM.Suspensions.LastTableUnlockedGUID = "";
					return;
				}
			}

			bool cancel = false;
			// The plug-in hook can veto the join through cancel; RemoveSupplementArticles runs
			// before the veto is checked, so it runs whether or not the join goes ahead.
			this.PM.BeforeMergeTransaction(ref transaMaster, transaJoined, false, ref cancel);			
			SupplementsManager.RemoveSupplementArticles(ref transaMaster, transaJoined);
			if(!cancel)
			{
				// Two different customer cards cannot share one table, so the join aborts. With
				// the same card, the joined bill drops its customer and the master keeps the one
				// association.
				if (transaMaster.Customer != null && transaJoined.Customer != null) {
					if(transaMaster.Customer.Data.CardNum != transaJoined.Customer.Data.CardNum) {
						MsgError(Translation.Trl.T("A customer was already associated to the destination table.\nSuspending two customers on the same table not possible.\nOperation aborted"), int.MaxValue);
						
						DBM.Suspensions.UnlockSuspendedTable(transaMaster.Table,true);
						DBM.Suspensions.UnlockSuspendedTable(transaJoined.Table,true);

						DBM.Suspensions.LastTableUnlockedGUID = "";
						return;
					}
					else if (transaMaster.Customer.Data.CardNum == transaJoined.Customer.Data.CardNum) {
						transaJoined.RemoveCustomer(this, false, false);
					}
				} 
				
				if(transaJoined.GetHasSaleItemsDefined(this))
				{
					// Supplement handling is bracketed around the move: BeforeSplitTransaction
					// here, AfterSplitTransaction once MoveItems has finished.
					SupplementsManager.BeforeSplitTransaction(new List<Transaction>(){transaJoined,transaMaster});
					MultiSplitManager multisplit = new MultiSplitManager(this,MultiSplitModes.Unknown);

					List<TransItem> listSplitItems = new List<TransItem>();

					// Items are moved only when no MSM exists; the trace below is written in
					// either case.
					if(MSM == null)
					{
						multisplit.InitializeSplitTransaction(transaJoined);
						multisplit.SourceTransaction.SetGuestsNum(this,transaJoined.GuestsNum);
						multisplit.DestinationTransaction = transaMaster;
						
						// Only items implementing IMovable are moved, and MoveItems takes them all
						// in one call.
						foreach(TransItem item in transaJoined.GetItems(typeof(TransItem),false))
						{
							if(item is IMovable)
							{
								listSplitItems.Add(item);
							}
						}

						multisplit.MoveItems(transaJoined,transaMaster,listSplitItems,false);
						SupplementsManager.AfterSplitTransaction(new List<Transaction>(){transaJoined,transaMaster});
					}
					Trace.Trc("Join table. Moved items from table {0} (id: {1}) to table {2} (id: {3})",
						stJoined.Code, stJoined.ID, stMaster.Code, stMaster.ID);
				}
				// A negative master count is replaced rather than added to. Example: master 2 and
				// joined 3 gives 5; master -1 and joined 3 gives 3. A joined count of zero or less
				// leaves the master unchanged.
				if(transaJoined.GuestsNum > 0)
				{
					if(transaMaster.GuestsNum < 0)
						transaMaster.SetGuestsNum(this, transaJoined.GuestsNum);
					else
						transaMaster.SetGuestsNum(this, transaMaster.GuestsNum + transaJoined.GuestsNum);
				}

				// The Contains check keeps a repeated join from adding the same ID twice or
				// registering the joined bill's persistence GUID for deletion more than once.
				if (!transaMaster.Table.Data.JoinedTableIDs.Contains(stJoined.ID))
				{
					transaMaster.Table.Data.JoinedTableIDs.Add(stJoined.ID);
					Trace.Trc("Joined table {0} (id: {1}) to master table {2} (id: {3})",
						stJoined.Code, stJoined.ID, stMaster.Code, stMaster.ID);
					transaMaster.AddPersistenceJoinedTablesDeletedGuid(transaJoined.GetPersistenceGuid());
				}

				this.PM.AfterMoveTableBill(transaJoined,transaMaster);

				// The master is saved with up to 3 retries before the joined table is cleared, so
				// the joined data is removed only after the master holds it.
				this.DBM.Suspensions.SuspendTableRetry(transaMaster, true, 3);
				this.DBM.Suspensions.ClearSuspendTable(transaJoined.Table.Data, false);
				CoordinEvent(BLogicEvents.SuspendedTablesChanged, true);
			}
		}

	    /// <summary>
	    /// Turns a table's reservation into an explicit one and can attach a user-typed
	    /// description. The bill is retrieved without locking flags and re-suspended after each
	    /// change. SuspendedTablesChanged is raised whenever retrieval succeeds, even if nothing
	    /// changed.
	    /// </summary>
	    public void SetTableReservation(SelectTableResult table, bool askDescription)
	    {
		    Transaction transaRRT = new Transaction(DB.Counters.GetNextTransItemID(), this.DB.Till.ID, this.CurrentOperator, this.DB.Till.ID, this);
			// A retrieval that succeeds but has no Table is treated as a failure as well, because
			// every later step works on transaRRT.Table.
			if (!this.DBM.Suspensions.RetrieveTable(ref transaRRT, table.TableID, table.BillNumber, false, false, false, CurrentOperator.ID) 
				|| transaRRT.Table == null)
		    {
				MsgError(Translation.Trl.T("Error while retrieving table data"), int.MaxValue);
				return;
			}
			string tableDescription=null;
			// Cancelling the input prompt leaves tableDescription null, so the description step
			// further down is skipped.
			if (askDescription && StringInput(QUAVORIX.Translation.Trl.T("Table description"), out string desc))
			{
				tableDescription = desc;
			}
			// Runs when there is no reservation or only an implicit one. The implicit one is
			// removed so the table never holds two reservation items, and a new explicit
			// reservation carrying the description is added.
			if (transaRRT.Table.GetFirstItemOf<TransTableReservation>() == null ||
			    !transaRRT.Table.GetFirstItemOf<TransTableReservation>().ExplicitReservation)
			{
				var existingReservation = transaRRT.Table.GetFirstItemOf<TransTableReservation>();
				if (existingReservation != null && !existingReservation.ExplicitReservation)
				{
					var prevReservation = transaRRT.Table.GetFirstItemOf<TransTableReservation>();
					if (prevReservation!=null)transaRRT.Table.RemoveItem(prevReservation);
				}

				TransTableReservation reservation = new TransTableReservation(DB.Counters.GetNextTransItemID(),
					DB.Till.ID,
					CurrentOperator,
					DB.Till.ID,transaRRT.Table,tableDescription);
				reservation.ExplicitReservation = true;
				transaRRT.Table.AddItem(this, reservation);

				this.DBM.Suspensions.SuspendTableRetry(transaRRT, true, 3);
				JM.JournalTime(this, Translation.Trl.TS("Table reservation suspended: {0}/{1}/{2}",transaRRT.Table.Table.Code,transaRRT.Table.Hall.Code,transaRRT.Table.Data.BillNum));	
			}

			// Handles an already explicit reservation that has no description yet. A non-empty new
			// description fills it in and the table is saved again; an existing description is
			// never overwritten.
			if (transaRRT.Table.GetFirstItemOf<TransTableReservation>() != null 
				&& transaRRT.Table.GetFirstItemOf<TransTableReservation>().ExplicitReservation 
				&& string.IsNullOrEmpty(transaRRT.Table.GetFirstItemOf<TransTableReservation>().TemporaryDescription)
				&& (!string.IsNullOrEmpty(tableDescription)
				    ))
			{
				var existingReservation = transaRRT.Table.GetFirstItemOf<TransTableReservation>();
				existingReservation.TemporaryDescription = tableDescription;
				lock (DBM.Suspensions.ExtendedTableInformationFromDictionary)
				{
					this.DBM.Suspensions.SuspendTableRetry(transaRRT, true, 3);
				}
			}
			CoordinEvent(BLogicEvents.SuspendedTablesChanged,true);
	    }
		
		#region crash recovery

		/// <summary>
		/// The marker file is created here, deleted by DeleteStartupCheckFile and tested by
		/// StartupCheckFileExists, all at the same path under FilesPath.
		/// </summary>
		public void CreateStartupCheckFile()
		{
			System.IO.File.Create(String.Format(FilesPath + @"strt.tmp")).Dispose();
		}

		public void DeleteStartupCheckFile()
		{
			String fileName = String.Format(FilesPath + @"strt.tmp");
			FileHelper.DeleteWithRetry(MSG, fileName, nameof(DeleteStartupCheckFile));
		}

		public bool StartupCheckFileExists() 
		{
			return System.IO.File.Exists(String.Format(FilesPath + @"strt.tmp"));
		}

		private bool DumpDrawerCountExists(DbOperator currentOperator)
		{
            return System.IO.File.Exists(GetDumpDrawerCountFileName(false, currentOperator));
		}

        /// <summary>
        /// Chooses the dump path inside TemporaryObjectsDir, using operator 0 when there is no
        /// operator. An initial count always goes to a per-operator file ending in _1. Otherwise
        /// the shared Op_0_DumpDrawerCount_0.xml is used when the primary shift closes ByOperator,
        /// or when it closes ByTillOperator with a ByOperator secondary shift. Every other case
        /// uses a per-operator _0 file. Example: operator 7 with a ByTillOperator primary and
        /// ByOperator secondary gets the shared Op_0 file.
        /// </summary>
        private string GetDumpDrawerCountFileName(bool initialDrawerCount, DbOperator currentOperator)
        {
            string dumpDrawerCountFileName;

            if (initialDrawerCount)
            {
                dumpDrawerCountFileName = this.DBM.TemporaryObjectsDir + @"Op_" + (currentOperator != null ? currentOperator.ID : 0) + "_DumpDrawerCount_1.xml";
            }
            else if (DB.Shop.PrimaryShiftType == DbShift.ClosingType.ByOperator ||
                     (DB.Shop.PrimaryShiftType == DbShift.ClosingType.ByOperator &&
                      (DB.Shop.SecondaryShiftType == DbShift.ClosingType.ByOperator ||
                       DB.Shop.SecondaryShiftType == DbShift.ClosingType.ByOperator)) ||
                     (DB.Shop.PrimaryShiftType == DbShift.ClosingType.ByTillOperator &&
                      (DB.Shop.SecondaryShiftType == DbShift.ClosingType.ByOperator ||
                       DB.Shop.SecondaryShiftType == DbShift.ClosingType.ByOperator)))

            {
                dumpDrawerCountFileName = this.DBM.TemporaryObjectsDir + @"Op_0_DumpDrawerCount_0.xml";
            }
            else
            {
                dumpDrawerCountFileName = this.DBM.TemporaryObjectsDir + @"Op_" + (currentOperator != null ? currentOperator.ID : 0) + "_DumpDrawerCount_0.xml";
            }

            return dumpDrawerCountFileName;
        }

        /// <summary>
        /// A null argument deletes the current dump synchronously and waits for the lock. A
        /// non-null argument queues a background write of the value returned by Duplicate, so the
        /// caller's object can keep changing while the write runs.
        /// </summary>
        public void DumpDrawerCount(DrawerContentsParameters parameters)
		{

			if(parameters == null)
			{
				lock(dumpSyncObject)
				{
					System.IO.File.Delete(GetDumpDrawerCountFileName(false, CurrentOperator));
				}
			}
			else 
			{
                // With no operator the file name cannot be chosen per operator, so nothing is
                // written.
                if (CurrentOperator is null)
                {
                    return;
                }

				// TryEnter does not block. If a dump holds the lock, this snapshot is dropped and
				// only traced, which keeps the caller from waiting on a file write.
				if(Monitor.TryEnter(dumpSyncObject))
				{
					try
					{
						DrawerContentsParameters pms = parameters.Duplicate();

						ThreadPool.QueueUserWorkItem(DumpDrawerCountBackground, pms);
					}
					finally
					{
						Monitor.Exit(dumpSyncObject);
					}
				}
				else
				{
					Trace.Trc("Dump current transaction skipped");
				}
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. Taking the lock serializes file writes with deletes and
		/// other dumps. The file name uses CurrentOperator at the moment of writing, not the
		/// operator at the time the dump was queued.
		/// </summary>
		private void DumpDrawerCountBackground(object objDrawerCount)
		{
			if(objDrawerCount == null)
			{
				return;
			}

			lock(dumpSyncObject)
			{
				DrawerContentsParameters parameters = (DrawerContentsParameters) objDrawerCount;
                
				var currentPriority = Thread.CurrentThread.Priority;
				// The priority is lowered only while serializing and is restored in finally,
				// because the pool thread is reused for other work afterwards.
				Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;
				try
				{
					DB.SerializeDrawerCountToFile(parameters, GetDumpDrawerCountFileName(parameters.IsInitDrawerCount,CurrentOperator));
				}
				catch(Exception ex) 
				{
					Trace.LogException(ex, "This exception is for information only", false);
				}
				finally
				{
					Thread.CurrentThread.Priority = currentPriority;
				}
			}
		}

		/// <summary>
		/// Returns false, with parameters left null, when the file is missing or deserialization
		/// yields null. Unlike the dump methods, it does not take dumpSyncObject.
		/// </summary>
		private bool RestoreDumpDrawerCount(out DrawerContentsParameters parameters, bool initialDrawercount, DbOperator currentOperator)
		{
			parameters = null;
			
			string fileName = GetDumpDrawerCountFileName(initialDrawercount, currentOperator);
			if(!System.IO.File.Exists(fileName))
			{
				return false;
			}

			parameters = DB.DeserializeDrawerCountFromFile(fileName);
			if(parameters == null)
			{
				return false;
			}

			return true;
		}

        public void CleanDumpDrawerCount(bool initialDrawercount, DbOperator currentOperator)
        {
            lock (dumpSyncObject)
            {
                FileHelper.DeleteWithRetry(MSG, GetDumpDrawerCountFileName(initialDrawercount, currentOperator), nameof(CleanDumpDrawerCount));
            }
        }

        /// <summary>
        /// One transaction dump file per operator, or Op_0 when no operator is logged in;
        /// CleanOthersDumpTransactions relies on this naming.
        /// </summary>
        private string GetDumpTransactionFileName()
        {
            int currentOperatorID = 0;

            if(CurrentOperator != null)
            {
                currentOperatorID = CurrentOperator.ID;
            }

            return this.DBM.TemporaryObjectsDir + @"Op_" + currentOperatorID + "_DumpTransaction.xml";
        }

        public void DumpCurrentTransaction()
        {
            DumpTransaction(CurrentTransaction);
        }

        /// <summary>
        /// A null transaction, or one without sale items, deletes the dump so that recovery finds
        /// nothing to restore. A transaction with sale items is dumped only when an operator is
        /// logged in.
        /// </summary>
        public void DumpTransaction(Transaction transaction)
        {
            if (transaction is null || !transaction.GetHasSaleItemsDefined(this))
            {
                lock (dumpSyncObject)
                {
                    System.IO.File.Delete(GetDumpTransactionFileName());
                }
            }
            else
            {
                if (CurrentOperator != null)
                {
                    // The copy is taken on the caller's thread while the lock is held, so the
                    // background write never reads a transaction that is still being edited. The
                    // timing trace measures only the copy.
                    if (Monitor.TryEnter(dumpSyncObject))
                    {
                        try
                        {
                            var stopWatch = Stopwatch.StartNew();
                            var transactionCopy =
                                (Transaction)transaction.GetACopy(this, true, false, true);
                            Trace.TrcFull("Transaction, {0} items copied in {1} ms", transactionCopy.SubItemsCount, stopWatch.ElapsedMilliseconds);

                            ThreadPool.QueueUserWorkItem(DumpTransactionBackground, transactionCopy
                                );
                        }
                        finally
                        {
                            Monitor.Exit(dumpSyncObject);
                        }
                    }
                    else
                    {
                        Trace.Trc("Dump current transaction skipped");
                    }
                }
            }
        }

		/// <summary>
		/// Serializes the copy under the same lock and priority handling as the drawer-count dump.
		/// A null argument does nothing, and serialization errors are only logged.
		/// </summary>
		private void DumpTransactionBackground(object objTransaction)
		{
			lock(dumpSyncObject)
			{
				if(objTransaction != null)
				{
					var transaction = (Transaction) objTransaction;
					var currentPriority = Thread.CurrentThread.Priority;
					Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;

					try
					{
						var stopWatch = Stopwatch.StartNew();
						DB.SerializeTransactionToFile(transaction, GetDumpTransactionFileName());
						Trace.TrcFull("Transaction of {0} items dumped in {1} ms", transaction.SubItemsCount, stopWatch.ElapsedMilliseconds);
					}
					catch(Exception ex) 
					{
						Trace.LogException(ex, "This exception is for information only", false);
					}
					finally
					{
						Thread.CurrentThread.Priority = currentPriority;
					}
				}
			}
		}

		/// <summary>
		/// Returns an Info-level error result when the file is missing, cannot be deserialized,
		/// conflicts with the live suspension state, or is vetoed by the plug-in hook. On success,
		/// the counter has been moved past every restored item ID.
		/// </summary>
		private IResult<Transaction> RestoreDumpTransaction()
		{
			string fileName = GetDumpTransactionFileName();

			if(!System.IO.File.Exists(fileName))
			{
				return new ErrorResult<Transaction>(string.Format("Unable to restore dumped transaction. File '{0}' not exist.",fileName),MessageTypes.Info,false);
			}

			Transaction t = DB.DeserializeTransactionFromFile(fileName);
			if(t == null)
			{
				return new ErrorResult<Transaction>(string.Format("Unable to deserialized transaction from '{0}'.", fileName),MessageTypes.Info,false);
			}

			t.AfterDeserialization(this, true);

			// A transaction tied to a table is checked against the stored suspension, because the
			// table may have been closed or deleted since the dump was written.
			if(t.Table!=null)
			{
				bool bRet = this.DBM.Suspensions.GetSuspendedTable(t.Table.Data.TableID, t.Table.Data.BillNum, true, out var dbSuspTable);
				// A mobile device discards the dump when the server lookup fails or the table no
				// longer exists there.
				if (NodeType == MSPNodeType.MobileDevice)
				{
					if (!bRet)
					{
						Trace.Trc("Error retrieving table transaction from server till while loading dump transaction");
						t = null;
					}
					else if (dbSuspTable is null)
					{
						Trace.Trc("The table is no more present on the server while loading dump transaction");
						t = null;
					}
				}
                else
                {
                    // Elsewhere, a failed lookup keeps the dump. A missing suspension discards it
                    // only when an amount is still due, so a fully paid transaction with a zero
                    // amount is kept. A table awaiting closing confirmation, or marked deleted, is
                    // also discarded.
                    if (bRet)
                    {
                        if (dbSuspTable is null)
                        {
                            if (t.AmountToPay() != 0)
                            {
                                Trace.Trc("Restored transaction amount to pay is {0}, transaction cannot be restored", t.AmountToPay());
                                MsgWarning(Translation.Trl.T("The transaction resumed was already closed by somebody else.\nRecovery aborted."), int.MaxValue);
                                t = null;
                            }
                        }
                        else if (dbSuspTable.ConfirmClosing)
                        {
                            Trace.Trc("Table on restored transaction needs closing confirm, transaction cannot be restored");
                            MsgWarning(Translation.Trl.T("The transaction resumed was already closed by somebody else.\nRecovery aborted."), int.MaxValue);
                            t = null;

                        }
                        else if (DBM.Suspensions.IsTableDeleted(t.Table.Data.GUID))
                        {
                            Trace.Trc("Table on restored transaction is deleted, transaction cannot be restored");
                            MsgWarning(Translation.Trl.T("The transaction resumed was already closed by somebody else.\nRecovery aborted."), int.MaxValue);
                            t = null;

                        }
                    }
                }
			}


			if(t == null)
			{
				return new ErrorResult<Transaction>(string.Format("Suspensions process, reset the Transaction dumped from file '{0}'.",fileName),MessageTypes.Info,false);
			}

            bool cancel = false;
            PM.BeforeRestoreDumpedTransaction(t, ref cancel);

            if (!cancel)
            {
                // Finds the highest ItemID over the transaction and all its items, searched
                // recursively, as the value the counter must pass.
                int maxTransItemID = t.ItemID;
                foreach (TransItem ti in t.GetTransactionItems<TransItem>(true))
                {
                    if (ti.ItemID > maxTransItemID)
                    {
                        maxTransItemID = ti.ItemID;
                    }
                }

                // Draws IDs until one exceeds the restored maximum, so new items cannot reuse a
                // restored ID. Example: with a maximum of 1200 and a counter at 1150, draws
                // continue until 1201 is returned, tracing at 1500-style multiples of 500 along
                // the way.
                var tmpNextTransItemID = DB.Counters.GetNextTransItemID();
                while (tmpNextTransItemID <= maxTransItemID)
                {
                    tmpNextTransItemID = DB.Counters.GetNextTransItemID();
                    if (tmpNextTransItemID % 500 == 0)
                    {
                        Trace.Trc("Restoring ItemID Counter: Current {0} - Target {1} ", tmpNextTransItemID, maxTransItemID);
                    }
                }

                return new SuccessResult<Transaction>(t,string.Format("Transaction dumped in '{0}' is successfully restored.", fileName),true);
            }
			return new ErrorResult<Transaction>("No transactions were restore.",MessageTypes.Info,false);
		}

		private bool IsDumpTransactionToBeDeserialized()
		{
			return System.IO.File.Exists(GetDumpTransactionFileName());
		}

		public void CleanDumpTransaction()
		{
			lock(dumpSyncObject)
			{
				string fileName = GetDumpTransactionFileName();
				FileHelper.DeleteWithRetry(MSG, fileName, nameof(CleanDumpTransaction));
			}
		}

		/// <summary>
		/// Deletes every Op_*_DumpTransaction.xml in TemporaryObjectsDir except the current
		/// operator's, using a plain string comparison of full paths.
		/// </summary>
		public void CleanOthersDumpTransactions()
		{
			int currentOperatorID = 0;

			if(CurrentOperator != null)
			{
				currentOperatorID = CurrentOperator.ID;
			}

			string mask = @"Op_{0}_DumpTransaction.xml";
			string currentFile =  this.DBM.TemporaryObjectsDir + string.Format(mask, currentOperatorID);
			
			foreach(string file in System.IO.Directory.GetFiles(this.DBM.TemporaryObjectsDir, string.Format(mask, "*")))
			{
				if(file != currentFile)
				{
					FileHelper.DeleteWithRetry(MSG, file, nameof(CleanOthersDumpTransactions));
					// Only the file name after the last directory separator is logged.
					Trace.Trc("The dump transaction file '{0}' will be cleaned, because not belongs to the current operator.",file.Substring(file.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1));
				}
			}
		}

		private List<TransItem> GetSubItems(TransItem item)
		{

			var ret = new List<TransItem>();
			for(int i = 0; i < item.SubItemsCount; i++)
			{
				ret.Add(item[i]);
			}
			return ret;
		}

		private bool CheckSameSubitems(TransItem item1, TransItem item2)
		{
			return SelectAndCheckSameItems(item1, item2, ItemsSetSelectLogics.SubItems);
		}

		/// <summary>
		/// Resolves each dependant ID through the owning transaction. A missing item throws instead
		/// of being skipped, because skipping it would make the count check in CompareItems
		/// meaningless.
		/// </summary>
		private List<TransItem> GetDependantItems(TransItem item)
		{

			var ret = new List<TransItem>();
			for(int i = 0; i < item.DependantItems.Count; i++)
			{
				TransItem dependantItem = item.OwnerTransaction.GetItem(item.DependantItems[i]);
				if(dependantItem == null)
				{
					throw new Exception(string.Format(Translation.Trl.T("Could not select dependant item {0} from transaction {1}"),item.DependantItems[i],item.OwnerTransaction.ID));
				}
				ret.Add(dependantItem);
			}
			return ret;
		}

		private bool CheckSameDependantItems(TransItem item1, TransItem item2)
		{
			return SelectAndCheckSameItems(item1, item2, ItemsSetSelectLogics.DependantItems);
		}

		private bool SelectAndCheckSameItems(TransItem item1, TransItem item2, ItemsSetSelectLogics selectionMethod)
		{
			return SelectAndCheckSameItems(item1, item2, selectionMethod, new List<long>());
		}

		private bool SelectAndCheckSameItems(TransItem item1, TransItem item2, ItemsSetSelectLogics selectionMethod, List<long> alreadyTestedItems)
		{
			return CompareItems(this, item1, item2, selectionMethod, alreadyTestedItems) == TransItemCompliance.Ok;
		}


		/// <summary>
		/// Recursive compliance check. Both items must have the same number of selected children,
		/// and every child must be an article or article comment with matching Deleted flags. After
		/// sorting, children are compared in pairs and then recursed into. alreadyTestedItems stops
		/// repeated visits, so an item seen before yields Ok straight away.
		/// </summary>
		private TransItemCompliance CompareItems(BLogic bl, TransItem item1, TransItem item2, ItemsSetSelectLogics selectionMethod, List<long> alreadyTestedItems, bool checkSameItems=true)
		{
			var rt = TransItemCompliance.Ok;
			if(!alreadyTestedItems.Contains(item1.ID))
			{
				alreadyTestedItems.Add(item1.ID);

				// Temporany hack for compability with training that needed to merge aditions.
				// No problem if they go in the destination table. Problems coud come if other items are after them
				// and don't move on the new table.
				if(item1.ItemType == TransItem.ItemTypes.TransArticle && item2.ItemType == TransItem.ItemTypes.TransArticle)
				{
					var article1 = (TransArticle) item1;
					var article2 = (TransArticle) item2;
					if(article1.Data.IsAddition && article2.Data.IsAddition)
					{
						// Two addition articles with different unit prices or units of measure are
						// never treated as comparable.
						if(article1.GetUnitPrice(this) != article2.GetUnitPrice(this) || article1.UOM != article2.UOM)
						{
							return TransItemCompliance.NotComparableItems;
						}
					}
				}

				List<TransItem> list1 = null;
				List<TransItem> list2 = null;
				switch(selectionMethod)
				{
					case ItemsSetSelectLogics.SubItems:
						list1 = GetSubItems(item1);
						list2 = GetSubItems(item2);
						break;
					case ItemsSetSelectLogics.DependantItems:
						list1 = GetDependantItems(item1);
						list2 = GetDependantItems(item2);
						break;
					default:
						throw new Exception("Items selection method not supported!");
				}

				if(list1.Count != list2.Count)
				{
					return TransItemCompliance.MismatchingItems;
				}

				var checkItems1 = new List<JoinCheckSubitem>();
				var checkItems2 = new List<JoinCheckSubitem>();
				for(var i = 0; i < list1.Count; i++)
				{
					if(list1[i].ItemType != TransItem.ItemTypes.TransArticle && list1[i].ItemType != TransItem.ItemTypes.TransArticleComment)
					{
						return TransItemCompliance.NotComparableItems;
					}
					if(list2[i].ItemType != TransItem.ItemTypes.TransArticle && list2[i].ItemType != TransItem.ItemTypes.TransArticleComment)
					{
						return TransItemCompliance.NotComparableItems;
					}

					if(list1[i] is TransArticle priceable1 && list2[i] is TransArticle priceable2)
					{   
						if (priceable1.Deleted != priceable2.Deleted) {
							return TransItemCompliance.NotComparableItems;
						}
					}
					checkItems1.Add(new JoinCheckSubitem(list1[i]));

					checkItems2.Add(new JoinCheckSubitem(list2[i]));
				}

				// Both lists are sorted through JoinCheckSubitem, so children are paired by that
				// ordering rather than by their original position.
				checkItems1.Sort();

				checkItems2.Sort();

				rt = TransItemCompliance.Ok;
				for(var i = 0; i < checkItems1.Count && rt == TransItemCompliance.Ok ; i++)
				{
					// checkSameItems selects strict IsLogicallyEqual, which maps any difference to
					// NotComparableItems. When false, IsJoinCompliant's own result is kept. The
					// loop stops at the first pair that is not Ok.
					rt = checkSameItems ? (checkItems1[i].CheckTransItem.IsLogicallyEqual(bl, checkItems2[i].CheckTransItem) ? TransItemCompliance.Ok : TransItemCompliance.NotComparableItems) : checkItems1[i].CheckTransItem.IsJoinCompliant(bl, checkItems2[i].CheckTransItem);
					if(rt == TransItemCompliance.Ok)
					{
						rt = CompareItems(this, checkItems1[i].CheckTransItem, checkItems2[i].CheckTransItem, selectionMethod, alreadyTestedItems, checkSameItems);
					}
				}
			}
			return rt;
		}

		#endregion

	}
}
