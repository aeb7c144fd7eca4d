/*
 * Shows the shop price level schedule rows in an editable grid and writes the user's grid changes
 * back to the schedules table. The constructor builds the grid's lookup, check and date editors
 * and its columns. Loading runs both when the controller asks for extra record data and before a
 * search, and it replaces the grid's data source with a fresh table. Saving reloads the same rows
 * as records, deletes those whose grid rows were deleted, updates those still matched by ID and
 * inserts the rest. Load and save share BuildWhereClause, so both look at the same set of rows.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using System.Data;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace Plugin.PricelevelsDeployer.Admin.Forms
{
    public partial class ShopSchedulesForm : FormBase
    {
        #region [  Init  ]
        public ShopSchedulesForm()
        {
            InitializeComponent();
            // Columns are added after InitializeComponent because the designer turns off column
            // auto-population, so the view shows only the five columns added here.
            PopulateGridColumns();
        }

        private void PopulateGridColumns()
        {
            // The lookup shows a shop's DESCRIPTION but stores its ID, which is what the SHOP_ID
            // column holds. The shop list is read once here and is not refreshed while the form is
            // open.
            var repositoryItemLookUpEditShops = new RepositoryItemLookUpEdit
            {
                Name = "rpiShops",
                DisplayMember = "DESCRIPTION",
                ValueMember = "ID",
                DataSource = GetShops()
            };
            grdShopsPricelevelScheduling.RepositoryItems.Add(repositoryItemLookUpEditShops);

            var repositoryItemLookUpEditPricelevels = new RepositoryItemLookUpEdit
            {
                Name = "rpiPricelevels",
                DisplayMember = "DESCRIPTION",
                ValueMember = "ID",
                DataSource = GetPricelevels()
            };
            grdShopsPricelevelScheduling.RepositoryItems.Add(repositoryItemLookUpEditPricelevels);

            // Checked and unchecked map to short 1 and 0, so the IS_DEPLOY_ENABLED cell holds
            // those values rather than a bool.
            var repositoryItemCheckEdit = new RepositoryItemCheckEdit
            {
                // Set user defined values instead of default checked/unchecked values
                ValueChecked = (short)1,
                ValueUnchecked = (short)0,
                // Disable the ability for users to set a value whose state is different from checked or unchecked
                NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked
            };
            grdShopsPricelevelScheduling.RepositoryItems.Add(repositoryItemCheckEdit);

            var repositoryItemDateEdit = new RepositoryItemDateEdit
            {
                CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True,
                EditMask = "yyyy/MM/dd HH:mm:ss"
            };
            grdShopsPricelevelScheduling.RepositoryItems.Add(repositoryItemDateEdit);

            // The ID column is hidden but must stay in the view's data, since saving matches each
            // grid row to a database record by it.
            vwShopsPricelevelScheduling.Columns.Add(new GridColumn
            {
                Caption = Trl.T("ID"),
                FieldName = "ID",
                Name = "colId",
                Visible = false,
                Width = 0
            });

            vwShopsPricelevelScheduling.Columns.Add(new GridColumn
            {
                Caption = Trl.T("Shop"),
                FieldName = "SHOP_ID",
                Name = "colShopId",
                Visible = true,
                Width = 100,
                ColumnEdit = repositoryItemLookUpEditShops
            });

            vwShopsPricelevelScheduling.Columns.Add(new GridColumn
            {
                Caption = Trl.T("Pricelevel"),
                FieldName = "PRICELEVEL_ID",
                Name = "colPricelevelId",
                Visible = true,
                Width = 100,
                ColumnEdit = repositoryItemLookUpEditPricelevels
            });            

            vwShopsPricelevelScheduling.Columns.Add(new GridColumn
            {
                Caption = Trl.T("Enable"),
                FieldName = "IS_DEPLOY_ENABLED",
                Name = "colIsDeployEnabled",
                Visible = true,
                Width = 100,
                ColumnEdit = repositoryItemCheckEdit
            });

            vwShopsPricelevelScheduling.Columns.Add(new GridColumn
            {
                Caption = Trl.T("Deploy Date"),
                FieldName = "DEPLOY_TIMESTAMP",
                Name = "colDeployTimestamp",
                Visible = true,
                Width = 100,
                ColumnEdit = repositoryItemDateEdit
            });
        }
        #endregion

        #region [  Helper Methods  ]

        private DataTable GetShops()
        {
            return Globals.SelectDataTable("SELECT ID, code, description FROM shops ");
        }

        private DataTable GetPricelevels()
        {
            return Globals.SelectDataTable("SELECT ID, code, description FROM pricelevels ");
        }
        #endregion

        #region [  Private Methods  ]
        /// <summary>
        /// Returns an empty string, so the load and save queries both cover the whole schedules
        /// table. Any filter added here applies to both, which keeps the save matching against the
        /// same rows the grid was loaded from.
        /// </summary>
        private string BuildWhereClause()
        {
            return string.Empty;
        }

        #endregion

        #region [  Events ]
        private void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            LoadExtraRecordData();
        }

        private void LoadExtraRecordData()
        {
            var whereClause = BuildWhereClause();

            var sql = $@"
                SELECT sps.id, sps.shop_id, sps.pricelevel_id, sps.is_deploy_enabled, sps.deploy_timestamp
                FROM shop_pricelevel_schedules sps
                {whereClause}
                ORDER BY sps.shop_id, sps.pricelevel_id
                ";

            var dtSchedules = Globals.SelectDataTable(sql);
            // The rows come in as added; accepted, a row deleted in the grid stays in the table as deleted.
            dtSchedules.AcceptChanges();

            // Replacing the data source drops the old table, so grid edits not yet saved are lost
            // when a search reloads the grid.
            grdShopsPricelevelScheduling.DataSource = dtSchedules;
            grdShopsPricelevelScheduling.RefreshDataSource();
        }

        private void dbController_SaveExtraRecordData(DbDataRecord record)
        {
            var whereClause = BuildWhereClause();

            var sql = $@"SELECT *
            FROM shop_pricelevel_schedules
            {whereClause}
            ORDER BY id
            ";

            // Reads the current table as records so that each grid row can be matched by ID. The
            // query uses the same where clause as the load.
            var db_table = Globals.SelectTable(sql);
            // Deleted rows are no longer in the view, so they are read from the bound table.
            var dtGrid = grdShopsPricelevelScheduling.DataSource as DataTable;
            if (dtGrid != null)
            {
                foreach (DataRow deleted_row in dtGrid.Rows)
                {
                    if (deleted_row.RowState != DataRowState.Deleted)
                        continue;
                    // The ID is read from the Original version because a deleted row's current
                    // values can no longer be read. A deleted row with no match in the table is
                    // skipped.
                    DbDataRecord deleted_record = db_table.GetRecordByID(SafeConvert.ToInt32(deleted_row["ID", DataRowVersion.Original]));
                    if (deleted_record != null)
                        Globals.DeleteRecord(deleted_record);
                }
            }
            // DataRowCount counts the view's data rows by visible index, and GetRowHandle turns
            // each index into the handle that GetRow needs.
            for (int i = 0; i < vwShopsPricelevelScheduling.DataRowCount; i++)
            {
                DataRowView row_view = (DataRowView)vwShopsPricelevelScheduling.GetRow(vwShopsPricelevelScheduling.GetRowHandle(i));
                // A row whose ID matches no loaded record goes to the insert path below.
                int id = SafeConvert.ToInt32(row_view["ID"]);
                DbDataRecord db_record = db_table.GetRecordByID(id);

                if (db_record != null)
                {
                    // All four editable columns are copied even when the row is unchanged; only
                    // the row state below decides whether anything is written.
                    db_record["shop_id"] = row_view["shop_id"];
                    db_record["pricelevel_id"] = row_view["pricelevel_id"];
                    db_record["is_deploy_enabled"] = row_view["is_deploy_enabled"];
                    db_record["deploy_timestamp"] = row_view["deploy_timestamp"];

                    // Unchanged rows match no case and are left as they are.
                    switch (row_view.Row.RowState)
                    {
                        case DataRowState.Deleted:
                            Globals.DeleteRecord(db_record);
                            continue;
                        case DataRowState.Added:
                        case DataRowState.Modified:
                            Globals.UpdateRecord(ref db_record);
                            break;
                    }
                    continue;
                }

                // Every column of the grid's table, ID included, is copied into the new record by
                // name.
                db_record = new DbDataRecord("shop_pricelevel_schedules");
                foreach (DataColumn column in row_view.Row.Table.Columns)
                {
                    db_record[column.ColumnName] = row_view[column.ColumnName];
                }
                Globals.InsertRecord(ref db_record, true);
            }
        }

        /// <summary>
        /// Reloads the grid before a search and always returns true.
        /// </summary>
        private bool ShopSchedulesForm_BeforeActionSearch()
        {
            LoadExtraRecordData();
            return true;
        }
        #endregion
    }
}
