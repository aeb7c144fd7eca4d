using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// One capacity window, either weekly through DayOfWeek or for one date through
    /// BookkeepingDate.
    /// </summary>
    [DbTable("ond_time_slots")]
    public class DbTimeSlot : LocalDBClassBase
    {
        [DbField("id")]
        public int Id; // primary key

        [DbField("ond_time_slot_set_id")]
        public int TimeSlotSetId;

        //Used for exceptions (dates that are not a complete week)
        [DbField("bookkeeping_date")]
        public System.DateTime BookkeepingDate;

        //Id of day for weekly time slot
        [DbField("day_of_week")]
        public Days DayOfWeek;

        /// <summary>
        /// Minutes from midnight. TimeSlot adds 1440 when the end is not after the start.
        /// </summary>
        [DbField("start_time")]
        public int StartTime; //timeslot star time in minutes

        [DbField("end_time")]
        public int EndTime; //timeslot end time in minutes

        [DbField("value")]
        public int Value; //timeslot value (max number of orders in timeslot)

        /// <summary>
        /// Null means no print lead time is stored.
        /// </summary>
        [DbField("print_time")]
        public int? PrintTime; //number of miuntes before kitchen date and time

        /// <summary>
        /// Stored as an int, not as OrderTypes.
        /// </summary>
        [DbField("order_type")]
        public int OrderType;
    }
}
