using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Record of menu_items, unique on MenuID plus OrderNum, so two items in one menu cannot share
    /// an order number.
    /// </summary>
    [DbTable("menu_items")]
    [SerializationMap("DbMenuItem-12783488-dd20-4d84-b805-1b7b060544a5")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenuItem")]
    public class DbMenuItem : LocalDBClassBase
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DbField("id")]
        public int ID;
        /// <summary>
        /// Foreign k to the menu
        /// </summary>
        [DbField("menu_id", IsUniqueKeyMember = true)]
        public int MenuID;
        /// <summary>
        /// Index of the menu item, that pulls the correct item to press (QUAVORIXParam)
        /// </summary>
        [DbField("order_num", IsUniqueKeyMember = true)]
        public int OrderNum;
        /// <summary>
        /// FK to the article.
        /// </summary>
        [DbField("article_id", Nullable = true, NullValue = 0)]
        public int ArticleID;
        /// <summary>
        /// Allows special unit of measure value per row of this menu
        /// </summary>
        [DbField("uom_unit_id", Nullable = true, NullValue = 0)]
        public int UomUnitID;
        /// <summary>
        /// FK to the popup. If the menu item is using pop-up then we need to execute the popup
        /// </summary>
        [DbField("popup_layer_id", Nullable = true, NullValue = 0)]
        public int PopupID;
        /// <summary>
        /// The minimum of the quantity that is allowed to enter
        /// </summary>
        [DbField("popup_min_qty")]
        public int PopupMinQuantity;
        /// <summary>
        /// The maximum of the quantity that is allowed to enter
        /// </summary>
        [DbField("popup_max_qty")]
        public int PopupMaxQuantity;
        /// <summary>
        /// Inline, Pricelevel - indicates how to get the price – from a pricelevel with pricelevel_id or from this menu
        /// </summary>
        [DbField("line_type")]
        public Prices PriceType;
        /// <summary>
        /// Unique price for this menu item
        /// </summary>
        [DbField("price", Nullable = true, NullValue = 0)]
        public decimal Price;
        /// <summary>
        /// Foreign key of a course.
        /// </summary>
        [DbField("course_id", Nullable = true, NullValue = 0)]
        public int CourseID;
        /// <summary>
        /// Stored in line_type as 1 or 2; 0 from the table matches neither member.
        /// </summary>
        [SerializationMap("DbMenuItem+Prices-d41e6bdf-e7fa-403b-a309-4ef654ddcba2")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenuItem+Prices")]
        public enum Prices
        {
            /// <summary>
            /// Price is taken from this row's Price field.
            /// </summary>
            Inline = 1,
            /// <summary>
            /// Value 2; price is pulled from a pricelevel instead of this row.
            /// </summary>
            Pricelevel,
            Fixed = 3
        }
    }
}
