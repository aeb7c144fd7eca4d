/*
 * Snapshot of a transaction article for monitor display, built from a TransArticle through BLogic.
 * It copies the ID, description, unit, menu, quantity, production centers, course, sort numbers
 * and comments, and builds its additions recursively. Identity rests on ItemIDs:
 * EqualsIgnoreStatus compares ItemIDs, Equals also compares Status, and GetHashCode mixes both.
 * Clone copies members but gives the clone its own ItemIDs dictionary, so Additions, Comments,
 * ProductionCenterIDs and Course stay shared with the original. Static methods supply comparers
 * for the four sort groups and for comments.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;

using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;

namespace Plugin.InteractiveQSR.SharedClasses
{
    [DebuggerDisplay("{Index},  {Status}, \t{articleDesc}, \t{Quantity}, \t{itemsIds}")]
    public class MonitorArticle : IComparable<MonitorArticle>, ICloneable
    {
        public MonitorStatus Status;

        public readonly int ArticleID;
        private readonly string articleDesc;

        public readonly bool IsAddition;
        public readonly bool IsAutomaticAddition;

        public readonly bool IsCountedArticle;

        public readonly int UomID;
        private readonly string uomDesc;
        
        public readonly long MenuID;
        private readonly string menuDesc;

        public decimal Quantity;
        public readonly string Pricelevel;
        public readonly int SortNumber_GrpA;
        public readonly int SortNumber_GrpB;
        public readonly int SortNumber_GrpC;
        public readonly int SortNumber_GrpD;


        public int Index;

        public readonly DateTime SellingTimestamp;
        public DateTime LastStatusChangeTimestamp;
        public bool ChangedStatusInThisSession;
        public bool DeliveredInThisSession;


        /// <summary>
        /// Maps transaction item ID to quantity. The constructor adds one entry, and
        /// ArticleItemHandler turns each entry into a pool entry.
        /// </summary>
        public Dictionary<int, decimal> ItemIDs = new Dictionary<int, decimal>();

        /// <summary>
        /// Used by DebuggerDisplay. Entries are sorted by key, so {7: 1, 5: 2} shows as "5 - 2,7 -
        /// 1".
        /// </summary>
        protected string itemsIds
        {
            get
            {
                return string.Join(",", this.ItemIDs?.OrderBy(kvp => kvp.Key).Select(kvp => string.Format("{0} - {1}", kvp.Key, kvp.Value)));
            }
        }

        public MonitorArticle[] Additions;

        public List<int> ProductionCenterIDs = new List<int>();

        public MonitorCourse Course;

        public readonly List<string> Comments = new List<string>();

        public bool IsVoided;

        public MonitorArticle()
        {
        }

        /// <summary>
        /// A comment equal to skipItem is left out of Comments. Additions are built with no
        /// skipItem.
        /// </summary>
        public MonitorArticle(BLogic bl, TransArticle article, TransItem skipItem)
        {
            this.ItemIDs.Add(article.ItemID, article.GetSafeQuantity(bl));
            this.ArticleID = article.Data.ID;
            this.articleDesc = article.GetDescription(bl);
            this.IsAddition = article.Data.IsAddition;
            this.IsAutomaticAddition = article.Data.IsAutomaticAddition;

            // Only non-addition articles collect additions, and every child built here is an
            // addition. Recursion therefore stops after one level, and Additions stays null on an
            // addition.
            if (!this.IsAddition)
            {
                this.Additions = article.GetTransactionItems<TransArticle>(true, null).OfType<TransArticle>().Where(i => i.Data.IsAddition).Select(i => new MonitorArticle(bl, i, null)).ToArray();
            }

            // Without a unit, UomID stays 0 and uomDesc stays null, so GetDescription adds no unit
            // suffix.
            if (article.UOM != null)
            {
                this.UomID = article.UOM.ID;
                this.uomDesc = article.UOM.Description;
            }

            // Outside a menu, MenuID stays 0 and no menu suffix is added.
            if (article.BelongsToMenu && article.OwnerMenu != null)
            {
                this.MenuID = article.OwnerMenu.ID;
                this.menuDesc = article.OwnerMenu.GetDescription(bl);
            }

            this.Quantity = article.GetSafeQuantity(bl);
            this.IsCountedArticle = article.GetIsCountedArticle(bl);

            this.ProductionCenterIDs = article.ProductionCenters.Select(p => p.ID).ToList();

            if (article.Course != null)
            {
                this.Course = new MonitorCourse(article.Course);
                this.Course.Called = article.GetCourseCalled(bl);

                // For a course with a nonzero ID that is not printed immediately, the called time
                // comes from the course caller: its production center analyzed time, else its
                // modification time, else null when there is no caller. Otherwise an already
                // called course uses the article's creation time.
                if (article.Course.ID != 0 && !article.Course.ImmediatePrint)
                {
                    this.Course.CalledTimestamp = article.GetCourseCaller(bl)?.ProdCenterAnalyzedTimestamp ?? article.GetCourseCaller(bl)?.ModificationTimestamp;
                }
                else if (this.Course.Called)
                {
                    this.Course.CalledTimestamp = article.CreationTimestamp;
                }

            }

            this.Pricelevel = SafeConvert.ToString(article.GetCustomField("iqsr_pricelevel"));

            // Each sort number is read from a custom field and used only by the matching group
            // comparer.
            this.SortNumber_GrpA = SafeConvert.ToInt32(article.GetCustomField("iqsr_sort_num_grpA"));
            this.SortNumber_GrpB = SafeConvert.ToInt32(article.GetCustomField("iqsr_sort_num_grpB"));
            this.SortNumber_GrpC = SafeConvert.ToInt32(article.GetCustomField("iqsr_sort_num_grpC"));
            this.SortNumber_GrpD = SafeConvert.ToInt32(article.GetCustomField("iqsr_sort_num_grpD"));

            this.SellingTimestamp = article.CreationTimestamp;


            // Comments are ordered by iqsr_sort_num and then by creation time. Only those with
            // DeleteOperatorID 0 are kept.
            List<TransArticleComment> comments = article.GetTransactionItems<TransArticleComment>(true, null);
            comments.Sort(SortComments());

            foreach (TransArticleComment comment in comments)
            {
                if (comment.DeleteOperatorID == 0)
                {
                    if (skipItem == null || !skipItem.Equals(comment))
                    {
                        this.Comments.Add(comment.GetDescription(bl));
                    }
                }
            }
        }

        /// <summary>
        /// With unit "0.5l" and menu "Menu 1" and both flags set, "Cola" becomes "Cola (0.5l) (Menu
        /// 1)". An empty or null part is skipped.
        /// </summary>
        public string GetDescription(bool showUomDesc, bool showMenuDesc)
        {
            string desc = this.articleDesc;

            if (showUomDesc && !string.IsNullOrEmpty(this.uomDesc))
            {
                desc += " (" + this.uomDesc + ")";
            }

            if (showMenuDesc && !string.IsNullOrEmpty(this.menuDesc))
            {
                desc += " (" + this.menuDesc + ")";
            }

            return desc;
        }

        /// <summary>
        /// Orders by ArticleID alone, without regard to the ItemIDs and Status that Equals uses.
        /// </summary>
        public int CompareTo(MonitorArticle other)
        {
            return this.ArticleID.CompareTo(other.ArticleID);
        }

        public static IComparer<MonitorArticle> SortByGroupA()
        {
            return new SortByGroupAHelper();
        }
        public static IComparer<MonitorArticle> SortByGroupB()
        {
            return new SortByGroupBHelper();
        }
        public static IComparer<MonitorArticle> SortByGroupC()
        {
            return new SortByGroupCHelper();
        }
        public static IComparer<MonitorArticle> SortByGroupD()
        {
            return new SortByGroupDHelper();
        }
        public static IComparer<TransArticleComment> SortComments()
        {
            return new SortCommentsHelper();
        }

        public override bool Equals(object other)
        {
            var otherArticle = other as MonitorArticle;

            if (otherArticle == null)
            {
                return false;
            }

            return this.EqualsIgnoreStatus(otherArticle) && this.Status == otherArticle.Status;
        }

        public bool EqualsIgnoreStatus(MonitorArticle other)
        {
            if (other == null)
            {
                return false;
            }

            // Compares the two dictionaries entry by entry in enumeration order, matching both
            // item IDs and quantities.
            return this.ItemIDs.SequenceEqual(other.ItemIDs);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = this.Status.GetHashCode();

                if (this.ItemIDs != null)
                {
                    foreach (var kvp in this.ItemIDs)
                    {
                        // XOR makes the result independent of entry order. The 397 factor keeps
                        // key and quantity from cancelling in simple cases.
                        hash ^= (kvp.Key.GetHashCode() * 397) + kvp.Value.GetHashCode();
                    }
                }

                return hash;
            }
        }

        /// <summary>
        /// Runs the action on the clone before returning it, so a caller can adjust fields such as
        /// Quantity in one step.
        /// </summary>
        public object Clone(Action<MonitorArticle> a)
        {
            var clone = Clone() as MonitorArticle;
            a.Invoke(clone);
            return clone;
        }

        public object Clone()
        {
            var clone = MemberwiseClone() as MonitorArticle;
            // A new dictionary means quantity changes on the clone do not affect the original.
            // Other reference fields stay shared.
            clone.ItemIDs = new Dictionary<int, decimal>();

            foreach (var kvp in this.ItemIDs)
            {
                clone.ItemIDs[kvp.Key] = kvp.Value;
            }

            return clone;
        }

        private class SortByGroupAHelper : IComparer<MonitorArticle>
        {
            public int Compare(MonitorArticle a, MonitorArticle b)
            {
                return a.SortNumber_GrpA.CompareTo(b.SortNumber_GrpA);
            }
        }
        private class SortByGroupBHelper : IComparer<MonitorArticle>
        {
            public int Compare(MonitorArticle a, MonitorArticle b)
            {
                return a.SortNumber_GrpB.CompareTo(b.SortNumber_GrpB);
            }
        }
        private class SortByGroupCHelper : IComparer<MonitorArticle>
        {
            public int Compare(MonitorArticle a, MonitorArticle b)
            {
                return a.SortNumber_GrpC.CompareTo(b.SortNumber_GrpC);
            }
        }
        private class SortByGroupDHelper : IComparer<MonitorArticle>
        {
            public int Compare(MonitorArticle a, MonitorArticle b)
            {
                return a.SortNumber_GrpD.CompareTo(b.SortNumber_GrpD);
            }
        }
        private class SortCommentsHelper : IComparer<TransArticleComment>
        {
            public int Compare(TransArticleComment a, TransArticleComment b)
            {
                // A null on either side is treated as equal.
                if (a == null || b == null)
                {
                    return 0;
                }

                int aSortNum = SafeConvert.ToInt32(a.Data["iqsr_sort_num"]);
                int bSortNum = SafeConvert.ToInt32(b.Data["iqsr_sort_num"]);

                // Equal sort numbers fall back to creation time. So sort numbers 1 and 1 put the
                // earlier comment first, and 2 against 1 puts the 1 first.
                if (aSortNum == bSortNum)
                {
                    return a.CreationTimestamp.CompareTo(b.CreationTimestamp);
                }

                return aSortNum.CompareTo(bSortNum);
            }
        }
    }
}
