/*
 * Declares a denomination amount belonging to a currency, mapped to currency_denominations.
 */
namespace QUAVORIX.Core.DataClasses
{
  [DbTable("currency_denominations")]
  public class DbCurrencyDenominations : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("amount")]
    public decimal Amount;
    [DbField("currency_id")]
    public string CurrencyID;
  }
}
