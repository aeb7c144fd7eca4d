/*
 * Loads promotion item complex filters from the local database and applies one by ID to a
 * promotion item. The first read of ItemComplexFilters loads every filter, ordered by code. For
 * each filter it also loads its attribute cases, each with its custom attributes, and its ABC
 * groups, each with the valid menu and article IDs they reach. The result is cached for the life
 * of the helper. A missing table yields an empty array at that level instead of an error.
 */
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.BusinessLogic {
	public class PromoItemsComplexFilterHelper {
		/// <summary>
		/// Null means not loaded yet; an empty result is cached too, so loading runs at most once.
		/// </summary>
		private DbPromoItemsComplexFilter[] _itemComplexFilters = null;
		private LocalDB _localDB;

		public PromoItemsComplexFilterHelper(LocalDB localDB) {
			_localDB = localDB;
		}

		public DbPromoItemsComplexFilter[] ItemComplexFilters {
			get {
				if (_itemComplexFilters == null)
					_itemComplexFilters = LoadPromoItemComplexFilters();
				return _itemComplexFilters;
			}
		}

		public DbPromoItemsComplexFilter GetItemComplexFilterByID(int ID) {
			return ItemComplexFilters.FirstOrDefault(itemComplexFilter => itemComplexFilter.ID == ID);
		}

		public void ApplyComplexFilter(PromotionItem myPromotionItem, int complexFilterId) {
			// An unknown ID makes this a no-op.
			GetItemComplexFilterByID(complexFilterId)?.Apply(myPromotionItem);
		}
		
		private DbPromoItemsComplexFilter[] LoadPromoItemComplexFilters() {
			DbPromoItemsComplexFilter[] ret = new DbPromoItemsComplexFilter[0];
			if (_localDB.TableExists("promo_items_complex_filter")) {
				string strSql = string.Format("SELECT * FROM promo_items_complex_filter ORDER BY code");
				ret = _localDB.SelectObjectArray<DbPromoItemsComplexFilter>(strSql);
				// Each filter costs two more queries, and each case and group more again.
				foreach (DbPromoItemsComplexFilter filter in ret) {
					filter.PromoItemsComplexFilterCases = LoadItemComplexFiltersAttributesCases(filter.ID);
					filter.PromoItemsComplexFilterGroups = LoadItemComplexFiltersAbcCGroups(filter.ID);
				}
			}
			return ret;
		}

		private DbPromoItemsComplexFilterCases[] LoadItemComplexFiltersAttributesCases(int ID) {
			DbPromoItemsComplexFilterCases[] ret = new DbPromoItemsComplexFilterCases[0];
			// Without this table the filter gets no cases, and custom attributes are not queried.
			if (_localDB.TableExists("promo_complex_filter_cases")) {
				string strSql = string.Format("SELECT * FROM promo_complex_filter_cases where promo_items_filter_id={0}", ID);
				ret = _localDB.SelectObjectArray<DbPromoItemsComplexFilterCases>(strSql);
				foreach (DbPromoItemsComplexFilterCases filterCase in ret) {
					filterCase.CustomAttributes = LoadCustomAttributesCases(filterCase.CustomAttrCasesID);
				}
			}
			return ret;
		}

		private DbPromoItemsComplexFilterAbcGroups[] LoadItemComplexFiltersAbcCGroups(int ID) {
			DbPromoItemsComplexFilterAbcGroups[] ret = new DbPromoItemsComplexFilterAbcGroups[0];
			if (_localDB.TableExists("promo_complex_filter_abc")) {
				string strSql = string.Format("SELECT * FROM promo_complex_filter_abc WHERE promo_items_filter_id={0}", ID);
				ret = _localDB.SelectObjectArray<DbPromoItemsComplexFilterAbcGroups>(strSql);
				foreach (DbPromoItemsComplexFilterAbcGroups filterCase in ret) {
					filterCase.MenuIDsABCs = LoadMenusIDsABC(filterCase.ABCID);
					filterCase.ArticleIDsABCs = LoadArticlesIDsABC(filterCase.ABCID);
				}
			}
			return ret;
		}
		private int[] LoadArticlesIDsABC(int ABCID) {
			int[] ret = new int[0];
			// The UNION joins articles linked to the ABC directly by id with those linked through
			// their ABC group, keeps only valid ones and drops duplicates; both parts filter items
			// on function_num equal to KeyData.KeyArticle.
			string strSql = string.Format(@"SELECT a.id article_id FROM articles a join abc_items ai on ai.data_id=a.id join abc on abc.id=ai.abc_id  
        where a.is_valid=1 AND abc.id={0} AND ai.function_num={1} 
        UNION
        SELECT a.id article_id FROM articles a join abc_items ai on ai.group_id=a.abc_group_id join abc on abc.id=ai.abc_id 
        where a.is_valid=1 AND abc.id={0} AND ai.function_num={1} and a.abc_group_id is not null", ABCID, KeyData.KeyArticle);
			// A null table leaves the empty array; otherwise each row's article_id is converted
			// with SafeConvert.
			var table = _localDB.ExecuteDataTable(strSql);
			if (table != null) {
				ret = new int[table.Rows.Count];
				for (int i = 0; i < table.Rows.Count; i++) {
					ret[i] = SafeConvert.ToInt32(table.Rows[i]["article_id"]);
				}
			}
			return ret;
		}
		
		private int[] LoadMenusIDsABC(int ABCID) {
			int[] ret = new int[0];
			// Same two-part query as for articles, run against menus and also filtering on
			// KeyData.KeyArticle.
			string strSql = string.Format(@"SELECT a.id menu_id FROM menus a join abc_items ai on ai.data_id=a.id join abc on abc.id=ai.abc_id  
        where a.is_valid=1 AND abc.id={0} AND ai.function_num={1} 
        UNION
        SELECT a.id menu_id FROM menus a join abc_items ai on ai.group_id=a.abc_group_id join abc on abc.id=ai.abc_id 
        where a.is_valid=1 AND abc.id={0} AND ai.function_num={1} and a.abc_group_id is not null", ABCID, KeyData.KeyArticle);
			var table = _localDB.ExecuteDataTable(strSql);
			if (table != null) {
				ret = new int[table.Rows.Count];
				for (int i = 0; i < table.Rows.Count; i++) {
					ret[i] = SafeConvert.ToInt32(table.Rows[i]["menu_id"]);
				}
			}
			return ret;
		}

		private DbCustomAttribute[] LoadCustomAttributesCases(int caseID) {
			DbCustomAttribute[] ret = new DbCustomAttribute[0];
			if (_localDB.TableExists("custom_attr_cases_data")) {
				// Each attribute row takes its value from the case data and its category code and
				// description from the joined category.
				string strSql = string.Format(@"SELECT ca.id, ca.attribute_name, ca.attribute_type, ca.category_id, cad.custom_attribute_value attribute_value,         
                  cac.code category_code, cac.description category_desc
                  FROM  custom_attributes ca join custom_attr_cases_data cad on cad.custom_attribute_id = ca.id
                    join custom_attr_categories cac on cac.id = ca.category_id where cad.custom_attr_cases_id ={0}", caseID);
				ret = _localDB.SelectObjectArray<DbCustomAttribute>(strSql);
			}
			return ret;
		}
	}
}
