/*
 * Presents the media distribution groups form and wires it to a DbController. Load subscribes to
 * the controller's setup and record-load events, fills the till type combo with fixed codes, and
 * initializes the embedded media list control with its two factories. After controls are set up,
 * an "All" entry is put at the top of the till type editor. Each loaded record refreshes a status
 * picture from the group's media rows. The view calls CheckUserInput to check the size range and
 * CellValueChanged to narrow the till lookup to the chosen shop and till type.
 */
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Properties;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Admin.Server;


namespace QUAVORIX.Admin
{
    public class MediaDistrGroupsPresenter : IMediaDistrGroupsPresenter
    {
        /// <summary>
        /// The form this presenter drives; UpdateStatus also casts it to Control to search its
        /// child controls.
        /// </summary>
        private IMediaDistributionGroupsForm _view;

        public event NotifyMessage.NotifyMessageDelegate OnNotifyEvent;

        public MediaDistrGroupsPresenter(IMediaDistributionGroupsForm view)
        {
            _view = view;
        }

        /// <summary>
        /// Each call adds another subscription to both controller events, so the handlers then run
        /// once per call.
        /// </summary>
        public void Load(DbController dbController)
        {
            dbController.AfterSetupControls += DbController_AfterSetupControls;
            dbController.LoadExtraRecordData += DbController_LoadExtraRecordData;

            // Each item maps a stored till type code to a translated label. The list order is the
            // display order, not the numeric order, and codes 1 and 4 reuse the labels of 7 and 9
            // with an "(OLD)" suffix.
            _view.GrdItems.DbColumns["TILL_TYPE"].ComboItems.AddRange(new ComboItem[] {
                new ComboItem(7, Trl.T("Cash Box")),
                new ComboItem(9, Trl.T("Handheld")),
                new ComboItem(3, Trl.T("Card Loader")),
                new ComboItem(6, Trl.T("Kitchen Monitor")),
                new ComboItem(2, Trl.T("Vending Machine")),
                new ComboItem(12, Trl.T("Info Terminal")),
                new ComboItem(11, Trl.T("Virtual Till")),
                new ComboItem(13, Trl.T("Self Ordering")),
                new ComboItem(1, Trl.T("Cash Box") + " " + Trl.T("(OLD)")),
                new ComboItem(4, Trl.T("Handheld") + " " + Trl.T("(OLD)"))});

            var dataFactory = new MediaDistrDataFactoryDistr();
            var userControlFactory = new MediaDistrUserControlDistrFactory();
            _view.MediaDistrListUserControlView
                .Initialize(dbController, dataFactory, userControlFactory);
        }

        private void DbController_AfterSetupControls()
        {
            // If the repository item is not a GridComboBox, nothing is inserted. The entry at
            // index 0 carries DBNull as its value and -1 as its image index.
            if (_view.GrdItems.RepositoryItems["TILL_TYPE"] is GridComboBox comboBoxEdit)
            {
                comboBoxEdit.Items.Insert(0, new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.T("All"), DBNull.Value, -1));
            }
        }

        private void DbController_LoadExtraRecordData(DbDataRecord record)
        {
            UpdateStatus(record);
        }

