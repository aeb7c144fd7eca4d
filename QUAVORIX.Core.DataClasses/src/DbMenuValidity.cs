/*
 * Stores a day of week and a start and end time for a menu in the menu_validities table, with
 * menu_id marked as a unique key member.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbMenuValidity-a79c358f-f8e0-414f-8141-93c2eeb119fb")]
    [DbTable("menu_validities")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbMenuValidity")]
    public class DbMenuValidity : LocalDBClassBase
    {
        /// <summary>
        /// Database ID
        /// </summary>
        [DbField("id")]
        public int ID;
        [DbField("menu_id", IsUniqueKeyMember = true)]
        public int MenuID;
        [DbField("day_of_week")]
        public Days DayOfWeek;
        /// <summary>
        /// A database NULL start time is read as -1, so -1 means no start is set rather than a
        /// time.
        /// </summary>
        [DbField("start_time", Nullable = true, NullValue = -1)]
        public int StartTime;
        [DbField("end_time")]
        public int EndTime;
    }
}
