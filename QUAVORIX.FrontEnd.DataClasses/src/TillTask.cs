/*
 * Describes tasks a till can run, each as an unchangeable pair of a positive id and a non-blank
 * description, both checked in the constructor. Two static methods supply the built-in tasks: one
 * list for scheduled runs and one for event-driven runs, each holding nine tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
    public class TillTask
    {
        /// <summary>
        /// Both fields are set only in the constructor, so a TillTask never changes after it is
        /// built.
        /// </summary>
        private readonly int id;
        private readonly string description;

        public int ID
        {
            get { return this.id; }
        }

        public string Description
        {
            get { return this.description; }
        }

        public TillTask(int taskId, string taskDescription)
        {
            // Ids start at 1, so zero or any negative id throws.
            if (taskId < 1)
            {
                throw new ArgumentOutOfRangeException(paramName: "taskId", message: "The task id must be greater than zero.");
            }
            // A null, empty or whitespace-only description such as "  " throws
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(taskDescription))
            {
                throw new ArgumentNullException(paramName: "taskDescription");
            }

            this.id = taskId;
            this.description = taskDescription;
        }

        /// <summary>
        /// Builds a new list on every call, with ids 1 to 9 and each description passed through
        /// Trl.T.
        /// </summary>
        public static IEnumerable<TillTask> GetSchedulableCoreTasks()
        {
            return new List<TillTask>
                       {
                           new TillTask(1, Trl.T("Disconnect from DB")), 
                           new TillTask(2, Trl.T("Connect to DB")), 
                           new TillTask(3, Trl.T("Shutdown")), 
                           new TillTask(4, Trl.T("Reboot")), 
                           new TillTask(5, Trl.T("Reload local DB")), 
                           new TillTask(6, Trl.T("Copy journals to DB")), 
                           new TillTask(7, Trl.T("Send transactions to DB")), 
                           new TillTask(8, Trl.T("Force daily closing")), 
                           new TillTask(9, Trl.T("Copy traces to DB"))
                       };
        }

        /// <summary>
        /// Uses the same ids 1 to 9 as the schedulable list, but from 7 on they differ: here 7
        /// copies traces, 8 sends transactions and 9 deletes local shifts, so an id means a task
        /// only together with its list.
        /// </summary>
        public static IEnumerable<TillTask> GetEventDrivenCoreTasks()
        {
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
                           new TillTask(9, Trl.T("Delete local shifts"))
                       };
        }
    }
}