        private void UpdateStatus(DbDataRecord record)
        {
            // Searches all nested child controls for a PictureEdit named peStatus; if none exists,
            // the status is not touched.
            var peStatus = ((Control)_view).Controls.Find("peStatus", true).OfType<DevExpress.XtraEditors.PictureEdit>().FirstOrDefault();

            if (peStatus == null)
                return;
            // True only when no media row of the group has is_valid equal to 0, so a group with no
            // rows also counts as valid. A null record queries id 0. For example, rows with
            // is_valid 1 and 1 give check_true, while 1 and 0 give check_false.
            bool IsGeneric = !Globals.SelectTable(string.Format(@"SELECT * FROM distribution_groups_media dgm 
            WHERE dgm.distribution_group_id = {0}", record?.ID ?? 0)).GetRecords()
                .Any(r => SafeConvert.ToInt32(r["is_valid"]) == 0);
            peStatus.EditValue = IsGeneric ? Resources.check_true : Resources.check_false;
            if (!peStatus.Visible)
                peStatus.Show();
        }

        /// <summary>
        /// Returns true when input is valid. The range is only checked when both controls exist and
        /// both hold a value. For example, min 10 and max 5 fails and focuses the min control,
        /// while an empty max passes.
        /// </summary>
        public bool CheckUserInput()
        {
            string msg = "";

            IDbControl failingControl = null;

            var controls = _view.DbControls;
            var minControl = controls.FirstOrDefault(x => x.DbFieldName == "SIZE_MIN");
            var maxControl = controls.FirstOrDefault(x => x.DbFieldName == "SIZE_MAX");


            if (minControl != null && maxControl != null
                && minControl.DbValue != DBNull.Value && maxControl.DbValue != DBNull.Value
                && SafeConvert.ToInt32(minControl.DbValue) > SafeConvert.ToInt32(maxControl.DbValue))
            {
                failingControl = minControl;
                msg = Trl.T("Min size cannot be greater the max size");
            }
            
            // Without a subscriber to OnNotifyEvent no message appears, but the method still
            // returns false.
            if (!string.IsNullOrEmpty(msg))
            {
                OnNotifyEvent?.Invoke(this, new NotifyMessage(Trl.T("Error"), msg,
                    MessageBoxButtons.OK, MessageBoxIcon.Error));
            }

            if (failingControl != null)
            {
                SetFocus(failingControl);
            }
            return (failingControl == null);
        }

        /// <summary>
        /// Walks from the control up through every parent, selecting each tab page on the way, so a
        /// control on nested tabs becomes visible before it receives focus.
        /// </summary>
        protected void SetFocus(IDbControl failingControl)
        {
            // Focus setzen auf fehlerhaftes Control
            if (failingControl?.Control != null)
            {
                // überprüfen, ob Parent selektiert ist
                var ctrl = failingControl.Control;
                while ((ctrl != null) && (ctrl.Parent != null))
                {
                    var parent = ctrl.Parent;
                    if (parent is DevExpress.XtraTab.XtraTabPage)
                        ((DevExpress.XtraTab.XtraTabPage)parent).Select();
                    if (parent is TabPage)
                        ((TabPage)parent).Select();
                    ctrl = parent;
                }

                // Control selektieren
                failingControl.Control.Focus();
            }
        }

        public void CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            var view = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            // A direct cast of a null sender yields null, which this check catches.
            if (view == null)
                return;

            // Works on the focused row, not the row given in the event args.
            var dr = view.GetDataRow(view.FocusedRowHandle);
            if (dr == null)
                return;

            // The field name is uppercased, so the match ignores the column name's case.
            var field = e.Column.FieldName.ToUpper();
            switch (field)
            {
                case "SHOP_ID":
                case "TILL_TYPE":
                    OnChangeSelection(view, dr, e);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the TILL_ID lookup query from the row's current shop and till type. "WHERE 1 =
        /// 1" lets each filter be added as an AND clause. A value that converts to 0 or less adds
        /// no filter. For example, shop 5 with till type "All" lists every till of shop 5, ordered
        /// by code.
        /// </summary>
        private void OnChangeSelection(DevExpress.XtraGrid.Views.Grid.GridView view, DataRow row, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            var col = _view.GrdItems.DbColumns["TILL_ID"];
            var sql = new System.Text.StringBuilder();
            sql.AppendLine("SELECT t.id, t.code, t.description ");
            sql.AppendLine("  FROM tills t ");
            sql.AppendLine(" WHERE 1 = 1 ");
            if (SafeConvert.ToInt32(row["SHOP_ID"]) > 0)
                sql.AppendLine($"   AND t.shop_id = {(int)row["SHOP_ID"]} ");
            if (SafeConvert.ToInt32(row["TILL_TYPE"]) > 0)
                sql.AppendLine($"   AND t.till_type = {(int)row["TILL_TYPE"]} ");
            sql.AppendLine(" ORDER BY t.code ");
            col.LookupSql = new string[] { sql.ToString() };

            // Reloads the combo values so the new query takes effect in the grid.
            _view.GrdItems.RefreshComboValues(col.DbFieldName);

            // Clears the till choice because the old till may not match the new filter, and shows
            // the "All" text that fits the null value.
            row["TILL_ID"] = DBNull.Value;
            row["TILL_ID_LOOKUP"] = Trl.T("All");
        }

    }
}
