using DevExpress.Utils;
using System.Drawing;
using QUAVORIX.Admin.Components;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QUAVORIX.DbHelper;
using QUAVORIX.Utilities;

namespace Report.AuditLog
{
    partial class AuditLogParametersForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DbDateEdit deDateFrom;
        private DbDateEdit deDateTo;
        private DbComboBox cbActivityType;
        private QUAVORIXLabelControl lblDateFrom;
        private QUAVORIXLabelControl lblDateTo;
        private QUAVORIXLabelControl lblActivityType;
        private DevExpress.XtraEditors.GroupControl gcTills;
        private DbCheckedListBox clbTills;
        private DevExpress.XtraEditors.GroupControl gcOperators;
        private DbCheckedListBox clbOperators;
        private DbComboBox cbActivity;
        private QUAVORIXLabelControl lblActivity;
        private QUAVORIXLabelControl lblParametersSet;
        private DbReportParameterSaver dbReportParameterSaver;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditLogParametersForm));
            this.deDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblDateFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.deDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbActivityType = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblActivityType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gcTills = new DevExpress.XtraEditors.GroupControl();
            this.clbTills = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.gcOperators = new DevExpress.XtraEditors.GroupControl();
            this.clbOperators = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.cbActivity = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblActivity = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbActivityType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTills)).BeginInit();
            this.gcTills.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).BeginInit();
            this.gcOperators.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbActivity.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(599, 375);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(24, 375);
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.Font = new Font("Tahoma", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Appearance.ForeColor = Color.Firebrick;
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseForeColor = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            this.lblTitle.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblTitle.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblTitle.Size = new Size(719, 52);
            this.lblTitle.Text = "Audit Log";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(240, 350);
            this.gcPageOrientation.Visible = true;
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lCustomReports.Location = new System.Drawing.Point(359, 107);
            this.lCustomReports.Size = new System.Drawing.Size(105, 20);
            this.lCustomReports.Visible = true;
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(473, 107);
            this.cbCustomReports.Size = new System.Drawing.Size(175, 20);
            this.cbCustomReports.Visible = true;
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(629, 22);
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(549, 15);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(599, 12);
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.lblCurrency.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            // 
            // deDateFrom
            // 
            this.deDateFrom.DbController = null;
            this.deDateFrom.DbFieldName = null;
            this.deDateFrom.DbValue = ((object)(resources.GetObject("deDateFrom.DbValue")));
            this.deDateFrom.EditValue = null;
            this.deDateFrom.LabelControl = this.lblDateFrom;
            this.deDateFrom.Location = new System.Drawing.Point(132, 55);
            this.deDateFrom.Name = "deDateFrom";
            this.deDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateFrom.Properties.Mask.BeepOnError = true;
            this.deDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.deDateFrom.Properties.NullDate = "";
            this.deDateFrom.Size = new System.Drawing.Size(175, 20);
            this.deDateFrom.TabIndex = 3;
            // 
            // lblDateFrom
            // 
            this.lblDateFrom.Appearance.Options.UseTextOptions = true;
            this.lblDateFrom.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblDateFrom.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDateFrom.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblDateFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDateFrom.Location = new System.Drawing.Point(21, 52);
            this.lblDateFrom.Name = "lblDateFrom";
            this.lblDateFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateFrom.Size = new System.Drawing.Size(105, 26);
            this.lblDateFrom.TabIndex = 7;
            this.lblDateFrom.Text = "Date From";
            this.lblDateFrom.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // deDateTo
            // 
            this.deDateTo.DbController = null;
            this.deDateTo.DbFieldName = null;
            this.deDateTo.DbValue = ((object)(resources.GetObject("deDateTo.DbValue")));
            this.deDateTo.EditValue = null;
            this.deDateTo.LabelControl = this.lblDateTo;
            this.deDateTo.Location = new System.Drawing.Point(473, 55);
            this.deDateTo.Name = "deDateTo";
            this.deDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deDateTo.Properties.Mask.BeepOnError = true;
            this.deDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.deDateTo.Properties.NullDate = "";
            this.deDateTo.Size = new System.Drawing.Size(175, 20);
            this.deDateTo.TabIndex = 4;
            // 
            // lblDateTo
            // 
            this.lblDateTo.Appearance.Options.UseTextOptions = true;
            this.lblDateTo.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblDateTo.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDateTo.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDateTo.Location = new System.Drawing.Point(359, 52);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(105, 26);
            this.lblDateTo.TabIndex = 8;
            this.lblDateTo.Text = "Date To";
            this.lblDateTo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbActivityType
            // 
            this.cbActivityType.ComboFillSql = null;
            this.cbActivityType.DbController = null;
            this.cbActivityType.DbFieldName = null;
            this.cbActivityType.LabelControl = this.lblActivityType;
            this.cbActivityType.Location = new System.Drawing.Point(132, 81);
            this.cbActivityType.Name = "cbActivityType";
            this.cbActivityType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbActivityType.Properties.PopupSizeable = true;
            this.cbActivityType.Size = new System.Drawing.Size(175, 20);
            this.cbActivityType.TabIndex = 5;
            // 
            // lblActivityType
            // 
            this.lblActivityType.Appearance.Options.UseTextOptions = true;
            this.lblActivityType.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblActivityType.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblActivityType.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblActivityType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblActivityType.Location = new System.Drawing.Point(21, 78);
            this.lblActivityType.Name = "lblActivityType";
            this.lblActivityType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblActivityType.Size = new System.Drawing.Size(105, 26);
            this.lblActivityType.TabIndex = 9;
            this.lblActivityType.Text = "Activity Type";
            this.lblActivityType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // gcTills
            // 
            this.gcTills.Controls.Add(this.clbTills);
            this.gcTills.Location = new System.Drawing.Point(360, 142);
            this.gcTills.Name = "gcTills";
            this.gcTills.Size = new System.Drawing.Size(335, 202);
            this.gcTills.TabIndex = 64;
            this.gcTills.Text = "Tills";
            // 
            // clbTills
            // 
            this.clbTills.AlphanumericSort = true;
            this.clbTills.CheckOnClick = true;
            this.clbTills.Dock = DockStyle.Fill;
            this.clbTills.ListFillSql = new string[] {
        "SELECT tills.id,CAST(tills.code AS VARCHAR(30))||\' \'||tills.description",
        "FROM tills, shops ",
        "WHERE shops.id=tills.shop_id ",
        "!!ShopsFilter"};
            this.clbTills.Location = new System.Drawing.Point(2, 20);
            this.clbTills.Name = "clbTills";
            this.clbTills.NullDescription = null;
            this.clbTills.SearchMinNumChars = 0;
            this.clbTills.SearchText = "";
            this.clbTills.SelectedIndex = -1;
            this.clbTills.ShowSearchEdit = true;
            this.clbTills.Size = new System.Drawing.Size(331, 180);
            this.clbTills.TabIndex = 52;
            // 
            // gcOperators
            // 
            this.gcOperators.Controls.Add(this.clbOperators);
            this.gcOperators.Location = new System.Drawing.Point(24, 142);
            this.gcOperators.Name = "gcOperators";
            this.gcOperators.Size = new System.Drawing.Size(330, 204);
            this.gcOperators.TabIndex = 65;
            this.gcOperators.Text = "Operators";
            // 
            // clbOperators
            // 
            this.clbOperators.CheckOnClick = true;
            this.clbOperators.Dock = DockStyle.Fill;
            this.clbOperators.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbOperators.Location = new System.Drawing.Point(2, 20);
            this.clbOperators.Name = "clbOperators";
            this.clbOperators.NullDescription = null;
            this.clbOperators.SearchMinNumChars = 0;
            this.clbOperators.SearchText = "";
            this.clbOperators.SelectedIndex = -1;
            this.clbOperators.ShowSearchEdit = true;
            this.clbOperators.Size = new System.Drawing.Size(326, 182);
            this.clbOperators.TabIndex = 53;
            // 
            // cbActivity
            // 
            this.cbActivity.ComboFillSql = null;
            this.cbActivity.DbController = null;
            this.cbActivity.DbFieldName = null;
            this.cbActivity.LabelControl = this.lblActivity;
            this.cbActivity.Location = new System.Drawing.Point(473, 81);
            this.cbActivity.Name = "cbActivity";
            this.cbActivity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbActivity.Properties.PopupSizeable = true;
            this.cbActivity.Size = new System.Drawing.Size(175, 20);
            this.cbActivity.TabIndex = 66;
            // 
            // lblActivity
            // 
            this.lblActivity.Appearance.Options.UseTextOptions = true;
            this.lblActivity.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblActivity.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblActivity.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblActivity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblActivity.Location = new System.Drawing.Point(359, 78);
            this.lblActivity.Name = "lblActivity";
            this.lblActivity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblActivity.Size = new System.Drawing.Size(105, 26);
            this.lblActivity.TabIndex = 67;
            this.lblActivity.Text = "Activity";
            this.lblActivity.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblParametersSet.Location = new System.Drawing.Point(21, 106);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(105, 26);
            this.lblParametersSet.TabIndex = 69;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(132, 110);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(175, 20);
            this.dbReportParameterSaver.TabIndex = 68;
            // 
            // AuditLogParametersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(719, 434);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.lblActivity);
            this.Controls.Add(this.cbActivity);
            this.Controls.Add(this.gcOperators);
            this.Controls.Add(this.gcTills);
            this.Controls.Add(this.lblActivityType);
            this.Controls.Add(this.lblDateTo);
            this.Controls.Add(this.lblDateFrom);
            this.Controls.Add(this.cbActivityType);
            this.Controls.Add(this.deDateTo);
            this.Controls.Add(this.deDateFrom);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Audit Log";
            this.Name = "AuditLogParametersForm";
            this.ReportName = "Audit Log";
            this.RibbonBigButton = true;
            this.Text = "Audit Log";
            this.Load += new System.EventHandler(this.AuditLogParametersForm_Load);
            this.Controls.SetChildIndex(this.cbCustomReports, 0);
            this.Controls.SetChildIndex(this.lCustomReports, 0);
            this.Controls.SetChildIndex(this.gcPageOrientation, 0);
            this.Controls.SetChildIndex(this.cbCurrency, 0);
            this.Controls.SetChildIndex(this.lblCurrency, 0);
            this.Controls.SetChildIndex(this.lblReportLanguage, 0);
            this.Controls.SetChildIndex(this.cbReportLanguage, 0);
            this.Controls.SetChildIndex(this.btnStart, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.deDateFrom, 0);
            this.Controls.SetChildIndex(this.deDateTo, 0);
            this.Controls.SetChildIndex(this.cbActivityType, 0);
            this.Controls.SetChildIndex(this.lblDateFrom, 0);
            this.Controls.SetChildIndex(this.lblDateTo, 0);
            this.Controls.SetChildIndex(this.lblActivityType, 0);
            this.Controls.SetChildIndex(this.gcTills, 0);
            this.Controls.SetChildIndex(this.gcOperators, 0);
            this.Controls.SetChildIndex(this.cbActivity, 0);
            this.Controls.SetChildIndex(this.lblActivity, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbActivityType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcTills)).EndInit();
            this.gcTills.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbTills)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperators)).EndInit();
            this.gcOperators.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperators)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbActivity.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
