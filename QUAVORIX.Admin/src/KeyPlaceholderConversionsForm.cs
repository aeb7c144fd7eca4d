using System;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel;
using DevExpress.XtraEditors;
using System.Data;
using System.Windows.Forms;
using QUAVORIX.SharedData;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedLogic;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Conversions of key placeholders of a shop (placeholder_conv_items of its
    /// placeholder_conv_groups record): from a date on, a key placeholder takes the function, data
    /// and key text of a row, until its expiry date.
    /// </summary>
    public class KeyPlaceholderConversionsForm : FormBase
    {
        protected DbSearchComboBox cbShop;
        private QUAVORIXLabelControl lblShop;
        protected DbGrid grdKeyPlaceholderConversions;
        private DevExpress.XtraGrid.Views.Grid.GridView vwKeyPlaceholderConversions;
        private System.ComponentModel.IContainer components;

        public KeyPlaceholderConversionsForm()
        {
            InitializeComponent();
        }

        private void vwKeyPlaceholderConversions_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            // With the new-item row at the bottom, RowCount - 1 is that new row, so RowCount - 2
            // is the last saved row; it is null when the grid is empty, and then no date is
            // copied.
            DataRow dr = vwKeyPlaceholderConversions.GetDataRow(vwKeyPlaceholderConversions.RowCount - 2); //second grid last row
            DataRow drNew = vwKeyPlaceholderConversions.GetDataRow(e.RowHandle); //new row
            if (dr != null)
            {
                drNew["CONVERSION_DATE"] = dr["CONVERSION_DATE"];
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblShop = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbShop = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.grdKeyPlaceholderConversions = new QUAVORIX.Admin.Components.DbGrid();
            this.vwKeyPlaceholderConversions = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdKeyPlaceholderConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwKeyPlaceholderConversions)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.lblShop);
            this.pnlControls.Controls.Add(this.cbShop);
            this.pnlControls.Controls.Add(this.grdKeyPlaceholderConversions);
            this.pnlControls.Location = new System.Drawing.Point(219, 0);
            this.pnlControls.Size = new System.Drawing.Size(784, 483);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "PLACEHOLDER_CONV_GROUPS";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Shop"};
            this.dbController.SearchStatement = new string[] {
        "SELECT placeholder_conv_groups.id, shops.code, shops.description",
        "FROM placeholder_conv_groups",
        "JOIN shops ON shops.id = placeholder_conv_groups.shop_id",
        "WHERE 1=1",
        "!!ShopsFilter",
        "ORDER BY shops.code"};
            // 
            // lblShop
            // 
            this.lblShop.Location = new System.Drawing.Point(10, 10);
            this.lblShop.Name = "lblShop";
            this.lblShop.Size = new System.Drawing.Size(130, 26);
            this.lblShop.Text = "Shop";
            // 
            // cbShop
            // 
            this.cbShop.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM shops",
        "WHERE 1=1",
        "!!ShopsFilter",
        "ORDER BY code"};
            this.cbShop.DbController = this.dbController;
            this.cbShop.DbFieldName = "SHOP_ID";
            this.cbShop.LabelControl = this.lblShop;
            this.cbShop.Location = new System.Drawing.Point(145, 13);
            this.cbShop.Name = "cbShop";
            this.cbShop.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbShop.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbShop.Size = new System.Drawing.Size(250, 20);
            this.cbShop.TabIndex = 20;
            this.cbShop.ToOpenFormName = "ShopsForm";
            // 
            // grdKeyPlaceholderConversions
            // 
            this.grdKeyPlaceholderConversions.CanMerge = false;
            this.grdKeyPlaceholderConversions.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdKeyPlaceholderConversions.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
                new QUAVORIX.Admin.Components.GridColumnData("CONVERSION_DATE", "Conversion date", ((string[])(null)), QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), ((string)(null)), ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("CONVERSION_EXPIRYDATE", "Expiry date", ((string[])(null)), QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), ((string)(null)), ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("KEY_PLACEHOLDER_ID", "Key placeholder", new string[] {
                        "SELECT key_placeholders.id, key_placeholders.code, key_placeholders.description",
                        "FROM key_placeholders",
                        "WHERE 1 = 1",
                        "!!VisibilityChildFilter",
                        "ORDER BY key_placeholders.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), "None", new string[] {
                        "Code",
                        "Description"}, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("FUNCTION_NUM", "Function", ((string[])(null)), QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), ((string)(null)), ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("DATA_ID", "Data", ((string[])(null)), QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), ((string)(null)), ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("SECONDARY_DATA_ID", "Secondary data", ((string[])(null)), QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), ((string)(null)), ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("TOUCH_KEY_TEXT", "Key text", ((string[])(null)), QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), ((string)(null)), ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdKeyPlaceholderConversions.DbController = this.dbController;
            this.grdKeyPlaceholderConversions.DbTableName = "PLACEHOLDER_CONV_ITEMS";
            this.grdKeyPlaceholderConversions.ForeignKeyField = "PLACEHOLDER_CONV_GROUP_ID";
            this.grdKeyPlaceholderConversions.Location = new System.Drawing.Point(2, 44);
            this.grdKeyPlaceholderConversions.MainView = this.vwKeyPlaceholderConversions;
            this.grdKeyPlaceholderConversions.Name = "grdKeyPlaceholderConversions";
            this.grdKeyPlaceholderConversions.OrderBy = "conversion_date, key_placeholder_id";
            this.grdKeyPlaceholderConversions.Size = new System.Drawing.Size(780, 437);
            this.grdKeyPlaceholderConversions.TabIndex = 21;
            this.grdKeyPlaceholderConversions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.vwKeyPlaceholderConversions});
            // 
            // vwKeyPlaceholderConversions
            // 
            this.vwKeyPlaceholderConversions.GridControl = this.grdKeyPlaceholderConversions;
            this.vwKeyPlaceholderConversions.Name = "vwKeyPlaceholderConversions";
            this.vwKeyPlaceholderConversions.OptionsCustomization.AllowFilter = false;
            this.vwKeyPlaceholderConversions.OptionsCustomization.AllowGroup = false;
            this.vwKeyPlaceholderConversions.OptionsMenu.EnableColumnMenu = false;
            this.vwKeyPlaceholderConversions.OptionsMenu.EnableFooterMenu = false;
            this.vwKeyPlaceholderConversions.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwKeyPlaceholderConversions.OptionsView.EnableAppearanceEvenRow = true;
            this.vwKeyPlaceholderConversions.OptionsView.EnableAppearanceOddRow = true;
            this.vwKeyPlaceholderConversions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwKeyPlaceholderConversions.OptionsView.ShowGroupPanel = false;
            this.vwKeyPlaceholderConversions.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwKeyPlaceholderConversions_InitNewRow);
            // 
            // KeyPlaceholderConversionsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(1003, 483);
            this.ListSize = 215;
            this.MenuText = "Key placeholder conversions";
            this.MinimumSize = new System.Drawing.Size(860, 517);
            this.Name = "KeyPlaceholderConversionsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Conversions";
            this.RibbonPageName = "Tasks";
            this.Text = "Key placeholder conversions definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdKeyPlaceholderConversions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwKeyPlaceholderConversions)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
