/*
 * Shows the RENRANIX_VOUCHERS table in a database grid on an admin form, with the toolbar's
 * insert, delete, search and clean actions turned off and most navigator buttons hidden. Two grid
 * events share the _managedFields list and compare it against lower-cased field names.
 * ShowingEditor asks CanEditActionCell whether the focused column is listed, so only the two
 * validity dates and the used flag can be edited. CustomDrawCell shades a date cell when the
 * voucher's validity window does not cover the current moment.
 */
using System;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Utilities;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.SharedData;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using System.ComponentModel;
using Plugin.Renranix.SharedClasses;

namespace Plugin.Renranix.Admin
{
    public class STRenranixVouchersForm : QUAVORIX.Admin.Components.FormBase
    {
        private IContainer components;
        private DbGrid gridSrookaVouchers;
        private GridView grViewRenranixVouchers;

        /// <summary>
        /// Lower-case names of the only columns that are highlighted and editable.
        /// </summary>
        List<string> _managedFields = new List<string> { "valid_from", "valid_to", "is_used" };

        public STRenranixVouchersForm()
        {
            // InitializeComponent builds the grid and attaches both event handlers, so the grid's
            // highlighting and edit limits only take effect once it has run.
            InitializeComponent();
        }

        #region Events

        private void grViewRenranixVouchers_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            string columnName = e.Column.FieldName.ToLower();
            if (_managedFields.Contains(columnName))
            {
                // Only the valid_to and valid_from cells get a fill, and only when the date is
                // set: a null or DBNull value is left undrawn. The cell lookup uses the upper-case
                // column name while the match runs on the lower-cased field name.
                if (columnName == "valid_to")
                {
                    var value = grViewRenranixVouchers.GetRowCellValue(e.RowHandle, "VALID_TO");
                    if (value != null && value != DBNull.Value
                        && SafeConvert.ToDate(value) < DateTime.Now
                        )
                    {
                        // DarkRed marks an end date already past, compared against the local clock
                        // with its time of day, so a voucher ending today turns red as soon as
                        // that moment passes.
                        e.Appearance.BackColor = Color.DarkRed;
                    }
                }

                if (columnName == "valid_from")
                {
                    var value = grViewRenranixVouchers.GetRowCellValue(e.RowHandle, "VALID_FROM");
                    if (value != null && value != DBNull.Value
                        && SafeConvert.ToDate(value) > DateTime.Now
                        )
                    {
                        // DarkOrange marks a start date still in the future.
                        e.Appearance.BackColor = Color.DarkOrange;
                    }
                }
            }
        }

