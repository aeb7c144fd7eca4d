/*
 * Reads a timetable's type from scheduler_timetables and parses the stored value into
 * TimeTableType, with Undefined standing for a null value.
 */
using System;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.StandardForms.Scheduler
{
    public class Timetable
    {
        public enum TimeTableType
        {
            Undefined,
            Simple,
            Cron,
            Job
        }

        internal TimeTableType AsTimetableType(object timetableId)
        {
            return Globals.SelectRecord($"SELECT type FROM scheduler_timetables WHERE id={SafeConvert.ToInt32(timetableId)}").GetFieldValue<object>("type").ParseToTimetableType();
        }

        /// <summary>
        /// An id that converts to 0 returns false without querying; otherwise the stored type, such
        /// as "Job" or "3", must parse to Job.
        /// </summary>
        internal static bool IsJobType(object timetableId)
        {
            int id = SafeConvert.ToInt32(timetableId);
            if (id == 0)
                return false;

            return Globals.SelectRecord($"SELECT type FROM scheduler_timetables WHERE id={id}").GetFieldValue<object>("type").ParseToTimetableType() == TimeTableType.Job;
        }
    }

    public static class TimetableExtensions
    {
        public static Timetable.TimeTableType ParseToTimetableType(this object timetableType)
        {
            // Enum.Parse accepts names or numeric text, so "Cron" and "2" both give Cron; an
            // unknown name throws.
            return timetableType != null ? (Timetable.TimeTableType)Enum.Parse(typeof(Timetable.TimeTableType), timetableType.ToString()) : Timetable.TimeTableType.Undefined;
        }
    }
}
