/*
 * Declares a warning threshold amount per shop, counter type and currency, mapped to
 * shop_drawer_warnings.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("shop_drawer_warnings")]
  public class DbShopDrawerWarnings : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("shop_id")]
    public string ShopID;
    [DbField("counter_type")]
    public CounterTypes CounterType;
    [DbField("currency_id")]
    public int CurrencyID;
    [DbField("warning_amount", Nullable = true, NullValue = 0)]
    public decimal WarningAmount;
    
    /// <summary>
    /// Values 5 to 8 are unused; Global is 9 and Currency is 10.
    /// </summary>
    public enum CounterTypes
    {
      Cash = 1,
      Cheque = 2,
      CreditCard = 3,
      Voucher = 4,
      Global = 9,
      Currency = 10
    }
  }
}
