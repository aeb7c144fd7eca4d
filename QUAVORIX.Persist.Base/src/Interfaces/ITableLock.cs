/*
 * Lock record: a lock flag, operator and till ids, and a timestamp.
 */
using System;

namespace QUAVORIX.Persist.Base.Interfaces
{
    public interface ITableLock
    {
        bool Lock { get; set; }
        int OperatorId { get; set; }
        DateTime TimeStamp { get; set; }
        int TillId { get; set; }
    }
}
