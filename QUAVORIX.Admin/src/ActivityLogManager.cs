/*
 * Builds and inserts one activity_log row per call. Each row carries the operator ID, the
 * authenticated user name (a database null when there is none), the local time and the activity
 * type. Optional columns are added only when supplied.
 */
using System;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin
{
    public static class ActivityLogManager
    {
        public static void Log(DbActivityLog.ActivityTypes activityType, int? functionCode, string notes1)
        {
            DbDataRecord activityLogRecord =
              new DbDataRecord("activity_log")
              {
                  ["operator_id"] = Globals.Operator.ID,
                  ["authenticated_user"] = (object)Globals.AuthenticatedUserUsername ?? DBNull.Value,
                  ["activity_timestamp"] = DateTime.Now,
                  ["activity_type"] = (int)activityType
              };
            if (functionCode.HasValue)
                activityLogRecord["function_code"] = functionCode.Value;
            // An empty notes string is treated like null, so the column is left out of the record
            // rather than stored empty.
            if (!string.IsNullOrEmpty(notes1))
                activityLogRecord["notes1"]= notes1;
            Globals.InsertRecord(ref activityLogRecord, true);
        }
    }
}
