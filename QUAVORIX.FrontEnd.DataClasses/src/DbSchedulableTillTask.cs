/*
 * Maps a till task scheduled by weekday and time, with TaskID as a plain integer. The nested
 * TaskType numbers differ from DbEventDrivenTillTask.TaskType after CopyJournalsToDB, for example
 * SendTransToDb is 7 here and 8 there.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public class DbSchedulableTillTask : LocalDBClassBase
    {
        [DbField("id")]
        public Int32 ID;
        [DbField("till_id")]
        public Int32 TillID;
        [DbField("day_of_week")]
        public Days DayOfWeek;
        [DbField("event_time")]
        public Int32 EventTime;
        [DbField("event_type")]
        public Int32 TaskID;

        public enum TaskType
        {
            DisconnectFromDB = 1,
            ConnectToDB,
            Shutdown,
            Reboot,
            ReloadLocalDB,
            CopyJournalsToDB,
            SendTransToDb,
            ForceDailyClosing,
            CopyTracesToDB
        }
    }
}
