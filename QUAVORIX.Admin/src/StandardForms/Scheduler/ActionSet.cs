/*
 * Answers questions about scheduler action sets by querying scheduler_actionset, where a non-null
 * smtp_settings_id marks an email action set. For custom jobs, both the existence check and the
 * picker query accept only those email sets, so a chosen set always passes validation.
 */
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.StandardForms.Scheduler
{
    internal static class ActionSet
    {
        internal static bool IsEmail(object actionId)
        {
            int id = SafeConvert.ToInt32(actionId);
            // An id of zero counts as no action set and skips the database query.
            if (id == 0) return false;
            return Globals.SelectRecord("SELECT smtp_settings_id FROM scheduler_actionset WHERE id=" + id.ToString()).GetFieldValue<object>("smtp_settings_id") != null;
        }
        internal static bool NotExists(object actionSetId, JobType jobType)
        {
            // Custom jobs treat an action set as existing only when it has SMTP settings, matching
            // the filter in GetActionsQuery.
            if (jobType == JobType.Custom)
                return (Globals.SelectRecord("SELECT id FROM scheduler_actionset "+
                    string.Format("WHERE id={0} AND smtp_settings_id IS NOT NULL", SafeConvert.ToInt32(actionSetId))).GetFieldValue<object>("id") == null);
            return (Globals.SelectRecord("SELECT id FROM scheduler_actionset "+
                string.Format("WHERE id={0}", SafeConvert.ToInt32(actionSetId))).GetFieldValue<object>("id") == null);

        }
        internal static string GetActionsQuery(JobType jobType)
        {
            if (jobType == JobType.Custom)
                return "SELECT id, code, description FROM scheduler_actionset WHERE smtp_settings_id IS NOT NULL ORDER BY id";
            return "SELECT id, code, description FROM scheduler_actionset ORDER BY id";
        }
    }
}
