/*
 * Maps one article_auto_additions row, which links an article (part of the unique key) to an
 * addition article with an order number and an optional price level, and sorts instances by ID.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses 
{   
    [DbTable("article_auto_additions")]
    public class DBArticleAutomaticAdditions : LocalDBClassBase, IComparable 
    {        
        [DbField("id")]
        public Int32 ID;
        [DbField("article_id", IsUniqueKeyMember = true)]
        public Int32 ArticleID;
        [DbField("addition_article_id")]
        public Int32 AdditionArticleID;
        [DbField("order_num")]
        public Int32 OrderNum;
        [DbField("pricelevel_id", Nullable = true, NullValue = 0)]
        public Int32 PricelevelID;

        #region IComparable Members

        /// <summary>
        /// The result is the difference of the IDs, so its sign gives the order: ID 3 against ID 7
        /// gives -4. The cast requires obj to be a DBArticleAutomaticAdditions.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            return (this.ID - ((DBArticleAutomaticAdditions)obj).ID);
        }
        #endregion
    }
}
