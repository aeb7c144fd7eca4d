/*
 * Links an article to a popup layer with minimum and maximum quantities and an order number,
 * mapped to the article_popup_layers table, with ArticleID and PopupLayerID as unique key members.
 */
using System;

using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbArticlePopuplayer-47dee526-f0ba-45f1-a382-91efe4a75b50b")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbArticlePopuplayer")]
    [DbTable("article_popup_layers")]
    public class DbArticlePopuplayer: LocalDBClassBase
    {
        [DbField("id")]
        public int ID = 0;

        [DbField("article_id", IsUniqueKeyMember = true)]
        public int ArticleID = 0;

        [DbField("popup_layer_id", IsUniqueKeyMember = true)]
        public int PopupLayerID = 0;

        /// <summary>
        /// Both quantity fields declare Int32.MinValue as NullValue rather than the 0 used for ID
        /// fields elsewhere, while each starts at 0.
        /// </summary>
        [DbField("min_quantity", Nullable = true, NullValue = Int32.MinValue)]
        public int MinQuantity = 0;

        [DbField("max_quantity", Nullable = true, NullValue = Int32.MinValue)]
        public int MaxQuantity = 0;

        [DbField("order_num")]
        public int OrderNum = 0;
    }
}
