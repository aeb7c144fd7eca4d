/*
 * Builds and runs the points balance report from the operator's choice of visibility criteria,
 * companies, cost centers and an optional customer. Start calls PrepareReport, which turns the
 * selections into one SQL query, loads the result through the base class's SelectDataTables, and
 * then writes the same selections into the layout's header labels. Changing the visibility
 * criteria refills the customer combo under those criteria and then switches the macros back to
 * the operator's own. Showing the form sets the criteria to the operator's own, which starts that
 * first fill. The IScheduledReport members pass straight through to the base class.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.PointsManagement.Admin
{

    /// <summary>
    /// Base controls such as btnStart, cbReportLanguage and gcPageOrientation come from
    /// ReportParameterForm; this class adds the filter controls and the query.
    /// </summary>
    public class PointsBalanceReportForm : ReportParameterForm, IScheduledReport
    {       
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblParametersSet;
        private DbReportParameterSaver dbReportParameterSaver;
        /// <summary>
        /// Its value only changes which customers cbCustomer lists; CreateReportQuery does not read
        /// it.
        /// </summary>
        protected DbSearchComboBox cbVisibilityCriteria;
        protected System.Windows.Forms.Label lblVisibilityCriteria;
        private GroupControl gbCustomer;
        /// <summary>
        /// Read by both CreateReportQuery and SetReportLayoutVariables, so the filter and the
        /// header label come from the same value.
        /// </summary>
        private DbSearchComboBox cbCustomer;
        private GroupControl gbCompanies;
        /// <summary>
        /// Its selected IDs feed both the SQL filter on companies and the "Companies:" header
        /// label.
        /// </summary>
        private DbCheckedListBox clbCompanies;
        private GroupControl grpCostCenters;
        /// <summary>
        /// Its selected IDs feed both the SQL filter on cost centers and the "Cost centers:" header
        /// label.
        /// </summary>
        private DbCheckedListBox clbCostCenters;

        #region Methods

        public PointsBalanceReportForm() : base()
        {
            InitializeComponent();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            XtraReport report;
            DataSet data;

            if (PrepareReport(out report, out data))
            {
                // The dataset and report come from PrepareReport, and nothing runs if it returns
                // false.
                ExecuteReport(report, data, true, null, true);
            }
        }

        /// <summary>
        /// Builds a single-table dataset ("PointsBalanceData") that the PointsBalanceReport layout
        /// binds to.
        /// </summary>
        protected override bool PrepareReport(out DevExpress.XtraReports.UI.XtraReport report, out DataSet data)
        {
            // Both out parameters are assigned before the early return below, as C# requires, so
            // callers get objects even on false.
            PointsBalanceDataSet ds = new PointsBalanceDataSet();
            data = ds;

            ReportQueries queries = new ReportQueries();
            queries.Add(ds, "PointsBalanceData", CreateReportQuery());

            report = new PointsBalanceReport();
            // Returns false, with no report run, when the data selection fails. The layout labels
            // are only set after the data is loaded.
            if (!base.SelectDataTables(queries)) return false;
            // The cast cannot yield null here, because report was created as a PointsBalanceReport
            // above.
            SetReportLayoutVariables(report as PointsBalanceReport);
            return true;
        }

        private void SetReportLayoutVariables(PointsBalanceReport report)
        {
            // With no logo set, the layout keeps its own image.
            if (ReportLogo != null)
            {
                report.xpbLogo.Image = ReportLogo;
            }
            // Operator code and description come from the logged-in operator record.
            report.xrlPrintedBy.Text = Trl.T("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());

            // Companies parameter
            string companies = ReportParameterForm.GetCodesFromIDs("companies", clbCompanies.GetSelectedItemsIDs(), Trl.T("All"), true);
            report.xrlCompanies.Text = Trl.T("Companies: {0}", companies);

            // Cost centers parameter
            string costCenters = ReportParameterForm.GetCodesFromIDs("cost_centers", clbCostCenters.GetSelectedItemsIDs(), Trl.T("All"), true);
            report.xrlCostCenters.Text = Trl.T("Cost centers: {0}", costCenters);

            // A DBNull customer means no customer filter, and the label shows "All". The text is
            // appended to what the layout already holds.
            if (cbCustomer.DbValue != DBNull.Value)
            {
                // The ID is passed through SafeConvert.ToInt32 before being placed into the SQL
                // text.
                DbDataRecord customer = Globals.SelectRecord("SELECT code, description FROM customers WHERE id = " + SafeConvert.ToInt32(cbCustomer.DbValue));
                report.xrlCustomer.Text += String.Format("{0} {1}", customer["code"], customer["description"]);
            }
            else
            {
                report.xrlCustomer.Text += Trl.T("All");
            }
        }

        /// <summary>
        /// Builds the query in three parts: the fixed SELECT, joins and WHERE, then optional
        /// filters, then GROUP BY, HAVING and ORDER BY. Each part ends with a space so the next one
        /// joins cleanly. For example, rows with 100 gained and 30 spent and with 0 gained and 20
        /// spent give points 50. reserved_points is a separate column and is not subtracted.
        /// </summary>
        private string CreateReportQuery()
        {
            // Points count only while unexpired (points_expiration_date on or after today) and for
            // rows whose transaction is not deleted. Reserved points are prizes booked for this
            // card in this campaign and not yet collected, and COALESCE turns "no reservations"
            // into 0.
            string query = "SELECT tpc.points_card_num AS card_num, c.description AS customer_description, pc.code AS point_campaign_code, pc.description AS point_campaign_description, vc.code AS visibility_code, vc.description AS visibility_description, MAX(t.trans_date) last_transaction_date, SUM(points_gained-points_spent) AS points, COALESCE((SELECT SUM(points_price)  FROM point_prize_reservations r JOIN point_campaign_prizes p ON r.point_campaign_prize_id = p.id  WHERE  r.card_num = tpc.points_card_num AND p.point_campaign_id = tpc.point_campaign_id AND r.collection_date IS NULL), 0) AS reserved_points, COALESCE(SUM(remaining_discount),0) AS remaining_discount " +
                "FROM trans_point_campaigns tpc  " +
                "JOIN point_campaigns pc ON pc.id=tpc.point_campaign_id JOIN visibility_criteria vc ON vc.id=pc.visibility_criteria_id JOIN transactions t ON t.id=tpc.transaction_id " +
                "LEFT JOIN customers c ON c.card_num=tpc.points_card_num " +
                "INNER JOIN trans_cards tc ON tc.transaction_id = t.id LEFT JOIN companies cp ON cp.id=c.company_id LEFT JOIN companies cp1 ON cp1.id = tc.company_id " +
                "LEFT JOIN cost_centers cc ON cc.id = c.cost_center_id LEFT JOIN cost_centers cc1 ON cc1.id = tc.cost_center_id " +
                "WHERE tpc.points_expiration_date >= TRUNCDATE(GETDATE()) AND tpc.trans_deleted IS NULL ";

            // A company or cost center on the transaction's card (cp1, cc1) wins over the
            // customer's own, so a card used under another company is reported under that company.
            query += SqlHelper.GetIdListSqlFilter("COALESCE(cp1.id, cp.id)", clbCompanies.GetSelectedItemsIDs());
            // The filter text is appended straight after the WHERE clause, so it has to fit there
            // as an extra condition.
            query += SqlHelper.GetIdListSqlFilter("COALESCE(cc1.id, cc.id)", clbCostCenters.GetSelectedItemsIDs());
            if (cbCustomer.DbValue != DBNull.Value)
            {
                // This is only added when a customer is chosen. Because it tests c.id, rows whose
                // card has no matching customer drop out under that filter.
                query += "AND c.id = " + SafeConvert.ToInt32(cbCustomer.DbValue) + " ";
            }
            // A row with zero points and zero remaining discount is still listed if its card had a
            // transaction in the last year. For example, run on 15 March, that is any transaction
            // after 15 March of the year before.
            DateTime dateToFilterFrom = DateTime.Now.Date.AddYears(-1);
            // tpc.point_campaign_id is grouped on so the correlated reserved_points subquery can
            // use it. The ORDER BY decides the report row order (customer, card, campaign).
            query += String.Format("GROUP BY tpc.points_card_num, tpc.point_campaign_id, c.description, pc.code, pc.description, vc.code, vc.description  " +
                "HAVING " +
                " SUM(points_gained-points_spent) <> 0 OR " +
                " COALESCE(SUM(remaining_discount),0) <> 0 OR MAX(t.trans_date) > {0} " +
                "ORDER BY " +
                " c.description, tpc.points_card_num, pc.code ", SqlHelper.TO_DATE(dateToFilterFrom, false));
            return query;
        }

        private void cbVisibilityCriteria_EditValueChanged(object sender, EventArgs e)
        {
            // The customer list must be filled under the chosen visibility criteria, so the macros
            // are switched to it first. They are then put back to the operator's own criteria so
            // the rest of the session is not affected. Keep this order.
            VisibilityAnalyser.RefreshVisibilityMacros(GetVisibilityCriteriaId().ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
            cbCustomer.Clear();
            cbCustomer.FillComboBox();
            // The customer list is filled by this point, so restoring the operator's macros does
            // not change its contents.
            VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), QUAVORIX.Admin.Admin.ReadOnlyPricelevelIDs);
        }

        /// <summary>
        /// The operator's criteria are used when the combo is empty. Otherwise the chosen one wins.
        /// </summary>
        private int GetVisibilityCriteriaId()
        {
            // This is the default used whenever cbVisibilityCriteria holds DBNull.
            int visibilityCriteriaId = SafeConvert.ToInt32(Globals.Operator["visibility_criteria_id"]);
            if (cbVisibilityCriteria.DbValue != DBNull.Value)
            {
                visibilityCriteriaId = SafeConvert.ToInt32(cbVisibilityCriteria.DbValue);
            }

            return visibilityCriteriaId;
        }

        private void PointsBalanceReportForm_Shown(object sender, EventArgs e)
        {
            // Setting the value fires EditValueChanged, which fills the customer list for the
            // operator's criteria on first show.
            cbVisibilityCriteria.DbValue = Convert.ToInt32(Globals.Operator["visibility_criteria_id"]);
        }

        /// <summary>
        /// Frees the designer container only when called from Dispose(), not from a finalizer. The
        /// base class then releases its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The method positions the inherited controls and adds this form's filters. cbCustomer's
        /// fill SQL holds the !!VisibilityChildFilter macro, and that is the one
        /// cbVisibilityCriteria_EditValueChanged refreshes before FillComboBox. Each
        /// SetChildIndex(..., 0) moves a control to the front, so the last one set lies on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblParametersSet = new System.Windows.Forms.Label();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new System.Windows.Forms.Label();
            this.gbCustomer = new DevExpress.XtraEditors.GroupControl();
            this.cbCustomer = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.gbCompanies = new DevExpress.XtraEditors.GroupControl();
            this.clbCompanies = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.grpCostCenters = new DevExpress.XtraEditors.GroupControl();
            this.clbCostCenters = new QUAVORIX.Admin.Components.DbCheckedListBox();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomer)).BeginInit();
            this.gbCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCompanies)).BeginInit();
            this.gbCompanies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbCompanies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCostCenters)).BeginInit();
            this.grpCostCenters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbCostCenters)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(298, 503);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(5, 503);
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
            this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTitle.Size = new System.Drawing.Size(406, 52);
            this.lblTitle.Text = "Points Balance";
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(122, 86);
            this.cbReportLanguage.Size = new System.Drawing.Size(272, 20);
            this.cbReportLanguage.Visible = true;
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(5, 85);
            this.lblReportLanguage.Visible = true;
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.AutoSize = true;
            this.lblParametersSet.Location = new System.Drawing.Point(5, 64);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Size = new System.Drawing.Size(80, 13);
            this.lblParametersSet.TabIndex = 54;
            this.lblParametersSet.Text = "Parameters set";
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(122, 60);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(272, 20);
            this.dbReportParameterSaver.TabIndex = 53;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "VISIBILITY_CRITERIA.id,",
        "VISIBILITY_CRITERIA.code, ",
        "VISIBILITY_CRITERIA.description ",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vcat ON ",
        "VISIBILITY_CRITERIA.visibility_category_id = vcat.id",
        "WHERE",
        "COALESCE (vcat.apply_reports, 1) = 1",
        "!!FullAccessVisibilityTableFilter"};
            this.cbVisibilityCriteria.DbController = null;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.Label = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(122, 114);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(272, 20);
            this.cbVisibilityCriteria.TabIndex = 56;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.AutoSize = true;
            this.lblVisibilityCriteria.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(5, 118);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(80, 13);
            this.lblVisibilityCriteria.TabIndex = 55;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            // 
            // gbCustomer
            // 
            this.gbCustomer.Controls.Add(this.cbCustomer);
            this.gbCustomer.Location = new System.Drawing.Point(5, 437);
            this.gbCustomer.Name = "gbCustomer";
            this.gbCustomer.Size = new System.Drawing.Size(389, 54);
            this.gbCustomer.TabIndex = 58;
            this.gbCustomer.Text = "Customer";
            // 
            // cbCustomer
            // 
            this.cbCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCustomer.ComboFillSql = new string[] {
        "SELECT id, card_num,code, description",
        "FROM customers",
        "!!VisibilityChildFilter",
        "ORDER BY card_num"};
            this.cbCustomer.DbController = null;
            this.cbCustomer.DbFieldName = null;
            this.cbCustomer.EditWidth = 80;
            this.cbCustomer.Location = new System.Drawing.Point(8, 26);
            this.cbCustomer.Name = "cbCustomer";
            this.cbCustomer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCustomer.SearchColumnNames = new string[] {
        "Card Num",
        "Code",
        "Description"};
            this.cbCustomer.Size = new System.Drawing.Size(373, 20);
            this.cbCustomer.TabIndex = 0;
            this.cbCustomer.ToOpenFormName = null;
            // 
            // gbCompanies
            // 
            this.gbCompanies.Controls.Add(this.clbCompanies);
            this.gbCompanies.Location = new System.Drawing.Point(5, 143);
            this.gbCompanies.Name = "gbCompanies";
            this.gbCompanies.Size = new System.Drawing.Size(389, 147);
            this.gbCompanies.TabIndex = 57;
            this.gbCompanies.Text = "Companies";
            // 
            // clbCompanies
            // 
            this.clbCompanies.CheckOnClick = true;
            this.clbCompanies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbCompanies.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM companies",
        "ORDER BY code"};
            this.clbCompanies.Location = new System.Drawing.Point(2, 20);
            this.clbCompanies.Name = "clbCompanies";
            this.clbCompanies.NullDescription = null;
            this.clbCompanies.SearchMinNumChars = 0;
            this.clbCompanies.SearchText = "";
            this.clbCompanies.SelectedIndex = -1;
            this.clbCompanies.ShowSearchEdit = true;
            this.clbCompanies.Size = new System.Drawing.Size(385, 125);
            this.clbCompanies.TabIndex = 0;
            // 
            // grpCostCenters
            // 
            this.grpCostCenters.Controls.Add(this.clbCostCenters);
            this.grpCostCenters.Location = new System.Drawing.Point(5, 296);
            this.grpCostCenters.Name = "grpCostCenters";
            this.grpCostCenters.Size = new System.Drawing.Size(389, 135);
            this.grpCostCenters.TabIndex = 59;
            this.grpCostCenters.Text = "Cost centers";
            // 
            // clbCostCenters
            // 
            this.clbCostCenters.CheckOnClick = true;
            this.clbCostCenters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbCostCenters.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM cost_centers",
        "WHERE 1= 1",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbCostCenters.Location = new System.Drawing.Point(2, 20);
            this.clbCostCenters.Name = "clbCostCenters";
            this.clbCostCenters.NullDescription = null;
            this.clbCostCenters.SearchMinNumChars = 0;
            this.clbCostCenters.SearchText = "";
            this.clbCostCenters.SelectedIndex = -1;
            this.clbCostCenters.ShowSearchEdit = true;
            this.clbCostCenters.Size = new System.Drawing.Size(385, 113);
            this.clbCostCenters.TabIndex = 0;
            // 
            // PointsBalanceReportForm
            // 
            this.ClientSize = new System.Drawing.Size(406, 541);
            this.Controls.Add(this.grpCostCenters);
            this.Controls.Add(this.cbVisibilityCriteria);
            this.Controls.Add(this.lblVisibilityCriteria);
            this.Controls.Add(this.gbCustomer);
            this.Controls.Add(this.gbCompanies);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbReportParameterSaver);
            this.MenuText = "Points Balance";
            this.Name = "PointsBalanceReportForm";
            this.RelativeRibbonPageGroupName = "";
            this.ReportName = "PointsBalance";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Points Management";
            this.Text = "Points Balance Report";
            this.Shown += new System.EventHandler(this.PointsBalanceReportForm_Shown);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            this.Controls.SetChildIndex(this.gbCompanies, 0);
            this.Controls.SetChildIndex(this.gbCustomer, 0);
            this.Controls.SetChildIndex(this.lblVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.cbVisibilityCriteria, 0);
            this.Controls.SetChildIndex(this.grpCostCenters, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCustomer)).EndInit();
            this.gbCustomer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCompanies)).EndInit();
            this.gbCompanies.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbCompanies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCostCenters)).EndInit();
            this.grpCostCenters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbCostCenters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region IScheduledReport Members

        /// <inheritdoc cref="IScheduledReport.ReportName" />
        string IScheduledReport.ReportName { get => base.ReportName; set => base.ReportName = value; }

        /// <inheritdoc cref="IScheduledReport.ReportParameters" />
        string IScheduledReport.ReportParameters { get => base.ReportParameters; set => base.ReportParameters = value; }

        /// <inheritdoc cref="IScheduledReport.Print(string)" />
        void IScheduledReport.Print(string printer)
        {
            // Explicit interface members are only reachable through an IScheduledReport reference.
            // This one prints on the named printer through the base class.
            base.Print(printer);
        }

        /// <inheritdoc cref="IScheduledReport.SendByMail(SmtpData, List{string})" />
        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients)
        {
            // This overload gives no format and leaves that choice to the base class's SendByMail.
            base.SendByMail(smtp, mailRecipients);
        }

        /// <inheritdoc cref="IScheduledReport.SendByMail(SmtpData, List{string}, ReportExportFormat)" />
        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format)
        {
            // Same as the overload above, but with the export format stated by the caller.
            base.SendByMail(smtp, mailRecipients, format);
        }
        
        /// <inheritdoc cref="IScheduledReport.Save(string, ReportExportFormat)" />
        void IScheduledReport.Save(string path, ReportExportFormat format)
        {
            // Writes the report to path in the given format through the base class.
            base.Save(path, format);
        }
        #endregion
    }
}
