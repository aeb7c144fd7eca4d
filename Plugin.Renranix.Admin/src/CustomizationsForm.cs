/*
 * Code behind the Renranix customization tabs. It fills grids with SQL queries keyed on the ID of
 * the first record selected in dbController, and on the shop and article save hooks it writes the
 * grid state back to the database. The selection-changed and refresh methods are entry points for
 * outside callers: they reload the hall grid and the two shop_online_assortment grids. The
 * after-update methods save the hall selection and every row's ISVALID flag, and the before-delete
 * method removes the shop's dependent rows first. The shop-side methods share one rule: the hall
 * grid must have been filled for the current shop before dbController_AfterUpdateShop runs,
 * because that method rewrites the associations from the grid's selection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;


namespace Plugin.Renranix.Admin
{
    public partial class CustomizationsForm : FormBase
    {
        /// <summary>
        /// InitializeComponent only builds the tab pages and binds the Db* editors to dbController;
        /// the assortment and hall grids stay empty until one of the selection or refresh methods
        /// runs.
        /// </summary>
        public CustomizationsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The tableName argument is ignored. Only the shop assortment grid is reloaded; the hall
        /// grid is left as it is.
        /// </summary>
        internal void DbController_OnRefreshShopControls(string tableName)
        {
            this.FillRefreshGridAssortmentsData();
        }

        /// <summary>
        /// The tableName argument is ignored, and the article assortment grid is rebuilt from the
        /// database.
        /// </summary>
        internal void DbController_OnRefreshArticleControls(string tableName)
        {
            this.FillRefreshGridArticleAssortmentsData();
        }

        /// <summary>
        /// Lists the shops whose online assortment contains the selected article, with each shop's
        /// price level and price. Although the local is called shopId, its value is substituted for
        /// soa.article_id and p.article_id, so it is the selected article's ID, or 0 when nothing
        /// is selected.
        /// </summary>
        private void FillRefreshGridArticleAssortmentsData()
        {
            int shopId = dbController.SelectedRecords.RecordCount > 0 ? dbController.SelectedRecords.GetRecord(0).ID : 0;
            // The provider decides how is_valid is selected: Postgres casts it to Bit in SQL,
            // while InterBase and Firebird return it as stored and convert it in memory
            // afterwards.
            ProviderType providerType = QUAVORIX.Admin.Components.Globals.Server.GetProviderType(QUAVORIX.Admin.Components.Globals.DbAlias);

            string sql = string.Empty;
            if (providerType == ProviderType.InterBase || providerType == ProviderType.InterBaseFirebird)
            {
                sql = " SELECT soa.id, CAST(s.code AS VARCHAR(30))||' '||s.description Shop, soa.is_valid as IsValid, CAST(pl.code AS VARCHAR(30))||' '|| pl.description as Pricelevel, p.price as Price";

            }
            else if (providerType == ProviderType.Postgres)
            {
                sql = " SELECT soa.id, CAST(s.code AS VARCHAR(30))||' '||s.description Shop, CAST( soa.is_valid as Bit) as IsValid, CAST(pl.code AS VARCHAR(30))||' '|| pl.description as Pricelevel, p.price as Price";
            }

            // Both {0} placeholders receive the same ID. The prices join matches on the article
            // only, so the WHERE condition on the price level keeps just the price of the
            // assortment's own level. It also drops assortment rows that have no price at that
            // level.
            sql += " FROM shop_online_assortment  soa "
                    + " LEFT JOIN shops s on soa.shop_id = s.id "
                    + " LEFT JOIN pricelevels pl on soa.pricelevel_id = pl.id "
                    + " LEFT JOIN prices p on p.article_id = {0} "
                    + " WHERE p.pricelevel_id = soa.pricelevel_id  " // fondamentale il controllo con il listino , per strane che nella tabella PRICES possono esserci record senza listino o comunque li presenta a video.
                    + " AND  soa.article_id = {0} "
                    + " ORDER BY s.code";

            DataTable dsDati = Globals.SelectDataTable(string.Format(sql, shopId));
            if (providerType == ProviderType.InterBase || providerType == ProviderType.InterBaseFirebird)
            {
                // Clone copies only the schema, so the table is still empty when ISVALID is
                // retyped to bool; ImportRow then brings each row in under the new column type.
                // The grid therefore binds ISVALID as a bool column, as on Postgres.
                DataTable dtIBFB = dsDati.Clone();
                dtIBFB.Columns["ISVALID"].DataType = typeof(bool);
                foreach (DataRow row in dsDati.Rows)
                {
                    dtIBFB.ImportRow(row);
                }

                this.gridControlArticleAssortment.DataSource = dtIBFB;
            }
            else
            {
                this.gridControlArticleAssortment.DataSource = dsDati;
            }

            // Captions are set only after DataSource is assigned, because that is when the view
            // creates its columns from the table's field names.
            foreach (GridColumn column in gridControlArticleAssortment.MainView.Columns)
            {
                column.Caption = Trl.T(column.FieldName);
            }

            // ID stays in the data source although hidden, because dbController_AfterUpdateArticle
            // reads it to target each UPDATE.
            this.gridViewArticleAssortment.Columns["ID"].Visible = false;
            // Only the ISVALID cell can be edited; editors for every other column are cancelled. The
            // handler stays attached only once, however often this method runs.
            this.gridViewArticleAssortment.ShowingEditor -= this.IsValidColumnOnly_ShowingEditor;
            this.gridViewArticleAssortment.ShowingEditor += this.IsValidColumnOnly_ShowingEditor;
        }

        /// <summary>
        /// Shared by both assortment views. sender is the view that raises the event, so one
        /// handler serves either grid.
        /// </summary>
        private void IsValidColumnOnly_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !string.Equals(((ColumnView)sender).FocusedColumn.FieldName, "ISVALID", StringComparison.OrdinalIgnoreCase);
        }

        internal void ArticleTabFormForm_SelectionChanged()
        {
            this.FillRefreshGridArticleAssortmentsData();
        }

        /// <summary>
        /// Both grids use the same selected shop ID, and the hall grid is filled first.
        /// </summary>
        internal void ShopTabFormForm_SelectionChanged()
        {
            this.FillRefreshGridShopsHall();
            this.FillRefreshGridAssortmentsData();
        }

        internal void TransactionTabForm_SelectionChanged()
        {
            // Restituisco l'id delle tabelle di transazione con quella corrente
            if (dbController.SelectedRecords.RecordCount > 0)
            {
                int carrentId = dbController.SelectedRecords.GetRecord(0).ID;
            }
        }

        /// <summary>
        /// Shows the halls reachable from the shop's tills through till_halls that have a
        /// delivery_type, with DISTINCT so a hall linked to several tills appears once. The filter
        /// on t.shop_id drops halls with no till in this shop. The rows already stored in
        /// halls_shop_to_sync are then pre-selected.
        /// </summary>
        private void FillRefreshGridShopsHall()
        {
            int shopId = dbController.SelectedRecords.RecordCount > 0 ? dbController.SelectedRecords.GetRecord(0).ID : 0;

            DataTable dtSalle = Globals.SelectDataTable(string.Format(" SELECT  DISTINCT rh.id , rh.code ,  rh.description " +
                " FROM restaurant_halls rh " +
                " LEFT JOIN till_halls th  ON th.hall_id = rh.id " +
                " LEFT JOIN tills t ON th.till_id = t.id" +
                " WHERE t.shop_id ={0} AND rh.delivery_type IS NOT NULL", shopId));

            gridControlShopsHallToSync.DataSource = dtSalle;

            // Durante la selezione non posso selezionare
            gridViewShopHallToSync.OptionsBehavior.Editable = false;

            // Column tweaks and pre-selection run only when the query returned halls, so an empty
            // shop leaves the grid bare.
            if (dtSalle.Rows.Count > 0)
            {
                this.gridViewShopHallToSync.Columns["ID"].Visible = false;
                this.gridViewShopHallToSync.Columns["CODE"].GetBestWidth();
                this.gridViewShopHallToSync.Columns["DESCRIPTION"].GetBestWidth();

                // seleziono i reparti già presenti nel caso sia in modifica
                string selectSql = "SELECT hall_id FROM halls_shop_to_sync WHERE shop_id = {0}";
                // rowIndex counts positions in dtSalle and is passed as a row handle. It matches
                // the grid row only while the view shows rows in data-source order.
                int rowIndex = 0;

                DataTable dtSel = Globals.SelectDataTable(string.Format(selectSql, shopId));
                foreach (DataRow row in dtSalle.Rows)
                {
                    string idSala = row["ID"].ToString();

                    // For example, a hall with ID 12 becomes selected when dtSel holds a row with
                    // HALL_ID 12.
                    if (dtSel.Select("HALL_ID=" + idSala).Any())
                    {
                        gridViewShopHallToSync.SelectRow(rowIndex);
                    }

                    rowIndex++;
                }
            }
        }

        /// <summary>
        /// Same pattern as the article grid, but here the value really is the shop ID, and each row
        /// shows the assortment's article name. The unqualified shop_id in the WHERE clause refers
        /// to the soa table.
        /// </summary>
        private void FillRefreshGridAssortmentsData()
        {
            int shopId = dbController.SelectedRecords.RecordCount > 0 ? dbController.SelectedRecords.GetRecord(0).ID : 0;
            ProviderType providerType = QUAVORIX.Admin.Components.Globals.Server.GetProviderType(QUAVORIX.Admin.Components.Globals.DbAlias);

            string sql = string.Empty;
            if (providerType == ProviderType.InterBase || providerType == ProviderType.InterBaseFirebird)
            {
                sql = "SELECT soa.id, CAST(a.code AS VARCHAR(30))||' '|| a.description as Article, soa.is_valid as IsValid, CAST(pl.code AS VARCHAR(30))||' '|| pl.description as Pricelevel, p.price as Price";

            }
            else if (providerType == ProviderType.Postgres)
            {
                sql = "SELECT soa.id, CAST(a.code AS VARCHAR(30))||' '|| a.description as Article, CAST( soa.is_valid as Bit) as IsValid, CAST(pl.code AS VARCHAR(30))||' '|| pl.description as Pricelevel, p.price as Price";
            }

            sql += " FROM shop_online_assortment  soa "
                + " LEFT JOIN articles a ON soa.article_id = a.id " // Devo prendere anche il nome dell'articolo
                + " LEFT JOIN pricelevels pl ON pl.id = soa.pricelevel_id "
                + " LEFT JOIN prices p ON a.id=p.article_id "
                + " WHERE p.pricelevel_id = soa.pricelevel_id  "
                + " AND shop_id = {0}";

            DataTable dsDati = Globals.SelectDataTable(string.Format(sql, shopId));
            if (providerType == ProviderType.InterBase || providerType == ProviderType.InterBaseFirebird)
            {
                DataTable dtIBFB = dsDati.Clone();
                dtIBFB.Columns["ISVALID"].DataType = typeof(bool);
                foreach (DataRow row in dsDati.Rows)
                {
                    dtIBFB.ImportRow(row);
                }

                this.gridControlAssortments.DataSource = dtIBFB;
            }
            else
            {
                this.gridControlAssortments.DataSource = dsDati;
            }

            foreach (GridColumn column in gridControlAssortments.MainView.Columns)
            {
                column.Caption = Trl.T(column.FieldName);
            }

            this.gridViewAssortments.Columns["ID"].Visible = false;
            this.gridViewAssortments.ShowingEditor -= this.IsValidColumnOnly_ShowingEditor;
            this.gridViewAssortments.ShowingEditor += this.IsValidColumnOnly_ShowingEditor;
        }

        /// <summary>
        /// Runs after the shop record is saved. It replaces the shop's hall associations with the
        /// rows currently checked in the hall grid, then writes every assortment row's ISVALID
        /// back.
        /// </summary>
        internal void dbController_AfterUpdateShop(DbDataRecord record)
        {
            int[] rows = gridViewShopHallToSync.GetSelectedRows();
            int shopId = dbController.SelectedRecords.RecordCount > 0 ? dbController.SelectedRecords.GetRecord(0).ID : 0;

            // elimino tutte le precedenti associazioni
            string deleteSql = " DELETE FROM halls_shop_to_sync WHERE shop_id = {0} ";
            // Every existing association is deleted first, so unchecking all halls leaves none,
            // and re-saving does not duplicate rows.
            Globals.Server.ExecuteSql(Globals.DbAlias, string.Format(deleteSql, shopId));

            // inserisco la nuova lista
            if (rows.Any())
            {
                foreach (int row in rows)
                {
                    // Each inserted row takes a fresh ID from SelectNextval and reads the hall ID
                    // from the grid row's hidden id column.
                    string insertSql = string.Format("INSERT INTO halls_shop_to_sync (id, shop_id, hall_id) VALUES ( {0},{1},{2} ) "
                            , Globals.Server.SelectNextval(Globals.DbAlias, "halls_shop_to_sync")
                            , shopId
                            , this.gridViewShopHallToSync.GetDataRow(row)["id"]);

                    Globals.Server.ExecuteSql(Globals.DbAlias, insertSql);
                }
            }

            // Moving focus off every row and column ends any open cell edit, so the last toggled
            // ISVALID value is in the row before the loop reads it.
            this.gridViewAssortments.FocusedRowHandle = -1;
            this.gridViewAssortments.FocusedColumn = null;

            int handle;
            for (handle = 0; handle < gridViewAssortments.DataRowCount; handle++)
            {
                // Convert.ToInt32 turns the bool into 1 or 0. For example, a checked row with ID
                // 42 yields "UPDATE shop_online_assortment SET is_valid = 1 where id = 42". Every
                // row is written, whether it changed or not.
                deleteSql = string.Format("UPDATE shop_online_assortment SET is_valid = {0} where id = {1} ",
                    Convert.ToInt32(this.gridViewAssortments.GetRowCellValue(handle, "ISVALID")),
                    this.gridViewAssortments.GetRowCellValue(handle, "ID"));
                Globals.Server.ExecuteSql(Globals.DbAlias, deleteSql);
            }
        }

        /// <summary>
        /// Article-side counterpart of the assortment loop in dbController_AfterUpdateShop. It
        /// saves ISVALID for each shop row listed for the article.
        /// </summary>
        internal void dbController_AfterUpdateArticle(DbDataRecord record)
        {
            this.gridViewArticleAssortment.FocusedRowHandle = -1;
            this.gridViewArticleAssortment.FocusedColumn = null;

            int handle;
            for (handle = 0; handle < gridViewArticleAssortment.DataRowCount; handle++)
            {
                string deleteSql = string.Format("UPDATE shop_online_assortment SET is_valid = {0} where id = {1} ",
                    Convert.ToInt32(this.gridViewArticleAssortment.GetRowCellValue(handle, "ISVALID")),
                    this.gridViewArticleAssortment.GetRowCellValue(handle, "ID"));
                Globals.Server.ExecuteSql(Globals.DbAlias, deleteSql);
            }
        }

        /// <summary>
        /// Clears the shop's rows in halls_shop_to_sync and shop_online_assortment before the shop
        /// itself is deleted. It reads GetRecord(0) directly, so a record must be selected when it
        /// is called.
        /// </summary>
        internal bool dbController_BeforeDeleteShop()
        {
            int shopId = dbController.SelectedRecords.GetRecord(0).ID;

            // elimino tutte le precedenti associazioni
            string deleteSql = "DELETE FROM halls_shop_to_sync WHERE shop_id = {0}";
            Globals.Server.ExecuteSql(Globals.DbAlias, string.Format(deleteSql, shopId));

            // elimino tutte le precedenti associazioni assortimenti
            deleteSql = "DELETE FROM Shop_Online_Assortment WHERE shop_id = {0}";
            Globals.Server.ExecuteSql(Globals.DbAlias, string.Format(deleteSql, shopId));

            // restituisco sempre vero, continuo regolarmente la cancellazione del rearto/locale
            return true;
        }

        /// <summary>
        /// The wizard opens only when a shop is selected, and it receives the same dbController so
        /// it can work on that record.
        /// </summary>
        private void btnWizard_Click(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords.RecordCount > 0)
            {
                WizardAssortmentsForm.CreateInstance(this.dbController);
            }
        }

        /// <summary>
        /// Deletes the assortment rows selected in the grid, after a yes/no confirmation. With
        /// nothing selected, the dialog is not shown. The button is created hidden, so it has to be
        /// made visible before a user can reach this handler.
        /// </summary>
        private void btnDeleteSelectedRow_Click(object sender, EventArgs e)
        {
            // Prendo le righe selezionate
            int[] selectedRows = gridViewAssortments.GetSelectedRows();
            // se offro una bella conferma alla cancellazione
            if (selectedRows.Any() && XtraMessageBox.Show(string.Format("Selezionate {0} righe da cancellare. Procedere con la cancellazione su DB?", selectedRows.Length), "Cancellazione righe", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // creo una lista che conterra gli id da cancellare
                List<int> selIds = new List<int>();
                foreach (int raw in selectedRows)
                {
                    selIds.Add(Convert.ToInt32(this.gridViewAssortments.GetDataRow(raw)["id"]));
                }

                StringBuilder deleteSql = new StringBuilder();
                // All IDs go into a single statement; for example, IDs 3 and 7 give "DELETE FROM
                // shop_online_assortment WHERE id in ( 3,7 ) ". The grid rows are removed only
                // after the database call returns.
                deleteSql.AppendFormat("DELETE FROM shop_online_assortment WHERE id in ( {0} ) ",
                    string.Join(",", selIds.ToArray()));
                Globals.Server.ExecuteSql(Globals.DbAlias, deleteSql.ToString());
                this.gridViewAssortments.DeleteSelectedRows();
            }
        }

        /// <summary>
        /// Opens the article-side assortment wizard, and only when an article is selected.
        /// </summary>
        private void btnWizardArticle_Click(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords.RecordCount > 0)
            {
                WizardAssortmentsInArticleForm.CreateInstance(this.dbController);
            }
        }

        /// <summary>
        /// If the selected promotion has any action whose activation_action is in the listed set,
        /// the apply-on-order box is forced unchecked and locked. Otherwise the box is only
        /// re-enabled and keeps its current value. With no selection, neither branch touches the
        /// box.
        /// </summary>
        internal void PromotionTabForm_SelectionChanged()
        {
            QUAVORIX.Core.Debug.Trace.Trc("Plugin.Renranix.Admin|PromotionTabForm_SelectionChanged|METHOD START");
            try
            {
                int carrentId = dbController.SelectedRecords.RecordCount > 0 ? dbController.SelectedRecords.GetRecord(0).ID : 0;
                if (carrentId > 0)
                {
                    var dt = Globals.SelectDataTable(string.Format("SELECT promotion_actions.* FROM promotion_actions WHERE promotion_actions.promotion_id = {0} ", carrentId) +
                        "AND activation_action in (999, 5, 2, 3, 4, 1, 7, 8, 6)");
                    if (dt.Rows.Count > 0)
                    {
                        this.chkAddPromoOnRenranixOrder.Checked = false;
                        this.chkAddPromoOnRenranixOrder.Enabled = false;
                        QUAVORIX.Core.Debug.Trace.Trc("Plugin.Renranix.Admin|PromotionTabForm_SelectionChanged|Set flag of apply promotion on transaction to FALSE, force UNCHECKD value!");
                    }
                    else
                    {
                        this.chkAddPromoOnRenranixOrder.Enabled = true;
                        QUAVORIX.Core.Debug.Trace.Trc("Plugin.Renranix.Admin|PromotionTabForm_SelectionChanged|Set flag of apply promotion on transaction to TRUE!");
                    }
                }
                else
                {
                    QUAVORIX.Core.Debug.Trace.Trc("Plugin.Renranix.Admin|PromotionTabForm_SelectionChanged|Id of current not found!");
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so a failed query leaves the check box in
                // its previous state.
                QUAVORIX.Core.Debug.Trace.LogException(ex);
            }
            finally
            {
                QUAVORIX.Core.Debug.Trace.Trc("Plugin.Renranix.Admin|PromotionTabForm_SelectionChanged|METHOD END");
            }
        }
    }
}
