/*
 * Pushes point-of-sale data to each configured web order provider. Price levels, tables,
 * categories and products are read with SQL through an IWrapperDataAccess, turned into provider
 * request objects and sent to every provider in turn. SyncAll walks first the shops and then the
 * tills that have websocket credentials. It logs each one in through STMLogin, which rebuilds the
 * provider map, and then runs the four syncs in a fixed order through DoSync, which traces each
 * result. Each Sync method returns an error at the first provider that fails and otherwise sums
 * the sent counts of all providers. A probe for the assortments table runs once, its answer is
 * cached, and that answer picks the price query SyncProducts uses.
 */
using Newtonsoft.Json;
using Plugin.Renranix.SharedClasses.DataClasses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace Plugin.Renranix.SharedClasses
{
    /// <summary>
    /// Holds one database access and one provider map per instance. STMLogin replaces the provider
    /// map on every call, so the syncs always work against the providers of the most recent login.
    /// </summary>
    public class RenranixSync
    {
        private readonly STParameters _parameters;
        private readonly IWrapperDataAccess _dbAccess;
        /// <summary>
        /// Keyed by provider code; every Sync method sends the same payload to each entry in it.
        /// </summary>
        private Dictionary<string, IWebOrderProviderConsumer> _webOrderProviders;
        
        /// <summary>
        /// Null until the first probe. After that it holds the cached answer for the rest of this
        /// instance's life, including a false caused by a failing query.
        /// </summary>
        private bool? _isPluginAssortmentAvailable;
        /// <summary>
        /// Reading this property may run a database query the first time it is read.
        /// </summary>
        public bool IsPluginAssortmentAvailable => CheckAssortmentPluginAvailable();
        
        protected RenranixSync()
        {
            
        }

        /// <summary>
        /// Wraps the admin access with the given alias so every query goes to that database. It
        /// then builds one WebOrderProviderConsumerBase per configured provider code.
        /// </summary>
        public RenranixSync(string dbAlias, IAdminDbAccess dbAccess, Dictionary<string, IWebOrderProviderConsumer> _webOrderProviders, STParameters parameters) : this()
        {
            _dbAccess = new AdminDbAccessWrapper(dbAlias, dbAccess);
            
            // The parameters must be set before _initializeSecurityProtocol and the provider loop,
            // because both read them; null is rejected here with an exception.
            _parameters = parameters ?? throw new NullReferenceException("invalid parameters: null");

            _initializeSecurityProtocol();

            this._webOrderProviders = new Dictionary<string, IWebOrderProviderConsumer>();
            // If two providers share the same code, the last one read is kept.
            _parameters.Providers.ForEach(p => this._webOrderProviders[p.Code] = new WebOrderProviderConsumerBase(p));
        }

        /// <summary>
        /// With this constructor the provider map stays unset until STMLogin builds it, so STMLogin
        /// has to run before any Sync method is called directly.
        /// </summary>
        public RenranixSync(IDataAccess dbAccess, STParameters parameters) : this()
        {
            _dbAccess = new DataAccessWrapper(dbAccess);
            _parameters = parameters ?? throw new NullReferenceException("Unable to load renranix settings");
            
            _initializeSecurityProtocol();
        }

        private void _initializeSecurityProtocol()
        {
            // ServicePointManager.SecurityProtocol is process-wide, so this value applies to every
            // later connection made through ServicePointManager in the process, not only to this
            // instance's providers. The configured value is cast straight to SecurityProtocolType.
            ServicePointManager.SecurityProtocol = (SecurityProtocolType)_parameters.SecurityProtocol;
            Trace.TrcFull($"Plugin.Renranix.SharedClasses|RenranixSync|Set the security protocol {(int)_parameters.SecurityProtocol}");
        }

        /// <summary>
        /// Probes the ASSORTMENTS table with a count query: success means the table exists and can
        /// be read, and any exception means it cannot. The answer is stored, so only the first call
        /// touches the database.
        /// </summary>
        private bool CheckAssortmentPluginAvailable()
        {
            if (_isPluginAssortmentAvailable != null)
                return _isPluginAssortmentAvailable.Value;
            
            try
            {
                _dbAccess.SelectDataTable("SELECT COUNT(*) total FROM ASSORTMENTS");
                
                _isPluginAssortmentAvailable = true;
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so a missing table becomes a false result
                // instead of stopping the sync.
                Trace.LogException(e);
                _isPluginAssortmentAvailable = false;
            }

            return _isPluginAssortmentAvailable.Value;
        }

         /// <summary>
         /// No exception is caught here or in DoSync, so a failing query or provider call in any
         /// step ends the whole run, including the till pass.
         /// </summary>
         public void SyncAll()
        {
            Trace.Trc($"Renranix - Starting sync of all shops.");

            // Fills the cached assortment flag before any shop is synced, so SyncProducts does not
            // have to probe partway through the loop.
            CheckAssortmentPluginAvailable();

            #region All shops

            // Only shops with both a non-empty username and a non-empty password are selected.
            // Ordering by code fixes the order in which shops are synced and logged.
            string sql = "SELECT id, code, description, websocket_auth_username, websocket_auth_password " +
                "FROM shops " +
                "WHERE (websocket_auth_username IS NOT NULL AND websocket_auth_username <> '') " +
                "AND (websocket_auth_password IS NOT NULL AND websocket_auth_password <> '') " +
                "ORDER by code";

            DataTable dt = _dbAccess.SelectDataTable(sql);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    int shopId = SafeConvert.ToInt32(row["id"]);
                    string shopDescription = SafeConvert.ToString(row["description"]);
                    string username = SafeConvert.ToString(row["websocket_auth_username"]);
                    string password = SafeConvert.ToString(row["websocket_auth_password"]);

                    Dictionary<string, string> providersShopId;
                    Dictionary<string, string> providersToken;
                    // A failed login skips only this shop; the next row is tried with its own
                    // credentials.
                    if (!STMLogin(username, password, out providersShopId, out providersToken))
                    {
                        Trace.Trc($"Renranix - Sync Error logging in with user: " + username);
                        continue;
                    }

                    Trace.Trc($"SYNC Shop ({shopId}) {shopDescription}");
            
                    // Builds a single trace line listing each provider code with the shop id that
                    // provider returned at login.
                    string providerList = string.Empty;
                    foreach (var key in providersShopId.Keys)
                    {
                        providerList += $"Provider {key}: ShopID {providersShopId[key]}";
                    }
                    Trace.Trc($"Received : {providerList}");

                    // The four syncs run in this order for every shop. The flag 0 selects the shop
                    // form of the tables query, which limits halls to those listed in
                    // halls_shop_to_sync.
                    DoSync(STSyncEntities.Pricelevels, () => SyncPricelevels(shopId));
                    DoSync(STSyncEntities.Tables, () => SyncTables(shopId, 0));
                    // The categories query has no shop filter, so the same list is sent again for
                    // every shop and till.
                    DoSync(STSyncEntities.Categories, () => SyncCategories());
                    DoSync(STSyncEntities.Products, () => SyncProducts(shopId));
                }
            }

            Trace.Trc($"Renranix - Sync of all shops completed.");

            #endregion


            Trace.Trc($"Renranix - Starting sync of all tills.");

            #region All tills

            // ROW_NUMBER groups tills by their username and password pair, and keeping only
            // row_number_w = 1 leaves one till per pair. For example, three tills that share one
            // login give a single row, so that login is used once.
            sql = "SELECT r.id, r.codedesc, r.shop_id, r.websocket_auth_username, r.websocket_auth_password, " +
                  "r.row_number_w FROM (SELECT t.id, CONCAT(t.code, CONCAT(' ', t.description)) codedesc, t.shop_id, " +
                  "t.websocket_auth_username, t.websocket_auth_password, ROW_NUMBER() OVER(PARTITION BY t.websocket_auth_username, " +
                  "t.websocket_auth_password  ORDER BY t.websocket_auth_username, t.websocket_auth_password) AS row_number_w FROM tills t WHERE " +
                  "(t.websocket_auth_username IS NOT NULL AND t.websocket_auth_username <> '') " +
                  "AND (t.websocket_auth_password IS NOT NULL AND t.websocket_auth_password <> '') " +
                  ") r WHERE r.row_number_w = 1 ORDER BY r.codedesc";
            dt = null;
            
            dt = _dbAccess.SelectDataTable(sql);

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    int tillId = SafeConvert.ToInt32(row["id"]);
                    // The shop id comes from the till row, so the price levels, tables and
                    // products sent are those of the till's shop.
                    int shopId = SafeConvert.ToInt32(row["shop_id"]);
                    string tillDescription = Convert.ToString(row["codedesc"]);
                    string username = SafeConvert.ToString(row["websocket_auth_username"]);
                    string password = SafeConvert.ToString(row["websocket_auth_password"]);

                    #region login

                    Dictionary<string, string> providersShopId;
                    Dictionary<string, string> providersToken;
                    if (!STMLogin(username,  password, out providersShopId, out providersToken))
                    {
                        Trace.Trc($"Renranix - Sync Error logging in with user: " + username);
                        continue;
                    }

                    #endregion

                    Trace.Trc($"SYNC Till ({tillId}) {tillDescription}");
                    
                    DoSync(STSyncEntities.Pricelevels, () => SyncPricelevels(shopId));
                    // The flag 1 selects the till form of the tables query. That form skips the
                    // halls_shop_to_sync filter, so it sends every used hall of the shop's enabled
                    // tills.
                    DoSync(STSyncEntities.Tables, () => SyncTables(shopId, 1));
                    DoSync(STSyncEntities.Categories, () => SyncCategories());
                    DoSync(STSyncEntities.Products, () => SyncProducts(shopId));
                }
            }
            
            Trace.Trc($"Renranix - Sync of all tills completed.");

            #endregion

        }

        /// <summary>
        /// Runs one sync step and traces its result under the entity name; TraceResponse ignores a
        /// null result.
        /// </summary>
        void DoSync(STSyncEntities entity, Func<STMRespContent> syncFunction)
        {
            STMRespContent response = syncFunction();
            TraceResponse(entity, response);
        }
        
        /// <summary>
        /// Rebuilds the provider map from the parameters on every call, dropping any state left by
        /// an earlier login, then logs each provider in with the same credentials. It returns true
        /// only when every provider accepts. The first refusal returns false at once, and the
        /// output dictionaries then hold only the providers that succeeded before it. With no
        /// providers configured it returns true with both dictionaries empty.
        /// </summary>
        public bool STMLogin(string username, string password, out Dictionary<string, string> providersShopId, out Dictionary<string, string> providersToken)
        {
            providersShopId = new Dictionary<string, string>();
            providersToken = new Dictionary<string, string>();
            
            _webOrderProviders = new Dictionary<string, IWebOrderProviderConsumer>();
            _parameters.Providers.ForEach(p => _webOrderProviders[p.Code] = new WebOrderProviderConsumerBase(p));

            foreach (var key in _webOrderProviders.Keys)
            {
                IWebOrderProviderConsumer provider = _webOrderProviders[key];
                // After a refusal the remaining providers are not tried, although the map already
                // holds fresh consumers for all of them.
                if (!provider.STMLogin(username, password))
                {
                    return false;
                }
                
                // The keys come from the dictionary's own keys, so Add can never meet a duplicate
                // here.
                providersShopId.Add(key, provider.ProviderShopId);
                providersToken.Add(key, provider.ProviderToken);
            }

            return true;
        }

        /// <summary>
        /// Sends the shop's on-line price levels to every provider; a null or failed provider
        /// response stops at once and returns an error, dropping counts from earlier providers.
        /// </summary>
        public STMRespContent SyncPricelevels(int shopId)
        {
            STMRespContent response = new STMRespContent();

            // string.Format fills {0} with the shop id. The test on pl.is_on_line also drops
            // assortment rows with no matching price level, because their pl columns are null.
            string sql = "SELECT DISTINCT pl.id, pl.code, pl.description, pl.delivery_partner_id, " +
                         "pl.delivery_type_id, sdp.description partnerDesc FROM shop_online_assortment soa " +
                         " LEFT JOIN pricelevels pl ON pl.id = soa.pricelevel_id " +
                         " LEFT JOIN renranix_delivery_partners sdp ON sdp.id = pl.delivery_partner_id " +
                         " WHERE soa.shop_id = {0} AND pl.is_on_line = 1";
            Trace.TrcFull("Renranix - Pricelevels query: " + string.Format(sql, shopId));
            DataTable dtPricelevels = _dbAccess.SelectDataTable(string.Format(sql, shopId));
            // When the shop has no on-line price level, the method returns a message response and
            // sends nothing to any provider.
            if (dtPricelevels.Rows.Count > 0)
            {
                // build json
                STMPricelevelList pricelevels = new STMPricelevelList();
                pricelevels.Instances = new List<STMPricelevels>();

                foreach (DataRow row in dtPricelevels.Rows)
                {
                    STMPricelevels rec = new STMPricelevels();
                    rec.PriceLevelId = SafeConvert.ToInt32(row["id"]);
                    rec.Description = SafeConvert.ToString(row["description"]);
                    rec.DeliveryPartnerId = SafeConvert.ToInt32(row["delivery_partner_id"]);
                    rec.DeliveryTypeId = SafeConvert.ToInt32(row["delivery_type_id"]);

                    pricelevels.Instances.Add(rec);
                }

                foreach (var key in _webOrderProviders.Keys)
                {
                    var responseProvider = _webOrderProviders[key].SyncPricelevels(pricelevels);
                    // A null response and a non-empty Error are handled the same way, and the
                    // error text names the provider code.
                    if (responseProvider == null || !string.IsNullOrEmpty(responseProvider.Error))
                    {
                        response = new STMRespContent(key + " - Sync pricelevels: HTTP ERROR.");
                        return response;
                    }
                    
                    // TotalSent adds up across providers; for example, two providers that each
                    // report 4 sent give 8.
                    response.TotalSent += responseProvider.TotalSent;
                }
            }
            else
            {
                response = new STMRespContent("Renranix - Sync Pricelevels: No Pricelevel configured to sync");
            }

            return response;
        }

        /// <summary>
        /// flagTill 0 builds the shop query and any other value builds the till query. Both return
        /// the distinct tables of halls used by the shop's enabled tills, leaving out till_type 9
        /// and halls with no delivery type. Because the WHERE tests columns of t, th and rh, rows
        /// without a matching till, till hall or hall drop out, so the LEFT JOINs act as inner
        /// joins.
        /// </summary>
        public STMRespContent SyncTables(int shopId, int flagTill)
        {
            STMRespContent response = new STMRespContent();

            string sql = String.Empty;
            if (flagTill == 0)
            {
                // {0} appears twice, and string.Format fills both with the shop id, so the hall
                // list is limited to the halls_shop_to_sync rows of the same shop.
                sql = "SELECT DISTINCT( rt.id) table_id, rt.code table_code, rt.description table_desc, " +
                      "rh.delivery_type FROM restaurant_tables rt " +
                      "LEFT JOIN till_halls th ON rt.hall_id = th.hall_id " +
                      "LEFT JOIN tills t ON th.till_id = t.id " +
                      "LEFT JOIN restaurant_halls rh ON rt.hall_id = rh.id " +
                      "WHERE t.shop_id = {0} AND t.enabled = 1 " + "AND th.used <> 0 " +
                      "AND th.hall_id IN (SELECT hall_id FROM halls_shop_to_sync WHERE shop_id = {0}) " +
                      "AND rh.delivery_type IS NOT NULL AND t.till_type <> 9 ";
            }
            else
            {
                sql = "SELECT DISTINCT( rt.id) table_id, rt.code table_code, rt.description table_desc, " +
                      "rh.delivery_type FROM restaurant_tables rt " +
                      "LEFT JOIN till_halls th ON rt.hall_id = th.hall_id " +
                      "LEFT JOIN tills t ON th.till_id = t.id " +
                      "LEFT JOIN restaurant_halls rh ON rt.hall_id = rh.id " +
                      "WHERE t.shop_id = {0} AND t.enabled = 1 " + "AND th.used <> 0 " +
                      "AND rh.delivery_type IS NOT NULL AND t.till_type <> 9 ";
            }
    
            
            Trace.TrcFull("Renranix - Tables query: " + string.Format(sql, shopId));
            DataTable dtTables = _dbAccess.SelectDataTable(string.Format(sql, shopId));
            if (dtTables.Rows.Count > 0)
            {
                STMTables tables = new STMTables();
                tables.instances = new List<InstanceTable>();

                foreach (DataRow row in dtTables.Rows)
                {
                    InstanceTable table = new InstanceTable();
                    // The table id is used as both pk and id, and the label comes from the
                    // description, not the code.
                    table.pk = SafeConvert.ToString(row["table_id"]);
                    table.id = SafeConvert.ToString(row["table_id"]);
                    table.label = SafeConvert.ToString(row["table_desc"]);
                    table.deliveryType = SafeConvert.ToString(row["delivery_type"]);

                    tables.instances.Add(table);
                }

                // As in the other syncs, the first failing provider ends the loop with an error,
                // and the counts summed so far are lost.
                foreach (var key in _webOrderProviders.Keys)
                {
                    var responseProvider = _webOrderProviders[key].SyncTables(tables);
                    if (responseProvider == null || !string.IsNullOrEmpty(responseProvider.Error))
                    {
                        response = new STMRespContent(key + " - Sync tables: HTTP ERROR.");
                        return response;
                    }

                    response.TotalSent += responseProvider.TotalSent;
                }
            }
            else
            {
                response = new STMRespContent("Renranix - Sync Tables: No tables configured to sync");
            }

            return response;
        }

        /// <summary>
        /// Sends every group flagged is_for_renranix, with no shop filter, and marks each category
        /// as enabled.
        /// </summary>
        public STMRespContent SyncCategories()
        {
            STMRespContent response = new STMRespContent();

            string sql = "SELECT id, code, description FROM groups WHERE is_for_renranix = 1";
            Trace.TrcFull("Renranix - Categories query: " + string.Format(sql));
            // string.Format with no arguments returns the text unchanged only while it has no
            // braces, so a brace added to this query would throw a FormatException.
            DataTable dtCategory = _dbAccess.SelectDataTable(string.Format(sql));
            if (dtCategory.Rows.Count > 0)
            {
                STMCategories categories = new STMCategories();
                categories.instances = new List<InstanceCategory>();

                foreach (DataRow row in dtCategory.Rows)
                {
                    InstanceCategory category = new InstanceCategory();
                    category.pk = SafeConvert.ToString(row["id"]);
                    category.id = SafeConvert.ToString(row["id"]);
                    category.label = SafeConvert.ToString(row["description"]);
                    category.enabled = true;

                    categories.instances.Add(category);
                }

                foreach (var key in _webOrderProviders.Keys)
                {
                    STMRespContent responseProvider = _webOrderProviders[key].SyncCategories(categories);
                    if (responseProvider == null || !string.IsNullOrEmpty(responseProvider.Error))
                    {
                        response = new STMRespContent(key + " - Sync Categories: HTTP ERROR.");
                        return response;
                    }
                    
                    response.TotalSent += responseProvider.TotalSent;
                }
            }
            else
            {
                response = new STMRespContent("Providers - Sync Categories: No categories configured to sync");
            }

            return response;
        }
        
        /// <summary>
        /// Builds one product list per shop from its online assortment plus the delivery and
        /// service articles from renranix_setup row 0, then sends it to all providers.
        /// </summary>
        public STMRespContent SyncProducts(int shopId)
        {
            STMRespContent response = new STMRespContent();

            // Today's date as a SQL date literal from SqlHelper; the plugin query uses it for the
            // assortment date windows.
            string dbSysDate = SqlHelper.TO_DATE(DateTime.Now.Date, false);
            // The UNION ALL branches may repeat an article id, but IN matches each article row
            // only once. So an article listed in the assortment under several price levels still
            // gives one product. The delivery and service articles from renranix_setup row 0 are
            // added even when the shop's assortment lacks them.
            string sql = string.Format("SELECT a.id, a.code, a.description, a.is_valid, a.printout_notes, a.group_renranix_id, " +
                                       "a.is_addition " +
                                       "FROM articles a WHERE id IN (" +
                                       "  SELECT soa.article_id FROM shop_online_assortment soa WHERE soa.shop_id = {0} " +
                                       "  UNION ALL " +
                                       "  SELECT delivery_article_id FROM renranix_setup WHERE id = 0 " +
                                       "  UNION ALL " +
                                       "  SELECT service_article_id FROM renranix_setup WHERE id = 0" +
                                       " )", shopId);

            Trace.TrcFull("Renranix - Products query: " + sql);
            // This result drives the loop below, which runs one more query per article to gather
            // its prices.
            DataTable dtProducts = _dbAccess.SelectDataTable(sql);

            Trace.Trc("Renranix - Products Rows: " + dtProducts.Rows.Count);

            if (dtProducts.Rows.Count > 0)
            {
                STMProducts products = new STMProducts();
                products.instances = new List<InstanceProduct>();

                // The provider type picks the SQL form that limits the price-modification subquery
                // to one row: ROWNUM for Oracle, TOP for SQL Server, LIMIT for Postgres.
                ProviderType dbProviderType = _dbAccess.GetProviderType();

                string sqlPrice = string.Empty;
                Trace.TrcFull(dbProviderType.ToString());
                // Both sides of this test are Oracle, so any provider other than Oracle, Sql or
                // Postgres leaves sqlPrice empty and the price query becomes invalid.
                if (dbProviderType == ProviderType.Oracle || dbProviderType == ProviderType.Oracle)
                {
                    // The subquery takes one new_price for this article and the row's price level
                    // whose window covers today, with both ends included. COALESCE falls back to
                    // p.price when there is none; for example, a modification that ends today
                    // still applies. The {0} stays in the fragment and is filled with the article
                    // id when sql is formatted for each product.
                    sqlPrice = " COALESCE(  ( SELECT new_price" +
                               "  FROM price_modifications pm" +
                               "  WHERE pm.modification_date <= " + SqlHelper.TO_DATE(DateTime.Now.Date, false) +
                               " AND ( pm.modification_date_to >= " + SqlHelper.TO_DATE(DateTime.Now.Date, false) +
                               " OR pm.modification_date_to IS NULL ) " +
                               " AND pm.article_id = {0} " +
                               " AND ROWNUM = 1 " +
                               " AND pm.pricelevel_id = soa.pricelevel_id)," +
                               " p.price) AS price ";
                }
                else if (dbProviderType == ProviderType.SqlServer)
                {
                    sqlPrice = " COALESCE(  ( SELECT TOP (1) new_price" +
                               "  FROM price_modifications pm" +
                               "  WHERE pm.modification_date <= " + SqlHelper.TO_DATE(DateTime.Now.Date, false) +
                               " AND ( pm.modification_date_to >= " + SqlHelper.TO_DATE(DateTime.Now.Date, false) +
                               " OR pm.modification_date_to IS NULL ) " +
                               " AND pm.article_id = {0} " +
                               " AND pm.pricelevel_id = soa.pricelevel_id)," +
                               " p.price) AS price ";
                }
                else if (dbProviderType == ProviderType.Postgres)
                {
                    sqlPrice = " COALESCE(  ( SELECT new_price" +
                               "  FROM price_modifications pm" +
                               "  WHERE pm.modification_date <= " + SqlHelper.TO_DATE(DateTime.Now.Date, false) +
                               " AND ( pm.modification_date_to >= " + SqlHelper.TO_DATE(DateTime.Now.Date, false) +
                               " OR pm.modification_date_to IS NULL ) " +
                               " AND pm.article_id = {0} " +
                               " AND pm.pricelevel_id = soa.pricelevel_id" +
                               " LIMIT 1)," +
                               " p.price) AS price ";
                }
                Trace.TrcFull("Renranix - Price query: " + sqlPrice);


                #region pricequery

                // Uses the cached probe. When the assortments table cannot be read, the simpler
                // query runs and assortment validity is not checked.
                if (!IsPluginAssortmentAvailable)
                {
                    // is_valid_assortment is the constant 1 here, so only soa.is_valid decides
                    // whether a price is enabled. {0} is the article id and {1} the shop id.
                    sql = "SELECT soa.article_id AS id, soa.pricelevel_id, soa.is_valid, 1 AS is_valid_assortment, " +
                          sqlPrice +
                          "FROM shop_online_assortment soa " +
                          "LEFT JOIN prices p ON p.pricelevel_id = soa.pricelevel_id " +
                          "WHERE soa.article_id = {0} " +
                          "AND p.article_id = {0} " +
                          "AND soa.shop_id = {1} ";
                }
                else
                {
                    // is_valid_assortment takes the article id from either an assortment grouping
                    // (x) or a direct assortment row (ast) whose window holds today, and 0
                    // otherwise. Both windows include date_from and exclude date_to, so an
                    // assortment whose date_to is today no longer counts, unlike a price
                    // modification.
                    sql = "SELECT soa.article_id AS id, \r\n" +
                          "                          soa.pricelevel_id, \r\n" +
                          "                          soa.is_valid,\r\n" +
                          "                          COALESCE(x.article_id, ast.article_id, 0) AS is_valid_assortment,\r\n" +
                          "                          " + sqlPrice + "\r\n" +
                          "              FROM shop_online_assortment soa\r\n" +
                          "                LEFT JOIN prices p ON p.pricelevel_id = soa.pricelevel_id \r\n" +
                          "                LEFT JOIN assortments ast ON soa.article_id = ast.article_id \r\n" +
                          "                                            AND soa.shop_id = ast.shop_id \r\n" +
                          "                                            AND " + dbSysDate + " >= ast.date_from \r\n" +
                          "                                            AND(ast.date_to IS NULL OR " + dbSysDate + " < ast.date_to)\r\n" +
                          "                LEFT JOIN (\r\n" +
                          "\t\t\t\t\t\t                SELECT\r\n" +
                          "\t\t\t\t\t\t\t                aaa.article_id,\r\n" +
                          "\t\t\t\t\t\t\t                asa.shop_id,\r\n" +
                          "\t\t\t\t\t\t\t                aaa.date_from,\r\n" +
                          "\t\t\t\t\t\t\t                aaa.date_to\r\n" +
                          "\t\t\t\t\t\t                FROM  ast_assort_articles aaa\r\n" +
                          "\t\t\t\t\t\t\t                INNER JOIN ast_assortments aa ON aa.id = aaa.ast_assortment_id\r\n" +
                          "\t\t\t\t\t\t\t                INNER JOIN ast_shop_assortments asa ON asa.ast_assortment_id = aa.id\r\n" +
                          "\t\t\t\t\t\t                WHERE\r\n" +
                          "\t\t\t\t\t\t\t                aaa.article_id = {0} \r\n" + 
                          "\t\t\t\t\t\t\t                AND asa.shop_id = {1}\r\n" +
                          "                          ) x ON x.article_id = soa.article_id\r\n" +
                          "\t\t\t\t\t                    AND x.shop_id = soa.shop_id\r\n" +
                          "\t\t\t\t\t                    AND " + dbSysDate + " >= x.date_from\r\n" +
                          "\t\t\t\t\t                    AND(x.date_to IS NULL OR " + dbSysDate + " < x.date_to)\r\n" +
                          "                WHERE soa.article_id = {0}\r\n" +
                          "                AND p.article_id = {0}\r\n" +
                          "                AND soa.shop_id = {1}";
                }

                #endregion

                // One price query runs per product, so a shop with 200 products makes 200 extra
                // database round trips.
                foreach (DataRow row in dtProducts.Rows)
                {
                    InstanceProduct product = new InstanceProduct();
                    product.prices = new List<InstancePrice>();

                    Trace.TrcFull("Renranix - Pricelevel query: " + string.Format(sql, SafeConvert.ToString(row["id"]), shopId));
                    // Each row returned is one price level of the shop's assortment for this
                    // article. The test on p.article_id drops price levels that have no base price
                    // for the article.
                    DataTable dtPricelevels = _dbAccess.SelectDataTable(string.Format(sql, SafeConvert.ToString(row["id"]), shopId));

                    product.pk = SafeConvert.ToString(row["id"]);
                    product.id = SafeConvert.ToString(row["id"]);
                    product.plu = SafeConvert.ToString(row["code"]);
                    product.label = SafeConvert.ToString(row["description"]);
                    product.enabled = SafeConvert.ToBoolean(row["is_valid"]);
                    product.descr = SafeConvert.ToString(row["printout_notes"]);

                    // An empty table adds no prices, and the product is still sent.
                    if (dtPricelevels != null)
                    {
                        foreach (DataRow rowPriceLevels in dtPricelevels.Rows)
                        {
                            // A price is valid only when the assortment row is valid and the
                            // article is also in a currently valid assortment.
                            bool enabled = SafeConvert.ToBoolean(rowPriceLevels["is_valid"])
                                           && SafeConvert.ToBoolean(rowPriceLevels["is_valid_assortment"]);
                            product.prices.Add(new InstancePrice()
                            {
                                pricelevel_id = SafeConvert.ToString(rowPriceLevels["pricelevel_id"]),
                                valid = enabled,
                                prezzo = SafeConvert.ToDecimal(rowPriceLevels["price"], null)
                            });
                        }
                    }

                    product.category_pk = SafeConvert.ToString(row["group_renranix_id"]);
                    product.is_addition = SafeConvert.ToBoolean(row["is_addition"]);
                    // The delivery and service flags compare against the ids in the parameters,
                    // not the renranix_setup columns the query used. An unset id compares as 0.
                    product.is_delivery = _parameters.DeliveryArticleId.GetValueOrDefault() == SafeConvert.ToInt32(row["id"]);
                    product.is_service_cost = _parameters.ServiceArticleId.GetValueOrDefault() == SafeConvert.ToInt32(row["id"]);
                    products.instances.Add(product);
                }

                // The whole product list is built before any provider is called, so a provider
                // failure stops the sending, but every query has already run.
                foreach (var key in _webOrderProviders.Keys)
                {
                    STMRespContent responseProvider = _webOrderProviders[key].SyncProducts(products);
                    if (responseProvider == null || !string.IsNullOrEmpty(responseProvider.Error))
                    {
                        response = new STMRespContent(key + " - Sync products: HTTP ERROR.");
                        return response;
                    }
                    
                    response.TotalSent += responseProvider.TotalSent;
                }
            }
            else
            {
                response = new STMRespContent("Renranix - Sync Products: No products configured to sync");
            }

            return response;
        }
        
        /// <summary>
        /// Logs the counts for a successful response and only the error text otherwise. A null
        /// response writes no trace entry, so a step that returns null leaves no record.
        /// </summary>
        private void TraceResponse(STSyncEntities entity, STMRespContent response)
        {
            if (response == null) return;

            if (string.IsNullOrEmpty(response.Error))
            {
                Trace.Trc($"Renranix - sync " + entity.ToString().ToUpper());
                Trace.Trc($"Renranix - sync SENT:       {response.TotalSent}");
                Trace.Trc($"Renranix - sync UPDATED:    {SafeConvert.ToInt32(response.updated?.Count)}");
                Trace.Trc($"Renranix - sync CREATED:    {SafeConvert.ToInt32(response.created?.Count)}");
                Trace.Trc($"Renranix - sync DELETED:    {SafeConvert.ToInt32(response.deleted?.Count)}");
                Trace.Trc($"Renranix - sync NOTUPDATED: {SafeConvert.ToInt32(response.notupdated?.Count)}");
                Trace.Trc($"Renranix - sync UNCHANGED:  {SafeConvert.ToInt32(response.unchanged?.Count)}");
                return;
            }

            Trace.Trc(response.Error);
        }
    }
}
