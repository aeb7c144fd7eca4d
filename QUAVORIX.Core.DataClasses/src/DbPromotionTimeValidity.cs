/*
 * Gives a promotion's start and end time for one day of the week. The declared unique key is
 * PromotionID with DayOfWeek, so each promotion has at most one row per day.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [DbTable("promotion_time_validities")]
    [SerializationMap("DbPromotionTimeValidity-258ab3d3-d064-4c36-b666-12d44886e13f")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPromotionTimeValidity")]
    public class DbPromotionTimeValidity : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("promotion_id", IsUniqueKeyMember = true)]
        public int PromotionID;

        [DbField("day_of_week", IsUniqueKeyMember = true)]
        public Days DayOfWeek;

        [DbField("start_time")]
        public int StartTime;

        [DbField("end_time")]
        public int EndTime;
    }
}
