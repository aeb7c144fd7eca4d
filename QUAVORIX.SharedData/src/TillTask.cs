/*
 * Describes a till task as an id and description pair, validated when built, and offers two fixed
 * catalogues of core tasks. GetSchedulableCoreTasks takes its ids from TillTaskID, while
 * GetEventDrivenCoreTasks uses the literal numbers one to nine. Each call builds a new list and
 * fetches every description through Trl.T at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;

namespace QUAVORIX.SharedData
{
    [SerializationMap("TillTask-d58967d9-5591-44e1-a826-deb7929853b3")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.TillTask")]
    public class TillTask
    {
        public int ID { get { return id; } }
        public string Description { get { return description; } }

        private readonly int id;
        private readonly string description;

        /// <summary>
        /// Initialize a till task.
        /// <para>Please refer to TillTaskID enum values.</para>
        /// </summary>
        /// <param name="taskId">The task id. Please refer to TillTaskID enum values.</param>
        /// <param name="taskDescription">The task description.</param>
        /// <exception cref="ArgumentOutOfRangeException">taskId is zero or less.</exception>
        /// <exception cref="ArgumentNullException">taskDescription is null or empty.</exception>
        public TillTask(int taskId, string taskDescription)
        {
            // The id is checked first, so (0, null) throws ArgumentOutOfRangeException rather than
            // ArgumentNullException; a whitespace-only description is rejected as well.
            if (taskId < 1)
            {
                throw new ArgumentOutOfRangeException("taskId", "The task id must be greater than zero.");
            }
            else if (string.IsNullOrWhiteSpace(taskDescription))
            {
                throw new ArgumentNullException("taskDescription");
            }

            // Both fields are readonly and exposed only through getters, so no member of this
            // class changes them after construction.
            this.id = taskId;
            this.description = taskDescription;
        }

        /// <summary>
        /// Returns core tasks that can be scheduled.
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<TillTask> GetSchedulableCoreTasks()
        {
            // Any TillTaskID member used here must have a value of 1 or more, or building the list
            // throws from the constructor.
            return new List<TillTask>
            {
                new TillTask((int)TillTaskID.DbDisconnect, Trl.T("Disconnect from DB")),
                new TillTask((int)TillTaskID.DbConnect, Trl.T("Connect to DB")),
                new TillTask((int)TillTaskID.Shutdown, Trl.T("Shutdown")),
                new TillTask((int)TillTaskID.Reboot, Trl.T("Reboot")),
                new TillTask((int)TillTaskID.ReloadLocalDb, Trl.T("Reload local DB")),
                new TillTask((int)TillTaskID.CopyJournalsToDb, Trl.T("Copy journals to DB")),
                new TillTask((int)TillTaskID.SendTransactionToDb, Trl.T("Send transactions to DB")),
                new TillTask((int)TillTaskID.ForceDailyClosing, Trl.T("Force daily closing")),
                new TillTask((int)TillTaskID.CopyTracesToDb, Trl.T("Copy traces to DB")),
                new TillTask((int)TillTaskID.ForceDailyClosingWithCurrentShift, Trl.T("Force daily closing including current shift")),
            };
        }

        /// <summary>
        /// Returns core tasks that can be called from the event queue.
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<TillTask> GetEventDrivenCoreTasks()
        {
            // These ids are fixed numbers, so they do not follow any change to TillTaskID values;
            // this list also includes deleting local shifts and omits both forced daily closings.
            return new List<TillTask>
            {
                new TillTask(1, Trl.T("Disconnect from DB")),
                new TillTask(2, Trl.T("Connect to DB")),
                new TillTask(3, Trl.T("Shutdown")),
                new TillTask(4, Trl.T("Reboot")),
                new TillTask(5, Trl.T("Reload local DB")),
                new TillTask(6, Trl.T("Copy journals to DB")),
                new TillTask(7, Trl.T("Copy traces to DB")),
                new TillTask(8, Trl.T("Send transactions to DB")),
                new TillTask(9, Trl.T("Delete local shifts")),
            };
        }
    }
}
