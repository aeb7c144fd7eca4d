/*
 * Holds a currency record from currencies, with rounding, drawer and printing settings, and
 * formats and converts amounts for it. LocalValue and Change have no DbField attribute and are set
 * outside the mapped columns, and ChangeRatio is derived from them. StringFormat builds a .NET
 * custom numeric format from Decimals.
 */
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.DataClasses
{
  [DbTable("currencies")]
  public class DbCurrency : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("code", IsUniqueKeyMember = true)]
    public string Code;
    [DbField("description")]
    public string Description;
    [DbField("payment_id", IsUniqueKeyMember = true)]
    public int PaymentID;
    [DbField("round_factor")]
    public decimal RoundFactor;
    [DbField("rounding_method")]
    public Util.RoundingMethod RoundingMethod = Util.RoundingMethod.Mathematical;
    [DbField("decimals")]
    public int Decimals;
    [DbField("print_on_bill")]
    public bool PrintOnBill;
    [DbField("change_given")]
    public bool ChangeGiven;
    [DbField("use_second_drawer")]
    public bool UseSecondDrawer;
    /// <summary>
    /// Computes LocalValue / Change and passes Decimals + 4 as the precision to Util.Round. For
    /// example, LocalValue 1 and Change 0.8 give 1.25, and with Decimals 2 the precision is 6. A
    /// Change of zero makes the decimal division throw DivideByZeroException.
    /// </summary>
    public decimal ChangeRatio { get { return Util.Round(LocalValue / Change, Decimals + 4); } }
    public decimal LocalValue;
    public decimal Change;

    /// <summary>
    /// Not a mapped column; holds a DbCurrencyRate object for this currency.
    /// </summary>
    public DbCurrencyRate Rate;

    [DbField("amount_value1")]
    public int AmountValue1;
    [DbField("amount_value2")]
    public int AmountValue2;
    [DbField("amount_value3")]
    public int AmountValue3;
    [DbField("amount_value4")]
    public int AmountValue4;

    [DbField("prepay_value1")]
    public int PrepayValue1;
    [DbField("prepay_value2")]
    public int PrepayValue2;
    [DbField("prepay_value3")]
    public int PrepayValue3;
    [DbField("prepay_value4")]
    public int PrepayValue4;
    
    /// <summary>
    /// Always keeps at least one integer digit and a group separator every three digits. For
    /// example, Decimals 2 gives "###,###,###,##0.00", and a Decimals of zero or less gives no
    /// decimal part.
    /// </summary>
    public string StringFormat
    {
      get
      {
        string format = "###,###,###,##0";
        if (this.Decimals > 0)
        {
          format += ".";
          for (int i = 0; i < Decimals; i++)
          {
            format += "0";
          }
        }
        return format;
      }
    }
  }
}
