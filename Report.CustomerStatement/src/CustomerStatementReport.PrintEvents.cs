using System;
using System.Data;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;

namespace Report.CustomerStatement
{
    public partial class CustomerStatementReport : DevExpress.XtraReports.UI.XtraReport
    {
        /// <summary>
        /// A company starts on a new page when asked for, except the first one.
        /// </summary>
        private void companyHeader_BeforePrint(object sender, PrintEventArgs e)
        {
            companyGroupHeader.PageBreak = AtMostOneCompanyPerPage && pageAbleCompany ? PageBreak.BeforeBand : PageBreak.None;
            pageAbleCompany = true;
        }

        /// <summary>
        /// The cost centers of a company follow on the same page until a new company starts.
        /// </summary>
        private void companyFooter_BeforePrint(object sender, PrintEventArgs e)
        {
            pageAbleCostCenter = false;
        }

        /// <summary>
        /// A cost center starts on a new page when asked for, except the first of its company.
        /// </summary>
        private void costCenterHeader_BeforePrint(object sender, PrintEventArgs e)
        {
            costCenterGroupHeader.PageBreak = AtMostOneCostCenterPerPage && pageAbleCostCenter ? PageBreak.BeforeBand : PageBreak.None;
            pageAbleCostCenter = true;
            pageAbleCustomer = false;
        }

        /// <summary>
        /// A customer starts on a new page when asked for, except the first of its group; its
        /// header shows the balance the card had at the start of the period (CustomerBalance,
        /// found by card number).
        /// </summary>
        private void customerHeader_BeforePrint(object sender, PrintEventArgs e)
        {
            customerHeader.PageBreak = AtMostOneCustomerPerPage && pageAbleCustomer ? PageBreak.BeforeBand : PageBreak.None;
            pageAbleCustomer = true;
            even = false;
            xrtcStartDate.Text = DateFrom.ToString("d");
            decimal balance = 0m;
            string cardNum = Convert.ToString(GetCurrentColumnValue("card_num"));
            if (CustomerBalance != null && CustomerBalance.Columns.Count > 1)
            {
                foreach (DataRow row in CustomerBalance.Rows)
                {
                    if (Convert.ToString(row[0]) == cardNum)
                    {
                        balance = SafeConvert.ToDecimal(row[1]);
                        break;
                    }
                }
            }
            xrtcStartBalance.Text = balance.ToString("N");
        }

        /// <summary>
        /// The kind of card in words: credit cards are called by the translated "Credit".
        /// </summary>
        private void cardTypeHeader_BeforePrint(object sender, PrintEventArgs e)
        {
            object cardType = GetCurrentColumnValue("card_type");
            if (cardType != null && cardType != DBNull.Value && SafeConvert.ToInt32(cardType) == (int)DbCustomer.Types.Credit)
            {
                xrtcCardType.Text = creditString;
            }
        }

        /// <summary>
        /// The lines of a customer alternate between the even and the odd look.
        /// </summary>
        private void Detail_BeforePrint(object sender, PrintEventArgs e)
        {
            string style = even ? "DetailEven" : "DetailOdd";
            xrtDtlStandard.StyleName = style;
            xrtDtlSpecial.StyleName = style;
        }

        private void Detail_AfterPrint(object sender, EventArgs e)
        {
            even = !even;
        }

        /// <summary>
        /// Only the details of the transaction being printed (same card and date) go under it.
        /// </summary>
        private void subReportDetails_BeforePrint(object sender, PrintEventArgs e)
        {
            object date = GetCurrentColumnValue("trans_date");
            subReportDetails.ReportSource.FilterString = string.Format("[card_num] = '{0}' AND [trans_date] = #{1:yyyy-MM-dd HH:mm:ss}#",
                Convert.ToString(GetCurrentColumnValue("card_num")).Replace("'", "''"), date is DateTime ? (DateTime)date : DateTime.MinValue);
        }

        /// <summary>
        /// The signature part prints only for customers with a signature.
        /// </summary>
        private void rptSignaures_BeforePrint(object sender, PrintEventArgs e)
        {
            DataRowView row = GetCurrentRow() as DataRowView;
            e.Cancel = row == null || row.Row.GetChildRows("customer_statement_CustomerSignatures").Length == 0;
        }

        /// <summary>
        /// A negative collected total is money the customer is owed: it prints as a credit.
        /// </summary>
        private void xrtcCustomerTotalCollected_SummaryCalculated(object sender, TextFormatEventArgs e)
        {
            decimal value = SafeConvert.ToDecimal(e.Value);
            if (value < 0)
            {
                e.Text = string.Format("{0} {1:N}", creditString, -value);
            }
        }
    }
}
