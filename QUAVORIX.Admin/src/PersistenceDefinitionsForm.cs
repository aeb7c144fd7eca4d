/*
 * Edits persistence records, with a header of code and description plus two child grids linked by
 * PERSISTENCE_ID: the tills that use the persistence and its CouchDb settings. After the
 * controller sets up controls, per-shop till combos are built and the owner-till combo is switched
 * to a query that joins shops. CouchDb rows are validated by writing column errors onto their
 * DataRow, and the save check then refuses to save while any row still carries an error. In the
 * CouchDb grid, editing is allowed only on the first row once a row exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;

namespace QUAVORIX.Admin
{
    public partial class PersistenceDefinitionsForm : FormBase
    {
        /// <summary>
        /// Keyed by shop id, each entry a till combo whose fill SQL is restricted to that shop;
        /// rebuilt by SetRepositoryItemsForTills.
        /// </summary>
        private Dictionary<int, GridSearchComboBox> _cacheRepositories;

        public PersistenceDefinitionsForm()
        {
            InitializeComponent();
        }

        #region Global Members

        /// <summary>
        /// Event for setup data when all data is ready.
        /// </summary>  
        void dbController_AfterSetupControls()
        {
            SetRepositoryItemsForTills();

            // Set Owner Till combobox values
            var sqlStatement = "SELECT t9.id, t9.code, t9.description, s9.code AS shop_code2, s9.description AS shop_descr2 FROM tills t9 INNER JOIN shops s9 ON t9.shop_id = s9.id ORDER BY t9.code";
            var ownerTillRepository = grdCouchDb.RepositoryItems["OWNER_TILL_ID"] as GridSearchComboBox;
            if (ownerTillRepository != null)
            {
                var newSearchColumnNames = new List<string>(ownerTillRepository.SearchColumnNames);
                // The check stops the shop columns from being added twice when setup runs again;
                // it compares translated text, so it matches only under the same language.
                // Inserting at Count appends.
                if (!newSearchColumnNames.Contains(Trl.T("Shop code")))
                {
                    newSearchColumnNames.Insert(newSearchColumnNames.Count, Trl.T("Shop code"));
                    newSearchColumnNames.Insert(newSearchColumnNames.Count, Trl.T("Shop description"));
                    ownerTillRepository.SearchColumnNames = newSearchColumnNames.ToArray();
                }
                // Replacing the SQL, clearing and reinitializing the popup makes the combo use the
                // joined query, which supplies the two shop columns named above.
                ownerTillRepository.ComboFillSql = new SqlParser(sqlStatement);
                ownerTillRepository.Clear();
                ownerTillRepository.PopupControl.Initialize(ownerTillRepository.ComboFillSql, true,0);
            }
        }

        private void SetRepositoryItemsForTills()
        {
            // A fresh dictionary on each call keeps Add from hitting keys left over from a
            // previous setup.
            _cacheRepositories = new Dictionary<int, GridSearchComboBox>();

            // Get shops with tills
            var shops = Globals.SelectTable("SELECT t.shop_id FROM tills t WHERE t.enabled = 1 GROUP BY t.shop_id ORDER BY t.shop_id");
            if (shops != null)
            {
                var sql = "SELECT t.id, t.code, t.description FROM tills t ORDER BY t.code";

                foreach (DbDataRecord rec in shops)
                {
                    var shopId = Convert.ToInt32(rec["shop_id"]);

                    var sqlParser = new SqlParser(sql);
                    // For shop 3 this appends "AND shop_id = 3 " to the till query.
                    sqlParser.Conditions += $"AND shop_id = {shopId} ";

                    var tillRepository = new GridSearchComboBox(grdTills, vwTills.Name)
                    {
                        Name = $"TILL_ID",
                        ComboFillSql = sqlParser
                    };

                    _cacheRepositories.Add(shopId, tillRepository);
                }
            }
        }

        private bool dbController_BeforeInsert()
        {
            // Walks from the first selected record to its child table for the tills grid; a null
            // at any step allows the insert unchanged.
            var records = dbController.SelectedRecords?.GetRecords()?.FirstOrDefault()?.GetTable(grdTills.DbTableName)?.GetRecords();
            if (records == null)
                return true;

            // Check if the record exists
            if (records.Any(r => r.ID > 0))
            {
                grdTills.Clear();
            }

            return true;
        }

        private void vwCouchDb_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            var view = sender as GridView;

            // The focused row is checked, not e.RowHandle, and e.Valid is never set, so errors are
            // only recorded here and take effect at save time.
            var dv = view?.GetRow(view.FocusedRowHandle) as DataRowView;
            if (dv == null)
                return;

            // Reset all errors
            for (var x = 0; x < view.Columns.Count; x++)
                dv.Row.SetColumnError(x, "");

            // Check Ip address
            if (dv.Row["SERVICE_IP"] == DBNull.Value)
            {
                dv.Row.SetColumnError("SERVICE_IP", Trl.T("Ip address is mandatory"));
            }
            else
            {
                // The address needs four dot-separated parts that each parse as an int:
                // "192.168.1" fails on the count, and "1.2.3.x" fails on the parse.
                var ipSections = SafeConvert.ToString(dv.Row["SERVICE_IP"]).Split('.');

                if (ipSections.Length != 4)
                {
                    dv.Row.SetColumnError("SERVICE_IP", Trl.T("Ip Address is not a valid IP."));
                }

                if (ipSections.Any(ipSection => !int.TryParse(ipSection, out var sectionValue)))
                {
                    dv.Row.SetColumnError("SERVICE_IP", Trl.T("Ip Address is not a valid IP."));
                }
            }

            // Check Port
            if (dv.Row["SERVICE_PORT"] == DBNull.Value)
            {
                dv.Row.SetColumnError("SERVICE_PORT", Trl.T("Port is mandatory"));
            }
            else if (SafeConvert.ToInt32(dv.Row["SERVICE_PORT"]) <= 0)
            {
                dv.Row.SetColumnError("SERVICE_PORT", Trl.T("Port is not a valid port value."));
            }

            if (dv.Row["PORT_HTTPD"] == DBNull.Value)
            {
                dv.Row.SetColumnError("PORT_HTTPD", Trl.T("Port HTTPD is mandatory"));
            }
            else if (SafeConvert.ToInt32(dv.Row["PORT_HTTPD"]) <= 0)
            {
                dv.Row.SetColumnError("PORT_HTTPD", Trl.T("Port HTTPD is not a valid port value."));
            }

            if (dv.Row["INSTANCE_NAME"] == DBNull.Value)
            {
                dv.Row.SetColumnError("INSTANCE_NAME", Trl.T("Instance Name is mandatory"));
            }
            else if (!Regex.Match(SafeConvert.ToString(dv.Row["INSTANCE_NAME"]), "^[a-zA-Z0-9]+$", RegexOptions.IgnoreCase).Success)
            {
                dv.Row.SetColumnError("INSTANCE_NAME", Trl.T("Instance Name can contain only letters and numbers."));
            }

            // Application path and owner till must be set together. A path of only spaces, such as
            // "   ", passes the empty tests; with an owner till it reaches the last branch, and
            // without one it hits the second.
            if (string.IsNullOrEmpty(SafeConvert.ToString(dv.Row["APPLICATION_PATH"])) && !(dv.Row["OWNER_TILL_ID"] is DBNull))
            {
                dv.Row.SetColumnError("APPLICATION_PATH", Trl.T("You must set an Application Path when an Owner Till is selected."));
            }
            else if (dv.Row["OWNER_TILL_ID"] is DBNull && !string.IsNullOrEmpty(SafeConvert.ToString(dv.Row["APPLICATION_PATH"])))
            {
                dv.Row.SetColumnError("OWNER_TILL_ID", Trl.T("There is Application Path but no Owner Till is selected."));
            }
            else if (!string.IsNullOrEmpty(SafeConvert.ToString(dv.Row["APPLICATION_PATH"])) && string.IsNullOrWhiteSpace(SafeConvert.ToString(dv.Row["APPLICATION_PATH"])))
            {
                dv.Row.SetColumnError("APPLICATION_PATH", Trl.T("Application Path is not a valid Path."));
            }
        }

        /// <summary>
        /// Event for show/hide editor.
        /// </summary>
        private void vwCouchDb_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Once a data row exists, editing is cancelled on any handle other than 0, which
            // includes the new-item row with its negative handle, so a second line cannot be
            // started.
            e.Cancel = (vwCouchDb.DataRowCount > 0) && vwCouchDb.FocusedRowHandle != 0;
        }

        /// <summary>
        /// Event for check user input
        /// </summary>
        private bool dbController_CheckUserInput()
        {
            // check data of tab CouchDb
            for (int i = 0; i < vwCouchDb.RowCount; i++)
            {
                // The first row with errors shows the message and returns false, which stops the
                // save.
                if (HasRowErrors(vwCouchDb, i))
                {
                    QUAVORIXMessageBox.Show(Trl.T("It is not possible to save when there are errors in the table."),
                                         Trl.T("Unable to save"),
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error);
                    return false;
                }
            }

            return true;
        }

        private bool HasRowErrors(GridView gridView, int rowHandle)
        {
            var row = gridView.GetRow(rowHandle);
            var dataRowView = row as System.Data.DataRowView;
            // Rows not backed by a DataRowView count as having no errors.
            return dataRowView?.Row != null && dataRowView.Row.HasErrors;
        }


        private void PersistenceDefinitionsForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, GridView vwSearch)
        {
            // The search grid is sorted by CODE, matching the ORDER BY of the controller's search
            // statement.
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Default);
        }

        #endregion

    }
}
