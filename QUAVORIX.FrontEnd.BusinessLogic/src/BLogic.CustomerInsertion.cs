/*
 * Handles several till operations: adding table groups to a suspended table transaction, creating
 * a customer through an input form (optionally copying a template customer), linking a new barcode
 * to an article, printing credit notes and journaling print jobs, and loading stored transactions
 * from the central database. Most methods read shared state on this object: DB for local and
 * central data, DBM for the online flag, CurrentOperator, and PM for plugin hooks that can change
 * or cancel a step. Customer creation loops on the form until a customer is saved or the operator
 * cancels. Transaction lookup builds SQL, unzips and deserializes each row, then returns one match
 * directly or asks the operator to choose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing;
using QUAVORIX.Utilities;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.Messaging;
using QUAVORIX.SharedLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Extensions;

using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.Serialization.XMLs;

using QUAVORIX.SharedData;
using QUAVORIX.Compression;

using DbComplexRecord = QUAVORIX.DbHelper.DbComplexRecord;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// Assign table groups (visibilities) to a transaction registered in suspensions tables.
        /// </summary>
        /// <param name="tableID">ID of the table belonging to the transaction.</param>
        /// <param name="billNum">Bill number of the transaction.</param>
        /// <param name="groupIDs">Table group IDs to add to the transaction.</param>
        public void AssignTableGroupsToTableTransaction(int tableID, int billNum, int[] groupIDs)
        {
            // A new empty transaction gets a fresh item ID and this till's ID, and RetrieveTable
            // then fills it by ref; the transaction is only written back when RetrieveTable
            // returns true.
            Transaction transaction = new Transaction();
            transaction.Init(this.DB.Counters.GetNextTransItemID(), this.DB.Till.ID, this.CurrentOperator, this.DB.Till.ID);
            // A false result means nothing matched this table and bill pair, and the operator sees
            // the error in the else branch.
            if (this.DBM.Suspensions.RetrieveTable(ref transaction, tableID, billNum, false, false, true, this.CurrentOperator.ID))
            {
                Trace.Trc("Adding table group visibilities to table id: {0} bill: {1}", tableID, billNum);
                for (int i = 0; i < groupIDs.Length; i++)
                {
                    // The IndexOf check keeps AdditionalTableGroupIDs free of duplicates; with
                    // existing [3] and groupIDs [3, 5], only 5 is added and traced. A null
                    // groupIDs array would throw at Length.
                    if (transaction.Table.Data.AdditionalTableGroupIDs.IndexOf(groupIDs[i]) < 0)
                    {
                        transaction.Table.Data.AdditionalTableGroupIDs.Add(groupIDs[i]);
                        Trace.Trc("   group id: {0}", groupIDs[i]);
                    }
                }

                // Writes the changed transaction back to the suspensions; without this the added
                // groups would exist only in this in-memory copy.
                this.DBM.Suspensions.SuspendTableRetry(transaction, false, 3);
            
                // Raises SuspendedTablesChanged so listeners of the coordination event see the new
                // visibilities.
                this.CoordinEvent(BLogic.BLogicEvents.SuspendedTablesChanged, true, null);
            }
            else
            {      
                this.MsgError(Trl.T("No transaction currently suspended on table"));
            }
        }

        #region Customer insert, search, import
        /// <summary>
        /// Insert new customer from a template customer. Useful when the customer already exist but we want to copy some attributes (e.g. verification number)
        /// </summary>
        /// <param name="templateCustomerID">ID of the template customer</param>
        /// <param name="hasTransactionCustomerAssigned">Information about state of assigned transaction - used to validate operation</param>
        /// <param name="cardType">Type of card used in operation</param>
        private void InsertCustomer(int templateCustomerID, bool hasTransactionCustomerAssigned, CustomerInputResult.CardTypes cardType = CustomerInputResult.CardTypes.Credit)
        {
            // Passes a null transaction, so the public overload assigns the saved customer through
            // AddCustomer by card number rather than through a transaction.
            InsertCustomer(templateCustomerID, null, hasTransactionCustomerAssigned, cardType);
        }

        /// <summary>
        /// Update templateCustomerID with last available data (excluding ID) from central DB if available
        /// </summary>
        /// <param name="tplCustomer"></param>
        private void RefreshTemplateCustomerFromCentralDB(ref DbCustomer tplCustomer)
        {
            // Replaces the whole template object on success, so its Subsidies are reloaded from
            // the central database as well; a null result keeps the local template unchanged.
            try
            {
                DbCustomer retrievedCustomer = DataMgr.SelectRecord<DbCustomer>(DB.CentralDbAccess, tplCustomer.ID);
                if (retrievedCustomer != null)
                {
                    tplCustomer = retrievedCustomer;
                    tplCustomer.Subsidies = CustomerSubsidies.Get(this, DB.CentralDbAccess, tplCustomer);
                }
            }
            catch (Exception e)
            {
                // On any failure the exception is logged and the till is switched offline; the
                // caller goes on with the local template.
                Trace.LogException(e);
                DBM.GoOffline(this, e);
            }
        }

        /// <summary>
        /// Insert new customer from a template customer. Useful when the customer already exist but we want to copy some attributes (e.g. verification number)
        /// </summary>
        /// <param name="templateCustomerID">ID of the template customer</param>
        /// <param name="transaction">Transaction on which the customer will be inserted (can be null)</param>
        /// <param name="hasTransactionCustomerAssigned">Information about state of assigned transaction - used to validate operation</param>
        /// <param name="cardType">Type of card used in operation</param>
        public void InsertCustomer(int templateCustomerID, Transaction transaction, bool hasTransactionCustomerAssigned, CustomerInputResult.CardTypes cardType = CustomerInputResult.CardTypes.Credit)
        {
            // The permission check comes first, so no form is opened when it fails.
            if (!CheckPermission(nameof(InsertCustomer))) {
                return;
            }

            // Stops before any input form when the transaction already has a customer.
            if (hasTransactionCustomerAssigned)
            {
                this.MsgError(Trl.T("A customer is already assigned to the transaction, operation aborted"));
                return;
            }
            // The suggested automatic card number is read once here; it is compared again after
            // input to see whether it was used up while the form was open.
            string automaticCardNumber = DB.GetAutomaticCardNumber();

            // Create parameters
            CustomerInputParameters param = new CustomerInputParameters(Trl.T("Insert customer"), automaticCardNumber, AlphaKeypadCallback) { CardType = cardType, MandatoryFiscalData = DB.Till != null && DB.Till.InvFiscDataMandatory };

            // Fills the form's choice lists: debitor payments, then price levels with a leading
            // "None" entry.
            AddPayments(param);
            AddPriceLevels(param);

            // Format items
            DbCustomer customer = null;
            // An ID of 0 means no template: customer stays null and the form only gets the system
            // country as a default.
            if (templateCustomerID != 0)
                customer = DB.GetCustomerByID(templateCustomerID);

            if (customer != null)
            {
                // Central data is used only when online and when the till does not keep customer
                // cards in its local database.
                if (DBM.Online && !DB.Till.LocalDbCard)
                    RefreshTemplateCustomerFromCentralDB(ref customer);
                // Copies payment and price level according to the template's type; Identification
                // has no payment, and any other type leaves the card type passed by the caller.
                switch (customer.Type)
                {
                    case DbCustomer.Types.Credit:
                        param.CardType = CustomerInputResult.CardTypes.Credit;
                        param.PaymentID = customer.CreditPaymentID;
                        param.PricelevelID = customer.CreditPricelevelID;
                        break;
                    case DbCustomer.Types.Prepayment:
                        param.CardType = CustomerInputResult.CardTypes.Prepayment;
                        param.PaymentID = customer.PrepayPaymentID;
                        param.PricelevelID = customer.PrepayPricelevelID;
                        break;
                    case DbCustomer.Types.Identification:
                        param.CardType = CustomerInputResult.CardTypes.Identification;
                        param.PricelevelID = customer.IdentificationPricelevelID;
                        break;
                }

                // Address and contact data become form defaults; card number and description are
                // not copied, so the operator must enter new ones.
                param.Street = customer.Street;
                param.City = customer.City;
                param.ZIP = customer.ZipCode;
                param.State = customer.State;
                param.Country = customer.Country;

                param.Title = customer.Title;
                param.C_o = customer.C_o;
                param.Phone = customer.Phone;
                param.Fax = customer.Fax;
                param.Email = customer.Email;
                param.Anniversary = customer.Anniversary;
                param.PrepayMode = customer.CurrentPrepayMode;
            }
            else
                param.Country = DB.SystemParameters.Country.ToString();

            // The form is shown again until a customer is saved (end set after insertion) or the
            // operator cancels (CustomerInput returns false).
            bool end = false;
            do
            {
                // Show input interface
                CustomerInputResult input;
                if (CustomerInput(param, out input))
                {
                    // A card number already in use shows an error and, since end stays false,
                    // reopens the form with the entered values.
                    if (!DB.CardNumberAvailable(input.CardNum))
                        this.MsgError(Trl.T("A customer with card number {0} already exist", input.CardNum));
                    else
                    {
                        // Create model
                        DbCustomer newCustomer = new DbCustomer();
                        // FillCustomer builds the new record from the form input before template
                        // values are laid over it.
                        FillCustomer(newCustomer, input, false);
                        bool automaticCardNumberEntered = false;
                        // Remembers whether the operator kept the suggested automatic number,
                        // which enables the substitution check further down.
                        if (newCustomer.CardNum == automaticCardNumber)
                            automaticCardNumberEntered = true;
                        if (customer != null)
                        {
                            // Prepay limits are copied only when the template differs from the
                            // defaults; if the template's PrepayLimitHigh equals DefaultLimitHigh,
                            // the new customer keeps the value from FillCustomer.
                            if (customer.PrepayLimitLow > DbCustomer.DefaultLimitLow)
                                newCustomer.PrepayLimitLow = customer.PrepayLimitLow;
                            if (customer.PrepayLimitHigh < DbCustomer.DefaultLimitHigh)
                                newCustomer.PrepayLimitHigh = customer.PrepayLimitHigh;
                            // The warning balance is copied only when it is set and below
                            // DefaultLimitHigh.
                            if (customer.PrepayWarningBalance.HasValue && customer.PrepayWarningBalance.Value < DbCustomer.DefaultLimitHigh)
                                newCustomer.PrepayWarningBalance = customer.PrepayWarningBalance;
                            // The credit limit is copied only when below CreditLimitHighNullValue.
                            if (customer.CreditLimitHigh < DbCustomer.CreditLimitHighNullValue)
                                newCustomer.CreditLimitHigh = customer.CreditLimitHigh;
                            // Macro, visibility, cost center, company and language are copied from
                            // the template as they are.
                            newCustomer.MacroID = customer.MacroID;
                            // Template subsidies are applied to the new customer only when the
                            // template's repository holds any.
                            if (!customer.Subsidies.IsEmptyRepository())
                                customer.Subsidies.ApplyTo(newCustomer);
                            newCustomer.VisibilityCriteriaID = customer.VisibilityCriteriaID;
                            newCustomer.CostCenterID = customer.CostCenterID;
                            newCustomer.CompanyID = customer.CompanyID;
                            newCustomer.Language = customer.Language;
                        }

                        // if the automatic card number was already taken, then update it automatically
                        if (automaticCardNumberEntered && automaticCardNumber != DB.GetAutomaticCardNumber())
                        {
                            // If the number suggested when the form opened (say 1000) no longer
                            // matches what GetAutomaticCardNumber returns now (say 1001), the new
                            // customer takes 1001 and the operator is warned with both numbers.
                            newCustomer.CardNum = DB.GetAutomaticCardNumber();
                            this.MsgWarning(Trl.T("The automatic card number {0} was already used.\nIt will be substitute with number {1}", automaticCardNumber, newCustomer.CardNum), 60);
                        }

                        // Before create new customer
                        bool doCancel = false;
                        // A plugin can set doCancel; the customer is then neither saved nor
                        // assigned, and the form reopens with the entered data.
                        PM.BeforeCreateNewCustomer(newCustomer, customer, input, ref doCancel);
                        if (!doCancel)
                        {
                            // Insert new record
                            DB.InsertCustomer(newCustomer);
                            // Logs the insertion after the record is saved, tied to the
                            // transaction's GUID when a transaction was given.
                            LogCustomerInsert(newCustomer, transaction);
                            // With a transaction the customer is attached to it directly; without
                            // one AddCustomer looks the customer up by the new card number.
                            if (transaction != null)
                                transaction.AddCustomer(this, newCustomer, null, true);
                            else
                                AddCustomer(null, newCustomer.CardNum, true, true);
                            // Setting end leaves the loop; it is reached only after the insertion.
                            end = true;
                        }
                    }

                    // show again customer input form
                    if (!end)
                    {
                        // Copies the last input back into the form parameters so the operator does
                        // not retype it; this also restores fiscal code and VAT number, which the
                        // template never sets.
                        param.CardNumber = input.CardNum;
                        param.Description = input.Description;
                        param.CardType = input.CardType;
                        param.PrepayMode = input.PrepayMode;
                        param.PaymentID = input.PaymentID;
                        param.PricelevelID = input.PricelevelID;
                        param.Street = input.Street;
                        param.City = input.City;
                        param.ZIP = input.ZIP;
                        param.State = input.State;
                        param.Country = input.Country;
                        param.FiscalCode = input.FiscalCode;
                        param.VatNumber = input.VatNumber;
                        param.Title = input.Title;
                        param.C_o = input.C_o;
                        param.Phone = input.Phone;
                        param.Fax = input.Fax;
                        param.Email = input.Email;
                        param.Anniversary = input.Anniversary;
                    }
                }
                else
                    end = true;
            } while (!end);
        }

        /// <summary>
        /// Writes an activity log entry with the insert-customer function key and the card number
        /// in Notes2; the transaction GUID is passed only when a transaction exists, otherwise
        /// null.
        /// </summary>
        private void LogCustomerInsert(DbCustomer customer, Transaction transaction)
        {
            DbActivityLog log = new DbActivityLog(DB.Till.ID, CurrentOperator);
            log.SetDataFunctionKey(KeyData.FuncInsertCustomer);
            log.Notes1 = Trl.T("Customer card");
            log.Notes2 = customer.CardNum;

            DB.InsertActivityLog(transaction != null ? transaction.GUID : null, log);
        }

        /// <summary>
        /// Adds a "None" entry with ID 0 first so a customer can have no price level, then only
        /// price levels marked global, each labelled as code and description.
        /// </summary>
        private void AddPriceLevels(CustomerInputParameters param)
        {
            // Pricelevels
            param.AddPricelevelItem(Trl.T("None"), 0);
            foreach (DbPricelevel pricelevel in DB.Pricelevels)
                if (pricelevel.GlobalPricelevel)
                    param.AddPricelevelItem(string.Format("{0} {1}", pricelevel.Code, pricelevel.Description), pricelevel.ID);
        }

        private void AddPayments(CustomerInputParameters param)
        {
            // Payments
            DbPayment[] payments = DB.GetPayments(DbPayment.PaymentType.Debitor);
            // Only payments of type Debitor are offered, each labelled as code and description.
            foreach (DbPayment payment in payments)
                param.AddPaymentItem(string.Format("{0} {1}", payment.Code, payment.Description), payment.ID);
        }

        #endregion

        #region Barcode

        /// <summary>
        /// Process barcode assign operation
        /// </summary>
        private void ProcessAssignBarcode(Transaction transaction)
        {
            // barcode stays null unless the keypad is closed by a BarcodeInfo object; in every
            // other case it is built from text further down.
            BarcodeInfo barcode = null;
            // The function needs the central database and stops with an error when the till is
            // offline.
            if (!this.DBM.Online)
            {
                MsgError(Trl.T("This function is not available when the till is offline"));
                return;
            }

            // A non-empty key buffer is used as the barcode text; only an empty buffer opens the
            // keypad.
            string barcodeStr = transaction.GetKeyBuffer(this);
            if (barcodeStr.Equals(string.Empty))
            {
                KeypadParameters param = new KeypadParameters(Trl.T("Enter barcode"), 20);
                // Lets a BarcodeInfo object close the keypad; such an object is used directly
                // instead of the typed text.
                param.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));
                KeypadResult barcodeInput;
                // Cancelling the keypad ends the operation.
                if (!NumericKeypad(param, out barcodeInput))
                    return;
                if (barcodeInput.ObjectValue is BarcodeInfo)
                    barcode = (BarcodeInfo)barcodeInput.ObjectValue;
                else
                    barcodeStr = barcodeInput.StringValue;
            }

            // Text from the buffer or keypad is wrapped in a BarcodeInfo flagged as manual input.
            if (barcode == null)
                barcode = new BarcodeInfo(barcodeStr) { ManualInput = true };

            bool isMenu;
            string objectCode = null;

            // The query looks in both article and menu barcodes, comparing UPPER values against
            // the upper-cased GTIN so case does not matter; the menu code is cast to VARCHAR so
            // both halves of the UNION return matching columns.
            if (this.DBM.Online)
            {
                // Check if barcode is already assigned
                // Type: 1-article | 2-menu
                string sql = string.Format(
                    "SELECT 1 AssociationType, a.code " +
                    "FROM barcodes b " +
                    "INNER JOIN articles a ON b.article_id = a.id " +
                    "WHERE UPPER(b.barcode) = {0} " +
                    "UNION " +
                    "SELECT 2 AssociationType, CAST(m.code AS VARCHAR(20)) code " +
                    "FROM menu_barcodes mb " +
                    "INNER JOIN menus m ON mb.menu_id = m.id " +
                    "WHERE UPPER(mb.barcode) = {0} ",
                    SqlHelper.Quote(barcode.GTIN.ToUpper()));
                // Only the first row is read: its code names the existing owner, and
                // AssociationType 2 marks it as a menu.
                DataTable blackList = this.DB.CentralDbSelectDataTable(sql);
                if (blackList.Rows.Count > 0)
                {
                    objectCode = SafeConvert.ToString(blackList.Rows[0]["code"]);
                    isMenu = SafeConvert.ToInt32(blackList.Rows[0]["AssociationType"]) == 2;
                }
                else
                    isMenu = false;
            }
            else
                objectCode = this.DB.GetArticleMenuCodeByBarcode(barcode, out isMenu);

            // A barcode already linked to an article or menu is refused with a message naming that
            // object, and nothing is saved.
            if (!string.IsNullOrEmpty(objectCode))
            {
                if (isMenu)
                    this.MsgError(Trl.T("Barcode {0} is already associated\nto menu {1}", barcode.Barcode, objectCode));
                else
                    this.MsgError(Trl.T("Barcode {0} is already associated\nto article {1}", barcode.Barcode, objectCode));
                return;
            }

            // Search article by description
            objectCode = this.SearchArticleByDescription(Trl.T("Article description or code"));
            // A null result from the description search means the operator cancelled.
            if (objectCode == null)
                return;

            // The article is selected using the transaction's price level ID, or null when the
            // transaction has no price level.
            DbArticle article = this.SelectArticleByCode(objectCode, transaction.Pricelevel?.ID, true);
            if (article != null)
            {
                // The barcode record is saved twice: first through InsertComplexRecord carrying an
                // ARTICLE_ID custom field, then through InsertRecord.
                DbBarcode newBarcode = new DbBarcode();
                newBarcode.SetTableName("barcodes");
                newBarcode["ARTICLE_ID"] = article.ID;
                newBarcode.Barcode = barcode.Barcode;
                DbComplexRecord complexRecord = new DbComplexRecord();
                complexRecord.Records.Add(newBarcode);
                this.DB.InsertComplexRecord(complexRecord);
                
                // ARTICLE_ID is removed and ArticleCode set before the second insert, so that
                // insert carries the article code instead of the ID.
                newBarcode.DeleteCustomField("ARTICLE_ID");
                newBarcode.ArticleCode = objectCode;
                this.DB.InsertRecord(newBarcode, false, true);
                
                // The saved barcode is passed to SendBarcodeAssociation after both inserts
                // succeed.
                MSP.SendBarcodeAssociation(newBarcode);

                MsgInfo(Trl.T("Barcode {0} has been associated\nto article '{1} {2}'", newBarcode.Barcode, article.Code, article.Description));
            }
        }

#endregion

        #region Transactions

        /// <summary>
        /// After a credit note transaction has been payed, this function
        /// produce the printout for this credit note
        /// </summary>
        /// <param name="transaction"></param>
        internal string EmitCreditNote(Transaction transaction)
        {
            if(transaction != null)
            {
                // A credit note is printed with the Invoice document type; GetPrintDocType derives
                // the type recorded for this transaction from it.
                PrintDocType printDocTypeCreditNote = PrintDocType.Invoice;

                // Records one print operation for the transaction before the printout is built.
                transaction.AccountPrintOperation(
                    this, 
                    TemplateHelper.PrintDocTypeHelper.GetPrintDocType(printDocTypeCreditNote, transaction),
                    1
                );

                // SignatureTransNum is set before PreparePrintJob so the serialized printout
                // includes it.
                transaction.SignatureTransNum = transaction.TransNum;
                transaction.PrintJob = this.PreparePrintJob(transaction, ReprintTransDocType.Invoice);
                // Checks that the transaction is a storno; the template lookup below also chooses
                // its template from IsStornoTransaction.
                Trace.Assert(transaction.IsStornoTransaction, "Cannot emit credit note on transaction which is not a starling");
                // The rendered image is kept in SignatureDataInvoice.PrintImage, which is also
                // what this method returns.
                transaction.SignatureDataInvoice.PrintImage = TemplateHelper.ProcessPrint(
                    transaction.PrintJob,
                    "",    
                    this.TemplateHelper.GetTemplate(
                        printDocTypeCreditNote, transaction.IsStornoTransaction
                    ),
                    false,
                    printDocTypeCreditNote
                );
            }
	        // Returns null for a null transaction or when SignatureDataInvoice is null.
	        return transaction?.SignatureDataInvoice?.PrintImage;
        }

        /// <summary>
        /// Journalize print bill or deleted sales (this is print job without paragraph tags)
        /// </summary>
        /// <param name="printJobToJournal">print job</param>
        /// <param name="transNum">transaction number</param>
        /// <param name="isDeleted">true == deleted</param>
        internal void JournalPrintJob(string printJobToJournal, int transNum, bool isDeleted)
        {
            // isDeleted selects both the journal title and the timed message; with false and
            // transNum 42 the message reads "Transaction 42 resumed".
            string deleteOrResumeTranslation = isDeleted ? Trl.TS("Deleted transaction") : Trl.TS("Resumed transaction");
            string deleteOrResumeMessage = isDeleted ? Trl.TS("Transaction {0} deleted", transNum) : Trl.TS("Transaction {0} resumed", transNum);
            // The print job XML is journaled first under the title, then the operator line if an
            // operator is logged in, then the timed message.
            this.XmlTransactionToJournal(printJobToJournal, deleteOrResumeTranslation);

            if (this.CurrentOperator != null)
                this.JM.JournalTime(this, Trl.TS("Current operator: {0} {1}", this.CurrentOperator.Code, this.CurrentOperator.Description));

            this.JM.JournalTime(this, deleteOrResumeMessage);
        }
        /// <summary>
        /// Check if a delete scenario is printInFiscal or journalOnly
        /// </summary>
        /// <param name="deleteType"></param>
        /// <param name="deleteFiscalManagement"></param>
        /// <returns></returns>
        internal bool IsPrintFiscaleScenario(TransactionResumeData.DeleteTypes deleteType, DeleteOperationsFiscalManagement deleteFiscalManagement)
        {
            bool printIsFiscal = false;
            // Fiscal printing needs all four conditions: the PrintFiscally setting, a fiscal
            // printer, a fiscal bill template ID other than 0, and a storno delete type that will
            // not be resumed.
            if (deleteFiscalManagement.PrintFiscally && this.IsFiscalPrinterPresent() && this.DB.Till.FiscalBillTemplateID != 0 && deleteType.IsStornoNotToBeResumed())
            {
                // Training mode always gives false, even when every other condition holds.
                if (!this.Training)
                    printIsFiscal = true;
            }
            return printIsFiscal;
        }

        /// <summary>
        /// retrieve the right xslt document (fiscal - or not )
        /// </summary>
        /// <param name="printFiscal">set to true if you want to print fiscal</param>
        /// <returns></returns>
        internal string GetXSLTDocument(bool printFiscal)
        {
            string xsltFile;
            // Each branch uses the till's template ID and falls back to the named default file.
            if (printFiscal)
                xsltFile = this.DB.GetTemplateByIDOrFile(this.DB.Till.FiscalBillTemplateID, "FiscalBillTemplate.xslt"); // Fiscal printer scenario
            else
                xsltFile = this.DB.GetTemplateByIDOrFile(this.DB.Till.BillTemplateID, "BillTemplate.xslt");
            return xsltFile;
        }

        /// <summary>
        /// Transform transaction to printing
        /// </summary>
        /// <param name="docType">Print job type</param>
        /// <param name="transaction">transaction</param>
        /// <returns></returns>
        internal string PreparePrintJob(Transaction transaction, ReprintTransDocType? docType = null)
        {
            Trace.Log("Preparing printout XML");
            Transaction joinedTrans;
            XmlStringWriter writer = new XmlStringWriter();
            // A joined copy from JoinForPrint is printed only when the till has PrintJoined set
            // and AddTaxes is false for the system country and the transaction's price level;
            // otherwise the transaction is printed as it is.
            if (DB.Till.PrintJoined && !DbSystemParameters.AddTaxes(DB.SystemParameters.Country, transaction.Pricelevel))
                joinedTrans = this.JoinForPrint(transaction);
            else                
                joinedTrans = transaction;
           
            // docType is passed as the reprint type; null means a normal print.
            joinedTrans.SerializeToPrinter(this, writer, new Transaction.SerializeToPrinterParameters(reprintTransDocType: docType));                            
                           
            String printJob = writer.ToString();
            // Plugins may rewrite the XML by ref before it is traced and returned.
            PM.AfterSerializeTransactionToPrinter(ref printJob);
            Trace.Trc(printJob);

            return printJob;
        }
        
        /// <summary>
        /// Builds a query over serialized transaction data, leaving out rows with a delete operator
        /// and adding filters only for the arguments that are set, then passes it to the SQL
        /// overload.
        /// </summary>
        private Transaction FindTransactionOnCentralDB(int transNum, DateTime solarDate, DateTime transBookkeepingDate, string shopCode, int tillID, bool getStornoTransactions, bool returnLastIfNonInteractive = false)
        {
            // Build sql where condition
            string sqlWhere = "SELECT tsd.compressed_serialized_data FROM transactions t INNER JOIN shops s ON t.shop_id = s.id INNER JOIN trans_serialized_data tsd ON t.id = tsd.transaction_id WHERE t.delete_operator_id IS NULL ";

            //Filter for split numbers only if online and central DB has the necessary column
            if (this.DBM.Online && this.DB.CentralDbFieldExists("transactions", "split_num"))
                sqlWhere += "AND t.split_num IS NULL ";
            // Asserts that the caller did not give both a bookkeeping date and a solar date.
            DateTimeExtensions.AssertSearchBookkeepingOrSolarUsage(transBookkeepingDate, solarDate);//if both dates are specified something is wrong when calling the method
            // A solar date with a time of day (for example 10:15) matches trans_date exactly; a
            // solar date at midnight falls through to the day window.
            if (solarDate != DateTime.MinValue && solarDate != solarDate.Date)
            {
                sqlWhere += "AND t.trans_date = " + SqlHelper.TO_DATE(solarDate, false) + " ";
            }
            else if (transBookkeepingDate != DateTime.MinValue)//only a bookkeeping date period was specified
            {
                // Matches bookkeeping dates from one day before to one day after the given day, so
                // a transaction booked on day D is found when searching D-1, D or D+1.
                sqlWhere += string.Format("AND t.bookkeeping_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(transBookkeepingDate.Date.AddDays(-1)), SqlHelper.TO_DATE(transBookkeepingDate.Date.AddDays(1)));
            }
            else if (solarDate != DateTime.MinValue)//only a solar date period was specified
            {
                sqlWhere += string.Format("AND t.bookkeeping_date BETWEEN {0} AND {1} ", SqlHelper.TO_DATE(solarDate.Date.AddDays(-1)), SqlHelper.TO_DATE(solarDate.Date.AddDays(1)));
            }

            // A number of 0 or less, an empty shop code, or a till ID of 0 or less adds no filter,
            // so it matches any value.
            if (transNum > 0)
                sqlWhere += string.Format("AND t.trans_num = {0} ", transNum);
            if (!string.IsNullOrEmpty(shopCode))
                sqlWhere += string.Format("AND s.code = {0} ", SqlHelper.Quote(shopCode));
            if (tillID > 0)
                sqlWhere += string.Format("AND t.till_id = {0} ", tillID);
            // Newest first, so candidateTrans[0] is the latest match when
            // returnLastIfNonInteractive picks it.
            sqlWhere += string.Format(" ORDER BY t.trans_date DESC, t.trans_num DESC ");

            return this.FindTransactionOnCentralDB(sqlWhere, solarDate, getStornoTransactions, returnLastIfNonInteractive);
        }

        /// <summary>
        /// Looks up a single row by transaction ID without joins; passing DateTime.MinValue turns
        /// off the date-based choice among candidates.
        /// </summary>
        public Transaction FindTransactionOnCentralDBFromTransId(int transId)//Better performances
        {   // Build sql where condition
            string sqlWhere = string.Format(
                "SELECT compressed_serialized_data FROM trans_serialized_data WHERE transaction_id = {0}",
                transId
            );

            return this.FindTransactionOnCentralDB(sqlWhere, DateTime.MinValue);
        }
        /// <summary>
        /// Runs the query, unpacks each row into a Transaction, and returns none, the only
        /// candidate, a date match, or the operator's choice from a list.
        /// </summary>
        private Transaction FindTransactionOnCentralDB(string sql, DateTime solarDate, bool getStornoTransactions = true, bool returnLastIfNonInteractive = false)
        {
            Transaction trans = null;

            // Find on selected sqldata
            DataTable dt = this.DB.CentralDbSelectDataTable(sql);

            // The compressed_serialized_data column holds GZip bytes; each row is unzipped to an
            // XML string and deserialized.
            Serializator serializator = new Serializator();
            // for each transaction serialize it into XML
            List<Transaction> candidateTrans = new List<Transaction>();
            foreach (DataRow row in dt.Rows)
            {
                String x = CompressionHelper.GZipArrayToString((byte[])row["compressed_serialized_data"]);

                Transaction t = serializator.DeserializeFromString<Transaction>(x);

                // Rows that fail to deserialize are traced with their data and skipped, not added
                // as candidates.
                if (t == null)
                {
                    Trace.Trc(String.Format("WARNING: could not deserialize transaction.\nData:\n{0}", x));
                }
                else
                {
                    // AfterDeserialization runs before the storno filter, so the filter sees a
                    // fully loaded object.
                    t.AfterDeserialization(this, false); // we are performing this step because some script may require post load actions already performed on the objects
                    // With getStornoTransactions true every transaction is kept; otherwise
                    // CanAddStornoTransactionToList decides.
                    if (getStornoTransactions || LocalDB.CanAddStornoTransactionToList(this, t, getStornoTransactions))
                        candidateTrans.Add(t);
                }
            }

            // Select previous found transaction, or pass to another if this is not available
            if (candidateTrans.Count == 1 || (candidateTrans.Count > 1 && returnLastIfNonInteractive))
                trans = candidateTrans[0];
            else if (candidateTrans.Count > 1)
            {
                // Select only one
                // Try first with date
                if (solarDate != DateTime.MinValue)
                {
                    // With several candidates and a solar date, the first one whose transaction
                    // date equals it exactly is returned without showing the list.
                    foreach (Transaction candidateTran in candidateTrans)
                        if (candidateTran.GetTransDate(this) == solarDate)
                            return candidateTran;
                }

                // Create ChoiceList parameters
                ChoiceListParameters param = new ChoiceListParameters(Trl.T("Select transaction"), true, "FindTransactionOnCentralDB") { CellLines = new List<ChoiceListLine>(), ListFont = new Font("Arial", 11, FontStyle.Regular), CloseOnClick = false, Printable = true, PrintButtonIcon = ChoiceListParameters.ButtonIconTypes.Printer, ItemPrintHandler = TransactionListPrint };
                // The column widths add up to 100; with tables defined, shop and till each give up
                // 4 (half of the table's 8), so 12 + 12 + 8 still equals the original 16 + 16.
                int datePercentage = 16;
                int shopPercentage = 16;
                int tillPercentage = 16;
                int numPercentage = 8;
                int amountPercentage = 12;
                int tablePercentage = 8;
                int customerPercentage = 11;
                int operatorPercentage = 11;
                int paymentPercentage = 10;
                if (DB.TablesDefined)
                {
                    shopPercentage -= tablePercentage / 2;
                    tillPercentage -= tablePercentage / 2;
                }

                ChoiceListLine header = new ChoiceListLine(null, false);
                header.AddCell(datePercentage, Trl.T("Date"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Bottom);
                header.AddCell(shopPercentage, Trl.T("Shop"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Bottom);
                header.AddCell(tillPercentage, Trl.T("Till"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Bottom);
                header.AddCell(numPercentage, Trl.T("Num."), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Bottom);
                header.AddCell(amountPercentage, Trl.T("Amount"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Bottom);
                if (DB.TablesDefined)
                    header.AddCell(tablePercentage, Trl.T("Table"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Bottom);
                header.AddCell(customerPercentage, Trl.T("Customer"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Bottom);
                header.AddCell(operatorPercentage, Trl.T("Operator"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Bottom);
                header.AddCell(paymentPercentage, Trl.T("Payment"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Top);
                param.CellLines.Add(header);

                foreach (Transaction cur in candidateTrans)
                {
                    ChoiceListLine transactionLine = new ChoiceListLine(new LocalDB.TransactionListElement(this, cur, null), true);

                    // The number cell shows "TransNum (SignatureTransNum)" when a signature number
                    // exists, plus "/SplitNum" for splits, for example "120 (45)/2".
                    string transNumRelatedInStorno = cur.SignatureTransNum > 0 ? string.Format("{0} ({1})", cur.TransNum, cur.SignatureTransNum) : cur.TransNum.ToString();
                    if (cur.SplitNum > 0)
                        transNumRelatedInStorno = transNumRelatedInStorno + "/" + cur.SplitNum.ToString();

                    //Try to get hold of the till and shop
                    DbTill t = this.DB.GetTillByID(cur.TillID);
                    // The shop is found through the till's ShopId; a missing till or shop leaves
                    // its cell empty.
                    DbShop s = null;
                    if (t != null)
                    {
                        string w = string.Format("SELECT * FROM shops WHERE id = {0}", t.ShopId);
                        s = this.DB.SelectObject<DbShop>(w, false);
                    }

                    // The date and amount cells receive both the raw value and its localized text.
                    transactionLine.AddCell(datePercentage, cur.GetTransDate(this), cur.GetTransDate(this).ToString("G", Trl.LocalFormat), ChoiceListLineCellGrid.Right);
                    transactionLine.AddCell(shopPercentage, s != null ? string.Format("{0}-{1}", s.Code, s.Description) : "", ChoiceListLineCellGrid.Right);
                    transactionLine.AddCell(tillPercentage, t != null ? string.Format("{0}-{1}", t.Code, t.Description) : "", ChoiceListLineCellGrid.Right);
                    transactionLine.AddCell(numPercentage, transNumRelatedInStorno, ContentAlignment.TopRight , ChoiceListLineCellGrid.Right);
                    transactionLine.AddCell(amountPercentage, cur.Total, cur.Total.ToString(Trl.CurrencyFormatString, Trl.LocalFormat), ContentAlignment.TopRight , ChoiceListLineCellGrid.Right);

                    string table = string.Empty;
                    if (cur.Table != null && cur.Table.Table != null)
                        table = cur.Table.Table.Code;
                    if(DB.TablesDefined)
                        transactionLine.AddCell(tablePercentage, table, ContentAlignment.TopRight , ChoiceListLineCellGrid.Right);

                    string customer = string.Empty;
                    if (cur.Customer != null && cur.Customer.Data != null)
                        customer = string.Format("{0} - {1}", cur.Customer.Data.CardNum, cur.Customer.Data.Description);
                    transactionLine.AddCell(customerPercentage, customer, ChoiceListLineCellGrid.Right);

                    string drawer = string.Empty;
                    DbOperator op = this.DB.GetOperatorByID(cur.OperatorID);
                    if (op != null)
                        drawer = string.Format("{0} - {1}", op.Code, op.Description);
                    transactionLine.AddCell(operatorPercentage, drawer, ChoiceListLineCellGrid.Right);

                    string payment = string.Empty;
                    // The payment cell shows the single payment's description, "multi-payments"
                    // for more than one, and stays empty for none or null.
                    TransPayment[] paymentList = cur.GetPayments(this);
                    if (paymentList != null)
                    {
                        if (paymentList.Length == 1)
                            payment = paymentList[0].GetDescription(this);
                        else if (paymentList.Length > 1)
                            payment = Trl.T("multi-payments");
                    }
                    transactionLine.AddCell(paymentPercentage, payment);

                    param.CellLines.Add(transactionLine);
                }

                // The footer is one full-width cell that only draws the closing top grid line.
                ChoiceListLine footer = new ChoiceListLine(null, false);
                footer.AddCell(100, "", ChoiceListLineCellGrid.Top);
                param.CellLines.Add(footer);

                // Show interface
                object selected = this.ChoiceList(param);

                // Get result
                if (selected is LocalDB.TransactionListElement)
                    trans = ((LocalDB.TransactionListElement)selected).Transaction;
            }

            // Return transaction
            return trans;
        }

        /// <summary>
        /// Check that all splits of a transaction either directly on or on transactions with parked entries
        /// </summary>
        /// <param name="transNum">the transaction number used to search for storno</param>
        /// <param name="destinationSplitNum">the split number the user wants to reprint</param>
        /// <param name="deleteType">DeleteType that will verify the restrictions</param>
        /// <param name="interactive">true to show message to operator if storno not allowed</param>
        /// <returns>true if storno is allowed, false otherwise</returns>
        private bool CanDeleteAllTransactionSplits(int transNum, int destinationSplitNum, TransactionResumeData.DeleteTypes deleteType, bool interactive)
        {
            // Checks splits from destinationSplitNum down to 1 and stops at the first refusal;
            // with destination 3 and split 2 refused, split 1 is never checked and false is
            // returned. A destination of 0 or less skips the loop and returns true.
            bool canDelete = true;
            for (int thisSplitNum = destinationSplitNum; thisSplitNum >= 1; thisSplitNum--)
            {
                canDelete = this.IsAllowedToDeleteSplit(transNum, thisSplitNum, deleteType, interactive);
                if (canDelete == false)
                    break;
            }
            return canDelete;
        }

        #endregion
    }
}
