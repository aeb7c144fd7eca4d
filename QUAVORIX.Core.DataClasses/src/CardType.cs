namespace QUAVORIX.Core.DataClasses
{
  /// <summary>
  /// Card kinds as the customer card_type column stores them.
  /// </summary>
  public static class CardType
  {
    /// <summary>
    /// The stored card type numbers by the card's money: DEBIT is credit, CASH prepayment,
    /// the combined ones both (see DbCustomer.Types).
    /// </summary>
    public enum TypeID
    {
      /// <summary>No card type chosen (an empty card type combo reads as 0).</summary>
      None = 0,
      DEBIT = DbCustomer.Types.Credit,
      CASH = DbCustomer.Types.Prepayment,
      COMB_CASH_DB = DbCustomer.Types.PrepaymentAndCredit,
      IDENT = DbCustomer.Types.Identification,
      COMB_CASH_CRE = DbCustomer.Types.CreditAndPrepayment
    }
  }
}
