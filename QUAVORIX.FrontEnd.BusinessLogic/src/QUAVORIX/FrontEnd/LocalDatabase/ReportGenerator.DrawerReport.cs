/*
 * Builds an XML description of a drawer count and turns it into formatted report text, and
 * separately collects transaction and withdrawal XML files for a date range. ExecuteDrawerReport
 * writes one drawer_print element with header data, one payment element per counted item, the
 * totals, the non-zero differences and any custom values. If the caller supplies its own writer,
 * the element is only appended to it. Otherwise the method picks an XSLT template, lets BL.PM
 * customize the XML and the template, and transforms the XML. GetTransactionFiles walks one folder
 * per day, keeps the files that pass the date and operator checks, strips each through GetFileData
 * and joins the results with a splitter string.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Templates;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
    public partial class ReportGenerator
    {
        #region execute

        /// <summary>
        /// Returns the transformed report text. It returns "" when externalWriter is given, because
        /// the XML then stays in the caller's writer and no template is applied, and also when the
        /// chosen template is blank after trimming.
        /// </summary>
        public string ExecuteDrawerReport(DrawerContentsParameters param, string xsltTemplate, XmlStringWriter externalWriter)
        {
            // These lookup results are declared once and overwritten for each counted item in the
            // loop below.
            DbCurrency dbCurrency;
            DbCreditCard dbCreditCard;
            DbPayment dbPayment;

            // The finally block closes the wait message on every exit, including the early return
            // for an external writer and any exception thrown while writing or transforming.
            try
            {
                XmlStringWriter documentWriter;

                // write a line "Print in process..."
                if (externalWriter == null)
                {
                    // The wait message is shown only when this call owns the writer and will do
                    // the transform itself.
                    BL.WarningInformation(Trl.T("Print in process...\nPlease wait"));
                    documentWriter = new XmlStringWriter();
                }
                else
                    documentWriter = externalWriter;

                // write all our report xml data
                documentWriter.WriteStartElement("drawer_print");

                // Outside training mode the training element is left out entirely rather than
                // written with a false value.
                if (param.Training)
                {
                    // This is training
                    documentWriter.WriteElement("training", "Training mode");
                }
                // Three labels are possible: a print-only request always gets "Drawer count", and
                // otherwise IsInitDrawerCount chooses between the initial and the final label.
                if (!param.IsPrintOnly)
                {
                   if (param.IsInitDrawerCount)
                      documentWriter.WriteElement("drawer_count", "Initial drawer count");
                   else
                      documentWriter.WriteElement("drawer_count", "Final drawer count");
                }
                else
                {
                   documentWriter.WriteElement("drawer_count", "Drawer count");
                }

                // Shop and till data come from the till of the current database, not from param.
                documentWriter.AddShopTillInfo(BL.DB, BL.DB.Till.ID);

                // The cashier is the shift operator and printed_by is the operator logged in now.
                // Either element is skipped when its operator is null, so both, one or neither may
                // appear.
                if (param.ShiftOperatorCredentials != null)
                    documentWriter.AddOperatorInfo(BL.DB, param.ShiftOperatorCredentials.ID, "cashier");

                if (BL.CurrentOperator != null)
                    documentWriter.AddOperatorInfo(BL.DB, BL.CurrentOperator.ID, "printed_by");

                documentWriter.WriteElement("drawer_used", param.DrawerUsed.ToString());
                // "G" gives the general short-date long-time pattern of the culture in
                // Trl.LocalFormat.
                documentWriter.WriteElement("timestamp", param.DrawerCount.TimeStamp.ToString("G", Trl.LocalFormat));
                documentWriter.WriteElement("retries", param.DrawerCount.CurrentRetries);
                documentWriter.WriteElement("added_cash_input", param.DrawerCount.AddedCashInput);
                // The operation-type element is written only when the system country code is FR.
                if (BL.DB.SystemParameters.Country == DbSystemParameters.CountryCodes.FR)
                {
                    documentWriter.WriteElement("operation-type", "DRAWER");
                }

                // Coins count as in use when at least one note_amounts row has is_coin = 1. This
                // flag gates both the is_coin lookup for each cash item and the notes and coins
                // totals written after the loop.
                bool useCoins = SafeConvert.ToInt32(BL.DB.ExecuteScalar("SELECT count(*) FROM note_amounts WHERE is_coin = 1")) > 0;
                documentWriter.WriteElement("use_coins", useCoins);
                // A null item list produces no payment elements, but every total below is still
                // written.
                if (param.DrawerCountItems != null)
                    foreach (DbDrawerCountItem itm in param.DrawerCountItems)
                    {
                        documentWriter.WriteStartElement("payment");
                        documentWriter.WriteElement("count_type", itm.Type);
                        string descr = itm.Description;
                        // Currency descriptions are cut to 10 characters and all other types to
                        // 18. For example, a 14-character currency description keeps its first 10
                        // characters, while the same text on a cash item stays whole.
                        if (itm.Type == DbDrawerCountItem.CountType.Currencies && descr.Length > 10)
                            descr = descr.Substring(0, 10);
                        else if (descr.Length > 18)
                            descr = descr.Substring(0, 18);
                        documentWriter.WriteElement("description", descr);

                        if (itm.Type == DbDrawerCountItem.CountType.Cash)
                        {
                            documentWriter.WriteElement("counter_ident", itm.CountID);
                            if (useCoins)
                            {
                                // This runs one extra query for each cash item, and only when
                                // coins are in use.
                                documentWriter.WriteElement("is_coin", SafeConvert.ToBoolean(BL.DB.ExecuteScalar(string.Format("SELECT is_coin FROM note_amounts WHERE id = {0}", itm.CountID))));
                            }
                        }

                        if (itm.Type == DbDrawerCountItem.CountType.CreditCards)
                        {
                            documentWriter.WriteElement("creditcard_id", itm.CreditCardID);
                            dbCreditCard = BL.DB.GetCreditCardByID(itm.CreditCardID);
                            if (dbCreditCard != null)
                            {
                                documentWriter.WriteElement("creditcard_code", dbCreditCard.Code);
                                documentWriter.WriteElement("creditcard_description", dbCreditCard.Description);
                            }
                            // The sold amount is looked up by card ID in SoldCreditCards and falls
                            // back to 0 when the card sold nothing. It is written even when the
                            // card record itself was not found.
                            documentWriter.WriteElement("creditcard_sold", param.DrawerCount.SoldCreditCards.ContainsKey(itm.CreditCardID) ? param.DrawerCount.SoldCreditCards[itm.CreditCardID] : 0);
                        }

                        if (itm.Type == DbDrawerCountItem.CountType.Vouchers)
                        {
                            documentWriter.WriteElement("voucher_id", itm.VoucherID);
                            DbVoucher dbVoucher = BL.DB.GetVoucherByID(itm.VoucherID);
                            // Unlike credit cards and currencies, voucher_sold is written only
                            // when the voucher record exists, so a missing voucher leaves no sold
                            // figure.
                            if (dbVoucher != null)
                            {
                                documentWriter.WriteElement("voucher_code", dbVoucher.Code);

                                dbPayment = BL.DB.GetPaymentByID(dbVoucher.PaymentID);
                                if (dbPayment != null)
                                {
                                    documentWriter.WriteElement("voucher_payment_code", dbPayment.Code);
                                    documentWriter.WriteElement("voucher_payment_description", dbPayment.Description);
                                }

                                documentWriter.WriteElement("voucher_sold", param.DrawerCount.SoldVouchers.ContainsKey(itm.VoucherID) ? param.DrawerCount.SoldVouchers[itm.VoucherID] : 0);
                            }
                        }

                        // Currency items keep NewQuantity as it is. The else branch converts it
                        // for every other type, and if the value holds a fraction Convert.ToInt32
                        // rounds it to the nearest integer, with halves going to the even one (2.5
                        // becomes 2).
                        if (itm.Type == DbDrawerCountItem.CountType.Currencies)
                        {
                            documentWriter.WriteElement("currency_id", itm.CurrencyID);
                            documentWriter.WriteElement("new_quantity", itm.NewQuantity);
                            dbCurrency = BL.DB.GetCurrencyByID(itm.CurrencyID);
                            if (dbCurrency != null)
                            {
                                documentWriter.WriteElement("currency_code", dbCurrency.Code);
                                documentWriter.WriteElement("currency_description", dbCurrency.Description);
                            }
                            documentWriter.WriteElement("currency_sold", param.DrawerCount.SoldCurrencies.ContainsKey(itm.CurrencyID) ? param.DrawerCount.SoldCurrencies[itm.CurrencyID] : 0);
                        }
                        else
                        {
                            documentWriter.WriteElement("new_quantity", Convert.ToInt32(itm.NewQuantity));
                        }

                        documentWriter.WriteElement("new_value", itm.NewValue);
                        // Only currency items carry currency_value next to new_value.
                        if (itm.Type == DbDrawerCountItem.CountType.Currencies)
                        {
                            documentWriter.WriteElement("currency_value", itm.CurrencyValue);
                        }

                        // Closes the payment element opened at the top of this iteration.
                        documentWriter.WriteEndElement();
                    }

                // The summary figures are written for every report, whether or not any items were
                // counted.
                documentWriter.WriteElement("old_cash_Amount", param.DrawerCount.OldCashAmount);
                documentWriter.WriteElement("new_cash_Amount", param.DrawerCount.NewCashAmount);
                // The split into notes and coins is written only when coins are in use, matching
                // the per-item is_coin flag.
                if (useCoins)
                {
                    documentWriter.WriteElement("notes_amount", param.DrawerCount.NotesAmount);
                    documentWriter.WriteElement("coins_amount", param.DrawerCount.CoinsAmount);
                }
                documentWriter.WriteElement("total_amount_sold", param.DrawerCount.TotalAmountSold);
                // withdrawals_total and total_withdrawals come from two different properties,
                // TotalWithdrawals and WithdrawalsTotal, so the element names and their sources
                // must not be swapped.
                documentWriter.WriteElement("withdrawals_total", param.DrawerCount.TotalWithdrawals);


                documentWriter.WriteElement("total_withdrawals", param.DrawerCount.WithdrawalsTotal);
                documentWriter.WriteElement("withdrawals_currencies", param.DrawerCount.WithdrawalsCurrencies);
                documentWriter.WriteElement("withdrawals_creditcards", param.DrawerCount.WithdrawalsCreditCards);
                documentWriter.WriteElement("withdrawals_cheques", param.DrawerCount.WithdrawalsCheques);
                documentWriter.WriteElement("withdrawals_vouchers", param.DrawerCount.WithdrawalsVouchers);
                documentWriter.WriteElement("withdrawals_debitors", param.DrawerCount.WithdrawalsDebitors);
                documentWriter.WriteElement("deposits_total", param.DrawerCount.TotalDeposits);

                // As with withdrawals, total_deposits comes from DepositsTotal, while
                // deposits_total above comes from TotalDeposits.
                documentWriter.WriteElement("total_deposits", param.DrawerCount.DepositsTotal);
                documentWriter.WriteElement("deposits_currencies", param.DrawerCount.DepositsCurrencies);
                documentWriter.WriteElement("initial_amount", param.InitialDrawerCountAmount);
                documentWriter.WriteElement("initial_counted_cash", param.DrawerCount.InitialCashAmount);
                documentWriter.WriteElement("initial_counted_currencies", param.DrawerCount.InitialCurrenciesAmount);
                documentWriter.WriteElement("counted_payments_cash", param.DrawerCount.CountedCashAmount);
                documentWriter.WriteElement("counted_payments_currencies", param.DrawerCount.CountedCurrenciesAmount);
                documentWriter.WriteElement("counted_payments_creditcards", param.DrawerCount.CountedCreditCardsAmount);
                documentWriter.WriteElement("counted_payments_vouchers", param.DrawerCount.CountedVouchersAmount);
                documentWriter.WriteElement("counted_payments_cheques", param.DrawerCount.CountedChequesAmount);
                documentWriter.WriteElement("sold_payments_cash", param.DrawerCount.SoldCashAmount);
                documentWriter.WriteElement("sold_payments_currencies", param.DrawerCount.SoldCurrenciesAmount);
                documentWriter.WriteElement("sold_payments_creditcards", param.DrawerCount.SoldCreditCardsAmount);
                documentWriter.WriteElement("sold_payments_vouchers", param.DrawerCount.SoldVouchersAmount);
                documentWriter.WriteElement("sold_payments_cheques", param.DrawerCount.SoldChequesAmount);
                documentWriter.WriteElement("sold_payments_debitors", param.DrawerCount.SoldDebitorsAmount);
                documentWriter.WriteElement("sold_payments_subsidies", param.DrawerCount.SoldSubsidiesAmount);
                documentWriter.WriteElement("sold_payments_customer_cards", param.DrawerCount.SoldCustomercardsAmount);

                documentWriter.WriteElement("prepayments_cash", param.DrawerCount.PrepayCashAmount);
                documentWriter.WriteElement("prepayments_cheques", param.DrawerCount.PrepayChequesAmount);
                documentWriter.WriteElement("prepayments_creditcards", param.DrawerCount.PrepayCreditcardsAmount);
                documentWriter.WriteElement("prepayments_vouchers", param.DrawerCount.PrepayVouchersAmount);
                // The pre-collected and post-collected split of customer card and prepayment
                // amounts appears only when the prepayment country rules are active. The combined
                // prepayment amounts above are written in every case.
                if (BL.PPM.UsePrepayCountrySpecialRules)
                {
                    documentWriter.WriteElement("sold_payments_customer_cards_precollected", param.DrawerCount.SoldCustomercardsAmountPreCollected);
                    documentWriter.WriteElement("sold_payments_customer_cards_postcollected", param.DrawerCount.SoldCustomercardsAmountPostCollected);
                    documentWriter.WriteElement("prepayments_cash_precollected", param.DrawerCount.PrepayCashAmountPreCollected);
                    documentWriter.WriteElement("prepayments_cash_postcollected", param.DrawerCount.PrepayCashAmountPostCollected);
                    documentWriter.WriteElement("prepayments_cheques_precollected", param.DrawerCount.PrepayChequesAmountPreCollected);
                    documentWriter.WriteElement("prepayments_cheques_postcollected", param.DrawerCount.PrepayChequesAmountPostCollected);
                    documentWriter.WriteElement("prepayments_creditcards_precollected", param.DrawerCount.PrepayCreditcardsAmountPreCollected);
                    documentWriter.WriteElement("prepayments_creditcards_postcollected", param.DrawerCount.PrepayCreditcardsAmountPostCollected);
                    documentWriter.WriteElement("prepayments_vouchers_precollected", param.DrawerCount.PrepayVouchersAmountPreCollected);
                    documentWriter.WriteElement("prepayments_vouchers_postcollected", param.DrawerCount.PrepayVouchersAmountPostCollected);
                }

                documentWriter.WriteElement("difference_payments_cash", param.DrawerCount.DifferenceCashAmount);
                documentWriter.WriteElement("difference_payments_currencies", param.DrawerCount.DifferenceCurrenciesAmount);
                // The details block is written only when at least one currency has a non-zero
                // difference, and currencies with a zero difference are left out of it.
                if (param.DrawerCount.DifferenceCurrencies.Any(x => x.Value != 0))
                {
                    documentWriter.WriteStartElement("difference_payments_currencies_details");
                    foreach (var x in param.DrawerCount.DifferenceCurrencies.Where(x => x.Value != 0))
                    {
                        DbCurrency dbCurr = BL.DB.GetCurrencyByID(x.Key);
                        documentWriter.WriteStartElement("currency");
                        documentWriter.WriteElement("currency_id", dbCurr.ID);
                        documentWriter.WriteElement("currency_code", dbCurr.Code);
                        documentWriter.WriteElement("currency_difference_quantity", x.Value);
                        // The difference value is the quantity divided by the currency's Change.
                        // For example, a difference of 50 with Change 2 is written as 25.
                        documentWriter.WriteElement("currency_difference_value", x.Value / dbCurr.Change);
                        documentWriter.WriteEndElement();
                    }
                    documentWriter.WriteEndElement();
                }
                documentWriter.WriteElement("difference_payments_credit_cards", param.DrawerCount.DifferenceCreditCardsAmount);
                // Credit card differences are written only for cards with a non-zero difference.
                // The value is written as it stands, with no conversion.
                if (param.DrawerCount.DifferenceCreditCards.Any(x => x.Value != 0))
                {
                    documentWriter.WriteStartElement("difference_payments_credit_cards_details");
                    foreach (var x in param.DrawerCount.DifferenceCreditCards.Where(x => x.Value != 0))
                    {
                        DbCreditCard dbCC = BL.DB.GetCreditCardByID(x.Key);
                        documentWriter.WriteStartElement("credit_card");
                        documentWriter.WriteElement("credit_card_id", dbCC.ID);
                        documentWriter.WriteElement("credit_card_code", dbCC.Code);
                        documentWriter.WriteElement("credit_card_description", dbCC.Description);
                        documentWriter.WriteElement("credit_card_difference_value", x.Value);
                        documentWriter.WriteEndElement();
                    }
                    documentWriter.WriteEndElement();
                }
                documentWriter.WriteElement("difference_payments_vouchers", param.DrawerCount.DifferenceVouchersAmount);
                // Voucher differences follow the same rule: vouchers with a zero difference are
                // skipped, and the block is omitted when none remain.
                if (param.DrawerCount.DifferenceVouchers.Any(x => x.Value != 0))
                {
                    documentWriter.WriteStartElement("difference_payments_vouchers_details");
                    foreach (var x in param.DrawerCount.DifferenceVouchers.Where(x => x.Value != 0))
                    {
                        DbVoucher dbVoucher = BL.DB.GetVoucherByID(x.Key);
                        documentWriter.WriteStartElement("voucher");
                        documentWriter.WriteElement("voucher_id", dbVoucher.ID);
                        documentWriter.WriteElement("voucher_code", dbVoucher.Code);
                        documentWriter.WriteElement("voucher_description", dbVoucher.Description);
                        documentWriter.WriteElement("voucher_difference_value", x.Value);
                        documentWriter.WriteEndElement();
                    }
                    documentWriter.WriteEndElement();
                }
                documentWriter.WriteElement("difference_payments_cheques", param.DrawerCount.DifferenceChequesAmount);

                // Each custom value becomes an element named after its FieldName, so FieldName
                // must be a valid XML element name. An empty array leaves out custom_values
                // altogether.
                if (param.CustomValues.Length > 0)
                {
                    documentWriter.WriteStartElement("custom_values");
                    foreach (CustomDrawerCountValueParameters prm in param.CustomValues)
                    {
                        documentWriter.WriteStartElement(prm.FieldName);
                        documentWriter.WriteAttribute("description", prm.Description);
                        documentWriter.WriteString(prm.Amount);
                        documentWriter.WriteEndElement(); //<!--fieldName-->
                    }
                    documentWriter.WriteEndElement(); //<!--custom_values-->
                }
                // Every start element written above must be closed by this point, so the root can
                // be closed here and the XML is balanced.
                documentWriter.WriteEndElement(); //<!--drawer_print-->

                // The caller owns the writer and may add more content before producing its own
                // output, so no template is looked up and nothing is transformed here.
                if (externalWriter != null)
                    // Just return the external writer
                    return "";

                // The XML of the whole writer is turned into a string here, and both the printed
                // and the journal transforms start from it.
                string reportData = documentWriter.ToString();
                string formattedReportData = "";

                // get the report template
                DbReportTemplate dbReportTemplate = new DbReportTemplate();
                // Templates are chosen in this order: a shop DrawerCountTemplateID greater than 0
                // wins over the xsltTemplate argument, the argument comes next, and the embedded
                // DrawerCountTemplate.xslt resource is used last.
                if (BL.DB.Shop.DrawerCountTemplateID > 0)
                {
                    dbReportTemplate.Template = BL.DB.GetTemplateByIDOrFile(BL.DB.Shop.DrawerCountTemplateID);
                }
                else if (string.IsNullOrEmpty(xsltTemplate))
                    dbReportTemplate.Template = BLResourceHelper.GetTemplate("DrawerCountTemplate.xslt");
                else
                    dbReportTemplate.Template = xsltTemplate;

                // allow customization of drawer count report
                BL.PM.CustomizeDrawerCountReport(param, ref reportData, ref dbReportTemplate.Template);
                // The trace runs after the customization step, so the logged XML is the same XML
                // that gets transformed.
                if (traceReportXML)
                    Trace.Trc(reportData);

                // try to print
                if (dbReportTemplate.Template.Trim() != "")
                {
                    // Page-paragraph templates go through the page-process transform and all other
                    // templates through the plain XSLT transform. When the template is blank,
                    // formattedReportData stays "".
                    if (XMLTransformer.IsPageParagraphTemplate(dbReportTemplate.Template))
                        formattedReportData = BL.TransformXmlDataPageProcess(reportData, dbReportTemplate.Template);
                    else
                        formattedReportData = BL.TransformXmlData(reportData, dbReportTemplate.Template);

                    // The journal entry is written only when report tracing is on. It uses the
                    // shop's journal template if one is set and not blank, and otherwise reuses
                    // the printed output.
                    if (traceReportXML)
                    {
                        string drawerCountDisplayData = formattedReportData;
                        string finalTemplate = dbReportTemplate.Template;
                        if (BL.DB.Shop.DrawerCountJournalTemplateID > 0)
                        {
                            finalTemplate = BL.DB.GetTemplateByIDOrFile(BL.DB.Shop.DrawerCountJournalTemplateID);
                            if (finalTemplate.Trim() != "")
                            {
                                // The journal template is applied to the same reportData as the
                                // printed template, using the same test to pick the transform.
                                if (XMLTransformer.IsPageParagraphTemplate(finalTemplate))
                                    drawerCountDisplayData = BL.TransformXmlDataPageProcess(reportData, finalTemplate);
                                else
                                    drawerCountDisplayData = BL.TransformXmlData(reportData, finalTemplate);
                            }
                        }
                        BL.JM.JournalTime(BL, Trl.TS("Drawer count result"));
                        BL.JM.JournalTime(BL, "----------->");
                        // The display text goes through the PrintJournal coordination event, and
                        // that event's result, cast to string, is what reaches the journal.
                        BL.JM.Journal(BL, (string)BL.CoordinEvent(BLogic.BLogicEvents.PrintJournal, drawerCountDisplayData));
                        BL.JM.JournalTime(BL, "<-----------");
                    }
                }
                // This returns the printed output, not the journal display text.
                return formattedReportData;
            }
            finally
            {
                // Runs even when no wait message was shown because an external writer was used.
                BL.WarningClose(false);
            }
        }

        #endregion execute

        /// <summary>
        /// Scans one folder per calendar day, named yyyy-MM-dd under DbTransactionsBaseDir, from
        /// the first day to the last day inclusive. Within each day, transaction files are added
        /// before withdrawal files. Each kept file's XML is followed by the splitter, and the last
        /// splitter is removed at the end.
        /// </summary>
        internal string GetTransactionFiles(DateTime dateTimeFrom, DateTime dateTimeTo, bool useBookkeepingDate, int operatorID, bool training, string transactionFilePatternOverride, string splitter)
        {
            Trace.Trc("P2P transaction data requested from {0} to {1} for operator {2}, training={3}", dateTimeFrom, dateTimeTo, operatorID, training);
            DateTime dateFrom = dateTimeFrom.Date;
            DateTime dateTo = dateTimeTo.Date;
            // With bookkeeping dates, one extra day is scanned on each side and the file name
            // check is skipped. The date decision is then left entirely to IsDateOperatorValid
            // inside GetFileData.
            if (useBookkeepingDate)
            {
                dateFrom = dateFrom.AddDays(-1);
                dateTo = dateTo.AddDays(1);
            }
            int transactionCount = 0;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            while (dateFrom <= dateTo)
            {
                // The folder name is appended with no separator, so DbTransactionsBaseDir must
                // already end with a path separator.
                string transactionDir = BL.DB.DbTransactionsBaseDir + dateFrom.ToString("yyyy-MM-dd");
                if (Directory.Exists(transactionDir))
                {
                    // A pattern override changes only the transaction file search. Withdrawal
                    // files always use the fixed patterns further down.
                    var filenameFilter = transactionFilePatternOverride;
                    if (filenameFilter == null)
                    {
                        filenameFilter = training ? "*Training*#*.xml" : "*Trn*#*.xml";
                    }
                    string[] fList = Directory.GetFiles(transactionDir, filenameFilter);
                    foreach (string fil in fList)
                    {
                        // Without bookkeeping dates, the timestamp taken from the file name must
                        // lie within the full date-time bounds, both ends included. The day
                        // folders alone only narrow the search to whole days.
                        if (!useBookkeepingDate)
                        {
                            var dFile = BL.DB.GetDateFromFilename(fil);
                            if (dFile < dateTimeFrom || dFile > dateTimeTo)
                                continue;
                        }
                        // A null result means the file could not be read, had no root element, or
                        // failed the date and operator check. Such a file adds nothing and is not
                        // counted.
                        string fileData = GetFileData(fil, dateTimeFrom, dateTimeTo, useBookkeepingDate, operatorID);
                        if (fileData != null)
                        {
                            sb.Append(fileData);
                            sb.Append(splitter);
                            transactionCount++;
                        }
                    }
                    // Withdrawal files are added to the output but are not included in
                    // transactionCount, so the traced count covers transaction files only.
                    filenameFilter = training ? "TrainWithdrawal*#*.xml" : "Withdrawal*#*.xml";
                    fList = Directory.GetFiles(transactionDir, filenameFilter);
                    foreach (string fil in fList)
                    {
                        if (!useBookkeepingDate)
                        {
                            var dFile = BL.DB.GetDateFromFilename(fil);
                            if (dFile < dateTimeFrom || dFile > dateTimeTo)
                                continue;
                        }
                        string fileData = GetFileData(fil, dateTimeFrom, dateTimeTo, useBookkeepingDate, operatorID);
                        if (fileData != null)
                        {
                            sb.Append(fileData);
                            sb.Append(splitter);
                        }
                    }
                }
                dateFrom = dateFrom.AddDays(1);
            }
            Trace.Trc("P2P transaction data terminated: {0} transactions returned", transactionCount);
            // Removes the splitter after the last file. When nothing was added the builder is
            // empty and "" is returned, and a length equal to a single splitter is left as it is.
            if (sb.Length > splitter.Length)
                sb.Length -= splitter.Length;
            return sb.ToString();
        }

        /// <summary>
        /// Returns the file's XML after removing the trans_printjobs children of the root and,
        /// under every other root child, each child node that lacks a type attribute. It returns
        /// null when the root is missing, the date and operator check fails, or any exception
        /// occurs.
        /// </summary>
        private string GetFileData(string file, DateTime dateTimeFrom, DateTime dateTimeTo, bool useBookkeepingDate, int operatorID)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                using (StreamReader sr = new StreamReader(file))
                    doc.Load(sr);
                XmlNode docNode = doc.DocumentElement;
                if (docNode == null)
                    return null;
                if (!IsDateOperatorValid(doc, dateTimeFrom, dateTimeTo, useBookkeepingDate, operatorID))
                    return null;
                XmlNodeList docNodes = docNode.ChildNodes;
                // The loop runs backwards because RemoveChild changes the live ChildNodes list.
                // Going forward would skip the node that follows each removed one.
                for (int i = docNodes.Count - 1; i >= 0; i--)
                {
                    XmlNode node = docNodes[i];
                    // it's not sent to the client interface
                    if (node.Name == "trans_printjobs")
                    {
                        docNode.RemoveChild(node);
                    }
                    else
                    {
                        XmlNodeList nodeChildNodes = node.ChildNodes;
                        for (int j = nodeChildNodes.Count - 1; j >= 0; j--)
                        {
                            XmlNode itemNode = nodeChildNodes[j];
                            // Attributes is null for non-element nodes such as text or comments,
                            // so those nodes are removed together with elements that have no type
                            // attribute.
                            if (itemNode.Attributes == null ||
                                itemNode.Attributes["type"] == null)
                                node.RemoveChild(itemNode);
                        }
                    }
                }

                return doc.InnerXml;
            }
            catch (Exception e)
            {
                // Read errors and malformed XML both end here. The file is logged and skipped, and
                // the scan of the other files goes on.
                Trace.LogException(e, "Error reading transaction file " + file);
                return null;
            }
        }

        /// <summary>
        /// A plain holder of till and shop codes and descriptions, with public fields and no
        /// behaviour.
        /// </summary>
        public class P2PTill
        {
            public string TillCode;
            public string TillDescription;
            public string ShopCode;
            public string ShopDescription;
        }
    }
}
