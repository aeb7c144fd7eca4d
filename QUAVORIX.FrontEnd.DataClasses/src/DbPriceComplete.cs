/*
 * Maps the same prices table as DbPrice, but only its stored columns as plain public fields, so
 * there is no joined level or unit data and nothing is cleared when ids change.
 */
using System;
using QUAVORIX.DbHelper;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [Serializable]
    [DbTable("prices")]
    public class DbPriceComplete : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("article_id", IsUniqueKeyMember = true)]
        public int ArticleId;
        [DbField("pricelevel_id", IsUniqueKeyMember = true)]
        public int PricelevelID;
        [DbField("price")]
        public decimal Price;
        [DbField("uom_unit_id", Nullable = true, NullValue = 0, IsUniqueKeyMember = true)]
        public int UomUnitID;
        /// <summary>
        /// An empty string stands for a null formula column.
        /// </summary>
        [DbField("formula", Nullable = true, NullValue = "")]
        public string Fomula;
    }
}
