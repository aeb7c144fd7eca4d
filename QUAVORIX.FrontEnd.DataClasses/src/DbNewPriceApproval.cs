/*
 * Maps a row of price_change_approvals: a shop, article and price level, the validity window, the
 * price before the change and an approval timestamp.
 */
using System;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.DataClasses
{
    [Serializable]
    [DbTable("price_change_approvals")]
    public class DbNewPriceApproval : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("shop_id")]
        public int ShopID;
        [DbField("article_id")]
        public int ArticleID;
        [DbField("pricelevel_id")]
        public int PricelevelID;
        [DbField("valid_from")]
        public DateTime ValidFrom;
        [DbField("valid_to")]
        public DateTime ValidTo;
        [DbField("old_price")]
        public decimal OldPrice;
        /// <summary>
        /// Nullable, unlike the other dates, so a row can be held without an approval time.
        /// </summary>
        [DbField("approval_timestamp")]
        public DateTime? ApprovalTimestamp;
    }
}
