/*
 * Builds report output from a statistics DataSet and the till's shift records. The entry point
 * that takes only a template fills a ReportInputParameters from the template, the current shifts
 * and user prompts. It passes them to the main ExecuteReport, then previews and prints the result.
 * The main ExecuteReport waits for table synchronization through GetReportData, fills the DataSet
 * and writes a "report" XML document with header fields, statistics sections, shift and
 * grand-total data, Sweden-only petty cash and plugin tables. It then transforms that XML with the
 * template's own text. AnalizeDBTransactionFileForPrintCount separately folds reprint or training
 * counts from serialized transaction files into the same DataSet's StatAdditionaInfo row.
 */
using System;
using System.Data;

using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.FrontEnd.Templates;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Persist.Base;
using QUAVORIX.Serialization.XMLs;
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.LocalDatabase
{
public partial class ReportGenerator
{

    /// <summary>
    /// When true, ExecuteReport writes the full report XML to the trace and journals the
    /// transformed result between marker lines. It is false by default, so neither happens.
    /// </summary>
    public bool traceReportXML = false;

    #region GatherData

    /// <summary>
    /// Adds print statistics from serialized Transaction files to row 0 of the StatAdditionaInfo
    /// table, starting from the values already in that row. It writes back only the reprint pair or
    /// only the training pair, chosen by isTraining. The table must exist and hold at least one
    /// row, or the first read throws before any file is read.
    /// </summary>
    private void AnalizeDBTransactionFileForPrintCount(string[] files, bool useBookkeepingDate, DateTime dateTimeFrom, DateTime dateTimeTo, DataSet dataset, bool isTraining)
    {
        // The four running totals start from the row's current contents, so calling this again on
        // the same DataSet adds to the earlier totals instead of replacing them.
        decimal reprintReceiptCount = SafeConvert.ToDecimal(dataset.Tables["StatAdditionaInfo"].Rows[0]["reprint_receipt_count"], null);
        decimal trainingReceiptCount = SafeConvert.ToDecimal(dataset.Tables["StatAdditionaInfo"].Rows[0]["training_receipt_count"], null);
        decimal reprintReceiptAmount = SafeConvert.ToDecimal(dataset.Tables["StatAdditionaInfo"].Rows[0]["reprint_receipt_amount"], null);
        decimal trainingReceiptAmount = SafeConvert.ToDecimal(dataset.Tables["StatAdditionaInfo"].Rows[0]["training_receipt_amount"], null);

        foreach (string file in files)
        {
            // Each file gets its own try block. A file that throws while being deserialized or
            // analysed is logged and skipped, and the remaining files are still processed.
            try
            {
                Transaction trx = Serializator.DeserializeFile<Transaction>(file);

                if (trx != null)
                {

                    DateTime tmpDate;

                    // The transaction's own bookkeeping date or the date BL.DB.GetDateFromFilename
                    // returns for the file name is tested against the range. Both ends of the
                    // range are inclusive.
                    if (useBookkeepingDate)
                    {
                        tmpDate = trx.BookkeepingDate;
                    }
                    else
                    {
                        tmpDate = BL.DB.GetDateFromFilename(file);
                    }

                    if (tmpDate >= dateTimeFrom && tmpDate <= dateTimeTo)
                    {
                        int printCount = trx.GetOverallPrintCount(BL);

                        // Outside training, only a receipt printed more than once counts. Its
                        // extra prints are added to the count and its total is added once. For
                        // example, a receipt printed 3 times with Total 12.50 adds 2 to
                        // reprint_receipt_count and 12.50 to reprint_receipt_amount. A receipt
                        // printed once adds nothing.
                        if (!isTraining)
                        {
                            if (printCount > 1)
                            {
                                reprintReceiptCount += printCount - 1;
                                reprintReceiptAmount += trx.Total;
                            }
                        }
                        else
                        {
                            // In training mode every print counts, the first one included, so a
                            // receipt printed twice adds 2 to the count and its total once to the
                            // amount.
                            trainingReceiptCount += printCount;
                            trainingReceiptAmount += trx.Total;
                        }

                    }
                }
            }
            catch (Exception ex)
            {

                Trace.LogException(ex, "Error during analysis of file" + file, true);

                continue;
            }
        }

        // Only the pair that matches isTraining is stored back. The other pair was read above but
        // is left in the row unchanged.
        if (!isTraining)
        {
            dataset.Tables["StatAdditionaInfo"].Rows[0]["reprint_receipt_count"] = reprintReceiptCount;
            dataset.Tables["StatAdditionaInfo"].Rows[0]["reprint_receipt_amount"] = reprintReceiptAmount;
        }
        else
        {
            dataset.Tables["StatAdditionaInfo"].Rows[0]["training_receipt_count"] = trainingReceiptCount;
            dataset.Tables["StatAdditionaInfo"].Rows[0]["training_receipt_amount"] = trainingReceiptAmount;
        }
    }
    #endregion

    #region GetReportData
    /// <summary>
    /// Blocks until table synchronization is no longer reported, shows progress messages when
    /// param.ShowMessages is set, and then delegates to FillDataset. FillDataset returns the
    /// DataSet and the two till lists.
    /// </summary>
    public DataSet GetReportData(ReportInputParameters param, bool training, out List<P2PTill> p2pTills, out List<P2PTill> nonIncludedTills)
    {

        // The loop repeats for as long as WaitSyncTables returns true. The 300 ms sleep and the
        // warning sit inside the ShowMessages branch, so without messages the loop polls again
        // straight away.
        while (BL.DBM.Suspensions.WaitSyncTables(""))
        {
            if (param.ShowMessages)
            {

                BL.WarningInformation(Trl.T("Tables synchronization in progress...\nPlease wait"));

                System.Threading.Thread.Sleep(300);
            }
        }
        if (param.ShowMessages)
        {

            // Closes the synchronization warning before opening the calculation warning. The
            // calculation warning stays open until the finally block in the main ExecuteReport
            // closes it.
            BL.WarningClose(false);

            BL.WarningInformation(Trl.T("Calculation in progress...\nPlease wait (this might take up to 5 minutes)"));
        }

        return FillDataset(param, training, null, out p2pTills, out nonIncludedTills);
    }
    #endregion

    #region ExecuteReport

    /// <summary>
    /// Passes a local copy of the shift reference to the ref overload. If that overload reassigns
    /// its ref parameter, the caller's variable still holds the original reference.
    /// </summary>
    [Obsolete]
    public string ExecuteReport(DbReportTemplate template, ReportInputParameters param, DbShift shift, DbShift lastPrimaryTillClosing, bool training)
    {
        DbShift shiftCopy = shift;

        return ExecuteReport(template, param, ref shiftCopy, lastPrimaryTillClosing, training);
    }

    /// <summary>
    /// Gathers the statistics, writes them as a "report" XML element and transforms the XML with
    /// template.Template. It returns the transformed text. It returns an empty string when the
    /// template text is empty or whitespace, or when any exception is thrown. When
    /// lastPrimaryTillClosing is given and shift is not null, it also sets shift's three grand
    /// totals.
    /// </summary>
    public string ExecuteReport(DbReportTemplate template, ReportInputParameters param, ref DbShift shift, DbShift lastPrimaryTillClosing, bool training)
    {
        Trace.Trc("ReportGenerator.ExecuteReport: enter");

        try
        {

            // True only when a till filter is set and both the shop and operator filters are zero.
            // It later decides whether grand totals and Sweden petty cash are written when no
            // shift is given.
            bool isShopReport = param.TillID != 0 && param.ShopID == 0 && param.OperatorID == 0;
            List<P2PTill> p2pTills, nonIncludedTills;

            DataSet dataset = GetReportData(param, training, out p2pTills, out nonIncludedTills);

            XmlStringWriter xmlWriter = new XmlStringWriter();
            xmlWriter.WriteStartElement("report");

            xmlWriter.WriteElement("template_code", template.Code);
            xmlWriter.WriteElement("template_description", template.Description);
            // Country code 250 is the only case that adds the operation-type element, and its
            // value is always CLOSING.
            if ((int)BL.DB.SystemParameters.Country == 250)
                xmlWriter.WriteElement("operation-type", "CLOSING");

            // Bookkeeping-date reports print the range with the short date pattern "d". Time-based
            // reports use "G", which adds the time of day, because their boundaries fall within a
            // day.
            if (param.UseBookkeepingDate)
            {
                xmlWriter.WriteElement("start_date", param.StartDate.ToString("d", Trl.LocalFormat));
                xmlWriter.WriteElement("end_date", param.EndDate.ToString("d", Trl.LocalFormat));
            }
            else
            {
                xmlWriter.WriteElement("start_date", param.StartDate.ToString("G", Trl.LocalFormat));
                xmlWriter.WriteElement("end_date", param.EndDate.ToString("G", Trl.LocalFormat));
            }

            xmlWriter.WriteElement("print_date", System.DateTime.Now.ToString("G", Trl.LocalFormat));

            xmlWriter.WriteElement("system-currency", BL.DB.SystemParameters.SystemCurrency);
            xmlWriter.WriteElement("system-country", BL.DB.SystemParameters.Country);

            // These boolean flags let the template tell which filters were applied. A filter
            // counts as active when its ID is not zero.
            xmlWriter.WriteElement("bookkeeping_date_filter", param.UseBookkeepingDate);
            xmlWriter.WriteElement("cashier_filter", param.OperatorID != 0);
            xmlWriter.WriteElement("till_filter", param.TillID != 0);
            xmlWriter.WriteElement("shop_filter", param.ShopID != 0);
            xmlWriter.WriteElement("local_database", param.UseLocalDB);
            xmlWriter.WriteElement("training", training);

            // Each till in the two lists FillDataset returned becomes its own element with the
            // same four child fields. The two lists differ only in the element name, p2p-till or
            // non-included-till.
            if (p2pTills != null)
            {
                foreach (P2PTill p2pTill in p2pTills)
                {
                    xmlWriter.WriteStartElement("p2p-till");
                    xmlWriter.WriteElement("till-code", p2pTill.TillCode);
                    xmlWriter.WriteElement("till-description", p2pTill.TillDescription);
                    xmlWriter.WriteElement("shop-code", p2pTill.ShopCode);
                    xmlWriter.WriteElement("shop-description", p2pTill.ShopDescription);
                    xmlWriter.WriteEndElement();
                }
            }

            if (nonIncludedTills != null)
            {
                foreach (P2PTill p2pTill in nonIncludedTills)
                {
                    xmlWriter.WriteStartElement("non-included-till");
                    xmlWriter.WriteElement("till-code", p2pTill.TillCode);
                    xmlWriter.WriteElement("till-description", p2pTill.TillDescription);
                    xmlWriter.WriteElement("shop-code", p2pTill.ShopCode);
                    xmlWriter.WriteElement("shop-description", p2pTill.ShopDescription);
                    xmlWriter.WriteEndElement();
                }
            }

            xmlWriter.AddShopTillInfo(BL.DB, BL.DB.Till.ID);

            // The printing operator, the supervisor and the filtered cashier are each added only
            // when present. The role name given to each call tells them apart.
            if (BL.CurrentOperator != null)
                xmlWriter.AddOperatorInfo(BL.DB, BL.CurrentOperator.ID, "printed_by");

            if (BL.OriginalOperator != null)
                xmlWriter.AddOperatorInfo(BL.DB, BL.OriginalOperator.ID, "supervisor");

            if (param.OperatorID != 0)
                xmlWriter.AddOperatorInfo(BL.DB, param.OperatorID, "cashier");

            // These calls each add one statistics section from the DataSet. Offered and discarded
            // articles go through the same method, once for each causal type.
            AddArticles(dataset, xmlWriter);
            AddArticleGroups(dataset, xmlWriter);
            AddMenus(dataset, xmlWriter);
            AddDeletedArticles(dataset, xmlWriter);
            AddDeletedMenus(dataset, xmlWriter);
            AddOfferedDiscardedArticles(dataset, xmlWriter, DbArticleCausal.Types.Offer);
            AddOfferedDiscardedArticles(dataset, xmlWriter, DbArticleCausal.Types.Discard);
            AddNumBills(dataset, xmlWriter);
            AddDiscounts(dataset, xmlWriter);
            AddPromotions(dataset, xmlWriter);
            AddPricelevels(dataset, xmlWriter);
            AddPayments(dataset, xmlWriter);
            AddPrepayments(dataset, xmlWriter);
            AddCreditCards(dataset, xmlWriter);
            AddCreditCardsTerminals(dataset, xmlWriter);
            AddSubsidies(dataset, xmlWriter);
            AddVats(dataset, xmlWriter);
            AddResumedVats(dataset, xmlWriter);
            AddTaxes(dataset, xmlWriter);
            AddDeleteTrans(dataset, xmlWriter);

            AddReversalTrans(dataset, xmlWriter);

            AddServices(dataset, xmlWriter);
            AddAdditionalInfo(dataset, xmlWriter);

            // The per-operator section is left out when the report is already filtered to one
            // cashier.
            if (param.OperatorID == 0)
            {
                AddOperators(dataset, xmlWriter);
            }

            AddOperatorNegativeArticles(dataset, xmlWriter);
            AddWithdrawals(dataset, xmlWriter);

            AddOpenTables(xmlWriter, param);

            // With a shift, a "shift" element is written. It holds the level, and the closing
            // number and bookkeeping date only when they are set (greater than zero and not
            // DateTime.MinValue). The fiscal figures appear only when FiscalClosingNum is
            // positive.
            if (shift != null)
            {
                xmlWriter.WriteStartElement("shift");

                xmlWriter.WriteElement("level", shift.Level);

                if (shift.ClosingNum > 0)
                    xmlWriter.WriteElement("closing-num", shift.ClosingNum);

                if (shift.BookkeepingDate != DateTime.MinValue)
                    xmlWriter.WriteElement("bookkeeping-date", shift.BookkeepingDate.ToString("d", Trl.LocalFormat));

                if (shift.FiscalClosingNum > 0)
                {
                    xmlWriter.WriteElement("fiscal-closing-num", shift.FiscalClosingNum);
                    xmlWriter.WriteElement("fiscal-bills-printed", shift.FiscalBillsPrinted);
                    xmlWriter.WriteElement("fiscal-turnover", shift.FiscalTurnoverAmount);
                    xmlWriter.WriteElement("fiscal-refunds", shift.FiscalRefundsAmount);
                    xmlWriter.WriteElement("fiscal-discounts", shift.FiscalDiscountsAmount);
                    xmlWriter.WriteElement("fiscal-collected", shift.FiscalCollectedAmount);
                    xmlWriter.WriteElement("fiscal-non-collected", shift.FiscalNonCollectedAmount);
                    xmlWriter.WriteElement("fiscal-return-transactions", shift.FiscalReturnTransactions);
                    xmlWriter.WriteElement("fiscal-return-transactions-amount", shift.FiscalReturnTransactionsAmount);
                }

                // With a previous primary till closing, the grand totals are that closing's stored
                // values plus this period's figures from the DataSet. The results are stored on
                // shift and written to the XML.
                if (lastPrimaryTillClosing != null)
                {
                    Trace.Trc("Calculate the new gross amounts for Z reports");

                    decimal grandTurnoverAmount;
                    grandTurnoverAmount = 0;
                    // StatArticles
                    DataTable statArticlesTable = dataset.Tables["StatArticles"];
                    for (int i = 0; i < statArticlesTable.Rows.Count; i++)
                    {
                        DataRow statArticle = statArticlesTable.Rows[i];
                        if (statArticle != null)
                        {
                            // For country code 756, only article rows whose i_article_type is 1
                            // add to turnover. All other countries add every article row. Each
                            // counted row adds its sum_amounts plus its sum_service_amounts.
                            if ((int)BL.DB.SystemParameters.Country == 756)
                            {
                                if (SafeConvert.ToInt32(statArticle["i_article_type"])==1)
                                {
                                    grandTurnoverAmount += Convert.ToDecimal(statArticle["sum_amounts"]) + Convert.ToDecimal(statArticle["sum_service_amounts"]);
                                }
                            }
                            else
                            {
                                grandTurnoverAmount += Convert.ToDecimal(statArticle["sum_amounts"]) + Convert.ToDecimal(statArticle["sum_service_amounts"]);
                            }
                        }
                    }
                    // StatDiscounts
                    DataTable statDiscountsTable = dataset.Tables["StatDiscounts"];
                    for (int i = 0; i < statDiscountsTable.Rows.Count; i++)
                    {
                        DataRow statDiscount = statDiscountsTable.Rows[i];
                        if (statDiscount != null)
                        {
                            // Discount and promotion rows are added as stored, with no sign
                            // change. Any reduction they make therefore depends on the sign of the
                            // values in the DataSet.
                            grandTurnoverAmount += Convert.ToDecimal(statDiscount["sum_amounts"]);
                        }
                    }
                    // StatPromotions
                    DataTable statPromotionsTable = dataset.Tables["StatPromotions"];
                    for (int i = 0; i < statPromotionsTable.Rows.Count; i++)
                    {
                        DataRow statPromotion = statPromotionsTable.Rows[i];
                        if (statPromotion != null)
                        {
                            grandTurnoverAmount += Convert.ToDecimal(statPromotion["sum_amounts"]) + Convert.ToDecimal(statPromotion["sum_discounts"]);
                        }
                    }
                    // The transaction count is the sum of fiscal and non-fiscal bills over all
                    // StatNumBills rows.
                    int grandNumTransactions = 0;
                    // StatNumBills
                    DataTable statNumBillsTable = dataset.Tables["StatNumBills"];
                    for (int i = 0; i < statNumBillsTable.Rows.Count; i++)
                    {
                        DataRow statNumBill = statNumBillsTable.Rows[i];
                        if (statNumBill != null)
                        {
                            grandNumTransactions += Convert.ToInt32(statNumBill["num_fiscal"]) + Convert.ToInt32(statNumBill["num_nonfiscal"]);
                        }
                    }

                    decimal grandRefundsAmount = 0;

                    // For Sweden, the turnover built from articles, discounts and promotions is
                    // dropped. The operator loop below rebuilds it from
                    // sweden_sum_pos_art_amounts.
                    if ((int)BL.DB.SystemParameters.Country == 752) // Sweden
                    {
                        grandTurnoverAmount = 0;
                    }

                    DataTable statOperatorsTable = dataset.Tables["StatOperators"];
                    for (int i = 0; i < statOperatorsTable.Rows.Count; i++)
                    {
                        DataRow statOperator = statOperatorsTable.Rows[i];
                        // Refunds come from sum_neg_art_amounts outside Sweden and from
                        // sweden_sum_neg_art_amounts for Sweden. The two conditions exclude each
                        // other, so each operator row is counted once.
                        if (statOperator != null && (int)BL.DB.SystemParameters.Country != 752)
                        {
                            grandRefundsAmount += Convert.ToDecimal(statOperator["sum_neg_art_amounts"]);
                        }

                        if (statOperator != null && (int)BL.DB.SystemParameters.Country == 752)// Sweden
                        {
                            grandRefundsAmount += Convert.ToDecimal(statOperator["sweden_sum_neg_art_amounts"]);
                            grandTurnoverAmount += Convert.ToDecimal(statOperator["sweden_sum_pos_art_amounts"]);
                        }

                    }

                    // New grand total = previous closing value + this period's value. For example,
                    // a previous turnover of 1000, articles of 200 with 10 of service and a
                    // discount row of -5 give 1205 outside Sweden. The assignments change the
                    // DbShift object the caller passed in.
                    shift.GrandNumTransactions = SafeConvert.ToInt32(lastPrimaryTillClosing.GrandNumTransactions) + grandNumTransactions;
                    shift.GrandTurnoverAmount = SafeConvert.ToDecimal(lastPrimaryTillClosing.GrandTurnoverAmount, null) + grandTurnoverAmount;
                    shift.GrandRefundsAmount = SafeConvert.ToDecimal(lastPrimaryTillClosing.GrandRefundsAmount, null) + grandRefundsAmount;

                    xmlWriter.WriteElement("grand-turnover", shift.GrandTurnoverAmount);
                    xmlWriter.WriteElement("grand-num-transactions", shift.GrandNumTransactions);
                    xmlWriter.WriteElement("grand-refunds", shift.GrandRefundsAmount);

                }
                else
                {
                    // Without a previous closing passed in, the latest primary till closing is
                    // looked up, and its stored totals are written as they are, without adding
                    // this period. No element is written when none is found.
                    Trace.Trc("Calculating grand-totals");
                    DbShift[] pirmaryAndSecondaryShifts;
                    BL.DB.GetShifts(out pirmaryAndSecondaryShifts, out lastPrimaryTillClosing);
                    if (lastPrimaryTillClosing != null)
                    {
                        xmlWriter.WriteElement("grand-turnover", lastPrimaryTillClosing.GrandTurnoverAmount);
                        xmlWriter.WriteElement("grand-num-transactions", lastPrimaryTillClosing.GrandNumTransactions);
                        xmlWriter.WriteElement("grand-refunds", lastPrimaryTillClosing.GrandRefundsAmount);
                    }
                }

                // The "drawers" element is opened only when the shift has an initial or final
                // drawer count. Each count present is passed to BL.ProcessDrawerContents with the
                // same writer, so its output lands inside that element.
                if (shift.InitialDrawerCount != null || shift.FinalDrawerCount != null)
                {
                    xmlWriter.WriteStartElement("drawers");

                    if (shift.InitialDrawerCount != null)
                        BL.ProcessDrawerContents(QUAVORIX.FrontEnd.BusinessLogic.BLogic.DrawerCountType.Initial, QUAVORIX.FrontEnd.BusinessLogic.BLogic.CallingDrawerCount.BackGround, ref shift, BL.CurrentOperator, xmlWriter);

                    if (shift.FinalDrawerCount != null)
                        BL.ProcessDrawerContents(QUAVORIX.FrontEnd.BusinessLogic.BLogic.DrawerCountType.Final, QUAVORIX.FrontEnd.BusinessLogic.BLogic.CallingDrawerCount.BackGround, ref shift, BL.CurrentOperator, xmlWriter);

                    xmlWriter.WriteEndElement();
                }

                // Closes the "shift" element opened at the start of this branch.
                xmlWriter.WriteEndElement();

            }
            else
            {
                // Without a shift, the last primary till closing is looked up when none was given.
                // It is used only by the shop-report branch below.
                if (lastPrimaryTillClosing == null)
                {
                    DbShift[] pirmaryAndSecondaryShifts;
                    BL.DB.GetShifts(out pirmaryAndSecondaryShifts, out lastPrimaryTillClosing);
                }
                if (isShopReport && lastPrimaryTillClosing != null)
                {
                    Trace.Trc("Calculating grand-totals (2)");
                    // For country code 756, the shop report's grand totals add this period's
                    // figures to the last closing. The figures are computed as in the shift
                    // branch, except that refunds always come from sum_neg_art_amounts. Other
                    // countries get the closing's stored totals unchanged.
                    if ((int)BL.DB.SystemParameters.Country == 756)
                    {
                        decimal grandTurnoverAmount;
                        grandTurnoverAmount = 0;
                        // StatArticles
                        DataTable statArticlesTable = dataset.Tables["StatArticles"];
                        for (int i = 0; i < statArticlesTable.Rows.Count; i++)
                        {
                            DataRow statArticle = statArticlesTable.Rows[i];
                            if (statArticle != null && SafeConvert.ToInt32(statArticle["i_article_type"])==1)
                            {
                                grandTurnoverAmount += Convert.ToDecimal(statArticle["sum_amounts"]) + Convert.ToDecimal(statArticle["sum_service_amounts"]);
                            }
                        }
                        // StatDiscounts
                        DataTable statDiscountsTable = dataset.Tables["StatDiscounts"];
                        for (int i = 0; i < statDiscountsTable.Rows.Count; i++)
                        {
                            DataRow statDiscount = statDiscountsTable.Rows[i];
                            if (statDiscount != null)
                            {
                                grandTurnoverAmount += Convert.ToDecimal(statDiscount["sum_amounts"]);
                            }
                        }
                        // StatPromotions
                        DataTable statPromotionsTable = dataset.Tables["StatPromotions"];
                        for (int i = 0; i < statPromotionsTable.Rows.Count; i++)
                        {
                            DataRow statPromotion = statPromotionsTable.Rows[i];
                            if (statPromotion != null)
                            {
                                grandTurnoverAmount += Convert.ToDecimal(statPromotion["sum_amounts"]) + Convert.ToDecimal(statPromotion["sum_discounts"]);
                            }
                        }
                        int grandNumTransactions = 0;
                        // StatNumBills
                        DataTable statNumBillsTable = dataset.Tables["StatNumBills"];
                        for (int i = 0; i < statNumBillsTable.Rows.Count; i++)
                        {
                            DataRow statNumBill = statNumBillsTable.Rows[i];
                            if (statNumBill != null)
                            {
                                grandNumTransactions += Convert.ToInt32(statNumBill["num_fiscal"]) + Convert.ToInt32(statNumBill["num_nonfiscal"]);
                            }
                        }

                        decimal grandRefundsAmount = 0;
                        DataTable statOperatorsTable = dataset.Tables["StatOperators"];
                        for (int i = 0; i < statOperatorsTable.Rows.Count; i++)
                        {
                            DataRow statOperator = statOperatorsTable.Rows[i];
                            if (statOperator != null)
                            {
                                grandRefundsAmount += Convert.ToDecimal(statOperator["sum_neg_art_amounts"]);
                            }
                        }

                        // Here grand-num-transactions is written before grand-turnover, the
                        // opposite order from the other branches.
                        xmlWriter.WriteElement("grand-num-transactions", lastPrimaryTillClosing.GrandNumTransactions + grandNumTransactions);
                        xmlWriter.WriteElement("grand-turnover", lastPrimaryTillClosing.GrandTurnoverAmount + grandTurnoverAmount);
                        xmlWriter.WriteElement("grand-refunds", lastPrimaryTillClosing.GrandRefundsAmount + grandRefundsAmount);
                    }
                    else
                    {
                        xmlWriter.WriteElement("grand-turnover", lastPrimaryTillClosing.GrandTurnoverAmount);
                        xmlWriter.WriteElement("grand-num-transactions", lastPrimaryTillClosing.GrandNumTransactions);
                        xmlWriter.WriteElement("grand-refunds", lastPrimaryTillClosing.GrandRefundsAmount);
                    }
                }
            }

            // petty cash 
            if ((int)BL.DB.SystemParameters.Country == 752) // for Country Sweden only
            {
                Trace.Trc("Petty cash handling for Country Sweden only");

                DbShift[] pirmaryAndSecondaryShifts;
                // The shift list is fetched again for the petty cash sections. This also
                // overwrites lastPrimaryTillClosing, which nothing after this point reads.
                BL.DB.GetShifts(out pirmaryAndSecondaryShifts, out lastPrimaryTillClosing);

                // A secondary shift with an initial drawer count reports its own counted cash
                // under one operator element. The code "-1" stands in when the shift's operator is
                // not found.
                if (shift != null && shift.Level == DbShift.ShiftLevel.SecondaryShift && shift.InitialDrawerCount != null)
                {
                    DbOperator currentShiftOperator = BL.DB.GetOperatorByID(shift.OperatorID);

                    xmlWriter.WriteStartElement("se-pettycash");
                    xmlWriter.WriteStartElement("operator");

                    xmlWriter.WriteElement("code", currentShiftOperator == null ? "-1" : currentShiftOperator.Code);
                    xmlWriter.WriteElement("amount", shift.InitialDrawerCount.CountedCashAmount);
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();
                }

                // A primary shift lists the initial counted cash of every secondary shift of the
                // same shop whose opening and closing fall inside the primary shift's window. The
                // se-pettycash element is written even when no shift qualifies.
                if (shift != null && shift.Level == DbShift.ShiftLevel.PrimaryShift)
                {
                    xmlWriter.WriteStartElement("se-pettycash");
                    foreach (DbShift item in pirmaryAndSecondaryShifts)
                    {
                        if (item.Level == DbShift.ShiftLevel.SecondaryShift && item.OpeningDate >= shift.OpeningDate && item.ClosingDate <= shift.ClosingDate && item.ShopID == shift.ShopID && item.InitialDrawerCount != null)
                        {

                            DbOperator currentShiftOperator = BL.DB.GetOperatorByID(item.OperatorID);
                            xmlWriter.WriteStartElement("operator");
                            xmlWriter.WriteElement("code", currentShiftOperator == null ? "-1" : currentShiftOperator.Code);
                            xmlWriter.WriteElement("amount", item.InitialDrawerCount.CountedCashAmount);
                            xmlWriter.WriteEndElement();
                        }
                    }
                    xmlWriter.WriteEndElement();

                }

                // A shop report without a shift and with fixed dates lists the secondary shifts on
                // the filtered till that lie within the report's start and end dates.
                if (isShopReport && shift == null && !param.CanEditDate)
                {
                    xmlWriter.WriteStartElement("se-pettycash");
                    foreach (DbShift item in pirmaryAndSecondaryShifts)
                    {
                        if (item.Level == DbShift.ShiftLevel.SecondaryShift && item.OpeningDate >= param.StartDate && item.ClosingDate <= param.EndDate && item.TillID == param.TillID && item.InitialDrawerCount != null)
                        {
                            DbOperator currentShiftOperator = BL.DB.GetOperatorByID(item.OperatorID);
                            xmlWriter.WriteStartElement("operator");
                            xmlWriter.WriteElement("code", currentShiftOperator == null ? "-1" : currentShiftOperator.Code);
                            xmlWriter.WriteElement("amount", item.InitialDrawerCount.CountedCashAmount);
                            xmlWriter.WriteEndElement();
                        }
                    }
                    xmlWriter.WriteEndElement();
                }
            }

            if ((int)BL.DB.SystemParameters.Country == 752) // for Country Sweden only
            {
                Devices.SharedInterfaces.SwedishFiscalUnitTransactionData trxData = new Devices.SharedInterfaces.SwedishFiscalUnitTransactionData();
                // The merchant code is written only when the coordinated event returns true. Its
                // result is cast to bool directly, so it must be a boolean.
                if ((bool)BL.CoordinEvent(QUAVORIX.FrontEnd.BusinessLogic.BLogic.BLogicEvents.GetMerchantAndUnitCodeSwedishFiscalUnit, trxData, null))
                {
                    xmlWriter.WriteElement("se-merchat-code", trxData.MerchantCode);
                }
            }

            // Plugin report tables are serialized unless the report's purpose asks to skip them.
            if (!ReportInputParameters.GetSkipPluginData(param.Purpose))
            {
                BL.PM.SerializeReportTables(xmlWriter, dataset, param);
            }

            // Closes the root "report" element, so the XML string below is complete.
            xmlWriter.WriteEndElement();

            string xmlTrx = xmlWriter.ToString();
            if (traceReportXML)
                Trace.Trc(xmlTrx);

            string outputData = "";

            // A null, empty or whitespace-only template yields an empty result, even though the
            // XML was built.
            if (!String.IsNullOrEmpty(template.Template) && template.Template.Trim() != "")
            {
                // Page-paragraph templates go through the page-processing transformation. Every
                // other template goes through the standard XML transformation.
                if (QUAVORIX.FrontEnd.Templates.XMLTransformer.IsPageParagraphTemplate(template.Template))
                {
                    outputData = BL.TransformXmlDataPageProcess(xmlTrx, template.Template);
                }
                else
                {
                    outputData = BL.TransformXmlData(xmlTrx, template.Template);
                }

                if (traceReportXML)
                {

                    BL.JM.JournalTime(BL, Trl.TS("Report result"));
                    BL.JM.JournalTime(BL, "----------->");

                    // The journal receives the text returned by the PrintJournal event for this
                    // output, not the raw output itself.
                    BL.JM.Journal(BL, (string)BL.CoordinEvent(QUAVORIX.FrontEnd.BusinessLogic.BLogic.BLogicEvents.PrintJournal, outputData, null));
                    BL.JM.JournalTime(BL, "<-----------");
                }
            }

            return outputData;
        }
        catch (Exception exc)
        {
            Trace.Trc("Error during ExecuteReport Function:");
            Trace.LogException(exc);
            return "";
        }
        finally
        {
            // The progress warning opened in GetReportData is closed whether the report succeeded
            // or failed.
            if (param.ShowMessages)
                BL.WarningClose(false);

            Trace.Trc("ReportGenerator.ExecuteReport: exit");
        }
    }

    /// <summary>
    /// Runs the template with no explicit operator. The operator filter then falls back to the
    /// current operator when the template asks for it.
    /// </summary>
    public bool ExecuteReport(DbReportTemplate template, bool training)
    {
        return ExecuteReport(template, training, 0);
    }

    /// <summary>
    /// Collects the report parameters from the template, the current shifts and user prompts, runs
    /// the report and prints it according to the template's print mode. It returns false only when
    /// the user declines a prompt, the open-table lookup returns null, or the parameter editor is
    /// cancelled. Otherwise it returns true, even when the report text is empty.
    /// </summary>
    public bool ExecuteReport(DbReportTemplate template, bool training, int operatorID)
    {
        // The offline question is asked only for a central-database template when the till is
        // offline and not in training. A "no" answer cancels the report.
        if (!template.UseLocalDB && !BL.DBM.Online && !training && !BL.MsgQuestion(Trl.T("It is not possible to execute this report on the central DB\nbecause this till is offline.\nYou want to proceed with the report on the local data?"), int.MaxValue))
            return false;

        ReportInputParameters param = new ReportInputParameters();

        param.Message = template.Description;
        param.EndDate = DateTime.Now;
        param.OperatorID = operatorID;
        // A non-positive operatorID is replaced by the current operator's ID when the template
        // filters by operator and an operator is logged in. Otherwise it is replaced by 0, meaning
        // no operator filter.
        if (param.OperatorID <= 0)
            param.OperatorID = (BL.CurrentOperator != null && template.OperatorFilter ? BL.CurrentOperator.ID : 0);

        param.CanEditDate = template.CanEditDate;

        DbSuspendedTable[] openTables = BL.DBM.Suspensions.GetOpenTables(param.OperatorID);

        // A null result cancels the report. Open tables cancel it only when the user declines to
        // continue, and zero open tables continue without a prompt.
        if (openTables == null || (openTables.Length != 0 && !BL.MsgQuestion(String.Format(Trl.T("{0} open tables, report will be inaccurate.\nContinue anyway?"), openTables.Length), int.MaxValue)))
            return false;

        // StartDates is filled in the order the template's start mode prefers. Only entries for
        // existing shifts are added, so the first entry is the preferred date that exists. Without
        // an editable date, only StartDates[0] becomes the start date.
        int startDatesIndex = 0;
        switch (template.StartDate)
        {
            case DbReportTemplate.ReportStart.LastReport:
                // The bookkeeping date shifted by the shop's EndOfDayOffset days comes first. The
                // primary and secondary shift openings follow when those shifts exist.
                param.StartDates[startDatesIndex++] = BL.BookkeepingDate.AddDays(BL.DB.Shop.EndOfDayOffset);
                if (BL.PrimaryShift != null)
                    param.StartDates[startDatesIndex++] = BL.PrimaryShift.OpeningDate;
                if (BL.SecondaryShift != null)
                    param.StartDates[startDatesIndex] = BL.SecondaryShift.OpeningDate;
                break;
            case DbReportTemplate.ReportStart.LastPrimaryAndSecondaryShif:
                if (BL.PrimaryShift != null)
                    param.StartDates[startDatesIndex++] = BL.PrimaryShift.OpeningDate;
                if (BL.SecondaryShift != null)
                    param.StartDates[startDatesIndex++] = BL.SecondaryShift.OpeningDate;
                // With no shifts open, startDatesIndex is still 0, so the offset bookkeeping date
                // becomes StartDates[0].
                param.StartDates[startDatesIndex] = BL.BookkeepingDate.AddDays(BL.DB.Shop.EndOfDayOffset);
                break;
            case DbReportTemplate.ReportStart.LastSecondaryAndPrimaryShif:
                if (BL.SecondaryShift != null)
                    param.StartDates[startDatesIndex++] = BL.SecondaryShift.OpeningDate;
                if (BL.PrimaryShift != null)
                    param.StartDates[startDatesIndex++] = BL.PrimaryShift.OpeningDate;
                param.StartDates[startDatesIndex] = BL.BookkeepingDate.AddDays(BL.DB.Shop.EndOfDayOffset);
                break;
            // The Z start mode uses the bookkeeping date as both start and end and switches
            // filtering to bookkeeping dates. The header then prints both dates in short date
            // form.
            case DbReportTemplate.ReportStart.LastReportZ: // Last report Z
                param.StartDates[startDatesIndex] = BL.BookkeepingDate;
                param.EndDate = BL.BookkeepingDate;
                param.UseBookkeepingDate = true;
                break;
        }

        if (template.CanEditDate)
        {
            param.ReportTemplateWeek = template.ReportTemplateWeek;
            // An editable date hands the parameters to the EditReportParameters event, which must
            // return a boolean. False cancels the report.
            if (!(bool)BL.CoordinEvent(QUAVORIX.FrontEnd.BusinessLogic.BLogic.BLogicEvents.EditReportParameters, param, null))
                return false;
        }
        else
            param.StartDate = param.StartDates[0];

        // The till and shop filters take the current till's and shop's IDs only when the template
        // enables them. A zero ID leaves that filter off.
        param.TillID = template.TillFilter ? BL.DB.Till.ID : 0;
        param.ShopID = template.ShopFilter ? BL.DB.Shop.ID : 0;
        param.UseLocalDB = template.UseLocalDB;

        param.OperatorLanguageID = Trl.OperatorLanguageID;

        DbShift shift = null;

        // No shift and no previous closing are passed, so ExecuteReport takes its no-shift branch.
        // For shop reports, that branch looks up the last primary till closing itself.
        string result = ExecuteReport(template, param, ref shift, null, training);


        bool doPrint = true;

        // The null check on the template text is here because the page-paragraph test would
        // otherwise get a null string.
        bool isPageParagraphTemplate = template.Template != null && QUAVORIX.FrontEnd.Templates.XMLTransformer.IsPageParagraphTemplate(template.Template);

        switch (template.PrintMode)
        {
            // Prompt mode shows a preview and prints only when the PreviewBill event returns true.
            // Page-paragraph templates skip the preview and print directly.
            case DbReportTemplate.PrintModes.Prompt:
                if (!isPageParagraphTemplate)
                {
                    doPrint = (bool)BL.CoordinEvent(QUAVORIX.FrontEnd.BusinessLogic.BLogic.BLogicEvents.PreviewBill, new PrinterPreviewParameters(result, true), null);
                }
                break;
            case DbReportTemplate.PrintModes.NeverPrint:
                doPrint = false;
                break;
        }

        // Page-paragraph output goes to the slip printer as a line ticket, and all other output
        // goes to PrintBill01. The result is printed even when ExecuteReport returned an empty
        // string.
        if (doPrint)
        {

            if (isPageParagraphTemplate)
            {
                BL.PrintReceiptInvoice(result, SlipPrinterPrinterData.PrintType.LineTicket);
            }
            else
            {
                BL.PrintBill01(result);
            }
        }

        return true;
    }
    #endregion
}
}
