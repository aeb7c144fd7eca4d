using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Count of a foreign currency by its denominations (currency_denominations): one row per
    /// denomination where the quantity is typed. With OK, Details holds one entry per counted
    /// denomination (keyed by its id) and TotalAmount the counted amount; both stay readable after
    /// the form is disposed.
    /// </summary>
    public class DrawerCountDetailsForm : XtraForm
    {
        private readonly DataTable denominations;
        private GridControl grdDenominations;
        private GridView vwDenominations;
        private QUAVORIXLabelControl lblCurrency;
        private QUAVORIXLabelControl lblTotal;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private Dictionary<int, DbDrawerCountItemsCurrencies> details;

        public DrawerCountDetailsForm(int currencyId)
        {
            denominations = new DataTable();
            denominations.Columns.Add("ID", typeof(int));
            denominations.Columns.Add("AMOUNT", typeof(decimal));
            denominations.Columns.Add("QUANTITY", typeof(decimal));
            denominations.Columns.Add("TOTAL", typeof(decimal));
            DbDataTable table = Globals.SelectTable("SELECT * FROM currency_denominations ORDER BY amount DESC");
            if (table != null)
                foreach (DbDataRecord record in table)
                    if (SafeConvert.ToInt32(record["CURRENCY_ID"]) == currencyId)
                        denominations.Rows.Add(record.ID, SafeConvert.ToDecimal(record["AMOUNT"], null), 0m, 0m);
            denominations.Columns["ID"].ReadOnly = true;
            denominations.Columns["AMOUNT"].ReadOnly = true;
            denominations.ColumnChanged += Denominations_ColumnChanged;
            InitializeComponent();
        }

        public string CurrencyDesc
        {
            get { return lblCurrency.Text; }
            set { lblCurrency.Text = value; }
        }

        /// <summary>
        /// Counted denominations by id; setting it fills the quantities of the rows.
        /// </summary>
        public Dictionary<int, DbDrawerCountItemsCurrencies> Details
        {
            get { return details; }
            set
            {
                details = value;
                foreach (DataRow row in denominations.Rows)
                {
                    DbDrawerCountItemsCurrencies item = null;
                    value?.TryGetValue((int)row["ID"], out item);
                    row["QUANTITY"] = item != null ? item.NewQuantity : 0m;
                }
            }
        }

        public decimal TotalAmount { get; private set; }

        private void Denominations_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (e.Column.ColumnName != "QUANTITY")
                return;
            e.Row["TOTAL"] = SafeConvert.ToDecimal(e.Row["QUANTITY"], null) * SafeConvert.ToDecimal(e.Row["AMOUNT"], null);
            decimal total = 0;
            foreach (DataRow row in denominations.Rows)
                total += SafeConvert.ToDecimal(row["TOTAL"], null);
            TotalAmount = total;
            if (lblTotal != null)
                lblTotal.Text = Trl.T("Total") + ": " + total.ToString("N2");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            vwDenominations.CloseEditor();
            vwDenominations.UpdateCurrentRow();
            var result = new Dictionary<int, DbDrawerCountItemsCurrencies>();
            foreach (DataRow row in denominations.Rows)
            {
                decimal quantity = SafeConvert.ToDecimal(row["QUANTITY"], null);
                if (quantity == 0)
                    continue;
                result[(int)row["ID"]] = new DbDrawerCountItemsCurrencies
                {
                    CountID = (int)row["ID"],
                    NewQuantity = quantity,
                    NewValue = SafeConvert.ToDecimal(row["AMOUNT"], null)
                };
            }
            details = result;
        }

        private void InitializeComponent()
        {
            vwDenominations = new GridView();
            grdDenominations = new GridControl();
            lblCurrency = new QUAVORIXLabelControl();
            lblTotal = new QUAVORIXLabelControl();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();
            lblCurrency.Location = new Point(8, 8);
            lblCurrency.Size = new Size(360, 20);
            grdDenominations.MainView = vwDenominations;
            grdDenominations.ViewCollection.Add(vwDenominations);
            vwDenominations.GridControl = grdDenominations;
            grdDenominations.DataSource = denominations;
            grdDenominations.Location = new Point(8, 32);
            grdDenominations.Size = new Size(360, 260);
            vwDenominations.OptionsView.ShowGroupPanel = false;
            vwDenominations.PopulateColumns();
            vwDenominations.Columns["ID"].Visible = false;
            vwDenominations.Columns["AMOUNT"].Caption = Trl.T("Value");
            vwDenominations.Columns["AMOUNT"].OptionsColumn.AllowEdit = false;
            vwDenominations.Columns["QUANTITY"].Caption = Trl.T("Quantity");
            vwDenominations.Columns["TOTAL"].Caption = Trl.T("Total");
            vwDenominations.Columns["TOTAL"].OptionsColumn.AllowEdit = false;
            lblTotal.Location = new Point(8, 300);
            lblTotal.Size = new Size(160, 20);
            lblTotal.Text = Trl.T("Total") + ": " + 0m.ToString("N2");
            btnOK.Text = Trl.T("OK");
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(184, 298);
            btnOK.Size = new Size(88, 30);
            btnOK.Click += btnOK_Click;
            btnCancel.Text = Trl.T("Cancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(280, 298);
            btnCancel.Size = new Size(88, 30);
            ClientSize = new Size(376, 336);
            Controls.Add(lblCurrency);
            Controls.Add(grdDenominations);
            Controls.Add(lblTotal);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Trl.T("Currency count details");
            Name = "DrawerCountDetailsForm";
            ResumeLayout(false);
        }
    }
}
