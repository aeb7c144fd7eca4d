/*
 * Audit activity groups; the last entry is looked up per group.
 */
namespace QUAVORIX.Core.CommonLogic.AuditLogging
{
    public enum LogActivityType
    {
        All = 0,
        Admin = 1,
        FrontEnd = 2,
        Service = 3
    }
}
