/*
 * Groups schedule rows by owner and finds the rows within each owner that clash on day and time.
 * It also uses a database count to check whether an activity is in a profit center's activity
 * schedule. GetOverlappingSlots first calls IndexByOwnerScheduleId, then compares the rows within
 * each group in pairs through IsTimeSlotOverlapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;

namespace Plugin.ProfitCenters.Shared
{
    public static class SchedulingExtensions
    {
        /// <summary>
        /// Returns a list of lists each list containing DbScheduleBase entries that are overlapping
        /// </summary>
        public static List<List<DbScheduleBase>> GetOverlappingSlots(this IEnumerable<DbScheduleBase> activitySlots, bool distributeNotAssigned = true)
        {
            var result = new List<List<DbScheduleBase>>();
            if (activitySlots != null)
            {
                // Distribution defaults to on here, so each row with owner 0 is checked against
                // every owner's rows and can appear in several inner lists.
                var slotsByOwner = activitySlots.IndexByOwnerScheduleId(distributeNotAssigned);
                foreach (var slotsToCheck in slotsByOwner.Values)
                {
                    List<DbScheduleBase> slotsPerProfitCenter = new List<DbScheduleBase>();
                    foreach (var slot in slotsToCheck)
                    {
                        // A row already collected as either side of an earlier clash is skipped,
                        // since one clash is enough to include it.
                        if (!slotsPerProfitCenter.Contains(slot))
                        {
                            foreach (var otherSlot in slotsToCheck)
                            {
                                if (!ReferenceEquals(slot, otherSlot))
                                {
                                    if (slot.IsTimeSlotOverlapping(otherSlot))
                                    {
                                        slotsPerProfitCenter.Add(slot);
                                        if (slotsPerProfitCenter.Contains(otherSlot))
                                        {
                                            // abort loop as slot is already added once
                                            break;
                                        }
                                        slotsPerProfitCenter.Add(otherSlot);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (slotsPerProfitCenter.Count > 0)
                    {
                        result.Add(slotsPerProfitCenter);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Lists rows per OwnerRecordId in input order. With distributeNotAssigned, rows with owner
        /// 0 are appended to every other owner's list and key 0 is dropped. For example, owners 0,
        /// 3 and 5 give keys 3 and 5, each also holding the owner 0 rows. If 0 is the only owner,
        /// it stays.
        /// </summary>
        public static Dictionary<int, List<DbScheduleBase>> IndexByOwnerScheduleId(this IEnumerable<DbScheduleBase> activitySlots, bool distributeNotAssigned = false)
        {
            var slotsByOwner = new Dictionary<int, List<DbScheduleBase>>();
            if (activitySlots != null)
            {
                foreach (var slot in activitySlots)
                {
                    if (!slotsByOwner.ContainsKey(slot.OwnerRecordId))
                    {
                        slotsByOwner[slot.OwnerRecordId] = new List<DbScheduleBase>();
                    }
                    slotsByOwner[slot.OwnerRecordId].Add(slot);
                }
                if(distributeNotAssigned)
                {
                    if(slotsByOwner.ContainsKey(0) && slotsByOwner.Keys.Count > 1)
                    {
                        foreach(var ownerId in slotsByOwner.Keys)
                        {
                            if(ownerId != 0)
                            {
                                slotsByOwner[ownerId].AddRange(slotsByOwner[0]);
                            }
                        }
                        slotsByOwner.Remove(0);
                    }
                }
            }
            return slotsByOwner;
        }

        /// <summary>
        /// Returns true when at least one profit_actischeddetails row links the activity to the
        /// profit center's activity schedule, and returns false if any argument is null.
        /// </summary>
        public static bool BelongsToSchedule(this DbActivity myActivity, DbProfitCenter myProfitCenter, IDataAccess myDataAccess)
        {
            Trace.Assert(myDataAccess != null, "Data access needed!".AddTracePrefix());
            bool _belongsToProfitCenter = false;
            if (myProfitCenter != null && myActivity != null && myDataAccess != null)
            {                
                _belongsToProfitCenter = (int)DataMgr.ExecuteScalar(myDataAccess, String.Format(@"SELECT COUNT(*) FROM
	                    profit_actischeddetails pas
                      WHERE pas.activity_id = {0} AND pas.activityschedule_id = {1}",
                    myActivity.ID, myProfitCenter.ActivitySchedulationId)) > 0;
            }
            return _belongsToProfitCenter;
        }
    }
}
