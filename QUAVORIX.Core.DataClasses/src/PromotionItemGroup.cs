/*
 * Decides whether an article or a menu belongs to a promotion group. Each check tests the
 * ValidItems list first, where an empty list accepts everything, and then rejects the candidate if
 * ExcludedItems matches. The private overloads scan one list and stop at the first entry that
 * matches, reporting its index and factor, plus its weight flag for articles. GetACopy copies both
 * lists item by item.
 */
using System.Collections.Generic;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [SerializationMap("PromotionItemGroup-de76416a-b9c2-49b1-a102-a32a8790e7fe")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.PromotionItemGroup")]
    public class PromotionItemGroup
    {
        public int ID;
        public string Code;
        public bool GroupNoItemMix;
        public int FromQuantity;
        public int ToQuantity;
        public decimal? MinGroupAmount;
        public List<PromotionItem> ValidItems = new List<PromotionItem>();
        public List<PromotionItem> ExcludedItems = new List<PromotionItem>();

        /// <summary>
        /// The outputs start at factor 1, index 0 and no weight, which is what an empty ValidItems
        /// list leaves them at. A match in ExcludedItems overwrites them with that entry's values
        /// while the result becomes false.
        /// </summary>
        public bool ContainsArticle(DbArticle article, int uomID, out decimal itemFactor, out int itemIndex, out bool useWeight)
        {
            itemFactor = 1;
            useWeight = false;
            itemIndex = 0;
            bool valid = ValidItems.Count == 0 || ContainsArticle(ValidItems, article, uomID, ref itemFactor, ref itemIndex, ref useWeight);
            if(valid && ExcludedItems.Count > 0)
            {
                valid = !ContainsArticle(ExcludedItems, article, uomID,ref itemFactor, ref itemIndex, ref useWeight);
            }
            return valid;
        }
        /// <summary>
        /// Entries with a non-zero MenuID are skipped, and UomUnitID 0 means any unit. An entry
        /// matches first by ArticleID, then, when GroupID is non-zero, by the article's group of
        /// that family, and otherwise by the complex filter. E.g. GroupID 7 with Group B matches an
        /// article whose GroupBID is 7.
        /// </summary>
        private bool ContainsArticle(List<PromotionItem> items, DbArticle article, int uomID, ref decimal itemFactor, ref int itemIndex, ref bool useWeight)
        {
            bool ret = false;            
            for (int i = 0; i<items.Count && !ret; i++)
            {
                PromotionItem item = items[i];            
                if (item.MenuID == 0 &&
                    (item.UomUnitID == 0 || item.UomUnitID == uomID))
                {

                    if (item.ArticleID == article.ID)
                    {
                        ret = true;
                        itemIndex = i;
                        itemFactor = item.ItemFactor;
                        useWeight = item.UseWeight;
                    }
                    else
                    {
                        if (item.GroupID != 0)
                        {
                            if ((item.Group == GroupFamily.A && item.GroupID == article.GroupAID) ||
                            (item.Group == GroupFamily.B && item.GroupID == article.GroupBID) ||
                            (item.Group == GroupFamily.C && item.GroupID == article.GroupCID) ||
                            (item.Group == GroupFamily.D && item.GroupID == article.GroupDID))
                            {
                                ret = true;
                                itemIndex = i;
                                itemFactor = item.ItemFactor;
                                useWeight = item.UseWeight;
                            }
                        }
                        else
                        {
                            if (item.ItemComplexFilter != null && article.CheckComplexFilter(item.ItemComplexFilter))
                            {
                                ret = true;
                                itemIndex = i;
                                itemFactor = item.ItemFactor;
                                useWeight = item.UseWeight;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Works like ContainsArticle but for menus, with no unit check and no weight output; the
        /// outputs start at factor 1 and index 0.
        /// </summary>
        public bool ContainsMenu(DbMenu menu, out decimal itemFactor, out int itemIndex)
        {
            itemFactor = 1;
            itemIndex = 0;
            bool valid;
            if(ValidItems.Count == 0)
            {
                valid = true;
            }
            else
            {
                valid = ContainsMenu(ValidItems, menu, ref itemFactor, ref itemIndex);
            }
            if(valid && ExcludedItems.Count > 0)
            {
                valid = !ContainsMenu(ExcludedItems, menu, ref itemFactor, ref itemIndex);
            }
            return valid;
        }

        /// <summary>
        /// Only entries with ArticleID 0 are considered. The order of tests is the menu ID, then
        /// the group of the stated family, then the complex filter.
        /// </summary>
        private bool ContainsMenu(List<PromotionItem> items, DbMenu menu, ref decimal itemFactor, ref int itemIndex)
        {
            bool ret = false;
            for (int i = 0; i<items.Count && !ret; i++)
            {
                PromotionItem item = items[i];
                if (item.ArticleID == 0)
                {
                    if (item.MenuID == menu.ID)
                    {
                        ret = true;
                        itemIndex = i;
                        itemFactor = item.ItemFactor;
                    }
                    else
                    {
                        if (item.GroupID != 0)
                        {
                            if ((item.Group == GroupFamily.A && item.GroupID == menu.GroupAID) ||
                                (item.Group == GroupFamily.B && item.GroupID == menu.GroupBID) ||
                                (item.Group == GroupFamily.C && item.GroupID == menu.GroupCID) ||
                                (item.Group == GroupFamily.D && item.GroupID == menu.GroupDID))
                            {
                                ret = true;
                                itemIndex = i;
                                itemFactor = item.ItemFactor;
                            }
                        }
                        else
                        {
                            if (item.ItemComplexFilter != null && menu.CheckComplexFilter(item.ItemComplexFilter))
                            {
                                ret = true;
                                itemIndex = i;
                                itemFactor = item.ItemFactor;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns a (shallow) copy of the object
        /// </summary>
        public virtual PromotionItemGroup GetACopy()
        {
          // The new lists keep the source order, and each entry is copied through
          // PromotionItem.GetACopy.
          PromotionItemGroup copy = (PromotionItemGroup)MemberwiseClone();
          copy.ValidItems = new System.Collections.Generic.List<PromotionItem>();
          copy.ExcludedItems = new System.Collections.Generic.List<PromotionItem>();
          foreach (PromotionItem otherItem in this.ValidItems)
          {
              copy.ValidItems.Add(otherItem.GetACopy());
          }
          foreach (PromotionItem otherItem in this.ExcludedItems)
          {
              copy.ExcludedItems.Add(otherItem.GetACopy());
          }
          return copy;
        }
    }
}
