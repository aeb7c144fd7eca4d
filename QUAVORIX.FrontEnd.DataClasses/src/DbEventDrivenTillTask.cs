/*
 * Maps a till task triggered by a till event, such as after login or before shutdown. TaskID is a
 * plain integer, and the nested TaskType numbers from 1 name the possible actions. TillEvent uses
 * 0 for NotSet.
 */
using System;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public class DbEventDrivenTillTask : LocalDBClassBase
    {
        [DbField("id")]
        public Int32 ID;
        [DbField("till_id")]
        public Int32 TillID;
        [DbField("till_action")]
        public TillEvent Event;
        [DbField("action_function")]
        public Int32 TaskID;

        public enum TaskType
        {
            DisconnectFromDB = 1,
            ConnectToDB,
            Shutdown,
            Reboot,
            ReloadLocalDB,
            CopyJournalsToDB,
            CopyTracesToDB,
            SendTransToDb,
            DeleteLocalShifts
        }

        public enum TillEvent
        {
            NotSet = 0,
            AfterLogin = 1,
            AfterLogout = 2,
            AfterPrimaryShiftClosing = 3,
            AfterSecondaryShiftClosing = 4,
            BeforeShutdown = 5,
            BeforeActivatingP2P = 6
        }
    }
}
