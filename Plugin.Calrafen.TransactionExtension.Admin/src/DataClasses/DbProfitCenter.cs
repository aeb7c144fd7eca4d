/*
 * Describes a profit center row mapped to profit_centers, with code as the unique key member.
 * Besides its text, it holds integer links to price level, group, visibility criteria and activity
 * scheduling, plus a channel string.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;

namespace Plugin.Calrafen.TransactionExtension.Admin.DataClasses
{
    [DbTable("profit_centers")]
    public class DbProfitCenter : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;

        [DbField("description")]
        public string Description;

        [DbField("pricelevel_id")]
        public int PriceLevelId;

        [DbField("pc_group_id")]
        public int PcGroupId;

        [DbField("visibility_criteria_id")]
        public int VisibilityCriteriaId;

        [DbField("activityschedulation_id")]
        public int ActivitySchedulationId;

        [DbField("obrolix_channel")]
        public string ObrolixChannel;

        public int CodeNumeric
        {
            // Recomputed from Code on each read and, unlike the fields, has no DbField attribute.
            get { return DataHelper.MapCodeToInteger(this.Code); }
        }
    }
}
