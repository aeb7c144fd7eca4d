/*
 * Maps one row of subsidy_lunchval_overrides, giving the lunch value of a subsidy for one article
 * or menu. Subsidy, article and menu together form the unique key, and 0 is the null value for
 * article and menu.
 */
using System;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("subsidy_lunchval_overrides")]
    public class DbSubsidyArticleLunchvalue : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;
        [DbField("subsidy_id", IsUniqueKeyMember = true)]
        public int SubsidyID;
        [DbField("article_id", Nullable = true, NullValue = 0, IsUniqueKeyMember = true)]
        public int ArticleID;
        [DbField("menu_id", Nullable = true, NullValue = 0, IsUniqueKeyMember = true)]
        public int MenuID;
        [DbField("lunch_value")]
        public decimal LunchValue;
    }
}
