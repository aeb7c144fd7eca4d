/*
 * Join options for production center printouts, with NoJoin at 0.
 */
namespace QUAVORIX.FrontEnd.DataClasses
{
    public enum ProductionCenterPrintJoinTypes
    {
        NoJoin = 0,
        JoinMaintainMenus = 1,
        JoinRemoveMenus = 2
    }
}
