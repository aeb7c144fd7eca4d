/*
 * Rounds the money columns of the report's typed datasets in place, works out which visibility
 * criteria id applies, keeps the Clear button in step with the filter list boxes, and forwards the
 * scheduled-report interface to the form's own members. Each Convert method walks one named table
 * and writes every listed amount back as Util.Round of its decimal value, using the shared
 * CentFactor and roundUp fields, so all tables round the same way. Until BindDbCheckedListEvent
 * has run, checking items or typing search text does not update the Clear button. The
 * IScheduledReport members are explicit implementations that pass their arguments on unchanged.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Utilities;

namespace Report.FinancialOverview1
{
    public partial class FinancialOverview1Form : ReportParameterForm, IScheduledReport
    {
        /// <summary>
        /// The rows of the dataset passed in are overwritten, so the caller's data is rounded
        /// afterwards and no unrounded copy is kept here.
        /// </summary>
        private void ConvertCreditCardsData(CreditCardsDataset creditCardsData)
        {
            foreach (DataRow row in creditCardsData.Tables["creditcard_data"].Rows)
            {
                // Running this twice rounds values that are already rounded.
                row["sum_amounts"] = Util.Round(ObjectToDecimal(row["sum_amounts"]), CentFactor, roundUp);
            }
        }

        private void ConvertVouchersData(VouchersDataset vouchersData)
        {
            foreach (DataRow row in vouchersData.Tables["voucher_data"].Rows)
            {
                row["sum_amounts"] = Util.Round(ObjectToDecimal(row["sum_amounts"]), CentFactor, roundUp);
            }
        }

        private void ConvertVatsData(VatsDataset vatsData, bool detailVatReport)
        {
            DataTable selectedTable;

            // Only the chosen table is rounded. The detail report uses the by-date table, and the
            // other table is left as loaded.
            if (detailVatReport)
                selectedTable = vatsData.Tables["vats_data_bydate"];
            else
                selectedTable = vatsData.Tables["vats_data"];

            foreach (DataRow row in selectedTable.Rows)
            {
                // Each of the six columns is rounded on its own, so a rounded gross need not equal
                // the sum of the rounded net and VAT parts.
                row["gross_amount_discarded"] = Util.Round(ObjectToDecimal(row["gross_amount_discarded"]), CentFactor, roundUp);
                row["vat_amount"] = Util.Round(ObjectToDecimal(row["vat_amount"]), CentFactor, roundUp);
                row["net_amount"] = Util.Round(ObjectToDecimal(row["net_amount"]), CentFactor, roundUp);
                row["net_amount_offered"] = Util.Round(ObjectToDecimal(row["net_amount_offered"]), CentFactor, roundUp);
                row["vat_amount_discarded"] = Util.Round(ObjectToDecimal(row["vat_amount_discarded"]), CentFactor, roundUp);
                row["net_amount_discarded"] = Util.Round(ObjectToDecimal(row["net_amount_discarded"]), CentFactor, roundUp);
            }
        }

        /// <summary>
        /// Same pattern as the operator variant below, applied to the till table. Both offer and
        /// discard amounts are rounded.
        /// </summary>
        private void ConvertArtcausalTillData(ArticleCausalsTillDataset artData)
        {
            foreach (DataRow row in artData.Tables["till_artcausals_data"].Rows)
            {
                row["offer_amount"] = Util.Round(ObjectToDecimal(row["offer_amount"]), CentFactor, roundUp);
                row["discard_amount"] = Util.Round(ObjectToDecimal(row["discard_amount"]), CentFactor, roundUp);
            }
        }

        private void ConvertArtcausalOperatorData(ArticleCausalsOperatorDataset artData)
        {
            foreach (DataRow row in artData.Tables["op_artcausals_data"].Rows)
            {
                row["offer_amount"] = Util.Round(ObjectToDecimal(row["offer_amount"]), CentFactor, roundUp);
                row["discard_amount"] = Util.Round(ObjectToDecimal(row["discard_amount"]), CentFactor, roundUp);
            }
        }

        private void ConvertFiscalInfoData(FiscalInfoDataset fiscalData)
        {
            // Seven fiscal and invoice totals per row are rounded independently, so a rounded
            // total need not match the sum of its rounded parts.
            foreach (DataRow row in fiscalData.Tables["FiscalInfoTable"].Rows)
            {
                row["tot_nonfiscal"] = Util.Round(ObjectToDecimal(row["tot_nonfiscal"]), CentFactor, roundUp);
                row["tot_notprinted"] = Util.Round(ObjectToDecimal(row["tot_notprinted"]), CentFactor, roundUp);
                row["tot_fiscal"] = Util.Round(ObjectToDecimal(row["tot_fiscal"]), CentFactor, roundUp);
                row["tot_receipt"] = Util.Round(ObjectToDecimal(row["tot_receipt"]), CentFactor, roundUp);
                row["tot_invoice"] = Util.Round(ObjectToDecimal(row["tot_invoice"]), CentFactor, roundUp);
                row["tot_invoice_indirect"] = Util.Round(ObjectToDecimal(row["tot_invoice_indirect"]), CentFactor, roundUp);
                row["tot_invoice_direct"] = Util.Round(ObjectToDecimal(row["tot_invoice_direct"]), CentFactor, roundUp);
            }
        }

        private void ConvertPaymentsData(PaymentDataSet paymentsData)
        {
            foreach (DataRow row in paymentsData.Tables["PaymentData"].Rows)
            {
                row["amount"] = Util.Round(ObjectToDecimal(row["amount"]), CentFactor, roundUp);
            }
        }

        /// <summary>
        /// Only the amount column is rounded. Other columns of the payment-type table keep their
        /// loaded values.
        /// </summary>
        private void ConvertPaymentsTypeData(PaymentTypeDataSet creditCardsData)
        {
            foreach (DataRow row in creditCardsData.Tables["PaymentTypeData"].Rows)
            {
                row["amount"] = Util.Round(ObjectToDecimal(row["amount"]), CentFactor, roundUp);
            }
        }

        /// <summary>
        /// Starts from the operator record in Globals and lets the combo box override it only when
        /// it holds a value. For example, operator 3 with an empty combo gives 3, and choosing 5
        /// gives 5.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            int visibilityCriteriaId = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);

            if (cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                visibilityCriteriaId = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
            }
            return visibilityCriteriaId;
        }

        /// <summary>
        /// Hooks the same two handlers to every list box, so any change in any list re-evaluates
        /// the Clear button.
        /// </summary>
        private void BindDbCheckedListEvent()
        {
            foreach (DbCheckedListBox t in CheckedListBoxes)
            {
                t.SearchTextChanged += SearchTextChanged;
                t.ItemCheck += ItemCheck;
            }
        }

        private void ItemCheck(object sender, ItemCheckEventArgs e)
        {
            EnableClearButton();
        }

        private void SearchTextChanged(object sender, EventArgs e)
        {
            EnableClearButton();
        }

        /// <summary>
        /// Clears the search text and selections of every list box in CheckedListBoxes.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            foreach (DbCheckedListBox t in CheckedListBoxes)
            {
                t.Clear();
            }
        }

        private void EnableClearButton()
        {
            bool enable = false;

            foreach (DbCheckedListBox t in CheckedListBoxes)
            {
                // The flag is reassigned on each pass, and the break keeps the first true. For
                // example, with three lists where only the second has search text, the loop stops
                // there with true.
                enable = !string.IsNullOrEmpty(t.SearchText) || t.GetSelectedItemsIDs().Count > 0;

                if (enable)
                    break;
            }

            // If CheckedListBoxes is empty, or no list has search text or a selection, the button
            // is disabled.
            btnClear.Enabled = enable;
        }


        /// <summary>
        /// These explicit members are reachable only through an IScheduledReport reference and read
        /// or write the form's own ReportName and ReportParameters directly.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get
            {
                return ReportName;
            }
            set
            {
                ReportName = value;
            }
        }

        string IScheduledReport.ReportParameters
        {
            get
            {
                return ReportParameters;
            }
            set
            {
                ReportParameters = value;
            }
        }

        /// <summary>
        /// Each interface method delegates to the form's method of the same name with identical
        /// arguments.
        /// </summary>
        void IScheduledReport.Print(string printer)
        {
            Print(printer);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients)
        {
            SendByMail(smtp, mailRecipients);
        }

        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            SendByMail(smtp, mailRecipients, format);
        }

        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            Save(path, format);
        }
    }
}
