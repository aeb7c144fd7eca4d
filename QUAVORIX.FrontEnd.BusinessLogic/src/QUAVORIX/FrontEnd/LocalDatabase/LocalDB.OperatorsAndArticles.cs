/*
 * Reads and updates operators, permissions, articles, prices, barcodes and images in the local
 * database, and reaches the central server through _dbm when the till is online. A
 * code-and-password login goes through three steps in order: GetOperatorByCodePassword loads the
 * row, VerifyOperatorPasswordCompliant applies the lockout policy, and only then is the hash
 * compared. A wrong password increments a failure counter locally, centrally and through BL.MSP.
 * Article reads choose between the server and the local tables using _dbm.Online, Till.LocalDbArt
 * and Shop.PartialLocalDBArticles. In partial mode, articles and customers missing locally are
 * fetched from the server under a 5-second limit and copied into the local database. Writes clear
 * the matching DbCache entries so later cached reads see the new values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.SystemTimeManager;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Promotion;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Newtonsoft.Json;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class LocalDB : IArticleRepository, IDiscountRepository, IPaymentRepository, IPricelevelRepository, IPriceRepository, IShopRepository, IVisibilityRepository, ICustomerRepository, ICurrencyRepository, IVoucherRepository, IDigitalPaymentRepository, ICreditCardRepository, IOperatorsRepository, ICausalRepository, IDisposable
    {
        /// <summary>
        /// Returns true only when an operator and its password policy both exist, and sets the ref
        /// argument to null when the account is locked. Example: with FailedLoginAttempts 3 and
        /// PasswdFailureRetry 3, the attempt count becomes 4, which is more than 3, so the operator
        /// is rejected. The exception is when UnlockAccount minutes have passed since the last
        /// failure, in which case the counters reset to 0 first. A locked operator still returns
        /// true, so callers must check the ref value as well as the result.
        /// </summary>
        public bool VerifyOperatorPasswordCompliant(ref DbOperator currentOperator)   
        {
            bool res = false;
            if (currentOperator != null)
            {
                DbPasswordPolicies pwdPolicy = GetPasswordPolicyByOperator(currentOperator);

                if (pwdPolicy != null)
                {
                    res = true;
                    var attempts = pwdPolicy.FailedLoginAttempts;
                    var unlockAccountTime = pwdPolicy.UnlockAccount;

                    // The +1 counts the attempt now in progress, so the operator is blocked as
                    // soon as the stored failures equal the policy limit.
                    var operatorAttempts = currentOperator.PasswdFailureRetry + 1;
                    var operatorLastLoginFailure = currentOperator.LastPasswdFailureDate;

                    // A FailedLoginAttempts of 0 or less turns lockout off: no reset and no block
                    // happen, and the result stays true.
                    if (attempts > 0)
                    {                      
                        // DateTime.MinValue means no failure is recorded. Example: last failure at
                        // 10:00 with UnlockAccount 15 gives 10:15, which is earlier than a current
                        // time of 10:20, so the account unlocks.
                        if (operatorLastLoginFailure != DateTime.MinValue && operatorLastLoginFailure.AddMinutes(unlockAccountTime) < DateTime.Now)//unlock the account
                        {
                            // The local variable is also zeroed, so the limit check below sees 0
                            // and lets this attempt through.
                            operatorAttempts = 0;
                            currentOperator.PasswdFailureRetry = 0;
                            currentOperator.LastPasswdFailureDate = DateTime.MinValue;
                            // The database row gets a fixed 1900-01-01 date, while the in-memory
                            // object gets DateTime.MinValue.
                            var queryUpdate = string.Format("UPDATE operators SET passwd_failure_retry = {0}, last_passwd_failure_date = {1} WHERE id = {2}", 0, SqlHelper.TO_DATE(new DateTime(1900, 1, 1), false), currentOperator.ID);
                            var complexUpdate = new DbComplexRecord();
                            complexUpdate.PreStatements.Add(queryUpdate);
                            BL.DB.InsertComplexRecord(complexUpdate, true);
                            ExecuteNonQuery(queryUpdate);
                            // Clears the cached operator so that GetOperatorByCode and
                            // GetOperatorByID reread the reset counters.
                            DbCache.ClearItem(currentOperator);
                            if (BL.MSP != null)
                            {
                                BL.MSP.SendPasswordFailureRetry(currentOperator.ID, 0, DateTime.MinValue);
                            }
                        }
                            
                        // The unlock time shown in the message is the last failure time plus
                        // UnlockAccount minutes. Setting the ref to null makes the caller skip the
                        // hash check and return null.
                        if (operatorAttempts > attempts)
                        {
                            BL.MsgWarning(Trl.T("This operator has exceeded the number of possible attempts.\nYou can try again after {0}.", operatorLastLoginFailure.AddMinutes(unlockAccountTime)), 300);
                            currentOperator = null;
                        }

                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Ritorna l'operatore specificato da Codice e Password
        /// </summary>
        /// <param name="code">Codice Operatore</param>
        /// <param name="password">Password Operatore</param>
        /// <returns>Oggetto DbOperator</returns>
        public DbOperator GetOperatorByCodePassword(string code, string password)
        {
            // Reads the row straight from the table instead of DbCache, so the failure counters
            // are current.
            string queryString = "SELECT * FROM operators WHERE code=" + SqlHelper.Quote(code);
            var foundOperator = SelectObject<DbOperator>(queryString, false);

            // Must run before the hash check so that a locked operator is refused even when the
            // password is correct.
            var res = VerifyOperatorPasswordCompliant(ref foundOperator);

            if (foundOperator != null)
                if (!Encryption.VerifyHash(password, foundOperator.PasswordHash, foundOperator.ID))
                {
                    // A failure is only counted when a policy exists and lockout is on. The policy
                    // is fetched again here rather than reused from the check above.
                    if (res && GetPasswordPolicyByOperator(foundOperator).FailedLoginAttempts > 0)
                    {
                        // Built from the in-memory counter, which is already 0 if the account was
                        // unlocked just before.
                        var operatorAttempts = foundOperator.PasswdFailureRetry + 1;
                        DateTime dateRetry = DateTime.Now;
                        var queryUpdate = string.Format("UPDATE operators SET passwd_failure_retry = {0}, last_passwd_failure_date = {1} WHERE id = {2}", operatorAttempts, SqlHelper.TO_DATE(dateRetry, false), foundOperator.ID);
                        ExecuteNonQuery(queryUpdate);
                        // If online update the passwd_failure_retry on Central Client
                        if (_dbm.Online)
                        {
                            try
                            {
                                CentralDbExecuteNonQuery(queryUpdate);
                            }
                            catch (Exception ex)
                            {
                                _dbm.GoOffline(BL, ex, false);
                            }
                        }
                        // Clearing the cache and notifying BL.MSP keep other readers in step with
                        // the new counter and failure time.
                        DbCache.ClearItem(foundOperator);
                        if (BL.MSP != null)
                        {
                            BL.MSP.SendPasswordFailureRetry(foundOperator.ID, operatorAttempts, dateRetry);
                        }

                    }
                    // Every hash mismatch returns null, whether or not a failure was counted.
                    foundOperator = null;
                }

            return foundOperator;
        }

        /// <summary>
        /// Ritorna l'operatore specificato dal Codice
        /// </summary>
        /// <param name="code">Codice Operatore</param>
        /// <returns>Oggetto DbOperator</returns>
        public DbOperator GetOperatorByCode(string code)
        {
            // Answered from DbCache, unlike the login lookup, so the counters here may be older
            // than the table.
            return DbCache.GetItemByCode<DbOperator>(code.ToString());
        }

        /// <summary>
        /// Ritorna l'operatore con il numero di tessera specificata
        /// </summary>
        /// <param name="cardNum">Numero Tessera dell'Operatore</param>
        /// <returns>Oggetto DbOperator</returns>
        public DbOperator GetOperatorByCardNum(string cardNum)
        {
            // Both sides are upper-cased, so card numbers match regardless of case.
            string queryString = $"SELECT * FROM operators WHERE UPPER(card_num)={SqlHelper.Quote(cardNum.ToUpper())}";
            var foundOperator = SelectObject<DbOperator>(queryString, false);
            return foundOperator;
        }

        /// <summary>
        /// Ritorna l'operatore specificato dall' ID
        /// </summary>
        /// <param name="ID">ID dell'operatore</param>
        /// <returns>Oggetto DbOperator</returns>
        public DbOperator GetOperatorByID(int ID)
        {
            return DbCache.GetItemById<DbOperator>(ID, null);
        }

        /// <summary>
        /// Get Operators that are allowed to login without password.
        /// </summary>
        /// <returns></returns>
        public DbOperator[] GetFastLoginOperators()
        {
            // Only operators that are both enabled and flagged for fast login are returned,
            // ordered by code.
            string queryString = $"SELECT * FROM operators WHERE can_fast_login=1 AND enabled = 1 ORDER BY code";
            return SelectObjectArray<DbOperator>(queryString, Int32.MaxValue, false);
        }

        /// <summary>
        /// Ritorna il profilo di permessi ereditato dalla specifico id
        /// </summary>
        /// <param name="ID">Numero identificativo del profilo</param>
        /// <returns>Oggetto DbPermissionProfile</returns>
        public DbPermissionProfile GetPermissionProfileByID(int ID)
        {
            string queryString = $"SELECT * FROM permission_profiles WHERE id={ID}";
            DbPermissionProfile foundPermissionProfile = SelectObject<DbPermissionProfile>(queryString, false);
            return foundPermissionProfile;
        }

        /// <summary>
        /// Ritorna vero oppure false se ha i permessi o meno per la funzione in oggetto
        /// </summary>
        /// <param name="permissionProfileID">ID del profilo (Dell'operatore)</param>
        /// <param name="functionCode">Nome della funzione</param>
        /// <returns>Vero se ha il permesso -- False se non ha il permesso</returns>
        public bool GetPermissionByProfileFunction(int permissionProfileID, string functionCode)
        {
            // A missing row gives null and counts as granted, so only a stored false value denies
            // access. Example: no row for the function returns true, and a row with permission 0
            // returns false.
            string queryString = $"SELECT permission FROM till_permissions WHERE permission_profile_id={permissionProfileID} AND function_name={SqlHelper.Quote(functionCode)}";
            object funcPermission = ExecuteScalar(queryString);
            if (funcPermission == null || Convert.ToBoolean(funcPermission))
                return true;
            return false;
        }

        /// <summary>
        /// Ritorna un valore interrogando il database, oppure null se non trova nessun valore
        /// </summary>
        /// <param name="permissionProfileID">This is the permission profile ID, it belong to the operator</param>
        /// <param name="functionCode">This is the name of the function in which we have to retrieve the value</param>
        /// <returns>
        /// Returns a integer if the value is found, or null value in any other case
        /// </returns>
        public int? GetPermissionOccurrencesByProfileFunction(int permissionProfileID, string functionCode)
        {
            string queryString = $"SELECT max_occurrences FROM till_permissions WHERE permission_profile_id={permissionProfileID} AND function_name={SqlHelper.Quote(functionCode)}";
            object funcPermission = ExecuteScalar(queryString);
            // Both a missing row (null) and a NULL column (DBNull) return null. Any other value is
            // converted to an int.
            if (funcPermission == null || funcPermission == DBNull.Value)
                return null;
            return Convert.ToInt32(funcPermission);
        }

        /// <summary>
        /// Ritorna la tessera specificata dal codice barcode
        /// </summary>
        /// <param name="barcode">Barcode della tessera (Codice)</param>
        /// <returns>Oggetto DbBarcode</returns>
        public DbBarcode GetBarcodeData(string barcode)
        {
            // When BL.PM.BeforeGetBarcodeData returns true, its out value is returned and no query
            // runs.
            if (BL.PM.BeforeGetBarcodeData(barcode, out DbBarcode dbBarcode))
                return dbBarcode;
            // Only the search value is upper-cased, so a stored barcode must be upper-case to
            // match. A local miss falls back to the central database only in partial-article mode
            // while online.
            string queryString = "SELECT * FROM barcodes WHERE barcode = " + SqlHelper.Quote(barcode.ToUpper());
            var foundBarcode = SelectObject<DbBarcode>(queryString, false);
            if (foundBarcode == null)
            {
                if (_dbm.Online && Shop.PartialLocalDBArticles)
                {
                    foundBarcode = GetBarcodeFromCentralDb(barcode);
                }
            }

            return foundBarcode;
        }

        /// <summary>
        /// Ritorna l'articolo ed i prezzi in base al codice articolo che viene cercato nella tabella shop_article_visibilities
        /// </summary>
        /// <param name="articleCode">Codice Articolo</param>
        /// <param name="plItm">Pricelevel Item</param>
        /// <param name="article">Articolo</param>
        /// <param name="prices">Prezzi</param>
        public bool GetArticleAndPricesByCode(string articleCode, TransItem plItm, out DbArticle article, out DbPrice[] prices) =>
            GetArticleAndPricesByCode(articleCode, plItm, out article, out prices, BL.DB.SystemParameters.PriceChangeByBookkeepingDate
                ? BL.BookkeepingDate
                : BL.SystemTime.Date);

        /// <summary>
        /// Resolves the price level from the item, uses shop 0 when Till is null, and hands the
        /// lookup to BL. The overload above chooses the bookkeeping date or the system date
        /// according to PriceChangeByBookkeepingDate.
        /// </summary>
        public bool GetArticleAndPricesByCode(string articleCode, TransItem plItm, out DbArticle article, out DbPrice[] prices, DateTime bookkeepingDate)
        {
            return BL.GetArticleAndPricesByCode(articleCode, GetItemPricelevel(plItm), Till?.ShopId ?? 0, out article, out prices, bookkeepingDate);
        }

        /// <summary>
        /// Ritorna il pricelevel del transaction item
        /// </summary>
        /// <param name="plItm">Pricelevel Item</param>
        /// <returns>Pricelevel dell'item</returns>
        public int GetItemPricelevel(TransItem plItm)
        {
            // The till default applies unless something more specific is found. The order is: the
            // article's own level first, then the menu data level, then the menu forced level,
            // then the transaction level. Example: a TransArticle with level 0 in a transaction
            // with level 5 gives BL.ConvertPricelevel(now, 5).
            int plID = Till.DefaultPricelevelID;
            Transaction tr = null;
            TransMenu menu = null;

            if (plItm is TransArticle plIta)
            {
                TransArticle article = plIta;
                if (article.GetPricelevelID(BL) != 0)
                {
                    plID = article.GetPricelevelID(BL);
                }
                else
                {
                    // The owner transaction is only consulted when the article has no level of its
                    // own. This keeps an article's explicit level from being overwritten at the
                    // transaction step below.
                    tr = article.OwnerTransaction;
                }
            }
            else if (plItm is TransMenuItem itmItm)
            {
                menu = itmItm.OwnerMenu;
            }
            else if (plItm is Transaction transaction)
            {
                tr = transaction;
            }
            else if (plItm != null)
            {
                tr = plItm.OwnerTransaction;
            }

            if (menu != null)
            {
                if (menu.Data != null && menu.Data.PricelevelID != 0)
                {
                    // The menu data level goes through ConvertPricelevel at the biased current
                    // time, while the forced level is used unchanged.
                    plID = BL.ConvertPricelevel(SystemTimeManager.BiasedDateTimeNow, menu.Data.PricelevelID);
                }
                else if (menu.ForcedPricelevelID != 0)
                {
                    plID = menu.ForcedPricelevelID;
                }
                else
                {
                    // Only when the menu gives no level does the item's owner transaction decide.
                    tr = plItm.OwnerTransaction;
                }
            }

            // Runs last, so a transaction level overrides the till default. It is reached only on
            // the paths above that set tr.
            if (tr != null && tr.Pricelevel != null)
            {
                plID = BL.ConvertPricelevel(SystemTimeManager.BiasedDateTimeNow, tr.Pricelevel.ID);
            }

            return plID;
        }

        /// <summary>
        /// Returns the target code of the first conversion whose date equals conversionDate exactly
        /// and whose source code or fastcode matches. Otherwise the input is returned unchanged. A
        /// null articleConversions makes the loop condition false, so the input comes straight
        /// back.
        /// </summary>
        internal string ApplyArticleConversion(string fromCode, DateTime conversionDate)
        {
            for (int i = 0; i < articleConversions?.Length; i++)
            {
                DbArticleConversion ac = articleConversions[i];
                if (ac.ConversionDate == conversionDate)
                {
                    if (ac.FromArticleCode == fromCode ||
                        ac.FromArticleFastcode == fromCode)
                    {
                        return ac.ToArticleCode;
                    }
                }

                // Stopping at the first later date assumes articleConversions is sorted by
                // ascending ConversionDate. Entries after that point are never examined.
                if (ac.ConversionDate > conversionDate)
                {
                    break;
                }
            }

            return fromCode;
        }

        /// <summary>
        /// Cambia il prezzo di un articolo
        /// </summary>
        /// <param name="articleID">ID dell'articolo</param>
        /// <param name="pricelevelID">Pricelevel</param>
        /// <param name="newPrice">Nuovo prezzo</param>
        /// <param name="changeInCentralDB">Cambio nel database centrale</param>
        public void ChangeArticlePrice(int articleID, int pricelevelID, decimal newPrice, bool changeInCentralDB)
        {
            // In partial mode this loads the article, copying it from the server if needed, before
            // its price row is written.
            if (Shop.PartialLocalDBArticles)
            {
                GetArticleByID(articleID);
            }

            string queryString = $"SELECT price FROM prices WHERE article_id={articleID} AND pricelevel_id={pricelevelID}";
            // No existing row means an INSERT whose id is one more than the current maximum id in
            // prices. Otherwise the existing row is updated.
            if (ExecuteScalar(queryString) == null)
            {
                int maxID = SafeConvert.ToInt32(ExecuteScalar($"SELECT MAX(id) FROM prices")) + 1;
                queryString = $"INSERT INTO prices(id, article_id, pricelevel_id, price) VALUES ({maxID},{articleID},{pricelevelID},{SqlHelper.TO_NUMBER(newPrice)})";
                ExecuteNonQuery(queryString);
            }
            else
            {
                queryString = $"UPDATE prices SET price={SqlHelper.TO_NUMBER(newPrice)} WHERE article_id={articleID} AND pricelevel_id={pricelevelID}";
                ExecuteNonQuery(queryString);
            }
            // Formula-based prices that depend on this article are recomputed locally before
            // anything is sent to the central server.
            RecalculateArticlePrices(articleID);
            if (changeInCentralDB)
            {
                if (_dbm.Online)
                {
                    try { _dbm.Server.ChangeArticlePrice(_dbm.DbAlias, articleID, pricelevelID, newPrice); }
                    catch (Exception ex) { _dbm.GoOffline(BL, ex, true); }
                }
                // Checked again after the attempt, because GoOffline may have just switched the
                // state. The error therefore appears both when the till was already offline and
                // when the call failed.
                if (!_dbm.Online)
                    BL.MsgError(Trl.T("The new price cannot be written in the central database\nbecause the till is offline!"), int.MaxValue);
            }

            //remove the article from the cache if the article price was changed
            RemovePriceArticleByCache(articleID, pricelevelID, Shop.ID);
        }

        /// <summary> Recalculates prices if any of the dependancies has changed </summary>
        protected void RecalculateArticlePrices(int articleId)
        {
            Trace.Trc("RecalculateArticlePrices: ArticleID='{0}'", articleId);
            // Prices are saved per price level before the recalculation, so afterwards only rows
            // whose value changed get an UPDATE by id.
            DbPrice[] prices = GetPrices(articleId, 0, 0);
            var pricesBefore = new Dictionary<int, decimal>();
            foreach (var price in prices)
            {
                pricesBefore[price.PricelevelID] = price.Price;
            }
            DbPrice.RecalculatePricesFormulas(prices, SystemParameters.RoundFactor);
            foreach (var price in prices)
            {
                if (pricesBefore[price.PricelevelID] != price.Price)
                {
                    string queryString = $"UPDATE prices SET price = {SqlHelper.TO_NUMBER(price.Price)} WHERE id = {price.ID}";
                    ExecuteNonQuery(queryString);
                }
            }
        }

        /// <summary>
        /// Ritorna l'immagine dell'articolo specificata con l'ID
        /// </summary>
        /// <param name="articleID">ID articolo</param>
        /// <returns>Array di byte dell'immagine</returns>
        public byte[] GetArticleImageByArticleID(int articleID)
        {
            string queryString = "SELECT * FROM article_images WHERE article_id=" + articleID.ToString() + " AND image_number = 1";
            DbArticleImage dbArticleImage = null;
            // A schema without the article_images table yields null instead of a query error. Only
            // image number 1 is returned.
            if (TableExists("article_images"))
                dbArticleImage = SelectObject<DbArticleImage>(queryString, false);
            if (dbArticleImage == null)
                return null;
            return dbArticleImage.BitmapFile;
        }

        /// <summary>
        /// Compares the article's IsAddition flag with isAddition converted to a bool, caching the
        /// flag per article id. An unknown article returns true and is not cached, so it is looked
        /// up again on the next call.
        /// </summary>
        public bool CheckArticleAddition(int articleID, object isAddition)
        {
            if (!articleIsAdditionCache.TryGetValue(articleID, out bool articleIsaddition))
            {
                var result = GetArticleByID(articleID);
                if (result == null)
                {
                    return true;
                }
                articleIsAdditionCache.Add(articleID, result.IsAddition);
                articleIsaddition = result.IsAddition;
            }
            return articleIsaddition == SafeConvert.ToBoolean(isAddition);
        }

        /// <summary>
        /// Ritorna le informazioni dell'immagine del menu specificato dall'ID
        /// </summary>
        /// <param name="menuID">ID menu</param>
        /// <returns>byte[]</returns>
        public byte[] GetMenuImageByMenuID(int menuID)
        {
            string queryString = "SELECT * FROM menu_images WHERE menu_id = " + menuID.ToString() + " AND image_number = 1";
            DbMenuImage dbMenuImage = SelectObject<DbMenuImage>(queryString, false);
            if (dbMenuImage == null)
                return null;
            return dbMenuImage.BitmapFile;
        }

        /// <summary>
        /// Ritorna l'immagine della promozione specificata con l'ID
        /// </summary>
        /// <param name="promotionID">ID promozione</param>
        /// <returns>byte[]</returns>
        public byte[] GetPromotionImageByPromotionID(int promotionID)
        {
            // The same TableExists guard as for article images applies, so a missing
            // promotion_images table returns null.
            string queryString = "SELECT * FROM promotion_images WHERE promotion_id = " + promotionID.ToString() + " AND image_number = 1";
            DbPromotionImage dbPromotionImage = null;
            if (TableExists("promotion_images"))
                dbPromotionImage = SelectObject<DbPromotionImage>(queryString, false);
            if (dbPromotionImage == null)
                return null;
            return dbPromotionImage.BitmapFile;
        }

        /// <summary>
        /// The WHERE clause applies the new hash only when there is no expiry date, or when now is
        /// at or after the latest history change date. With no history, COALESCE substitutes now,
        /// so the condition holds.
        /// </summary>
        internal bool ChangeOperatorAlphanumericPassword(int operatorID, string newPasswordHash, DateTime? newExpiryDate, bool centralDB)
        {
            try
            {
                string queryString = $"UPDATE operators SET passwd = {SqlHelper.Quote(newPasswordHash)}, passcode_expiry_date = {SqlHelper.ToCharNull(newExpiryDate)} WHERE id={operatorID}"
                    + $" AND (passcode_expiry_date is NULL OR {SqlHelper.TO_DATE(DateTime.Now)} >= COALESCE((SELECT MAX(password_change_date) FROM password_histories WHERE operator_id = {operatorID}), {SqlHelper.TO_DATE(DateTime.Now)}))";

                ExecuteNonQuery(queryString);

                // The history row is inserted whether or not the UPDATE above changed a row. The
                // changing operator is the current operator, or the operator itself when nobody is
                // logged in.
                int maxId = SafeConvert.ToInt32(ExecuteScalar($"SELECT MAX(id) FROM password_histories")) + 1;
                var query = $@"INSERT INTO password_histories (id, operator_id, change_operator_id, password, password_change_date) 
                                VALUES ({maxId}, {operatorID}, {BL.CurrentOperator?.ID ?? operatorID}, '{newPasswordHash}', {SqlHelper.TO_DATE(DateTime.Now)})";
                BL.DB.ExecuteNonQuery(query);

                // For the central database, the same UPDATE is queued as a pre-statement, and a
                // history record without an id is added to the complex record.
                if (centralDB)
                {
                    DbComplexRecord complexUpdate = new DbComplexRecord();

                    complexUpdate.PreStatements.Add(queryString);
                    var maxIdRecord = new DbPasswordHistories();
                    maxIdRecord.SetTableName("password_histories");
                    maxIdRecord.OperatorId = operatorID;
                    maxIdRecord.ChangeOperatorID = BL.CurrentOperator?.ID ?? operatorID;
                    maxIdRecord.Password = newPasswordHash;
                    maxIdRecord.PasswordChangeDate = DateTime.Now;
                    complexUpdate.Records.Add(maxIdRecord);

                    BL.DB.InsertComplexRecord(complexUpdate, true);
                }

                // Any exception is logged and produces false. On success the cached operator is
                // cleared before returning true.
                DbCache.ClearItem<DbOperator>(operatorID);
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }

            return false;
        }

        /// <summary>
        /// Writes the given counter and failure date to the local row only and clears the cached
        /// operator. Errors are logged and not rethrown.
        /// </summary>
        internal void ChangePasswordFailureRetry(int operatorID, int passwdFailureRetry, DateTime lastPasswdFailureDate)
        {
            try
            {
                var queryUpdate = $"UPDATE operators SET passwd_failure_retry = {passwdFailureRetry}, last_passwd_failure_date = {SqlHelper.TO_DATE(lastPasswdFailureDate, false)} WHERE id = {operatorID}";
                ExecuteNonQuery(queryUpdate);
                DbCache.ClearItem<DbOperator>(operatorID);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Ritorna i dati delle categorie in cui è suddiviso il DB in base ai criteri specificati
        /// </summary>
        /// <param name="groupID">ID categoria</param>
        /// <returns>Oggetto DbGroup</returns>
        public DbGroup GetGroupByID(int groupID)
        {
            string queryString = $"SELECT * FROM groups WHERE id={groupID}";
            DbGroup foundGroup = SelectObject<DbGroup>(queryString, false);


            CheckItemMultiLanguage(foundGroup);
            return foundGroup;
        }

        public Dictionary<int, int> GetGroupsCheckAge()
        {
            // Only groups with a nonzero minimum age are returned, mapped from group id to age.
            string queryString = $"SELECT * FROM groups WHERE COALESCE(minimum_customer_age,0) <> 0";
            var dbGroups = SelectObjectArray<DbGroup>(queryString, int.MaxValue, false);
            var dicGroups = new Dictionary<int, int>();
            for (int i = 0; i < dbGroups.Length; i++)
            {
                var groupId = Convert.ToInt32(dbGroups[i].ID);
                var age = Convert.ToInt32(dbGroups[i].MinimumCustomerAge);
                dicGroups.Add(groupId, age);
            }
            return dicGroups;
        }

        /// <summary>
        /// An empty or whitespace code checks every operator. Hashes equal to "*" are skipped, and
        /// the result is true at the first hash whose last decoded byte is even. Any exception,
        /// such as invalid Base64 or an empty hash that leaves no last byte, is logged and returns
        /// true. The finally block closes the command even after an early return.
        /// </summary>
        public bool UsingAlphanumericPasswords(string code)
        {
            GenericDbCommand command = null;

            try
            {
                string queryString = string.IsNullOrWhiteSpace(code) ? "SELECT passwd FROM operators" : $"SELECT passwd FROM operators WHERE code = {SqlHelper.Quote(code)}";
                command = CreateCommand(queryString);
                using (var dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        var passwordHash = dr[0].ToString();
                        if (passwordHash != "*")
                        {
                            byte[] b = Convert.FromBase64String(passwordHash);
                            if ((b[b.Length - 1] & 1) == 0)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return true;
            }
            finally
            {
                CloseCommand(command);
            }
        }

        /// <summary>
        /// Returns false, meaning a numeric keypad, only when the policy sets a length and numeric
        /// characters but no alphabetic, special or uppercase ones. A missing policy gives true.
        /// </summary>
        public bool UsingAlphaKeypadByOperatorPasswordPolicy(DbOperator currentOperator)
        {
            bool alpha = true;
            var pwdPolicy = GetPasswordPolicyByOperator(currentOperator);
            if (pwdPolicy != null && pwdPolicy.PasswordLength > 0 && pwdPolicy.NumberNumericCharacters > 0
                    && pwdPolicy.NumberAlphaCharacters == 0 && pwdPolicy.NumberSpecialCharacters == 0 && pwdPolicy.NumberUppercaseCharacters == 0)
            {
                alpha = false;
            }
            return alpha;
        }

        /// <summary>
        /// True as soon as any enabled operator code does not parse as an int. Errors are logged
        /// and leave false, the opposite default to UsingAlphanumericPasswords.
        /// </summary>
        public bool UsingAlphanumericOperatorCodes()
        {
            bool alpha = false;
            GenericDbCommand command = null;

            try
            {
                string queryString = "SELECT code FROM operators WHERE enabled = 1";
                command = CreateCommand(queryString);
                using (var dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        if (!int.TryParse(dr[0].ToString(), out _))
                        {
                            alpha = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            finally
            {
                CloseCommand(command);
            }

            return alpha;
        }

        #region - ARTICLE LOADING -

        /// <summary>
        /// Ritorna l'articolo con l'ID specificato
        /// </summary>
        /// <param name="id">ID articolo</param>
        /// <returns>Oggetto DbArticle</returns>
        public DbArticle GetArticleByID(int id)
        {
            // When BL.PM.BeforeGetArticleData returns true, its out value is returned and the
            // database is skipped.
            if (BL.PM.BeforeGetArticleData(id, null, out DbArticle articleInsideDatabase))
                return articleInsideDatabase;

            // In central mode the article comes from the server. A failure calls GoOffline, which
            // makes the local branch below run.
            if (_dbm.Online && !Till.LocalDbArt && !Shop.PartialLocalDBArticles)
            {
                try { articleInsideDatabase = _dbm.Server.GetArticleByID(_dbm.DbAlias, id); }
                catch (Exception ex) { _dbm.GoOffline(BL, ex); }
            }

            // Evaluated after any GoOffline above, so a failed server call falls back to the local
            // table.
            if (!_dbm.Online || Till.LocalDbArt || Shop.PartialLocalDBArticles)
            {
                articleInsideDatabase = SelectObject<DbArticle>("SELECT * FROM articles WHERE id=" + id.ToString());

                if (articleInsideDatabase == null && Shop.PartialLocalDBArticles && _dbm.Online)
                {
                    try
                    {                      
                        // A local miss in partial mode is fetched on a background task limited to
                        // 5000 ms. On timeout the result stays null and the task is not awaited
                        // further. A faulted task makes Wait throw, which is caught below.
                        var task = Task.Factory.StartNew((() => _dbm.Server.GetArticleByID(_dbm.DbAlias, id)));
                        if (!task.Wait(TimeSpan.FromMilliseconds(5000)))
                        {
                            Trace.Log($"GetArticleByID timeout expired.");
                        }
                        else
                        {
                            articleInsideDatabase = task.Result;
                        }
                        if (articleInsideDatabase != null)
                        {
                            // An article found on the server is copied into the local database by
                            // code, so the next lookup finds it locally.
                            CopyPartialDBArticleData(articleInsideDatabase.Code);
                        }
                            
                    }
                    catch (Exception ex) { _dbm.GoOffline(BL, ex); }
                }
            }
            // Loading is completed only for a found article. A null result is returned as is.
            if (articleInsideDatabase != null)
                CompleteArticleLoading(new[] { articleInsideDatabase });

            return articleInsideDatabase;
        }

        /// <summary>
        /// Ritorna l'articolo con il codice specificato
        /// </summary>
        /// <param name="articleCode">Codice articolo</param>
        /// <returns>DbArticle</returns>
        public DbArticle[] GetArticlesByCode(string articleCode)
        {
            DbArticle articleByPm = null;
            DbArticle[] resArticles = new DbArticle[0];
            bool articlesRead = false;

            // The conversion runs before the hook and the cache, so both see the converted code.
            articleCode = ApplyArticleConversion(articleCode, BL.BookkeepingDate);
            if (BL.PM.BeforeGetArticleData(0, articleCode, out articleByPm))
                return new DbArticle[] { articleByPm };

            // The key combines alias, code, regions, shop and visibility list; changing any of
            // them gives a separate entry. Example: alias MAIN, code 1001, regions 1,2, shop 7 and
            // visibility A give "MAIN-1001-(1,2)-7-(A)". Clones are returned so callers cannot
            // change the cached arrays.
            var cacheItem = _dbm.DbAlias + "-" + articleCode + "-(" + SystemParameters.RegionsList + ")-" + Shop.ID.ToString() + "-(" + VisibilityList + ")";
            if (DbCache.CacheArticlesByCode.TryGetValue(cacheItem, out var dbArticle))
            {
                return dbArticle.Select(a => (DbArticle)a.Clone()).ToArray();
            }

            if (_dbm.Online && !Till.LocalDbArt && !Shop.PartialLocalDBArticles)
            {
                try
                {
                    resArticles = _dbm.Server.GetArticlesByCode(_dbm.DbAlias, articleCode, SystemParameters.RegionsList, Shop.ID, VisibilityList, BL.SystemTime);
                    CompleteArticleLoading(resArticles, false);
                    articlesRead = true;
                }
                catch (Exception ex) { _dbm.GoOffline(BL, ex); }
            }
            // The local path runs when the server was not used or its call threw.
            if (!articlesRead)
            {
                resArticles = GetArticlesByCodeInternal(articleCode);
            }
            if (resArticles != null)
            {
                // Empty results are cached too, so a code that was not found stays not found for
                // this key. TryAdd keeps the existing entry if one was added in the meantime.
                DbCache.CacheArticlesByCode.TryAdd(cacheItem, resArticles.Select(a => (DbArticle)a.Clone()).ToArray());
            }
            return resArticles;
        }

        private DbArticle[] GetArticlesByCodeInternal(string articleCode)
        {
            // The inner join drops articles with no matching visibility_criteria row. Results are
            // ordered by visibility criteria code with AlphanumComparer.
            string queryString = $@"SELECT  a.*,
                       v.code AS visibility_criteria_code 
                  FROM articles a
                  INNER JOIN visibility_criteria v ON (v.id = a.visibility_criteria_id) 
                  WHERE (a.code={SqlHelper.Quote(articleCode)}) ";

            DbArticle[] resArticles = SelectObjectArray<DbArticle>(queryString, Int32.MaxValue).OrderBy(dba => dba["visibility_criteria_code"].ToString(), AlphanumComparer.Instance).ToArray();

            // Only when no article matches by code is the fastcode tried, and this query has no
            // visibility join.
            if (resArticles.Length == 0)
            {
                queryString = $"SELECT * FROM articles WHERE fastcode = {SqlHelper.Quote(articleCode)}";
                resArticles = SelectObjectArray<DbArticle>(queryString, Int32.MaxValue);
            }


            // Funzionalità SPOS per lettura dei dati dell'articolo mancanti dal db locale
            if (_dbm.Online && Shop.PartialLocalDBArticles && resArticles.Length == 0)
            {
                try
                {                    
                    resArticles = _dbm.Server.GetArticlesByCode(_dbm.DbAlias, articleCode, SystemParameters.RegionsList, Shop.ID, VisibilityList, BL.SystemTime);
                    if (resArticles.Length != 0)
                        CopyPartialDBArticleData(articleCode);
                }
                catch (Exception ex) { _dbm.GoOffline(BL, ex); }
            }

            CompleteArticleLoading(resArticles);
            return resArticles;
        }

        /// <summary>
        /// The server dataset is requested under a 5-second limit. A timeout, an empty dataset or
        /// an exception (which also calls GoOffline) returns without writing anything. Otherwise
        /// the dataset is inserted locally and passed to BL.MSP when it is set.
        /// </summary>
        private void CopyPartialDBArticleData(string articleCode)
        {
            DataSet partialDBData;
            try
            {
                Trace.Trc($"Adding article with code='{articleCode}' to the local database");

                var task = Task.Factory.StartNew(()=> _dbm.Server.GetPartialDBArticleData(_dbm.DbAlias, articleCode, Shop.ID, VisibilityList, BL.SystemTime));
                if (!task.Wait(TimeSpan.FromMilliseconds(5000)))
                {
                    Trace.Log($"CopyPartialDBArticleData timeout expired.");
                    return;
                }
                partialDBData = task.Result;
                if (partialDBData.Tables.Count == 0) return;
            }
            catch (Exception ex) 
            {
                _dbm.GoOffline(BL, ex);
                return;
            }

            // insert the received dataset into the local database
            InsertDatasetInLocalDB(partialDBData);

            if (BL.MSP != null)  // if we are a slave, copy the dataset also to the master
            {
                BL.MSP.InsertDatasetInLocalDB(partialDBData);
            }
        }

        /// <summary>
        /// Follows the same pattern for a customer card number, except that no shop id is sent to
        /// the server.
        /// </summary>
        private void CopyPartialDBCustomerData(string cardNum)
        {
            DataSet partialDBData;
            try
            {
                Trace.Trc($"Adding customer with cardNumber='{cardNum}' to the local database");

                var task = Task.Factory.StartNew(() => _dbm.Server.GetPartialDBCustomerData(_dbm.DbAlias, cardNum, VisibilityList, BL.SystemTime));
                if (!task.Wait(TimeSpan.FromMilliseconds(5000)))
                {
                    Trace.Log($"CopyPartialDBCustomerData timeout expired.");
                    return;
                }
                partialDBData = task.Result;
                if (partialDBData.Tables.Count == 0) return;
            }
            catch (Exception ex)
            {
                _dbm.GoOffline(BL, ex);
                return;
            }

            // insert the received dataset into the local database
            InsertDatasetInLocalDB(partialDBData);

            if (BL.MSP != null)  // if we are a slave, copy the dataset also to the master
            {
                BL.MSP.InsertDatasetInLocalDB(partialDBData);
            }
        }
        #endregion - ARTICLE LOADING -
    }
}
