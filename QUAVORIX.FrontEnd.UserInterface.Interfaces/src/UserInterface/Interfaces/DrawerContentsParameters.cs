/*
 * Carries the state of a cash drawer count: option flags, shift and logged-in operators, lookup
 * arrays of payments, vouchers, currencies, cards and note amounts, the counted items, and the
 * DbDrawerCount that holds the totals. ComputeDrawerCountDifferences writes the difference totals
 * into DrawerCount. Its helper FillItemDifference fills the per-ID difference dictionaries and
 * appends a difference item for each non-zero difference that has no item yet. AutomaticallyCount
 * sets the counted credit card and cheque amounts to the expected ones, keeps NewCashAmount in
 * step and maintains one automatic item for each of the two. The copy constructor and Duplicate
 * make deep copies, while the obsolete Clone shares every reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.UserInterface.Interfaces
{
    public class DrawerContentsParameters
    {
        public bool Training;
        public bool FinalDrawerCountMandatory;
        public bool InitialDrawerCountMandatory;
        public bool Save;
        /// <summary>
        /// Defaults to true. The cheque half of AutomaticallyCount runs only when this is false.
        /// </summary>
        public bool DrawerChequesShow = true; 
        public bool AbortClosing;
        public int DrawerUsed;
        public DbOperator LoggedOperatorCredentials;
        public DbOperator ShiftOperatorCredentials;

        #region extensive description
        [Obsolete("Please use ShiftOperatorCredentials")]
        public int OperatorID
        {
            // Returns 0 when there is no shift operator.
            get { return ShiftOperatorCredentials?.ID ?? 0; }
        }

        [Obsolete("Please use ShiftOperatorCredentials")]
        public string OperatorCode
        {
            get { return ShiftOperatorCredentials != null ? ShiftOperatorCredentials.Code : string.Empty; }
        }
        #endregion

        #region ListOnLeft
        /// <summary>
        /// While this is null, ListOnLeft follows the shift operator's setting. Any value assigned
        /// through the setter takes priority from then on.
        /// </summary>
        private bool? overriddenValueOfListOnLeft;

        public bool ListOnLeft
        {
            // Order of checks: a stored override wins, even when it is false. Without one, a null
            // shift operator gives false. Otherwise the operator's own ListOnLeft is used.
            // Example: override unset and the operator says true gives true, but an override of
            // false gives false.
            get { return (overriddenValueOfListOnLeft.HasValue || ShiftOperatorCredentials == null) ? (overriddenValueOfListOnLeft.HasValue && overriddenValueOfListOnLeft.Value) : ShiftOperatorCredentials.ListOnLeft; }
            set { overriddenValueOfListOnLeft = value; }
        }
        #endregion

        public int MaxRetriesAllowed;

        #region properties

        public bool DrawerCreditCardsDetails;
        public bool DrawerChequesDetails;

        public Dictionary<int, bool> DrawerCurrenciesDetails;

        public decimal MaxCashDifference;

        public decimal InitialDrawerCountAmount;

        public bool IsPrintOnly;
        public bool HideToleranceForm;

        public DbDrawerCount DrawerCount;

        /// <summary>
        /// Items are cast to DbDrawerCountItem in the total properties, so any other element type
        /// throws there. The LINQ queries in AutomaticallyCount use OfType and skip such elements.
        /// </summary>
        public ArrayList DrawerCountItems;

        public DbPayment[] PaymentsDC;

        public DbVoucher[] VouchersDC;

        public DbCurrency[] CurrenciesDC;

        public DbCreditCard[] CreditCardsDC;

        public DbNoteAmount[] NoteAmountsDC;

        public CustomDrawerCountValueParameters[] CustomValues;

        public DbShop.DrawerCashCountModes NoteInputMode;

        /// <summary>
        /// Sums NewQuantity over all items. A null list gives 0.
        /// </summary>
        public decimal DrawerCountItemsNewTotalQuantity
        {
            get
            {
                decimal myQuantity = 0;
                if (DrawerCountItems != null)
                {
                    foreach (DbDrawerCountItem item in DrawerCountItems)
                    {
                        myQuantity += item.NewQuantity;
                    }
                }
                return myQuantity;
            }
        }

        /// <summary>
        /// Sums NewValue over all items. This includes the currency difference items, which
        /// FillItemDifference gives the currency's Change as NewValue.
        /// </summary>
        public decimal DrawerCountItemsNewTotalValue
        {
            get 
            {
                decimal myTotal = 0;
                if (DrawerCountItems != null)
                {
                    foreach (DbDrawerCountItem item in DrawerCountItems)
                    {
                        myTotal += item.NewValue;
                    }
                }
                return myTotal;
            }
        }

        /// <summary>
        /// Static, so it is shared by all instances and is not taken over by the copy constructor.
        /// </summary>
        public static bool AlwaysDisplayTolerances;

        public bool AlwaysCheckTolerances;

        public string Description;

        public bool FilterPaymentItems;

        public bool IsWithdrawal;

        /// <summary>
        /// Both this and IsFinalDrawerCount are false for a withdrawal or when DrawerCount is null.
        /// Otherwise exactly one of the two is true.
        /// </summary>
        public bool IsInitDrawerCount
        {
            get { return !IsWithdrawal && DrawerCount != null && DrawerCount.IsInitDrawerCount; }
        }

        public bool IsFinalDrawerCount
        {
            get { return !IsWithdrawal && DrawerCount != null && !DrawerCount.IsInitDrawerCount; }
        }

        public bool IgnoreOpenDrawer;

        public DateTime ShiftOpeningDate;

        public DateTime ShiftClosingDate;

        #endregion properties

        #region ctors

        /// <summary>
        /// Every array starts empty, not null, so the lookups in FillItemDifference and
        /// AutomaticallyCount can run. A fresh shift operator is created, so ListOnLeft follows
        /// that operator. LoggedOperatorCredentials stays null.
        /// </summary>
        public DrawerContentsParameters()
        {
            DrawerCount = new DbDrawerCount();
            DrawerCountItems = new ArrayList();
            DrawerCurrenciesDetails = new Dictionary<int, bool>();
            PaymentsDC = new DbPayment[0];
            VouchersDC = new DbVoucher[0];
            CurrenciesDC = new DbCurrency[0];
            CreditCardsDC = new DbCreditCard[0];
            NoteAmountsDC = new DbNoteAmount[0];
            CustomValues = new CustomDrawerCountValueParameters[0];
            this.ShiftOperatorCredentials = new DbOperator();
        }

        /// <summary>
        /// A null original returns before anything is assigned. That leaves null arrays and a null
        /// DrawerCount, because this constructor does not chain to the default one. Operators and
        /// the drawer count are copied through their copy constructors, and array elements are
        /// cloned through ar. The static AlwaysDisplayTolerances is not copied.
        /// </summary>
        public DrawerContentsParameters(DrawerContentsParameters original)
        {
            if (original is null) return;
            this.Training = original.Training;
            this.InitialDrawerCountMandatory = original.InitialDrawerCountMandatory;
            this.FinalDrawerCountMandatory = original.FinalDrawerCountMandatory;
            this.Save = original.Save;
            this.AbortClosing = original.AbortClosing;
            this.DrawerUsed = original.DrawerUsed;
            this.LoggedOperatorCredentials = new DbOperator(original.LoggedOperatorCredentials);
            this.ShiftOperatorCredentials = new DbOperator(original.ShiftOperatorCredentials);
            this.overriddenValueOfListOnLeft = original.overriddenValueOfListOnLeft;
            this.MaxRetriesAllowed = original.MaxRetriesAllowed;
            this.DrawerCreditCardsDetails = original.DrawerCreditCardsDetails;
            this.DrawerChequesShow = original.DrawerChequesShow;
            this.DrawerChequesDetails = original.DrawerChequesDetails;
            this.DrawerCurrenciesDetails = new Dictionary<int, bool>(original.DrawerCurrenciesDetails);
            this.MaxCashDifference = original.MaxCashDifference;
            this.InitialDrawerCountAmount = original.InitialDrawerCountAmount;
            this.IsPrintOnly = original.IsPrintOnly;
            this.HideToleranceForm = original.HideToleranceForm;
            this.DrawerCount = new DbDrawerCount(original.DrawerCount);
            // The new ArrayList holds the same item objects. Adding or removing items does not
            // affect the original, but changing an item's fields shows in both.
            this.DrawerCountItems = new ArrayList(original.DrawerCountItems);
            this.PaymentsDC = ar(original.PaymentsDC);
            this.VouchersDC = ar(original.VouchersDC);
            this.CurrenciesDC = ar(original.CurrenciesDC);
            this.CreditCardsDC = ar(original.CreditCardsDC);
            this.NoteAmountsDC = ar(original.NoteAmountsDC);
            this.CustomValues = ar(original.CustomValues);
            this.NoteInputMode = original.NoteInputMode;
            this.AlwaysCheckTolerances = original.AlwaysCheckTolerances;
            this.Description = original.Description;
            this.FilterPaymentItems = original.FilterPaymentItems;
            this.IsWithdrawal = original.IsWithdrawal;
            this.IgnoreOpenDrawer = original.IgnoreOpenDrawer;
            this.ShiftOpeningDate = original.ShiftOpeningDate;
            this.ShiftClosingDate = original.ShiftClosingDate;
            IsCalledByFunction = original.IsCalledByFunction;
        }
        #endregion ctors

        #region Methods

        /// <summary>
        /// Each category's difference is the counted amount minus the expected one, so a positive
        /// result is an excess. Cash example: counted 150, initial 100, deposits 0, withdrawals 20,
        /// sold 70, prepay 0 gives 150 - 100 - 0 + 20 - 70 - 0 = 0. Currencies have no prepay term.
        /// Cards, vouchers and cheques have no initial or deposit term. Cheques get only a total,
        /// no per-ID dictionary.
        /// </summary>
        public decimal ComputeDrawerCountDifferences()
        {
            //Total is amount in excess
            DrawerCount.DifferenceCashAmount = DrawerCount.CountedCashAmount - DrawerCount.InitialCashAmount - DrawerCount.DepositsTotal + DrawerCount.WithdrawalsTotal - DrawerCount.SoldCashAmount - DrawerCount.PrepayCashAmount;
            DrawerCount.DifferenceCurrenciesAmount = DrawerCount.CountedCurrenciesAmount - DrawerCount.InitialCurrenciesAmount - DrawerCount.DepositsCurrencies + DrawerCount.WithdrawalsCurrencies - DrawerCount.SoldCurrenciesAmount;

            // New dictionaries on every call, so IDs from an earlier run do not keep stale values.
            // They must exist before FillItemDifference writes into them by indexer.
            DrawerCount.DifferenceCurrencies = new Dictionary<int, decimal>();
            DrawerCount.DifferenceCreditCards = new Dictionary<int, decimal>();
            DrawerCount.DifferenceVouchers = new Dictionary<int, decimal>();
            FillItemDifference(DbDrawerCountItem.CountType.CreditCards);
            DrawerCount.DifferenceCreditCardsAmount = DrawerCount.CountedCreditCardsAmount + DrawerCount.WithdrawalsCreditCards - DrawerCount.SoldCreditCardsAmount - DrawerCount.PrepayCreditcardsAmount;
            FillItemDifference(DbDrawerCountItem.CountType.Vouchers);
            DrawerCount.DifferenceVouchersAmount = DrawerCount.CountedVouchersAmount + DrawerCount.WithdrawalsVouchers - DrawerCount.SoldVouchersAmount - DrawerCount.PrepayVouchersAmount;
            FillItemDifference(DbDrawerCountItem.CountType.Currencies); 
            DrawerCount.DifferenceChequesAmount = DrawerCount.CountedChequesAmount + DrawerCount.WithdrawalsCheques - DrawerCount.SoldChequesAmount - DrawerCount.PrepayChequesAmount;
            // Equals NewCashAmount - TotalAmountSold - InitialDrawerCountAmount - TotalDeposits +
            // TotalWithdrawals. Example: new cash 500, sold 380, initial 100, no deposits or
            // withdrawals gives 20 in excess.
            return -(DrawerCount.TotalAmountSold - DrawerCount.NewCashAmount + InitialDrawerCountAmount + DrawerCount.TotalDeposits - DrawerCount.TotalWithdrawals);
        }

        /// <summary>
        /// Types other than credit cards, vouchers and currencies return without doing anything.
        /// </summary>
        void FillItemDifference(DbDrawerCountItem.CountType type)
        {
            Dictionary<int, decimal> dictionary = null;
            switch (type)
            {
                case DbDrawerCountItem.CountType.CreditCards:
                    dictionary = DrawerCount.CountedCreditCards;
                    break;
                case DbDrawerCountItem.CountType.Vouchers:
                    dictionary = DrawerCount.CountedVouchers;
                    break;
                case DbDrawerCountItem.CountType.Currencies: 
                    dictionary = DrawerCount.CountedCurrencies;
                    break;

                default:
                    return;
            }
            // Only IDs present in the counted dictionary get a difference, so an ID that was sold
            // but never counted gets no entry. The loop reads the counted dictionary and writes to
            // a separate difference dictionary, so the enumeration is not disturbed.
            foreach (int itemID in dictionary.Keys)
            {
                // A key missing from any source dictionary makes TryGetValue yield 0, so that term
                // drops out of the difference.
                decimal counted = 0;
                decimal init = 0;
                decimal prepays = 0;
                decimal deposits = 0;
                decimal withdrawals = 0;
                decimal sold = 0;
                decimal difference = 0;
                switch (type)
                {
                    case DbDrawerCountItem.CountType.CreditCards:
                        DrawerCount.CountedCreditCards.TryGetValue(itemID, out counted);
                        DrawerCount.PrepayCreditCards.TryGetValue(itemID, out prepays);
                        DrawerCount.WithdrawalCreditCards.TryGetValue(itemID, out withdrawals);
                        DrawerCount.SoldCreditCards.TryGetValue(itemID, out sold);
                        // Withdrawals are added, as in the card and voucher totals above.
                        difference = counted + withdrawals - prepays - sold;
                        DrawerCount.DifferenceCreditCards[itemID] = difference;
                        break;
                    case DbDrawerCountItem.CountType.Vouchers:
                        DrawerCount.CountedVouchers.TryGetValue(itemID, out counted);
                        DrawerCount.PrepayVouchers.TryGetValue(itemID, out prepays);
                        DrawerCount.WithdrawalVouchers.TryGetValue(itemID, out withdrawals);
                        DrawerCount.SoldVouchers.TryGetValue(itemID, out sold);
                        difference = counted + withdrawals - prepays - sold;
                        DrawerCount.DifferenceVouchers[itemID] = difference;
                        break;
                    case DbDrawerCountItem.CountType.Currencies:
                        DrawerCount.CountedCurrencies.TryGetValue(itemID, out counted);
                        DrawerCount.InitialCurrencies.TryGetValue(itemID, out init);
                        DrawerCount.DepositCurrencies.TryGetValue(itemID, out deposits);
                        DrawerCount.WithdrawalCurrencyAmounts.TryGetValue(itemID, out withdrawals);
                        DrawerCount.SoldCurrencies.TryGetValue(itemID, out sold);
                        // Example: counted 50, initial 20, deposits 10, withdrawals 5, sold 15
                        // gives 50 - 20 - 10 + 5 - 15 = 10.
                        difference = counted - init - deposits + withdrawals - sold;
                        DrawerCount.DifferenceCurrencies[itemID] = difference;
                        break;
                    default:
                        return;
                }
                // A zero difference never creates an item.
                if (difference != decimal.Zero)
                {
                    bool found = false;
                    foreach (DbDrawerCountItem fitem in DrawerCountItems)
                    {
                        // Any existing item of the same type whose currency, card or voucher ID
                        // equals itemID counts as a match. Because the item added below carries
                        // that ID, running the method again does not add a second one.
                        if ((type == fitem.Type) && ((fitem.CurrencyID == itemID) || (fitem.CreditCardID == itemID) || (fitem.VoucherID == itemID)))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // Quantity is 0. NewValue stays 0 for cards and vouchers, while currencies
                        // overwrite it with the currency's Change, or 0 when the currency is not
                        // in CurrenciesDC. When the ID is not in the lookup array, the description
                        // becomes just "Difference ".
                        DbDrawerCountItem diff = new DbDrawerCountItem() { NewQuantity = 0, NewValue = 0, CurrencyDifference = difference, Description = "Difference item", Type = type, DrawerCountID = DrawerCount.ID };
                        switch (type)
                        {
                            case DbDrawerCountItem.CountType.CreditCards:
                                diff.CreditCardID = itemID;
                                diff.Description = "Difference " + this.CreditCardsDC.FirstOrDefault(x => x.ID == itemID)?.Description;
                                break;
                            case DbDrawerCountItem.CountType.Currencies:
                                diff.CurrencyID = itemID;
                                var targetCurrency = this.CurrenciesDC.FirstOrDefault(x => x.ID == itemID);
                                diff.NewValue = targetCurrency == null ? 0 : targetCurrency.Change;
                                diff.Description = "Difference " + this.CurrenciesDC.FirstOrDefault(x => x.ID == itemID)?.Description;
                                break;
                            case DbDrawerCountItem.CountType.Vouchers:
                                diff.VoucherID = itemID;
                                diff.Description = "Difference " + this.VouchersDC.FirstOrDefault(x => x.ID == itemID)?.Description;
                                break;
                        }
                        DrawerCountItems.Add(diff);
                    }
                }
            }
        }


        /// <summary>
        /// Returns true when any tolerance of the given type is disabled. An empty array gives
        /// false.
        /// </summary>
        public bool ShouldAutomaticalyCount(DbDrawerCountTolerance[] tolerances, DbDrawerCountItem.CountType countType)
        {
            bool doCount = false;
            foreach (DbDrawerCountTolerance tol in tolerances)
                if (tol.Type == countType && !tol.Enabled)
                    doCount = true;
            return doCount;
        }

        /// <summary>
        /// Credit cards and cheques are handled independently, and each needs a non-empty input
        /// array and its own flag. Cards are counted only when sales or prepays exist and either
        /// CreditCardsDC is empty or card details are off. Both halves key their automatic item to
        /// the first element of their input array.
        /// </summary>
        public void AutomaticallyCount(DbCreditCard[] dbCreditCards, bool doCreditCardsCount, DbPayment[] dbChequePayments, bool doChequesCount)
        {
            // Count automatically if fallen under tolerance
            if (dbCreditCards.Length > 0)
            {
                //when creating credit cards automatic count, check first if there is already a credit card item in the list, would mean it was counted manually and shouldn't be reset.
                if (doCreditCardsCount && (DrawerCount.CountedCreditCardsAmount == 0 || !DrawerCountItems.OfType<DbDrawerCountItem>().Any(item => 
                        item.CreditCardID == dbCreditCards[0].ID && item.NewQuantity == 1 && item.Type == DbDrawerCountItem.CountType.CreditCards && !item.IsManual)))
                {
                    if (DrawerCount.SoldCreditCardsAmount != 0 || DrawerCount.PrepayCreditcardsAmount != 0)
                    {
                        if (CreditCardsDC.Length == 0 || !DrawerCreditCardsDetails)
                        {
                            decimal oldCounted = DrawerCount.CountedCreditCardsAmount;
                            // Counted becomes sold + prepay - withdrawals, and NewCashAmount moves
                            // by the change only. Example: sold 200, prepay 30, withdrawals 10,
                            // old counted 0 gives counted 220 and adds 220 to NewCashAmount.
                            // Running it again adds 0.
                            DrawerCount.CountedCreditCardsAmount = DrawerCount.SoldCreditCardsAmount + DrawerCount.PrepayCreditcardsAmount - DrawerCount.WithdrawalsCreditCards;
                            DrawerCount.NewCashAmount += DrawerCount.CountedCreditCardsAmount - oldCounted;
                            // Uses the same test as the condition above, so the one non-manual
                            // automatic item is reused rather than duplicated.
                            DbDrawerCountItem ccitem = DrawerCountItems.OfType<DbDrawerCountItem>().Where(item => item.CreditCardID == dbCreditCards[0].ID && item.NewQuantity == 1 && item.Type == DbDrawerCountItem.CountType.CreditCards && !item.IsManual).FirstOrDefault();
                            if (ccitem == null)
                            {
                                ccitem = new DbDrawerCountItem();
                                DrawerCountItems.Add(ccitem);
                            }
                            ccitem.CreditCardID = dbCreditCards[0].ID;
                            ccitem.NewQuantity = 1;
                            ccitem.NewValue = DrawerCount.CountedCreditCardsAmount;
                            ccitem.Description = "Uncounted item";
                            ccitem.Type = DbDrawerCountItem.CountType.CreditCards;
                            ccitem.DrawerCountID = DrawerCount.ID;
                            Trace.Trc("Credit card Drawer count value computed automatically: counted {0}, sold {1}, prepay {2}", this.DrawerCount.CountedCreditCardsAmount, this.DrawerCount.SoldCreditCardsAmount, this.DrawerCount.PrepayCreditcardsAmount);
                        }
                    }
                }
            }
            if (dbChequePayments.Length > 0 && doChequesCount)
            {
                if (DrawerCount.SoldChequesAmount != 0 || DrawerCount.PrepayChequesAmount != 0)
                {
                    if (!this.DrawerChequesShow)
                    {
                        decimal oldCounted = DrawerCount.CountedChequesAmount;
                        DrawerCount.CountedChequesAmount = DrawerCount.SoldChequesAmount + this.DrawerCount.PrepayChequesAmount - DrawerCount.WithdrawalsCheques;
                        // Adds only the change in the counted amount and reuses the existing
                        // automatic item, so running this again does not count cheques twice.
                        DrawerCount.NewCashAmount += this.DrawerCount.CountedChequesAmount - oldCounted;
                        DbDrawerCountItem item = DrawerCountItems.OfType<DbDrawerCountItem>().Where(i => i.CountID == dbChequePayments[0].ID && i.NewQuantity == 1 && i.Type == DbDrawerCountItem.CountType.Cheques && !i.IsManual).FirstOrDefault();
                        if (item == null)
                        {
                            item = new DbDrawerCountItem();
                            DrawerCountItems.Add(item);
                        }
                        item.CountID = dbChequePayments[0].ID;
                        item.NewQuantity = 1;
                        item.NewValue = DrawerCount.CountedChequesAmount;
                        item.Description = "Uncounted item";
                        item.Type = DbDrawerCountItem.CountType.Cheques;
                        item.DrawerCountID = DrawerCount.ID;
                        Trace.Trc("Cheques Drawer count value computed automatically: counted {0}, sold {1}, prepay {2}", DrawerCount.CountedChequesAmount, DrawerCount.SoldChequesAmount, DrawerCount.PrepayChequesAmount);
                    }
                }
            }

        }

        /// <summary>
        /// Derives both count flags from the tolerances through ShouldAutomaticalyCount.
        /// </summary>
        [Obsolete("Obsolete from version 7.0", false)]
        public void AutomaticallyCount(DbDrawerCountTolerance[] tolerances, DbCreditCard[] dbCreditCards, DbPayment[] dbChequePayments)
        {
            AutomaticallyCount(dbCreditCards, ShouldAutomaticalyCount(tolerances, DbDrawerCountItem.CountType.CreditCards), dbChequePayments, ShouldAutomaticalyCount(tolerances, DbDrawerCountItem.CountType.Cheques));
        }
        //for compatibility purposes: so that we can call clone on arrays
        internal static T[] ar<T>(T[] originalArray) where T:ICloneable
        {
            // A null array passes through as null. Otherwise each element is cloned through
            // ICloneable, so the copy shares no element objects; a null element would throw.
            if (originalArray == null)
                return null;
            return originalArray.Select(item => (T)item.Clone()).ToArray();
        }

        [Obsolete("From 7.6: please use Duplicate() or copy constructor to get a deep copy")]
        public DrawerContentsParameters Clone()
        {
            // The copy shares the arrays, the item list, the dictionary, DrawerCount and both
            // operators with this instance, so a change made through either one shows in both.
            return (DrawerContentsParameters)this.MemberwiseClone();
        }

        /// <summary>
        /// deep copy of the class
        /// </summary>
        /// 
        /// <returns>deep copy of the class</returns>
        public DrawerContentsParameters Duplicate()
        {
            // Builds the deep copy through the copy constructor.
            return new DrawerContentsParameters(this);
        }

        #endregion Methods

        public bool IsCalledByFunction;
    }
}
