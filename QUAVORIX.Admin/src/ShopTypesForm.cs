/*
 * Provides an editing form for records of the SHOP_TYPES table, with mask-restricted code and
 * free-text description editors bound to one shared dbController. Two read-only grids on the same
 * controller show the rows of SHOPS_SHOP_TYPES and SHOP_TYPE_CRITERIA, linked through
 * SHOP_TYPE_ID. When the search grid is filled, its CODE column gets a custom ascending sort that
 * CustomColumnSort carries out. On each save, the controller's SaveExtraRecordData event calls
 * dbController_SaveExtraRecordData, which may clear the record's tables.
 */
namespace QUAVORIX.Admin
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.Data;
    using DevExpress.XtraLayout;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.Core.Debug;
    using QUAVORIX.Core.CommonLogic;
    using QUAVORIX.SharedData.DbData;
    using QUAVORIX.Translation;
    using QUAVORIX.Update.Components;
    using QUAVORIX.Utilities;

    /// <summary>
    /// Definition form for shop types.
    /// </summary>
    public class ShopTypesForm : FormBase
    {
        #region Controls
        private DbTextEdit edCode;
        private DbTextEdit edDescription;
        private QUAVORIXLabelControl lblCode;
        private QUAVORIXLabelControl lblDescription;
        #endregion
        #region Usages
        private GroupControl grpUsages;
        private DbGrid grdUsagesInVisibilities;
        private GridView vwUsagesInVisibilities;
        private DbGrid grdUsagesInShops;
        private GridView vwUsagesInShops;
        #endregion
        private System.ComponentModel.IContainer components;
        #region Construction/Destruction
        public ShopTypesForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }
        /// <summary>
        /// Reads the view from GetSearchGridView rather than from the vwSearch argument, and does
        /// nothing when that view or its CODE column is missing; otherwise it switches CODE to
        /// custom ascending sort and subscribes CustomColumnSort.
        /// </summary>
        private void ShopTypesFormFillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
        {
            DevExpress.XtraGrid.Views.Grid.GridView vw = GetSearchGridView();
            if ((vw != null) && (vw.Columns["CODE"] != null))
            {
                vw.Columns["CODE"].SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                vw.Columns["CODE"].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                GetSearchGridView().CustomColumnSort += new CustomColumnSortEventHandler(CustomColumnSort);
            }
        }
        public void CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            // Only CODE is handled here; for other columns Handled stays false, so the grid falls
            // back to its own comparison.
            if (e.Column.FieldName.Equals("CODE", StringComparison.OrdinalIgnoreCase))
            {
                e.Result = AlphanumComparer.Instance.Compare(e.Value1, e.Value2);
                e.Handled = true;
            }
        }
        /// <summary>
        /// An update whose record carries the primary key field leaves the tables as they are.
        /// </summary>
        private void dbController_SaveExtraRecordData(DbDataRecord record)
        {
            // If record has been inserted, refresh the lookup tables because the new record may
            // be used on the lookup tables too.
            if (!record.FieldPresent(record.CurrentPrimaryKeyFieldName))
                record.ClearTables();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released, and only when called from Dispose rather
            // than from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShopTypesForm));
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdUsagesInVisibilities = new QUAVORIX.Admin.Components.DbGrid();
            this.vwUsagesInVisibilities = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdUsagesInShops = new QUAVORIX.Admin.Components.DbGrid();
            this.vwUsagesInShops = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grpUsages = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsagesInVisibilities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwUsagesInVisibilities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsagesInShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwUsagesInShops)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpUsages)).BeginInit();
            this.grpUsages.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.grpUsages);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.TabIndex = 0;
            // 
            // dbController
            // 
            this.dbController.DbTableName = "SHOP_TYPES";
            this.dbController.SearchColumnNames = new string[] { "Code", "Description" };
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description ",
        "FROM shop_types ",
        "!!ShopTypesFilter"};
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(118, 16);
            this.edCode.Name = "edCode";
            // 
            // 
            // 
            this.edCode.Properties.Mask.EditMask = "[a-zA-Z0-9_/-]*";
            this.edCode.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(140, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(14, 13);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(96, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(118, 59);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(328, 20);
            this.edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(14, 56);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(96, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdUsagesInVisibilities
            // 
            this.grdUsagesInVisibilities.CanMerge = false;
            this.grdUsagesInVisibilities.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdUsagesInVisibilities.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("VISIBILITY_CRITERIA_ID", "Visibility criteria", new string[] {
                        "SELECT id,CAST(code AS VARCHAR(30))||' '||description",
                        "FROM visibility_criteria"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdUsagesInVisibilities.DbController = this.dbController;
            this.grdUsagesInVisibilities.DbTableName = "SHOP_TYPE_CRITERIA";
            this.grdUsagesInVisibilities.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdUsagesInVisibilities.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdUsagesInVisibilities.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdUsagesInVisibilities.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdUsagesInVisibilities.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdUsagesInVisibilities.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdUsagesInVisibilities.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdUsagesInVisibilities.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdUsagesInVisibilities.ForeignKeyField = "SHOP_TYPE_ID";
            this.grdUsagesInVisibilities.Location = new System.Drawing.Point(5, 258);
            this.grdUsagesInVisibilities.MainView = this.vwUsagesInVisibilities;
            this.grdUsagesInVisibilities.Name = "grdUsagesInVisibilities";
            this.grdUsagesInVisibilities.Size = new System.Drawing.Size(730, 235);
            this.grdUsagesInVisibilities.TabIndex = 1;
            this.grdUsagesInVisibilities.TabStop = false;
            this.grdUsagesInVisibilities.UseEmbeddedNavigator = true;
            this.grdUsagesInVisibilities.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwUsagesInVisibilities});
            // 
            // vwUsagesInVisibilities
            // 
            this.vwUsagesInVisibilities.GridControl = this.grdUsagesInVisibilities;
            this.vwUsagesInVisibilities.Name = "vwUsagesInVisibilities";
            this.vwUsagesInVisibilities.OptionsBehavior.Editable = false;
            this.vwUsagesInVisibilities.OptionsCustomization.AllowGroup = false;
            this.vwUsagesInVisibilities.OptionsView.ShowGroupPanel = false;
            // 
            // grdUsagesInShops
            // 
            this.grdUsagesInShops.CanMerge = false;
            this.grdUsagesInShops.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdUsagesInShops.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SHOP_ID", "Shops", new string[] {
                        "SELECT id,CAST(shops.code AS VARCHAR(30))||' '||description",
                        "FROM shops"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdUsagesInShops.DbController = this.dbController;
            this.grdUsagesInShops.DbTableName = "SHOPS_SHOP_TYPES";
            this.grdUsagesInShops.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdUsagesInShops.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdUsagesInShops.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdUsagesInShops.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdUsagesInShops.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdUsagesInShops.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdUsagesInShops.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdUsagesInShops.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdUsagesInShops.ForeignKeyField = "SHOP_TYPE_ID";
            this.grdUsagesInShops.Location = new System.Drawing.Point(5, 23);
            this.grdUsagesInShops.MainView = this.vwUsagesInShops;
            this.grdUsagesInShops.Name = "grdUsagesInShops";
            this.grdUsagesInShops.Size = new System.Drawing.Size(730, 229);
            this.grdUsagesInShops.TabIndex = 0;
            this.grdUsagesInShops.TabStop = false;
            this.grdUsagesInShops.UseEmbeddedNavigator = true;
            this.grdUsagesInShops.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwUsagesInShops});
            // 
            // vwUsagesInShops
            // 
            this.vwUsagesInShops.GridControl = this.grdUsagesInShops;
            this.vwUsagesInShops.Name = "vwUsagesInShops";
            this.vwUsagesInShops.OptionsBehavior.Editable = false;
            this.vwUsagesInShops.OptionsCustomization.AllowGroup = false;
            this.vwUsagesInShops.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwUsagesInShops.OptionsView.ShowGroupPanel = false;
            // 
            // grpUsages
            // 
            this.grpUsages.Controls.Add(this.grdUsagesInVisibilities);
            this.grpUsages.Controls.Add(this.grdUsagesInShops);
            this.grpUsages.Location = new System.Drawing.Point(14, 91);
            this.grpUsages.Name = "grpUsages";
            this.grpUsages.Size = new System.Drawing.Size(740, 498);
            this.grpUsages.TabIndex = 4;
            this.grpUsages.Text = "Usages";
            // 
            // ShopTypesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Shop types";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "ShopTypesForm";
            this.RelativeItemTypeName = "VisibilityCriteriaForm";
            this.RibbonPageGroupName = "Visibility";
            this.RibbonPageName = "Environment";
            this.Text = "Shop types definition";
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.ShopTypesFormFillingSearchGrid);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsagesInVisibilities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwUsagesInVisibilities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdUsagesInShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwUsagesInShops)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpUsages)).EndInit();
            this.grpUsages.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
