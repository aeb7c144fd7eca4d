/*
 * Models a customer card attached to a sales transaction and works out how the card's credit or
 * prepaid balances change when the transaction is paid, stornoed or deleted. CalculateBalances
 * starts from the stored balances in Data and adds the TransPrepayment sub-items (loads). It then
 * spreads the linked card payment over the voucher, cash and bonus balances and validates the
 * result with CheckNewBalances, which uses the card's own limits when the balance lives on the
 * card and the customer record's limits otherwise. The results sit in private new…Balance fields
 * that NewBalance, the GetAmount… methods and both serializers read, so a balance calculation has
 * to run before those are used. When DeleteData is set, CalculateBalancesDelete or
 * SetBalancesBackgroundDelete fill separate after-delete fields, which the New… properties return
 * instead unless the delete is a partial storno.
 */
using System;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
  /// <summary>
  /// Sub-items of this item hold its TransPrepayment loads and its TransSubsidy. The card's payment
  /// is not one of them: it is a TransPayment on the owner transaction, linked through paymentID.
  /// </summary>
  public class TransCustomer : TransItem, ICustomer, IMovable
  {
    /// <summary>
    /// Thrown by the balance getters and the GetAmount… methods when the card type has no balance
    /// of the requested kind, for example GetAmountVoucher on a credit card.
    /// </summary>
    private const string exceptionMsg = "Assertion error: Can't query balance of this card type";
    /// <summary>
    /// Customer record whose balances are the old balances every calculation starts from.
    /// DoStornoAmounts replaces it with a fresh read by card number and, for balance-on-card
    /// customers, overwrites its prepay balances with those read from the card.
    /// </summary>
    public DbCustomer Data;
    /// <summary>
    /// Customer record as it stands when the transaction is being deleted, otherwise null. While it
    /// is set, the New… properties return the after-delete fields (except for a partial storno),
    /// CheckNewBalances skips the recharge upper-limit check, and both serializers add after-delete
    /// values.
    /// </summary>
    public DbCustomer DeleteData;
    /// <summary>
    /// Data read from the physical card; null when the card number was typed in, see ManualInput.
    /// When the balance lives on the card, it supplies the min and max limits in CheckNewBalances
    /// and receives the computed new balances.
    /// </summary>
    public CardInfo Info;

    /// <summary>
    /// Marked with a field-targeted attribute so that serialization of this item skips it.
    /// </summary>
    [field: NonSerialized]
    public int? MacroVirtualIDPerformed;

    /// <summary>
    /// When true, CalculateBalances neither removes an existing card payment nor adds one. If no
    /// payment is linked and an amount is still due, it returns false instead of creating the
    /// payment.
    /// </summary>
    [field: NonSerialized]
    public bool SkipCardPaymentAmountInput;
    /// <summary>
    /// Cache for the subsidy manager, built on first use by GetSubsidies or injected by
    /// SetSubsidies. It is excluded from serialization, so an item read back from serialized form
    /// rebuilds it on first use.
    /// </summary>
    [NonSerialized]
    private ISubsidyManagement _subsidies;

    /// <summary>
    /// Effective type used by most logic here; the constructor collapses the combined record types.
    /// The NewCash/Voucher/Bonus properties switch on Data.Type instead, so they still answer for a
    /// CreditAndPrepayment card whose CardType is Credit.
    /// </summary>
    public DbCustomer.Types CardType;

    /// <summary>
    /// Optional cost center for this use of the card. When set, it is written as cost_center_id and
    /// printed, separately from the customer's default Data.CostCenterID.
    /// </summary>
    public DbCostCenter CostCenter;

    /// <summary>
    /// ID of the card's TransPayment on the owner transaction, kept instead of a reference so that
    /// Payment resolves it again on each read; 0 means no payment is linked.
    /// </summary>
    private long paymentID;
    /// <summary>
    /// Balances after this transaction, filled by CalculateBalances or DoStornoAmounts and zeroed
    /// by ResetBalances. They are read by the New… properties, the GetAmount… methods and both
    /// serializers.
    /// </summary>
    private decimal newCreditBalance;
    private decimal newCashBalance;
    private decimal newVoucherBalance;
    private decimal newBonusBalance;
    /// <summary>
    /// Balances after deleting the transaction, null until CalculateBalancesDelete or
    /// SetBalancesBackgroundDelete runs. NewBalance and the printer count a null part as 0, and
    /// SerializeToDB leaves it out.
    /// </summary>
    private decimal? newCreditBalanceAfterDelete;
    private decimal? newCashBalanceAfterDelete;
    private decimal? newVoucherBalanceAfterDelete;
    private decimal? newBonusBalanceAfterDelete;
    /// <summary>
    /// Owner transaction's price level ID at construction, or 0 when it had none. OnDeleteItem puts
    /// that price level back, or the till default when it is 0.
    /// </summary>
    private readonly int prevTransactionPricelevelID;

    /// <summary>
    /// Explicit ICustomer members expose the public Data field and the Subsidy property under the
    /// interface contract.
    /// </summary>
    DbCustomer ICustomer.Data
    {
      get { return Data; }
    }

    ISubsidy ICustomer.Subsidy
    {
      get { return Subsidy; }
    }

    /// <summary>
    /// Goes through GetSubsidies, so the first call also builds the subsidy manager for this
    /// customer.
    /// </summary>
    public void ApplySubsidy(BLogic bl, int numPassages = 1, bool allowPromptAmount = true, byte[]? suspendedTransaction = null)
    {
      GetSubsidies(bl).ApplySubsidy(numPassages, allowPromptAmount, suspendedTransaction);
    }
    
    /// <summary>
    /// True when no card data was read. SerializeToDB then writes card_num_manual_input instead of
    /// the card's operation numbers, and the printer reports manual-input.
    /// </summary>
    public bool ManualInput
    {
      get
      {
        return Info == null;
      }
    }

    /// <summary>
    /// Builds the item text: card number and description, then the credit balance for a
    /// non-wildcard credit card. A prepay card instead gets its total prepay balance, its prepay
    /// mode when country special rules apply, and a second line with the cash (C), voucher (V) and
    /// bonus (B) parts; other types show only number and description. The figures are the stored
    /// balances from Data, not the new ones computed for this transaction.
    /// </summary>
    public override string GetDescription(BLogic bl)
    {
      string s = string.Format("{0} {1} ", Data.CardNum, Data.Description);
      if (CardType == DbCustomer.Types.Credit && !Data.IsWildcard)
      {
        s += Data.CreditBalance.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
      }
      else if (CardType == DbCustomer.Types.Prepayment)
      {
        s += Data.PrepayBalance.ToString(Trl.CurrencyFormatString, Trl.LocalFormat);
        if (bl.PPM.UsePrepayCountrySpecialRules)
          s += " " + Trl.TrlEnum(PrepayMode);

        s += Environment.NewLine + "C: " + Data.PrepayBalanceCash.ToString(Trl.AmountFormatString, Trl.LocalFormat) +
          " V: " + Data.PrepayBalanceVoucher.ToString(Trl.AmountFormatString, Trl.LocalFormat) +
          " B: " + Data.PrepayBalanceBonus.ToString(Trl.AmountFormatString, Trl.LocalFormat);
      }
      return s;
    }

    /// <summary>
    /// Only tags the item type; the full constructor chains to it first.
    /// </summary>
    public TransCustomer()
      : base()
    {
      ItemType = TransItem.ItemTypes.TransCustomer;
    }

    /// <summary>
    /// Links the item to its owner transaction and card, and records the owner's current price
    /// level so that deleting the customer can return to it.
    /// </summary>
    public TransCustomer(int itemID, int tillID, DbOperator? dbOperator, int creationTillID, TransItem ownerTransaction, DbCustomer data, CardInfo? info)
      : this()
    {
      Init(itemID, tillID, dbOperator, creationTillID);

      Owner = ownerTransaction;
      Data = data;
      Info = info;

      if (OwnerTransaction?.Pricelevel != null)
        prevTransactionPricelevelID = OwnerTransaction.Pricelevel.ID;
      else
        prevTransactionPricelevelID = 0;

      // Picks the effective card type: a PrepaymentAndCredit record is handled as a prepay card, a
      // CreditAndPrepayment record as a credit card, and any other type as itself.
      if (data.Type == DbCustomer.Types.PrepaymentAndCredit)
        CardType = DbCustomer.Types.Prepayment;
      else if (data.Type == DbCustomer.Types.CreditAndPrepayment)
        CardType = DbCustomer.Types.Credit;
      else
        CardType = data.Type;

      Positioning = ItemPositioning.TopTop;
      SecondaryPositioning = 1;
    }

    /// <summary>
    /// Returns the first TransSubsidy among the direct sub-items, or null when there is none;
    /// OnDeleteItem passes this result to DeleteItem.
    /// </summary>
    public TransSubsidy? Subsidy
    {
      get
      {
        for (int i = 0; i < SubItemsCount; i++)
          if (this[i] is TransSubsidy)
            return (TransSubsidy)this[i];
        return null;
      }
    }

    /// <summary>
    /// Asks the subsidy manager, built on first use, for its best subsidy and returns that
    /// subsidy's ID.
    /// </summary>
    public int GetSubsidyId(BLogic bl)
    {
      return GetSubsidies(bl).BestSubsidy.ID;
    }

    /// <summary>
    /// Creates the manager from the local database access on the first call and caches it in
    /// _subsidies. Later calls reuse it until SetSubsidies replaces it.
    /// </summary>
    internal ISubsidyManagement GetSubsidies(BLogic bl)
    {
      if (_subsidies == null)
        _subsidies = CustomerSubsidies.Get(bl, bl.DB.LocalDBAccess, this);

      return _subsidies;
    }
    /// <summary>
    /// Replaces the cached manager; a null value makes the next GetSubsidies call build a new one.
    /// </summary>
    internal void SetSubsidies(ISubsidyManagement value)
    {
      _subsidies = value;
    }


    /// <summary>
    /// Tells whether the prepay balance is held on the card rather than in the database. With the
    /// global overwrite flag off, the customer record decides; with it on, the card data decides,
    /// and manual input (no card data) counts as false.
    /// </summary>
    public bool BalanceOnCard
    {
      get
      {
        if (!Devices.SharedInterfaces.CardInfo.OverwriteDBBalanceOnCard)
          return Data.BalanceOnCard;
        return Info != null && Info.BalanceOnCard;
      }
    }

    /// <summary>
    /// True for the two effective card types that carry a balance; the combined record types
    /// qualify through the collapsed CardType.
    /// </summary>
    public bool IsCashless
    {
      get { return CardType == DbCustomer.Types.Credit || CardType == DbCustomer.Types.Prepayment; }
    }

    /// <summary>
    /// Resolved through the owner transaction on every read, so it follows the owner's current
    /// items rather than a stored reference. Setting null stores 0.
    /// </summary>
    public TransPayment? Payment
    {
      get
      {
        return OwnerTransaction.GetItem(paymentID) as TransPayment;
      }
      set
      {
        if (value != null)
          paymentID = value.ID;
        else
          paymentID = 0;
      }
    }

    /// <summary>
    /// Only the IT country code turns spent bonus balance into a discount item. The country
    /// argument is the only input; no instance state is used.
    /// </summary>
    public bool GetBonusAsDiscount(DbSystemParameters.CountryCodes country)
    {
      return country == DbSystemParameters.CountryCodes.IT;
    }

    public override void SetFrozen(bool value)
    {
      // Empty body to do nothing.
      // The balance may have been recalculated and the isNonDeletable field hold then the temporary value false.
      // If the transaction is suspended isFrozen is set to true but the transaction can not be deleted.(EE-2891)
    }

    /// <summary>
    /// Deletes this customer's subsidy sub-item, then puts back the price level captured at
    /// construction, then removes the card payment from the owner transaction, and finally lets the
    /// base class delete the item itself. For example, a captured ID of 0 restores the till's
    /// DefaultPricelevelID.
    /// </summary>
    protected override void OnDeleteItem(BLogic bl, bool insertInDeletedItems)
    {
      DeleteItem(bl, Subsidy, insertInDeletedItems);
      //fix for redmine #12633(from sk-version)  
      if (prevTransactionPricelevelID != 0)
        OwnerTransaction.SetPricelevel(bl, bl.DB.GetPricelevelByID(prevTransactionPricelevelID));
      else
        OwnerTransaction.SetPricelevel(bl, bl.DB.GetPricelevelByID(bl.DB.Till.DefaultPricelevelID));
      OwnerTransaction.DeleteItem(bl, Payment, true);
      base.OnDeleteItem(bl, insertInDeletedItems);
    }

    /// <summary>
    /// Sum of the cash parts of all prepayment sub-items. Each of the three single-part getters
    /// rescans every sub-item, so a caller that needs all three parts pays for three scans.
    /// </summary>
    public decimal GetPrepaymentCash(BLogic bl)
    {
      decimal cash;
      decimal voucher;
      decimal bonus;
      GetPrepayments(bl, out cash, out voucher, out bonus);
      return cash;
    }
    public decimal GetPrepaymentVoucher(BLogic bl)
    {
      decimal cash;
      decimal voucher;
      decimal bonus;
      GetPrepayments(bl, out cash, out voucher, out bonus);
      return voucher;
    }
    
    /// <summary>
    /// True only when exactly one prepayment sub-item exists and it asks to keep the voucher
    /// balance out of a reset; with zero or several prepayments it is false. CalculateBalances uses
    /// it to skip moving a cash deduction onto the voucher balance.
    /// </summary>
    public bool ExcludeVoucherFromReset
    {
      get
      {
        var prepayments = GetTransactionItems<TransPrepayment>(true);
        return (prepayments.Count == 1) && prepayments[0].ExcludeVoucherBalanceInReset;
      }
    }

    public decimal GetPrepaymentBonus(BLogic bl)
    {
      decimal cash;
      decimal voucher;
      decimal bonus;
      GetPrepayments(bl, out cash, out voucher, out bonus);
      return bonus;
    }

    /// <summary>
    /// Sums the cash, voucher and bonus amounts over the direct TransPrepayment sub-items; with
    /// none, all three stay 0. For example, prepayments of cash 10 and cash -3 give cash 7, and
    /// CalculateBalances treats such a negative total as a deduction.
    /// </summary>
    private void GetPrepayments(BLogic bl, out decimal cash, out decimal voucher, out decimal bonus)
    {
      cash = 0;
      voucher = 0;
      bonus = 0;
      for (int i = 0; i < SubItemsCount; i++)
      {
        if (this[i] is TransPrepayment p)
        {
          voucher += p.VoucherAmount;
          cash += p.CashAmount;
          bonus += p.GetBonusAmount(bl);
        }
      }
    }

    /// <summary>
    /// True as soon as one prepayment sub-item was paid by credit card.
    /// </summary>
    public bool ContainCreditCardPrepayment()
    {
      for (int i = 0; i < SubItemsCount; i++)
        if (this[i] is TransPrepayment p)
          if (p.Type == DbPayment.PaymentType.CreditCard)
            return true;
      return false;
    }

    /// <summary>
    /// Total balance after the transaction for the effective card type. Without DeleteData, or for
    /// a partial storno, it returns the computed new balance (cash + voucher + bonus for prepay);
    /// otherwise it returns the after-delete values, each null part counting as 0. For example,
    /// after-delete cash 40, voucher null and bonus 5 give 45; other card types throw.
    /// </summary>
    public decimal NewBalance
    {
      get
      {
        switch (CardType)
        {
          case DbCustomer.Types.Credit:
            if (DeleteData == null || OwnerTransaction.DeleteType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
              return newCreditBalance;
            else if (newCreditBalanceAfterDelete.HasValue)
              return newCreditBalanceAfterDelete.Value;
            else
              return 0m;
          case DbCustomer.Types.Prepayment:
            if (DeleteData == null || OwnerTransaction.DeleteType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
              return newCashBalance + newVoucherBalance + newBonusBalance;
            else
              return (newCashBalanceAfterDelete.HasValue ? newCashBalanceAfterDelete.Value : 0m)
              + (newVoucherBalanceAfterDelete.HasValue ? newVoucherBalanceAfterDelete.Value : 0m)
              + (newBonusBalanceAfterDelete.HasValue ? newBonusBalanceAfterDelete.Value : 0m);
          default: throw new ApplicationException(exceptionMsg);
        }
      }
    }

    /// <summary>
    /// Cash part of the new prepay balance, with the same delete rule as NewBalance, where a null
    /// after-delete value yields 0. It switches on Data.Type, so combined types are accepted even
    /// when CardType is Credit; pure credit and other types throw.
    /// </summary>
    public decimal NewCashBalance
    {
      get
      {
        switch (Data.Type)
        {
          case DbCustomer.Types.Prepayment:
          case DbCustomer.Types.CreditAndPrepayment:
          case DbCustomer.Types.PrepaymentAndCredit:
            if (DeleteData == null || OwnerTransaction.DeleteType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
              return newCashBalance;
            else if (newCashBalanceAfterDelete.HasValue)
              return newCashBalanceAfterDelete.Value;
            else
              return 0m;
          default:
            throw new ApplicationException(exceptionMsg);
        }
      }
    }
    /// <summary>
    /// Voucher counterpart of NewCashBalance, and NewBonusBalance below is the bonus one; both
    /// follow the same type and delete rules.
    /// </summary>
    public decimal NewVoucherBalance
    {
      get
      {
        switch (Data.Type)
        {
          case DbCustomer.Types.Prepayment:
          case DbCustomer.Types.CreditAndPrepayment:
          case DbCustomer.Types.PrepaymentAndCredit:
            if (DeleteData == null || OwnerTransaction.DeleteType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
              return newVoucherBalance;
            else if (newVoucherBalanceAfterDelete.HasValue)
              return newVoucherBalanceAfterDelete.Value;
            else
              return 0m;
          default:
            throw new ApplicationException(exceptionMsg);
        }
      }
    }
    public decimal NewBonusBalance
    {
      get
      {
        switch (Data.Type)
        {
          case DbCustomer.Types.Prepayment:
          case DbCustomer.Types.CreditAndPrepayment:
          case DbCustomer.Types.PrepaymentAndCredit:
            if (DeleteData == null || OwnerTransaction.DeleteType == TransactionResumeData.DeleteTypes.StornoPartialTransaction)
              return newBonusBalance;
            else if (newBonusBalanceAfterDelete.HasValue)
              return newBonusBalanceAfterDelete.Value;
            else
              return 0m;
          default:
            throw new ApplicationException(exceptionMsg);
        }
      }
    }

    /// <summary>
    /// Amount this transaction takes off the card, derived from the computed balances. Credit: new
    /// credit minus old credit minus cash loads, which equals the card payment when no balance
    /// transfer is running; for example, old 100, load 20 and payment 30 give new 150, and
    /// 150-100-20 = 30. Prepay: old cash minus new cash plus cash loads; for example, old 50, load
    /// 10 and new 35 give 25 spent from cash.
    /// </summary>
    public decimal GetAmountCash(BLogic bl)
    {
      switch (CardType)
      {
        case DbCustomer.Types.Credit:
          // return balance modified to Xml for printing.
          return newCreditBalance - Data.CreditBalance - GetPrepaymentCash(bl);
        case DbCustomer.Types.Prepayment:
          // return balance modified to Xml for printing.
          return Data.PrepayBalanceCash - newCashBalance + GetPrepaymentCash(bl);
        default:
          throw new ApplicationException(exceptionMsg);
      }
    }
    /// <summary>
    /// Voucher amount spent: old voucher minus new voucher plus voucher loads. For example, old 20,
    /// load 0 and new 8 give 12; only prepay cards are accepted.
    /// </summary>
    public decimal GetAmountVoucher(BLogic bl)
    {
      if (CardType == DbCustomer.Types.Prepayment)
        // return balance modified to Xml for printing.
        return Data.PrepayBalanceVoucher - newVoucherBalance + GetPrepaymentVoucher(bl);
      throw new ApplicationException(exceptionMsg);
    }
    /// <summary>
    /// A customer-specific VAT ID for voucher balance prepayment takes precedence, and 0 on the
    /// record falls back to the shop default passed in. A nonzero result makes CalculateBalances
    /// stop drawing the voucher balance when no prepaid voucher amount is payable.
    /// </summary>
    public int GetVoucherBalancePrepayVatId(int voucherBalancePrepayVatId)
    {
      if (Data.VoucherBalancePrepayVatId == 0)
      {
        return voucherBalancePrepayVatId;
      }
      return Data.VoucherBalancePrepayVatId;
    }
    /// <summary>
    /// Voucher balance is usable on prepay cards when the number was entered by hand or when the
    /// card reports support for it.
    /// </summary>
    public bool VoucherBalanceSupported
    {
      get
      {
        return CardType == DbCustomer.Types.Prepayment
          && (Info == null || Info.VoucherBalanceSupported);
      }
    }
    /// <summary>
    /// Bonus amount spent, computed like GetAmountVoucher. For the IT country, a positive value
    /// becomes the bonus discount in CalculateBalances.
    /// </summary>
    public decimal GetAmountBonus(BLogic bl)
    {
      if (CardType == DbCustomer.Types.Prepayment)
        // return balance modified to Xml for printing.
        return Data.PrepayBalanceBonus - newBonusBalance + GetPrepaymentBonus(bl);
      throw new ApplicationException(exceptionMsg);
    }
    public bool BonusBalanceSupported
    {
      get
      {
        return CardType == DbCustomer.Types.Prepayment
          && (Info == null || Info.BonusBalanceSupported);
      }
    }
    /// <summary>
    /// Convenience overload: the currency ID is passed on in the item ID slot, with no credit card
    /// authorization.
    /// </summary>
    public TransPrepayment? AddPrepayment(BLogic bl, int prepaymentPaymentID, decimal forcedAmount, decimal givenAmount, int currencyID, bool forceNewPrepayment = false)
    {
      return AddPrepayment(bl, prepaymentPaymentID, forcedAmount, givenAmount, currencyID, forceNewPrepayment, null);
    }
    /// <summary>
    /// Passes itemID on as the currency ID, with voucher ID and quantity 0.
    /// </summary>
    public TransPrepayment? AddPrepayment(BLogic bl, int prepaymentPaymentID, decimal forcedAmount, decimal givenAmount, int itemID, bool forceNewPrepayment, CreditCardAuthorization? creditCardAuthorization)
    {
      return AddPrepayment(bl, prepaymentPaymentID, forcedAmount, givenAmount, itemID, 0, 0, forceNewPrepayment, creditCardAuthorization);
    }

    /// <summary>
    /// Loads the payment definition and picks the item ID: the currency ID when it is nonzero,
    /// otherwise the voucher ID. For example, currency 0 and voucher 7 give 7.
    /// </summary>
    public TransPrepayment? AddPrepayment(BLogic bl, int prepaymentPaymentID, decimal forcedAmount, decimal givenAmount, int currencyID, int voucherID, int quantity, bool forceNewPrepayment, CreditCardAuthorization? creditCardAuthorization)
    {
      DbPayment paymentData = bl.DB.GetPaymentByID(prepaymentPaymentID);
      return AddPrepayment(bl, paymentData, forcedAmount, givenAmount, currencyID == 0 ? voucherID : currencyID, quantity, forceNewPrepayment, creditCardAuthorization);
    }

    /// <summary>
    /// Adds or tops up a prepayment (card load) sub-item for the payment's type. It returns that
    /// sub-item, or null when nothing stays added.
    /// </summary>
    public TransPrepayment? AddPrepayment(BLogic bl, DbPayment paymentData, decimal forcedAmount, decimal givenAmount, int itemID, int quantity, bool forceNewPrepayment, CreditCardAuthorization? creditCardAuthorization)
    {
      TransPrepayment? prepayment = null;
      // Search Prepayment Row of the same type
      if (!forceNewPrepayment)
        foreach (TransPrepayment p in GetTransactionItems<TransPrepayment>(true))
        {
          // Unless a new row is forced, the first prepayment of the same payment type that is not
          // written-but-not-cashed is reused, so repeated loads of one type accumulate on one row.
          if (p.Type == paymentData.Type && !p.WrittenButNotCashed)
          {
            prepayment = p;
            break;
          }
        }
      if (prepayment == null)
      {
        // Add a new prepayment
        prepayment = new TransPrepayment();
        AddItem(bl, prepayment);
      }
      // When assignment fails, the row (new or reused) is removed only if it holds no payments, so
      // a row that already carries payments survives.
      if (!prepayment.AssignPrepayment(bl, paymentData, forcedAmount, givenAmount, itemID, quantity, creditCardAuthorization))
      {
        // The assignment was not done, delete eventually added prepayment
        if (prepayment.GetTransactionItems<TransPayment>(true) == null
          || prepayment.GetTransactionItems<TransPayment>(true)!.Count == 0)
        {
          DeleteItem(bl, prepayment, true);
          prepayment = null;
        }
      }
      else
      {
        // After a successful assignment the prepayment manager may still reject it. The row is
        // then removed even if it was reused, and null is returned without a display refresh.
        if (!bl.PM.ValidateAfterAddPrepayment(prepayment))
        {
          DeleteItem(bl, prepayment, true);
          prepayment = null;
          return prepayment;
        }
        // For a credit card load, each credit card payment without an authorization is sent to
        // manual authorization when no EFT terminal is reported or the till is in training mode.
        // The outcome is handed to the result manager.
        if (prepayment.Type == DbPayment.PaymentType.CreditCard)
        {
          foreach (TransPayment POSPayment in prepayment.GetItems(typeof(TransPayment), false))
          {
            if (POSPayment.IsCreditCard)
            {
              if (!((bool)bl.CoordinEvent(BLogic.BLogicEvents.EFTTerminalPresent, null, null) && !bl.Training)
                && POSPayment.CreditCardAuthorization == null)
              {
                bl.ResultManager.Manage(bl.ManualAuthorizeCreditCardPayment(POSPayment, OwnerTransaction?.InputContext?.Payment));
              }
            }
          }
        }
        // The displayed items are refreshed only on success; the failed-assignment path returns
        // without this event.
        bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
      }
      return prepayment;
    }
    /// <summary>
    /// Void overload with no currency; the returned prepayment is discarded.
    /// </summary>
    public void AddPrepayment(BLogic bl, int prepaymentPaymentID, decimal forcedAmount, decimal givenAmount)
    {
      AddPrepayment(bl, prepaymentPaymentID, forcedAmount, givenAmount, 0, false);
    }

    /// <summary>
    /// Validates proposed balances and returns false at the first limit broken, showing a display
    /// text and an error message only when showMessages is set. Credit cards check the high credit
    /// limit. Prepay cards check the card's own limits when the balance is on the card, otherwise
    /// the record's low limit. Other types pass without checks.
    /// </summary>
    private bool CheckNewBalances(BLogic bl, decimal? creditBalance, decimal cashBalance, decimal voucherBalance, decimal bonusBalance, bool showMessages)
    {
      // Total of the three parts, used for the overall limits; for example, cash 30, voucher 10
      // and bonus 5 give 45.
      decimal cashPlusVoucherPlusBonusBalance = cashBalance + voucherBalance + bonusBalance;
      if (CardType == DbCustomer.Types.Credit)
      {
        // The high limit applies only when it is not the record's null sentinel and a credit
        // balance was supplied. For example, limit 500 and a new balance of 520 fail and show 20
        // over.
        if (Data.CreditLimitHigh != DbCustomer.CreditLimitHighNullValue && creditBalance.HasValue && creditBalance.Value > Data.CreditLimitHigh)
        {
          if (showMessages)
          {
            bl.Display.DisplayCenter(Trl.TC("Balance too high\n{0:C} over", 
              Math.Abs(Data.CreditLimitHigh - creditBalance.Value)));
            bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
              Trl.T("The new credit balance is too high.\nValue is {0:C}, maximum allowed is {1:C}",
              creditBalance.Value, Data.CreditLimitHigh), false, int.MaxValue);
          }
          return false;
        }
      }
      else if (CardType == DbCustomer.Types.Prepayment)
      {
        // Balance-on-card branch. The checks run in a fixed order (total low, total high, per-part
        // highs, per-part lows), so the message shown belongs to the first rule that fails.
        if (BalanceOnCard && Info != null)
        {
          // Total below the card minimum. The display shows the amount to pay minus the total; for
          // example, 50 to pay and a total of 45 show minus 5.
          if (cashPlusVoucherPlusBonusBalance < Info.MinCashBalance)
          {
            if (showMessages)
            {
              bl.Display.DisplayCenter(Trl.TC("Balance too low\n minus {0:C} ", OwnerTransaction.AmountToPay() - cashPlusVoucherPlusBonusBalance));
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new balance is too low.\nValue is {0:C}, minimum allowed is {1:C}",
                  cashPlusVoucherPlusBonusBalance, Info.MinCashBalance), false, int.MaxValue);
            }
            return false;
          }
          if (cashPlusVoucherPlusBonusBalance > Data.PrepayLimitHigh)
          {
            if (showMessages)
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new balance is too high.\nValue is {0:C}, maximum allowed is {1:C}",
                  cashPlusVoucherPlusBonusBalance, Data.PrepayLimitHigh), false, int.MaxValue);
            return false;
          }
          // When the card has no voucher balance, voucher value is counted as cash for the cash
          // ceiling. For example, cash 80 plus voucher 30 against a maximum of 100 fails.
          var actualCashBalance = cashBalance;
          if (!Info.VoucherBalanceSupported)
            actualCashBalance += voucherBalance;
          if (actualCashBalance > Info.MaxCashBalance)
          {
            if (showMessages)
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new cash balance is too high.\nValue is {0:C}, maximum allowed is {1:C}",
                  actualCashBalance, Info.MaxCashBalance), false, int.MaxValue);
              
            return false;
          }
          if (Info.VoucherBalanceSupported && voucherBalance > Info.MaxVoucherBalance)
          {
            if (showMessages)
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new voucher balance is too high.\nValue is {0:C}, maximum allowed is {1:C}",
                  voucherBalance, Info.MaxVoucherBalance), false, int.MaxValue);
            return false;
          }
          if (Info.BonusBalanceSupported && bonusBalance > Info.MaxBonusBalance)
          {
            if (showMessages)
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new bonus balance is too high.\nValue is {0:C}, maximum allowed is {1:C}",
                  bonusBalance, Info.MaxBonusBalance), false, int.MaxValue);
            return false;
          }
          // The lower cash bound is the stricter of the card minimum and the record's low limit;
          // for example, a card minimum of 0 and a low limit of -20 give 0.
          var actualMinCashBalance = Math.Max(Info.MinCashBalance, Data.PrepayLimitLow);
          if (cashBalance < actualMinCashBalance)
          {
            if (showMessages)
            {
              bl.Display.DisplayCenter(Trl.TC("Balance too low\n minus {0:C} ", cashBalance));
              // With voucher balance prepay VAT in effect, the failure is reported as cash plus
              // bonus being too low to cover what the voucher balance may not pay for.
              if (GetVoucherBalancePrepayVatId(bl.DB.Shop.VoucherBalancePrepayVatId) != 0)
              {
                bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                  Trl.T("It's not possible to use Voucher balance\nto pay for all items in the transaction.\nCash and Bonus balance is too low\nValue is {0:C}, minimum allowed is {1:C}",
                    cashBalance + bonusBalance, actualMinCashBalance), false, int.MaxValue);
              }
              else
              {
                bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new cash balance is too low.\nValue is {0:C}, minimum allowed is {1:C}",
                  cashBalance, actualMinCashBalance), false, int.MaxValue);
              }
            }
            return false;
          }
          if (voucherBalance < Info.MinVoucherBalance)
          {
            if (showMessages)
            {
              bl.Display.DisplayCenter(Trl.TC("Balance too low\n minus {0:C} ", voucherBalance));
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new voucher balance is too low.\nValue is {0:C}, minimum allowed is {1:C}",
                  voucherBalance, Info.MinVoucherBalance), false, int.MaxValue);
            }
            return false;
          }
          if (bonusBalance < Info.MinBonusBalance)
          {
            if (showMessages)
            {
              bl.Display.DisplayCenter(Trl.TC("Balance too low\n minus {0:C} ", bonusBalance));
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new bonus balance is too low.\nValue is {0:C}, minimum allowed is {1:C}",
                  bonusBalance, Info.MinBonusBalance), false, int.MaxValue);
            }
            return false;
          }
          // Repeats the cash floor with voucher folded into cash when the card has no voucher
          // balance, so a negative voucher part can fail here. For example, cash 5, voucher -10
          // and floor 0 give -5.
          actualCashBalance = cashBalance;
          if (!Info.VoucherBalanceSupported)
            actualCashBalance += voucherBalance;
          if (actualCashBalance < actualMinCashBalance)
          {
            if (showMessages)
            {
              bl.Display.DisplayCenter(Trl.TC("Balance too low\n minus {0:C} ", actualCashBalance));
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new cash balance is too low.\nValue is {0:C}, minimum allowed is {1:C}",
                  actualCashBalance, Math.Max(Info.MinCashBalance, Data.PrepayLimitLow)), false, int.MaxValue);
            }
            return false;
          }
          if (Info.VoucherBalanceSupported && voucherBalance < Info.MinVoucherBalance)
          {
            if (showMessages)
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new voucher balance is too low.\nValue is {0:C}, minimum allowed is {1:C}",
                  voucherBalance, Info.MinVoucherBalance), false, int.MaxValue);
            return false;
          }
          if (Info.BonusBalanceSupported && bonusBalance < Info.MinBonusBalance)
          {
            if (showMessages)
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new bonus balance is too low.\nValue is {0:C}, minimum allowed is {1:C}",
                  bonusBalance, Info.MinBonusBalance), false, int.MaxValue);
            return false;
          }
        }
        else
        {
          // balances stored in db
          if (cashPlusVoucherPlusBonusBalance < Data.PrepayLimitLow)
          {
            if (showMessages)
            {
              bl.Display.DisplayCenter(Trl.TC("Balance too low\n minus {0:C} ", OwnerTransaction.AmountToPay() - cashPlusVoucherPlusBonusBalance));
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new balance is too low.\nValue is {0:C}, minimum allowed is {1:C}",
                  cashPlusVoucherPlusBonusBalance, Data.PrepayLimitLow), false, int.MaxValue);
            }
            return false;
          }
        }
        // Applies to both balance locations. When not deleting and the cash plus voucher loads are
        // positive (a recharge), the total may not exceed the record's high limit: a load that
        // lifts the total to 520 fails against a limit of 500, while a plain payment with no
        // positive load skips this check.
        if (DeleteData == null && GetPrepaymentCash(bl) + GetPrepaymentVoucher(bl) > 0m)
        {
          // limit check only for prepayments (not for payments )
          if (cashPlusVoucherPlusBonusBalance > Data.PrepayLimitHigh)
          {
            if (showMessages)
              bl.MsgError(BLogic.CloseTransactionStatus.CustomerCalculateBalanceOperationFailed.ToString(),
                Trl.T("The new balance is too high.\nValue is {0:C}, maximum allowed is {1:C}",
                  cashPlusVoucherPlusBonusBalance, Data.PrepayLimitHigh), false, int.MaxValue);
            return false;
          }
        }
      }
      return true;
    }
    
    /// <summary>
    /// Warns without blocking when a prepay card's new total drops below the record's warning
    /// balance; the message adds the low limit only when that limit is not the null sentinel. It
    /// uses NewBalance, so during a delete it tests the after-delete total.
    /// </summary>
    public void CheckPrepayWarningLimit(BLogic bl)
    {
      if (CardType == DbCustomer.Types.Prepayment && Data.PrepayWarningBalance != null
        && NewBalance < Data.PrepayWarningBalance)
      {
        bl.MsgWarning(Data.PrepayLimitLow != DbCustomer.PrepayLimitLowNullValue ?
          Trl.T("The new balance is below the warning limit.\nValue is now {0:C}, minimum balance allowed is {1:C}",
          NewBalance, Data.PrepayLimitLow) :
         Trl.T("The new balance is below the warning limit.\nValue is now {0:C}", NewBalance), int.MaxValue);
      }
    }

    /// <summary>
    /// Computes the balances the card ends up with when the transaction is deleted, starting from
    /// DeleteData (which must be set) and undoing this transaction's effect. It then validates them
    /// with messages shown.
    /// </summary>
    public bool CalculateBalancesDelete(BLogic bl)
    {
      // The loads are reversed first; for example, DeleteData cash 80 with a cash load of 10 gives
      // 70.
      newCashBalanceAfterDelete = DeleteData.PrepayBalanceCash - GetPrepaymentCash(bl);
      newVoucherBalanceAfterDelete = DeleteData.PrepayBalanceVoucher - GetPrepaymentVoucher(bl);
      newBonusBalanceAfterDelete = DeleteData.PrepayBalanceBonus - GetPrepaymentBonus(bl);
      if (CardType == DbCustomer.Types.Credit)
      {
        // Credit: old credit minus the paid amount and the loads, for example 150 - 30 - 20 = 100.
        newCreditBalanceAfterDelete = DeleteData.CreditBalance - GetAmountCash(bl) - GetPrepaymentCash(bl);
      }
      // Prepay: the spent amounts are given back. Continuing the example above, a cash spend of 25
      // turns 70 into 95.
      if (CardType == DbCustomer.Types.Prepayment)
      {
        newCashBalanceAfterDelete += GetAmountCash(bl);
        newVoucherBalanceAfterDelete += GetAmountVoucher(bl);
        newBonusBalanceAfterDelete += GetAmountBonus(bl);
      }
      // Update TCard message for the user
      if (BalanceOnCard && Info != null)
      {
        Info.NewCashBalance = (decimal)newCashBalanceAfterDelete!;
        // A card without voucher balance cannot hold a negative voucher part, so that part is
        // folded into the card's cash and voucher is set to 0. For example, cash 95 and voucher -5
        // give card cash 90 and voucher 0, while the after-delete cash field keeps 95.
        if (newVoucherBalanceAfterDelete < 0m && !Info.VoucherBalanceSupported)
        {
          Info.NewCashBalance += (decimal)newVoucherBalanceAfterDelete;
          newVoucherBalanceAfterDelete = 0m;
        }
        Info.NewVoucherBalance = (decimal)newVoucherBalanceAfterDelete;
        Info.NewBonusBalance = (decimal)newBonusBalanceAfterDelete;
      }
      // For prepay cards newCreditBalanceAfterDelete stays null; CheckNewBalances accepts this
      // because only its credit branch reads that value.
      return CheckNewBalances(bl, newCreditBalanceAfterDelete, newCashBalanceAfterDelete!.Value, newVoucherBalanceAfterDelete!.Value, newBonusBalanceAfterDelete!.Value, true);
    }
    
    /// <summary>
    /// Sets the after-delete balances to DeleteData's balances unchanged: loads and spends are not
    /// reversed and no limit check runs. The credit part is set for credit cards only.
    /// </summary>
    public void SetBalancesBackgroundDelete()
    {
      newCashBalanceAfterDelete = DeleteData.PrepayBalanceCash;
      newVoucherBalanceAfterDelete = DeleteData.PrepayBalanceVoucher;
      newBonusBalanceAfterDelete = DeleteData.PrepayBalanceBonus;
      if (CardType == DbCustomer.Types.Credit)
        newCreditBalanceAfterDelete = DeleteData.CreditBalance;
    }
    
