/*
 * Loads every row of the rt_status table when the form opens, adds readable shop and till labels,
 * shows the rows newest first in a read-only grid, and sizes the columns to fit. The query's
 * column aliases feed the grid columns set up in the designer file, which bind by field name. Two
 * buttons then work on whatever the grid holds: one writes it to an .xls file the user picks, and
 * one opens a print preview.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;

namespace Plugin.EpsonFP90IIIRT.Admin
{
    public partial class RTTotalsForm : FormBase
    {
        /// <summary>
        /// Disposed by the designer's Dispose override only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public RTTotalsForm()
        {
            InitializeComponent();
        }

        private void RTTotalsForm_Load(object sender, EventArgs e)
        {
            var sb = new StringBuilder();
            // The LEFT JOINs keep status rows even when no matching shop or till exists. Each
            // label is the code cast to text joined to the description, for example code 12 and
            // description Centro giving "12 Centro". The aliases shop_description and
            // till_description must match the grid columns' FieldName values, or those columns
            // show nothing.
            sb.Append(" SELECT "
                + "  rt_status.id,  rt_status.shop_id, CAST(shops.code AS varchar(30)) || ' ' || shops.description shop_description "
                + "        ,  rt_status.till_id, CAST(tills.code AS varchar(30)) || ' ' || tills.description till_description "
                + "        ,  rt_status.rttimestamp "
                + "        ,  rt_status.grand_total_amount, rt_status.cn_grand_total_amount, rt_status.number_fiscal_daily_closure "
                + "        ,  rt_status.daily_total_amount, rt_status.daily_refund_amount, rt_status.daily_void_amount, rt_status.grand_total_void "
                + "        ,  rt_status.rt_daily_partial_payment, rt_status.rt_daily_free_of_charge, rt_status.rt_daily_disposable_vouchers, rt_status.rt_daily_no_paid_goods_service "
                + "        ,  rt_status.rt_daily_no_paid_goods, rt_status.rt_daily_no_paid_service, rt_status.rt_daily_no_paid_invoice, rt_status.rt_daily_no_paid_ssn "
                + "        ,  rt_status.rt_daily_discount_of_payment, rt_status.rt_daily_m_discount_of_payment, rt_status.rt_daily_rounded_up, rt_status.rt_daily_rounded_down "
                + " FROM rt_status "
                + " LEFT JOIN shops ON  rt_status.shop_id = shops.id "
                + " LEFT JOIN tills ON  rt_status.till_id = tills.id "
                + " ORDER BY rttimestamp DESC "
                );
            var dataTable = Globals.SelectDataTable( sb.ToString() );
            dbGrid1.DataSource = dataTable;
            // Runs after the data is bound, so the column widths are measured against the loaded
            // rows.
            gridView1.BestFitColumns();

        }

        private void HighlightDateIn100Days( DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e, Color color, DevExpress.XtraGrid.Columns.GridColumn gridColumn)
        {
            if (Convert.ToDateTime(gridView1.GetRowCellValue(e.RowHandle, gridColumn)).Subtract(DateTime.Now).Days < 100)
            {
                e.Appearance.BackColor = color;
            }
        }

        private void HighlightGreater0(DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e, Color color, DevExpress.XtraGrid.Columns.GridColumn gridColumn)
        {
            if (Convert.ToInt32(gridView1.GetRowCellValue(e.RowHandle, gridColumn)) > 0)
            {
                e.Appearance.BackColor = color;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            using (var saveDialog = new SaveFileDialog())
            {
                // The dialog asks before reusing an existing name, so the delete below only runs
                // for a file the user agreed to replace.
                saveDialog.OverwritePrompt = true;
                saveDialog.Filter = "File xls|*.xls";
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    if (System.IO.File.Exists(saveDialog.FileName))
                    {
                        try
                        {
                            // If the old file cannot be removed, for example because another
                            // program has it open, the user sees the reason and nothing is
                            // exported.
                            System.IO.File.Delete(saveDialog.FileName);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(string.Format(Trl.T("Could not delete file {0}\r\n{1}"), saveDialog.FileName, ex.Message));
                            return;
                        }
                    }
                    dbGrid1.ExportToXls(saveDialog.FileName);
                }
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Prints the grid's current rows, sort order and column layout.
            dbGrid1.ShowPrintPreview();
        }
    }
}
