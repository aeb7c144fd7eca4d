/*
 * Edits the RENRANIX_PAYMENTS table in a grid, where each row links a payment to an optional
 * credit card, an optional voucher and a RenranixPayment value. CanEditActionCell decides, from
 * the row's payment type, whether a cell applies. Two grid events call it: CustomDrawCell paints
 * cells that don't apply dark red, and ShowingEditor refuses to open them. InitializeComponent
 * builds the columns and their lookup queries and attaches both handlers.
 */
using DevExpress.XtraGrid.Views.Base;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;

namespace Plugin.Renranix.Admin
{
    /// <summary>A C#.NET class named STSetupPaymentForm</summary>
    public class STSetupPaymentForm : FormBase
    {
        #region Fields & Properties

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Saves through dbController to RENRANIX_PAYMENTS; grViewRenranixPayments is its main
        /// view.
        /// </summary>
        private QUAVORIX.Admin.Components.DbGrid gridPaymentConfig;
        private DevExpress.XtraGrid.Views.Grid.GridView grViewRenranixPayments;

        #endregion Fields & Properties

        #region Constructors

        public STSetupPaymentForm()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Events

        private void grViewRenranixPayments_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (!CanEditActionCell(e.Column.FieldName, e.RowHandle))
            {
                // Filling the full bounds and marking the event handled skips the grid's default
                // drawing, so no value text appears in the cell.
                e.Graphics.FillRectangle(Brushes.DarkRed, e.Bounds);
                e.Handled = true;
            }
        }

        private void grViewRenranixPayments_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Stops the editor from opening on a cell that is shaded as not applicable.
            e.Cancel = !CanEditActionCell(grViewRenranixPayments.FocusedColumn.FieldName, grViewRenranixPayments.FocusedRowHandle);
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Decides whether a cell applies to its row's payment type; used both to shade cells and
        /// to block their editors, so the two always agree.
        /// </summary>
        protected virtual bool CanEditActionCell(string columnName, int rowHandle)
        {
            // Lowercased so the field names compare regardless of case, e.g. "CREDIT_CARD_ID"
            // becomes "credit_card_id".
            columnName = columnName.ToLower();

            // The payment is read from the grid row, so choosing another Payment in a row changes
            // which of that row's cells are blocked.
            var objPaymentID = grViewRenranixPayments.GetRowCellValue(rowHandle, "PAYMENT_ID");
            // A row with no payment chosen yet, such as the new-item row, leaves every cell open.
            if (objPaymentID == null) return true;
            if (objPaymentID is System.DBNull) return true;
            int paymentId = SafeConvert.ToInt32(objPaymentID);
            // paymentId is already an int, so only digits reach the query; for example, 7 gives
            // "SELECT PAYMENT_TYPE FROM PAYMENTS WHERE ID = 7".
            string sql = string.Format("SELECT PAYMENT_TYPE FROM PAYMENTS WHERE ID = {0}", paymentId);
            // Looks up the payment type on every call, and CustomDrawCell calls this for each
            // painted cell, so each repaint costs one query per visible cell.
            int paymentType = SafeConvert.ToInt32(Globals.Server.ExecuteScalar(Globals.DbAlias, sql));
            // For example, a type 4 payment returns false for "credit_card_id" and true for
            // "voucher_id", which falls through to the end.
            switch (paymentType)
            {
                // Types 1, 5 and 6 take neither a credit card nor a voucher.
                case 1:
                case 5:
                case 6:
                    if (columnName == "credit_card_id")
                        return false;
                    if (columnName == "voucher_id")
                        return false;
                    break;

                // Type 4 takes a voucher but no credit card.
                case 4:
                    if (columnName == "credit_card_id")
                        return false;
                    break;

                // Type 3 takes a credit card but no voucher.
                case 3:
                    if (columnName == "voucher_id")
                        return false;
                    break;

                // Any other type, including one the query did not find, leaves the cell open.
                default:
                    break;
            }

            // Only the two lowercased names "credit_card_id" and "voucher_id" can be blocked, so
            // the Payment and RenranixPayment cells stay editable on every row.
            return true;
        }

        #endregion Methods

