/*
 * Handles voiding and removing transaction lines, printing an expenses note with reduced amounts,
 * resolving unknown barcodes against promotion barcode patterns, and checking menu weight limits.
 * The void and remove paths check a permission name before calling _bl.VoidItem or
 * _bl.DeleteTransactionItem, and an article that has already been printed needs one more
 * permission. The expenses note flow runs in this order: ProcessExpensesNote collects a
 * transaction, an amount and a guest count. PrintExpenseNotes turns the amount into a factor,
 * PreparePrintJob rewrites the serialized transaction XML with it, and replaceVats scales each VAT
 * amount before the result is journaled and printed. PM_OnBarcodeNotFound relies on
 * GetWildcardMatch and WildcardMatch, which all read the shared _promotionBarcodes array.
 */
#region Using

using Plugin.BrareVik.Frontend;
using System;
using System.Collections;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using QUAVORIX.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.FrontEnd;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

#endregion

namespace Plugin.BrareVik.Frontend
{
    public partial class RestaurationPlugin : IPlugin
    {
        /// <summary>
        /// Delete the first item of type itemType in the transaction or the selected item
        /// </summary>
        private bool ProcessRemoveItemType(int itemType)
        {
            // Every case that does not return assigns typeToDelete, so it is definitely assigned
            // by the time the lookup below runs.
            TransItem.ItemTypes typeToDelete;
            // Only the causal case sets this, so a causal is found in the transaction while a
            // discount or promotion must be the selected line.
            bool retrieveFromTrans = false;

            // The method returns false only for an unrecognised itemType, through the default
            // case. It returns true whenever the code was 4, 5 or 6, even if the permission was
            // refused or nothing was deleted, so the caller can tell "handled" from "not this
            // plugin's code".
            switch (itemType)
            {
                case 4:
                {
                    // A refused permission still returns true: the request counts as handled and
                    // nothing is deleted.
                    if (!_permissionManager.CheckPermission(
                        121,
                        "BrareVikRemoveDiscount",
                        false))
                    {
                        return true;
                    }

                    typeToDelete = TransItem.ItemTypes.TransDiscount;
                    break;
                }

                case 5:
                {
                    if (!_permissionManager.CheckPermission(
                        121,
                        "BrareVikRemovePromotion",
                        false))
                    {
                        return true;
                    }

                    typeToDelete = TransItem.ItemTypes.TransManualPromotion;
                    break;
                }

                case 6:
                {
                    if (!_permissionManager.CheckPermission(
                        121,
                        "BrareVikRemoveCausal",
                        false))
                    {
                        return true;
                    }

                    typeToDelete = TransItem.ItemTypes.TransTransCausal;
                    // Looking the causal up by type means it can be removed without first
                    // selecting it on screen.
                    retrieveFromTrans = true;
                    break;
                }

                default:
                    return false;
            }

            TransItem itemToDelete;
            if (retrieveFromTrans)
            {
                itemToDelete = _bl.CurrentTransaction.GetFirstItemOf(typeToDelete);
                // When no causal exists, the user sees an info message and the method still
                // reports the request as handled.
                if (itemToDelete == null)
                {
                    _bl.MsgInfo(Trl.T("No item of type found"));
                    return true;
                }
            }
            else
            {
                itemToDelete = _bl.CurrentTransaction.GetSelected();
                // The selection must be of the requested type. For example, with an article
                // selected, code 4 shows "No item of type selected" and deletes nothing.
                if (itemToDelete == null || itemToDelete.ItemType != typeToDelete)
                {
                    _bl.MsgInfo(Trl.T("No item of type selected"));
                    return true;
                }
            }

            _bl.DeleteTransactionItem(itemToDelete, true);
            return true;
        }

