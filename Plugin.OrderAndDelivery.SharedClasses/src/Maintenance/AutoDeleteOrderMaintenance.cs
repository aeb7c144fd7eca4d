/*
 * Periodically finds orders that have stayed in a status longer than that status's timeout and
 * moves them to status 13. A thread-pool timer created by Start calls OnCheckOrdersToBeDeleted.
 * Each tick loads status settings once, queries ond_transactions for each status entry,
 * deserializes every matching order and updates its row. Orders with a live table are first locked
 * through the suspensions manager, and the table is cleared afterwards. A single lock object
 * serializes ticks, and a business-logic event is raised when any table-backed order changed; Stop
 * pauses the timer and Dispose releases it.
 */
#define TRACE
using System;
using System.Data;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Utilities;
using System.Threading;

namespace Plugin.OrderAndDelivery.SharedClasses.Maintenance
{
    public class AutoDeleteOrderMaintenance : IDisposable
    {
        /// <summary>
        /// Created by the first Start and reused, so a later Start after Stop only re-arms it;
        /// released in Dispose(bool).
        /// </summary>
        private Timer _checkOrdersToBeDeletedTimer;
        private BLogic _bl;
        private DBConnection _dbConn;

        /// <summary>
        /// System.Threading.Timer can start a new callback on another thread while the previous one
        /// is still running, so without this lock overlapping ticks could query and update the same
        /// rows.
        /// </summary>
        private readonly object _lock = new object();

        private bool _disposedValue;

        public AutoDeleteOrderMaintenance(BLogic bl, DBConnection dbConn)
        {
            _bl = bl;
            _dbConn = dbConn;
        }

        public void Start()
        {
            if (_checkOrdersToBeDeletedTimer == null)
            {
                // The first check runs 30 seconds after Start, then every 20 seconds.
                _checkOrdersToBeDeletedTimer = new Timer(this.OnCheckOrdersToBeDeleted, null, 30000, 20000);
            }
            else
            {
                _checkOrdersToBeDeletedTimer.Change(30000, 20000);
            }
        }

        public void Stop()
        {
            // Passing -1 for both values (Timeout.Infinite) disables the timer without disposing
            // it, so Start can re-arm it.
            if (_checkOrdersToBeDeletedTimer != null)
                _checkOrdersToBeDeletedTimer.Change(-1, -1);
        }

