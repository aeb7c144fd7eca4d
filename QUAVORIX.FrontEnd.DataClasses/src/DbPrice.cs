/*
 * Represents a price for an article, price level and unit of measure, plus price-level and unit
 * data joined into the same record for ranking. ParsePriceFormula splits a formula into a factor,
 * a percent flag and an optional price-level code. GetPriceFromFormula applies them to a base
 * price, and RecalculatePricesFormulas does both for each formula price in a list, taking the base
 * from another entry of that list. CompareTo orders prices by the joined data. Setting
 * PricelevelID or UomUnitID clears the joined data tied to the old id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Serialization;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.DataClasses
{
  [Serializable, DbTable("prices")]
  [FieldNameConversionMapping("PricelevelID", "pricelevelId")]
  [FieldNameConversionMapping("UomUnitID", "uomUnitId")]
  public class DbPrice : LocalDBClassBase
  {
    [DbField("id")]
    public int ID;
    [DbField("article_id", IsUniqueKeyMember = true)]
    public int ArticleID;
    [DbField("pricelevel_id", IsUniqueKeyMember = true)]
    protected int pricelevelId;
    [DbField("uom_unit_id", Nullable = true, NullValue = 0, IsUniqueKeyMember = true)]
    protected int uomUnitId;
    [DbField("price")]
    public Decimal Price;
    [DbField("formula")]
    public string Formula;
    /// <summary>
    /// Not mapped to a column; RecalculatePricesFormulas uses it as the base when Price is zero.
    /// </summary>
    public Decimal? OriginalPrice;
    public int PriceModificationCausalId;

    // Utility
    [DbField("Priority")]
    private Decimal? priceLevelPriority;
    [DbField("PLIsGlobal")]
    private bool? priceLevelIsGlobal;
    [DbField("PLCode")]
    private int? pricelevelCode;
    [DbField("UOMIsDef")]
    private bool? uomIsDefault;
    [DbField("UOMFactor")]
    private Decimal? uomFactor;

    public DbPrice()
    {
    }

    /// <summary>
    /// Assigns the backing fields directly so the joined level and unit data survive; going through
    /// the properties would clear it.
    /// </summary>
    public DbPrice(int articleId, Decimal price, string formula,
      int pricelevelId, int UOMUnitId, Decimal priceLevelPriority,
      bool priceLevelIsGlobal, int pricelevelCode, bool UOMIsDefault,
      Decimal UOMFactor)
    {
      this.ArticleID = articleId;
      this.Price = price;
      this.Formula = formula;

      this.pricelevelId = pricelevelId;
      this.priceLevelPriority = priceLevelPriority;
      this.priceLevelIsGlobal = priceLevelIsGlobal;
      this.pricelevelCode = pricelevelCode;

      this.uomUnitId = UOMUnitId;
      this.uomIsDefault = UOMIsDefault;
      this.uomFactor = UOMFactor;
    }

    public int PricelevelID
    {
      get
      {
        return pricelevelId;
      }
      // Code, global flag and priority described the previous level, so they become null until
      // reloaded.
      set
      {
        pricelevelId = value;

        pricelevelCode = null;

        priceLevelIsGlobal = null;
        priceLevelPriority = null;
      }
    }

    public int UomUnitID
    {
      get
      {
        return uomUnitId;
      }
      // Factor and default flag described the previous unit, so they become null.
      set
      {
        uomUnitId = value;

        uomFactor = null;

        uomIsDefault = null;
      }
    }

    public static bool ParsePriceFormula(string formula, out Decimal factor, out bool isPercent, out int? plCode)
    {
      bool ret = true;

      try
      {
        formula = formula.Replace(".", NumberFormatInfo.InvariantInfo.CurrencyDecimalSeparator).Replace(",", NumberFormatInfo.InvariantInfo.CurrencyDecimalSeparator);
        int iPercent = formula.IndexOf("%", StringComparison.Ordinal);
        int iAt = formula.IndexOf("@", StringComparison.Ordinal);
        bool iPriceMark = formula.IndexOf("!", StringComparison.Ordinal) > -1;
        int mx = (iPercent < 0 && iAt < 0) ? formula.Length : ((iPercent > 0 && iAt > 0) ? Math.Min(iPercent, iAt) : Math.Max(iPercent, iAt));
        factor = mx > 0 && !iPriceMark ? Decimal.Parse(formula.Substring(0, mx), NumberFormatInfo.InvariantInfo) : Decimal.Zero;
        isPercent = iPercent > 0;
        plCode = iAt < 0 ? null : (int?)int.Parse(formula.Substring(iAt + 1));
      }
      catch (Exception exc)
      {
        factor = Decimal.Zero;
        plCode = null; // If not parsable set default low priority
        isPercent = false;
        ret = false;
        Trace.LogException(exc);
      }

      return ret;
    }

    /// <summary>
    /// Example before rounding: base 20 and factor 10 give 22 as a percent or 30 as an amount;
    /// factor -10 as a percent gives 18.
    /// </summary>
    public static Decimal GetPriceFromFormula(Decimal basePrice, Decimal factor, bool isPercent, Decimal roundFactor)
    {
      return Util.Round((isPercent ? basePrice * (100 + factor) / 100 : Convert.ToDecimal(basePrice + factor)), roundFactor);
    }

    /// <summary>
    /// For each price with a formula, takes the first list entry with the same unit whose level
    /// code equals the formula's '@' code, or, without one, whose code differs from the current
    /// price's. Entries with zero Price and no OriginalPrice are skipped, and OriginalPrice is the
    /// base when Price is zero. List order thus picks the base, and prices recalculated earlier can
    /// feed later ones. When nothing matches, parsing failed or the calculation throws, the price
    /// is left unchanged and logged.
    /// </summary>
    public static void RecalculatePricesFormulas(IList<DbPrice> prices, Decimal roundFactor)
    {
      Trace.TrcFull("Recalculating price formulas for {0} prices", prices.Count);
      for (int offset = 0; offset < prices.Count; offset++)
      {
        DbPrice currentPrice = prices[offset];
        if (!string.IsNullOrEmpty(currentPrice.Formula))
        {
          Decimal factor;
          int? plCode;
          bool isPercent;
          bool parsed = DbPrice.ParsePriceFormula(currentPrice.Formula, out factor, out isPercent, out plCode);

          bool priceOk = false;

          foreach (DbPrice tprice in prices)
          {
            if (parsed && tprice.UomUnitID == currentPrice.UomUnitID && ((!plCode.HasValue && tprice.pricelevelCode != currentPrice.pricelevelCode) || plCode == tprice.PricelevelCode) &&
              (tprice.Price != Decimal.Zero || tprice.OriginalPrice != null))
            {
              try
              {
                currentPrice.Price = GetPriceFromFormula(tprice.Price != Decimal.Zero ? tprice.Price : tprice.OriginalPrice.Value, factor, isPercent, roundFactor);
                priceOk = true;
                break;
              }
              catch
              {
                break;
              }
            }
          }

          if (!priceOk)
          {
            // This might happen even with well formed formulas
            Trace.Log("Could not calculate price formula '{0}' on pricelevel '{1}' for article id = {2}", currentPrice.Formula, currentPrice.PricelevelCode, currentPrice.ArticleID);
          }
        }
      }
    }

    /// <summary>
    /// Compares this price to another one, such that defines their harmony (mainly used to find the first
    /// one applying on a priority list)
    /// </summary>
    /// <param name="newPrice">Another price to compare to</param>
    /// <returns>> 0 if this is higher priority; 0 if their are the same; < 0 if p has a higher priority</returns>
    public int CompareTo(DbPrice newPrice)
    {
      // Returns 1 on the first criterion that favours this price, each later one requiring the
      // earlier ones equal: higher priority, global over non-global, lower level code, default
      // unit, larger unit factor. A null compared with a value is neither greater nor equal, so
      // such pairs end at -1. Example: equal priority, both global, codes 2 and 5: the code-2
      // price returns 1.
      if (this.priceLevelPriority > newPrice.priceLevelPriority)
      {
        return 1;
      }

      if (this.priceLevelPriority == newPrice.priceLevelPriority && this.priceLevelIsGlobal != null && this.priceLevelIsGlobal.Value && !(newPrice.priceLevelIsGlobal != null && newPrice.priceLevelIsGlobal.Value))
      {
        return 1;
      }

      if (this.priceLevelPriority == newPrice.priceLevelPriority && this.priceLevelIsGlobal == newPrice.priceLevelIsGlobal &&
        this.pricelevelCode != null && newPrice.pricelevelCode != null && this.pricelevelCode < newPrice.pricelevelCode)
      {
        return 1;
      }
      if (this.priceLevelPriority == newPrice.priceLevelPriority && this.priceLevelIsGlobal == newPrice.priceLevelIsGlobal &&
        this.pricelevelCode == newPrice.pricelevelCode && this.uomIsDefault != null && this.uomIsDefault.Value && (newPrice.uomIsDefault == null || !newPrice.uomIsDefault.Value))
      {
        return 1;
      }

      if (this.priceLevelPriority == newPrice.priceLevelPriority &&
        this.priceLevelIsGlobal == newPrice.priceLevelIsGlobal &&
        this.pricelevelCode == newPrice.pricelevelCode &&
        this.uomIsDefault == newPrice.uomIsDefault &&
        this.uomFactor != null && this.uomFactor > newPrice.uomFactor)
      {
        return 1;
      }

      if (this.priceLevelPriority == newPrice.priceLevelPriority &&
        this.priceLevelIsGlobal == newPrice.priceLevelIsGlobal &&
        this.pricelevelCode == newPrice.pricelevelCode &&
        this.uomIsDefault == newPrice.uomIsDefault &&
        this.uomFactor == newPrice.uomFactor)
      {
        return 0;
      }

      return -1;
    }

    /// <summary>
    /// Both operands must be non-null, since CompareTo reads fields of each.
    /// </summary>
    public static bool operator >(DbPrice lPrice, DbPrice rPrice)
    {
        return lPrice.CompareTo(rPrice) > 0;
    }

    public static bool operator <(DbPrice lPrice, DbPrice rPrice)
    {
        return lPrice.CompareTo(rPrice) < 0;
    }

    // Do not set values bypassing the property because some extra fields are inconsistent then

    public int? PricelevelCode
    {
      get
      {
        return pricelevelCode;
      }
    }
  }
}
