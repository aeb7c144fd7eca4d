/*
 * Defines the common node of a transaction's item tree. Each item has an Owner, an
 * OwnerTransaction and ordered sub-items, which it can list, look up by index, insert, add,
 * remove, delete and copy. The typed getters take a recursive flag.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Promotion.Interop
{
        public interface IItem
        {
                long ID { get; }

                bool IsFrozen { get; }

                int OperatorId { get; }

                string GetDescription(object source);

                int ItemType { get; }
                int Entered { get; set; }
                int Positioning { get; }
                IItem Owner { get; set; }
                string SeatNumber { get; set; }
                ITransaction OwnerTransaction { get; }
                int SubItemsCount { get; }
                string GetQuantityDescription(object source);
                List<IItem> GetItems();
                List<IArticle> GetArticles(bool recursive);
                List<IArticleComment> GetArticleComments(bool recursive);
                List<IPromotion> GetPromotions(bool recursive);
                List<IMenu> GetMenus(bool recursive);
                List<IMenuItem> GetMenuItems(bool recursive);
                int GetIndexOf(IItem item);
                /// <summary>
                /// Both delete methods default insertInDeletedItems to true, while RemoveItem has
                /// no such flag.
                /// </summary>
                bool DeleteItem(object source, IItem item, bool insertInDeletedItems = true);
                bool DeleteItemAt(object source, int index, bool insertInDeletedItems = true);
                void RemoveItem(IItem item);
                void InsertItem(object source, int index, IItem item);
                IItem GetItemAt(int index);
                IDiscount GetDiscount(long id);
                void AddItem(object source, IItem item);
                IItem GetACopy(object source, bool getSubItems);
                /// <summary>
                /// The longer overload adds explicit choices for overwriting IDs and copying
                /// dependant items, which the shorter one does not take.
                /// </summary>
                IItem GetACopy(object source, bool getSubItems, bool overwriteIDs, bool copyDependantItems);
                void AddItemNoCheck(object source, IItem item);
        }
}
