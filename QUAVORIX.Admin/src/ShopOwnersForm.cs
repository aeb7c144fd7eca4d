/*
 * Maintains shop owner records through the inherited dbController, which binds the CODE and
 * DESCRIPTION editors to SHOP_OWNERS. Two read-only grids list rows from SHOPS_SHOP_OWNERS and
 * SHOP_OWNER_CRITERIA, linked to the current owner through SHOP_OWNER_ID. When the search grid
 * fills, its CODE column switches to custom ascending sorting, and CustomColumnSort then compares
 * the values alphanumerically. Before a save, a record without a primary key has its detail tables
 * cleared.
 */
using QUAVORIX.Admin.Components;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Mask;
using QUAVORIX.FrontEnd.SharedClasses;
using QUAVORIX.SharedData.DbData;
using DevExpress.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Maintenance form for shop owners: edits CODE and DESCRIPTION in SHOP_OWNERS and lists linked
    /// shops and visibility criteria, both keyed by SHOP_OWNER_ID.
    /// </summary>
    public class ShopOwnersForm : FormBase
    {
        private IContainer components;
        protected DbTextEdit edCode;
        protected DbTextEdit edDescription;
        protected QUAVORIXLabelControl lblCode;
        protected QUAVORIXLabelControl lblDescription;
        private XtraTabControl shopOwnerTabControl;
        private XtraTabPage tabGrpUsages;
        private DbGrid grdUsagesInVisibilities;
        private GridView vwUsagesInVisibilities;
        private DbGrid grdUsagesInShops;
        private GridView vwUsagesInShops;

        public ShopOwnersForm()
        {
            InitializeComponent();
        }

        private void ShopOwnersForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
        {
            // The view may be null, and the null-conditional check then skips the setup.
            GridView vwMainSearch = GetSearchGridView();
            if (vwMainSearch?.Columns["CODE"] != null)
            {
                // Custom mode makes the grid raise CustomColumnSort for CODE instead of comparing
                // raw strings.
                vwMainSearch.Columns["CODE"].SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                // Custom mode only changes how two rows compare, so an ascending order is also set
                // to make the grid sort the column.
                vwMainSearch.Columns["CODE"].SortOrder = ColumnSortOrder.Ascending;

                // Subscribes each time the search grid is filled, so repeated fills can add the
                // handler more than once.
                GetSearchGridView().CustomColumnSort += new CustomColumnSortEventHandler(CustomColumnSort);
            }
        }

        public void CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // Any other column falls through with Handled left false, keeping the grid's default
            // ordering.
            if (e.Column.FieldName.Equals("CODE", StringComparison.OrdinalIgnoreCase))
            {
                // Alphanumeric order puts "A2" before "A10", where plain string order would not.
                e.Result = AlphanumComparer.Instance.Compare(e.Value1, e.Value2);
                e.Handled = true;
            }
        }

        /// <summary>
        /// The controller raises this before saving, through the handler registered in
        /// InitializeComponent.
        /// </summary>
        private void dbController_SaveExtraRecordData(DbDataRecord record)
        {
            // Without a primary key the record is treated as new, so the detail tables are cleared
            // before saving.
            if (!record.FieldPresent(record.CurrentPrimaryKeyFieldName))
            {
                record.ClearTables();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container can be null, so it is disposed only when present.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The BeginInit and SuspendLayout calls are paired with EndInit and ResumeLayout at the
        /// end. The CODE mask accepts only letters, digits, underscore, slash and hyphen, and CODE
        /// searches match exactly while DESCRIPTION searches use Like.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ShopOwnersForm));
            edCode = new DbTextEdit();
            lblCode = new QUAVORIXLabelControl();
            edDescription = new DbTextEdit();
            lblDescription = new QUAVORIXLabelControl();
            tabGrpUsages = new XtraTabPage();
            grdUsagesInVisibilities = new DbGrid();
            vwUsagesInVisibilities = new GridView();
            grdUsagesInShops = new DbGrid();
            vwUsagesInShops = new GridView();
            shopOwnerTabControl = new XtraTabControl();
            ((ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((ISupportInitialize)edCode.Properties).BeginInit();
            ((ISupportInitialize)edDescription.Properties).BeginInit();
            tabGrpUsages.SuspendLayout();
            ((ISupportInitialize)grdUsagesInVisibilities).BeginInit();
            ((ISupportInitialize)vwUsagesInVisibilities).BeginInit();
            ((ISupportInitialize)grdUsagesInShops).BeginInit();
            ((ISupportInitialize)vwUsagesInShops).BeginInit();
            ((ISupportInitialize)shopOwnerTabControl).BeginInit();
            shopOwnerTabControl.SuspendLayout();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.Controls.Add(shopOwnerTabControl);
            pnlControls.Controls.Add(lblDescription);
            pnlControls.Controls.Add(lblCode);
            pnlControls.Controls.Add(edDescription);
            pnlControls.Controls.Add(edCode);
            pnlControls.TabIndex = 0;
            // 
            // dbController
            // 
            dbController.DbTableName = "SHOP_OWNERS";
            dbController.SearchColumnNames = new string[] { "Code", "Description" };
            dbController.SearchStatement = new string[] { "SELECT id,code,description ", "FROM shop_owners ", "!!ShopOwnersFilter" };
            dbController.SaveExtraRecordData += new RecordHandlingEvent(dbController_SaveExtraRecordData);
            // 
            // edCode
            // 
            edCode.DbController = dbController;
            edCode.DbFieldName = "CODE";
            edCode.LabelControl = lblCode;
            edCode.Location = new Point(120, 21);
            edCode.Name = "edCode";
            edCode.Properties.Mask.EditMask = "[a-zA-Z0-9_/-]*";
            edCode.Properties.Mask.MaskType = MaskType.RegEx;
            edCode.SearchMode = DbSearchMode.Equal;
            edCode.Size = new Size(142, 20);
            edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            lblCode.Appearance.Options.UseTextOptions = true;
            lblCode.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblCode.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblCode.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            lblCode.AutoSizeMode = LabelAutoSizeMode.None;
            lblCode.Location = new Point(16, 18);
            lblCode.Name = "lblCode";
            lblCode.Padding = new Padding(3, 0, 3, 0);
            lblCode.Size = new Size(96, 26);
            lblCode.TabIndex = 0;
            lblCode.Text = "Code";
            lblCode.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            edDescription.DbController = dbController;
            edDescription.DbFieldName = "DESCRIPTION";
            edDescription.LabelControl = lblDescription;
            edDescription.Location = new Point(120, 64);
            edDescription.Name = "edDescription";
            edDescription.SearchMode = DbSearchMode.Like;
            edDescription.Size = new Size(334, 20);
            edDescription.TabIndex = 3;
            // 
            // lblDescription
            // 
            lblDescription.Appearance.Options.UseTextOptions = true;
            lblDescription.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            lblDescription.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblDescription.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            lblDescription.AutoSizeMode = LabelAutoSizeMode.None;
            lblDescription.Location = new Point(16, 61);
            lblDescription.Name = "lblDescription";
            lblDescription.Padding = new Padding(3, 0, 3, 0);
            lblDescription.Size = new Size(96, 26);
            lblDescription.TabIndex = 2;
            lblDescription.Text = "Description";
            lblDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tabGrpUsages
            // 
            tabGrpUsages.Controls.Add(grdUsagesInVisibilities);
            tabGrpUsages.Controls.Add(grdUsagesInShops);
            tabGrpUsages.Name = "tabGrpUsages";
            tabGrpUsages.Size = new Size(755, 469);
            tabGrpUsages.Text = "Group Usages";
            // 
            // grdUsagesInVisibilities
            // 
            grdUsagesInVisibilities.CanMerge = false;
            grdUsagesInVisibilities.ChildGrids = new DbGrid[0];
            grdUsagesInVisibilities.DbColumns.AddRange(new GridColumnData[]
            {
                new GridColumnData("VISIBILITY_CRITERIA_ID", "Visibility criteria",
                    new string[] { "SELECT id,CAST(code AS VARCHAR(30))||' '||description", "FROM visibility_criteria" },
                    DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null,
                    Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)
            });
            grdUsagesInVisibilities.DbController = dbController;
            grdUsagesInVisibilities.DbTableName = "SHOP_OWNER_CRITERIA";
            grdUsagesInVisibilities.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdUsagesInVisibilities.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdUsagesInVisibilities.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdUsagesInVisibilities.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdUsagesInVisibilities.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdUsagesInVisibilities.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdUsagesInVisibilities.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdUsagesInVisibilities.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[]
            {
                new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")
            });
            grdUsagesInVisibilities.ForeignKeyField = "SHOP_OWNER_ID";
            grdUsagesInVisibilities.Location = new Point(3, 230);
            grdUsagesInVisibilities.MainView = vwUsagesInVisibilities;
            grdUsagesInVisibilities.Name = "grdUsagesInVisibilities";
            grdUsagesInVisibilities.Size = new Size(745, 233);
            grdUsagesInVisibilities.TabIndex = 5;
            grdUsagesInVisibilities.TabStop = false;
            grdUsagesInVisibilities.UseEmbeddedNavigator = true;
            grdUsagesInVisibilities.ViewCollection.AddRange(new BaseView[] { vwUsagesInVisibilities });
            // 
            // vwUsagesInVisibilities
            // 
            vwUsagesInVisibilities.GridControl = grdUsagesInVisibilities;
            vwUsagesInVisibilities.Name = "vwUsagesInVisibilities";
            vwUsagesInVisibilities.OptionsBehavior.Editable = false;
            vwUsagesInVisibilities.OptionsCustomization.AllowGroup = false;
            vwUsagesInVisibilities.OptionsView.ShowGroupPanel = false;
            // 
            // grdUsagesInShops
            // 
            grdUsagesInShops.CanMerge = false;
            grdUsagesInShops.ChildGrids = new DbGrid[0];
            grdUsagesInShops.DbColumns.AddRange(new GridColumnData[]
            {
                new GridColumnData("SHOP_ID", "Shops",
                    new string[] { "SELECT id,CAST(shops.code AS VARCHAR(30))||' '||description", "FROM shops" },
                    DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null,
                    Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)
            });
            grdUsagesInShops.DbController = dbController;
            grdUsagesInShops.DbTableName = "SHOPS_SHOP_OWNERS";
            grdUsagesInShops.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdUsagesInShops.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdUsagesInShops.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdUsagesInShops.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdUsagesInShops.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdUsagesInShops.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdUsagesInShops.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdUsagesInShops.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[]
            {
                new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")
            });
            grdUsagesInShops.ForeignKeyField = "SHOP_OWNER_ID";
            grdUsagesInShops.Location = new Point(3, 3);
            grdUsagesInShops.MainView = vwUsagesInShops;
            grdUsagesInShops.Name = "grdUsagesInShops";
            grdUsagesInShops.Size = new Size(745, 221);
            grdUsagesInShops.TabIndex = 4;
            grdUsagesInShops.TabStop = false;
            grdUsagesInShops.UseEmbeddedNavigator = true;
            grdUsagesInShops.ViewCollection.AddRange(new BaseView[] { vwUsagesInShops });
            // 
            // vwUsagesInShops
            // 
            vwUsagesInShops.GridControl = grdUsagesInShops;
            vwUsagesInShops.Name = "vwUsagesInShops";
            vwUsagesInShops.OptionsBehavior.Editable = false;
            vwUsagesInShops.OptionsCustomization.AllowGroup = false;
            vwUsagesInShops.OptionsMenu.ShowGroupSummaryEditorItem = true;
            vwUsagesInShops.OptionsView.ShowGroupPanel = false;
            // 
            // shopOwnerTabControl
            // 
            shopOwnerTabControl.Location = new Point(8, 102);
            shopOwnerTabControl.Name = "shopOwnerTabControl";
            shopOwnerTabControl.SelectedTabPage = tabGrpUsages;
            shopOwnerTabControl.Size = new Size(757, 494);
            shopOwnerTabControl.TabIndex = 5;
            shopOwnerTabControl.TabPages.AddRange(new XtraTabPage[] { tabGrpUsages });
            // 
            // ShopOwnersForm
            // 
            AutoScaleDimensions = new SizeF(96f, 96f);
            ClientSize = new Size(974, 601);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MenuText = "Shop &Owners";
            MinimumSize = new Size(640, 517);
            Name = "ShopOwnersForm";
            RelativeItemTypeName = "ShopTypesForm";
            RibbonPageGroupName = "Visibility";
            RibbonPageName = "Environment";
            Text = "Shop owners definition";
            FillingSearchGrid += new FillSearchGridEvent(ShopOwnersForm_FillingSearchGrid);
            ((ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
            ((ISupportInitialize)edCode.Properties).EndInit();
            ((ISupportInitialize)edDescription.Properties).EndInit();
            tabGrpUsages.ResumeLayout(false);
            ((ISupportInitialize)grdUsagesInVisibilities).EndInit();
            ((ISupportInitialize)vwUsagesInVisibilities).EndInit();
            ((ISupportInitialize)grdUsagesInShops).EndInit();
            ((ISupportInitialize)vwUsagesInShops).EndInit();
            ((ISupportInitialize)shopOwnerTabControl).EndInit();
            shopOwnerTabControl.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
