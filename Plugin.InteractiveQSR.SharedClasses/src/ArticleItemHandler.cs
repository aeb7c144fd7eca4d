/*
 * Builds a pool of per-item quantities from monitor transactions and hands out parts of it by item
 * ID. LoadArticleCollection fetches each transaction by GUID, skips missing or deleted ones, and
 * flattens their articles into ArticleItemInfoes. PopByItemID then takes quantity from that pool.
 * Both methods lock the same object, so a reload cannot replace the list while a pop is running.
 * LoadArticleCollection must run first, because PopByItemID reads ArticleItemInfoes without a null
 * check.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Utilities;

namespace Plugin.InteractiveQSR.SharedClasses
{
    public class ArticleItemHandler
    {
        public List<ArticleInfo> ArticleItemInfoes;

        /// <summary>
        /// Lock shared by the load and the pop, so the list and its quantities change under one
        /// lock at a time.
        /// </summary>
        private object _syncObj = new object();

        public ArticleItemHandler()
        {
        }

        public void LoadArticleCollection(SyncManager syncManager, List<string> guids)
        {
            lock (_syncObj)
            {
                List<MonitorTransaction> transactions = new List<MonitorTransaction>();

                foreach (var guid in guids)
                {
                    var mt = syncManager.GetMonitorTransaction(guid);
                    if (mt != null && !mt.Deleted)
                    {
                        transactions.Add(mt);
                    }
                }

                // Each MonitorArticle gives one ArticleInfo per ItemIDs entry, using the key as
                // item ID and the value as quantity, with a description that has no unit or menu
                // suffix. For example, ItemIDs {5: 2, 7: 1} gives two entries.
                this.ArticleItemInfoes = transactions.SelectMany(t => t.MonitorArticles)
                                                     .SelectMany(x => x.ItemIDs.Select(y => new ArticleInfo(x.ArticleID, x.GetDescription(false, false), x.Status, y.Key, y.Value)))
                                                     .ToList();
            }
        }

        /// <summary>
        /// Walks the pool entries for itemID in list order and takes from each the smaller of its
        /// quantity and what is still requested. For example, with entries of 2 and 3 and a request
        /// of 4, it returns 2 and 2, leaving 0 and 1. It returns less than requested when the pool
        /// runs short, and an empty list when quantity is zero or negative.
        /// </summary>
        public List<ArticleInfo> PopByItemID(int itemID, decimal quantity)
        {
            lock (_syncObj)
            {
                var itemInfoes = new List<ArticleInfo>();
                var selectedItemInfoes = this.ArticleItemInfoes.Where(x => x.ItemID == itemID).ToList();
                int i = 0;

                while (i < selectedItemInfoes.Count && quantity > 0)
                {
                    decimal qty = Math.Min(selectedItemInfoes[i].Quantity, quantity);
                    // The returned entries are new objects holding the taken amount, so callers do
                    // not hold references into the pool.
                    itemInfoes.Add(new ArticleInfo(selectedItemInfoes[i].ArticleID, selectedItemInfoes[i].Description, selectedItemInfoes[i].Status, selectedItemInfoes[i].ItemID, qty));
                    // selectedItemInfoes holds the same objects as ArticleItemInfoes, so this
                    // subtraction uses up quantity in the pool itself and later calls cannot hand
                    // it out again.
                    selectedItemInfoes[i].Quantity -= qty;
                    quantity -= qty;
                    i++;
                }

                return itemInfoes;
            }
        }

        [DebuggerDisplay("{ItemID}, {Description}, {ArticleID}, {Status}, {Quantity}")]
        public class ArticleInfo
        {
            public int ArticleID;
            public string Description;
            public MonitorStatus Status;
            public int ItemID;
            public decimal Quantity;

            public ArticleInfo()
            {
            }

            public ArticleInfo(int articleID, string description, MonitorStatus status, int itemID, decimal quantity)
            {
                this.ArticleID = articleID;
                this.Description = description;
                this.Status = status;
                this.ItemID = itemID;
                this.Quantity = quantity;
            }

            /// <summary>
            /// Builds the copy from this instance's fields.
            /// </summary>
            public ArticleInfo Copy(ArticleInfo item)
            {
                return new ArticleInfo(this.ArticleID, this.Description, this.Status, this.ItemID, this.Quantity);
            }
        }
    }
}
