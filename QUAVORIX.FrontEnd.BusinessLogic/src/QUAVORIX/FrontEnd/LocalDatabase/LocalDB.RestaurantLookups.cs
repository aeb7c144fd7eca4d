/*
 * Reads restaurant and till lookup data: article and transaction causals, credit cards,
 * withdrawals, drink dispensers, courses, production centers, printers, halls, tables and
 * operators. Most lookups build SQL text and pass it to the SelectObject and SelectObjectArray
 * helpers of this partial class. Many of them limit rows to the current till through Till.ID and
 * the till_halls table, where the used values 1 and 2 are the ones counted. Production centers are
 * searched in memory lists, with hall and till override lists checked first, and credit cards and
 * halls by ID go through DbCache. Order-number and card-creation calls go to the central server
 * via _dbm and either fall back or switch offline on failure, and transactions and drawer counts
 * are also written to and read from XML.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.Core;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using BLogic = QUAVORIX.FrontEnd.BusinessLogic.BLogic;
using DrawerContentsParameters = QUAVORIX.FrontEnd.UserInterface.Interfaces.DrawerContentsParameters;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB : IDisposable,
        IArticleRepository,
        IDiscountRepository,
        IPaymentRepository,
        IPricelevelRepository,
        IPriceRepository,
        IShopRepository,
        IVisibilityRepository,
        ICustomerRepository,
        ICurrencyRepository,
        IVoucherRepository,
        IDigitalPaymentRepository,
        ICreditCardRepository,
        IOperatorsRepository,
        ICausalRepository
    {
        /// <summary>
        /// Maps the causal type to a causal_type filter: FixedPrice gives 1 and Supplement gives 2.
        /// A null or any other type leaves the filter empty, so every causal is returned, ordered
        /// by code.
        /// </summary>
        public DbArticleCausal[] GetArticleCausals(DbArticleCausal.Types? causalType)
        {
            string where = "";
            if (causalType == DbArticleCausal.Types.FixedPrice)
            {
                where += "WHERE causal_type = 1";
            }
            else if (causalType == DbArticleCausal.Types.Supplement)
            {
                where += "WHERE causal_type = 2";
            }
            return GetArticleCausals(where);
        }

        /// <summary>
        /// The clause is put straight between the table name and ORDER BY CODE, so it must be empty
        /// or start with WHERE, since nothing is added in front of it.
        /// </summary>
        private DbArticleCausal[] GetArticleCausals(string where)
        {
            string sql = "SELECT * from article_causals " + where + " ORDER BY CODE";
            return GetArticleCausalsFromDb(sql);
        }

        private DbArticleCausal[] GetArticleCausalsFromDb(string sql)
        {
            DbArticleCausal[] causal = SelectObjectArray<DbArticleCausal>(sql, int.MaxValue, false);
            // Translation runs only when multi-language is on; each causal is checked against the
            // lan_article_causals table for the operator's language.
            if (MultiLanguageActive)
            {
                for (int i = 0; i < causal.Length; i++)
                {
                    CheckLanguage("lan_article_causals", causal[i], Trl.OperatorLanguageID);
                }
            }
            return causal;
        }

        public DbPriceModificatioinCausal GetArticlePriceModificationCausalByID(int articlePriceModificationCausalID)
        {
            string sql = string.Format("SELECT * FROM price_modification_causals WHERE id={0}", articlePriceModificationCausalID);
            DbPriceModificatioinCausal priceMod = SelectObject<DbPriceModificatioinCausal>(sql, false);
            // When no row matches, null is returned before any table name is set.
            if (priceMod == null)
                return null;
            // The table name is set to price_mod_causals only for the multi-language check and is
            // set back to null afterwards, so the returned object carries no table name.
            priceMod.SetTableName("price_mod_causals");
            CheckItemMultiLanguage(priceMod);
            priceMod.SetTableName(null);
            return priceMod;
        }

        public DbExternalProgram GetExternalProgramByID(int externalProgramID)
        {
            string sql = string.Format("SELECT * FROM external_programs WHERE id={0}", externalProgramID);
            return SelectObject<DbExternalProgram>(sql, false);
        }
        public DbMacro GetMacroByID(int macroID)
        {
            string sql = string.Format("SELECT * FROM macros WHERE id={0}", macroID);
            return SelectObject<DbMacro>(sql, false);
        }
        public DbMacroKey[] GetMacroKeys(int macroID)
        {
            // The LEFT JOIN adds an article code only to keys whose function_num is 2, where
            // data_id is matched to an article id; other keys still come back, without an article
            // code. Keys are ordered by key_num.
            string sql = string.Format(
                @"SELECT
macro_keys.function_num,
macro_keys.data_id,
macro_keys.secondary_data_id,
macro_keys.key_text,
macro_keys.key_num,
macro_keys.access_level,
articles.code as article_code FROM macro_keys LEFT JOIN articles ON macro_keys.data_id=articles.id AND macro_keys.function_num=2 WHERE macro_keys.macro_id={0} ORDER BY macro_keys.key_num ", macroID);
            DbMacroKey[] k = SelectObjectArray<DbMacroKey>(sql, int.MaxValue, false);
            // keys and k refer to the same array, so any change MergePlaceHolders makes to the
            // array or its elements shows in the returned array.
            var keys = k;
            MergePlaceHolders(keys);
            return k;
        }

        /// <summary>
        /// Loads all transaction causals ordered by code and runs the multi-language check on each
        /// one.
        /// </summary>
        public DbTransactionCausal[] GetTransactionCausals()
        {
            var c = SelectObjectArray<DbTransactionCausal>("SELECT * FROM transaction_causals ORDER BY code");
            foreach (var item in c)
            {
                CheckItemMultiLanguage(item);
            }
            return c;
        }


        public DbCreditCard[] GetCreditCards(bool onlyManual)
        {
            // The trailing spaces keep the clauses apart, e.g. with onlyManual true the text
            // becomes "SELECT * FROM credit_cards WHERE manual_authorization=1 ORDER BY code".
            string sql = "SELECT * FROM credit_cards ";
            if (onlyManual)
                sql += "WHERE manual_authorization=1 ";
            sql += "ORDER BY code";
            return SelectObjectArray<DbCreditCard>(sql);
        }

        public DbWithdrawal[] GetWithdrawals(bool withdrawals)
        {
            string sql = "SELECT * FROM withdrawals ";
            // Type 1 withdrawals appear in both lists: true adds type 2 and false adds type 3.
            if (withdrawals)
                sql += "WHERE withdrawal_type IN (1,2)";
            else
                sql += "WHERE withdrawal_type IN (1,3)";

            DbWithdrawal[] dbWithdrawals = SelectObjectArray<DbWithdrawal>(sql);

            // Items are loaded with one extra query per withdrawal, so N withdrawals cost N+1
            // queries in all.
            foreach (var withdrawal in dbWithdrawals)
            {
                sql = string.Format("SELECT * FROM withdrawal_items WHERE withdrawal_id = {0}", withdrawal.ID);
                withdrawal.Items = SelectObjectArray<DbWithdrawalItem>(sql);
            }
            
            // The multi-language check runs only after every withdrawal has its item list filled.
            foreach (DbWithdrawal item in dbWithdrawals)
            {
                CheckItemMultiLanguage(item, true);
            }
            
            return dbWithdrawals;
        }

        /// <summary>
        /// Gets credit card with given ID
        /// </summary>
        /// <returns>Requested credit card</returns>
        public DbCreditCard GetCreditCardByID(int ID)
        {
            // Served from DbCache instead of a direct query.
            return DbCache.GetItemById<DbCreditCard>(ID);
        }

        /// <summary>
        /// Gets credit card with given Code
        /// </summary>
        /// <returns>Requested credit card</returns>
        public DbCreditCard GetCreditCardByCode(string code)
        {
            return DbCache.GetItemByCode<DbCreditCard>(code);
        }

        /// <summary>
        /// Gets credit card Id with given Code
        /// </summary>
        public int GetCreditCardIdByCode(string code)
        {
            // Returns 0 when no card has the code: the null-conditional gives null and ?? turns it
            // into 0.
            return DbCache.GetItemByCode<DbCreditCard>(code)?.ID ?? 0;
        }

        [Obsolete(@"This method is obsolete from version 4.5.18. Use property VisibilityList instead")]
        public string GetCurrentVisibilityList()
        {
            // The server is asked only when online; offline the result is an empty string.
            if (_dbm.Online)
                return _dbm.Server.GetVisibilityListForTillID(_dbm.DbAlias, Till.ID);
            return "";
        }

        public DbWithdrawal GetWithdrawalByID(int ID)
        {
            string sql = string.Format("SELECT * FROM withdrawals WHERE id={0}", ID);
            DbWithdrawal withdrawal = SelectObject<DbWithdrawal>(sql);

            // Items are queried only when the withdrawal row exists.
            if (withdrawal != null)
            {
                sql = string.Format("SELECT * FROM withdrawal_items WHERE withdrawal_id = {0}", ID);
                withdrawal.Items = SelectObjectArray<DbWithdrawalItem>(sql);
            }
            CheckItemMultiLanguage(withdrawal, true);
            return withdrawal;
        }

        /// <summary>
        /// Gets DrinkDispenser with given code
        /// </summary>
        /// <param name="code">The code</param>
        /// <returns>Requested DrinkDispenser</returns>
        public DbDrinkDispenser GetDrinkDispenserByCode(int code)
        {
            string sql = string.Format("SELECT * FROM drink_dispensers WHERE code={0}", code);
            return SelectObject<DbDrinkDispenser>(sql);
        }

        /// <summary>
        /// Gets DrinkDispenser with given id
        /// </summary>
        /// <param name="ID">The ID of the drink dispenser</param>
        /// <returns>Requested DrinkDispenser</returns>
        public DbDrinkDispenser GetDrinkDispenserByID(int ID)
        {
            string sql = string.Format("SELECT * FROM drink_dispensers WHERE id={0}", ID);
            return SelectObject<DbDrinkDispenser>(sql);
        }

        /// <summary>
        /// Gets drink dispenser articles for a drink dispenser
        /// </summary>
        /// <param name="drinkDispenserID">The ID of the drink dispenser</param>
        /// <returns>Drink dispenser articles for a drink dispenser</returns>
        public DbDrinkDispenserArticle[] GetDrinkDispenserArticles(int drinkDispenserID, bool loadCreditArticles = false)
        {
            // Without loadCreditArticles, the subquery keeps only dispenser article codes that
            // occur exactly once for this dispenser. For example, if code 5 has two rows and code
            // 7 has one, only the row for code 7 is returned. With loadCreditArticles the {1} slot
            // is empty and every row for the dispenser comes back.
            string sql = string.Format(@"SELECT * FROM drink_dispenser_articles 
        WHERE drink_dispenser_id={0} 
        {1}
        ORDER BY dispenser_article_code",
                drinkDispenserID,
                loadCreditArticles
                    ? ""
                    : string.Format(
                        @" AND dispenser_article_code IN (SELECT dispenser_article_code FROM drink_dispenser_articles WHERE drink_dispenser_id={0} GROUP BY dispenser_article_code HAVING COUNT(*)=1 )",
                        drinkDispenserID));
            return SelectObjectArray<DbDrinkDispenserArticle>(sql);
        }

        /// <summary>
        /// Gets drink dispenser operators for a drink dispenser
        /// </summary>
        /// <param name="drinkDispenserID">The ID of the drink dispenser</param>
        /// <returns>Drink dispenser operators for a drink dispenser</returns>
        public DbDrinkDispenserOperator[] GetDrinkDispenserOperators(int drinkDispenserID)
        {
            string sql = string.Format("SELECT * FROM dispenser_op_codes WHERE dispenser_id={0} ORDER BY dispenser_op_code", drinkDispenserID);
            return SelectObjectArray<DbDrinkDispenserOperator>(sql);
        }

        /// <summary>
        /// Gets Course with given ID
        /// </summary>
        /// <param name="courseID">The ID of the course</param>
        /// <returns>Requested Course</returns>
        public DbCourse GetCourseByID(int courseID)
        {
            string sql = string.Format("SELECT * FROM courses WHERE id={0}", courseID);
            DbCourse course = SelectObject<DbCourse>(sql, false);
            CheckItemMultiLanguage(course, true);
            return course;
        }

        /// <summary>
        /// Gets ProductionCenter with given ID
        /// </summary>
        /// <param name="productionID">The ID of the production center</param>
        /// <returns>Requested ProductionCenter</returns>
        public DbProductionCenter GetRedirectedProductionCenterByID(int productionID, int hallID)
        {
            // The hall override is checked first and only for a non-zero hall, then the first till
            // override for the center, then the center itself. Only one redirection is followed;
            // the target is loaded by ID without checking for further overrides. E.g. center 3 in
            // hall 2, with a hall override 3→8 and a till override 3→9, gives center 8.
            if (hallID != 0)
            {
                foreach (var hallProductionCenterOverride in hallProductionCenterOverrides)
                {
                    if (hallProductionCenterOverride.FromProductionCenterID == productionID && hallProductionCenterOverride.HallID == hallID)
                    {
                        return GetProductionCenterByID(hallProductionCenterOverride.ToProductionCenterID);
                    }
                }
            }
            foreach (var tillProductionCenterOverride in tillProductionCenterOverrides)
            {
                if (tillProductionCenterOverride.FromProductionCenterID == productionID)
                {
                    return GetProductionCenterByID(tillProductionCenterOverride.ToProductionCenterID);
                }
            }
            return GetProductionCenterByID(productionID);
        }

        /// <summary>
        /// Gets ProductionCenter with id productionID
        /// </summary>
        /// <param name="productionID">The id of the ProductionCenter</param>
        /// <returns>Requested ProductionCenter</returns>
        public DbProductionCenter GetProductionCenterByID(int productionID)
        {
            // Linear search over the in-memory productionCenters list; the first center with the
            // ID is used, and retValue stays null when none matches.
            DbProductionCenter retValue = null;
            foreach (var productionCenter in productionCenters)
            {
                if (productionCenter.ID == productionID)
                {
                    retValue = productionCenter;
                    break;
                }
            }

            CheckItemMultiLanguage(retValue, true);
            return retValue;
        }

        /// <summary>
        /// Gets ProductionCenter with code productionCode
        /// </summary>
        /// <param name="productionCode">The code of the ProductionCenter</param>
        /// <returns>Requested DbProductionCenter</returns>
        public DbProductionCenter GetProductionCenterByCode(int productionCode)
        {
            // Same search as GetProductionCenterByID, but it matches on code.
            DbProductionCenter retValue = null;
            foreach (var productionCenter in productionCenters)
            {
                if (productionCenter.Code == productionCode)
                {
                    retValue = productionCenter;
                    break;
                }
            }

            CheckItemMultiLanguage(retValue, true);
            return retValue;
        }

        /// <summary>
        /// Gets the SharedPrinter with ID printerID
        /// </summary>
        /// <param name="printerID">ID of the SharedPrinter asked</param>
        /// <returns>Requested SharedPrinter</returns>
        public DbSharedPrinter GetSharedPrinterByID(int printerID)
        {
            // A till-specific override is looked up first. When the converted scalar is 0 the
            // requested ID is kept; otherwise the override's target printer is loaded. Only one
            // override step is followed.
            string sql = string.Format("SELECT to_shared_printer_id FROM shared_printer_overrides WHERE till_id={0} AND from_shared_printer_id={1} ", Till.ID, printerID);
            int intId = SafeConvert.ToInt32(ExecuteScalar(sql));
            if (intId != 0)
            {
                printerID = intId;
            }
            sql = string.Format("SELECT * FROM shared_printers WHERE id={0}", printerID);
            return SelectObject<DbSharedPrinter>(sql);
        }

        /// <summary>
        /// Creates the card on the central server, then inserts the server's row, with the same ID
        /// and code, into the local credit_cards table with is_debit_card 0 and the full visibility
        /// criteria, so that both stores hold the card.
        /// </summary>
        public DbCreditCard CreateCreditCard(string cardIdentifier, string cardNumber)
        {
            try
            {
                DbCreditCard card = _dbm.Server.CreateCreditCard(_dbm.DbAlias, cardIdentifier, cardNumber);
                // Text fields go through SqlHelper.Quote, and the bool ManualAuthorization is
                // written as 1 or 0.
                string sql = string.Format(
                    "INSERT INTO credit_cards(id,code,description,card_name_ident,card_number_ident, manual_authorization, is_debit_card, visibility_criteria_id)VALUES({0},{1},{2},{3},{4},{5},0,{6})",
                    card.ID, card.Code, SqlHelper.Quote(card.Description), SqlHelper.Quote(card.CardNameIdentifier), SqlHelper.Quote(card.CardNumberIdentifier), Convert.ToInt32(card.ManualAuthorization), FullVisibilityCriteriaID);

                ExecuteNonQuery(sql);

                return card;
            }
            catch (Exception error)
            {
                // A failure in either the server call or the local insert logs the error, switches
                // the manager offline and returns null, so callers get a null card.
                Trace.LogException(error);
                _dbm.GoOffline(BL, error, true);
                return null;
            }
        }

        public string IncrementProductionCenterOrderNum(int productionCenterID)
        {
            // The current time as HH:mm:ss in invariant format is the result when offline or when
            // the server call throws, e.g. "14:05:09" in place of a server order number.
            string result = DateTime.Now.ToString("HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            if (_dbm.Online)
            {
                try
                {

                    result = _dbm.Server.IncrementProductionCenterOrderNum(_dbm.DbAlias, productionCenterID);
                }
                catch (Exception error)
                {
                    // A server failure switches to offline mode instead of throwing; result keeps
                    // the time string.
                    _dbm.GoOffline(BL, error, true);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when offline or when the central query does not return exactly one row.
        /// </summary>
        public int? GetProductionCenterLastOrderNum(int productionCenterId)
        {
            int? lastNumber = null;
            if (_dbm.Online)
            {
                var result = CentralDbSelectDataTable($"SELECT last_order_num FROM production_centers WHERE id = {productionCenterId}");
                if (result.Rows.Count == 1)
                {
                    lastNumber = SafeConvert.ToInt32(result.Rows[0][0]);
                }
            }

            return lastNumber;
        }

        public bool SetProductionCenterLastOrderNum(int productionCenterID, int lastOrderNum)
        {
            bool success = false;
            if (_dbm.Online)
            {
                // The update matches only when the new number does not exceed max_order_num or no
                // maximum is set, and success means exactly one row changed. E.g. with
                // max_order_num 99, setting 100 changes no rows and returns false. Offline it
                // returns false without trying.
                success = _dbm.Server.ExecuteNonQuery(_dbm.DbAlias, $"UPDATE production_centers SET last_order_num = {lastOrderNum} WHERE id = {productionCenterID} AND (max_order_num >= {lastOrderNum} OR max_order_num IS NULL)") == 1;
            }

            return success;
        }

        public DbTable GetTableByID(int tableID)
        {
            // Searches the loaded RestaurantTables array; returns null when it is not loaded or no
            // table has the ID.
            if (RestaurantTables != null)
            {
                for (int i = 0; i < RestaurantTables.Length; i++)
                {
                    if (RestaurantTables[i].ID == tableID) { return RestaurantTables[i]; }
                }
            }
            return null;
        }

        public DbTableGroup GetTableGroupByID(int tableGroupID)
        {
            string sql = string.Format("SELECT * FROM table_groups WHERE id={0}", tableGroupID);
            DbTableGroup tableGroup = SelectObject<DbTableGroup>(sql);
            return tableGroup;
        }
        public DbTableGroup GetTableGroupByCode(int tableGroupCode)
        {
            string sql = string.Format("SELECT * FROM table_groups WHERE code={0}", tableGroupCode);
            DbTableGroup tableGroup = SelectObject<DbTableGroup>(sql);
            return tableGroup;
        }

        public DbTableGroup[] GetTableGroups()
        {
            return SelectObjectArray<DbTableGroup>("SELECT * FROM table_groups ORDER BY code");
        }

        /// <summary>
        /// Defaults to enabled operators only.
        /// </summary>
        public DbOperator[] GetOperators()
        {
            return GetOperators(false);
        }

        /// <summary>
        /// Gets Operators
        /// </summary>
        public DbOperator[] GetOperators(bool includeDisabled)
        {
            if (!includeDisabled)
            {
                // The condition begins with AND because the base query already ends its WHERE with
                // 1=1.
                return GetOperators("AND enabled = 1");
            }

            return GetOperators(string.Empty);
        }

        /// <summary>
        /// Gets list of all operators matching search criteria
        /// </summary>
        /// <param name="additionalSearchCondition">Additional search condition (SQL WHERE excluding condition)</param>
        /// <returns>List of operators matchng the search criteria</returns>
        public DbOperator[] GetOperators(string additionalSearchCondition)
        {
            // WHERE 1=1 lets a caller condition be appended as-is, so it must be empty or start
            // with AND.
            string sql = "SELECT * FROM operators WHERE 1=1 " + additionalSearchCondition + " ORDER BY code";
            return SelectObjectArray<DbOperator>(sql);
        }

        /// <summary>
        /// Gets users with compatible access level
        /// </summary>
        /// <param name="accessLevel">Access level to check for compatibility</param>
        /// <param name="includeEqualAccessLevel">Whether to include operators to have same access level or only those with lower</param>
        /// <returns>List of operators with compatible access level</returns>
        public DbOperator[] GetOperatorsWithCompatibleAccessLevel(int accessLevel, bool includeEqualAccessLevel)
        {
            return GetOperatorsWithCompatibleAccessLevel(accessLevel, includeEqualAccessLevel, false);
        }

        public DbOperator[] GetOperatorsWithCompatibleAccessLevel(int accessLevel, bool includeEqualAccessLevel, bool includeDisabled)
        {
            // includeEqualAccessLevel picks <= or <, e.g. access level 5 with false matches only
            // profiles at level 4 or below. Without includeDisabled, o.enabled = 1 is also
            // required, and the INNER JOIN drops operators that have no matching permission
            // profile.
            string sql = string.Format("SELECT o.* FROM operators o INNER JOIN permission_profiles p ON o.permission_profile_id = p.id WHERE p.access_level {0} {1} {2} ORDER BY o.code", includeEqualAccessLevel ? "<=" : "<", accessLevel, includeDisabled ? "" : "AND o.enabled = 1");
            return SelectObjectArray<DbOperator>(sql);
        }

        private string GetHallQuery(string condition)
        {
            // Hall rows are limited to halls assigned to the current till with used 1 or 2 and
            // carry the floor bitmap file and transparency. The condition is placed before these
            // filters and must be a complete boolean expression.
            return string.Format(
                "SELECT restaurant_halls.*, b.bitmap_file, b.transparent FROM restaurant_halls " +
                "LEFT JOIN bitmaps b ON b.id = restaurant_halls.floor_bitmap_id WHERE {0} AND restaurant_halls.id IN (SELECT hall_id FROM till_halls WHERE till_id = {1} AND used IN (1,2)) ORDER BY restaurant_halls.code", condition, Till.ID);
        }

        public DbHall GetHallByID(int hallID)
        {
            // Looks up the hall through DbCache by ID and passes along the same till-limited query
            // filtered to that ID.
            return DbCache.GetItemById<DbHall>(hallID, GetHallQuery(string.Format("restaurant_halls.ID = {0}", hallID)));
        }

        public DbHall GetHallByCode(int HallCode)
        {
            // Not cached: runs the till-limited query with a code filter on every call.
            return SelectObject<DbHall>(GetHallQuery(string.Format("restaurant_halls.code = {0}", HallCode)));
        }

        public DbTable GetTableByCode(string tableCode, int hallID = 0)
        {
            // The code match ignores case because both sides are upper-cased. With hallID 0 any
            // hall matches and rows are ordered by hall_id, so the lowest hall ID comes first;
            // otherwise only that hall is searched. The till's halls are not checked here.
            string sql = string.Format("SELECT * FROM restaurant_tables WHERE UPPER(code) = {0}{1}", SqlHelper.Quote(tableCode.ToUpper()), hallID == 0 ? " ORDER BY hall_id" : string.Format(" AND hall_id={0}", hallID));
            return SelectObject<DbTable>(sql);
        }

        public DbTable[] GetTablesByCode(string tableCode, int hallID = 0)
        {
            // Unlike GetTableByCode, rows are limited to halls linked to the current till in
            // till_halls, with no used filter. With hallID 0 they are ordered by hall code;
            // otherwise only that hall is searched.
            return SelectObjectArray<DbTable>(string.Format(
                "SELECT rt.* FROM restaurant_tables rt " +
                "INNER JOIN till_halls th ON (rt.hall_id = th.hall_id) " +
                "INNER JOIN restaurant_halls rh ON (rh.id = th.hall_id) " +
                "WHERE UPPER(rt.code) = {0} AND th.till_id = {1} {2}",
            SqlHelper.Quote(tableCode.ToUpper()), Till.ID, hallID == 0 ? "ORDER BY rh.code" : string.Format("AND rt.hall_id = {0}", hallID)));
        }


        public DbHall[] GetHalls()
        {
            // Same till filter as GetHallQuery, with no extra condition.
            string sql = string.Format(
                "SELECT restaurant_halls.*, b.bitmap_file, b.transparent FROM restaurant_halls " +
                "LEFT JOIN bitmaps b ON b.id = restaurant_halls.floor_bitmap_id WHERE restaurant_halls.id IN (SELECT hall_id FROM till_halls WHERE till_id = {0} AND used in (1,2)) ORDER BY restaurant_halls.code", Till.ID);
            return SelectObjectArray<DbHall>(sql);
        }

        public DbTillHalls[] GetTillHalls()
        {
            return GetTillHallsForTill(Till.ID);
        }
        public DbTillHalls[] GetTillHallsForTill(int tillID)
        {
            // Returns every till_halls row for the given till, whatever its used value, ordered by
            // hall code.
            var sql = $@"SELECT th.* FROM till_halls th
                    INNER JOIN restaurant_halls rh ON rh.id = th.hall_id
                    WHERE till_id={tillID}
                    ORDER BY rh.code";
            return SelectObjectArray<DbTillHalls>(sql);
        }

        public DbOperatorTableGroup[] GetOperatorTableGroups(int operatorID)
        {
            string sql = string.Format("SELECT * FROM operator_tablegroups WHERE operator_id={0}", operatorID);
            return SelectObjectArray<DbOperatorTableGroup>(sql);
        }
        public DbOperatorTableGroup[] GetTableGroupsByTableGroup(int tableGroupID)
        {
            string sql = string.Format("SELECT * FROM operator_tablegroups WHERE table_group_id={0}", tableGroupID);
            return SelectObjectArray<DbOperatorTableGroup>(sql);
        }

        public DbTable[] GetTables()
        {
            // Tables in the halls this till uses (used 1 or 2), ordered by hall and then by ID.
            string sql = string.Format("SELECT * FROM restaurant_tables WHERE hall_id IN (SELECT hall_id FROM till_halls WHERE till_id = {0} AND used IN (1,2)) ORDER BY hall_id, id", Till.ID);
            return SelectObjectArray<DbTable>(sql);
        }

        public DbTableElement[] GetTableElements()
        {
            // Elements of those same tables, found through nested subqueries on restaurant_tables
            // and till_halls.
            string sql = string.Format("SELECT * FROM tables_elements WHERE table_id IN (SELECT id FROM restaurant_tables WHERE " +
                                       "hall_id IN (SELECT hall_id FROM till_halls WHERE till_id = {0} AND used IN (1,2)) ) ORDER BY table_id, id", Till.ID);
            return SelectObjectArray<DbTableElement>(sql);
        }

        /// <summary>
        /// Gets decorative elements
        /// </summary>
        /// <returns>DbDecorativeElement[] - decorative elements</returns>
        public DbDecorativeElement[] GetDecorativeElements()
        {
            // Decorative elements, table texts and table icons are read without any till filter.
            return SelectObjectArray<DbDecorativeElement>("SELECT * FROM decorative_elements ORDER BY hall_id, id");
        }

        /// <summary>
        /// Gets table texts
        /// </summary>
        /// <returns>list of table texts</returns>
        public DbTableText[] GetTableTexts()
        {
            return SelectObjectArray<DbTableText>("SELECT * FROM table_texts ORDER BY table_id, id");
        }

        /// <summary>
        /// Gets table icons
        /// </summary>
        /// <returns>list of table icons</returns>
        public DbTableIcon[] GetTableIcons()
        {
            return SelectObjectArray<DbTableIcon>("SELECT * FROM table_icons ORDER BY id");
        }

        public string SerializeDbTransaction(BLogic bl, QUAVORIX.FrontEnd.BusinessLogic.Transaction transaction)
        {
            XmlStringWriter writer = new XmlStringWriter();

            // The transaction writes its content inside a TRANSACTION root element, so
            // SerializeToDB has to run between the start and end element calls. When
            // TransactionSigningRequired is set, the finished XML is signed before it is returned.
            writer.WriteStartElement("TRANSACTION");

            transaction.SerializeToDB(bl, writer);

            writer.WriteEndElement();
            string xml = writer.ToString();

            if (TransactionSigningRequired)
            {
                xml = TransSigner.SignXml(xml, true);
            }

            return xml;
        }


        public void SerializeTransactionToFile(QUAVORIX.FrontEnd.BusinessLogic.Transaction transaction, string fileName)
        {
            QUAVORIX.Serialization.XMLs.Serializator.SerializeFile(fileName, transaction);
        }

        public QUAVORIX.FrontEnd.BusinessLogic.Transaction DeserializeTransactionFromFile(string fileName)
        {
            var transaction = QUAVORIX.Serialization.XMLs.Serializator.DeserializeFile<QUAVORIX.FrontEnd.BusinessLogic.Transaction>(fileName);

            // The multi-language refresh runs only when a transaction was read; a null result is
            // returned as-is.
            transaction?.RefreshItemsMultilanguage(BL);

            return transaction;
        }

        public void SerializeDrawerCountToFile(DrawerContentsParameters parameters, string fileName)
        {
            QUAVORIX.Serialization.XMLs.Serializator.SerializeFile(fileName, parameters);
        }

        public DrawerContentsParameters DeserializeDrawerCountFromFile(string fileName)
        {
            return QUAVORIX.Serialization.XMLs.Serializator.DeserializeFile<DrawerContentsParameters>(fileName);
        }

        public void SaveTransaction(QUAVORIX.FrontEnd.BusinessLogic.Transaction transaction, bool firstSave, bool training)
        {
            // Traces firstSave and forwards to the four-argument overload with false as the last
            // argument.
            Trace.Trc($"SaveTransaction with {nameof(firstSave)} = {firstSave}, 3 pars method");
            SaveTransaction(transaction, firstSave, training, false);
        }
    }
}
