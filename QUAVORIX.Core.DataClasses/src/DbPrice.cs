using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// This class represents a record in the "prices" View
    /// </summary>
    [Serializable]
    [DbTableAttribute("prices")]
    [SerializationMapAttribute("DbPrice-4f576f5c-e380-432f-b24d-3213093b04e1")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPrice")]
    [FieldNameConversionMapping("PricelevelID", "pricelevelId")]
    [FieldNameConversionMapping("UomUnitID", "uomUnitId")]
    public class DbPrice : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("article_id", IsUniqueKeyMember = true)]
        public int ArticleID;
        //Have an auxiliary member pricelevelId to avoid accidential updates of fields PricelevelCode, priceLevelIsGlobal and priceLevelPriority
        [DbField("pricelevel_id", IsUniqueKeyMember = true)]
        protected int pricelevelId;
        //Have an auxiliary member uomUnitId to avoid accidential updates of fields uomFactor and uomIsDefault
        [DbField("uom_unit_id", IsUniqueKeyMember = true, Nullable=true, NullValue = 0)]
        protected int uomUnitId;
        [DbField("price")]
        public decimal  Price = 0;
        [DbField("formula")]
        public string Formula;

        /// <summary>
        /// Serves as the base for formulas when Price is 0.
        /// </summary>
        public decimal? OriginalPrice = null;
        public int PriceModificationCausalId = 0;

        [DbField("Priority")]
        private decimal? priceLevelPriority;
        [DbField("PLIsGlobal")]
        private bool? priceLevelIsGlobal;
        [DbField("PLCode")]
        private string pricelevelCode;
        [DbField("UOMIsDef")]        
        private bool? uomIsDefault;
        [DbField("UOMFactor")]
        private decimal? uomFactor;

        public DbPrice() { }
        public DbPrice(int articleId, decimal price, string formula,
                       int pricelevelId, int UOMUnitId, decimal priceLevelPriority, bool priceLevelIsGlobal, string pricelevelCode,  bool UOMIsDefault, decimal UOMFactor) 
        {
            ArticleID = articleId;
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
            get { return pricelevelId; }
            // Clearing the view columns forces them to be reloaded for the new level.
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
            get { return uomUnitId; }
            set
            {
                uomUnitId = value;
                uomFactor = null;
                uomIsDefault = null;
            }
        }

        /// <summary>
        /// Parses a price formula text
        /// </summary>
        /// <param name="formula">E.g., "1.2%" (price plus 1.2%) or "@PriceLevel1" (copy price from Price Level1)</param>
        /// <param name="factor">E.g., 1.2 or 0</param>
        /// <param name="isPercent">true = factor is a percentage (e.g., priceOut = price + price * (Factor / 100)) - false = normal add (e.g., priceOut = price + Factor</param>
        /// <param name="plCode">Null = no price replacement</param>
        public static bool ParsePriceFormula(String formula, out decimal factor, out bool isPercent, out string plCode)
        {
            var result = true;
            try
            {
                // Both '.' and ',' become the invariant separator, so "1,2%" parses as 1.2. Any
                // text that still fails to parse lands in the catch.
                formula = formula.Replace(".", CultureInfo.InvariantCulture.NumberFormat.CurrencyDecimalSeparator)
                    .Replace(",", CultureInfo.InvariantCulture.NumberFormat.CurrencyDecimalSeparator);
                int percentPos = formula.IndexOf("%", StringComparison.Ordinal);
                int plPos = formula.IndexOf("@", StringComparison.Ordinal);
                // A '!' anywhere suppresses parsing of the factor, leaving it 0, while '%' and '@'
                // are still read.
                var escape = formula.IndexOf("!", StringComparison.Ordinal) > -1;
                // Factor text ends at the first '%' or '@'. When only one is present, or one is at
                // index 0, the larger index wins. Examples: "1.2%" gives 3, "@PL1" gives 0 (factor
                // 0), "5%@PL2" gives 1.
                int factorLen = (percentPos >= 0 || plPos >= 0) ? (percentPos > 0 && plPos > 0 ? Math.Min(percentPos, plPos) : Math.Max(percentPos, plPos)) : formula.Length;
                factor = factorLen > 0 && !escape ? decimal.Parse(formula.Substring(0, factorLen), CultureInfo.InvariantCulture.NumberFormat) : 0;
                // A '%' at index 0 does not count as a percentage.
                isPercent = percentPos > 0;
                // Everything after '@' is taken as the level code, including any trailing
                // characters.
                plCode = plPos >= 0 ? formula.Substring(plPos + 1) : null; 
            }
            catch (System.Exception ex)
            {
                // A null or unparsable formula yields factor 0, no level code, not a percentage,
                // and false.
                factor = 0;
                plCode = null;
                isPercent = false;
                result = false;

                Trace.LogException(ex);
            }
            return result;
        }

        public static decimal GetPriceFromFormula(decimal basePrice, decimal factor, bool isPercent, decimal? roundFactor)
        {
            // Percentage example: base 100, factor 1.2 gives 100 * 101.2 / 100 = 101.2. Fixed
            // example: base 100, factor 1.2 gives 101.2 as well.
            var result = isPercent 
                ? basePrice * (100 + factor) / 100
                :  Convert.ToDecimal(basePrice + factor);

            if (roundFactor != null)
                result = Util.Round(result, roundFactor.Value);

            return result;
        }

        public static void RecalculatePricesFormulas(IList<DbPrice> prices, decimal roundFactor)
        {
            Trace.TrcFull("Recalculating price formulas for {0} prices", prices.Count);
            /// For each price, check if there is a formula
            for (var i = 0; i < prices.Count; i++)
            {
                var price = prices[i];
                if (!String.IsNullOrEmpty(price.Formula))
                {
                    decimal factor;
                    bool isPercent;
                    string plCode;
                    // A formula that fails to parse is not applied, and is logged as not
                    // calculated.
                    var parsed = ParsePriceFormula(price.Formula, out factor, out isPercent, out plCode);
                    bool set = false;

                    // Now find the correct pricelevel for that formula
                    foreach (var checkPrice in prices)
                    {
                        // With no level code, the first price of the same unit on a different
                        // level is the base. With a code, the price on that level is the base. The
                        // base needs a nonzero Price or an OriginalPrice.
                        if (parsed && checkPrice.UomUnitID == price.UomUnitID //Check if it is price for the same uow
                            && (// Replacement: same plcode, Other !replacement (PL1 -> PL2): different plcode
                                (plCode == null && checkPrice.pricelevelCode != price.pricelevelCode) || plCode == checkPrice.PricelevelCode)
                                && (checkPrice.Price != 0 || checkPrice.OriginalPrice != null))
                        {
                            try
                            {
                                // A zero Price falls back to OriginalPrice.
                                var basePrice = checkPrice.Price != 0 ? checkPrice.Price : checkPrice.OriginalPrice.Value;
                                price.Price = GetPriceFromFormula(basePrice, factor, isPercent, roundFactor);
                                set = true;
                                break;
                            }
                            catch 
                            {
                                // An exception leaves set false, so the price is logged as not
                                // calculated.
                                break;
                            }
                        }
                    }
                    // Now we check, if we could find one.. if not, give a warning to the log
                    if (!set)
                    {
                        Trace.Log("Could not calculate price formula '{0}' on pricelevel '{1}' for article id = {2}", price.Formula, price.PricelevelCode, price.ArticleID);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 1 when this price ranks above newPrice. Ranking goes by higher priority, then
        /// global before local, then the alphabetically lower code, then the default unit, then the
        /// larger unit factor. Returns 0 only when all five match, otherwise -1. Null priorities or
        /// factors never win a lifted comparison. The level code must be non-null once priority and
        /// global flag match.
        /// </summary>
        public int CompareTo(DbPrice newPrice)
        {
            var result = -1;

            if (priceLevelPriority > newPrice.priceLevelPriority
                ||
                (priceLevelPriority == newPrice.priceLevelPriority && priceLevelIsGlobal == true && newPrice.priceLevelIsGlobal != true)
                ||
                (priceLevelPriority == newPrice.priceLevelPriority && priceLevelIsGlobal == newPrice.priceLevelIsGlobal && pricelevelCode.CompareTo(newPrice.pricelevelCode) < 0)
                ||
                (priceLevelPriority == newPrice.priceLevelPriority && priceLevelIsGlobal == newPrice.priceLevelIsGlobal && pricelevelCode == newPrice.pricelevelCode && uomIsDefault == true && newPrice.uomIsDefault != true )
                ||
                (priceLevelPriority == newPrice.priceLevelPriority && priceLevelIsGlobal == newPrice.priceLevelIsGlobal && pricelevelCode == newPrice.pricelevelCode && uomIsDefault == newPrice.uomIsDefault && uomFactor > (newPrice.uomFactor))
                )
            {
                result = 1;
            }
            // If all the parameters are the same assume that the price is the same also
            else if (priceLevelPriority == newPrice.priceLevelPriority
                     && priceLevelIsGlobal == newPrice.priceLevelIsGlobal
                     && pricelevelCode == newPrice.pricelevelCode
                     && uomIsDefault == newPrice.uomIsDefault
                     && uomFactor == newPrice.uomFactor
                )
            {
                result = 0;
            }

            return result;
        }

        public static bool operator >(DbPrice lPrice, DbPrice rPrice)
        {
            return lPrice.CompareTo(rPrice) > 0;
        }

        public static bool operator <(DbPrice lPrice, DbPrice rPrice)
        {
            return lPrice.CompareTo(rPrice) < 0;
        }

        /// <summary>
        /// As we do not want to set the pricelevel code in a casual way, there is only a get property; it is reset by setting PricelevelID (see above)
        /// </summary>
        public string PricelevelCode => pricelevelCode;
    }
}
