using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// One row of the supplements table: the supplement article, with its price, added to an
    /// article of a menu, optionally only for a price level and a validity period.
    /// </summary>
    [Serializable]
    [SerializationMap("DbSupplement-45f90297-b2c8-4413-ab3e-aa1f5054625c")]
    [DbTable("supplements")]
    public class DbSupplement : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("menu_id", Nullable = true, NullValue = 0)]
        public int MenuId;
        [DbField("article_id")]
        public int ArticleId;
        [DbField("pricelevel_id", Nullable = true, NullValue = 0)]
        public int PricelevelId;
        [DbField("supplement_id")]
        public int SupplementID;
        [DbField("price")]
        public decimal Price;
        [DbField("valid_from", Nullable = true)]
        public DateTime ValidFrom = DateTime.MinValue;
        [DbField("valid_to", Nullable = true)]
        public DateTime ValidTo = DateTime.MinValue;
        /// <summary>
        /// Computed by the snapshot query (days from today to the validity bounds, 9999 for an
        /// open validity); the lowest comes first. Not a column of the central table.
        /// </summary>
        [DbField("priority_date", IsTemporary = true)]
        public int PriorityDate;
    }
}