/// <summary>
/// Overload that adds the bonus discount only while the transaction is being closed.
/// </summary>
public bool CalculateBalances(BLogic bl, bool showMessages)
    {
      return CalculateBalances(bl, showMessages, bl.ClosingTransaction);
    }
    
/// <summary>
/// Recomputes the card's new balances for the current state of the owner transaction and returns
/// whether they are within limits. Along the way it may delete and re-add the linked card payment
/// and remove and rebuild the bonus discount, and it writes the results to Info for balance-on-card
/// customers.
/// </summary>
public bool CalculateBalances(BLogic bl, bool showMessages, bool addBonusDiscount)
    {
      // There is nothing to compute without a price level, or for a card type without a balance;
      // both count as success.
      if (OwnerTransaction.Pricelevel == null)
        return true;

      if (CardType != DbCustomer.Types.Credit
        && CardType != DbCustomer.Types.Prepayment)
        return true;

      // Any previous bonus discount is removed first so that the amounts below are computed
      // without it; this step can also adjust or delete the card payment.
      DiscardOldBonusDiscountAndFixAmounts(bl);

      TransPayment? cardPayment = Payment;
      decimal ownerTransactionAmountToPay = OwnerTransaction.AmountToPay();
      // In total state, with loads present and an amount still due, an existing card payment is
      // dropped so that a new one is added below. This is skipped when the card may not pay this
      // amount or SkipCardPaymentAmountInput is set.
      if (cardPayment != null && bl.InTotalState 
        && GetTransactionItems<TransPrepayment>(true).Any()
        && ownerTransactionAmountToPay > 0 
        && !bl.PPM.IsPaymentCardNotToBeAdded(ownerTransactionAmountToPay, this) && !SkipCardPaymentAmountInput)
      {
        OwnerTransaction.DeleteItem(bl, cardPayment, true);
        cardPayment = Payment = null;
        bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
      }
      // Without a card payment the amount due is read again, because the deletion above changes
      // it.
      if (cardPayment == null)
      {
        ownerTransactionAmountToPay = OwnerTransaction.AmountToPay();
        // CreditBalance > 0    Prepayment with AmountToPay < 0  Customer 1
        // CreditBalance > 0    Payment with AmountToPay < 0     Customer 2
        // All payments with AmountInput CurrencyValue and Total < 0 at the same time
        if (ownerTransactionAmountToPay < 0 && OwnerTransaction.Total > 0)
        {
          // Check whether transaction has a currency payment
          var pList = OwnerTransaction.GetItems(TransItem.ItemTypes.TransPayment, false);
          // A negative amount due with a positive total counts as nothing due as soon as any
          // payment is a currency payment, so no card payment is added in that case.
          foreach (TransPayment payment in pList)
          {
            if (payment.IsCurrency)
            {
              ownerTransactionAmountToPay = 0;
            }
          }
        }
        if (ownerTransactionAmountToPay != 0)
        {
          // If the card may not pay this amount, the calculation fails, with a message showing the
          // unpaid amount when showMessages is set.
          if (bl.PPM.IsPaymentCardNotToBeAdded(ownerTransactionAmountToPay, this))
          {
            // It's not possible to use the prepayment card in payments for a Prepayment card recharge.
            // It's not possible isnert an Id check
            if (showMessages)
              bl.MsgInfo(Trl.T("No articles can be paid using the prepay card.\n" +
                "Please choose a different way of payment.\n" +
                "Amount not paid: {0}",
                OwnerTransaction.AmountToPay().ToString("f" + bl.DB.SystemParameters.NumDecimals)),
                int.MaxValue);
            return false;
          }
          if (SkipCardPaymentAmountInput)
            return false;

          // Adds the card payment on the owner transaction with the record's credit or prepay
          // payment ID and an input amount of 0, and links it. If the payment cannot be added, the
          // calculation fails.
          Payment = OwnerTransaction.AddPayment(bl, CardType == DbCustomer.Types.Credit
            ? Data.CreditPaymentID : Data.PrepayPaymentID, 0m);
          if (Payment == null)
            return false;
          bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
          cardPayment = Payment;
        }
      }
      
      // Starts from the stored balances; the steps below only add this transaction's effects.
      newCashBalance = Data.PrepayBalanceCash;
      newVoucherBalance = Data.PrepayBalanceVoucher;
      newBonusBalance = Data.PrepayBalanceBonus;
      
      // A cash deduction with no voucher load is taken from the voucher balance first and the rest
      // from cash, unless the single prepayment excludes voucher from reset. For example, voucher
      // 15 and a cash load of -20 take 15 off voucher and 5 off cash. NewVoucherBalance reads the
      // field just set only while no delete is active.
      if (CardType == DbCustomer.Types.Prepayment && NewVoucherBalance > 0m && GetPrepaymentCash(bl) < 0m && GetPrepaymentVoucher(bl) == 0m && !ExcludeVoucherFromReset)
      {
        var cashBalanceTransfer = Math.Min(newVoucherBalance, Math.Abs(GetPrepaymentCash(bl)));
        var cashDeduction = Math.Abs(GetPrepaymentCash(bl)) - cashBalanceTransfer;
        newVoucherBalance -= cashBalanceTransfer;
        newCashBalance -= cashDeduction;        
      }
      else
      {
        newCashBalance += GetPrepaymentCash(bl);
        newVoucherBalance += GetPrepaymentVoucher(bl);
      }
      // Bonus loads are added on every path, whatever happened above.
      newBonusBalance += GetPrepaymentBonus(bl);
      // Credit: old credit plus cash loads (unless a balance transfer is running) plus the card
      // payment amount, for example 100 + 20 + 30 = 150.
      if (CardType == DbCustomer.Types.Credit)
      {
        newCreditBalance = Data.CreditBalance;
        if (!bl.PPM.IsTransferBalanceInProcess)
          newCreditBalance += GetPrepaymentCash(bl);
        if (cardPayment != null)
          newCreditBalance += cardPayment.Amount;
      }
      else if (CardType == DbCustomer.Types.Prepayment)
      {
        // After a cash deduction leaves the voucher negative, cash covers that voucher debt as far
        // as it reaches; for example, cash 30 and voucher -10 become 20 and 0. If cash then falls
        // below the low limit, voucher value is moved back to lift it, which moves nothing when
        // the voucher is 0.
        if (GetPrepaymentCash(bl) < 0 && newVoucherBalance < 0)
        {
          // Debt to subtract from cash balance. The debt can be taken totally or partially from the voucher balance in order to leave cash balance positive if possible.
          // Rise up Cash balance taking Voucher balance account.
          decimal amount = Math.Min(Math.Abs(newVoucherBalance), newCashBalance);
          if (amount > 0)
          {
            newVoucherBalance += amount;
            newCashBalance -= amount;
          }
          if (newCashBalance < Data.PrepayLimitLow)
          {
            // Rise up Cash balance taking Voucher balance account more.
            amount = Math.Min(Data.PrepayLimitLow - newCashBalance, newVoucherBalance);
            if (amount > 0)
            {
              newCashBalance += amount;
              newVoucherBalance -= amount;
            }
          }
        }
        // A negative bonus after a bonus deduction is charged to the voucher balance; for example,
        // bonus -4 and voucher 10 become 0 and 6.
        if (GetPrepaymentBonus(bl) < 0 && newBonusBalance < 0)
        {
          // Debt to subtract from bonus balance. The debt is subtracted to the voucher balance
          newVoucherBalance += newBonusBalance;
          newBonusBalance = 0;
        }
        // Each step below takes the smaller of what remains and the positive part, so voucher,
        // cash and bonus are not driven below 0 there; only the final step can push cash negative.
        if (cardPayment != null)
        {
          // Old balance corrections ended. Decrease balances subtracting new recording amount: 
          // first Voucher balance (if it is allowed) then cash balance then bonus balance
          bl.PPM.CalculatePrepaidVoucherPayableAmount(OwnerTransaction, out var prepaidVoucherAmountPayable);
          decimal amount = cardPayment.Amount;
          // A negative payment amount is added to cash and then treated as 0; for example, -10
          // raises cash by 10.
          if (amount < 0)
          {
            // Recharge with voucher payment. Waiting for approval. (EE-1749)
            newCashBalance -= amount;
            amount = 0;
          }

          // Voucher VAT mode is on when a voucher balance prepay VAT ID applies and no prepaid
          // voucher amount is payable; in that mode the voucher balance is not drawn at all.
          bool voucherBalancePrepayVATEnabled = GetVoucherBalancePrepayVatId(bl.DB.Shop.VoucherBalancePrepayVatId) != 0 && prepaidVoucherAmountPayable == 0;
          // The voucher is drawn only up to the prepaid voucher amount payable, so with nothing
          // payable this step takes nothing. For example, payment 30, voucher 20 and payable 12
          // take 12, leaving voucher 8 and 18 still to pay.
          if (amount != 0 && newVoucherBalance > 0 && !voucherBalancePrepayVATEnabled)
          {
            decimal a = Math.Min(amount, newVoucherBalance);
            if(prepaidVoucherAmountPayable > 0)
            {
              a = Math.Min(a, prepaidVoucherAmountPayable);
              newVoucherBalance -= a;
              amount -= a;
              prepaidVoucherAmountPayable -= a;
            }
          }
          // Continuing the example, cash 10 becomes 0 and 8 is left to pay.
          if (amount != 0 && newCashBalance > 0)
          {
            decimal a = Math.Min(amount, newCashBalance);
            newCashBalance -= a;   
            amount -= a;
          }
          // Continuing the example, bonus 5 becomes 0 and 3 is left to pay.
          if (amount != 0 && newBonusBalance > 0)
          {
            decimal a = Math.Min(amount, newBonusBalance);
            newBonusBalance -= a;
            amount -= a;
          }
          // The rest goes on cash, capped at the amount minus the low limit. With a low limit of 0
          // all 3 are taken (cash -3); with -20 all 3 are taken; with 2 only 1 is taken and 2
          // remain unassigned.
          if (amount != 0)
          {
            // Total balance can be lower than limit low
            decimal a = Math.Min(amount, amount - Data.PrepayLimitLow);
            newCashBalance -= a;
            amount -= a;
          }       
        }
      }
      //
      // Setting new balance information In Xml to customer Trans Item
      //
      if (BalanceOnCard && Info != null)
      {
        // For balance-on-card customers the card data carries the proposed parts, including a
        // negative voucher part.
        Info.NewCashBalance = newCashBalance;
        Info.NewVoucherBalance = newVoucherBalance;
        Info.NewBonusBalance = newBonusBalance;
      }
      // Limits are checked only when some payment of the owner transaction is a customer card or
      // prepayment; otherwise the result is success without any check.
      bool amountsOk = false;
      var payments = OwnerTransaction.GetPayments(bl);
      if (payments.Any(i => i.IsCustomerCard || i.IsPrepayment))
      {
        // A negative voucher part is checked as 0 (for example, -3 is tested as 0), while the
        // field itself keeps -3.
        decimal newVoucherBalanceTemp = newVoucherBalance;
        if (newVoucherBalance < 0)
          newVoucherBalanceTemp = 0;
        amountsOk = CheckNewBalances(bl, newCreditBalance, newCashBalance, newVoucherBalanceTemp, newBonusBalance,
          showMessages);
        // For the IT country, when adding is enabled (closing, in the short overload), the spent
        // bonus becomes a discount once the checks pass and a card payment exists. The card
        // payment is then lowered by the discount actually applied, except for a scale-only
        // payment when the prepaid card will not be used for the rest.
        if (addBonusDiscount && amountsOk && CardType == DbCustomer.Types.Prepayment
          && GetBonusAsDiscount(bl.DB.SystemParameters.Country) && GetAmountBonus(bl) > 0 && cardPayment != null)
        {
          decimal discountInclVAT = GetAmountBonus(bl);
          if (AddBonusDiscount(bl, ref discountInclVAT))
          {
            // Payment amount in negative.
            if (cardPayment.Data.AmountInput != DbPayment.AmountSpecification.ScaleOnly)
              //  When bonus discount is restored on cards, amounts are wioth wrong sign later.
              cardPayment.Amount -= discountInclVAT;
            // pay difference if some articles are on hold 
            else if(bl.PPM.IsGoingToUseCustomerPrepaidCard(OwnerTransaction))
              cardPayment.Amount -= discountInclVAT;
          }
          else amountsOk = false;
        }
        // On any failure the card payment is removed and unlinked, so no payment outside the
        // limits stays on the transaction.
        if (!amountsOk && cardPayment != null)
        {
          OwnerTransaction.DeleteItem(bl, cardPayment, true);
          cardPayment = Payment = null;
          bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);
        }
      }
      else
      {
        amountsOk = true;
      }
      return amountsOk;
    }

    /// <summary>
    /// Computes and writes the card balances for a storno. It returns false when limits fail, when
    /// the card write fails, or when a voucher storno is refused.
    /// </summary>
    public bool DoStornoAmounts(BLogic bl)
    {
      bool amountsOk = true;
      // Deltas are taken before Data is refreshed, since the GetAmount… methods compare the
      // current Data with the computed balances. Credit cards use the negated cash load for every
      // part because the voucher and bonus getters throw for them. Prepay deltas are spend minus
      // load; for example, spend 25 and load 10 give +15.
      decimal cashDebit = GetPrepaymentCash(bl);
      decimal cashBalanceDelta = CardType == DbCustomer.Types.Credit ? -cashDebit : GetAmountCash(bl) - GetPrepaymentCash(bl);
      decimal voucherBalanceDelta = CardType == DbCustomer.Types.Credit ? -cashDebit : GetAmountVoucher(bl) - GetPrepaymentVoucher(bl);
      decimal bonusBalanceDelta = CardType == DbCustomer.Types.Credit ? -cashDebit : GetAmountBonus(bl) - GetPrepaymentBonus(bl);
      // Credit change with the loads and the card payment reversed; for example, load 20 and
      // payment 30 give -50.
      decimal newCredit = CardType == DbCustomer.Types.Credit ? -cashDebit - (Payment != null ? Payment.Amount : 0m) : 0m;

      // Re-reads the customer by card number; if none is found, the current record stays.
      var newData = bl.DB.GetCustomerByCardNum(Data.CardNum, BalanceOnCard);
      if (newData != null)
        Data = newData;
      // When the balance is on the card, the card's balances and VAT percent replace the database
      // values as the base.
      if (BalanceOnCard && Info != null)
      {
        Data.PrepayBalanceCash = Info.CashBalance;
        Data.PrepayBalanceVoucher = Info.VoucherBalance;
        Data.PrepayBalanceBonus = Info.BonusBalance;
        Data.PrepayRechargeVat = Convert.ToDecimal(Info["VATPERCENT"]);
        // Without voucher support, a negative voucher delta is allowed only when the storno
        // targets the last transaction number. It is then shifted so that cash loses it instead:
        // delta -8 gives cash -8 and voucher +8 here, and the voucher nets to unchanged below.
        if (!Info.VoucherBalanceSupported && voucherBalanceDelta < 0)
        {
          if (bl.DB.Counters.LastTransNum == OwnerTransaction.StornoDetails?.StornoTransNum)
          {
            Data.PrepayBalanceCash += voucherBalanceDelta;
            Data.PrepayBalanceVoucher -= voucherBalanceDelta;
          }
          else
          {
            bl.MsgError(Trl.T("It is not possible to use the Storno function \n" +
              "with a transaction that contains a Voucher prepayment \n" +
              "and that is not the last transaction.\n" +
              "Please use the Reset Prepayment Card function."), int.MaxValue);
            return false;
          }
        }
      }
      // The new balances are the refreshed base plus the deltas.
      newCashBalance = Data.PrepayBalanceCash + cashBalanceDelta;
      
      newVoucherBalance = Data.PrepayBalanceVoucher + voucherBalanceDelta;
      
      newBonusBalance = Data.PrepayBalanceBonus + bonusBalanceDelta;
      
      newCreditBalance = Data.CreditBalance + newCredit;
      if (BalanceOnCard && Info != null)
      {
        Info.NewCashBalance = newCashBalance;
        Info.NewVoucherBalance = newVoucherBalance;
        Info.NewBonusBalance = newBonusBalance;
      }
      // Messages are shown on failure.
      amountsOk = CheckNewBalances(bl, newCreditBalance, newCashBalance, newVoucherBalance, newBonusBalance, true);

      if (amountsOk)
      {
        Trace.Log("Check balances ok, customer {0}-{1}, Type {2}", Data.CardNum, Data.Description, CardType);
        if (CardType == DbCustomer.Types.Prepayment
          || GetPrepaymentCash(bl) != 0)
        {
          Trace.Log("Old prepay balance={0:N} (Cash={1:N}, Voucher={2:N}, Bonus={3:N}",
            Data.PrepayBalance, Data.PrepayBalanceCash, Data.PrepayBalanceVoucher, Data.PrepayBalanceBonus);
          Trace.Log("New prepay balance={0:N} (Cash={1:N}, Voucher={2:N}, Bonus={3:N}",
            NewBalance, NewCashBalance, NewVoucherBalance, NewBonusBalance);
        }
        if (CardType == DbCustomer.Types.Credit)
        {
          Trace.Log("Old credit balance={0:N}, New={1:N}", Data.CreditBalance, NewBalance);
        }
        // Writes the card; if that fails, any bonus discount is removed and the storno fails.
        if (!bl.WriteOnCard(this))
        {
          DeleteBonusDiscount(bl);
          amountsOk = false;
        }
      }
      return amountsOk;
    }

    /// <summary>
    /// Makes sure the owner transaction carries a bonus discount of the given amount, returning
    /// false when no definition or item can be made. An existing bonus discount is set to the
    /// amount, which leaves amount unchanged. A new one writes the absolute discount actually
    /// applied back through the ref parameter.
    /// </summary>
    public bool AddBonusDiscount(BLogic bl, ref decimal amount)
    {
      OwnerTransaction.CheckVoucherDifference(bl, false);
      var transDiscounts = OwnerTransaction.GetItems(typeof(TransDiscount), true);
      foreach (TransDiscount transDiscount in transDiscounts)
      {
        if (transDiscount.Entered == TransItem.EnterMode.DiscountBonus)
        {
          // Altered amounts on payment have to consider also the discount in order to obtain constant values.
          transDiscount.ManualDiscount = amount;
          OwnerTransaction.CalculateTransTotal(bl);
          return true;
        }
      }
      DbDiscount discountData;
      TransDiscount bonusDiscount;
      // Discount definition priority is cash revaluation, then credit card revaluation, then
      // voucher revaluation; the first ID above 0 wins.
      if (bl.DB.Shop.PrepayCashRevaluationDiscountID > 0)
      {
        discountData = bl.DB.GetDiscountByID(bl.DB.Shop.PrepayCashRevaluationDiscountID)!;
      }
      else if (bl.DB.Shop.PrepayCreditCardRevaluationDiscountID > 0) 
      {
        discountData = bl.DB.GetDiscountByID(bl.DB.Shop.PrepayCreditCardRevaluationDiscountID)!;
      }
      else if (bl.DB.Shop.PrepayVoucherRevaluationDiscountID > 0) 
      {
        discountData = bl.DB.GetDiscountByID(bl.DB.Shop.PrepayVoucherRevaluationDiscountID)!;
      }
      else
      {
        bl.MsgError(Trl.T("Bonus discount not found.\nPlease set at least a prepayment revaluation discount."), int.MaxValue);
        return false;
      }
      // The loaded definition becomes a fixed, subsidized amount discount on gross amounts before
      // the item is created; the created item's data is then marked variable.
      discountData.AppliedOn = DbDiscount.ApplicationType.BonusDiscount;
      discountData.Type = DbDiscount.DiscountType.AmountDiscount;
      discountData.discountSubsidized = DbDiscount.SubsidizedType.Subsidized;
      discountData.UseGrossAmount = true;
      discountData.IsVariable = false;
      bonusDiscount = OwnerTransaction.CreateTransDiscount(bl, discountData, null);
      if (bonusDiscount == null)
      {
        return false;
      }
      bonusDiscount.ManualDiscount = amount;
      bonusDiscount.Data.IsVariable = true;
      bonusDiscount.Entered = TransItem.EnterMode.DiscountBonus;
      bonusDiscount.Positioning = TransItem.ItemPositioning.BottomBottom;
      bonusDiscount.SecondaryPositioning = 9001; // Discount at last
      OwnerTransaction.AddItem(bl, bonusDiscount);
      OwnerTransaction.CalculateTransTotal(bl);
      // For example, a discount totalling -5 returns amount 5.
      amount = Math.Abs(bonusDiscount.TotalDiscount);

      bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);

      return true;
    }

    /// <summary>
    /// Finds the first bonus discount on the owner transaction (IT country only) and returns its
    /// TotalDiscount, or null when there is none. For storno delete types it stays in place;
    /// otherwise it is removed and totals are recalculated.
    /// </summary>
    internal decimal? DeleteBonusDiscount(BLogic bl)
    {
      decimal? discountBonusAmount = null;
      if (GetBonusAsDiscount(bl.DB.SystemParameters.Country))
      {
        var transDiscounts = OwnerTransaction.GetItems(typeof(TransDiscount), true);
        foreach (TransDiscount transDiscount in transDiscounts)
        {
          if (transDiscount.Entered == TransItem.EnterMode.DiscountBonus)
          {
            discountBonusAmount = transDiscount.TotalDiscount;
            if (OwnerTransaction.DeleteType.IsStorno())
              break;

            OwnerTransaction.DeleteItem(bl, transDiscount, true);

            OwnerTransaction.CalculateTransTotal(bl);
            //EE-3260 - fix dataset not equal exception, customer is updated
            bl.CoordinEvent(BLogic.BLogicEvents.RefreshTransactionItems, null, null);

            break;
          }
        }
      }
      return discountBonusAmount;
    }

    /// <summary>
    /// Removes the previous bonus discount and undoes its effect before the balances are
    /// recomputed.
    /// </summary>
    private void DiscardOldBonusDiscountAndFixAmounts(BLogic bl)
    {
      decimal? discountBonusAmount = DeleteBonusDiscount(bl);
      if (discountBonusAmount is not null)
      {
        // When not closing and the discount was nonzero, promotions are removed and calculated
        // again, since they can depend on it.
        if (!bl.ClosingTransaction && discountBonusAmount != 0)
        {
          // Other calculations such as manual min price can depend on Bonus discount amount. Bonus discount amount in Total 
          // may be different from discount bonus amount calculated (EE-3673)
          bl.PRM.RemovePromotions(OwnerTransaction, DbMenu.DeconstructionContext.RecalcAll);
          bl.PRM.CalculatePromotions(OwnerTransaction);
        }
        TransPayment payment = Payment;
        if (payment != null && CardType == DbCustomer.Types.Prepayment)
        {
          // The prepay card payment is kept only if the amount now due equals the removed
          // discount. For example, a discount of -5 with 5 due raises the payment by 5, while 7
          // due deletes the payment so that CalculateBalances adds a new one.
          if (-discountBonusAmount != OwnerTransaction.AmountToPay())
          {
            OwnerTransaction.DeleteItem(bl, payment, true);
            return;
          }
          payment.Amount -= (decimal)discountBonusAmount;
        }
      }
    }

    /// <summary>
    /// Writes the trans_cards element with card type, amounts, new and after-delete balances,
    /// loads, VAT and customer references. The values come from the computed balance fields, so a
    /// balance calculation must have run. The GetAmount… calls are guarded by CardType because they
    /// throw for other types.
    /// </summary>
    public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
    {
      writer.WriteStartElement("trans_cards");
      writer.WriteField("hash_code", GetHashCode());
      if (Data.AdditionalCardNumber != "")
        writer.WriteField("additional_card_num", Data.AdditionalCardNumber);
      writer.WriteField("card_type", (int)CardType);

      if (CardType == DbCustomer.Types.Prepayment)
        writer.WriteField("prepay_mode", (int)Data.CurrentPrepayMode);
      
      if (CardType == DbCustomer.Types.Credit || CardType == DbCustomer.Types.Prepayment)
      {
        // Credit cards report balance_on_card as false.
        writer.WriteField("balance_on_card", CardType == DbCustomer.Types.Credit ? false : BalanceOnCard);
        writer.WriteField("cash_amount", GetAmountCash(bl));
        if (CardType == DbCustomer.Types.Prepayment)
        {
          writer.WriteField("voucher_amount", GetAmountVoucher(bl), 0m);
          writer.WriteField("bonus_amount", GetAmountBonus(bl), 0m);
        }
        writer.WriteField("cash_balance", newCashBalance);
        writer.WriteField("voucher_balance", newVoucherBalance, 0m);
        writer.WriteField("bonus_balance", newBonusBalance, 0m);
        writer.WriteField("credit_balance", newCreditBalance);
        // After-delete values appear only for a delete, and only those that were computed.
        if (DeleteData != null)
        {
          if (newCashBalanceAfterDelete!.HasValue)
            writer.WriteField("cash_balance_delete", newCashBalanceAfterDelete.Value);
          if (newVoucherBalanceAfterDelete!.HasValue)
            writer.WriteField("voucher_balance_delete", newVoucherBalanceAfterDelete.Value);
          if (newBonusBalanceAfterDelete!.HasValue)
            writer.WriteField("bonus_balance_delete", newBonusBalanceAfterDelete.Value);
          if (newCreditBalanceAfterDelete!.HasValue)
            writer.WriteField("credit_balance_delete", newCreditBalanceAfterDelete.Value);
        }
        writer.WriteField("cash_load", GetPrepaymentCash(bl), 0m);
        writer.WriteField("voucher_load", GetPrepaymentVoucher(bl), 0m);
        writer.WriteField("bonus_load", GetPrepaymentBonus(bl), 0m);
        // The prepay VAT percent is looked up for the owner's bookkeeping date, or for the logic's
        // date when there is no owner.
        if (bl.DB.Shop.PrepayVatID != 0)
        {
          DbVat vat = bl.DB.GetVatByID(bl.DB.Shop.PrepayVatID, OwnerTransaction != null ? OwnerTransaction.BookkeepingDate : bl.BookkeepingDate);
          writer.WriteField("prepay_vat_percent", vat.Percent);
        }
      }
      writer.WriteField("company_id", Data.CompanyID, 0);
      if (CostCenter != null)
      {
        writer.WriteField("cost_center_id", CostCenter.ID, 0);
      }
      writer.WriteField("cust_cost_center_id", Data.CostCenterID, 0);
      writer.WriteField("customer_code", Data.Code);
      if (Data.IsWildcard)
        writer.WriteField("wildcard_customer_id", Data.ID);
      // Manual input has no card data, so only the flag is written; otherwise the card's operation
      // numbers are written.
      if (ManualInput)
        writer.WriteField("card_num_manual_input", true);
      else
      {
        writer.WriteField("operation_num", Info.OperationNum, 0);
        writer.WriteField("operation_num_delete", Info.DeleteOperationNum, 0);
      }
      bl.PM.SerializeToDbTransItemInElement(writer, this);
      writer.WriteEndElement();

      // fix update customer
      if (bl.PPM.UsePrepayCountrySpecialRules)
        writer.WriteElement("execute", string.Format("update customers set prepay_recharge_vat = {0}, prepay_mode = {2} where card_num = {1}",
          SqlHelper.ToCharNull(Data.PrepayRechargeVat), SqlHelper.Quote(Data.CardNum), (int)Data.CurrentPrepayMode));

      // Under the prepay country rules, an execute element that updates the customer's recharge
      // VAT and prepay mode by card number is written before the base class output.
      base.SerializeToDB(bl, writer);
    }

    /// <summary>
    /// Writes the customer element for receipts: identity, cost center and company, validity dates,
    /// balances and address fields, followed by the base output. Balances print as 0.0 when
    /// GetHideAmountInPrint is true.
    /// </summary>
    public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
    {
      writer.WriteStartElement("customer");
      writer.WriteElement("code", Data.Code);
      writer.WriteElement("description", Data.Description);
      writer.WriteElement("first-name", Data.FirstName);
      writer.WriteElement("card-num", Data.CardNum);
      if (Data.AdditionalCardNumber != "")
        writer.WriteElement("additional-card-num", Data.AdditionalCardNumber);
      writer.WriteElement("type", CardType);
      if (CardType == DbCustomer.Types.Prepayment)
      {
        writer.WriteStartElement("prepay-mode");
        writer.WriteAttribute("value", (int)Data.CurrentPrepayMode);
        writer.WriteAttribute("hint", Data.CurrentPrepayMode);
        writer.WriteEndElement();
      }

      if (CostCenter != null)
      {
        writer.WriteElement("cost-center-code", CostCenter.Code);
        writer.WriteElement("cost-center-description", CostCenter.Description);
      }
      // The default cost center and the company are looked up by ID and skipped when the ID is 0
      // or nothing is found.
      if (Data.CostCenterID != 0)
      {
        DbCostCenter? costCenter = bl.DB.GetCostCenterByID(Data.CostCenterID);
        if (costCenter != null)
        {
          writer.WriteElement("default-cost-center-code", costCenter.Code);
          writer.WriteElement("default-cost-center-description", costCenter.Description);
        }
      }
      if (Data.CompanyID != 0)
      {
        DbCompany? company = bl.DB.GetCompanyByID(Data.CompanyID);
        if (company != null)
        {
          writer.WriteElement("company-code", company.Code);
          writer.WriteElement("company-description", company.Description);
          writer.WriteElement("company-address1", company.Address1);
          writer.WriteElement("company-address2", company.Address2);
          writer.WriteElement("company-address3", company.Address3);
          writer.WriteElement("company-fiscal-code", company.FiscalCode);
          writer.WriteElement("company-vat-number", company.VatNumber);
        }
      }
      if (Data != null)
      {
        // DateTime.MinValue marks an unset date, which is not printed.
        if (Data.ValidFrom != DateTime.MinValue)
          writer.WriteElement("valid-from", Data.ValidFrom.ToString("d", Trl.LocalFormat));
      }
      if (Data != null)
      {
        if (Data.ValidTo != DateTime.MinValue)
          writer.WriteElement("valid-to", Data.ValidTo.ToString("d", Trl.LocalFormat));
      }
      if (Info != null)
      {
        if (Info.Expiration != DateTime.MinValue)
          writer.WriteElement("card-expiration", Info.Expiration.ToString("d", Trl.LocalFormat));
      }
      writer.WriteElement("manual-input", Info == null);
      if (Info != null)
        writer.WriteElement("operation-num", Info.OperationNum, 0);
      bool showOldBalance = false;
      bool showPrepayBalance = false;
      // Credit cards print old and new credit unless they are wildcards, and also the prepay
      // section when they carry a cash load. Prepay cards print the prepay section in every case.
      if (CardType == DbCustomer.Types.Credit)
      {
        if (!Data.IsWildcard)
          showOldBalance = true;
        if (GetPrepaymentCash(bl) != 0)
          showPrepayBalance = true;
      }
      else if (CardType == DbCustomer.Types.Prepayment)
      {
        showPrepayBalance = true;
      }

      if (showOldBalance)
      {
        writer.WriteElement("old-credit-balance", GetHideAmountInPrint(bl) ? 0.0m : Data.CreditBalance);
        writer.WriteElement("new-credit-balance", GetHideAmountInPrint(bl) ? 0.0m : newCreditBalance);
        if (DeleteData != null && newCreditBalanceAfterDelete.HasValue)
        {
          writer.WriteElement("before-delete-credit-balance", GetHideAmountInPrint(bl) ? 0.0m : DeleteData.CreditBalance);
          writer.WriteElement("after-delete-credit-balance", GetHideAmountInPrint(bl) ? 0.0m : newCreditBalanceAfterDelete);
        }
      }
      if (showPrepayBalance)
      {
        writer.WriteElement("balance-on-card", BalanceOnCard);
        writer.WriteElement("old-prepayment-balance", GetHideAmountInPrint(bl) ? 0.0m : Data.PrepayBalance);
        writer.WriteElement("old-prepayment-cash-balance", GetHideAmountInPrint(bl) ? 0.0m : Data.PrepayBalanceCash);
        writer.WriteElement("old-prepayment-voucher-balance", GetHideAmountInPrint(bl) ? 0.0m : Data.PrepayBalanceVoucher);
        writer.WriteElement("old-prepayment-bonus-balance", GetHideAmountInPrint(bl) ? 0.0m : Data.PrepayBalanceBonus);

        // The new total is the sum of the three new parts, for example 20 + 8 + 0 = 28.
        writer.WriteElement("new-prepayment-balance", GetHideAmountInPrint(bl) ? 0.0m : newCashBalance + newVoucherBalance + newBonusBalance);
        writer.WriteElement("new-prepayment-cash-balance", GetHideAmountInPrint(bl) ? 0.0m : newCashBalance);
        writer.WriteElement("new-prepayment-voucher-balance", GetHideAmountInPrint(bl) ? 0.0m : newVoucherBalance);
        writer.WriteElement("new-prepayment-bonus-balance", GetHideAmountInPrint(bl) ? 0.0m : newBonusBalance);

        if (DeleteData != null)
        {
          writer.WriteElement("before-delete-prepayment-balance", GetHideAmountInPrint(bl) ? 0.0m : DeleteData.PrepayBalance);
          writer.WriteElement("before-delete-prepayment-cash-balance", GetHideAmountInPrint(bl) ? 0.0m : DeleteData.PrepayBalanceCash);
          writer.WriteElement("before-delete-prepayment-voucher-balance", GetHideAmountInPrint(bl) ? 0.0m : DeleteData.PrepayBalanceVoucher);
          writer.WriteElement("before-delete-prepayment-bonus-balance", GetHideAmountInPrint(bl) ? 0.0m : DeleteData.PrepayBalanceBonus);
          // Missing after-delete parts count as 0 in this total, but their own elements are
          // skipped.
          writer.WriteElement("after-delete-prepayment-balance", GetHideAmountInPrint(bl) ? 0.0m : (newCashBalanceAfterDelete.HasValue ? newCashBalanceAfterDelete.Value : 0m)
            + (newVoucherBalanceAfterDelete.HasValue ? newVoucherBalanceAfterDelete.Value : 0m) + (newBonusBalanceAfterDelete.HasValue ? newBonusBalanceAfterDelete.Value : 0m));
          if (newCashBalanceAfterDelete.HasValue)
            writer.WriteElement("after-delete-prepayment-cash-balance", GetHideAmountInPrint(bl) ? 0.0m : newCashBalanceAfterDelete);
          if (newVoucherBalanceAfterDelete.HasValue)
            writer.WriteElement("after-delete-prepayment-voucher-balance", GetHideAmountInPrint(bl) ? 0.0m : newVoucherBalanceAfterDelete);
          if (newBonusBalanceAfterDelete.HasValue)
            writer.WriteElement("after-delete-prepayment-bonus-balance", GetHideAmountInPrint(bl) ? 0.0m : newBonusBalanceAfterDelete.Value);
        }
      }
      writer.WriteElement("title", Data.Title);
      writer.WriteElement("c-o", Data.C_o);
      writer.WriteElement("street", Data.Street);
      writer.WriteElement("zip", Data.ZipCode);
      writer.WriteElement("city", Data.City);
      writer.WriteElement("state", Data.State);
      writer.WriteElement("country", Data.Country);
      writer.WriteElement("phone", Data.Phone);
      writer.WriteElement("fax", Data.Fax);
      writer.WriteElement("email", Data.Email);
      writer.WriteElement("url", Data.Url);
      writer.WriteElement("fiscal-code", Data.FiscalCode);
      writer.WriteElement("vat-number", Data.VatNumber);
      writer.WriteElement("category", Data.Category);
      writer.WriteElement("notes1", Data.Notes1);
      writer.WriteElement("notes2", Data.Notes2);
      writer.WriteElement("notes3", Data.Notes3);
      writer.WriteElement("notes4", Data.Notes4);
      writer.WriteElement("billing-description", Data.BillingDescription);
      writer.WriteElement("billing-address", Data.BillingAddress);
      writer.WriteElement("billing-city", Data.BillingCity);
      writer.WriteElement("billing-zipcode", Data.BillingZipCode);
      writer.WriteStartElement("other-infos");
      // Other infos print one line element per newline-separated line; a null value gives an empty
      // other-infos element.
      if (Data.OtherInfos != null)
        foreach (string line in Data.OtherInfos.Split('\n'))
          writer.WriteElement("line", line);
      writer.WriteEndElement();
      bl.PM.SerializeToPrinterTransItemInElement(writer, this);
      writer.WriteEndElement();

      base.SerializeToPrinter(bl, writer);
    }

    /// <summary>
    /// The card data's PREPAY_MODE takes precedence when present, otherwise the record's current
    /// mode is used. Setting writes the record and, when card data exists, the card as well.
    /// </summary>
    public PrepayMode PrepayMode
    {
      get
      {
        if (Info == null || Info["PREPAY_MODE"] == null)
          return Data.CurrentPrepayMode;
        return (PrepayMode)Info["PREPAY_MODE"];
      }
      set
      {
        Data.CurrentPrepayMode = value;
        if (Info != null)
          Info["PREPAY_MODE"] = Data.CurrentPrepayMode;
      }
    }
    
    /// <summary>
    /// Tests the record's current mode, not the card's, for the pre-collected VAT flag.
    /// </summary>
    public bool IsPreCollected
    {
      get
      {
        return CardType == DbCustomer.Types.Prepayment
          && DbCustomer.CheckPrepayMode(Data.CurrentPrepayMode, PrepayMode.PreCollectedVAT);
      }
    }

    /// <summary>
    /// Moves the customer only when the destination has none: it removes the customer from the
    /// source and adds one built from the same record and card data to the destination. Otherwise
    /// it returns false and changes nothing.
    /// </summary>
    public bool Move(BLogic bl, Transaction sourceTransaction, Transaction destinationTransaction, bool moveWholeItem = false)
    {
      if (destinationTransaction.Customer == null)
      {
        sourceTransaction.RemoveCustomer(bl, false, false);
        destinationTransaction.AddCustomer(bl, Data, Info, false, false, null);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Zeroes the four new balances; the after-delete values and the payment link stay as they are.
    /// </summary>
    public void ResetBalances()
    {
      newCreditBalance = 0;
      newCashBalance = 0;
      newVoucherBalance = 0;
      newBonusBalance = 0;
    }
  }
}
