/*
 * Builds a DbSuspendedTable record from a table document by copying its fields one by one. Lock
 * fields are filled only when the document is locked. The last-operation timestamp, till and
 * operator are always taken from the document's OperationDate, TillId and OperatorId.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Persist.Base.Interfaces;

namespace QUAVORIX.Persist.Base.Extensions
{
    public static class DbSuspendedTableExtensions
    {
        public static DbSuspendedTable ToDbSuspendedTable(this ITableDocument tableDocument)
        {
            var dbSuspendedTable = new DbSuspendedTable
            {
                TableID = tableDocument.TableId
            };

            // Only LockTimestamp, LockTillID and LockOperatorID depend on IsLocked, because
            // LastOperationTimestamp and JoinedTableIDs are assigned again below for every
            // document.
            if (tableDocument.IsLocked)
            {
                dbSuspendedTable.LockTimestamp = tableDocument.OperationDate;
                dbSuspendedTable.LastOperationTimestamp = tableDocument.OperationDate;

                // A null TillId or OperatorId leaves the matching lock field at its default value
                // rather than failing.
                if (tableDocument.TillId.HasValue)
                {
                    dbSuspendedTable.LockTillID = tableDocument.TillId.Value;
                }

                if (tableDocument.OperatorId.HasValue)
                {
                    dbSuspendedTable.LockOperatorID = tableDocument.OperatorId.Value;
                }

                dbSuspendedTable.JoinedTableIDs = tableDocument.JoinedTableIDs;
            }

            dbSuspendedTable.CreationOperatorID = tableDocument.CreationOperatorId;
            dbSuspendedTable.ArticlesCount = tableDocument.ArticlesCount;
            dbSuspendedTable.CreationTimestamp = tableDocument.TransDate;
            // The record's Subtotal is the document's Total.
            dbSuspendedTable.Subtotal = tableDocument.Total;
            dbSuspendedTable.BillNum = tableDocument.BillNum;
            dbSuspendedTable.LastOperationTimestamp = tableDocument.OperationDate;

            // The last-operation till and operator are copied whether or not the table is locked;
            // null ids leave the defaults.
            if (tableDocument.TillId.HasValue)
            {
                dbSuspendedTable.LastOperationTillID = tableDocument.TillId.Value;
            }
            if (tableDocument.OperatorId.HasValue)
            {
                dbSuspendedTable.LastOperationOperatorID = tableDocument.OperatorId.Value;
            }

            dbSuspendedTable.CreationOperatorID = tableDocument.CreationOperatorId;
            dbSuspendedTable.JoinedTableIDs = tableDocument.JoinedTableIDs;
            dbSuspendedTable.AdditionalOperatorIDs = tableDocument.AdditionalOperatorIDs;
            dbSuspendedTable.AdditionalTableGroupIDs = tableDocument.AdditionalTableGroupIDs;

            dbSuspendedTable.TransactionData = tableDocument.Transaction;
            // The document's ReservationDescription is stored as the record's
            // TemporaryDescription.
            dbSuspendedTable.TemporaryDescription = tableDocument.ReservationDescription;
            dbSuspendedTable.ConfirmClosing = tableDocument.ConfirmClosing;
            dbSuspendedTable.GuestsNum = tableDocument.GuestsNum;
            dbSuspendedTable.DishToBeServed = tableDocument.DishToBeServed;

            return dbSuspendedTable;
        }
    }
}
