/*
 * Builds a report of prize reservations that have not been collected yet, counted per campaign and
 * article, and optionally limited to the campaigns checked in a list. The Start button calls
 * PrepareReport. PrepareReport creates the dataset, registers the SQL from CreateReportQuery for
 * the ReservedPrizesData table, selects the data and fills the report header. The base class
 * ExecuteReport then runs the prepared report. The checked list is the state these steps share:
 * the query filter and the header both read its selected IDs when they are called.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.PointsManagement.Admin
{
    /// <summary>
    /// Scheduled runs reach the base class print, mail and save operations through the explicit
    /// interface members below.
    /// </summary>
    public class ReservedPrizesReportForm : ReportParameterForm, IScheduledReport
    {
        private IContainer components;

        private Label lblParametersSet;

        private DbReportParameterSaver dbReportParameterSaver;

        /// <summary>
        /// Lists only campaigns with is_valid = 1, ordered by code. Its checked IDs feed both the
        /// SQL filter and the Campaigns header line.
        /// </summary>
        private DbCheckedListBox clbCampaigns;

        private GroupControl gbCampaigns;

        public ReservedPrizesReportForm()
        {
            InitializeComponent();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // On false, nothing is executed and the out values are discarded.
            if (PrepareReport(out XtraReport report, out DataSet data))
            {
                ExecuteReport(report, data, true, null, true);
            }
        }

        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            // The dataset is handed back through data before the query runs, so the caller
            // receives the same instance the query fills.
            var reportData = new ReservedPrizesDataSet();
            data = reportData;

            var reportQueries = new ReportQueries();
            // The table name comes from nameof on the dataset member, so renaming that member
            // keeps this registration matching.
            reportQueries.Add(reportData, nameof(ReservedPrizesDataSet.ReservedPrizesData), CreateReportQuery());
            // The report is assigned before SelectDataTables so that both out parameters are set
            // even on the early false return.
            report = new ReservedPrizesReport();

            // The report is only shown when data selection succeeded; layout variables are set
            // afterwards, on the report created above.
            if (!SelectDataTables(reportQueries))
                return false;

            // The cast holds because report was created as a ReservedPrizesReport just above.
            SetReportLayoutVariables((ReservedPrizesReport)report);

            return true;
        }

        private string CreateReportQuery()
        {
            // Only reservations with no collection date are counted; each remaining reservation
            // adds one to reserved_qty of its campaign and article row. The campaign filter is
            // appended right before GROUP BY, so it must supply its own spacing or be empty when
            // no campaign is checked.
            return "SELECT c.code AS campaign_code, c.description AS campaign_desc, a.code AS article_code, a.description AS article_desc, COUNT(r.id) reserved_qty FROM point_prize_reservations r "
                 + "INNER JOIN point_campaign_prizes p ON r.point_campaign_prize_id = p.id "
                 + "INNER JOIN point_campaigns c ON p.point_campaign_id = c.id "
                 + "INNER JOIN articles a ON p.article_id = a.id "
                 + "WHERE r.collection_date IS NULL " + SqlHelper.GetIdListSqlFilter("c.id", clbCampaigns.GetSelectedItemsIDs())
                 + "GROUP BY c.code, c.description, a.code, a.description ORDER BY c.code, c.description, a.code, a.description";
        }

        private void SetReportLayoutVariables(ReservedPrizesReport report)
        {
            // The report keeps its own logo when no report logo is set.
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;

            // The same selected campaign IDs as the query filter are shown on the report, with the
            // translated "All" passed for when none are chosen, so header and data stay
            // consistent.
            string campaignCodes = GetCodesFromIDs("point_campaigns", clbCampaigns.GetSelectedItemsIDs(), Trl.T("All"), true);
            report.xrlCampaigns.Text = Trl.T("Campaigns: {0}", campaignCodes);

            // The operator's code and description fill the two placeholders in that order.
            report.xrlPrintedBy.Text = Trl.T("Printed by {0} {1}", Globals.Operator["code"].ToString(), Globals.Operator["description"].ToString());
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components here, so the null check is what lets
            // Dispose reach the base class.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the form: the parameter-set picker goes at the top and the campaign group below
        /// the language box, with the list docked to fill that group. Each list item shows the code
        /// cast to text, then a space, then the description. btnStart is wired to btnStart_Click
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblParametersSet = new System.Windows.Forms.Label();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.clbCampaigns = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gbCampaigns = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbCampaigns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCampaigns)).BeginInit();
            this.gbCampaigns.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(238, 365);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(15, 365);
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F);
            this.lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblTitle.Size = new System.Drawing.Size(346, 52);
            this.lblTitle.Text = "Reserved Prizes";
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(116, 82);
            this.cbReportLanguage.Size = new System.Drawing.Size(218, 20);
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
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.AutoSize = true;
            this.lblParametersSet.Location = new System.Drawing.Point(12, 58);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Size = new System.Drawing.Size(80, 13);
            this.lblParametersSet.TabIndex = 59;
            this.lblParametersSet.Text = "Parameters set";
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(116, 55);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(218, 20);
            this.dbReportParameterSaver.TabIndex = 58;
            // 
            // clbCampaigns
            // 
            this.clbCampaigns.CheckOnClick = true;
            this.clbCampaigns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbCampaigns.ListFillSql = new string[] {
        // SELECT
        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
        // FROM
        "FROM point_campaigns",
        // WHERE
        "WHERE is_valid = 1",
        // ORDER BY
        "ORDER BY code"};
            this.clbCampaigns.Location = new System.Drawing.Point(2, 20);
            this.clbCampaigns.Name = "clbCampaigns";
            this.clbCampaigns.NullDescription = null;
            this.clbCampaigns.SearchMinNumChars = 0;
            this.clbCampaigns.SearchText = "";
            this.clbCampaigns.SelectedIndex = -1;
            this.clbCampaigns.ShowSearchEdit = false;
            this.clbCampaigns.Size = new System.Drawing.Size(318, 229);
            this.clbCampaigns.TabIndex = 0;
            // 
            // gbCampaigns
            // 
            this.gbCampaigns.Controls.Add(this.clbCampaigns);
            this.gbCampaigns.Location = new System.Drawing.Point(12, 108);
            this.gbCampaigns.Name = "gbCampaigns";
            this.gbCampaigns.Size = new System.Drawing.Size(322, 251);
            this.gbCampaigns.TabIndex = 60;
            this.gbCampaigns.Text = "Campaigns";
            // 
            // ReservedPrizesReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(346, 424);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.gbCampaigns);
            this.MenuText = "Reserved Prizes";
            this.Name = "ReservedPrizesReportForm";
            this.ReportName = "ReservedPrizes";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Points Management";
            this.Text = "Reserved Prizes Report";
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
            this.Controls.SetChildIndex(this.gbCampaigns, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbCampaigns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCampaigns)).EndInit();
            this.gbCampaigns.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Both properties read and write the base form's values directly, so a scheduler that sets
        /// them changes what the form itself uses. ReportName starts as "ReservedPrizes" from
        /// InitializeComponent.
        /// </summary>
        string IScheduledReport.ReportName
        {
            get => ReportName;
            set => ReportName = value;
        }

        string IScheduledReport.ReportParameters
        {
            get => ReportParameters;
            set => ReportParameters = value;
        }

        void IScheduledReport.Print(string printer) => base.Print(printer);

        /// <summary>
        /// This overload passes no export format; the next one forwards a caller-chosen format to
        /// the base class.
        /// </summary>
        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients) => base.SendByMail(smtp, mailRecipients);

        void IScheduledReport.SendByMail(SmtpData smtp, List<string> mailRecipients, ReportExportFormat format) => base.SendByMail(smtp, mailRecipients, format);

        void IScheduledReport.Save(string path, ReportExportFormat format) => base.Save(path, format);
    }
}
