/*
 * Customer records, operator table groups, cost centers, self-service client data, subsidy usage,
 * printout and report templates and causals are read from and written to the till's local database
 * and, when the till is online, the central server. Writes go to the central server first and then
 * to the local copy. A central error calls _dbm.GoOffline, and the later checks of _dbm.Online in
 * the same method use that to take the local path. New customers and operator table groups created
 * while offline are serialized to XML files under _dbm.DataToSendBaseDir. Subsidy usage is fetched
 * from the server on a pool thread with a bounded wait, and can fall back to OSM.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

using QUAVORIX.Translation;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.Subsidies;

using QUAVORIX.SharedLogic;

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
        #region Customers
        /// <summary>
        /// Gets the customer details by fiscal info.
        /// </summary>
        /// <param name="fiscalCode">The fiscal code.</param>
        /// <param name="vatNumber">The vat number.</param>
        /// <param name="customerName">Name of the customer.</param>
        /// <param name="includeNoManualInput">If true, include customers with no manual input.</param>
        /// <param name="searchMode">The search mode.</param>
        /// <returns>The customer</returns>
        public DbCustomer[] GetCustomerDetailsByFiscalInfo(string fiscalCode, string vatNumber, string customerName, bool includeNoManualInput, StringMatchingMode searchMode)
        {
            // The three search fields share one pattern. The text is turned into a LIKE pattern,
            // and its first character is dropped to give the prefix form. The Like mode keeps the
            // full pattern. Any other mode matches from the start of the value. A pattern equal to
            // "%%", or "%" in the prefix form, adds no condition at all.
            string fiscalClause = ConvertSearchByDescIntoLike(fiscalCode);
            fiscalCode = fiscalClause.Substring(1); // rimovo il primo %
            if (searchMode != StringMatchingMode.Like) // dovrebbe essere SrartWith
                fiscalClause = fiscalCode; // ho già rimosso il primo %
            if (fiscalClause != "%%" && fiscalClause != "%")
                fiscalClause = " AND UPPER(fiscal_code) LIKE " + SqlHelper.Quote(fiscalClause) + " ";
            else
                fiscalClause = "";

            string vatClause = ConvertSearchByDescIntoLike(vatNumber);
            vatNumber = vatClause.Substring(1); // rimovo il primo %
            if (searchMode != StringMatchingMode.Like) // dovrebbe essere SrartWith
                vatClause = vatNumber; // ho già rimosso il primo %
            if (vatClause != "%%" && vatClause != "%")
                vatClause = " AND UPPER(fiscal_vat_number) LIKE " + SqlHelper.Quote(vatClause) + " ";
            else
                vatClause = "";

            string descrClause = ConvertSearchByDescIntoLike(customerName);
            customerName = descrClause.Substring(1); // rimovo il primo %
            if (searchMode != StringMatchingMode.Like) // dovrebbe essere SrartWith
                descrClause = customerName; // ho già rimosso il primo %
            if (descrClause != "%%" && descrClause != "%")
                descrClause = " AND UPPER(description) LIKE " + SqlHelper.Quote(descrClause) + " ";
            else
                descrClause = "";

            // The query caps results at 500 rows through ROWNUM, adds the validity condition for
            // the current system time and appends the three clauses built above. When
            // includeNoManualInput is false, customers with no_manual_input set or with
            // balance_on_card set are also left out.
            string sql = string.Format(@"SELECT * FROM customers WHERE ROWNUM <= {0} " + DbExtensions.GetSQLConditionValidity(BL.SystemTime, "customers") + " "
                            + fiscalClause + vatClause + descrClause + @"{1} AND visibility_criteria_id IN (:VisibilityList) ORDER BY description",
                        500, includeNoManualInput ? "" : "AND no_manual_input=0 AND balance_on_card=0 "); // max 500 customers
            // :VisibilityList is replaced with the till's visibility list before the query runs,
            // so the same SQL text can go to either database.
            SqlHelper.SubstituteVisibilityList(ref sql, VisibilityList);

            DbCustomer[] customers = null;
            // When Shop.PartialLocalDBCustomers is set and the till is online, the search runs on
            // the central database instead of the local one.
            if (_dbm.Online && Shop.PartialLocalDBCustomers)
                customers = LocalDBClassBase.ConvertDataTable<DbCustomer>(CentralDbSelectDataTable(sql));

            // Only a null result falls back to the local table, again capped at 500. An empty
            // array from the central query is returned as it is.
            if (customers == null)
                customers = SelectObjectArray<DbCustomer>(sql, 500);

            return customers;
        }

        /// <summary>
        /// Builds the next automatic card number in the form AUTO-nnnnnn/tttttt: the highest
        /// existing six-digit counter plus one, followed by the till ID.
        /// </summary>
        public string GetAutomaticCardNumber()
        {
            string maxCode = "";

            if (_dbm.Online)
            {
                try
                {
                    // The server supplies the current highest counter. A failure takes the till
                    // offline, so the local query below runs instead.
                    maxCode = _dbm.Server.GetMaxAutomaticCardNumber(_dbm.DbAlias);
                }
                catch (Exception ex)
                {
                    _dbm.GoOffline(BL, ex, true);
                }
            }

            if (!_dbm.Online)
            {
                // SUBSTR(card_num,6,6) reads the six characters after the five-character AUTO-
                // prefix, so the maximum is taken over the counter part alone, compared as text.
                string sql = String.Format("SELECT MAX(SUBSTR(card_num,6,6)) FROM customers WHERE card_num LIKE {0}", SqlHelper.Quote("AUTO-%"));
                object res = ExecuteScalar(sql);
                // A table with no AUTO- cards gives NULL, which becomes "0", so the first number
                // is AUTO-000001.
                if (res != null && res != DBNull.Value)
                    maxCode = res.ToString();
                else
                    maxCode = "0";
            }

            string retValue;

                        // costruisco ora il codice suggerito incrementanto quello massimo ricevuto
            if (maxCode == "")
                retValue = "AUTO-000001";
            else
            {
                // A counter that does not parse as an integer is treated as 0, so it also yields
                // AUTO-000001.
                int maxIntValue = 0;
                try
                {
                    maxIntValue = Convert.ToInt32(maxCode);
                }
                catch (Exception)
                {

                }
                maxIntValue++;
                // Example: maxCode "000041" becomes 41, then 42, giving AUTO-000042. PadLeft does
                // not shorten, so a counter above 999999 yields seven or more digits.
                retValue = String.Format("AUTO-{0}", maxIntValue.ToString().PadLeft(6, '0'));
            }
            // The till ID is padded to six digits and cut to its first six, so till 7 turns
            // AUTO-000042 into AUTO-000042/000007. Two tills with the same counter still build
            // different numbers.
            retValue = retValue + "/" + Till.ID.ToString().PadLeft(6, '0').Substring(0, 6);
            
            return retValue;
        }

        /// <summary>
        /// Creates a customer on the central database first when online, then locally, and passes a
        /// copy to BL.MSP.SendNewCustomer. When the till is offline from the start, the customer is
        /// also written as an XML file to be sent later.
        /// </summary>
        public void InsertCustomer(DbCustomer customer)
        {
            bool ok = true;
            bool checkDuplicated = false;

            // A customer with no visibility criterion gets the full one, so it passes the
            // visibility filter used by searches such as GetCustomerDetailsByFiscalInfo.
            if (customer.VisibilityCriteriaID == 0)
                customer.VisibilityCriteriaID = fullVisibilityCriteriaID;

            // se posso prima aggiorno sulla centrale
            if (_dbm.Online)
            {
                try
                {
                    int insertedID;
                    // A false result means the server did not insert the record. In that case
                    // nothing is written locally either.
                    ok = _dbm.Server.InsertRecordCheckDuplicated(_dbm.DbAlias, customer, out insertedID);
                    if (ok)
                    {
                        checkDuplicated = true;

                        // When the server does not report the new ID, it is looked up by card
                        // number, so the local row and the subsidies share the central ID.
                        if (insertedID == 0)
                            insertedID = _dbm.Server.GetCustomerByCardNum(_dbm.DbAlias, customer.CardNum).ID;

                        customer.ID = insertedID;

                        // A missing subsidy repository also counts as a failure here, because null
                        // compared with true is false. The exception then goes to the catch below.
                        if (customer.GetOrInitPersistableSubsidyRepository(LocalDBAccess)?.SaveTo(CentralDbAccess, insertedID) != true)
                        {
                            throw new ApplicationException("Could not save subsidies");
                        }

                        InsertAdditionalCardsToCentralDb(customer.AdditionalCardsNumbers, insertedID);
                    }
                }
                catch (Exception ex)
                {
                    // A failure after the central insert leaves ok false, so the customer is
                    // neither inserted locally nor serialized, and the till goes offline.
                    ok = false;
                    _dbm.GoOffline(BL, ex, true);
                }
            }
            // poi inserisco in locale
            if (ok)
            {
                // A customer inserted centrally keeps its central ID here. Otherwise
                // InsertCustomerInLocalDB assigns a negative one.
                InsertCustomerInLocalDB(customer);
                DbCustomer ccopy = (DbCustomer)customer.GetACopy();
                // The copy that is sent carries ID 0 whenever the central insert did not happen,
                // so the receiver does not get the negative local ID.
                if (!checkDuplicated)
                    ccopy.ID = 0;

                BL.MSP.SendNewCustomer(ccopy);
            }
            // se inserzione in locale non riuscita, serializzo
            if (ok && !_dbm.Online)
            {
                Serializator ser = new Serializator();
                string content = ser.SerializeToString(customer);

                // Slashes in the card number are replaced because they are path separators:
                // AUTO-000042/000007 becomes AUTO-000042-000007.xml under the Customers folder.
                string fileOut = String.Format(@"{0}Customers{1}{2}.xml", _dbm.DataToSendBaseDir, System.IO.Path.DirectorySeparatorChar, customer.CardNum.Replace("/", "-"));
                int i = 1;
                // An existing file is never overwritten. A numeric suffix _1, _2 and so on is
                // added until the name is free.
                while (System.IO.File.Exists(fileOut))
                    fileOut = String.Format(@"{0}Customers{1}{2}_{3}.xml", _dbm.DataToSendBaseDir, System.IO.Path.DirectorySeparatorChar, customer.CardNum.Replace("/", "-"), i++);

                // The operator is warned whenever a customer with any additional cards is stored
                // this way.
                if (customer.AdditionalCardsNumbers.Count > 0)
                    BL.MsgError(Trl.T("Due to a problem it was not possible to insert additional card numbers.\nManually enter them in the Admin."), int.MaxValue);

                _dbm.WriteFile(fileOut, content);
            }
        }

        /// <summary>
        /// Writes each additional card to the central database under the given customer ID,
        /// overwriting the customerID of every card in the list. The result of each insert is
        /// ignored, so a rejected card does not stop the others.
        /// </summary>
        private void InsertAdditionalCardsToCentralDb(List<DbCustomerAdditionalCards> additionalCardsNumbers, int id)
        {
            foreach (DbCustomerAdditionalCards additionalCard in additionalCardsNumbers)
            {
                additionalCard.customerID = id;
                int insertedID;
                _dbm.Server.InsertRecordCheckDuplicated(_dbm.DbAlias, additionalCard, out insertedID);
            }
        }

        /// <summary>
        /// Inserts the customer into the local database together with its subsidies and additional
        /// cards. A customer without an ID gets a new negative one.
        /// </summary>
        public void InsertCustomerInLocalDB(DbCustomer customer)
        {
            // reset di alcuni valori
            if (String.IsNullOrEmpty(customer.Password))
                customer.Password = "*";

            // inserisco in locale
            if (customer.ID == 0)
            {
                // The new ID is one below the smallest existing ID and at most -1. With MIN(id) of
                // 5, the result 4 is replaced by -1; with MIN(id) of -3, the new ID is -4.
                customer.ID = SafeConvert.ToInt32(ExecuteScalar("SELECT MIN(id) FROM customers")) - 1;
                if (customer.ID >= 0)
                    customer.ID = -1;
            }
            InsertRecord(customer, true, false);

            // Subsidies are saved under the ID just assigned, so this step must follow the ID
            // step. The result of SaveTo is not checked here.
            customer.GetOrInitPersistableSubsidyRepository(LocalDBAccess)?.SaveTo(LocalDBAccess, customer.ID);

            // The cards only get fresh local IDs; the customerID in each object is left as it is.
            InsertAdditionalCardsToLocalDb(customer.AdditionalCardsNumbers);
        }

        /// <summary>
        /// Gives each card the next ID after the current maximum in customer_additional_cards and
        /// inserts it.
        /// </summary>
        private void InsertAdditionalCardsToLocalDb(List<DbCustomerAdditionalCards> additionalCardsNumbers)
        {
            string sql;
            // With an empty table the first card gets ID 2, because the starting value 1 is
            // incremented before use. With a maximum of 10, two cards get 11 and 12.
            int newID = 1;
            sql = "SELECT MAX(id) FROM customer_additional_cards";
            object retMax = ExecuteScalar(sql);
            if (retMax != null && retMax != DBNull.Value)
                newID = Convert.ToInt32(retMax);

            foreach (DbCustomerAdditionalCards additionalCard in additionalCardsNumbers)
            {
                newID++;
                additionalCard.ID = newID;
                string sqlInsert = DataMgr.GetSqlInsertStatement(LocalDBAccess, additionalCard, false);
                ExecuteNonQuery(sqlInsert);
            }
        }

        /// <summary>
        /// Outcome of UpdateCustomerCentrallyAndLocally. There is no value for a local success
        /// without a central one, because the local update is only tried after the central one
        /// succeeded.
        /// </summary>
        public enum UpdateCustomerResult
        {
            CentralDbNokLocalDbNok,
            CentralDbOkLocalDbNok,
            CentralDbOkLocalDbOk
        }

        /// <summary>
        /// Updates the customer, with its subsidies, first on the central database and then
        /// locally. When the till is offline nothing is changed, and CentralDbNokLocalDbNok is
        /// returned.
        /// </summary>
        public UpdateCustomerResult UpdateCustomerCentrallyAndLocally(DbCustomer customer, bool saveCustomFields = true)
        {
            bool ok;
            // The repository is built from the local database once and saved to both databases
            // below. A null repository makes both subsidy checks false.
            var tableSubsidy = customer.GetOrInitPersistableSubsidyRepository(LocalDBAccess);

            // partiamo dal server
            if (_dbm.Online)
            {
                try
                {
                    // Record and subsidies must both succeed centrally before the local copy is
                    // touched.
                    ok = _dbm.Server.UpdateRecord(_dbm.DbAlias, customer, saveCustomFields);
                    ok &= tableSubsidy?.SaveTo(CentralDbAccess, customer.ID) == true;
                }
                catch (Exception ex)
                {
                    _dbm.GoOffline(BL, ex, true);
                    // A thrown error takes the till offline and skips the local update.
                    return UpdateCustomerResult.CentralDbNokLocalDbNok;
                }
            }
            else
                return UpdateCustomerResult.CentralDbNokLocalDbNok;

            if (ok)
            {
                // Exceptions from the local update are not caught here and reach the caller.
                ok = UpdateLocalRecord(customer, saveCustomFields);
                ok &= tableSubsidy?.SaveTo(LocalDBAccess, customer.ID) == true;
            }
            else
                return UpdateCustomerResult.CentralDbNokLocalDbNok;

            if (ok)
            {
                // The cached customer is dropped only after both updates succeed.
                DbCache.ClearItem(customer);
                return UpdateCustomerResult.CentralDbOkLocalDbOk;
            }
            else
                return UpdateCustomerResult.CentralDbOkLocalDbNok;
        }

        /// <summary>
        /// True only when both the central and the local update succeeded. Custom fields are saved
        /// by default.
        /// </summary>
        public bool UpdateCustomer(DbCustomer customer)
        {
            return UpdateCustomerCentrallyAndLocally(customer) == UpdateCustomerResult.CentralDbOkLocalDbOk;
        }

        public bool UpdateCustomer(DbCustomer customer, bool saveCustomFields)
        {
            return UpdateCustomerCentrallyAndLocally(customer, saveCustomFields) == UpdateCustomerResult.CentralDbOkLocalDbOk;
        }

        /// <summary>
        /// Replaces the customer's additional cards on the central database by deleting all of them
        /// and inserting the list. The online state is not checked, and the local table is not
        /// changed.
        /// </summary>
        public void UpdateCustomerAdditionalCards(List<DbCustomerAdditionalCards> additionalCardsNumbers, int customerId)
        {
            //delete previous additional cards
           DeleteAdditionalCards(customerId);

            //insert the new ones
            InsertAdditionalCardsToCentralDb(additionalCardsNumbers, customerId);
        }

        /// <summary>
        /// Removes every additional card of the customer on the central database.
        /// </summary>
        private void DeleteAdditionalCards(int customerId)
        {
            string sql = String.Format("DELETE FROM customer_additional_cards WHERE customer_id = {0}", customerId);
            _dbm.Server.ExecuteNonQuery(_dbm.DbAlias, sql);
        }


        /// <summary>
        /// Prevents the customer card from being updated by marking it as not valid.
        /// </summary>
        public bool LockCustomer(string cardNum)
        {
            string sql;
            // The same UPDATE text runs on both databases, so the card is marked invalid locally
            // even when the central update fails.
            sql = "UPDATE CUSTOMERS SET is_valid=0 WHERE card_num=" + SqlHelper.Quote(cardNum);

            if (_dbm.Online)
            {
                try
                {
                    _dbm.Server.ExecuteNonQuery(_dbm.DbAlias, sql);
                }
                catch (Exception ex)
                {
                    _dbm.GoOffline(BL, ex, true);
                }
            }

            // The local update runs in every case, after the central attempt.
            ExecuteNonQuery(sql);

            DbCache.ClearItemByField<DbCustomer>("card_num", cardNum);

            // Returns the online state after the attempt. True means the central update ran
            // without error; false means the till was or went offline and the card is locked only
            // locally.
            return _dbm.Online;
        }


        /// <summary>
        /// Asks the central server whether the card has suspended transactions. There is no local
        /// fallback, so the call throws when the till is offline.
        /// </summary>
        public bool SuspendedTransactionsOnCard(string cardNum)
        {
            if (!_dbm.Online)
                throw new Exception(Trl.T("Cannot execute suspended transactions check on cards, if till is not online!"));
            else
                return _dbm.Server.SuspendedTransactionsOnCard(_dbm.DbAlias, cardNum);
        }

        /// <summary>
        /// Same as SuspendedTransactionsOnCard, but for suspended money loads.
        /// </summary>
        public bool SuspendedMoneyLoadsOnCard(string cardNum)
        {
            if (!_dbm.Online)
                throw new Exception(Trl.T("Cannot execute suspended money loads check on cards, if till is not online!"));
            else
                return _dbm.Server.SuspendedMoneyLoadsOnCard(_dbm.DbAlias, cardNum);
        }
        #endregion

        #region Operators

        /// <summary>
        /// Adds an operator-table group link, centrally first unless insertOnlyLocal is set, then
        /// locally. A pending XML file is written when the till is offline.
        /// </summary>
        public void InsertOperatorTableGroup(DbOperatorTableGroup opGroup, bool insertOnlyLocal)
        {
            bool ok = true;

            // se posso prima aggiorno sulla centrale
            if (_dbm.Online && !insertOnlyLocal)
            {
                int insertedID;
                // This call is outside the try block, so a server error reaches the caller and
                // nothing is inserted locally.
                ok = _dbm.Server.InsertRecordCheckDuplicated(_dbm.DbAlias, opGroup, out insertedID);
            }
            // poi inserisco in locale
            if (ok)
            {
                try
                {
                    string sql;
                    // A group without a positive ID gets MAX(id)+1 from the local table, or 1 when
                    // the table is empty. The insertedID from the central insert is not used here.
                    if (opGroup.ID <= 0)
                    {
                        sql = "SELECT MAX(id) FROM operator_tablegroups";
                        object res = ExecuteScalar(sql);
                        if (res != null && res != DBNull.Value)
                            opGroup.ID = Convert.ToInt32(res) + 1;
                        else
                            opGroup.ID = 1;
                    }
                    // Every row inserted here has temporary_opergroup set to 1.
                    sql = String.Format("INSERT INTO operator_tablegroups (id, operator_id, table_group_id, temporary_opergroup) VALUES ({0}, {1}, {2}, 1)",
                        opGroup.ID, opGroup.OperatorID, opGroup.TableGroupID);
                    ExecuteNonQuery(sql);
                }
                catch (Exception ex)
                {
                    // A local failure also takes the till offline. With ok false, no pending file
                    // is written.
                    _dbm.GoOffline(BL, ex, true);
                    ok = false;
                }
            }
            // se inserzione in locale non riuscita, serializzo
            if (ok && !_dbm.Online && !insertOnlyLocal)
            {
                Serializator ser = new Serializator();
                string content = ser.SerializeToString(opGroup);

                // Operator 3 and table group 12 give 3-12.xml. If that name is taken, 3-12_1.xml,
                // 3-12_2.xml and so on follow.
                string fileOut = String.Format(@"{0}{1}{2}-{3}.xml",
                                    _dbm.DataToSendBaseDir, _operatorTableGroupsDir, opGroup.OperatorID, opGroup.TableGroupID);
                int i = 1;
                while (System.IO.File.Exists(fileOut))
                    fileOut = String.Format(@"{0}{1}{2}-{3}_{4}.xml",
                                    _dbm.DataToSendBaseDir, _operatorTableGroupsDir, opGroup.OperatorID, opGroup.TableGroupID, i++);

                _dbm.WriteFile(fileOut, content);
            }
        }
        #endregion 

        #region CostCenters

        /// <summary>
        /// Searches cost centers by code or description: on the central server when online,
        /// otherwise in the local table.
        /// </summary>
        public DbCodeDescription[] GetCostCentersByDescription(string description, int shopId)
        {
            DbCodeDescription[] costcenters = null;
            // The LIKE pattern is built once and used by both paths.
            description = ConvertSearchByDescIntoLike(description);

            if (_dbm.Online)
            {
                try
                {
                    costcenters = _dbm.Server.GetCostCentersByDescription(_dbm.DbAlias, description, shopId);
                }
                catch (Exception ex)
                {
                    _dbm.GoOffline(BL, ex, true);
                }
            }
            if (!_dbm.Online)
            {
                // Code and description are both compared with the upper-cased pattern. Only valid
                // cost centers are returned, at most 500, ordered by code.
                string sql = String.Format("SELECT code, description "
                            + " FROM cost_centers WHERE (code LIKE {0} OR UPPER(description) LIKE {0}) AND is_valid=1 ORDER BY CODE",
                            SqlHelper.Quote(description.ToUpper()));
                costcenters = SelectObjectArray<DbCodeDescription>(sql, 500);
            }

            return costcenters;
        }
        #endregion

        #region Customer
        /// <summary>
        /// Returns null when no customer with this ID is found locally or, where allowed,
        /// centrally.
        /// </summary>
        public string GetCustomerCardNumByID(int cardID)
        {
            DbCustomer customer = GetCustomerByID(cardID, false);
            if (customer != null)
                return customer.CardNum;

            return null;
        }

        /// <summary>
        /// Gets the customer with the customer ID
        /// </summary>
        /// <param name="customerID">The ID of the customer</param>
        public DbCustomer GetCustomerByID(int customerID, bool forceOnlinePartialLocalDBCustomers = false)
        {
            // The local table is read first. The central server is asked only when the customer is
            // missing locally.
            string sql = string.Format("SELECT * FROM customers WHERE id={0}", customerID);
            DbCustomer customer = SelectObject<DbCustomer>(sql, false);

            // The central lookup runs when the shop keeps partial local customers or the caller
            // forces it, and only while the till is online.
            if(customer == null && (Shop.PartialLocalDBCustomers || forceOnlinePartialLocalDBCustomers) && _dbm.Online)
            {
                try
                {
                    customer = _dbm.Server.GetCustomerByID(_dbm.DbAlias, customerID);
                    // CopyPartialDBCustomerData is called with the card number of a customer found
                    // centrally. A customer without a card number is returned without that step.
                    if (customer != null && !String.IsNullOrEmpty(customer.CardNum))
                        CopyPartialDBCustomerData(customer.CardNum);
                }
                catch (Exception ex)
                {
                    _dbm.GoOffline(BL, ex, true);
                }
            }

            if (customer != null)
            {
                // Subsidies are attached from the local database, whichever source the customer
                // came from.
                customer.Subsidies = CustomerSubsidies.Get(BL, LocalDBAccess, customer);
            }

            return customer;
        }

        #endregion Customer

        #region CostCenter
        public DbCostCenter GetCostCenterByCode(string code)
        {
            string sql = string.Format("SELECT * FROM cost_centers WHERE code={0}", SqlHelper.ToChar(code));

            return SelectObject<DbCostCenter>(sql, false);
        }

        public DbCostCenter GetCostCenterByID(int costCenterID)
        {
            string sql = string.Format("SELECT * FROM cost_centers WHERE id={0}", costCenterID);
            return SelectObject<DbCostCenter>(sql, false);
        }

        #region Company

        public DbCompany GetCompanyByID(int companyID)
        {
            string sql = string.Format("SELECT * FROM companies WHERE id={0}", companyID);

            return SelectObject<DbCompany>(sql, false);
        }

        #endregion
        #endregion Cost Center

        #region SSClient

        /// <summary>
        /// Returns this till's record from ss_clients. It returns null when the table does not
        /// exist or no till is set.
        /// </summary>
        public DbSSClient GetSSClient()
        {
            DbSSClient SSClient = null;
            if (TableExists("ss_clients") && Till != null)
                SSClient = SelectObject<DbSSClient>("SELECT * FROM ss_clients WHERE client_identifier = " + SqlHelper.Quote(Till.Guid), false);
            return SSClient;
        }

        public void SynchronizeLocalSSClient()
        {
            // Reads the till's row from the central database by its Guid. When there is no such
            // row, the local table is left as it is.
            DataTable dt = CentralDbSelectDataTable("SELECT * FROM ss_clients WHERE client_identifier = " + SqlHelper.Quote(Till.Guid));

            if (dt != null && dt.Rows.Count > 0)
            {
                // Only the first matching central row is used.
                DbSSClient SSClientCentral = LocalDBClassBase.ConvertDataRow<DbSSClient>(dt.Rows[0]);

                // The local row is updated when one with the same client identifier exists, and
                // inserted otherwise.
                if (SafeConvert.ToInt32(DataMgr.ExecuteScalar(LocalDBAccess, "SELECT Count(*) FROM ss_clients WHERE client_identifier = " + SqlHelper.Quote(Till.Guid))) > 0)
                    DataMgr.UpdateRecord(LocalDBAccess, SSClientCentral, false);
                else
                    DataMgr.InsertRecord(LocalDBAccess, SSClientCentral, false);
            }
        }
        #endregion SSClient

        #region Subsidies

        [Obsolete("From version 7.2: use QUAVORIX.FrontEnd.BusinessLogic.Managers.CustomerSubsidies class")]
        public DbSubsidy GetSubsidyByID(int subsidyID, ref bool isValid)
        {
            // Uses BL.BookkeepingDate as the date for the lookup.
            return GetSubsidyByID(subsidyID, ref isValid, BL.BookkeepingDate);
        }

        [Obsolete("From version 7.2: use QUAVORIX.FrontEnd.BusinessLogic.Managers.CustomerSubsidies class")]
        public DbSubsidy GetSubsidyByID(int subsidyID, ref bool isValid, DateTime bookkeepingDate)
        {
            return CustomerSubsidies.GetSubsidyByID(subsidyID, ref isValid, bookkeepingDate, BL);
        }

        [Obsolete("Please use GetSubsidyPassagesSpentInTimeSlot")]
        public void GetSubsidyPassagesSpent(int subsidyID, string cardNum, DateTime startDate,
                                    ref int numPassages, ref decimal amountUsed)
        {
            bool isValid = true;
            DbSubsidy subsidy = GetSubsidyByID(subsidyID, ref isValid);
            // The time slot starts at the time of day of startDate in seconds, with an end of 0;
            // for example, 14:30 gives 52200. The end date comes from DbSubsidy.PeriodEndFallback
            // for the loaded subsidy.
            GetSubsidyPassagesSpentInTimeSlot(subsidyID, cardNum, startDate, DbSubsidy.PeriodEndFallback(subsidy, startDate), (int)startDate.TimeOfDay.TotalSeconds, 0, ref numPassages, ref amountUsed);
        }

        [Obsolete("Please use overloaded version")]
        public void GetSubsidyPassagesSpentInTimeSlot(int subsidyID, string cardNum, DateTime startDate,
                                    int startSeconds, int endSeconds, ref int numPassages, ref decimal amountUsed)
        {
            bool isValid = true;
            DbSubsidy subsidy = GetSubsidyByID(subsidyID, ref isValid);

            // Same as above, but with the caller's start and end seconds.
            GetSubsidyPassagesSpentInTimeSlot(subsidyID, cardNum, startDate, DbSubsidy.PeriodEndFallback(subsidy, startDate), startSeconds, endSeconds, ref numPassages, ref amountUsed);
        }

        [Obsolete("Please use overloaded version")]
        public void GetSubsidyPassagesSpentInTimeSlot(int subsidyID, string cardNum, DateTime startDate, DateTime endDate,
                                    int startSeconds, int endSeconds, ref int numPassages, ref decimal amountUsed)
        {
            // These callers always get mayUseP2P set to true.
            GetSubsidyPassagesSpentInTimeSlot(subsidyID, cardNum, startDate, endDate, startSeconds, endSeconds, true, ref numPassages, ref amountUsed);
        }

        /// <summary>
        /// Gets the passages and amount a card has used on a subsidy within a date range and time
        /// slot. It tries the central server on a worker thread with a 10-second wait, then OSM
        /// when allowed, and otherwise throws a SubsidyException.
        /// </summary>
        public void GetSubsidyPassagesSpentInTimeSlot(int subsidyID, string cardNum, DateTime startDate, DateTime endDate,
                                    int startSeconds, int endSeconds, bool mayUseP2P, ref int numPassages, ref decimal amountUsed)
        {
            bool gotValue = false;
            try
            {
                // The conditional operator binds last. When MSP is missing or not started, or P2P
                // is not allowed, the central call needs _dbm.Online; otherwise it needs
                // _dbm.Suspensions.CardOnline.
                if (BL.MSP == null || !BL.MSP.Started || !mayUseP2P ? _dbm.Online : _dbm.Suspensions.CardOnline)
                {
                    GetSubsidyPassagesAsyncData data = new GetSubsidyPassagesAsyncData(subsidyID, cardNum, startDate, endDate, startSeconds, endSeconds);
                    // The server call runs on a pool thread, so this thread can stop waiting after
                    // the timeout. The data object is shared with GetSubsidyPassagesAsync and
                    // carries both the inputs and the results.
                    ThreadPool.QueueUserWorkItem(GetSubsidyPassagesAsync, data);
                    // The check runs every 100 ms until the timeout, or until a failed call has
                    // taken the till offline. A result the worker writes after the timeout is
                    // ignored, because gotValue is already false.
                    DateTime timeout = DateTime.Now.AddSeconds(10);
                    while (!data.Executed && _dbm.Online && DateTime.Now < timeout)
                    {
                        Thread.Sleep(100);
                    }

                    gotValue = data.Executed;

                    // The ref results are changed only when a value was received.
                    if (gotValue)
                    {
                        numPassages = data.NumPassages;
                        amountUsed = data.AmountUsed;
                    }
                    else if (_dbm.Online)
                    {
                        // A timeout while still online is treated like a failed call and takes the
                        // till offline.
                        _dbm.GoOffline(BL, new Exception("Timeout error waiting executing GetSubsidyPassagesSpent"), true);
                    }
                }

                // Without a central value, OSM is asked when it exists and P2P is allowed. Any
                // call to it that returns counts as a value.
                if (!gotValue && ((OSM != null) && mayUseP2P))
                {
                    OSM.GetNumPassagesInTimeSlot(subsidyID, cardNum, startDate, endDate, startSeconds, endSeconds, out numPassages, out amountUsed);
                    gotValue = true;
                }

                // The SubsidyException thrown here is caught below and wrapped again, with this
                // one as the inner exception.
                if(!gotValue)
                    throw new SubsidyException(DbCache.GetItemById<DbSubsidy>(subsidyID), Trl.T("No connectivity"));

                Trace.Trc($"Subsidy usage: {numPassages} passages, {amountUsed} used");
            }
            catch (Exception ex)
            {
                // Errors raised after a value was obtained, such as from the trace call, are
                // swallowed, so the caller still gets the results.
                if(!gotValue)
                    throw new SubsidyException(DbCache.GetItemById<DbSubsidy>(subsidyID), Trl.T("Could not get subsidy usage data from remote"), ex);
            }
        }

        /// <summary>
        /// Runs on a pool thread for GetSubsidyPassagesSpentInTimeSlot and writes the server's
        /// results straight into the shared data object through its ref fields.
        /// </summary>
        private void GetSubsidyPassagesAsync(Object o)
        {
            GetSubsidyPassagesAsyncData data = (GetSubsidyPassagesAsyncData)o;
            try
            {
                _dbm.Server.GetSubsidyPassagesSpentInTimeSlot2(_dbm.DbAlias, data.SubsidyID, data.CardNum,
                                data.StartDate, data.EndDate, data.StartTimeSeconds, data.EndTimeSeconds, ref data.NumPassages, ref data.AmountUsed);
                // Executed is set only when the call succeeded, so a failure leaves the waiting
                // loop without a value.
                data.Executed = true;
            }
            catch (Exception ex)
            {
                _dbm.GoOffline(BL, ex, true);
            }
        }

        #endregion

        #region  PrintoutTemplate

        public DbPrintoutTemplate GetPrintoutTemplateByID(int templateID)
        {
            string sql = string.Format(@"SELECT * FROM printout_templates WHERE id = {0}", templateID);

            return SelectObject<DbPrintoutTemplate>(sql, false);
        }

        /// <summary>
        /// Returns the template text from fileName when that file exists, otherwise the template
        /// column of printout_templates. A missing row or a null column gives an empty string.
        /// </summary>
        public string GetTemplateByIDOrFile(int templateID, string fileName = "")
        {
            string template;
            if (System.IO.File.Exists(fileName))
            {
                Trace.Trc("The template file {0} is used\ninstead of the one present in the database!", fileName);
                System.IO.StreamReader sr = new System.IO.StreamReader(fileName);
                template = sr.ReadToEnd();
                sr.Close();
            }
            else
            {
                Trace.Trc("Is used the template with ID {0}", templateID);
                string sql = string.Format(@"SELECT template FROM printout_templates WHERE id={0}", templateID);
                // The as cast turns both a missing row and a non-text value into null.
                template = ExecuteScalar(sql) as string;
            }
            if (template == null) template = "";
            return template;

        }

        /// <summary>
        /// Loads a report template with its description in the current language. When fileName
        /// exists, only the Template text is replaced with that file's contents.
        /// </summary>
        public DbReportTemplate GetReportTemplateByIDOrFile(int templateID, string fileName)
        {
            Trace.Trc("Is used the template with ID {0}", templateID);
            // COALESCE takes the translated description for Trl.CurrentLanguageID when one exists,
            // and the base description otherwise. The LEFT OUTER JOIN keeps templates that have no
            // translation.
            string sql = string.Format(@"SELECT rt.ID, rt.code, COALESCE(lrtd.description, rt.description) description, rt.use_local_db, rt.operator_filter, rt.till_filter, rt.shop_filter, rt.start_date, rt.can_edit_dates, rt.template, rt.print_mode, rt.report_template_week FROM report_templates rt "
                            + "LEFT OUTER JOIN lan_report_templates lrtd ON lrtd.parent_id = rt.id AND lrtd.field_name = 'DESCRIPTION' and lrtd.language_id = {1} WHERE rt.id = {0}",
                        templateID, Trl.CurrentLanguageID);
            // Databases without the translation table get the same columns without the join.
            if (!TableExists("lan_report_templates"))
                sql = string.Format(@"SELECT rt.ID, rt.code, rt.description, rt.use_local_db, rt.operator_filter, rt.till_filter, rt.shop_filter, rt.start_date, rt.can_edit_dates, rt.template, rt.print_mode, rt.report_template_week FROM report_templates rt WHERE rt.id = {0}", templateID);

            DbReportTemplate result = SelectObject<DbReportTemplate>(sql, false);

            // The file override applies only when the record exists, so a missing ID still returns
            // null.
            if (result != null && System.IO.File.Exists(fileName))
            {
                Trace.Trc("The template file {0} is used\ninstead of the one present in the database!", fileName);
                System.IO.StreamReader sr = new System.IO.StreamReader(fileName);
                result.Template = sr.ReadToEnd();
                sr.Close();
            }
            return result;
        }

        /// <summary>
        /// Finds the report template bound to a function key for this till, falling back to the
        /// first template by code.
        /// </summary>
        public int GetDefaultReportTemplateID(int functionNum, DbTill.Types tillType, bool isAutomaticallyClosing = false)
        {
            // An automatic closing on a card loader uses the till's own closing template when it
            // has one, before any key lookup.
            if (isAutomaticallyClosing && (tillType == DbTill.Types.CardLoader) && (Till.CardloaderClosingTemplateID != 0))
            {
                return Till.CardloaderClosingTemplateID;
            }

            int tillTemplateID = GetConvertedTillTemplateID();

            // Till-template keys are tagged 1 and popup keys 3. Ordering by that tag and then by
            // ID descending makes ExecuteScalar return a till-template key before any popup key,
            // and a null secondary_data_id counts as 0. Example: a till-template row with 5 and a
            // popup row with 9 give 5.
            string sql = string.Format(@"SELECT COALESCE(secondary_data_id,0) i_id, 1 FROM tilltpl_enhanced_keys WHERE till_template_id={0} AND function_num={1} AND data_id={2} UNION "+
                                        " SELECT COALESCE(secondary_data_id,0) i_id, 3 FROM enhanced_popup_keys WHERE function_num={1} AND data_id={2} ORDER BY 2,1 DESC ",
                                    tillTemplateID, KeyData.KeyFunction, functionNum);

            object res = ExecuteScalar(sql);

            // Only a query with no rows falls back. A key whose secondary_data_id is null returns
            // 0, not the fallback.
            if (res == null)
            {
                sql = @"SELECT id FROM report_templates ORDER BY code";

                // The first template ordered by code is the default.
                return SafeConvert.ToInt32(ExecuteScalar(sql));
            }

            return SafeConvert.ToInt32(res);
        }
        #endregion PrintoutTemplate

        #region TransactionCausals/ArticleCausals

        public DbTransactionCausal GetTransactionCausalByID(int transCausalID)
        {
            string sql = string.Format(@"SELECT * FROM transaction_causals WHERE id={0}", transCausalID);

            DbTransactionCausal result = SelectObject<DbTransactionCausal>(sql, false);
            // CheckItemMultiLanguage is called on every result, including null when no row
            // matches.
            CheckItemMultiLanguage(result);
            return result;
        }

        public DbArticleCausal GetArticleCausalByID(int articleCausalID)
        {
            string sql = string.Format(@"SELECT * FROM article_causals WHERE id={0}", articleCausalID);

            DbArticleCausal result = SelectObject<DbArticleCausal>(sql, false);
            CheckItemMultiLanguage(result);
            return result;
        }

        public DbArticleCausal GetArticleCausalByCode(int articleCausalCode, DbArticleCausal.Types causalType)
        {
            // The numeric code is put in quotes, so it is compared with the code column as text.
            // causalType is written as its integer value.
            string sql = string.Format(@"SELECT * FROM article_causals WHERE code='{0}' AND causal_type={1}", articleCausalCode, (int)causalType);

            DbArticleCausal result = SelectObject<DbArticleCausal>(sql, false);
            CheckItemMultiLanguage(result);
            return result;
        }
        #endregion TransactionCausals/ArticleCausals
    }
}
