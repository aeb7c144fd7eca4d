/*
 * Maps a row of prices, holding one price and an optional formula for each combination of article,
 * price level and unit of measure.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("prices")]
    [Serializable]
    [SerializationMap("DbPriceComplete-44195b7e-8f58-4b0c-bb6d-bb707933f39f")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPriceComplete")]
    public class DbPriceComplete : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        /// <summary>
        /// The unique key spans article_id, pricelevel_id and uom_unit_id together. A null unit is
        /// held as 0, so a price with no unit still takes part in the key as unit 0.
        /// </summary>
        [DbField("article_id", IsUniqueKeyMember = true)]
        public int ArticleId;

        [DbField("pricelevel_id", IsUniqueKeyMember = true)]
        public int PricelevelID;

        [DbField("price")]
        public decimal Price;

        [DbField("uom_unit_id", Nullable = true, NullValue = 0, IsUniqueKeyMember = true)]
        public int UomUnitID;

        [DbField("formula", Nullable = true, NullValue = "")]
        public string Fomula;
    }
}
