/*
 * Collects the parameters for the financial overview report, whose master report type is
 * MainReport. The parameters are a date and time range, the reference-date and time options, the
 * VAT options, toggles for each report section, and shop, till and operator lists. The constructor
 * fills the group-by combo from a fixed dictionary of codes and letters. The group property turns
 * the combo's selection back into its letter. Disposal releases the designer container before the
 * base form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Components.Extensions;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.VatCalculators;

namespace Report.FinancialOverview1
{
    public partial class FinancialOverview1Form : ReportParameterForm, IScheduledReport
    {
        #region Controls

        private DbDateEdit edDateFrom;
        private DbDateEdit edDateTo;
        private DbReportParameterSaver dbReportParameterSaver;
        private QUAVORIXLabelControl lblDateFrom;
        private QUAVORIXLabelControl lblDateTo;
        private QUAVORIXLabelControl lblParametersSet;
        private DbCheckEdit chkIncludeWithdrawal;
        private GroupControl groupBox1;
        private DbCheckEdit chkVoucherReport;
        private DbCheckEdit chkCreditCardReport;
        private DbCheckEdit chkCurrencyReport;
        private DbCheckEdit chkVATReport;
        protected DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIXLabelControl lblVisibilityCriteria;
        private DbCheckEdit chkArticleCausalsReport;
        private DbCheckEdit chkFiscalInfoReport;
        private DbCheckEdit chkPaymentTypeReport;
        private DbCheckEdit chkPaymentReport;
        private GroupControl gbShops;
        private DbCheckedListBox clbShops;
        private GroupControl gbTills;
        private DbCheckedListBox clbTills;
        private GroupControl gbOperators;
        private DbCheckedListBox clbOperators;
        private DbCheckEdit ckWithdrawalDeposit;
        private QUAVORIXLabelControl lblTimeTo;
        private QUAVORIXLabelControl lblTimeFrom;
        private DbTimeEdit edTimeTo;
        private DbTimeEdit edTimeFrom;
        private GroupControl grpReferenceDate;
        private DbCheckEdit rbBookkeepingDate;
        private DbCheckEdit rbSolarDate;
        private DbCheckEdit rbTimeEffective;
        private DbCheckEdit rbTimeStrip;
        private DbCheckEdit rbVatGrouped;
        private DbCheckEdit rbVatDetailed;
        protected QUAVORIXLabelControl lblGroupBy;
        private DbComboBox cbGroupBy;
        private DbCheckEdit chkShopsReport;
        private SimpleButton btnClear;
        private DbCheckEdit chkGroupReport;
        private DbCheckEdit chkOperatorReport;
        private DbCheckEdit chkTillsReport;
        private DbCheckEdit chkDigitalsReport;

        #endregion

        #region Properties

        /// <summary>
        /// Starts as an empty array, so enumerating it before any lists are assigned yields nothing
        /// instead of throwing.
        /// </summary>
        private IEnumerable<DbCheckedListBox> clbCollection = new DbCheckedListBox[] { };

        public override Type MasterReportType => typeof(MainReport);

        private string currencyDescription;
        private Util.RoundingMethod roundUp;

        /// <summary>
        /// These codes are the values stored in the cbGroupBy items, and each is paired with a
        /// letter description through groupDictionary.
        /// </summary>
        private const int group_a_code = 1;
        private const int group_b_code = 2;
        private const int group_c_code = 3;
        private const int group_d_code = 4;

        private const String group_a_desc = "A";
        private const String group_b_desc = "B";
        private const String group_c_desc = "C";
        private const String group_d_desc = "D";
        private int countryCode;

        /// <summary>
        /// Defaults to two decimal places until something else assigns it.
        /// </summary>
        private int numDecimals = 2;

        /// <summary>
        /// The keys are the combo item values, and the constructor builds one item per entry, so
        /// adding an entry here adds a group-by choice.
        /// </summary>
        private readonly Dictionary<int, string> groupDictionary =
            new Dictionary<int, string>
            {
                { group_a_code, group_a_desc },
                { group_b_code, group_b_desc },
                { group_c_code, group_c_desc },
                { group_d_code, group_d_desc }
        };

        private string group
        {
            get
            {
                // A null or DBNull EditValue means nothing is selected and falls back to
                // group_a_code, giving "A". If EditValue is 3, the key is 3 and the result is "C".
                // Any key outside 1 to 4 makes the indexer throw KeyNotFoundException.
                var key = cbGroupBy.EditValue != null && cbGroupBy.EditValue != DBNull.Value
                    ? SafeConvert.ToInt32(cbGroupBy.EditValue)
                    : group_a_code;

                return groupDictionary[key];
            }
        }
        private string localCurrencyDescription = "";
        private readonly VatCalculator vatCalculator;
        #endregion

        #region Constructor and Destructor
        public FinancialOverview1Form()
        {
            InitializeComponent();
            localCurrencyDescription = "";
            // The field is readonly, so the constructor is the only place it can be set.
            vatCalculator = new VatCalculator();

            foreach (var kpv in groupDictionary)
            {
                // Each item uses the letter as its caption and the integer code as its value. An
                // image index of -1 shows no image.
                cbGroupBy.Properties.Items.Add(new ImageComboBoxItem(kpv.Value, kpv.Key, -1));
            }
        }

        /// <summary>
        ///     Disposes the resources created by this form.
        /// </summary>
        /// <param name="disposing">
        ///     True to dispose of managed resources as well as their
        ///     unmanaged resources, false to only dispose of unmanaged ones.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no container, so the check avoids a
            // null dereference.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Runs whatever the disposing flag is, so the base form always releases its own
            // resources.
            base.Dispose(disposing);
        }
        #endregion
    }
}
