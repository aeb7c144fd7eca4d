/*
 * Record for a simple promotion action: the target article, menu, group or item filter, and the
 * action to apply with its amount.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using QUAVORIX.DbHelper;

    public class DbPromotionSimpleAction : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("promotion_id")]
        public int PromotionID;
        [DbField("article_id")]
        public int ArticleID;
        [DbField("menu_id")]
        public int MenuID;
        [DbField("group_letter")]
        public int GroupLetter;
        [DbField("group_id", NullValue=0, Nullable=true)]
        public int GroupID;
        [DbField("item_complex_filter_id", NullValue=0, Nullable=true)]
        public int ItemComplexFilterIndexID;
        [DbField("activation_action")]
        public SimpleActivationActions Action;
        [DbField("action_amount")]
        public decimal ActionAmount;

        /// <summary>
        /// The numbers 1 to 3 are explicit and no member has 0, so an Action left at its default
        /// names no action.
        /// </summary>
        public enum SimpleActivationActions
        {
            ForceAmount = 1,
            DiscountAmount = 2,
            DiscountPercent = 3
        }
    }
}
