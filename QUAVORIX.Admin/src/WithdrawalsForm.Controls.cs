using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public partial class WithdrawalsForm : FormBase
    {
        #region Private fields

        protected QUAVORIXLabelControl lblDescription;
        protected QUAVORIXLabelControl lblCode;
        protected DbTextEdit edCode;
        protected QUAVORIXLabelControl lblWithdrawalType;
        protected DbComboBox cbWithdrawalType;
        protected DbCheckEdit chkCommentRequired;
        protected QUAVORIXLabelControl lblTemplate;
        protected DbComboBox cbTemplate;
        protected DbMultiLanguageEdit medDescription;
        protected DbGrid grdWithdrawalItems;
        protected GridView vwWithdrawalItems;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabMainParameters;
        #endregion Private fields

        #region Public methods

        public WithdrawalsForm()
        {
            InitializeComponent();
        }

        #endregion Public methods

        #region Private Methods
        private void vwWithdrawalItems_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            // Default value for the details flag of a new row
            vwWithdrawalItems.GetDataRow(e.RowHandle)["INSERT_DETAILS"] = false;
        }

        /// <summary>
        /// Perform a controll before the record is saved in the database.
        /// </summary>
        /// <returns></returns>
        private bool dbController_CheckUserInput()
        {
            // A withdrawal reason needs at least one payment row. Returning false keeps the record
            // from being saved.
            if (this.grdWithdrawalItems.DataSource.RecordCount == 0)
            {
                QUAVORIXMessageBox.Show(this, Trl.T("It is necessary to insert at least one payment"),
                    Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Choose if a cell is editable by calling the function CanEditItemCell
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void vwWithdrawalItems_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling here keeps the editor from opening. This is the only guard against
            // editing a locked cell from the grid.
            e.Cancel = !CanEditItemCell(vwWithdrawalItems.FocusedColumn.FieldName, vwWithdrawalItems.FocusedRowHandle);
        }
        /// <summary>
        /// Paint with dark red the cells not editable
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event arguments</param>
        private void vwWithdrawalItems_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Uses the same rule as ShowingEditor, so every cell painted dark red is exactly a
            // cell whose editor is refused.
            if (!CanEditItemCell(e.Column.FieldName, e.RowHandle))
            {
                // A new brush is created and released on every cell paint.
                using (var brush = new SolidBrush(Color.DarkRed))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
            }
        }
        /// <summary>
        /// Look on the behavior of specified cell
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="rowHandle"></param>
        /// <returns>TRUE if the cell can be edited otherwise FALSE</returns>
        protected virtual bool CanEditItemCell(string columnName, int rowHandle)
        {
            // Field names are compared in lower case, so the check works whatever casing the grid
            // reports.
            columnName = columnName.ToLower();
            // viene usato il payment id come widthdrawal item id
            // quindi deve sempre essere editabile
            if (columnName == "payment_id")
            {
                return true;
            }

            DataRow currentRow = vwWithdrawalItems.GetDataRow(rowHandle);
            // Rows with no data yet, such as the new-item row, and rows whose payment type is
            // still unknown allow every cell. This lets the user pick a payment before the rules
            // apply.
            if (currentRow == null)
            {
                return true;
            }

            object paymentTypeValue = currentRow["PAYMENT_TYPE"];
            if (paymentTypeValue is DBNull)
            {
                return true;
            }

            // Only Cash, Voucher, DirectCredit, RemotePayment and OtherPayment are handled. Any
            // other type, and any column not named in its case, falls through to the final false.
            PaymentTypes paymentType = (PaymentTypes)SafeConvert.ToInt32(paymentTypeValue);
            switch (paymentType)
            {
                 // Cash allows a currency and the details flag but no voucher.
                 case PaymentTypes.Cash: // cash
                    if (columnName == "currency_id") // valuta sempre editabile
                    {
                        return true;
                    }
                    else if (columnName == "voucher_id") // voucher non editabile
                    {
                        return false;
                    }
                    else if (columnName == "insert_details") // checkbox dettaglio sempre editabile
                    {
                        return true;
                    }
                    break;

                // Voucher allows only a voucher; currency and details stay locked.
                case PaymentTypes.Voucher: // voucher
                    if (columnName == "currency_id") // valuta non editabile
                    {
                        return false;
                    }
                    else if (columnName == "voucher_id") // voucher sempre editabile
                    {
                        return true;
                    }
                    else if (columnName == "insert_details") // checkbox dettaglio non editabile
                    {
                        return false;
                    }
                    break;

                // These types allow none of the dependent cells, so only the payment can be
                // chosen.
                case PaymentTypes.DirectCredit: // credito diretto
                case PaymentTypes.RemotePayment: // pagamento remoto
                case PaymentTypes.OtherPayment: // altro pagamento
                    if (columnName == "currency_id") // valuta non editabile
                    {
                        return false;
                    }
                    else if (columnName == "voucher_id") // voucher non editabile
                    {
                        return false;
                    }
                    else if (columnName == "insert_details") // checkbox dettaglio non editabile
                    {
                        return false;
                    }
                    break;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Set the default value for the related cell when the payment value changes
        /// </summary>
        private void vwWithdrawalItems_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            DataRow currentRow = vwWithdrawalItems.GetDataRow(vwWithdrawalItems.FocusedRowHandle);
            if (currentRow == null)
            {
                return;
            }

            // Only a payment change resets the dependent cells. Edits to currency, voucher or
            // details leave the row as it is.
            if (e.Column != vwWithdrawalItems.Columns["PAYMENT_ID"])
            {
                return;
            }

            //default value when the payment changes
            currentRow["CURRENCY_ID"] = DBNull.Value;
            currentRow["VOUCHER_ID"] = DBNull.Value;
            currentRow["INSERT_DETAILS"] = 0;

            // retrieve the type
            object selectedValue = currentRow["PAYMENT_ID"];
            if (selectedValue is DBNull)
            {
                // With no payment there is no type, so CanEditItemCell treats every cell as
                // editable again.
                currentRow["PAYMENT_TYPE"] = DBNull.Value;

                return;
            }

            DbDataRecord dbDataRecord = Globals.SelectRecord(
                $"SELECT payment_type FROM payments WHERE id = {SafeConvert.ToInt32(selectedValue)} AND is_valid = 1");

            if (dbDataRecord == null)
            {
                return;
            }

            // PAYMENT_TYPE is stored on the row because CanEditItemCell reads it to unlock the
            // currency and voucher cells. If the payment is no longer valid the lookup returns
            // nothing and the type from before the change stays on the row.
            currentRow["PAYMENT_TYPE"] = SafeConvert.ToInt32(dbDataRecord["PAYMENT_TYPE"]);
        }
        /// <summary>
        /// Setup the list of vouchers accoarding to the selected payment
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vwWithdrawalItems_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            var view = (GridView)sender;
            // The focus can move onto the voucher column without the row changing, so both focus
            // events refresh the lookup.
            RefreshVoucherCombo(view, e.FocusedColumn);
        }

        /// <summary>
        /// Setup the list of vouchers accoarding to the selected payment
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vwWithdrawalItems_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            var view = (GridView)sender;
            // The new row may have a different payment, so the voucher list must be rebuilt for
            // the focused column.
            RefreshVoucherCombo(view, view.FocusedColumn);
        }

        /// <summary>
        /// Setup the list of vouchers accoarding to the selected payment
        /// </summary>
        /// <param name="view"></param>
        /// <param name="column"></param>
        private void RefreshVoucherCombo(GridView view, GridColumn column)
        {
            // Runs only when the voucher column is focused. A row with no payment chosen keeps its
            // previous lookup.
            if (column == null || column.FieldName.ToUpper() != "VOUCHER_ID")
            {
                return;
            }
            DataRow currentRow = view.GetDataRow(view.FocusedRowHandle);
            // crea il sottoselect:
            if (currentRow == null || string.IsNullOrWhiteSpace(SafeConvert.ToString(currentRow["PAYMENT_ID"])))
            {
                return;
            }

            var selectedPosition = column.AbsoluteIndex;
            // The voucher lookup is rebuilt on every focus change so that it lists only the
            // vouchers of the row's own payment. The column is found by its index in the view's
            // column collection, so DbColumns order must match that collection order.
            this.grdWithdrawalItems.DbColumns[selectedPosition].LookupSql = new string[]{
                "SELECT vouchers.ID, CAST(vouchers.code AS VARCHAR(30))||' '||vouchers.description" +
                " FROM vouchers WHERE vouchers.payment_id = " + SafeConvert.ToInt32(currentRow["PAYMENT_ID"]) + // where payment selected
                " AND is_valid = 1 !!VisibilityChildFilter " + // only is_valid payment, !!VisibilityChildFilter is used to filter the vouchers like its parent
                " ORDER BY vouchers.code"
            };
            grdWithdrawalItems.RefreshComboValues(column.FieldName);
        }
        #endregion Private methods
    }
}
