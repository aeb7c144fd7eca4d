/*
 * Maintains GROUP_CATEGORIES records through the inherited dbController, which searches with the
 * SQL set in InitializeComponent and binds edCode to CODE and edDescription to DESCRIPTION. The
 * association grid holds the category's item types. Three handlers hook the base form's lifecycle:
 * after controller setup the item-type combo is refilled, inserts and updates are refused while
 * the grid has no rows, and search results are sorted by CODE.
 */
using System;
using QUAVORIX.Admin.Components;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Edits GROUP_CATEGORIES rows with a code and multilingual description. Its child rows in
    /// GRP_CATEGORIES_ITEM_TYPES link back through GROUP_CATEGORY_ID.
    /// </summary>
    public class GroupCategories : FormBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public GroupCategories()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Subscribed after InitializeComponent so that vwAssociations and its columns already
            // exist when the handler runs.
            dbController.AfterSetupControls += DbController_AfterSetupControls;
        }

        private void DbController_AfterSetupControls()
        {
            // The pattern match skips the setup when the column editor is not a GridComboBox.
            if (vwAssociations.Columns["ITEM_TYPE_ID"].ColumnEdit is GridComboBox _gridComboBox)
            {
                _gridComboBox.Nullable = false;
                // Clearing before filling keeps repeated setups from adding the item types twice.
                _gridComboBox.Items.Clear();
                _gridComboBox.FillComboBox();
            }
        }

        /// <summary>
        /// Wired to both BeforeActionInsert and BeforeActionUpdate in InitializeComponent. A true
        /// result lets the save proceed.
        /// </summary>
        private bool GroupCategories_BeforeActionUpdateInsert()
        {
            // Commits any cell still being edited, so a row the user is typing counts in
            // DataRowCount.
            vwAssociations.CloseEditor();

            // Returning false cancels the save. The same check guards both insert and update.
            if (vwAssociations.DataRowCount == 0)
            {
                // The message goes through Trl.T so it appears in the user's language.
                QUAVORIXMessageBox.Show(Trl.T("At least one Item Type must be defined"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles the FillingSearchGrid event. Both grid arguments go unused, because the sort is
        /// applied through the base class helper.
        /// </summary>
        private void GroupCategories_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
        {
            // Orders search results by the CODE column, one of the three columns selected by the
            // search SQL.
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here. Disposal of the controls is left to
            // the base class.
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupCategories));
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblUsedBy = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdAssociations = new QUAVORIX.Admin.Components.DbGrid();
            this.vwAssociations = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAssociations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwAssociations)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.grdAssociations);
            this.pnlControls.Controls.Add(this.lblUsedBy);
            this.pnlControls.Controls.Add(this.edDescription);
            this.pnlControls.Controls.Add(this.edCode);
            this.pnlControls.Controls.Add(this.lblDescription);
            this.pnlControls.Controls.Add(this.lblCode);
            // 
            // dbController
            // 
            this.dbController.DbSearchTableAlias = "GC";
            this.dbController.DbTableName = "GROUP_CATEGORIES";
            this.dbController.SearchStatement = new string[]{"SELECT ","      gc.id","     ,gc.code","     ,gc.description","FROM group_categories gc",
        "WHERE 1=1"};
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblCode.Location = new System.Drawing.Point(16, 24);
            this.lblCode.Margin = new System.Windows.Forms.Padding(2);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblCode.Size = new System.Drawing.Size(110, 26);
            this.lblCode.TabIndex = 1;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblDescription.Location = new System.Drawing.Point(16, 61);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(2);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDescription.Size = new System.Drawing.Size(110, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(182, 27);
            this.edCode.Margin = new System.Windows.Forms.Padding(2);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edCode.Size = new System.Drawing.Size(116, 20);
            this.edCode.TabIndex = 3;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(182, 64);
            this.edDescription.Margin = new System.Windows.Forms.Padding(2);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(330, 20);
            this.edDescription.TabIndex = 4;
            // 
            // lblUsedBy
            // 
            this.lblUsedBy.Appearance.Options.UseTextOptions = true;
            this.lblUsedBy.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUsedBy.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblUsedBy.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUsedBy.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.lblUsedBy.Location = new System.Drawing.Point(16, 131);
            this.lblUsedBy.Margin = new System.Windows.Forms.Padding(2);
            this.lblUsedBy.Name = "lblUsedBy";
            this.lblUsedBy.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUsedBy.Size = new System.Drawing.Size(110, 26);
            this.lblUsedBy.TabIndex = 10;
            this.lblUsedBy.Text = "Used by";
            this.lblUsedBy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdAssociations
            // 
            this.grdAssociations.CanMerge = true;
            this.grdAssociations.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdAssociations.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[]{new QUAVORIX.Admin.Components.GridColumnData("ITEM_TYPE_ID", "Item types", new string[]{"SELECT id, ait.description",
        "FROM ad_item_types ait","ORDER BY ait.description"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 10023, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdAssociations.DbController = this.dbController;
            this.grdAssociations.DbTableName = "GRP_CATEGORIES_ITEM_TYPES";
            // 
            // grdAssociations.EmbeddedNavigator
            // 
            this.grdAssociations.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] { new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export") });
            this.grdAssociations.ForeignKeyField = "GROUP_CATEGORY_ID";
            this.grdAssociations.Location = new System.Drawing.Point(16, 162);
            this.grdAssociations.MainView = this.vwAssociations;
            this.grdAssociations.Name = "grdAssociations";
            this.grdAssociations.Size = new System.Drawing.Size(709, 403);
            this.grdAssociations.TabIndex = 11;
            this.grdAssociations.TabStop = false;
            this.grdAssociations.UseEmbeddedNavigator = true;
            this.grdAssociations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwAssociations});
            // 
            // vwAssociations
            // 
            this.vwAssociations.GridControl = this.grdAssociations;
            this.vwAssociations.Name = "vwAssociations";
            this.vwAssociations.OptionsCustomization.AllowFilter = false;
            this.vwAssociations.OptionsCustomization.AllowGroup = false;
            this.vwAssociations.OptionsCustomization.AllowSort = false;
            this.vwAssociations.OptionsMenu.EnableColumnMenu = false;
            this.vwAssociations.OptionsMenu.EnableFooterMenu = false;
            this.vwAssociations.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwAssociations.OptionsView.EnableAppearanceEvenRow = true;
            this.vwAssociations.OptionsView.EnableAppearanceOddRow = true;
            this.vwAssociations.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwAssociations.OptionsView.ShowGroupPanel = false;
            // 
            // GroupCategories
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Group Categories";
            this.Name = "GroupCategories";
            this.RibbonBigButton = false;
            this.RibbonPageGroupName = "Sale items";
            this.RibbonPageName = "Sale items";
            this.Text = "Group Categories";
            this.FillingSearchGrid += GroupCategories_FillingSearchGrid;
            this.BeforeActionInsert += GroupCategories_BeforeActionUpdateInsert;
            this.BeforeActionUpdate += GroupCategories_BeforeActionUpdateInsert;
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAssociations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwAssociations)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;

        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;

        protected QUAVORIX.Admin.Components.DbTextEdit edCode;

        protected QUAVORIX.Admin.Components.DbMultiLanguageEdit edDescription;

        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblUsedBy;

        /// <summary>
        /// Saves its rows to GRP_CATEGORIES_ITEM_TYPES, each tied to the parent record by
        /// GROUP_CATEGORY_ID.
        /// </summary>
        protected QUAVORIX.Admin.Components.DbGrid grdAssociations;

        /// <summary>
        /// Main view of grdAssociations. Its DataRowCount decides whether a save may go ahead.
        /// </summary>
        protected DevExpress.XtraGrid.Views.Grid.GridView vwAssociations;
    }
}
