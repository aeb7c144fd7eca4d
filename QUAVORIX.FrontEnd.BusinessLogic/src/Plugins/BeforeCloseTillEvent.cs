/*
 * Given the shift level and close flags, the handler may set abortClosing or processed.
 */
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeCloseTillEvent(DbShift.ShiftLevel shiftLevel, bool automatic, bool backgroundClose, ref bool abortClosing, ref bool processed);
}
