/*
 * Binds a till to a task it runs when a given event occurs: TillID names the till, Event the
 * trigger and TaskID the task by number. TaskType lists those numbers, ActionFunction names one of
 * them again, and TillEvent lists the triggers, with NotSet as 0, the value a fresh instance
 * holds.
 */
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("DbEventDrivenTillTask-6575a22f-d27b-4c9a-bfab-3cb2d4709d1e")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbEventDrivenTillTask")]
    public class DbEventDrivenTillTask : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("till_id")]
        public int TillID;

        [DbField("till_action")]
        public TillEvent Event;

        // One of TaskType constants.
        [DbField("action_function")]
        public int TaskID;

        [SerializationMap("DbEventDrivenTillTask+TaskType-c659fa1f-8361-410d-9f3e-8173c7d1ae4c")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbEventDrivenTillTask+TaskType")]
        public enum TaskType
        {
            DisconnectFromDB = 1,
            ConnectToDB = 2,
            Shutdown = 3,
            Reboot = 4,
            ReloadLocalDB = 5,
            CopyJournalsToDB = 6,
            CopyTracesToDB = 7,
            SendTransToDb = 8,
            DeleteLocalShifts = 9,
            ConnectAndSendJournals = 10,
            TerminateTransaction = 11,
            /// <summary>
            /// These four names reuse earlier values, so DisconnectFromServer and DisconnectFromDB
            /// are both 1; Enum.ToString on a shared value may return either name, so compare
            /// members by number, not by name.
            /// </summary>
            DisconnectFromServer = DisconnectFromDB,
            SendJournals = CopyJournalsToDB,
            SendTrace = CopyTracesToDB,
            DownloadSnapshot = ReloadLocalDB,
        }

        /// <summary>
        /// Till commands stored in action_function, by their task number.
        /// </summary>
        public enum ActionFunction
        {
            /// <summary>
            /// Equals TaskType.DeleteLocalShifts, that is 9, so a TaskID of 9 cast to
            /// ActionFunction gives this member.
            /// </summary>
            TillCommand_UpdateConfiguration_DeleteLocalShifts = TaskType.DeleteLocalShifts
        }

        [SerializationMap("DbEventDrivenTillTask+TillEvent-4c3000fb-1fa0-44e4-9cfc-0e8cb9c07e87")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbEventDrivenTillTask+TillEvent")]
        public enum TillEvent
        {
            NotSet = 0,
            AfterLogin = 1,
            AfterLogout = 2,
            AfterPrimaryShiftClosing = 3,
            AfterSecondaryShiftClosing = 4,
            BeforeShutdown = 5,
            BeforeActivatingP2P = 6,
            AtStartup = 7,
            AfterStartup = 8,
            Close = 9,
            MSPStarted = 10,
            OnUpdate = 11
        }
    }
}
