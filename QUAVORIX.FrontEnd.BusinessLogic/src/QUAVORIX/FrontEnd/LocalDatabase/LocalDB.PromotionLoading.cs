/*
 * Loads the valid promotions from the local database and attaches every related table to them
 * before handing them on. The base rows are read first; if there are none, or the table is absent,
 * it returns null and nothing else is queried. Each child table is read ordered by promotion_id,
 * split into runs of equal ID, and each run is stored on the matching promotion; rows of
 * promotions not loaded are skipped. Order matters: simple actions run after item groups are built
 * and overwrite them, the empty-group fill runs next, and no-item-mix explosion runs after that.
 * The finished list is passed to BL.PM.LoadPromotions, then returned as an array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB: IDisposable, IArticleRepository, IDiscountRepository, IPaymentRepository, IPricelevelRepository, IPriceRepository, IShopRepository, IVisibilityRepository, ICustomerRepository, ICurrencyRepository, IVoucherRepository, IDigitalPaymentRepository, ICreditCardRepository, IOperatorsRepository, ICausalRepository
    {

        //------------------- PROMOTIONS --------------------------------------------------------------------------------

        public DbPromotion[] LoadPromotionsData()
        {
            // A missing promotions table gives null rather than an empty array, so callers must
            // test for null.
            if (!TableExists("promotions"))
            {
                return null;
            }

            List<DbPromotion> promos = new List<DbPromotion>();

            // The first query orders by activation_order, then code; if it throws for any reason,
            // the exception is logged and the query is repeated ordering by code alone, so the
            // promotion order depends on which query succeeded.
            try
            {
                DbPromotion[] promosArray = SelectObjectArray<DbPromotion>("SELECT * FROM promotions WHERE is_valid = 1 ORDER BY activation_order, code", Int32.MaxValue, false);
                promos.AddRange(promosArray);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                DbPromotion[] promosArray = SelectObjectArray<DbPromotion>("SELECT * FROM promotions WHERE is_valid = 1 ORDER BY code", Int32.MaxValue, false);
                promos.AddRange(promosArray);
            }

            // An empty result also returns null, before any child table is read.
            if (promos.Count == 0)
            {
                return null;
            }


            // Math.Abs turns a stored -20 into 20 and leaves 20 as it is.
            for (int i = 0; i < promos.Count; i++)
            {
                // Make sure the max amount is positive.
                promos[i].MaxPromotionAmount = Math.Abs(promos[i].MaxPromotionAmount);
                // Localisation runs only when MultiLanguageActive is set, and each promotion is
                // checked against the current language ID.
                if (MultiLanguageActive)
                {
                    CheckLanguage("lan_promotions", promos[i], Trl.CurrentLanguageID);
                }
            }

            //
            // SHOP VALIDITIES
            //
            DbPromotionShopValidity[] promoShopValidities = SelectObjectArray<DbPromotionShopValidity>("SELECT * FROM promotion_shop_validities ORDER BY promotion_id", Int32.MaxValue, false);
            // Shop validities are matched with a filter over the whole array for each promotion,
            // not by runs, so their order does not matter here. A promotion with no rows is left
            // untouched.
            for (int i = 0; i < promos.Count; i++)
            {
                var psvs = promoShopValidities.Cast<DbPromotionShopValidity>().Where(psv => psv.PromotionID == promos[i].ID).ToArray();
                if (psvs.Length > 0)
                {
                    // The matching rows are copied into a new array of exactly their count.
                    promos[i].PromotionValiditiesOverride = new DbPromotionShopValidity[psvs.Length];
                    psvs.CopyTo(promos[i].PromotionValiditiesOverride, 0);
                }
            }


            //
            // DAY TIME VALIDITIES
            //
            DbPromotionTimeValidity[] promoTimeValidities = SelectObjectArray<DbPromotionTimeValidity>("SELECT * FROM promotion_time_validities ORDER BY promotion_id", Int32.MaxValue, false);
            // This is the run-grouping pattern shared by the sections below. It relies on ORDER BY
            // promotion_id so that one promotion's rows are contiguous, and the inner while moves
            // j, so the for has no increment. Example: IDs [3,3,7] give the run 0..2 for promotion
            // 3 (two rows), then 2..3 for promotion 7.
            for (int j = 0; j < promoTimeValidities.Length;)
            {
                int promotionID = promoTimeValidities[j].PromotionID;

                // firstItemID is the array index where the run starts, not a database ID.
                int firstItemID = j;
                while (j < promoTimeValidities.Length && promoTimeValidities[j].PromotionID == promotionID )
                {
                    j++;
                }

                // A linear search finds the promotion; if none matches, the run is skipped because
                // j has already moved past it.
                DbPromotion promotion = null;
                for (int i = 0; i < promos.Count; i++)
                {
                    if (promos[i].ID == promotionID)
                    {
                        promotion = promos[i];
                        break;
                    }
                }

                // DayTimeValidities is filled only while it is still null, so an existing value is
                // kept. Because the runs are contiguous, each promotion meets at most one run
                // here.
                if (promotion != null && promotion.DayTimeValidities == null)
                {
                    int tvCount = j - firstItemID;
                    promotion.DayTimeValidities = new DbDayTimeValidity[tvCount];
                    for (int i = firstItemID; i < j; i++)
                    {
                        // Each row is copied field by field into a new DbDayTimeValidity; the row
                        // object itself is not stored.
                        promotion.DayTimeValidities[i - firstItemID] = new DbDayTimeValidity();
                        promotion.DayTimeValidities[i - firstItemID].DayOfWeek = promoTimeValidities[i].DayOfWeek;
                        promotion.DayTimeValidities[i - firstItemID].StartTime = promoTimeValidities[i].StartTime;
                        promotion.DayTimeValidities[i - firstItemID].EndTime = promoTimeValidities[i].EndTime;
                    }
                }
            }


            //
            // COST CENTERS
            //
            DbPromotionCostCenter[] promoCCs = SelectObjectArray<DbPromotionCostCenter>("SELECT * FROM promotion_cost_centers ORDER BY promotion_id", Int32.MaxValue, false);
            // Same run grouping as above, but the row objects themselves are stored, and
            // CostCenters is replaced whenever the promotion is found.
            for (int j = 0; j < promoCCs.Length;)
            {
                int promotionID = promoCCs[j].PromotionID;

                int firstItemID = j;
                while (j < promoCCs.Length && promoCCs[j].PromotionID == promotionID)
                {
                    j++;
                }

                DbPromotion promotion = null;
                for (int i = 0; i < promos.Count; i++)
                {
                    if (promos[i].ID == promotionID)
                    {
                        promotion = promos[i];
                        break;
                    }
                }

                if (promotion != null)
                {
                    int tvCount = j - firstItemID;
                    promotion.CostCenters = new DbPromotionCostCenter[tvCount];
                    for (int i = firstItemID; i < j; i++)
                    {
                        promotion.CostCenters[i - firstItemID] = promoCCs[i];
                    }
                }
            }


            //
            // COMPANIES
            //
            DbPromotionCompany[] promoCompanies = SelectObjectArray<DbPromotionCompany>("SELECT * FROM promotion_companies ORDER BY promotion_id", Int32.MaxValue, false);
            // Companies follow the same pattern as cost centers and replace any earlier value.
            for (int j = 0; j < promoCompanies.Length;)
            {
                int promotionID = promoCompanies[j].PromotionID;

                int firstItemID = j;
                while (j < promoCompanies.Length && promoCompanies[j].PromotionID == promotionID)
                {
                    j++;
                }

                DbPromotion promotion = null;
                for (int i = 0; i < promos.Count; i++)
                {
                    if (promos[i].ID == promotionID)
                    {
                        promotion = promos[i];
                        break;
                    }
                }

                if (promotion != null)
                {
                    int tvCount = j - firstItemID;
                    promotion.Companies = new DbPromotionCompany[tvCount];
                    for (int i = firstItemID; i < j; i++)
                    {
                        promotion.Companies[i - firstItemID] = promoCompanies[i];
                    }
                }
            }


            //
            // PRICE LEVELS
            //
            string targetPromoPricelevelSql = "SELECT * FROM promotion_pricelevels ORDER BY promotion_id";
            // When group price levels exist, the query unions direct price levels with every price
            // level of each group linked to the promotion. GROUP BY promotion_id, pricelevel_id
            // merges duplicates and min(id) keeps one id. Example: promotion 5 lists level 12
            // directly and gets levels 12 and 13 through a group, giving rows (5,12) and (5,13).
            if (TableExists("promotion_grppricelevels"))
            {
                targetPromoPricelevelSql = @"SELECT min (pp.id) id, pp.promotion_id, pp.pricelevel_id from  
            (SELECT pp.id, pp.promotion_id, pp.pricelevel_id 
               FROM promotion_pricelevels pp UNION
             SELECT pgp.id, pgp.promotion_id, pl.id 
               FROM promotion_grppricelevels pgp
               INNER JOIN groups grp ON grp.id = pgp.group_id
               INNER JOIN pricelevels pl ON pl.group_id = grp.id
            ) pp
          GROUP BY pp.promotion_id, pp.pricelevel_id
          ORDER BY pp.promotion_id";
            }
            // Both query forms return rows ordered by promotion_id, so the same run grouping
            // applies.
            DbPromotionPricelevels[] promoPricelevels = SelectObjectArray<DbPromotionPricelevels>(targetPromoPricelevelSql, Int32.MaxValue, false);
            for (int j = 0; j < promoPricelevels.Length;)
            {
                int promotionID = promoPricelevels[j].PromotionID;

                int firstItemID = j;
                while (j < promoPricelevels.Length && promoPricelevels[j].PromotionID == promotionID)
                {
                    j++;
                }

                // Same lookup as the explicit loops in the other sections: the first promotion
                // with this ID, or null.
                DbPromotion promotion = promos.FirstOrDefault(y => y.ID == promotionID);


                if (promotion != null)
                {
                    int tvCount = j - firstItemID;
                    // Only the price level IDs are kept; the row ids are dropped.
                    promotion.PricelevelIDs = new int[tvCount];
                    for (int i = firstItemID; i < j; i++)
                    {
                        promotion.PricelevelIDs[i - firstItemID] = promoPricelevels[i].PricelevelID;
                    }
                }
            }


            //
            // SUBSIDIES
            //
            DbPromotionSubsidy[] promoSubsidies = SelectObjectArray<DbPromotionSubsidy>("SELECT * FROM promotion_subsidies ORDER BY promotion_id", Int32.MaxValue, false);
            for (int j = 0; j < promoSubsidies.Length;)
            {
                int promotionID = promoSubsidies[j].PromotionID;

                int firstItemID = j;
                while (j < promoSubsidies.Length && promoSubsidies[j].PromotionID == promotionID)
                {
                    j++;
                }

                DbPromotion promotion = null;
                for (int i = 0; i < promos.Count; i++)
                {
                    if (promos[i].ID == promotionID)
                    {
                        promotion = promos[i];
                        break;
                    }
                }

                if (promotion != null)
                {
                    int tvCount = j - firstItemID;
                    promotion.Subsidies = new DbPromotionSubsidy[tvCount];
                    for (int i = firstItemID; i < j; i++)
                    {
                        promotion.Subsidies[i - firstItemID] = promoSubsidies[i];
                    }
                }
            }


            //
            // PROMOTION EXCLUSIONS
            //
            DataTable excl = ExecuteDataTable("SELECT promotion_id, excluded_promotion_id, exclusion_behavior FROM promotion_exclusions ORDER BY promotion_id");
            // Exclusions come as a raw DataTable. When the promotion is found, the inner while
            // consumes its whole run. Otherwise the else advances one row at a time, and without
            // it the loop would never move on.
            for (int j = 0; j < excl.Rows.Count;)
            {
                int promotionID = Convert.ToInt32(excl.Rows[j]["promotion_id"]);
                DbPromotion promotion = null;
                for (int i = 0; i < promos.Count; i++)
                {
                    if (promos[i].ID == promotionID)
                    {
                        promotion = promos[i];
                        break;
                    }
                }
                if (promotion != null)
                {
                    // The dictionary is created fresh for each run, so any earlier
                    // BlockedPromotions is replaced. Dictionary.Add throws if one promotion lists
                    // the same excluded_promotion_id twice.
                    promotion.BlockedPromotions = new Dictionary<int, DbPromotion.ExclusionBehavior>();
                    while (j < excl.Rows.Count && promotion.ID == Convert.ToInt32(excl.Rows[j]["promotion_id"]))
                    {
                        // exclusion_behavior is converted to int and cast straight to the enum,
                        // with no range check.
                        promotion.BlockedPromotions.Add(Convert.ToInt32(excl.Rows[j]["excluded_promotion_id"]), (DbPromotion.ExclusionBehavior)Convert.ToInt32(excl.Rows[j]["exclusion_behavior"]));
                        j++;
                    }
                }
                else
                {
                    j++;
                }
            }



            //
            // ITEM GROUPS
            //
            DbPromotionItem[] promoItems = SelectObjectArray<DbPromotionItem>("SELECT * FROM promotion_items ORDER BY promotion_id, group_code", Int32.MaxValue, false);
            // Promotions with a no-item-mix group are collected here and exploded only at the end,
            // after their item groups are final.
            var promotionsToExplode = new List<DbPromotion>();
            foreach (DbPromotion promotion in promos)
            {
                // Items are ordered by promotion_id, then group_code, and InitPromotionGroups
                // filters them per promotion, so each promotion sees its items in group_code
                // order.
                InitPromotionGroups(promotion, promoItems, promotionsToExplode);
                InitSecondLevelFlagValue(promotion); 
            }



            //
            // PROMOTION ACTIONS
            //
            DbPromotionAction[] promoActions = SelectObjectArray<DbPromotionAction>("SELECT * FROM promotion_actions ORDER BY promotion_id", Int32.MaxValue, false);
            // Action texts are localised before grouping, and only when the language table exists.
            if (MultiLanguageActive && TableExists("lan_promotion_actions"))
            {
                for (int i = 0; i < promoActions.Length; i++)
                {
                    CheckLanguage("lan_promotion_actions", promoActions[i], Trl.CurrentLanguageID);
                }
            }
            // Same run grouping. Actions is replaced for each promotion found, though the
            // simple-action section below can replace it again.
            for (int j = 0; j < promoActions.Length;)
            {
                int promotionID = promoActions[j].PromotionID;

                int firstItemID = j;
                while (j < promoActions.Length && promoActions[j].PromotionID == promotionID)
                {
                    j++;
                }

                DbPromotion promotion = null;
                for (int i = 0; i < promos.Count; i++)
                {
                    if (promos[i].ID == promotionID)
                    {
                        promotion = promos[i];
                        break;
                    }
                }

                if (promotion != null)
                {
                    int tvCount = j - firstItemID;
                    promotion.Actions = new DbPromotionAction[tvCount];
                    for (int i = firstItemID; i < j; i++)
                    {
                        promotion.Actions[i - firstItemID] = promoActions[i];
                    }
                }
            }


            //
            // PROMOTION SIMPLE ACTIONS (only in specific cases)
            //
            DbPromotionSimpleAction[] promoSimpleActions;

            // The detailed ordering is tried first. If it throws, it falls back to ordering by
            // promotion_id alone, without logging, unlike the base promotion query.
            try
            {
                promoSimpleActions = SelectObjectArray<DbPromotionSimpleAction>("SELECT * FROM promotion_simple_actions ORDER BY promotion_id, group_id, group_letter, item_complex_filter_id", Int32.MaxValue, false);
            }
            catch (Exception)
            {
                promoSimpleActions = SelectObjectArray<DbPromotionSimpleAction>("SELECT * FROM promotion_simple_actions ORDER BY promotion_id", Int32.MaxValue, false);
            }

            for (int j = 0; j < promoSimpleActions.Length;)
            {
                int promotionID = promoSimpleActions[j].PromotionID;

                int firstItemID = j;
                while (j < promoSimpleActions.Length && promoSimpleActions[j].PromotionID == promotionID)
                {
                    j++;
                }


                // A matching promotion whose UseSimpleActions is false stops the search without
                // changes, keeping the groups and actions loaded earlier.
                for (int i = 0; i < promos.Count; i++)
                {
                    if (promos[i].ID == promotionID)
                    {
                        DbPromotion promotion = promos[i];
                        if (!promotion.UseSimpleActions)
                        {
                            break;
                        }
                        int tvCount = j - firstItemID;

                        // For a simple-action promotion, its rows are stored, then turned into a
                        // single item group "x" for quantity 1..1. Each row becomes a valid item
                        // with factor 1.
                        promotion.SimpleActions = new DbPromotionSimpleAction[tvCount];
                        for (int k = firstItemID; k < j; k++)
                        {
                            promotion.SimpleActions[k - firstItemID] = promoSimpleActions[k];
                        }

                        PromotionItemGroup group = new PromotionItemGroup();
                        group.Code = "x";
                        group.FromQuantity = 1;
                        group.ToQuantity = 1;

                        for (int k = 0; k < promotion.SimpleActions.Length; k++)
                        {
                            PromotionItem item = new PromotionItem();
                            item.ArticleID = promotion.SimpleActions[k].ArticleID;
                            item.GroupID = promotion.SimpleActions[k].GroupID;
                            item.MenuID = promotion.SimpleActions[k].MenuID;
                            item.GroupLetter = promotion.SimpleActions[k].GroupLetter;
                            // The row's complex filter index ID is applied to the new item, as
                            // InitPromotionGroups does for regular items.
                            ComplexFilterHelper.ApplyComplexFilter(item, promotion.SimpleActions[k].ItemComplexFilterIndexID);
                            item.ItemFactor = 1;
                            group.ValidItems.Add(item);
                        }
                        // This overwrites the groups built by InitPromotionGroups and empties
                        // Actions, dropping any promotion_actions rows. A promotion already in
                        // promotionsToExplode stays in that list.
                        promotion.ItemGroups = new PromotionItemGroup[] {group};
                        promotion.Actions = new DbPromotionAction[0];

                        break;
                    }
                }
            }


            // Concept Stores
            if (TableExists("promotion_conceptstores"))
            {
                // Concept stores are loaded only when their table exists; promos is non-empty at
                // this point.
                LoadConceptStoresOnPromotions(promos);
            }
            
            // make sure group array is never null
            for (int i = 0; i < promos.Count; i++)
            {
                // After this loop, ExplodePromoNoMix and BL.PM.LoadPromotions below never receive
                // a null ItemGroups.
                DbPromotion promo = promos[i];
                if (promo.ItemGroups == null)
                {
                    promo.ItemGroups = new PromotionItemGroup[0];
                }
            }

            // Explosion gets the whole list together with the flagged promotion, and runs after
            // all group assignments above.
            foreach (var p in promotionsToExplode)
            {
                ExplodePromoNoMix(promos, p);
            }

            // The list is handed over with false before being copied, so the returned array holds
            // the list as it stands after this call.
            BL.PM.LoadPromotions(promos, false);
            return promos.ToArray();
        }

        /// <summary>
        /// Loads the concept stores of the given promotions from the local database and assigns them to the promotions.
        /// </summary>
        /// <param name="promos">Promotions to complete with their concept stores.</param>
        private void LoadConceptStoresOnPromotions(List<DbPromotion> promos)
        {
            // Joins the IDs into the IN clause, e.g. IDs 4 and 9 give "4,9". The list is never
            // empty, because the caller returns earlier when there are no promotions.
            var promosIds = string.Join(",", promos.Select(x => x.ID));

            //Load all concept stores
            var promotionIdsWithPromotionConceptStoreIds = ReadAvailablePromotionsConceptStoreFromLocalDb(promosIds);

            // The rows are keyed by the promotion object whose ID matches their PromotionId, and
            // rows with no match fall under a null key. Each element is a new object holding only
            // Id and ConceptStoreId.
            ILookup<DbPromotion, DbPromotionConceptStore> promotionsConceptStoreIdsLookup =
                promotionIdsWithPromotionConceptStoreIds.ToLookup(cs => promos.FirstOrDefault(p => cs.PromotionId == p.ID), cs => new DbPromotionConceptStore
                {
                    Id = cs.Id,
                    ConceptStoreId = cs.ConceptStoreId
                });

            // Each distinct key is visited once, including a null key, which the per-promotion
            // method logs and skips.
            foreach (DbPromotion dbPromotion in promotionsConceptStoreIdsLookup.Select(p => p.Key))
            {
                LoadConceptStoresOnPromotion(promotionsConceptStoreIdsLookup, dbPromotion);
            }
        }

        /// <summary>
        /// Rebuilds each concept store of one promotion with PromotionId set to that promotion's ID
        /// and assigns the array. Promotions that have no rows are never passed here and keep their
        /// current ConceptStores.
        /// </summary>
        private void LoadConceptStoresOnPromotion(ILookup<DbPromotion, DbPromotionConceptStore> promotionsConceptStoreIdsLookup, DbPromotion dbPromotion)
        {
            if (dbPromotion == null)
            {
                Trace.Trc("LoadConceptStoresOnPromotion - dbPromotion parameter is null");
                return;
            };

            dbPromotion.ConceptStores = promotionsConceptStoreIdsLookup[dbPromotion].Select((cs, index) => new DbPromotionConceptStore
            {
                Id = cs.Id,
                ConceptStoreId = cs.ConceptStoreId,
                PromotionId = dbPromotion.ID,

            }).ToArray();
        }

        private DbPromotionConceptStore[] ReadAvailablePromotionsConceptStoreFromLocalDb(string promoIdsList) 
        {
            // The table name is read from the DbTableAttribute on DbPromotionConceptStore, so the
            // query follows that type's mapping.
            string tableName = ((DbTableAttribute)Attribute.GetCustomAttribute(typeof(DbPromotionConceptStore), typeof(DbTableAttribute))).TableName;
            // Rows are limited to the given promotion IDs and ordered by promotion_id.
            return SelectObjectArray<DbPromotionConceptStore>($"SELECT * FROM {tableName} WHERE promotion_id IN ({promoIdsList}) ORDER BY promotion_id", Int32.MaxValue, false);
        }


        /// <summary>
        /// Builds one promotion's item groups from the shared item array, starting a new group
        /// whenever PromotionItemGroupID differs from the previous row's. It relies on rows of one
        /// group being adjacent; two separated runs with the same ID become two groups. Because
        /// itemGroupID starts at 0, rows with group ID 0 before any other group leave group null,
        /// and their items are dropped.
        /// </summary>
        private void InitPromotionGroups(DbPromotion targetPromotion, DbPromotionItem[] allPromotionsItems, List<DbPromotion> promotionsToExplode)
        {
            if (targetPromotion!=null)
            {
                int itemGroupID = 0;
                PromotionItemGroup group = null;
                var useItemMixDatabaseFlagValue = false;


                // The Where query is deferred, so every Count() and ElementAt(i) call below runs
                // the filter over allPromotionsItems again.
                var promotionItems = allPromotionsItems.Where(promoItem => promoItem.PromotionID == targetPromotion.ID);
                List<PromotionItemGroup> groups = new List<PromotionItemGroup>();
                for (int i = 0; i < promotionItems.Count(); i++)
                {
                    DbPromotionItem di = promotionItems.ElementAt(i);
                    if (di.PromotionItemGroupID != itemGroupID)
                    {
                        group = new PromotionItemGroup();
                        group.ID = di.PromotionItemGroupID;
                        group.Code = di.GroupCode;
                        group.GroupNoItemMix = di.GroupNoItemMix;
                        // A single no-item-mix group is enough to queue the promotion for
                        // explosion.
                        if (group.GroupNoItemMix)
                        {
                            useItemMixDatabaseFlagValue = true;
                        }
                        group.FromQuantity = di.FromQuantity;
                        group.ToQuantity = di.ToQuantity;
                        group.MinGroupAmount = di.MinGroupAmount;
                        groups.Add(group);
                        itemGroupID = di.PromotionItemGroupID;
                    }
                    PromotionItem item = null;
                    // An item is built only when an article, menu, group or complex filter ID is
                    // set. Otherwise item stays null, and the row only defines the group.
                    if (di.ArticleID != 0 || di.MenuID != 0 || di.GroupID != 0 || di.ItemComplexFilterIndexID != 0)
                    {
                        item = new PromotionItem();
                        item.ItemFactor = di.ItemFactor;
                        item.UseWeight = di.UseWeight;
                        item.ArticleID = di.ArticleID;
                        item.UomUnitID = di.UomUnitID;
                        item.GroupLetter = di.GroupLetter;
                        item.GroupID = di.GroupID;
                        item.MenuID = di.MenuID;
                        ComplexFilterHelper.ApplyComplexFilter(item, di.ItemComplexFilterIndexID);
                        // Extra fields from the row are copied into the item's CustomFields one by
                        // one.
                        if (di.OtherFields!=null && di.OtherFields.Count>0)
                        {
                            foreach (var fld in di.OtherFields)
                            {
                                item.CustomFields.Add(fld);
                            }
                        }
                        
                    }
                    // item is passed by ref, so this call may replace it, or set it when the row
                    // built none.
                    this.BL.PM.LoadPromotionItem(di, ref item);
                    //item might be null
                    if (group!=null && item!=null)
                    {
                        // Excluded rows go to ExcludedItems and the rest to ValidItems, both in
                        // the current group.
                        if (di.Excluded)
                        {
                            group.ExcludedItems.Add(item);
                        }
                        else
                        {
                            group.ValidItems.Add(item);
                        }
                        
                    }
                }

                // groups is never null, so only the count matters here. With no rows, the
                // promotion gets one placeholder group with FakePromotionGroupCode, quantity 1 to
                // int.MaxValue, and no items.
                targetPromotion.ItemGroups = groups?.Count > 0 ? groups.ToArray() : new PromotionItemGroup[]
                {
                    new PromotionItemGroup
                {
                    FromQuantity = 1,
                    ToQuantity = int.MaxValue,
                    Code = FakePromotionGroupCode, 
                }
                };

                // The promotion is queued here, and ExplodePromoNoMix processes it after all
                // sections have run.
                if (useItemMixDatabaseFlagValue)
                {
                    promotionsToExplode.Add(targetPromotion);
                }
            }
        }

    }
}
