/*
 * Maps a row of pricelevels, keyed by its string code, with a calculated-price percent, VAT and
 * service settings, and a taxing mode. ServicePercent starts at -1, the same as its NullValue, so
 * a new instance reads as having no service percent until a row sets one. TaxingMode is a Flags
 * set in which several values go by two names.
 */
using System;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("pricelevels")]
    [SerializationMap("DbPricelevel-90ed2417-3898-4392-a46a-40e0ccaf3c53")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPricelevel")]
    public class DbPricelevel : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;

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

        [DbField("service_percent", Nullable = true, NullValue = -1)]
        public decimal ServicePercent = -1;

        /// <summary>
        /// Any is ExcludedGST | IncludedVAT, that is 0x1 | 0x2 = 3. NotDefined, TaxExcluded,
        /// AddedVAT, Taxed and byPricelevel reuse the values 0, 1, 1, 2 and 8, so Enum.ToString on
        /// such a value may return either name. Only the first four members carry a Trl_T text.
        /// </summary>
        [SerializationMap("DbPricelevel+TaxingMode-94ad6d4f-3059-4d92-9b52-ed4b72abde4e")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPricelevel+TaxingMode")]
        [Flags]
        public enum TaxingMode : int
        {
            [Trl_T("Not available")]
            NotAvailable = 0,
            [Trl_T("GST Excluded")]
            ExcludedGST = 0x1,
            [Trl_T("VAT Included")]
            IncludedVAT = 0x2,
            [Trl_T("Any")]
            Any = ExcludedGST | IncludedVAT,
            TaxedNet = 0x4,
            ByPricelevel = 0x8,
            NoTaxing = 0x10,
            NotDefined = NotAvailable,
            TaxExcluded = ExcludedGST,
            AddedVAT = ExcludedGST,
            Taxed = IncludedVAT,
            byPricelevel = ByPricelevel
        }
    }
}
