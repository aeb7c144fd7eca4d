/*
 * Holds one price change for an article, a price level and an optional unit. It records a start
 * date, an optional end date, an optional new price or formula, and the id in price_mod_causal_id.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [SerializationMap("DbPriceModification-8d7d8465-7bc0-4ce4-be2f-8cc2d88a537a")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPriceModification")]
    public class DbPriceModification : LocalDBClassBase
    {
        [DbField("id")]
        public int id;

        [DbField("article_id")]
        public int ArticleID;

        [DbField("pricelevel_id")]
        public int PricelevelID;

        [DbField("uom_unit_id", Nullable = true, NullValue = 0)]
        public int UomUnitID;

        [DbField("modification_date")]
        public System.DateTime ModificationDate;

        /// <summary>
        /// ModificationDateTo and NewPrice are nullable value types, so a missing value is held as
        /// null here. A missing unit, by contrast, is held as 0, the NullValue of UomUnitID.
        /// </summary>
        [DbField("modification_date_to")]
        public System.DateTime? ModificationDateTo;

        [DbField("new_price")]
        public decimal? NewPrice;

        [DbField("new_formula")]
        public string NewFomula;

        [DbField("price_mod_causal_id")]
        public int PriceModificationCausalId;
    }
}
