/*
 * Holds a price change for an article, price level and unit starting at ModificationDate, with an
 * optional end date, a new price or a new formula, and a causal id.
 */
using System;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [Serializable]
    public class DbPriceModification : LocalDBClassBase
    {
        [DbField("id")]
        public int id;
        [DbField("article_id")]
        public int ArticleID;
        [DbField("pricelevel_id")]
        public int PricelevelID;
        /// <summary>
        /// A null unit id is held as 0, as in DbPrice and DbPriceComplete.
        /// </summary>
        [DbField("uom_unit_id", Nullable = true, NullValue = 0)]
        public int UomUnitID;
        [DbField("modification_date")]
        public DateTime ModificationDate;
        [DbField("modification_date_to")]
        public DateTime? ModificationDateTo;
        [DbField("new_price")]
        public decimal? NewPrice;
        [DbField("new_formula")]
        public string NewFomula;
        [DbField("price_mod_causal_id")]
        public int PriceModificationCausalId;
    }
}
