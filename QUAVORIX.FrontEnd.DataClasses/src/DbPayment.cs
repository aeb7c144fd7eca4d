/*
 * Defines a payment method from payments, with its printout, amount entry, drawer and usage rules.
 * IsValidAmount checks an amount against the configured bounds and builds a translated message.
 * When a foreign currency is given, that message also shows the bound converted with that
 * currency's ChangeRatio. The Trl_T attributes on the enum members carry their display texts.
 */
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("payments")]
  public class DbPayment : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("code", IsUniqueKeyMember = true)]
    public int Code;
    [DbField("description")]
    public string Description;
    [DbField("notes1")]
    public string Notes;
    [DbField("printout_type")]
    public PrintoutType Printer;
    [DbField("payment_type")]
    public PaymentType Type;
    [DbField("amount_input")]
    public AmountSpecification AmountInput;
    [DbField("overtendering_allowed")]
    public bool OvertenderingAllowed;
    [DbField("ask_signature")]
    public bool AskSignature;
    [DbField("comment_required")]
    public bool CommentRequired;
    [DbField("causal_required")]
    public bool CausalRequired;
    /// <summary>
    /// The defaults decimal.MaxValue and decimal.MinValue impose no limit, because an absolute
    /// amount can never exceed the first or fall below the second.
    /// </summary>
    [DbField("max_amount", Nullable = true, NullValue = 0)]
    public decimal MaxAmount = decimal.MaxValue;
    [DbField("min_amount", Nullable = true, NullValue = 0)]
    public decimal MinAmount = decimal.MinValue;
    [DbField("payment_use_mode")]
    public PaymentUseModes UseMode;
    [DbField("open_drawer")]
    public PaymentDrawerModes OpenDrawer;
    [DbField("authorization_immediate")]
    public bool AuthorizationImmediate;

    /// <summary>
    /// Compares the absolute amount, so a negative amount is judged by its size. The maximum is
    /// checked first, and an amount above it skips the minimum check. Both outputs are reset to
    /// null, and the method returns true only when no message was set. suggestedAbsoluteAmount is
    /// the crossed bound without a sign.
    /// </summary>
    public bool IsValidAmount(decimal amountToCheck, string systemCurrencyLabel, DbCurrency otherCurrencyData,  out string errorMessage, out decimal? suggestedAbsoluteAmount)
    {
      errorMessage = null;
      suggestedAbsoluteAmount = null;
      if (System.Math.Abs(amountToCheck) > MaxAmount)
      {
        suggestedAbsoluteAmount = MaxAmount;
        // The bound is in system currency and is divided by ChangeRatio to show it in the other
        // currency, rounded with that currency's RoundFactor. For example, MaxAmount 500 and
        // ChangeRatio 1.25 show 400 next to 500 in the system currency label.
        errorMessage = otherCurrencyData != null ? Trl.T("The maximum amount for this currency is {0:N} (Code {1}-{2})\nThat correspond to {3:N} {4}", Util.Round(MaxAmount / otherCurrencyData.ChangeRatio, otherCurrencyData.RoundFactor, Util.RoundingMethod.ByMath), otherCurrencyData.Code, otherCurrencyData.Description, MaxAmount, systemCurrencyLabel)
          : Trl.T("The maximum amount for this payment is {0:C}", MaxAmount);
      }
      else if (System.Math.Abs(amountToCheck) < MinAmount)
      {
        suggestedAbsoluteAmount = MinAmount;
        errorMessage = otherCurrencyData != null ? Trl.T("The minimum amount for this currency is {0:N} (Code {1}-{2})\nThat correspond to {3:N} {4}", Util.Round(MinAmount / otherCurrencyData.ChangeRatio, otherCurrencyData.RoundFactor, Util.RoundingMethod.ByMath), otherCurrencyData.Code, otherCurrencyData.Description, MinAmount, systemCurrencyLabel)
          : Trl.T("The minimum amount for this payment is {0:C}", MinAmount);
     }
      return string.IsNullOrEmpty(errorMessage);
    }

    /// <summary>
    /// Starts at 1, so an unset Type is 0, which is no member.
    /// </summary>
    public enum PaymentType
    {
      [Trl_T("Cash")]
      Cash = 1,
      [Trl_T("Customer card")]
      CustomerCard = 2,
      [Trl_T("Credit card")]
      CreditCard = 3,
      [Trl_T("Voucher")]
      Voucher = 4,
      [Trl_T("Cheque")]
      Cheque = 5,
      [Trl_T("Debitor")]
      Debitor = 6,
      [Trl_T("Subsidy")]
      Subsidy = 7
    }

    public enum AmountSpecification
    {
      [Trl_T("Not paid")]
      NotPaid = 1,
      [Trl_T("Ask with default")]
      AskWithDefault = 2,
      [Trl_T("Ask without default")]
      AskWithoutDefault = 3
    }

    /// <summary>
    /// KeepDefault is 0, so an unset printout setting keeps the default; PaymentUseModes and
    /// PaymentDrawerModes likewise start at 0 with MultiplePayments and Default.
    /// </summary>
    public enum PrintoutType
    {
      [Trl_T("Keep default")]
      KeepDefault = 0,
      [Trl_T("No printout")]
      NoPrintout = 1,
      [Trl_T("Bill")]
      Bill = 2,
      [Trl_T("Receipt")]
      Receipt = 3,
      [Trl_T("Invoice")]
      Invoice = 4
    }

    public enum PaymentUseModes
    {
      [Trl_T("Multiple payments")]
      MultiplePayments = 0,
      [Trl_T("One per transaction")]
      OnePerTransaction = 1,
      [Trl_T("No other payments")]
      NoOtherPayments = 2
    }

    public enum PaymentDrawerModes
    {
      Default = 0,
      ForceOpening = 1,
      DontOpen = 2
    }
  }


  
}
