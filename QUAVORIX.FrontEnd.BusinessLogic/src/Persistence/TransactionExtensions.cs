/*
 * Keeps persistence metadata for a Transaction in its custom fields: a guid, a revision, the
 * document type it was first saved as, till ids with issues, and lists of guids deleted by table
 * joins or moves. It also maps a transaction onto ITransactionDocument or ITableDocument objects.
 * The getters and setters all read and write that custom-field store, which is the only state they
 * share. Both conversion methods call SetPersistenceGuidIfMissing before they read the revision,
 * so converting a transaction stamps its guid, and on first assignment its type.
 * CanBeSuspendedOnTable later reads that type back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Persist.Base.Extensions;
using QUAVORIX.Persist.Base.Interfaces;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.FrontEnd.BusinessLogic.Persistence
{
    public static class TransactionExtensions
    {
        /// <summary>
        /// Returns the guid the transaction is stored under. A non-blank forcedGuid overwrites any
        /// existing guid but leaves persistence_type as it is. Otherwise an existing guid is kept,
        /// and only when none exists is a new one generated and stored together with the type name
        /// of T, e.g. "ITableDocument" when called from ToTableDocument.
        /// </summary>
        public static string SetPersistenceGuidIfMissing<T>(this Transaction transaction, string forcedGuid = "") where T : ITransactionDocument
        {
            if (!String.IsNullOrWhiteSpace(forcedGuid))
            {
                transaction.SetCustomField("persistence_guid", forcedGuid);
                return forcedGuid;
            }

            string guid = transaction.GetPersistenceGuid();
            if (String.IsNullOrWhiteSpace(guid))
            {
                guid = Guid.NewGuid().ToString();
                transaction.SetCustomField("persistence_guid", guid);

                // A failure here is only logged; the new guid is already stored and is still
                // returned.
                try
                {
                    string type = typeof(T).Name;
                    transaction.SetCustomField("persistence_type", type);
                }
                catch (Exception ex)
                {
                    PersistTrace.LogException(ex);
                }
            }

            return guid;
        }

        public static string GetPersistenceType(this Transaction transaction)
        {
            return transaction.GetCustomField("persistence_type")?.ToString();
        }

        public static string GetPersistenceGuid(this Transaction transaction)
        {
            return transaction.GetCustomField("persistence_guid")?.ToString();
        }

        public static string GetPersistenceRevision(this Transaction transaction)
        {
            return transaction.GetCustomField("persistence_rev")?.ToString();
        }

        /// <summary>
        /// With guidOnly the revision is never read, so rev comes back empty and the guid alone
        /// decides the result. Otherwise both must be non-blank, e.g. a guid with no revision yet
        /// returns false.
        /// </summary>
        public static bool HasPersistenceMarkers(this Transaction transaction, out string guid, out string rev, bool guidOnly = false)
        {
            rev = string.Empty;
            guid = transaction.GetPersistenceGuid();

            if (guidOnly)
            {
                return !String.IsNullOrWhiteSpace(guid);
            }

            rev = transaction.GetPersistenceRevision();

            return !String.IsNullOrWhiteSpace(guid)
                && !String.IsNullOrWhiteSpace(rev);
        }

        /// <summary>
        /// With onlyIdAndRev only the identity is dropped; the type, issue tills and both
        /// deleted-guid lists stay on the transaction.
        /// </summary>
        public static void RemovePersistenceMarkers(this Transaction transaction, bool onlyIdAndRev = false)
        {
            transaction.DeleteCustomField("persistence_guid");
            transaction.DeleteCustomField("persistence_rev");

            if (!onlyIdAndRev)
            {
                transaction.DeleteCustomField("persistence_issues_tills");
                transaction.DeleteCustomField("persistence_joined_tables_deleted_guids");
                transaction.DeleteCustomField("persistence_moved_tables_deleted_guids");
                transaction.DeleteCustomField("persistence_type");
            }
        }

        public static void SetPersistenceRevision(this Transaction transaction, string revision)
        {
            transaction.SetCustomField("persistence_rev", revision);
        }

        /// <summary>
        /// Returns true only when a non-empty HashSet&lt;int&gt; or other integer collection is
        /// stored and, for a positive currentTillId, that till is in it. A value of any other type
        /// yields tills == null and false.
        /// </summary>
        public static bool HasPersistenceIssuesTills(this Transaction transaction, out HashSet<int> tills, int currentTillId = 0)
        {
            bool shouldWarnThisTill = true;
            tills = null; // to avoid uninitialized out param
            var cFieldValue = transaction.GetCustomField("persistence_issues_tills");
            // When no value is stored, the result is always false and tills stays null.
            if (cFieldValue == null)
                return (tills != null && tills.Count > 0);
            
            // A stored HashSet<int> is used as is; any other int sequence, such as the List<int>
            // written by SetPersistenceIssuesTills, is copied into a new set.
            tills = cFieldValue as HashSet<int> ?? (cFieldValue is IEnumerable<int> ints ? new HashSet<int>(ints) : null);
            // A currentTillId of 0 or less skips the till check, so any non-empty set returns
            // true; e.g. set {3,5} returns false for till 4 and true for till 5.
            if (currentTillId > 0 && tills != null)
            {
                shouldWarnThisTill = tills.Contains(currentTillId);
            }
            return (tills != null && tills.Count > 0) && shouldWarnThisTill;
        }

        /// <summary>
        /// This stores a List&lt;int&gt;, which HasPersistenceIssuesTills reads back as a
        /// HashSet&lt;int&gt;.
        /// </summary>
        public static void SetPersistenceIssuesTills(this Transaction transaction, List<int> tills)
        {
            transaction.SetCustomField("persistence_issues_tills", tills);
        }

        public static void AddPersistenceJoinedTablesDeletedGuid(this Transaction transaction, string deletedGuid)
        {
            transaction.AddPersistenceActionDeletedGuid(deletedGuid, "persistence_joined_tables_deleted_guids");
        }

        public static void AddPersistenceMovedTablesDeletedGuid(this Transaction transaction, string deletedGuid)
        {
            transaction.AddPersistenceActionDeletedGuid(deletedGuid, "persistence_moved_tables_deleted_guids");
        }

        /// <summary>
        /// Shared by the joined and moved variants. Null or empty guids are ignored, a guid already
        /// in the list is not added again, and a stored value that is not a List&lt;string&gt; is
        /// replaced by a new list holding only this guid.
        /// </summary>
        private static void AddPersistenceActionDeletedGuid(this Transaction transaction, string deletedGuid, string customField)
        {
            if (string.IsNullOrEmpty(deletedGuid))
            {
                return;
            }

            var deletedGuids = transaction.GetCustomField(customField);
            if (deletedGuids == null)
            {
                transaction.SetCustomField(customField, new List<string>() { deletedGuid });
            }
            else if (deletedGuids is List<string> deletedGuidsList)
            {
                if (deletedGuidsList.Contains(deletedGuid) == false)
                {
                    // The stored list is changed in place and then written back under the same
                    // field.
                    deletedGuidsList.Add(deletedGuid);
                    transaction.SetCustomField(customField, deletedGuids);
                }
            }
            else
            {
                transaction.SetCustomField(customField, new List<string>() { deletedGuid });
            }
        }

        /// <summary>
        /// Returns null when the field is absent or holds anything other than a List&lt;string&gt;;
        /// the same holds for the moved-tables getter below.
        /// </summary>
        public static List<string> GetPersistenceJoinedTablesDeletedGuids(this Transaction transaction)
        {
            return transaction.GetCustomField("persistence_joined_tables_deleted_guids") as List<string>;
        }
        public static List<string> GetPersistenceMovedTablesDeletedGuids(this Transaction transaction)
        {
            return transaction.GetCustomField("persistence_moved_tables_deleted_guids") as List<string>;
        }

        /// <summary>
        /// Fills p in place and returns the same instance. Id comes from
        /// SetPersistenceGuidIfMissing, so converting an unsaved transaction stamps it with a new
        /// guid and with persistence_type "ITransactionDocument".
        /// </summary>
        public static ITransactionDocument ToTransactionDocument(this Transaction transaction, BLogic bl, ITransactionDocument p, bool serializeTransaction = false)
        {
            p.Id = transaction.SetPersistenceGuidIfMissing<ITransactionDocument>();
            p.Rev = transaction.GetPersistenceRevision();
            p.Total = transaction.Total;
            p.SubItemsCount = transaction.SubItemsCount;
            p.ArticlesCount = transaction.GetTransactionItems<TransArticle>(true).Count;
            p.TransDate = transaction.GetTransDate(bl);
            p.TillId = transaction.TillID;
            p.OperatorId = transaction.OperatorID;
            p.ShopId = bl.DB.Shop.ID;
            p.IsOperatorSuspend = false;
            // OperationDate uses the local clock, not bl.SystemTime.
            p.OperationDate = DateTime.Now;

            // Serialization runs last, so the XML includes the guid and type that were just
            // written to the custom fields.
            if (serializeTransaction)
            {
                p.Transaction = Serializator.SerializeString(transaction);
            }

            return p;
        }

        /// <summary>
        /// Unlike ToTransactionDocument, this first updates the table's lock and last-operation
        /// data. TillId is taken from the current till rather than from the transaction's own
        /// TillID.
        /// </summary>
        public static ITableDocument ToTableDocument(this Transaction transaction, BLogic bl, ITableDocument p, bool serializeTransaction = false)
        {
            // When SetModifiedTimestamp returns true, the table lock is released and the current
            // till, system time and, if someone is logged in, operator are recorded as the last
            // operation. Otherwise only last-operation fields still at 0 or MinValue are filled
            // in.
            if (transaction.SetModifiedTimestamp())
            {
                transaction.Table.Data.LockOperatorID = 0;
                transaction.Table.Data.LockTillID = 0;
                transaction.Table.Data.LockTimestamp = DateTime.MinValue;
                transaction.Table.Data.LastOperationTillID = bl.DB.Till.ID;
                transaction.Table.Data.LastOperationTimestamp = bl.SystemTime;
                if (bl.CurrentOperator != null)
                {
                    transaction.Table.Data.LastOperationOperatorID = bl.CurrentOperator.ID;
                }
            }
            else
            {
                if (transaction.Table.Data.LastOperationTimestamp == DateTime.MinValue)
                {
                    // can happen if a table is not closed but it was opened when the persistence was off
                    transaction.Table.Data.LastOperationTimestamp = bl.SystemTime;
                }
                if (transaction.Table.Data.LastOperationTillID == 0)
                {
                    // can happen if a table is not closed but it was opened when the persistence was off
                    transaction.Table.Data.LastOperationTillID = bl.DB.Till.ID;
                }
                if (transaction.Table.Data.LastOperationOperatorID == 0 && bl.CurrentOperator != null)
                {
                    // can happen if a table is not closed but it was opened when the persistence was off
                    transaction.Table.Data.LastOperationOperatorID = bl.CurrentOperator.ID;
                }
            }

            // The guid is assigned before serialization below, so the serialized transaction
            // carries its guid and, on first save, the ITableDocument type.
            p.Id = transaction.SetPersistenceGuidIfMissing<ITableDocument>();
            p.Rev = transaction.GetPersistenceRevision();
            p.Total = transaction.Total;
            p.SubItemsCount = transaction.SubItemsCount;
            p.ArticlesCount = transaction.GetTransactionItems<TransArticle>(true).Count;
            p.TransDate = transaction.GetTransDate(bl);
            p.TillId = bl.DB.Till.ID;
            p.OperatorId = transaction.OperatorID;
            p.ShopId = bl.DB.Shop.ID;
            p.IsOperatorSuspend = false;
            p.OperationDate = DateTime.Now;
            p.BillNum = transaction.Table.Data.BillNum;
            p.TableId = transaction.Table.Data.TableID;
            p.CreationOperatorId = transaction.Table.Data.CreationOperatorID;
            p.TableOperatorId = transaction.TableOperatorID;
            // Null when the table has no TransTableReservation item.
            p.ReservationDescription = transaction.Table.GetFirstItemOf<TransTableReservation>()?.TemporaryDescription;
            p.JoinedTableIDs = transaction.Table.Data.JoinedTableIDs;
            p.AdditionalTableGroupIDs = transaction.Table.Data.AdditionalTableGroupIDs;
            p.AdditionalOperatorIDs = transaction.Table.Data.AdditionalOperatorIDs;
            p.ConfirmClosing = transaction.Table.Data.ConfirmClosing;
            p.JoinedTablesDeletedGuidList = transaction.GetPersistenceJoinedTablesDeletedGuids();
            p.MovedTablesDeletedGuidList = transaction.GetPersistenceMovedTablesDeletedGuids();
            p.GuestsNum = transaction.Table.Data.GuestsNum;
            if (serializeTransaction)
            {
                p.Transaction = Serializator.SerializeString(transaction);
            }

            return p;
        }

        /// <summary>
        /// Copies relevant properties of the transaction into the data object and, if requested, stores the transaction serialized in XML format.
        /// </summary>
        public static T ToDocument<T>(this Transaction transaction, BLogic bl, T data, bool serializeTransaction = false) where T : ITransactionDocument
        {
            // The check compares the type argument itself, so T must be exactly ITableDocument or
            // ITransactionDocument. A concrete document class passed as T matches neither branch,
            // and default is returned without filling data.
            if (typeof(T) == typeof(ITableDocument))
            {
                return (T)transaction.ToTableDocument(bl, (ITableDocument)data, serializeTransaction);
            }

            if (typeof(T) == typeof(ITransactionDocument))
            {
                return (T)transaction.ToTransactionDocument(bl, data, serializeTransaction);
            }

            return default;
        }

        /// <summary>
        /// True for a transaction that was never stamped with a type, or whose guid was first
        /// created for an ITableDocument. A transaction first stamped as ITransactionDocument
        /// returns false.
        /// </summary>
        public static bool CanBeSuspendedOnTable(this Transaction transaction)
        {
            string type = transaction.GetPersistenceType();
            return String.IsNullOrWhiteSpace(type) || type.Equals(nameof(ITableDocument));
        }
    }
}
