using System;
using System.Data;
using DevExpress.XtraReports.UI;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Report.FinancialOverview1
{
    public partial class FinancialOverview1Form : ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// The smallest currency step for rounding: num_decimals 2 gives 0.01.
        /// </summary>
        private decimal CentFactor => (decimal)Math.Pow(10d, -QUAVORIX.Admin.Admin.GetSystemParameters().NumDecimals);

        /// <summary>
        /// Shows the overview when its data could be prepared; PrepareReport explains otherwise.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (PrepareReport(out XtraReport report, out DataSet data))
            {
                ExecuteReport(report, data, true, null, true);
            }
        }

        /// <summary>
        /// Per till, the amounts sold without a fiscal document, not printed, with a fiscal
        /// document, on receipts and on invoices, the invoices split into those issued directly and
        /// those issued from a receipt.
        /// </summary>
        private string CreateTillsFiscalInfoQuery()
        {
            string q = "SELECT shops.code shop_code, tl.code till_code, tl.description till_description, " +
                "SUM(€[CASE WHEN t.fiscal_receipt IS NULL AND t.fiscal_invoice IS NULL THEN t.total_amount ELSE 0 END]) tot_nonfiscal, " +
                "SUM(€[COALESCE(t.notprinted_amount, 0)]) tot_notprinted, " +
                "SUM(€[CASE WHEN t.fiscal_receipt IS NOT NULL OR t.fiscal_invoice IS NOT NULL THEN t.total_amount ELSE 0 END]) tot_fiscal, " +
                "SUM(€[CASE WHEN t.fiscal_receipt IS NOT NULL THEN t.total_amount ELSE 0 END]) tot_receipt, " +
                "SUM(€[CASE WHEN t.fiscal_invoice IS NOT NULL THEN t.total_amount ELSE 0 END]) tot_invoice, " +
                "SUM(€[CASE WHEN t.fiscal_invoice IS NOT NULL AND t.fiscal_receipt IS NOT NULL THEN t.total_amount ELSE 0 END]) tot_invoice_indirect, " +
                "SUM(€[CASE WHEN t.fiscal_invoice IS NOT NULL AND t.fiscal_receipt IS NULL THEN t.total_amount ELSE 0 END]) tot_invoice_direct " +
                "FROM shops, transactions t INNER JOIN tills tl ON (t.till_id = tl.id) LEFT JOIN transaction_causals tcau ON tcau.id=t.transaction_causal_id \n" +
                Filters + "GROUP BY shops.code, tl.code, tl.description ";
            return ApplyChangeRatio(q, "t");
        }

        /// <summary>
        /// Cash to give is the cash minus the tips: cash 150.00 and tips 12.50 give 137.50.
        /// </summary>
        private void CalculateCashToGive(DataSet dataSet)
        {
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                dataRow["cash_to_give"] = ObjectToDecimal(dataRow["cash_amount"]) - ObjectToDecimal(dataRow["tip_amount"]);
            }
        }

        /// <summary>
        /// Net is the gross less the discounts and the tips: gross 120, discounts 10 and tips 5
        /// give 105.
        /// </summary>
        private void CalculateNetAmount(DataSet dataSet)
        {
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                dataRow["net_amount"] = ObjectToDecimal(dataRow["gross_amount"]) - ObjectToDecimal(dataRow["discount_amount"]) - ObjectToDecimal(dataRow["tip_amount"]);
            }
        }

        /// <summary>
        /// Folds deposits in and takes withdrawals out of the cash of each row, and marks the row
        /// with "*" when it had any: cash 100, deposit 20, withdrawal 35 gives 85 and the mark.
        /// </summary>
        private void ReCalculateCashIncludingWithdrawal(DataSet dataSet)
        {
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                dataRow["cash_amount"] = ObjectToDecimal(dataRow["cash_amount"]) + ObjectToDecimal(dataRow["deposit_amount"]) - ObjectToDecimal(dataRow["withdrawal_amount"]);
                if (ObjectToDecimal(dataRow["deposit_amount"]) != 0 || ObjectToDecimal(dataRow["withdrawal_amount"]) != 0)
                {
                    dataRow["depwith_included_sign"] = "*";
                }
            }
        }

        /// <summary>
        /// Second pass over the groups once every row is known: the VAT out of each group's net
        /// amount, the discount in percent of the gross, and each group's share of the gross and
        /// of the discounts. Groups without a code get a placeholder description.
        /// </summary>
        private void UpdateGroupsCalculatedFields(DataSet dataSet)
        {
            DataTable dataTable = dataSet.Tables[0];
            decimal sumGrossAmount = 0m;
            decimal sumDiscounts = 0m;
            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (dataRow["group_code"] == DBNull.Value || dataRow["group_code"].ToString() == "")
                {
                    dataRow["group_description"] = TranslateReport("Group not assigned");
                }
                decimal grossAmount = ObjectToDecimal(dataRow["gross_amount"]);
                decimal discount = ObjectToDecimal(dataRow["discount"]);
                sumGrossAmount += grossAmount;
                sumDiscounts += discount;
                if (grossAmount != 0)
                {
                    dataRow["gross_discount_percent"] = discount * 100m / grossAmount;
                }
                dataRow["vat_amount"] = VatOf(grossAmount - discount, ObjectToDecimal(dataRow["vat_percent"]));
            }
            foreach (DataRow dataRow in dataTable.Rows)
            {
                if (sumGrossAmount != 0)
                {
                    dataRow["group_percent"] = ObjectToDecimal(dataRow["gross_amount"]) * 100m / sumGrossAmount;
                }
                if (sumDiscounts != 0)
                {
                    dataRow["discount_percent"] = ObjectToDecimal(dataRow["discount"]) * 100m / sumDiscounts;
                }
            }
        }

        /// <summary>
        /// VAT and net of each VAT row out of its VAT-inclusive gross: 110.00 at 10 % gives VAT
        /// 10.00 and net 100.00.
        /// </summary>
        private void UpdateVatsCalculatedFields(DataTable table)
        {
            foreach (DataRow dataRow in table.Rows)
            {
                decimal grossAmount = ObjectToDecimal(dataRow["gross_amount"]);
                decimal vatAmount = VatOf(grossAmount, ObjectToDecimal(dataRow["vat_percent"]));
                dataRow["vat_amount"] = vatAmount;
                dataRow["net_amount"] = grossAmount - vatAmount;
            }
        }

        /// <summary>
        /// The VAT contained in a VAT-inclusive amount, rounded to the cent factor; country 380
        /// rounds halves to the even cent.
        /// </summary>
        private decimal VatOf(decimal amount, decimal vatPercent)
        {
            decimal vatAmount = vatPercent == 0 ? 0 : amount * vatPercent / (100 + vatPercent);
            return Util.Round(vatAmount, CentFactor, countryCode == 380 ? Util.RoundingMethod.RoundToEven : Util.RoundingMethod.Mathematical);
        }

        /// <summary>
        /// Commission and net amount of each credit card from its commission percent: 200.00 at
        /// 2.5 % gives 5.00 and 195.00. The commission columns are shown only when a card has a
        /// commission.
        /// </summary>
        private void CalculateCreditCardCommission(CreditCardsDataset creditCardsData, XtraReport creditCardsReport)
        {
            bool anyCommission = false;
            foreach (DataRow row in creditCardsData.Tables["creditcard_data"].Rows)
            {
                decimal amount = ObjectToDecimal(row["sum_amounts"]);
                decimal percent = ObjectToDecimal(row["creditcard_commission_percent"]);
                decimal commission = Util.Round(amount * percent / 100m, CentFactor, roundUp);
                row["creditcard_commission"] = commission;
                row["creditcard_net_amount"] = amount - commission;
                anyCommission |= percent != 0;
            }
            CreditCardsReport report = creditCardsReport as CreditCardsReport;
            if (report != null)
            {
                report.ShowCommissionColumns(anyCommission);
            }
        }

        /// <summary>
        /// Names each kind of payment in the report language; rows without a kind (transactions
        /// without payment) are called "None".
        /// </summary>
        private void WritePaymentTypeDescription(PaymentTypeDataSet paymentTypeData)
        {
            foreach (DataRow row in paymentTypeData.Tables["PaymentTypeData"].Rows)
            {
                row["payment_type_description"] = row["payment_type"] == DBNull.Value
                    ? TranslateReport("None")
                    : Trl.TrlEnum((DbPayment.PaymentType)Convert.ToInt32(row["payment_type"]), ReportLanguage);
            }
        }

        /// <summary>
        /// Fills the header with the selection of the form (the captions stand on the report),
        /// the logo and the footer lines.
        /// </summary>
        private void SetReportLayoutVariables(MainReport report)
        {
            if (chkIncludeWithdrawal.Checked)
            {
                ((TillsReport)report.srTills.ReportSource).xrWithdrawalLegenda.Visible = true;
                ((OperatorsReport)report.srOperators.ReportSource).xrWithdrawalLegenda.Visible = true;
            }
            if (ReportLogo != null)
            {
                report.xpbLogo.Image = ReportLogo;
            }
            report.xrlPrintedBy.Text = TranslateReport("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());
            report.xrlShops.Text = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlTills.Text = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlOperators.Text = GetCodesFromIDs("operators", clbOperators.GetSelectedItemsIDs(), TranslateReport("All"), true);
            report.xrlDateRange.Text = string.Format("{0} - {1}", edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));
            report.xrlTimeFrame.Text = string.Format("{0} - {1}", edTimeFrom.Time.ToString("t"), edTimeTo.Time.ToString("t"));
            report.xrlDateType.Text = TranslateReport(rbBookkeepingDate.Checked ? "Bookkeeping date" : "Solar date");
            DbDataRecord visibility = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
            report.xrlVisibilityCriteria.Text = string.Format("{0} {1}", visibility["code"], visibility["description"]);
            visibility = Globals.SelectRecord("select * from visibility_criteria where id = " + Globals.Operator["visibility_criteria_id"]);
            report.xrlVisibility.Text = TranslateReport("Visibility: {0} {1}", visibility["code"], visibility["description"]);
            ((CurrenciesReport)report.srCurrencies.ReportSource).xrlLocalCurrency.Text = TranslateReport("Amount\n{0}", localCurrencyDescription);
        }
    }
}
