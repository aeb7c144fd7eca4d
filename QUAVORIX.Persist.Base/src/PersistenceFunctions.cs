/*
 * Numbers persistence functions: the first five take 0 to 4, and the debug entries start at 91 and
 * end at 96 with DebugDeleteReplicators.
 */
namespace QUAVORIX.Persist.Base
{
    public enum PersistenceFunctions
    {
        SuspendResume,
        Undefined1,
        Undefined2,
        Undefined3,
        SearchTransactionByOperator,
      
        DebugStartErl = 91,
        DebugStopErl,
        DebugInit,
        DebugCreateReplicatorOneTime,
        DebugCreateReplicatorContinuous,
        DebugDeleteReplicators
    }
}
