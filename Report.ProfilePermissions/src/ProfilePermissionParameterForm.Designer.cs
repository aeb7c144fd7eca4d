namespace Report.ProfilePermissions
{
    partial class ProfilePermissionParameterForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.dbCheckAdmin = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.dbCheckTill = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.dbCheckOperatorDetails = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.gcReportMode = new DevExpress.XtraEditors.GroupControl();
            this.gcOperatorsProfiles = new DevExpress.XtraEditors.GroupControl();
            this.btnDeselectAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.clbOperatorsProfiles = new QUAVORIX.Admin.Components.DbCheckedListBox();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.lblParametersSet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbReportParameterSaver = new QUAVORIX.Admin.Components.DbReportParameterSaver();
            this.ceProfiles = new DevExpress.XtraEditors.CheckEdit();
            this.ceOperators = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).BeginInit();
            this.gcPageOrientation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckAdmin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckTill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckOperatorDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcReportMode)).BeginInit();
            this.gcReportMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcOperatorsProfiles)).BeginInit();
            this.gcOperatorsProfiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clbOperatorsProfiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceProfiles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOperators.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(329, 563);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(5, 563);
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
            this.lblTitle.Size = new System.Drawing.Size(430, 52);
            this.lblTitle.Text = "Profile Permissions";
            // 
            // gcPageOrientation
            // 
            this.gcPageOrientation.Location = new System.Drawing.Point(5, 513);
            this.gcPageOrientation.Visible = true;
            // 
            // lCustomReports
            // 
            this.lCustomReports.Appearance.Options.UseTextOptions = true;
            this.lCustomReports.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lCustomReports.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lCustomReports.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lCustomReports.Location = new System.Drawing.Point(7, 164);
            this.lCustomReports.Size = new System.Drawing.Size(109, 20);
            // 
            // cbCustomReports
            // 
            this.cbCustomReports.Location = new System.Drawing.Point(122, 164);
            this.cbCustomReports.Size = new System.Drawing.Size(296, 20);
            // 
            // cbReportLanguage
            // 
            this.cbReportLanguage.Location = new System.Drawing.Point(294, 95);
            this.cbReportLanguage.Size = new System.Drawing.Size(131, 20);
            // 
            // lblReportLanguage
            // 
            this.lblReportLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblReportLanguage.Appearance.Options.UseBackColor = true;
            this.lblReportLanguage.Appearance.Options.UseTextOptions = true;
            this.lblReportLanguage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblReportLanguage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblReportLanguage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblReportLanguage.Location = new System.Drawing.Point(211, 98);
            this.lblReportLanguage.Size = new System.Drawing.Size(77, 16);
            // 
            // cbCurrency
            // 
            this.cbCurrency.Location = new System.Drawing.Point(0, 0);
            // 
            // lblCurrency
            // 
            this.lblCurrency.Appearance.Options.UseTextOptions = true;
            this.lblCurrency.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCurrency.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblCurrency.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCurrency.Location = new System.Drawing.Point(0, 0);
            // 
            // dbCheckAdmin
            // 
            this.dbCheckAdmin.DbController = null;
            this.dbCheckAdmin.DbFieldName = "EDITABLE";
            this.dbCheckAdmin.DefaultValue = true;
            this.dbCheckAdmin.EditValue = true;
            this.dbCheckAdmin.Location = new System.Drawing.Point(5, 464);
            this.dbCheckAdmin.Name = "dbCheckAdmin";
            this.dbCheckAdmin.Properties.Caption = "Admin Permissions";
            this.dbCheckAdmin.Size = new System.Drawing.Size(233, 19);
            this.dbCheckAdmin.TabIndex = 17;
            // 
            // dbCheckTill
            // 
            this.dbCheckTill.DbController = null;
            this.dbCheckTill.DbFieldName = "EDITABLE";
            this.dbCheckTill.DefaultValue = true;
            this.dbCheckTill.EditValue = true;
            this.dbCheckTill.Location = new System.Drawing.Point(5, 488);
            this.dbCheckTill.Name = "dbCheckTill";
            this.dbCheckTill.Properties.Caption = "Till Permissions";
            this.dbCheckTill.Size = new System.Drawing.Size(235, 19);
            this.dbCheckTill.TabIndex = 18;
            // 
            // dbCheckOperatorDetails
            // 
            this.dbCheckOperatorDetails.DbController = null;
            this.dbCheckOperatorDetails.DbFieldName = "EDITABLE";
            this.dbCheckOperatorDetails.DefaultValue = true;
            this.dbCheckOperatorDetails.Location = new System.Drawing.Point(253, 463);
            this.dbCheckOperatorDetails.Name = "dbCheckOperatorDetails";
            this.dbCheckOperatorDetails.Properties.Caption = "Show Operator with Details";
            this.dbCheckOperatorDetails.Size = new System.Drawing.Size(165, 19);
            this.dbCheckOperatorDetails.TabIndex = 21;
            // 
            // gcReportMode
            // 
            this.gcReportMode.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.gcReportMode.Appearance.Options.UseBackColor = true;
            this.gcReportMode.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.gcReportMode.Controls.Add(this.ceOperators);
            this.gcReportMode.Controls.Add(this.ceProfiles);
            this.gcReportMode.Location = new System.Drawing.Point(5, 55);
            this.gcReportMode.Name = "gcReportMode";
            this.gcReportMode.Size = new System.Drawing.Size(200, 71);
            this.gcReportMode.TabIndex = 24;
            this.gcReportMode.Text = "Report mode";
            // 
            // gcOperatorsProfiles
            // 
            this.gcOperatorsProfiles.Controls.Add(this.btnDeselectAll);
            this.gcOperatorsProfiles.Controls.Add(this.btnSelectAll);
            this.gcOperatorsProfiles.Controls.Add(this.clbOperatorsProfiles);
            this.gcOperatorsProfiles.Location = new System.Drawing.Point(5, 143);
            this.gcOperatorsProfiles.Name = "gcOperatorsProfiles";
            this.gcOperatorsProfiles.Size = new System.Drawing.Size(420, 315);
            this.gcOperatorsProfiles.TabIndex = 25;
            this.gcOperatorsProfiles.Text = "Operators";
            // 
            // btnDeselectAll
            // 
            this.btnDeselectAll.Appearance.Options.UseTextOptions = true;
            this.btnDeselectAll.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnDeselectAll.Location = new System.Drawing.Point(328, 69);
            this.btnDeselectAll.Name = "btnDeselectAll";
            this.btnDeselectAll.Size = new System.Drawing.Size(87, 37);
            this.btnDeselectAll.TabIndex = 3;
            this.btnDeselectAll.Text = "Deselect all";
            this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Appearance.Options.UseTextOptions = true;
            this.btnSelectAll.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnSelectAll.Location = new System.Drawing.Point(328, 26);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(87, 37);
            this.btnSelectAll.TabIndex = 3;
            this.btnSelectAll.Text = "Select all";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // clbOperatorsProfiles
            // 
            this.clbOperatorsProfiles.CheckOnClick = true;
            this.clbOperatorsProfiles.ListFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM operators",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.clbOperatorsProfiles.Location = new System.Drawing.Point(7, 25);
            this.clbOperatorsProfiles.Name = "clbOperatorsProfiles";
            this.clbOperatorsProfiles.NullDescription = null;
            this.clbOperatorsProfiles.SearchMinNumChars = 0;
            this.clbOperatorsProfiles.SearchText = "";
            this.clbOperatorsProfiles.SelectedIndex = -1;
            this.clbOperatorsProfiles.ShowSearchEdit = true;
            this.clbOperatorsProfiles.Size = new System.Drawing.Size(317, 264);
            this.clbOperatorsProfiles.TabIndex = 2;
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(107, 563);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(96, 35);
            this.btnClear.TabIndex = 48;
            this.btnClear.Text = "Clear all";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // lblParametersSet
            // 
            this.lblParametersSet.Appearance.Options.UseTextOptions = true;
            this.lblParametersSet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblParametersSet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblParametersSet.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblParametersSet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParametersSet.Location = new System.Drawing.Point(211, 55);
            this.lblParametersSet.Name = "lblParametersSet";
            this.lblParametersSet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParametersSet.Size = new System.Drawing.Size(77, 31);
            this.lblParametersSet.TabIndex = 68;
            this.lblParametersSet.Text = "Parameters set";
            this.lblParametersSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbReportParameterSaver
            // 
            this.dbReportParameterSaver.Location = new System.Drawing.Point(294, 60);
            this.dbReportParameterSaver.Name = "dbReportParameterSaver";
            this.dbReportParameterSaver.SelectedIndex = -1;
            this.dbReportParameterSaver.Size = new System.Drawing.Size(131, 20);
            this.dbReportParameterSaver.TabIndex = 67;
            // 
            // ceProfiles
            // 
            this.ceProfiles.EditValue = true;
            this.ceProfiles.Location = new System.Drawing.Point(7, 24);
            this.ceProfiles.Name = "ceProfiles";
            this.ceProfiles.Properties.Caption = "Profiles";
            this.ceProfiles.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.ceProfiles.Properties.RadioGroupIndex = 0;
            this.ceProfiles.Size = new System.Drawing.Size(75, 19);
            this.ceProfiles.TabIndex = 0;
            this.ceProfiles.CheckedChanged += new System.EventHandler(this.ReportMode_Changed);
            // 
            // ceOperators
            // 
            this.ceOperators.Location = new System.Drawing.Point(7, 47);
            this.ceOperators.Name = "ceOperators";
            this.ceOperators.Properties.Caption = "Operators";
            this.ceOperators.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
            this.ceOperators.Properties.RadioGroupIndex = 0;
            this.ceOperators.Size = new System.Drawing.Size(75, 19);
            this.ceOperators.TabIndex = 0;
            this.ceOperators.CheckedChanged += new System.EventHandler(this.ReportMode_Changed);
            // 
            // ProfilePermissionParameterForm
            // 
            this.ClientSize = new System.Drawing.Size(430, 610);
            this.Controls.Add(this.lblParametersSet);
            this.Controls.Add(this.dbReportParameterSaver);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.gcOperatorsProfiles);
            this.Controls.Add(this.gcReportMode);
            this.Controls.Add(this.dbCheckOperatorDetails);
            this.Controls.Add(this.dbCheckTill);
            this.Controls.Add(this.dbCheckAdmin);
            this.IsMultiLanguageEnabled = true;
            this.MenuText = "Profile Permissions";
            this.Name = "ProfilePermissionParameterForm";
            this.ReportName = "ProfilePermissions";
            this.RibbonPageGroupName = "Operators";
            this.Text = "Profile Permissions";
            this.Load += new System.EventHandler(this.ProfilePermissionParameterForm_Load);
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
            this.Controls.SetChildIndex(this.dbCheckAdmin, 0);
            this.Controls.SetChildIndex(this.dbCheckTill, 0);
            this.Controls.SetChildIndex(this.dbCheckOperatorDetails, 0);
            this.Controls.SetChildIndex(this.gcReportMode, 0);
            this.Controls.SetChildIndex(this.gcOperatorsProfiles, 0);
            this.Controls.SetChildIndex(this.btnClear, 0);
            this.Controls.SetChildIndex(this.dbReportParameterSaver, 0);
            this.Controls.SetChildIndex(this.lblParametersSet, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gcPageOrientation)).EndInit();
            this.gcPageOrientation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupPortrait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdGroupLandscape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReportLanguage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckAdmin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckTill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckOperatorDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcReportMode)).EndInit();
            this.gcReportMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcOperatorsProfiles)).EndInit();
            this.gcOperatorsProfiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clbOperatorsProfiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceProfiles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceOperators.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private QUAVORIX.Admin.Components.DbCheckEdit dbCheckAdmin;
        private QUAVORIX.Admin.Components.DbCheckEdit dbCheckTill;
        private QUAVORIX.Admin.Components.DbCheckEdit dbCheckOperatorDetails;
        private DevExpress.XtraEditors.GroupControl gcReportMode;
        private DevExpress.XtraEditors.GroupControl gcOperatorsProfiles;
        private QUAVORIX.Admin.Components.DbCheckedListBox clbOperatorsProfiles;
        private DevExpress.XtraEditors.SimpleButton btnDeselectAll;
        private DevExpress.XtraEditors.SimpleButton btnSelectAll;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParametersSet;
        private QUAVORIX.Admin.Components.DbReportParameterSaver dbReportParameterSaver;
        private DevExpress.XtraEditors.CheckEdit ceOperators;
        private DevExpress.XtraEditors.CheckEdit ceProfiles;
    }
}
