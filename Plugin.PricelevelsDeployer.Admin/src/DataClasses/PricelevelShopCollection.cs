/*
 * Keeps price levels and shops in one flat list: an entry with no ParentID is a price level, and
 * an entry with a ParentID is a shop under a price level. Records come from the PRICELEVELS and
 * SHOPS tables. A price level must be added first, because its entry is passed to AddShop.
 * Removing a shop also drops any price level left without shops.
 */
using Plugin.PricelevelsDeployer.Admin.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;

namespace Plugin.PricelevelsDeployer.Admin.DataClasses
{
    internal class PricelevelShopCollection : List<PricelevelShop>
    {
        public List<PricelevelShop> Pricelevels => this.Where(x => !x.ParentID.HasValue).ToList();
        public List<PricelevelShop> Shops => this.Where(x => x.ParentID.HasValue).Distinct().ToList();
        public PricelevelShopCollection() 
        {
        }

        public bool IsReadOnly => false;

        public PricelevelShop AddPricelevel(DbDataRecord item)
        {
            if (item == null) return null;
            // The table name is compared case-insensitively through ToUpper, and a null record or
            // one from another table gives null.
            if (item.DbTableName.ToUpper() != "PRICELEVELS") return null;
            PricelevelShop toAdd = new PricelevelShop(item.ID, item.Code(), item.Description());
            if (!ContainsPricelevelOrShop(toAdd))
            {
                Add(toAdd);
            }
            else
            {
                // ParentID is null for a price level, so the match is on DataSourceID among price
                // levels only and the stored entry is returned.
                return FindPricelevelOrShop(toAdd);
            }
            return toAdd;
        }
        public PricelevelShop AddShop(DbDataRecord shop, PricelevelShop pricelevel)
        {
            if (shop == null) return null;
            if (shop.DbTableName.ToUpper() != "SHOPS") return null;
            if (pricelevel == null) return null;
            // The shop's ParentID is the price level entry's ID, which RemoveShop later checks to
            // find price levels that still hold shops.
            PricelevelShop toAdd = new PricelevelShop(shop.ID, shop.Code(), shop.Description(), pricelevel.ID);
            if (!ContainsPricelevelOrShop(toAdd))
            {
                Add(toAdd);
            }
            else
            {
                // The same shop under another price level is a separate entry, and only a repeat
                // under the same price level returns the stored one.
                return FindPricelevelOrShop(toAdd);
            }
            return toAdd;
        }
        internal void RemoveShop(PricelevelShop shop)
        {
            // Walks backward so removals do not shift unvisited indexes, and removes every shop
            // entry with this DataSourceID under any price level.
            for (int i = Count - 1; i >= 0; i--)
            {
                if (this[i].ParentID.HasValue && this[i].DataSourceID == shop.DataSourceID)
                {
                    Remove(this[i]);
                }
            }
            // Then removes each price level that has no shop pointing at its ID, including ones
            // that never had a shop.
            for (int i = Count - 1; i >= 0; i--)
            {
                var p = this[i];
                if (!p.ParentID.HasValue && !Exists(x => x.ParentID == p.ID))
                {
                    RemoveAt(i);
                }
            }
        }
        public bool ContainsPricelevelOrShop(PricelevelShop item)
        {
            return FindPricelevelOrShop(item) != null;
        }
        /// <summary>
        /// A price level matches only a stored price level with the same DataSourceID (both
        /// ParentIDs null); a shop matches only the same shop under the same price level.
        /// </summary>
        private PricelevelShop FindPricelevelOrShop(PricelevelShop item)
        {
            return this.FirstOrDefault(x => x.DataSourceID == item.DataSourceID && x.ParentID == item.ParentID);
        }
    }
}