        #region VC Designer generated code

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form disposes its own controls after this form's container.
            base.Dispose(disposing);
        }

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.gridPaymentConfig = new QUAVORIX.Admin.Components.DbGrid();
            this.grViewRenranixPayments = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPaymentConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grViewRenranixPayments)).BeginInit();
            this.SuspendLayout();
            //
            // pnlControls
            //
            this.pnlControls.Controls.Add(this.gridPaymentConfig);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(884, 561);
            //
            // gridPaymentConfig
            //
            this.gridPaymentConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPaymentConfig.CanMerge = false;
            this.gridPaymentConfig.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.gridPaymentConfig.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PAYMENT_ID", "Payment", new string[] {
                    "SELECT p.id, CAST(p.code as VARCHAR(30))||\' \'||p.description",
                    "FROM payments p " +
                        " where p.payment_type in (1,3,4,5,6) ORDER BY p.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CREDIT_CARD_ID", "CreditCard", new string[] {
                    "SELECT c.id, CAST(c.code as VARCHAR(30))||\' \'||c.description",
                    "FROM credit_cards c ORDER BY c.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VOUCHER_ID", "Voucher", new string[] {
                    "SELECT v.id, CAST(v.code as VARCHAR(30))||\' \'||v.description",
                    "FROM vouchers v ORDER BY v.code"}, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("RENRANIX_PAYMENT_ID", "RenranixPayment", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.gridPaymentConfig.DbController = this.dbController;
            this.gridPaymentConfig.DbTableName = "RENRANIX_PAYMENTS";
            this.gridPaymentConfig.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gridPaymentConfig.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridPaymentConfig.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gridPaymentConfig.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridPaymentConfig.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gridPaymentConfig.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gridPaymentConfig.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gridPaymentConfig.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.gridPaymentConfig.Location = new System.Drawing.Point(12, 12);
            this.gridPaymentConfig.MainView = this.grViewRenranixPayments;
            this.gridPaymentConfig.Name = "gridPaymentConfig";
            this.gridPaymentConfig.Size = new System.Drawing.Size(860, 479);
            this.gridPaymentConfig.TabIndex = 0;
            this.gridPaymentConfig.UseEmbeddedNavigator = true;
            this.gridPaymentConfig.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grViewRenranixPayments});
            //
            // grViewRenranixPayments
            //
            this.grViewRenranixPayments.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
            this.grViewRenranixPayments.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.grViewRenranixPayments.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
            this.grViewRenranixPayments.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
            this.grViewRenranixPayments.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.grViewRenranixPayments.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
            this.grViewRenranixPayments.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.grViewRenranixPayments.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
            this.grViewRenranixPayments.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.grViewRenranixPayments.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.grViewRenranixPayments.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
            this.grViewRenranixPayments.Appearance.DetailTip.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.DetailTip.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.grViewRenranixPayments.Appearance.Empty.ForeColor = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.Empty.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.Empty.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.grViewRenranixPayments.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
            this.grViewRenranixPayments.Appearance.EvenRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.grViewRenranixPayments.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.grViewRenranixPayments.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.grViewRenranixPayments.Appearance.EvenRow.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.EvenRow.Options.UseFont = true;
            this.grViewRenranixPayments.Appearance.EvenRow.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.grViewRenranixPayments.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
            this.grViewRenranixPayments.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.grViewRenranixPayments.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
            this.grViewRenranixPayments.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.grViewRenranixPayments.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.grViewRenranixPayments.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
            this.grViewRenranixPayments.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.grViewRenranixPayments.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.FilterPanel.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.FilterPanel.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.grViewRenranixPayments.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
            this.grViewRenranixPayments.Appearance.FixedLine.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.FixedLine.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.grViewRenranixPayments.Appearance.FocusedCell.Font = new System.Drawing.Font("Tahoma", 8F);
            this.grViewRenranixPayments.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.grViewRenranixPayments.Appearance.FocusedCell.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.FocusedCell.Options.UseFont = true;
            this.grViewRenranixPayments.Appearance.FocusedCell.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
            this.grViewRenranixPayments.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
            this.grViewRenranixPayments.Appearance.FocusedRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.grViewRenranixPayments.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.FocusedRow.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.FocusedRow.Options.UseFont = true;
            this.grViewRenranixPayments.Appearance.FocusedRow.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
            this.grViewRenranixPayments.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
            this.grViewRenranixPayments.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.grViewRenranixPayments.Appearance.FooterPanel.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.grViewRenranixPayments.Appearance.FooterPanel.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
            this.grViewRenranixPayments.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
            this.grViewRenranixPayments.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.grViewRenranixPayments.Appearance.GroupButton.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.GroupButton.Options.UseBorderColor = true;
            this.grViewRenranixPayments.Appearance.GroupButton.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.grViewRenranixPayments.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.grViewRenranixPayments.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.grViewRenranixPayments.Appearance.GroupFooter.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.grViewRenranixPayments.Appearance.GroupFooter.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.grViewRenranixPayments.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.GroupPanel.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.GroupPanel.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
            this.grViewRenranixPayments.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
            this.grViewRenranixPayments.Appearance.GroupRow.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.GroupRow.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
            this.grViewRenranixPayments.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
            this.grViewRenranixPayments.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.grViewRenranixPayments.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.grViewRenranixPayments.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
            this.grViewRenranixPayments.Appearance.HideSelectionRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.grViewRenranixPayments.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.grViewRenranixPayments.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.HideSelectionRow.Options.UseFont = true;
            this.grViewRenranixPayments.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
            this.grViewRenranixPayments.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
            this.grViewRenranixPayments.Appearance.HorzLine.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.HorzLine.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.OddRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.grViewRenranixPayments.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.grViewRenranixPayments.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.grViewRenranixPayments.Appearance.OddRow.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.OddRow.Options.UseFont = true;
            this.grViewRenranixPayments.Appearance.OddRow.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.Preview.BackColor = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
            this.grViewRenranixPayments.Appearance.Preview.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.Preview.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 8F);
            this.grViewRenranixPayments.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.grViewRenranixPayments.Appearance.Row.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.Row.Options.UseFont = true;
            this.grViewRenranixPayments.Appearance.Row.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.grViewRenranixPayments.Appearance.RowSeparator.Font = new System.Drawing.Font("Tahoma", 8F);
            this.grViewRenranixPayments.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
            this.grViewRenranixPayments.Appearance.RowSeparator.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.RowSeparator.Options.UseFont = true;
            this.grViewRenranixPayments.Appearance.RowSeparator.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
            this.grViewRenranixPayments.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.grViewRenranixPayments.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.grViewRenranixPayments.Appearance.SelectedRow.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.SelectedRow.Options.UseFont = true;
            this.grViewRenranixPayments.Appearance.SelectedRow.Options.UseForeColor = true;
            this.grViewRenranixPayments.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
            this.grViewRenranixPayments.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
            this.grViewRenranixPayments.Appearance.VertLine.Options.UseBackColor = true;
            this.grViewRenranixPayments.Appearance.VertLine.Options.UseForeColor = true;
            this.grViewRenranixPayments.GridControl = this.gridPaymentConfig;
            this.grViewRenranixPayments.Name = "grViewRenranixPayments";
            this.grViewRenranixPayments.OptionsCustomization.AllowFilter = false;
            this.grViewRenranixPayments.OptionsCustomization.AllowGroup = false;
            this.grViewRenranixPayments.OptionsMenu.EnableColumnMenu = false;
            this.grViewRenranixPayments.OptionsMenu.EnableFooterMenu = false;
            this.grViewRenranixPayments.OptionsMenu.EnableGroupPanelMenu = false;
            this.grViewRenranixPayments.OptionsView.EnableAppearanceEvenRow = true;
            this.grViewRenranixPayments.OptionsView.EnableAppearanceOddRow = true;
            this.grViewRenranixPayments.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.grViewRenranixPayments.OptionsView.ShowGroupPanel = false;
            this.grViewRenranixPayments.CustomDrawCell += grViewRenranixPayments_CustomDrawCell;
            this.grViewRenranixPayments.ShowingEditor += grViewRenranixPayments_ShowingEditor;
            //
            // STSetupPaymentForm
            //
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.MenuText = "Payment Configuration";
            this.Name = "STSetupPaymentForm";
            this.RibbonBigButton = true;
            this.RibbonPageName = "Renranix integration";
            this.Text = "Payment Configuration";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPaymentConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grViewRenranixPayments)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion VC Designer generated code
    }
}
