/*
 * Event data that pairs a string id with a DbActivityLog. Both are set once in the constructor and
 * are read-only to outside code.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager
{
    public class ActivityLogCreatedArgs : EventArgs
    {
        public string Guid { get; private set; }
        public DbActivityLog ActivityLog { get; private set; }

        public ActivityLogCreatedArgs(string guid, DbActivityLog activityLog)
        {
            Guid = guid;
            ActivityLog = activityLog;
        }
    }
}
