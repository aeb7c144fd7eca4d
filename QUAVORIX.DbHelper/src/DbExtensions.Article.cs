using System;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.DbHelper
{
    public static partial class DbExtensions
    {
        #region SPECIAL EXTENSION METHODS for ARTICLE COMPONENT
        #region FUNCTIONS FOR ARTICLE
        /// <summary>
        /// Loads some flags that may or may not exist into an instance of DbArticle.
        /// </summary>
        /// <param name="source">The article.</param>
        /// <param name="cmd">The CMD.</param>
        /// <param name="regionsList">The Region list that is also in the sessionstate.</param>
        /// <param name="shopID">The shops ID.</param>
        /// <param name="onlyCustomAttributes">Only load custom attributes and article swaps; if <c>false</c> all the additional data will be loaded</param>
        public static void LoadAdditionalData(this DbArticle source, GenericDbCommand cmd, string regionsList, int shopID, bool onlyCustomAttributes = false)
        {
            try
            {
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();

                if (!onlyCustomAttributes)
                {
                    if (!string.IsNullOrWhiteSpace(regionsList))
                    {
                        LoadVatOverride(source, cmd, regionsList);
                    }

                    LoadProductionCenters(source, cmd, shopID);
                }
                LoadCustomAttributes(source, cmd);
                LoadArticleSwap(source, cmd);

                Trace.TrcFull("Load Additional Data in {0} ms", sw.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                Trace.LogException(e, false);
            }
        }
        /// <summary>
        /// Load VatOverrides
        /// </summary>
        /// <param name="source">The article.</param>   
        /// <param name="cmd">The CMD.</param> 
        /// <param name="regionsList">The Region list that is also in the sessionstate.</param>
        public static List<DbArticleVatOverride> LoadVatOverride(this DbArticle source, GenericDbCommand cmd, string regionsList)
        {
            cmd.CommandText = string.Format("SELECT * FROM article_vat_overrides WHERE article_id={0} AND region_id IN ({1}) ORDER BY state DESC", source.ID, regionsList);
            var records = SelectRecordArray<DbArticleVatOverride>(cmd);
            source.VatOverrides = records.ToList();
            return source.VatOverrides;
        }
        /// <summary>
        /// Load ProductionCenters
        /// </summary>
        /// <param name="source">The article.</param>
        /// <param name="cmd">The CMD.</param> 
        /// <param name="shopID">The shops ID.</param>
        public static List<DbProductionCenter> LoadProductionCenters(this DbArticle source, GenericDbCommand cmd, int shopID)
        {
            cmd.CommandText = string.Format("SELECT * FROM production_centers WHERE id IN( " +
                    "SELECT DISTINCT COALESCE(apco.production_center_id, apc.production_center_id) FROM articles_prod_centers apc LEFT JOIN art_prodcenter_overrides apco ON " +
                    "   apco.article_id=apc.article_id AND (apc.production_center_id=apco.from_prod_center_id) " +
                    "   AND apco.shop_id={0} WHERE apc.article_id={1} UNION " +
                    " SELECT apco.production_center_id FROM art_prodcenter_overrides  apco WHERE apco.article_id={1} AND apco.shop_id={0} AND apco.from_prod_center_id IS NULL )", shopID, source.ID);
            var records = SelectRecordArray<DbProductionCenter>(cmd);
            source.ProductionCenters.Clear();
            source.ProductionCenters.AddRange(records);
            return source.ProductionCenters;
        }
        /// <summary>
        /// Load Custom Attributes
        /// </summary>
        /// <param name="source">The article.</param>
        /// <param name="cmd">The CMD.</param> 
        public static List<DbCustomAttribute> LoadCustomAttributes(this DbArticle source, GenericDbCommand cmd)
        {
            cmd.CommandText = string.Format("SELECT ca.id, cc.id category_id, cc.code category_code, cc.description category_desc, ca.attribute_type, ca.attribute_name, cd.custom_attribute_value attribute_value, cd.id attribute_value_id, cc.is_printable " +
                                                "FROM custom_attributes ca " +
                                                "LEFT JOIN custom_attr_data cd ON cd.custom_attribute_id = ca.id " +
                                                "LEFT JOIN custom_attr_categories cc ON cc.id = ca.category_id WHERE cd.article_id = {0} ORDER BY cc.code", source.ID);
            var records = SelectRecordArray<DbCustomAttribute>(cmd);
            source.CustomAttributes.Clear();
            source.CustomAttributes.AddRange(records);
            return source.CustomAttributes;
        }
        /// <summary>
        /// Load Article Swaps
        /// </summary>
        /// <param name="source">The article.</param>
        /// <param name="cmd">The CMD.</param> 
        public static List<DbArticle> LoadArticleSwap(this DbArticle source, GenericDbCommand cmd)
        {
            cmd.CommandText = string.Format("SELECT * FROM articles WHERE id IN (SELECT swap_article_id FROM article_swaps WHERE article_id = {0}) AND is_valid = 1", source.ID);
            source.ArticleSwaps = (SelectRecordArray<DbArticle>(cmd)).ToList();
            return source.ArticleSwaps;
        }
        #endregion
        #endregion
    }
}
