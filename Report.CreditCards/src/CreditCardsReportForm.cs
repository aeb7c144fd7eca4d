/*
 * Collects a date range, a visibility criterion and shop, till and card selections, then runs
 * three queries into one data set and fills the header labels of a credit card report. The Load
 * handler sets both dates to today, and the Shown handler sets the visibility combo to the
 * operator's criterion. Each change of that combo refills the shop and till lists. Start calls
 * PrepareReport, which loads the chosen layout, runs a one-row query, a per-card totals query and
 * a per-transaction detail query, and only then writes the labels before ExecuteReport gets report
 * and data. Both data queries build the same where clause from the current control values, so
 * totals and details cover the same payment rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Linq;
using QUAVORIX.Translation;
using QUAVORIX.Admin;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Utilities;
using rm = QUAVORIX.Translation.Trl;

namespace Report.CreditCards
{
    /// <summary>
    /// Parameter form for the credit card report; the IScheduledReport members only pass through to
    /// the base form so the scheduler can print, mail or save it without showing the form.
    /// </summary>
    public class CreditCardsReportForm : ReportParameterForm, IScheduledReport
    {
        #region Properties

        /// <summary>
        /// Names the report class this form produces; PrepareReport creates an instance of this
        /// same type.
        /// </summary>
        public override Type MasterReportType
        {
            get { return typeof(CreditCardsReport); }
        }

        #endregion
        #region Constructor

        /// <summary>
        /// Only builds the controls; dates and the visibility criterion are set later by the Load
        /// and Shown handlers.
        /// </summary>
        public CreditCardsReportForm()
		{
			InitializeComponent();
		}

        // mono port >>
        #region IScheduledReport members
        string IScheduledReport.ReportName
        {
            get { return ReportName; }
            set { ReportName = value; }
        }

        string IScheduledReport.ReportParameters
        {
            get { return ReportParameters; }
            set { ReportParameters = value; }
        }

        void IScheduledReport.Print(string printer)
        {
            Print(printer);
        }

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients)
        {
            SendByMail(smtp, mailRecipients);
        }

        void IScheduledReport.SendByMail(QUAVORIX.SharedData.MailParameters.SmtpData smtp, System.Collections.Generic.List<string> mailRecipients, QUAVORIX.Admin.Components.ReportExportFormat format)
        {
            SendByMail(smtp, mailRecipients, format);
        }

        void IScheduledReport.Save(string path, QUAVORIX.Admin.Components.ReportExportFormat format)
        {
            Save(path, format);
        }
        #endregion IScheduledReport members
        // mono port <<

        #endregion
        #region eventhandler

        private void ReportCreditCardParametersForm_Load(object sender, EventArgs e)
        {
            //This evil code, fails if is not put on load!!!
            edDateFrom.DbValue = DateTime.Now.Date;
            // Both dates default to today, giving a one-day range; the designer values are
            // replaced here.
            edDateTo.DbValue = DateTime.Now.Date;

            // Passes the two lists and the visibility combo to the base form's currency handling;
            // this runs after the dates are set.
            RegisterCurrencyFilterControls(clbShops, clbTills, cbVisibilityCriteria);
        }

        void btnStart_Click(object sender, EventArgs e)
        {
            // Both locals are assigned through the out parameters of PrepareReport, which sets
            // them before it can return.
            DevExpress.XtraReports.UI.XtraReport report;
            DataSet data;
            // The report is only run when PrepareReport succeeds; report and data are unset
            // otherwise.
            if (PrepareReport(out report, out data))
            {
                ExecuteReport(report, data, true, null, true);
            }
        }
        #endregion

        #region Functions Overridden
        /// <summary>
        /// Steps run in a fixed order: create report and data set, register the currency label,
        /// load the saved layout, run the three queries, then fill the labels. Report and data are
        /// assigned first, so both out parameters are set even when the method returns false.
        /// </summary>
        protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
        {
            ReportDataSet ds = new ReportDataSet();
            CreditCardsReport rpt = new CreditCardsReport();
            report = rpt;
            RegisterCurrencyLabel(rpt.xrlCurrency, false);
            data = ds;

            // Loads the saved custom layout before data and labels are set, so the header texts
            // filled in SetReportLayoutVariables are not overwritten by the loaded state.
            cbCustomReports.LoadReportState(rpt);

            // Collects the three queries so SelectDataTables can run them together, each filling
            // its own named table in the same ReportDataSet.
            ReportQueries queries = new ReportQueries();
            // The "dummy" table always returns exactly one row, so the report has a record to bind
            // to even when no card payment matches the filters.
            queries.Add(ds, "dummy", CreateTotalsQuery());
            queries.Add(ds, "credit_card_totals", CreateCreditCardTotalsQuery());
            queries.Add(ds, "credit_card_details", CreateCreditCardDetailsQuery());

            // If any query fails, the report is not built and the caller gets false, so
            // ExecuteReport never runs with partial data.
            if (!SelectDataTables(queries))
            {
                return false;
            }

            // Called only after the data has loaded, so a failed query leaves the labels
            // untouched.
            SetReportLayoutVariables(rpt);
            return true;
        }

        #endregion
        #region Queries

        /// <summary>
        /// Oracle-style single-row select from dual.
        /// </summary>
        string CreateTotalsQuery()
        {
            // just to have at least a record and allow Design.Report method to make it work
            return "select 1 id from dual";
        }

        /// <summary>
        /// The whole concatenated text is the format string, and {0} and {1} are filled only after
        /// the filter fragments are joined in. Each fragment sits between the date condition and
        /// the join condition, so it must be empty or a complete "and ..." clause. The date range
        /// uses between, so both end dates are included. With both dates set to today, only rows
        /// booked today are counted.
        /// </summary>
        string CreateCreditCardTotalsQuery()
        {
            // One row per card type with the summed amount and the number of payment rows; an
            // empty list of selected IDs adds no filter, and the report labels then show "All".
            string query = string.Format(@"select cc.code credit_card_code, cc.description credit_card_description, sum(€[tp.amount]) total_amount, count(1) qty
            from transactions t, trans_payments tp, credit_cards cc, shops
            where t.delete_operator_id is null and t.shop_id = shops.id 
              and t.bookkeeping_date between {0} and {1} "

                    + VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString())
                    + SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs())
                    + SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs())
                    + SqlHelper.GetIdListSqlFilter("tp.credit_card_id", clbCreditCards.GetSelectedItemsIDs()) 

                    + @"and tp.transaction_id = t.id and tp.credit_card_id is not null and tp.credit_card_id = cc.id
            group by cc.code, cc.description 
            order by cc.code",
            SqlHelper.TO_DATE(edDateFrom.DateTime, false),
            SqlHelper.TO_DATE(edDateTo.DateTime, false));

            // The amounts are written as €[...] markers, which ApplyChangeRatio turns into the
            // selected currency, with "t" as the transactions alias.
            return ApplyChangeRatio(query, "t");
        }

        /// <summary>
        /// Shares the where clause of the totals query, so the detail lines of a card add up to its
        /// total row. Rows are sorted by card code, then date and transaction number, matching the
        /// order of the totals.
        /// </summary>
        string CreateCreditCardDetailsQuery()
        {
            // Grouping by transaction, card number and authorization number merges several payment
            // rows of one transaction that share the same card data into one line with their
            // summed amount.
            string query = string.Format(@"select t.bookkeeping_date, t.trans_num, cc.code credit_card_code, cc.description credit_card_description, 
                   tp.credit_card_num, tp.credit_card_authorization_num, sum(€[tp.amount]) total_amount 
            from transactions t, trans_payments tp, credit_cards cc, shops
            where t.delete_operator_id is null and t.shop_id = shops.id 
            and t.bookkeeping_date between {0} and {1} "

            + VisibilityAnalyser.GetShopIDMacroFromVisibility(GetVisibilityCriteriaId().ToString())
            + SqlHelper.GetIdListSqlFilter("t.shop_id", clbShops.GetSelectedItemsIDs())
            + SqlHelper.GetIdListSqlFilter("t.till_id", clbTills.GetSelectedItemsIDs())
            + SqlHelper.GetIdListSqlFilter("tp.credit_card_id", clbCreditCards.GetSelectedItemsIDs())

            + @"and tp.transaction_id = t.id and tp.credit_card_id is not null and tp.credit_card_id = cc.id 
            group by t.bookkeeping_date, t.trans_num, cc.code, cc.description, tp.credit_card_num, tp.credit_card_authorization_num 
            order by cc.code, t.bookkeeping_date, t.trans_num",
            SqlHelper.TO_DATE(edDateFrom.DateTime, false),
            SqlHelper.TO_DATE(edDateTo.DateTime, false));

            // The same currency conversion as the totals query, so detail amounts and totals are
            // in one currency.
            return ApplyChangeRatio(query, "t");
        }
        /// <summary>
        /// Converts the operator's stored criterion to an int. Assigning it raises
        /// EditValueChanged, which refills the lists.
        /// </summary>
        void ReportCreditCardParametersForm_Shown(object sender, EventArgs e)
		{
            // Set on Shown rather than in the designer, so the EditValueChanged handler runs with
            // the form fully built and fills the shop and till lists for the operator's criterion.
            cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
        }
		void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
		{
			// The visibility macros are switched to the chosen criterion only while the shop and
			// till lists refill, then put back to the operator's own criterion, so the list
			// contents follow the selection while other code keeps seeing the operator's macros.
			VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), Admin.ReadOnlyPricelevelIDs);
			clbShops.FillListBox();
			clbTills.FillListBox();
			// This restore must stay after both FillListBox calls; moving it earlier would fill
			// the lists with the operator's visibility instead of the chosen one.
			VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), Admin.ReadOnlyPricelevelIDs);
		}

		/// <summary>
		/// Runs after the queries and writes every header text from the current control values. The
		/// labels therefore show the filters the data was actually selected with.
		/// </summary>
		private void SetReportLayoutVariables(CreditCardsReport report)
		{
			// Without a logo, the image from the designer or from the loaded layout stays in
			// place.
			if (ReportLogo != null)
			{
				report.xpbLogo.Image = ReportLogo;
			}

            report.xrlPrintedBy.Text = rm.T("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

			// Turns the checked IDs into their codes; when nothing is checked, the translated
			// "All" is shown instead.
			string str = GetCodesFromIDs("shops", clbShops.GetSelectedItemsIDs(), rm.T("All"), true);
			report.xrlShops.Text = str;

			str = GetCodesFromIDs("tills", clbTills.GetSelectedItemsIDs(), rm.T("All"), true);
			report.xrlTills.Text = str;

            str = GetCodesFromIDs("credit_cards", clbCreditCards.GetSelectedItemsIDs(), rm.T("All"), true);
            report.xrlCreditCards.Text = str;

			// Uses the short date pattern of the current culture, so the header format follows the
			// machine settings.
			report.xrlDateRange.Text = edDateFrom.DateTime.ToString("d")+" - "+edDateTo.DateTime.ToString("d");

			// Both records are looked up by ID and indexed without a null check, so an ID missing
			// from visibility_criteria makes this throw.
			DbDataRecord record = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", GetVisibilityCriteriaId()));
			// Shows the criterion chosen in the combo, which filtered the data.
			report.xrlVisibilityCriteria.Text = record["code"].ToString() + " - " + record["description"].ToString();

			// A second lookup for the operator's own criterion, shown in a separate label next to
			// the chosen one.
			record = Globals.SelectRecord(string.Format("select code, description from visibility_criteria where id = {0}", Globals.Operator["visibility_criteria_id"]));
			report.xrlVisibility.Text = record["code"].ToString() + "-" + record["description"].ToString();
        }

		/// <summary>
		/// Returns the criterion used by both queries, the list refresh and the labels, so all of
		/// them follow the same value.
		/// </summary>
		private int GetVisibilityCriteriaId()
		{
			// Falls back to the operator's own criterion while the combo is still empty (DBNull),
			// for example before the Shown handler has set it.
			int visibility_criteria_id = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);

			// DbValue is DBNull until a value is set, as the Shown handler does. Any other value
			// replaces the operator's default.
			if (cbVisibilityCriteria.DbValue != DBNull.Value)
			{
				visibility_criteria_id = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
			}

			return visibility_criteria_id;
		}

		#endregion

		#region Designer generated code
		private System.ComponentModel.IContainer components;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateFrom;
		private QUAVORIX.Admin.Components.DbDateEdit edDateTo;
		private QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
		/// <summary>
		/// Protected rather than private, so derived forms can reach the visibility combo and its
		/// label.
		/// </summary>
		protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
		protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
		private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver1;
		private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
		private DevExpress.XtraEditors.GroupControl grpShops;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbShops;
		private DevExpress.XtraEditors.GroupControl grpCreditCards;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbCreditCards;
		private DevExpress.XtraEditors.GroupControl grpTills;
		private QUAVORIX.Admin.Components.DbCheckedListBox clbTills;

		/// <summary>
		/// Disposes the component container when there is one, then lets the base form release its
		/// own controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates this form's own controls and places them alongside the controls of the base
		/// form: title, buttons, currency, language, layout and page orientation. The BeginInit and
		/// EndInit calls bracket all property setup. The shop and till lists take their SQL filter
		/// from the visibility macros, which EditValueChanged switches before refilling them.
		/// </summary>
		private void InitializeComponent()
        {
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver1 = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grpShops = new DevExpress.XtraEditors.GroupControl();
            this.clbShops = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.grpCreditCards = new DevExpress.XtraEditors.GroupControl();
            this.clbCreditCards = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.grpTills = new DevExpress.XtraEditors.GroupControl();
            this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpShops)).BeginInit();
            this.grpShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCreditCards)).BeginInit();
            this.grpCreditCards.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbCreditCards)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTills)).BeginInit();
            this.grpTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(283, 595);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(15, 595);
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTitle.Size = new System.Drawing.Size(394, 52);
            this.lblTitle.Text = "Credit cards report";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(85, 544);
            this.gcPageOrientation.Visible = true;
            // 
            // rdGroupPortrait
            // 
            this.rdGroupPortrait.EditValue = true;
            this.rdGroupPortrait.TabStop = true;
            // 
            // rdGroupLandscape
            // 
            this.rdGroupLandscape.EditValue = false;
            this.rdGroupLandscape.TabStop = false;
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lCustomReports.Location = new System.Drawing.Point(15, 142);
            this.lCustomReports.Size = new System.Drawing.Size(77, 26);
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(115, 148);
            this.cbCustomReports.Size = new System.Drawing.Size(268, 20);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(115, 177);
            this.cbReportLanguage.Visible = true;
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(16, 171);
            this.lblReportLanguage.Size = new System.Drawing.Size(53, 26);
            this.lblReportLanguage.Visible = true;
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(287, 177);
            this.cbCurrency.Visible = true;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCurrency.Location = new System.Drawing.Point(230, 171);
            this.lblCurrency.Size = new System.Drawing.Size(51, 26);
            this.lblCurrency.Visible = true;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDateTo.Location = new System.Drawing.Point(15, 84);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(42, 26);
            this.lblDateTo.TabIndex = 35;
            this.lblDateTo.Text = "Date to";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDateFrom.Location = new System.Drawing.Point(15, 54);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(54, 26);
            this.lblDateFrom.TabIndex = 33;
            this.lblDateFrom.Text = "Date from";
            this.lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = null;
            this.edDateTo.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateTo.Location = new System.Drawing.Point(115, 90);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(96, 20);
            this.edDateTo.TabIndex = 36;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = null;
            this.edDateFrom.DbFieldName = null;
            this.edDateFrom.DbValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.EditValue = new System.DateTime(2005, 7, 10, 0, 0, 0, 0);
            this.edDateFrom.Location = new System.Drawing.Point(115, 60);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(96, 20);
            this.edDateFrom.TabIndex = 34;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "VISIBILITY_CRITERIA.id,",
        "VISIBILITY_CRITERIA.code,",
        "VISIBILITY_CRITERIA.description ",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vcat ON ",
        "VISIBILITY_CRITERIA.visibility_category_id = vcat.id",
        "WHERE",
        "COALESCE (vcat.apply_reports, 1) = 1",
        "!!FullAccessVisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = null;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(115, 207);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(268, 20);
            this.cbVisibilityCriteria.TabIndex = 32;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(15, 201);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(79, 26);
            this.lblVisibilityCriteria.TabIndex = 31;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver1
            // 
            this.dbReportParameterSaver1.Location = new System.Drawing.Point(115, 120);
            this.dbReportParameterSaver1.Name = "dbReportParameterSaver1";
            this.dbReportParameterSaver1.SelectedIndex = -1;
            this.dbReportParameterSaver1.Size = new System.Drawing.Size(268, 20);
            this.dbReportParameterSaver1.TabIndex = 28;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblParametersSet.Location = new System.Drawing.Point(15, 114);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(79, 26);
            this.lblParametersSet.TabIndex = 27;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grpShops
            // 
            this.grpShops.Controls.Add(this.clbShops);
            this.grpShops.Location = new System.Drawing.Point(13, 233);
            this.grpShops.Name = "grpShops";
            this.grpShops.Size = new System.Drawing.Size(368, 82);
            this.grpShops.TabIndex = 38;
            this.grpShops.Text = "Shops";
            // 
            // clbShops
            // 
            this.clbShops.AlphanumericSort = true;
            this.clbShops.CheckOnClick = true;
            this.clbShops.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbShops.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM shops",
        "!!ShopsFilter"};
            this.clbShops.Location = new System.Drawing.Point(2, 20);
            this.clbShops.Name = "clbShops";
            this.clbShops.NullDescription = null;
            this.clbShops.SearchMinNumChars = 0;
            this.clbShops.SearchText = "";
            this.clbShops.SelectedIndex = -1;
            this.clbShops.Size = new System.Drawing.Size(364, 60);
            this.clbShops.TabIndex = 0;
            // 
            // grpCreditCards
            // 
            this.grpCreditCards.Controls.Add(this.clbCreditCards);
            this.grpCreditCards.Location = new System.Drawing.Point(13, 431);
            this.grpCreditCards.Name = "grpCreditCards";
            this.grpCreditCards.Size = new System.Drawing.Size(368, 108);
            this.grpCreditCards.TabIndex = 37;
            this.grpCreditCards.Text = "Credit Cards";
            // 
            // clbCreditCards
            // 
            this.clbCreditCards.CheckOnClick = true;
            this.clbCreditCards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbCreditCards.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        "FROM credit_cards",
        "ORDER BY code"};
            this.clbCreditCards.Location = new System.Drawing.Point(2, 20);
            this.clbCreditCards.Name = "clbCreditCards";
            this.clbCreditCards.NullDescription = null;
            this.clbCreditCards.SearchMinNumChars = 0;
            this.clbCreditCards.SearchText = "";
            this.clbCreditCards.SelectedIndex = -1;
            this.clbCreditCards.Size = new System.Drawing.Size(364, 86);
            this.clbCreditCards.TabIndex = 0;
            // 
            // grpTills
            // 
            this.grpTills.Controls.Add(this.clbTills);
            this.grpTills.Location = new System.Drawing.Point(13, 319);
            this.grpTills.Name = "grpTills";
            this.grpTills.Size = new System.Drawing.Size(368, 108);
            this.grpTills.TabIndex = 39;
            this.grpTills.Text = "Tills";
            // 
            // clbTills
            // 
            this.clbTills.CheckOnClick = true;
            this.clbTills.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||' '||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter",
        "ORDER BY tills.code"};
            this.clbTills.Location = new System.Drawing.Point(2, 20);
            this.clbTills.Name = "clbTills";
            this.clbTills.NullDescription = null;
            this.clbTills.SearchMinNumChars = 0;
            this.clbTills.SearchText = "";
            this.clbTills.SelectedIndex = -1;
            this.clbTills.Size = new System.Drawing.Size(364, 86);
            this.clbTills.TabIndex = 0;
            // 
            // CreditCardsReportForm
            // 
            this.ClientSize = new System.Drawing.Size(394, 642);
            this.Controls.Add(this.grpShops);
            this.Controls.Add(this.grpCreditCards);
            this.Controls.Add(this.grpTills);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.edDateTo);
            this.Controls.Add(this.edDateFrom);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.dbReportParameterSaver1);
            this.Controls.Add(this.lblParametersSet);
            this.MenuText = "Credit Cards report";
            this.Name = "CreditCardsReportForm";
            this.ReportName = "CreditCardsReport";
            this.Text = "Credit Cards report";
            this.Load += new System.EventHandler(this.ReportCreditCardParametersForm_Load);
            this.Shown += new System.EventHandler(this.ReportCreditCardParametersForm_Shown);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver1, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.edDateFrom, 0);
            this.Controls.SetChildIndex(this.edDateTo, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.grpTills, 0);
            this.Controls.SetChildIndex(this.grpCreditCards, 0);
            this.Controls.SetChildIndex(this.grpShops, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpShops)).EndInit();
            this.grpShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCreditCards)).EndInit();
            this.grpCreditCards.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbCreditCards)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpTills)).EndInit();
            this.grpTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
