/*
 * Answers promotion and item questions from the local database by building SQL strings and running
 * them through ExecuteScalar, ExecuteDataTable and SelectObject. It decides whether a promotion's
 * item groups can reach automatically generated modifier menus, and expands groups flagged as
 * no-mix into one promotion copy per combination of items. It collects menus targeted by
 * total-price discount actions and loads an article's or menu's custom and dietary attributes.
 * GetDietaryAttributes fills DbCache.CacheDietaryAttributes, keyed by item type and then item ID,
 * and CheckCurrentCategories reads that cache before calling it. Complex filter lookups go through
 * a helper created on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autofac;
using Newtonsoft.Json;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Update;
using QUAVORIX.Update.Components;
using Control = System.Windows.Forms.Control;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB : IDisposable, IArticleRepository, IDiscountRepository, IPaymentRepository,
        IPricelevelRepository, IPriceRepository, IShopRepository, IVisibilityRepository, ICustomerRepository,
        ICurrencyRepository, IVoucherRepository, IDigitalPaymentRepository, ICreditCardRepository,
        IOperatorsRepository, ICausalRepository
    {
        #region Other

        /// <summary>
        /// Initialize the second level flag value
        /// </summary>
        /// <param name="myPromotion"></param>
        private void InitSecondLevelFlagValue(DbPromotion myPromotion)
        {
            //verifico se esiste un gruppo valido
            if (myPromotion?.ItemGroups?.Where(itemGroup => itemGroup.Code != FakePromotionGroupCode).Count() > 0)
            {
                // promoItems is a deferred LINQ query, so each Count, Where or Select below runs
                // SelectMany over the item groups again. The groups are in memory, so every pass
                // yields the same items.
                var promoItems = myPromotion.ItemGroups.SelectMany(pig => pig.ValidItems);

                // Each entry is one alternative condition on a menu. They are later joined with
                // OR, so a menu matching any single clause is counted.
                var filterClauses = new List<string>();

                // The enum member name is put directly into the column name,
                // menus.group_{name}_id, so renaming a GroupFamily member changes the generated
                // SQL.
                foreach (var group in Enum.GetValues(typeof(GroupFamily)).OfType<GroupFamily>().Where(group => group != GroupFamily.None))
                {
                    // IDs of zero or less are dropped, and Distinct keeps repeated group IDs out
                    // of the list passed to the filter helper.
                    var groupIDs = promoItems.Where(pi => pi.Group == group).Select(pi => pi.GroupID).Where(id => id > 0).Distinct();
                    if (groupIDs.Count() > 0)
                    {
                        // A clause is added only when at least one positive ID exists, so an empty
                        // collection never reaches SqlHelper.GetFilterList.
                        filterClauses.Add(SqlHelper.GetFilterList(groupIDs.ToStringCollection(), $"menus.group_{group}_id", false, false));
                    }
                }

                // Same rule for items bound to a specific menu: only positive, distinct menu IDs
                // produce a clause on menus.id.
                var menuIDs = promoItems.Select(pi => pi.MenuID).Where(id => id > 0).Distinct();
                if (menuIDs.Count() > 0)
                {
                    filterClauses.Add(SqlHelper.GetFilterList(menuIDs.ToStringCollection(), "menus.id", false, false));
                }

                // SUPP-99344
                filterClauses.AddRange(promoItems.Select(pi => pi.ItemComplexFilter)
                                                 .Where(icf => icf?.FilterType == QUAVORIX.Core.DataClasses.DbPromoItemsComplexFilter.ComplexFilterType.ABGroupFilter)
                                                 .Select(icf => $"(menus.group_a_id = {icf.GroupAID} AND menus.group_b_id = {icf.GroupBID} AND menus.group_c_id = {icf.GroupCID} AND menus.group_d_id = {icf.GroupDID})").Distinct());

                // SUPP-100099
                var abcs = promoItems.Select(pi => pi.ItemComplexFilter)
                                     .Where(icf => icf?.FilterType == QUAVORIX.Core.DataClasses.DbPromoItemsComplexFilter.ComplexFilterType.ABFullSelection)
                                     .SelectMany(icf => icf.ABCs)
                                     .SelectMany(icfaabc => icfaabc.MenuIDsABCs).Distinct().ToStringCollection();
                // The IDs gathered from full-selection complex filters are matched against abc.id,
                // which is reachable only through the LEFT OUTER JOINs on abc_items and abc in the
                // query below.
                if (abcs?.Count > 0) filterClauses.Add(SqlHelper.GetFilterList(abcs, "abc.id", false, false));
                
                // If items exist but none produced a clause, the empty-list branch below would add
                // no filter and count every eligible modifier menu. A clause comparing menus.id
                // with -1 is added instead, so the promotion is not marked second level by
                // accident.
                if (promoItems.Count() > 0 && filterClauses.Count == 0)
                {
                    Trace.TrcFull("This means that promotion defines one or more item groups, but none of them is applicable to menus, so no menu would ever activate this promotion");
                    filterClauses.Add("menus.id == -1");
                }

                // Counts menus of the two modifier menu types that have auto_menu_generation set
                // to 1 and at least one menu_prices row. The OR-joined clauses are wrapped in one
                // pair of parentheses so they combine with the fixed conditions as a single AND
                // term. The joins can repeat a menu row, which is harmless because the count is
                // only compared with zero.
                var sql = $@"SELECT COUNT(*) FROM menus 
LEFT OUTER JOIN abc_items ai ON ai.group_id = menus.abc_group_id 
LEFT OUTER JOIN abc ON abc.id = ai.abc_id
WHERE " +
$"menu_type IN ({(int)DbMenu.Prices.MenuModifiers1}, {(int)DbMenu.Prices.MenuModifiers2}) " +
$"AND auto_menu_generation = {1} " +
string.Format(@"AND EXISTS(SELECT * FROM menu_prices WHERE menu_id = menus.id) {0}"
, filterClauses.Count == 0 ? "" : " AND (" + string.Join(" OR ", filterClauses.ToArray()) + ")");

                // Any matching menu sets the flag to true. When the promotion is null or has no
                // group other than FakePromotionGroupCode, the method returns without touching
                // SecondLevelPromotion, so it keeps its previous value.
                myPromotion.SecondLevelPromotion = Convert.ToInt32(ExecuteScalar(sql)) > 0;
            }
        }

        /// <summary>
        /// SUPP-98332 - Metodo per ottenere tutti i complex filter in modo da evitare riuso indiscriminato di queryo non piu' utilizzate/referenziate all'interno del prodotto
        /// </summary>
        /// <returns></returns>
        [Obsolete("Please use ComplexFilterHelper.ItemComplexFilters")]
        public DbPromoItemsComplexFilter[] GetItemComplexFilters() => ItemComplexFilters;

        /// <summary>
        /// SUPP-98332 - Metodo per ottenere tutti i complex filter in modo da evitare riuso indiscriminato di queryo non piu' utilizzate/referenziate all'interno del prodotto
        /// </summary>
        [Obsolete("Please use ComplexFilterHelper.ItemComplexFilters")]
        public DbPromoItemsComplexFilter[] ItemComplexFilters => ComplexFilterHelper.ItemComplexFilters;

        /// <summary>
        /// BusinessLogic - Helper for promotion item complex filters
        /// </summary>
        public PromoItemsComplexFilterHelper ComplexFilterHelper
        {
            // Creates the helper on first access, passing this instance to it. Later reads return
            // the same instance, so every caller shares one helper.
            get
            {
                if (_promoItemComplexFiltersHelper == null)
                    _promoItemComplexFiltersHelper = new PromoItemsComplexFilterHelper(this);

                return _promoItemComplexFiltersHelper;
            }
        }

        /// <summary>
        /// Linear search over the helper's filter array. Returns null when no filter has the given
        /// ID.
        /// </summary>
        [Obsolete("Please use method ComplexFilterHelper.GetItemComplexFilterByID")]
        public DbPromoItemsComplexFilter GetItemComplexFilterByID(int ID) =>
            ItemComplexFilters.FirstOrDefault(itemComplexFilter => itemComplexFilter.ID == ID);

        /// <summary>
        /// The null-conditional yields null when the filter ID is unknown, instead of throwing.
        /// </summary>
        [Obsolete()]
        public DbPromoItemsComplexFilterCases[] GetItemComplexFiltersAttributesCases(int ID) =>
            GetItemComplexFilterByID(ID)?.PromoItemsComplexFilterCases;

        /// <summary>
        /// Same as above: an unknown ID gives null rather than an empty array.
        /// </summary>
        [Obsolete()]
        public DbPromoItemsComplexFilterAbcGroups[] GetItemComplexFiltersAbcCGroups(int ID) =>
            GetItemComplexFilterByID(ID)?.PromoItemsComplexFilterGroups;

        /// <summary>
        /// SUPP-110174
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public Dictionary<int, Tuple<string, string, string>> GetItemCustomAttributesTranslate(Type itemType, int itemID, int? languageId = null)
        {
            // Keyed by custom attribute ID. Each tuple holds the category description, the
            // attribute name and the attribute value, in that order.
            var resultCustAttributes = new Dictionary<int, Tuple<string, string, string>>();

            //Carico le categoria attributi dietetici 
            var sqlCustAttributes = @"SELECT ca.id, cac.id category_id, cac.code category_code, ca.attribute_type, COALESCE(lcal.description, lcam.description, ca.attribute_name) AS attribute_name, COALESCE(lal.description, lel.description, cac.description) AS category_desc, COALESCE(lcadl.description, lcadm.description, cad.custom_attribute_value) attribute_value FROM custom_attributes ca INNER JOIN custom_attr_data cad ON(cad.custom_attribute_id = ca.id) ";

            //Verifico se l'attributo crad è sull'articolo
            if (itemType == typeof(DbArticle))
            {
                // The join picks which custom_attr_data column links the value to the item,
                // article_id or menu_id. For any other type neither join nor the ID condition
                // further down is added, so the query is not limited to one item.
                sqlCustAttributes += "INNER JOIN articles art ON(art.id = cad.article_id) ";
            }
            else if (itemType == typeof(DbMenu))
            {
                sqlCustAttributes += "INNER JOIN menus menu ON(menu.id = cad.menu_id) ";
            }

            // Each translated text falls back in three steps via COALESCE: the requested language
            // (languageId, or Trl.CurrentLanguageID when it is null), then Trl.SystemLanguageID,
            // then the untranslated base column. WHERE 1=1 lets every later condition start with
            // AND.
            sqlCustAttributes += $"INNER JOIN custom_attr_categories cac ON(cac.id = ca.category_id) LEFT JOIN lan_custom_attr_categories lal ON (lal.field_name = 'DESCRIPTION' AND lal.language_id = {(languageId ?? Trl.CurrentLanguageID)} AND lal.parent_id = cac.id) LEFT JOIN lan_custom_attr_categories lel ON (lel.field_name = 'DESCRIPTION' AND lel.language_id = {Trl.SystemLanguageID} AND lel.parent_id = cac.id) LEFT JOIN lan_custom_attributes lcal ON (lcal.field_name = 'ATTRIBUTE_NAME' AND lcal.language_id = {(languageId ?? Trl.CurrentLanguageID)} AND lcal.parent_id = ca.id) LEFT JOIN lan_custom_attributes lcam ON (lcam.field_name = 'ATTRIBUTE_NAME' AND lcam.language_id = {Trl.SystemLanguageID} AND lcam.parent_id = ca.id) LEFT JOIN lan_custom_attr_data lcadl ON(lcadl.field_name = 'CUSTOM_ATTRIBUTE_VALUE' AND lcadl.language_id = {(languageId ?? Trl.CurrentLanguageID)}  AND lcadl.parent_id = cad.id) LEFT JOIN lan_custom_attr_data lcadm ON(lcadm.field_name = 'CUSTOM_ATTRIBUTE_VALUE' AND lcadm.language_id = {Trl.SystemLanguageID}  AND lcadm.parent_id = cad.id) WHERE 1=1 ";

            if (itemType == typeof(DbArticle))
            {
                sqlCustAttributes += $"AND art.id= {itemID} ";
            }
            else if (itemType == typeof(DbMenu))
            {
                sqlCustAttributes += $"AND menu.id= {itemID} ";
            }

            // itemID is an int, so interpolating it into the WHERE clause cannot add SQL text.
            var dtAttributes = ExecuteDataTable(sqlCustAttributes);

            // A null result gives an empty dictionary, so callers can iterate the result without a
            // null check.
            if (dtAttributes == null || dtAttributes.Rows == null)
            {
                return resultCustAttributes;
            }

            foreach (DataRow r in dtAttributes.Rows)
            {
                // Dictionary.Add throws if the same attribute ID appears in two rows, and this
                // method does not catch it.
                resultCustAttributes.Add(SafeConvert.ToInt32(r["id"]), Tuple.Create(SafeConvert.ToString(r["category_desc"]), SafeConvert.ToString(r["attribute_name"]), SafeConvert.ToString(r["attribute_value"])));
            }
            return resultCustAttributes;
        }

        /// <summary>
        /// Restituiscie i DIETESTY se sono presenti
        /// SUPP-101686
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public Dictionary<int, DbCustomAttribute> GetDietaryAttributes(Type itemType, int itemID)
        {
            //Deve essere un articolo oppure un menu
            if (itemType != typeof(DbArticle) && itemType != typeof(DbMenu))
            {
                // Types other than article and menu return null without querying and without
                // touching the cache.
                return null;
            }

            try
            {
                //Se è presente in cache la utilizzo
                if (DbCache.CacheDietaryAttributes.ContainsKey(itemType) && DbCache.CacheDietaryAttributes[itemType].ContainsKey(itemID))
                {
                    // The cached entry may itself be null, because items without dietary
                    // attributes are cached as null. A null return therefore means either no
                    // attributes or a failure below.
                    return DbCache.CacheDietaryAttributes[itemType][itemID];
                }


                //Carico le categoria attributi dietetici 
                var sqlCategories = @"SELECT ca.id, cac.id category_id, cac.code category_code, ca.attribute_type, ca.attribute_name AS attribute_name, cac.description AS category_desc , cad.custom_attribute_value AS attribute_value , cad.id AS attribute_value_id FROM custom_attributes ca INNER JOIN custom_attr_data cad ON(cad.custom_attribute_id = ca.id) INNER JOIN custom_attr_categories cac ON(cac.id = ca.category_id) ";

                //Verifico se l'attributo crad è sull'articolo
                if (itemType == typeof(DbArticle))
                {
                    sqlCategories += "INNER JOIN articles art ON(art.id = cad.article_id) ";
                }
                else if (itemType == typeof(DbMenu))
                {
                    sqlCategories += "INNER JOIN menus menu ON(menu.id = cad.menu_id) ";
                }

                // Keeps only attributes whose category is one of the four dietary category IDs
                // stored in system_parameters. Values stored as the string '0' are excluded.
                sqlCategories += $"WHERE (EXISTS(SELECT * FROM system_parameters WHERE dietary_allergens_id = cac.id) OR EXISTS(SELECT * FROM system_parameters WHERE dietary_properties_id = cac.id) OR EXISTS(SELECT * FROM system_parameters WHERE dietary_nutr_values_id = cac.id) OR EXISTS(SELECT * FROM system_parameters WHERE dietary_other_info_id = cac.id)) AND cad.custom_attribute_value != '0' ";

                if (itemType == typeof(DbArticle))
                {
                    sqlCategories += $"AND art.id= {itemID} ";
                }
                else if (itemType == typeof(DbMenu))
                {
                    sqlCategories += $"AND menu.id= {itemID} ";
                }

                // Each row becomes one DbCustomAttribute. The query's column aliases are what the
                // converter has to map onto its properties.
                var lstCA = LocalDBClassBase.ConvertDataTable<DbCustomAttribute>(ExecuteDataTable(sqlCategories)).ToList();

                Dictionary<int, DbCustomAttribute> dictAttr = null;
                // An empty result leaves dictAttr null, and that null is what gets cached for the
                // item.
                if (lstCA.Any())
                {
                    // ToDictionary throws on a repeated ID. The catch below then returns null and
                    // nothing is cached, so the query runs again on the next call.
                    dictAttr = lstCA.ToDictionary(m => m.ID);
                }

                // Add on the inner dictionary throws if the item ID was inserted after the cache
                // check above. That exception is also caught and logged.
                if (DbCache.CacheDietaryAttributes.ContainsKey(itemType))
                {
                    DbCache.CacheDietaryAttributes[itemType].Add(itemID, dictAttr);
                }
                else
                {
                    var cache = new Dictionary<Int32, Dictionary<Int32, DbCustomAttribute>>();
                    cache.Add(itemID, dictAttr);
                    // TryAdd does not replace an existing entry. If the type key appeared
                    // meanwhile, this item's new inner dictionary is discarded and the item stays
                    // uncached.
                    DbCache.CacheDietaryAttributes.TryAdd(itemType, cache);
                }

                return dictAttr;
            }
            catch (Exception ex)
            {
                // Any exception from the query, the conversion or the cache update is logged and
                // turned into a null result.
                Trace.LogException(ex);
                return null;
            }
        }


        /// <summary>
        /// Metodo che verifica se il menu o articolo contiene allergeni o proprieta' tra le categorie selezionate
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="itemID"></param>
        /// <param name="foundAllergen"></param>
        /// <param name="foundProperty"></param>
        /// <param name="listCustomAttributes"></param>
        public void CheckCurrentCategories(Type itemType, int itemID, out bool foundAllergen, out bool foundProperty, Dictionary<Int32, KeyValuePair<DbCustomAttribute, bool>> listCustomAttributes)
        {
            // Both outputs start false, so an empty or null filter list reports neither an
            // allergen nor a property.
            foundAllergen = false;
            foundProperty = false;

            if (listCustomAttributes == null || listCustomAttributes.Count == 0)
            {
                return;
            }

            try
            {
                //Controllo se ha la chache aggiornata
                if (DbCache.CacheDietaryAttributes.ContainsKey(itemType) && DbCache.CacheDietaryAttributes[itemType].ContainsKey(itemID) && DbCache.CacheDietaryAttributes[itemType][itemID] != null)
                {
                    // Only the attribute (the Key) of each pair is used to look up the item's
                    // attributes. The bool value is ignored.
                    foreach (var currentAttribute in listCustomAttributes.Values)
                    {
                        //Se l'attributo è presente in cache
                        if (DbCache.CacheDietaryAttributes[itemType][itemID].ContainsKey(currentAttribute.Key.ID))
                        {
                            //Controllo se è un allergene
                            if (DbCache.CacheDietaryAttributes[itemType][itemID][currentAttribute.Key.ID].CategoryID == SystemParameters.DietaryAllergensId)
                            {
                                // An allergen match returns at once and ends both passes.
                                // foundProperty keeps whatever value it had reached.
                                foundAllergen = true;
                                return;
                            }
                            //Se non ho ancora trovato una proprieta e l'attributo è una property
                            if (!foundProperty && DbCache.CacheDietaryAttributes[itemType][itemID][currentAttribute.Key.ID].CategoryID == SystemParameters.DietaryPropertiesId)
                            {
                                foundProperty = true;
                            }
                        }
                    }
                }

                //Se non è in cache lo legge dal DB
                var itemCustomAttributes = GetDietaryAttributes(itemType, itemID);

                //Controllo se ha le categorie richieste
                foreach (var currentAttribute in listCustomAttributes.Values)
                {
                    // Even when the cache pass ran without finding an allergen, execution
                    // continues here. GetDietaryAttributes then returns the same cached entry and
                    // the checks repeat, while foundProperty keeps its first-pass value. When the
                    // cache holds null for the item, the null is returned and this loop finds
                    // nothing.
                    if(itemCustomAttributes is not null && itemCustomAttributes.Count > 0 && itemCustomAttributes.ContainsKey(currentAttribute.Key.ID))
                    {
                        //Controllo se è un allergene
                        if (itemCustomAttributes[currentAttribute.Key.ID].CategoryID == SystemParameters.DietaryAllergensId)
                        {
                            foundAllergen = true;
                            return;
                        }
                        //Se non ho ancora trovato una proprieta e l'attributo è una property
                        if (!foundProperty && itemCustomAttributes[currentAttribute.Key.ID].CategoryID == SystemParameters.DietaryPropertiesId)
                        {
                            foundProperty = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and swallowed. The outputs keep whatever values were set
                // before the exception.
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// SUPP-87959
        /// Converte promozioni con noMix=true in molte promozioni con noMix=false (generazione combinazioni)
        /// </summary>
        /// <param name="promos"></param>
        /// <param name="originalPromo"></param>
        private void ExplodePromoNoMix(List<DbPromotion> promos, DbPromotion originalPromo)
        {
            // For each no-mix group ID, noMixValidItems holds the concrete items the group expands
            // into, and grpCounter holds how many. The combination code relies on both staying in
            // step, and on grpCounter.Keys enumerating in the same order each time, which holds
            // while the dictionary is not modified.
            var noMixValidItems = new Dictionary<int, List<PromotionItem>>();
            var grpCounter = new Dictionary<int, int>();
            foreach (var group in originalPromo.ItemGroups)
            {
                if (group.GroupNoItemMix)
                {
                    foreach (var vi in group.ValidItems)
                    {
                        if (!noMixValidItems.ContainsKey(group.ID)) noMixValidItems.Add(group.ID, new List<PromotionItem>());
                        //gestione gruppo articoli
                        if (vi.GroupID > 0 && vi.GroupLetter > 0)
                        {
                            //trova articoli alternativi appartenenti al gruppo
                            var sql = $"SELECT id FROM articles WHERE group_{(char)('a' + vi.GroupLetter - 1)}_id = {vi.GroupID} ";
                            // GroupLetter 1 selects column group_a_id, 2 selects group_b_id, and
                            // so on, through char arithmetic from 'a'. Each matching article
                            // becomes a copy with group and complex filter cleared, so the copy
                            // matches exactly one article.
                            var dtArticles = ExecuteDataTable(sql);
                            // A group with no articles skips the rest of this iteration, including
                            // the call to BL.PM.ExplodePromoItemNoMix further down.
                            if (dtArticles == null || dtArticles.Rows.Count == 0) continue; //il gruppo non contiene articoli
                            foreach (DataRow r in dtArticles.Rows)
                            {
                                var newII = vi.GetACopy();
                                newII.GroupID = 0;
                                newII.GroupLetter = 0;
                                newII.ArticleID = SafeConvert.ToInt32(r["id"]);
                                newII.ItemComplexFilter = null;
                                noMixValidItems[group.ID].Add(newII);
                                if (!grpCounter.ContainsKey(group.ID)) grpCounter.Add(group.ID, 1);
                                else grpCounter[group.ID]++;
                            }
                        }
                        else if (vi.GroupID == 0 && vi.ItemComplexFilter != null)
                        {
                            // All four group IDs of the complex filter must match. When no article
                            // matches, nothing is added, but execution still reaches the BL.PM
                            // call.
                            var sql = $"SELECT id FROM articles WHERE group_a_id = {vi.ItemComplexFilter.GroupAID} " +
                                $"AND group_b_id = {vi.ItemComplexFilter.GroupBID} " +
                                $"AND group_c_id = {vi.ItemComplexFilter.GroupCID} " +
                                $"AND group_d_id = {vi.ItemComplexFilter.GroupDID} ";
                            var dtArticles = ExecuteDataTable(sql);
                            if (dtArticles != null && dtArticles.Rows.Count > 0)
                            {
                                foreach (DataRow r in dtArticles.Rows)
                                {
                                    var newII = vi.GetACopy();
                                    newII.GroupID = 0;
                                    newII.GroupLetter = 0;
                                    newII.ArticleID = SafeConvert.ToInt32(r["id"]);
                                    newII.ItemComplexFilter = null;
                                    noMixValidItems[group.ID].Add(newII);
                                    if (!grpCounter.ContainsKey(group.ID)) grpCounter.Add(group.ID, 1);
                                    else grpCounter[group.ID]++;
                                }
                            }
                        }
                        else
                        {
                            // Items that are neither group nor complex-filter entries, such as a
                            // single article or menu, are copied unchanged as one option.
                            noMixValidItems[group.ID].Add(vi.GetACopy());
                            if (!grpCounter.ContainsKey(group.ID)) grpCounter.Add(group.ID, 1);
                            else grpCounter[group.ID]++;
                        }
                        //gestione menu figli (solo se promo di 2 livello, attenzione: un articolo di una promo 2 livello potrebbe apparire figlio di piu' menu !)

                        BL.PM.ExplodePromoItemNoMix(vi, group, ref noMixValidItems, ref grpCounter);
                    }
                }
            }
            // The combination count is the product of the per-group counts: groups with 3 and 4
            // options give 12. When no group added an option, the count stays 1 and one copy is
            // produced with its no-mix groups emptied, replacing the original.
            var totalItems = 1;
            foreach (var id in grpCounter.Keys)
            {
                totalItems *= grpCounter[id];
            }
            // Above 1000 combinations the method returns early and the original promotion stays in
            // the list unexpanded.
            if (totalItems > 1000)
            {
                Trace.Trc("**** WARNING: The promotion {0} - {1} explosion was aborted as more than 1000 combinations were found ({2})", originalPromo.Code, originalPromo.Description, totalItems);
                return;
            }

            // Each combination is an array with one slot per counted group, in the order of
            // grpCounter.Keys.
            var combinations = new List<PromotionItem[]>();
            for (int i = 0; i < totalItems; i++)
            {
                combinations.Add(new PromotionItem[grpCounter.Keys.Count]);
            }
            // Fills the slots like digits of a mixed-radix counter. For each group, repetitions is
            // the product of the counts of the groups after it. With counts A=2 and B=3 (total 6),
            // A gets repetitions 3 and outerLoop 1, giving A0 A0 A0 A1 A1 A1. B gets repetitions 1
            // and outerLoop 2, giving B0 B1 B2 B0 B1 B2. Each of the six pairs occurs once.
            int comIndex = 1;
            foreach (var grpID in grpCounter.Keys)
            {
                int repetitions = 1;
                bool start = false;
                foreach (var id in grpCounter.Keys)
                {
                    if (start) repetitions *= grpCounter[id];
                    if (id == grpID) start = true;
                }
                // ind only stays within totalItems when noMixValidItems[grpID] holds exactly
                // grpCounter[grpID] items.
                int outerLoop = totalItems / grpCounter[grpID] / repetitions;
                int ind = 0;
                for (int i = 0; i < outerLoop; i++)
                {
                    foreach (var pi in noMixValidItems[grpID])
                    {
                        for (int j = 0; j < repetitions; j++)
                        {
                            combinations[ind][comIndex - 1] = pi;
                            ind++;
                        }
                    }
                }
                comIndex++;
            }
            for (int i = 0; i < combinations.Count; i++)
            {
                // Each combination becomes a copy of the original with copied item groups.
                // NoMixCombinationNumber runs from 1 up to the combination count.
                DbPromotion newPromo = (DbPromotion)originalPromo.GetACopy();
                newPromo.NoMixCombinationNumber = i + 1; //numerazione combinazioni parte da 1
                newPromo.ItemGroups = new PromotionItemGroup[originalPromo.ItemGroups.Length];
                for (int grpCount = 0; grpCount < originalPromo.ItemGroups.Length; grpCount++)
                {
                    newPromo.ItemGroups[grpCount] = originalPromo.ItemGroups[grpCount].GetACopy();
                    if (originalPromo.ItemGroups[grpCount].GroupNoItemMix)
                    {
                        // currentIndex is the group's position among grpCounter.Keys, which is the
                        // column it occupies in each combination. A group absent from grpCounter
                        // ends with currentIndex equal to the array length.
                        var currentIndex = 0;
                        foreach (var id in grpCounter.Keys)
                        {
                            if (id == originalPromo.ItemGroups[grpCount].ID) break;
                            currentIndex++;
                        }

                        newPromo.ItemGroups[grpCount].ValidItems.Clear();
                        // The no-mix group in the copy keeps only the item picked by this
                        // combination. A group with no counted options fails the length check and
                        // is left with no valid items.
                        if (currentIndex < combinations[i].Length && originalPromo.ItemGroups[grpCount].ValidItems.Count > 0)
                        {
                            newPromo.ItemGroups[grpCount].ValidItems.Add(combinations[i][currentIndex]);
                        }
                    }
                }
                // Groups that are not no-mix keep the items copied from the original.
                promos.Add(newPromo);
            }
            // The caller's list is changed: copies are appended, then the original is removed. The
            // caller must not be enumerating that list with foreach while this runs.
            promos.Remove(originalPromo);
        }

        /// <summary>
        /// Metodo che restituisce l'elenco dei ID dei menu soggetti a promo offerta
        /// </summary>
        /// <param name="currentPromotions"></param>
        /// <returns></returns>
        private List<Int32> GetMenuSubjectToOfferPromo(DbPromotion[] currentPromotions)
        {
            // Null or empty input returns a new empty list, never null.
            if (currentPromotions == null || currentPromotions.Length == 0)
            {
                return new List<int>();
            }

            List<Int32> menuIdSubjectToOffer = new List<int>();

            foreach (DbPromotion dbPromotion in currentPromotions)
            {
                //verifica se la promo contiene menu
                if (!dbPromotion.ContainsMenus || dbPromotion.Actions == null || dbPromotion.Actions.Length == 0)
                {
                    continue;
                }

                //cicla le azioni della promo
                foreach (var action in dbPromotion.Actions)
                {
                    // Only the two total-price decrease actions count; other action types are
                    // skipped.
                    if (action.Action != DbPromotionAction.ActivationActions.DecreaseTotalPrice && action.Action != DbPromotionAction.ActivationActions.DecreaseTotalPriceTax)
                    {
                        continue;
                    }

                    foreach (var pig in dbPromotion.ItemGroups)
                    {
                        // A PromotionItemGroupID of 0 applies the action to every item group of
                        // the promotion. Otherwise only the group with that ID is used.
                        if (action.PromotionItemGroupID == 0 || action.PromotionItemGroupID == pig.ID)
                        {
                            foreach (var item in pig.ValidItems)
                            {
                                //verifico se il menu è già stato inserito
                                if (item.MenuID != 0 && !menuIdSubjectToOffer.Contains(item.MenuID))
                                {
                                    // List.Contains keeps each menu ID once, in the order first
                                    // found. Items with MenuID 0 are article entries and are
                                    // skipped.
                                    menuIdSubjectToOffer.Add(item.MenuID);
                                }
                            }
                        }
                    }
                }
            }
            return menuIdSubjectToOffer;
        }

        public DbAllTill GetAllTillByID(Int32 ID)
        {
            // The integer ID is formatted straight into the query, and the first matching row is
            // mapped to DbAllTill.
            string sql = String.Format("SELECT * FROM all_tills WHERE id={0}", ID);
            return SelectObject<DbAllTill>(sql, false);
        }

        /// <summary>
        /// Gets the password policy by operator.
        /// </summary>
        /// <returns>The password policy by operator.</returns>
        /// <param name="currentOperator">Current operator.</param>
        public DbPasswordPolicies GetPasswordPolicyByOperator(DbOperator currentOperator)
        {
            // A null operator returns this default value without any query.
            DbPasswordPolicies result = default;

            if (currentOperator is null)
            {
                return result;
            }

            // The subquery resolves the operator's permission profile to its password policy, so
            // the result depends on PermissionProfileID alone.
            var strSql = $"SELECT * FROM password_policies WHERE id = (SELECT password_policy_id FROM permission_profiles WHERE id = {currentOperator.PermissionProfileID})";

            // Offline reads the local database. Online reads the central database and falls back
            // to the local query only when that read throws. An empty central result leaves the
            // default value with no local fallback.
            if (!_dbm.Online)
            {
                result = SelectObject<DbPasswordPolicies>(strSql, false);
            }
            else
            {
                try
                {
                    var centralDBRes = CentralDbSelectDataTable(strSql);
                    if (centralDBRes is not null && centralDBRes.Rows.Count > 0)
                    {
                        result = LocalDBClassBase.ConvertDataRow<DbPasswordPolicies>(centralDBRes.Rows[0]);
                    }
                }
                catch
                {
                    result = SelectObject<DbPasswordPolicies>(strSql, false);
                }
            }

            return result;
        }

        #endregion Other
    }
}
