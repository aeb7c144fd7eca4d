/*
 * A WinForms parameter form that turns a start date into a fixed 31-day window, loads operators
 * and login/logout log rows for that window, and folds the log into one row per operator with
 * hours per day and a total. btnStart_Click calls PrepareReport, which runs the queries, then
 * populateDataSetDaysDetailByUser, then SetReportLayoutVariables. The two date editors are the
 * shared state: dateValueChanged keeps them 30 days apart, and the query, column numbering, totals
 * and header cells all read them. Folding depends on the query's ordering, and both dates must be
 * set before the layout step, which casts them directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using QUAVORIX.Translation;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;

using Report.HoursDetailReport;
using Report.ApplicationUsageStatistics;

namespace report.test
{
    /// <summary>
    /// Parameter form for the hours detail report: one month from a chosen start date, hours per
    /// operator per day plus a total.
    /// </summary>
    public class HoursDetailReportParametersForm : ReportParameterForm
    {
        /// <summary>
        /// Window length in days. It sets the editor offset (30), the number of header and data
        /// columns (31), the cap on the total loop, and the ordinal 32 where the total is written.
        /// </summary>
        private const int maxDays = 31;

        private System.ComponentModel.IContainer components = null;
        private QUAVORIXLabelControl lblDateFrom;
        /// <summary>
        /// Hidden at design time, so the end date only changes through dateValueChanged when the
        /// start date changes.
        /// </summary>
        private DbDateEdit edDateTo;
        private DbDateEdit edDateFrom;
        private QUAVORIXLabelControl lblDateTo;

        /// <summary>
        /// The report class this form builds; PrepareReport creates an instance of the same type.
        /// </summary>
        public override Type MasterReportType
        {
            get { return typeof(HoursDetailReport); }
        }

        public HoursDetailReportParametersForm()
            : base()
        {
            // Must run first: it creates the editors and attaches dateValueChanged, so the next
            // assignment can move the end date.
            InitializeComponent();
            // Setting the start date raises dateValueChanged, which sets the end date 30 days
            // later.
            edDateFrom.DbValue = DateTime.Now.Date.AddMonths(-1);
        }

        /// <summary>
        /// Returns false only when loading the tables fails; report and data are assigned before
        /// that, so the out values are always set.
        /// </summary>
        protected override bool PrepareReport(out XtraReport report, out DataSet data)
        {
            ApplicationUsageDataSet dsApplicationUsageStatistics = new ApplicationUsageDataSet();
            HoursDetailReport hoursDetailReport = new HoursDetailReport();
            data = dsApplicationUsageStatistics;
            report = hoursDetailReport;
            cbCustomReports.LoadReportState(hoursDetailReport);

            // An empty start date is taken as one month before the end date, which sets the layout.
            if (edDateFrom.DbValue == DBNull.Value && edDateTo.DbValue != DBNull.Value)
                edDateFrom.DbValue = Convert.ToDateTime(edDateTo.DbValue).Date.AddDays(-(maxDays - 1));

            ReportQueries queries = new ReportQueries();
            queries.Add(data, "Operators", "SELECT id, description FROM operators");
            // Each condition starts with AND so it can be appended to the fixed "1 = 1" predicate
            // whether zero, one or both bounds are present.
            string whereClause = "";
            // Both bounds are optional; the upper bound uses the day after the end date with a
            // strict less-than, so logins any time on the end date are included.
            if (edDateFrom.DbValue != DBNull.Value)
            {
                whereClause += "AND login_timeStamp >= " + SqlHelper.TO_DATE(Convert.ToDateTime(edDateFrom.DbValue), false) + " ";
            }
            if (edDateTo.DbValue != DBNull.Value)
            {
                whereClause += "AND login_timeStamp < " + SqlHelper.TO_DATE(Convert.ToDateTime(edDateTo.DbValue).AddDays(1), false) + " ";
            }
            // The column aliases are the names populateDataSetDaysDetailByUser reads.
            queries.Add(data, "ApplicationUsage", "SELECT login_timeStamp loginTimeStamp, logout_timeStamp logoutTimeStamp, concurrent_abuse concurrentAbuse, operator_id operatorId, terminal_name terminalName " +
                                                    "FROM admin_usage_log " +
                                                    "WHERE " + "1 = 1 " + 
                                                    whereClause +
                                                    "ORDER BY operator_id, login_timeStamp");


            // On a failed load the method stops before folding or layout, and the caller shows
            // nothing.
            if (!SelectDataTables(queries))
                return false;

            populateDataSetDaysDetailByUser(dsApplicationUsageStatistics);            

            // It casts both editor values to DateTime, so both dates must be set by this point.
            SetReportLayoutVariables(hoursDetailReport);

            return true;
        }

        private void SetReportLayoutVariables(HoursDetailReport report)
        {
            // The logo is replaced only when one is configured; otherwise the report keeps its own
            // image.
            if (ReportLogo != null)
                report.xpbLogo.Image = ReportLogo;

            string columnsNamePrefix = "xrTC";
            string headerColumnsNamePrefix = "xrTCM";

            Type reportType = typeof(HoursDetailReport);

            // One-based cell index matching the date's offset from the start, so the start date
            // fills xrTC1.
            int totalDays = 1;
            // No month equals -1, so the first day always writes its month cell. For a start of 20
            // May, xrTCM1 gets "05" and, since June 1 is the 13th day, xrTCM13 gets "06".
            int monthHeaderHelper = -1;
            // Header cells are looked up by field name, xrTC1 to xrTC31, so the range must stay
            // within maxDays or the lookup fails. The month cell is written only on the first day
            // and where the month changes.
            for (DateTime date = (DateTime)edDateFrom.DbValue; date <= ((DateTime)edDateTo.DbValue).Date; date = date.AddDays(1))
            {
                // GetField looks up a public instance field by name on the report class, so
                // renaming a cell in the report breaks this lookup.
                XRTableCell dayColumn = (XRTableCell)reportType.GetField(string.Format("{0}{1}", columnsNamePrefix, totalDays)).GetValue(report);

                dayColumn.Text = string.Format("{0:D2}", date.Day);
                if (date.Month != monthHeaderHelper)
                {
                    XRTableCell monthColumn = (XRTableCell)reportType.GetField(string.Format("{0}{1}", headerColumnsNamePrefix, totalDays)).GetValue(report);
                    monthHeaderHelper = date.Month;
                    monthColumn.Text = string.Format("{0:D2}", date.Month);
                }
                
                totalDays++;
            }

            report.xrlPrintedBy.Text = Trl.T("Printed by {0} {1}",
                                             Globals.Operator["code"].ToString(),
                                             Globals.Operator["description"].ToString());

            // Both dates use the current culture's short date pattern.
            report.xrlDateRange.Text = String.Format("{0} - {1}", edDateFrom.DateTime.ToString("d"), edDateTo.DateTime.ToString("d"));
        }


        /// <summary>
        /// The report is executed only when preparation succeeded.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            DevExpress.XtraReports.UI.XtraReport report;
            DataSet dsReport;

            if (PrepareReport(out report, out dsReport))
                ExecuteReport(report, dsReport, true);
        }


        /// <summary>
        /// Folds the login log into one DaysDetailByUser row per operator with hours per day.
        /// Relies on the query ordering rows by operator then login time; unordered rows would
        /// split one operator across several rows or overwrite days.
        /// </summary>
        private void populateDataSetDaysDetailByUser(ApplicationUsageDataSet dataSet)
        {
            // -1 means no operator row is open yet; it is checked before completing a row.
            long previousOperatorId = -1;
            // MinValue means no day is open, so the first usable row flushes nothing.
            DateTime previousDate = DateTime.MinValue;
            DayTimeSlots dayShift = new DayTimeSlots(); 
            // The current operator's row; it stays detached from the table until
            // completeAndAddToDataSetDaysDetail adds it.
            DataRow newRecord = null;
            // Example: operator 5 with 09:00-10:00 and 11:00-11:30 on day one, then a row on day
            // two, books 1.5 hours for day one when the day-two row arrives.
            foreach (DataRow row in dataSet.ApplicationUsage.Rows)
            {
                // Rows with no login, no logout or no operator are skipped and count no hours.
                if (row["loginTimeStamp"] != DBNull.Value && row["logoutTimeStamp"] != DBNull.Value && row["operatorId"] != DBNull.Value)
                {
                    DateTime date = ((DateTime)row["loginTimeStamp"]).Date;
                    // The column must hold Int64 values; another numeric type fails this cast.
                    long operatorId = (long)row["operatorId"];

                    // A new day or a new operator closes the current day: its slot total, in
                    // minutes, is divided by 60 to store hours, e.g. 90 minutes becomes 1.5.
                    if (date != previousDate || operatorId != previousOperatorId)
                    {
                        //Set the previous logged time
                        if (previousDate != DateTime.MinValue)
                        {
                            setDayDetailToUserRecord(previousDate, (decimal)dayShift.GetTotalLoggedTime() / 60, newRecord);
                        }

                        // Clears the slots so the next day starts from zero minutes.
                        dayShift.Reset();
                        previousDate = date;
                    }

                    // This check must come after the day is flushed above, because the flush
                    // writes into the current operator's row before it is replaced.
                    if (operatorId != previousOperatorId)
                    {
                        if (previousOperatorId != -1)
                        {
                            completeAndAddToDataSetDaysDetail(dataSet, newRecord);
                        }


                        // One row per operator; with the query's ordering each operator reaches
                        // this point once.
                        newRecord = dataSet.DaysDetailByUser.NewRow();
                        newRecord["operatorId"] = row["operatorId"];
                        
                        previousOperatorId = operatorId;
                    }

                    // Only the time of day is passed, so the interval is booked entirely on the
                    // login date even if logout falls on a later day.
                    dayShift.AddLoggedInterval(((DateTime)row["loginTimeStamp"]).TimeOfDay, ((DateTime)row["logoutTimeStamp"]).TimeOfDay);
                }
            }

            // After the loop the last open day and the last operator row still need flushing; with
            // no usable rows both checks fail and no row is added.
            if (previousDate != DateTime.MinValue)
            {
                setDayDetailToUserRecord(previousDate, (decimal)dayShift.GetTotalLoggedTime() / 60, newRecord);
            }

            if (previousOperatorId != -1)
            {
                completeAndAddToDataSetDaysDetail(dataSet, newRecord);
            }
        }

        /// <summary>
        /// Writes one day's hours into the operator's row; it is called once per operator and day
        /// that has logins.
        /// </summary>
        private void setDayDetailToUserRecord(DateTime date, decimal loggedHours, DataRow dataRow)
        {
            // Column number is days since the start date plus one, so the start date fills
            // DataColumn1 and the last of the 31 days fills DataColumn31.
            int colomnNumber = (date.Subtract(((DateTime)edDateFrom.DbValue)).Days + 1);
            // "{0:D}" adds no padding, so the names are DataColumn1 to DataColumn31, not
            // DataColumn01.
            dataRow[string.Format("DataColumn{0:D}", colomnNumber)] = loggedHours;
        }

        /// <summary>
        /// Called once per operator, just before the row is added.
        /// </summary>
        private void fillTotal(DataRow dataRow)
        {
            // Sums the day columns into the column after the last day column; the loop is capped
            // at maxDays so a longer range cannot read past DataColumn31.
            int days = (((DateTime)edDateTo.DbValue).Subtract(((DateTime)edDateFrom.DbValue)).Days);
            // An ordinal index rather than a name, so the total lands in whichever column sits at
            // position 32 of the table.
            int totalColumnNumber = maxDays + 1;
            decimal total = 0;
            // With the usual 30-day gap, days is 30 and the loop reads DataColumn1 to
            // DataColumn31. Columns for days with no logins were never written.
            for (int i = 1; i <= days + 1 && i <= maxDays; i++)
            {
                total += SafeConvert.ToDecimal(dataRow[string.Format("DataColumn{0:D}", i)]);
            }

            dataRow[totalColumnNumber] = total;
        }

        private void completeAndAddToDataSetDaysDetail(ApplicationUsageDataSet dataSet, DataRow dataRow)
        {
            fillTotal(dataRow);
            dataSet.DaysDetailByUser.Rows.Add(dataRow);
        }

        /// <summary>
        /// Shared by both editors. Setting the other editor raises this handler again for that
        /// editor, which computes back the same date, so the pair stays 30 days apart.
        /// </summary>
        private void dateValueChanged(object sender, EventArgs e)
        {
            DbDateEdit currentEdit = sender as DbDateEdit;
            if (currentEdit != null)
            {
                // A cleared date changes nothing, so the other editor keeps its previous value.
                if (currentEdit.DbValue != DBNull.Value)
                {
                    DateTime currentDate = (DateTime)currentEdit.DbValue;

                    // The range spans maxDays days counting both ends: a start of the 1st gives an
                    // end of the 31st, 30 days later, not 31.
                    DateTime resultDate = currentDate.AddDays(maxDays - 1);//as it counts the first day as well
                    DbDateEdit resultEdit = edDateTo;

                    // Changing the end date moves the start date 30 days earlier instead.
                    if (currentEdit == edDateTo)
                    {
                        resultDate = currentDate.AddDays(-(maxDays - 1));
                        resultEdit = edDateFrom;
                    }

                    resultEdit.DbValue = resultDate;
                }
            }
        }

        private void HoursDetailReportParametersForm_Load(object sender, EventArgs e)
        {
            // Keeps only the start date, report language and currency controls; the end date is
            // derived, so the user picks only the start.
            RemoveUnusedControls(BaseControls.All
                                                  & ~BaseControls.ReportLanguage
                                                  & ~BaseControls.Currency);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The values assigned to the editors here are replaced by the constructor. Both editors
        /// share dateValueChanged, which is attached after each editor's initial value is set. The
        /// end-date editor and its label are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            lblDateFrom = new QUAVORIXLabelControl();
            edDateTo = new DbDateEdit();
            edDateFrom = new DbDateEdit();
            lblDateTo = new QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(gcPageOrientation)).BeginInit();
            gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edDateFrom.Properties)).BeginInit();
            SuspendLayout();
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(228, 365);
            btnClose.TabIndex = 3;
            // 
            // btnStart
            // 
            btnStart.Location = new System.Drawing.Point(28, 365);
            btnStart.TabIndex = 2;
            btnStart.Click += new System.EventHandler(btnStart_Click);
            // 
            // lblTitle
            // 
            lblTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblTitle.Appearance.ForeColor = System.Drawing.Color.Firebrick;
            lblTitle.Appearance.Options.UseFont = true;
            lblTitle.Appearance.Options.UseForeColor = true;
            lblTitle.Appearance.Options.UseTextOptions = true;
            lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblTitle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblTitle.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblTitle.Size = new System.Drawing.Size(346, 52);
            lblTitle.Text = "Application Usage Statistics";
            // 
            // gcPageOrientation
            // 
            gcPageOrientation.Location = new System.Drawing.Point(48, 314);
            gcPageOrientation.Visible = true;
            // 
            // rdGroupPortrait
            // 
            rdGroupPortrait.Location = new System.Drawing.Point(165, 23);
            // 
            // lCustomReports
            // 
            lCustomReports.Appearance.Options.UseTextOptions = true;
            lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lCustomReports.Location = new System.Drawing.Point(21, 138);
            lCustomReports.Size = new System.Drawing.Size(111, 20);
            lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            cbCustomReports.Location = new System.Drawing.Point(138, 138);
            cbCustomReports.Size = new System.Drawing.Size(196, 20);
            cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            cbReportLanguage.Location = new System.Drawing.Point(62, 190);
            // 
            // lblReportLanguage
            // 
            lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblReportLanguage.Appearance.Options.UseBackColor = true;
            lblReportLanguage.Appearance.Options.UseTextOptions = true;
            lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // cbCurrency
            // 
            cbCurrency.Location = new System.Drawing.Point(157, 191);
            // 
            // lblCurrency
            // 
            lblCurrency.Appearance.Options.UseTextOptions = true;
            lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            // 
            // lblDateFrom
            // 
            lblDateFrom.Appearance.Options.UseTextOptions = true;
            lblDateFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblDateFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblDateFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDateFrom.Location = new System.Drawing.Point(21, 83);
            lblDateFrom.Name = "lblDateFrom";
            lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDateFrom.Size = new System.Drawing.Size(112, 26);
            lblDateFrom.TabIndex = 50;
            lblDateFrom.Text = "Show one month from";
            lblDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDateTo
            // 
            edDateTo.DbController = null;
            edDateTo.DbFieldName = null;
            edDateTo.DbValue = new System.DateTime(2018, 6, 22, 11, 56, 23, 467);
            edDateTo.EditValue = new System.DateTime(2018, 6, 22, 11, 56, 23, 467);
            edDateTo.Location = new System.Drawing.Point(138, 112);
            edDateTo.Name = "edDateTo";
            edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            edDateTo.Properties.Mask.BeepOnError = true;
            edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            edDateTo.Size = new System.Drawing.Size(96, 20);
            edDateTo.TabIndex = 1;
            edDateTo.Visible = false;
            edDateTo.EditValueChanged += new System.EventHandler(dateValueChanged);
            // 
            // edDateFrom
            // 
            edDateFrom.DbController = null;
            edDateFrom.DbFieldName = null;
            edDateFrom.DbValue = new System.DateTime(2018, 5, 22, 11, 56, 23, 481);
            edDateFrom.EditValue = new System.DateTime(2018, 5, 22, 11, 56, 23, 481);
            edDateFrom.Location = new System.Drawing.Point(138, 86);
            edDateFrom.Name = "edDateFrom";
            edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            edDateFrom.Properties.Mask.BeepOnError = true;
            edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            edDateFrom.Size = new System.Drawing.Size(96, 20);
            edDateFrom.TabIndex = 0;
            edDateFrom.EditValueChanged += new System.EventHandler(dateValueChanged);
            // 
            // lblDateTo
            // 
            lblDateTo.Appearance.Options.UseTextOptions = true;
            lblDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblDateTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDateTo.Location = new System.Drawing.Point(21, 109);
            lblDateTo.Name = "lblDateTo";
            lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDateTo.Size = new System.Drawing.Size(112, 26);
            lblDateTo.TabIndex = 51;
            lblDateTo.Text = "Date to";
            lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblDateTo.Visible = false;
            // 
            // HoursDetailReportParametersForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(346, 424);
            Controls.Add(lblDateTo);
            Controls.Add(lblDateFrom);
            Controls.Add(edDateTo);
            Controls.Add(edDateFrom);
            MenuText = "Application Usage Statistics";
            Name = "HoursDetailReportParametersForm";
            RibbonBigButton = true;
            RibbonPageGroupName = "Operators";
            Text = "Report Application Usage Statistics";
            Load += new System.EventHandler(HoursDetailReportParametersForm_Load);
            Controls.SetChildIndex(cbCustomReports, 0);
            Controls.SetChildIndex(lCustomReports, 0);
            Controls.SetChildIndex(gcPageOrientation, 0);
            Controls.SetChildIndex(cbCurrency, 0);
            Controls.SetChildIndex(lblCurrency, 0);
            Controls.SetChildIndex(lblReportLanguage, 0);
            Controls.SetChildIndex(cbReportLanguage, 0);
            Controls.SetChildIndex(edDateFrom, 0);
            Controls.SetChildIndex(edDateTo, 0);
            Controls.SetChildIndex(lblDateFrom, 0);
            Controls.SetChildIndex(lblDateTo, 0);
            Controls.SetChildIndex(btnStart, 0);
            Controls.SetChildIndex(btnClose, 0);
            Controls.SetChildIndex(lblTitle, 0);
            ((System.ComponentModel.ISupportInitialize)(gcPageOrientation)).EndInit();
            gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edDateFrom.Properties)).EndInit();
            ResumeLayout(false);
        }
    }
}
