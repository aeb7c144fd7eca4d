/*
 * Maps a row of pricelevels, unique by code, with its description, VAT flag, global flag, tax mode
 * and service percent.
 */
using System;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [DbTable("pricelevels")]
  public class DbPricelevel : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("code", IsUniqueKeyMember = true)]
    public int Code;
    [DbField("description")]
    public string Description;
    [DbField("visibility_criteria_id")]
    public int VisibilityCriteriaID;
    [DbField("notes1")]
    public string Notes;
    [DbField("calculated_price_percent")]
    public decimal CalculatedPricePercent;
    [DbField("apply_vat")]
    public int ApplyVat;
    [DbField("global_pricelevel")]
    public bool GlobalPricelevel;
    [DbField("tax_mode")]
    public TaxingMode TaxMode;
    /// <summary>
    /// Starts at decimal.MinValue before loading, while -1 stands for a null column.
    /// </summary>
    [DbField("service_percent", Nullable = true, NullValue = -1)]
    public decimal ServicePercent = decimal.MinValue;

    /// <summary>
    /// Flags enum: Any is the bitwise OR of ExcludedGST (1) and IncludedVAT (2), so it equals 3 and
    /// a flag test for either mode succeeds on it; NotAvailable is 0 and has no bits.
    /// </summary>
    [Flags]
    public enum TaxingMode
    {
      [Trl_T("Not available")]
      NotAvailable = 0,
      [Trl_T("GST Excluded")]
      ExcludedGST = 1,
      [Trl_T("VAT Included")]
      IncludedVAT = 2,
      [Trl_T("Any")]
      Any = IncludedVAT | ExcludedGST
    };
  }
}
