/*
 * Serializable occupancy figures for one time window and order type: total and used slots overall,
 * plus the same figures for each production center in OccupanciesPerProductionCenter.
 */
using System;
using System.Collections.Generic;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    public class OccupancyTimeSlot
    {
        /// <summary>
        /// NonSerialized excludes Id from the serialized form, so a deserialized copy has Id 0.
        /// </summary>
        [NonSerialized]
        public int Id;

        public DateTime FromTime;
        public DateTime ToTime;
        public int OrderType;

        public decimal TotalSlots;
        public decimal UsedSlots;

        public List<OccupancyTimeSlotPerProductionCenter> OccupanciesPerProductionCenter = new List<OccupancyTimeSlotPerProductionCenter>();
    }

    [Serializable]
    public class OccupancyTimeSlotPerProductionCenter
    {
        public int ProductionCenterID;
        public int ProductionCenterCode;
        public string ProductionCenterDescription;
        public decimal TotalSlots;
        public decimal UsedSlots;
    }
}
