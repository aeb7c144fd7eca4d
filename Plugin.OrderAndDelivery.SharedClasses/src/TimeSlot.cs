using System.Collections.Generic;
using System.Linq;
using System;
using QUAVORIX.Core.DataClasses;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// Capacity window in minutes from midnight, with usage per production centre.
    /// </summary>
    public class TimeSlot
    {
        public int StartTime;
        public int EndTime;
        public int? PrintTime;
        public int Value;
        public int OrderType;
        public decimal AlreadyUsedValue;
        public int BlockedValue;
        public int Id;
        public List<ProductionCenterTimeSlot> ProductionCenterTimeSlots = new List<ProductionCenterTimeSlot>();

        /// <summary>
        /// Creates the window and links each production-centre entry back to it through
        /// ParentTimeSlot. A null valuesPerProdCenter throws.
        /// </summary>
        public TimeSlot(int startTime, int endTime, int? printTime, int value, int id, List<ProductionCenterTimeSlot> valuesPerProdCenter, int orderType)
        {
            this.StartTime = startTime;
            this.EndTime = endTime;
            if (this.EndTime <= this.StartTime)
            {
                // this will help us in the case the timeslot extends the next day
                // because now we ask for timeslots in a 24hour time window, starting at 09000
                // the last timeslot will be from 2300-0000
                // if our EndTime given as parameter is set to 0 than the timeslot duration is calculated negative
                // for example: startTime is 1410 and endTime is 0, then the timeslot length is 0-1410=-1410
                // instead we need to set the endtime=1440 (the next day)
                // if we have 1410-0, than the length will be 1440-1410=30 minutes
                this.EndTime += 1440;
            }
            this.PrintTime = printTime;
            this.Value = value;
            this.Id = id;
            foreach (ProductionCenterTimeSlot ptimeSlot in valuesPerProdCenter)
            {
                this.ProductionCenterTimeSlots.Add(ptimeSlot);
                // The entry is shared by reference, not copied, so adding it to a second TimeSlot
                // moves its parent link.
                ptimeSlot.ParentTimeSlot = this;
            }
            this.OrderType = orderType;
        }
    }

    /// <summary>
    /// Capacity and usage of one production centre inside its parent TimeSlot.
    /// </summary>
    public class ProductionCenterTimeSlot
    {
        public TimeSlot ParentTimeSlot;

        public int ProductionCenterID;
        public int ProductionCenterCode;

        public string ProductionCenterDescription;

        public decimal Value;//atipico per prod center
        public decimal AlreadyUsedValue;
        public int BlockedValue;
        public int TimeSlotId;
    }

    
    /// <summary>
    /// Time slots grouped by weekday, date and slot set; this wraps the DbTimeSlot row it was built
    /// from.
    /// </summary>
    public class DateOrDayTimeSlots : IEquatable<DateOrDayTimeSlots>
    {
        public DbTimeSlot data;
        public List<TimeSlot> TimeSlots;
        /// <summary>
        /// These read from data, so a null data throws when they are accessed.
        /// </summary>
        public Days DayOfWeek => data.DayOfWeek;
        public DateTime BookkeepingDate => data.BookkeepingDate;
        public int TimeslotSetId => data.TimeSlotSetId;


        public DateOrDayTimeSlots(DbTimeSlot data, List<ProductionCenterTimeSlot> valuesPerProdCenter)
        {
            this.data = data;
            TimeSlots = new List<TimeSlot>();
            // Starts with the slot of its own row; further slots for the same day or date can be
            // added to TimeSlots.
            TimeSlots.Add(new TimeSlot(data.StartTime, data.EndTime, data.PrintTime, data.Value, data.Id, valuesPerProdCenter, data.OrderType));
        }

        /// <summary>
        /// Compares weekday, date and set only. GetHashCode and Equals(object) are not overridden,
        /// so hashed collections and object comparisons still use reference identity.
        /// </summary>
        public bool Equals(DateOrDayTimeSlots other)
        {
            if (other == null)
                return false;

            if (DayOfWeek == other.DayOfWeek && BookkeepingDate == other.BookkeepingDate && TimeslotSetId == other.TimeslotSetId)
            {
                return true;
            }
            return false;
        }

    }
 
}
