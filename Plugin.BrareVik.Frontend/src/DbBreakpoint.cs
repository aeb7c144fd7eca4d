/*
 * Record type mapped to rest_fr_breakpoints, with one field per column named by its DbField
 * attribute. A row ties a shop and an article to a from/to timestamp span and a bookkeeping date.
 */
using System;

using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
    [DbTable("rest_fr_breakpoints")]
    public class DbBreakpoint : LocalDBClassBase
    {
        [DbField("id")]
        public int Id;
        [DbField("guid")]
        public string Guid;
        [DbField("shop_id")]
        public int ShopId;
        [DbField("article_id")]
        public int ArticleId;
        [DbField("from_timestamp")]
        public DateTime FromTimestamp;
        [DbField("to_timestamp")]
        public DateTime ToTimestamp;
        [DbField("bookkeeping_date")]
        public DateTime BookkeepingDate;
    }
}
