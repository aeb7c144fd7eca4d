/*
 * Record type for the rest_fr_animations table. Each public field carries a DbField attribute that
 * names its column, and a FldName constant beside it repeats that column name as a string, with
 * TblName doing the same for the table. A row links a parameters id, an article and a shop to a
 * ValidFrom–ValidTo range.
 */
using System;

using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;

namespace Plugin.BrareVik.Frontend
{
    [DbTable("rest_fr_animations")]
    public class DbAnimations : LocalDBClassBase
    {
        public const string TblName = "rest_fr_animations";

        public const string FldNameParametersId = "parameters_id";
        [DbField("parameters_id")]
        public int ParametersId;
        public const string FldNameArticleId = "article_id";
        [DbField("article_id")]
        public int ArticleId;
        public const string FldNameShopId = "shop_id";
        [DbField("shop_id")]
        public int ShopId;
        public const string FldNameValidFrom = "valid_from";
        [DbField("valid_from")]
        public System.DateTime ValidFrom;
        public const string FldNameValidTo = "valid_to";
        [DbField("valid_to")]
        public System.DateTime ValidTo;
    }
}