        private void grViewRenranixVouchers_ShowingEditor(object sender, CancelEventArgs e)
        {
            // The editor opens only for cells whose column is in _managedFields; every other
            // column stays read-only even though the grid allows editing.
            e.Cancel = !CanEditActionCell(grViewRenranixVouchers.FocusedColumn.FieldName, grViewRenranixVouchers.FocusedRowHandle);
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Returns true exactly when the lower-cased name is listed. For example, "IS_USED" becomes
        /// "is_used" and returns true, while "AMOUNT" becomes "amount" and returns false. Being
        /// virtual, a derived form can widen or narrow the editable set.
        /// </summary>
        protected virtual bool CanEditActionCell(string columnName, int rowHandle)
        {
            // Lower-casing lets the upper-case database field names match the lower-case entries
            // in _managedFields.
            columnName = columnName.ToLower();
            if (_managedFields.Contains(columnName))
            {
                return true;
            }
            return false;
        }

        #endregion Methods

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not from a
            // finalizer, and the base form is disposed either way.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The BeginInit and SuspendLayout calls at the start pair with the EndInit and
        /// ResumeLayout calls at the end. The TRANSACTION_ID column is filled by a subquery that
        /// shows the transaction number instead of the raw id.
        /// </summary>
        private void InitializeComponent()
        {
            gridSrookaVouchers = new DbGrid();
            grViewRenranixVouchers = new GridView();
            ((ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((ISupportInitialize)gridSrookaVouchers).BeginInit();
            ((ISupportInitialize)grViewRenranixVouchers).BeginInit();
            SuspendLayout();

            // pnlControls
            pnlControls.Controls.Add(gridSrookaVouchers);
            pnlControls.Location = new Point(0, 0);
            pnlControls.Size = new Size(884, 561);

            // dbController
            dbController.DbPrimaryKeyFieldName = "";
            dbController.SearchColumnNames = new string[0];

            // gridSrookaVouchers
            gridSrookaVouchers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridSrookaVouchers.CanMerge = false;
            gridSrookaVouchers.ChildGrids = new DbGrid[0];
            gridSrookaVouchers.DbColumns.AddRange(new GridColumnData[]
            {
                new GridColumnData("RENRANIX_BARCODE", "Barcode", null, DbSearchMode.Like, null, "", null, false, int.MaxValue,
                    ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("TRANSACTION_ID", "Transaction", null, DbSearchMode.Like, null, "", null, false, int.MaxValue,
                    ColumnModes.Normal,
                    new string[]
                    {
                        "(SELECT t.trans_num",
                        "FROM transactions t ",
                        "where t.id = RENRANIX_VOUCHERS.transaction_id) AS TRANSACTION_ID"
                    },
                    Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("AMOUNT", "Amount", null, DbSearchMode.Like, null, "", null, false, int.MaxValue,
                    ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Currency, false, DbSortMode.Default),
                new GridColumnData("VALID_FROM", "Valid From", null, DbSearchMode.Like, null, "", null, false, int.MaxValue,
                    ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Date, false, DbSortMode.Default),
                new GridColumnData("VALID_TO", "Valid to", null, DbSearchMode.Like, null, "", null, false, int.MaxValue,
                    ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Date, false, DbSortMode.Default),
                new GridColumnData("RENRANIX_ID", "Renranix Id", null, DbSearchMode.Like, null, "", null, false, int.MaxValue,
                    ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
                new GridColumnData("IS_USED", "Burned", null, DbSearchMode.Like, null, "", null, false, int.MaxValue,
                    ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Bool, false, DbSortMode.Default)
            });
            gridSrookaVouchers.DbController = dbController;
            gridSrookaVouchers.DbTableName = "RENRANIX_VOUCHERS";
            gridSrookaVouchers.EmbeddedNavigator.Buttons.Append.Visible = false;
            gridSrookaVouchers.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            gridSrookaVouchers.EmbeddedNavigator.Buttons.Edit.Visible = false;
            gridSrookaVouchers.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            gridSrookaVouchers.EmbeddedNavigator.Buttons.Next.Visible = false;
            gridSrookaVouchers.EmbeddedNavigator.Buttons.Prev.Visible = false;
            gridSrookaVouchers.EmbeddedNavigator.Buttons.Remove.Visible = false;
            gridSrookaVouchers.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[]
            {
                new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")
            });
            gridSrookaVouchers.Location = new Point(12, 12);
            gridSrookaVouchers.MainView = grViewRenranixVouchers;
            gridSrookaVouchers.Name = "gridSrookaVouchers";
            gridSrookaVouchers.Size = new Size(860, 479);
            gridSrookaVouchers.TabIndex = 0;
            gridSrookaVouchers.UseEmbeddedNavigator = true;
            gridSrookaVouchers.ViewCollection.AddRange(new BaseView[] { grViewRenranixVouchers });

            // grViewRenranixVouchers
            var appearance = grViewRenranixVouchers.Appearance;
            appearance.ColumnFilterButton.BackColor = Color.Silver;
            appearance.ColumnFilterButton.BackColor2 = Color.FromArgb(212, 212, 212);
            appearance.ColumnFilterButton.BorderColor = Color.Silver;
            appearance.ColumnFilterButton.ForeColor = Color.Gray;
            appearance.ColumnFilterButton.Options.UseBackColor = true;
            appearance.ColumnFilterButton.Options.UseBorderColor = true;
            appearance.ColumnFilterButton.Options.UseForeColor = true;
            appearance.ColumnFilterButtonActive.BackColor = Color.LightGray;
            appearance.ColumnFilterButtonActive.BackColor2 = Color.WhiteSmoke;
            appearance.ColumnFilterButtonActive.BorderColor = Color.LightGray;
            appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            appearance.DetailTip.BackColor = Color.FromArgb(255, 255, 225);
            appearance.DetailTip.ForeColor = Color.Black;
            appearance.DetailTip.Options.UseBackColor = true;
            appearance.DetailTip.Options.UseForeColor = true;
            appearance.Empty.BackColor = Color.FromArgb(243, 243, 243);
            appearance.Empty.ForeColor = Color.White;
            appearance.Empty.Options.UseBackColor = true;
            appearance.Empty.Options.UseForeColor = true;
            appearance.EvenRow.BackColor = Color.FromArgb(192, 255, 255);
            appearance.EvenRow.BackColor2 = Color.GhostWhite;
            appearance.EvenRow.Font = new Font("Tahoma", 8f);
            appearance.EvenRow.ForeColor = Color.Black;
            appearance.EvenRow.GradientMode = LinearGradientMode.ForwardDiagonal;
            appearance.EvenRow.Options.UseBackColor = true;
            appearance.EvenRow.Options.UseFont = true;
            appearance.EvenRow.Options.UseForeColor = true;
            appearance.FilterCloseButton.BackColor = Color.FromArgb(212, 208, 200);
            appearance.FilterCloseButton.BackColor2 = Color.FromArgb(118, 170, 225);
            appearance.FilterCloseButton.BorderColor = Color.FromArgb(212, 208, 200);
            appearance.FilterCloseButton.ForeColor = Color.Black;
            appearance.FilterCloseButton.GradientMode = LinearGradientMode.ForwardDiagonal;
            appearance.FilterCloseButton.Options.UseBackColor = true;
            appearance.FilterCloseButton.Options.UseBorderColor = true;
            appearance.FilterCloseButton.Options.UseForeColor = true;
            appearance.FilterPanel.BackColor = Color.FromArgb(28, 80, 135);
            appearance.FilterPanel.BackColor2 = Color.FromArgb(212, 208, 200);
            appearance.FilterPanel.ForeColor = Color.White;
            appearance.FilterPanel.Options.UseBackColor = true;
            appearance.FilterPanel.Options.UseForeColor = true;
            appearance.FixedLine.BackColor = Color.FromArgb(58, 58, 58);
            appearance.FixedLine.ForeColor = Color.Black;
            appearance.FixedLine.Options.UseBackColor = true;
            appearance.FixedLine.Options.UseForeColor = true;
            appearance.FocusedCell.BackColor = Color.FromArgb(255, 255, 225);
            appearance.FocusedCell.Font = new Font("Tahoma", 8f);
            appearance.FocusedCell.ForeColor = Color.Black;
            appearance.FocusedCell.Options.UseBackColor = true;
            appearance.FocusedCell.Options.UseFont = true;
            appearance.FocusedCell.Options.UseForeColor = true;
            appearance.FocusedRow.BackColor = Color.Navy;
            appearance.FocusedRow.BackColor2 = Color.FromArgb(50, 50, 178);
            appearance.FocusedRow.Font = new Font("Tahoma", 8f);
            appearance.FocusedRow.ForeColor = Color.White;
            appearance.FocusedRow.Options.UseBackColor = true;
            appearance.FocusedRow.Options.UseFont = true;
            appearance.FocusedRow.Options.UseForeColor = true;
            appearance.FooterPanel.BackColor = Color.Silver;
            appearance.FooterPanel.BorderColor = Color.Silver;
            appearance.FooterPanel.ForeColor = Color.Black;
            appearance.FooterPanel.Options.UseBackColor = true;
            appearance.FooterPanel.Options.UseBorderColor = true;
            appearance.FooterPanel.Options.UseForeColor = true;
            appearance.GroupButton.BackColor = Color.Silver;
            appearance.GroupButton.BorderColor = Color.Silver;
            appearance.GroupButton.ForeColor = Color.Black;
            appearance.GroupButton.Options.UseBackColor = true;
            appearance.GroupButton.Options.UseBorderColor = true;
            appearance.GroupButton.Options.UseForeColor = true;
            appearance.GroupFooter.BackColor = Color.FromArgb(202, 202, 202);
            appearance.GroupFooter.BorderColor = Color.FromArgb(202, 202, 202);
            appearance.GroupFooter.ForeColor = Color.Black;
            appearance.GroupFooter.Options.UseBackColor = true;
            appearance.GroupFooter.Options.UseBorderColor = true;
            appearance.GroupFooter.Options.UseForeColor = true;
            appearance.GroupPanel.BackColor = Color.FromArgb(58, 110, 165);
            appearance.GroupPanel.BackColor2 = Color.White;
            appearance.GroupPanel.ForeColor = Color.White;
            appearance.GroupPanel.Options.UseBackColor = true;
            appearance.GroupPanel.Options.UseForeColor = true;
            appearance.GroupRow.BackColor = Color.Gray;
            appearance.GroupRow.ForeColor = Color.Silver;
            appearance.GroupRow.Options.UseBackColor = true;
            appearance.GroupRow.Options.UseForeColor = true;
            appearance.HeaderPanel.BackColor = Color.Silver;
            appearance.HeaderPanel.BorderColor = Color.Silver;
            appearance.HeaderPanel.ForeColor = Color.Black;
            appearance.HeaderPanel.Options.UseBackColor = true;
            appearance.HeaderPanel.Options.UseBorderColor = true;
            appearance.HeaderPanel.Options.UseForeColor = true;
            appearance.HideSelectionRow.BackColor = Color.Gray;
            appearance.HideSelectionRow.Font = new Font("Tahoma", 8f);
            appearance.HideSelectionRow.ForeColor = Color.FromArgb(212, 208, 200);
            appearance.HideSelectionRow.Options.UseBackColor = true;
            appearance.HideSelectionRow.Options.UseFont = true;
            appearance.HideSelectionRow.Options.UseForeColor = true;
            appearance.HorzLine.BackColor = Color.Silver;
            appearance.HorzLine.ForeColor = Color.Gray;
            appearance.HorzLine.Options.UseBackColor = true;
            appearance.HorzLine.Options.UseForeColor = true;
            appearance.OddRow.BackColor = Color.White;
            appearance.OddRow.BackColor2 = Color.White;
            appearance.OddRow.Font = new Font("Tahoma", 8f);
            appearance.OddRow.ForeColor = Color.Black;
            appearance.OddRow.GradientMode = LinearGradientMode.BackwardDiagonal;
            appearance.OddRow.Options.UseBackColor = true;
            appearance.OddRow.Options.UseFont = true;
            appearance.OddRow.Options.UseForeColor = true;
            appearance.Preview.BackColor = Color.White;
            appearance.Preview.BackColor2 = Color.White;
            appearance.Preview.ForeColor = Color.Navy;
            appearance.Preview.Options.UseBackColor = true;
            appearance.Preview.Options.UseForeColor = true;
            appearance.Row.BackColor = Color.White;
            appearance.Row.Font = new Font("Tahoma", 8f);
            appearance.Row.ForeColor = Color.Black;
            appearance.Row.Options.UseBackColor = true;
            appearance.Row.Options.UseFont = true;
            appearance.Row.Options.UseForeColor = true;
            appearance.RowSeparator.BackColor = Color.White;
            appearance.RowSeparator.BackColor2 = Color.FromArgb(243, 243, 243);
            appearance.RowSeparator.Font = new Font("Tahoma", 8f);
            appearance.RowSeparator.ForeColor = Color.Gray;
            appearance.RowSeparator.Options.UseBackColor = true;
            appearance.RowSeparator.Options.UseFont = true;
            appearance.RowSeparator.Options.UseForeColor = true;
            appearance.SelectedRow.BackColor = Color.FromArgb(10, 10, 138);
            appearance.SelectedRow.Font = new Font("Tahoma", 8f);
            appearance.SelectedRow.ForeColor = Color.White;
            appearance.SelectedRow.Options.UseBackColor = true;
            appearance.SelectedRow.Options.UseFont = true;
            appearance.SelectedRow.Options.UseForeColor = true;
            appearance.VertLine.BackColor = Color.Silver;
            appearance.VertLine.ForeColor = Color.Gray;
            appearance.VertLine.Options.UseBackColor = true;
            appearance.VertLine.Options.UseForeColor = true;
            grViewRenranixVouchers.GridControl = gridSrookaVouchers;
            grViewRenranixVouchers.Name = "grViewRenranixVouchers";
            grViewRenranixVouchers.OptionsCustomization.AllowFilter = false;
            grViewRenranixVouchers.OptionsCustomization.AllowGroup = false;
            grViewRenranixVouchers.OptionsMenu.EnableColumnMenu = false;
            grViewRenranixVouchers.OptionsMenu.EnableFooterMenu = false;
            grViewRenranixVouchers.OptionsMenu.EnableGroupPanelMenu = false;
            grViewRenranixVouchers.OptionsView.EnableAppearanceEvenRow = true;
            grViewRenranixVouchers.OptionsView.EnableAppearanceOddRow = true;
            grViewRenranixVouchers.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            grViewRenranixVouchers.OptionsView.ShowGroupPanel = false;
            grViewRenranixVouchers.CustomDrawCell += new RowCellCustomDrawEventHandler(grViewRenranixVouchers_CustomDrawCell);
            grViewRenranixVouchers.ShowingEditor += new CancelEventHandler(grViewRenranixVouchers_ShowingEditor);

            // STRenranixVouchersForm
            AutoResize = false;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(884, 561);
            EnableToolbarClean = false;
            EnableToolbarDelete = false;
            EnableToolbarInsert = false;
            EnableToolbarSearch = false;
            MenuText = "Renranix Vouchers";
            Name = "STRenranixVouchersForm";
            RibbonBigButton = true;
            RibbonPageName = "Renranix integration";
            Text = "Renranix Vouchers";
            ((ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
            ((ISupportInitialize)gridSrookaVouchers).EndInit();
            ((ISupportInitialize)grViewRenranixVouchers).EndInit();
            ResumeLayout(false);
        }
    }
}
