/*
 * Shows and edits pricelevel deploy settings on a two-tab admin form. When the inherited
 * dbController loads a "shops" record, the handler reads that shop's shop_pricelevel_schedule row
 * into the enable checkbox and date editor. The Deploy tab's combo box and checkbox are tied to
 * the controller through their DbFieldName values instead. The constructor must run
 * InitializeComponent, which wires that handler.
 */
using System;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace Plugin.PricelevelsDeployer.Admin.Forms
{
    public class CustomizationsForm : FormBase
    {
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabShops;
        private DevExpress.XtraTab.XtraTabPage tabPricelevels;

        private DevExpress.XtraEditors.CheckEdit chkDeployEnabled;
        private DevExpress.XtraEditors.DateEdit dtDeploySchedule;
        private DevExpress.XtraEditors.LabelControl lblDeployTimestamp;
        private DbCheckEdit chkDeployCompleted;
        private DevExpress.XtraEditors.PanelControl pnlNextPricelevel;
        private DbSearchComboBox cmbSearchNextPricelevel;
        private QUAVORIXLabelControl lblNextPricelevel;

        public CustomizationsForm() : base()
        {
            this.InitializeComponent();
        }

        private void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            // The lowercase comparison matches any casing of the table name, such as "Shops", and
            // a null record is ignored.
            if (record != null && record.DbTableName.ToLower() == "shops")
            {
                int shopID = record.ID;
                // The shop ID is an integer, so ID 42 yields "... WHERE shop_id = 42".
                string sql = String.Format("SELECT * FROM shop_pricelevel_schedule WHERE shop_id = {0}", shopID);
                var data = Globals.SelectTable("shop_pricelevel_schedule", sql);
                // When there is no schedule row or more than one, the controls are cleared.
                if (data != null && data.RecordCount == 1)
                {
                    chkDeployEnabled.Checked = SafeConvert.ToBoolean(data["is_deploy_enabled"]);
                    // DateTime.MinValue is passed as the fallback date.
                    dtDeploySchedule.DateTime = SafeConvert.ToDate(data["deploy_timestamp"], DateTime.MinValue, null);
                }
                else
                {
                    chkDeployEnabled.Checked = false;
                    // Null rather than a date leaves the editor visibly empty.
                    dtDeploySchedule.EditValue = null;
                }
            }
        }

        #region Disposing and Crafted code:

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this subscribes dbController_LoadExtraRecordData, so the shop tab fills
        /// only after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabShops = new DevExpress.XtraTab.XtraTabPage();
            this.dtDeploySchedule = new DevExpress.XtraEditors.DateEdit();
            this.lblDeployTimestamp = new DevExpress.XtraEditors.LabelControl();
            this.chkDeployEnabled = new DevExpress.XtraEditors.CheckEdit();
            this.tabPricelevels = new DevExpress.XtraTab.XtraTabPage();
            this.pnlNextPricelevel = new DevExpress.XtraEditors.PanelControl();
            this.cmbSearchNextPricelevel = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblNextPricelevel = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkDeployCompleted = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtDeploySchedule.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDeploySchedule.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDeployEnabled.Properties)).BeginInit();
            this.tabPricelevels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlNextPricelevel)).BeginInit();
            this.pnlNextPricelevel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSearchNextPricelevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDeployCompleted.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(687, 561);
            // 
            // dbController
            // 
            this.dbController.LoadExtraRecordData += dbController_LoadExtraRecordData;
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(1, 5);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabShops;
            this.tabControl.Size = new System.Drawing.Size(681, 556);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabShops,
            this.tabPricelevels});
            // 
            // tabShops
            // 
            this.tabShops.Controls.Add(this.dtDeploySchedule);
            this.tabShops.Controls.Add(this.lblDeployTimestamp);
            this.tabShops.Controls.Add(this.chkDeployEnabled);
            this.tabShops.Name = "tabShops";
            this.tabShops.Size = new System.Drawing.Size(675, 528);
            this.tabShops.Text = "Pricelevel Deploy";
            // 
            // dtDeploySchedule
            // 
            this.dtDeploySchedule.EditValue = null;
            this.dtDeploySchedule.Location = new System.Drawing.Point(159, 60);
            this.dtDeploySchedule.Name = "dtDeploySchedule";
            this.dtDeploySchedule.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtDeploySchedule.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtDeploySchedule.Size = new System.Drawing.Size(120, 20);
            this.dtDeploySchedule.TabIndex = 5;
            // 
            // lblDeployTimestamp
            // 
            this.lblDeployTimestamp.Location = new System.Drawing.Point(38, 61);
            this.lblDeployTimestamp.Name = "lblDeployTimestamp";
            this.lblDeployTimestamp.Size = new System.Drawing.Size(87, 13);
            this.lblDeployTimestamp.TabIndex = 4;
            this.lblDeployTimestamp.Text = "Deploy Timestamp";
            // 
            // chkDeployEnabled
            // 
            this.chkDeployEnabled.Location = new System.Drawing.Point(159, 24);
            this.chkDeployEnabled.Name = "chkDeployEnabled";
            this.chkDeployEnabled.Properties.Caption = "Deploy enabled";
            this.chkDeployEnabled.Size = new System.Drawing.Size(120, 19);
            this.chkDeployEnabled.TabIndex = 3;
            // 
            // tabPricelevels
            // 
            this.tabPricelevels.Controls.Add(this.pnlNextPricelevel);
            this.tabPricelevels.Controls.Add(this.chkDeployCompleted);
            this.tabPricelevels.Name = "tabPricelevels";
            this.tabPricelevels.Size = new System.Drawing.Size(675, 528);
            this.tabPricelevels.Text = "Deploy";
            // 
            // pnlNextPricelevel
            // 
            this.pnlNextPricelevel.Controls.Add(this.cmbSearchNextPricelevel);
            this.pnlNextPricelevel.Controls.Add(this.lblNextPricelevel);
            this.pnlNextPricelevel.Location = new System.Drawing.Point(4, 4);
            this.pnlNextPricelevel.Name = "pnlNextPricelevel";
            this.pnlNextPricelevel.Size = new System.Drawing.Size(668, 30);
            this.pnlNextPricelevel.TabIndex = 3;
            // 
            // cmbSearchNextPricelevel
            // 
            this.cmbSearchNextPricelevel.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM pricelevels",
        "WHERE is_next_pricelevel = 1 ",
        "ORDER BY description"};
            this.cmbSearchNextPricelevel.DbController = this.dbController;
            this.cmbSearchNextPricelevel.DbFieldName = "NEXT_PRICELEVEL_ID";
            this.cmbSearchNextPricelevel.EditWidth = 80;
            this.cmbSearchNextPricelevel.LabelControl = this.lblNextPricelevel;
            this.cmbSearchNextPricelevel.Location = new System.Drawing.Point(209, 5);
            this.cmbSearchNextPricelevel.Name = "cmbSearchNextPricelevel";
            this.cmbSearchNextPricelevel.NullDescription = "Select a pricelevel to deploy";
            this.cmbSearchNextPricelevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbSearchNextPricelevel.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cmbSearchNextPricelevel.Size = new System.Drawing.Size(457, 20);
            this.cmbSearchNextPricelevel.TabIndex = 3;
            this.cmbSearchNextPricelevel.ToOpenFormName = null;
            // 
            // lblNextPricelevel
            // 
            this.lblNextPricelevel.Appearance.Options.UseTextOptions = true;
            this.lblNextPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNextPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblNextPricelevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblNextPricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNextPricelevel.Location = new System.Drawing.Point(11, 8);
            this.lblNextPricelevel.Name = "lblNextPricelevel";
            this.lblNextPricelevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNextPricelevel.Size = new System.Drawing.Size(176, 17);
            this.lblNextPricelevel.TabIndex = 2;
            this.lblNextPricelevel.Text = "Next Pricelevel";
            this.lblNextPricelevel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // chkDeployCompleted
            // 
            this.chkDeployCompleted.DbController = this.dbController;
            this.chkDeployCompleted.DbFieldName = "IS_TOTALLY_DEPLOYED";
            this.chkDeployCompleted.Location = new System.Drawing.Point(14, 38);
            this.chkDeployCompleted.Name = "chkDeployCompleted";
            this.chkDeployCompleted.Properties.Caption = "Deploy completed";
            this.chkDeployCompleted.Size = new System.Drawing.Size(182, 19);
            this.chkDeployCompleted.TabIndex = 2;
            // 
            // CustomizationsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Name = "CustomizationsForm";
            this.Text = "CustomizationsForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabShops.ResumeLayout(false);
            this.tabShops.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtDeploySchedule.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDeploySchedule.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDeployEnabled.Properties)).EndInit();
            this.tabPricelevels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlNextPricelevel)).EndInit();
            this.pnlNextPricelevel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbSearchNextPricelevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDeployCompleted.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
