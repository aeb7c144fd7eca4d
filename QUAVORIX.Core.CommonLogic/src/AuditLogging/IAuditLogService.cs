/*
 * Builds one signed audit entry from an activity and its context, chained to the previous entry of
 * its type.
 */
using System;

namespace QUAVORIX.Core.CommonLogic.AuditLogging
{
    public interface IAuditLogService
    {
        AuditLogItem GetAuditLogItem(long? transactionid, int? transNum, DateTime? transDate, LogActivityType logActivityType, LogActivity activity, string activityNote, int? operatorId, string authenticatedUser, int? tillId, string softwareVersion, string clientSystemCode);
    }
}
