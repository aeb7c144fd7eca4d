/*
 * Declares an override of a currency's settings for one shop, and optionally one region, mapped to
 * currency_params_overrides. The three flags are plain bools, so they always carry a value, unlike
 * the nullable fields below.
 */
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.DataClasses
{
  [DbTable("currency_params_overrides")]
  public class DbCurrencyParametersOverride : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("currency_id")]
    public string CurrencyID;
    [DbField("shop_id")]
    public string ShopID;
    /// <summary>
    /// These flags mirror the DbCurrency fields of the same names.
    /// </summary>
    [DbField("print_on_bill")]
    public bool PrintOnBill;
    [DbField("change_given")]
    public bool ChangeGiven;
    [DbField("use_second_drawer")]
    public bool UseSecondDrawer;
    /// <summary>
    /// Optional region, which narrows the override beyond the shop.
    /// </summary>
    [DbField("region_id", Nullable = true)]
    public string RegionID;
    /// <summary>
    /// The nullable fields replace the currency's value only when set.
    /// </summary>
    [DbField("round_factor", Nullable = true, NullValue = null)]
    public decimal? RoundFactor;
    [DbField("rounding_method", Nullable = true, NullValue = null)]
    public Util.RoundingMethod? RoundingMethod;
    [DbField("decimals", Nullable = true, NullValue = null)]
    public int? Decimals;
    [DbField("payment_id", Nullable = true, NullValue = null)]
    public int? PaymentID;
  }

}
