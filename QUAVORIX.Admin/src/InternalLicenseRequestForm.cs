using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Asks the quantity to request for each licence module; modules left empty are not requested.
    /// </summary>
    public class InternalLicenseRequestForm : GenericGridForm
    {
        public InternalLicenseRequestForm()
        {
            var btnOK = new SimpleButton { Text = Trl.T("OK"), DialogResult = DialogResult.OK, Location = new Point(484, 416), Size = new Size(100, 32), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            Text = Trl.T("Internal license request");
        }

        /// <summary>
        /// True with OK: each module's value is then the quantity typed for it, or null.
        /// </summary>
        public static bool Show(SortedList<string, int?> licensesPerModule)
        {
            var table = new DataTable("modules");
            table.Columns.Add("module_id", typeof(string)).Caption = Trl.T("Module");
            table.Columns.Add("quantity", typeof(int)).Caption = Trl.T("Quantity");
            foreach (KeyValuePair<string, int?> pair in licensesPerModule)
                table.Rows.Add(pair.Key, (object)pair.Value ?? System.DBNull.Value);
            using (var form = new InternalLicenseRequestForm())
            {
                form.SetupDetailsGrid(table, true);
                form.VwDetails.Columns["module_id"].OptionsColumn.AllowEdit = false;
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                form.VwDetails.CloseEditor();
                form.VwDetails.UpdateCurrentRow();
            }
            foreach (DataRow row in table.Rows)
                licensesPerModule[(string)row["module_id"]] = row["quantity"] == System.DBNull.Value ? (int?)null : (int)row["quantity"];
            return true;
        }
    }
}
