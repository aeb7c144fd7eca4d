/*
 * Holds one drawer count, made up of fields bound to drawer_counts columns plus values with no
 * column binding. The unbound values are int-keyed decimal dictionaries, used-item lists with
 * their filter flags, and amounts such as OldCashAmount, NotesAmount and CoinsAmount. Read-only
 * properties compute post-collected amounts and totals from the stored fields on every read, so
 * they always match the current field values. The default constructor gives each instance a fresh
 * uppercase GUID and empty collections. The copy constructor runs that constructor first and then
 * copies another count's values and some of its collections into new instances.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Marked Serializable as well as mapped, so instances can also pass through standard runtime
    /// serialization, collections included.
    /// </summary>
    [Serializable]
    [DbTable("drawer_counts")]
    [SerializationMap("DbDrawerCount-7ef64d2d-a803-493c-9fd6-84039d0dd728")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbDrawerCount")]
    public class DbDrawerCount : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        /// <summary>
        /// The default constructor fills this with a new GUID string, and the copy constructor does
        /// not copy it. A copy therefore shares ID with its source but has its own GUID.
        /// </summary>
        [DbField("guid")]
        public string GUID;

        [DbField("closing_id")]
        public int ClosingID;

        /// <summary>
        /// Every monetary column except drawer_count_amount is declared like this one, with
        /// Nullable = true and NullValue = 0. The id, closing, flag, timestamp and retry columns
        /// are declared without that setting.
        /// </summary>
        [DbField("operator_id", Nullable = true, NullValue = 0)]
        public int OperatorID;

        [DbField("is_init_drawer_count")]
        public bool IsInitDrawerCount;

        [DbField("timestamp")]
        public DateTime TimeStamp;

        [DbField("retries")]
        public int CurrentRetries;


        #region Collected
        /// <summary>
        /// CashAmount Counted
        /// </summary>
        [DbField("drawer_count_amount")]
        public decimal NewCashAmount;

        /// <summary>
        /// CashAmount before Init
        /// </summary>
        public decimal OldCashAmount;
        /// <summary>
        /// NotesAmount and CoinsAmount, like OldCashAmount above, carry no DbField attribute and so
        /// have no column binding, but the copy constructor still copies all three.
        /// </summary>
        public decimal NotesAmount;
        public decimal CoinsAmount;

        [DbField("prepay_cash_amount", Nullable = true, NullValue = 0)]
        public decimal PrepayCashAmount;

        [DbField("prepay_cash_amount_pre", Nullable = true, NullValue = 0)]
        public decimal PrepayCashAmountPreCollected;
        /// <summary>
        /// Computed on each read as the full amount minus the pre-collected part. For example,
        /// PrepayCashAmount 150 with PrepayCashAmountPreCollected 40 gives 110, and the result goes
        /// negative whenever the pre-collected part is larger. The other three prepay PostCollected
        /// properties and SoldCustomercardsAmountPostCollected work the same way.
        /// </summary>
        public decimal PrepayCashAmountPostCollected{get{return PrepayCashAmount - PrepayCashAmountPreCollected;}}

        [DbField("prepay_creditcards_amount", Nullable = true, NullValue = 0)]
        public decimal PrepayCreditcardsAmount;

        [DbField("prepay_creditcards_amount_pre", Nullable = true, NullValue = 0)]
        public decimal PrepayCreditcardsAmountPreCollected;
        public decimal PrepayCreditcardsAmountPostCollected { get { return PrepayCreditcardsAmount - PrepayCreditcardsAmountPreCollected; } }

        [DbField("prepay_cheques_amount", Nullable = true, NullValue = 0)]
        public decimal PrepayChequesAmount;

        [DbField("prepay_cheques_amount_pre", Nullable = true, NullValue = 0)]
        public decimal PrepayChequesAmountPreCollected;
        public decimal PrepayChequesAmountPostCollected { get { return PrepayChequesAmount - PrepayChequesAmountPreCollected; } }

        [DbField("prepay_vouchers_amount", Nullable = true, NullValue = 0)]
        public decimal PrepayVouchersAmount;

        [DbField("prepay_vouchers_amount_pre", Nullable = true, NullValue = 0)]
        public decimal PrepayVouchersAmountPreCollected;
        public decimal PrepayVouchersAmountPostCollected { get { return PrepayVouchersAmount - PrepayVouchersAmountPreCollected; } }


        [DbField("sold_cash_amount", Nullable = true, NullValue = 0)]
        public decimal SoldCashAmount;

        [DbField("sold_currencies_amount", Nullable = true, NullValue = 0)]
        public decimal SoldCurrenciesAmount;

        [DbField("sold_creditcards_amount", Nullable = true, NullValue = 0)]
        public decimal SoldCreditCardsAmount;

        [DbField("sold_vouchers_amount", Nullable = true, NullValue = 0)]
        public decimal SoldVouchersAmount;

        [DbField("sold_cheques_amount", Nullable = true, NullValue = 0)]
        public decimal SoldChequesAmount;

        [DbField("sold_debitors_amount", Nullable = true, NullValue = 0)]
        public decimal SoldDebitorsAmount;

        [DbField("sold_subsidies_amount", Nullable = true, NullValue = 0)]
        public decimal SoldSubsidiesAmount;

        [DbField("sold_customercards_amount", Nullable = true, NullValue = 0)]
        public decimal SoldCustomercardsAmount;

        /// <summary>
        /// Customer cards are the only sold amount with a pre-collected split.
        /// </summary>
        [DbField("sold_customercards_amount_pre", Nullable = true, NullValue = 0)]
        public decimal SoldCustomercardsAmountPreCollected;
        public decimal SoldCustomercardsAmountPostCollected { get { return SoldCustomercardsAmount - SoldCustomercardsAmountPreCollected; } }


        /// <summary>
        /// Adds the five sold amounts for cash, currencies, credit cards, vouchers and cheques to
        /// the four full prepay totals, not their post-collected parts. SoldDebitorsAmount,
        /// SoldSubsidiesAmount and SoldCustomercardsAmount are not included. Example: sold cash
        /// 200, sold credit cards 80 and prepay cash 50, with all others 0, gives 330.
        /// </summary>
        public decimal TotalAmountSold
        {
            get
            {
                return SoldCashAmount +
                    SoldCurrenciesAmount +
                    SoldCreditCardsAmount +
                    SoldVouchersAmount +
                    SoldChequesAmount +
                    PrepayCashAmount +
                    PrepayVouchersAmount +
                    PrepayChequesAmount +
                    PrepayCreditcardsAmount;
            }
        }

        #endregion Collected

        #region Counted
        /// <summary>
        /// CashAmount Counted
        /// </summary>
        [DbField("counted_cash_amount", Nullable = true, NullValue = 0)]
        public decimal CountedCashAmount;

        [DbField("added_cash_input")]
        public Boolean AddedCashInput;

        [DbField("counted_currencies_amount", Nullable = true, NullValue = 0)]
        public decimal CountedCurrenciesAmount;
        /// <summary>
        /// InitialCurrencies and the five currency dictionaries after it have no column binding.
        /// The default constructor creates each one empty, so callers can add entries without a
        /// null check.
        /// </summary>
        public Dictionary<int, decimal> InitialCurrencies;

        public Dictionary<int, decimal> SoldCurrencies;
        public Dictionary<int, decimal> WithdrawalCurrencyAmounts;
        /// <summary>
        /// The copy constructor does not copy DepositCurrencies, CountedCurrencies or
        /// DifferenceCurrencies, so in a copy they stay the empty dictionaries made by the default
        /// constructor.
        /// </summary>
        public Dictionary<int, decimal> DepositCurrencies;
        public Dictionary<int, decimal> CountedCurrencies;
        public Dictionary<int, decimal> DifferenceCurrencies;


        [DbField("counted_creditcards_amount", Nullable = true, NullValue = 0)]
        public decimal CountedCreditCardsAmount;
        /// <summary>
        /// Of the five credit-card dictionaries, the copy constructor copies SoldCreditCards,
        /// WithdrawalCreditCards and PrepayCreditCards. CountedCreditCards and
        /// DifferenceCreditCards start empty in a copy.
        /// </summary>
        public Dictionary<int, decimal> SoldCreditCards;
        public Dictionary<int, decimal> WithdrawalCreditCards;
        public Dictionary<int, decimal> PrepayCreditCards;
        public Dictionary<int, decimal> CountedCreditCards;
        public Dictionary<int, decimal> DifferenceCreditCards;


        [DbField("counted_vouchers_amount", Nullable = true, NullValue = 0)]
        public decimal CountedVouchersAmount;
        /// <summary>
        /// Vouchers follow the same split: the sold, withdrawal and prepay dictionaries are copied,
        /// and CountedVouchers and DifferenceVouchers start empty in a copy.
        /// </summary>
        public Dictionary<int, decimal> SoldVouchers;
        public Dictionary<int, decimal> WithdrawalVouchers;
        public Dictionary<int, decimal> PrepayVouchers;
        public Dictionary<int, decimal> CountedVouchers;
        public Dictionary<int, decimal> DifferenceVouchers;

        /// <summary>
        /// Cheques have only total amounts and no int-keyed dictionary. The cheques used are kept
        /// as strings in UsedCheques rather than as int keys.
        /// </summary>
        [DbField("counted_cheques_amount", Nullable = true, NullValue = 0)]
        public decimal CountedChequesAmount;
        #endregion Counted

        #region Difference
        /// <summary>
        /// CashAmount Cursor - CashAmount Counted
        /// </summary>
        [DbField("difference_cash_amount", Nullable = true, NullValue = 0)]
        public decimal DifferenceCashAmount;

        [DbField("difference_currencies_amount", Nullable = true, NullValue = 0)]
        public decimal DifferenceCurrenciesAmount;

        [DbField("difference_creditcards_amount", Nullable = true, NullValue = 0)]
        public decimal DifferenceCreditCardsAmount;

        [DbField("difference_vouchers_amount", Nullable = true, NullValue = 0)]
        public decimal DifferenceVouchersAmount;

        [DbField("difference_cheques_amount", Nullable = true, NullValue = 0)]
        public decimal DifferenceChequesAmount;

        #endregion

        [DbField("initial_cash_amount", Nullable = true, NullValue = 0)]
        public decimal InitialCashAmount;

        [DbField("initial_currencies_amount", Nullable = true, NullValue = 0)]
        public decimal InitialCurrenciesAmount;

        [DbField("withdrawals_total", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsTotal;

        [DbField("withdrawals_currencies", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsCurrencies;

        [DbField("withdrawals_creditcards", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsCreditCards;

        [DbField("withdrawals_vouchers", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsVouchers;

        [DbField("withdrawals_cheques", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsCheques;

        [DbField("withdrawals_debitors", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsDebitors;

        [DbField("deposits_total", Nullable = true, NullValue = 0)]
        public decimal DepositsTotal;

        /// <summary>
        /// Adds WithdrawalsTotal to the currency, credit-card, cheque and voucher withdrawals and
        /// leaves WithdrawalsDebitors out. Example: 100 + 20 + 5 + 0 + 10 gives 135, whatever the
        /// debitors amount is.
        /// </summary>
        public decimal TotalWithdrawals { get { return WithdrawalsTotal + WithdrawalsCurrencies + WithdrawalsCreditCards + WithdrawalsCheques + WithdrawalsVouchers; } }

        [DbField("deposits_currencies", Nullable = true, NullValue = 0)]
        public decimal DepositsCurrencies;

        /// <summary>
        /// Adds DepositsTotal and DepositsCurrencies, so 300 and 45 give 345.
        /// </summary>
        public decimal TotalDeposits { get { return DepositsTotal + DepositsCurrencies; } }

        /// <summary>
        /// Specifies if this count should be (re)printed at logon
        /// </summary>
        [DbField("print_at_next_logon")]
        public bool PrintAtNextLogon;

        /// <summary>
        /// Each Used list is followed by its FilterUnused flag. The lists start empty and are
        /// copied into new lists by the copy constructor, and the flags start false.
        /// </summary>
        public List<int> UsedCoins;
        public bool FilterUnusedCoins;
        public List<int> UsedCreditCards;
        public bool FilterUnusedCreditCards;
        public List<int> UsedVouchers;
        public bool FilterUnusedVouchers;
        public List<string> UsedCheques;
        public bool FilterUnusedCheques;

        /// <summary>
        /// Creates every list and dictionary empty, so none of them is null on a new instance.
        /// Scalar fields keep their defaults: 0, false, and DateTime.MinValue for TimeStamp.
        /// </summary>
        public DbDrawerCount()
        {
            // Guid.ToString() gives the hyphenated hex form in lowercase, and ToUpper turns it to
            // uppercase before it is stored.
            this.GUID = Guid.NewGuid().ToString().ToUpper();

            this.UsedCoins = new List<int>();
            this.UsedCreditCards = new List<int>();
            this.UsedVouchers = new List<int>();
            this.UsedCheques = new List<string>();

            this.InitialCurrencies = new Dictionary<int, decimal>();
            this.SoldCurrencies = new Dictionary<int, decimal>();
            this.WithdrawalCurrencyAmounts = new Dictionary<int, decimal>();
            this.DepositCurrencies = new Dictionary<int, decimal>();
            this.CountedCurrencies = new Dictionary<int, decimal>();
            this.DifferenceCurrencies = new Dictionary<int, decimal>();


            this.SoldCreditCards = new Dictionary<int, decimal>();
            this.WithdrawalCreditCards = new Dictionary<int, decimal>();
            this.PrepayCreditCards = new Dictionary<int, decimal>();
            this.CountedCreditCards = new Dictionary<int, decimal>();
            this.DifferenceCreditCards = new Dictionary<int, decimal>();

            this.SoldVouchers = new Dictionary<int, decimal>();
            this.WithdrawalVouchers = new Dictionary<int, decimal>();
            this.PrepayVouchers = new Dictionary<int, decimal>();
            this.CountedVouchers = new Dictionary<int, decimal>();
            this.DifferenceVouchers = new Dictionary<int, decimal>();
        }

        /// <summary>
        /// Chains to this() first. A null other therefore gives the same result as the default
        /// constructor, and any collection not copied below keeps its fresh empty instance.
        /// </summary>
        public DbDrawerCount(DbDrawerCount other)
            : this()
        {
            if (other != null)
            {
                this.ID = other.ID;
                this.ClosingID = other.ClosingID;
                this.OperatorID = other.OperatorID;
                this.IsInitDrawerCount = other.IsInitDrawerCount;
                this.TimeStamp = other.TimeStamp;
                this.CurrentRetries = other.CurrentRetries;

                this.NewCashAmount = other.NewCashAmount;
                this.OldCashAmount = other.OldCashAmount;
                this.NotesAmount = other.NotesAmount;
                this.CoinsAmount = other.CoinsAmount;

                this.PrepayCashAmount = other.PrepayCashAmount;
                this.PrepayCashAmountPreCollected = other.PrepayCashAmountPreCollected;
                this.PrepayCreditcardsAmount = other.PrepayCreditcardsAmount;
                this.PrepayCreditcardsAmountPreCollected = other.PrepayCreditcardsAmountPreCollected;
                this.PrepayChequesAmount = other.PrepayChequesAmount;
                this.PrepayChequesAmountPreCollected = other.PrepayChequesAmountPreCollected;
                this.PrepayVouchersAmount = other.PrepayVouchersAmount;
                this.PrepayVouchersAmountPreCollected = other.PrepayVouchersAmountPreCollected;

                this.SoldCashAmount = other.SoldCashAmount;
                this.SoldCurrenciesAmount = other.SoldCurrenciesAmount;
                this.SoldCreditCardsAmount = other.SoldCreditCardsAmount;
                this.SoldVouchersAmount = other.SoldVouchersAmount;
                this.SoldChequesAmount = other.SoldChequesAmount;
                this.SoldDebitorsAmount = other.SoldDebitorsAmount;
                this.SoldSubsidiesAmount = other.SoldSubsidiesAmount;
                this.SoldCustomercardsAmount = other.SoldCustomercardsAmount;
                this.SoldCustomercardsAmountPreCollected = other.SoldCustomercardsAmountPreCollected;

                this.CountedCashAmount = other.CountedCashAmount;
                this.AddedCashInput = other.AddedCashInput;
                this.CountedCurrenciesAmount = other.CountedCurrenciesAmount;
                this.CountedCreditCardsAmount = other.CountedCreditCardsAmount;
                this.CountedVouchersAmount = other.CountedVouchersAmount;
                this.CountedChequesAmount = other.CountedChequesAmount;

                this.DifferenceCashAmount = other.DifferenceCashAmount;
                this.DifferenceCurrenciesAmount = other.DifferenceCurrenciesAmount;
                this.DifferenceCreditCardsAmount = other.DifferenceCreditCardsAmount;
                this.DifferenceVouchersAmount = other.DifferenceVouchersAmount;
                this.DifferenceChequesAmount = other.DifferenceChequesAmount;

                this.InitialCashAmount = other.InitialCashAmount;
                this.InitialCurrenciesAmount = other.InitialCurrenciesAmount;

                this.WithdrawalsTotal = other.WithdrawalsTotal;
                this.WithdrawalsCurrencies = other.WithdrawalsCurrencies;
                this.WithdrawalsCreditCards = other.WithdrawalsCreditCards;
                this.WithdrawalsVouchers = other.WithdrawalsVouchers;
                this.WithdrawalsCheques = other.WithdrawalsCheques;
                this.WithdrawalsDebitors = other.WithdrawalsDebitors;
                this.DepositsTotal = other.DepositsTotal;
                this.DepositsCurrencies = other.DepositsCurrencies;
                this.PrintAtNextLogon = other.PrintAtNextLogon;

                this.FilterUnusedCoins = other.FilterUnusedCoins;
                this.FilterUnusedCreditCards = other.FilterUnusedCreditCards;
                this.FilterUnusedVouchers = other.FilterUnusedVouchers;
                this.FilterUnusedCheques = other.FilterUnusedCheques;


                // Each copied dictionary and list is a new instance filled from the other's, so
                // later changes to one count's collections do not affect the other, and the int
                // and decimal values themselves are copied. The other's copied collections must
                // not be null, because the Dictionary and List copy constructors throw
                // ArgumentNullException on null.
                this.InitialCurrencies = new Dictionary<int, decimal>(other.InitialCurrencies);
                this.SoldCurrencies = new Dictionary<int, decimal>(other.SoldCurrencies);
                this.WithdrawalCurrencyAmounts = new Dictionary<int, decimal>(other.WithdrawalCurrencyAmounts);
                this.SoldCreditCards = new Dictionary<int, decimal>(other.SoldCreditCards);
                this.WithdrawalCreditCards = new Dictionary<int, decimal>(other.WithdrawalCreditCards);
                this.PrepayCreditCards = new Dictionary<int, decimal>(other.PrepayCreditCards);
                this.SoldVouchers = new Dictionary<int, decimal>(other.SoldVouchers);
                this.WithdrawalVouchers = new Dictionary<int, decimal>(other.WithdrawalVouchers);
                this.PrepayVouchers = new Dictionary<int, decimal>(other.PrepayVouchers);
                this.UsedCoins = new List<int>(other.UsedCoins);
                this.UsedCreditCards = new List<int>(other.UsedCreditCards);
                this.UsedVouchers = new List<int>(other.UsedVouchers);
                this.UsedCheques = new List<string>(other.UsedCheques);
            }
        }
    }
}
