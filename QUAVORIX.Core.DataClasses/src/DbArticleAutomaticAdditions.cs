/*
 * Records one automatic addition that links an article to an addition article, with an optional
 * quantity, an order number and a price level ID, mapped to the article_auto_additions table.
 * Sorting compares by ID alone.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbArticleAutomaticAdditions-688cc50a-8ebe-4d68-8c5f-deb3f01824d1")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DBArticleAutomaticAdditions")]
    [DbTable("article_auto_additions")]
    public class DbArticleAutomaticAdditions: LocalDBClassBase, IComparable
    {
        [DbField("id")]
        public int ID = 0;

        [DbField("article_id", IsUniqueKeyMember = true)]
        public int ArticleID = 0;

        [DbField("addition_article_id")]
        public int AdditionArticleID = 0;

        [DbField("qty_weight", Nullable = true)]
        public decimal? Quantity = null;

        [DbField("order_num")]
        public int OrderNum = 0;

        [DbField("pricelevel_id", Nullable = true, NullValue = 0)]
        public int PricelevelID = 0;

        /// <summary>
        /// Orders by ID ascending by returning the difference of the two IDs, so 5 against 9 gives
        /// -4; OrderNum plays no part.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            return ID - ((DbArticleAutomaticAdditions)obj).ID;
        }
    }
}
