/*
 * Declares an exchange rate row for a currency, mapped to currency_rates. The unique key is the
 * currency and visibility criteria, and ValidFrom is not part of it.
 */
using System;

namespace QUAVORIX.Core.DataClasses
{
  [DbTable("currency_rates")]
  public class DbCurrencyRate : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("currency_id", IsUniqueKeyMember = true)]
    public int CurrencyId;
    [DbField("visibility_criteria_id", IsUniqueKeyMember = true)]
    public int VisibilityCriteriaId;
    [DbField("valid_from")]
    public DateTime ValidFrom;
    /// <summary>
    /// LocalValue and Change share their names with the DbCurrency fields from which
    /// DbCurrency.ChangeRatio computes LocalValue / Change.
    /// </summary>
    [DbField("local_value")]
    public decimal LocalValue;
    [DbField("change")]
    public decimal Change;
  }
}