        /// <summary>
        /// Actions around the voiding of the selected item (if article check if printed or not)
        /// </summary>
        private void ProcessVoidItem()
        {
            // What happens next depends on whether a line is selected: with no selection it voids
            // in bulk, otherwise it acts on the selected item's type.
            TransItem item = _bl.CurrentTransaction.GetSelected();

            if (item == null)
            {
                // If no item selected, let's void all never printed articles of the transaction
                Trace.Log("Process void item type without selection, voiding articles wtihin the transaction.");

                // In bulk mode one permission check covers every article voided in the loop below.
                if (!_permissionManager.CheckPermission(
                    649,
                    "BrareVikVoidNonSuspendedArt",
                    false))
                {
                    return;
                }

                ArrayList articles = _bl.CurrentTransaction.GetItems(TransItem.ItemTypes.TransArticle, false);

                if (articles.Count == 0)
                {
                    // The message is shown only when the returned list is empty. If the list holds
                    // only printed articles, the loop below voids nothing and shows no message.
                    _bl.MsgInfo(Trl.T("Non suspended articles not found"));
                    return;
                }

                foreach (TransArticle article in articles)
                {
                    // Only never-printed articles are voided in bulk; articles that were printed
                    // are left as they are, without a message.
                    if (article.PrintedStatus == TransArticle.PrintedStatuses.NeverPrinted)
                    {
                        Trace.Log(
                            "[RF] Voided article itemID:{0}, articleID:{1}, code{2}",
                            article.ID,
                            article.Data.ID,
                            article.Data.Code);

                        _bl.VoidItem(article, "VoidArticle");
                    }
                }
            }
            else
            {
                Trace.Log("Voiding item type {0}", item.ItemType.ToString());
                // Each case checks its own permission name, and a refusal returns without a
                // message.
                switch (item.ItemType)
                {
                    case TransItem.ItemTypes.TransArticle:
                        {
                            if (!_permissionManager.CheckPermission(
                                649,
                                "BrareVikVoidArticle",
                                false))
                            {
                                return;
                            }

                            TransArticle article = (TransArticle)item;

                            // Because of short-circuit evaluation, the second permission is asked
                            // for only when the article has already been printed. If it is
                            // refused, nothing is voided and no message is shown.
                            if (article.PrintedStatus == TransArticle.PrintedStatuses.NeverPrinted ||
                                _permissionManager.CheckPermission(
                                    649,
                                    "BrareVikVoidSuspendedArt",
                                    false))
                            {
                                Trace.Log(
                                    "[RF] Voided article itemID:{0}, articleID:{1}, code{2}",
                                    article.ID,
                                    article.Data.ID,
                                    article.Data.Code);

                                _bl.VoidItem(item, "VoidArticle");
                            }

                            break;
                        }

                    case TransItem.ItemTypes.TransMenu:
                        {
                            if (!_permissionManager.CheckPermission(
                                649,
                                "BrareVikVoidMenu",
                                false))
                            {
                                return;
                            }

                            bool hasPrintedArticles = false;

                            // The search stops at the first child article whose status is not
                            // NeverPrinted, since one such article is enough to require the extra
                            // permission.
                            foreach (TransArticle article
                                in item.GetItems<TransArticle>())
                            {
                                if (article.PrintedStatus != TransArticle.PrintedStatuses.NeverPrinted)
                                {
                                    hasPrintedArticles = true;
                                    break;
                                }
                            }

                            // This is the same rule as for a single article: a menu containing any
                            // printed article needs the suspended-article permission before it is
                            // voided.
                            if (!hasPrintedArticles ||
                                _permissionManager.CheckPermission(
                                    649,
                                    "BrareVikVoidSuspendedArt",
                                    false))
                            {

                                Trace.Log(
                                    "[RF] Voided menu itemID:{0}, menuID:{1}, code{2}",
                                    item.ID,
                                    ((TransMenu)item).Data.ID,
                                    ((TransMenu)item).Data.Code);

                                // The menu is voided with the same "VoidArticle" reason string
                                // that articles use.
                                _bl.VoidItem(item, "VoidArticle");
                            }

                            break;
                        }

                    case TransItem.ItemTypes.TransDiscount:
                        {
                            if (!_permissionManager.CheckPermission(
                                649,
                                "BrareVikRemoveDiscount",
                                false))
                            {
                                return;
                            }

                            Trace.Log(
                                "[RF] Deleted discount itemID:{0}, discountID:{1}, code{2}",
                                item.ID,
                                ((TransDiscount)item).Data.ID,
                                ((TransDiscount)item).Data.Code);

                            // Discounts, promotions, causals, customers, tables and payments are
                            // deleted rather than voided, and no printed-status check is made for
                            // them.
                            _bl.DeleteTransactionItem(item, true);
                            break;
                        }

                    case TransItem.ItemTypes.TransManualPromotion:
                        {
                            if (!_permissionManager.CheckPermission(
                                649,
                                "BrareVikRemovePromotion",
                                false))
                            {
                                return;
                            }

                            Trace.Log(
                                "[RF] Deleted promotion itemID:{0}, promotionID:{1}, code{2}",
                                item.ID,
                                ((TransManualPromotion)item).Data.ID,
                                ((TransManualPromotion)item).Data.Code);

                            _bl.DeleteTransactionItem(item, true);
                            break;
                        }

                    case TransItem.ItemTypes.TransTransCausal:
                        {
                            if (!_permissionManager.CheckPermission(
                                649,
                                "BrareVikRemoveCausal",
                                false))
                            {
                                return;
                            }

                            Trace.Log(
                                "[RF] Deleted causal itemID:{0}, causalID:{1}, code{2}",
                                item.ID,
                                ((TransTransCausal)item).Data.ID,
                                ((TransTransCausal)item).Data.Code);

                            _bl.DeleteTransactionItem(item, true);
                            break;
                        }

                    case TransItem.ItemTypes.TransCustomer:
                        {
                            if (!_permissionManager.CheckPermission(
                                649,
                                "BrareVikRemoveCustomer",
                                false))
                            {
                                return;
                            }

                            Trace.Log(
                                "[RF] Deleted customer itemID:{0}, customerId:{1}, code{2}",
                                item.ID,
                                ((TransCustomer)item).Data.ID,
                                ((TransCustomer)item).Data.Code);

                            _bl.DeleteTransactionItem(item, true);
                            break;
                        }

                    case TransItem.ItemTypes.TransTable:
                        {
                            if (!_permissionManager.CheckPermission(
                                649,
                                "BrareVikRemoveTable",
                                false))
                            {
                                return;
                            }

                            // Tables log the ID and code from the Table property, whereas the
                            // other item types log them from Data.
                            Trace.Log(
                                "[RF] Deleted table itemID:{0}, tableID:{1}, code{2}",
                                item.ID,
                                ((TransTable)item).Table.ID,
                                ((TransTable)item).Table.Code);

                            _bl.DeleteTransactionItem(item, true);
                            break;
                        }

                    case TransItem.ItemTypes.TransArticleComment:
                        {
                            if (!_permissionManager.CheckPermission(
                                649,
                                "BrareVikRemoveComment",
                                false))
                            {
                                return;
                            }

                            // The comment's owner is cast to TransArticle. A null owner skips the
                            // deletion and shows no message.
                            TransArticle transArticle = (TransArticle) item.Owner;

                            if (transArticle != null)
                            {
                                // A comment follows its owner article's printed status: a comment
                                // on a printed article needs the suspended-article permission.
                                if (transArticle.PrintedStatus ==
                                    TransArticle.PrintedStatuses.NeverPrinted
                                        || _permissionManager.CheckPermission(
                                            649,
                                            "BrareVikVoidSuspendedArt",
                                            false))
                                {
                                    Trace.Log(
                                        "[RF] Deleted articleComment itemID:{0}, commentID:{1}, code{2}",
                                        item.ID,
                                        ((TransArticleComment)item).Data.ID,
                                        ((TransArticleComment)item).Data.Code);

                                    _bl.DeleteTransactionItem(item, true);
                                }
                            }

                            break;
                        }

                    case TransItem.ItemTypes.TransPayment:
                        {
                            if (!_permissionManager.CheckPermission(
                                649,
                                "BrareVikRemovePayment",
                                false))
                            {
                                return;
                            }

                            Trace.Log(
                                "[RF] Deleted payment itemID:{0}, paymentID:{1}, code{2}",
                                item.ID,
                                ((TransPayment)item).Data.ID,
                                ((TransPayment)item).Data.Code);

                            _bl.DeleteTransactionItem(item, true);
                            break;
                        }

                    default:
                        {
                            // Any selected type not listed above only produces an info message;
                            // nothing is voided or deleted.
                            _bl.MsgInfo(Trl.T("Unknown item type selected"));
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Generate a fake closed transaction printing but without printing a real bill
        /// Reason : Getting a ticket for expenses from a company
        /// </summary>
        private void ProcessExpensesNote(int templateID)
        {
            // A template ID of zero is treated as a template that does not exist in the database.
            if (templateID == 0)
            {
                _bl.MsgWarning(Trl.T("Impossible to print expenses note report because it doesn't exist in database"));
                return;
            }

            MessageBoxParameters p = new MessageBoxParameters(Trl.T("Print expenses note for:"), MessageBoxParameters.Icons.Question);
            // The default buttons are cleared so that the dialog offers exactly the two choices
            // added here.
            p.ButtonsText.Clear();
            p.ButtonsText.Add(Trl.T("Current transaction"));
            p.ButtonsText.Add(Trl.T("Closed transaction"));

            // A result of 0 (the first button) works on a copy from GetACopy of the current
            // transaction. Any other result leaves transaction null, which leads to the
            // closed-transaction lookup below.
            Transaction transaction = (SafeConvert.ToInt32(_bl.MessageBox(p)) == 0
                ? _bl.CurrentTransaction.GetACopy(_bl, true) as Transaction
                : null);

            if (transaction == null)
            {
                int transNum;
                // If the user cancels the transaction number request, the method returns without a
                // message.
                if (!_bl.RequestTransNum(out transNum))
                    return;

                // A null GUID means no transaction matched the entered number.
                string transGUID = _bl.DB.FindTransaction(transNum, false, true, DateTime.MinValue);
                if (transGUID == null)
                {
                    _bl.MsgError(Trl.T("Transaction {0} not found", transNum));
                    return;
                }
                // The closed transaction is loaded by GUID through Suspensions; a null result
                // aborts with a retry message.
                transaction = _bl.DB.Suspensions.RetrieveTransaction(transGUID);

                if (transaction == null)
                {
                    _bl.MsgError(Trl.T("Unable to retrieve transaction, please retry"));
                    return;
                }
            }

            // These guards run before any input is requested, so a transaction without guests or
            // with a non-positive total never reaches the prompts.
            if (transaction.GuestsNum == 0)
            {
                _bl.MsgWarning(Trl.T("Expenses note cannot be printed without guests"));
                return;
            }

            // This check uses Total as it stands before CalculateTransTotal. The amount check
            // further down compares against the recalculated Total.
            if (transaction.Total <= 0)
            {
                _bl.MsgWarning(Trl.T("Expenses note cannot be printed without a positive total"));
                return;
            }

            transaction.CalculateTransTotal();

            // The rounded total is both the figure shown in the prompt and the default input. For
            // example, a Total of 57.456 is shown and prefilled as 57.46.
            decimal fixAmount = Math.Round(transaction.Total, 2);

            string title = Trl.T("Amount needed (maximum {0} euros)", fixAmount);

            // The user's input overwrites fixAmount; cancelling returns without printing.
            if (!_bl.AmountInput(title, out fixAmount, fixAmount))
            {
                return;
            }

            // Zero, or any amount above the total, is rejected. With a Total of 57.46, entering 60
            // is refused and entering 30 is accepted.
            if (fixAmount == 0 || fixAmount > transaction.Total)
            {
                _bl.MsgWarning(Trl.T("Incorrect input amount"));
                return;
            }

            title = Trl.T("Guests needed (maximum {0})", transaction.GuestsNum);

            KeypadResult guest;
            if (!_bl.NumericKeypad(
                new KeypadParameters(title, 2),
                out guest))
            {
                return;
            }

            // A guest count of zero, or one larger than the transaction's GuestsNum, is rejected.
            // For example, with 4 guests, the values 1 to 4 are accepted.
            if (guest.IntValue == 0 || guest.IntValue > transaction.GuestsNum)
            {
                _bl.MsgWarning(Trl.T("Incorrect input guests"));
                return;
            }

            int guests = guest.IntValue;

            // Only these user-chosen values, the amount and the guest count, are passed on; the
            // transaction keeps its own Total, which PrintExpenseNotes uses as the divisor.
            PrintExpenseNotes(transaction, fixAmount, guests, templateID);
        }

        /// <summary>
        /// Generate a fake closed transaction printing but without printing a real bill
        /// Reason : Getting a ticket for expenses from a company
        /// </summary>
        private void PrintExpenseNotes(Transaction transaction, decimal amount, int guests, int templateID)
        {
            // The factor is the share of the real total being claimed. For example, 30 / 60 = 0.5
            // halves every VAT amount in the printout. ProcessExpensesNote calls this only after
            // rejecting a non-positive Total.
            decimal vatFactor = amount / transaction.Total;
            string printJob = PreparePrintJob(transaction, amount, guests, vatFactor);

            // The full rewritten XML is written to the trace between two separator lines.
            Trace.Trc("\n\n******************************************************************\n");
            Trace.Trc(printJob);
            Trace.Trc("\n\n******************************************************************\n");

            DbPrintoutTemplate template = 
                _bl.DB.GetPrintoutTemplateByID(templateID);;

            // The printable text and the journal text are built from the same rewritten XML and
            // the same template.
            string printStr = _bl.TransformXmlData(printJob, template.Template);

            // The journal entry is bracketed by a timed header and two arrow markers. Its body
            // goes through the JournalCustomFormatNeeded event, and whatever the event returns is
            // cast to string and journaled.
            if (printJob != null)
            {
                _bl.JM.JournalTime(_bl, Trl.TS("Expense note printed"));
                _bl.JM.JournalTime(_bl, "----------->");

                string journal = _bl.TransformXmlData(printJob, template.Template);

                string fullJournalString = (string)_bl.CoordinEvent(BLogic.BLogicEvents.JournalCustomFormatNeeded, journal);
                _bl.JM.Journal(_bl, fullJournalString);

                _bl.JM.JournalTime(_bl, "<-----------");
            }

            // Only Bill and Receipt_invoice templates are printed. A template of any other type is
            // journaled but produces no printout.
            if (template.Type == DbPrintoutTemplate.TemplateType.Bill)
            {
                _bl.PrintBill(printStr);
            }
            else if (template.Type == DbPrintoutTemplate.TemplateType.Receipt_invoice)
            {
                _bl.PrintReceiptInvoice(printStr, QUAVORIX.FrontEnd.Devices.SharedInterfaces.SlipPrinterPrinterData.PrintType.Invoice);
            }
        }

        /// <summary>
        /// Adjust fiscal ticket informations
        /// </summary>
        private string PreparePrintJob(Transaction transaction, decimal amount, int guests, decimal vatFactor)
        {
            // The transaction is serialized first, and all later adjustments are made to that XML
            // text, not to the Transaction object.
            string serializedTransaction = _bl.SerializeToPrinter(transaction);

            // Modifications of amounts and quantities
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(serializedTransaction);

            // A null return here is what the caller's null check on printJob tests for.
            if (doc.DocumentElement == null)
                return null;

            // Adjust total amount
            XmlNode totalNode = doc.DocumentElement.SelectSingleNode("/transaction/total");
            // The claimed amount replaces the total in invariant culture, so 30.5 is written as
            // "30.5" with a dot whatever the terminal's locale.
            if (totalNode != null)
                totalNode.InnerText = amount.ToString(CultureInfo.InvariantCulture);

            // Add original total amount
            XmlNode transactionNode = doc.DocumentElement.SelectSingleNode("/transaction");
            if (transactionNode != null)
            {
                // The real total is kept in a new original-total element so the template can show
                // both figures. If there is no total element, InsertAfter with a null reference
                // places it as the first child of transaction.
                XmlNode oriTotalNode = doc.CreateNode(XmlNodeType.Element, "original-total", "");
                oriTotalNode.InnerText = transaction.Total.ToString(CultureInfo.InvariantCulture);
                transactionNode.InsertAfter(oriTotalNode, totalNode);
            }

            // Adjust transaction date
            XmlNode transDateTime = doc.DocumentElement.SelectSingleNode("/transaction/trans-date");
            // The printed date becomes today's date in the current culture's short date format
            // ("d"), not the transaction's own date.
            if (transDateTime != null)
                transDateTime.InnerText = DateTime.Now.ToString("d");

            // Adjust number of guests
            XmlNode guestsNode = doc.DocumentElement.SelectSingleNode("/transaction/guests");
            if (guestsNode != null)
                guestsNode.InnerText = guests.ToString(CultureInfo.InvariantCulture);

            // Adjust all vats
            XmlNodeList nodes = doc.DocumentElement.SelectNodes("/transaction/vat");
            // Each vat element has its three amounts scaled and rounded separately, so after
            // rounding the vat-amount plus the net-amount may differ from the gross-amount by a
            // cent.
            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    replaceVats(node, "vat-amount", vatFactor);
                    replaceVats(node, "net-amount", vatFactor);
                    replaceVats(node, "gross-amount", vatFactor);
                }
            }

            // The rewritten document is returned as a single XML string for TransformXmlData.
            return doc.OuterXml;
        }

        /// <summary>
        /// Multiply the amount of the given child node by the factor, rounded to 2 decimals
        /// </summary>
        private void replaceVats(XmlNode nodeVat, string attributeName, decimal factor)
        {
            // Despite the parameter name, this selects a child element with that name through a
            // relative XPath; when the element is missing, that amount is left unchanged.
            XmlNode amountNode = nodeVat.SelectSingleNode(attributeName);
            if (amountNode == null)
                return;

            // The text is parsed in invariant culture, so it must use a dot as the decimal
            // separator, such as "12.50".
            decimal value = decimal.Parse(amountNode.InnerText, CultureInfo.InvariantCulture) * factor;
            // Math.Round uses banker's rounding by default. For example, 4.69 × 0.5 = 2.345
            // becomes 2.34, and 2.355 becomes 2.36.
            amountNode.InnerText = Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Handle a barcode not found as article by matching it against the promotion barcode patterns.
        /// </summary>
        private void PM_OnBarcodeNotFound(
            BarcodeInfo info,
            ref string articleCode,
            ref bool processed)

        {
            // When there are no promotion barcodes, processed is left untouched, so the barcode is
            // still treated as unknown.
            if (_promotionBarcodes == null || _promotionBarcodes.Length == 0)
            {
                return;
            }

            // bestMatch is an index into _promotionBarcodes, or -1 when no currently valid pattern
            // matches.
            int bestMatch = GetWildcardMatch(info.Barcode);
            if (bestMatch >= 0)
            {
                // processed is set before any prompt, so a cancelled keypad below still leaves the
                // barcode marked as processed, and no promotion is applied.
                processed = true;
                string barcode = info.Barcode;
                // The identifier is written into the object returned by GetACopy rather than into
                // the array entry itself.
                DbPromotionBarcode promotionBarcode = (DbPromotionBarcode)_promotionBarcodes[bestMatch].GetACopy();
                // The identifier field is the run of consecutive '?' characters that starts at the
                // first '?' in the pattern.
                int identIndex = promotionBarcode.ActivationBarcode.IndexOf('?');
                if (identIndex >= 0)
                {
                    int identChars = 1;
                    // The loop bound is the barcode's length but the characters are read from the
                    // pattern. For example, with pattern "PR???12" and barcode "PR00012",
                    // identIndex is 2 and the run stops at '1', giving identChars = 3.
                    for (int i = identIndex + 1; i < barcode.Length; i++)
                    {
                        if (promotionBarcode.ActivationBarcode[i] != '?')
                        {
                            break;
                        }

                        identChars++;
                    }

                    bool requestIdent = false;
                    string identifier = "";
                    // An identifier that is all zeros ("000") keeps requestIdent false, which
                    // triggers the prompt below. Any other character keeps the scanned value.
                    for (int i = identIndex; i < identIndex + identChars; i++)
                    {
                        if (barcode[i] != '0')
                        {
                            requestIdent = true;
                        }

                        identifier += barcode[i];
                    }

                    if (!requestIdent)
                    {
                        KeypadParameters kp = new KeypadParameters(Trl.T("Promotion identifier"),
                                                                   identChars);
                        KeypadResult identNumber;
                        // A TYPE_INFO value of 1 selects the numeric keypad; any other value
                        // selects the alphanumeric keypad.
                        if (SafeConvert.ToInt32(promotionBarcode["TYPE_INFO"]) == 1)
                        {
                            // The prompt repeats until exactly identChars characters are entered.
                            // Cancelling aborts the whole promotion.
                            do
                            {
                                if (!_bl.NumericKeypad(kp, out identNumber))
                                {
                                    return;
                                }
                            } while (string.IsNullOrEmpty(identNumber.StringValue) ||
                                     identNumber.StringValue.Length != identChars);

                            identifier = identNumber.StringValue;
                        }
                        else
                        {
                            do
                            {
                                if (!_bl.AlphaKeypad(kp, out identNumber))
                                {
                                    return;
                                }
                            } while (string.IsNullOrEmpty(identNumber.StringValue) ||
                                     identNumber.StringValue.Length != identChars);

                            identifier = identNumber.StringValue;
                        }

                        // The typed identifier is spliced into the barcode in place of the zero
                        // run. For example, "PR00012" with input "457" becomes "PR45712".
                        string newBarcode = barcode.Substring(0, identIndex) + identifier;
                        if (identIndex + identChars < barcode.Length)
                            newBarcode += barcode.Substring(identIndex + identChars);
                        barcode = newBarcode;
                    }

                    // The copy carries either the scanned identifier run or the typed one, for
                    // ProcessPromotionKey to use.
                    promotionBarcode["_identifier"] = identifier;
                }

                // The promotion is looked up by the matched entry's PromotionID and applied with
                // the possibly rebuilt barcode.
                DbPromotion promotionArticle = _bl.DB.GetPromotionByID(promotionBarcode.PromotionID);
                BarcodeInfo barcodeInfo = new BarcodeInfo(barcode);
                _bl.ProcessPromotionKey(promotionArticle, barcodeInfo, promotionBarcode);
            }
        }

        /// <summary>
        /// Find the promotion barcode that best matches one of the special barcode patterns. It will return
        /// a number between 0 and count. If it returns negative (-1) no match is found. 
        /// </summary>
        private int GetWildcardMatch(string str)
        {
            if (_promotionBarcodes == null || _promotionBarcodes.Length == 0)
            {
                return -1;
            }

            // Among the matching patterns, the one with the fewest '?' and '#' wildcards wins.
            // Because of the strict comparison, a tie keeps the earlier index.
            int result = -1;
            int minDiff = Int32.MaxValue;

            for (int i = 0; i < _promotionBarcodes.Length; i++)
            {
                // A missing DATE_FROM or DATE_TO defaults to an open bound. Only the date parts
                // are compared, so both the first and the last day are included.
                DateTime startDate = SafeConvert.ToDate(_promotionBarcodes[i]["DATE_FROM"], DateTime.MinValue);
                DateTime endDate = SafeConvert.ToDate(_promotionBarcodes[i]["DATE_TO"], DateTime.MaxValue);

                if (startDate.Date > _bl.SystemTime.Date || endDate.Date < _bl.SystemTime.Date)
                {
                    // Promotion barcode is currently not valid. So continue 
                    continue;
                }

                string pattern = _promotionBarcodes[i].ActivationBarcode;

                // A case-insensitive exact match returns at once, ahead of any wildcard match,
                // including ones later in the array.
                if (pattern.ToLower() == str.ToLower())
                {
                    return i; // Return exact match
                }

                if (WildcardMatch(str, pattern))
                {
                    int diff = 0;
                    // Only '?' and '#' are counted; 'Y', 'M' and '*' add nothing to diff. For
                    // example, "PR???12" (diff 3) and "PR0??12" (diff 2) both match "PR00012", and
                    // the second one wins.
                    for (int j = 0; j < pattern.Length; j++)
                    {
                        if (pattern[j] == '?' || pattern[j] == '#')
                        {
                            diff++;
                        }
                    }

                    if (diff < minDiff)
                    {
                        result = i;
                        minDiff = diff;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Simple wildcard match algorithm. Wildcards supported are:
        /// ? = any character 1x
        /// * = any number of trailing characters
        /// Y = year
        /// YY = year
        /// YYY = year
        /// YYYY = year
        /// M = month
        /// MM = month
        /// # = any character
        /// </summary>
        private bool WildcardMatch(string str, string pattern)
        {
            // Only the pattern is uppercased. A lowercase y or m in a pattern therefore acts as a
            // wildcard, and the literal characters of str are compared against the uppercased
            // pattern.
            pattern = pattern.ToUpper();

            // Only the first run of 'Y' characters is validated; the run must be 1 to 4 characters
            // long.
            int storePromotionIdIndex = pattern.IndexOf('Y');
            if (storePromotionIdIndex >= 0)
            {
                int numStorePromotionIdChars = 1;
                for (int i = storePromotionIdIndex + 1; i < pattern.Length; i++)
                {
                    if (pattern[i] != 'Y')
                    {
                        break;
                    }

                    numStorePromotionIdChars++;
                }

                if (numStorePromotionIdChars <= 0 || numStorePromotionIdChars > 4)
                {
                    Trace.Trc("Promotion barcode pattern matching, wrong number of Y characters in pattern {0}",
                              pattern);
                    return false;
                }

                // If str is too short to contain the year digits, the match fails.
                if (str.Length < storePromotionIdIndex + numStorePromotionIdChars)
                    return false;

                // The barcode's digits at the year positions must form a non-zero number.
                int numCodes = SafeConvert.ToInt32(str.Substring(storePromotionIdIndex, numStorePromotionIdChars));
                if (numCodes == 0)
                {
                    return false;
                }

                // The current year's last n digits are taken, where n is the number of Y
                // characters. The barcode's year digits must be at least that value, so a code
                // whose digits are below the current year's is rejected.
                int curYear = SafeConvert.ToInt32(DateTime.Now.Year.ToString().Substring(4 - numStorePromotionIdChars, numStorePromotionIdChars));
                if (curYear > numCodes)
                {
                    return false;
                }
            }

            // Months work the same way as years. Only the first run of 'M' characters is
            // validated, and it must be 1 or 2 characters long.
            int monthIndex = pattern.IndexOf('M');
            if (monthIndex >= 0)
            {
                int numMonthChars = 1;
                for (int i = monthIndex + 1; i < pattern.Length; i++)
                {
                    if (pattern[i] != 'M')
                    {
                        break;
                    }

                    numMonthChars++;
                }

                if (numMonthChars <= 0 || numMonthChars > 2)
                {
                    Trace.Trc("Promotion barcode pattern matching, wrong number of M characters in pattern {0}",
                              pattern);
                    return false;
                }

                if (str.Length < monthIndex + numMonthChars)
                    return false;

                int numCodes = SafeConvert.ToInt32(str.Substring(monthIndex, numMonthChars));
                if (numCodes == 0)
                {
                    return false;
                }

                // The month is zero-padded to two digits before its last n digits are taken. For
                // example, month 3 is "03" for MM and "3" for M, while month 11 gives "1" for a
                // single M.
                int curMonth = SafeConvert.ToInt32(string.Format("{0:00}", DateTime.Now.Month).Substring(2 - numMonthChars, numMonthChars));
                if (curMonth > numCodes)
                {
                    return false;
                }
            }

            // Without a '*', str and the pattern must have the same length. With a '*', the loop
            // below decides.
            if (str.Length != pattern.Length && pattern.IndexOf("*") < 0)
            {
                // If strings are of different length and pattern contains no *
                return false;
            }

            // Positions holding 'Y', 'M', '?' or '#' accept any character here. The values of the
            // Y and M runs were already checked above.
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] != pattern[i] &&
                    pattern[i] != 'Y' && pattern[i] != 'M' && pattern[i] != '?' && pattern[i] != '#' && pattern[i] != '*')
                {
                    return false;
                }

                if (pattern[i] == '*')
                {
                    // A '*' accepts the rest of str, whatever its length.
                    return true;
                }
            }

            // This line is reached when str has been fully consumed. It matches when str is at
            // least as long as the pattern, or when the next pattern character is '*'. For
            // example, "AB" matches "AB*", but "A" does not match "AB*".
            return str.Length >= pattern.Length || pattern[str.Length] == '*';
        }

        /// <summary>
        /// Checks one article against its menu item's weight limit. The limit is MAX_WEIGHT
        /// multiplied by the parent menu's quantity, and the total is the IN_MENU_WEIGHT of every
        /// non-deleted article in the same menu item. If the total exceeds the limit, an error is
        /// shown and false is returned. Articles outside a menu, the incomplete menu article, and
        /// items without an owner or without MAX_WEIGHT all pass.
        /// </summary>
        private bool ValidateMenuItemWeight(TransArticle article)
        {
            if (!article.BelongsToMenu)
                return true;
            // The incomplete menu article is always valid.
            if (article.Data.ID == _bl.DB.SystemParameters.IncompleteMenuArticleID)
            {
                return true;
            }
            //we checked the incomplete menu article previously, so it cannot be incomplete menu article from here.

            TransMenu parentMenu = article.OwnerMenu;
            TransMenuItem menuItem = article.Owner as TransMenuItem;
            if (menuItem == null || parentMenu == null || menuItem.Data["MAX_WEIGHT"] == null)
            {
                return true;
            }
            // For example, a MAX_WEIGHT of 2 with a menu quantity of 3 allows 6, so articles
            // weighing 2.5, 2.5 and 1.5 (6.5 in total) fail.
            decimal maxItemWeight = SafeConvert.ToDecimal(menuItem.Data["MAX_WEIGHT"]) * parentMenu.GetQuantity(_bl);
            decimal sumOfMenuItemWeight = 0;
            ArrayList menuArticle = menuItem.GetItems(typeof(TransArticle));
            // Every non-deleted article in the item counts toward the sum, whatever its article
            // ID.
            foreach (TransArticle a in menuArticle)
            {
                if (a.Deleted)
                    continue;

                sumOfMenuItemWeight += SafeConvert.ToDecimal(a.Data["IN_MENU_WEIGHT"]);
            }
            if (sumOfMenuItemWeight > maxItemWeight)
            {
                _bl.MsgError(Trl.T("The sum of the articles weights {0} is \n" +
                                    "greater than the allowed weight ({1}).",
                                    sumOfMenuItemWeight.ToString(CultureInfo.InvariantCulture),
                                    maxItemWeight.ToString(CultureInfo.InvariantCulture)));

                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks every menu item in the transaction and stops at the first one that breaks a
        /// limit, showing an error that names the menu. The weight sum is compared first with
        /// MAX_WEIGHT times the menu quantity, then with PopupMaxQuantity times the menu quantity.
        /// </summary>
        private bool ValidateMenusItemWeight(Transaction transaction)
        {
            ArrayList menusItems = transaction.GetItems(typeof(TransMenuItem));
            foreach (TransMenuItem menuItem in menusItems)
            {
                TransMenu owner = menuItem.Owner as TransMenu;

                // An item is skipped when its owner is not a menu, when it has no MAX_WEIGHT, or
                // when the owning menu is deleted. As a result, the PopupMaxQuantity limit is
                // checked only for items that have a MAX_WEIGHT.
                if (owner == null || menuItem.Data["MAX_WEIGHT"] == null || owner.Deleted)
                {
                    continue;
                }

                decimal maxItemWeight = SafeConvert.ToDecimal(menuItem.Data["MAX_WEIGHT"]) * owner.GetQuantity(_bl);
                decimal popupMaxQuantity = menuItem.Data.PopupMaxQuantity * owner.GetQuantity(_bl);

                decimal sumOfMenuItemWeight = 0;
                ArrayList menuArticle = menuItem.GetItems(typeof(TransArticle));

                if (menuArticle.Count == 0)
                {
                    continue;
                }

                foreach (TransArticle a in menuArticle)
                {
                    // The incomplete menu article always passes the validation
                    if (a.Data.ID == _bl.DB.SystemParameters.IncompleteMenuArticleID)
                        continue;

                    if (a.Deleted)
                    {
                        continue;
                    }

                    sumOfMenuItemWeight += SafeConvert.ToDecimal(a.Data["IN_MENU_WEIGHT"]);
                }

                if (sumOfMenuItemWeight > maxItemWeight)
                {
                    _bl.MsgError(
                        Trl.T("Menu: {0}\n" +
                               "The sum of the articles weights {1} is  \n" +
                               "greater than the allowed weight ({2}).",
                               owner.GetDescription(_bl),
                               sumOfMenuItemWeight.ToString(CultureInfo.InvariantCulture),
                               maxItemWeight.ToString(CultureInfo.InvariantCulture)));

                    return false;
                }

                // This second limit reuses the weight sum. For example, with a MAX_WEIGHT of 3, a
                // PopupMaxQuantity of 2 and a quantity of 1, a sum of 2.5 passes the first check
                // but fails this one.
                if (sumOfMenuItemWeight > popupMaxQuantity)
                {
                    _bl.MsgError(
                        Trl.T("Menu: {0}\n" +
                               "The sum of the articles weights {1} is  \n" +
                               "greater than the maximum item quantity ({2}).",
                               owner.GetDescription(_bl),
                               sumOfMenuItemWeight.ToString(CultureInfo.InvariantCulture),
                               popupMaxQuantity.ToString(CultureInfo.InvariantCulture)));

                    return false;
                }
            }
            return true;
        }

    }
}
