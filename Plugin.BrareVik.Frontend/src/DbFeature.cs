/*
 * Record type for the features table: each field maps to the column its DbField attribute names,
 * including a Decimal Price, an integer PrintOrder and ids linking to a features list and a
 * comment.
 */
using System;

using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
    [DbTable("features")]
    public class DbFeature : LocalDBClassBase
    {
        [DbField("id")]
        public int Id;
        [DbField("featureslist_id")]
        public int FeaturesListId;
        [DbField("comment_id")]
        public int CommentId;
        [DbField("description")]
        public string Description;
        [DbField("price")]
        public Decimal Price;
        [DbField("print_order")]
        public int PrintOrder;
    }
}
