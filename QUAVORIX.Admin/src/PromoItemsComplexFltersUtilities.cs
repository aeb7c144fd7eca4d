/*
 * Decides which promotions apply to one article by checking the article against the item complex
 * filters of the promotions' simple actions and item groups. Three matching paths exist, chosen by
 * the filter's complex_filter_type: type 1 compares the article's four group ids with the
 * filter's, type 2 checks the article's custom attribute values against attribute cases, and type
 * 3 expands ABC groupings into the articles and menus they cover. Each public Get method builds a
 * query through SqlParser and hands the resulting SQL text to a matching Extract method. That
 * method turns the rows into distinct promotion ids. The type 2 and type 3 extractors call
 * GetAttributesResults or GetAbcGroupsResults once for each promotion they find.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Stateless helpers: every member is static and each call reads the database afresh through
    /// Globals.SelectDataTable.
    /// </summary>
    public class PromoItemsComplexFltersUtilities
    {
        //get all articles that are matching the custom_attr. values setted inside the PIF
        public static DataTable GetAttributesResults(StringCollection idList, int article_id = 0)
        {
            // The always-false condition returns no rows but gives an empty table with the id,
            // code and description columns, so NewRow below has the right schema.
            DataTable dt_res = Globals.SelectDataTable("SELECT id, code, description FROM articles WHERE 1 = 2");
            //get all attribute values of the selected cases
            DataTable dt_attributes_by_case = Globals.SelectDataTable($"SELECT * FROM custom_attr_cases_data WHERE 1=1 {SqlHelper.GetIdListSqlFilter("custom_attr_cases_id", idList)} ORDER BY 1 ");
            if (dt_attributes_by_case == null || dt_attributes_by_case.Rows.Count == 0)
            {
                // Null means no case rows were found for the ids. When cases exist, a table is
                // returned even if no article matched, and callers treat a non-empty result as a
                // match.
                return null;
            }

            // Each row is one attribute value of one valid article, and it is joined to a case
            // entry with the same attribute id and the same stored value. An article_id of 0 means
            // no article restriction; any other value narrows the rows to that article.
            foreach (DataRow attr_rw in Globals.SelectDataTable($@"SELECT cad.article_id, 
        cad.custom_attribute_id, ca.attribute_type, 
        cad.custom_attribute_value AS article_attribute_value, 
        a.code, 
        a.description 
        FROM custom_attr_data cad 
          JOIN custom_attr_cases_data cac ON cac.custom_attribute_id = cad.custom_attribute_id AND cac.custom_attribute_value = cad.custom_attribute_value 
          JOIN custom_attributes ca ON ca.id = cac.custom_attribute_id 
          JOIN articles a ON a.id = cad.article_id 
        WHERE a.is_valid = 1 
        {SqlHelper.GetIdListSqlFilter("cac.custom_attr_cases_id", idList)} 
        {((article_id == 0) ? "" : "AND article_id = " + article_id.ToString())}
        ORDER BY 1").Rows)
            {
                // Counts how many of the selected case rows this single article attribute row
                // satisfies.
                int count = 0;
                // Every case row is compared, whatever its attribute id. The comparison type comes
                // from the article row's attribute, not from the case row.
                foreach (DataRow pif_cas_row in dt_attributes_by_case.Rows)
                {
                    DbCustomAttribute.CustomAttributeTypes typeAtt = (DbCustomAttribute.CustomAttributeTypes)SafeConvert.ToInt32(attr_rw["attribute_type"]);
                    switch (typeAtt)
                    {
                        case DbCustomAttribute.CustomAttributeTypes.Text:
                            // Text values compare as exact, case-sensitive strings after
                            // SafeConvert.
                            if (SafeConvert.ToString(attr_rw["article_attribute_value"]) == SafeConvert.ToString(pif_cas_row["custom_attribute_value"]))
                            {
                                count++;
                            }
                            break;
                        case DbCustomAttribute.CustomAttributeTypes.Whole_number:
                            if (SafeConvert.ToInt32(attr_rw["article_attribute_value"]) == SafeConvert.ToInt32(pif_cas_row["custom_attribute_value"]))
                            {
                                count++;
                            }
                            break;
                        case DbCustomAttribute.CustomAttributeTypes.Decimal_number:
                        case DbCustomAttribute.CustomAttributeTypes.Currency:
                            // Decimal and currency share a decimal comparison, so stored forms
                            // such as 5 and 5.00 count as equal if both convert to the same
                            // decimal.
                            if (SafeConvert.ToDecimal(attr_rw["article_attribute_value"]) == SafeConvert.ToDecimal(pif_cas_row["custom_attribute_value"]))
                            {
                                count++;
                            }
                            break;
                        case DbCustomAttribute.CustomAttributeTypes.Boolean:
                            if (SafeConvert.ToBoolean(attr_rw["article_attribute_value"]) == SafeConvert.ToBoolean(pif_cas_row["custom_attribute_value"]))
                            {
                                count++;
                            }
                            break;
                        case DbCustomAttribute.CustomAttributeTypes.Date:
                        case DbCustomAttribute.CustomAttributeTypes.DateTime:
                            DateTime articleDate = SafeConvert.ToDate(attr_rw["article_attribute_value"]);
                            DateTime pifCaseDate = SafeConvert.ToDate(pif_cas_row["custom_attribute_value"]);

                            // A value that converts to DateTime.MinValue never counts, even when
                            // both sides are MinValue. Dates match only when the full DateTime
                            // values are equal, time part included.
                            if (articleDate != DateTime.MinValue && pifCaseDate != DateTime.MinValue && articleDate == pifCaseDate)
                            {
                                count++;
                            }
                            break;
                        case DbCustomAttribute.CustomAttributeTypes.Multiple_make_sense_in_articles_c_kitchen:
                            // Both values are split on commas and one shared entry is enough.
                            // There is no trimming, so "a,b" and "b, c" share nothing, because "
                            // c" and "c" differ.
                            string[] arr_a = SafeConvert.ToString(attr_rw["article_attribute_value"]).Split(',');
                            string[] arr_b = SafeConvert.ToString(pif_cas_row["custom_attribute_value"]).Split(',');

                            if (arr_a.Intersect(arr_b).Any())
                            {
                                count++;
                            }
                            break;
                    }
                }

                // Example: with one case row of text value "Red", an article row holding "Red"
                // gives count 1 >= 1 and is added. With two case rows, "Red" and "Round", a text
                // row holding "Red" matches only the first, so count 1 < 2 and it is skipped. An
                // article is added once for each qualifying attribute row, so it can appear more
                // than once.
                if (count >= dt_attributes_by_case.Rows.Count)
                {
                    DataRow r = dt_res.NewRow();
                    r["id"] = attr_rw["article_id"];
                    r["code"] = attr_rw["code"];
                    r["description"] = attr_rw["description"];

                    dt_res.Rows.Add(r);
                }
            }
            // Empty but not null when cases exist and no article qualified, so callers must test
            // Rows.Count, not only null.
            return dt_res;
        }

        /// <summary>
        /// Lists the valid articles and menus covered by the given ABC ids, both by group
        /// membership and by direct item reference. It returns null for an empty id list. UNION
        /// drops rows that are exact duplicates across the four branches.
        /// </summary>
        public static DataTable GetAbcGroupsResults(StringCollection idList)
        {
            if (idList.Count > 0)
            {
                // The translated labels have single quotes doubled so they can sit inside SQL
                // string literals. The item_type text is later compared with Trl.T("Articles"), so
                // both places must use the same translation key. Menu codes are cast to VARCHAR so
                // the columns line up with the article code column for the UNION.
                return Globals.SelectDataTable($@"SELECT DISTINCT '{Trl.T("Articles").Replace("'", "''")}' AS item_type, a.code, a.description, a.id 
                                   FROM abc JOIN abc_items ai ON ai.abc_id=abc.id 
                                   JOIN articles a ON a.abc_group_id=ai.group_id 
                                   WHERE a.is_valid=1 AND ai.function_num = {2} {SqlHelper.GetIdListSqlFilter("abc.id", idList)} 
                                   UNION 
                                   SELECT DISTINCT '{Trl.T("Articles").Replace("'", "''")}' AS item_type, a.code, a.description, a.id 
                                   FROM abc JOIN abc_items ai ON ai.abc_id=abc.id 
                                    JOIN articles a ON a.id=ai.data_id 
                                   WHERE a.is_valid=1 AND ai.function_num = {2} {SqlHelper.GetIdListSqlFilter("abc.id", idList)} 
                                   UNION 
                                   SELECT DISTINCT '{Trl.T("Menus").Replace("'", "''")}' AS item_type, CAST(a.code AS VARCHAR) code, a.description, a.id 
                                   FROM abc JOIN abc_items ai ON ai.abc_id=abc.id 
                                    JOIN menus a ON a.abc_group_id=ai.group_id 
                                   WHERE a.is_valid=1 AND ai.function_num = {89} {SqlHelper.GetIdListSqlFilter("abc.id", idList)} 
                                   UNION 
                                   SELECT DISTINCT '{Trl.T("Menus").Replace("'", "''")}' AS item_type, CAST(a.code AS VARCHAR) code, a.description, a.id 
                                   FROM abc JOIN abc_items ai ON ai.abc_id=abc.id 
                                    JOIN menus a ON a.id=ai.data_id 
                                   WHERE a.is_valid=1 AND ai.function_num = {89} {SqlHelper.GetIdListSqlFilter("abc.id", idList)} ");
            }
            return null;
        }

        /// <summary>
        /// Type 1 filters on simple actions: the promotion applies when the article's four group
        /// ids equal the filter's. COALESCE to 0 makes a null group on the filter match only an
        /// article whose group is also null or 0.
        /// </summary>
        public static int[] GetSimpleActionsPromotionsByGroups(int articleId)
        {
            SqlParser sql = new SqlParser($@"SELECT P.id, P.code, P.description, P.valid_from, P.valid_to, NULL 'psid', 0 'APTCOLOR'
          FROM       promotions                 P
          INNER JOIN promotion_simple_actions   PSA  ON PSA.promotion_id           = P.id
          INNER JOIN promo_items_complex_filter PICF ON PSA.item_complex_filter_id = PICF.id
          INNER JOIN articles                   A    ON COALESCE(A.group_a_id, 0) = COALESCE(PICF.group_a_id, 0) AND
                                                        COALESCE(A.group_b_id, 0) = COALESCE(PICF.group_b_id, 0) AND
                                                        COALESCE(A.group_c_id, 0) = COALESCE(PICF.group_c_id, 0) AND
                                                        COALESCE(A.group_d_id, 0) = COALESCE(PICF.group_d_id, 0) AND
                                                        A.id = {articleId}
          WHERE PICF.complex_filter_type = 1
          !!VisibilityChildFilter(P.)");

            // SqlParser.ToString() gives the final SQL text that runs, including the expansion of
            // the !! placeholder.
            return ExtractPromotionsByGroups(sql.ToString());
        }

        /// <summary>
        /// Same group matching as the simple action query, but it reaches the filter through
        /// promotion item groups and their items.
        /// </summary>
        public static int[] GetActionsPromotionsByGroups(int articleId)
        {
            SqlParser sql = new SqlParser($@"SELECT P.id, P.code, P.description, P.valid_from, P.valid_to, NULL 'psid', 0 'APTCOLOR'
          FROM       promotions                 P
          INNER JOIN promotion_item_groups      PIG  ON PIG.promotion_id           = P.id 
          INNER JOIN promotion_items            PI   ON PI.promotion_item_group_id = PIG.id 
          INNER JOIN promo_items_complex_filter PICF ON PICF.id                    = PI.item_complex_filter_id
          INNER JOIN articles                   A    ON COALESCE(A.group_a_id, 0) = COALESCE(PICF.group_a_id, 0) AND
                                                        COALESCE(A.group_b_id, 0) = COALESCE(PICF.group_b_id, 0) AND
                                                        COALESCE(A.group_c_id, 0) = COALESCE(PICF.group_c_id, 0) AND
                                                        COALESCE(A.group_d_id, 0) = COALESCE(PICF.group_d_id, 0) AND
                                                        A.id = {articleId}
           WHERE PICF.complex_filter_type = 1
           !!VisibilityChildFilter(P.)");

            return ExtractPromotionsByGroups(sql.ToString());
        }

        /// <summary>
        /// Collects distinct promotion ids in the order of the query rows. The same promotion can
        /// come back once for each matching action or item, so Contains removes the repeats.
        /// </summary>
        private static int[] ExtractPromotionsByGroups(string sql)
        {
            List<int> result = new List<int>();
            var dt = Globals.SelectDataTable(sql);

            foreach (DataRow dr in dt.Rows)
            {
                var promoId = dr["id"].ToInt32();
                if (!result.Contains(promoId))
                {
                    result.Add(promoId);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Type 2 filters on simple actions: it returns one row for each promotion, action and
        /// attribute case. The article is not part of the SQL, so the matching against articleId
        /// happens in the extractor.
        /// </summary>
        public static int[] GetSimpleActionsPromotionsByComplexFilterTypeAsCustomAttributeCases(int articleId)
        {
            SqlParser sql = new SqlParser($@"SELECT P.id PromoId, P.description PromoDesc, PSA.id SimplePromoActionId, 
                      PICF.description PromoItemComplxFilterId, PCFC.custom_attr_cases_id CustomAttrCasesId
                      from promotions P
                      INNER JOIN promotion_simple_actions PSA    ON PSA.promotion_id           = P.id
                      INNER JOIN promo_items_complex_filter PICF ON PICF.id                    = PSA.item_complex_filter_id
                      INNER JOIN promo_complex_filter_cases PCFC ON PCFC.promo_items_filter_id = PICF.id
                      WHERE PICF.complex_filter_type = 2
                      !!VisibilityChildFilter(P.)");

            return ExtractPromotionsByComplexFilterTypeAsCustomAttributeCases(sql.ToString(), articleId);
        }

        /// <summary>
        /// Item group counterpart of the simple action case query, giving the same PromoId and
        /// CustomAttrCasesId columns that the extractor reads.
        /// </summary>
        public static int[] GetActionsPromotionsByComplexFilterTypeAsCustomAttributeCases(int articleId)
        {
            SqlParser sql = new SqlParser($@"SELECT P.id PromoId, P.description PromoDesc, PICF.description PromoItemComplxFilterId, 
                      PCFC.custom_attr_cases_id CustomAttrCasesId
                      FROM       promotions P
                      INNER JOIN promotion_item_groups      PIG  ON PIG.promotion_id           = P.id 
                      INNER JOIN promotion_items            PI   ON PI.promotion_item_group_id = PIG.id 
                      INNER JOIN promo_items_complex_filter PICF ON PICF.id                    = PI.item_complex_filter_id
                      INNER JOIN promo_complex_filter_cases PCFC ON PCFC.promo_items_filter_id = PICF.id
                      WHERE PICF.complex_filter_type = 2
                      !!VisibilityChildFilter(P.)");

            return ExtractPromotionsByComplexFilterTypeAsCustomAttributeCases(sql.ToString(), articleId);
        }

        /// <summary>
        /// Groups the case ids by promotion. A promotion is kept when GetAttributesResults returns
        /// rows for its cases, restricted to the article.
        /// </summary>
        public static int[] ExtractPromotionsByComplexFilterTypeAsCustomAttributeCases(string sql, int articleId)
        {
            // Empty input or a failed query gives an empty array instead of null, so callers can
            // always iterate the result.
            if (string.IsNullOrEmpty(sql))
            {
                return new int[0];
            }

            DataTable aux_dt = Globals.SelectDataTable(sql);
            if (aux_dt == null)
            {
                return new int[0];
            }

            // Maps each promotion to its distinct case ids, because one promotion can reach the
            // same case through several actions or items.
            Dictionary<int, List<int>> auxPromotions = new Dictionary<int, List<int>>();
            foreach (DataRow dr in aux_dt.Rows)
            {
                var pId = dr["PromoId"].ToInt32();
                var csId = dr["CustomAttrCasesId"].ToInt32();

                if (!auxPromotions.ContainsKey(pId))
                {
                    auxPromotions[pId] = new List<int>();
                }

                if (!auxPromotions[pId].Contains(csId))
                {
                    auxPromotions[pId].Add(csId);
                }
            }

            List<int> finalPromotions = new List<int>();

            foreach (var promoKey in auxPromotions.Keys)
            {
                var sc = new StringCollection();

                auxPromotions[promoKey].ForEach(y => sc.Add(y.ToString()));

                // All of a promotion's cases are checked in one call so that GetAttributesResults
                // weighs them together. A null result, meaning no case rows exist, makes the
                // lifted comparison false, so the promotion is dropped.
                if (GetAttributesResults(sc, articleId)?.Rows.Count > 0)//everything else will return true by default becouse this functional needs this attributes and values all of it to mach
                {
                    finalPromotions.Add(promoKey);
                }
            }

            return finalPromotions.ToArray();
        }

        /// <summary>
        /// Type 3 filters on simple actions: it returns the ABC ids for each promotion, and the
        /// extractor expands them into articles.
        /// </summary>
        public static int[] GetSimpleActionsPromotionsByComplexFilterTypeAsAbcGroups(int articleId)
        {
            SqlParser sql = new SqlParser($@"SELECT P.id PromoId, P.description PromoDesc, PSA.id SimplePromoActionId, 
                      PICF.description PromoItemComplxFilterId, PCFA.abc_id GroupsId
                      FROM promotions P
                        INNER JOIN promotion_simple_actions   PSA   ON PSA.promotion_id = P.id
                        INNER JOIN promo_items_complex_filter PICF  ON PICF.id = PSA.item_complex_filter_id
                        INNER JOIN promo_complex_filter_abc   PCFA  ON PCFA.promo_items_filter_id = PICF.id
                      WHERE PICF.complex_filter_type = 3
                      !!VisibilityChildFilter(P.)");

            return ExtractPromotionsByComplexFilterTypeAsAbcGroups(sql.ToString(), articleId);
        }

        /// <summary>
        /// Item group counterpart. The item id is given the alias SimplePromoActionId so both
        /// queries share the same column names.
        /// </summary>
        public static int[] GetActionsPromotionsByComplexFilterTypeAsAbcGroups(int articleId)
        {
            SqlParser sql = new SqlParser($@"SELECT P.id PromoId, P.description PromoDesc, PI.id SimplePromoActionId, 
                      PICF.description PromoItemComplxFilterId, PCFA.abc_id GroupsId
                      FROM       promotions P
                      INNER JOIN promotion_item_groups       PIG  ON PIG.promotion_id           = P.id 
                      INNER JOIN promotion_items             PI   ON PI.promotion_item_group_id = PIG.id 
                      INNER JOIN promo_items_complex_filter  PICF ON PICF.id                    = PI.item_complex_filter_id
                      INNER JOIN promo_complex_filter_abc PCFA ON PCFA.promo_items_filter_id = PICF.id
                      WHERE PICF.complex_filter_type = 3
                      !!VisibilityChildFilter(P.)");

            return ExtractPromotionsByComplexFilterTypeAsAbcGroups(sql.ToString(), articleId);
        }

        /// <summary>
        /// Same grouping as the case extractor, but the values collected are ABC ids, and matching
        /// happens in C# against the expanded article list instead of inside SQL.
        /// </summary>
        public static int[] ExtractPromotionsByComplexFilterTypeAsAbcGroups(string sql, int articleId)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return new int[0];
            }

            DataTable aux_dt = Globals.SelectDataTable(sql);
            if (aux_dt == null)
            {
                return new int[0];
            }

            Dictionary<int, List<int>> auxPromotions = new Dictionary<int, List<int>>();
            foreach (DataRow dr in aux_dt.Rows)
            {
                var pId = dr["PromoId"].ToInt32();
                var csId = dr["GroupsId"].ToInt32();

                if (!auxPromotions.ContainsKey(pId))
                {
                    auxPromotions[pId] = new List<int>();
                }

                if (!auxPromotions[pId].Contains(csId))
                {
                    auxPromotions[pId].Add(csId);
                }
            }

            List<int> finalPromotions = new List<int>();
            // Translated once, outside the loop. It must equal the item_type label written by
            // GetAbcGroupsResults, or no article row would ever match.
            var saved_Groups_GroupsType = Trl.T("Articles");

            foreach (var promoKey in auxPromotions.Keys)
            {
                var sc = new StringCollection();

                auxPromotions[promoKey].ForEach(y => sc.Add(y.ToString()));

                // This returns every article and menu for the promotion's ABC ids, not only the
                // requested one, so the loop below searches for it.
                DataTable dt = GetAbcGroupsResults(sc);

                if (dt != null)//everything else will return true by default becouse this functional needs this attributes and values all of it to mach
                {
                    foreach (DataRow item in dt.Rows)
                    {
                        // Menu rows are skipped by the label test, because a menu id could equal
                        // the article id. The upper-case column names still resolve, because
                        // DataRow name lookup ignores case when no column names clash.
                        if (saved_Groups_GroupsType == SafeConvert.ToString(item["ITEM_TYPE"]) && articleId == item["ID"].ToInt32())
                        {
                            finalPromotions.Add(promoKey);
                            // Stops after the first hit, so each promotion is added at most once.
                            break;
                        }
                    }
                }
            }

            // Promotions with no matching article row, or with no ABC rows at all, are left out of
            // the result.
            return finalPromotions.ToArray();
        }


    }
}
