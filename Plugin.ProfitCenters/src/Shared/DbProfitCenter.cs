/*
 * Maps one profit_centers row with its price level, the activity schedule it uses and its group.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.ProfitCenters.Shared
{
    [DbTable("profit_centers")]
    public class DbProfitCenter : LocalDBClassBase
    {
        [DbField("ID")]
        public int ID;
        [DbField("code")]
        public int Code;
        [DbField("description")]
        public string Description;
        [DbField("pricelevel_id", Nullable = true, NullValue = 0)]
        public Int32? PricelevelID;
        /// <summary>
        /// BelongsToSchedule matches this against the activityschedule_id of slot rows.
        /// </summary>
        [DbField("activityschedulation_id")]
        public Int32 ActivitySchedulationId;
        [DbField("pc_group_id")]
        public int ProfitCenterGroupID;

        /// <summary>
        /// Formats the numeric code and the description, e.g. 12 Bar.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} {1}", Code, Description);
        }
    }
}
