/*
 * Maps a database row that ties an article at a price level, optionally within a menu, to a linked
 * article, with a price and an application date; AdditionType has no column binding and starts as
 * Supplement.
 */
using System;

using QUAVORIX.Core.DataClasses;

namespace Plugin.Additions.FrontEnd {
    public class DbAddition : LocalDBClassBase {

        [DbField("ID")]
        public int ID;

        [DbField("menu_id", Nullable = true, NullValue = 0)]
        public int MenuID;

        [DbField("article_id")]
        public int ArticleID;

        [DbField("pricelevel_id")]
        public int PricelevelID;

        [DbField("link_article_id")]
        public int LinkedArticleID;

        [DbField("price", Nullable = true, NullValue = 0)]
        public decimal Price;

        [DbField("application_date")]
        public DateTime ApplicationDate;

        /// <summary>
        /// Supplement takes the value 2 because it follows Addition = 1.
        /// </summary>
        public enum AdditionTypes { Addition = 1, Supplement };

        public AdditionTypes AdditionType = AdditionTypes.Supplement;

    }
}
