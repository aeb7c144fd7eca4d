/*
 * Handles point-of-sale key actions on a transaction: entering an article or menu code, changing
 * price level or unit of measure, adding payments, checking menu completeness, searching articles,
 * collecting fiscal data for certified printouts, and choosing dietary filters. Most handlers take
 * typed input from the transaction's key buffer or prompt for it with a keypad or choice list.
 * They then look the value up through DB, change the transaction, and refresh the item list and
 * displays. The AbortMacro flag is set when a search or payment precondition fails, so a running
 * macro stops. ProcessPaymentKey runs its table, menu and subsidy checks before adding the
 * payment, and calls ProcessTotalKey once the amount to pay is covered.
 */
#define CORE
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ServiceModel;
using System.Drawing;
using Autofac;
using Autofac.Extras.AggregateService;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.ResultManager;
using QUAVORIX.FrontEnd.BusinessLogic.MultiCountry;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.Devices;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Persist.Base;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization;
using QUAVORIX.SharedData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using System.ServiceProcess;
using QUAVORIX.Utilities.Win;
using static QUAVORIX.FrontEnd.UserInterface.Interfaces.ChoiceListLine;
using System.Net.Security;
using QUAVORIX.FrontEnd.BusinessLogic.Services;
using Newtonsoft.Json;
using static QUAVORIX.FrontEnd.BusinessLogic.BLogic;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// Resolves a code to an article, a menu or either, and adds the result to the transaction.
        /// A keyParameter outside 0 to 2 performs no lookup and ends in the "no article or menu"
        /// error.
        /// </summary>
        private void ProcessEnterKey(int keyParameter, Transaction transaction) //0 = ARTICLE, 1 = MENU, 2 = BOTH
        {
            // Text typed before the key press is used as the code, and the keypad is shown only
            // when the buffer is empty.
            string code = transaction.GetKeyBuffer(this);
            if (code == "")
            {
                KeypadParameters keypad = new KeypadParameters(Trl.T("Enter code"));
                // Cancelling the keypad leaves the transaction untouched.
                if (!NumericKeypad(keypad, out KeypadResult scanResult))
                    return;
                code = scanResult.StringValue;
            }

            DbMenu menu = null;
            DbArticle article = null;

            if (keyParameter == 0 || keyParameter == 2)
            {
                // A transaction without a price level passes a null price level ID to the lookup.
                article = SelectArticleByCode(code, transaction.Pricelevel?.ID, true);
            }

            if (keyParameter == 1 || keyParameter == 2)
            {
                menu = DB.GetMenuByCode(code);
            }

            // Both lookups can succeed only with keyParameter 2, so only then can a code be
            // ambiguous and need the operator to choose.
            if (article != null && menu != null)
            {
                ChoiceListParameters choLstParams = new ChoiceListParameters(Trl.T("Code {0} is ambiguous.\nPlease select an item", code), true, "ChooseArticleOrMenuByCode")
                {
                    ListFont = new Font("Arial", 11, FontStyle.Regular),
                    CellLines = new List<ChoiceListLine>(),
                    HeightPercent = 150
                };

                // The header row carries no object. The article and menu rows carry their object,
                // which ChoiceList returns and which is type-checked below.
                ChoiceListLine line = new ChoiceListLine(null, false);
                // The widths 20 and 80 split each row between the type column and the description
                // column.
                line.AddCell(20, Trl.T("Type"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Right | ChoiceListLineCellGrid.All);
                line.AddCell(80, Trl.T("Description"), ContentAlignment.TopLeft, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Right | ChoiceListLineCellGrid.All);
                choLstParams.CellLines.Add(line);

                line = new ChoiceListLine(article, true);
                line.AddCell(20, Trl.T("Article"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Right | ChoiceListLineCellGrid.All);
                line.AddCell(80, article.Description, ContentAlignment.TopLeft, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Right | ChoiceListLineCellGrid.All);
                choLstParams.CellLines.Add(line);

                line = new ChoiceListLine(menu, true);
                line.AddCell(20, Trl.T("Menu"), ContentAlignment.TopCenter, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Right | ChoiceListLineCellGrid.All);
                line.AddCell(80, menu.Description, ContentAlignment.TopLeft, ChoiceListLineCellGrid.Left | ChoiceListLineCellGrid.Top | ChoiceListLineCellGrid.Right | ChoiceListLineCellGrid.All);
                choLstParams.CellLines.Add(line);

                object sel = ChoiceList(choLstParams);
                // Cancelling the choice list adds nothing.
                if (sel == null)
                    return;
                // Any selection that is not a DbArticle is taken as the menu row.
                if (sel is DbArticle)
                    menu = null;
                else
                    article = null;
            }
            else if (article == null && menu == null)
            {
                // The error message follows the requested mode, so a mode-2 search reports that
                // neither kind exists.
                if (keyParameter == 0)
                    MsgError(Trl.T("Article {0} not found!", code));
                else if (keyParameter == 1)
                    MsgError(Trl.T("Menu {0} not found!", code));
                else
                    MsgError(Trl.T("There is no article or menu having code {0}", code));
                return;
            }

            // At this point exactly one of article and menu is non-null, because the ambiguous
            // case has cleared one of them.
            if (article != null)
                transaction.AddArticle(this, null, article, null, TransItem.EnterMode.Manually, "");
            else
                transaction.AddMenu(this, menu.ID);

            // The item list is refreshed only after a successful add. The early returns above
            // leave it as it was.
            RefreshTransactionItems();
        }


        void ProcessPricelevelKey(int pricelevelID, int dontShowWarning, Transaction transaction)
        {
            // Applies to the currently selected item. A dontShowWarning of 0 turns the warning on,
            // and any other value suppresses it. The result is handed to the ResultManager rather
            // than returned.
            var result = ChangePricelevel(transaction, transaction.GetSelected(), pricelevelID, true, dontShowWarning == 0);
            Services.ResultManager.Manage(result);
        }

        public bool SetPriceLevelRemovingNotCompliantItems(Transaction myTransaction, DbPricelevel newPricelevel)
        {
            // A null transaction yields false without delegating.
            if (myTransaction == null) { return false; }
            return myTransaction.SetPriceLevelRemovingNotCompliantItems(this, newPricelevel);
        }



        /// <summary>
        /// Works on CurrentTransaction only. Each guard returns before any payment is added, so a
        /// failed check leaves payments as they were.
        /// </summary>
        public void ProcessPaymentKey(int paymentID, int currencyID, int voucherID)
        {
            // When the till requires a table and none is set, a running macro is flagged to abort
            // and the error message gets a note saying so.
            if (DB.Till.ForceTableUsage && CurrentTransaction.Table == null)
            {
                string abortedMessage = "";
                if (MacroRunning)
                {
                    abortedMessage = Trl.T(".\nMacro aborted.");
                    AbortMacro = true;
                }
                MsgError(Trl.T("You must specify a table before chose the payment") + abortedMessage);
                return;
            }

            // Incomplete menus block the payment. This check may offer to fill them with the
            // filler article first.
            if (!CheckMenusFullySpecified(CurrentTransaction))
                return;

            if (!InTotalState)
            {
                // When promotions added articles and nothing has been paid yet (amount to pay
                // still equals the total), those articles and any unused manual activations are
                // shown before the first payment outside total state.
                if (CurrentTransaction.ArticlesAddedByPromotions && (CurrentTransaction.AmountToPay() == CurrentTransaction.Total))
                {
                    PRM.ShowPromotionAddedArticles(CurrentTransaction);
                    PRM.ShowUnusedManualActivations(CurrentTransaction);
                }
            }

            // The amount typed before the key press becomes the payment value.
            decimal paymentValue = CurrentTransaction.GetDecimalBuffer();

            // The subsidy check runs first and short-circuits. A null from AddPayment means the
            // payment was not added, so no refresh or total follows.
            if (CheckSubsidyAmounts(CurrentTransaction) && CurrentTransaction.AddPayment(this, paymentID, currencyID, voucherID, paymentValue) != null)
            {
                RefreshTransactionItems();

                decimal amountToPay = CurrentTransaction.AmountToPay();
                decimal total = CurrentTransaction.Total;

                // Closes the sale once the balance is covered in the direction of the total. With
                // a total of 20 and 25 paid, the amount to pay is -5 and the sale closes. With a
                // refund total of -10 and -10 paid out, the amount to pay is 0 and it also closes.
                if ((total >= 0 && amountToPay <= 0) || (total < 0 && amountToPay >= 0))
                    ProcessTotalKey();
            }
        }

        /// <summary>
        /// Returns true only when every menu is complete and no menu holds only filler articles.
        /// When a filler article ID is configured, an incomplete transaction can be completed on
        /// the operator's confirmation. Declining, or having no filler configured, returns false.
        /// </summary>
        public bool CheckMenusFullySpecified(Transaction transaction)
        {
            if (!transaction.GetMenuFullySpecified(this))
            {
                if (DB.SystemParameters.IncompleteMenuArticleID != 0)
                {
                    if (MsgQuestion(Trl.T("There are menus not fully specified.\nDo you want to force them to be complete?")))
                    {
                        if (!transaction.ForceMenuCompletition(this, DB.SystemParameters.IncompleteMenuArticleID))
                        {
                            MsgWarning(Trl.T("It is not possible to add the the special article menu filler\nsome menus were not fully completed by the special article menu filler."));
                            return false;
                        }
                        // Even after forced completion, a menu that now contains only fillers
                        // still blocks closing.
                        return CheckMenuFullyFillerSpecified(transaction);
                    }
                    return false;
                }
                else
                {
                    MsgWarning(Trl.T("It is not possible to close the transaction because\nnot all menus are fully specified."));
                    return false;
                }

            }

            return CheckMenuFullyFillerSpecified(transaction);
        }

        private bool CheckMenuFullyFillerSpecified(Transaction transaction)
        {
            // A true result from GetMenuFullyFillerSpecified is what blocks the transaction here,
            // so the method returns false in that case.
            if (transaction.GetMenuFullyFillerSpecified(this))
            {
                MsgWarning(Trl.T("It is not possible to close the transaction because a menu\ndoes not contain any valid article apart fillers.\nDefine at least one valid article or delete the menu!"));
                return false;
            }
            return true;
        }

        internal void ProcessResetPayments(Transaction transaction, bool voidAuthorizedPayments = true)
        {
            // Authorized payments are voided by default. Passing false removes them without
            // voiding. Every display is then updated with the new total.
            transaction.RemoveAllPayments(this, voidAuthorizedPayments);
            RefreshTransactionItems();
            UpdateDisplays(
                delegate (PosDisplay display)
                {
                    display.Total(transaction);
                }
            );
        }

        /// <summary>
        /// If an article with a unit of measure is selected, its unit is changed. If nothing is
        /// selected, the unit is stored for the next article added and shown on the displays. A
        /// selected item that is not such an article, or a missing transaction, leaves everything
        /// unchanged.
        /// </summary>
        public void ProcessUOMKey(int uomID)
        {
            if (CurrentTransaction != null)
            {
                TransItem item = CurrentTransaction.GetSelected();
                if (item != null)
                {
                    TransArticle transArt = item as TransArticle;

                    if (transArt != null && transArt.UOM != null)
                    {
                        if (transArt.Suspended)
                        {
                            if (!CheckPermission("DeleteSuspendedItem")) //evito di intervenire sulle voci sospese
                                return;

                            // The unit change still goes ahead after the warning. Only the
                            // production center is not told.
                            if (transArt.ProductionCenters.Count > 0)
                                MsgWarning(Trl.T("Warning. Changing the UOM of a suspended article will not send\nthe modification to the production center"));
                        }
                        DbUOMUnit newUom = DB.GetUOMByID(uomID);
                        // The unit is swapped only within the same unit group. For a unit from
                        // another group the article keeps its unit, but additions, refresh and
                        // subtotal below still run.
                        if (transArt.UOM.UnitGroupID == newUom.UnitGroupID)
                        {
                            transArt.UOM = newUom;
                        }

                        // Re-propagates the owner article's unit to its additions, so they follow
                        // the current unit.
                        transArt.AssignToAdditionUOMByOwner(null, transArt);
                        RefreshTransactionItems();
                        ProcessSubTotal(CurrentTransaction);
                    }
                }
                else
                {
                    CurrentTransaction.NextArticleUOM = DB.GetUOMByID(uomID);
                    // The displays are updated only when the unit ID resolved to a unit.
                    if(CurrentTransaction.NextArticleUOM != null)
                        UpdateDisplays(
                            delegate (PosDisplay display)
                            {
                                display.UnitOfMeasure(CurrentTransaction.NextArticleUOM);
                            }
                        );
                }
            }
        }


        public IResult<bool> ProcessTransCommentKey(Transaction transaction)
        {
            // Delegates input and storage of the comment to the comment manager and returns its
            // result unchanged.
            return Services.TransactionCommentManager.SetComment(Services.InputManager, transaction);
        }

        private void ProcessFindArticleKey(int showArticlePrice, int searchType)
        {
            // A null code means the search was cancelled or found nothing, and nothing is
            // processed.
            string code = SearchArticleByDescription(Trl.T("Article description or code"), showArticlePrice, searchType);

            if (code != null)
            {
                // Unlike the enter key, the lookup ignores the transaction's price level and
                // passes false as its last argument.
                DbArticle article = SelectArticleByCode(code, null, false);
                // The found article is replayed as a KeyData through ProcessKey, so it follows the
                // same path as a key bound to that article. A missing article gives a null code
                // and ID 0.
                KeyData singleArticleKey = new KeyData(2);
                singleArticleKey.ArticleCode = article?.Code;
                singleArticleKey.FunctionParameter = article?.ID ?? 0;

                ProcessKey(singleArticleKey);
            }
        }

        internal bool CheckPaymentPrintOut(Transaction transaction)
        {
            DbPayment.PrintoutType printo = GetCurrentPrintout(transaction);
            bool ret = true;
            // Only the itcert printout requires fiscal data. Every other printout type passes.
            if (printo == DbPayment.PrintoutType.itcert)
            {
                ret = ManageMandatoryFiscalInfo(transaction);
            }
            return ret;
        }

        /// <summary>
        /// Returns true at once if fiscal data is already attached. Otherwise it gets a customer
        /// from the transaction, or from an interactive fiscal-code search. It fills and confirms
        /// the fiscal parameters, copies them back into the customer, and attaches a
        /// TransCustomerFiscalData item. Non-interactive calls with no customer fail without
        /// prompting.
        /// </summary>
        public bool ManageMandatoryFiscalInfo(Transaction transaction, bool interactive = true)
        {
            bool ret = true;
            // Decides whether a newly found customer can be attached through AddCustomer, which is
            // used only for the current transaction.
            bool currentTrans = transaction == CurrentTransaction;
            if (transaction.GetFirstItemOf<TransCustomerFiscalData>() != null)
                return true;

            DbCustomer cust = null;
            if (transaction.Customer != null)
                cust = MC.UpdateCustomerFiscalData(this, transaction);
            else if (!interactive || !SearchCustomerByFiscalInfo(Trl.T("Fiscal code or VAT number"), out cust))
                ret = false;

            if (ret)
            {
                CustomerFiscalInfoParameters custPar = new CustomerFiscalInfoParameters(cust, cust != null ? DB.GetCompanyByID(cust.CompanyID) : null, CurrentTransaction);
                custPar.OnlyInvoiceInformations = true;
                // Non-interactive calls accept the parameters as built and skip the dialog.
                if (!interactive || CustFiscInfoCallback(custPar))
                {
                    if(cust != null)
                    {
                        // The order of the assignments sets which name wins. Legal name overrides
                        // legal denomination, and a person's name from the fiscal-code branch
                        // overrides both. For example, with VAT number, legal name "X", fiscal
                        // code, name "A" and surname "B", the description becomes "A B".
                        if(!String.IsNullOrEmpty(custPar.FiscalVatNumber))
                        {
                            cust.VatNumber = custPar.FiscalVatNumber;
                            if (!String.IsNullOrEmpty(custPar.LegalDenomination))
                                cust.Description = custPar.LegalDenomination;
                            if (!String.IsNullOrEmpty(custPar.LegalName))
                                cust.Description = custPar.LegalName;
                        }
                        if (!String.IsNullOrEmpty(custPar.FiscalCode))
                        {
                            cust.FiscalCode = custPar.FiscalCode;
                            if (!String.IsNullOrEmpty(custPar.Name) && !String.IsNullOrEmpty(custPar.Surname))
                                cust.Description = $"{custPar.Name} {custPar.Surname}";
                            else if (!String.IsNullOrEmpty(custPar.Name))
                                cust.Description = custPar.Name;
                            else if (!String.IsNullOrEmpty(custPar.Surname))
                                cust.Description = custPar.Surname;
                        }
                        if(!String.IsNullOrEmpty(custPar.TaxResidenceCity))
                            cust.City = custPar.TaxResidenceCity;
                        if (!String.IsNullOrEmpty(custPar.TaxResidenceStreet))
                            cust.Street = custPar.TaxResidenceStreet;
                        if (!String.IsNullOrEmpty(custPar.TaxResidenceDistrict))
                            cust.State = custPar.TaxResidenceDistrict;
                        if (!String.IsNullOrEmpty(custPar.TaxResidenceCountry))
                            cust.Country = custPar.TaxResidenceCountry;
                        // Wildcard customers get the new fields in memory only and are not written
                        // to the database.
                        if(!cust.IsWildcard)
                            DB.UpdateCustomer(cust);
                        // A customer found by search is attached only when the transaction is the
                        // current one and has no customer. Other transactions get only the fiscal
                        // data item.
                        if(transaction.Customer == null)
                        {
                            if(currentTrans)
                            {
                                AddCustomer(null, cust.CardNum, true);
                            }
                        }
                        
                    }
                    // Adding this item makes later calls return true immediately at the top of the
                    // method.
                    transaction.AddItem(this, new TransCustomerFiscalData(custPar));


                }
                else
                    ret = false;
            }
            else if (interactive)
            {
                // -1 marks an option that was not offered. The dialog result also defaults to -1,
                // so the new customer option is taken only when it was shown.
                int onlyFiscalInfoOption = -1;
                int newCustomerOption = -1;
                bool showNewCustomerOption = MC.ShowNewCustomerOptionOnFiscalInfo;


                // The buttons are "Only fiscal informations", the optional "New customer" and
                // "Cancel". Each option keeps the index returned by Add, which is compared with
                // the dialog result below.
                MessageBoxParameters msgBoxPar = new MessageBoxParameters(showNewCustomerOption ? Trl.T("No customer found. Do you want to insert a new customer or only the fiscal informations?") : Trl.T("No customer found. Do you want to insert the fiscal informations?"), MessageBoxParameters.Icons.Question);
                msgBoxPar.ButtonsText.Clear();
                onlyFiscalInfoOption = msgBoxPar.ButtonsText.Add(Trl.T("Only fiscal informations"));
                if (showNewCustomerOption)
                {
                    newCustomerOption = msgBoxPar.ButtonsText.Add(Trl.T("New customer"));
                }
                msgBoxPar.ButtonsText.Add(Trl.T("Cancel"));

                // A result that cannot be converted becomes -1. Neither that nor the Cancel index
                // matches an offered option, so ret stays false.
                int ret_dlg = SafeConvert.ToInt32(MessageBox(msgBoxPar),-1);

                if(ret_dlg==onlyFiscalInfoOption)
                {
                    CustomerFiscalInfoParameters custPar = new CustomerFiscalInfoParameters(null, null, CurrentTransaction);
                    custPar.OnlyInvoiceInformations = true;
                    // Declining the fiscal dialog leaves ret false and adds nothing.
                    if (CustFiscInfoCallback(custPar))
                    {
                        transaction.AddItem(this, new TransCustomerFiscalData(custPar));
                        ret = true;
                    }
                }                
                else if (showNewCustomerOption && ret_dlg == newCustomerOption)
                {
                    // Whether a customer was created is judged afterwards by whether the
                    // transaction now has one. If it has none, ret stays false.
                    InsertCustomer(0, transaction, transaction.Customer != null, CustomerInputResult.CardTypes.Identification);
                    if(transaction.Customer != null)
                    {
                        DbCustomer c = transaction.Customer.Data;
                        CustomerFiscalInfoParameters custPar = new CustomerFiscalInfoParameters(c, c != null ? DB.GetCompanyByID(c.CompanyID) : null, transaction);
                        if (transaction.Customer == null && c != null)
                        {
                            if (currentTrans)
                            {
                                AddCustomer(null, c.CardNum, true);
                            }
                            else
                            {
                                transaction.AddCustomer(this, c, null, true);
                            }
                        }
                        transaction.AddItem(this, new TransCustomerFiscalData(custPar));
                        ret = true;
                    }
                }
            }
            else
                ret = false;

            // Totals are recalculated whenever fiscal data is present, including when it was just
            // attached.
            if (transaction.GetFirstItemOf<TransCustomerFiscalData>() != null)
                transaction.CalculateTransTotal(this);
            
            return ret;
        }

        public bool SearchCustomerByFiscalInfo(string message, out DbCustomer customer)
        {
            // The UI event returns the found customer or null. A null result sets AbortMacro so a
            // running macro stops, and a found customer clears it.
            customer = (DbCustomer)CoordinEvent(BLogicEvents.SearchCustomerByFiscalInfo, message, null);

            AbortMacro = customer == null;

            return customer != null;
        }

        public string SearchArticleByDescription(string message)
        {
            // Uses 0 for both the price display and the search type.
            return SearchArticleByDescription(message, 0, 0);
        }

        /// <summary>
        /// Repeats the alphanumeric prompt until a barcode is scanned, the keypad is cancelled, or
        /// the choice list reports through its out flag that no retry is needed. The typed text is
        /// kept as the default for the next prompt.
        /// </summary>
        public string SearchArticleByDescription(string message, int showArticlePrice, int searchType)
        {
            string ret = null;
            KeypadParameters kpPar = new KeypadParameters(message, 40);
            // Lets a barcode scan close the keypad and come back as a BarcodeInfo object instead
            // of typed text.
            kpPar.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));

            bool loop = true;
            while (loop)
            {
                if (AlphaKeypad(kpPar, out KeypadResult lbRes))
                {
                    if (lbRes.ObjectValue is BarcodeInfo barcodeInfo)
                    {
                        // A scanned barcode is resolved directly to an article or menu code
                        // without a choice list, and the second lookup result is discarded.
                        ret = DB.GetArticleMenuCodeByBarcode(barcodeInfo, out _);
                        loop = false;
                    }
                    else
                    {
                        ret = ShowArticleChoiceListAndGetArticleCode(lbRes.StringValue, searchType, showArticlePrice, out loop);
                        kpPar.DefaultValue = lbRes.StringValue;
                    }

                }
                else
                    loop = false;
            }

            // AbortMacro ends up true only when no code was obtained.
            AbortMacro = ret == null;
            return ret;
        }

        [Obsolete]
        public string ShowArticleChoiceListAndGetArticleCode(string description, int searchType, int showArticlePrice)
        {
            // Discards the retry flag, so a caller cannot tell whether the search should be
            // repeated.
            return ShowArticleChoiceListAndGetArticleCode(description, searchType, showArticlePrice, out _);
        }


        /// <summary>
        /// Replaces the custom attribute list of every article and menu item's data with a new
        /// empty list, passing true to GetItems for both kinds.
        /// </summary>
        private void RemoveCustomAttributes(Transaction transaction)
        {
            foreach (var TransAttItem in transaction.GetItems(TransItem.ItemTypes.TransArticle, true))
            {
                ((TransArticle)TransAttItem).Data.CustomAttributes = new List<DbCustomAttribute>();
            }
            foreach (var TransAttMenu in transaction.GetItems(TransItem.ItemTypes.TransMenu, true))
            {
                ((TransMenu)TransAttMenu).Data.CustomAttributes = new List<DbCustomAttribute>();
            }
        }

        /// <summary>
        /// Lets the operator choose which dietary attributes filter the transaction. Barcode and
        /// card readers are disabled while the dialog is open. The choice replaces the filters,
        /// cancelling clears them, and the transaction is then cleaned against the filters.
        /// Exceptions are logged and swallowed, and the readers are re-enabled in every case.
        /// </summary>
        private void ProcessActivateDietaryFilters(Transaction transaction)
        {
            if (transaction == null)
                return;

            try
            {
                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);
                CoordinEvent(BLogicEvents.DisableCardReaders);

                ChoiceListParameters choiceListParameters = new ChoiceListParameters(Trl.T("Choose the filters to apply")
                                                                    , false, "ProcessActivateDietaryFilters")
                {
                    HeightPercent = 190,
                    MultiSelect = true,
                    SelectAllEnabled = true
                };

                // Selects the attributes whose category is a dietary allergens category in system
                // parameters. Names and category descriptions fall back from the current language
                // to the system language to the base text. The language IDs are inserted into the
                // SQL text.
                var dietarySql = $@"SELECT DISTINCT (ca.id), cac.id category_id, cac.code category_code, ca.attribute_type, COALESCE(lcal.description, lcam.description, ca.attribute_name) AS attribute_name, COALESCE(lal.description, lel.description, cac.description) AS category_desc FROM custom_attributes ca INNER JOIN custom_attr_categories cac ON(cac.id = ca.category_id) LEFT JOIN lan_custom_attr_categories lal ON (lal.field_name = 'DESCRIPTION' AND lal.language_id = {Trl.CurrentLanguageID} AND lal.parent_id = cac.id) LEFT JOIN lan_custom_attr_categories lel ON (lel.field_name = 'DESCRIPTION' AND lel.language_id = {Trl.SystemLanguageID} AND lel.parent_id = cac.id) LEFT JOIN lan_custom_attributes lcal ON (lcal.field_name = 'ATTRIBUTE_NAME' AND lcal.language_id = {Trl.CurrentLanguageID} AND lcal.parent_id = ca.id) LEFT JOIN lan_custom_attributes lcam ON (lcam.field_name = 'ATTRIBUTE_NAME' AND lcam.language_id = {Trl.SystemLanguageID} AND lcam.parent_id = ca.id) WHERE (EXISTS(SELECT * FROM system_parameters WHERE dietary_allergens_id = cac.id)) ORDER BY ca.id ASC";
                var dietaryDataTable = DB.ExecuteDataTable(dietarySql);
                var dietaryAttributes = (LocalDBClassBase.ConvertDataTable<DbCustomAttribute>(dietaryDataTable)).ToList();
                // Keyed by attribute ID. Each value pairs the attribute with a flag that starts
                // false for attributes from the database.
                Dictionary<int, KeyValuePair<DbCustomAttribute, bool>> filtersToShow = new Dictionary<int, KeyValuePair<DbCustomAttribute, bool>>();

                foreach(var dietaryAttribute in dietaryAttributes)
                {
                    KeyValuePair<DbCustomAttribute, bool> attribute = new KeyValuePair<DbCustomAttribute, bool>(dietaryAttribute, false);
                    filtersToShow.Add(dietaryAttribute.ID, attribute);
                }

                if (transaction.DietaryAttributesToFilter.Count > 0)
                {
                    // Filters already on the transaction replace the database entries with the
                    // same ID and keep their stored flag.
                    foreach (var attr in transaction.DietaryAttributesToFilter.Values)
                    {
                        filtersToShow[attr.Key.ID] = attr;
                    }
                }
                foreach (KeyValuePair<DbCustomAttribute, bool> configAttribute in filtersToShow.Values)
                {
                    DbCustomAttribute filterAttribute = configAttribute.Key;
                    bool filterValue = configAttribute.Value;

                    // The third argument to AddItem is the inverse of the stored flag, but it is
                    // forced to true when a customer is set and the permission check fails. The
                    // fourth argument preselects attributes already filtered.
                    bool canDeactivateAllergens = !filterValue;
                    //caso in cui il cliente è valorizzato e non ha il permesso di disattivare i filtri dei suoi allergeni
                    if (transaction.Customer != null && !CheckPermission("PermPreventCustomerDietaryFilters", true))
                    {
                        canDeactivateAllergens = true;
                    }

                    choiceListParameters.AddItem(filterAttribute.Name, filterAttribute.ID, canDeactivateAllergens, transaction.DietaryAttributesToFilter.ContainsKey(filterAttribute.ID));
                }
                Trace.Trc("Open dietary filters choice list");
                object sel = ChoiceList(choiceListParameters);
                Dictionary<int, KeyValuePair<DbCustomAttribute, bool>> transactionDietaryAttributes = new Dictionary<int, KeyValuePair<DbCustomAttribute, bool>>();
                // Only an object[] result is applied. An empty selection leaves the filters
                // unchanged, and a null result clears them below.
                if (sel != null && sel is object[])
                {
                    object[] selectedIDs = sel as object[];

                    if (selectedIDs != null && selectedIDs.Length > 0)
                    {
                        // Each selected value is cast to int and matched by ID against the shown
                        // attributes. Their existing pairs, including the stored flag, are copied
                        // into the new filter set.
                        foreach (int selectedId in selectedIDs)
                        {
                            foreach (var filterConfig in filtersToShow.Values)
                            {
                                DbCustomAttribute filter = filterConfig.Key;
                                if (selectedId == filter.ID)
                                {
                                    transactionDietaryAttributes.Add(filter.ID, filterConfig);
                                }
                            }
                        }

                        //caso in cui il cliente è valorizzato e non ha il permesso di disattivare i filtri dei suoi allergeni
                        if (transaction.Customer != null && !CheckPermission("PermPreventCustomerDietaryFilters", true))
                        {
                            // Collects the customer's dietary attributes left out of the
                            // selection. If any are missing, the operator must confirm before they
                            // are dropped.
                            bool isSelectedFilterLessThanFiltersSet = false;
                            string dietariesList = Trl.T("The Customer is allergic to these ingredients :\n");

                            foreach (DbCustomAttribute customerAttribute in transaction.Customer.Data.DietaryAttributes)
                            {
                                if (!transactionDietaryAttributes.ContainsKey(customerAttribute.ID))
                                {
                                    isSelectedFilterLessThanFiltersSet = true;
                                    dietariesList += $"\n{customerAttribute.Name}";
                                }

                            }
                            if (isSelectedFilterLessThanFiltersSet)
                            {
                                dietariesList += $"\n\n{Trl.T("Are you sure you want to disable the filters that prevent the sale?")}";
                                // Declining returns before the filters are replaced or the
                                // transaction is cleaned. The finally block still re-enables the
                                // readers.
                                if (!MsgQuestion(dietariesList, int.MaxValue))
                                    return;
                                
                                // Records the confirmed change in the activity log under the
                                // customer's code and description, tied to the transaction GUID.
                                DbActivityLog activityLog = new DbActivityLog(DB.Till.ID, CurrentOperator);
                                activityLog.ActivityType = DbActivityLog.ActivityTypes.GeneralException;
                                activityLog.Notes1 = $"The operator changed the allergens to customer {transaction.Customer.Data.Code + "-" + transaction.Customer.Data.Description}";
                                DB.InsertActivityLog(transaction != null ? transaction.GUID : null, activityLog);
                            }
                        }

                        transaction.DietaryFiltersSetManually = true;
                        // The selection replaces the previous filter set as a whole, and the
                        // manual flag marks it as operator-chosen.
                        transaction.DietaryAttributesToFilter = transactionDietaryAttributes;
                    }
                }
                if(sel == null)
                {
                    // Cancelling the dialog turns all dietary filters off and clears the manual
                    // flag.
                    transaction.DietaryFiltersSetManually = false;
                    transaction.DietaryAttributesToFilter.Clear();
                }

                // Runs on both the applied and the cleared path, then asks the UI to redraw.
                transaction.CleanTransactionInBaseOfDietary(this);
                CoordinEvent(BLogicEvents.InvalidateWindows);
            }
            catch (Exception ex)
            {
                // Errors from the query, dialog or cleanup are only logged, so the caller sees no
                // failure.
                Trace.LogException(ex);
            }
            finally
            {
                // Runs even after the early return or an exception, so the readers never stay
                // disabled.
                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
                CoordinEvent(BLogicEvents.EnableCardReaders);
            }
        }
    }
}
