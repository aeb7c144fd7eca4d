using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Quick creation of a till, popup layer or macro as a copy of the current one (all its
    /// settings) under a new code and description asked here. The static methods return true when
    /// a record was inserted.
    /// </summary>
    public class QuickInsertTillForm : XtraForm
    {
        private readonly TextEdit edCode;
        private readonly TextEdit edDescription;

        private QuickInsertTillForm(string title)
        {
            Controls.Add(new QUAVORIXLabelControl { Text = Trl.T("Code"), Location = new Point(8, 12), Size = new Size(90, 18) });
            edCode = new TextEdit { Location = new Point(104, 10), Size = new Size(120, 20) };
            Controls.Add(edCode);
            Controls.Add(new QUAVORIXLabelControl { Text = Trl.T("Description"), Location = new Point(8, 40), Size = new Size(90, 18) });
            edDescription = new TextEdit { Location = new Point(104, 38), Size = new Size(240, 20) };
            Controls.Add(edDescription);
            var btnOK = new SimpleButton { Text = Trl.T("OK"), DialogResult = DialogResult.OK, Location = new Point(160, 70), Size = new Size(88, 30) };
            var btnCancel = new SimpleButton { Text = Trl.T("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(256, 70), Size = new Size(88, 30) };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(352, 108);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = title;
        }

        public static bool InsertTill(int shopId, int sourceTillId)
        {
            return Insert("tills", sourceTillId, Trl.T("New till"), shopId, new[] { "guid", "mac_address", "last_qrcode", "assigned_dt" });
        }

        public static bool InsertPopup(int sourcePopupId)
        {
            return Insert("popup_layers", sourcePopupId, Trl.T("New popup layer"), 0, new string[0]);
        }

        public static bool InsertMacro(int sourceMacroId)
        {
            return Insert("macros", sourceMacroId, Trl.T("New macro"), 0, new string[0]);
        }

        /// <summary>
        /// Asks code and description until the code is free (within the shop for a till) or the
        /// user cancels, then inserts a copy of the source record; fields tied to one device are
        /// left empty in the copy.
        /// </summary>
        private static bool Insert(string tableName, int sourceId, string title, int shopId, string[] clearedFields)
        {
            DbDataRecord source = Globals.SelectRecord(tableName, sourceId);
            if (source == null)
                return false;
            using (var form = new QuickInsertTillForm(title))
            {
                while (form.ShowDialog() == DialogResult.OK)
                {
                    string code = form.edCode.Text.Trim();
                    if (code.Length == 0)
                        continue;
                    if (CodeInUse(tableName, shopId, code))
                    {
                        QUAVORIXMessageBox.Show(Trl.T("Code {0} already present in the database", code), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }
                    DbDataRecord record = source.Copy();
                    record.ID = 0;
                    record["code"] = code;
                    record["description"] = form.edDescription.Text;
                    if (shopId > 0)
                        record["shop_id"] = shopId;
                    foreach (string field in clearedFields)
                        if (record.FieldPresent(field))
                            record[field] = DBNull.Value;
                    Globals.InsertRecord(ref record, true);
                    return true;
                }
            }
            return false;
        }

        private static bool CodeInUse(string tableName, int shopId, string code)
        {
            DbDataTable codes = Globals.SelectTable("SELECT code FROM " + tableName + (shopId > 0 ? " WHERE shop_id = " + shopId : ""));
            if (codes != null)
                foreach (DbDataRecord record in codes)
                    if (string.Equals(SafeConvert.ToString(record["code"]).Trim(), code, StringComparison.OrdinalIgnoreCase))
                        return true;
            return false;
        }
    }
}
