/*
 * Transaction document tied to a table. It adds table, hall and bill numbers and a lock, lists of
 * joined tables and of guids deleted by joins and moves, and extra table groups and operators. It
 * also holds a guest count, reservation text and closing and serving flags.
 */
using System.Collections.Generic;
using QUAVORIX.FrontEnd.SharedClasses.Persistence;

namespace QUAVORIX.Persist.Base.Interfaces
{
    public interface ITableDocument : ITransactionDocument
    {
        int TableId { get; set; }
        int TableOperatorId { get; set; }

        /// <summary>
        /// Read-only here; locks are set through LockIt or by assigning TableLock.
        /// </summary>
        bool IsLocked { get; }

        ITableLock TableLock { get; set; }

        int HallId { get; set; }
        int BillNum { get; set; }

        List<int> JoinedTableIDs { get; set; }

        List<string> JoinedTablesDeletedGuidList { get; set; }

        List<string> MovedTablesDeletedGuidList { get; set; }

        List<int> AdditionalTableGroupIDs { get; set; }

        List<int> AdditionalOperatorIDs { get; set; }

        bool ConfirmClosing { get; set; }

        bool DishToBeServed { get; }
        int CreationOperatorId { get; set; }

        string ReservationDescription { get; set; }

        int GuestsNum { get; set; }

        void LockIt(int operatorId, int tillId);
        /// <summary>
        /// Both ids are optional and default to 0.
        /// </summary>
        bool CheckLock(int operatorId = 0, int tillId = 0);
    }
}
