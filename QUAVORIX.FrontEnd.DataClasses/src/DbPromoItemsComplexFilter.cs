/*
 * Record for a promotion item filter made of up to four group IDs with a code and description.
 * Apply copies it onto a PromotionItem.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;
    using QUAVORIX.Debug;

    [DbTable("promo_items_complex_filter")]
    public class DbPromoItemsComplexFilter : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("code")]
        public string Code;
        [DbField("description")]
        public string Description;
        [DbField("group_a_id", NullValue=0, Nullable=true)]
        public int GroupAID;
        [DbField("group_b_id", NullValue=0, Nullable=true)]
        public int GroupBID;
        [DbField("group_c_id", NullValue=0, Nullable=true)]
        public int GroupCID;
        [DbField("group_d_id", NullValue=0, Nullable=true)]
        public int GroupDID;

        /// <summary>
        /// Does nothing for a null item. Otherwise it replaces any filter the item already had with
        /// a new ItemComplexFilterClass holding copies of all seven fields, so later reassignments
        /// of this record's fields do not reach the item.
        /// </summary>
        public void Apply(PromotionItem pi)
        {
            if (pi != null)
            {
                pi.ItemComplexFilter = new PromotionItem.ItemComplexFilterClass();
                pi.ItemComplexFilter.ID = this.ID;
                pi.ItemComplexFilter.Code = this.Code;
                pi.ItemComplexFilter.Description = this.Description;
                pi.ItemComplexFilter.GroupAID = this.GroupAID;
                pi.ItemComplexFilter.GroupBID = this.GroupBID;
                pi.ItemComplexFilter.GroupCID = this.GroupCID;
                pi.ItemComplexFilter.GroupDID = this.GroupDID;
            }
        }
    }
}
