using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;

namespace Plugin.PricelevelsDeployer.Admin.Forms
{
    partial class ShopSchedulesForm
    {
        #region [  DesignerVars  ]

        private IContainer components = null;
        private GridControl grdShopsPricelevelScheduling;
        private GridView vwShopsPricelevelScheduling;
        private Panel pnlFilter;
        private DbSearchComboBox dbSearchComboBox1;
        private QUAVORIXLabelControl lblShopVisibilityCriteria;
        private TextEdit txtShopDescription;
        private TextEdit txtShopCode;
        private QUAVORIXLabelControl lblShopDescription;
        private QUAVORIXLabelControl lblShopCode;

        #endregion

        #region [  Standard Dispose  ]
        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region [  VS GEN Code  ]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShopSchedulesForm));
            this.grdShopsPricelevelScheduling = new DevExpress.XtraGrid.GridControl();
            this.vwShopsPricelevelScheduling = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.dbSearchComboBox1 = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblShopVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.txtShopDescription = new DevExpress.XtraEditors.TextEdit();
            this.txtShopCode = new DevExpress.XtraEditors.TextEdit();
            this.lblShopDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblShopCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdShopsPricelevelScheduling)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwShopsPricelevelScheduling)).BeginInit();
            this.pnlFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShopDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShopCode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.pnlFilter);
            this.pnlControls.Controls.Add(this.grdShopsPricelevelScheduling);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(884, 561);
            // 
            // dbController
            // 
            this.dbController.SearchColumnNames = new string[0];
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(dbController_LoadExtraRecordData);
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(dbController_SaveExtraRecordData);
            this.BeforeActionSearch += new QUAVORIX.Admin.Components.CheckUserInputEvent(ShopSchedulesForm_BeforeActionSearch);
            // 
            // grdShopsPricelevelScheduling
            // 
            this.grdShopsPricelevelScheduling.Location = new System.Drawing.Point(6, 88);
            this.grdShopsPricelevelScheduling.MainView = this.vwShopsPricelevelScheduling;
            this.grdShopsPricelevelScheduling.Name = "grdShopsPricelevelScheduling";
            this.grdShopsPricelevelScheduling.Size = new System.Drawing.Size(866, 461);
            this.grdShopsPricelevelScheduling.TabIndex = 0;
            this.grdShopsPricelevelScheduling.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwShopsPricelevelScheduling});
            // 
            // vwShopsPricelevelScheduling
            // 
            this.vwShopsPricelevelScheduling.GridControl = this.grdShopsPricelevelScheduling;
            this.vwShopsPricelevelScheduling.Name = "vwShopsPricelevelScheduling";
            this.vwShopsPricelevelScheduling.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.vwShopsPricelevelScheduling.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.vwShopsPricelevelScheduling.OptionsBehavior.AutoPopulateColumns = false;
            this.vwShopsPricelevelScheduling.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwShopsPricelevelScheduling.OptionsView.ShowGroupPanel = false;
            // 
            // pnlFilter
            // 
            this.pnlFilter.Controls.Add(this.dbSearchComboBox1);
            this.pnlFilter.Controls.Add(this.lblShopVisibilityCriteria);
            this.pnlFilter.Controls.Add(this.txtShopDescription);
            this.pnlFilter.Controls.Add(this.txtShopCode);
            this.pnlFilter.Controls.Add(this.lblShopDescription);
            this.pnlFilter.Controls.Add(this.lblShopCode);
            this.pnlFilter.Location = new System.Drawing.Point(6, 5);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(873, 77);
            this.pnlFilter.TabIndex = 1;
            // 
            // dbSearchComboBox1
            // 
            this.dbSearchComboBox1.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM visibility_criteria",
        "ORDER BY code"};
            this.dbSearchComboBox1.DbController = null;
            this.dbSearchComboBox1.DbFieldName = null;
            this.dbSearchComboBox1.EditWidth = 80;
            this.dbSearchComboBox1.LabelControl = this.lblShopVisibilityCriteria;
            this.dbSearchComboBox1.Location = new System.Drawing.Point(464, 7);
            this.dbSearchComboBox1.Name = "dbSearchComboBox1";
            this.dbSearchComboBox1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbSearchComboBox1.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbSearchComboBox1.Size = new System.Drawing.Size(402, 20);
            this.dbSearchComboBox1.TabIndex = 10;
            this.dbSearchComboBox1.ToOpenFormName = null;
            // 
            // lblShopVisibilityCriteria
            // 
            this.lblShopVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblShopVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblShopVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblShopVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblShopVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblShopVisibilityCriteria.Location = new System.Drawing.Point(334, 8);
            this.lblShopVisibilityCriteria.Name = "lblShopVisibilityCriteria";
            this.lblShopVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblShopVisibilityCriteria.Size = new System.Drawing.Size(124, 18);
            this.lblShopVisibilityCriteria.TabIndex = 9;
            this.lblShopVisibilityCriteria.Text = "Visibility Criteria";
            this.lblShopVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // txtShopDescription
            // 
            this.txtShopDescription.Location = new System.Drawing.Point(136, 28);
            this.txtShopDescription.Name = "txtShopDescription";
            this.txtShopDescription.Size = new System.Drawing.Size(192, 20);
            this.txtShopDescription.TabIndex = 8;
            // 
            // txtShopCode
            // 
            this.txtShopCode.Location = new System.Drawing.Point(136, 5);
            this.txtShopCode.Name = "txtShopCode";
            this.txtShopCode.Size = new System.Drawing.Size(192, 20);
            this.txtShopCode.TabIndex = 7;
            // 
            // lblShopDescription
            // 
            this.lblShopDescription.Appearance.Options.UseTextOptions = true;
            this.lblShopDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblShopDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblShopDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblShopDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblShopDescription.Location = new System.Drawing.Point(6, 29);
            this.lblShopDescription.Name = "lblShopDescription";
            this.lblShopDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblShopDescription.Size = new System.Drawing.Size(124, 18);
            this.lblShopDescription.TabIndex = 1;
            this.lblShopDescription.Text = "Description";
            this.lblShopDescription.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblShopCode
            // 
            this.lblShopCode.Appearance.Options.UseTextOptions = true;
            this.lblShopCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblShopCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblShopCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblShopCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblShopCode.Location = new System.Drawing.Point(6, 7);
            this.lblShopCode.Name = "lblShopCode";
            this.lblShopCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblShopCode.Size = new System.Drawing.Size(124, 18);
            this.lblShopCode.TabIndex = 0;
            this.lblShopCode.Text = "Code";
            this.lblShopCode.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // ShopSchedulesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarUndo = false;
            this.HideSearchGrid = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Scheduling";
            this.Name = "ShopSchedulesForm";
            this.RelativeItemTypeName = "PricelistExportForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Pricelists";
            this.RibbonPageName = "Sale items";
            this.Text = "Pricelevel deploy Scheduling";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdShopsPricelevelScheduling)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwShopsPricelevelScheduling)).EndInit();
            this.pnlFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShopDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShopCode.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
