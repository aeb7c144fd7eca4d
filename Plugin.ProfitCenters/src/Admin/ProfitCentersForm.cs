/*
 * Admin form for editing profit centers, built entirely in InitializeComponent when the
 * constructor runs. Each editor pairs with a label through LabelControl, and the record search
 * lists id, code and description ordered by code. The form sits in the Environment ribbon page, in
 * the Profit centers group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;

namespace Plugin.ProfitCenters.Admin
{
    /// <summary>
    /// Admin screen bound to the PROFIT_CENTERS table; each editor writes its DbFieldName column
    /// through the shared dbController.
    /// </summary>
    public class ProfitCentersForm : FormBase
    {
        #region Controls
        #region controlDeclarations
        private QUAVORIXLabelControl lblActivitySchedule;

        /// <summary>
        /// Stores ACTIVITYSCHEDULATION_ID; descriptions come from the current language, then the
        /// main language, then the base row.
        /// </summary>
        private DbSearchComboBox scbActivitySchedule;

        private QUAVORIXLabelControl lblProfitCenterGroup;

        /// <summary>
        /// Stores PC_GROUP_ID; the picker searches by Code and Description.
        /// </summary>
        private DbSearchComboBox cbProfitCenterGroup;

        private QUAVORIXLabelControl lblDefaultPricelevel;

        /// <summary>
        /// Stores PRICELEVEL_ID; each entry's text is the price level code cast to VARCHAR(30), a
        /// space, then the description.
        /// </summary>
        private DbComboBox cbDefaultPricelevel;

        private QUAVORIXLabelControl lblCode;

        private DbTextEdit edDescription;

        private QUAVORIXLabelControl lblDescription;

        private DbTextEdit edCode;
        #endregion controlDeclarations

        #region controlCode
        #endregion controlCode   

        /// <summary>
        /// Released by Dispose only when disposing is true and the container is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Docked to fill pnlControls and holds the single General Configuration page.
        /// </summary>
        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabMainParameters;

        public ProfitCentersForm()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not components existed, so base cleanup always happens.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer code: BeginInit and SuspendLayout calls must stay paired with the EndInit and
        /// ResumeLayout calls at the end, or layout runs on half-built controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfitCentersForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDefaultPricelevel = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbDefaultPricelevel = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblProfitCenterGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbProfitCenterGroup = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblActivitySchedule = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.scbActivitySchedule = new QUAVORIX.Admin.Components.DbSearchComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDefaultPricelevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProfitCenterGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbActivitySchedule.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(587, 496);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "PROFIT_CENTERS";
            this.dbController.SearchStatement = new string[] { "SELECT id,code,description FROM profit_centers ORDER BY code" };
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(583, 492);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters});
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.lblCode);
            this.tabMainParameters.Controls.Add(this.edCode);
            this.tabMainParameters.Controls.Add(this.lblDescription);
            this.tabMainParameters.Controls.Add(this.edDescription);
            this.tabMainParameters.Controls.Add(this.lblDefaultPricelevel);
            this.tabMainParameters.Controls.Add(this.cbDefaultPricelevel);
            this.tabMainParameters.Controls.Add(this.lblProfitCenterGroup);
            this.tabMainParameters.Controls.Add(this.cbProfitCenterGroup);
            this.tabMainParameters.Controls.Add(this.lblActivitySchedule);
            this.tabMainParameters.Controls.Add(this.scbActivitySchedule);
            this.tabMainParameters.Name = "tabMainParameters";
            this.tabMainParameters.Size = new System.Drawing.Size(577, 464);
            this.tabMainParameters.Text = "General Configuration";
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(1, 5);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(112, 26);
            this.lblCode.TabIndex = 1;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(121, 8);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(449, 20);
            this.edCode.TabIndex = 2;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(1, 31);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(112, 26);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(121, 34);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(449, 20);
            this.edDescription.TabIndex = 4;
            // 
            // lblDefaultPricelevel
            // 
            this.lblDefaultPricelevel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDefaultPricelevel.Appearance.Options.UseBackColor = true;
            this.lblDefaultPricelevel.Appearance.Options.UseTextOptions = true;
            this.lblDefaultPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDefaultPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDefaultPricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDefaultPricelevel.Location = new System.Drawing.Point(1, 57);
            this.lblDefaultPricelevel.Name = "lblDefaultPricelevel";
            this.lblDefaultPricelevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDefaultPricelevel.Size = new System.Drawing.Size(112, 26);
            this.lblDefaultPricelevel.TabIndex = 5;
            this.lblDefaultPricelevel.Text = "Pricelevel";
            this.lblDefaultPricelevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDefaultPricelevel
            // 
            this.cbDefaultPricelevel.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM pricelevels",
        "ORDER BY code"};
            this.cbDefaultPricelevel.DbController = this.dbController;
            this.cbDefaultPricelevel.DbFieldName = "PRICELEVEL_ID";
            this.cbDefaultPricelevel.EditValue = "";
            this.cbDefaultPricelevel.LabelControl = this.lblDefaultPricelevel;
            this.cbDefaultPricelevel.Location = new System.Drawing.Point(121, 60);
            this.cbDefaultPricelevel.Name = "cbDefaultPricelevel";
            this.cbDefaultPricelevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDefaultPricelevel.Properties.PopupSizeable = true;
            this.cbDefaultPricelevel.Size = new System.Drawing.Size(449, 20);
            this.cbDefaultPricelevel.TabIndex = 6;
            // 
            // lblProfitCenterGroup
            // 
            this.lblProfitCenterGroup.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblProfitCenterGroup.Appearance.Options.UseBackColor = true;
            this.lblProfitCenterGroup.Appearance.Options.UseTextOptions = true;
            this.lblProfitCenterGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblProfitCenterGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblProfitCenterGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblProfitCenterGroup.Location = new System.Drawing.Point(1, 83);
            this.lblProfitCenterGroup.Name = "lblProfitCenterGroup";
            this.lblProfitCenterGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblProfitCenterGroup.Size = new System.Drawing.Size(112, 26);
            this.lblProfitCenterGroup.TabIndex = 7;
            this.lblProfitCenterGroup.Text = "Group";
            this.lblProfitCenterGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbProfitCenterGroup
            // 
            this.cbProfitCenterGroup.ComboFillSql = new string[] {
        "SELECT id,  CAST(code AS VARCHAR(30)), description ",
        "FROM profitcenter_groups ",
        "ORDER BY code"};
            this.cbProfitCenterGroup.DbController = this.dbController;
            this.cbProfitCenterGroup.DbFieldName = "PC_GROUP_ID";
            this.cbProfitCenterGroup.EditValue = "";
            this.cbProfitCenterGroup.EditWidth = 80;
            this.cbProfitCenterGroup.LabelControl = this.lblProfitCenterGroup;
            this.cbProfitCenterGroup.Location = new System.Drawing.Point(121, 86);
            this.cbProfitCenterGroup.Name = "cbProfitCenterGroup";
            this.cbProfitCenterGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbProfitCenterGroup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbProfitCenterGroup.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbProfitCenterGroup.Size = new System.Drawing.Size(449, 20);
            this.cbProfitCenterGroup.TabIndex = 8;
            this.cbProfitCenterGroup.ToOpenFormName = null;
            // 
            // lblActivitySchedule
            // 
            this.lblActivitySchedule.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblActivitySchedule.Appearance.Options.UseBackColor = true;
            this.lblActivitySchedule.Appearance.Options.UseTextOptions = true;
            this.lblActivitySchedule.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblActivitySchedule.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblActivitySchedule.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblActivitySchedule.Location = new System.Drawing.Point(1, 109);
            this.lblActivitySchedule.Name = "lblActivitySchedule";
            this.lblActivitySchedule.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblActivitySchedule.Size = new System.Drawing.Size(112, 26);
            this.lblActivitySchedule.TabIndex = 9;
            this.lblActivitySchedule.Text = "Activity schedule";
            this.lblActivitySchedule.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // scbActivitySchedule
            // 
            this.scbActivitySchedule.ComboFillSql = new string[] {
        "SELECT ",
        "	a.id, a.code, COALESCE(la1.description, la2.description, a.description)",
        "FROM profit_actischeds a",
        "	LEFT OUTER JOIN profit_lan_actischeds la1 ON (la1.parent_id = a.id AND la1.field_" +
            "name=\'DESCRIPTION\' AND la1.language_id = !!CurrentLanguageID)",
        "	LEFT OUTER JOIN profit_lan_actischeds la2 ON (la2.parent_id = a.id AND la2.field_" +
            "name=\'DESCRIPTION\' AND la2.language_id = !!MainLanguageID)",
        "WHERE 1=1",
        "ORDER BY a.code"};
            this.scbActivitySchedule.DbController = this.dbController;
            this.scbActivitySchedule.DbFieldName = "ACTIVITYSCHEDULATION_ID";
            this.scbActivitySchedule.EditValue = "";
            this.scbActivitySchedule.EditWidth = 80;
            this.scbActivitySchedule.LabelControl = this.lblActivitySchedule;
            this.scbActivitySchedule.Location = new System.Drawing.Point(121, 112);
            this.scbActivitySchedule.Name = "scbActivitySchedule";
            this.scbActivitySchedule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.scbActivitySchedule.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.scbActivitySchedule.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.scbActivitySchedule.Size = new System.Drawing.Size(449, 20);
            this.scbActivitySchedule.TabIndex = 10;
            this.scbActivitySchedule.ToOpenFormName = null;
            // 
            // ProfitCentersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(784, 496);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Profit centers";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "ProfitCentersForm";
            this.RelativeItemTypeName = "ProfitCenterGroupsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Profit centers";
            this.RibbonPageName = "Environment";
            this.Text = "Profit centers definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDefaultPricelevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProfitCenterGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scbActivitySchedule.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Controls
    }
}