        private void OnCheckOrdersToBeDeleted(object state)
        {
            lock (_lock)
            {
                // Status settings are loaded on the first tick and shared through OnDUtils; if
                // loading fails, the tick returns and loading is tried again on the next one.
                if (OnDUtils.OrderStatusData == null)
                {
                    OnDUtils.LoadOrderStatusData(_bl);
                }
 
                if (OnDUtils.OrderStatusData == null || _dbConn == null || !_bl.DBM.Online)
                    return;

                foreach (OrderStatusEntry oss in OnDUtils.OrderStatusData)
                {
                    // Only statuses with a positive timeout, in minutes, are processed; zero or a
                    // negative value leaves that status alone.
                    if (oss.TimeoutKillOrder > 0)
                    {
                        // Default look-back window used when the status filter gives no day count.
                        int periodToBeCheck = 7; // 7 days

                        if (oss.Filter != null && oss.Filter.NumberOfDays.HasValue)
                        {
                            periodToBeCheck = oss.Filter.NumberOfDays.Value;
                        }

                        String select = @"SELECT id, transaction_data
                     FROM ond_transactions 
                     WHERE (shop_id = {0} OR shop_id IN (
                                                                       SELECT id
                                                                       FROM shops
                                                                       WHERE ond_shop_type = 2
                                                                      )
                                                                    )
                     AND ond_transactions.status NOT IN ({1}, {2})
                     AND status = {3}
                     AND order_datetime BETWEEN {4} AND {5}";

                        // Example: a run at 10:00 with NumberOfDays 7 and a 30-minute timeout
                        // selects orders from midnight seven days ago up to 09:30 today. Status 13
                        // is excluded here and is also the status written below, so rows already
                        // updated are not picked up again.
                        Object[] parameters = {
                           _bl.DB.Shop.ID,
                           11,
                           13,
                           oss.StatusCode,
                           SqlHelper.TO_DATE(DateTime.Now.Date.AddDays(-periodToBeCheck), false),
                           SqlHelper.TO_DATE(DateTime.Now.AddMinutes(-oss.TimeoutKillOrder), false)
                        };

                        select = String.Format(select, parameters);

                        string dBMessage;
                        DataTable dt = _dbConn.SelectDataTable(select, out dBMessage);

                        // A database error ends the whole tick, so any remaining status entries
                        // wait for the next tick.
                        if (!String.IsNullOrEmpty(dBMessage))
                        {
                            Trace.Log(dBMessage);
                            return;
                        }

                        string errorMessage;
                        // This operator is used for locking tables; it is read again for each
                        // status entry, and a result of 0 ends the tick.
                        int defaultOperatorId = SafeConvert.ToInt32(_dbConn.ExecuteScalar("SELECT default_operator_id FROM ond_parameters", out errorMessage)); 

                        if (defaultOperatorId == 0)
                        {
                            Trace.Trc("Order and delivery error retrieving default ond operator");
                            return;
                        }

                        QUAVORIX.Core.DataClasses.DbOperator currentOperator = _dbConn.BL.DB.GetOperatorByID(defaultOperatorId);

                        if (currentOperator == null)
                        {
                            Trace.Trc(String.Format("Order and delivery error retrieving operator having id = {0}", defaultOperatorId));
                            return;
                        }

                        bool dataAffected = false;

                        foreach (DataRow dr in dt.Rows)
                        {
                            Transaction transaction;
                            bool detailFailed;
                            // A null result skips the row and leaves its status unchanged.
                            transaction = OnDUtils.DeserializeData(_bl, SafeConvert.ToString(dr["transaction_data"]), true, out detailFailed);

                            if (transaction != null)
                            {
                                String update = String.Format(@"UPDATE ond_transactions SET status = {0} WHERE id = {1}", 13, SafeConvert.ToInt32(dr["id"]));

                                // Orders without a table, or whose table is already deleted, need
                                // no lock and are updated directly; these updates do not set
                                // dataAffected.
                                if (transaction.Table == null ||
                                    _bl.DBM.Suspensions.IsTableDeleted(transaction.Table?.Data?.GUID))
                                {
                                    int rowsAffected;
                                    _dbConn.ExecuteNonQuery(update, true, out rowsAffected, out errorMessage);

                                    if (!String.IsNullOrWhiteSpace(errorMessage))
                                    {
                                        Trace.Log(errorMessage);
                                    }
                                }
                                else
                                {
                                    // Orders without a customer pass 0 as the customer id for the
                                    // lock key.
                                    var customerID = transaction.Customer != null ? transaction.Customer.Data.ID : 0;

                                    SuspensionsManager.TableLockedInformation tabLockedInfo = _bl.DBM.Suspensions.LockSuspendedTable(transaction.Table?.Data?.GUID, OnDUtils.GetLockAdditionalKeyFromCustomerId(customerID), currentOperator, transaction?.Table?.Hall.ID);

                                    // A table held elsewhere is skipped, not waited for; the row
                                    // keeps its status and is retried on later ticks while it is
                                    // still inside the time window.
                                    if (tabLockedInfo.IsLocked || tabLockedInfo.IsLockedByNotAvailableTill)                              
                                    {
                                        Trace.Trc("Order and delivery: It's not possible to autodelete the order, as the associated table is locked");
                                        continue;
                                    }

                                    int rowsAffected;
                                    _dbConn.ExecuteNonQuery(update, true, out rowsAffected, out errorMessage);

                                    if (!String.IsNullOrWhiteSpace(errorMessage))
                                    {
                                        Trace.Log(errorMessage);
                                        // Releases the lock taken above, so a failed update does
                                        // not leave the table locked.
                                        _bl.DBM.Suspensions.UnlockSuspendedTable(transaction.Table, false);
                                        continue;
                                    }

                                    // Runs only after the status update succeeded.
                                    _bl.DBM.Suspensions?.ClearSuspendTable(transaction.Table.Data, false, "");

                                    dataAffected = true;
                                }
                            }
                        }

                        if (dataAffected)
                        {
                            // Raised at most once per status entry, not once per order.
                            _bl.CoordinEvent(BLogic.BLogicEvents.OrderAndDeliveryChanged, true, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the managed timer is released, and the flag makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _checkOrdersToBeDeletedTimer?.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to finalize this object; the class itself declares no
            // finalizer.
            GC.SuppressFinalize(this);
        }
    }
}
