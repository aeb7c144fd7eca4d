using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Messaging;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Persist.Base.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using QUAVORIX.Core.DataClasses;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Entries are keyed "Main" for the working copy, by number strings from
    /// CreateDestinationTransaction, by seat name from MoveSeat, or by bill number strings from
    /// LoadSuspendedTransactions. Several methods pick entries through Keys.First(), Keys.Last(),
    /// ElementAt or their position in Values.ToList(), so the enumeration order of Transactions
    /// decides which entry is treated as first, last or i-th.
    /// </summary>
    public class MultiSplitManager : IMultiSplitManager
    {
        #region Constants

        /// <summary>
        /// Prefix for the trace lines written by the split operations, so they can be found
        /// together in the log.
        /// </summary>
        public static readonly string TraceBaseMessage = "Multisplit key: ";

        #endregion

        #region Internal classes

        /// <summary>
        /// Pairs a source item with the copy created for the destination in MoveAmount, so the
        /// later price and quantity passes can change both sides together.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "This is just an internal tuple class, will never compare a SplitPair with another one.")]
        struct SplitPair
        {
            public TransItem Src;
            public TransItem Dest;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Not written to the XML dump. AfterDeserialization sets it again, and the methods here
        /// dereference it, so a loaded manager must go through AfterDeserialization before anything
        /// else.
        /// </summary>
        [NonSerialized]
        private BLogic _bl;

        /// <summary>
        /// Contains all the Transactions created by the split process
        /// </summary>
        public Dictionary<string,Transaction> Transactions { get;  }

        /// <summary>
        /// The working copy stored under the "Main" key. It starts as a copy of the bill given to
        /// InitializeSplitTransaction, and Delete replaces this property and the "Main" entry
        /// together with the rejoined transaction, so both keep pointing at the same object.
        /// </summary>
        public Transaction SourceTransaction { get; private set; }

        /// <summary>
        /// Reads and writes the entry under key "1". The null-conditional only covers a null
        /// dictionary, so the getter throws KeyNotFoundException when no entry "1" exists, for
        /// example after CreateDestinationTransaction renamed it to a seat name or
        /// GetNextDestinationTransaction removed it.
        /// </summary>
        public Transaction DestinationTransaction 
        {
            get => Transactions?["1"];
            set => Transactions["1"] = value;
        }

        /// <summary>
        /// Last item handled by SelectItem, or null when the clicked item had no movable ancestor.
        /// RemoveSelections sets it back to null, and it is not part of the XML dump.
        /// </summary>
        [NonSerialized]
        public TransItem SelectedTransItem;

        /// <summary>
        /// Second, separate copy of the bill taken at initialization. ResumeOriginalTransaction
        /// restarts from it, GetNextDestinationTransaction stamps its GUID on handed-out parts, and
        /// SaveTransactions uses its table and its articles' printed statuses.
        /// </summary>
        public Transaction OriginalTransaction { get; private set; }
        /// <summary>
        /// Key of the entry the user works on, or null. SelectTransaction toggles it,
        /// CreateTransaction and GetFirstTransactionWithoutCustomer move it to another entry, and
        /// RemoveSelections clears it.
        /// </summary>
        public string CurrentSelectedTransactionKey { get; private set; }

        /// <summary>
        /// Lifting and Preprint make GetNextDestinationTransaction return null, and Pay lets it
        /// return the selected entry first. SaveTransactions takes the mode as an int argument
        /// instead of reading this property.
        /// </summary>
        public MultiSplitModes MultiSplitMode { get; set; }

        /// <summary>
        /// Set to false by the constructor and to true when GetNextDestinationTransaction returns
        /// the selected entry in Pay mode.
        /// </summary>
        public bool ChooseNextTransactionToPay {get; set;}

        /// <summary>
        /// Net-of-tax sum over all entries from GetAllTransactionsTotal, taken right after the
        /// destinations are set up. BreakupMenu recomputes it because turning a menu into articles
        /// changes item prices.
        /// </summary>
        public decimal OriginalTransactionTotal { get; private set; }

		/// <summary>
		/// While true, GetNextDestinationTransaction hands out entries from the first key instead
		/// of the last and counts them. Divide also stores the part count and creates missing
		/// entries without asking.
		/// </summary>
		public bool DivideIntoInProgress { get; set; }

		/// <summary>
		/// Cleared by GetNextDestinationTransaction as soon as it hands out any entry other than
		/// "Main" during a divide.
		/// </summary>
		public bool DivideIntoCanRollback { get; set; }

		/// <summary>
		/// True after a completed Fractionate, Divide, MoveAmount or MoveItems;
		/// ResumeOriginalTransaction resets it to false.
		/// </summary>
		public bool StatusChanged { get; private set; }

		/// <summary>
		/// Number of entries with sale items that GetNextDestinationTransaction has returned while
		/// DivideIntoInProgress was set.
		/// </summary>
		public int DivideIntoSplitNum { get; private set; }

		/// <summary>
		/// Part count of the last Divide that ran while DivideIntoInProgress was set.
		/// </summary>
		public int DivideIntoNumOfParts { get; private set; }

		/// <summary>
		/// ChooseCorrectTable and MoveTableBill each stop InitializeSplitTransaction from loading
		/// the table's other suspended bills, so only Main and a new entry "1" are used.
		/// </summary>
		public bool ChooseCorrectTable { get; set; }

        public bool MoveTableBill { get; set; }

		/// <summary>
		/// Table data of entries that Delete or MoveItems removed. SaveTransactions clears those
		/// suspended bills, for the ones with a GUID, and empties the list before saving the rest.
		/// </summary>
		private readonly List<DbSuspendedTable> _toRemoveSuspendTransactions = new List<DbSuspendedTable>();

        /// <summary>
        /// Set by MoveAmount on each destination copy and holds the ID of the source item it was
        /// split from.
        /// </summary>
        public const string FldPartialSplitParentId = "partial-split-parent-id";
        public const string FldMoveItemOriginalItemId = "multisplit-moveitem-original-itemid";
        /// <summary>
        /// Per-transaction custom field holding the select-all toggle. MoveItems treats a true
        /// value on the source as a request to move items whole.
        /// </summary>
        private const string FldIsSelectAll = "is-select-all";
        /// <summary>
        /// These three fields are filled by SetOriginalPriceAndQuantityToCustomField. BreakupMenu
        /// compares a menu's current quantity with the recorded one to detect a menu that was
        /// already divided or fractionated.
        /// </summary>
        private const string FldOriginalUnitPrice = "original-unit-price";
        private const string FldOriginalMenuPrice = "original-menu-price";
        private const string FldOriginalQty = "original-quantity";
        /// <summary>
        /// Holds an article's ExcludedFromPromotions value from before BreakupMenu forced it to
        /// true, so SaveTransactions can put the old value back.
        /// </summary>
        private const string FldPrevExcludedFromPromotionValue = "multisplit-prev-excluded-from-promotions-value";
        /// <summary>
        /// Marks divided parts placed by RedistributeDividedItems so CalculateNewIndex can compute
        /// the first entry's total over split parts only. Divide and MoveAmount delete it from
        /// Main's items afterwards.
        /// </summary>
        private const string FldSplitted = "splitted";
        /// <summary>
        /// Marks articles and menus that already cost zero when the split started. RemoveZeroItems
        /// keeps these while it removes items that reached zero during MoveAmount.
        /// </summary>
        private const string FldZeroAmount = "ms-fld-zero-amount";
        /// <summary>
        /// Set on Main when CreateDestinationTransaction or Fractionate takes a guest from it for a
        /// new destination. ResumeOriginalTransaction looks for it in the snapshot to give that
        /// guest back.
        /// </summary>
        private const string FldGuestsMoved = "ms-guests-moved";

        /// <summary>
        /// While true, RefreshTransactionListBox enables promotion calculation but skips
        /// CalculatePromotions. Divide sets it around guest redistribution and entry creation and
        /// resets it in a finally block.
        /// </summary>
        private bool _inihibitPromotionCalculation;
        public string FldOriginalQuantity => FldOriginalQty;

        /// <summary>
        /// Deep copies of every entry, taken after a successful InitializeSplitTransaction and read
        /// by ResumeOriginalTransaction. It stays unset while no initialization has succeeded.
        /// </summary>
        private Dictionary<string, Transaction> _originalTransactions;
        /// <summary>
        /// Unit price of the cover article found on Main at initialization, or 0 when there is
        /// none. MoveAmount multiplies it by the destination's guest count.
        /// </summary>
        private decimal _coverArticleUnitPrice;
        public decimal QuantityRoundFactor => _bl.CentFactor;

        /// <summary>
        /// Source and destination of the complex-menu split, set by InitializeComplexMenuSplit.
        /// </summary>
        private Transaction _sourceTransaction;
        private Transaction _destinationTransaction;
        /// <summary>
        /// Maps a menu item's Data.ID to the source articles moved to the destination menu under
        /// that menu item; ConfirmComplexMenuSplit consumes the entries.
        /// </summary>
        private Dictionary<int, List<TransArticle>> _destinationMenuMapping;

        #endregion

        #region Constructors
        /// <summary>
        /// Starts with an empty Transactions dictionary. InitializeSplitTransaction must run before
        /// the split operations, because they read SourceTransaction and the "Main" entry.
        /// </summary>
        public MultiSplitManager(BLogic bLogic, MultiSplitModes multiSplitMode = MultiSplitModes.Unknown)
        {
            _bl = bLogic;
            Transactions = new Dictionary<string,Transaction>();
            ChooseNextTransactionToPay = false;
            this.MultiSplitMode = multiSplitMode;
        }
        /// <summary>
        /// Used when the manager is read back from its XML dump. _bl and the dictionary stay unset
        /// here, and AfterDeserialization supplies the business logic object.
        /// </summary>
        public MultiSplitManager() { }

        #endregion

        #region Private methods
        /// <summary>
        /// Stores reference values as custom fields: unit price and quantity of units for the
        /// articles GetItems returns, total price and quantity for each menu, and unit price and
        /// quantity for the articles inside each menu's items. Running it again overwrites earlier
        /// values, which BreakupMenu and ConfirmComplexMenuSplit rely on after they change items.
        /// </summary>
        private void SetOriginalPriceAndQuantityToCustomField(Transaction transaction)
        {
            foreach (TransArticle art in transaction.GetItems(TransItem.ItemTypes.TransArticle, false))
            {
                art.SetCustomField(FldOriginalUnitPrice, art.GetUnitPrice(_bl));
                art.SetCustomField(FldOriginalQty, art.GetQuantityOfUnits(_bl));
            }

            foreach (TransMenu menu in transaction.GetItems(TransItem.ItemTypes.TransMenu, false))
            {
                menu.SetCustomField(FldOriginalMenuPrice, menu.GetTotalPrice(_bl));
                menu.SetCustomField(FldOriginalQty, menu.GetQuantity(_bl));
                foreach (TransMenuItem menuItem in menu.GetItems(TransItem.ItemTypes.TransMenuItem, false))
                {
                    foreach (TransArticle art in menuItem.GetItems(TransItem.ItemTypes.TransArticle, false))
                    {
                        art.SetCustomField(FldOriginalUnitPrice, art.GetUnitPrice(_bl));
                        art.SetCustomField(FldOriginalQty, art.GetQuantityOfUnits(_bl));
                    }
                }
            }
        }

        /// <summary>
        /// Adds up each entry's rounded total minus its tax total, where no tax counts as 0. For
        /// example, entries of 30 with 3 tax and 20 with none give 47.
        /// </summary>
        private decimal GetAllTransactionsTotal()
        {
            decimal total = 0;
            foreach (Transaction t in Transactions.Values)
            {
                total += GetTransactionTotal(t) - t.TaxTotal.GetValueOrDefault();
            }

            return total;
        }

        /// <summary>
        /// Computes the total on a deep copy, so the live transaction's promotions and discounts
        /// are not touched.
        /// </summary>
        private decimal GetTransactionTotal(Transaction transaction)
        {
            Transaction transactionCopy = (Transaction)transaction.GetACopy(_bl, true, false, true);

            if (transactionCopy.CalculateAllPromotions)
            {
                _bl.PRM.CalculatePromotions(transactionCopy);
            }
            else
            {
                transactionCopy.SetCalculateAllPromotions(_bl, true); // Needed in order to calculate promotions when Calculate Transaction Total is called
            }

            // Once promotions are applied, further promotion runs are blocked and the complex-menu
            // promotions are reset before the discounts are removed.
            transactionCopy.InhibitAllPromotions = true;
            transactionCopy.ResetPromotions(_bl, DbMenu.DeconstructionContext.ComplexMenu);

            // Walks backwards so that deleting a discount does not shift the indices still to be
            // visited.
            for (int i = transactionCopy.SubItemsCount - 1; i >= 0; i--)
            {
                if (transactionCopy[i] is TransDiscount)
                {
                    transactionCopy.DeleteItemAt(_bl, i, false); // Needed in order to calculate the promotions correctly
                }
            }

            // Rounded to the system round factor in Round mode, the same rounding for every entry
            // summed by GetAllTransactionsTotal.
            return Util.Round(transactionCopy.CalculateTransTotal(_bl), _bl.DB.SystemParameters.RoundFactor, Util.RoundingMethod.Round);
        }
        #endregion

        #region MultiSplitManager interface
        /// <summary>
        /// Create the transaction that will be used as source in the split process.
        /// </summary>
        /// <param name="mainTransaction">Transaction from which it's getting the split process started</param>
        /// <returns>True if the transaction is created successfully, false otherwhise </returns>
        public bool InitializeSplitTransaction(Transaction mainTransaction)
        {
            // Two independent copies: Source becomes the editable "Main" entry, and Original keeps
            // the state the split started from.
            SourceTransaction = (Transaction)mainTransaction.GetACopy(_bl, true, false, true);
            OriginalTransaction = (Transaction)mainTransaction.GetACopy(_bl, true, false, true);
            _coverArticleUnitPrice = ServiceManager.GetCoverArticle(SourceTransaction)?.GetUnitPrice(_bl) ?? 0m;
            // Clearing first lets ResumeOriginalTransaction call this method again. Adding Main
            // before anything else keeps it as the first key.
            Transactions.Clear();
            Transactions.Add("Main", SourceTransaction);
            
            // Only a table bill loads its table's other suspended bills as extra entries. When
            // either flag is set or the bill has no table this step is skipped, and a failed load
            // returns false before any destination is created.
            if (!ChooseCorrectTable && !MoveTableBill && mainTransaction.Table != null && !LoadSuspendedTransactions(mainTransaction.Table, mainTransaction.Table.Data.BillNum))
            {
                _bl.MsgInfo(Trl.T("The transaction is not assigned to a table, unable to process this function."));
                return false;
            }

            // Any old zero-amount marker is removed first, so a repeated initialization marks
            // exactly the articles and menus that cost zero now.
            foreach (TransArticle art in SourceTransaction.GetTransactionItems<TransArticle>())
            {
                if (art.GetCustomField(FldZeroAmount) != null)
                {
                    art.DeleteCustomField(FldZeroAmount);
                }
                if (art.GetTotalPrice(_bl) == 0)
                {
                    art.SetCustomField(FldZeroAmount, true);
                }
            }

            foreach (TransMenu menu in SourceTransaction.GetTransactionItems<TransMenu>())
            {
                if (menu.GetCustomField(FldZeroAmount) != null)
                {
                    menu.DeleteCustomField(FldZeroAmount);
                }
                if (menu.GetTotalPrice(_bl) == 0)
                {
                    menu.SetCustomField(FldZeroAmount, true);
                }
            }

            // A count of 1 means only Main exists and no other suspended bill was loaded, so a new
            // empty entry is forced. Transactions.Count is still 1 inside that call, so this first
            // destination starts without a guest.
            if (Transactions.Count <= 1)
            {
                CreateDestinationTransaction("", forceCreateNewTransaction: true);
            }

            // Taken after the extra bills and the new destination exist, so it covers every entry.
            OriginalTransactionTotal = GetAllTransactionsTotal();

            foreach (Transaction transaction in Transactions.Values)
            {
                // Reference prices are recorded for every entry, including the loaded bills.
                SetOriginalPriceAndQuantityToCustomField(transaction);
            }

            bool error = false;
            CurrentSelectedTransactionKey = null;
            RemoveIsSelectAllFromTransactions();

            List<Transaction> transactions = new List<Transaction>(Transactions.Values.ToList());
            // The hook can veto through the ref flag. Source, Original and the dictionary have
            // already been replaced at this point; only the snapshot below depends on success.
            _bl.PM.BeforeSplitTransaction(transactions, ref error);
            
            if (!error)
            {
                _bl.SupplementsManager.AfterSplitTransaction(transactions);
                // Deep copies of every entry, read back by ResumeOriginalTransaction.
                _originalTransactions = Transactions.ToDictionary(entry => entry.Key, entry => (Transaction)entry.Value.GetACopy(_bl, true, false, true));
            }

            return !error;
        }

        /// <summary>
        /// Removes entries from the dictionary one at a time and returns the first one that has
        /// sale items; empty entries are dropped on the way. Normally the last key is taken, during
        /// a divide the first key, and in Pay mode the selected key once before falling back.
        /// Returns null in Lifting and Preprint modes, when the dictionary runs empty, or after a
        /// logged exception.
        /// </summary>
        public Transaction GetNextDestinationTransaction()
        {
            try
            {
                if (MultiSplitMode == MultiSplitModes.Lifting || MultiSplitMode == MultiSplitModes.Preprint)
                {
                    return null;
                }

                while (Transactions.Count > 0)
                {
                    string nextKey = DivideIntoInProgress ? Transactions.Keys.First() : Transactions.Keys.Last();
                    // The selected key is used once and then cleared. If it names no entry,
                    // TryGetValue fails and the next round takes the last key.
                    if (!DivideIntoInProgress && MultiSplitMode == MultiSplitModes.Pay && !string.IsNullOrEmpty(CurrentSelectedTransactionKey))
                    {
                        nextKey = CurrentSelectedTransactionKey;
                        ChooseNextTransactionToPay = true;
                        CurrentSelectedTransactionKey = null;
                    }

                    if (Transactions.TryGetValue(nextKey, out Transaction dest))
                    {
                        // Removed before the sale-items check, so an empty entry is discarded
                        // rather than returned later.
                        Transactions.Remove(nextKey);
                        if (dest.GetHasSaleItemsDefined( _bl))
                        {
                            if (DivideIntoInProgress)
                            {
                                // DivideIntoSplitNum counts handed-out parts, and each part gets
                                // the original bill's GUID. Handing out anything other than Main
                                // means the divide can no longer be rolled back.
                                DivideIntoSplitNum++;
                                dest.OriginalTransactionGUID = OriginalTransaction.GUID;
                                if (nextKey != "Main")
                                {
                                    DivideIntoCanRollback = false;
                                }
                            }

                            return dest;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }

            return null;
        }

        /// <summary>
        /// Returns the key of a destination for seatName, or null when seatName is null or no
        /// number is free. Without forcing, it first reuses any entry that has no sale items and no
        /// customer, or that holds only whole-transaction percent discounts; that entry is renamed
        /// to seatName when a different non-blank name is given. It then falls back to an existing
        /// entry with that name. Otherwise a new transaction is built from SourceTransaction and
        /// stored under seatName, or under the first free number from 1 to 999 when the name is
        /// blank or creation is forced.
        /// </summary>
        private string CreateDestinationTransaction(string seatName, bool forceCreateNewTransaction, bool addGuest = true)
        {
            if (seatName == null)
            {
                return null;
            }

            if (!forceCreateNewTransaction)
            {
                foreach (string key in Transactions.Keys)
                {
                    if ((!Transactions[key].GetHasSaleItemsDefined(_bl) && Transactions[key].Customer == null) || OnlyPercentWholeTransactionPresent(Transactions[key]))
                    {
                        if (seatName != key && !string.IsNullOrWhiteSpace(seatName))
                        {
                            Transaction t = Transactions[key];
                            Transactions.Remove(key);
                            Transactions[seatName] = t;
                            _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, key, true);
                        }

                        return key;
                    }
                }

                if (Transactions.ContainsKey(seatName))
                {
                    return seatName;
                }
            }

            // For example, with keys Main, 1 and 2 the loop stops at 3. When 1 to 999 are all
            // taken, the loop ends on 999, which exists, and the error below is shown; forcing
            // replaces any given name with a number.
            if (string.IsNullOrWhiteSpace(seatName) || forceCreateNewTransaction)
            {
                for (int i = 1; i < 1000; i++)
                {
                    seatName = i.ToString();
                    if (!Transactions.ContainsKey(seatName))
                    {
                        break;
                    }
                }
                if (Transactions.ContainsKey(seatName))
                {
                    _bl.MsgError(Trl.T("Unable to create a new seat, all seat numbers have been used."));
                    return null;
                }
            }

            // The new entry takes InitializeNewTransaction's copy of promotion settings, price
            // level, whole-bill percent discounts, course callers and table, and then gets zero
            // guests.
            Transaction newTransaction = InitializeNewTransaction(_bl, SourceTransaction);
            newTransaction.SetGuestsNum(_bl,0);
            // A guest moves from Main only when Main has more than one, so Main keeps at least
            // one. The count is checked before the new entry is stored, so when only Main is
            // present no guest moves.
            if (addGuest && Transactions.Count > 1 && newTransaction.GuestsNum == 0 && SourceTransaction.GuestsNum > 1)
            {
                newTransaction.SetGuestsNum(_bl, newTransaction.GuestsNum + 1);
                SourceTransaction.SetGuestsNum(_bl, SourceTransaction.GuestsNum - 1);
                SourceTransaction.SetCustomField(FldGuestsMoved, true);
                SourceTransaction.CalculateTransTotal(_bl);
            }
            // The new bill takes Main's bookkeeping date, and also the forced VAT settings when
            // Main carries a VAT recalculation.
            newTransaction.BookkeepingDate = SourceTransaction.BookkeepingDate;
            newTransaction.CalculateTransTotal(_bl);
            Transactions[seatName] = newTransaction;
            if (SourceTransaction.RecalcOriginalVATIndex != 0)
            {
                newTransaction.RecalcOriginalVATIndex = SourceTransaction.RecalcOriginalVATIndex;
                newTransaction.ForcedVATID = SourceTransaction.ForcedVATID;
            }
            _bl.PM.AfterMultiSplitCreateTransaction(newTransaction);

            return seatName;
        }

        /// <summary>
        /// Builds an empty transaction for the current operator and till and copies over, from the
        /// given transaction: the promotion setting, price level, each non-promotion
        /// whole-transaction percent discount, each split-duplicable manual promotion, each course
        /// caller, the table and the last hall ID. No sale items are copied.
        /// </summary>
        public static Transaction InitializeNewTransaction(BLogic bl, Transaction transaction)
        {
            Transaction newTransaction = new Transaction(bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID,
               bl.CurrentOperator, bl.DB.Till.ID, bl);
            newTransaction.SetCalculateAllPromotions(bl, transaction.CalculateAllPromotions);
            newTransaction.SetPricelevel(bl, transaction.Pricelevel);
            TransTable tableToMove = null;
            if (transaction.Table != null)
            {
                // The table is copied first but added last, through AddItem rather than
                // AddItemNoCheck, with its GUID cleared so the copy does not carry the source
                // table's GUID.
                tableToMove = (TransTable)transaction.Table.GetACopy(bl);
            }
            
            foreach (TransDiscount discount in transaction.GetTransactionItems<TransDiscount>())
            {
                if (discount.Data.AppliedOn == DbDiscount.ApplicationType.WholeTransaction && discount.Data.Type == DbDiscount.DiscountType.PercentDiscount 
                    && discount.Entered != TransItem.EnterMode.Promotion)
                {
                    newTransaction.AddItemNoCheck(bl, discount.GetACopy(bl, false, false));
                }
            }
            
            foreach(TransManualPromotion manualPromotion in transaction.GetTransactionItems<TransManualPromotion>())
            {
                if(manualPromotion.IsSplitDuplicable)
                {
                    newTransaction.AddItemNoCheck(bl, manualPromotion.GetACopy(bl, false, true));
                }
            }

            foreach (TransCourseCaller courseCaller in transaction.GetTransactionItems<TransCourseCaller>())
            {
                newTransaction.AddItemNoCheck(bl, courseCaller.GetACopy(bl, false, true));
            }

            if (tableToMove != null)
            {
                tableToMove.Data.GUID = null;
                newTransaction.AddItem(bl, tableToMove);
            }

            if (transaction.GetCustomField("last-hall-id") != null)
            {
                newTransaction.SetCustomField("last-hall-id", transaction.GetCustomField("last-hall-id"));
            }
            return newTransaction;
        }

        /// <summary>
        /// True only when every subitem is a discount that applies to the whole transaction and is
        /// not an amount discount. An empty transaction passes the first check with 0 equal to 0
        /// and returns true.
        /// </summary>
        private bool OnlyPercentWholeTransactionPresent(Transaction transaction)
        {
            if (transaction.SubItemsCount == transaction.GetTransactionItems<TransDiscount>().Count)
            {
                bool onlyPercentTransaction = true;
                foreach (TransDiscount discount in transaction.GetTransactionItems<TransDiscount>())
                {
                    if (discount.Data.AppliedOn != DbDiscount.ApplicationType.WholeTransaction
                        || discount.Data.Type == DbDiscount.DiscountType.AmountDiscount
                        || discount.Data.Type == DbDiscount.DiscountType.AmountDiscount)
                    {
                        onlyPercentTransaction = false;
                        break;
                    }
                }
                return onlyPercentTransaction;
            }
            return false;
        }

        /// <summary>
        /// Toggles selection of the movable item that owns the clicked item in the currently
        /// selected entry. CurrentSelectedTransactionKey must be set, because
        /// Dictionary.TryGetValue throws on a null key.
        /// </summary>
        public void SelectItem(int itemTillId, int itemId)
        {
            if (Transactions.TryGetValue(CurrentSelectedTransactionKey, out Transaction t))
            {
                TransItem transItem = t.GetItem(itemTillId, itemId);
                if (transItem != null)
                {
                    // A click on a subitem climbs to the top-level movable item, so the whole
                    // article or menu is selected.
                    transItem = GetSplitItemToMove(transItem);
                    if (transItem != null)
                    {
                        // The hooks get the value the item would take, which is the opposite of
                        // its current Selected flag. Either veto ends the call without a refresh
                        // and without recording the item.
                        if (!IsItemSelectableFromPlugins(t, transItem, !transItem.Selected) || !_bl.SupplementsManager.BeforeMultiSplitIsSelectableItem(t, transItem))
                        {
                            return;
                        }
                        t.Select(_bl, transItem, false);
                    }
                    _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, t);
                }
                // Stored even when no movable ancestor was found, in which case it is null.
                SelectedTransItem = transItem;
            }
        }

        /// <summary>
        /// Moves one guest from Main to the named entry when the entry exists and Main has guests.
        /// An unknown key or a guestless Main does nothing, and naming "Main" takes the guest and
        /// gives it straight back.
        /// </summary>
        public void AddGuest(string transactionKey)
        {
            Transactions.TryGetValue(transactionKey, out Transaction dest);
            if (dest != null && SourceTransaction.GuestsNum > 0)
            {
                SourceTransaction.SetGuestsNum(_bl, SourceTransaction.GuestsNum - 1);
                dest.SetGuestsNum(_bl, dest.GuestsNum + 1);

                Trace.Log($"{TraceBaseMessage} AddGuest. SourceTransaction[Desc={SplittedTransName(SourceTransaction)} GuestsNum={SourceTransaction.GuestsNum}] DestTransaction[Desc={SplittedTransName(dest)} GuestsNum={dest.GuestsNum}]");
                if (SourceTransaction != null)
                {
                    RefreshTransactionListBox(SourceTransaction);
                }
                RefreshTransactionListBox(dest);
            }
        }

        /// <summary>
        /// Mirror of AddGuest: one guest goes back from the named entry to Main when that entry has
        /// any.
        /// </summary>
        public void RemoveGuest(string transactionKey)
        {
            Transactions.TryGetValue(transactionKey, out Transaction dest);
            if (dest != null && dest.GuestsNum > 0)
            {
                dest.SetGuestsNum(_bl, dest.GuestsNum - 1);
                SourceTransaction.SetGuestsNum(_bl, SourceTransaction.GuestsNum + 1);

                Trace.Log($"{TraceBaseMessage}RemoveGuest. SourceTransaction[Desc={SplittedTransName(SourceTransaction)} GuestsNum={SourceTransaction.GuestsNum}] DestTransaction[Desc={SplittedTransName(dest)} GuestsNum={dest.GuestsNum}]");
                if (SourceTransaction != null)
                {
                    RefreshTransactionListBox(SourceTransaction);
                }
                RefreshTransactionListBox(dest);
            }
        }

        /// <summary>
        /// Toggles select-all on the named entry and clears the selections of all other entries,
        /// raising a refresh for each.
        /// </summary>
        public void SelectAllItems(string transactionKey)
        {
            // all other transactions deselect all and select this transaction
            foreach (string key in Transactions.Keys)
            {
                if (Transactions.TryGetValue(key, out Transaction transaction))
                {
                    if (key != transactionKey)
                    {
                        SelectAll(transaction, key, false, false);
                        _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, Transactions[key]);
                    }
                    else
                    {
                        // The new state is the opposite of the stored flag, so repeated calls
                        // alternate between selecting and clearing.
                        bool isSelectAll = !SafeConvert.ToBoolean(transaction.GetCustomField(FldIsSelectAll));
                        string selectAction = isSelectAll ? "SelectAll" : "DeselectAll";
                        Trace.Log($"{TraceBaseMessage}SelectAll for transactionKey={transactionKey} Action={selectAction}");

                        SelectAll(transaction, transactionKey, isSelectAll);
                        _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, transaction);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the select or clear to each top-level item that is IMovable and passes both
        /// selection hooks, then stores the flag whatever the hooks decided. The transaction is
        /// selected only when it is not already current, because SelectTransaction toggles and
        /// would deselect the current key.
        /// </summary>
        private void SelectAll(Transaction transaction, string transactionKey, bool isSelectAll, bool selectTransaction = true)
        {
            for (int i = 0; i < transaction.SubItemsCount; i++)
            {
                TransItem item = transaction[i];
                if (item is IMovable && IsItemSelectableFromPlugins(transaction, item, isSelectAll)&& _bl.SupplementsManager.BeforeMultiSplitIsSelectableItem(transaction, item))
                {
                    if (isSelectAll)
                    {
                        transaction[i].SelectAllItems(_bl);
                    }
                    else
                    {
                        transaction[i].ClearSelection(_bl);
                    }
                }
            }

            transaction.SetCustomField(FldIsSelectAll, isSelectAll);

            if (selectTransaction && CurrentSelectedTransactionKey != transactionKey)
            {
                SelectTransaction(transactionKey);
            }
        }

        /// <summary>
        /// Starts from true; the BeforeMultiSplitSelectItem hook can set it to false through the
        /// ref argument.
        /// </summary>
        private bool IsItemSelectableFromPlugins(Transaction transaction, TransItem transItem, bool newSelectedValue = false)
        {
            bool isSelectable = true;
            _bl.PM.BeforeMultiSplitSelectItem(transaction, transItem, newSelectedValue, ref isSelectable);
            return isSelectable;
        }

        /// <summary>
        /// Resets the flag to false on every entry, so the next SelectAllItems call on any entry
        /// selects rather than clears.
        /// </summary>
        private void RemoveIsSelectAllFromTransactions()
        {
            foreach (Transaction transaction in Transactions.Values)
            {
                transaction.SetCustomField(FldIsSelectAll, false);
            }
        }

        /// <summary>
        /// Public entry point: reuses or creates an entry without forcing and without moving a
        /// guest, then logs its name.
        /// </summary>
        public void CreateTransaction()
        {
            Transaction newDestination = CreateTransaction(false, true, false);
            if (newDestination != null)
            {
                Trace.Log($"{TraceBaseMessage}Create Transaction {SplittedTransName(newDestination)}");
            }
            
        }
        /// <summary>
        /// Makes the returned entry the current one and marks it "new-multisplit", even when
        /// CreateDestinationTransaction reused an existing empty entry. Returns null when no key
        /// could be produced.
        /// </summary>
        private Transaction CreateTransaction(bool forceCreateNewTransaction, bool refreshListBox, bool addGuests = true)
        {
            string newTransaction = CreateDestinationTransaction("", forceCreateNewTransaction, addGuests);

            if (newTransaction == null)
            {
                return null;
            }

            CurrentSelectedTransactionKey = newTransaction;
            Transactions[newTransaction].SetCustomField("new-multisplit", true);
            Transactions[newTransaction].SetCustomField(FldIsSelectAll, false);
            _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, Transactions[newTransaction]);
            if (refreshListBox)
            {
                RedrawListBoxes();
                _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, newTransaction);
            }

            return Transactions[newTransaction];
        }

        /// <summary>
        /// Turns each given menu of the current entry into separate articles, so a current key must
        /// be set. The three passes below each report only the first failing menu: a quantity
        /// different from the recorded original, a not-counted article inside, or blocked
        /// deconstruction. The cast in the first pass needs the original-quantity field that
        /// initialization sets.
        /// </summary>
        public void BreakupMenu(List<TransMenu> menus)
        {
            if (!menus.Any())
            {
                _bl.MsgError(Trl.T("Please select a Menu to use this function"));
                return;
            }

            Transaction transaction = Transactions[CurrentSelectedTransactionKey];
            bool error = false;
            menus.ForEach(menu =>
            {
                decimal originalQty = (decimal)menu.GetCustomField(FldOriginalQuantity);
                if (!error && originalQty != menu.GetQuantity(_bl))
                {
                    error = true;
                    _bl.MsgError(Trl.T("Cannot use this function on a menu that has already been divided or fractionated"));
                }
            });
            menus.ForEach(menu =>
            {
                TransArticle notCountedArticle = menu.GetTransactionItems<TransArticle>().FirstOrDefault(article => !article.GetIsCountedArticle(_bl));
                if (!error && notCountedArticle != null)
                {
                    error = true;
                    _bl.MsgError(Trl.T("Cannot use this function on a menu containing not-counted articles"));
                }
            });
            menus.ForEach(menu =>
            {
                if (!error)
                {
                    if (menu.Data.BlockMenuDeconstructionType == DbMenu.DeconstructionMenuBlockType.BlockDeconstructionboth || menu.Data.BlockMenuDeconstructionType == DbMenu.DeconstructionMenuBlockType.BlockDeconstructionByMevis)
                    {
                        error = true;
                        _bl.MsgError(Trl.T("Cannot use this function on a menu with the option 'Block deconstruction by function'"));
                    }
                }
            });

            if (error)
            {
                return;
            }

            foreach (TransMenu menu in menus)
            {
                // The block type is reset to Default, and promotions that reference the menu are
                // removed, before DeconstructMenu runs.
                menu.Data.BlockMenuDeconstructionType = DbMenu.DeconstructionMenuBlockType.Default;
                long menuId = menu.ID;
                List<TransArticle> childrenArticles = menu.GetTransactionItems<TransArticle>();
                
                transaction.Subsidy?.RefreshSubsidizedFlags(_bl); // Restore MenuPrice <-> ArticlePrice correct correlation that was reset by prev Deconstruct Menu
                List<TransPromotion> promotions = transaction.GetTransactionItems<TransPromotion>().Where(promo => promo.PromotedItems.Contains(menuId)).ToList();
                foreach (TransPromotion promo in promotions)
                {
                    transaction.DeleteItem(_bl, promo); // we need to force remove the promotion; otherwise is gonna stop menu from being deconstructed afterwards
                }

                OriginalTransactionTotal -= SafeConvert.ToDecimal(menu.GetCustomField(FldOriginalMenuPrice));

                foreach (TransArticle art in childrenArticles)
                {
                    // The earlier value is kept in a custom field so SaveTransactions can restore
                    // it after the split.
                    art.SetCustomField(FldPrevExcludedFromPromotionValue, art.ExcludedFromPromotions);
                    art.ExcludedFromPromotions = true; // Needed so that if we apply a promotion the Menu does not get selected as the promo is applied to a subitem
                }

                transaction.DeconstructMenu(_bl, menu);
                // Records reference prices and quantities for the new articles, then recomputes
                // the overall total from all entries.
                SetOriginalPriceAndQuantityToCustomField(transaction);
                OriginalTransactionTotal = GetAllTransactionsTotal();
                transaction.CalculateTransTotal(_bl);
                _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, transaction, CurrentSelectedTransactionKey);
            }
            transaction.ClearSelection(_bl);
        }

        /// <summary>
        /// Collects the selected movable items of Main and leaves out the cover article.
        /// </summary>
        public List<TransItem> GetSelectedItems()
        {
            List<TransItem> transItemsList = new List<TransItem>();
            foreach (TransItem i in SourceTransaction.GetItems(typeof(TransItem), false))
            {
                TransArticle art = i as TransArticle;
                if (art != null)
                {
                    if (art.IsCoverArticle)
                    {
                        continue;
                    }
                }
                if (i is IMovable && i.Selected)
                {
                    transItemsList.Add(i);
                }
            }

            return transItemsList;
        }

        /// <summary>
        /// Splits each selected top-level splittable item by the fraction numerator/denominator.
        /// Part 0 goes back on the first entry and part i goes on the i-th entry in dictionary
        /// order. The hook runs first and can veto with its own message; afterwards items are
        /// joined, deleted-item records are cleaned, selections are cleared and the lists are
        /// refreshed.
        /// </summary>
        public bool Fractionate(List<TransItem> itemsToBeFractionated, int numerator, int denominator, out string errorMsg)
        {
            errorMsg = string.Empty;

            if (!_bl.PM.BeforeMultiSplitExecuteFractionate(itemsToBeFractionated, numerator, denominator, out errorMsg))
            {
                return false;
            }

            if (itemsToBeFractionated.Count == 0)
            {
                errorMsg = Trl.T("Cannot fractionate because there is no item selected on the Main transaction");
                return false;
            }

            // The denominator may not exceed the smallest price count (price × price quantum)
            // among non-zero-priced splittables, nor the smallest quantity count (quantity ×
            // quantity quantum). For example, an item priced 0.05 with a price quantum of 100
            // gives 5, so a denominator of 6 is refused. When every item has a zero price the
            // first operand is false and neither limit is checked.
            if (itemsToBeFractionated.OfType<ISplittable>().Where(i => i.GetSplittablePrice(_bl) != 0).Any()
                && ( denominator > itemsToBeFractionated.OfType<ISplittable>().Where(i => i.GetSplittablePrice(_bl) != 0).Min(i => i.GetSplittablePrice(_bl) * i.GetPriceQuantum(_bl))
                || denominator > itemsToBeFractionated.OfType<ISplittable>().Min(i => i.GetSplittableQuantity(_bl) * i.GetQuantityQuantum(_bl))))
            {
                errorMsg = Trl.T("Cannot fractionate because the maximum number of divisions has been exceeded.");
                return false;
            }

            // Save a copy that will be retrieved in case errors are found
            Transaction transactionCopy = (Transaction)SourceTransaction.GetACopy(_bl, true, false, true);

            Trace.Log($"{TraceBaseMessage}Fractionate");
            TraceSplittedTransactions(_bl, Transactions, SourceTransaction, "BEFORE Fractionate");

            _bl.PM.BeforeMultiSplitFractionate(itemsToBeFractionated, numerator, denominator);

            // With Main and a single guestless destination, one guest moves over when the first
            // entry has more than one.
            if (Transactions.Count == 2 && Transactions.Last().Value.GuestsNum == 0)
            {
                if (Transactions.First().Value.GuestsNum > 1)
                {
                    Transactions.Last().Value.SetGuestsNum(_bl, Transactions.Last().Value.GuestsNum + 1);
                    Transactions.First().Value.SetGuestsNum(_bl, Transactions.First().Value.GuestsNum - 1);
                    Transactions.First().Value.SetCustomField(FldGuestsMoved, true);
                    Transactions.First().Value.CalculateTransTotal(_bl);
                }
            }

            // Parts are matched to entries by list position, so the parts returned by Fractionate
            // must not outnumber the entries.
            List<Transaction> transactions = Transactions.Values.ToList();
            foreach (TransItem itemToBeFractionate in itemsToBeFractionated)
            {
                // Only splittable items owned directly by a Transaction are split; subitems are
                // skipped.
                if (!(itemToBeFractionate is ISplittable splittableItem) || itemToBeFractionate.Owner.GetType() != typeof(Transaction))
                {
                    continue;
                }

                Dictionary<int, TransItem> itemFractionated = splittableItem.Fractionate(_bl, denominator, numerator);

                for (int i = 0; i < itemFractionated.Count; i++)
                {
                    if (i == 0) // The first item is the one on the main transaction
                    {
                        // ReplaceItem is tried first. When it returns false the part is added
                        // instead, and on the first entry the original item is then removed.
                        if (!transactions[i].ReplaceItem(_bl, itemFractionated[i]))
                        {
                            transactions[i].AddItem(_bl, itemFractionated[i]);
                            transactions[i].RemoveItem(itemToBeFractionate);
                        }
                    }
                    else
                    {
                        if (!transactions[i].ReplaceItem(_bl, itemFractionated[i]))
                        {
                            transactions[i].AddItem(_bl, itemFractionated[i]);
                        }
                    }
                }
            }
            JoinTransactionsItems(transactions);
            TraceSplittedTransactions(_bl, Transactions, SourceTransaction, "AFTER Fractionate");
            
            // Deleted-item cleanup runs only when Main has the same number of subitems as before.
            if (SourceTransaction.SubItemsCount == transactionCopy.SubItemsCount)
            {
                CleanWrongDeletedItems(SourceTransaction, transactionCopy);
            }

            RemoveSelections();
            RemoveIsSelectAllFromTransactions();

            _bl.SupplementsManager.BeforeSplitTransaction(transactions);
            _bl.PM.AfterMultiSplitFractionate(itemsToBeFractionated, numerator, denominator);
            RefreshListBoxes();
            StatusChanged = true;
            return true;
        }

        /// <summary>
        /// Calls SelectTransaction with the current key, which toggles it off and clears the
        /// selection of every entry, then clears Main, the key and the selected item.
        /// </summary>
        private void RemoveSelections()
        {
            if (CurrentSelectedTransactionKey != null)
            {
                SelectTransaction(CurrentSelectedTransactionKey);
            }
            SourceTransaction.ClearSelection(_bl);
            CurrentSelectedTransactionKey = null;
            SelectedTransItem = null;
        }

        /// <summary>
        /// Creates the given number of entries with forcing and guest moves, without refreshing the
        /// lists after each one; a single refresh follows when any were created. Each creation
        /// makes the new entry current, so the last one created is selected afterwards, which
        /// MoveAmount relies on.
        /// </summary>
        private void CreateMissingTransactions(int number)
        {
            for (int i = 0; i < number; i++)
            {
                CreateTransaction(true, false);
            }
            if (number > 0)
            {
                _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, null, "");
            }
        }

        /// <summary>
        /// Gives each guestless entry one guest from the entry with the most guests, and stops once
        /// that entry is down to one guest. For example, Main with 4, entry 1 with 0 and entry 2
        /// with 0 ends as 2, 1 and 1. When the largest count is 1 or less nothing changes.
        /// </summary>
        private void RedistributeGuests()
        {
            var tempTransactions = Transactions.Where(x => x.Value.GuestsNum == 0).Select(x => x.Value).ToList();

            if (tempTransactions == null || !tempTransactions.Any())
            {
                return;
            }

            // Ties go to the first entry in dictionary order.
            Transaction transactionWithMaxGuestsNum = Transactions.FirstOrDefault(x => x.Value.GuestsNum == Transactions.Max(y => y.Value.GuestsNum)).Value;
            
            if (transactionWithMaxGuestsNum.GuestsNum <= 1)
            {
                return;
            }

            int index = 0;
            do
            {
                tempTransactions[index].SetGuestsNum(_bl, tempTransactions[index].GuestsNum + 1);
                transactionWithMaxGuestsNum.SetGuestsNum(_bl, transactionWithMaxGuestsNum.GuestsNum - 1);
                transactionWithMaxGuestsNum.CalculateTransTotal(_bl);
                RefreshTransactionListBox(transactionWithMaxGuestsNum);
                index++;
            }
            while (index < tempTransactions.Count && transactionWithMaxGuestsNum.GuestsNum > 1);
        }

        /// <summary>
        /// Splits each selected top-level splittable item into numOfParts parts spread across the
        /// entries, creating missing entries first. The parts of each item start at an index that
        /// CalculateNewIndex picks from the totals after the previous item. Discounts whose parts
        /// do not match the entry count are kept on the first entry.
        /// </summary>
        public bool Divide(List<TransItem> itemsToBeDivided, int numOfParts, out string errorMsg)
        {
            errorMsg = string.Empty;

            if (!itemsToBeDivided.Any())
            {
                errorMsg = Trl.T("Cannot divide because there is no item selected on the Main transaction");
                return false;
            }

            // A zero-priced item reports numOfParts for the price limit, so only its quantity
            // limits the split. Otherwise numOfParts may not exceed price × price quantum or
            // quantity × quantity quantum of any splittable item.
            if (numOfParts > itemsToBeDivided.OfType<ISplittable>().Min(i => i.GetSplittablePrice(_bl) == 0 ? numOfParts : i.GetSplittablePrice(_bl) * i.GetPriceQuantum(_bl))
                || numOfParts > itemsToBeDivided.OfType<ISplittable>().Min(i => i.GetSplittableQuantity(_bl) * i.GetQuantityQuantum(_bl)))
            {
                errorMsg = Trl.T("Cannot divide because the maximum number of divisions has been exceeded.");
                return false;
            }

            if (DivideIntoInProgress)
            {
                this.DivideIntoNumOfParts = numOfParts;
            }

            Transaction transactionCopy = (Transaction)SourceTransaction.GetACopy(_bl, true, false, true);
            // For example, 4 parts with Main and entry 1 present means 2 entries to create; zero
            // or a negative value means none.
            int transactionsNumber = numOfParts - Transactions.Count;

            try
            {
                _inihibitPromotionCalculation = true;
                RedistributeGuests();
                // A table bill with at least as many guests as parts, or a running divide-into,
                // gets the missing entries without a question. Otherwise the user is asked, and
                // declining returns one guest from entry 1 to Main and creates nothing. A bill
                // without a table gets them without asking.
                if (SourceTransaction.Table != null)
                {
                    if (numOfParts <= Transactions.Values.Sum(t => t.GuestsNum) || DivideIntoInProgress)
                    {
                        if (transactionsNumber > 0)
                        {
                            CreateMissingTransactions(transactionsNumber);
                        }
                    }
                    else
                    {
                        if (transactionsNumber > 0)
                        {
                            if (_bl.MsgQuestion(Trl.T("You have entered a number bigger than the transactions.\nWould you like to create the missing?")))
                            {
                                CreateMissingTransactions(transactionsNumber);
                            }
                            else
                            {
                                RemoveGuest("1");
                            }
                        }
                    }
                }
                else
                {
                    if (transactionsNumber > 0)
                    {
                        CreateMissingTransactions(transactionsNumber);
                    }
                }
            }
            finally
            { 
                _inihibitPromotionCalculation = false;
            }
            
            Trace.Log($"{TraceBaseMessage}Divide");
            TraceSplittedTransactions(_bl, Transactions, SourceTransaction, "BEFORE Divide");

            _bl.PM.BeforeMultiSplitDivide(itemsToBeDivided, numOfParts);

            // Start position for the next item's parts; RedistributeDividedItems returns the next
            // value.
            int index = 0;
            List<Dictionary<int, TransItem>> discountToBeMoved = new List<Dictionary<int, TransItem>>();
            List<Transaction> transactions = Transactions.Values.ToList();
            foreach (TransItem itemToBeDivided in itemsToBeDivided)
            {
                if (!(itemToBeDivided is ISplittable splittableItem) || itemToBeDivided.Owner.GetType() != typeof(Transaction))
                {
                    continue;
                }
                Dictionary<int, TransItem> itemDivided = splittableItem.Divide(_bl, numOfParts);

                // Special case for supplementary quantity tariffs: 
                // they are static, not proportionally split upon Split -> only distributed (with transaction.AddItem) to the first n destinations
                if (itemDivided.Count == Transactions.Count)
                {
                    // Normal case
                    index = RedistributeDividedItems(transactions, splittableItem, itemDivided, index);
                    continue;
                }

                // For a non-promotion discount that applies to all previous articles, items to
                // total or total, Divide returns false here once its parts did not match the entry
                // count. Items handled before it stay divided.
                if (itemToBeDivided is TransDiscount disc)
                {
                    if (disc.Entered != TransItem.EnterMode.Promotion && (disc.Data.AppliedOn == DbDiscount.ApplicationType.AllPreviousArticles
                        || disc.Data.AppliedOn == DbDiscount.ApplicationType.ItemsToTotal
                        || disc.Data.AppliedOn == DbDiscount.ApplicationType.Total))
                    {
                        errorMsg = Trl.T("Is not possible to execute the divide operation!");
                        return false;
                    }
                }

                // Parts that match numOfParts but not the entry count, as after declining to
                // create entries, are gathered and placed below.
                if (itemDivided.Count == numOfParts)
                {
                    discountToBeMoved.Add(itemDivided);
                }
            }

            // Each gathered set goes entirely to the first entry. Part 0 replaces the original, by
            // ReplaceItem or by remove and add, and every further part is added as a copy that
            // keeps its item ID.
            if (discountToBeMoved.Any())
            {
                for (int i = 0; i < numOfParts; i++)
                {
                    foreach (Dictionary<int, TransItem> discount in discountToBeMoved)
                    {
                        if (i == 0)
                        {
                            if (!transactions[0].ReplaceItem(_bl, discount[i]))
                            {
                                transactions[0].RemoveItem(discount[i]);
                                transactions[0].AddItem(_bl, discount[i]);
                            }
                        }
                        else
                        {
                            transactions[0].AddItem(_bl, discount[i].GetACopy(_bl, ignoreForeignPrimKeys: true, withOwnerData: true, copyItemID: true));
                        }
                    }
                }
            }

            // Joining runs only when the entry count equals the part count.
            if (this.Transactions.Count == numOfParts)
            {
                JoinTransactionsItems(transactions);
            }

            TraceSplittedTransactions(_bl, Transactions, SourceTransaction, "AFTER Divide");

            if (SourceTransaction.SubItemsCount == transactionCopy.SubItemsCount)
            {
                CleanWrongDeletedItems(SourceTransaction, transactionCopy);
            }

            RemoveSelections();
            RemoveIsSelectAllFromTransactions();
            // Clears the part markers on Main so that the next Divide's CalculateNewIndex starts
            // fresh.
            foreach (TransItem item in SourceTransaction.GetTransactionItems<TransItem>())
            {
                item.DeleteCustomField(FldSplitted);
            }

            _bl.SupplementsManager.BeforeSplitTransaction(transactions);
            _bl.PM.AfterMultiSplitDivide(itemsToBeDivided, numOfParts);

            RefreshListBoxes();
            StatusChanged = true;
            return true;
        }
        
        /// <summary>
        /// Places part k on entry (index + k) modulo the entry count; for a discount with a
        /// negative total the parts are taken in reverse, last part first. Entry 0 and any discount
        /// use ReplaceItem, falling back to remove and add, and those parts get the split marker.
        /// Other entries add the part, or a copy of it when an equal item is already there. For
        /// example, 3 entries and index 1 with positive amounts put part 0 on entry 1, part 1 on
        /// entry 2 and part 2 on entry 0.
        /// </summary>
        private int RedistributeDividedItems(List<Transaction> transactions, ISplittable splittableItem, Dictionary<int, TransItem> itemDivided, int index)
        {
            int indexDividedItem = 0;
            bool negativeAmounts;
            TransDiscount disc = splittableItem as TransDiscount;
            negativeAmounts = disc != null && disc.TotalDiscount < 0;

            if (negativeAmounts)
            {
                indexDividedItem = transactions.Count - 1;
            }

            for (int i = index; i < transactions.Count; i++)
            {
                if (i == 0 || splittableItem is TransDiscount)
                {
                    itemDivided[indexDividedItem].SetCustomField(FldSplitted, true);

                    if (!transactions[i].ReplaceItem(_bl, itemDivided[indexDividedItem]))
                    {
                        transactions[i].RemoveItem(splittableItem as TransItem);
                        transactions[i].AddItem(_bl, itemDivided[indexDividedItem]);
                    }
                }
                else
                {
                    transactions[i].AddItem(_bl, ItemAlreadyPresentInTransaction(transactions[i], itemDivided[indexDividedItem]) ?
                        itemDivided[indexDividedItem].GetACopy(_bl, ignoreForeignPrimKeys: true, withOwnerData: true, copyItemID: true)
                        : itemDivided[indexDividedItem]);
                }

                if (negativeAmounts)
                {
                    indexDividedItem--;
                }
                else
                {
                    indexDividedItem++;
                }
            }
            // The second loop wraps round to the entries before the start index.
            if (index > 0)
            {
                for (int i = 0; i < index; i++)
                {
                    if (i == 0 || splittableItem is TransDiscount)
                    {
                        itemDivided[indexDividedItem].SetCustomField(FldSplitted, true);

                        if (!transactions[i].ReplaceItem(_bl, itemDivided[indexDividedItem]))
                        {
                            transactions[i].RemoveItem(splittableItem as TransItem);
                            transactions[i].AddItem(_bl, itemDivided[indexDividedItem]);
                        }
                    }
                    else
                    {
                        transactions[i].AddItem(_bl, ItemAlreadyPresentInTransaction(transactions[i], itemDivided[indexDividedItem]) ?
                           itemDivided[indexDividedItem].GetACopy(_bl, ignoreForeignPrimKeys: true, withOwnerData: true, copyItemID: true)
                           : itemDivided[indexDividedItem]);
                    }

                    if (negativeAmounts)
                    {
                        indexDividedItem--;
                    }
                    else
                    {
                        indexDividedItem++;
                    }
                }
            }
            return CalculateNewIndex(transactions, index);
        }

        /// <summary>
        /// Compares with TransItem.Equals against the top-level subitems only.
        /// </summary>
        private bool ItemAlreadyPresentInTransaction(Transaction transaction, TransItem item)
        {
            for (int i = 0; i < transaction.SubItemsCount; i++)
            {
                if (transaction[i].Equals(item))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Chooses where the next item's parts start. It totals copies of every entry and sums
        /// their splittable quantities, but for the first entry it counts only items carrying the
        /// split marker, so Main's unsplit items do not weigh in. Equal totals and equal quantities
        /// rotate to the next index; equal totals with different quantities pick the smallest
        /// quantity; otherwise the entry with the smallest total wins, the first one on ties.
        /// </summary>
        private int CalculateNewIndex(List<Transaction> transactions, int index)
        {
            List<decimal> totals = new List<decimal>();
            List<decimal > fractions = new List<decimal>();
            var newTransactions = transactions.Select(transaction => (Transaction)transaction.GetACopy(_bl, true, true, true)).ToList();
            newTransactions.ForEach(t => totals.Add(t.CalculateTransTotal(_bl)));

            for (int i = 0; i < newTransactions.Count; i++)
            {
                fractions.Add(0);
                foreach (TransItem item in newTransactions[i].GetTransactionItems<TransItem>())
                {
                    if (item is ISplittable splittableItem)
                    {
                        fractions[i] += splittableItem.GetSplittableQuantity(_bl);
                    }
                }
            }

            Transaction s = InitializeNewTransaction(_bl, newTransactions[0]);
            foreach (TransItem item in newTransactions[0].GetTransactionItems<TransItem>())
            {
                if (item.GetCustomField(FldSplitted) != null && item is ISplittable && (bool)item.GetCustomField(FldSplitted))
                {
                    s.AddItemNoCheck(_bl, item);
                }
            }
            totals[0] = s.CalculateTransTotal(_bl);
            fractions[0] = 0;
            foreach (TransItem item in s.GetTransactionItems<TransItem>())
            {
                if (item is ISplittable splittableItem)
                {
                    fractions[0] += splittableItem.GetSplittableQuantity(_bl);
                }
            }

            if (totals.Min() == totals.Max())
            {
                //if transaction actually not empty --> move everything to new destination (only count == 2) - defect [REQ2-44058, 44264]
                if (fractions.Min() == fractions.Max())
                {
                    // For example, 3 entries with equal totals and quantities and an index of 2
                    // give 0.
                    return (index + 1) % newTransactions.Count;
                }
                return fractions.IndexOf(fractions.Min());
            }
            return totals.IndexOf(totals.Min());
        }

        // At the end of the divide and fractionate process join the same items in transactions
        private void JoinTransactionsItems(List<Transaction> transactions)
        {
            // Each entry is joined on its own; an exception is logged and the remaining entries
            // are still joined.
            foreach (Transaction t in transactions)
            {
                try
                {
                    _bl.JoinSubItemsOfGiven(t, false, false);
                }
                catch (Exception e)
                {
                    Trace.LogException(e);
                }
            }
        }

        /// <summary>
        /// Returns true when the item's total price rounds to zero quanta; priceQuanta then counts
        /// quantity quanta instead and unitPrice is 1. Items that are not sale items return false
        /// with both outputs at -1. For example, a total of 2.50 with a price quantum of 100 gives
        /// 250 quanta, the real unit price and false.
        /// </summary>
        public static bool GetPriceQuanta(BLogic bl, ISplittable item, out int priceQuanta, out decimal unitPrice)
        {
            bool zeroTotalPrice = false;
            priceQuanta = -1;
            unitPrice = -1;
            
            if ( !(item is ITransSaleItem) )
            {
                return false;
            }
            priceQuanta = (int)Util.Round(((ITransSaleItem)item).GetTotalPrice(bl) * item.GetPriceQuantum(bl), 0);
            if (priceQuanta == 0)
            {
                zeroTotalPrice = true;
                priceQuanta = (int)Util.Round(((ITransSaleItem)item).GetQuantity(bl) * item.GetPriceQuantum(bl), 0);
            }
            unitPrice = zeroTotalPrice ? 1 : ((ITransSaleItem)item).GetUnitPrice(bl);

            return zeroTotalPrice;
        }

        /// <summary>
        /// Splits an integer count of quanta into parts and converts each part back by dividing by
        /// quantum. With no numerator and a whole denominator it makes denominator equal parts, and
        /// the first remainder keys get one extra quantum each. Otherwise it makes two parts: key 1
        /// holds numerator/denominator of the quanta rounded to a whole count, and key 0 holds the
        /// rest. Negative counts are split by absolute value and each part is negated.
        /// </summary>
        public static Dictionary<int, decimal> DistributeQuanta(decimal quantum, int quanta, decimal denominator, decimal numerator = 0)
        {
            Dictionary<int, decimal> destinationMap = new Dictionary<int, decimal>();
            decimal factor = 1;
            if (quanta < 0)
            {
                factor = -1;
                quanta = -quanta;
            }
            if (numerator == 0 && denominator % 1 == 0)
            {
                // For example, 10 quanta with denominator 3 and quantum 100 give a standard part
                // of 3 and a remainder of 1, so key 0 gets 0.04 and keys 1 and 2 get 0.03. Keys
                // from the remainder upward are inserted first.
                int remainder = (int)(quanta % denominator);
                int standardPart = (int)(quanta / denominator);
                if (remainder != 0)
                {
                    for (int i = remainder; i < denominator; i++)
                    {
                        destinationMap.Add(i, standardPart / quantum);
                    }
                    for (int i = 0; i < remainder; i++)
                    {
                        destinationMap.Add(i, (standardPart + 1) / quantum);
                    }
                }
                else
                {
                    for (int i = 0; i < denominator; i++)
                    {
                        destinationMap.Add(i, standardPart / quantum);
                    }
                }
            }
            else
            {
                // For example, 12 quanta with 1/3 give 4 for key 1 and 8 for key 0, each divided
                // by quantum.
                int value = (int)Util.Round(quanta * numerator / denominator, 1m);
                int rest = quanta - value;
                destinationMap.Add(0, rest / quantum);
                destinationMap.Add(1, value / quantum);
            }
            
            if (factor < 0)
            {
                Dictionary<int, decimal> europeStyleDivision = new Dictionary<int, decimal>();
                foreach (KeyValuePair<int, decimal> dest in destinationMap)
                {
                    europeStyleDivision.Add(dest.Key, -dest.Value);
                }
                destinationMap = europeStyleDivision;
            }

            return destinationMap;
        }

        /// <summary>
        /// Drops from Main's deleted-item list every entry whose ItemID was not already deleted
        /// before the operation, so items that only left Main during a move, divide or fractionate
        /// are not recorded as deletions. Walks backwards because it removes from the list it
        /// reads.
        /// </summary>
        private void CleanWrongDeletedItems(Transaction transactionAfterMoving, Transaction transactionBeforeMoving)
        {
            for (int i = transactionAfterMoving.DeletedSubItems.Count - 1; i >= 0; i--)
            {
                TransItem item = transactionAfterMoving.DeletedSubItems[i];
                bool remove = false;
                foreach (TransItem deletedItemBeforeMoving in transactionBeforeMoving.DeletedSubItems)
                {
                    if (item.ItemID == deletedItemBeforeMoving.ItemID)
                    {
                        remove = true;
                        break;
                    }
                }

                if (!remove)
                {
                    transactionAfterMoving.DeletedSubItems.Remove(item);
                }
            }
        }
        /// <summary>
        /// Returns the current destination's items to Main and removes the destination when it is
        /// the last entry and more than two exist. Nothing happens for a null, "Main" or unknown
        /// key.
        /// </summary>
        public void Delete()
        {
            if (string.IsNullOrEmpty(CurrentSelectedTransactionKey) || CurrentSelectedTransactionKey == "Main" || !Transactions.Keys.Contains(CurrentSelectedTransactionKey))
            {
                return;
            }
            Transaction destination = Transactions[CurrentSelectedTransactionKey];
            List<TransItem> selectedItems = new List<TransItem>();

            if (destination.GetHasSaleItemsDefined(_bl))
            {
                for (int i = 0; i < destination.SubItemsCount; i++)
                {
                    if (destination[i] is IMovable || destination[i] is ISplittable)
                    {
                        selectedItems.Add(destination[i]);
                    }
                }

                if (selectedItems.Count > 0)
                {
                    Trace.Log($"{TraceBaseMessage}Delete");
                    foreach (TransItem item in selectedItems)
                    {
                        if (item is IMovable movableItem)
                        {
                            // Moved whole, with the destination as source and Main as target.
                            movableItem.Move(_bl, destination, SourceTransaction, true);
                        }
                    }
                }
            }

            // Append all the items in the Main transaction in order to prevent items loss due to total promotions added in case they are not already contained in the SourceTransaction
            // REQ2-39709
            Transactions["Main"] = SourceTransaction = _bl.JoinTransactionItems(SourceTransaction);

            List<TransArticle> destinationArticles = destination.GetTransactionItems<TransArticle>();

            // An entry left with no sale items, or with only the cover article, hands all its
            // guests back to Main.
            if (!destination.GetHasSaleItemsDefined(_bl) || (destinationArticles.Count == 1 && destinationArticles[0].IsCoverArticle))
            {
                SourceTransaction.SetGuestsNum(_bl, SourceTransaction.GuestsNum + destination.GuestsNum);
                destination.SetGuestsNum(_bl, 0);
            }

            // Only the last entry is removed, and only when more than two exist, so this never
            // takes the count below two. Its table data is queued so that SaveTransactions clears
            // its suspended bill.
            if (CurrentSelectedTransactionKey == Transactions.Last().Key && Transactions.Count > 2)
            {
                if (this.Transactions[CurrentSelectedTransactionKey] != null && this.Transactions[CurrentSelectedTransactionKey].Table != null && this.Transactions[CurrentSelectedTransactionKey].Table.Data != null)
                {
                    _toRemoveSuspendTransactions.Add(this.Transactions[CurrentSelectedTransactionKey].Table.Data);
                }
                Transactions.Remove(CurrentSelectedTransactionKey);
                _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, CurrentSelectedTransactionKey, true);
                // Makes the first entry current, and RemoveSelections below then toggles that
                // selection off again.
                SelectTransaction(Transactions.First().Key);
            }

            RemoveSelections();
            RemoveZeroDiscounts(destination);
            RefreshListBoxes();
        }

        /// <summary>
        /// Lists the distinct seat numbers of Main's articles and menus owned directly by the
        /// transaction, in TransSeatIndicator.SeatComparer order, leaving out blank seats and "0".
        /// </summary>
        public List<string> GetSeatNumbers()
        {
            List<TransItem> items = new List<TransItem>();
            foreach (TransItem item in SourceTransaction.GetTransactionItems<TransItem>())
            {
                if (item.Owner is Transaction)
                {
                    if (item is TransArticle || item is TransMenu)
                    {
                        items.Add(item);
                    }
                }
            }
            items.Sort(new TransSeatIndicator.SeatComparer());

            List<string> seatNumbers = new List<string>();
            foreach (TransItem t in items)
            {
                string seatNumber = "0";
                TransArticle art = t as TransArticle;
                if (art != null)
                {
                    seatNumber = art.SeatNumber;
                }
                else if (t is TransMenu)
                {
                    seatNumber = ((TransMenu)t).SeatNumber;
                }
                if (!string.IsNullOrWhiteSpace(seatNumber))
                {
                    if (seatNumber != "0" && !seatNumbers.Contains(seatNumber))
                    {
                        seatNumbers.Add(seatNumber);
                    }
                }
            }
            return seatNumbers;
        }

        /// <summary>
        /// Restarts the split from the saved state and marks the status as unchanged.
        /// </summary>
        public void ResumeOriginalTransaction()
        {
            // The snapshot path runs when the snapshot held more than Main and Main had given a
            // guest to a new destination. That guest is added back to the snapshot's Main,
            // provided the snapshot had any guests, before initializing from it. Otherwise
            // initialization starts from OriginalTransaction.
            if (_originalTransactions.Count > 1 && _originalTransactions["Main"].GetCustomField(FldGuestsMoved) != null)
            {
                _originalTransactions["Main"].DeleteCustomField(FldGuestsMoved);

                if (_originalTransactions.Values.Sum(t => t.GuestsNum) > 0) // Check if the original transaction had guests
                {
                    _originalTransactions["Main"].SetGuestsNum(_bl, _originalTransactions["Main"].GuestsNum + 1);
                }

                InitializeSplitTransaction(_originalTransactions["Main"]);

                foreach (string key in _originalTransactions.Keys)
                {
                    if (key != "Main")
                    {
                        Transactions[key] = _originalTransactions[key];
                    }
                }
            }
            else
            {
                InitializeSplitTransaction(OriginalTransaction);
            }

            StatusChanged = false;
        }

        /// <summary>
        /// Moves a money amount from the chosen source items to a destination: the destination gets
        /// scaled copies of them, and the source items shrink by the same share. The amount is
        /// shared out item by item in proportion to what is left. The result is then checked
        /// against the expected destination total, and any difference is put on one article pair.
        /// </summary>
        public bool MoveAmount(Transaction sourceTransaction, Transaction destinationTransaction, List<TransItem> itemsList, decimal amountToMove, out string errorMsg)
        {
            if (!_bl.MC.IsMoveAmountAllowed)
            {
                errorMsg = Trl.T("The Move Amount functionality is not allowed in the current country.");
                return false;
            }

            // A destination without guests receives one from the source once items are chosen.
            if (itemsList.Any() && destinationTransaction.GuestsNum == 0 && sourceTransaction.GuestsNum > 0)
            {
                destinationTransaction.SetGuestsNum(_bl, destinationTransaction.GuestsNum + 1);
                sourceTransaction.SetGuestsNum(_bl, sourceTransaction.GuestsNum - 1);
            }

            // For example, an amount of 30 with 2 guests and a cover price of 2.50 leaves 25 to
            // move; a result of 0 or less aborts.
            decimal gcCost = destinationTransaction.GuestsNum * _coverArticleUnitPrice;

            // The cover article amount is being deducted from the amount to be moved in a preemptive manner
            // as it cannot be split, and will always be correctly calculated by the transaction.
            amountToMove = amountToMove - gcCost;

            if (amountToMove <= 0)
            {
                errorMsg = Trl.T("No amount specified. Operation aborted");
                return false;
            }

            errorMsg = string.Empty;

            // A destination that already has sale items is not used. A new entry is created
            // instead and becomes the destination, because creation makes it current.
            if (destinationTransaction.GetHasSaleItemsDefined(_bl))
            {
                CreateMissingTransactions(1);
                destinationTransaction = Transactions[CurrentSelectedTransactionKey];
            }

            Transaction transactionCopy = (Transaction)SourceTransaction.GetACopy(_bl, true, false, true);
            
            Trace.Log($"{TraceBaseMessage}MoveAmount");
            TraceSplittedTransactions(_bl, Transactions, SourceTransaction, "BEFORE MoveAmount");

            _bl.PM.BeforeMultiSplitMoveAmount(itemsList, amountToMove);

            decimal amountToMoveOrig = amountToMove;
            decimal destinationTransactionInitialTotal = destinationTransaction.Total;

            // The destination's net total before the move, less what
            // ServiceManager.RefreshServiceSupplements returns; it is the baseline for the
            // rounding check at the end.
            decimal totalArticlesPriceOrig = destinationTransactionInitialTotal - destinationTransaction.TaxTotal.GetValueOrDefault() - ServiceManager.RefreshServiceSupplements(_bl, destinationTransaction);
            decimal totalArticlesPrice = 0;
            // Base for the proportions: the discounted price with subitems of each active article,
            // the total of each menu and the total of each discount in the list.
            foreach (TransItem item in itemsList)
            {
                if (item.ItemType == TransItem.ItemTypes.TransArticle)
                {
                    TransArticle art = (TransArticle)item;
                    if (!art.Offered && !art.Discarded && !art.Deleted)
                    {
                        totalArticlesPrice += art.GetTotalDiscountedPriceWithSubitems(_bl);
                    }
                }
                else if (item.ItemType == TransItem.ItemTypes.TransMenu)
                {
                    totalArticlesPrice += ((TransMenu)item).GetTotalPrice(_bl);
                }
                else if (item.ItemType == TransItem.ItemTypes.TransDiscount)
                {
                    totalArticlesPrice += ((TransDiscount)item).TotalDiscount;
                }
            }

            // Pairs are keyed by source item ID. articleIdMapping collects old-to-new IDs from the
            // copies so dependent item IDs can be rewritten afterwards.
            Dictionary<long, SplitPair> pairs = new Dictionary<long, SplitPair>();
            var articleIdMapping = new SortedList<long, long>();
            foreach (TransItem item in itemsList)
            {
                var sourceArticle = item as TransArticle;
                if (sourceArticle != null)
                {
                    // The source article is flagged as partially split before it is copied.
                    sourceArticle.PartiallySplitted = true;
                    TransArticle destinationArticle = (TransArticle)sourceArticle.GetACopy(_bl, true, true, true, articleIdMapping: articleIdMapping);
                    pairs.Add(sourceArticle.ID, new SplitPair { Src = sourceArticle, Dest = destinationArticle });
                    destinationTransaction.AddItem(_bl, destinationArticle);
                    continue;
                }

                var sourceMenu = item as TransMenu;
                if (sourceMenu != null)
                {
                    TransMenu destinationMenu = (TransMenu)sourceMenu.GetACopy(_bl, true, true, true, articleIdMapping: articleIdMapping);
                    pairs.Add(sourceMenu.ID, new SplitPair { Src = sourceMenu, Dest = destinationMenu });
                    destinationTransaction.AddItem(_bl, destinationMenu);
                    continue;
                }

                TransDiscount sourceDiscount = item as TransDiscount;
                if (sourceDiscount != null)
                {
                    // Whole-transaction percent discounts not entered by a promotion are not
                    // copied, because InitializeNewTransaction already gives each new entry its
                    // own copy of such discounts.
                    if (!(sourceDiscount.Data.AppliedOn == DbDiscount.ApplicationType.WholeTransaction && sourceDiscount.Data.Type == DbDiscount.DiscountType.PercentDiscount && sourceDiscount.Entered != TransItem.EnterMode.Promotion))
                    {
                        TransDiscount destinationDiscount = (TransDiscount)sourceDiscount.GetACopy(_bl, true, true, true, articleIdMapping: articleIdMapping);
                        pairs.Add(sourceDiscount.ID, new SplitPair { Src = sourceDiscount, Dest = destinationDiscount });
                        destinationTransaction.AddItem(_bl, destinationDiscount);
                    }
                    continue;
                }
            }

            // Second pass, after all copies exist: keeps the operator, records the parent ID,
            // rewrites dependent IDs, and gives copies of suspended plain articles a suspended
            // copy.
            foreach (var pair in pairs.Values)
            {
                pair.Dest.OperatorID = pair.Src.OperatorID;
                pair.Dest.SetCustomField(FldPartialSplitParentId, pair.Src.ID);
                pair.Dest.SubstituteDependantItemIds(articleIdMapping);
                if (typeof(TransArticle) == pair.Src.GetType())
                {
                    if (pair.Src.Suspended)
                    {
                        pair.Dest.GenerateSuspendedCopy();
                    }
                }
            }

            bool forcedPriceLevelSet = false;
            // When the destination's hall prescribes a different price level, that level is
            // applied and flagged, which changes how article and menu prices are set below.
            if (destinationTransaction.Pricelevel != null
                && destinationTransaction.Table != null && destinationTransaction.Table.Hall != null
                && destinationTransaction.Table.Hall.PricelevelID != 0
                && destinationTransaction.Pricelevel.ID != destinationTransaction.Table.Hall.PricelevelID
                )
            {
                destinationTransaction.SetPricelevel(_bl, _bl.DB.GetPricelevelByID(destinationTransaction.Table.Hall.PricelevelID));
                forcedPriceLevelSet = true;
            }

            // Cycle through copied items in order to change the price or quantity accordingly to the amount to be moved, and add them to the destination transaction
            decimal actualQtyWeight = 0;
            foreach (var pair in pairs.Values)
            {
                try
                {
                    TransArticle sourceArticle = pair.Src as TransArticle;
                    if (sourceArticle != null)
                    {
                        TransArticle destinationArticle = (TransArticle)pair.Dest;

                        decimal calculatedQtyWeight;

                        // Quantity share: an article of quantity 4, in items worth 100 with 25 to
                        // move, gets a weight of 1. With a base of 0 the last computed weight is
                        // reused, and a weight of 0 deletes the copy.
                        if (totalArticlesPrice != 0)
                        {
                            calculatedQtyWeight = 0;

                            if (!sourceArticle.GetIsCountedArticle(_bl))
                                calculatedQtyWeight = sourceArticle.GetNotCountedQty(_bl) * amountToMove / totalArticlesPrice;
                            else if (sourceArticle.GetIsCountedArticle(_bl))
                                calculatedQtyWeight = sourceArticle.GetQuantity(_bl) * amountToMove / totalArticlesPrice;

                            actualQtyWeight = calculatedQtyWeight;
                        } 
                        else
                        {
                            calculatedQtyWeight = actualQtyWeight;
                        }

                        if (calculatedQtyWeight == 0)
                        {
                            destinationTransaction.DeleteItem(_bl, destinationArticle);
                            continue;
                        }

                        // Does not update the parent article total price as in this case is in mode AUTO, 
                        // meaning that the parent article price is determinate by it's subitems
                        decimal calculatedTotal = 0;
                        decimal calculatedPriceWithoutDiscounts = 0;

                        if (totalArticlesPrice != 0 )
                        {
                            // The price share uses the same ratio: an article worth 40, with 25 of
                            // 100 to move, moves 10.
                            calculatedTotal = sourceArticle.GetTotalDiscountedPriceWithSubitems(_bl) * amountToMove / totalArticlesPrice;

                            calculatedPriceWithoutDiscounts = sourceArticle.GetTotalPrice(_bl) * amountToMove / totalArticlesPrice;
                        }

                        calculatedTotal = _bl.Round(calculatedTotal);

                        calculatedPriceWithoutDiscounts = _bl.Round(calculatedPriceWithoutDiscounts);


                        // Read before the source is shrunk below, so the article's full price
                        // leaves totalArticlesPrice. Inactive articles move nothing and keep this
                        // at 0.
                        decimal sourceArticleTotalAfterMoving = 0;
                        if (sourceArticle.Offered || sourceArticle.Discarded || sourceArticle.Deleted)
                        {
                            calculatedTotal = 0;
                        }
                        else
                        {
                            sourceArticleTotalAfterMoving = sourceArticle.GetTotalDiscountedPriceWithSubitems(_bl);
                        }


                        decimal actualQty;
                        // Sets the destination quantity to the weight, with its price rounded.
                        SetArticleQuantityWithChildren(destinationArticle, calculatedQtyWeight, true, null, out actualQty);

                        // Without a forced level, or when only part of the amount moves, the copy
                        // gets the proportional undiscounted price. With a forced level and a
                        // ratio of exactly 1, it takes the forced price instead and the source
                        // takes the same price.
                        if (destinationArticle.GetTotalPrice(_bl) != 0 && (!forcedPriceLevelSet || (totalArticlesPrice != 0 && amountToMove / totalArticlesPrice != 1)))
                        {
                            if (forcedPriceLevelSet)
                            {
                                destinationArticle.SetForcedPricelevelID(_bl, destinationTransaction.Table.Hall.PricelevelID);
                            }
                            destinationArticle.SetTotalPrice(calculatedPriceWithoutDiscounts);
                        }
                        else if (forcedPriceLevelSet && totalArticlesPrice != 0 && amountToMove / totalArticlesPrice == 1)
                        {
                            destinationArticle.SetForcedPricelevelID(_bl, destinationTransaction.Table.Hall.PricelevelID);
                            destinationArticle.SetTotalPrice(decimal.MinValue); // An account with forced pricelevels will have negative prices for the forced articles
                            sourceArticle.SetTotalPrice(destinationArticle.GetTotalPrice(_bl));
                        }

                        decimal childrenTotalArticlesPriceSource;
                        if (sourceArticle.GetIsCountedArticle(_bl) == false)
                        {
                            // The source keeps the rest of the quantity. Passing the copy as
                            // reference sets the source price to its old price minus the copy's,
                            // so both still add up to the original.
                            SetArticleQuantityWithChildren(sourceArticle, sourceArticle.GetNotCountedQty(_bl) - calculatedQtyWeight, false, destinationArticle, out childrenTotalArticlesPriceSource);
                        }
                        else
                        {
                            SetArticleQuantityWithChildren(sourceArticle, sourceArticle.GetQuantity(_bl) - calculatedQtyWeight, false, destinationArticle, out childrenTotalArticlesPriceSource);
                        }
                        // The remaining amount and the base shrink after each item, so later items
                        // share what is left. With articles of 40 and 60, moving 25 takes 10 from
                        // the first, then 15 of the remaining 60 from the second.
                        amountToMove -= Math.Abs(calculatedTotal);
                        totalArticlesPrice -= Math.Abs(sourceArticleTotalAfterMoving);
                    }
                    else if (pair.Src is TransMenu)
                    {
                        TransMenu sourceMenu = (TransMenu)pair.Src;
                        TransMenu destinationMenu = (TransMenu)pair.Dest;
                        TransMenu originalDestinationMenu = (TransMenu)sourceMenu.GetACopy(_bl, true, false, true);

                        // Menus get quantity and price by the same ratio. With a base of 0 this
                        // division throws, and the catch below ends the move with an error.
                        decimal calculatedQty = sourceMenu.GetQuantity(_bl) * amountToMove / totalArticlesPrice;
                        if (calculatedQty == 0)
                        {
                            destinationTransaction.DeleteItem(_bl, destinationMenu);
                            continue;
                        }
                        decimal calculatedTotal = sourceMenu.GetTotalPrice(_bl) * amountToMove / totalArticlesPrice;
                        calculatedTotal = _bl.Round(calculatedTotal);

                        decimal sourceMenuTotalAfterMoving = sourceMenu.GetTotalPrice(_bl);

                        // A menu whose price type is neither of the two automatic-calculation
                        // types is switched to manual menu price with automatic calculation, with
                        // a unit menu price taken from its current total. The source menu gets the
                        // same treatment below.
                        if (destinationMenu.Data.PriceType != DbMenu.Prices.ArticlePriceWithManualMenuPriceAndAutomaticCalculation
                            && destinationMenu.Data.PriceType != DbMenu.Prices.UnitMenuPriceAndAutomaticCalculation)
                        {
                            destinationMenu.Data.PriceType = DbMenu.Prices.ArticlePriceWithManualMenuPriceAndAutomaticCalculation;
                            destinationMenu.SetMenuPrice(sourceMenuTotalAfterMoving / sourceMenu.GetQuantity(_bl));
                            destinationMenu.SetArticlesPrice(_bl);
                        }
                        // set quantity also updates total and unit price of the destination
                        destinationMenu.ForceQuantity(_bl, calculatedQty);
                        if (forcedPriceLevelSet && totalArticlesPrice != 0 && amountToMove / totalArticlesPrice == 1)
                        {
                            destinationMenu.SetForcedPricelevelID(_bl, destinationTransaction.Table.Hall.PricelevelID);
                            destinationMenu.SetTotalPrice(decimal.MinValue); // An account with forced pricelevels will have negative prices for the forced articles
                            sourceMenu.SetTotalPrice(destinationMenu.GetTotalPrice(_bl));
                        }
                        else
                        {
                            destinationMenu.SetTotalPrice(calculatedTotal);
                        }
                        destinationMenu.SetArticlesPrice(_bl);
                        if (sourceMenu.Data.PriceType != DbMenu.Prices.ArticlePriceWithManualMenuPriceAndAutomaticCalculation
                            && sourceMenu.Data.PriceType != DbMenu.Prices.UnitMenuPriceAndAutomaticCalculation)
                        {
                            sourceMenu.Data.PriceType = DbMenu.Prices.ArticlePriceWithManualMenuPriceAndAutomaticCalculation;
                            sourceMenu.SetMenuPrice(sourceMenuTotalAfterMoving / sourceMenu.GetQuantity(_bl));
                            sourceMenu.SetArticlesPrice(_bl);
                        }

                        // The source loses the destination's total and keeps the remaining
                        // quantity, rounded to 0.01.
                        decimal remainingQty = sourceMenu.GetQuantity(_bl) - calculatedQty;
                        
                        if(originalDestinationMenu.Data.PriceType != DbMenu.Prices.UnitMenuPriceAndArticlePrice) // Otherwise menuItemsTotal = 0; (REQ2-38642:44548)
                        {
                            sourceMenu.SetTotalPrice(sourceMenu.GetTotalPrice(_bl) - destinationMenu.GetTotalPrice(_bl));
                        }
                        else
                        {
                            sourceMenu.SetTotalPrice(sourceMenu.GetTotalPrice(_bl) - destinationMenu.GetTotalPrice(_bl));
                        }

                        //ForceQuantity Set on the source menu (rounded quantity)
                        sourceMenu.ForceQuantity(_bl, Util.Round(remainingQty, 0.01M));
                        sourceMenu.SetArticlesPrice(_bl);

                        amountToMove -= Math.Abs(calculatedTotal);
                        totalArticlesPrice -= Math.Abs(sourceMenuTotalAfterMoving);
                    }
                    else if (pair.Src is TransDiscount)
                    {
                        TransDiscount sourceDiscount = (TransDiscount)pair.Src;
                        TransDiscount destinationDiscount = (TransDiscount)pair.Dest;

                        // Only amount discounts are shared; percent discounts are copied and left
                        // as they are.
                        if (sourceDiscount.Data.Type == DbDiscount.DiscountType.AmountDiscount || sourceDiscount.Data.Type == DbDiscount.DiscountType.AmountDiscount)
                        {
                            decimal totalDiscountToMove = sourceDiscount.TotalDiscount;

                            if (totalArticlesPrice == 0)
                            {
                                destinationTransaction.DeleteItem(_bl, destinationDiscount);
                                continue;
                            }
                            else
                            {
                                // For example, a discount total of -6 over a base of 100 with 25
                                // to move gives -1.5 to the destination, and the same is taken off
                                // the source's unit discount and manual discount.
                                decimal calculatedTotal = totalDiscountToMove * amountToMove / totalArticlesPrice;
                                calculatedTotal = _bl.Round(calculatedTotal);

                                // Both discounts become variable. A source that was not variable
                                // first gets a manual discount equal to its absolute total.
                                if (!sourceDiscount.Data.IsVariable)
                                {
                                    sourceDiscount.Data.IsVariable = true;
                                    sourceDiscount.ManualDiscount = Math.Abs(sourceDiscount.TotalDiscount);
                                }
                                destinationDiscount.Data.IsVariable = true;
                                destinationDiscount.UnitDiscount = calculatedTotal;
                                sourceDiscount.UnitDiscount -= destinationDiscount.UnitDiscount;
                                destinationDiscount.ManualDiscount = Math.Abs(calculatedTotal);
                                sourceDiscount.ManualDiscount -= destinationDiscount.ManualDiscount;

                                amountToMove -= Math.Abs(calculatedTotal);
                                totalArticlesPrice -= Math.Abs(totalDiscountToMove);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends the move with a message naming the item; changes made to
                    // earlier items are kept.
                    errorMsg = Trl.T("Error while moving amount for item: {0}. Operation aborted", pair.Src.GetDescription(_bl));
                    Trace.LogException(ex, "Error while moving amount for item " + pair.Src.GetDescription(_bl), false);
                    return false;
                }
            }

            // Nothing moved, for example when every share rounded away because the quantities were
            // too small.
            if (amountToMove == amountToMoveOrig)
            {
                errorMsg = Trl.T("Unable to move amount as the resulting quantites were too small to be moved");
                return false;
            }

            // Marks the source as parent and the destination as child of a move-amount split.
            sourceTransaction.MovePartiallyTransaction = new Transaction.MovePartiallyResult(Transaction.MovePartiallyResult.SplitType.MoveAmount, Transaction.MovePartiallyResult.MoveDetail.MoveTransactionParent);
            destinationTransaction.MovePartiallyTransaction = new Transaction.MovePartiallyResult(Transaction.MovePartiallyResult.SplitType.MoveAmount, Transaction.MovePartiallyResult.MoveDetail.MoveTransactionChild);

            sourceTransaction.CalculateTransTotal(_bl);
            destinationTransaction.CalculateTransTotal(_bl);

            // REQ2-46256: Every time MoveAmount is executed, article discount is recalculated and its value is incremented because of rounding issues accumulating error
            // Check the total before and after (differences should be only due to Guest Related GC), if not the case correct source or destination total (depending on rounding misbehavior)
            // to have a sum-wise correct result (no added value)
            // Caution: not = but Abs value equal as the destination total decreases instead
            decimal destinationTransactionNewTotal = GetServiceSupplementAmount(_bl, destinationTransaction);
            // The expected result is the destination's previous net total plus the requested
            // amount. The actual result is the new total minus tax, service supplements and cover
            // cost.
            decimal destinationTransactionTotal = destinationTransaction.Total;
            decimal afterMovingTotalArticlesPrice = destinationTransactionTotal - destinationTransaction.TaxTotal.GetValueOrDefault() - destinationTransactionNewTotal - gcCost;
            // For example, expecting 25.00 and getting 24.99 gives a difference of 0.01, which is
            // added to the destination article and taken from its source article.
            if (afterMovingTotalArticlesPrice != amountToMoveOrig + totalArticlesPriceOrig)
            {
                // The rounding issue: change the last article from destination by subtracting the diff
                decimal totalDiff = amountToMoveOrig + totalArticlesPriceOrig - afterMovingTotalArticlesPrice;
                SplitPair destinationArticlePair = new SplitPair { Src = null, Dest = null };
                // Picks the last pair in order whose active source article and copy are both worth
                // at least the difference.
                foreach (var pair in pairs.Values)
                {
                    var sourceArticle = pair.Src as TransArticle;
                    var destinationArticle = pair.Dest as TransArticle;
                    if (sourceArticle != null
                        && sourceArticle.ItemType == TransItem.ItemTypes.TransArticle
                        && !sourceArticle.Offered
                        && !sourceArticle.Discarded
                        && !sourceArticle.Deleted
                        // make sure we don't do weird stuff like making prices negatives etc. with that
                        && Math.Abs(sourceArticle.GetTotalDiscountedPriceWithSubitems(_bl)) >= Math.Abs(totalDiff)
                        && Math.Abs(destinationArticle.GetTotalDiscountedPriceWithSubitems(_bl)) >= Math.Abs(totalDiff)
                        )
                    {
                        destinationArticlePair = pair;
                    }
                }
                if (destinationArticlePair.Src != null && destinationArticlePair.Dest != null)
                {
                    ((TransArticle)destinationArticlePair.Src).SetTotalPrice(((TransArticle)destinationArticlePair.Src).GetTotalPrice(_bl) - totalDiff);
                    ((TransArticle)destinationArticlePair.Dest).SetTotalPrice(((TransArticle)destinationArticlePair.Dest).GetTotalPrice(_bl) + totalDiff);
                    // Important!!! Now recalculate the totals accordingly
                    sourceTransaction.CalculateTransTotal(_bl);
                    destinationTransaction.CalculateTransTotal(_bl);
                }
                else
                {
                    // We shouldn't go here
                    Trace.Trc("*** MultiSplit Move Amount: a remaining amount of {0} was not moved as no fitting pair was found", totalDiff);
                }
            }

            TraceSplittedTransactions(_bl, Transactions, SourceTransaction, "AFTER MoveAmount");
            if (SourceTransaction.SubItemsCount == transactionCopy.SubItemsCount)
            {
                CleanWrongDeletedItems(SourceTransaction, transactionCopy);
            }
            // Removes source items that reached a zero price, except those marked as zero at
            // initialization and articles with additions.
            RemoveZeroItems(sourceTransaction);
            RemoveSelections();
            RemoveIsSelectAllFromTransactions();
            foreach (TransItem item in SourceTransaction.GetTransactionItems<TransItem>())
            {
                item.DeleteCustomField(FldSplitted);
            }

            // The hook receives the amount left unmoved, not the requested amount.
            _bl.PM.AfterMultiSplitMoveAmount(itemsList, amountToMove);

            RefreshListBoxes();
            StatusChanged = true;

            return true;
        }

        /// <summary>
        /// Scales an article and its subarticles to a new quantity by the ratio new/old; for
        /// example, 4 to 3 gives 0.75. With a reference article, its price and each subarticle
        /// price become their old value minus the reference's value at the same index. With
        /// roundPrice and no reference, the prices are rounded instead. Returns the summed price of
        /// non-addition subarticles; a zero quantity returns at once with 0.
        /// </summary>
        private void SetArticleQuantityWithChildren(TransArticle art, decimal newQuantity, bool roundPrice, TransArticle referenceArticleForPrices, out decimal childrenTotalPrice)
        {
            childrenTotalPrice = 0;
            if ((art.GetIsCountedArticle(_bl) == false && art.GetNotCountedQty(_bl) == 0) || (art.GetIsCountedArticle(_bl) && art.GetQuantity(_bl) == 0))
            {
                return;
            }
            // Copy of the prices before scaling, used for the correction further down.
            TransArticle artCopyBefore = (TransArticle)art.GetACopy(_bl, true);
            decimal scale;
            if (!art.GetIsCountedArticle(_bl))
            {
                scale = newQuantity / art.GetNotCountedQty(_bl);
            }
            else
            {
                scale = newQuantity / art.GetQuantity(_bl);
            }

            if (referenceArticleForPrices != null)
            {
                decimal totalPriceDifference = art.GetTotalPrice(_bl) - referenceArticleForPrices.GetTotalPrice(_bl);
                SetQtyPrice(art, newQuantity, totalPriceDifference);
            }
            else if (roundPrice)
            {
                SetQtyPrice(art, newQuantity, null);
            }

            for (int i = 0; i < art.SubItemsCount; i++)
            {
                TransArticle subArt = art[i] as TransArticle;
                if (subArt != null)
                {
                    if (subArt.Data.IsAddition == false)
                    {
                        if (referenceArticleForPrices != null)
                        {
                            // Subarticles are paired with the reference by index; a missing or
                            // non-article counterpart is skipped.
                            if (referenceArticleForPrices.SubItemsCount <= i)
                            {
                                continue;
                            }
                            TransArticle refArt = referenceArticleForPrices[i] as TransArticle;
                            if (refArt == null)
                            {
                                continue;
                            }
                            decimal totalPriceDifference = subArt.GetTotalPrice(_bl) - refArt.GetTotalPrice(_bl);
                            decimal calculatedQtyWeight = subArt.GetIsCountedArticle(_bl) ?
                                subArt.GetQuantity(_bl) * scale : subArt.GetNotCountedQty(_bl) * scale;

                            SetQtyPrice(subArt, calculatedQtyWeight, totalPriceDifference);
                        }
                        else
                        {
                            decimal calculatedQtyWeight = (subArt.GetIsCountedArticle(_bl) == false ?
                                subArt.GetNotCountedQty(_bl) * scale : subArt.GetQuantity(_bl) * scale);
                            if (roundPrice)
                            {
                                SetQtyPrice(subArt, calculatedQtyWeight, null);
                            }
                        }
                    }
                    // Where the old subitem price does not equal the new one plus the reference's,
                    // the subitem is set to the difference, for additions too, so each pair sums
                    // to the price from before the split.
                    if (referenceArticleForPrices != null && artCopyBefore.SubItemsCount > i && referenceArticleForPrices.SubItemsCount > i)
                    {
                        TransArticle artBefore = artCopyBefore[i] as TransArticle;
                        if (artBefore != null)
                        {
                            TransArticle refArt = referenceArticleForPrices[i] as TransArticle;
                            if (refArt != null && artBefore.GetTotalPrice(_bl) != subArt.GetTotalPrice(_bl) + refArt.GetTotalPrice(_bl))
                            {
                                subArt.SetTotalPrice(artBefore.GetTotalPrice(_bl) - refArt.GetTotalPrice(_bl));
                            }
                        }
                    }

                    if (subArt.Data.IsAddition == false)
                    {
                        childrenTotalPrice += subArt.GetTotalPrice(_bl);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the quantity, or the not-counted quantity, then the price: the given price, or the
        /// current price rounded. The price changes only when the quantity read back equals the
        /// requested one; otherwise a full-trace line is written and the price stays. For example,
        /// asking for 0.333 when the setter stores 0.33 leaves the price unchanged.
        /// </summary>
        private void SetQtyPrice(TransArticle art, decimal  calculatedQtyWeight, decimal? calculatedPrice)
        {
            if (!art.GetIsCountedArticle(_bl))
            {
                art.SetNotCountedQty(_bl, calculatedQtyWeight);
            }
            else
            {
                art.SetQuantity(_bl, calculatedQtyWeight);
            }
            if (!calculatedPrice.HasValue)
            {
                calculatedPrice = _bl.Round(art.GetTotalPrice(_bl));
            }
            if (art.GetTotalPrice(_bl) != calculatedPrice)
            {
                if (art.GetIsCountedArticle(_bl) == false && art.GetNotCountedQty(_bl) ==  calculatedQtyWeight
                    || art.GetIsCountedArticle(_bl) && art.GetQuantity(_bl) ==  calculatedQtyWeight)
                {
                    art.SetTotalPrice(calculatedPrice.Value);
                    return;

                } 
                Trace.TrcFull("Article price not changed for unmatching qty/weight:" +
                               "\nArticle: {0}"+ 
                               "\nQty/weight: Expected {1}, Actual {2}"+ 
                               "\nPrice:      Expected {3}, Actual {4}",
                               art.GetDescription(_bl),calculatedQtyWeight, !art.GetIsCountedArticle(_bl) ? art.GetNotCountedQty(_bl) : art.GetQuantity(_bl), calculatedPrice, art.GetTotalPrice(_bl));
            }
        }

        /// <summary>
        /// Recalculates each service supplement and returns their sum when the shop charges service
        /// as a percent or an absolute amount; otherwise returns 0.
        /// </summary>
        public static decimal GetServiceSupplementAmount(BLogic bLogic, Transaction transaction)
        {
            decimal serviceAmount = 0;

            if (bLogic.DB.Shop.ServiceType == DbShop.ServiceTypes.percent || bLogic.DB.Shop.ServiceType == DbShop.ServiceTypes.absoluteAmount)
            {
                foreach (var item in transaction.GetItems(TransItem.ItemTypes.TransServiceSupplement, false))
                {
                    TransServiceSupplement serviceSupplement = (TransServiceSupplement)item;
                    serviceSupplement.RecalculateAmount(bLogic);
                    serviceAmount += serviceSupplement.ServiceAmount;
                }
            }

            return serviceAmount;
        }

        /// <summary>
        /// Moves each seat's items to an entry named after the seat, and redraws once if anything
        /// moved.
        /// </summary>
        public void CreateBillForEachSeat()
        {
            // SkipSeat decides whether the first seat of the sorted list stays on Main.
            List<string> list = GetSeatNumbers();
            bool moved = false;

            foreach (string seatNum in list.Skip(SkipSeat() ? 1 : 0)) // if 0 seat exists, skip it and leave it registered to Main
            {
                MoveSeat(SourceTransaction, seatNum);
                moved = true;
            }

            if (moved)
            {
                RedrawListBoxes();
            }
        }

        /// <summary>
        /// True when every article and menu on Main has a non-empty seat number, which includes a
        /// Main with none. One article or menu without a seat makes it false.
        /// </summary>
        private bool SkipSeat()
        {
            bool skip = true;
            foreach (TransItem i in SourceTransaction.GetItems(typeof(TransItem), false))
            {
                string seatNumber = "";
                bool sth = false;

                TransArticle art = i as TransArticle;
                if (art != null)
                {
                    seatNumber = art.SeatNumber;
                    sth = true;
                }
                else
                {
                    TransMenu menu = i as TransMenu;

                    if (menu != null)
                    {
                        seatNumber = menu.SeatNumber;
                        sth = true;
                    }
                }
                if (string.IsNullOrEmpty(seatNumber))
                {
                    if (sth)
                    {
                        skip = false;
                    }
                }
            }

            return skip;
        }
        public void RefreshListBoxes()
        {
            foreach (string transactionKey in Transactions.Keys)
            {
                if (Transactions.TryGetValue(transactionKey, out Transaction transactionToUpdate))
                {
                    RefreshTransactionListBox(transactionToUpdate);
                }
            }
        }

        /// <summary>
        /// Recalculates one entry and tells the view. It fills a missing price level from the
        /// till's forced one, checks voucher differences, refreshes the customer, runs promotions
        /// when enabled or present unless inhibited, re-owns and recalculates discounts, and
        /// refreshes the cover charge. The totals and the refresh event come last, so the event
        /// carries the final totals.
        /// </summary>
        public void RefreshTransactionListBox(Transaction t)
        {
            if (t.Pricelevel == null)
            {
                if (_bl.DB.Till.ForcePricelevelID.HasValue)
                    t.SetPricelevel(_bl, _bl.DB.GetPricelevelByID(_bl.DB.Till.ForcePricelevelID.Value));
            }

            bool hasVouchers = false;
            foreach (object i in t.GetItems(typeof(TransPayment), false))
            {
                if (((TransPayment)i).IsVoucher)
                {
                    hasVouchers = true;
                    break;
                }
            }
            if (hasVouchers)
            {
                t.CheckVoucherDifference(_bl, true);
            }

            TransCustomer customer = t.Customer;
            if (customer != null)
            {
                customer.RefreshData(_bl.DB);
            }

            List<TransPromotion> promotions = t.GetTransactionItems<TransPromotion>();
            List<TransManualPromotion> manualPromotions = t.GetTransactionItems<TransManualPromotion>();
            if (t.CalculateAllPromotions || promotions.Any() || manualPromotions.Any())
            {
                t.SetCalculateAllPromotions(_bl, true);
                if (!_inihibitPromotionCalculation)
                {
                    _bl.PRM.CalculatePromotions(t);
                }
            }

            // Discounts other than Total ones get this transaction as owner before they are
            // recalculated.
            List<TransDiscount> discounts = t.GetTransactionItems<TransDiscount>();
            foreach (TransDiscount discount in discounts)
            {
                if (discount.Data.AppliedOn != DbDiscount.ApplicationType.Total)
                {
                    discount.Owner = t;
                }
                discount.CalculateDiscount(_bl, true);
            }

            // The cover charge works from the total at this point, after promotions and discounts.
            decimal basisSum = t.Total;
            ServiceManager.RefreshCoverCharge(_bl, t, ref basisSum);

            _bl.RefreshTransactionItems(false);
            t.CalculateTransTotal(_bl);
            _bl.PRM.ShowPromotionAddedArticles(t);
            _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, t);
        }

        /// <summary>
        /// Prefers the current entry when it has no customer, then Main, then the first other entry
        /// without one, which also becomes current. Returns null when every entry has a customer.
        /// </summary>
        private Transaction GetFirstTransactionWithoutCustomer()
        {
            Transaction t = null;

            if (!string.IsNullOrEmpty(CurrentSelectedTransactionKey) && Transactions.Keys.Contains(CurrentSelectedTransactionKey))
            {
                t = Transactions[CurrentSelectedTransactionKey];
            }

            if (t != null && t.Customer == null)
            {
                return t;
            }

            if (SourceTransaction.Customer == null)
            {
                return Transactions["Main"];
            }

            foreach (KeyValuePair<string, Transaction> entry in Transactions.Where(x => x.Key != "Main"))
            {
                if (entry.Value.Customer == null)
                {
                    CurrentSelectedTransactionKey = entry.Key;
                    _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, entry.Value);
                    return entry.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Decodes the card, checks the customer's validity dates against Main's bookkeeping date
        /// and its lock state, and assigns it. Promotions of the current entry are recalculated
        /// afterwards even when no customer was found for the card.
        /// </summary>
        public void AddCustomer(CardInfo cardInfo)
        {
            if (cardInfo == null)
            {
                return;
            }

            if (!_bl.DecodeBadge(cardInfo))
            {
                return;
            }

            DbCustomer customer = _bl.DB.GetCustomerByCardNum(cardInfo.CardNum, cardInfo.BalanceOnCard);
            if (customer != null)
            {
                if (customer.ValidFrom > SourceTransaction.BookkeepingDate)
                {
                    _bl.MsgError(Trl.T("Card '{0}'\nwill be valid starting from {1}!", customer.CardNum, customer.ValidFrom.ToString("d")));
                    return;
                }
                if (customer.ValidTo < SourceTransaction.BookkeepingDate)
                {
                    _bl.MsgError(Trl.T("Card '{0}'\nis expired on {1}!", customer.CardNum, customer.ValidTo.ToString("d")));
                    return;
                }
                if (!customer.IsValid)
                {
                    _bl.MsgError(Trl.T("Card '{0}' is locked!", customer.CardNum));
                    return;
                }
                AssignCustomer(customer, cardInfo);
                RefreshListBoxes();
            }

            if (!string.IsNullOrEmpty(CurrentSelectedTransactionKey) && Transactions.Keys.Contains(CurrentSelectedTransactionKey))
            {
                Transaction t = Transactions[CurrentSelectedTransactionKey];
                if (t != null)
                {
                    _bl.PRM.CalculatePromotions(t, false);
                }
            }
        }

        /// <summary>
        /// The hook can take over and stop the call by returning true. Scanning the same card on
        /// the current entry removes that customer, and the same card on any other entry is
        /// refused. Otherwise the customer goes to the first entry without one, or to a new entry;
        /// that entry takes one guest from Main when it has none and Main has more than one.
        /// </summary>
        public void AssignCustomer(DbCustomer customer, CardInfo cardInfo)
        {
            Transaction transaction = !string.IsNullOrEmpty(CurrentSelectedTransactionKey) && Transactions.ContainsKey(CurrentSelectedTransactionKey) ? Transactions[CurrentSelectedTransactionKey] : null;
            if (_bl.PM.BeforeMultiSplitAddedCustomer(transaction, customer, cardInfo))
            {
                return;
            }

            if (transaction?.Customer?.Info != null && transaction.Customer.Info.CardNum == cardInfo.CardNum)
            {
                transaction.RemoveCustomer(_bl, true);
                return;
            }

            // Looked up before the duplicate check, so the current key may already have moved to
            // another entry when the refusal follows.
            Transaction destination = GetFirstTransactionWithoutCustomer();

            foreach (var transactionInSplitting in Transactions.Values)
            {
                if (transactionInSplitting.Customer?.Info != null && transactionInSplitting.Customer.Info.CardNum == cardInfo.CardNum)
                {
                    _bl.MsgError(Trl.T("The customer with card number {0} is already present in a transaction", cardInfo.CardNum));
                    return;
                }
            }
            
            if (destination == null)
            {
                destination = CreateTransaction(false, true);
            }

            destination.AddCustomer(_bl, customer, cardInfo, false, false);
            if (destination.GuestsNum == 0 && SourceTransaction.GuestsNum > 1)
            {
                destination.SetGuestsNum(_bl, 1);
                SourceTransaction.SetGuestsNum(_bl, SourceTransaction.GuestsNum - 1);
            }

            _bl.PM.AfterMultiSplitAddedCustomer(destination, customer, cardInfo);
        }

        public void RedrawListBoxes()
        {
            _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, null, "");
            RefreshListBoxes();
        }

        /// <summary>
        /// Adds every other open suspended bill of the same table as an entry keyed by its bill
        /// number, in ascending bill order. Returns false as soon as one bill cannot be retrieved;
        /// entries added before that stay. No open tables means true.
        /// </summary>
        private bool LoadSuspendedTransactions(TransTable table, int mainBillNum)
        {
            DbSuspendedTable[] tables = _bl.DBM.Suspensions.GetOpenTables(0);
            if (tables != null)
            {
                Array.Sort(tables, (table1, table2) => table1.BillNum.CompareTo(table2.BillNum));
                foreach (var susTable in tables)
                {
                    if (susTable.TableID == table.Data.TableID)
                    {
                        Transaction transaction = new Transaction(_bl.DB.Counters.GetNextTransItemID(), _bl.DB.Till.ID,
                            _bl.CurrentOperator, _bl.DB.Till.ID, _bl);
                        if (_bl.DBM.Suspensions.RetrieveTable(ref transaction, table.Data.TableID, susTable.BillNum, false, false))
                        {
                            // Skipped when the bill is the main one or its number is already a
                            // key.
                            if (transaction != null && !Transactions.ContainsKey(transaction.Table.Data.BillNum.ToString()) &&
                                transaction.Table.Data.BillNum != mainBillNum)
                            {
                                Transactions[susTable.BillNum.ToString()] = transaction;
                            }
                        }
                        else
                        {
                            _bl.MsgError(Trl.T("Unable to resume all the bills on the table, aborting operation."));
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Saves every split transaction with sale items as a suspended bill on the table. Empty
        /// ones are cleared, and their guests are passed to the next transaction with items, or
        /// back to Main. Bill numbers already used in this save get the next free database number.
        /// Exceptions are logged and make the method return false; otherwise the plugin result
        /// decides the return value.
        /// </summary>
        public bool SaveTransactions(int multiSplitMode)
        {
            // A bill without a table returns false before any work, without calling the after
            // hook.
            if (OriginalTransaction.Table == null)
            {
                return false;
            }
            
            bool saveFailed = false;
            try
            {
                // Bills of entries removed during the split are cleared first.
                if (_toRemoveSuspendTransactions.Count >= 1)
                {
                    foreach (var table in _toRemoveSuspendTransactions)
                    {
                        if (!string.IsNullOrEmpty(table.GUID))
                        {
                            _bl.DBM.Suspensions.ClearSuspendTable(table, false, "SaveTransactions");
                        }
                    }
                    _toRemoveSuspendTransactions.Clear();
                }

                // For example, an empty Main with 3 guests followed by entry 1 with items and 0
                // guests leaves Main with 0 and entry 1 with 3.
                int guests = 0;
                foreach (Transaction temp in this.Transactions.Values)
                {
                    if (!temp.GetHasSaleItemsDefined(_bl))
                    {
                        if (Equals(temp, SourceTransaction))
                        {
                            guests += temp.GuestsNum;
                            temp.SetGuestsNum(_bl, 0);
                        }
                        else
                        {
                            SourceTransaction.SetGuestsNum(_bl, SourceTransaction.GuestsNum + temp.GuestsNum);
                            temp.SetGuestsNum(_bl, 0);
                        }
                    }
                    else
                    {
                        temp.SetGuestsNum(_bl, temp.GuestsNum + guests);
                        guests = 0;
                    }
                }
                
                _bl.SupplementsManager.AfterSplitTransaction(Transactions.Values.ToList());

                // Planned bill numbers per key, used only by the preprint path through
                // AssignBillNum.
                Dictionary<string, int?> transKeyToBillNumDict = RetrieveTransactionsBillNumbers();
                List<int> databaseBillNumbers = new List<int>();
                List<int> surelyAssignedNumbers = new List<int>();
                // Bill numbers already stored for this table, read only when persistence is
                // loaded.
                if (_bl.PersistenceManager.IsLoaded())
                {
                    _bl.PersistenceManager.Persist.GetSuspendedTablesBillNumbers(_bl.DB.Shop.ID,
                        out List<ITableDocument> _, out Dictionary<int, List<int>> openTablesBillNumbers, OriginalTransaction.Table.Table.ID);
                    openTablesBillNumbers.TryGetValue(OriginalTransaction.Table.Table.ID, out databaseBillNumbers);
                }

                foreach (string transKey in Transactions.Keys)
                {
                    Transactions.TryGetValue(transKey, out Transaction transaction);

                    if (transaction == null)
                    {
                        continue;
                    }

                    if (!transaction.GetHasSaleItemsDefined(_bl))
                    {
                        if (transaction.Table != null)
                        {
                            _bl.DBM.Suspensions.ClearSuspendTable(transaction.Table.Data, false, "SaveTransaction");
                        }
                        continue;
                    }

                    // Production centers are printed for each entry with items before it is
                    // suspended.
                    ProductionCentersManager manager = new ProductionCentersManager(_bl, transaction);
                    manager.Print();

                    // Each article of the original bill passes its printed status to every article
                    // with the same ID in any entry.
                    OriginalTransaction.GetTransactionItems<TransArticle>().ForEach(ta => Transactions.Values.Cast<Transaction>().ToList().
                        ForEach(t => t.GetTransactionItems<TransArticle>().Where(ta2 => ta2.ID == ta.ID).ToList().
                            ForEach(ta2 => ta2.SetPrintedStatus(_bl, ta.printedStatus))));

                    // Preprint mode sets the planned bill number and prints a preliminary bill
                    // when permitted and under the preprint limit.
                    if (multiSplitMode == (int)MultiSplitModes.Preprint)
                    {
                        AssignBillNum(transKeyToBillNumDict, transKey, transaction);
                        if (_bl.CheckPermission("PreprintTransaction"))
                        {
                            transaction.SetCalculateAllPromotions(_bl, true);
                            _bl.SetCurrentTransaction(transaction);
                            if (_bl.CheckMaxPreprint(true, _bl.DB.Till.BillTemplateID, transaction))
                            {
                                _bl.PreprintBill(transaction, true, _bl.DB.Till.BillTemplateID);
                                _bl.LogPrintFunctions(transaction.TransNum, 0, 38);
                            }
                        }
                    }

                    // Entries without a table are printed but not suspended.
                    if (transaction.Table == null)
                    {
                        continue;
                    }
                    
                    // Articles from BreakupMenu get their old promotion exclusion back before
                    // saving.
                    List<TransArticle> promotionSplitArticles = new List<TransArticle>();
                    foreach (var art in transaction.GetTransactionItems<TransArticle>())
                    {
                        if (art.GetCustomField(FldPrevExcludedFromPromotionValue) != null)
                        {
                            art.ExcludedFromPromotions = SafeConvert.ToBoolean(art.GetCustomField(FldPrevExcludedFromPromotionValue));
                            art.DeleteCustomField(FldPrevExcludedFromPromotionValue);
                            promotionSplitArticles.Add(art);
                        }
                    }

                    // A bill number already used in this save is replaced by the highest stored
                    // number plus one, stepping past taken numbers: stored numbers 1, 2 and 5 give
                    // 6.
                    if (_bl.PersistenceManager.IsLoaded() && surelyAssignedNumbers.Contains(transaction.Table.Data.BillNum))
                    {
                        int newNumber = databaseBillNumbers.Max() + 1;
                        while (databaseBillNumbers.Contains(newNumber))
                        {
                            ++newNumber;
                        }

                        databaseBillNumbers.Add(newNumber);
                        surelyAssignedNumbers.Add(newNumber);
                        transaction.Table.Data.BillNum = newNumber;
                    }
                    else
                    {
                        surelyAssignedNumbers.Add(transaction.Table.Data.BillNum);
                    }

                    if (_bl.DBM.Suspensions.SuspendTable(transaction, false))
                    {
                        _bl.DBM.Suspensions.UnlockSuspendedTable(transaction.Table, true);
                    }
                    else
                    {
                        // When suspending fails, the articles get their marker and exclusion back
                        // as they were before this save.
                        promotionSplitArticles.ForEach(art =>
                        {
                            art.SetCustomField(FldPrevExcludedFromPromotionValue, art.ExcludedFromPromotions);
                            art.ExcludedFromPromotions = true;
                        });
                    }
                  
                }
            }
            catch (Exception e)
            {
                // An exception stops the loop, so the remaining entries are not saved; the after
                // hook still runs.
                Trace.LogException(e);
                saveFailed = true;
            }

            bool error = false;
            List<Transaction> transactions = new List<Transaction>(Transactions.Values.ToList());
            _bl.PM.AfterSplitTransaction(transactions, ref error);
            return !error && !saveFailed;
        }

        /// <summary>
        /// Assigns a planned bill number to each key: the table's number, or the key's position
        /// plus one for entries without a table; keys with a wrong table count get no entry. A
        /// number seen a second time in key order is replaced by the next value above the highest
        /// table number. For example, Main 3, entry 1 with 3 and entry 2 with 4 become 3, 5 and 4.
        /// </summary>
        private Dictionary<string, int?> RetrieveTransactionsBillNumbers()
        {
            Dictionary<string, int?> transactionBillNumberDictionary = new Dictionary<string, int?>();
            int bilNumCounter = 1;
            foreach (string transKey in Transactions.Keys)
            {
                this.Transactions.TryGetValue(transKey, out Transaction transaction);
                if (transaction == null)
                {
                    transactionBillNumberDictionary[transKey] = null;
                    Trace.Log("Multisplit error on RetrieveTransactionsBillNumbers: transaction is null");
                    continue;
                }
                // Positional numbers do not raise the counter but do take part in the duplicate
                // check below.
                if (transaction.Table == null)
                {
                    {
                        int index = Transactions.Keys.ToList().IndexOf(transKey);
                        transactionBillNumberDictionary[transKey] = index + 1;
                        continue;
                    }
                }

                var tables = transaction.GetTransactionItems<TransTable>();
                if (tables.Count != 1)
                {
                    Trace.Log("Multisplit error on RetrieveTransactionsBillNumbers: wrong TransTable count: " + tables.Count);
                    Trace.Log("RetrieveTransactionsBillNumbers: TransNum: " + transaction.TransNum);
                    if (transaction.Table.Table != null && transaction.Table.Table.Code != null)
                    {
                        Trace.Log("RetrieveTransactionsBillNumbers: Transaction table code: " + transaction.Table.Table.Code);
                    }
                    continue;
                }
                if (tables[0] == null)
                {
                    Trace.Log("Multisplit error on RetrieveTransactionsBillNumbers: TransTable is null");
                    continue;
                }

                TransTable table = tables[0];
                if (table == null)
                {
                    Trace.Log("Multisplit error on RetrieveTransactionsBillNumbers: TransTable cast error");
                    continue;
                }

                transactionBillNumberDictionary[transKey] = table.Data.BillNum;
                if (table.Data.BillNum > bilNumCounter)
                {
                    bilNumCounter = table.Data.BillNum;
                }
            }

            List<string> transKeys = new List<string>();
            foreach (string key in transactionBillNumberDictionary.Keys)
            {
                transKeys.Add(key);
            }

            // Replacement numbers start one above the highest table bill number.
            bilNumCounter++;
            Dictionary<int, int> currentRetrievedBillNumbers = new Dictionary<int, int>();
            foreach (string transKey in transKeys)
            {
                int? currentBillNum = transactionBillNumberDictionary[transKey];
                if (currentBillNum != null)
                {
                    if (currentRetrievedBillNumbers.ContainsKey(currentBillNum.Value))
                    {
                        currentRetrievedBillNumbers[currentBillNum.Value]++;
                        transactionBillNumberDictionary[transKey] = bilNumCounter;
                        bilNumCounter++;
                    }
                    else
                    {
                        currentRetrievedBillNumbers[currentBillNum.Value] = 1;
                    }
                }
                else
                {
                    Trace.Log("Multisplit error on RetrieveTransactionsBillNumbers: error during the dictionary iteration");
                }
            }
            return transactionBillNumberDictionary;
        }

        /// <summary>
        /// Writes the planned number into the entry's single table. Null arguments, no table,
        /// several tables or no planned number only log and leave the table as it is.
        /// </summary>
        private static void AssignBillNum(Dictionary<string,int?> transKeyToBillNumDict, string transKey, Transaction transaction)
        {
            if (transKeyToBillNumDict == null || string.IsNullOrEmpty(transKey) || transaction == null)
            {
                Trace.Log("Multisplit error: Unable to assign BillNum");
                return;
            }
            var tables = transaction.GetTransactionItems<TransTable>();
            if (tables.Count == 0)
            {
                Trace.Log("Multisplit error on AssingBillNum: The key " + transKey + " does not have associated a TransTable");
                return;
            }
            if (tables.Count > 1)
            {
                Trace.Log("Multisplit error on AssingBillNum: The key " + transKey + " has too many TransTable");
                return;
            }
            if (tables[0] == null)
            {
                Trace.Log("Multisplit error on AssingBillNum: The key " + transKey + " has a null TransTable");
                return;
            }
            TransTable table = tables[0];
            if (table == null)
            {
                Trace.Log("Multisplit error on AssingBillNum: The TransTable associated fo the key " + transKey + " is null");
                return;
            }
            if (transKeyToBillNumDict[transKey] == null)
            {
                Trace.Log("Multisplit error on AssingBillNum: The key " + transKey + " does not have associated any BillNum");
                return;
            }
            table.Data.BillNum = transKeyToBillNumDict[transKey].Value;
        }

        /// <summary>
        /// Toggles the current entry: the current key deselects, another key selects, and an
        /// unknown key clears the selection. wasAlreadySelected is true when the key differed from
        /// the current one; in that case, or when nothing is selected afterwards, every other
        /// entry's selection and select-all flag are cleared. For example, with entry 1 current,
        /// selecting entry 1 again leaves no key and clears all entries.
        /// </summary>
        public void SelectTransaction(string transactionKey, bool refreshTransaction = true)
        {
            bool wasAlreadySelected = false;
            if (Transactions.TryGetValue(transactionKey, out Transaction transaction))
            {
                wasAlreadySelected = CurrentSelectedTransactionKey != transactionKey;
                CurrentSelectedTransactionKey = CurrentSelectedTransactionKey == transactionKey ? null : transactionKey;
                if (refreshTransaction)
                {
                    _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, transaction);
                    _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, transactionKey);
                }
            }
            else
            {
                wasAlreadySelected = CurrentSelectedTransactionKey != transactionKey;
                CurrentSelectedTransactionKey = null;
            }

            if (wasAlreadySelected || string.IsNullOrWhiteSpace(CurrentSelectedTransactionKey))
            {
                foreach (string key in Transactions.Keys)
                {
                    if (Transactions[key].GetSelected() != null && key != CurrentSelectedTransactionKey)
                    {
                        Transactions[key].ClearSelection(_bl);
                        Transactions[key].SetCustomField(FldIsSelectAll, false);
                        _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, Transactions[key]);
                    }
                }
            }
        }

        /// <summary>
        /// Walks up the owner chain to the first movable item owned directly by a transaction;
        /// returns null when the chain reaches a transaction first.
        /// </summary>
        public TransItem GetSplitItemToMove(TransItem item)
        {
            if (item is IMovable && item.Owner is Transaction)
            {
                return item;
            }

            if (item is Transaction)
            {
                return null;
            }

            return GetSplitItemToMove(item.Owner);
        }

        /// <summary>
        /// Moves the movable top-level items from source to destination, then balances guests,
        /// removes trailing empty entries and refreshes both sides. A select-all flag on the source
        /// forces whole-item moves, and null transactions only log and return.
        /// </summary>
        public void MoveItems(Transaction sourceTransaction, Transaction destinationTransaction, List<TransItem> itemsList, bool moveWholeItem = false)
        {
            TraceMoveItems(sourceTransaction, destinationTransaction, itemsList.ToList());
            if (sourceTransaction == null || destinationTransaction == null)
            {
                return;
            }
            object isSelectAll = sourceTransaction.GetCustomField(FldIsSelectAll);

            if (isSelectAll != null && (bool)isSelectAll)
            {
                moveWholeItem = true;
            }
            _bl.PM.BeforeMultiSplitMoveItems(sourceTransaction, destinationTransaction, itemsList, 1, 1);

            foreach (TransItem itemToBeMoved in itemsList)
            {
                if (itemToBeMoved is IMovable movableItem && itemToBeMoved.Owner.GetType() == typeof(Transaction))
                {
                    movableItem.Move(_bl, sourceTransaction, destinationTransaction, moveWholeItem);
                }
            }

            if (itemsList.Any())
            {
                if (sourceTransaction.GuestsNum > 0 || OriginalTransaction.GuestsNum > 0)
                {
                    Transaction transWithMaxGuests = Transactions.FirstOrDefault(x => x.Value.GuestsNum == Transactions.Max(y => y.Value.GuestsNum)).Value;
                    // Copy of the source without its cover article, so a source holding only the
                    // cover counts as empty.
                    Transaction sourceTransCopy = (Transaction)sourceTransaction.GetACopy(_bl, true, false);
                    sourceTransCopy.RemoveItem(ServiceManager.GetCoverArticle(sourceTransCopy)); // Do not count the cover article

                    // A guestless destination gets one guest: from the source while it still has
                    // items, or from the entry with the most guests when the source has at most
                    // one and that entry has more. An emptied source gives all its guests. For
                    // example, Main with 3 guests moving some items to an empty entry 2 ends as 2
                    // and 1.
                    if (destinationTransaction.GuestsNum == 0)
                    {
                        if (sourceTransCopy.GetHasSaleItemsDefined(_bl))
                        {
                            destinationTransaction.SetGuestsNum(_bl, destinationTransaction.GuestsNum + 1);
                            if (sourceTransaction.GuestsNum <= 1 && transWithMaxGuests.GuestsNum > 1 && sourceTransCopy.GetHasSaleItemsDefined(_bl))
                            {
                                transWithMaxGuests.SetGuestsNum(_bl, transWithMaxGuests.GuestsNum - 1);
                                transWithMaxGuests.CalculateTransTotal(_bl);
                                RefreshTransactionListBox(transWithMaxGuests);
                            }
                            else
                            {
                                sourceTransaction.SetGuestsNum(_bl, sourceTransaction.GuestsNum - 1);
                                sourceTransaction.CalculateTransTotal(_bl);
                            }
                        }
                        else
                        {
                            destinationTransaction.SetGuestsNum(_bl, destinationTransaction.GuestsNum + sourceTransaction.GuestsNum);
                            sourceTransaction.SetGuestsNum(_bl, 0);
                            sourceTransaction.CalculateTransTotal(_bl);
                        }
                    }
                    else if (!sourceTransCopy.GetHasSaleItemsDefined(_bl))
                    {
                        destinationTransaction.SetGuestsNum(_bl, destinationTransaction.GuestsNum + sourceTransaction.GuestsNum);
                        sourceTransaction.SetGuestsNum(_bl, 0);
                        sourceTransaction.CalculateTransTotal(_bl);
                    }
                }
            }
            
            // From the last key backwards, collects empty entries without a customer until it
            // reaches Main, an entry with items or one with a customer; their guests go to Main.
            List<string> keysToRemove = new List<string>();
            for (int i = Transactions.Keys.Count - 1; i >= 0; i--)
            {
                string key = Transactions.ElementAt(i).Key;
                if (Transactions.TryGetValue(key, out Transaction ts))
                {
                    if (ts.Equals(SourceTransaction) || ts.GetHasSaleItemsDefined(_bl) || ts.Customer != null)
                    {
                        break;
                    }
                    keysToRemove.Add(key);
                    SourceTransaction.SetGuestsNum(_bl, SourceTransaction.GuestsNum + ts.GuestsNum);
                    ts.SetGuestsNum(_bl, 0);
                }
            }

            // The collected entries are removed only if the last entry is still empty and has no
            // customer, and each removal needs more than two entries. For example, Main, 1 with
            // items, 2 empty and 3 empty drops 3 and 2, while Main with an empty 1 keeps both.
            if (keysToRemove.Count >= 1)
            {
                if (!Transactions.Last().Value.GetHasSaleItemsDefined(_bl)) // Remove only if empty transaction 
                {
                    if (Transactions.Last().Value.Customer == null)
                    {
                        foreach (string key in keysToRemove)
                        {
                            if (Transactions.Keys.Count > 2)
                            {
                                if (this.Transactions[key] != null && this.Transactions[key].Table != null && this.Transactions[key].Table.Data != null)
                                {
                                    _toRemoveSuspendTransactions.Add(this.Transactions[key].Table.Data);
                                }
                                Transactions.Remove(key);
                                _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, key, true);
                            }
                        }
                    }
                }
            }

            // The supplements hook may replace the source through its ref argument, and the calls
            // after it use that transaction.
            _bl.SupplementsManager.AfterSplitOperationMoveItems(ref sourceTransaction, destinationTransaction);
            _bl.PM.AfterMultiSplitMoveItems(sourceTransaction, destinationTransaction, itemsList);
            RemoveSelections();
            RemoveIsSelectAllFromTransactions();
            RemoveZeroDiscounts(sourceTransaction);
            RemoveZeroDiscounts(destinationTransaction);
            RefreshTransactionListBox(sourceTransaction);
            RefreshTransactionListBox(destinationTransaction);
            StatusChanged = true;
        }

        /// <summary>
        /// Removes discounts that were not entered by promotions, do not apply to the whole
        /// transaction and are now worth zero.
        /// </summary>
        private void RemoveZeroDiscounts(Transaction transaction)
        {
            foreach (TransDiscount discount in transaction.GetTransactionItems<TransDiscount>())
            {
                if (discount.Entered != TransItem.EnterMode.Promotion && discount.Data.AppliedOn != DbDiscount.ApplicationType.WholeTransaction && discount.TotalDiscount == 0)
                {
                    transaction.RemoveItem(discount);
                }
            }
        }

        /// <summary>
        /// Collects first and deletes afterwards, so positions do not shift inside the index loop.
        /// Zero-priced articles with additions, and items marked zero at initialization, are kept.
        /// </summary>
        private void RemoveZeroItems(Transaction transaction)
        {
            List<TransItem> itemsToRemove = new List<TransItem>();
            for (int i = 0; i < transaction.SubItemsCount; i++)
            {
                TransArticle art = transaction[i] as TransArticle;
                if (art != null && art.GetTotalPrice(_bl) == 0 && art.GetCustomField(FldZeroAmount) == null)
                {
                    List<TransArticle> additions = art.GetAdditions().ToList();
                    if(additions == null || additions.Count == 0)
                        itemsToRemove.Add(art);
                }
                TransMenu menu = transaction[i] as TransMenu;
                if (menu != null && menu.GetTotalPrice(_bl) == 0 && menu.GetCustomField(FldZeroAmount) == null)
                {
                    itemsToRemove.Add(menu);
                }
            }
            foreach (TransItem itemToRemove in itemsToRemove)
            {
                transaction.DeleteItem(_bl, itemToRemove);
            }
        }

        /// <summary>
        /// Walks the discount values from last to first and handles each one that belongs to a
        /// non-promotion source discount applying to all previous articles, items to total or
        /// total. When the destination has no item with the same IDs, a copy is added, and an
        /// amount discount is also taken off the source. The copy and the item are then
        /// repositioned through repeated rounds of select, Scroll and clear.
        /// </summary>
        public static void MoveDiscountsAppliedOnPrecedingItems(BLogic bl, TransItem item, List<DiscountValue> discountValues, Transaction sourceTransaction, Transaction destinationTransaction)
        {
            if (discountValues.Any())
            {
                for (int i = discountValues.Count - 1; i >= 0; i--)
                {
                    DiscountValue dv = discountValues[i];
                    TransDiscount disc = sourceTransaction.GetItem<TransDiscount>(dv.TransDiscountItemID);
                    if (disc != null && disc.Entered != TransItem.EnterMode.Promotion)
                    {
                        if (disc.Data.AppliedOn == DbDiscount.ApplicationType.AllPreviousArticles || disc.Data.AppliedOn == DbDiscount.ApplicationType.ItemsToTotal || disc.Data.AppliedOn == DbDiscount.ApplicationType.Total)
                        {
                            TransDiscount dest = (TransDiscount)destinationTransaction.GetItem(disc.TillID, disc.ItemID);
                            if (dest == null)
                            {
                                TransDiscount newItem = (TransDiscount)disc.GetACopy(bl, true, false, true);
                                destinationTransaction.AddItem(bl, newItem);
                                if (disc.Data.Type == DbDiscount.DiscountType.AmountDiscount ||
                                    disc.Data.Type == DbDiscount.DiscountType.AmountDiscount)
                                {
                                    sourceTransaction.DeleteItem(bl, disc);
                                }
                                // Rounds for the copy: by default its index in the destination;
                                // when it matches a source discount that has an earlier discount,
                                // its distance to that earlier discount minus one.
                                int index = destinationTransaction.SubItemsCount - 1;
                                List<TransDiscount> discounts = sourceTransaction.GetTransactionItems<TransDiscount>();
                                for (int j = 0; j < discounts.Count; j++)
                                {
                                    if (newItem.Equals(discounts[j]))
                                    {
                                        if (j > 0)
                                        {
                                            int newItemIndex = destinationTransaction.IndexOf(newItem);
                                            int previousDiscountIndex = destinationTransaction.IndexOf(discounts[j - 1]);
                                            index = newItemIndex - previousDiscountIndex - 1;
                                        }
                                    }
                                }
                                for (int j = 0; j < index; j++)
                                {
                                    destinationTransaction.Select(bl, newItem, true);
                                    destinationTransaction.Scroll(bl, true);
                                    destinationTransaction.ClearSelection(bl);
                                }
                                // Rounds for the item: its index minus the discount's index; for
                                // example, an item at 5 and a discount at 2 give 3 rounds.
                                int indexItem = destinationTransaction.IndexOf(item);
                                int indexDiscount = destinationTransaction.IndexOf(newItem);
                                for(int j = 0; j < indexItem - indexDiscount; j++)
                                {
                                    destinationTransaction.Select(bl, item, true);
                                    destinationTransaction.Scroll(bl, true);
                                    destinationTransaction.ClearSelection(bl);
                                }
                            }
                            else
                            {
                                int indexItem = destinationTransaction.IndexOf(item);
                                int indexDiscount = destinationTransaction.IndexOf(dest);
                                for (int j = 0; j < indexItem - indexDiscount; j++)
                                {
                                    destinationTransaction.Select(bl, item, true);
                                    destinationTransaction.Scroll(bl, true);
                                    destinationTransaction.ClearSelection(bl);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gathers the source's items whose seat equals the number, where items that are neither
        /// article nor menu count as seat "0". It then gets or creates an entry named after the
        /// seat and moves the items whole.
        /// </summary>
        public void MoveSeat(Transaction sourceTransaction, string seatNumber)
        {
            string logMessage = $"MoveSeat. Seat to move=[{seatNumber}].";
            List<TransItem> itemsList = new List<TransItem>();
            foreach (TransItem i in sourceTransaction.GetItems(typeof(TransItem), false))
            {
                string seat = "0";
                TransArticle art = i as TransArticle;
                if (art != null)
                {
                    seat = art.SeatNumber;
                }
                else
                {
                    TransMenu menu = i as TransMenu;
                    if (menu != null)
                    {
                        seat = menu.SeatNumber;
                    }
                }
                if (seat == seatNumber)
                {
                    itemsList.Add(i);
                }
            }
            logMessage += " items=";
            foreach (var item in itemsList)
            {
                logMessage += $"[Desc={item.GetDescription(_bl)} ID={item.ID}{QuantityInfo(_bl, " ", item)}]";
            }
            Trace.Log($"{TraceBaseMessage}{logMessage}");

            if (!Transactions.ContainsKey(seatNumber))
            {
                // Not forced, so an empty entry may be reused and renamed to the seat.
                CreateDestinationTransaction(seatNumber, false);
                if (Transactions.TryGetValue(seatNumber, out Transaction destination))
                {
                    _bl.CoordinEvent(BLogic.BLogicEvents.RefreshMultiSplitTransaction, destination, seatNumber);
                }
            }
            if (Transactions.TryGetValue(seatNumber, out Transaction temp))
            {
                MoveItems(sourceTransaction, temp, itemsList, true);
            }
            RedrawListBoxes();
        }
        /// <summary>
        /// Logs what MoveItems received, or why there is nothing to move; entry names are found by
        /// GUID.
        /// </summary>
        private void TraceMoveItems(Transaction sourceTransaction, Transaction destinationTransaction, List<TransItem> itemsList)
        {
            if (sourceTransaction == null)
            {
                Trace.Log($"{TraceBaseMessage}MoveItems - sourceTransaction is null");
                return;
            }
            if (destinationTransaction == null)
            {
                Trace.Log($"{TraceBaseMessage}MoveItems - destinationTransaction is null");
                return;
            }
            if (itemsList == null)
            {
                Trace.Log($"{TraceBaseMessage}MoveItems - itemsList is null");
                return;
            }
            if (!itemsList.Any())
            {
                Trace.Log($"{TraceBaseMessage}MoveItems - itemsList is empty");
                return;
            }

            string items = "";
            foreach (TransItem item in itemsList)
            {
                items += $"[ItemID={item?.ItemID} Desc={item?.GetDescription(_bl)}{QuantityInfo(_bl, " ", item)}#]";
            }

            string s = "";
            string d = "";
            foreach (var item in Transactions)
            {
                if (item.Value?.GUID == sourceTransaction.GUID)
                {
                    s = item.Key;
                }
                if (item.Value?.GUID == destinationTransaction.GUID)
                {
                    d = item.Key;
                }
                if (!string.IsNullOrEmpty(s) && !string.IsNullOrEmpty(d))
                {
                    break;
                }
            }
            
            string debugMessage = $"MoveItems Src=[{s}] Dst=[{d}] ItemsNumber={itemsList.Count} ";
            debugMessage += $"SrcGuestNum=[{sourceTransaction.GuestsNum}] DestGuestNum=[{destinationTransaction.GuestsNum}] ";
            debugMessage += $"ItemsList={items}";

            Trace.Log($"{TraceBaseMessage}{debugMessage}");
        }
        /// <summary>
        /// Writes one trace message with the table, each entry's guest count, and each article's
        /// quantity and offered amount. Writes nothing when the dictionary is empty or the source
        /// is null.
        /// </summary>
        public static void TraceSplittedTransactions(BLogic bl, Dictionary<string, Transaction> transactions, Transaction sourceTransaction, string msgInfo, bool traceFull = false)
        {
            if (transactions == null || transactions.Keys.Count == 0 || sourceTransaction == null)
            {
                return;
            }
            TransTable table = sourceTransaction.GetFirstItemOf<TransTable>();
            string message = $"{TraceBaseMessage}{msgInfo} transactions on [{table?.GetDescription(bl)}] GUID=[{table?.Data.GUID}]\n";
            foreach (var item in transactions)
            {
                if (item.Value == null)
                {
                    message += $"Trans=[{item.Key}]-[NULL]\n";
                }
                else
                {
                    message += $"Trans=[{item.Key}] GuestNum=[{item.Value?.GuestsNum}]\n";
                    foreach (TransArticle art in item.Value.GetTransactionItems<TransArticle>())
                    {
                        string offeredAmountInfo = art.Offered? $"OfferedAmount={art.GetOfferedAmount(bl)}":"";
                        message += $"Art{art.ItemID}=[{art.GetDescription(bl)}]{QuantityInfo(bl, " ", art)}{offeredAmountInfo}\n";
                    }
                }
            }
            if (traceFull)
            {
                Trace.TrcFull($"{TraceBaseMessage}{message}");
            }
            else
            {
                Trace.Log($"{TraceBaseMessage}{message}");
            }
        }

        /// <summary>
        /// Key of the entry with the same GUID, or an empty string.
        /// </summary>
        private string SplittedTransName(Transaction trans)
        {
            string res = "";
            if (trans != null)
            {
                foreach (var item in Transactions)
                {
                    if (item.Value != null && item.Value.GUID == trans.GUID)
                    {
                        res = item.Key;
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Header plus the article's quantity description, falling back to the counted quantity in
        /// invariant culture; other items return just the header.
        /// </summary>
        public static string QuantityInfo(BLogic bl, string header, TransItem transItem)
        {
            string info = header;
            if (transItem != null)
            {
                TransArticle art = transItem as TransArticle;
                if (art != null)
                {
                    string qty = art.GetQuantityDescription(bl);
                    if (string.IsNullOrEmpty(qty) && art.GetIsCountedArticle(bl))
                    {
                        qty = art.GetQuantity(bl).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    info += $"Quantity=[{qty}]";
                }
            }
            return info;
        }

        /// <summary>
        /// Puts the business logic object back and reattaches the transactions. On a mobile device
        /// a table bill must still exist on the server; otherwise the dump file is deleted and
        /// false is returned, which makes DeserializeMultiSplitManager drop the manager. Exceptions
        /// are logged and the call still returns true.
        /// </summary>
        public bool AfterDeserialization(BLogic bLogic)
        {
            _bl = bLogic;
            try
            {
                if (SourceTransaction != null)
                {
                    SourceTransaction.AfterDeserialization(_bl, false);
                    if (SourceTransaction.Table != null && _bl.NodeType == MSPNodeType.MobileDevice)
                    {
                        if (!_bl.DBM.Suspensions.GetSuspendedTable(SourceTransaction.Table.Data.TableID,
                            SourceTransaction.Table.Data.BillNum, true, out DbSuspendedTable suspTable))
                        {
                            Trace.Trc("Error retrieving table transaction from server till while loading split dump");
                            CleanSuspendedMultiSplit(_bl);
                            return false;
                        }
                        if (suspTable == null)
                        {
                            Trace.Trc("The table is no more present on the server while loading split dump");
                            CleanSuspendedMultiSplit(_bl);
                            return false;
                        }
                    }
                }
                
                SourceTransaction?.AfterDeserialization(_bl, false);
                OriginalTransaction?.AfterDeserialization(_bl, false);
                if (Transactions != null && Transactions.Count > 0)
                {
                    foreach (Transaction t in Transactions.Values)
                    {
                        t.AfterDeserialization(_bl, false);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }

            return true;
        }

        /// <summary>
        /// One dump file per operator in the temporary objects folder; no operator means ID 0.
        /// </summary>
        private static string GetFileName(BLogic bLogic)
        {
            int operatorId = 0;
            if (bLogic.CurrentOperator != null)
            {
                operatorId = bLogic.CurrentOperator.ID;
            }
            return bLogic.DBM.TemporaryObjectsDir + "Op_" + operatorId + "_MultiSplitManager.xml";
        }

        /// <summary>
        /// Without an active manager, the dump is deleted instead of written.
        /// </summary>
        public static void SerializeCurrentMultiSplitManager(BLogic bLogic)
        {
            string fileName = GetFileName(bLogic);
            if (bLogic.MSM == null)
            {
                System.IO.File.Delete(fileName);
                return;
            }
            MultiSplitManager m = (MultiSplitManager)bLogic.MSM;
            QUAVORIX.Serialization.XMLs.Serializator.SerializeFile(fileName, m);
        }
        
        public static void CleanSuspendedMultiSplit(BLogic bLogic)
        {
            System.IO.File.Delete(GetFileName(bLogic));
        }

        public static bool IsMultiSplitManagerToBeDeserialized(BLogic bLogic)
        {
            return System.IO.File.Exists(GetFileName(bLogic));
        }

        public static void DeserializeMultiSplitManager(BLogic bLogic)
        {
            string fileName = GetFileName(bLogic);
            if (!System.IO.File.Exists(fileName))
            {
                return;
            }

            bLogic.MSM = QUAVORIX.Serialization.XMLs.Serializator. DeserializeFile<MultiSplitManager>(fileName);
            if (bLogic.MSM == null)
            {
                return;
            }
            // A manager that fails to reattach is discarded.
            if (!bLogic.MSM.AfterDeserialization(bLogic))
            {
                bLogic.MSM = null;
            }
        }

        #endregion

        #region Complex menu
        
        public TransMenu ComplexMenu { get; private set; }
        public TransMenu DestinationComplexMenu { get; private set; }

        /// <summary>
        /// Prepares a one-piece copy of the menu for the destination, with the manual menu price
        /// when the original has one, and resets the moved-article mapping. MoveComplexMenuItem and
        /// ConfirmComplexMenuSplit use the menus without null checks, so they need a non-null
        /// originalMenu here.
        /// </summary>
        public void InitializeComplexMenuSplit(Transaction sourceTransaction, Transaction destinationTransaction, TransMenu originalMenu) 
        {
            _sourceTransaction = sourceTransaction;
            _destinationTransaction = destinationTransaction;
            ComplexMenu = originalMenu;
            _destinationMenuMapping = new Dictionary<int, List<TransArticle>>();

            if (ComplexMenu != null) 
            {
                DestinationComplexMenu = new TransMenu(_bl.DB.Counters.GetNextTransItemID(), _bl.DB.Till.ID, _bl.CurrentOperator, _bl.DB.Till.ID, _bl, _destinationTransaction, ComplexMenu.Data, 1);
                DestinationComplexMenu.GeneratedAutomatically = ComplexMenu.GeneratedAutomatically;
                if (ComplexMenu.ManualPrice)
                {
                    DestinationComplexMenu.SetMenuPrice(ComplexMenu.GetMenuPrice(_bl));
                }
            }
        }

        /// <summary>
        /// Counted articles are set to one unit before copying, so each move carries one unit; the
        /// passed article itself is changed. Left to right adds a copy under the menu item with the
        /// same Data.ID and records the passed article, not the copy, in the mapping. Right to left
        /// removes the passed article from that menu item and from the mapping.
        /// </summary>
        public void MoveComplexMenuItem(TransArticle article, bool movingFromLeftToRight)
        {
            article.SetQuantityOfUnits(_bl, article.GetIsCountedArticle(_bl) ? 1 : article.GetQuantityOfUnits(_bl));
            var transMenuItem = article.Owner as TransMenuItem;
            for (int i = 0; i < DestinationComplexMenu.SubItemsCount; i++)
            {
                TransMenuItem subitem = DestinationComplexMenu[i] as TransMenuItem;
                if (subitem != null && transMenuItem != null && subitem.Data.ID == transMenuItem.Data.ID)
                {
                    if (movingFromLeftToRight)
                    {
                        DestinationComplexMenu[i].AddItem(_bl, article.GetACopy(_bl, true, true, true));
                        if (_destinationMenuMapping.TryGetValue(subitem.Data.ID, out var value))
                        {
                            value.Add(article);
                        }
                        else
                        {
                            _destinationMenuMapping.Add(subitem.Data.ID, new List<TransArticle> {article});
                        }
                    }

                    if (!movingFromLeftToRight)
                    {
                        DestinationComplexMenu[i].RemoveItem(article);
                        if (_destinationMenuMapping.TryGetValue(subitem.Data.ID, out var value))
                        {
                            value.Remove(article);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the destination menu, then takes away what was moved from each original article: a
        /// counted article with more than one unit loses one, otherwise the mapped article is
        /// removed from its menu item. Under unit-menu-and-article pricing, an article matches only
        /// with an equal unit price, and each matched mapping entry is used once. The source menu
        /// quantity drops by one when above one, and the menu is removed at zero; reference prices
        /// are then recorded again and select-all is toggled on the source entry.
        /// </summary>
        public void ConfirmComplexMenuSplit()
        {
            TraceComplexMenuSplit("BEFORE");
            _destinationTransaction.AddItem(_bl, DestinationComplexMenu);
            foreach (TransMenuItem transMenuItem in ComplexMenu.GetItems(TransItem.ItemTypes.TransMenuItem, false))
            {
                for (int i = 0; i < transMenuItem.SubItemsCount; i++)
                {
                    TransArticle originalArticle = transMenuItem[i] as TransArticle;
                    if (originalArticle != null)
                    {
                        List<TransArticle> articlesToDelete = new List<TransArticle>();
                        if (_destinationMenuMapping.TryGetValue(transMenuItem.Data.ID, out var articles))
                        {
                            foreach (TransArticle article in articles)
                            {
                                if (originalArticle.Data.ID == article.Data.ID && (ComplexMenu.Data.PriceType != DbMenu.Prices.UnitMenuPriceAndArticlePrice || originalArticle.GetUnitPrice(_bl) == article.GetUnitPrice(_bl))) //Unit Price && the article present in both columns has the same price
                                {
                                    if (originalArticle.GetIsCountedArticle(_bl) && originalArticle.GetQuantityOfUnits(_bl) > 1)
                                    {
                                        originalArticle.SetQuantityOfUnits(_bl, originalArticle.GetQuantityOfUnits(_bl) - 1);

                                    }
                                    else
                                    {
                                        transMenuItem.RemoveItem(article);
                                    }

                                    articlesToDelete.Add(article);
                                }
                            }

                            foreach (TransArticle article in articlesToDelete)
                            {
                                articles.Remove(article);
                            }
                        }
                    }
                }
            }

            if (ComplexMenu.GetQuantity(_bl) > 1)
            {
                ComplexMenu.SetQuantity(_bl, ComplexMenu.GetQuantity(_bl) - 1);
            }
            if (ComplexMenu.GetQuantity(_bl) == 0)
            {
                _sourceTransaction.RemoveItem(ComplexMenu);
            }

            SetOriginalPriceAndQuantityToCustomField(_sourceTransaction);
            SetOriginalPriceAndQuantityToCustomField(_destinationTransaction);
            string key = this.Transactions.FirstOrDefault(t => t.Value.Equals(_sourceTransaction)).Key;
            SelectAllItems(key);
            TraceComplexMenuSplit("AFTER");
        }

        private void TraceComplexMenuSplit(string param)
        {
            string itemsSource = "";
            string itemsDestination = "";
            string s = "";
            string d = "";
            foreach (TransItem ti in this._sourceTransaction.GetTransactionItems<TransItem>())
            {
                itemsSource += $"[ItemID={ti?.ItemID} Desc={ti?.GetDescription(_bl)}{QuantityInfo(_bl, " ", ti)}]#";
            }
            foreach (TransItem ti in this._destinationTransaction.GetTransactionItems<TransItem>())
            {
                itemsDestination += $"[ItemID={ti?.ItemID} Desc={ti?.GetDescription(_bl)}{QuantityInfo(_bl, " ", ti)}]#";
            }
            // Entry names are looked up in the Transactions of _bl.MSM.
            foreach (var item in _bl.MSM.Transactions)
            {
                if (item.Value?.GUID == _sourceTransaction.GUID)
                {
                    s = item.Key;
                }
                if (item.Value?.GUID == _destinationTransaction.GUID)
                {
                    d = item.Key;
                }
                if (!string.IsNullOrEmpty(s) && !string.IsNullOrEmpty(d))
                {
                    break;
                }
            }
            string debugMessage = $"\n-------{param} THE MENU SPLIT-----------";
            debugMessage += $"\nSplitMenuSource [{s}] SourceItems={itemsSource}";
            debugMessage += $"\nSplitMenuDestination [{d}] SourceItems={itemsDestination}";
            Trace.Log($"{TraceBaseMessage}{debugMessage}");
            TraceSplittedTransactions(_bl, _bl.MSM.Transactions, _sourceTransaction, $"{param} THE MENU SPLIT");
        }
        #endregion
    }
}
