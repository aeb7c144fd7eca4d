/*
 * Shows a grid of restaurant halls, each tied to its shop through tills, where a user with the
 * right permission can change a hall's concept store, profit center and business channel. When the
 * controller has set up the controls, permissions are read first, and only with access are the two
 * lookup lists loaded and the column styles applied. The two permission flags are shared state
 * that the row-update handler reads later. A search reloads the grid, and CustomizeSearch adds
 * DISTINCT and the till and shop joins to the query. A committed row is compared with the stored
 * values, confirmed, written with an UPDATE, logged as an audit header with detail rows, and can
 * then open a retroactive-transactions dialog.
 */
using DevExpress.XtraGrid.Views.Base;
using Plugin.Calrafen.TransactionExtension.Admin.DataClasses;
using Plugin.Calrafen.TransactionExtension.Admin.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Valnotia.Diagnostic;

namespace Plugin.Calrafen.TransactionExtension.Admin.Forms
{
    /// <summary>
    /// InitializeComponent switches off the toolbar's insert, delete, undo and update actions and
    /// binds the grid to RESTAURANT_HALLS; hall changes are written by vwDashboard_RowUpdated in
    /// this class.
    /// </summary>
    public class DashboardRestaurantHallForm : FormBase
    {
        /// <summary>
        /// Starts false and is set only by ApplyPermissions once access is granted; it decides
        /// whether the lookup lists are loaded and the column styles applied.
        /// </summary>
        private bool dashboardAccessPermissions;
        /// <summary>
        /// Set only when access was granted first and the update permission also passes. While
        /// false, ApplyGridStyles locks the three selector columns and RowUpdated returns before
        /// anything is written.
        /// </summary>
        private bool dashboardUpdatePermissions;

        /// <summary>
        /// Pairs of concept store id (as text) and "code - description", in code order.
        /// GetDashboardData looks up the new description by comparing these keys with the grid
        /// cell's ToString().
        /// </summary>
        private List<KeyValuePair<string, string>> listConceptStores = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Same layout as listConceptStores, filled from profit_centers and used the same way for
        /// the profit center description.
        /// </summary>
        private List<KeyValuePair<string, string>> listProfitCenters = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// Designer container; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected QUAVORIX.Admin.Components.DbGrid grdDashboard;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwDashboard;

        public DashboardRestaurantHallForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Permissions must be read before styling, because ApplyGridStyles uses
        /// dashboardUpdatePermissions to decide which columns to lock. Without access, neither
        /// lookup list is loaded and no column styles are applied.
        /// </summary>
        private void dbController_AfterSetupControls()
        {
            ApplyPermissions();
            if (dashboardAccessPermissions)
            {
                ApplyCombos();
                ApplyGridStyles();
            }
        }

        private void dbController_OnLoadExtraRecordData(DbDataRecord record)
        {
            Trace.Trc("dbController_OnLoadExtraRecordData", "form load");
        }

        private void dbController_OnSaveExtraRecordData(DbDataRecord record)
        {
            Trace.Trc("dbController_OnSaveExtraRecordData", "form save");
        }

