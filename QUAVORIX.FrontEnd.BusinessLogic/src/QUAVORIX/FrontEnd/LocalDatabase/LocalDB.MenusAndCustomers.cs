/*
 * Reads digital payments, menus and customers for the front end from a cache, the local database
 * or the remote server. Menu lookups combine raw and generated day/time validities by intersecting
 * their time spans. Menu prices are read per fallback price level and then patched with the price
 * modifications valid on a bookkeeping date. Customer card lookups try the server (in a task
 * bounded to 20 seconds) or the local customer and additional-card tables, depending on the
 * suspension and online flags. Any server exception switches the data manager offline, so the
 * following local query in the same call becomes the fallback; searches by description follow the
 * same server-then-local pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Utilities;
using DbDayTimeValidity = QUAVORIX.Core.DataClasses.DbDayTimeValidity;
using DbMenu = QUAVORIX.Core.DataClasses.DbMenu;
using DbMenuPrice = QUAVORIX.Core.DataClasses.DbMenuPrice;
using DbMenuPriceModification = QUAVORIX.Core.DataClasses.DbMenuPriceModification;
using DbMenuSecondaryItem = QUAVORIX.Core.DataClasses.DbMenuSecondaryItem;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;


namespace QUAVORIX.FrontEnd.LocalDatabase
{
    // Facade    
    public partial class LocalDB : IDisposable, IArticleRepository, IDiscountRepository, IPaymentRepository, IPricelevelRepository,
        IPriceRepository, IShopRepository, IVisibilityRepository, ICustomerRepository, ICurrencyRepository, IVoucherRepository,
        IDigitalPaymentRepository, ICreditCardRepository, IOperatorsRepository, ICausalRepository
    {

        #region digital payments


        /// <summary>
        /// Looks the code up in DbCache and returns 0 when no digital payment has that code, so
        /// callers must treat 0 as "not found".
        /// </summary>
        public int GetDigitalPaymentIdByCode(string code)
        {
            var dbDigitalPayment = DbCache.GetItemByCode<DbDigitalPayment>(code);
            return dbDigitalPayment != null ? dbDigitalPayment.ID : 0;
        }

        public DbDigitalPayment[] GetDigitalPayments(int languageID)
        {
            // Passing 0 as paymentID disables the payment filter, so all digital payments are
            // returned, ordered by code.
            return GetDigitalPayments(0, languageID);
        }

        public DbDigitalPayment[] GetDigitalPayments(int paymentID, int languageID)
        {
            // The "1=1" lets the optional payment filter be appended with a leading AND whether or
            // not it is used.
            var strSQL = "SELECT * FROM digital_payments WHERE 1=1 ";
            if (paymentID != 0)
                strSQL += string.Format("AND payment_id = {0} ", paymentID);
            strSQL += "ORDER BY code";
            var digitalPaymentsList = SelectObjectArray<DbDigitalPayment>(strSQL);
            // When multi-language is active, each returned row is passed through CheckLanguage
            // with the "lan_digital_payments" table and the given language.
            if (MultiLanguageActive)
            {
                for (var i = 0; i < digitalPaymentsList.Length; i++)
                {
                    CheckLanguage("lan_digital_payments", digitalPaymentsList[i], languageID);
                }
            }
            return digitalPaymentsList;
        }
        #endregion

        #region Menus

        /// <summary>
        /// Loads the menu's extended data through a command that is always closed in the finally
        /// block, even if loading throws.
        /// </summary>
        private void LoadAdditionalDataMenu(DbMenu menu)
        {

            QUAVORIX.DbHelper.GenericDbCommand gdc = null;
            try
            {
                gdc = CreateCommand();
                menu.LoadAdditionalDataExtended(gdc, BL.DB);
            }
            finally
            {
                CloseCommand(gdc);
            }

        }


        /// <summary>
        /// Reads the menu from DbCache and only enriches a found menu with extended data and
        /// language handling; a missing ID returns null.
        /// </summary>
        public DbMenu GetMenuByID(int ID)
        {
            DbMenu dbObj = DbCache.GetItemById<DbMenu>(ID);
            if (dbObj != null)
            {
                LoadAdditionalDataMenu(dbObj);
                CheckItemMultiLanguage(dbObj);
            }

            return dbObj;
        }

        /// <summary>
        /// Returns the menus listed as swaps for the given menu in menu_swaps, read straight from
        /// the database; unlike GetMenuByID, no extended data or language handling is applied.
        /// </summary>
        public List<DbMenu> LoadMenuSwaps(int ID)
        {
            var menus = new List<DbMenu>();
            DbMenu[] dbObjs = SelectObjectArray<DbMenu>(string.Format("SELECT * FROM menus WHERE id IN (SELECT swap_menu_id FROM menu_swaps WHERE menu_id = {0})", ID));
            foreach (DbMenu dbObj in dbObjs)
                menus.Add(dbObj);

            return menus;
        }

        /// <summary>
        /// Same steps as GetMenuByID, but the cache lookup is by code.
        /// </summary>
        public DbMenu GetMenuByCode(string code)
        {
            DbMenu dbObj = DbCache.GetItemByCode<DbMenu>(code);
            if (dbObj != null)
            {
                LoadAdditionalDataMenu(dbObj);
                CheckItemMultiLanguage(dbObj);
            }

            return dbObj;
        }

        /// <summary>
        /// Returns a DbDayTimeValidity[] for the the given menu_id
        /// </summary>
        /// <param name="menuID">The ID of the menu to load validities for</param>
        /// <param name="mergeAutoGenValidities">
        /// If set to <c>true</c> validities specified using automatic sorting combinations (table "menu_gen_validities") are returned as well. 
        /// These validities (intersection between semantic sets) e.g. merge e.g. Mon-Sun AND Mon-Fri to merge into Mon-Fri.
        /// If set to <c>false</c> only "raw" validities (e.g. information defined by user in input GUI) regarding validities are returned as defined by the user in the input GUI.
        /// </param>
        public DbDayTimeValidity[] GetMenuValidities(int menuID, bool mergeAutoGenValidities = false)
        {
            // Raw validities are sorted by day and start time; when no merge is requested this
            // array is returned as is.
            var validities = SelectObjectArray<DbDayTimeValidity>(string.Format("SELECT * FROM menu_validities WHERE menu_id = {0} ORDER BY day_of_week, start_time", menuID));
            // check if base data (table "menu_gen_validities") exists
            bool merge = mergeAutoGenValidities && this.BL.DB.TableExists("menu_gen_validities");
            if (!merge)
                return validities;

            var semanticSetValidities = SelectObjectArray<DbDayTimeValidity>(string.Format("SELECT * FROM menu_gen_validities WHERE menu_id = {0} ORDER BY day_of_week, start_time", menuID));

            var mergedValidities = new List<DbDayTimeValidity>();
            // Every generated validity is compared with every raw validity, so the result can hold
            // up to generated count times raw count entries, one per overlapping pair.
            if (semanticSetValidities.Length > 0)
            {
                foreach (DbDayTimeValidity semValid in semanticSetValidities)
                {
                    foreach (DbDayTimeValidity valid in validities)
                    {
                        // are timesspans for the same "day enum" or is one of the two validities "everyday" ("custom")?
                        if (semValid.DayOfWeek == valid.DayOfWeek || valid.DayOfWeek == Days.ED
                            || (semValid.DayOfWeek < Days.SAT && valid.DayOfWeek == Days.ECM)
                            || (semValid.DayOfWeek == Days.SUN && valid.DayOfWeek == Days.CWTD)
                            || (semValid.DayOfWeek == Days.SAT && valid.DayOfWeek == Days.CWTD))
                        {
                            // add semantic validity (decrease hours where needed)
                            DbDayTimeValidity merged = new DbDayTimeValidity();
                            merged.DayOfWeek = semValid.DayOfWeek;
                            // The merged span is the intersection of both spans, e.g. generated
                            // Mon 08:00-14:00 with raw ED 10:00-18:00 gives Mon 10:00-14:00.
                            merged.StartTime = Math.Max(semValid.StartTime, valid.StartTime);
                            merged.EndTime = Math.Min(semValid.EndTime, valid.EndTime);
                            // Spans that do not overlap (start not before end) are dropped, e.g.
                            // 08:00-10:00 against 12:00-14:00 gives 12:00-10:00 and nothing is
                            // added.
                            if (merged.StartTime < merged.EndTime)
                                mergedValidities.Add(merged);
                        }
                        else if (semValid.DayOfWeek == Days.ED ||
                               (semValid.DayOfWeek == Days.ECM && valid.DayOfWeek < Days.SAT) ||
                               (semValid.DayOfWeek == Days.CWTD && (valid.DayOfWeek == Days.SAT || valid.DayOfWeek == Days.SUN)))
                        {
                            // add result base on the provided validities (nothing more to do, because semValid (menu_gen_validities => auto-calculate) already subsumes it)
                            DbDayTimeValidity merged = new DbDayTimeValidity();
                            merged.DayOfWeek = valid.DayOfWeek;
                            merged.StartTime = Math.Max(semValid.StartTime, valid.StartTime);
                            merged.EndTime = Math.Min(semValid.EndTime, valid.EndTime);
                            if (merged.StartTime < merged.EndTime)
                                mergedValidities.Add(merged);
                        }
                    }
                }
            }
            else
            {
                // With no generated validities the raw list is returned; with generated ones, only
                // the intersections count, so no overlap at all yields an empty array.
                return validities;
            }
            return mergedValidities.ToArray();
        }

        /// <summary>
        /// Replaces the whole per-menu item cache, so the next GetMenuItems call for any menu
        /// reloads from the database.
        /// </summary>
        public void CleanDbMenusItemsInMemory()
        {
            _menuItemsInMemory = new Dictionary<int, List<DbMenuItem>>();
        }

        /// <summary>
        /// Loads a menu's items once into _menuItemsInMemory and serves later calls from that
        /// cache.
        /// </summary>
        public DbMenuItem[] GetMenuItems(int menuID)
        {
            if (!_menuItemsInMemory.ContainsKey(menuID))
            {
                var menusLists = new List<DbMenuItem>();
                // The list is registered under the menu ID before it is filled, and the rows are
                // then added to that same list.
                _menuItemsInMemory.Add(menuID, menusLists);
                DbMenuItem[] dbObjs = SelectObjectArray<DbMenuItem>(string.Format("SELECT * FROM menu_items WHERE menu_id = {0} ORDER BY menu_id", menuID));

                foreach (DbMenuItem dbObj in dbObjs)
                    _menuItemsInMemory[menuID].Add(dbObj);
            }

            var res = new List<DbMenuItem>();
            foreach (var mi in _menuItemsInMemory[menuID])
                res.Add((DbMenuItem)mi.GetACopy());
            return res.ToArray();
        }

        public DbMenuSecondaryItem[] GetMenuSecondaryItems(int menuItemID)
        {
            // Secondary items are returned in their order_num sequence.
            var strSQL = string.Format("SELECT * FROM menu_secondary_items WHERE menu_item_id = {0} ORDER BY order_num", menuItemID);
            return SelectObjectArray<DbMenuSecondaryItem>(strSQL);
        }

        public DbMenuPrice[] GetMenuPricesByMenuID(Transaction transaction, int ID, DateTime bookkeepingDate)
        {
            // Resolves the price level from the transaction and uses the current shop before
            // delegating to the full overload.
            return GetMenuPricesByMenuID(ID, GetPricelevel(transaction).ID, Shop.ID, bookkeepingDate);
        }

        public DbMenuPrice[] GetMenuPricesByMenuID(int id, int pricelevelId, int shopId, DateTime bookkeepingDate)
        {
            // Only price levels returned by the fallback subquery survive the inner join; rows are
            // ordered by fallback priority (a missing priority is treated as Int32.MinValue and so
            // sorts last), then global price levels first, then price level code.
            var sqlPrice = string.Format(
                    @"SELECT menu_prices.*, pl.global_pricelevel PLIsGlobal, CAST(pl.code AS VARCHAR(20)) PLCode, plf.priority priority FROM
menu_prices
  JOIN pricelevels pl ON menu_prices.pricelevel_id = pl.id
  INNER JOIN ({1}) plf ON plf.id = pl.id WHERE
menu_id = {0} ORDER BY
  COALESCE(plf.priority, {2}) DESC, pl.global_pricelevel DESC, pl.code",
                    id, GetSqlStatSelectFallbacks(pricelevelId, shopId), Int32.MinValue);

            var res = new List<DbMenuPrice>();
            res.AddRange(SelectObjectArray<DbMenuPrice>(sqlPrice));




            // Selects the modifications active on the bookkeeping date; an open-ended modification
            // gets the day after that date as its end, so it always passes the end-date check.
            var sqlModification = string.Format(
                    @"SELECT mpm.*, pl.global_pricelevel PLIsGlobal, CAST(pl.code AS VARCHAR(20)) PLCode, plf.priority priority FROM 
menu_price_modifications mpm
  LEFT OUTER JOIN pricelevels pl ON pl.id = mpm.pricelevel_id 
   INNER JOIN ({4}) plf ON plf.id = pl.id WHERE 
   menu_id = {0} AND modification_date <= {1} AND COALESCE(modification_date_to, {3}) >= {1} ORDER BY 
   modification_date, COALESCE(modification_date_to, {2}), pricelevel_id",
                    id, SqlHelper.TO_DATE(bookkeepingDate), SqlHelper.TO_DATE(new DateTime(2010, 1, 1)), SqlHelper.TO_DATE(bookkeepingDate.AddDays(1)), GetSqlStatSelectFallbacks(pricelevelId, shopId));

            var modif = SelectObjectArray<DbMenuPriceModification>(sqlModification);
            var tomerge = new List<DbMenuPrice>();

            // Each modification is applied to the first base price with the same price level: a
            // new price replaces it, and a modification without a new price removes that base
            // price.
            for (int i = 0; i < modif.Length; i++)
            {
                var m = modif[i];
                bool found = false;

                for (int x = 0; x < res.Count; x++)
                {
                    var p = res[x];
                    if (p.PricelevelID == m.PricelevelID)
                    {
                        found = true;
                        if (m.NewPrice.HasValue)
                        {
                            // For a modification with an end date, the price before the change is
                            // kept in OriginalPrice before it is overwritten.
                            if (m.ModificationDateTo.HasValue)
                                p.OriginalPrice = p.Price;
                            p.Price = m.NewPrice.Value;
                        }
                        else
                        {
                            res.RemoveAt(x);
                        }
                        break;
                    }
                }
                // A modification whose price level has no base price only adds a new price when it
                // carries a new price; its priority, global flag and code come from the extra
                // columns selected with it.
                if (!found && m.NewPrice.HasValue)
                    tomerge.Add(new DbMenuPrice(m.MenuID, m.NewPrice.Value, null, m.PricelevelID, SafeConvert.ToDecimal(m["Priority"]), SafeConvert.ToBoolean(m["PLIsGlobal"]), SafeConvert.ToString(m["PLCode"])));
            }

            // Each added price is inserted before the first existing price that is not greater
            // than it, using the DbMenuPrice comparison, so the list keeps the order the ">"
            // operator defines.
            foreach (var m in tomerge)
            {
                int x = 0;
                while (x < res.Count && res[x] > m)
                    x++;
                res.Insert(x, m);
            }

            return res.ToArray();
        }
        #endregion

        #region main customer methods
        /// <summary>
        /// Convenience overload that discards the suspended transaction and its shop ID.
        /// </summary>
        public DbCustomer GetCustomerByCardNum(string cardNum, bool balanceOnCard = false)
        {
            byte[] suspendedTransaction;
            int suspensionShopID;
            return GetCustomerByCardNum(cardNum, balanceOnCard, out suspendedTransaction, out suspensionShopID);
        }

        public DbCustomer GetCustomerByCardNum(string cardNum, bool balanceOnCard, out byte[] suspendedTransaction, out int suspensionShopID)
        {
            // Defaults deleteSuspendedTransaction to true, so a found server-side suspension is
            // cleared when the conditions in SelectCustomerTimeout allow it.
            return GetCustomerByCardNum(cardNum, balanceOnCard, out suspendedTransaction, out suspensionShopID, true);
        }

        public DbCustomer GetCustomerByCardNum(string cardNum, bool balanceOnCard, out byte[] suspendedTransaction, out int suspensionShopID, bool deleteSuspendedTransaction)
        {
            // copy customer if not already copied
            _dbm.Suspensions.CopySuspendCustomer();

            DbCustomer customer;
            // A plugin can fully answer the lookup; when it returns true, its customer and
            // suspension outputs are returned without any database or server access.
            if (BL.PM.BeforeSearchCustomerByCardNum(cardNum, balanceOnCard, out customer, out suspendedTransaction, out suspensionShopID))
                return customer;

            return GetCustomerByCardNumInternal(cardNum, balanceOnCard, out suspendedTransaction, out suspensionShopID, deleteSuspendedTransaction);
        }

        public DbCustomer GetCustomerByCardNumInternal(string cardNum, bool balanceOnCard, out byte[] suspendedTransaction, out int suspensionShopID)
        {
            // Same default as the public chain: deleteSuspendedTransaction is true.
            return GetCustomerByCardNumInternal(cardNum, balanceOnCard, out suspendedTransaction, out suspensionShopID, true);
        }

        /// <summary>
        /// Resolves a customer in up to three sources (server, local customers, local additional
        /// cards) and falls back to a wildcard customer only when no card was rejected as invalid.
        /// </summary>
        public DbCustomer GetCustomerByCardNumInternal(string cardNum, bool balanceOnCard, out byte[] suspendedTransaction, out int suspensionShopID, bool deleteSuspendedTransaction)
        {
            DbCustomer customer = null;
            byte[] onlineSuspendedTransaction = null;
            byte[] localSuspendedTransaction = null;
            suspensionShopID = 0;
            bool cardOk = false;
            bool cardNotValid = false;
            // In card-online mode the server is the only source, and the local search below is
            // skipped; the server's card number replaces the one passed in.
            if (_dbm.Suspensions.CardOnline)
            {
                // dummy thread because ServiceModed don't support timeout on all calls
                SelectCustomerTimeout(cardNum, out customer, out onlineSuspendedTransaction, out suspensionShopID, deleteSuspendedTransaction);
                if (customer != null)
                    cardNum = customer.CardNum;
            }
            if (!(_dbm.Suspensions.CardOnline))
            {
                // search customer within local db
                var strSQL = string.Format("SELECT * FROM customers WHERE card_num={0}", SqlHelper.Quote(cardNum));
                customer = SelectObject<DbCustomer>(strSQL);
                if (customer != null)
                {
                    cardOk = true;
                    // A card found locally but no longer valid at the system time is rejected and
                    // marked invalid, which blocks the wildcard fallback below.
                    if (!customer.IsCustomerValid(this.BL.SystemTime))
                    {
                        // card to long time not valid
                        customer = null;
                        cardNotValid = true;
                    }
                }

                // search customer by additional card number within local db
                if (customer == null)
                {
                    var addCards = DataMgr.SelectRecords<DbCustomerAdditionalCards>(this.LocalDBAccess, "WHERE card_num = " + SqlHelper.Quote(cardNum));
                    if (addCards != null && addCards.Length > 0)
                    {
                        // Only the first matching additional card is used to find its owning
                        // customer.
                        customer = DataMgr.SelectRecord<DbCustomer>(this.LocalDBAccess, addCards[0].customerID);
                        if (customer != null && !customer.IsCustomerValid(this.BL.SystemTime))
                        {
                            // card to long time not valid
                            customer = null;
                            cardNotValid = true;
                        }
                    }

                    // Customer can only be non-null here when addCards held at least one row,
                    // because it was null on entry to this block, so addCards[0] is always
                    // present.
                    if (customer != null)
                    {
                        customer.AdditionalCardNumber = cardNum;
                        // The additional card's own expiry, when set, replaces the customer's
                        // ValidTo, and the main card number replaces the scanned one.
                        var expirableCard = (IExpirableCard)addCards[0];
                        if (expirableCard.ValidTo.HasValue)
                        {
                            customer.ValidTo = expirableCard.ValidTo.Value;
                        }

                        cardNum = customer.CardNum;
                        cardOk = true;
                    }
                }

                // With a partial local customer database, a card unknown locally (or rejected as
                // invalid) is looked up on the server, and that customer's data is then copied
                // into the local database.
                if (customer == null && _dbm.Online && Shop.PartialLocalDBCustomers)
                {
                    // dummy thread because ServiceModel don't support timeout on all calls 
                    SelectCustomerTimeout(cardNum, out customer, out onlineSuspendedTransaction, out suspensionShopID, deleteSuspendedTransaction);
                    if (customer != null)
                    {
                        cardNum = customer.CardNum;
                        CopyPartialDBCustomerData(cardNum);
                    }

                }
                // The locally stored suspension is read with the final card number, which may be
                // the main number resolved from an additional card or the server.
                localSuspendedTransaction = _dbm.Suspensions.RetrieveCustomer(cardNum);
            }

            if (customer != null)
            {
                // Unless CardInfo forces the caller's value, the balanceOnCard flag is taken from
                // the customer record.
                if (!CardInfo.OverwriteDBBalanceOnCard)
                    balanceOnCard = customer.BalanceOnCard;
            }

            // if card not in local db we check again if type is creditbalance or subscription
            if (customer != null && _dbm.Online && cardOk && !balanceOnCard)
                if (customer.Type == DbCustomer.Types.Credit || customer.Type == DbCustomer.Types.Prepayment || customer.Type == DbCustomer.Types.Prepayment)
                {
                    var tmpCardNum = string.IsNullOrWhiteSpace(customer.AdditionalCardNumber) ? cardNum : customer.AdditionalCardNumber;
                    DbCustomer onlineCustomer;
                    SelectCustomerTimeout(tmpCardNum, out onlineCustomer, out onlineSuspendedTransaction, out suspensionShopID, deleteSuspendedTransaction);
                    // While online, the server result replaces the local customer even when it is
                    // null, in which case the wildcard fallback below can apply.
                    if (onlineCustomer != null || _dbm.Online)
                        customer = onlineCustomer;
                }

            // The suspension returned matches the mode: server data in card-online mode, local
            // data otherwise.
            suspendedTransaction = _dbm.Suspensions.CardOnline ? onlineSuspendedTransaction : localSuspendedTransaction;
            if (!cardNotValid && customer == null)
                customer = GetJollyCustomerInstance(cardNum);

            if (customer != null)
            {
                // Subsidies are attached to every customer returned, including wildcard ones.
                customer.Subsidies = CustomerSubsidies.Get(BL, this.LocalDBAccess, customer);
            }

            return customer;
        }

        /// <summary>
        /// Returns a copy of the first jolly customer whose card pattern matches the card number,
        /// or null when none matches.
        /// </summary>
        public DbCustomer GetJollyCustomerInstance(string cardNum)
        {
            DbCustomer customer = null;
            for (int i = 0; i < jollyCustomers.Length; i++)
            {
                if (WildcardMatch(cardNum, jollyCustomers[i].CardNum))
                {
                    customer = (DbCustomer)jollyCustomers[i].GetACopy();
                    // The copy keeps the matched pattern in Wildcard and takes the real card
                    // number, so the shared template in jollyCustomers is never changed.
                    customer.Wildcard = customer.CardNum;
                    customer.CardNum = cardNum;
                    break;
                }
            }
            return customer;
        }

        /// <summary>
        /// Outputs are reset first, so on timeout or error the caller gets null, null and 0.
        /// </summary>
        private void SelectCustomerTimeout(string cardNum, out DbCustomer customer, out byte[] suspendedTransaction, out int suspensionShopID, bool deleteSuspendedTransaction)
        {
            customer = null;
            suspendedTransaction = null;
            suspensionShopID = 0;
            try
            {
                DbCustomer taskCustomer = null;
                byte[] taskSuspendedTransaction = null;
                int taskSuspensionShopID = 0;
                // The server call runs in a task waited on for 20000 ms; if the wait expires, the
                // TimeoutException is caught below like any other failure and the data manager
                // goes offline.
                if (!Task.Factory.StartNew(() =>
                {
                    taskCustomer = _dbm.Server.GetCustomerAndSuspensionByCardNum(_dbm.DbAlias, cardNum, Shop.ID, VisibilityList, out taskSuspendedTransaction, out taskSuspensionShopID);
                    // The server-side suspension is cleared only in card-online mode, with active
                    // queues, and when the caller asked for deletion.
                    if (_dbm.Suspensions.CardOnline && BL.MSP.ActiveQueues != null && deleteSuspendedTransaction)
                        _dbm.Server.ClearSuspendedCustomer(_dbm.DbAlias, cardNum, taskSuspensionShopID);
                }).Wait(20000))
                {
                    throw new TimeoutException("Timeout error waiting executing GetCustomerByCardNum");
                }

                // Results are copied out of the task's locals only after a successful wait; a
                // found customer is first passed to the plugin for record modification.
                if (taskCustomer != null)
                {
                    // use plugin if server is implemented as plugin
                    BL.PM.ModifyRecordData(taskCustomer);
                    customer = taskCustomer;
                }
                if (taskSuspendedTransaction != null)
                {
                    suspendedTransaction = taskSuspendedTransaction;
                    suspensionShopID = taskSuspensionShopID;
                }
            }
            catch (Exception ex)
            {
                // set server to offline if an exception occur
                _dbm.GoOffline(BL, ex, true);
            }
        }

        /// <summary>
        /// Returns true when no customer uses the number, either as main card on the server or,
        /// offline, as main or additional card in the local database.
        /// </summary>
        public bool CardNumberAvailable(string cardNumber)
        {
            DbCustomer customer = null;
            if (_dbm.Online)
            {
                try
                {
                    customer = _dbm.Server.GetCustomerByCardNum(_dbm.DbAlias, cardNumber);
                }
                catch (Exception ex)
                {
                    // set server to offline if an exception occur
                    _dbm.GoOffline(BL, ex, true);
                }
            }
            // Online is read again here, so if the server call led GoOffline to switch the state,
            // the local query serves as the fallback within the same call.
            if (!(_dbm.Online))
            {
                var strSQL = string.Format(
                    "SELECT * FROM customers WHERE card_num={0} OR id in (SELECT customer_id FROM customer_additional_cards WHERE card_num={0}) ", SqlHelper.Quote(cardNumber));
                customer = SelectObject<DbCustomer>(strSQL);
            }
            return customer == null;
        }

        /// <summary>
        /// Overload without additional conditions.
        /// </summary>
        public DbCodeDescription[] GetCustomersByDescription(string description, bool includeNoManualInput, StringMatchingMode searchMode)
        {
            return GetCustomersByDescription(description, includeNoManualInput, searchMode, null);
        }

        public DbCodeDescription[] GetCustomersByDescription(string description, bool includeNoManualInput, StringMatchingMode searchMode, string additionalConditions)
        {
            DbCodeDescription[] customerArray = null;
            // The description is turned into a LIKE pattern according to the search mode before
            // the plugin hook sees it, so plugins receive the converted pattern.
            description = ConvertSearchByDescIntoLike(description, (int)searchMode);
            if (BL.PM.BeforeSearchCustomerByDescription(description, includeNoManualInput, out customerArray))
                return customerArray;

            bool customerSelected = false;
            // The server is asked only when online and either the till has no local card database
            // or the shop keeps only part of the customers locally.
            if (_dbm.Online && (!(Till.LocalDbCard) || Shop.PartialLocalDBCustomers))
            {
                try
                {
                    // Additional conditions select a different server method; each returned record
                    // is passed through the plugin before use.
                    customerArray = string.IsNullOrEmpty(additionalConditions) ? _dbm.Server.GetCustomersByDescription(_dbm.DbAlias, description, includeNoManualInput, VisibilityList) : _dbm.Server.GetCustomersByDescriptionAndAdditionalConditions(_dbm.DbAlias, description, includeNoManualInput, VisibilityList, additionalConditions);
                    for (var idx = 0; idx < customerArray.Length; idx++)
                        BL.PM.ModifyRecordData(customerArray[idx]);
                    customerSelected = true;
                }
                catch (Exception ex)
                {
                    // set server to offline if an exception occur
                    _dbm.GoOffline(BL, ex, true);
                }
            }
            // The local search runs when the server was not asked or failed, and is capped at 500
            // rows.
            if (!customerSelected)
            {
                var strSQL = DbExtensions.GetSQLStatementSearchByPattern(description, includeNoManualInput, 500, this.VisibilityList, additionalConditions, this.BL.SystemTime);
                customerArray = SelectObjectArray<DbCodeDescription>(strSQL);
            }


            return customerArray;
        }

        public DbCustomer[] GetCustomerDetailsByDescription(string description, bool includeNoManualInput, StringMatchingMode searchMode)
        {
            DbCustomer[] customerArray = null;
            var strLikeDesc = ConvertSearchByDescIntoLike(description);
            // The first character of the converted pattern is dropped; unless the mode is
            // ExactCaseSensitive, both patterns then use this trimmed form.
            description = strLikeDesc.Substring(1); // Without %
            if (searchMode != StringMatchingMode.ExactCaseSensitive)
                strLikeDesc = description;

            bool customerSelected = false;
            if (_dbm.Online && (!(Till.LocalDbCard) || Shop.PartialLocalDBCustomers))
            {
                try
                {
                    customerArray = _dbm.Server.GetCustomerDetailsByDescription(_dbm.DbAlias, strLikeDesc, includeNoManualInput, VisibilityList);
                    for (var idx = 0; idx < customerArray.Length; idx++)
                        BL.PM.ModifyRecordData(customerArray[idx]);
                    customerSelected = true;
                }
                catch (Exception ex)
                {
                    // set server to offline if an exception occur
                    _dbm.GoOffline(BL, ex, true);
                }
            }
            if (!customerSelected)
            {
                // Card number, description and additional cards are matched with the first pattern
                // and fiscal fields with the second; the validity condition applies both to the
                // customer and inside the additional-card subquery, and without
                // includeNoManualInput customers flagged no_manual_input or balance_on_card are
                // excluded.
                var strSQL = string.Format("SELECT * FROM customers " +
                    "WHERE (card_num LIKE {0} OR UPPER(description) LIKE {0} " +
                        "OR UPPER(fiscal_vat_number) LIKE {1} OR UPPER(fiscal_code) LIKE {1} " +
                        "OR id in (SELECT customer_id FROM customer_additional_cards WHERE UPPER(card_num) LIKE {0} {3})) " +
                        "{2} " + DbExtensions.GetSQLConditionValidity(BL.SystemTime) + " ORDER BY description", SqlHelper.Quote(strLikeDesc),
                        SqlHelper.Quote(description), !includeNoManualInput ? "AND no_manual_input=0 AND balance_on_card=0 " : "", DbExtensions.GetSQLConditionValidity(BL.SystemTime));
                // Local results are capped at 500 rows, matching the limit of the search by
                // description.
                customerArray = SelectObjectArray<DbCustomer>(strSQL, 500);
            }
            return customerArray;
        }

        /// <summary>
        /// Loads the attributes to be taken into consideration when filtering the articles, based on the customer's dietary allergens/properties.
        /// </summary>
        /// <returns>True if at least one attribute is flagged on the given customer; false if the customer is null or no allergens/properties are flagged.</returns>
        public bool InitializeCustomerDietaryAttributes(Transaction transaction, ref DbCustomer customer)
        {
            if (customer == null)
                return false;

            var gCmd = CreateCommand();
            try
            {
                // Selects the customer's attributes with value '1' whose category is set as the
                // dietary allergens or dietary properties category in system_parameters.
                var strCommand = string.Format(
                    "SELECT ca.id, cac.id category_id, cac.code category_code, cac.description category_desc, ca.attribute_type, ca.attribute_name, cad.custom_attribute_value attribute_value " +
                    "FROM custom_attributes ca " +
                    "INNER JOIN custom_attr_data cad ON(cad.custom_attribute_id = ca.id) " +
                    "INNER JOIN custom_attr_categories cac ON(cac.id = ca.category_id) " +
                    "INNER JOIN customers c ON(c.id = cad.customer_id) " +
                    "WHERE (EXISTS(SELECT * FROM system_parameters WHERE dietary_allergens_id = cac.id) OR EXISTS(SELECT * FROM system_parameters WHERE dietary_properties_id = cac.id)) " +
                        "AND c.id = {0} AND cad.custom_attribute_value = '{1}'",
                    customer.ID, "1");
                gCmd.CommandText = strCommand;

                // The customer's list is replaced on every call, so older dietary attributes are
                // not kept.
                customer.DietaryAttributes = gCmd.SelectRecordArray<DbCustomAttribute>().ToList();

                if (transaction != null)
                {
                    // Each attribute is marked as active in the transaction filter, overwriting an
                    // existing entry with the same attribute ID instead of adding a duplicate.
                    foreach (var attribute in customer.DietaryAttributes)
                    {
                        var attrValue =
                            new KeyValuePair<DbCustomAttribute, bool>(attribute, true);
                        if (transaction.DietaryAttributesToFilter.ContainsKey(attribute.ID))
                            transaction.DietaryAttributesToFilter[attribute.ID] = attrValue;
                        else transaction.DietaryAttributesToFilter.Add(attribute.ID, attrValue);
                    }
                }
            }
            finally
            {
                CloseCommand(gCmd);
            }
            // The command is closed before the count is read; true means at least one dietary
            // attribute is flagged.
            return customer.DietaryAttributes.Count > 0;
        }

        /// <summary>
        /// Reloads extended data for an article or menu item through one command that is always
        /// closed; items of other types, or null, load nothing.
        /// </summary>
        public void RestoreCustomAttributes(TransItem item)
        {
            if(item != null)
            {
                GenericDbCommand gCmd = null;
                try
                {
                    gCmd = CreateCommand();
                    var transArticle = item as TransArticle;
                    var transMenu = item as TransMenu;
                    if (transArticle != null)
                        transArticle.Data.LoadAdditionalDataExtended(gCmd, this.BL.DB, true);
                    if (transMenu != null)
                        transMenu.Data.LoadAdditionalDataExtended(gCmd, this.BL.DB);
                }
                finally
                {
                    CloseCommand(gCmd);
                }
            }
         
        }

        #endregion  
    }
}
