/*
 * Reports the last log id and signature for one activity type.
 */
namespace QUAVORIX.Core.CommonLogic.AuditLogging
{
    public interface IAuditLogServiceHelper
    {
        //BNKLIST000535 - Log Limit (Part 1)
        LastLogInfo GetLastLogInfo(LogActivityType logActivityType);
    }
}
