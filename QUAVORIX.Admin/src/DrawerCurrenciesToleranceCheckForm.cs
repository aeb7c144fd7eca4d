/*
 * For the current shop, shows each currency that has a drawer count tolerance row and also appears
 * in a given list of count results, with a colored status for each. The constructor stores the
 * list. The Load handler joins it with the shop's tolerance rows from the local database into a
 * DataTable, which it binds to a read-only grid. A cell style handler then turns each row's hidden
 * COLOR token into the back color of the Difference cell. The static IsToleranceEnabled check
 * tells whether any result has an active tolerance level.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities.Win;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    public class DrawerCurrenciesToleranceCheckForm : DevExpress.XtraEditors.XtraForm
    {
        #region Fields
        
        /// <summary>
        /// Count results to display. This stays null with the parameterless constructor, so Load
        /// leaves the grid empty and ToleranceEnabled returns false.
        /// </summary>
        protected readonly List<DrawerCountResultItem> DifferenceCurrencies;
        private System.ComponentModel.IContainer components = null;
        protected DevExpress.XtraEditors.SimpleButton btnConfirm;
        protected DevExpress.XtraGrid.GridControl grdCurrenciesDetails;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwCurrenciesDetails;
        
        #endregion Fields

        #region Methods

        public DrawerCurrenciesToleranceCheckForm(List<DrawerCountResultItem> differenceCurrencies)
        {
            this.InitializeComponent();
            DifferenceCurrencies = differenceCurrencies;
        }

        public DrawerCurrenciesToleranceCheckForm()
        {
            this.InitializeComponent();
        }

        private void DrawerCurrenciesToleranceCheckForm_Load(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                Globals.TranslateForm(this);

                // Translation runs before this check, so a form without results still gets
                // translated captions.
                if (this.DifferenceCurrencies == null)
                {
                    return;
                }

                System.Data.DataTable dataTable = new System.Data.DataTable();

                dataTable.Columns.Add("ID", typeof(int));
                dataTable.Columns.Add("CURRENCY_ID", typeof(int));
                dataTable.Columns.Add("Currency", typeof(string));
                dataTable.Columns.Add("Difference", typeof(string));
                dataTable.Columns.Add("COLOR", typeof(string));
                // ID is the primary key, so adding a second row with the same ID throws. The loop
                // below adds one row per matching item, so the list must hold at most one item per
                // currency.
                dataTable.PrimaryKey = new DataColumn[] { dataTable.Columns["ID"] };

                // Selects only currencies with a tolerance row for this shop, sorted by currency
                // code. Difference and COLOR start as null and are filled from the matching
                // result.
                string query = string.Format(@"SELECT dw.id ID, CURRENCY_ID, c.code Currency, null Difference, null COLOR 
                                               FROM drawer_count_tolerances dw 
                                               inner join currencies c on dw.currency_id= c.id
                                               WHERE shop_id = {0} order by c.code", Admin.AdminShop.ID);

                DbDataTable currenciesTable = Admin.LocalDB.SelectTable(query);
                foreach (DbDataRecord row in currenciesTable)
                {
                    foreach (DrawerCountResultItem item in DifferenceCurrencies)
                    {
                        // Items with CurrencyID 0 never produce a row. A listed currency without a
                        // tolerance row for this shop is not shown either.
                        if (item.CurrencyID != 0 && item.CurrencyID == SafeConvert.ToInt32(row["Currency_Id"]))
                        {
                            // Maps each level to a status text and a color token that
                            // Currencies_RowCellStyle reads back. For example, Warning gives the
                            // translated 'Warning' and 'Orange', which is painted DarkOrange. A
                            // level outside these four cases leaves both values null, and the row
                            // is still added.
                            switch (item.ToleranceLevel)
                            {
                                case DbDrawerCountTolerance.ToleranceLevel.Disabled:
                                    row["COLOR"] = "Back";
                                    row["Difference"] = Trl.T("Disabled");
                                    break;
                                case DbDrawerCountTolerance.ToleranceLevel.Ok:
                                    row["COLOR"] = "Green";
                                    row["Difference"] = Trl.T("Ok");
                                    break;
                                case DbDrawerCountTolerance.ToleranceLevel.Warning:
                                    row["COLOR"] = "Orange";
                                    row["Difference"] = Trl.T("Warning");
                                    break;
                                case DbDrawerCountTolerance.ToleranceLevel.Error:
                                    row["COLOR"] = "Red";
                                    row["Difference"] = Trl.T("Error");
                                    break;
                            }
                            dataTable.Rows.Add(new object[] { row["ID"], row["CURRENCY_ID"], row["Currency"], row["Difference"], row["COLOR"] });
                        }
                    }
                }

                // The view has no designer-defined columns; they come from the bound table, so the
                // column settings below must follow this assignment.
                this.grdCurrenciesDetails.DataSource = dataTable;
                this.vwCurrenciesDetails.Columns["ID"].Visible = false;
                this.vwCurrenciesDetails.Columns["CURRENCY_ID"].Visible = false;
                this.vwCurrenciesDetails.Columns["COLOR"].Visible = false;
                this.vwCurrenciesDetails.Columns["Currency"].OptionsColumn.AllowEdit = false;
                this.vwCurrenciesDetails.Columns["Currency"].OptionsColumn.AllowFocus = false;
                this.vwCurrenciesDetails.Columns["Currency"].OptionsColumn.ReadOnly = true;
                this.vwCurrenciesDetails.Columns["Difference"].OptionsColumn.AllowEdit = false;
                this.vwCurrenciesDetails.Columns["Difference"].OptionsColumn.AllowFocus = false;
                this.vwCurrenciesDetails.Columns["Difference"].OptionsColumn.ReadOnly = true;

                this.vwCurrenciesDetails.RowCellStyle += this.Currencies_RowCellStyle;
            }
        }

        /// <summary>
        /// Colors only the Difference cell, using the row's hidden COLOR token, and gives every
        /// other cell the form's back color. 'Back' (Disabled) also uses the form's color, so a
        /// disabled currency looks uncolored. A token that matches no branch keeps the default
        /// appearance.
        /// </summary>
        private void Currencies_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null)
                return;

            if (e.Column.FieldName == "Difference")
            {
                string color = (string)view.GetRowCellValue(e.RowHandle, "COLOR");

                if (color == "Back")
                    e.Appearance.BackColor = this.BackColor;

                else if (color == "Green")
                    e.Appearance.BackColor = Color.LightGreen;

                else if (color == "Orange")
                    e.Appearance.BackColor = Color.DarkOrange;

                else if (color == "Red")
                    e.Appearance.BackColor = Color.Red;
            }
            else
            {
                e.Appearance.BackColor = this.BackColor;
            }
        }

        public bool ToleranceEnabled
        {
            get { 
                if (this.DifferenceCurrencies == null)
                    return false; 
                return DrawerCurrenciesToleranceCheckForm.IsToleranceEnabled(this.DifferenceCurrencies); 
            }
        }

        /// <summary>
        /// Returns true as soon as one item with a non-zero CurrencyID has a level other than
        /// Disabled. An empty list, or one holding only Disabled or CurrencyID 0 items, gives
        /// false.
        /// </summary>
        public static Boolean IsToleranceEnabled(List<DrawerCountResultItem> items)
        {
            foreach (var item in items)
            {
                if (item.CurrencyID != 0 && item.ToleranceLevel != DbDrawerCountTolerance.ToleranceLevel.Disabled)
                {
                    return true;
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.grdCurrenciesDetails = new DevExpress.XtraGrid.GridControl();
            this.vwCurrenciesDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdCurrenciesDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCurrenciesDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConfirm.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnConfirm.Location = new System.Drawing.Point(197, 260);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(104, 34);
            this.btnConfirm.TabIndex = 12;
            this.btnConfirm.Text = "Close";
            // 
            // grdCurrenciesDetails
            // 
            this.grdCurrenciesDetails.Location = new System.Drawing.Point(12, 12);
            this.grdCurrenciesDetails.MainView = this.vwCurrenciesDetails;
            this.grdCurrenciesDetails.Name = "grdCurrenciesDetails";
            this.grdCurrenciesDetails.Size = new System.Drawing.Size(289, 242);
            this.grdCurrenciesDetails.TabIndex = 13;
            this.grdCurrenciesDetails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwCurrenciesDetails});
            // 
            // vwCurrenciesDetails
            // 
            this.vwCurrenciesDetails.GridControl = this.grdCurrenciesDetails;
            this.vwCurrenciesDetails.Name = "vwCurrenciesDetails";
            this.vwCurrenciesDetails.OptionsBehavior.Editable = false;
            this.vwCurrenciesDetails.OptionsBehavior.ReadOnly = true;
            this.vwCurrenciesDetails.OptionsCustomization.AllowColumnMoving = false;
            this.vwCurrenciesDetails.OptionsCustomization.AllowColumnResizing = false;
            this.vwCurrenciesDetails.OptionsCustomization.AllowFilter = false;
            this.vwCurrenciesDetails.OptionsCustomization.AllowGroup = false;
            this.vwCurrenciesDetails.OptionsCustomization.AllowSort = false;
            this.vwCurrenciesDetails.OptionsFilter.AllowColumnMRUFilterList = false;
            this.vwCurrenciesDetails.OptionsFilter.AllowFilterEditor = false;
            this.vwCurrenciesDetails.OptionsFilter.AllowMRUFilterList = false;
            this.vwCurrenciesDetails.OptionsMenu.EnableColumnMenu = false;
            this.vwCurrenciesDetails.OptionsMenu.EnableFooterMenu = false;
            this.vwCurrenciesDetails.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwCurrenciesDetails.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.vwCurrenciesDetails.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.vwCurrenciesDetails.OptionsNavigation.AutoMoveRowFocus = false;
            this.vwCurrenciesDetails.OptionsNavigation.UseOfficePageNavigation = false;
            this.vwCurrenciesDetails.OptionsNavigation.UseTabKey = false;
            this.vwCurrenciesDetails.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.vwCurrenciesDetails.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.vwCurrenciesDetails.OptionsSelection.EnableAppearanceHideSelection = false;
            this.vwCurrenciesDetails.OptionsSelection.UseIndicatorForSelection = false;
            this.vwCurrenciesDetails.OptionsView.ShowGroupPanel = false;
            this.vwCurrenciesDetails.OptionsView.ShowIndicator = false;
            // 
            // DrawerCurrenciesToleranceCheckForm
            // 
            this.ClientSize = new System.Drawing.Size(313, 306);
            this.Controls.Add(this.grdCurrenciesDetails);
            this.Controls.Add(this.btnConfirm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DrawerCurrenciesToleranceCheckForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Drawer count currencies tolerance check";
            this.Load += new System.EventHandler(this.DrawerCurrenciesToleranceCheckForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grdCurrenciesDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCurrenciesDetails)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Methods
    }
}
