using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Record of menu_secondary_items, unique on MenuItemID plus OrderNum, so secondary entries of
    /// one menu item cannot share an order number.
    /// </summary>
    [DbTable("menu_secondary_items")]
    [SerializationMap("DbMenuSecondaryItem-64b0fa98-5143-4654-acbd-bc2adf3cea33")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenuSecondaryItem")]
    public class DbMenuSecondaryItem : LocalDBClassBase
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DbField("id")]
        public int ID;
        /// <summary>
        /// Foreign key to the menu item (article_id from the menu_items table)
        /// </summary>
        [DbField("menu_item_id", IsUniqueKeyMember = true)]
        public int MenuItemID;
        /// <summary>
        /// Index to order the secondary article assignment in a menu.
        /// </summary>
        [DbField("order_num", IsUniqueKeyMember = true)]
        public int OrderNum;
        /// <summary>
        /// FK to the article of the menu item (article_id)
        /// </summary>
        [DbField("article_id", Nullable = true, NullValue = 0)]
        public int ArticleID;
        /// <summary>
        /// FK to the popup, ifpopups are to be displayed directly, otherwise the article is listed in the register below the menu article
        /// </summary>
        [DbField("popup_layer_id", Nullable = true, NullValue = 0)]
        public int PopupID;
    }
}
