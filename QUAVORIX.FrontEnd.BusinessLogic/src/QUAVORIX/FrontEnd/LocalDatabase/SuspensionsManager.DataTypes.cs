/*
 * Holds data types used by suspension and table handling, plus a check that blocks a customer
 * whose transaction is suspended on another till. The table-lock struct mirrors the
 * messaging-layer struct and converts implicitly in both directions by copying every field.
 * discardCustomerIfLockOnSuspension polls the till behind every active message queue in parallel
 * and collects unreachable tills for a single warning. For a matching suspended customer it either
 * asks a permitted operator whether to go on without reloading the suspension or refuses outright.
 * The rebound classes pair a table GUID and checksum with a count and time, and CustomerOnTill
 * carries each remote till's answer.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Messaging;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Messaging.Tables;


namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class SuspensionsManager
    {
        /// <summary>
        /// A field added here must also be added to both conversion operators below, or its value
        /// is lost when converting to or from the messaging type.
        /// </summary>
        public struct TableLockedInformation
        {
            public bool IsLocked;
            public string LockOperatorCode;
            public string LockOperatorDescription;
            public int LockTillID;
            public string LockTillCode;
            public int LockServerTillID;
            public string LockServerTillCode;
            public string LockAdditionalKey;
            public string LockTillDescription;
            public DateTime LockTimestamp;
            public bool SplitInProgress;
            /// <summary>
            /// The table was deeleted in db or just scaled to zero seats (server can not discriminate which)
            /// </summary>
            public bool WasDeleted;
            /// <summary>
            /// The reason of the lock is a till in offline condition 
            /// so updates from that till are not anymore reliable!
            /// lock is in offline status
            /// </summary>
            public bool IsLockedByNotAvailableTill;
            //This is a lock created after a table  split operation effectuated on a suspended table
            //  a lock created that way can only be removed by its same owner
            public bool UnbreakableLock;

            /// <summary>
            /// Copies field by field into a new struct; the two operators list the same fields.
            /// </summary>
            public static implicit operator TableLockedInformation(Messaging.Tables.TableLockedInformation x)
            {
                return new TableLockedInformation()
                {
                    IsLocked = x.IsLocked,
                    IsLockedByNotAvailableTill = x.IsLockedByNotAvailableTill,
                    LockAdditionalKey = x.LockAdditionalKey,
                    LockOperatorCode = x.LockOperatorCode,
                    LockOperatorDescription = x.LockOperatorDescription,
                    LockServerTillCode = x.LockServerTillCode,
                    LockServerTillID = x.LockServerTillID,
                    LockTillCode = x.LockTillCode,
                    LockTillDescription = x.LockTillDescription,
                    LockTillID = x.LockTillID,
                    LockTimestamp = x.LockTimestamp,
                    SplitInProgress = x.SplitInProgress,
                    UnbreakableLock = x.UnbreakableLock,
                    WasDeleted = x.WasDeleted
                };
            }

            public static implicit operator Messaging.Tables.TableLockedInformation(TableLockedInformation x)
            {
                return new Messaging.Tables.TableLockedInformation()
                {
                    IsLocked = x.IsLocked,
                    IsLockedByNotAvailableTill = x.IsLockedByNotAvailableTill,
                    LockAdditionalKey = x.LockAdditionalKey,
                    LockOperatorCode = x.LockOperatorCode,
                    LockOperatorDescription = x.LockOperatorDescription,
                    LockServerTillCode = x.LockServerTillCode,
                    LockServerTillID = x.LockServerTillID,
                    LockTillCode = x.LockTillCode,
                    LockTillDescription = x.LockTillDescription,
                    LockTillID = x.LockTillID,
                    LockTimestamp = x.LockTimestamp,
                    SplitInProgress = x.SplitInProgress,
                    UnbreakableLock = x.UnbreakableLock, 
                    WasDeleted = x.WasDeleted
                };
            }
        }

        /// <summary>
        /// Identifies a message by its GUID together with the IP address it came from.
        /// </summary>
        public struct DiscardedMessage
        {
            public string GUID;
            public string SourceIPAddress;
        }

        /// <summary>
        /// Returns true when the caller must not use the customer and false when it may go on;
        /// mergeSuspended is only ever set to false, and only when a permitted operator chooses to
        /// continue.
        /// </summary>
        public bool discardCustomerIfLockOnSuspension(int CustomerId, ref bool mergeSuspended)
        {
            // With online card suspensions off or no active queues there are no remote tills to
            // ask, so the customer is allowed.
            if (!BL.DBM.Suspensions.CardOnline)
            {
                return false;
            }
            if (BL.MSP.ActiveQueues == null)
            {
                return false;
            }
           
            // Concurrent bags are used because the loop body runs on several threads at once.
            ConcurrentBag<string> ipAddressFails = new ConcurrentBag<string>();

            var customerList = new ConcurrentBag<CustomerOnTill>(); //for customers on other tills
            System.Threading.Tasks.Parallel.ForEach(BL.MSP.ActiveQueues, queue =>
            {
                  // A null answer counts as an unreachable till; only answers for the requested
                  // customer with suspended set are kept as conflicts.
                  var result = RequestCustomerOnRemoteTill(queue.DestinationIpAddress);// get Customer Data from remote till
                 if (result == null && ipAddressFails.Count < 10)//only add 10 reasons why they fail.
                     ipAddressFails.Add(QUAVORIX.Translation.Trl.T("Till code: {0} - IP : {1}", queue.TillCode, queue.DestinationIpAddress));

                 if (result != null && result.CustomerId == CustomerId && result.suspended == true)
                     customerList.Add(result);

                 return;
             });

            // All unreachable tills go into one warning before any conflict is handled, so it is
            // shown even when no conflict is found.
            if(ipAddressFails.Count > 0)
            {
                string msg = QUAVORIX.Translation.Trl.T("There are problems reaching the tills") + "\r\n" + string.Join("\r\n", ipAddressFails);
                BL.MsgWarning(msg, 120);
            }

            if(customerList.Count > 0)
            {
                // Only one conflict is reported even if several tills answered; a ConcurrentBag
                // has no order, so which one is taken is arbitrary.
                customerList.TryTake(out CustomerOnTill customer);
                if (customer != null)
                {
                    // The names default to empty strings, so the message is still built when the
                    // customer, till or operator is missing from the local database.
                    string customerName = "";
                    string customerCardNumber = "";
                    string tillName = "";
                    string operatorName = "";
                    DbCustomer customerData = BL.DB.GetCustomerByID(customer.CustomerId, false);
                    if (customerData != null)
                    {
                        customerName = customerData.Description;
                        customerCardNumber = customerData.CardNum;
                    }

                    DbTill tillData = BL.DB.GetTillByID(customer.TillId);
                    if (tillData != null)
                        tillName = tillData.Code + " " + tillData.Description;

                    DbOperator dbOperator = BL.DB.GetOperatorByID(customer.OperatorId);
                    if (dbOperator != null)
                        operatorName = dbOperator.Code + " " + dbOperator.Description;


                    string msg = string.Format(Translation.Trl.T("Customer {0}\nCard num {1}\nhas a suspended transaction and is alredy in use\non till {2}\nby operator {3}"), customerName, customerCardNumber, tillName, operatorName);

                    // With the permission the operator may override: answering yes returns false
                    // and clears mergeSuspended, answering no returns true. Without it an error is
                    // shown and the customer is refused.
                    if (BL.CheckPermission("GetCustomerLockOnCustomerSuspension", true))
                    {
                        if (BL.MsgQuestion(msg + "\n\n" + QUAVORIX.Translation.Trl.T("If you continue the suspended transaction will not be reloaded.\n\nContinue anyway?"), int.MaxValue))
                        {
                            mergeSuspended = false;
                            return false;
                        }                       
                        return true;
                    }
                    else
                    {
                        BL.MsgError(msg + "\n\n" + QUAVORIX.Translation.Trl.T("Suspend the customer in the other till and retry"), int.MaxValue);
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Identifies a table by GUID and checksum; the source address is stored but the comparer
    /// ignores it.
    /// </summary>
    public class TableReboundKey
    {
        public class EqualityComparer : IEqualityComparer<TableReboundKey>
        {
            public bool Equals(TableReboundKey first, TableReboundKey second)
            {
                // The comparer is nested, so it can read the private fields of both keys.
                return first.TableGUID == second.TableGUID && first.TableCrc == second.TableCrc;

            }
            public int GetHashCode(TableReboundKey key)
            {
                // Hashing only the checksum agrees with Equals, since equal keys always share a
                // checksum; a null key throws here.
                return key.TableCrc.GetHashCode();
            }
        }
        private readonly string TableGUID;
        private readonly long TableCrc;
        private string SourceAddress;
        public TableReboundKey(string guid, long crc, string sourceAddress)
        {
            TableGUID = guid;
            TableCrc = crc;
            SourceAddress = sourceAddress;
        }
    }
    public class TableReboundData
    {
        public int ReboundCount;
        public DateTime LastRebound;

        public TableReboundData()
        {
            // The count starts at 1 and the time is set to the local clock when the instance is
            // created.
            ReboundCount = 1;
            LastRebound = DateTime.Now;
        }

    }

    //here we log who is on other tills
    public class CustomerOnTill //Object with information which customer is on which till 
    {
        public int CustomerId;
        public int TillId;
        public int OperatorId;
        /// <summary>
        /// Only answers with this flag set and the requested customer id count as a conflict in
        /// discardCustomerIfLockOnSuspension.
        /// </summary>
        public bool suspended;

    }
}
