/*
 * Adds customer search, insertion and update features to the front end by attaching handlers to
 * the plugin manager's events in Register. Key presses drive most of the work: PM_OnBeforeKeyPress
 * routes function codes to the extended search, to company or cost-center choice lists, or to the
 * insert and update dialogs. The insert path writes the customer and an activity log entry before
 * attaching the customer to the current transaction. The BLogic reference and the confirmation
 * settings are static and shared, and ConfirmCustomerSelection and OnCustomizeCustomerInfoScreen
 * coordinate through the static selectionStatus field. Serialization handlers add billing fields
 * to printer output and a last-transaction-date update to database output, and an assembly
 * resolver maps failed loads to already loaded assemblies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using System.Reflection;
using QUAVORIX.FrontEnd;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.Terminal;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using System.Linq.Expressions;
using QUAVORIX.Debug;

namespace Plugin.AdvancedCustomerManagement.FrontEnd
{
    /// <summary>
    /// Every member reads the static BL assigned in Register, so Register must run before any
    /// handler or public method is used.
    /// </summary>
    public class AdvCustomerManagementPlugin : IPlugin
    {
        /// <summary>
        /// SearchCustomer sets this to true when the search form has no configured fields. Callers
        /// reset it to false before searching and read it afterwards, which lets them tell missing
        /// configuration apart from a user cancel, since both return false.
        /// </summary>
        private bool noParamsDefinedInAdmin = false;
        /// <summary>
        /// Set by ParseIniParameter from the CUSTOMEREXTENDEDSEARCH section. While it is false,
        /// ConfirmCustomerSelection accepts a customer at once and shows nothing.
        /// </summary>
        private static bool askCustomerConfirmation = false;
        /// <summary>
        /// Handshake between ConfirmCustomerSelection and OnCustomizeCustomerInfoScreen. It is
        /// Waiting while the info screen is pending, then Confirmed or Rejected, then reset to
        /// NotAvailable. In any state other than Waiting, the info-screen hook leaves the standard
        /// screen alone.
        /// </summary>
        private static SelectionStatus selectionStatus = SelectionStatus.NotAvailable;
        /// <summary>
        /// This field is static so the static handlers for serialization, logging, assembly
        /// resolution and confirmation can reach it. If more than one instance registers, the last
        /// Register call sets the value they all use.
        /// </summary>
        private static BLogic BL;
        /// <summary>
        /// Assigned only when the reservations plugin is found. When it is null and the till is not
        /// a terminal, SearchCustomer builds a new local form on every call and does not store it
        /// here.
        /// </summary>
        private CustomerExtendedSearchForm searchForm;
        /// <summary>
        /// Created on the first search made on a terminal and reused for all later terminal
        /// searches.
        /// </summary>
        private Plugin.AdvancedCustomerManagement.Frontend.RemoteForms.RemoteCustomerExtendedSearchForm remoteSearchForm;

        /// <summary>
        /// BL is assigned first because every subscribed handler reads it through the static field.
        /// </summary>
        public void Register(BLogic bl, PluginManager PM)
        {
            BL = bl;
            // The reservations plugin lookup runs from this event, not directly inside Register.
            BL.PM.OnDataAvailable += new NotificationEvent(PM_OnDataAvailable);
            BL.PM.OnBeforeKeyPress += new KeyPressEvent(PM_OnBeforeKeyPress);
            BL.PM.OnProcessUnknownIniParameter += new IniParameterEvent(ParseIniParameter);
            BL.PM.OnCustomiseCustomerInfoScreen += new CustomiseCustomerInfoScreenEvent(OnCustomizeCustomerInfoScreen);
            BL.PM.OnSerializeToPrinterTransItemInElement += new SerializeTransItemEvent(PM_OnSerializeToPrinterTransItemInElement);

            // serialize to Db_transitem, but outside of the element
            BL.PM.OnSerializeToDbTransItemOutOfElement += new SerializeTransItemEvent(PM_OnSerializeToDbTransItemOutOfElement);

            // The resolver is attached to the whole AppDomain, so it also answers failed assembly
            // loads from other components, not only from this plugin.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);  
        }

        // we need to check if plugin is loaded, and if it does, register to the customer search
        private void PM_OnDataAvailable()
        {
            CustomizePluginsCustomerSearch();
        }

        /// <summary>
        /// Looks up the reservations plugin by its full type name. If the plugin is loaded, this
        /// creates the shared search form and passes the SearchCustomer delegate into the plugin,
        /// so that plugin's customer search runs this class's dialog.
        /// </summary>
        private void CustomizePluginsCustomerSearch()
        {
            object reservationsPlugin = BL.PM.FindPlugin("Plugin.ArtReservations.FrontEnd.ReservationsPlugin");
            if (reservationsPlugin != null) // reservations plugin is loaded
            {
                searchForm = new CustomerExtendedSearchForm();
                searchForm.Setup(BL);
                try
                {
                    // InvokeMember finds a public instance method named SetSearchMethod at run
                    // time, so no compile-time reference to the other plugin is needed. If the
                    // method is missing or throws, the catch logs the error, but searchForm stays
                    // assigned and SearchCustomer still uses it.
                    reservationsPlugin.GetType().InvokeMember("SetSearchMethod", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod, null, reservationsPlugin, new object[] { new SearchCustomerCallback(SearchCustomer) });
                    // This is set only after the invocation succeeds, so after a failure the form
                    // stays in its normal mode.
                    searchForm.ArtReservationSearchMode = true;
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, "Could not customize customer card search method for plugin", false);
                }
            }
        }

        /// <summary>
        /// Only TransCustomer items get the four billing elements; other item types are left
        /// unchanged. Each value is read by column name from the customer's record after casting
        /// Data to LocalDBClassBase.
        /// </summary>
        private static void PM_OnSerializeToPrinterTransItemInElement(XmlStringWriter writer, TransItem item)
        {
            // serialize transcustomer
            TransCustomer transCustomer = item as TransCustomer;
            if (transCustomer != null)
            {
                writer.WriteElement("billing-description", ((LocalDBClassBase)transCustomer.Data)["BILLING_DESCRIPTION"]);
                writer.WriteElement("billing-address", ((LocalDBClassBase)transCustomer.Data)["BILLING_ADDRESS"]);
                writer.WriteElement("billing-city", ((LocalDBClassBase)transCustomer.Data)["BILLING_CITY"]);
                writer.WriteElement("billing-zipcode", ((LocalDBClassBase)transCustomer.Data)["BILLING_ZIP_CODE"]);
            }
        }

        /// <summary>
        /// For a transaction that has a customer, this emits an "execute" element holding SQL that
        /// moves the customer's last_transaction_date forward. The WHERE clause updates only when
        /// the stored date is older or null. For example, if the stored date is later than
        /// TransDate, no row changes, so an older transaction can never move the date back.
        /// </summary>
        private void PM_OnSerializeToDbTransItemOutOfElement(XmlStringWriter writer, TransItem item)
        {
            // serialize transcustomer
            if (item.ItemType == TransItem.ItemTypes.Transaction)
            {
                Transaction trans = (Transaction)item;
                if (trans.Customer != null)
                {
                    // {0} appears twice, so the same TO_DATE literal is used in both the SET and
                    // the comparison. The card number goes through SqlHelper.Quote because it is a
                    // string column.
                    string query = string.Format("update customers set last_transaction_date = {0} where card_num = {1} and (last_transaction_date < {0} or last_transaction_date is null)", SqlHelper.TO_DATE(trans.TransDate), SqlHelper.Quote(trans.Customer.Data.CardNum));

                    writer.WriteElement("execute", query);
                }
            }
        }

        //--------------------------------------------------------
        private void InsertCustomer(int templateCustomerID)
        {
            // Without the InsertCustomer permission the method returns with no message of its own.
            if (!BL.CheckPermission("InsertCustomer")) return;

            // The new customer is attached to the transaction at the end, so insertion is refused
            // while a customer is already attached.
            if (BL.CurrentTransaction.Customer != null)
            {
                BL.MsgError(QUAVORIX.Translation.Trl.T("A customer is already assigned to the transaction, operation aborted"));
                return;
            }

            // Get a card number suggestion
            string nextAutoCardNum = BL.DB.GetAutomaticCardNumber();

            // Get input parameters
            CustomerExtendedInputParameters p = InitializeCustomerParameters(templateCustomerID, nextAutoCardNum);

            // Show dialog and wait for input
            CustomerExtendedInputResults r;
            // exit becomes true after a successful insert or a cancel. A duplicate card number
            // leaves it false, so the dialog opens again.
            bool exit = false;
            do
            {
                // CustomerInput returns false both on cancel and always on a terminal, so on a
                // terminal the loop ends at once without showing a dialog.
                if (CustomerInput(p, out r))
                {
                    // The duplicate check uses the number the operator entered. CreateCustomer can
                    // still swap in a newer automatic number after this check.
                    if (!BL.DB.CardNumberAvailable(r.CardNum))
                        BL.MsgError(QUAVORIX.Translation.Trl.T("A customer with card number {0} already exist", r.CardNum));
                    else
                    {
                        // Create the customer
                        DbCustomer customer = CreateCustomer(templateCustomerID, nextAutoCardNum, r);
                        BL.DB.InsertCustomer(customer);
                        // InsertCustomer writes the base record. The extra contact fields are
                        // written afterwards by ID, so the customer must already exist. If that
                        // update affects no rows or the till is offline, an error is shown and the
                        // inserted customer is still logged and attached.
                        if (!UpdateLocalDBExtendedCustomer(customer)) // write the data into the LocalDB
                            BL.MsgError(QUAVORIX.Translation.Trl.T("Customer {0} was inserted, but the additional fields could not be saved", customer.CardNum));
                        LogCustomerInsert(customer);
                        // The customer is attached to the transaction only after the insert was
                        // logged.
                        BL.AddCustomer(null, customer.CardNum, true, true);
                        exit = true;
                    }
                    // Reached only after a duplicate-number error. Every entered value is copied
                    // back into the parameters so the reopened dialog keeps what the operator
                    // typed, including the rejected card number.
                    if (!exit)
                    {
                        // Initialize input parameters to re-enter all fields...
                        p.CardNumber = r.CardNum;
                        p.Description = r.Description;
                        p.CardType = r.CardType;
                        p.PaymentID = r.PaymentID;
                        p.PricelevelID = r.PricelevelID;
                        p.Street = r.Street;
                        p.City = r.City;
                        p.ZIP = r.ZIP;
                        p.State = r.State;
                        p.Country = r.Country;
                        p.FiscalCode = r.FiscalCode;
                        p.VatNumber = r.VatNumber;
                        p.Email = r.Email;
                        p.Anniversary = r.Anniversary;
                        p.Title = r.Title;
                        p.C_o = r.C_o;
                        p.Phone = r.Phone;
                        p.Fax = r.Fax;

                    }
                }
                else
                {
                    // No more retries: the user cancelled
                    exit = true;
                }
            } while (!exit);
        }

        //--------------------------------------------------------
        private void UpdateCustomer()
        {
            // The update flow checks the permission, requires a transaction with no customer,
            // disables the barcode reader, searches by description, and then opens the
            // modification form only while the till is online.
            if (!BL.CheckPermission("UpdateCustomer"))
                return;

            if (BL.CurrentTransaction.Customer != null)
            {
                BL.MsgError(QUAVORIX.Translation.Trl.T("A customer is already assigned to the transaction. Update customer operation aborted"));
                return;
            }

            // The finally block re-enables the reader on every exit path, including the early
            // returns after a failed search or while offline, and after exceptions.
            setBarcodeEnabled(false);
            try
            {
                noParamsDefinedInAdmin = false;

                DbCustomer customer;
                CardInfo info;
                // A false result, such as a cancelled search, returns at once. The finally block
                // still runs.
                if (!BL.SearchCustomerByDescription(QUAVORIX.Translation.Trl.T("Customer to update by name or card number"), false, StringMatchingMode.BeginsWith, out info, out customer))
                {
                    return;
                }

                // The online check comes after the search, so an offline till shows the error only
                // after a customer has been chosen.
                if (BL.DB.Online)
                {
                    using (CustomerModificationForm CMF = new CustomerModificationForm())
                    {
                        // Loads the additional card numbers before SetupForm, so the form receives
                        // them along with the customer.
                        GetCustomerAdditionalInformation(customer);
                        CMF.SetupForm(BL, customer);
                        // Only an OK result writes an update entry to the activity log; any other
                        // result writes no log entry.
                        if (CMF.ShowDialog() == DialogResult.OK)
                            LogCustomerUpdate(customer);
                    }
                }
                else
                {
                    BL.MsgError(QUAVORIX.Translation.Trl.T("Customer modification allowed only when till is online"));
                    return;
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Unexpected error in UpdateCustomer", true);
            }
            finally
            {
                setBarcodeEnabled(true);
            }
        }

        /// <summary>
        /// Adds one DbCustomerAdditionalCards entry, holding the card number and customer ID, for
        /// each customer_additional_cards row that matches the customer's ID. Nothing happens for a
        /// null customer or while offline. Entries are appended to the existing list rather than
        /// replacing it.
        /// </summary>
        private void GetCustomerAdditionalInformation(DbCustomer customer)
        {
            if (customer == null)
                return;

            if (!BL.DB.Online)
                return;

            // customer.ID is an integer and is formatted straight into the query without quoting.
            DataTable dt = BL.DB.CentralDbSelectDataTable(string.Format("SELECT * FROM customer_additional_cards WHERE customer_id = {0}", customer.ID));
            if (dt != null && dt.Rows.Count > 0)
                foreach (DataRow row in dt.Rows)
                {
                    string cardNum = SafeConvert.ToString(row["card_num"]);
                    DbCustomerAdditionalCards card = new DbCustomerAdditionalCards
                    {
                        cardNum = cardNum,
                        customerID = customer.ID,
                    };
                    customer.AdditionalCardsNumbers.Add(card);
                }
        }

        //--------------------------------------------------------
        public bool CustomerInput(CustomerInputParameters param, out CustomerExtendedInputResults result)
        {
            // Not supported on a terminal.
            if (TerminalManager.Initialized)
            {
                // On a terminal the result is null and the return is false, so callers treat it
                // exactly like a cancel.
                result = null;
                return false;
            }
            CustomerInputResult temp;
            // The form returns the base result type. The as cast yields null when that result is
            // not a CustomerExtendedInputResults, while res keeps the form's own return value.
            bool res = CustomerExtendedInputForm.InputCustomer(BL, param, out temp);
            result = temp as CustomerExtendedInputResults;
            return res;
        }

        /// <summary>
        /// Writes the six extra contact columns for the row matching customer.ID and returns true
        /// only when at least one row was affected. For example, an ID that matches no row makes
        /// ExecuteNonQuery return 0, so the method returns false.
        /// </summary>
        private bool UpdateLocalDBExtendedCustomer(DbCustomer customer)
        {
            bool res = false;
            // Offline returns false without writing, which makes InsertCustomer report an error
            // even though the base record may already be inserted.
            if (BL.DB.Online)
            {
                // {0} is the unquoted integer ID, the string fields go through SqlHelper.Quote,
                // and Anniversary goes through TO_DATE.
                string str = String.Format("UPDATE customers SET email = {1}, anniversary = {2}, title = {3}, c_o = {4}, phone = {5}, fax = {6} WHERE id = {0} ",
                    customer.ID, SqlHelper.Quote(customer.Email), SqlHelper.TO_DATE(customer.Anniversary), SqlHelper.Quote(customer.Title),
                    SqlHelper.Quote(customer.C_o), SqlHelper.Quote(customer.Phone), SqlHelper.Quote(customer.Fax));
                res = (BL.DB.ExecuteNonQuery(str) > 0);
            }
            return res;
        }

        //--------------------------------------------------------
        private static void LogCustomerInsert(DbCustomer customer)
        {
            // Log the new customer
            DbActivityLog log = new DbActivityLog(BL.DB.Till.ID, BL.CurrentOperator);
            // The function key marks this entry as an insert. Notes2 holds the card number, and
            // the entry is tied to the current transaction's GUID.
            log.SetDataFunctionKey(KeyData.FuncInsertCustomer);
            log.Notes1 = QUAVORIX.Translation.Trl.T("Customer card");
            log.Notes2 = customer.CardNum;
            BL.DB.InsertActivityLog(BL.GetCurrentTransactionGUID(), log);
        }

        //--------------------------------------------------------
        private static void LogCustomerUpdate(DbCustomer customer)
        {
            // Log the updated customer
            DbActivityLog log = new DbActivityLog(BL.DB.Till.ID, BL.CurrentOperator);
            // Same layout as the insert entry, but marked with the update function key.
            log.SetDataFunctionKey(KeyData.FuncUpdateCustomer);
            log.Notes1 = QUAVORIX.Translation.Trl.T("Customer card");
            log.Notes2 = customer.CardNum;
            BL.DB.InsertActivityLog(BL.GetCurrentTransactionGUID(), log);
        }

        //--------------------------------------------------------
        private DbCustomer CreateCustomer(int templateCustomerID, string nextAutoCardNumber, CustomerExtendedInputResults result)
        {
            // The template is loaded again here, separately from InitializeCustomerParameters, so
            // limits and IDs come from the record as it is now. A templateCustomerID of 0 means no
            // template.
            DbCustomer template = null;
            if (templateCustomerID != 0) // If not zero, use a template customer
                template = BL.DB.GetCustomerByID(templateCustomerID);

            // This becomes true only when the operator kept the suggested number exactly as it was
            // offered.
            bool autoNumber = false;

            // Create a card for them
            DbCustomer customer = new DbCustomer();
            customer.IsValid = true;
            customer.CardNum = result.CardNum;
            if (customer.CardNum == nextAutoCardNumber)
                autoNumber = true;
            customer.Description = result.Description;
            // CardType decides which of the three pricelevel fields receives PricelevelID. A value
            // outside these three cases leaves Type at its default and sets no pricelevel.
            switch (result.CardType)
            {
                case CustomerInputResult.CardTypes.CreditCard:
                    customer.Type = DbCustomer.Types.Credit;
                    customer.CreditPricelevelID = result.PricelevelID;
                    break;
                case CustomerInputResult.CardTypes.PrepayCard:
                    customer.Type = DbCustomer.Types.Prepay;
                    customer.PrepayPricelevelID = result.PricelevelID;
                    break;
                case CustomerInputResult.CardTypes.IdentificationCard:
                    customer.Type = DbCustomer.Types.Identification;
                    customer.IdentificationPricelevelID = result.PricelevelID;
                    break;
            }
            // The chosen payment is stored as both the credit and the prepay payment, whatever the
            // card type.
            customer.CreditPaymentID = result.PaymentID;
            customer.PrepayPaymentID = result.PaymentID;
            customer.Street = result.Street;
            customer.City = result.City;
            customer.ZipCode = result.ZIP;
            customer.State = result.State;
            customer.Country = result.Country;
            customer.FiscalCode = result.FiscalCode;
            customer.VatNumber = result.VatNumber;
            customer.Email = result.Email;
            customer.Anniversary = result.Anniversary;
            customer.Title = result.Title;
            customer.C_o = result.C_o;
            customer.Phone = result.Phone;
            customer.Fax = result.Fax;
            // The card is valid with no start or end date. The defaults are a prepay range of
            // -10000 to 10000 and a credit limit of 10000.
            customer.ValidFrom = DateTime.MinValue;
            customer.ValidTo = DateTime.MaxValue;
            customer.PrepayLimitLow = new decimal(-10000);
            customer.PrepayLimitHigh = new decimal(10000);
            customer.CreditLimitHigh = new decimal(10000);

            // If a template was selected, propagate missing values from template
            if (template != null)
            {
                // Template limits are copied only when they lie inside a window of plus or minus
                // 10,000,000. For example, a template PrepayLimitLow of -20000000 fails the test,
                // so the new customer keeps -10000, while a PrepayLimitHigh of 5000 passes and is
                // copied.
                if (template.PrepayLimitLow > -10000000) customer.PrepayLimitLow = template.PrepayLimitLow;
                if (template.PrepayLimitHigh < 10000000) customer.PrepayLimitHigh = template.PrepayLimitHigh;
                if (template.PrepayWarningBalance != null && template.PrepayWarningBalance.Value < 10000000) customer.PrepayWarningBalance = template.PrepayWarningBalance;
                if (template.CreditLimitHigh < 10000000) customer.CreditLimitHigh = template.CreditLimitHigh;
                // These IDs and the language are copied whatever their values, unlike the limits
                // above.
                customer.MacroID = template.MacroID;
                customer.SubsidyID = template.SubsidyID;
                customer.VisibilityCriteriaID = template.VisibilityCriteriaID;
                customer.CostCenterID = template.CostCenterID;
                customer.CompanyID = template.CompanyID;
                customer.Language = template.Language;
            }

            // merge the additional card numbers with the rest of the customer data
            foreach (string str in result.AdditionalCardsNumbers)
            {
                // Each entry gets only cardNum; customerID is not set here.
                DbCustomerAdditionalCards customerAdditionalIds = new DbCustomerAdditionalCards();
                customerAdditionalIds.cardNum = str;
                customer.AdditionalCardsNumbers.Add(customerAdditionalIds);
            }

            // The suggestion is read again and compared with the one shown in the dialog. For
            // example, if 1000 was offered and another till has since taken it, so the next number
            // is now 1001, the customer gets 1001 and a warning names both numbers.
            if (autoNumber)
            {
                // If inserted using the automatic number suggested, check if someone else has inserted in the meantime
                // This check is only performed at insertion because it's unique and won't be changed by the user, unlike modifications
                if (nextAutoCardNumber != BL.DB.GetAutomaticCardNumber())
                {
                    // Use the automatic mechanism to generate a new number
                    customer.CardNum = BL.DB.GetAutomaticCardNumber();
                    BL.MsgWarning(QUAVORIX.Translation.Trl.T("The automatic card number {0} was already used.\nIt will be substitute with number {1}", nextAutoCardNumber, customer.CardNum), 60);
                }
            }

            return customer;
        }

        //--------------------------------------------------------
        private CustomerExtendedInputParameters InitializeCustomerParameters(int templateCustomerID, string nextAutoCardNumber)
        {
            // Builds the dialog parameters from a caption, the suggested card number and the
            // alphanumeric keypad callback. It adds a payment list of manual payments and a
            // pricelevel list that starts with "None" followed by the global pricelevels. When a
            // template is given, the template fills in the defaults.
            DbCustomer templateCustomer = null;
            if (templateCustomerID != 0) // If not zero, use a template customer
                templateCustomer = BL.DB.GetCustomerByID(templateCustomerID);

            // Set input form parameters
            CustomerExtendedInputParameters p = new CustomerExtendedInputParameters(QUAVORIX.Translation.Trl.T("Insert customer"), nextAutoCardNumber, BL.AlphaKeypadCallback);
            foreach (DbPayment payment in BL.DB.GetPayments(DbPayment.PaymentType.Manual))
                p.AddPaymentItem(string.Format("{0} {1}", payment.Code, payment.Description), payment.ID);
            // Choosing "None" maps to ID 0, so CreateCustomer receives a PricelevelID of 0.
            p.AddPricelevelItem(QUAVORIX.Translation.Trl.T("None"), 0);
            foreach (DbPricelevel pricelevel in BL.DB.Pricelevels)
                if (pricelevel.GlobalPricelevel)
                    p.AddPricelevelItem(string.Format("{0} {1}", pricelevel.Code, pricelevel.Description), pricelevel.ID);

            // If a template was selected, use fields defaults from the template
            if (templateCustomer != null)
            {
                // An identification template sets no PaymentID. Description, fiscal code and VAT
                // number are never taken from the template, so they start empty.
                switch (templateCustomer.Type)
                {
                    case DbCustomer.Types.Credit:
                        p.CardType = CustomerInputResult.CardTypes.CreditCard;
                        p.PaymentID = templateCustomer.CreditPaymentID;
                        p.PricelevelID = templateCustomer.CreditPricelevelID;
                        break;
                    case DbCustomer.Types.Prepay:
                        p.CardType = CustomerInputResult.CardTypes.PrepayCard;
                        p.PaymentID = templateCustomer.PrepayPaymentID;
                        p.PricelevelID = templateCustomer.PrepayPricelevelID;
                        break;
                    case DbCustomer.Types.Identification:
                        p.CardType = CustomerInputResult.CardTypes.IdentificationCard;
                        p.PricelevelID = templateCustomer.IdentificationPricelevelID;
                        break;
                }
                p.Street = templateCustomer.Street;
                p.City = templateCustomer.City;
                p.ZIP = templateCustomer.ZipCode;
                p.State = templateCustomer.State;
                p.Country = templateCustomer.Country;
                p.Email = templateCustomer.Email;
                p.Anniversary = templateCustomer.Anniversary;
                p.Title = templateCustomer.Title;
                p.C_o = templateCustomer.C_o;
                p.Phone = templateCustomer.Phone;
                p.Fax = templateCustomer.Fax;
            }
            else
                p.Country = BL.DB.SystemParameters.Country.ToString();
            return p;
        }

        /// <summary>
        /// Also handed to the reservations plugin as its search callback. On a terminal it uses the
        /// lazily created remote form. Otherwise it uses the form from
        /// CustomizePluginsCustomerSearch, or a new local form when that form is null. It returns
        /// false on cancel or when no search fields are configured.
        /// </summary>
        public bool SearchCustomer(string message, StringMatchingMode searchMode, out CardInfo info, out QUAVORIX.Core.DataClasses.DbCustomer customer)
        {
            customer = null;
            info = null;

            ICustomerExtendedSearchForm form = this.searchForm;
            if (TerminalManager.Initialized)
            {
                // Lazy initialization
                if (remoteSearchForm == null)
                {
                    remoteSearchForm = new Plugin.AdvancedCustomerManagement.Frontend.RemoteForms.RemoteCustomerExtendedSearchForm();
                    remoteSearchForm.Setup(BL);
                }
            }
            else if (form == null)
            {
                form = new CustomerExtendedSearchForm();
                form.Setup(BL);
            }
            // On a terminal the remote form replaces any local form chosen above.
            if (TerminalManager.Initialized)
                form = remoteSearchForm;

            // With zero configured search fields no dialog is shown, and the flag tells callers to
            // show a configuration warning instead of treating it as a cancel.
            if ((form.CustExtSearchFieldList.Count > 0))
            {
                form.Title = message;
                // A dialog closed without Cancel and without a selection opens again. Only Cancel
                // or a selected customer leaves the loop.
                do
                {
                    if (form.ShowDialog() == DialogResult.Cancel)
                        return false;
                } while (!form.CustomerSelected);
                // info may be null. The callers then attach the customer by card number instead.
                customer = form.Customer;
                info = form.CardInfo;
                return true;
            }
            else
            {
                noParamsDefinedInAdmin = true;
                return false;
            }
        }

        //--------------------------------------------------------
        public void setBarcodeEnabled(bool enabled)
        {
            // If raising the event throws, the catch raises the enable command, so a failure falls
            // back to an enabled reader. An exception thrown inside the catch propagates to the
            // caller.
            try
            {
                if (enabled)
                    BL.CoordinEvent(BLogic.BLogicEvents.BarcodeChangeEvent, BarcodeReaderCommand.EnableHardwareReader);
                else
                    BL.CoordinEvent(BLogic.BLogicEvents.BarcodeChangeEvent, BarcodeReaderCommand.DisableHardwareReader);
            }
            catch { BL.CoordinEvent(BLogic.BLogicEvents.BarcodeChangeEvent, BarcodeReaderCommand.EnableHardwareReader); }
        }

        //--------------------------------------------------------
        private void PM_OnBeforeKeyPress(KeyData key, ref bool processed)
        {
            // The Add customer branch needs the CardNumberManualInput permission. It sets
            // processed only when the search returns true, and whenever the permission is granted
            // it zeroes key.FunctionCode afterwards. Without the permission the key is left
            // untouched.
            if (key.FunctionCode == (int)BLogic.FunctionCodes.AddSingleCustomer) // "Add customer"
            {
                if (BL.CheckPermission("CardNumberManualInput"))
                {
                    setBarcodeEnabled(false);
                    noParamsDefinedInAdmin = false;

                    CardInfo info;
                    DbCustomer customer;
                    // FunctionParameter is cast straight to StringMatchingMode.
                    if (SearchCustomer(QUAVORIX.Translation.Trl.T("Search customers"), (StringMatchingMode)key.FunctionParameter, out info, out customer))
                    {
                        // A successful search with no customer still marks the key as processed.
                        if (customer != null)
                        {
                            // The CardInfo from the search is preferred; the card number is used
                            // only when no CardInfo came back.
                            if (info != null)
                                BL.AddCustomer(info, null, true, true);
                            else
                                BL.AddCustomer(null, customer.CardNum, true, true);
                        }
                        processed = true;
                    }
                    else if (noParamsDefinedInAdmin)
                        BL.MsgWarning(QUAVORIX.Translation.Trl.T("Set 'Customer search fields' under Environment in Admin before use advanced search panel"), Int32.MaxValue);

                    // The reader is re-enabled after every search outcome: success, cancel or
                    // missing configuration.
                    setBarcodeEnabled(true);
                    key.FunctionCode = 0;
                }
                return;
            }

            // 842: Company selection
            else if (key.FunctionCode == (int)BLogic.FunctionCodes.CompanySelection)
            {
                // Lists the valid customers whose company_id equals the key parameter and attaches
                // the chosen one once ConfirmCustomerSelection accepts it. The key is marked
                // processed even when nothing is chosen.
                DbCustomer c = GetCustomerByField("company_id", key.FunctionParameter);
                if (c != null)
                {
                    if (ConfirmCustomerSelection(c)) BL.AddCustomer(null, c.CardNum, true, true);
                }
                processed = true;
            }
            // 843: Cost center selection
            else if (key.FunctionCode == (int)BLogic.FunctionCodes.CostCenterSelection)
            {
                // Same flow as company selection, filtered on cost_center_id.
                DbCustomer c = GetCustomerByField("cost_center_id", key.FunctionParameter);
                if (c != null)
                {
                    if (ConfirmCustomerSelection(c)) BL.AddCustomer(null, c.CardNum, true, true);
                }
                processed = true;
            }
            // 7: Management key
            else if (key.FunctionCode == KeyData.KeyFunction)
            {
                // 15: Insert customer
                if (key.FunctionParameter == KeyData.FuncInsertCustomer)
                {
                    // SecondaryFunctionParameter carries the template customer ID, and 0 means no
                    // template.
                    Trace.Trc("Key: Insert customer, customer template ID={0}", key.SecondaryFunctionParameter);
                    InsertCustomer(key.SecondaryFunctionParameter);
                    processed = true;
                }
                // 16: Update customer
                else if (key.FunctionParameter == KeyData.FuncUpdateCustomer)
                {
                    // UpdateCustomer takes no template, so the traced value is not passed on.
                    Trace.Trc("Key: Update customer, customer template ID={0}", key.SecondaryFunctionParameter);
                    UpdateCustomer();
                    processed = true;
                }
            }
        }

        /// <summary>
        /// Lists the valid customers whose given column equals fieldValue, sorted by description.
        /// It shows them in a choice list with a header line, one line per customer and an empty
        /// footer line, and returns the picked customer. It returns null after a "No customer
        /// found" warning or when nothing is picked.
        /// </summary>
        private DbCustomer GetCustomerByField(string fieldName, int fieldValue)
        {
            // The column name is interpolated as given; fieldValue is an int.
            string commandtext = $"SELECT * FROM customers WHERE is_valid = 1 AND {fieldName}={fieldValue} ";
            commandtext += "ORDER BY description";
            DbCustomer[] selObjs = BL.DB.SelectObjectArray<DbCustomer>(commandtext, Int32.MaxValue, false);
            if (selObjs.Length == 0)
            {
                BL.MsgWarning(QUAVORIX.Translation.Trl.T("No customer found"), Int32.MaxValue);
                return null;
            }

            // and then ask for confirmation
            ChoiceListParameters p = new ChoiceListParameters(QUAVORIX.Translation.Trl.T("Select customer"), true);
            p.HeightPercent = 230;
            p.CellLines = new List<ChoiceListLine>();

            ChoiceListLine hline = new ChoiceListLine(null, false);
            hline.AddCell(100, QUAVORIX.Translation.Trl.T("Name"), ContentAlignment.TopCenter, QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListLineCellGrid.Type_name_string_customer_info);
            p.CellLines.Add(hline);

            foreach (DbCustomer c in selObjs)
            {
                // Each customer line carries its DbCustomer, so the chosen line's object is
                // returned directly.
                ChoiceListLine line = new ChoiceListLine(c, true);
                string name = c.Description;
                line.AddCell(100, name, ContentAlignment.TopCenter, QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListLineCellGrid.Type_name_string_customer_info);
                p.CellLines.Add(line);
            }

            ChoiceListLine fline = new ChoiceListLine(null, false);
            fline.AddCell(100, "", QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListLineCellGrid.Type_generic_use);
            p.CellLines.Add(fline);

            Object o = BL.ChoiceList(p);
            // The header and footer lines carry null, so the type check returns null for them. The
            // is test also rules out a null result.
            if (o != null && o is DbCustomer)
                return o as DbCustomer;
            else
                return null;
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Resolves a missing assembly to one already loaded in the AppDomain with the same name and major/minor version

            try
            {
                // Get the current assembly name
                AssemblyName currentAssemblyName = new AssemblyName(args.Name);

                // Iterate over all assemblies in the current AppDomain
                foreach (Assembly loadedAssembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    // Assemblies with an empty FullName are skipped before their names are parsed.
                    if (!string.IsNullOrEmpty(loadedAssembly.FullName))
                    {
                        AssemblyName loadedAssemblyName = new AssemblyName(loadedAssembly.FullName);

                        // Check if the current assembly's simple name matches the requested simple name
                        if (currentAssemblyName.Name == loadedAssemblyName.Name)
                        {
                            // Check if the major and minor versions match
                            if (currentAssemblyName.Version != null && loadedAssemblyName.Version != null &&
                                currentAssemblyName.Version.Major == loadedAssemblyName.Version.Major &&
                                currentAssemblyName.Version.Minor == loadedAssemblyName.Version.Minor)
                            {
                                Trace.Trc("Missing assembly '{0}' resolved to '{1}', that was already loaded in AppDomain", args.Name, loadedAssembly.FullName);
                                return loadedAssembly;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
            return null;
        }


        /// <summary>
        /// With confirmation off, this returns true at once. Otherwise it sets Waiting and shows
        /// the customer info, which raises OnCustomizeCustomerInfoScreen. That handler shows the
        /// confirmation dialog and sets Confirmed or Rejected. This method polls every 50 ms until
        /// the status leaves Waiting, reads the result and resets the status to NotAvailable.
        /// </summary>
        internal static bool ConfirmCustomerSelection(DbCustomer selectedCustomer)
        {
            bool result = !askCustomerConfirmation;
            if (!result)
            {
                selectionStatus = SelectionStatus.Waiting;
                BL.ShowCustomerInfo(selectedCustomer);
                // The loop ends only when something changes selectionStatus from Waiting.
                while (selectionStatus == SelectionStatus.Waiting)
                {
                    System.Threading.Thread.Sleep(50);
                }

                result = selectionStatus == SelectionStatus.Confirmed;
                selectionStatus = SelectionStatus.NotAvailable;
            }
            return result;
        }

        /// <summary>
        /// Outside the confirmation handshake it returns suppressInfoScreen false, so the standard
        /// screen appears. During the handshake it suppresses that screen and shows a confirmation
        /// form instead, remote on a terminal and local otherwise. A Yes result maps to Confirmed
        /// and any other result to Rejected.
        /// </summary>
        public void OnCustomizeCustomerInfoScreen(DbCustomer customer, TransSubsidy subsidy, DbCostCenter costCenter, ChoiceListParameters p, out bool suppressInfoScreen)
        {
            if (selectionStatus == SelectionStatus.Waiting)
            {
                suppressInfoScreen = true;
                ICustomerConfirmationForm customerConfirmationForm;
                if (TerminalManager.Initialized)
                {
                    customerConfirmationForm = new Plugin.AdvancedCustomerManagement.Frontend.RemoteForms.RemoteCustomerConfirmationForm();
                }
                else
                {
                    customerConfirmationForm = new CustomerConfirmationForm();
                }

                p.Message = QUAVORIX.Translation.Trl.T("Confirm selection");
                // Clicks no longer close the list, and every line is made non-selectable, so the
                // dialog's own result is the only answer.
                p.CloseOnClick = false;

                // disable buttons
                for (int i = 0; i < p.Selectables.Count; i++)
                {
                    p.Selectables[i] = false;
                }

                customerConfirmationForm.SetupForm(BL, customer, p);
                selectionStatus = (customerConfirmationForm.ShowDialog() == DialogResult.Yes) ? SelectionStatus.Confirmed : SelectionStatus.Rejected;
                ((IDisposable)customerConfirmationForm).Dispose();
            }
            else suppressInfoScreen = false;
        }

        /// <summary>
        /// Handles only the CUSTOMEREXTENDEDSEARCH section and leaves processed unchanged for all
        /// others. ASKFORCONFIRMATION defaults to "NO" and is compared after ToUpper, so "yes"
        /// turns confirmation on, while a missing key or any other value turns it off.
        /// </summary>
        private void ParseIniParameter(IniValue param, ref bool processed)
        {
            if (param.Name != "CUSTOMEREXTENDEDSEARCH")
            {
                return;
            }

            askCustomerConfirmation = param.ValueOf("ASKFORCONFIRMATION", "NO").ToUpper() == "YES";
            processed = true;
        }
    }

    /// <summary>
    /// Adds the contact fields that the base parameters lack. InitializeCustomerParameters fills
    /// them from a template, and InsertCustomer copies them back from the results after a rejected
    /// card number.
    /// </summary>
    public class CustomerExtendedInputParameters : CustomerInputParameters
    {
        /// <summary>
        /// It has no initializer, so it keeps the default DateTime value unless a template supplies
        /// one. The string fields below start empty rather than null.
        /// </summary>
        public DateTime Anniversary;
        //! E-mail address
        public string Email = "";
        public string Title = ""; //!< Title before name
        public string C_o = ""; //!< Care of, e.g. in name of
        public string Phone = "";
        public string Fax = "";

        public CustomerExtendedInputParameters(string caption, string nextAutoCardNum, KeypadCallback alphaKeyCallback)
            : base(caption, nextAutoCardNum, alphaKeyCallback)
        {
        }
    }
}
