/*
 * Builds a monitor view of a till transaction. The constructor walks the transaction's
 * non-addition articles and splits each article's quantity into per-status buckets, using
 * quantities popped from an ArticleItemHandler. It then turns those buckets into MonitorArticle
 * entries: a bucket is folded into a matching existing entry when the article asks to be joined,
 * and otherwise becomes a new entry. Additions are then placed directly after their parent, and
 * every entry is renumbered from zero. The transaction's status is read as the lowest article
 * status. ChangeStatus and Recall rewrite the statuses of selected articles and stamp
 * LastUpdateTimestamp.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;
using Plugin.InteractiveQSR.SharedClasses.Pyramid;

namespace Plugin.InteractiveQSR.SharedClasses
{
    public class MonitorTransaction
    {
        /// <summary>
        /// Writable because MonitorTransactionComparer.Merge copies a nonzero TransNum into a copy
        /// that still has zero.
        /// </summary>
        public int TransNum;
        public readonly int TillID;
        public string Till;
        public string Operator;
        public readonly DateTime TransactionCreationTimestamp;
        public DateTime BookkeepingDate;
        public int OrderNum;
        public readonly int PricelevelID;
        public readonly int CausalID;
        public string Table;
        public string TableGUID;
        public int TableBillNum;
        public int Hall;
        public string Customer;
        public readonly string Comment;
        /// <summary>
        /// The constructor sets this to NotRegistered or NotPaid from TransNum, and Merge can later
        /// raise it to Paid.
        /// </summary>
        public TillStatus TillStatus;
        public readonly int PagerNum;
        public readonly int? PuckNumber;
        public readonly string PuckID;
        public string PuckPosition;
        public DateTime PagerMessageTime;
        public bool Urgent;
        public bool Parked;
        public bool Deleted;
        /// <summary>
        /// Stamped by ChangeStatus; NeedMerge and Merge treat the later of two values as the newer
        /// copy.
        /// </summary>
        public DateTime LastUpdateTimestamp;
        /// <summary>
        /// Reset to the current time by ChangeStatus whenever the new status is above the lowest
        /// current status of the affected articles.
        /// </summary>
        public DateTime ElapsedTimeOffset;
        /// <summary>
        /// Empty unless the constructor received a seat; ID and StorageFileName carry a seat suffix
        /// only when this is non-empty.
        /// </summary>
        public readonly string SeatNumber = "";
        /// <summary>
        /// Once the constructor finishes, each parent entry is followed directly by its additions,
        /// and each entry's Index equals its position.
        /// </summary>
        public readonly List<MonitorArticle> MonitorArticles = new List<MonitorArticle>();

        private readonly string guid;
        /// <summary>
        /// Example: guid "abc" with seat "2" gives "abc_2", while an empty seat gives just "abc".
        /// </summary>
        public string ID
        {
            get
            {
                if (string.IsNullOrEmpty(SeatNumber))
                    return guid;
                else
                    return guid + "_" + SeatNumber;
            }
        }

        /// <summary>
        /// Leaves guid unset, so ID returns null and MonitorArticles stays empty.
        /// </summary>
        public MonitorTransaction()
        {
        }

        /// <summary>
        /// One bucket holding part of a single article's quantity in one status. Joined marks a
        /// bucket already folded into an existing entry, so the later pass does not add it again.
        /// </summary>
        [DebuggerDisplay("{Status}, \t{Quantity}, \t{Joined}")]
        protected class StatusQuantity
        {
            public MonitorStatus Status;
            public decimal Quantity;
            public bool Joined;

            public StatusQuantity(MonitorStatus status, decimal quantity)
            {
                Status = status;
                Quantity = quantity;
                Joined = false;
            }
        }

        /// <summary>
        /// manageSeats keeps only articles of seatNumber. skipItem is left out unless a delete
        /// operator is recorded on it, and it is also passed to each new MonitorArticle.
        /// keepTransArticleQuantity puts unrecorded quantity into the single recorded status
        /// instead of ToBePrepared.
        /// </summary>
        public MonitorTransaction(BLogic bl, Transaction transaction, TransItem skipItem, ArticleItemHandler articleItemHandler, bool manageSeats, string seatNumber, bool keepTransArticleQuantity)
        {
            // Normalised first so that the seat comparison in the loop and the stored SeatNumber
            // use the same value.
            seatNumber = SafeConvert.ToString(seatNumber);
            guid = transaction.GUID;
            SeatNumber = seatNumber;

            TransNum = transaction.TransNum;
            TillID = transaction.TillID;
            // Passes the transaction's CreationTimestamp as the fallback for SafeConvert.ToDate
            // when reading the IQSR_FIRST_SEND custom field.
            TransactionCreationTimestamp = SafeConvert.ToDate(transaction.GetCustomField("IQSR_FIRST_SEND"), transaction.CreationTimestamp);
            OrderNum = (int)transaction.GetCustomField("IQSR_ORDER_NUM");

            PricelevelID = transaction.Pricelevel?.ID ?? 0;
            CausalID = transaction.TransactionCausal?.Data?.ID ?? 0;
            Table = transaction.Table?.GetDescription(bl);
            TableGUID = transaction.Table?.Data.GUID;
            TableBillNum = transaction.Table?.Data.BillNum ?? 0;
            Hall = transaction.Table?.Hall?.Code ?? 0;
            Customer = transaction.Customer?.Data?.Description;

            Comment = transaction.Comment;
            // A zero TransNum marks a transaction the till has not yet registered.
            TillStatus = transaction.TransNum == 0 ? TillStatus.NotRegistered : TillStatus.NotPaid;

            PagerNum = SafeConvert.ToInt32(transaction.GetCustomField("IQSR_PAGER_NUM"));
            Urgent = SafeConvert.ToBoolean(transaction.GetCustomField("IQSR_URGENT"));

            var puck = transaction.GetFirstItemOf<TransPuck>();
            PuckNumber = puck?.PuckNumber;
            PuckID = puck?.PuckID;

            // Counter for new entries only; the final pass renumbers everything.
            int index = 0;
            // Additions are skipped here; they reach the list through their parent's
            // MonitorArticle or through the join step.
            foreach (TransArticle art in transaction.GetTransactionItems<TransArticle>(true).Where(i => !i.IsAddition))
            {
                if (manageSeats && art.SeatNumber != seatNumber)
                    continue;
                if (skipItem != null && skipItem.Equals(art) && art.DeleteOperatorID == 0)
                    continue;
                if (art.Discarded)
                    continue;
                // Counted articles with no positive quantity produce no entry.
                if (art.GetIsCountedArticle(bl) && art.GetQuantity(bl) <= 0)
                    continue;

                List<StatusQuantity> statusQuantities = new List<StatusQuantity>();
                if (articleItemHandler is not null)
                {
                    // Pops the recorded per-status entries for this ItemID, passing the article
                    // quantity.
                    List<ArticleItemHandler.ArticleInfo> articleItems = articleItemHandler.PopByItemID(art.ItemID, art.GetQuantity(bl));
                    decimal articleCookedQuantity = articleItems.Sum(x => x.Quantity);
                    int articleCookedId = SafeConvert.ToInt32(art.GetCustomField("iqsr_item_id"));
                    // If those fall short and the iqsr_item_id custom field names a different id,
                    // the shortfall is popped from that id. For example, quantity 3 with 1 found
                    // under ItemID asks for 2 under the other id.
                    if (art.GetQuantity(bl) > articleCookedQuantity && art.ItemID != articleCookedId)
                    {
                        articleItems.AddRange(articleItemHandler.PopByItemID(articleCookedId, art.GetQuantity(bl) - articleCookedQuantity));
                    }
                    // Merges the popped entries into one bucket per status; for example, Cooking 1
                    // and Cooking 2 become Cooking 3.
                    foreach (ArticleItemHandler.ArticleInfo articleItem in articleItems)
                    {
                        StatusQuantity statusQuantityItem = statusQuantities.FirstOrDefault(x => x.Status == articleItem.Status);
                        if (statusQuantityItem is null)
                        {
                            statusQuantityItem = new StatusQuantity(articleItem.Status, 0);
                            statusQuantities.Add(statusQuantityItem);
                        }
                        statusQuantityItem.Quantity += articleItem.Quantity;
                    }
                }
                // Quantity that no popped entry accounts for; for example, quantity 3 with Cooking
                // 1 recorded leaves 2.
                decimal remainingQuantity = art.GetSafeQuantity(bl) - statusQuantities.Sum(x => x.Quantity);
                if (remainingQuantity > 0)
                {
                    // With keepTransArticleQuantity and exactly one bucket, those 2 go into that
                    // bucket (Cooking 3); otherwise they go to ToBePrepared. A zero or negative
                    // remainder adds nothing.
                    if (keepTransArticleQuantity && statusQuantities.Count == 1)
                    {
                        statusQuantities[0].Quantity += remainingQuantity;
                    }
                    else if (statusQuantities.FirstOrDefault(x => x.Status == MonitorStatus.ToBePrepared) is StatusQuantity toBePrepared)
                    {
                        // Added to the recorded ToBePrepared entry, so a joined line is not added
                        // twice to the same article.
                        toBePrepared.Quantity += remainingQuantity;
                    }
                    else
                    {
                        statusQuantities.Add(new StatusQuantity(MonitorStatus.ToBePrepared, remainingQuantity));
                    }
                }
                // Joined articles fold into an existing entry with the same article, status and
                // void flag. UOM, menu and course order are compared only when the article has
                // them.
                if (SafeConvert.ToBoolean(art.GetCustomField("iqsr_join_articles")))
                {
                    foreach (StatusQuantity statusQuantity in statusQuantities)
                    {
                        MonitorArticle monitorArticle = MonitorArticles.Find(m => 
                            m.ArticleID == art.Data.ID 
                            && (art.UOM is null || m.UomID == art.UOM.ID)
                            && (art.OwnerMenu is null || m.MenuID == art.OwnerMenu.ID)
                            && (art.Course is null || m.Course.CourseOrder == art.Course.CourseOrder)
                            && m.Status == statusQuantity.Status 
                            && m.IsVoided == art.Deleted);

                        if (monitorArticle is not null)
                        {
                            // Joining adds only the quantity of this status.
                            monitorArticle.ItemIDs.Add(art.ItemID, statusQuantity.Quantity);
                            monitorArticle.Quantity += statusQuantity.Quantity;
                            // Each addition merges into the entry's matching addition by article,
                            // UOM and status, or is appended with the entry's status.
                            foreach (TransArticle additionToJoin in art.GetAdditions())
                            {
                                MonitorArticle monitorArticleAdditionToJoin = monitorArticle.Additions.FirstOrDefault(m => 
                                    m.ArticleID == additionToJoin.Data.ID 
                                    && (additionToJoin.UOM is null || m.UomID == additionToJoin.UOM.ID)
                                    && m.Status == statusQuantity.Status);
                                
                                if (monitorArticleAdditionToJoin is not null)
                                {
                                    monitorArticleAdditionToJoin.ItemIDs.Add(additionToJoin.ItemID, additionToJoin.GetSafeQuantity(bl));
                                    monitorArticleAdditionToJoin.Quantity += additionToJoin.GetSafeQuantity(bl);
                                }
                                else
                                {
                                    monitorArticle.Additions = monitorArticle.Additions.Append(new MonitorArticle(bl, additionToJoin, null) { Status = monitorArticle.Status}).ToArray();
                                }
                            }
                            // The article's comments are sorted and then appended to the joined
                            // entry's comments.
                            List<TransArticleComment> commentsList = art.GetTransactionItems<TransArticleComment>(true);
                            commentsList.Sort(MonitorArticle.SortComments());
                            foreach (TransArticleComment comment in commentsList)
                            {
                                monitorArticle.Comments.Add(comment.GetDescription(bl));
                            }
                            // Marks the bucket so that the pass below creates no separate entry
                            // for it.
                            statusQuantity.Joined = true;
                        }
                    }
                }

                // Remaining buckets with a positive quantity become entries in ascending status
                // order. If an entry already holds this ItemID with the same status and void flag,
                // that entry is increased instead.
                foreach(StatusQuantity statusQuantityItem in statusQuantities.Where(x => !x.Joined).Where(x => x.Quantity > 0).OrderBy(x => x.Status).ToList())
                {
                    MonitorArticle monitorArticle = MonitorArticles.FirstOrDefault(x => x.ItemIDs.ContainsKey(art.ItemID) && x.IsVoided == art.Deleted && x.Status == statusQuantityItem.Status);
                    if (monitorArticle is null)
                    {
                        // Status, quantity and void flag come from the bucket, and the new entry's
                        // additions take the same status.
                        monitorArticle = new MonitorArticle(bl, art, skipItem) { Index = ++index };
                        monitorArticle.Status = statusQuantityItem.Status;
                        monitorArticle.ItemIDs[art.ItemID] = statusQuantityItem.Quantity;
                        monitorArticle.Quantity = statusQuantityItem.Quantity;
                        monitorArticle.IsVoided = art.Deleted;
                        foreach (var monitorMontitorAdditionArticle in monitorArticle.Additions)
                        {
                            monitorMontitorAdditionArticle.Status = monitorArticle.Status;
                        }
                        MonitorArticles.Add(monitorArticle);
                    }
                    else
                    {
                        monitorArticle.ItemIDs[art.ItemID] += statusQuantityItem.Quantity;
                        monitorArticle.Quantity += statusQuantityItem.Quantity;
                    }
                }
            }
            // Walks backwards so that inserting a parent's additions after it never shifts entries
            // still to be visited, and inserted additions are never revisited. For example,
            // [A(a1,a2), B] becomes [A, a1, a2, B].
            for (var i = MonitorArticles.Count - 1; i >= 0; i--)
            {
                MonitorArticle monitorArticle = MonitorArticles[i];
                if (monitorArticle.Additions.Any())
                    MonitorArticles.InsertRange(i + 1, monitorArticle.Additions);
            }
            // Renumbers every entry from zero by position; MonitorTransactionComparer pairs
            // articles across copies by this Index together with ArticleID.
            index = 0;
            foreach (MonitorArticle monitorArticle in MonitorArticles)
                monitorArticle.Index = index++;
        }

        /// <summary>
        /// Lowest status over all entries, voided ones included; null when there are none.
        /// </summary>
        public MonitorStatus? Status()
        {
            return MonitorArticleStatus(MonitorArticles);
        }
        public MonitorStatus? ProductionCentersStatus(List<int> productionCenterIDs)
        {
            // A null id list selects articles of every production center; voided articles are
            // always excluded.
            List<MonitorArticle> productionCenterArticles = MonitorArticles.Where(article => (productionCenterIDs == null || productionCenterIDs.Intersect(article.ProductionCenterIDs).Any()))
                .Where(article => !article.IsVoided).ToList();
            
            return MonitorArticleStatus(productionCenterArticles);
        }

        /// <summary>
        /// The lowest value wins, so a single article still to be prepared keeps the whole group at
        /// that status.
        /// </summary>
        public MonitorStatus? MonitorArticleStatus(List<MonitorArticle> monitorArticles)
        {
            if (monitorArticles != null && monitorArticles.Count() == 0)
                return null;
            return monitorArticles.Select(x => x.Status).Min();
        }

        public void ChangeStatus(MonitorStatus newStatus, List<MonitorArticle> monitorArticles)
        {
            MonitorStatus? status = MonitorArticleStatus(monitorArticles);
            if (status.HasValue)
            {
                // Compared against the lowest current status, so ElapsedTimeOffset resets only
                // when moving to a higher status.
                if (newStatus > status.Value)
                {
                    ElapsedTimeOffset = DateTime.Now;
                }
            }
            foreach (var monitorArticle in monitorArticles)
            {
                // Articles already at newStatus, or at or past Cooked when Cooked is requested,
                // keep their status and are flagged as unchanged in this session.
                if (monitorArticle.Status == newStatus || monitorArticle.Status >= MonitorStatus.Cooked && newStatus == MonitorStatus.Cooked)
                {
                    monitorArticle.ChangedStatusInThisSession = false;
                    continue;
                }

                monitorArticle.Status = newStatus;
                monitorArticle.LastStatusChangeTimestamp = DateTime.Now;
                monitorArticle.ChangedStatusInThisSession = true;
                // True only when this call set the status to Delivered.
                monitorArticle.DeliveredInThisSession = monitorArticle.Status == MonitorStatus.Delivered;
                // The additions of a changed article follow it without their own checks.
                if (monitorArticle.Additions is not null)
                {
                    foreach (var monitorAdditionArticle in monitorArticle.Additions)
                    {
                        monitorAdditionArticle.Status = newStatus;
                        monitorAdditionArticle.LastStatusChangeTimestamp = DateTime.Now;
                        monitorAdditionArticle.ChangedStatusInThisSession = true;
                        monitorAdditionArticle.DeliveredInThisSession = monitorAdditionArticle.Status == MonitorStatus.Delivered;
                    }
                }
            }
            // Stamped even when no article changed.
            LastUpdateTimestamp = DateTime.Now;
        }

        public void Recall(List<MonitorArticle> monitorArticles)
        {
            // Uses the highest status among the articles. ToBePrepared, Cooking or Cooked send all
            // of them back to ToBePrepared, Delivered sends them back to Prepared, and any other
            // status leaves them unchanged.
            MonitorStatus? status = monitorArticles.Select(x => x.Status).Max();
            if (status.HasValue)
            {
                switch (status.Value)
                {
                    case MonitorStatus.ToBePrepared:
                    case MonitorStatus.Cooking:
                    case MonitorStatus.Cooked:
                        ChangeStatus(MonitorStatus.ToBePrepared, monitorArticles);
                        break;
                    case MonitorStatus.Delivered:
                        ChangeStatus(MonitorStatus.Prepared, monitorArticles);
                        break;
                }
            }
        }

        public string StorageFileName
        {
            get
            {
                // For example, ID "abc_2" gives "MntTrn#abc_2.xml", so seats of the same
                // transaction get separate names.
                return "MntTrn#" + ID + ".xml";
            }
        }

        public void LogTransaction(string action)
        {
            // Status() logs as null when there are no entries.
            QUAVORIX.Core.Debug.Trace.Trc(string.Format("IQSR - {0}: transaction ID='{1}' order num='{2}' till status='{3}' monitor status='{4}' parked='{5}' deleted='{6}'",
                        action,
                        ID,
                        OrderNum,
                        TillStatus,
                        Status(), Parked, Deleted));
        }
    }
}
