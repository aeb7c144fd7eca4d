/*
 * Handles article data in the local database: it bulk-imports a DataSet into local tables,
 * resolves a scanned barcode to an article or menu code, searches articles by text, attaches
 * translations and extra data to loaded records, and caches article prices. In both lookups a
 * plugin hook on BL.PM may answer first. The text search then tries the central database when
 * online and falls back to the local one, while the barcode lookup tries the local tables first
 * and the central database last. Loaded articles go through CompleteArticleLoading, which applies
 * translations via CheckLanguage, then additional data, then the plugin's record hook. Weight and
 * price barcode handling depends on prefix configurations set beforehand through the
 * Set...BarcodeParameter methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB :
        IDisposable,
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
        /// Copies every table of the DataSet into the local table of the same name, one
        /// parameterised INSERT per table, with rows whose ID already exists skipped. Each table
        /// needs at least one column, because with none, shortening the empty values builder
        /// throws. The commit is reached only after every table has been processed, so an exception
        /// skips it, and both commands are closed in the finally block either way.
        /// </summary>
        public void InsertDatasetInLocalDB(DataSet data)
        {
            GenericDbCommand cmd = null;
            GenericDbCommand cmdCheckExists = null;
            try
            {
                // The insert command runs inside a transaction on this first connection, while the
                // existence check uses a second connection from CreateConnection, so it queries
                // outside that transaction.
                GenericDbConnection conn = CreateConnection();
                cmd = conn.CreateCommand();
                cmd.Transaction = conn.BeginTransaction();
                conn = CreateConnection();
                cmdCheckExists = conn.CreateCommand();

                foreach (DataTable dt in data.Tables)
                {

                    StringBuilder sbInsert = new StringBuilder("INSERT INTO " + dt.TableName + "(");
                    StringBuilder sbValues = new StringBuilder();

                    // Parameters are added in column order, so parameter i always belongs to
                    // column i, and the row loop below relies on that to fill values by index.
                    foreach (DataColumn dc in dt.Columns)
                    {
                        string columnName = dc.ColumnName;
                        string paramName = cmd.MakeParamName(columnName);
                        sbInsert.Append(columnName + ",");
                        sbValues.Append(paramName + ",");

                        GenericDbDataParameter p = cmd.CreateParameter();
                        p.ParameterName = paramName;
                        p.SetDbTypeFromType(dc.DataType);
                        cmd.AddParameter(p);

                    }

                    // Removes the trailing comma left by the loop. For columns ID and CODE, the
                    // text becomes "INSERT INTO t(ID,CODE) VALUES (" plus the two names from
                    // MakeParamName and ")".
                    sbInsert.Length--;
                    sbValues.Length--;

                    sbInsert.Append(") VALUES (");
                    sbInsert.Append(sbValues);
                    sbInsert.Append(")");

                    cmd.CommandText = sbInsert.ToString();
                    // Tables without an ID column get no duplicate check, so all of their rows are
                    // inserted.
                    bool hasIDColumn = dt.Columns.Contains("ID");
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (hasIDColumn)
                        {
                            string idParamName = cmdCheckExists.MakeParamName("ID");
                            cmdCheckExists.CommandText = string.Format("SELECT COUNT(*) FROM {0} WHERE id={1}", dt.TableName, idParamName);
                            cmdCheckExists.ClearParameters();
                            GenericDbDataParameter idParam = cmdCheckExists.CreateParameter();
                            idParam.ParameterName = idParamName;
                            idParam.SetDbTypeFromType(dt.Columns["ID"].DataType);
                            idParam.Value = dr["ID"];
                            cmdCheckExists.AddParameter(idParam);
                            // A row whose ID already has a match in the target table is skipped
                            // rather than inserted again, so re-importing the same data adds
                            // nothing for such tables.
                            if (SafeConvert.ToInt32(cmdCheckExists.ExecuteScalar()) > 0)
                            {
                                continue;
                            }
                        }
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            ((IDbDataParameter)cmd.Parameters[i]).Value = dr[i];
                        }
                        cmd.ExecuteNonQuery();
                    }
                    // Parameters belong to the current table's column layout, so they are cleared
                    // before the next table builds its own set.
                    cmd.ClearParameters();
                }
                cmd.Transaction.Commit();
            }
            finally
            {
                CloseCommand(cmdCheckExists);
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Builds an XML string with the article's code and description and its custom attributes
        /// grouped under one category element each. A categoryID above zero keeps only that
        /// category, while zero or less keeps all. With no attributes the result holds only the
        /// code and description.
        /// </summary>
        public string SerializeArticleCustomAttributes(DbArticle article, int categoryID)
        {
            var list = categoryID > 0
                ? article.CustomAttributes.Where(x => x.CategoryID == categoryID).ToList()
                : article.CustomAttributes.ToList();

            XmlStringWriter sw = new XmlStringWriter();
            sw.WriteStartElement("article-custom-attributes");

            sw.WriteElement("article-code", article.Code);
            sw.WriteElement("article-description", article.Description);

            var writeCategoriesActive = new List<int>();

            // Categories appear in the order their first attribute appears in the list, and
            // writeCategoriesActive ensures each category element is written once. For attributes
            // in categories 5, 3, 5, the output is category 5 with two attributes, then category 3
            // with one.
            foreach (var attribute in list)
            {
                if (!writeCategoriesActive.Contains(attribute.CategoryID))
                {
                    writeCategoriesActive.Add(attribute.CategoryID);
                    sw.WriteStartElement("category");
                    sw.WriteAttribute("id", attribute.CategoryID);
                    sw.WriteAttribute("code", attribute.CategoryCode);
                    sw.WriteAttribute("desc", attribute.CategoryDescription);

                    var categoryAttributes = list.Where(x => x.CategoryID == attribute.CategoryID).ToList();
                    foreach (var e in categoryAttributes)
                    {
                        sw.WriteStartElement("custom-attribute");
                        sw.WriteElement("name", e.Name);
                        sw.WriteElement("value", e.Value);
                        sw.WriteEndElement();
                    }



                    sw.WriteEndElement();
                }
            }


            sw.WriteEndElement();
            return sw.ToString();
        }

        /// <summary>
        /// Applies translations in the operator's language only. Passing -1 as the customer
        /// language stops CheckLanguage from using one.
        /// </summary>
        public void CheckItemMultiLanguageOperator(LocalDBClassBase item)
        {
            if (!MultiLanguageActive) return;
            string tableLanName = GetLanguageTableName(item.GetTableName());
            if (!TableExists(tableLanName)) return;
            CheckLanguage(tableLanName, item, Trl.OperatorLanguageID, -1);
        }

        /// <summary>
        /// Maps a main table to its translation table, for example "articles" to "lan_articles".
        /// Null or empty input gives null.
        /// </summary>
        public string GetLanguageTableName(string mainTableName)
        {
            if (!string.IsNullOrEmpty(mainTableName))
            {
                return "lan_" + mainTableName;
            }
            return null;
        }

        public void CheckItemMultiLanguage(LocalDBClassBase item)
        {
            this.CheckItemMultiLanguage(item, false);
        }

        /// <summary>
        /// Does nothing when multi-language support is off, the item is null or its table has no
        /// lan_ counterpart. Otherwise it applies the system language, then the customer language
        /// unless skipCustomerLanguage is set.
        /// </summary>
        public void CheckItemMultiLanguage(LocalDBClassBase item, bool skipCustomerLanguage)
        {
            if (!MultiLanguageActive) return;
            if (item == null) return;
            string tableLanName = GetLanguageTableName(item.GetTableName());
            if (!TableExists(tableLanName)) return;
            CheckLanguage(tableLanName, item, Trl.SystemLanguageID, skipCustomerLanguage ? -1 : Trl.CustomerLanguageID);
        }

        /// <summary>
        /// Loads the item's translation rows only while item.Translations is null, so later calls
        /// on the same item skip the query and only re-run TranslateDescriptions.
        /// </summary>
        private void CheckLanguage(string tableName, LocalDBClassBase item, int systemLanguageID, int customerLanguageID = -1)
        {
            if (item == null) return;
            if (item.Translations == null)
            {
                string sql = string.Format("SELECT language_id, field_name, description FROM {0} WHERE parent_id={1} ORDER BY field_name, language_id", tableName, item.GetID());
                List<DbLanItem> cache = new List<DbLanItem>(SelectObjectArray<DbLanItem>(sql, int.MaxValue, false));
                var fieldNames = new List<string>();
                // Collects each translated field name once, in upper case, so the standard value
                // is added only once per field even when several languages translate it.
                for (int a = 0; a < cache.Count; a++)
                {
                    var fieldname = cache[a].FieldName.ToUpperInvariant();
                    if (!fieldNames.Contains(fieldname))
                    {
                        fieldNames.Add(fieldname);
                    }
                }
                // For each translated field, the item's own non-empty string value is added under
                // MainMultilanguageLanguageID, so translating to the main language yields the
                // untranslated text. Fields whose standard value is not a string or is empty get
                // no such entry.
                for (int a = 0; a < fieldNames.Count; a++)
                {
                    var fieldName = fieldNames[a];
                    string value = item.GetStandardFieldByName(fieldName) as string;
                    if (!string.IsNullOrEmpty(value))
                    {
                        var lanItem = new DbLanItem();
                        lanItem.LanguageID = MainMultilanguageLanguageID;
                        lanItem.FieldName = fieldName;
                        lanItem.Description = value;
                        cache.Add(lanItem);
                    }
                }
                item.Translations = cache.ToArray();
            }
            // The customer language is applied after the system language, and only when the two
            // IDs differ.
            item.TranslateDescriptions(systemLanguageID);
            if (customerLanguageID != systemLanguageID)
            {
                item.TranslateDescriptions(customerLanguageID);
            }
        }

        public void RefreshArticleMultilanguage(DbArticle article)
        {
            this.CheckItemMultiLanguage(article);
        }

        /// <summary>
        /// Reads the code straight from the articles table and falls back to GetArticleByID only
        /// when that gives no string. The result is null when neither finds the article.
        /// </summary>
        public string GetArticleCodeByID(int articleID)
        {
            string code = ExecuteScalar("SELECT code FROM articles WHERE id = " + articleID.ToString()) as string;
            if (code == null)
            {
                DbArticle a = this.GetArticleByID(articleID);
                if (a != null)
                    code = a.Code;
            }
            return code;
        }


        /// <summary>
        /// Sets the weight prefixes that GetArticleMenuCodeByBarcode checks first when a wildcard
        /// barcode carries a variable part.
        /// </summary>
        public void SetWeightBarcodeParameter(string prefixes)
        {
            barcodeConfigurationWeight.Init(prefixes);
        }
        public WeightBarcodeCfg GetBarcodeConfigurationWeight(string barcode)
        {
            return barcodeConfigurationWeight.GetBarcodeConfiguration(barcode);
        }

        public void SetPriceBarcodeParameter(string prefixes)
        {
            barcodeConfigurationPrice.Init(prefixes);
        }
        [Obsolete("Use SetPriceBarcodeParameter instead")]
        public void SetExchangeBarcodePrefixes(string prefixes)
        {
            SetPriceBarcodeParameter(prefixes);
        }
        /// <summary>
        /// Sets the exchange rate on the price configuration. GetArticleMenuCodeByBarcode copies it
        /// into BarcodeInfo.ExchangeRate when a price barcode matches.
        /// </summary>
        public void SetExchangeRateBarcodeParameter(string changeRate)
        {
            barcodeConfigurationPrice.SetExchangeRate(changeRate);
        }
        public void SetIncludeExchangePrefixes(bool includePrefixes)
        {

        }

        /// <summary>
        /// Returns the rate of the matching price configuration, or 1.0 when no configuration
        /// matches the barcode.
        /// </summary>
        [Obsolete("Use GetBarcodeConfigurationPrice instead")]
        public decimal GetExchangeRateBarcode(string barcode)
        {
            PriceBarcodeCfg configurationPrice = GetBarcodeConfigurationPrice(barcode);
            if (configurationPrice != null)
            {
                return configurationPrice.ExchangeRate.Value;
            }
            return 1.0M;
        }

        public PriceBarcodeCfg GetBarcodeConfigurationPrice(string barcode)
        {
            return barcodeConfigurationPrice.GetBarcodeConfiguration(barcode);
        }


        /// <summary>
        /// Resolves a barcode in this order: the plugin hook, an exact match in barcodes, then
        /// menu_barcodes, then wildcard patterns for 13- or 18-character codes, then the central
        /// database. It returns the article or menu code and sets isMenu. It returns null when
        /// nothing matches. uomUnit is set only for an article barcode with a non-zero UomUnitId.
        /// </summary>
        public string GetArticleMenuCodeByBarcode(BarcodeInfo info, out bool isMenu, out DbUOMUnit uomUnit)
        {
            uomUnit = null;

            DbBarcode dbBarcode;
            // A plugin answer always counts as an article, with no menu flag and no unit of
            // measure.
            if (this.BL.PM.BeforeGetBarcodeData(info.GTIN, out dbBarcode))
            {
                isMenu = false;
                return dbBarcode.ArticleCode;
            }

            // Exact lookups use the upper-cased GTIN. The wildcard matching below uses
            // info.Barcode instead.
            var select = "SELECT * FROM barcodes WHERE barcode = " + SqlHelper.Quote(info.GTIN.ToUpper());
            DbMenuBarcode dbMenuBarcode = null;

            dbBarcode = SelectObject<DbBarcode>(select, false);
            if (dbBarcode == null)
            {
                select = "SELECT * FROM menu_barcodes WHERE barcode = " + SqlHelper.Quote(info.GTIN.ToUpper());
                dbMenuBarcode = SelectObject<DbMenuBarcode>(select, false);
            }

            if (dbBarcode == null && dbMenuBarcode == null)
            {
                // Only barcode lengths 13 and 18 are tried against wildcard patterns, and article
                // patterns are checked before menu patterns.
                if (info.Barcode.Length == 13 || info.Barcode.Length == 18)
                {
                    int wildcardIndex = GetWildcardMatch(info.Barcode, wildcardBarcodes);
                    if (wildcardIndex > -1)
                    {
                        dbBarcode = wildcardBarcodes[wildcardIndex];
                        // The '?' run in the matched pattern marks the variable digits. For
                        // pattern "2000000?????0", the start is 7 and the end is 11. A '?' at
                        // index 0, or none at all, leaves the weight and price flags unset.
                        info.PriceStartCharacter = wildcardBarcodes[wildcardIndex].Barcode.IndexOf("?");
                        if (info.PriceStartCharacter > 0)
                        {
                            info.PriceEndCharacter = wildcardBarcodes[wildcardIndex].Barcode.LastIndexOf("?");

                            // The weight configuration takes precedence. The barcode counts as a
                            // price barcode only when no weight prefix matches, and the price
                            // decimals and exchange rate are copied only if a price configuration
                            // also matches.
                            var weightConfiguration = GetBarcodeConfigurationWeight(info.Barcode);
                            if (weightConfiguration != null)
                            {
                                info.IncludesWeight = true;
                                info.WeightDecimalsNumber = weightConfiguration.Decimals;
                            }
                            else
                            {
                                info.IncludesPrice = true;

                                var priceConfiguration = GetBarcodeConfigurationPrice(info.Barcode);
                                if (priceConfiguration != null)
                                {
                                    info.ExchangeRate = priceConfiguration.ExchangeRate.Value;
                                    info.PriceDecimalsNumber = priceConfiguration.Decimals;
                                }
                            }
                        }
                    }
                    // The menu patterns are tried only when no article pattern matched.
                    if (dbBarcode == null)
                    {
                        wildcardIndex = GetWildcardMatch(info.Barcode, wildcardMenuBarcodes);
                        if (wildcardIndex > -1)
                        {
                            dbMenuBarcode = wildcardMenuBarcodes[wildcardIndex];
                            info.PriceStartCharacter = wildcardMenuBarcodes[wildcardIndex].Barcode.IndexOf("?");
                            if (info.PriceStartCharacter > 0)
                            {
                                info.PriceEndCharacter = wildcardMenuBarcodes[wildcardIndex].Barcode.LastIndexOf("?");

                                var weightConfiguration = GetBarcodeConfigurationWeight(info.Barcode);
                                if (weightConfiguration != null)
                                {
                                    info.IncludesWeight = true;
                                    info.WeightDecimalsNumber = weightConfiguration.Decimals;
                                }
                                else
                                {
                                    info.IncludesPrice = true;

                                    var priceConfiguration = GetBarcodeConfigurationPrice(info.Barcode);
                                    if (priceConfiguration != null)
                                    {
                                        info.ExchangeRate = priceConfiguration.ExchangeRate.Value;
                                        info.PriceDecimalsNumber = priceConfiguration.Decimals;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The central database is consulted only as a last resort, when online and the shop
            // keeps only part of the articles locally. Only article barcodes come from there,
            // never menu barcodes.
            if (dbBarcode == null && dbMenuBarcode == null && _dbm.Online && Shop.PartialLocalDBArticles)
            {
                dbBarcode = GetBarcodeFromCentralDb(info.GTIN);
            }

            isMenu = false;

            if (dbBarcode == null && dbMenuBarcode == null)
                return null;

            if (dbBarcode != null)
            {
                if (dbBarcode.UomUnitId != 0)
                {
                    uomUnit = GetUOMByID(dbBarcode.UomUnitId);
                }
                return dbBarcode.ArticleCode;
            }
            isMenu = true;
            return dbMenuBarcode.MenuCode;
        }

        /// <summary>
        /// Same lookup for callers that do not need the unit of measure.
        /// </summary>
        public string GetArticleMenuCodeByBarcode(BarcodeInfo info, out bool isMenu)
        {
            DbUOMUnit uomUnit;
            return this.GetArticleMenuCodeByBarcode(info, out isMenu, out uomUnit);
        }

        /// <summary>
        /// Queries the central database with a case-insensitive barcode match limited to valid
        /// articles in the current visibility list. The join supplies article_code, which fills
        /// DbBarcode.ArticleCode. The query runs on a task that is awaited for at most 5000 ms.
        /// </summary>
        private DbBarcode GetBarcodeFromCentralDb(string barcode)
        {
            DbBarcode result = null;
            string sql = "SELECT b.*, a.code AS article_code FROM barcodes b JOIN articles a ON a.id=b.article_id WHERE UPPER(b.barcode)=" + SqlHelper.Quote(barcode.ToUpper()) + " AND a.is_valid=1 AND a.visibility_criteria_id IN (:VisibilityList) ";
            SqlHelper.SubstituteVisibilityList(ref sql, this.VisibilityList);
            Task<DataTable> task = Task.Factory.StartNew<DataTable>(() =>
            {
                var dt = CentralDbSelectDataTable(sql);
                return dt;
            });
            // On timeout the method logs and returns null without waiting further for the task.
            if (!task.Wait(TimeSpan.FromMilliseconds(5000)))
            {
                Trace.Log("GetBarcodeData timeout expired.");
            }
            else
            {
                DataTable dt = task.Result;
                // Only the first matching row is used, and its article code is passed to
                // CopyPartialDBArticleData.
                if (dt != null && dt.Rows.Count > 0)
                {
                    result = LocalDBClassBase.ConvertDataRow<DbBarcode>(dt.Rows[0]);
                    CopyPartialDBArticleData(result.ArticleCode);
                }
            }
            return result;
        }

        private string ConvertSearchByDescIntoLike(string description)
        {
            return ConvertSearchByDescIntoLike(description, 0);
        }

        /// <summary>
        /// Turns search text into a LIKE pattern. Type 0 matches text anywhere, type 1 matches a
        /// prefix, type 2 uses the text as given, and any other type gives an empty pattern. The
        /// pattern is upper-cased and spaces become "%%". For example, "red wine" with type 0 gives
        /// "%RED%%WINE%".
        /// </summary>
        public string ConvertSearchByDescIntoLike(string description, int searchType)
        {
            string res = "";

            if (searchType == 0)
            {
                res = "%" + description + "%";
            }

            if (searchType == 1)
            {
                res = description + "%";
            }

            if (searchType == 2)
            {
                res = description;
            }

            return res.ToUpper().Replace(" ", "%%");
        }

        public DbArticle[] GetArticlesByDescription(string description)
        {
            bool tmp;
            return this.GetArticlesByDescription(description, 0, false, out tmp);
        }

        [Obsolete]
        public DbArticle[] GetArticlesByDescription(string description, int searchType)
        {
            bool tmp;
            return this.GetArticlesByDescription(description, searchType, false, out tmp);
        }

        /// <summary>
        /// A plugin result from BeforeGetArticlesByDescription is returned as is, with isAborted
        /// false and no further loading.
        /// </summary>
        public DbArticle[] GetArticlesByDescription(string description, int searchType, bool isInteractive, out bool isAborted)
        {
            isAborted = false;
            DbArticle[] result;
            if (this.BL.PM.BeforeGetArticlesByDescription(description, searchType, out result))
                return result;

            return GetArticlesByDescriptionInternal(description, searchType, isInteractive, out isAborted);
        }

        private DbArticle[] GetArticlesByDescriptionInternal(string description, int searchType, bool isInteractive, out bool isAborted)
        {
            isAborted = false;
            string manyFoundMessage = Trl.T("Too many articles found with this search keyword,\r\nthe result might not be complete,\r\ndo you want to change search string?");
            // A searchType of offlineFilesSearchInterval or more also matches barcodes. The
            // remainder picks the LIKE style, so interval + 1 means a prefix search that includes
            // barcodes.
            bool barcodeOnly = searchType >= offlineFilesSearchInterval;
            description = ConvertSearchByDescIntoLike(description, searchType % offlineFilesSearchInterval);

            // Descriptions come from the operator-language translation when one exists. Code,
            // fastcode, description, short description and optionally barcodes are all matched
            // against the same pattern. ROWNUM caps the result at 500 rows, and that cap is also
            // the threshold for the "too many" question.
            string sql = string.Format("SELECT articles.id, articles.code, articles.uom_group_id, articles.measure_unit_id, "
                + "COALESCE(la1.description, la2.description, articles.description) description, articles.visibility_criteria_id FROM articles "
                + "LEFT JOIN lan_articles la1 ON (la1.parent_id = articles.id AND la1.language_id = {0} AND la1.field_name = 'DESCRIPTION') "
                + "LEFT JOIN lan_articles la2 ON (la2.parent_id = articles.id AND la2.language_id = {0} AND la2.field_name = 'SHORT_DESCRIPTION') "
                + "WHERE (UPPER(articles.code) LIKE {1} OR UPPER(articles.fastcode) LIKE {1} OR UPPER(COALESCE(la1.description, articles.description)) LIKE {1} OR UPPER(COALESCE(la2.description, articles.short_description)) LIKE {1} {2}) "
                + "AND ROWNUM <= {3} "
                + "AND articles.visibility_criteria_id IN (:VisibilityList) "
                + "AND articles.is_valid = 1 "
                + "ORDER BY articles.code, articles.visibility_criteria_id DESC",
                Trl.OperatorLanguageID, SqlHelper.Quote(description),
                barcodeOnly ? string.Format("OR articles.id IN (SELECT b.article_id FROM barcodes b WHERE UPPER(b.barcode) LIKE {0})", SqlHelper.Quote(description)) : "",
                500);

            // The plugin sees the SQL before the visibility list is substituted, so it still
            // contains the :VisibilityList placeholder.
            this.BL.PM.CustomizeGetArticlesByDescriptionSql(ref sql);

            SqlHelper.SubstituteVisibilityList(ref sql, this.VisibilityList);

            DbArticle[] articles = null;
            if (_dbm.Online)
            {
                // The central database is used when online and either the till has no local
                // article database or the shop keeps only part of the articles locally. A failure
                // there switches to offline mode and falls through to the local query.
                if (!Till.LocalDbArt || Shop.PartialLocalDBArticles)
                {

                    try
                    {
                        var centralDbRes = CentralDbSelectDataTable(sql);
                        // In interactive mode a full 500-row result asks the operator, and a yes
                        // answer aborts the search, so articles stays null on this path.
                        isAborted = centralDbRes != null && centralDbRes.Rows.Count >= 500 && isInteractive && this.BL.MsgQuestion(manyFoundMessage, int.MaxValue);
                        if (!isAborted)
                        {
                            articles = LocalDBClassBase.ConvertDataTable<DbArticle>(centralDbRes);
                        }
                    }
                    catch (Exception ex)
                    {
                        this._dbm.GoOffline(this.BL, ex, false);
                    }
                }
            }

            if (!isAborted && articles == null)
            {
                // Local barcode rows are matched by article code instead of article id. The
                // replacement needs the exact text from the format string above, and if a plugin
                // changed that text, the subquery stays unchanged.
                sql = sql.Replace("OR articles.id IN (SELECT b.article_id", "OR articles.code IN (SELECT b.article_code");
                articles = this.SelectObjectArray<DbArticle>(sql, 500, true);
                isAborted = articles != null && articles.Length >= 500 && isInteractive && this.BL.MsgQuestion(manyFoundMessage, int.MaxValue);
            }

            // On abort, the local path returns its raw rows without translations or additional
            // data.
            if (!isAborted)
            {
                CompleteArticleLoading(articles, true);
            }
            return articles;
        }


        /// <summary>
        /// For each article, applies translations, then additional data through one command shared
        /// by all articles, then the plugin's ModifyRecordData. Null or empty input returns at
        /// once. With loadAdditionalData false, no command is created.
        /// </summary>
        public void CompleteArticleLoading(DbArticle[] articles, bool loadAdditionalData = true)
        {
            if (articles == null || articles.Length == 0) return;

            GenericDbCommand cmd = null;
            try
            {
                if (loadAdditionalData)
                {
                    cmd = this.CreateCommand(null);
                }
                foreach (DbArticle a in articles)
                {
                    this.CheckItemMultiLanguage(a);
                    if (loadAdditionalData)
                    {
                        a.LoadAdditionalDataExtended(cmd, this.BL.DB, false);
                    }
                    this.BL.PM.ModifyRecordData(a);
                }
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// The price date is the bookkeeping date when PriceChangeByBookkeepingDate is set, and the
        /// system date otherwise.
        /// </summary>
        public DbPrice[] GetPricesByArticleID(int articleID)
        {
            return this.GetPricesByArticleID(articleID, this.BL.DB.SystemParameters.PriceChangeByBookkeepingDate
                ? this.BL.BookkeepingDate : this.BL.SystemTime.Date);
        }

        /// <summary>
        /// Without a till, pricelevel 0 and shop 0 are used.
        /// </summary>
        public DbPrice[] GetPricesByArticleID(int articleID, DateTime bookkeepingDate)
        {
            return this.GetPricesByArticleID(articleID,
                this.Till != null ? this.Till.DefaultPricelevelID : 0,
                this.Till != null ? this.Till.ShopId : 0, bookkeepingDate);
        }

        public DbPrice[] GetPricesByArticleID(int articleID, int pricelevelID, int shopID)
        {
            return this.GetPricesByArticleID(articleID, pricelevelID, shopID, this.BL.DB.SystemParameters.PriceChangeByBookkeepingDate
                ? this.BL.BookkeepingDate : this.BL.SystemTime.Date);
        }

        /// <summary>
        /// A tax mode is passed only when the Pricelevels table has a tax_mode column. An unknown
        /// pricelevel then defaults to byPricelevel, and without the column the mode stays null.
        /// </summary>
        protected string GetSqlStatSelectFallbacks(int pricelevelId, int shopId)
        {
            DbPricelevel.TaxingMode? taxMode = null;
            if (this.FieldExists("Pricelevels", "tax_mode"))
            {
                DbPricelevel level = GetPricelevelByID(pricelevelId);
                taxMode = level != null ? level.TaxMode : DbPricelevel.TaxingMode.byPricelevel;
            }
            return DbExtensions.GetSqlStatSelectFallbacks(this.SystemParameters.Country, taxMode,
                pricelevelId, shopId);
        }

        public void RemovePriceArticleByCache(int articleID, int pricelevelID, int shopID)
        {
            string cacheKey = GeneratePriceArticleIDCacheKey(articleID, pricelevelID, shopID);
            DbPrice[] results;
            this.DbCache.CacheArticlePrices.TryRemove(cacheKey, out results);
        }


        /// <summary>
        /// For article 42, pricelevel 3 and shop 7, the key is "42-(3)-7".
        /// </summary>
        private string GeneratePriceArticleIDCacheKey(int articleID, int pricelevelID, int shopID)
        {
            return articleID.ToString() + "-(" + pricelevelID + ")-" + shopID;
        }


        /// <summary>
        /// On a cache miss the prices are loaded with GetPrices and stored. Every caller receives
        /// clones, so changing a returned price never alters the cached array.
        /// </summary>
        private DbPrice[] GetPricesByArticleIDByCache(int articleID, int pricelevelID, int shopID)
        {

            string cacheKey = GeneratePriceArticleIDCacheKey(articleID, pricelevelID, shopID);
            DbPrice[] results;
            if (!this.DbCache.CacheArticlePrices.TryGetValue(cacheKey, out results))
            {
                results = GetPrices(articleID, pricelevelID, shopID);
                this.DbCache.CacheArticlePrices.TryAdd(cacheKey, results);
            }

            return results.Select(a => (DbPrice)a.Clone()).ToArray();
        }
    }
}
