/*
 * Edits article conversions in one grid over ARTICLE_CONVERSIONS, each row mapping a from-article
 * to a to-article for one shop or for all shops, with a conversion date and key text. The form's
 * insert, delete, clean and search toolbar buttons are off, so rows are added through the grid's
 * new-item row at the bottom, and each new row starts with the last saved row's conversion date.
 * After the controller sets up its controls, users without all-shop visibility get a narrower shop
 * filter and a shop combo that cannot be left empty.
 */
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
    public class ArticleConversionsForm : FormBase
    {
        protected DbGrid grdArticleConversions;
        private DevExpress.XtraGrid.Views.Grid.GridView vwArticleConversions;
        private System.ComponentModel.IContainer components;

        public ArticleConversionsForm()
        {
            InitializeComponent();
        }

        private void vwArticleConversions_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            // With the new-item row at the bottom, RowCount - 1 is that new row, so RowCount - 2
            // is the last saved row; it is null when the grid is empty, and then no date is
            // copied.
            DataRow dr = vwArticleConversions.GetDataRow(vwArticleConversions.RowCount - 2); //second grid last row
            DataRow drNew = vwArticleConversions.GetDataRow(e.RowHandle); //new row
            if (dr != null)
            {
                // Example: if the last saved row has a given conversion date, the new row starts
                // with that same date, and the user can then change it.
                drNew["CONVERSION_DATE"] = dr["CONVERSION_DATE"];
            }
        }

        private void dbController_AfterSetupControls()
        {
            if (!VisibilityAnalyser.IsCurrentVisibilityForAllShops())
            {
                // Without all-shop visibility, rows with no shop are hidden: shop_id IS NULL is
                // dropped from the filter.
                grdArticleConversions.ExtraFilter = new string[] { "AND (shop_id IN (SELECT id from shops WHERE 1=1", "!!ShopsFilter", "))" };
                // remove "empty" shop
                foreach (DevExpress.XtraEditors.Repository.RepositoryItem oRepo in grdArticleConversions.RepositoryItems)
                {
                    // The shop combo can no longer be left empty, so a user limited to some shops
                    // cannot save a row that applies to all shops.
                    if (oRepo.Name == "SHOP_ID")
                    {
                        ((GridSearchComboBox)(object)oRepo).Nullable = false;
                    }
                }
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

        /// <summary>
        /// Both article combos list code and description. The description comes from the first
        /// value found among: current-language short description, current-language description,
        /// main-language short description, main-language description, the article's own short
        /// description, then its description. The ExtraFilter set here also keeps rows with no
        /// shop, for users who may see all shops.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArticleConversionsForm));
            this.grdArticleConversions = new QUAVORIX.Admin.Components.DbGrid();
            this.vwArticleConversions = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdArticleConversions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwArticleConversions)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.grdArticleConversions);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(784, 483);
            // 
            // dbController
            // 
            this.dbController.SearchColumnNames = new string[0];
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            // 
            // grdArticleConversions
            // 
            this.grdArticleConversions.CanMerge = false;
            this.grdArticleConversions.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdArticleConversions.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
                new QUAVORIX.Admin.Components.GridColumnData("CONVERSION_DATE", "Conversion date", ((string[])(null)), QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), ((string)(null)), ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("SHOP_ID", "Shop", new string[] {
                        "SELECT shops.id, shops.code, shops.description",
                        "FROM shops",
                        "WHERE",
                        "!!ShopsFilter"}, QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), "All shops", ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("FROM_ARTICLE_ID", "Convert from", new string[] {
                        "SELECT ",
                        "af.id,",
                        "af.code, ",
                        "COALESCE(losaf.description, lolaf.description, lssaf.description, lslaf.description, af.short_description,af.description) ",
                        "FROM articles af  ",
                        "LEFT JOIN lan_articles lolaf ON (lolaf.field_name = 'DESCRIPTION'  AND lolaf.language_id = !!CurrentLanguageID AND lolaf.parent_id = af.id)",
                        "LEFT JOIN lan_articles losaf ON (losaf.field_name = 'SHORT_DESCRIPTION'  AND losaf.language_id = !!CurrentLanguageID AND losaf.parent_id = af.id)",
                        "LEFT JOIN lan_articles lslaf ON (lslaf.field_name = 'DESCRIPTION'  AND lslaf.language_id = !!MainLanguageID AND lslaf.parent_id = af.id)",
                        "LEFT JOIN lan_articles lssaf ON (lssaf.field_name = 'SHORT_DESCRIPTION'  AND lssaf.language_id = !!MainLanguageID AND lssaf.parent_id = af.id)",
                        "WHERE 1 = 1",
                        "!!VisibilityChildFilter",
                        "ORDER BY af.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), "None", new string[] {
                        "Code",
                        "Description"}, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("TO_ARTICLE_ID", "Convert to", new string[] {
                        "SELECT ",
                        "at.id,",
                        "at.code, ",
                        "COALESCE(losat.description, lolat.description, lssat.description, lslat.description, at.short_description,at.description) ",
                        "FROM articles at  ",
                        "LEFT JOIN lan_articles lolat ON (lolat.field_name = 'DESCRIPTION'  AND lolat.language_id = !!CurrentLanguageID AND lolat.parent_id = at.id)",
                        "LEFT JOIN lan_articles losat ON (losat.field_name = 'SHORT_DESCRIPTION'  AND losat.language_id = !!CurrentLanguageID AND losat.parent_id = at.id)",
                        "LEFT JOIN lan_articles lslat ON (lslat.field_name = 'DESCRIPTION'  AND lslat.language_id = !!MainLanguageID AND lslat.parent_id = at.id)",
                        "LEFT JOIN lan_articles lssat ON (lssat.field_name = 'SHORT_DESCRIPTION'  AND lssat.language_id = !!MainLanguageID AND lssat.parent_id = at.id)",
                        "WHERE 1 = 1",
                        "!!VisibilityChildFilter",
                        "ORDER BY at.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), "None", new string[] {
                        "Code",
                        "Description"}, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("TOUCH_KEY_TEXT", "Key text", ((string[])(null)), QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), ((string)(null)), ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdArticleConversions.DbController = this.dbController;
            this.grdArticleConversions.DbTableName = "ARTICLE_CONVERSIONS";
            this.grdArticleConversions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdArticleConversions.ExtraFilter = new string[] {
                "AND (shop_id IS NULL OR shop_id IN (SELECT id from shops WHERE 1=1",
                "!!ShopsFilter",
                "))"};
            this.grdArticleConversions.Location = new System.Drawing.Point(2, 2);
            this.grdArticleConversions.MainView = this.vwArticleConversions;
            this.grdArticleConversions.Name = "grdArticleConversions";
            this.grdArticleConversions.OrderBy = "conversion_date, af.code, shops.code";
            this.grdArticleConversions.Size = new System.Drawing.Size(780, 479);
            this.grdArticleConversions.TabIndex = 21;
            this.grdArticleConversions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.vwArticleConversions});
            // 
            // vwArticleConversions
            // 
            this.vwArticleConversions.GridControl = this.grdArticleConversions;
            this.vwArticleConversions.Name = "vwArticleConversions";
            this.vwArticleConversions.OptionsCustomization.AllowFilter = false;
            this.vwArticleConversions.OptionsCustomization.AllowGroup = false;
            this.vwArticleConversions.OptionsMenu.EnableColumnMenu = false;
            this.vwArticleConversions.OptionsMenu.EnableFooterMenu = false;
            this.vwArticleConversions.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwArticleConversions.OptionsView.EnableAppearanceEvenRow = true;
            this.vwArticleConversions.OptionsView.EnableAppearanceOddRow = true;
            this.vwArticleConversions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwArticleConversions.OptionsView.ShowGroupPanel = false;
            this.vwArticleConversions.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwArticleConversions_InitNewRow);
            // 
            // ArticleConversionsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(784, 483);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Artic&le conversions";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "ArticleConversionsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Conversions";
            this.RibbonPageName = "Tasks";
            this.Text = "Article conversions definition";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdArticleConversions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwArticleConversions)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
