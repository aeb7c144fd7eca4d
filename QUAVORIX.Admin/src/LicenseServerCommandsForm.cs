using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Switches the licence server commands (ad_ls_commands rows) on and off.
    /// </summary>
    public class LicenseServerCommandsForm : GenericGridForm
    {
        public LicenseServerCommandsForm()
        {
            var btnOK = new SimpleButton { Text = Trl.T("OK"), DialogResult = DialogResult.OK, Location = new Point(484, 416), Size = new Size(100, 32), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            Text = Trl.T("License server commands");
        }

        /// <summary>
        /// True with OK: command_enabled of the rows then holds 1 or 0 as chosen.
        /// </summary>
        public static bool Show(DataTable commands)
        {
            var table = new DataTable("commands");
            table.Columns.Add("command_code", typeof(string)).Caption = Trl.T("Command");
            table.Columns.Add("command_description", typeof(string)).Caption = Trl.T("Description");
            table.Columns.Add("command_enabled", typeof(bool)).Caption = Trl.T("Enabled");
            foreach (DataRow row in commands.Rows)
                table.Rows.Add(SafeConvert.ToString(row["command_code"]), Trl.T(SafeConvert.ToString(row["command_description"])), SafeConvert.ToInt32(row["command_enabled"]) == 1);
            using (var form = new LicenseServerCommandsForm())
            {
                form.SetupDetailsGrid(table, true);
                form.VwDetails.Columns["command_code"].OptionsColumn.AllowEdit = false;
                form.VwDetails.Columns["command_description"].OptionsColumn.AllowEdit = false;
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                form.VwDetails.CloseEditor();
                form.VwDetails.UpdateCurrentRow();
            }
            for (int i = 0; i < commands.Rows.Count; i++)
                commands.Rows[i]["command_enabled"] = (bool)table.Rows[i]["command_enabled"] ? 1 : 0;
            return true;
        }
    }
}
