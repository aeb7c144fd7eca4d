/*
 * Shows a grid of rt_status rows, joined with shop and till labels and listed newest id first, and
 * lets the user export that grid to an .xls file or open a print preview of it. On load the query
 * result is bound to the grid. The grid then raises RowCellStyle for each cell, and a cell in the
 * rejected-files column turns red when its value is above zero.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.EpsonFP90IIIRT.Admin
{
    public partial class RTEReceiptStatusForm : FormBase
    {
        public RTEReceiptStatusForm()
        {
            InitializeComponent();
        }

        private void RTEReceiptStatusForm_Load(object sender, EventArgs e)
        {
            StringBuilder sql = new StringBuilder();
            // Shop and till labels join the code and the description with one space, so code 12
            // with description "Main" shows as "12 Main"; the LEFT JOINs keep status rows that
            // have no matching shop or till.
            sql.Append(" SELECT rt_status.id,  rt_status.shop_id, CAST(shops.code AS varchar(30)) || ' ' || shops.description shop_description ");
            sql.Append("        ,  rt_status.till_id, CAST(tills.code AS varchar(30)) || ' ' || tills.description till_description ");
            sql.Append("        ,  rt_status.rt_ereceipt_date ");
            sql.Append("        ,  rt_status.rt_ereceipt_zrep_num, rt_status.rt_ereceipt_files_to_send, rt_status.rt_ereceipt_sent ");
            sql.Append("        ,  rt_status.rt_ereceipt_rej_files, rt_status.rt_ereceipt_kind");
            sql.Append(" FROM rt_status ");
            sql.Append(" LEFT JOIN shops ON  rt_status.shop_id = shops.id ");
            sql.Append(" LEFT JOIN tills ON  rt_status.till_id = tills.id ");
            sql.Append(" ORDER BY rt_status.id DESC ");

            DataTable dt = Globals.SelectDataTable(sql.ToString());

            quavorixGridControl1.DataSource = dt;

            // Column widths are fitted only after binding, so they follow the loaded data.
            gridView1.BestFitColumns();
        }

        private void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            Color highlightBackground = Color.FromArgb(255, 128, 128);

            // ERROR If greater than 0
            if (e.Column == gcEReceiptRejFiles)
            {
                // Cells in every other column keep their default look.
                HighlightGreater0(e, highlightBackground, gcEReceiptRejFiles);
            }
        }

        private void HighlightDateIn100Days(RowCellStyleEventArgs e, Color color, DevExpress.XtraGrid.Columns.GridColumn gridColumn)
        {
            // The date is compared in whole days from now. A date 30 days ahead gives 30 and is
            // colored; past dates give negative values and are colored too.
            DateTime dateValue = Convert.ToDateTime(gridView1.GetRowCellValue(e.RowHandle, gridColumn));
            if (dateValue.Subtract(DateTime.Now).Days < 100)
            {
                e.Appearance.BackColor = color;
            }
        }

        private void HighlightGreater0(RowCellStyleEventArgs e, Color color, DevExpress.XtraGrid.Columns.GridColumn gridColumn)
        {
            // Null and DBNull are checked before Convert.ToInt32, which throws on DBNull. A value
            // of 0 stays plain and 2 turns red.
            if ((gridView1.GetRowCellValue(e.RowHandle, gridColumn) != null) && (gridView1.GetRowCellValue(e.RowHandle, gridColumn) != DBNull.Value) && (Convert.ToInt32(gridView1.GetRowCellValue(e.RowHandle, gridColumn)) > 0))
            {
                e.Appearance.BackColor = color;
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            using var saveFileDialog = new SaveFileDialog();
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.Filter = "File xls|*.xls";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The user has already confirmed overwriting. If the old file can't be deleted, a
                // message is shown and nothing is exported.
                if (File.Exists(saveFileDialog.FileName))
                {
                    try
                    {
                        File.Delete(saveFileDialog.FileName);
                    } 
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(Trl.T("Could not delete file {0}\r\n{1}"), saveFileDialog.FileName, ex.Message));
                        return;
                    }
                }

                quavorixGridControl1.ExportToXls(saveFileDialog.FileName);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            quavorixGridControl1.ShowPrintPreview();
        }
    }
}
