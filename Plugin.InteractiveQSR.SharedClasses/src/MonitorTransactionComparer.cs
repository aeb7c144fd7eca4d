/*
 * Reconciles two MonitorTransaction instances by moving the first forward wherever the second is
 * further along. NeedMerge reports whether such a difference exists, and Merge applies it. Both
 * only ever raise values in the first instance and never modify the second, so merging does not
 * undo progress. Articles are paired by Index and ArticleID, which relies on the renumbering done
 * when a MonitorTransaction is built.
 */
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.InteractiveQSR.SharedClasses
{
    public class MonitorTransactionComparer : IMonitorTransactionComparer
    {
        public virtual bool NeedMerge(MonitorTransaction monitorTransaction, MonitorTransaction otherMonitorTransaction)
        {
            // A null on either side means there is nothing to merge.
            if (otherMonitorTransaction is null || monitorTransaction is null)
                return false;
            // A merge is needed whenever the other copy is further along in any field that Merge moves forward.
            if ((monitorTransaction.TillStatus != TillStatus.Paid && otherMonitorTransaction.TillStatus == TillStatus.Paid)
                || otherMonitorTransaction.LastUpdateTimestamp > monitorTransaction.LastUpdateTimestamp
                || (otherMonitorTransaction.TransNum != 0 && monitorTransaction.TransNum == 0)
                || otherMonitorTransaction.MonitorArticles.Any(o => monitorTransaction.MonitorArticles.Any(x => x.Index == o.Index && x.ArticleID == o.ArticleID && o.Status > x.Status)))
            {
                return true;
            }
            return false;
        }

        public virtual void Merge(MonitorTransaction monitorTransaction, MonitorTransaction otherMonitorTransaction)
        {
            if (otherMonitorTransaction is null || monitorTransaction is null)
                return;
            // Each field is handled on its own, so one call can take a later timestamp and a Paid
            // status together.
            if (otherMonitorTransaction.LastUpdateTimestamp > monitorTransaction.LastUpdateTimestamp)
            {
                Trace.Trc("IQSR - merge transaction '{0}' LastUpdateTimestamp set '{1}' instead of {2}", monitorTransaction.ID, otherMonitorTransaction.LastUpdateTimestamp, monitorTransaction.LastUpdateTimestamp);
                monitorTransaction.LastUpdateTimestamp = otherMonitorTransaction.LastUpdateTimestamp;
            }
            if (otherMonitorTransaction.TillStatus == TillStatus.Paid && monitorTransaction.TillStatus != TillStatus.Paid)
            {
                Trace.Trc("IQSR - merge transaction '{0}' TillStatus set '{1}' instead of {2}", monitorTransaction.ID, otherMonitorTransaction.TillStatus, monitorTransaction.TillStatus);
                monitorTransaction.TillStatus = otherMonitorTransaction.TillStatus;
            }
            // A TransNum is taken only when this copy has none; an existing one is never
            // overwritten.
            if (otherMonitorTransaction.TransNum != 0 && monitorTransaction.TransNum == 0)
            {
                Trace.Trc("IQSR - merge transaction '{0}' TransNum '{1}' instead of {2}", monitorTransaction.ID, otherMonitorTransaction.TransNum, monitorTransaction.TransNum);
                monitorTransaction.TransNum = otherMonitorTransaction.TransNum;
            }
            foreach (MonitorArticle trgArticle in otherMonitorTransaction.MonitorArticles)
            {
                // SingleOrDefault expects at most one entry per Index and ArticleID. Articles of
                // the other copy with no partner are ignored, so entries are never added or
                // removed.
                MonitorArticle mAr = monitorTransaction.MonitorArticles.SingleOrDefault(x => x.Index == trgArticle.Index && x.ArticleID == trgArticle.ArticleID);
                // Only the status is copied, and only upward.
                if (mAr is not null && trgArticle.Status > mAr.Status)
                {
                    Trace.Trc("IQSR - merge transaction '{0}' article status set '{1}' instead of {2} for {3}", monitorTransaction.ID, trgArticle.Status, mAr.Status, mAr.GetDescription(false, false));
                    mAr.Status = trgArticle.Status;
                }
            }
        }
    }
}
