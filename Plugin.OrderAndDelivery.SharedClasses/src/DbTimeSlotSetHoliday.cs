/*
 * Maps ond_time_slot_holidays: each row ties a HolidayDate to one time slot set through
 * TimeSlotSetId.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [DbTable("ond_time_slot_holidays")]
    public class DbTimeSlotSetHoliday : LocalDBClassBase
    {
        [DbField("id")]
        public int Id;

        [DbField("ond_time_slot_set_id")]
        public int TimeSlotSetId;

        [DbField("holiday_date")]
        public DateTime HolidayDate;
    }
}
