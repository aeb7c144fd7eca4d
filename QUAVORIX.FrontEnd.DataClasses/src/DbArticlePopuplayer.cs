/*
 * Maps one article_popup_layers row that links an article to a popup layer. The article and layer
 * pair forms the unique key, null quantity limits are stored as Int32.MinValue, and entries are
 * ordered by number.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{   
    [DbTable("article_popup_layers")]
    public class DbArticlePopuplayer : LocalDBClassBase 
    {                
        [DbField("id")]
        public Int32 ID;
        [DbField("article_id", IsUniqueKeyMember = true)]
        public Int32 ArticleID;
        [DbField("popup_layer_id", IsUniqueKeyMember = true)]
        public Int32 PopupLayerID;
        [DbField("min_quantity", Nullable = true, NullValue = Int32.MinValue)]
        public Int32 MinQuantity;
        [DbField("max_quantity", Nullable = true, NullValue = Int32.MinValue)]
        public Int32 MaxQuantity;
        [DbField("order_num")]
        public Int32 OrderNum;                
    }
}
