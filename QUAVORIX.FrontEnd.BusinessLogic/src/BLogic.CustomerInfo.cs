/*
 * Handles the point-of-sale screens for customer lookup, customer details, item dietary
 * information and the tax exemption toggle. Key handlers ask for input on a keypad, by card swipe
 * or through a description search. They resolve the input to a DbCustomer, DbArticle or DbMenu
 * through DB. The result goes to builders that fill ChoiceListParameters and show them with
 * ChoiceList. Customer search writes the shared AbortMacro flag on every exit, and each modal
 * input turns the barcode reader off and back on inside try/finally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Security.Cryptography;

using QUAVORIX.Compression;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Configuration;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Messaging;
using QUAVORIX.Persist.Base;
using QUAVORIX.Promotion;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Translation;
using QUAVORIX.SharedLogic;
using Trace = QUAVORIX.Core.Debug.Trace;


namespace QUAVORIX.FrontEnd.BusinessLogic
{
    #region BLogic

    public partial class BLogic : MarshalByRefObject, IDisposable, IArticleLogic, IBarcodeLogic, ITransactionLogic, IVersionRepository
    {
        /// <summary>
        /// Resolves one customer from a 40-character alphanumeric entry or a card swipe, returning
        /// true only when customer ends non-null. AbortMacro is always the opposite of the return
        /// value. A swipe bypasses the description search. Otherwise zero matches shows a warning,
        /// one match loads directly and several matches open a choice list. A null or empty
        /// additionalSearchConditions selects the DB overload without extra conditions.
        /// </summary>
        public bool SearchCustomer(string message, bool includeNoManualInput, StringMatchingMode searchMode, out CardInfo info,
                                   out DbCustomer customer, string additionalSearchConditions)
        {

            DbCodeDescription[] customers;
            string searchString;
            bool ok;
            KeypadResult result;
            KeypadParameters p = new KeypadParameters(message, 40);

            // Registering CardInfo as a close type lets a card swipe close the keypad, and the
            // swiped card is then read from result.ObjectValue.
            p.CloseEventObjectTypes.AddType(typeof(CardInfo));

            info          = null;
            customer      = null;

            // The reader is re-enabled in finally, so it comes back even if AlphaKeypad throws.
            try
            {
                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);

                ok = AlphaKeypad(p, out result);
            }
            finally
            {
                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
            }

            // A cancelled keypad returns false with info and customer still null.
            if (ok == false)
            {
                AbortMacro = true;

                return false;
            }

            info = result.ObjectValue as CardInfo;

            searchString = result.StringValue;

            // Swipe path: if DecodeBadge returns false, customer stays null, so the method returns
            // false with AbortMacro set. The card's BalanceOnCard flag is passed to the lookup.
            if (info != null)
            {
                //if swipe card and code screen was opened
                if (DecodeBadge(info))
                    customer = DB.GetCustomerByCardNum(info.CardNum, info.BalanceOnCard);

                AbortMacro = customer == null;

                return customer != null;
            }

            // The wait message is closed in finally, so it does not stay on screen if the database
            // query throws.
            try
            {
                WarningInformation(Trl.T("Please wait"));

                Trace.Trc("Get customers by description\nDescription: '{0}'\nInclude no manual imput: {1} \nSearch mode : {2}", searchString, includeNoManualInput.ToString(), searchMode.ToString());

                customers = string.IsNullOrEmpty(additionalSearchConditions) ? DB.GetCustomersByDescription(searchString, includeNoManualInput, searchMode) : DB.GetCustomersByDescription(searchString, includeNoManualInput, searchMode, additionalSearchConditions);

                Trace.Trc("Customers found : {0}", customers.Length);
            }
            finally
            {
                WarningClose(false);
            }

            // An empty result sets AbortMacro as well as warning, the same as a cancel.
            if (customers.Length == 0)
            {
                MsgWarning(Trl.T("No customer found"));

                AbortMacro = true;

                return false;
            }

            // A single match is reloaded through its Code with GetCustomerByCardNum, so the listed
            // code is treated as the card number. The balance-on-card flag is false here, unlike
            // the swipe path.
            if (customers.Length == 1)
            {
                Trace.Trc("Get customer by card num : {0}", customers[0].Code);

                customer = DB.GetCustomerByCardNum(customers[0].Code, false);

                if (customer != null)
                    Trace.Trc("Customer found");

                AbortMacro = customer == null;

                return customer != null;
            }

            // HeightPercent 250 gives the result list a larger height value than the 100 used by
            // the info screens.
            ChoiceListParameters param = new ChoiceListParameters(Trl.T("Choose customer"), true, "SearchCustomerByDescription") { HeightPercent = 250f };

            for (int i = 0; i < customers.Length; i++)
            {
                // searchString is reused as the row label. {0,-10} left-aligns the code in 10
                // characters, so code "42" with description "Smith" gives "42" plus 8 pad spaces,
                // the separator space, then "Smith".
                searchString = string.Format("{0,-10} {1}", customers[i].Code, customers[i].Description);

                // Each row carries the customer code as its value, and ChoiceList returns that
                // value when a row is picked.
                param.AddItem(searchString, customers[i].Code);
            }

            object code;
            try
            {
                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Disable);

                Trace.Trc("Open customers choice list");

                code = ChoiceList(param);
            }
            finally
            {
                CoordinEvent(BLogicEvents.BarcodeReaderCommand, BarcodeReaderCommand.Enable);
            }

            // A null code means the list was dismissed. The customer stays null and AbortMacro is
            // set below.
            if (code != null)
            {
                Trace.Trc("Get customer by card num '{0}' selected from the list", code);

                customer = DB.GetCustomerByCardNum(code.ToString(), false);

                if (customer != null)
                    Trace.Trc("Customer found");
            }
            else
                Trace.Trc("Customer not selected");

            AbortMacro = customer == null;

            return customer != null;
        }

        /// <summary>
        /// Shows customer details, taking the customer from the transaction when one is attached
        /// and otherwise asking for it. Values of showAlphanumericKeypad: 0 numeric keypad, 1
        /// alphanumeric keypad, 3 description search matching the beginning, any other value a
        /// description search matching anywhere. secondaryFunctionParameter is passed only to the
        /// filter before display.
        /// </summary>
        private void ProcessCustomerInfoKey(int showAlphanumericKeypad, int secondaryFunctionParameter, Transaction transaction)
        {
            DbCustomer  customer = null;
            TransSubsidy subsidy = null;
            DbCostCenter costCenter = null;
            // Stays true unless the customer came from the transaction, and at the end decides
            // whether EjectCard runs. The early returns on a cancelled input skip the ejection.
            bool transactionCustomerCreated = true;

            if (transaction != null && transaction.Customer != null)
            {
                customer = transaction.Customer.Data;
                subsidy = transaction.Customer.Subsidy;
                costCenter = transaction.Customer.CostCenter;
                transactionCustomerCreated = false;
            }

            if (customer == null)
            {
                CardInfo info;

                // Worked mapping: -1, 2 and 4 use StringMatchingMode.Any, 3 uses Beginning, and 0
                // or 1 fall through to the card number keypad.
                if (showAlphanumericKeypad < 0 || showAlphanumericKeypad > 1)
                {
                    if (showAlphanumericKeypad == 3)
                    {
                        if (!SearchCustomerByDescription(Trl.T("Search customer by card number or description"), true, StringMatchingMode.Beginning, out info, out customer))
                            return;
                    }
                    else
                    {
                        if (!SearchCustomerByDescription(Trl.T("Search customer by card number or description"), true, StringMatchingMode.Any, out info, out customer))
                            return;
                    }
                }
                else
                {
                    KeypadResult                        result;
                    KeypadParameters param = new KeypadParameters(Trl.T("Customer information:\nEnter card number"));
                    
                    // Both a card swipe and a barcode close the keypad. A barcode close leaves
                    // info null, so only StringValue is used as the search text.
                    param.CloseEventObjectTypes.AddType(typeof(CardInfo));
                    param.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));

                    param.MaxLength        = 30;

                    if (showAlphanumericKeypad == 1)
                    {
                        if (!AlphaKeypad(param, out result))
                            return;
                    }
                    else
                    {
                        if (!NumericKeypad(param, out result))
                            return;
                    }

                    
                    string                              searchString = result.StringValue;
                    info = result.ObjectValue as CardInfo;
                    // When DecodeBadge fails, the typed text is kept as the search string instead
                    // of the card number.
                    if (info != null)
                    {
                        if (DecodeBadge(info)) //if swipe card
                            searchString = info.CardNum;
                    }


                    // A blank entry does nothing: no error is shown, customer stays null and the
                    // card is still ejected.
                    if (!string.IsNullOrEmpty(searchString))
                    {
                        customer = DB.GetCustomerByCardNum(searchString, false);

                        if (customer == null)
                            MsgError(Trl.T("Card number {0} not found", searchString));
                    }
                }

                // The source of balanceOnCard depends on the static
                // CardInfo.OverwriteDBBalanceOnCard. When it is set, the swiped card decides, and
                // the value is false without a swipe. Otherwise the customer's own database flag
                // decides.
                bool balanceOnCard = false;

                if (CardInfo.OverwriteDBBalanceOnCard)
                {
                    balanceOnCard = info != null && info.BalanceOnCard;
                }
                else if (customer != null)
                {
                    balanceOnCard = customer.BalanceOnCard;
                }

                // The card's bonus, cash and voucher balances replace the prepay balances on the
                // loaded customer object. This only happens when a card was read and balances live
                // on the card.
                if (balanceOnCard && customer != null && info != null)
                {
                    customer.PrepayBalanceBonus   = info.BonusBalance;
                    customer.PrepayBalanceCash    = info.CashBalance;
                    customer.PrepayBalanceVoucher = info.VoucherBalance;
                }
            }

            // The filter runs before display. Cost center and subsidy come from the transaction
            // when its customer was used, and are null after a lookup, so the info builder fetches
            // them itself.
            if (customer != null)
            {
                IProcessCustomerInfoKeyFilter filter = new ProcessCustomerInfoKeyFilter();
                filter.Filter(customer, secondaryFunctionParameter);
                ShowCustomerInfo(customer, costCenter, subsidy);
            }

            if (transactionCustomerCreated)
                EjectCard();
        }

        /// <summary>
        /// Shows dietary information for the selected transaction line, or for a code entered by
        /// the operator. A selected article or menu restricts the lookup to that kind. An entered
        /// code is looked up both as an article and as a menu, and both are listed when both exist.
        /// showAlphanumericKeypad equal to 1 uses the description search, and any other value uses
        /// the numeric keypad.
        /// </summary>
        private void ProcessItemInfoKey(int showAlphanumericKeypad, Transaction transaction)
        {
            DbArticle article = null;
            DbMenu menu = null;
            Type type = null;
            string code = "";

            if (transaction != null)
            {
                TransItem trItem = transaction.GetSelected();
                if (trItem != null)
                {
                    if (trItem is TransArticle)
                    {
                        code = (trItem as TransArticle).Data.Code;
                        type = typeof(TransArticle);
                    }
                    else if (trItem is TransMenu)
                    {
                        code = (trItem as TransMenu).Data.Code;
                        type = typeof(TransMenu);
                    }
                }
            }

            // A selected line of another item kind, or no selection, leaves code empty and falls
            // through to manual entry.
            if (String.IsNullOrWhiteSpace(code))
            {
                if (showAlphanumericKeypad == 1)
                {
                    code = SearchArticleByDescription(Trl.T("Search article by code or description"));
                    if (string.IsNullOrWhiteSpace(code))
                    {
                        return;
                    }

                }
                else
                {
                    KeypadResult result;
                    KeypadParameters param = 
                        new KeypadParameters(Trl.T("Item information:\nEnter item code"));

                    param.CloseEventObjectTypes.AddType(typeof(BarcodeInfo));

                    param.MaxLength = 30;

                    // The keypad's return value is not checked. A cancel is caught by the
                    // blank-code test below, and the null-conditional guards a null result.
                    NumericKeypad(param, out result);
                    code = result?.StringValue;

                    if (string.IsNullOrWhiteSpace(code))
                    {
                        return;
                    }
                }   
            }

            if (string.IsNullOrWhiteSpace(code))
            {
                return;
            }

            // type is null only for an entered code, which makes both lookups run. The
            // transaction's price level ID, or null, goes to the article selection.
            if (type == null || type == typeof(TransArticle))
            {
                article = SelectArticleByCode(code, transaction?.Pricelevel?.ID, true);
            }
            if (type == null || type == typeof(TransMenu))
            {
                menu = DB.GetMenuByCode(code);
            }

            // The error is shown only when neither kind matched. One hit is enough to continue.
            if (article == null && menu == null)
            {
                MsgError(Trl.T("Item {0} not found", code));
            }

            if (article != null || menu != null)
            {
                List<LocalDBClassBase> items = new List<LocalDBClassBase>();
                if (article != null)
                {
                    items.Add(article);
                }

                if (menu != null)
                {
                    items.Add(menu);
                }

                GenerateItemInfoList(items);
            }

        }

        /// <summary>
        /// Generates a list of dietary information.
        /// Displays the Item Code, Descrption, Allergens, Properties, and Nutritional Values in a choice list.
        /// </summary>
        /// <param name="items">The list of Articles or Menus</param>
        public void GenerateItemInfoList(List<LocalDBClassBase> items)
        {
            // Builds one printable list covering every given item, skipping items without dietary
            // attributes. If no item has any, a warning is shown instead of the list.
            ChoiceListParameters param = new ChoiceListParameters(Trl.T("Items dietary information"), true, "GenerateItemInfoList") { Printable = true, HeightPercent = 100 };
            bool dataFound = false;

            foreach (LocalDBClassBase item in items)
            {
                // A blank separator is added for every item, including items that are skipped
                // later.
                param.AddItem("\n");
                string code = "";
                string desc = "";
                int id = 0;

                Dictionary<int, DbCustomAttribute> dbItemAttr = null;

                // An item that is neither DbArticle nor DbMenu keeps dbItemAttr null and adds
                // nothing but the separator.
                if (item is DbArticle)
                {
                    DbArticle article = item as DbArticle;

                    code = article.Code;
                    id = article.ID;
                    desc = article.Description;
                    dbItemAttr = DB.GetDietaryAttributes(typeof(DbArticle), article.ID);
                }

                if (item is DbMenu)
                {
                    DbMenu menu = item as DbMenu;

                    code = menu.Code;
                    id = menu.ID;
                    desc = menu.Description;
                    dbItemAttr = DB.GetDietaryAttributes(typeof(DbMenu), menu.ID);
                }

                if (dbItemAttr != null && dbItemAttr.Count > 0)
                {
                    if (!string.IsNullOrEmpty(code))
                    {
                        param.AddItem(Trl.T("Item code: {0}", code));
                    }

                    if (!string.IsNullOrEmpty(desc))
                    {
                        param.AddItem(Trl.T("Item description: {0}\n", desc));
                    }
                    param.AddItem("*StrikeoutLine*");
                    dataFound = true;

                    //get translated strings
                    var itemAttrTranslations = DB.GetItemCustomAttributesTranslate(item.GetType(), id);

                    //Allergens, Properties, Nutritional Values
                    foreach (var categoryAttributes in dbItemAttr.Values.GroupBy(t => t.CategoryID))
                    {
                        // Attributes are grouped by CategoryID, and each group's title is the
                        // Item1 translation of its first attribute. Item2 is the attribute name
                        // and Item3 its value. Nutritional values print "name : value" on one
                        // line, other information prints the value on its own line followed by a
                        // blank line, and any other category prints the name only.
                        if (categoryAttributes != null && categoryAttributes.Count() > 0)
                        {
                            //add category title
                            param.AddItem(itemAttrTranslations[categoryAttributes.First().ID].Item1);

                            if (categoryAttributes.First().CategoryID == DB.SystemParameters.DietaryNutrValuesId) //nutritional values
                            {
                                categoryAttributes.ToList().ForEach(t => param.AddItem("   " + itemAttrTranslations[t.ID].Item2 + " : " + itemAttrTranslations[t.ID].Item3));
                            }
                            else if (categoryAttributes.First().CategoryID == DB.SystemParameters.DietaryOtherInformationId) //Other informations
                            {
                                categoryAttributes.ToList().ForEach(t => {
                                    param.AddItem("   " + itemAttrTranslations[t.ID].Item2 + " :\n   " + itemAttrTranslations[t.ID].Item3);
                                    param.AddItem("\n");
                                });
                            }
                            else //others (Allergens, Properties)
                            {
                                categoryAttributes.ToList().ForEach(t => param.AddItem("   " + itemAttrTranslations[t.ID].Item2));
                            }

                            param.AddItem("\n");
                        }
                    }

                    // Each item's block is enclosed between two strikeout separators.
                    param.AddItem("*StrikeoutLine*");
                }
            }

            if (!dataFound)
            {
                MsgWarning(Trl.T("No data were found for this item!"));
            }
            else
            {
                ChoiceList(param);
            }
        }

        /// <summary>
        /// Builds the customer detail list without showing it, so callers and plugins can change it
        /// first. customer must not be null. A null costCenter is loaded from
        /// customer.CostCenterID. Sections are separated by "*StrikeoutLine*" items, and
        /// empty-string items add spacing.
        /// </summary>
        public ChoiceListParameters GetCustomerInfoChoiceListParameters(DbCustomer customer, DbCostCenter costCenter, TransSubsidy subsidy)
        {
            if (costCenter == null)
            {
                costCenter = DB.GetCostCenterByID(customer.CostCenterID);
            }

            ChoiceListParameters param = new ChoiceListParameters(Trl.T("Customer information"), true, "GetCustomerInfoChoiceListParameters") { HeightPercent = 100f };


            param.AddItem("\n");

            // Code and card number are skipped when empty, but Description is only null-checked,
            // so an empty name still prints its label.
            if (!string.IsNullOrEmpty(customer.Code))
            {
                param.AddItem(Trl.T("Code: {0}", customer.Code));
            }

            if (!string.IsNullOrEmpty(customer.CardNum))
            {
                param.AddItem(Trl.T("Card number: {0}", customer.CardNum));
            }

            if (customer.Description != null)
            {
                param.AddItem(Trl.T("Customer name: {0}\n", customer.Description));
            }

            param.AddItem("*StrikeoutLine*");

            #region Restriction group

            // Two passes print all allergens under a single heading, then all properties under a
            // single heading, whatever the attribute order. Attributes of other categories are not
            // listed. The closing separator appears whenever the customer has any attribute.
            if (customer.DietaryAttributes.Count > 0)
            {
                bool isAllergensPrint = false;
                bool isPropertiesPrint = false;

                foreach (var dbItemAttribute in customer.DietaryAttributes)
                {
                    if (dbItemAttribute.CategoryID == this.DB.SystemParameters.DietaryAllergensId)
                    {
                        if (!isAllergensPrint)
                        {
                            isAllergensPrint = true;
                            param.AddItem(Trl.T("Allergens:"));
                        }

                        param.AddItem("   " + dbItemAttribute.Name);
                    }
                }

                if (isAllergensPrint)
                    param.AddItem("\n");

                foreach (var dbItemAttribute in customer.DietaryAttributes)
                {
                    if (dbItemAttribute.CategoryID == this.DB.SystemParameters.DietaryPropertiesId)
                    {
                        if (!isPropertiesPrint)
                        {
                            isPropertiesPrint = true;
                            param.AddItem(Trl.T("Properties:"));
                        }

                        param.AddItem("   " + dbItemAttribute.Name);
                    }
                }

                param.AddItem("*StrikeoutLine*");
            }


            #endregion Restriction group

            // Credit and CreditAndPrepayment are labelled credit. Every other non-identification
            // type, including PrepaymentAndCredit, is labelled prepayment and may show the voucher
            // VAT rate valid on the bookkeeping date. A VAT ID of 0 means none is set.
            if (customer.Type != DbCustomer.Types.Identification)
            {
                if (customer.Type == DbCustomer.Types.Credit || customer.Type == DbCustomer.Types.CreditAndPrepayment)
                {
                    param.AddItem(Trl.T("Card type: Credit"));

                }
                else
                {
                    param.AddItem(Trl.T("Card type: Prepayment"));

                    if (customer.VoucherBalancePrepayVatId != 0)
                    {
                        DbVat vat = DB.GetVatByID(customer.VoucherBalancePrepayVatId, this.BookkeepingDate);

                        if (vat != null)
                        {
                            param.AddItem(Trl.T("Vuocher VAT: {0:N}%", vat.Percent));
                        }
                    }
                }

                param.AddItem("\n");

                // Credit balance is shown for every type except Prepayment, and the prepay
                // breakdown for every type except Credit, so the mixed types show both.
                if (customer.Type != DbCustomer.Types.Prepayment)
                {
                    param.AddItem(Trl.T("Credit Balance: {0:N}", customer.CreditBalance));
                }

                if (customer.Type != DbCustomer.Types.Credit)
                {
                    param.AddItem(Trl.T("Prepayment Balance: {0:N}", customer.PrepayBalance));
                    param.AddItem(Trl.T("    Cash: {0:N}", customer.PrepayBalanceCash));
                    param.AddItem(Trl.T("    Voucher: {0:N}", customer.PrepayBalanceVoucher));
                    param.AddItem(Trl.T("    Bonus: {0:N}", customer.PrepayBalanceBonus));
                }

                param.AddItem("*StrikeoutLine*");
            }

            // Identification customers show their price level only when one is assigned. An ID of
            // 0 means none.
            if (customer.Type == DbCustomer.Types.Identification && customer.IdentificationPricelevelID != 0)
            {
                DbPricelevel pl                     = DB.GetPricelevelByID(customer.IdentificationPricelevelID);
                param.AddItem(Trl.T("Pricelevel: {0}", pl.Code + " - " + pl.Description));
                param.AddItem("*StrikeoutLine*");
            }

            if (customer.Type == DbCustomer.Types.Credit ||
                customer.Type == DbCustomer.Types.CreditAndPrepayment ||
                customer.Type == DbCustomer.Types.PrepaymentAndCredit)
            {
                // A CreditLimitHigh of -1 or less is not shown. For example, -1 is hidden and 0 is
                // printed.
                if (customer.CreditLimitHigh > -1)
                {
                    param.AddItem("");
                    param.AddItem(Trl.T("Credit Limit High: {0}", customer.CreditLimitHigh));
                }

                if (customer.CreditPaymentID != 0)
                {
                    DbPayment  pm                     = DB.GetPaymentByID(customer.CreditPaymentID);
                    param.AddItem(Trl.T("Credit Payment   : {0}", pm.Code + " - " + pm.Description));
                }

                if (customer.CreditPricelevelID != 0)
                {
                    DbPricelevel pl                     = DB.GetPricelevelByID(customer.CreditPricelevelID);
                    param.AddItem(Trl.T("Credit Pricelevel: {0}", pl.Code + " - " + pl.Description));
                }

                param.AddItem("*StrikeoutLine*");
            }

            if (customer.Type == DbCustomer.Types.Prepayment ||
                customer.Type == DbCustomer.Types.CreditAndPrepayment ||
                customer.Type == DbCustomer.Types.PrepaymentAndCredit)
            {
                // Prepay limits appear only when they are tighter than the defaults: a high limit
                // below DefaultLimitHigh or a low limit above DefaultLimitLow.
                if (customer.PrepayLimitHigh < DbCustomer.DefaultLimitHigh)
                {
                    param.AddItem("");
                    param.AddItem(Trl.T("Prepay Limit High: {0}", customer.PrepayLimitHigh));
                }

                if (customer.PrepayLimitLow > DbCustomer.DefaultLimitLow)
                {
                    param.AddItem("");
                    param.AddItem(Trl.T("Prepay Limit Low : {0}", customer.PrepayLimitLow));
                }

                if (customer.PrepayPaymentID != 0)
                {
                    DbPayment  pm                     = DB.GetPaymentByID(customer.PrepayPaymentID);
                    param.AddItem(Trl.T("Prepay Payment   : {0}", pm.Code + " - " + pm.Description));
                }

                if (customer.PrepayPricelevelID != 0)
                {
                    DbPricelevel pl                     = DB.GetPricelevelByID(customer.PrepayPricelevelID);
                    param.AddItem(Trl.T("Prepay Pricelevel: {0}", pl.Code + " - " + pl.Description));
                }

                param.AddItem("*StrikeoutLine*");
            }

            // The notes heading appears when at least one of the four notes is non-null, and only
            // the non-null notes are listed.
            if (customer.Notes1 != null || customer.Notes2 != null || customer.Notes3 != null || customer.Notes4 != null)
            {
                param.AddItem(Trl.T("Notes :  "));

                if (customer.Notes1 != null)
                {
                    param.AddItem("");
                    param.AddItem(Trl.T("    {0}", customer.Notes1));
                }

                if (customer.Notes2 != null)
                {
                    param.AddItem("");
                    param.AddItem(Trl.T("    {0}", customer.Notes2));
                }

                if (customer.Notes3 != null)
                {
                    param.AddItem("");
                    param.AddItem(Trl.T("    {0}", customer.Notes3));
                }

                if (customer.Notes4 != null)
                {
                    param.AddItem("");
                    param.AddItem(Trl.T("    {0}", customer.Notes4));
                }

                param.AddItem("*StrikeoutLine*");
            }
            //rabatt
            DbSubsidy subs = subsidy != null ? subsidy.GetData(this) : Managers.CustomerSubsidies.Get(this, DB.LocalDBAccess, customer).BestSubsidy;

            // subs is the transaction's own subsidy when one was passed, otherwise the best
            // subsidy the CustomerSubsidies manager finds for this customer. A null result leaves
            // this section out.
            if (subs != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("Subsidy: {0} - {1}", subs.Code, subs.Description));

                // decimal.MinValue is treated as no amount, so the amount line is skipped.
                if (subs.Amount > decimal.MinValue)
                {
                    param.AddItem(Trl.T("     Amount: {0}", subs.Amount));
                }

                param.AddItem("*StrikeoutLine*");
            }

            if (costCenter != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("Cost center: {0} - {1}", costCenter.Code, costCenter.Description));
                param.AddItem("*StrikeoutLine*");
            }

            // Each contact field is printed only when non-null, preceded by an empty spacer item.
            // An empty string still prints its label.
            if (customer.Title != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("Title:       {0}", customer.Title));
            }

            if (customer.C_o != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("C/O:         {0}", customer.C_o));
            }

            if (customer.Street != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("Street:      {0}", customer.Street));
            }

            if (customer.ZipCode != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("Zip Code:    {0}", customer.ZipCode));
            }

            if (customer.City != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("City:        {0}", customer.City));
            }

            if (customer.State != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("State:       {0}", customer.State));
            }

            if (customer.Country != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("Country:     {0}", customer.Country));
            }

            if (customer.Phone != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("Phone:       {0}", customer.Phone));
            }

            if (customer.Fax != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("Fax:         {0}", customer.Fax));
            }

            if (customer.Email != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("E.mail:      {0}", customer.Email));
            }

            if (customer.Url != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("Url:         {0}", customer.Url));
            }

            if (customer.FiscalCode != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("Fiscal Code: {0}", customer.FiscalCode));
            }

            if (customer.VatNumber != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("VAT number: {0}", customer.VatNumber));
            }

            if (customer.Category != null)
            {
                param.AddItem("");
                param.AddItem(Trl.T("Category:    {0}", customer.Category));
            }

            if (customer.OtherInfos != null)
            {
                param.AddItem("\n");
                param.AddItem("");
                param.AddItem(Trl.T("Other Infos: {0}", customer.OtherInfos));
            }

            param.AddItem("*StrikeoutLine*");
            return param;
        }

        /// <summary>
        /// Passes null cost center and subsidy, so both are looked up from the customer's own data.
        /// </summary>
        public void ShowCustomerInfo(DbCustomer customer)
        {
            ShowCustomerInfo(customer, null, null);
        }

        /// <summary>
        /// The plugin manager receives the finished parameters. When it reports the screen as
        /// handled, the default list is not shown.
        /// </summary>
        public void ShowCustomerInfo(DbCustomer customer, DbCostCenter costCenter, TransSubsidy subsidy)
        {
            ChoiceListParameters param = GetCustomerInfoChoiceListParameters(customer, costCenter, subsidy);

            bool            handledByPluginCustomization;

            PM.CustomiseCustomerInfoScreen(customer, subsidy, costCenter, param, out handledByPluginCustomization);

            if (handledByPluginCustomization == false)
                ChoiceList(param);
        }

        /// <summary>
        /// Toggles tax exemption on the transaction. With no code set, it asks for one of up to 20
        /// characters, and a cancel leaves the code null. With a code set, it clears the code
        /// without asking. Confirming an empty entry stores "", which counts as active, so the next
        /// press removes it.
        /// </summary>
        private void ProcessTaxExemption(Transaction transaction)
        {

            if (transaction.TaxExemptCode == null)
            {
                KeypadParameters param = new KeypadParameters(Trl.T("Enter tax exempt number"), 20);

                if (AlphaKeypad(param, out var result))
                {
                    transaction.TaxExemptCode = result.StringValue;

                    UpdateDisplays(delegate (PosDisplay display)
                    {
                        display.DisplayCenter(Trl.TC("Tax exemption\nactivated"));
                    });
                }
            }
            else
            {
                transaction.TaxExemptCode = null;

                UpdateDisplays(delegate (PosDisplay display)
                {
                    display.DisplayCenter(Trl.TC("Tax exemption\nremoved"));
                });
            }

            // Totals are recalculated and the items are refreshed on every path, including a
            // cancelled entry, so the displayed amounts match the current exemption state.
            transaction.CalculateTransTotal(this);
            RefreshTransactionItems(false);
        }
    }
}
#endregion BLogic