        /// <summary>
        /// Allowed and AuthorizedNotInPermissionTable both count as granted. The update permission
        /// is checked only after access passes, so a user with update but no access ends with both
        /// flags false. An exception is traced and leaves the flags as they were at that point.
        /// </summary>
        private void ApplyPermissions()
        {
            string trcProc = "ApplyPermissions";
            try
            {
                Permissions permAccess = QUAVORIX.Admin.Admin.GetPermission("admin_permissions", "DashboardRestaurantHallAccessPermissions");
                if (permAccess != Permissions.Allowed && permAccess != Permissions.AuthorizedNotInPermissionTable) // if user has no access
                {
                    // Hides the grid, turns off the clean and search toolbar actions and appends a
                    // translated note to the caption; the return leaves both flags false.
                    this.grdDashboard.Visible = false;
                    base.EnableToolbarClean = false;
                    base.EnableToolbarSearch = false;
                    this.Text += Trl.T(" - Access denied to current user");
                    return;
                }
                this.dashboardAccessPermissions = true;

                Permissions permUpdate = QUAVORIX.Admin.Admin.GetPermission("admin_permissions", "DashboardRestaurantHallUpdatePermissions");
                if (permUpdate == Permissions.Allowed || permUpdate == Permissions.AuthorizedNotInPermissionTable) // if user has access to update
                {
                    this.dashboardUpdatePermissions = true;
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(trcProc, ex);
            }
        }

        private void ApplyCombos()
        {
            // The two loads are independent; each clears and refills its own list.
            SelectConceptStores();
            SelectProfitCenters();
        }

        /// <summary>
        /// SHOP and RESTAURANT_HALL are always read-only display columns. The three selector
        /// columns are made read-only and recoloured only when the update flag is false. Columns
        /// are looked up by field name, so a missing name throws; the exception is traced and the
        /// remaining styling steps are skipped.
        /// </summary>
        private void ApplyGridStyles()
        {
            string trcProc = "ApplyGridStyles";
            try
            {
                this.vwDashboard.Columns["SHOP"].OptionsColumn.ReadOnly = true;
                this.vwDashboard.Columns["RESTAURANT_HALL"].OptionsColumn.ReadOnly = true;
                this.vwDashboard.Columns["SHOP"].AppearanceCell.BackColor = System.Drawing.Color.FromArgb(255, 242, 204);
                this.vwDashboard.Columns["SHOP"].AppearanceCell.ForeColor = System.Drawing.Color.FromArgb(166, 166, 166);
                this.vwDashboard.Columns["RESTAURANT_HALL"].AppearanceCell.BackColor = System.Drawing.Color.FromArgb(255, 242, 204);
                this.vwDashboard.Columns["RESTAURANT_HALL"].AppearanceCell.ForeColor = System.Drawing.Color.FromArgb(166, 166, 166);

                if (!this.dashboardUpdatePermissions)
                {
                    this.vwDashboard.Columns["CONCEPT_STORE_ID"].OptionsColumn.ReadOnly = true;
                    this.vwDashboard.Columns["CONCEPT_STORE_ID"].AppearanceCell.BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
                    this.vwDashboard.Columns["PROFIT_CENTER_ID"].OptionsColumn.ReadOnly = true;
                    this.vwDashboard.Columns["PROFIT_CENTER_ID"].AppearanceCell.BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
                    this.vwDashboard.Columns["BUSINESS_CHANNEL"].OptionsColumn.ReadOnly = true;
                    this.vwDashboard.Columns["BUSINESS_CHANNEL"].AppearanceCell.BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(trcProc, ex);
            }
        }

        /// <summary>
        /// Reloads the grid from the database when the search action runs and always returns true.
        /// </summary>
        private bool DashboardRestaurantHallForm_BeforeActionSearch()
        {
            RefreshGrid();
            return true;
        }
        /// <summary>
        /// Replaces the data source with a fresh query result, so any values left in the grid are
        /// discarded. RowUpdated uses this to show the stored values again after a declined or
        /// failed save.
        /// </summary>
        private void RefreshGrid()
        {
            this.grdDashboard.DataSource = this.grdDashboard.SelectData(-1);
        }

        /// <summary>
        /// A hall linked to several tills would appear once per till after the inner joins below.
        /// Putting DISTINCT before the hall id field merges those copies, because the SHOP and
        /// RESTAURANT_HALL columns are per-hall subqueries and stay the same on every copy. For
        /// example, hall 7 on tills 3 and 4 gives two joined rows and one row after DISTINCT. Only
        /// the first matching field is changed. The inner joins also leave out halls that are not
        /// linked through a till to a shop.
        /// </summary>
        private void grdDashboard_CustomizeSearch(SqlParser sql)
        {
            string trcProc = "grdDashboard_CustomizeSearch";
            try
            {
                for (int i = 0; i < sql.Fields.Count; i++)
                {
                    if (sql.Fields[i] == "RESTAURANT_HALLS.ID")
                    {
                        sql.Fields[i] = "DISTINCT RESTAURANT_HALLS.ID";
                        break;
                    }
                }
                sql.Tables += " INNER JOIN till_halls ON till_halls.hall_id = restaurant_halls.id  ";
                sql.Tables += " INNER JOIN tills ON till_halls.till_id = tills.id  ";
                sql.Tables += " INNER JOIN shops ON tills.shop_id = shops.id  ";
            }
            catch (Exception ex)
            {
                Trace.TrcException(trcProc, ex);
            }
        }

        private void vwDashboard_RowUpdated(object sender, RowObjectEventArgs e)
        {
            string trcProc = "vwDashboard_RowUpdated";
            try
            {
                // Without the update right nothing is written, even if the grid accepted the edit.
                if (!this.dashboardUpdatePermissions) { return; }
                if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView)) { return; };
                DataRowView dataRowView = e.Row as DataRowView;
                if (dataRowView == null) { return; };
                // A null id, or an id that converts to 0, means there is no hall row to update.
                if (dataRowView.Row["ID"] == DBNull.Value) { return; }
                int restaurantHallId = SafeConvert.ToInt32(dataRowView.Row["ID"]);
                if (restaurantHallId == 0) { return; }
                // The ID check repeats the one above. Any empty selector column stops here with no
                // prompt and no save; ValidateRow has already put the stored values back.
                if (dataRowView.Row["ID"] == DBNull.Value || dataRowView.Row["CONCEPT_STORE_ID"] == DBNull.Value || dataRowView.Row["PROFIT_CENTER_ID"] == DBNull.Value || dataRowView.Row["BUSINESS_CHANNEL"] == DBNull.Value) { return; }
                // Holds the stored values (the *Old fields) read from the database next to the
                // current values taken from the grid row.
                DashBoardData dashboardData = GetDashboardData(restaurantHallId, dataRowView.Row);
                // The three ids are compared as strings. For example, stored "5" and grid "5" on
                // all three fields means nothing changed, so there is no prompt and no write.
                if (dashboardData.ConceptStoreIdOld == dashboardData.ConceptStoreId && dashboardData.ProfitCenterIdOld == dashboardData.ProfitCenterId && dashboardData.BusinessChannelIdOld == dashboardData.BusinessChannelId) { return; }
                // Declining reloads the grid so the row shows the stored values again.
                if (!AskIfUserWantsToSaveChanges(dashboardData)) { RefreshGrid(); return; }
                // Zero rows affected covers two cases: a missing hall id, and an exception that
                // UpdateRestaurantHall traced and reported. Either way the grid is reloaded, no
                // audit entry is written and no retroactive prompt is shown.
                if (UpdateRestaurantHall(dashboardData) == 0) { RefreshGrid(); return; }
                // The audit entry is written only after the UPDATE reports at least one affected
                // row.
                InsertAdminLog(dashboardData);
                // This question is asked only after the change has already been saved and logged.
                if (AskIfRetroactiveTransactions(dashboardData))
                {
                    ShowPopup(dashboardData);
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(trcProc, ex);
            }
        }

        private void vwDashboard_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// Starts from SelectRestaurantHall, which fills the shop and till ids and the old values,
        /// then overwrites the current-side fields with the grid row's non-null cells. If an id is
        /// not in its lookup list, FirstOrDefault gives a null description. The business channel
        /// description is built from the enum: id "3" becomes "3 - " plus the translated name of
        /// enum value 3. This matches the format SelectRestaurantHall uses for the old description.
        /// </summary>
        private DashBoardData GetDashboardData(int restaurantHallId, DataRow dataRow)
        {
            string trcProc = "GetDashboardData";
            DashBoardData dashboardData = SelectRestaurantHall(restaurantHallId);
            try
            {
                if (dataRow["SHOP"] != DBNull.Value)
                {
                    dashboardData.ShopCodeDescription = dataRow["SHOP"].ToString();
                }
                if (dataRow["RESTAURANT_HALL"] != DBNull.Value)
                {
                    dashboardData.RestaurantHallCodeDescription = dataRow["RESTAURANT_HALL"].ToString();
                }
                if (dataRow["CONCEPT_STORE_ID"] != DBNull.Value)
                {
                    dashboardData.ConceptStoreId = dataRow["CONCEPT_STORE_ID"].ToString();
                    dashboardData.ConceptStoreCodeDescription = this.listConceptStores.Where(d => d.Key == dashboardData.ConceptStoreId).Select(d => d.Value).FirstOrDefault();
                }
                if (dataRow["PROFIT_CENTER_ID"] != DBNull.Value)
                {
                    dashboardData.ProfitCenterId = dataRow["PROFIT_CENTER_ID"].ToString();
                    dashboardData.ProfitCenterCodeDescription = this.listProfitCenters.Where(d => d.Key == dashboardData.ProfitCenterId).Select(d => d.Value).FirstOrDefault();
                }
                if (dataRow["BUSINESS_CHANNEL"] != DBNull.Value)
                {
                    dashboardData.BusinessChannelId = dataRow["BUSINESS_CHANNEL"].ToString();
                    dashboardData.BusinessChannelDescription = SafeConvert.ToInt32(dashboardData.BusinessChannelId) + " - " + Trl.T(Enum.GetName(typeof(EnumBusinessChannel), SafeConvert.ToInt32(dashboardData.BusinessChannelId)));
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(trcProc, ex);
            }
            return dashboardData;
        }

        /// <summary>
        /// A null or blank value in any selector column calls CancelEdit on the row view. That
        /// drops the whole pending edit, including other columns changed in the same edit. e.Valid
        /// is not changed, so the row is still committed, and RowUpdated then sees the reverted
        /// values.
        /// </summary>
        private void vwDashboard_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            DataRowView rowView = (DataRowView)e.Row;
            if (rowView["CONCEPT_STORE_ID"] == null || rowView["CONCEPT_STORE_ID"].ToString().Trim() == String.Empty)
            {
                rowView.CancelEdit();
            }
            if (rowView["PROFIT_CENTER_ID"] == null || rowView["PROFIT_CENTER_ID"].ToString().Trim() == String.Empty)
            {
                rowView.CancelEdit();
            }
            if (rowView["BUSINESS_CHANNEL"] == null || rowView["BUSINESS_CHANNEL"].ToString().Trim() == String.Empty)
            {
                rowView.CancelEdit();
            }
        }

        /// <summary>
        /// True only when the user answers Yes. The hall's "code - description" appears on a new
        /// line in quotes.
        /// </summary>
        private bool AskIfUserWantsToSaveChanges(DashBoardData dashboardData)
        {
            return QUAVORIXMessageBox.Show(string.Format(Trl.T("Do you want to save restaurant hall {0}?"), "\n'" + dashboardData.RestaurantHallCodeDescription + "'"), Trl.T("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;
        }

        /// <summary>
        /// Same dialog pattern as AskIfUserWantsToSaveChanges; a Yes leads RowUpdated to open
        /// ShowPopup.
        /// </summary>
        private bool AskIfRetroactiveTransactions(DashBoardData dashboardData)
        {
            return QUAVORIXMessageBox.Show(string.Format(Trl.T("Do the changes to restaurant hall {0} have a retroactive effect on transactions?"), "\n'" + dashboardData.RestaurantHallCodeDescription + "'"), Trl.T("Confirmation"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes;
        }

        /// <summary>
        /// Fills the retroactive-transactions dialog with the shop, the hall and the new values.
        /// For each of the three fields, an "old" label is shown only when the old description
        /// differs from the new one. Descriptions are compared here, not ids.
        /// </summary>
        private void ShowPopup(DashBoardData dashboardData)
        {
            RetroactiveTransactionsForm retroactiveTransactionsForm = new RetroactiveTransactionsForm();
            retroactiveTransactionsForm.dashboardEntity = EnumDashboardEntity.RestaurantHall;
            // The start date defaults to the current moment.
            retroactiveTransactionsForm.edDateFrom.EditValue = DateTime.Now;
            retroactiveTransactionsForm.lblShopId.Text = dashboardData.ShopId.ToString();
            retroactiveTransactionsForm.lblShopCodeDescription.Text = dashboardData.ShopCodeDescription;
            retroactiveTransactionsForm.lblTillOrHallText.Text = Trl.T("Restaurant Hall");
            retroactiveTransactionsForm.lblTillOrHallId.Text = dashboardData.RestaurantHallId;
            retroactiveTransactionsForm.lblTillOrHallCodeDescription.Text = dashboardData.RestaurantHallCodeDescription;
            retroactiveTransactionsForm.lblConceptStoreId.Text = dashboardData.ConceptStoreId.ToString();
            retroactiveTransactionsForm.lblConceptStoreCodeDescription.Text = dashboardData.ConceptStoreCodeDescription;

            // An old value that was never set is shown as the "(select a value)" placeholder, so
            // the user sees that the field used to be empty.
            if (dashboardData.ConceptStoreCodeDescriptionOld != dashboardData.ConceptStoreCodeDescription)
            {
                retroactiveTransactionsForm.lblConceptStoreCodeDescriptionOld.Text = dashboardData.ConceptStoreCodeDescriptionOld;
                retroactiveTransactionsForm.lblConceptStoreCodeDescriptionOld.Visible = true;
                if (String.IsNullOrEmpty(retroactiveTransactionsForm.lblConceptStoreCodeDescriptionOld.Text))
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
            if (dashboardData.ProfitCenterCodeDescriptionOld != dashboardData.ProfitCenterCodeDescription)
            {
                retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Text = dashboardData.ProfitCenterCodeDescriptionOld;
                retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Visible = true;
                if (String.IsNullOrEmpty(retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Text))
                {
                    retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Text = Trl.T("(select a value)");
                }
            }
            else
            {
                retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Text = string.Empty;
                retroactiveTransactionsForm.lblProfitCenterCodeDescriptionOld.Visible = false;
            }

            retroactiveTransactionsForm.lblBusinessChannelId.Text = dashboardData.BusinessChannelId.ToString();
            retroactiveTransactionsForm.lblBusinessChannelDescription.Text = dashboardData.BusinessChannelDescription;
            if (dashboardData.BusinessChannelDescriptionOld != dashboardData.BusinessChannelDescription)
            {
                retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Text = dashboardData.BusinessChannelDescriptionOld;
                retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Visible = true;
                if (String.IsNullOrEmpty(retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Text))
                {
                    retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Text = Trl.T("(select a value)");
                }
            }
            else
            {
                retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Text = string.Empty;
                retroactiveTransactionsForm.lblBusinessChannelDescriptionOld.Visible = false;
            }
            // SetupForm is called after every label is filled and before the modal ShowDialog. The
            // dialog is disposed once it closes.
            retroactiveTransactionsForm.SetupForm();
            retroactiveTransactionsForm.ShowDialog();
            retroactiveTransactionsForm.Dispose();
        }

        /// <summary>
        /// Clears the list before reloading, so calling this again does not add duplicates. An
        /// exception during the loop is traced and leaves only the rows added so far. The code is
        /// cast to varchar(8) before "code - description" is built.
        /// </summary>
        private void SelectConceptStores()
        {
            string trcProc = "SelectConceptStores";
            try
            {
                if (listConceptStores.Count > 0)
                {
                    listConceptStores.Clear();
                }
                DataTable dataTable = Globals.SelectDataTable("SELECT id, CASE WHEN id IS NULL THEN NULL ELSE CONCAT(cast(code as varchar(8)), CONCAT(' - ', description)) END CodeDescription FROM concept_stores ORDER BY code");
                foreach (DataRow row in dataTable.Rows)
                {
                    listConceptStores.Add(new KeyValuePair<string, string>(row["id"].ToString(), row["CodeDescription"].ToString()));
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(trcProc, ex);
            }
        }

        /// <summary>
        /// Same pattern as SelectConceptStores, filled from profit_centers.
        /// </summary>
        private void SelectProfitCenters()
        {
            string trcProc = "SelectProfitCenters";
            try
            {
                if (listProfitCenters.Count > 0)
                {
                    listProfitCenters.Clear();
                }
                DataTable dataTable = Globals.SelectDataTable("SELECT id, CASE WHEN id IS NULL THEN NULL ELSE CONCAT(cast(code as varchar(8)), CONCAT(' - ', description)) END CodeDescription FROM profit_centers ORDER BY code");
                foreach (DataRow row in dataTable.Rows)
                {
                    listProfitCenters.Add(new KeyValuePair<string, string>(row["id"].ToString(), row["CodeDescription"].ToString()));
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(trcProc, ex);
            }
        }

        /// <summary>
        /// Loads the hall's current stored assignment into the *Old fields. Every string starts as
        /// empty rather than null, so the comparisons in RowUpdated and InsertAdminLog treat a
        /// missing value as "".
        /// </summary>
        private DashBoardData SelectRestaurantHall(int restaurantHallId)
        {
            string trcProc = "SelectRestaurantHall";
            DashBoardData dashboardData = new DashBoardData() { ShopId = string.Empty, ShopCodeDescription = string.Empty, TillId = String.Empty, TillCode = String.Empty, TillDescription = String.Empty, TillCodeDescription = String.Empty, RestaurantHallId = string.Empty, RestaurantHallCode = string.Empty, RestaurantHallDescription = string.Empty, RestaurantHallCodeDescription = String.Empty, ConceptStoreId = string.Empty, ConceptStoreCodeDescription = string.Empty, ConceptStoreIdOld = string.Empty, ConceptStoreCodeDescriptionOld = string.Empty, ProfitCenterId = string.Empty, ProfitCenterCodeDescription = string.Empty, ProfitCenterIdOld = string.Empty, ProfitCenterCodeDescriptionOld = string.Empty, BusinessChannelId = string.Empty, BusinessChannelDescription = string.Empty, BusinessChannelIdOld = string.Empty, BusinessChannelDescriptionOld = string.Empty };
            try
            {
                // The inner joins need the hall to be linked through a till to a shop. Only one
                // record is read, so for a hall on several tills a single till id and shop id are
                // kept. The left joins keep halls with no concept store or profit center, and the
                // CASE then gives a null description that leaves the old field empty.
                DbDataRecord record = Globals.SelectRecord("SELECT ss.id AS shop_id, tt.id AS till_id, rh.id, rh.code, rh.description, rh.concept_store_id, CASE WHEN rh.concept_store_id IS NULL THEN NULL ELSE CONCAT(cs.CODE, CONCAT(' - ' , cs.DESCRIPTION)) END ConceptStoreCodeDescription, rh.profit_center_id, CASE WHEN rh.profit_center_id IS NULL THEN NULL ELSE CONCAT(pc.CODE, CONCAT(' - ' , pc.DESCRIPTION)) END ProfitCenterCodeDescription, rh.business_channel FROM restaurant_halls rh INNER JOIN till_halls th ON rh.id = th.hall_id INNER JOIN tills tt ON th.till_id = tt.id INNER JOIN shops ss ON tt.shop_id = ss.id LEFT JOIN CONCEPT_STORES cs ON rh.CONCEPT_STORE_ID = cs.ID LEFT JOIN PROFIT_CENTERS pc ON rh.PROFIT_CENTER_ID = pc.ID " + String.Format("WHERE rh.id = {0}", restaurantHallId));
                if (record["shop_id"] != DBNull.Value)
                {
                    dashboardData.ShopId = record["shop_id"].ToString();
                }
                if (record["till_id"] != DBNull.Value)
                {
                    dashboardData.TillId = record["till_id"].ToString();
                }
                if (record["id"] != DBNull.Value)
                {
                    dashboardData.RestaurantHallId = record["id"].ToString();
                }
                if (record["code"] != DBNull.Value)
                {
                    dashboardData.RestaurantHallCode = record["code"].ToString();
                }
                if (record["description"] != DBNull.Value)
                {
                    dashboardData.RestaurantHallDescription = record["description"].ToString();
                }
                if (record["concept_store_id"] != DBNull.Value)
                {
                    dashboardData.ConceptStoreIdOld = record["concept_store_id"].ToString();
                }
                if (record["ConceptStoreCodeDescription"] != DBNull.Value)
                {
                    dashboardData.ConceptStoreCodeDescriptionOld = record["ConceptStoreCodeDescription"].ToString();
                }
                if (record["profit_center_id"] != DBNull.Value)
                {
                    dashboardData.ProfitCenterIdOld = record["profit_center_id"].ToString();
                }
                if (record["ProfitCenterCodeDescription"] != DBNull.Value)
                {
                    dashboardData.ProfitCenterCodeDescriptionOld = record["ProfitCenterCodeDescription"].ToString();
                }
                if (record["business_channel"] != DBNull.Value)
                {
                    dashboardData.BusinessChannelIdOld = record["business_channel"].ToString();
                    // Uses the same "id - translated enum name" format as GetDashboardData, so
                    // ShowPopup compares old and new business channel descriptions in the same
                    // form.
                    dashboardData.BusinessChannelDescriptionOld = SafeConvert.ToInt32(dashboardData.BusinessChannelIdOld) + " - " + Trl.T(Enum.GetName(typeof(EnumBusinessChannel), SafeConvert.ToInt32(dashboardData.BusinessChannelIdOld)));
                }
            }
            catch (Exception ex)
            {
                Trace.TrcException(trcProc, ex);
            }
            return dashboardData;
        }

        /// <summary>
        /// Returns the number of affected rows. It returns 0 when the hall id is empty, or after an
        /// exception has been traced and shown to the user.
        /// </summary>
        private int UpdateRestaurantHall(DashBoardData dashboardData)
        {
            int rowsAffected = 0;
            string trcProc = "UpdateRestaurantHall";
            try
            {
                if (String.IsNullOrEmpty(dashboardData.RestaurantHallId)) { return 0; }
                // An empty id is written as SQL NULL. For example, concept store "12", profit
                // center "" and channel "1" on hall 7 give "SET concept_store_id = 12,
                // profit_center_id = NULL, business_channel = 1 WHERE id = 7".
                string conceptStoreaValue = String.IsNullOrEmpty(dashboardData.ConceptStoreId) ? "NULL" : dashboardData.ConceptStoreId;
                string profitCenterValue = String.IsNullOrEmpty(dashboardData.ProfitCenterId) ? "NULL" : dashboardData.ProfitCenterId;
                string businessChannelValue = String.IsNullOrEmpty(dashboardData.BusinessChannelId) ? "NULL" : dashboardData.BusinessChannelId;

                string sql = "UPDATE restaurant_halls SET concept_store_id = " + conceptStoreaValue + ", profit_center_id = " + profitCenterValue + ", business_channel = " + businessChannelValue + " WHERE id = " + dashboardData.RestaurantHallId;
                rowsAffected = Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }
            catch (Exception ex)
            {
                Trace.TrcException(trcProc, ex);
                QUAVORIXMessageBox.Show(this, Trl.T(ex.ToString()), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return rowsAffected;
        }

        private void InsertAdminLog(DashBoardData dashboardData)
        {
            string trcProc = "InsertAdminLog";
            // The next id is taken before the try, so a failure here is not caught in this method;
            // it reaches the catch in vwDashboard_RowUpdated instead.
            int adminModificationLogId = Globals.Server.SelectNextval(Globals.DbAlias, "admin_modification_log");
            // Operator id 0 is stored as NULL.
            string terminalOperatorId = Globals.Operator.ID == 0 ? "NULL" : Globals.Operator.ID.ToString();
            // Apostrophes are doubled because the machine name is placed inside a quoted SQL
            // literal.
            string terminalName = (System.Environment.MachineName ?? string.Empty).Replace("'", "''");
            // DateTime.Now is read once, so all date parts come from the same instant.
            DateTime now = DateTime.Now;
            string year = now.Year.ToString();
            string month = now.Month.ToString();
            // Each part is padded to two digits to match the 'dd.mm.yyyy hh24:mi:ss' mask in
            // to_date. For example, day 5 becomes "05" and hour 9 becomes "09".
            if (month.Length < 2)
            {
                month = "0" + month;
            }
            string day = now.Day.ToString();
            if (day.Length < 2)
            {
                day = "0" + day;
            }
            string hour = now.Hour.ToString();
            if (hour.Length < 2)
            {
                hour = "0" + hour;
            }
            string minute = now.Minute.ToString();
            if (minute.Length < 2)
            {
                minute = "0" + minute;
            }
            string second = now.Second.ToString();
            if (second.Length < 2)
            {
                second = "0" + second;
            }
            string date = day + "." + month + "." + year + " " + hour + ":" + minute + ":" + second;
            string adminModificationLogDate = String.Format("to_date('{0}','dd.mm.yyyy hh24:mi:ss')", date);
            try
            {
                string sql = String.Format("insert into admin_modification_log (id, table_name, operation, operator_id, terminal_name, operation_timestamp) values ({0}, 'RESTAURANT_HALLS', 2, {1}, '{2}', {3})", adminModificationLogId, terminalOperatorId, terminalName, adminModificationLogDate);
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);

                string id = dashboardData.RestaurantHallId.ToString();
                // The ID detail is always written with the same old and new value, so every log
                // header has at least one detail row.
                InsertAdminLogDetail(adminModificationLogId, "ID", id, id);

                // Only ids that changed get their own detail row, each holding the old and the new
                // value.
                if (dashboardData.ConceptStoreIdOld != dashboardData.ConceptStoreId)
                {
                    InsertAdminLogDetail(adminModificationLogId, "CONCEPT_STORE_ID", dashboardData.ConceptStoreIdOld, dashboardData.ConceptStoreId);
                }
                if (dashboardData.ProfitCenterIdOld != dashboardData.ProfitCenterId)
                {
                    InsertAdminLogDetail(adminModificationLogId, "PROFIT_CENTER_ID", dashboardData.ProfitCenterIdOld, dashboardData.ProfitCenterId);
                }
                if (dashboardData.BusinessChannelIdOld != dashboardData.BusinessChannelId)
                {
                    InsertAdminLogDetail(adminModificationLogId, "BUSINESS_CHANNEL", dashboardData.BusinessChannelIdOld, dashboardData.BusinessChannelId);
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the user as well as traced, because the restaurant hall
                // update has already been committed by this point.
                Trace.Trc(trcProc, "Error inserting admin_modification_log " + ex.ToString());
                QUAVORIXMessageBox.Show(this, Trl.T(ex.ToString()), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Null arguments become empty strings, and apostrophes are doubled before each value is
        /// quoted. Errors are caught here, so a failed detail row is reported and the caller still
        /// writes the detail rows that come after it.
        /// </summary>
        private void InsertAdminLogDetail(int logId, string field, string oldValue, string newValue)
        {
            string trcProc = "InsertAdminLogDetail";
            try
            {
                string sql = string.Format("insert into admin_modification_fields (admin_modification_log_id, field_name, old_value, new_value) values ({0}, '{1}', '{2}', '{3}')", logId, (field ?? string.Empty).Replace("'", "''"), (oldValue ?? string.Empty).Replace("'", "''"), (newValue ?? string.Empty).Replace("'", "''"));
                Globals.Server.ExecuteSql(Globals.DbAlias, sql);
            }
            catch (Exception ex)
            {
                Trace.Trc(trcProc, "Error inserting admin_modification_fields " + ex.ToString());
                QUAVORIXMessageBox.Show(this, Trl.T(ex.ToString()), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #region Windows component designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose; the base class is
            // always called.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashboardRestaurantHallForm));
            this.grdDashboard = new QUAVORIX.Admin.Components.DbGrid();
            this.vwDashboard = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDashboard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDashboard)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.grdDashboard);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(4);
            this.pnlControls.Size = new System.Drawing.Size(1218, 751);
            // 
            // dbController
            // 
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_OnLoadExtraRecordData);
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_OnSaveExtraRecordData);
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            // 
            // grdDashboard
            // 
            this.grdDashboard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDashboard.CanMerge = true;
            this.grdDashboard.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdDashboard.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
                new QUAVORIX.Admin.Components.GridColumnData("SHOP", "Shop", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                            "(SELECT MAX(shop) ",
                            "FROM (SELECT DISTINCT ss.id, CONCAT(cast(ss.code as varchar(8)), CONCAT(\' - \', ss.description)) as shop, th.hall_id  ",
                            "FROM shops ss INNER JOIN tills tt ON tt.shop_id = ss.id ",
                            "INNER JOIN till_halls th ON th.till_id = tt.id) t ",
                            "WHERE t.hall_id = RESTAURANT_HALLS.id ",
                            "GROUP BY t.hall_id) shop"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("RESTAURANT_HALL", "Hall", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                            "(SELECT MAX(restaurant_hall) ",
                            "FROM (SELECT rh.id, CONCAT(cast(rh.code as varchar(8)), CONCAT(\' - \', rh.description)) as restaurant_hall FROM restaurant_halls rh) t WHERE t.id = RESTAURANT_HALLS.id  ",
                            "GROUP BY t.id) restaurant_hall"}, System.Drawing.Color.Red, default(QUAVORIX.Admin.Components.GridColumnFieldTypes), false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("CONCEPT_STORE_ID", "Concept Store", new string[] {
                            "SELECT concept_stores.id, CASE WHEN concept_stores.id IS NULL THEN NULL ELSE CONCAT(cast(concept_stores.code as varchar(8)), CONCAT(\' - \', concept_stores.description)) END FROM concept_stores ",
                            "ORDER BY concept_stores.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "(select a value)", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, default(QUAVORIX.Admin.Components.GridColumnFieldTypes), false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("PROFIT_CENTER_ID", "Profit Center", new string[] {
                            "SELECT profit_centers.id, CASE WHEN profit_centers.id IS NULL THEN NULL ELSE CONCAT(cast(profit_centers.code as varchar(8)), CONCAT(\' - \', profit_centers.description)) END FROM profit_centers ",
                            "ORDER BY profit_centers.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "(select a value)", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, default(QUAVORIX.Admin.Components.GridColumnFieldTypes), false, QUAVORIX.Admin.Components.DbSortMode.Default),
                new QUAVORIX.Admin.Components.GridColumnData("BUSINESS_CHANNEL", "Business Channel", new string[] {
                            resources.GetString("grdDashboard.DbColumns"),
                            "ORDER BY business_channel.id"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, default(QUAVORIX.Admin.Components.GridColumnFieldTypes), false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdDashboard.DbController = this.dbController;
            this.grdDashboard.DbTableName = "RESTAURANT_HALLS";
            this.grdDashboard.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdDashboard.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdDashboard.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdDashboard.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.grdDashboard.Location = new System.Drawing.Point(10, 10);
            this.grdDashboard.MainView = this.vwDashboard;
            this.grdDashboard.Margin = new System.Windows.Forms.Padding(4);
            this.grdDashboard.Name = "grdDashboard";
            this.grdDashboard.OrderBy = "shop, RESTAURANT_HALL";
            this.grdDashboard.Size = new System.Drawing.Size(1195, 730);
            this.grdDashboard.TabIndex = 1;
            this.grdDashboard.UseEmbeddedNavigator = true;
            this.grdDashboard.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDashboard});
            this.grdDashboard.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.grdDashboard_CustomizeSearch);
            // 
            // vwDashboard
            // 
            this.vwDashboard.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(10, 120, 18);
            this.vwDashboard.Appearance.SelectedRow.Font = new System.Drawing.Font("Tahoma", 8F);
            this.vwDashboard.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.vwDashboard.Appearance.SelectedRow.Options.UseBackColor = true;
            this.vwDashboard.Appearance.SelectedRow.Options.UseFont = true;
            this.vwDashboard.Appearance.SelectedRow.Options.UseForeColor = true;
            this.vwDashboard.DetailHeight = 437;
            this.vwDashboard.GridControl = this.grdDashboard;
            this.vwDashboard.Name = "vwDashboard";
            this.vwDashboard.OptionsDetail.EnableMasterViewMode = false;
            this.vwDashboard.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.vwDashboard.OptionsView.ShowGroupPanel = false;
            this.vwDashboard.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.vwDashboard_RowUpdated);
            this.vwDashboard.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.vwDashboard_ValidateRow);
            // 
            // DashboardRestaurantHallForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.ClientSize = new System.Drawing.Size(1218, 751);
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarUndo = false;
            this.EnableToolbarUpdate = false;
            this.HideSearchGrid = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MenuText = "Dashboard Halls";
            this.MinimumSize = new System.Drawing.Size(1120, 738);
            this.Name = "DashboardRestaurantHallForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Table service";
            this.RibbonPageName = "Shops";
            this.Text = "Dashboard Halls";
            this.BeforeActionSearch += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.DashboardRestaurantHallForm_BeforeActionSearch);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDashboard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDashboard)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
