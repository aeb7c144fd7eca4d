/*
 * Wraps a DbTable with the suspended-bill records added to SuspendedData after construction, and
 * answers status questions for the table's display. It reports whether the not-served timeout has
 * expired and how many bills the table has. It also gives the highest bill number and four flags:
 * closing to confirm, pending print job, preprint done and dish to serve. Each flag has an
 * any-bill form and a per-bill form, and the per-bill form looks only at the first record with
 * that number and returns false when there is none.
 */
using QUAVORIX.Core.DataClasses;
using System;
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.SharedClasses
{
    public class TableDisplayDataContainer
    {
        public readonly DbTable TableData;
        /// <summary>
        /// Compared against elapsed seconds.
        /// </summary>
        private readonly int notServedTimeout;
        /// <summary>
        /// The list reference is readonly but its contents are not; callers fill it.
        /// </summary>
        public readonly List<DbSuspendedTable> SuspendedData;
        private object customData;
        public int JoinMasterTableID { get; set; }

        public TableDisplayDataContainer(DbTable data, int notServedTimeout)
        {
            TableData = data;
            SuspendedData = new List<DbSuspendedTable>();
            this.notServedTimeout = notServedTimeout;
        }

        private DateTime GetOldestOperationTimestamp()
        {
            // With no records this stays MaxValue, so the elapsed time is negative and the table
            // never counts as not served.
            DateTime result = DateTime.MaxValue;
            foreach (DbSuspendedTable si in SuspendedData)
            {
                if (si.LastOperationTimestamp < result)
                    result = si.LastOperationTimestamp;
            }
            return result;
        }

        public bool IsTableNotServed()
        {
            // Example: a timeout of 600 and an oldest operation 11 minutes ago give 660 > 600, so
            // the table is not served.
            return (DateTime.Now - GetOldestOperationTimestamp()).TotalSeconds > notServedTimeout;
        }

        public int BillsCount
        {
            get
            {
                // DefaultBillsNum bills are always counted; records above that number add one
                // each, and repeated numbers within the default range add one per repeat.
                int result = TableData.DefaultBillsNum;
                List<int> bills = new List<int>();
                int duplicates = 0;
                foreach (DbSuspendedTable si in SuspendedData)
                {
                    if (si.BillNum > TableData.DefaultBillsNum)
                        result++;
                    else if(!bills.Contains(si.BillNum))
                        bills.Add(si.BillNum);
                    else
                        duplicates++;
                }
                // Example: DefaultBillsNum 2 with records 1, 1 and 3 gives 2, +1 for bill 3 and +1
                // for the repeated 1, so 4.
                return result + duplicates;
            }
        }

        public int MaxBillNum
        {
            get
            {
                // Never less than DefaultBillsNum, even with no records.
                int result = TableData.DefaultBillsNum;
                foreach (DbSuspendedTable si in SuspendedData)
                {
                    if (si.BillNum > result)
                        result = si.BillNum;
                }
                return result;
            }
        }

        public bool ClosingToBeConfirmed()
        {
            foreach (DbSuspendedTable si in SuspendedData)
            {
                if (si.ConfirmClosing)
                    return true;
            }
            return false;
        }

        public bool ClosingToBeConfirmed(int billNum)
        {
            foreach (DbSuspendedTable si in SuspendedData)
            {
                if (si.BillNum == billNum)
                    return si.ConfirmClosing;
            }
            return false;
        }

        public bool HasPendingPrintjob()
        {
            foreach (DbSuspendedTable si in SuspendedData)
            {
                if (si.HasPendingPrintjob)
                    return true;
            }
            return false;
        }

        public bool HasPendingPrintjob(int billNum)
        {
            foreach (DbSuspendedTable si in SuspendedData)
            {
                if (si.BillNum == billNum)
                    return si.HasPendingPrintjob;
            }
            return false;
        }

        public bool PreprintDone()
        {
            foreach (DbSuspendedTable si in SuspendedData)
            {
                if (si.PreprintCount > 0)
                    return true;
            }
            return false;
        }

        public bool PreprintDone(int billNum)
        {
            foreach (DbSuspendedTable si in SuspendedData)
            {
                if (si.BillNum == billNum)
                    return si.PreprintCount > 0;
            }
            return false;
        }

        public bool CourseToServe()
        {
            foreach (DbSuspendedTable si in SuspendedData)
            {
                if (si.DishToBeServed)
                    return true;
            }
            return false;
        }

        public bool CourseToServe(int billNum)
        {
            foreach (DbSuspendedTable si in SuspendedData)
            {
                if (si.BillNum == billNum)
                    return si.DishToBeServed;
            }
            return false;
        }

        public bool BillNotServedTimeoutExpired(int billNum)
        {
            // With no record for billNum the timestamp stays MaxValue, so the result is false.
            DateTime timestamp = DateTime.MaxValue;
            foreach (DbSuspendedTable si in SuspendedData)
            {
                if (si.BillNum==billNum)
                {
                    timestamp = si.LastOperationTimestamp;
                    break;
                }
            }
            if ((DateTime.Now - timestamp).TotalSeconds > notServedTimeout)
                return true;
            return false;
        }

        /// <summary>
        /// Opaque value held for callers; this class never reads it.
        /// </summary>
        public object CustomData
        {
            get => customData;
            set => customData = value;
        }
    }
}
