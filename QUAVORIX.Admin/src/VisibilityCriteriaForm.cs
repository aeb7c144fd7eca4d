/*
 * Binds the code, description and visibility category editors and four detail grids to one
 * dbController whose main table is VISIBILITY_CRITERIA, with each grid naming its own detail
 * table, lookup query and order. InitializeComponent hooks three handlers onto the form and the
 * controller: one can veto a delete, one can veto a save, and one sets up sorting in the search
 * grid. Both veto handlers protect the record with ID 1 and read the controller's SelectedRecords
 * when the action runs. Once the search grid is filled, CustomColumnSort orders its CODE values
 * alphanumerically.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using System.Collections.Generic;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin;
using QUAVORIX.DbHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Edits one VISIBILITY_CRITERIA row and its location, region, shop type and shop owner lists.
    /// Each list is linked through VISIBILITY_CRITERIA_ID.
    /// </summary>
    public class VisibilityCriteriaForm : FormBase
    {
        /// <summary>
        /// Bound to CODE. Its regex mask admits only letters, digits, underscore, slash and hyphen,
        /// and searching on it uses Like.
        /// </summary>
        protected DbTextEdit edCode;
        protected DbTextEdit edDescription;
        protected QUAVORIXLabelControl lblCode;
        protected QUAVORIXLabelControl lblDescription;
        /// <summary>
        /// Edits LOCATION_CRITERIA rows, each choosing a LOCATION_ID from the locations lookup
        /// ordered by locations.code. The region, shop type and shop owner grids follow the same
        /// pattern.
        /// </summary>
        protected DbGrid grdLocations;
        protected GridView vwLocations;
        protected DbGrid grdRegions;
        protected GridView vwRegions;
        protected DbGrid grdShopOwners;
        protected DbGrid grdShopTypes;
        protected GridView vwShopTypes;
        protected GridView vwShopOwners;
        /// <summary>
        /// Bound to VISIBILITY_CATEGORY_ID and filled with the id, code and description of each
        /// visibility category, ordered by code. Its clear button sets the value back to null,
        /// which shows as "None".
        /// </summary>
        protected DbComboBox cbVisibilityCategory;
        protected QUAVORIXLabelControl lblVisibilityCategory;
        private System.ComponentModel.IContainer components;

        public VisibilityCriteriaForm()
        {
            // Must run before the form is used, because it also attaches the delete, save and
            // search-grid handlers.
            InitializeComponent();
        }



        /// <summary>
        /// Returning false cancels the delete.
        /// </summary>
        private bool VisibilityCriteriaForm_BeforeActionDelete()
        {
            foreach (DbDataRecord record in dbController.SelectedRecords)
            {
                // A single record with ID 1 anywhere in the selection cancels the whole delete, so
                // none of the selected records are removed.
                if (record.ID == 1)
                {
                    QUAVORIXMessageBox.Show(Trl.T("Cannot delete system-created visibility (full visibility)"), Trl.T("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    // The warning appears only for the first ID 1 record found, so it shows once
                    // per attempt.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Event handler called before the save operation is done
        /// </summary>
        protected bool dbController_BeforeUpdate()
        {
            // A record with ID 1 is refused only when one of its detail tables holds rows, so an
            // empty record 1 still saves. Any such record in the selection cancels the save for
            // all of them.
            foreach (DbDataRecord record in dbController.SelectedRecords)
            {
                if (record.ID == 1)
                {
                    // Checks each detail table of the record in turn, and the first one with rows
                    // decides the refusal.
                    for (int i = 0; i < record.TablesCount; i++)
                    {
                        if (record.GetTable(i).RecordCount != 0)
                        {
                            QUAVORIXMessageBox.Show(Trl.T("Cannot modify system-created visibility (full visibility)"), Trl.T("Information"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Sets up ascending alphanumeric order on the CODE column of the search grid. Nothing
        /// happens if the view or the column is absent.
        /// </summary>
        private void VisibilityCriteriaForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
        {
            GridView view = GetSearchGridView();
            if (view != null && view.Columns["CODE"] != null)
            {
                // Custom sort mode is what makes the grid raise CustomColumnSort for CODE. Without
                // it, plain string order would put "A10" before "A2".
                view.Columns["CODE"].SortMode = ColumnSortMode.Custom;
                view.Columns["CODE"].SortOrder = ColumnSortOrder.Ascending;
                // Attached here so the custom sort applies only once the search grid has a CODE
                // column.
                GetSearchGridView().CustomColumnSort += CustomColumnSort;
            }
        }

        public void CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // Only CODE is compared here. Other columns stay unhandled and keep the grid's default
            // order.
            if (e.Column.FieldName.Equals("CODE", StringComparison.OrdinalIgnoreCase))
            {
                // Alphanumeric order compares digit runs as numbers, giving "A2" < "A10" < "B1".
                e.Result = AlphanumComparer.Instance.Compare(e.Value1, e.Value2) ;
                // Marks the comparison as done, so the grid uses e.Result instead of its own
                // order.
                e.Handled = true;
            }

        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only on an explicit Dispose call, and only then are the designer
            // container and its contents released.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form releases its own resources in both cases.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisibilityCriteriaForm));
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdLocations = new QUAVORIX.Admin.Components.DbGrid();
            this.vwLocations = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdRegions = new QUAVORIX.Admin.Components.DbGrid();
            this.vwRegions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdShopTypes = new QUAVORIX.Admin.Components.DbGrid();
            this.vwShopTypes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdShopOwners = new QUAVORIX.Admin.Components.DbGrid();
            this.vwShopOwners = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cbVisibilityCategory = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblVisibilityCategory = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdLocations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwLocations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdRegions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwRegions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdShopTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwShopTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdShopOwners)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwShopOwners)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCategory.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // pnlControls
            //
            this.pnlControls.Controls.Add(this.cbVisibilityCategory);
            this.pnlControls.Controls.Add(this.lblVisibilityCategory);
            this.pnlControls.Controls.Add(this.grdLocations);
            this.pnlControls.Controls.Add(this.grdRegions);
            this.pnlControls.Controls.Add(this.grdShopTypes);
            this.pnlControls.Controls.Add(this.grdShopOwners);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Controls.Add(this.lblCode);
            this.pnlControls.Size = new System.Drawing.Size(588, 568);
            this.pnlControls.TabIndex = 0;
            //
            // dbController
            //
            this.dbController.DbTableName = "VISIBILITY_CRITERIA";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
		        "SELECT id,code,description, ", 
                "!!ReadOnlyVisibilityTable", 
		        "FROM visibility_criteria", 
                "!!VisibilityTableFilter"};
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            //
            // edCode
            //
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(141, 23);
            this.edCode.Name = "edCode";
            this.edCode.Properties.Mask.EditMask = "[a-zA-Z0-9_/-]*";
            this.edCode.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(132, 20);
            this.edCode.TabIndex = 1;
            //
            // lblCode
            //
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(13, 20);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(122, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // edDescription
            //
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(141, 58);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(264, 20);
            this.edDescription.TabIndex = 3;
            //
            // lblDescription
            //
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(13, 55);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(122, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // grdLocations
            //
            this.grdLocations.CanMerge = false;
            this.grdLocations.ChildGrids = new DbGrid[] {};
            this.grdLocations.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("LOCATION_ID", "Locations", new string[] {
                        "SELECT id, locations.code, locations.description", 
                        "FROM locations ", 
                        "!!LocationsFilter"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, 0, null, System.Drawing.Color.Transparent, 0, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdLocations.DbController = this.dbController;
            this.grdLocations.DbTableName = "LOCATION_CRITERIA";
            this.grdLocations.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdLocations.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdLocations.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdLocations.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdLocations.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdLocations.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdLocations.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdLocations.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdLocations.ForeignKeyField = "VISIBILITY_CRITERIA_ID";
            this.grdLocations.Location = new System.Drawing.Point(16, 138);
            this.grdLocations.MainView = this.vwLocations;
            this.grdLocations.Name = "grdLocations";
            this.grdLocations.OrderBy = "locations.code";
            this.grdLocations.Size = new System.Drawing.Size(280, 186);
            this.grdLocations.TabIndex = 6;
            this.grdLocations.UseEmbeddedNavigator = true;
            this.grdLocations.ViewCollection.AddRange(new BaseView[] {
            this.vwLocations});
            this.vwLocations.GridControl = this.grdLocations;
            this.vwLocations.Name = "vwLocations";
            this.vwLocations.OptionsCustomization.AllowFilter = false;
            this.vwLocations.OptionsCustomization.AllowGroup = false;
            this.vwLocations.OptionsMenu.EnableColumnMenu = false;
            this.vwLocations.OptionsMenu.EnableFooterMenu = false;
            this.vwLocations.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwLocations.OptionsView.EnableAppearanceEvenRow = true;
            this.vwLocations.OptionsView.EnableAppearanceOddRow = true;
            this.vwLocations.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwLocations.OptionsView.ShowGroupPanel = false;
            //
            // grdRegions
            //
            this.grdRegions.CanMerge = false;
            this.grdRegions.ChildGrids = new DbGrid[] {};
            this.grdRegions.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("REGION_ID", "Regions", new string[] {
                        "SELECT id, regions.code, regions.description", 
                        "FROM regions ", 
                        "!!RegionsFilter"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, 0, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdRegions.DbController = this.dbController;
            this.grdRegions.DbTableName = "REGION_CRITERIA";
            this.grdRegions.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdRegions.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdRegions.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdRegions.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdRegions.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdRegions.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdRegions.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdRegions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdRegions.ForeignKeyField = "VISIBILITY_CRITERIA_ID";
            this.grdRegions.Location = new System.Drawing.Point(306, 138);
            this.grdRegions.MainView = this.vwRegions;
            this.grdRegions.Name = "grdRegions";
            this.grdRegions.OrderBy = "regions.code";
            this.grdRegions.Size = new System.Drawing.Size(280, 186);
            this.grdRegions.TabIndex = 7;
            this.grdRegions.UseEmbeddedNavigator = true;
            this.grdRegions.ViewCollection.AddRange(new BaseView[] {
            this.vwRegions});
            this.vwRegions.GridControl = this.grdRegions;
            this.vwRegions.Name = "vwRegions";
            this.vwRegions.OptionsCustomization.AllowFilter = false;
            this.vwRegions.OptionsCustomization.AllowGroup = false;
            this.vwRegions.OptionsMenu.EnableColumnMenu = false;
            this.vwRegions.OptionsMenu.EnableFooterMenu = false;
            this.vwRegions.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwRegions.OptionsView.EnableAppearanceEvenRow = true;
            this.vwRegions.OptionsView.EnableAppearanceOddRow = true;
            this.vwRegions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwRegions.OptionsView.ShowGroupPanel = false;
            //
            // grdShopTypes
            //
            this.grdShopTypes.CanMerge = false;
            this.grdShopTypes.ChildGrids = new DbGrid[] {};
            this.grdShopTypes.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("SHOP_TYPE_ID", "Shop types", new string[] {
                        "SELECT id, shop_types.code, shop_types.description", 
                        "FROM shop_types ", 
                        "!!ShopTypesFilter"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, 0, null, System.Drawing.Color.Transparent, 0, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdShopTypes.DbController = this.dbController;
            this.grdShopTypes.DbTableName = "SHOP_TYPE_CRITERIA";
            this.grdShopTypes.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdShopTypes.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdShopTypes.ForeignKeyField = "VISIBILITY_CRITERIA_ID";
            this.grdShopTypes.Location = new System.Drawing.Point(16, 343);
            this.grdShopTypes.MainView = this.vwShopTypes;
            this.grdShopTypes.Name = "grdShopTypes";
            this.grdShopTypes.OrderBy = "shop_types.code";
            this.grdShopTypes.Size = new System.Drawing.Size(280, 192);
            this.grdShopTypes.TabIndex = 8;
            this.grdShopTypes.UseEmbeddedNavigator = true;
            this.grdShopTypes.ViewCollection.AddRange(new BaseView[] {
            this.vwShopTypes});
            this.vwShopTypes.GridControl = this.grdShopTypes;
            this.vwShopTypes.Name = "vwShopTypes";
            this.vwShopTypes.OptionsCustomization.AllowFilter = false;
            this.vwShopTypes.OptionsCustomization.AllowGroup = false;
            this.vwShopTypes.OptionsMenu.EnableColumnMenu = false;
            this.vwShopTypes.OptionsMenu.EnableFooterMenu = false;
            this.vwShopTypes.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwShopTypes.OptionsView.EnableAppearanceEvenRow = true;
            this.vwShopTypes.OptionsView.EnableAppearanceOddRow = true;
            this.vwShopTypes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwShopTypes.OptionsView.ShowGroupPanel = false;
            //
            // grdShopOwners
            //
            this.grdShopOwners.CanMerge = false;
            this.grdShopOwners.ChildGrids = new DbGrid[] {};
            this.grdShopOwners.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("SHOP_OWNER_ID", "Shop owner", new string[] {
                        "SELECT id, shop_owners.code, shop_owners.description", 
                        "FROM shop_owners ", 
                        "!!ShopOwnersFilter"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, 0, null, System.Drawing.Color.Transparent, 0, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdShopOwners.DbController = this.dbController;
            this.grdShopOwners.DbTableName = "SHOP_OWNER_CRITERIA";
            this.grdShopOwners.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdShopOwners.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdShopOwners.ForeignKeyField = "VISIBILITY_CRITERIA_ID";
            this.grdShopOwners.Location = new System.Drawing.Point(306, 343);
            this.grdShopOwners.MainView = this.vwShopOwners;
            this.grdShopOwners.Name = "grdShopOwners";
            this.grdShopOwners.OrderBy = "shop_owners.code";
            this.grdShopOwners.Size = new System.Drawing.Size(280, 192);
            this.grdShopOwners.TabIndex = 9;
            this.grdShopOwners.UseEmbeddedNavigator = true;
            this.grdShopOwners.ViewCollection.AddRange(new BaseView[] {
            this.vwShopOwners});
            this.vwShopOwners.GridControl = this.grdShopOwners;
            this.vwShopOwners.Name = "vwShopOwners";
            this.vwShopOwners.OptionsCustomization.AllowFilter = false;
            this.vwShopOwners.OptionsCustomization.AllowGroup = false;
            this.vwShopOwners.OptionsMenu.EnableColumnMenu = false;
            this.vwShopOwners.OptionsMenu.EnableFooterMenu = false;
            this.vwShopOwners.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwShopOwners.OptionsView.EnableAppearanceEvenRow = true;
            this.vwShopOwners.OptionsView.EnableAppearanceOddRow = true;
            this.vwShopOwners.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwShopOwners.OptionsView.ShowGroupPanel = false;
            //
            // cbVisibilityCategory
            //
            this.cbVisibilityCategory.ComboFillSql = new string[] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description ", 
        "FROM visibility_categories", 
        "ORDER BY code"};
            this.cbVisibilityCategory.DbController = this.dbController;
            this.cbVisibilityCategory.DbFieldName = "VISIBILITY_CATEGORY_ID";
            this.cbVisibilityCategory.LabelControl = this.lblVisibilityCategory;
            this.cbVisibilityCategory.Location = new System.Drawing.Point(141, 92);
            this.cbVisibilityCategory.Name = "cbVisibilityCategory";
            this.cbVisibilityCategory.NullDescription = "None";
            this.cbVisibilityCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                                                                                                                           new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Clear)});
            this.cbVisibilityCategory.Properties.PopupSizeable = true;
            this.cbVisibilityCategory.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCategory.Size = new System.Drawing.Size(264, 20);
            this.cbVisibilityCategory.TabIndex = 5;
            //
            // lblVisibilityCategory
            //
            this.lblVisibilityCategory.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCategory.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCategory.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCategory.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCategory.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCategory.Location = new System.Drawing.Point(13, 89);
            this.lblVisibilityCategory.Name = "lblVisibilityCategory";
            this.lblVisibilityCategory.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCategory.Size = new System.Drawing.Size(122, 26);
            this.lblVisibilityCategory.TabIndex = 4;
            this.lblVisibilityCategory.Text = "Visibility category";
            this.lblVisibilityCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // VisibilityCriteriaForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.ClientSize = new System.Drawing.Size(790, 568);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "&Visibility criteria";
            this.MinimumSize = new System.Drawing.Size(638, 512);
            this.Name = "VisibilityCriteriaForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Visibility";
            this.RibbonPageName = "Environment";
            this.Text = "Visibility criteria definition";
            this.BeforeActionDelete += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.VisibilityCriteriaForm_BeforeActionDelete);
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.VisibilityCriteriaForm_FillingSearchGrid);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdLocations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwLocations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdRegions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwRegions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdShopTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwShopTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdShopOwners)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwShopOwners)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCategory.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
