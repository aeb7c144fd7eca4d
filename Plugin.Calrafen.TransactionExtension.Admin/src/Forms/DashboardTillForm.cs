/*
 * Shows every till in an editable grid with its shop, concept store, default profit center and
 * business channel, and saves an edited row straight to the tills table. Permission rules read
 * after the controls are set up decide whether the grid is visible and whether its three editable
 * columns accept changes. A finished row edit goes through ValidateRow and then RowUpdated, which
 * compares the row with the stored till, asks for confirmation, updates the till, writes an audit
 * entry and can open a dialog for retroactive changes. The two permission flags and the cached
 * concept store and profit center lists are set during setup and read during edits, so
 * ApplyPermissions must run before anything that reads them.
 */
namespace Plugin.Calrafen.TransactionExtension.Admin.Forms
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using Plugin.Calrafen.TransactionExtension.Admin.DataClasses;
    using Plugin.Calrafen.TransactionExtension.Admin.Enums;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using QUAVORIX.Admin;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.DbHelper;
    using QUAVORIX.SharedData.DbData;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;
    using Valnotia.Diagnostic;

    /// <summary>
    /// The grid's layout, data binding and event wiring come from InitializeComponent; the
    /// remaining methods react to dbController, toolbar and grid view events.
    /// </summary>
    public class DashboardTillForm : FormBase
    {
        /// <summary>
        /// Set to true only by ApplyPermissions, when the access rule is ReadOnly or FullAccess;
        /// while false, setup skips loading the lookup lists and styling the grid.
        /// </summary>
        private bool dashboardAccessPermissions = false;
        /// <summary>
        /// Set to true only when access is granted and the update rule is FullAccess.
        /// ApplyGridStyles reads it to lock the editable columns, and RowUpdated reads it to ignore
        /// edits.
        /// </summary>
        private bool dashboardUpdatePermissions = false;
        /// <summary>
        /// Pairs of concept store id and "code - description" text, filled by SelectConceptStores.
        /// Keys are id strings so that GetDashboardData can match them against the grid cell's
        /// ToString value.
        /// </summary>
        private List<KeyValuePair<string, string>> listConceptStores = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Pairs of profit center id and "code - description" text, filled by SelectProfitCenters
        /// and read in the same way as the concept store list.
        /// </summary>
        private List<KeyValuePair<string, string>> listProfitCenters = new List<KeyValuePair<string, string>>();

        public DashboardTillForm()
        {
            // Only builds the controls and wires the events; permissions and lookup lists are
            // loaded later, when dbController raises AfterSetupControls.
            this.InitializeComponent();
        }

        private void dbController_AfterSetupControls()
        {
            // Must run first, because it sets both permission flags that the calls below read.
            this.ApplyPermissions();

            // Combos and grid styles are set up only for users with access, because the grid is
            // hidden otherwise.
            if (this.dashboardAccessPermissions)
            {
                // Fills the description caches that GetDashboardData relies on; without this call
                // every new description would come back null.
                this.ApplyCombos();

                // Runs after ApplyPermissions so that dashboardUpdatePermissions already holds its
                // final value when the columns are locked.
                this.ApplyGridStyles();
            }
        }

        private void dbController_OnLoadExtraRecordData(DbDataRecord record)
        {
            // Only writes a trace line; the till itself is saved by UpdateTill from
            // vwDashboard_RowUpdated.
            Trace.Trc(nameof(dbController_OnLoadExtraRecordData), "form load");
        }

        private void dbController_OnSaveExtraRecordData(DbDataRecord record)
        {
            // Only writes a trace line; the update toolbar button is disabled in
            // InitializeComponent, so saving goes through the grid edit flow.
            Trace.Trc(nameof(dbController_OnSaveExtraRecordData), "form save");
        }

        /// <summary>
        /// Reads the two permission rules and sets the matching flags. If an exception occurs, it
        /// is traced and both flags stay false, so the combo lists are not loaded and RowUpdated
        /// ignores every edit.
        /// </summary>
        private void ApplyPermissions()
        {
            var methodName = "ApplyPermissions";
            try
            {
                // Get Access Permission rule
                var accessPermission = QUAVORIX.Admin.Admin.GetPermission("admin_permissions", "DashboardTillAccessPermissions");
                // Any permission other than ReadOnly or ReadAndWrite hides the grid and disables
                // search; the form still opens with an "access denied" title.
                if (accessPermission != Permissions.ReadOnly &&
                    accessPermission != Permissions.FullAccess)
                {
                    // Hiding the grid and turning off the clean and search buttons leaves the user
                    // without any way to load or edit tills.
                    this.grdDashboard.Visible = false;
                    this.EnableToolbarClean = false;
                    this.EnableToolbarSearch = false;
                    this.Text = this.Text + Trl.T(" - Access denied to current user");
                }
                else
                {
                    // An update rule is only looked up after access has been granted, so update
                    // permission never comes without access permission.
                    this.dashboardAccessPermissions = true;

                    // Get Update Permission rule
                    var updatePermission = QUAVORIX.Admin.Admin.GetPermission("admin_permissions", "DashboardTillUpdatePermissions");
                    // Edits are allowed only with ReadAndWrite; ReadOnly shows the data but
                    // RowUpdated returns at once.
                    if (updatePermission == Permissions.FullAccess)
                    {
                        this.dashboardUpdatePermissions = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
            }
        }

        /// <summary>
        /// Reloads both lookup caches; each one is cleared first, so calling this again replaces
        /// the entries instead of adding to them.
        /// </summary>
        private void ApplyCombos()
        {
            this.SelectConceptStores();

            this.SelectProfitCenters();
        }

        /// <summary>
        /// Columns are looked up by field name on the main view. If an exception is thrown, it is
        /// traced and the columns after the failing line keep their default style and editability.
        /// </summary>
        private void ApplyGridStyles()
        {
            var methodName = "ApplyGridStyles";
            try
            {
                // Shop and till identify the row, so they stay read-only whatever the update
                // permission is.
                grdDashboard.MainView.Columns["SHOP_ID"].OptionsColumn.ReadOnly = true;
                grdDashboard.MainView.Columns["TILL"].OptionsColumn.ReadOnly = true;

                // Both identifying columns get the same fixed cell colours so that they look
                // different from the editable columns.
                grdDashboard.MainView.Columns["SHOP_ID"].AppearanceCell.BackColor = Color.FromArgb(255, 242, 204);
                grdDashboard.MainView.Columns["SHOP_ID"].AppearanceCell.ForeColor = Color.FromArgb(166, 166, 166);

                grdDashboard.MainView.Columns["TILL"].AppearanceCell.BackColor = Color.FromArgb(255, 242, 204);
                grdDashboard.MainView.Columns["TILL"].AppearanceCell.ForeColor = Color.FromArgb(166, 166, 166);

                // Fields for update disabled based on permission
                if (this.dashboardUpdatePermissions == false)
                {
                    // Without update permission, each editable column is made read-only and given
                    // the same grey background, so the locked cells are visible as such.
                    grdDashboard.MainView.Columns["CONCEPT_STORE_ID"].OptionsColumn.ReadOnly = true;
                    grdDashboard.MainView.Columns["CONCEPT_STORE_ID"].AppearanceCell.BackColor = Color.FromArgb(200, 200, 200);

                    grdDashboard.MainView.Columns["DEFAULT_PROFIT_CENTER_ID"].OptionsColumn.ReadOnly = true;
                    grdDashboard.MainView.Columns["DEFAULT_PROFIT_CENTER_ID"].AppearanceCell.BackColor = Color.FromArgb(200, 200, 200);

                    grdDashboard.MainView.Columns["BUSINESS_CHANNEL"].OptionsColumn.ReadOnly = true;
                    grdDashboard.MainView.Columns["BUSINESS_CHANNEL"].AppearanceCell.BackColor = Color.FromArgb(200, 200, 200);
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
            }
        }

        private bool DashboardTillForm_BeforeActionSearch()
        {
            // Reloads the whole grid on every search and then returns true.
            this.RefreshGrid();
            return true;
        }

        /// <summary>
        /// Used by the search handler and by RowUpdated after a declined or failed save, so the
        /// grid is rebuilt from the database each time.
        /// </summary>
        private void RefreshGrid()
        {
            // Passing -1 loads every row instead of a single record.
            this.grdDashboard.DataSource = this.grdDashboard.SelectData(-1);
        }

        private void grdDashboard_CustomizeSearch(SqlParser sql)
        {
        }

        /// <summary>
        /// Each early return leaves the edited row as it is in the grid without writing anything.
        /// The guards run in this order: permission, sender type, row type, id, blank fields, no
        /// change, confirmation and update result.
        /// </summary>
        private void vwDashboard_RowUpdated(object sender, RowObjectEventArgs e)
        {
            var methodName = "vwDashboard_RowUpdated";
            try
            {
                // User privilege check
                if (this.dashboardUpdatePermissions == false)
                {
                    return;
                }

                // Event was not raised by a grid view
                if (!(sender is GridView gridView))
                {
                    return;
                }

                // If data source is not DataRowView
                if (!(e.Row is DataRowView record))
                {
                    return;
                }

                // Rows without an ID are skipped because the update and the audit log are both
                // keyed on the till id.
                if (record.Row["ID"] == DBNull.Value)
                {
                    return;
                }

                // A zero id is handled like a missing one, so the till is never updated or logged
                // under id 0.
                var tillId = SafeConvert.ToInt32(record.Row["ID"]);
                if (tillId == 0)
                {
                    return;
                }

                // Validate empty fields
                if (record.Row["ID"] == DBNull.Value ||
                    record.Row["CONCEPT_STORE_ID"] == DBNull.Value ||
                    record.Row["DEFAULT_PROFIT_CENTER_ID"] == DBNull.Value ||
                    record.Row["BUSINESS_CHANNEL"] == DBNull.Value)
                {
                    return;
                }

                // Load dashboard data, with old values and new ones
                DashBoardData dashboardData = this.GetDashboardData(tillId, record.Row);
                // When all three values equal the stored ones there is nothing to save, so the
                // flow stops before the confirmation.
                if (dashboardData.ConceptStoreIdOld == dashboardData.ConceptStoreId &&
                    dashboardData.ProfitCenterIdOld == dashboardData.ProfitCenterId &&
                    dashboardData.BusinessChannelIdOld == dashboardData.BusinessChannelId)
                {
                    return;
                }

                // Confirm update on tills table
                if (this.AskIfUserWantsToSaveChanges(dashboardData) == false)
                {
                    // Declining reloads the whole grid from the database, so the edited cell goes
                    // back to the stored value rather than keeping the unsaved edit.
                    this.RefreshGrid();
                    return;
                }

                // Zero rows changed covers both a failed update (the exception is traced and
                // reported inside UpdateTill) and an id that no longer exists; in either case the
                // grid is reloaded, nothing is logged and no retroactive dialog is offered.
                if (this.UpdateTill(dashboardData) == 0)
                {
                    this.RefreshGrid();
                    return;
                }

                // The audit entry is written only after the update has changed at least one row,
                // so the log never records a change that was not saved.
                this.InsertAdminLog(dashboardData);

                // The retroactive question is asked only after the till itself has been saved and
                // logged; answering No leaves past transactions untouched.
                if (this.AskIfRetroactiveTransactions(dashboardData))
                {
                    this.ShowPopup(dashboardData);
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
            }
        }

        private void vwDashboard_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// Old values come from the database through SelectTill and new values from the edited grid
        /// row; description fields stay empty strings when the row or the lookup has no value.
        /// </summary>
        private DashBoardData GetDashboardData(int tillId, DataRow dataRow)
        {
            var methodName = nameof(GetDashboardData);
            // SelectTill is called outside the try block because it catches its own errors; it
            // always returns an object whose old values are filled in and whose other fields
            // default to empty strings.
            DashBoardData dashboardData = this.SelectTill(tillId);

            try
            {
                // The shop description comes from the grid's lookup display column, because
                // SelectTill leaves ShopCodeDescription empty.
                if (dataRow["SHOP_ID_LOOKUP"] != DBNull.Value)
                {
                    dashboardData.ShopCodeDescription = dataRow["SHOP_ID_LOOKUP"].ToString();
                }

                // The TILL cell holds the "code - description" text built by the grid's TILL
                // subquery, so that text becomes the till name shown in the dialogs.
                if (dataRow["TILL"] != DBNull.Value)
                {
                    dashboardData.TillCodeDescription = dataRow["TILL"].ToString();
                }

                if (dataRow["CONCEPT_STORE_ID"] != DBNull.Value)
                {
                    dashboardData.ConceptStoreId = dataRow["CONCEPT_STORE_ID"].ToString();
                    // The description is looked up in the list cached by ApplyCombos; an id
                    // missing from that list gives null, which ShowPopup later compares against
                    // the old description.
                    dashboardData.ConceptStoreCodeDescription = this.listConceptStores.Where(d => d.Key == dashboardData.ConceptStoreId).Select(d => d.Value).FirstOrDefault();
                }

                if (dataRow["DEFAULT_PROFIT_CENTER_ID"] != DBNull.Value)
                {
                    dashboardData.ProfitCenterId = dataRow["DEFAULT_PROFIT_CENTER_ID"].ToString();
                    // Uses the same lookup rule as the concept store: an id that is not in the
                    // cached profit center list gives a null description.
                    dashboardData.ProfitCenterCodeDescription = this.listProfitCenters.Where(d => d.Key == dashboardData.ProfitCenterId).Select(d => d.Value).FirstOrDefault();
                }

                if (dataRow["BUSINESS_CHANNEL"] != DBNull.Value)
                {
                    dashboardData.BusinessChannelId = dataRow["BUSINESS_CHANNEL"].ToString();
                    // Builds "number - translated enum name", e.g. channel "2" gives "2 - "
                    // followed by the translation of the EnumBusinessChannel name for 2; an
                    // unknown number gives a null name.
                    dashboardData.BusinessChannelDescription = SafeConvert.ToInt32(dashboardData.BusinessChannelId) + " - " + Trl.T(Enum.GetName(typeof(EnumBusinessChannel), SafeConvert.ToInt32(dashboardData.BusinessChannelId)));
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
            }

            // Also returned after an exception, with whatever fields had been filled before the
            // failure.
            return dashboardData;
        }

        /// <summary>
        /// Any of the three editable fields left blank cancels the edit and restores the row's
        /// previous values before RowUpdated can see it.
        /// </summary>
        private void vwDashboard_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            // The cast expects the grid's rows to be DataRowView objects, the same type RowUpdated
            // checks for.
            var dataRowView = (DataRowView)e.Row;
            // A null value, DBNull (whose ToString is empty) and whitespace-only text such as "  "
            // all count as blank.
            if (dataRowView["CONCEPT_STORE_ID"] == null ||
                dataRowView["CONCEPT_STORE_ID"].ToString().Trim() == string.Empty)
            {
                dataRowView.CancelEdit();
            }

            if (dataRowView["DEFAULT_PROFIT_CENTER_ID"] == null ||
                dataRowView["DEFAULT_PROFIT_CENTER_ID"].ToString().Trim() == string.Empty)
            {
                dataRowView.CancelEdit();
            }

            if (dataRowView["BUSINESS_CHANNEL"] == null ||
                dataRowView["BUSINESS_CHANNEL"].ToString().Trim() == string.Empty)
            {
                dataRowView.CancelEdit();
            }
        }

        private bool AskIfUserWantsToSaveChanges(DashBoardData dashboardData)
        {
            // Only Yes counts as consent. The till text goes on its own line in single quotes, for
            // example a newline followed by '3 - Front'.
            return QUAVORIXMessageBox.Show(string.Format(Trl.T("Do you want to save till {0} ?"), "\n" + "'" + dashboardData.TillCodeDescription + "'"), Trl.T("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;
        }

        private bool AskIfRetroactiveTransactions(DashBoardData dashboardData)
        {
            // Only Yes opens the retroactive dialog; the quoted till text is followed by a line
            // break.
            return QUAVORIXMessageBox.Show(string.Format(Trl.T("Do the changes to till {0} have a retroactive effect on transactions?"), "'" + dashboardData.TillCodeDescription + "'\n"), Trl.T("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;
        }

        private void ShowPopup(DashBoardData dashboardData)
        {
            // Fills the dialog's labels with the new values and, for each of the three fields,
            // shows the old description only when it differs from the new one. The dialog is shown
            // modally and disposed once it closes.
            RetroactiveTransactionsForm retroactiveTransactionsForm = new RetroactiveTransactionsForm();
            // Marks the dialog's entity as a till, matching the "Till" caption set below.
            retroactiveTransactionsForm.dashboardEntity = EnumDashboardEntity.Till;
            // The start date defaults to now, so the retroactive range begins at the moment the
            // dialog opens unless the user changes it.
            retroactiveTransactionsForm.edDateFrom.EditValue = DateTime.Now;
            // ShopId comes from SelectTill, so it is an empty string if the till row was not
            // found.
            retroactiveTransactionsForm.lblShopId.Text = dashboardData.ShopId.ToString();
            retroactiveTransactionsForm.lblShopCodeDescription.Text = dashboardData.ShopCodeDescription;
            retroactiveTransactionsForm.lblTillOrHallText.Text = "Till";
            retroactiveTransactionsForm.lblTillOrHallId.Text = dashboardData.TillId;
            retroactiveTransactionsForm.lblTillOrHallCodeDescription.Text = dashboardData.TillCodeDescription;
            retroactiveTransactionsForm.lblConceptStoreId.Text = dashboardData.ConceptStoreId.ToString();
            // This text can be null when the new id was not in the cached list, and in that case
            // it counts as different from any stored old description.
            retroactiveTransactionsForm.lblConceptStoreCodeDescription.Text = dashboardData.ConceptStoreCodeDescription;
            // The old description is shown only when it differs; an empty old value means the till
            // had none, so a prompt text is shown in its place.
            if (dashboardData.ConceptStoreCodeDescriptionOld != dashboardData.ConceptStoreCodeDescription)
            {
                retroactiveTransactionsForm.lblConceptStoreCodeDescriptionOld.Text = dashboardData.ConceptStoreCodeDescriptionOld;
                retroactiveTransactionsForm.lblConceptStoreCodeDescriptionOld.Visible = true;
                if (string.IsNullOrEmpty(retroactiveTransactionsForm.lblConceptStoreCodeDescriptionOld.Text))
                {
                    retroactiveTransactionsForm.lblConceptStoreCodeDescriptionOld.Text = Trl.T("(select a value)");
                }
            }
            else
            {
                retroactiveTransactionsForm.lblConceptStoreCodeDescriptionOld.Text = string.Empty;
                retroactiveTransactionsForm.lblConceptStoreCodeDescriptionOld.Visible = false;
            }

            retroactiveTransactionsForm.lblProfitCenterId.Text = dashboardData.ProfitCenterId.ToString();
            retroactiveTransactionsForm.lblProfitCenterCodeDescription.Text = dashboardData.ProfitCenterCodeDescription;
            // Applies the same old-versus-new rule to the profit center as to the concept store
            // above.
            if (dashboardData.ProfitCenterCodeDescriptionOld != dashboardData.ProfitCenterCodeDescription)
            {
                retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Text = dashboardData.ProfitCenterCodeDescriptionOld;
                retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Visible = true;
                if (string.IsNullOrEmpty(retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Text))
                {
                    retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Text = Trl.T("(select a value)");
                }
            }
            else
            {
                retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Text = string.Empty;
                retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Visible = false;
            }

            // The channel id label shows the raw number, and the description shows the "number -
            // translated name" text built in GetDashboardData.
            retroactiveTransactionsForm.lblBusinessChannelId.Text = dashboardData.BusinessChannelId.ToString();
            retroactiveTransactionsForm.lblBusinessChannelDescription.Text = dashboardData.BusinessChannelDescription;
            // Descriptions are compared rather than ids. Both old and new are built with the same
            // expression, so an unchanged channel number gives equal text and the old label stays
            // hidden.
            if (dashboardData.BusinessChannelDescriptionOld != dashboardData.BusinessChannelDescription)
            {
                retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Text = dashboardData.BusinessChannelDescriptionOld;
                retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Visible = true;
                if (string.IsNullOrEmpty(retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Text))
                {
                    retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Text = Trl.T("(select a value)");
                }
            }
            else
            {
                retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Text = string.Empty;
                retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Visible = false;
            }

            // SetupForm runs after every label and the entity type are filled in, because the
            // dialog is built from these values.
            retroactiveTransactionsForm.SetupForm();
            retroactiveTransactionsForm.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed
            // explicitly here after the dialog returns.
            retroactiveTransactionsForm.Dispose();
        }

        /// <summary>
        /// If the query fails, the exception is traced and the list stays empty or partly filled;
        /// lookups of ids that are missing from it then give null descriptions.
        /// </summary>
        private void SelectConceptStores()
        {
            var methodName = "SelectConceptStores";
            try
            {
                // Clearing first lets a second call reload the list instead of adding duplicate
                // entries.
                if (this.listConceptStores.Count > 0)
                {
                    this.listConceptStores.Clear();
                }

                // The code is cast to varchar(8) so the text matches the grid's lookup column,
                // e.g. code 12, description "Main" gives "12 - Main".
                string sql = @"SELECT id, CASE WHEN id IS NULL THEN NULL ELSE CONCAT(cast(code as varchar(8)), CONCAT(' - ', description)) END CodeDescription FROM concept_stores ORDER BY code";

                // Returns one row per concept store, ordered by code; each row supplies the cache
                // key from id and the display text from CodeDescription.
                DataTable dtRecords = Globals.SelectDataTable(sql);

                foreach (DataRow dataRow in dtRecords.Rows)
                {
                    // Each id is stored as its ToString text so that it matches the grid cell
                    // value converted in GetDashboardData.
                    this.listConceptStores.Add(new KeyValuePair<string, string>(dataRow["id"].ToString(), dataRow["CodeDescription"].ToString()));
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
            }
        }

        /// <summary>
        /// Same reload pattern as SelectConceptStores, reading profit_centers with the same "code -
        /// description" text format.
        /// </summary>
        private void SelectProfitCenters()
        {
            var methodName = "SelectProfitCenters";
            try
            {
                if (this.listProfitCenters.Count > 0)
                {
                    this.listProfitCenters.Clear();
                }

                // Uses the same text format as the grid's profit center column, so looked-up
                // descriptions match what the grid displays.
                string sql = @"SELECT id, CASE WHEN id IS NULL THEN NULL ELSE CONCAT(cast(code as varchar(8)), CONCAT(' - ', description)) END CodeDescription FROM profit_centers ORDER BY code";

                DataTable dtRecords = Globals.SelectDataTable(sql);

                foreach (DataRow dataRow in dtRecords.Rows)
                {
                    this.listProfitCenters.Add(new KeyValuePair<string, string>(dataRow["id"].ToString(), dataRow["CodeDescription"].ToString()));
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
            }
        }

        /// <summary>
        /// Every field starts as an empty string rather than null, so the old and new comparisons
        /// and the labels never meet null for values the query does not fill; a missing till or a
        /// failed query returns this all-empty object.
        /// </summary>
        private DashBoardData SelectTill(int tillId)
        {
            var methodName = "SelectTill";

            DashBoardData dashboardData = new DashBoardData()
            {
                ShopId = string.Empty,
                ShopCodeDescription = string.Empty,
                TillId = string.Empty,
                TillCode = string.Empty,
                TillDescription = string.Empty,
                TillCodeDescription = string.Empty,
                RestaurantHallId = string.Empty,
                RestaurantHallCode = string.Empty,
                RestaurantHallDescription = string.Empty,
                RestaurantHallCodeDescription = string.Empty,
                ConceptStoreId = string.Empty,
                ConceptStoreCodeDescription = string.Empty,
                ConceptStoreIdOld = string.Empty,
                ConceptStoreCodeDescriptionOld = string.Empty,
                ProfitCenterId = string.Empty,
                ProfitCenterCodeDescription = string.Empty,
                ProfitCenterIdOld = string.Empty,
                ProfitCenterCodeDescriptionOld = string.Empty,
                BusinessChannelId = string.Empty,
                BusinessChannelDescription = string.Empty,
                BusinessChannelIdOld = string.Empty,
                BusinessChannelDescriptionOld = string.Empty,
            };

            try
            {
                // The LEFT JOINs keep the till row even when its concept store or profit center is
                // not set; the matching description then comes back NULL.
                var sql = "SELECT tills.shop_id, tills.id, tills.code, tills.description, tills.concept_store_id, ";
                sql += "CASE WHEN tills.concept_store_id IS NULL THEN NULL ELSE CONCAT(cs.CODE, CONCAT(' - ' , cs.DESCRIPTION)) END ConceptStoreCodeDescription, ";
                sql += "tills.default_profit_center_id, tills.business_channel, ";
                sql += "CASE WHEN tills.default_profit_center_id IS NULL THEN NULL ELSE CONCAT(pc.CODE, CONCAT(' - ' , pc.DESCRIPTION)) END ProfitCenterCodeDescription ";
                sql += "FROM tills ";
                sql += "LEFT JOIN CONCEPT_STORES cs ON tills.CONCEPT_STORE_ID = cs.ID ";
                sql += "LEFT JOIN PROFIT_CENTERS pc ON tills.DEFAULT_PROFIT_CENTER_ID = pc.ID ";
                // tillId is an int, so only a number can enter the query text.
                sql += $"WHERE tills.id = {tillId}";

                // Reads the single till row for the given id; any exception from this call or from
                // a later column read goes to the catch and leaves the remaining fields as empty
                // strings.
                var record = Globals.SelectRecord(sql);

                // Each column is copied only when it is not DBNull, so a NULL column keeps the
                // empty string set in the initializer.
                if (record["shop_id"] != DBNull.Value)
                {
                    dashboardData.ShopId = record["shop_id"].ToString();
                }

                if (record["id"] != DBNull.Value)
                {
                    dashboardData.TillId = record["id"].ToString();
                }

                if (record["code"] != DBNull.Value)
                {
                    dashboardData.TillCode = record["code"].ToString();
                }

                if (record["description"] != DBNull.Value)
                {
                    dashboardData.TillDescription = record["description"].ToString();
                }

                if (record["concept_store_id"] != DBNull.Value)
                {
                    // Database values go only into the *Old fields; GetDashboardData fills the
                    // new-value fields from the grid.
                    dashboardData.ConceptStoreIdOld = record["concept_store_id"].ToString();
                }

                if (record["ConceptStoreCodeDescription"] != DBNull.Value)
                {
                    dashboardData.ConceptStoreCodeDescriptionOld = record["ConceptStoreCodeDescription"].ToString();
                }

                if (record["default_profit_center_id"] != DBNull.Value)
                {
                    dashboardData.ProfitCenterIdOld = record["default_profit_center_id"].ToString();
                }

                if (record["ProfitCenterCodeDescription"] != DBNull.Value)
                {
                    dashboardData.ProfitCenterCodeDescriptionOld = record["ProfitCenterCodeDescription"].ToString();
                }

                if (record["business_channel"] != DBNull.Value)
                {
                    dashboardData.BusinessChannelIdOld = record["business_channel"].ToString();
                    // Built with the same expression GetDashboardData uses for the new channel, so
                    // ShowPopup compares like with like.
                    dashboardData.BusinessChannelDescriptionOld = SafeConvert.ToInt32(dashboardData.BusinessChannelIdOld) + " - " + Trl.T(Enum.GetName(typeof(EnumBusinessChannel), SafeConvert.ToInt32(dashboardData.BusinessChannelIdOld)));
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
            }

            return dashboardData;
        }

        /// <summary>
        /// Returns the count from ExecuteSql, or 0 when the till id does not parse or an exception
        /// is caught; RowUpdated treats 0 as "not saved".
        /// </summary>
        private int UpdateTill(DashBoardData dashboardData)
        {
            int rowsChanged = 0;
            string methodName = nameof(UpdateTill);
            try
            {
                // A till id that cannot be parsed means SelectTill did not find the till;
                // returning 0 stops the save and the log.
                if (!long.TryParse(dashboardData.TillId, out var tillId))
                {
                    return 0;
                }

                // Update tills table with new data
                var conceptStoreId = long.TryParse(dashboardData.ConceptStoreId, out var conceptStoreValue) ? conceptStoreValue.ToString() : "NULL";
                var profitCenterId = long.TryParse(dashboardData.ProfitCenterId, out var profitCenterValue) ? profitCenterValue.ToString() : "NULL";
                var businessChannelId = long.TryParse(dashboardData.BusinessChannelId, out var businessChannelValue) ? businessChannelValue.ToString() : "NULL";

                // For example, concept store 4, profit center 9, channel 2 and till 15 give
                // "UPDATE tills SET concept_store_id = 4, default_profit_center_id = 9,
                // business_channel = 2 WHERE id = 15".
                string strSql = "UPDATE tills SET concept_store_id = " + conceptStoreId + ", default_profit_center_id = " + profitCenterId + ", business_channel = " + businessChannelId + " WHERE id = " + tillId;

                rowsChanged = Globals.Server.ExecuteSql(Globals.DbAlias, strSql);
            }
            catch (Exception ex)
            {
                Trace.TrcException(methodName, ex);
                // The full exception text is shown to the user as well as traced; rowsChanged
                // stays 0, so RowUpdated reloads the grid.
                QUAVORIXMessageBox.Show(this, Trl.T(ex.ToString()), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return rowsChanged;
        }

        /// <summary>
        /// Writes one header row and then its detail rows. The next log id is fetched outside the
        /// try block, so a failure there propagates to RowUpdated's catch, which traces it and
        /// skips the retroactive question.
        /// </summary>
        private void InsertAdminLog(DashBoardData dashboardData)
        {
            var methodName = "InsertAdminLog";

            // Insert admin_modification_log with a full timestamp
            var logId = Globals.Server.SelectNextval(Globals.DbAlias, "admin_modification_log");
            // An operator id of 0 is stored as NULL instead of as an operator reference.
            var operatorId = Globals.Operator.ID == 0 ? "NULL" : Globals.Operator.ID.ToString();
            // DateTime.Now is read once, so every part comes from the same moment.
            var now = DateTime.Now;
            var year = now.Year.ToString();
            var month = now.Month.ToString();
            // Each part that has a single digit is padded with a leading zero, for example month
            // "3" becomes "03", so every part has two digits.
            if (month.Length < 2)
            {
                month = "0" + month;
            }

            var day = now.Day.ToString();
            if (day.Length < 2)
            {
                day = "0" + day;
            }

            var hour = now.Hour.ToString();
            if (hour.Length < 2)
            {
                hour = "0" + hour;
            }

            var minute = now.Minute.ToString();
            if (minute.Length < 2)
            {
                minute = "0" + minute;
            }

            var second = now.Second.ToString();
            if (second.Length < 2)
            {
                second = "0" + second;
            }

            // Builds a zero-padded "dd.mm.yyyy hh24:mi:ss" string to match the to_date format,
            // e.g. 5 March 2024 at 9:07:03 gives "05.03.2024 09:07:03".
            var strTimestamp = day + "." + month + "." + year + " " + hour + ":" + minute + ":" + second;
            var timestampUpdate = string.Format("to_date('{0}','dd.mm.yyyy hh24:mi:ss')", strTimestamp);

            try
            {
                // Operation 2 is the code written for this update, under table name "TILLS".
                var strSql = string.Format("insert into admin_modification_log (id, table_name, operation, operator_id, terminal_name, operation_timestamp) values ({0}, '{1}', {2}, {3}, '{4}', {5})", logId, "TILLS", 2, operatorId, Environment.MachineName, timestampUpdate);
                // The header row is inserted before the details because every detail row refers to
                // logId.
                Globals.Server.ExecuteSql(Globals.DbAlias, strSql);

                // Add admin_modification_log detail data
                var recordId = dashboardData.TillId.ToString();
                // The ID entry is always written with the same old and new value so the log row
                // names the till even when no other field is listed.
                InsertAdminLogDetail(logId, "ID", recordId, recordId);
                // Only fields whose old and new ids differ get a detail row.
                if (dashboardData.ConceptStoreIdOld != dashboardData.ConceptStoreId)
                {
                    // Detail rows store ids, not descriptions, with the old id first; for example,
                    // a concept store changed from 4 to 7 stores "4" and "7".
                    InsertAdminLogDetail(logId, "CONCEPT_STORE_ID", dashboardData.ConceptStoreIdOld, dashboardData.ConceptStoreId);
                }

                if (dashboardData.ProfitCenterIdOld != dashboardData.ProfitCenterId)
                {
                    InsertAdminLogDetail(logId, "DEFAULT_PROFIT_CENTER_ID", dashboardData.ProfitCenterIdOld, dashboardData.ProfitCenterId);
                }

                if (dashboardData.BusinessChannelIdOld != dashboardData.BusinessChannelId)
                {
                    InsertAdminLogDetail(logId, "BUSINESS_CHANNEL", dashboardData.BusinessChannelIdOld, dashboardData.BusinessChannelId);
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the user as well as traced, because the till update has
                // already been committed by this point.
                Trace.Trc(methodName, "Error inserting admin_modification_log " + ex.ToString());
                QUAVORIXMessageBox.Show(this, Trl.T(ex.ToString()), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each call runs its own insert and catches its own errors, so one failed detail row does
        /// not stop the rows after it.
        /// </summary>
        private void InsertAdminLogDetail(int logId, string field, string oldValue, string newValue)
        {
            var methodName = "InsertAdminLogDetail";
            try
            {
                // Add admin_modification_log detail data
                var strSql = string.Format("insert into admin_modification_fields (admin_modification_log_id, field_name, old_value, new_value) values ({0}, '{1}', '{2}', '{3}')", logId, field?.Replace("'", "''"), oldValue?.Replace("'", "''"), newValue?.Replace("'", "''"));
                Globals.Server.ExecuteSql(Globals.DbAlias, strSql);
            }
            catch (Exception ex)
            {
                Trace.Trc(methodName, "Error inserting admin_modification_fields " + ex.ToString());
                QUAVORIXMessageBox.Show(this, Trl.T(ex.ToString()), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only during an explicit dispose and only when it
            // exists, and then always calls the base class.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid over the TILLS table with five list columns, hides the navigator's edit
        /// buttons and wires the controller, search and view events. Because the toolbar's insert,
        /// delete, undo and update buttons are turned off, changes reach the database only through
        /// editing a grid row.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DashboardTillForm));
            this.grdDashboard = new DbGrid();
            this.vwDashboard = new GridView();
            ((ISupportInitialize)this.pnlControls).BeginInit();
            this.pnlControls.SuspendLayout();
            ((ISupportInitialize)this.grdDashboard).BeginInit();
            ((ISupportInitialize)this.vwDashboard).BeginInit();
            base.SuspendLayout();
            //
            // pnlControls
            //
            this.pnlControls.Controls.Add(this.grdDashboard);
            this.pnlControls.Location = new Point(0, 0);
            this.pnlControls.Margin = new Padding(4);
            this.pnlControls.Size = new Size(1218, 751);
            //
            // dbController
            //
            this.dbController.LoadExtraRecordData += this.dbController_OnLoadExtraRecordData;
            this.dbController.SaveExtraRecordData += this.dbController_OnSaveExtraRecordData;
            this.dbController.AfterSetupControls += this.dbController_AfterSetupControls;
            //
            // grdDashboard
            //
            this.grdDashboard.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdDashboard.CanMerge = true;
            this.grdDashboard.ChildGrids = new DbGrid[0];
            this.grdDashboard.DbColumns.AddRange(new GridColumnData[]
            {
                new GridColumnData(
                    "SHOP_ID",
                    "Shop",
                    new string[]
                    {
                        "SELECT shops.id, CONCAT(cast(shops.code as varchar(8)), CONCAT(' - ', shops.description)) FROM shops ",
                        "ORDER BY shops.code"
                    },
                    DbSearchMode.Like,
                    null,
                    "",
                    null,
                    false,
                    int.MaxValue,
                    ColumnModes.Normal,
                    null,
                    Color.Red,
                    GridColumnFieldTypes.List,
                    false,
                    DbSortMode.Default),
                new GridColumnData(
                    "TILL",
                    "Till",
                    null,
                    DbSearchMode.Like,
                    null,
                    "",
                    null,
                    false,
                    int.MaxValue,
                    ColumnModes.Normal,
                    new string[]
                    {
                        "(SELECT MAX(till) ",
                        "FROM (SELECT tt.id, CONCAT(cast(tt.code as varchar(8)), CONCAT(' - ', tt.description)) as till FROM tills tt) t WHERE t.id = TILLS.id  ",
                        "GROUP BY t.id) till"
                    },
                    Color.Red,
                    GridColumnFieldTypes.List,
                    false,
                    DbSortMode.Default),
                new GridColumnData(
                    "CONCEPT_STORE_ID",
                    "Concept Store",
                    new string[]
                    {
                        "SELECT concept_stores.id, CASE WHEN concept_stores.id IS NULL THEN NULL ELSE CONCAT(cast(concept_stores.code as varchar(8)), CONCAT(' - ', concept_stores.description)) END FROM concept_stores ",
                        "ORDER BY concept_stores.code",
                    },
                    DbSearchMode.Like,
                    null,
                    "(select a value)",
                    null,
                    false,
                    int.MaxValue,
                    ColumnModes.Normal,
                    null,
                    Color.Red,
                    GridColumnFieldTypes.List,
                    false,
                    DbSortMode.Default),
                new GridColumnData(
                    "DEFAULT_PROFIT_CENTER_ID",
                    "Profit Center",
                    new string[]
                    {
                        "SELECT profit_centers.id, CASE WHEN profit_centers.id IS NULL THEN NULL ELSE CONCAT(cast(profit_centers.code as varchar(8)), CONCAT(' - ', profit_centers.description)) END FROM profit_centers ",
                        "ORDER BY profit_centers.code",
                    },
                    DbSearchMode.Like,
                    null,
                    "(select a value)",
                    null,
                    false,
                    int.MaxValue,
                    ColumnModes.Normal,
                    null,
                    Color.Red,
                    GridColumnFieldTypes.List,
                    false,
                    DbSortMode.Default),
                new GridColumnData(
                    "BUSINESS_CHANNEL",
                    "Business Channel",
                    new string[]
                    {
                        "SELECT business_channels.id, business_channels.description FROM (SELECT 1 as id, 'In Store' as description FROM tills tt UNION SELECT 2 as id, 'TakeAway' as description FROM tills tt UNION SELECT 3 as id, 'Delivery' as description FROM tills tt) business_channels ",
                        "ORDER BY business_channels.id"
                    },
                    DbSearchMode.Like,
                    null,
                    "(select a value)",
                    null,
                    false,
                    int.MaxValue,
                    ColumnModes.Normal,
                    null,
                    Color.Red,
                    GridColumnFieldTypes.List,
                    false,
                    DbSortMode.Default)
            });
            this.grdDashboard.DbController = this.dbController;
            this.grdDashboard.DbTableName = "TILLS";
            //
            // grdDashboard.EmbeddedNavigator
            //
            this.grdDashboard.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdDashboard.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[]
            {
                new NavigatorCustomButton(
                    -1,
                    12,
                    true,
                    true,
                    "Export grid data",
                    "export")
            });
            this.grdDashboard.EmbeddedNavigator.Margin = new Padding(4);
            this.grdDashboard.Location = new Point(10, 10);
            this.grdDashboard.MainView = this.vwDashboard;
            this.grdDashboard.Margin = new Padding(4);
            this.grdDashboard.Name = "grdDashboard";
            this.grdDashboard.OrderBy = "shops.code, tills.code";
            this.grdDashboard.Size = new Size(1195, 730);
            this.grdDashboard.TabIndex = 1;
            this.grdDashboard.UseEmbeddedNavigator = true;
            this.grdDashboard.ViewCollection.AddRange(new BaseView[]
            {
                this.vwDashboard
            });
            this.grdDashboard.CustomizeSearch += this.grdDashboard_CustomizeSearch;
            //
            // vwDashboard
            //
            this.vwDashboard.Appearance.SelectedRow.BackColor = Color.FromArgb(10, 120, 18);
            this.vwDashboard.Appearance.SelectedRow.Font = new Font("Tahoma", 8F);
            this.vwDashboard.Appearance.SelectedRow.ForeColor = Color.White;
            this.vwDashboard.Appearance.SelectedRow.Options.UseBackColor = true;
            this.vwDashboard.Appearance.SelectedRow.Options.UseFont = true;
            this.vwDashboard.Appearance.SelectedRow.Options.UseForeColor = true;
            this.vwDashboard.DetailHeight = 437;
            this.vwDashboard.GridControl = this.grdDashboard;
            this.vwDashboard.Name = "vwDashboard";
            this.vwDashboard.OptionsDetail.EnableMasterViewMode = false;
            this.vwDashboard.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.vwDashboard.OptionsView.ShowGroupPanel = false;
            this.vwDashboard.RowUpdated += this.vwDashboard_RowUpdated;
            this.vwDashboard.ValidateRow += this.vwDashboard_ValidateRow;
            //
            // DashboardTillForm
            //
            base.AutoScaleDimensions = new SizeF(120F, 120F);
            base.ClientSize = new Size(1218, 751);
            base.EnableToolbarDelete = false;
            base.EnableToolbarInsert = false;
            base.EnableToolbarUndo = false;
            base.EnableToolbarUpdate = false;
            base.HideSearchGrid = true;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Margin = new Padding(4);
            base.MenuText = "Dashboard Tills";
            this.MinimumSize = new Size(1120, 738);
            base.Name = "DashboardTillForm";
            base.RibbonBigButton = true;
            base.RibbonPageGroupName = "Shops";
            base.RibbonPageName = "Shops";
            this.Text = "Dashboard Tills";
            base.BeforeActionSearch += this.DashboardTillForm_BeforeActionSearch;
            ((ISupportInitialize)this.pnlControls).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((ISupportInitialize)this.grdDashboard).EndInit();
            ((ISupportInitialize)this.vwDashboard).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// DbGrid bound to the TILLS table and driven by dbController. It is reloaded through
        /// SelectData in RefreshGrid and styled by column name in ApplyGridStyles.
        /// </summary>
        protected DbGrid grdDashboard;
        /// <summary>
        /// The grid's main view; its ValidateRow and RowUpdated events start the whole save flow.
        /// </summary>
        protected GridView vwDashboard;
        /// <summary>
        /// Checked only in Dispose; it is disposed there when it is not null.
        /// </summary>
        private IContainer components;
    }
}
