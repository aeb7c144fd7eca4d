namespace QUAVORIX.Admin
{
    partial class ReportSchedulingGroupsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportSchedulingGroupsForm));
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.dbServiceSchedule = new QUAVORIX.Admin.Components.DbSchedulingControl();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.grpDateRange = new DevExpress.XtraEditors.GroupControl();
            this.lblBeforeDate2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edToDate = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblToDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edFromDate = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFromDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblBeforeDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbTimeUnitTo = new QUAVORIX.Admin.Components.DbComboBox();
            this.cbTimeUnit = new QUAVORIX.Admin.Components.DbComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDateRange)).BeginInit();
            this.grpDateRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edToDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeUnitTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeUnit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.grpDateRange);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Controls.Add(this.dbServiceSchedule);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Location = new System.Drawing.Point(235, 0);
            this.pnlControls.Size = new System.Drawing.Size(659, 572);
            this.pnlControls.TabIndex = 0;
            // 
            // dbController
            // 
            this.dbController.DbTableName = "REPORT_SS_SCHED_GROUPS";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT id, code, description",
        "FROM REPORT_SS_SCHED_GROUPS",
        "ORDER BY code, description"};
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(17, 58);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(105, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(128, 62);
            this.edDescription.Name = "edDescription";
            this.edDescription.Properties.Appearance.Options.UseTextOptions = true;
            this.edDescription.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edDescription.Properties.MaxLength = 40;
            this.edDescription.Size = new System.Drawing.Size(264, 20);
            this.edDescription.TabIndex = 3;
            // 
            // dbServiceSchedule
            // 
            this.dbServiceSchedule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dbServiceSchedule.BackColor = System.Drawing.Color.Transparent;
            this.dbServiceSchedule.DbController = this.dbController;
            this.dbServiceSchedule.DbFieldNameDayRecurrencesInMonth = "EXP_WEEKSOFMONTH";
            this.dbServiceSchedule.DbFieldNameDaysOfMonth = "EXP_DAYSOFMONTH";
            this.dbServiceSchedule.DbFieldNameDaysOfWeek = "EXP_DAYSOFWEEK";
            this.dbServiceSchedule.DbFieldNameLastExecution = "EXP_LASTDATE";
            this.dbServiceSchedule.DbFieldNameMonths = "EXP_MONTHS";
            this.dbServiceSchedule.DbFieldNameRepeatExecution = "EXP_REPEATEXEC";
            this.dbServiceSchedule.DbFieldNameRepeatPeriodMinutes = "EXP_REPEATMINUTES";
            this.dbServiceSchedule.DbFieldNameStartTime = "EXP_TIME";
            this.dbServiceSchedule.DbFieldNameStopTime = "EXP_STOPTIME";
            this.dbServiceSchedule.Location = new System.Drawing.Point(17, 99);
            this.dbServiceSchedule.Margin = new System.Windows.Forms.Padding(0);
            this.dbServiceSchedule.Name = "dbServiceSchedule";
            this.dbServiceSchedule.RepeatExecution = false;
            this.dbServiceSchedule.RepeatPeriodMinutes = System.TimeSpan.Parse("00:00:00");
            this.dbServiceSchedule.Size = new System.Drawing.Size(614, 282);
            this.dbServiceSchedule.StartTime = System.TimeSpan.Parse("00:05:00");
            this.dbServiceSchedule.StopTime = System.TimeSpan.Parse("00:05:00");
            this.dbServiceSchedule.TabIndex = 4;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(17, 28);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(105, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(128, 32);
            this.edCode.Name = "edCode";
            this.edCode.Properties.Appearance.Options.UseTextOptions = true;
            this.edCode.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.edCode.Properties.MaxLength = 40;
            this.edCode.Size = new System.Drawing.Size(264, 20);
            this.edCode.TabIndex = 1;
            // 
            // grpDateRange
            // 
            this.grpDateRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDateRange.Controls.Add(this.lblBeforeDate2);
            this.grpDateRange.Controls.Add(this.edToDate);
            this.grpDateRange.Controls.Add(this.edFromDate);
            this.grpDateRange.Controls.Add(this.lblBeforeDate);
            this.grpDateRange.Controls.Add(this.lblToDate);
            this.grpDateRange.Controls.Add(this.lblFromDate);
            this.grpDateRange.Controls.Add(this.cbTimeUnitTo);
            this.grpDateRange.Controls.Add(this.cbTimeUnit);
            this.grpDateRange.Location = new System.Drawing.Point(17, 399);
            this.grpDateRange.Name = "grpDateRange";
            this.grpDateRange.Size = new System.Drawing.Size(614, 96);
            this.grpDateRange.TabIndex = 5;
            this.grpDateRange.Text = "Range of dates for report";
            // 
            // lblBeforeDate2
            // 
            this.lblBeforeDate2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBeforeDate2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBeforeDate2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBeforeDate2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblBeforeDate2.Location = new System.Drawing.Point(270, 59);
            this.lblBeforeDate2.Name = "lblBeforeDate2";
            this.lblBeforeDate2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBeforeDate2.Size = new System.Drawing.Size(181, 26);
            this.lblBeforeDate2.TabIndex = 7;
            this.lblBeforeDate2.Text = "before scheduling date";
            this.lblBeforeDate2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edToDate
            // 
            this.edToDate.DbController = this.dbController;
            this.edToDate.DbFieldName = "TIME_UPPER_BOUND";
            this.edToDate.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edToDate.LabelControl = this.lblToDate;
            this.edToDate.Location = new System.Drawing.Point(108, 62);
            this.edToDate.Name = "edToDate";
            this.edToDate.Properties.Appearance.Options.UseTextOptions = true;
            this.edToDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edToDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edToDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edToDate.Properties.MaxLength = 3;
            this.edToDate.Size = new System.Drawing.Size(52, 20);
            this.edToDate.TabIndex = 5;
            // 
            // lblToDate
            // 
            this.lblToDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblToDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblToDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblToDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblToDate.Location = new System.Drawing.Point(5, 59);
            this.lblToDate.Name = "lblToDate";
            this.lblToDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblToDate.Size = new System.Drawing.Size(96, 26);
            this.lblToDate.TabIndex = 4;
            this.lblToDate.Text = "To";
            this.lblToDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edFromDate
            // 
            this.edFromDate.DbController = this.dbController;
            this.edFromDate.DbFieldName = "TIME_LOWER_BOUND";
            this.edFromDate.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Integer;
            this.edFromDate.LabelControl = this.lblFromDate;
            this.edFromDate.Location = new System.Drawing.Point(107, 31);
            this.edFromDate.Name = "edFromDate";
            this.edFromDate.Properties.Appearance.Options.UseTextOptions = true;
            this.edFromDate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edFromDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edFromDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edFromDate.Properties.MaxLength = 3;
            this.edFromDate.Size = new System.Drawing.Size(52, 20);
            this.edFromDate.TabIndex = 1;
            // 
            // lblFromDate
            // 
            this.lblFromDate.Appearance.Options.UseTextOptions = true;
            this.lblFromDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFromDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFromDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFromDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFromDate.Location = new System.Drawing.Point(5, 28);
            this.lblFromDate.Name = "lblFromDate";
            this.lblFromDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFromDate.Size = new System.Drawing.Size(96, 26);
            this.lblFromDate.TabIndex = 0;
            this.lblFromDate.Text = "From";
            this.lblFromDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBeforeDate
            // 
            this.lblBeforeDate.Appearance.Options.UseTextOptions = true;
            this.lblBeforeDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblBeforeDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblBeforeDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBeforeDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblBeforeDate.Location = new System.Drawing.Point(270, 28);
            this.lblBeforeDate.Name = "lblBeforeDate";
            this.lblBeforeDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBeforeDate.Size = new System.Drawing.Size(181, 26);
            this.lblBeforeDate.TabIndex = 3;
            this.lblBeforeDate.Text = "before scheduling date";
            this.lblBeforeDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTimeUnitTo
            // 
            this.cbTimeUnitTo.ComboFillSql = null;
            this.cbTimeUnitTo.DbController = this.dbController;
            this.cbTimeUnitTo.DbFieldName = "TIME_UNIT_UB";
            this.cbTimeUnitTo.Location = new System.Drawing.Point(168, 62);
            this.cbTimeUnitTo.Name = "cbTimeUnitTo";
            this.cbTimeUnitTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTimeUnitTo.Properties.PopupSizeable = true;
            this.cbTimeUnitTo.Size = new System.Drawing.Size(96, 20);
            this.cbTimeUnitTo.TabIndex = 6;
            // 
            // cbTimeUnit
            // 
            this.cbTimeUnit.ComboFillSql = null;
            this.cbTimeUnit.DbController = this.dbController;
            this.cbTimeUnit.DbFieldName = "TIME_UNIT";
            this.cbTimeUnit.Location = new System.Drawing.Point(168, 31);
            this.cbTimeUnit.Name = "cbTimeUnit";
            this.cbTimeUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTimeUnit.Properties.PopupSizeable = true;
            this.cbTimeUnit.Size = new System.Drawing.Size(96, 20);
            this.cbTimeUnit.TabIndex = 2;
            // 
            // ReportSchedulingGroupsForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(894, 572);
            this.EnableToolbarUndo = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ListSize = 230;
            this.MenuText = "Scheduling groups";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "ReportSchedulingGroupsForm";
            this.RibbonBigButton = true;
            this.RibbonButtonGroupName = "Report scheduling service";
            this.RibbonPageGroupName = "Report scheduling service";
            this.RibbonPageName = "Scheduler";
            this.Text = "Report sched. service groups";
            this.RelativeRibbonPageGroupName = "Scheduling";
            this.RelativeItemPosition = QUAVORIX.Admin.Components.RelativeItemPositionStyle.Above;
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDateRange)).EndInit();
            this.grpDateRange.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edToDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edFromDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeUnitTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTimeUnit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Components.QUAVORIXLabelControl lblDescription;
        private Components.DbTextEdit edDescription;
        private Components.DbSchedulingControl dbServiceSchedule;
        private Components.QUAVORIXLabelControl lblCode;
        private Components.DbTextEdit edCode;
        private DevExpress.XtraEditors.GroupControl grpDateRange;
        private Components.QUAVORIXLabelControl lblBeforeDate2;
        private Components.DbTextEdit edToDate;
        private Components.QUAVORIXLabelControl lblToDate;
        private Components.DbTextEdit edFromDate;
        private Components.QUAVORIXLabelControl lblFromDate;
        private Components.QUAVORIXLabelControl lblBeforeDate;
        private Components.DbComboBox cbTimeUnitTo;
        private Components.DbComboBox cbTimeUnit;
    }
}
