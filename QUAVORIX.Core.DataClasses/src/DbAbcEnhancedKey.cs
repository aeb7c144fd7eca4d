/*
 * Extends DbEnhancedKey with its place in an Abc grid: the owning Abc ID, priority, item code and
 * order. Its validity window defaults to unbounded, from MinValue to MaxValue.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
	[SerializationMap("DbAbcEnhancedKey-9f9092f6-879b-43c1-8399-f9ffdab7863a")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbAbcEnhancedKey")]
    public class DbAbcEnhancedKey : DbEnhancedKey
	{
		[DbField("abc_id")]
		public int AbcID;
        [DbField("item_priority")]
        public int ItemPriority;
        [DbField("item_code")]
        public string ItemCode;
        [DbField("valid_from")]
        public DateTime FromDate = DateTime.MinValue;
        [DbField("valid_to")]
        public DateTime ToDate = DateTime.MaxValue;
        [DbField("item_order")]
        public int ItemOrder;
        /// <summary>
        /// Disabled has no DbField attribute, so it is not a mapped column.
        /// </summary>
        public bool Disabled;
        [DbField("hide_desc_in_abc_area", IsTemporary = true)]
        public bool HideDescriptionInAbcArea;
    }
}
