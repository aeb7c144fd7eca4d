/*
 * Fills an article's VAT overrides, production centers, custom attributes and swap articles. Each
 * comes from the database's shared cache when the key is present; otherwise the article's Load
 * method is called and its result is stored in the cache. Cache keys combine the article ID with
 * the region list or shop ID where the data depends on them. When onlyCustomAttributes is true,
 * only the attribute and swap lookups run. Any exception is logged and swallowed, so the article
 * may be left partly filled.
 */
using System.Diagnostics;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.LocalDatabase;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.BusinessLogic.Extensions
{
    public static class DbArticleExtension
    {
        public static void LoadAdditionalDataExtended(this DbArticle dbArticle, GenericDbCommand cmd, LocalDB db, bool onlyCustomAttributes = false)
        {
            try
            {
                Stopwatch watch = Stopwatch.StartNew();
                if (!onlyCustomAttributes)
                {
                    string canonical;
                    // VatOverrides
                    if (!string.IsNullOrWhiteSpace(db.SystemParameters.RegionsList))
                    {
                        // The key is the ID, a dash, then the region list, so the same article
                        // under a different region list gets its own cache entry.
                        canonical = dbArticle.ID + "-" + db.SystemParameters.RegionsList;
                        if (!db.DbCache.CacheArtileVatOverride.ContainsKey(canonical))
                        {
                            db.DbCache.CacheArtileVatOverride.TryAdd(canonical, dbArticle.LoadVatOverride(cmd, db.SystemParameters.RegionsList));
                        }
                        else
                        {
                            System.Collections.Generic.List<DbArticleVatOverride> vatOverrides;
                            db.DbCache.CacheArtileVatOverride.TryGetValue(canonical, out vatOverrides);
                            dbArticle.VatOverrides = vatOverrides;
                            // A single override is applied directly by copying its four VAT IDs
                            // onto the article; with zero or several overrides the article's VAT
                            // IDs stay unchanged.
                            if (dbArticle.VatOverrides.Count == 1)
                            {
                                DbArticleVatOverride vatOverride = vatOverrides[0];
                                dbArticle.Vat1ID = vatOverride.Vat1ID;
                                dbArticle.Vat2ID = vatOverride.Vat2ID;
                                dbArticle.Vat3ID = vatOverride.Vat3ID;
                                dbArticle.Vat4ID = vatOverride.Vat4ID;
                            }
                        }
                    }

                    // Production Centers
                    canonical = dbArticle.ID + "-" + db.Shop.ID;
                    // Production centers depend on the shop, so the key pairs the two IDs: article
                    // 42 in shop 3 gives "42-3".
                    if (!db.DbCache.CacheProductionCenter.ContainsKey(canonical))
                    {
                        db.DbCache.CacheProductionCenter.TryAdd(canonical, dbArticle.LoadProductionCenters(cmd, db.Shop.ID));
                    }
                    else
                    {
                        System.Collections.Generic.List<DbProductionCenter> productionCenters;
                        db.DbCache.CacheProductionCenter.TryGetValue(canonical, out productionCenters);
                        dbArticle.ProductionCenters = productionCenters;
                    }
                }

                // Custom Attributes
                if (!db.DbCache.CacheArticlesCustomAttributes.ContainsKey(dbArticle.ID))
                {
                    // Custom attributes and swaps are keyed by article ID alone, and they also run
                    // when onlyCustomAttributes is true.
                    db.DbCache.CacheArticlesCustomAttributes.TryAdd(dbArticle.ID, dbArticle.LoadCustomAttributes(cmd));
                }
                else
                {
                    System.Collections.Generic.List<DbCustomAttribute> customAttributes;
                    db.DbCache.CacheArticlesCustomAttributes.TryGetValue(dbArticle.ID, out customAttributes);
                    dbArticle.CustomAttributes = customAttributes;
                }

                // ArticlSwap
                if (!db.DbCache.CacheArticleSwaps.ContainsKey(dbArticle.ID))
                {
                    db.DbCache.CacheArticleSwaps.TryAdd(dbArticle.ID, dbArticle.LoadArticleSwap(cmd));
                }
                else
                {
                    System.Collections.Generic.List<DbArticle> articleSwaps;
                    db.DbCache.CacheArticleSwaps.TryGetValue(dbArticle.ID, out articleSwaps);
                    dbArticle.ArticleSwaps = articleSwaps;
                }

                Trace.TrcFull("Load Additional Data in {0} ms", watch.ElapsedMilliseconds);
            }
            catch (System.Exception e)
            {
                // Errors do not propagate, and whatever steps finished before the failure stay
                // applied to the article and the cache.
                Trace.LogException(e);
            }
        }
    }
}
