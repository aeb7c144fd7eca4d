/*
 * Extends the admin application with points-management behavior by subscribing handlers to
 * plugin-manager events in Register. Some handlers add translated entries to lists the host passes
 * in: enhanced-info options, keyboard key types and transaction item descriptions. Others stop a
 * delete or reversal when the till is offline or when a point-campaign record of the transaction
 * is marked completely used. Form setup adds point columns and a points tab to the transactions
 * form, and per-campaign balances plus prize reservations to the customers form.
 * SetupCustomersForm stores the form in customersForm, and its Load, clear, assign and delete
 * handlers all read that field.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.DataClasses;
using System.Drawing;
using DevExpress.XtraEditors.Controls;
using QUAVORIX.SharedData.DbData;
using DevExpress.XtraGrid.Views.Base;
using System.Data;
using QUAVORIX.Update.Components;
using DevExpress.XtraGrid.Columns;
using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;

namespace Plugin.PointsManagement.Admin
{
    public class PointManagement : IPlugin, IDbUpdate
    {
        /// <summary>
        /// Stays null until CentralDbAccess is first read; after that the same instance is returned
        /// on every read.
        /// </summary>
        RemoteDataAccess _centralDbAccess;

        /// <summary>
        /// Subscribes all six handlers of this class to the plugin manager and then registers under
        /// the "points" key. The handlers only run once Register has been called.
        /// </summary>
        public bool Register(PluginManager PM,MainForm mainForm)
        {
            PM.OnTransactionItemsDefined += new TransactionItemsDefinedEvent(PM_OnTransactionItemsDefined);
            PM.OnKeyboardDefined += new KeyboardDefinedEvent(PM_OnKeyboardDefined);
            PM.OnFormBaseInitialized += new Globals.FormBaseInitializedEvent(PM_OnFormBaseInitialized);
            PM.OnEnhancedInfoDefined += new EnhancedInfoDefinedEvent(PM_OnEnhancedInfoDefined);
            PM.OnBeforeDeleteTransaction += new BeforeDeleteTransactionEvent(PM_OnBeforeDeleteTransaction);
            PM.OnBeforeRequestStornoTransaction += new BeforeRequestStornoTransactionEvent(PM_OnBeforeRequestStornoTransaction);

            QUAVORIX.Admin.Admin.AddDeactivablePlugin("points", "Points management", "pointsmgmt");

            // The result is false on every call.
            return false;
        }

        /// <summary>
        /// Appends three translated options whose values are 150, 151 and 152, passing -1 as the
        /// image index.
        /// </summary>
        private void PM_OnEnhancedInfoDefined(List<ImageComboBoxItem> items)
        {
            items.Add(new ImageComboBoxItem(Trl.T("Show Point Balance"), 150, -1));
            items.Add(new ImageComboBoxItem(Trl.T("Show Point Balance by Campaign"), 151, -1));
            items.Add(new ImageComboBoxItem(Trl.T("Show Customer Info & Points Balance"), 152, -1));
        }

        /// <summary>
        /// Runs before a reversal is requested. Offline, it shows a message and aborts without
        /// reading the record. Online, the points-table check decides.
        /// </summary>
        private void PM_OnBeforeRequestStornoTransaction(DbDataRecord record, ref bool abortRequest)
        {
            // The offline test comes first, so no points data is read when the till is offline.
            if (Globals.Offline)
            {
                QUAVORIXMessageBox.Show(Trl.T("It is not possible to revert this transaction if the till is offline"));
                abortRequest = true;
                return;
            }

            TransactionsPointsAllowingStornoOrDelete(record, ref abortRequest);
        }

        /// <summary>
        /// The p2pAvailable flag plays no part in the decision. Only the offline state and the
        /// points check can abort.
        /// </summary>
        private void PM_OnBeforeDeleteTransaction(bool p2pAvailable, DbDataRecord record, ref bool abortRequest)
        {
            // #29777 : se e' offline non si puo' cancellare la transazione
            if (Globals.Offline)
            {
                QUAVORIXMessageBox.Show(Trl.T("It is not possible to delete this transaction if the till is offline"));
                abortRequest = true;
                return;
            }

            // Same check as for a reversal, so delete and reversal follow one rule.
            TransactionsPointsAllowingStornoOrDelete(record, ref abortRequest);
        }

        /// <summary>
        /// Shared by the delete and reversal handlers. It only ever sets abortRequest to true,
        /// never back to false, so a true value set earlier by another handler survives.
        /// </summary>
        private void TransactionsPointsAllowingStornoOrDelete(DbDataRecord record, ref bool abortRequest)
        {
            // bruttino ma capiamo se la transazione ha piazzato una campagna
            // (affinch transazioni + vecchie prima del suo rilascio non abbiano record al verificare questa tabella)
            DbDataTable table = record.GetTable("trans_point_campaigns");
            // A missing table or a table with no rows means the transaction placed no campaign,
            // and the request goes ahead unchanged.
            if (table == null || table.RecordCount == 0)
            {
                return;
            }

            // A single completely_used row is enough to abort. For example, with two rows whose
            // flags are 0 and 1, Exists returns true, a message is shown and abortRequest becomes
            // true.
            if (table.GetRecords().Exists(x => SafeConvert.ToBoolean(x["completely_used"])))
            {
                QUAVORIXMessageBox.Show(Trl.T("It is not possible to reverse this transaction because will cause the balance go below 0 or its points are already used"));
                abortRequest = true;
            }
        }

        /// <summary>
        /// Lazily builds the remote access object from Globals.ConnectionParameter on the first
        /// read. Later reads reuse it.
        /// </summary>
        public RemoteDataAccess CentralDbAccess
        {
            get
            {
                if (_centralDbAccess == null)
                {
                    _centralDbAccess = new RemoteDataAccess(Globals.ConnectionParameter);
                }

                return _centralDbAccess;
            }
        }

        /// <summary>
        /// Returns the points balance of one card in one campaign: the sum of points_gained minus
        /// points_spent over rows that are not completely used, not expired against today's
        /// truncated date and not deleted. Two such rows, 100/30 and 50/0, give 120. Any exception
        /// is logged, and the method then returns 0.
        /// </summary>
        private int SelectCampaignBalance(string cardNum, string wildcard, int campaignId)
        {
            int balance = 0;
            try
            {
                // cardNum is quoted through SqlHelper.Quote, while campaignId is an int
                // concatenated directly. Rows are grouped by campaign and
                // remaining_discount_promo_id, and points_balance is read from the record that
                // SelectRecord returns.
                balance = SafeConvert.ToInt32(Globals.SelectRecord(
                    "SELECT point_campaign_id,remaining_discount_promo_id,SUM(points_gained-points_spent) AS points_balance, "
                        + "SUM(remaining_discount) AS remaining_discount "
                        + "FROM trans_point_campaigns WHERE points_card_num=" + QUAVORIX.DbHelper.SqlHelper.Quote(cardNum)
                        + " AND completely_used=0 AND points_expiration_date >= TRUNCDATE(GETDATE()) AND trans_deleted IS NULL AND point_campaign_id = " + campaignId
                        + " GROUP BY point_campaign_id, remaining_discount_promo_id")["points_balance"]);
            }
            catch (Exception ex)
            {
                // Logging replaces the error, so callers cannot tell a failed query from a zero
                // balance.
                QUAVORIX.Core.Debug.Trace.LogException(ex);
            }

            return balance;
        }

        /// <summary>
        /// Adds the points key types 715 to 719 and 2141 to the keyboard parameters, each with a
        /// translated caption. Some of them also get a code list of selectable modes.
        /// </summary>
        private void PM_OnKeyboardDefined(ParametersList keyParameters)
        {
            // Key 715 takes its choices from a query over point_campaigns that shows code and
            // description side by side, ordered by code, along with a translated "All" label.
            KeyType keyParameter = new KeyType(715, Trl.T("Give a prize article with points"), "SELECT id, CAST(code as VARCHAR(20)) ||' '|| description from point_campaigns order by code", Trl.T("All"));

            keyParameters.Add(keyParameter);

            CodeDescriptionList keyValues = new CodeDescriptionList();
            keyValues.Add(new CodeDescription(0, Trl.T("Source card manual input allowed")));
            keyValues.Add(new CodeDescription(1, Trl.T("Source card read")));
            keyValues.Add(new CodeDescription(2, Trl.T("Source card manual input allowed, lock source card")));
            keyValues.Add(new CodeDescription(3, Trl.T("Source card read, lock source card")));

            keyParameter = new KeyType(716, Trl.T("Transfer point balance from card to card"), codeList: keyValues);

            keyParameters.Add(keyParameter);

            // A new list is built here instead of reusing the previous one, because key 2141
            // offers only modes 0 and 1, while key 716 offers 0 to 3.
            keyValues = new CodeDescriptionList();
            keyValues.Add(new CodeDescription(0, Trl.T("Source card manual input allowed")));
            keyValues.Add(new CodeDescription(1, Trl.T("Source card read")));

            keyParameter = new KeyType(2141, Trl.T("Change card number"), codeList: keyValues);

            keyParameters.Add(keyParameter);

            keyParameter = new KeyType(717, Trl.T("Reserve a prize article with points"));

            keyParameters.Add(keyParameter);

            keyParameter = new KeyType(718, Trl.T("Collect a reserved prize article with points"));

            keyParameters.Add(keyParameter);

            // One validityOverrides instance is passed to all four transfer types below, so all
            // four entries share the same three sub-options.
            CodeDescriptionList validityOverrides = new CodeDescriptionList();
            validityOverrides.Add(new CodeDescription(0, Trl.T("No validity override")));
            validityOverrides.Add(new CodeDescription(1, Trl.T("Lock source card after transfer")));
            validityOverrides.Add(new CodeDescription(2, Trl.T("Work also on read/write cards and lock")));

            CodeDescriptionList transferTypes = new CodeDescriptionList();
            transferTypes.Add(new CodeDescription(0, Trl.T("Source card manual input allowed"), validityOverrides));
            transferTypes.Add(new CodeDescription(1, Trl.T("Source card read"), validityOverrides));
            transferTypes.Add(new CodeDescription(2, Trl.T("Source card manual input allowed, lock source card"), validityOverrides));
            transferTypes.Add(new CodeDescription(3, Trl.T("Source card read, lock source card"), validityOverrides));

            // Key 719 combines the four transfer modes with the nested validity overrides, giving
            // two levels of choice.
            keyParameter = new KeyType(719, Trl.T("132bis Transfer card and point balance from card to card"), codeList: transferTypes);

            keyParameters.Add(keyParameter);
        }

        /// <summary>
        /// Only transactions and customers forms get their own setup. The selector injection runs
        /// for every form and acts only on promotions forms.
        /// </summary>
        private void PM_OnFormBaseInitialized(FormBase form)
        {
            if (form is TransactionsForm)
                SetupTransactionsForm((TransactionsForm)form);
            else if (form is CustomersForm)
                SetupCustomersForm((CustomersForm)form);
            InjectValidColumnsSelector(form);
        }

        /// <summary>
        /// Inietta il selettore di colonne valide per le promozioni che supportano la scelta.
        /// </summary>
        private void InjectValidColumnsSelector(FormBase form)
        {
            // Injection per promozioni che supportano la scelta personalizzata
            PromotionsForm promotionsForm = form as PromotionsForm;
            // The `as` cast gives null for any other form type, and then nothing changes.
            if (promotionsForm != null)
            {
                // The current selector is passed to the new selector's constructor before the
                // property is replaced, so the old instance is handed on, not dropped.
                var selector = new PointsValidColumnsSelector(promotionsForm.ValidColumnsSelector);
                promotionsForm.ValidColumnsSelector = selector;
            }
        }

        /// <summary>
        /// Keys 85 and 86 are added to a ListDictionary. If either key is already present, Add
        /// throws an ArgumentException.
        /// </summary>
        private void PM_OnTransactionItemsDefined(System.Collections.Specialized.ListDictionary itemDescriptions)
        {
            itemDescriptions.Add(85, Trl.T("Promotions that give points"));
            itemDescriptions.Add(86, Trl.T("Promotions that use points"));
        }

        /// <summary>
        /// Adds point columns to the existing article and promotion grids. It then builds a new tab
        /// with a read-only grid over TRANS_POINT_CAMPAIGNS, linked to the transaction through
        /// TRANSACTION_ID.
        /// </summary>
        private void SetupTransactionsForm(TransactionsForm form)
        {
            // The grids are looked up by name and cast directly, so they must exist on the form
            // with these names.
            DbGrid grdArticles = (DbGrid)form.GetControlByName("grdArticles");
            // The campaign column takes its lookup from point_campaigns ordered by code. Used
            // points is added with search mode None.
            grdArticles.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData(
                    "POINT_CAMPAIGN_ID", Trl.T("Point campaign"),
                    new string[]{
                        "SELECT camp.id, camp.code, camp.description ",
                        "FROM point_campaigns camp",
                        "ORDER BY camp.code"
                    },
                    DbSearchMode.Like, null, "", null, false, int.MaxValue,
                    ColumnModes.Normal, null, Color.Transparent),
                new GridColumnData(
                    "USED_POINTS", Trl.T("Used points"), null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red)
            });

            // The promotions grid gets the campaign lookup plus amount, article and used point
            // columns.
            DbGrid grdPromos = (DbGrid)form.GetControlByName("grdPromotions");
            grdPromos.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData(
                    "POINT_CAMPAIGN_ID", Trl.T("Point campaign"),
                    new string[]{
                        "SELECT camp.id, camp.code, camp.description ",
                        "FROM point_campaigns camp",
                        "ORDER BY camp.code"
                    },
                    DbSearchMode.Like, null, "", null, false, int.MaxValue,
                    ColumnModes.Normal, null, Color.Transparent),
                new GridColumnData(
                    "AMOUNT_POINTS", Trl.T("Amount points"), null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red),
                new GridColumnData(
                    "ARTICLE_POINTS", Trl.T("Article points"), null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red),
                new GridColumnData(
                    "USED_POINTS", Trl.T("Used points"), null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red)
            });

            // #38629 - Aggiunta campagna punti usata per pagare nella tab delle campagne punti.
            XtraTabControl xtabMain = (XtraTabControl)form.GetControlByName("tabControl");
            // The new tab is added to the form's existing tabControl and holds only the points
            // grid.
            XtraTabPage xtabPage = new XtraTabPage();
            xtabPage.Text = Trl.T("Points management");
            xtabMain.TabPages.Add(xtabPage);

            // The grid and its view are created in code, so every property a designer would set is
            // assigned below by hand.
            DbGrid grdPointCampaigns = new DbGrid();
            GridView vwPointCampaigns = new GridView();
            xtabPage.Controls.Add(grdPointCampaigns);
            // An empty child-grid array gives this grid no children.
            grdPointCampaigns.ChildGrids = new DbGrid[0];
            // The two bonus columns are computed from the sign of remaining_discount and marked
            // temporary. A value of 5 shows 5 as bonus added and nothing as bonus used. A value of
            // -3 shows 3 as bonus used. A value of 0 leaves both empty.
            grdPointCampaigns.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData(
                    "POINT_CAMPAIGN_ID", Trl.T("Point campaign"),
                    new string[]{
                        "SELECT camp.id, camp.code, camp.description ",
                        "FROM point_campaigns camp",
                        "ORDER BY camp.code"
                    },
                    DbSearchMode.Like, null, "", null, false, int.MaxValue,
                    ColumnModes.Normal, null, Color.Red),
                new GridColumnData(
                    "POINTS_GAINED", Trl.T("Points gained"), null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red),
                new GridColumnData(
                    "POINTS_EXPIRATION_DATE", Trl.T("Expiration"), null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red),
                new GridColumnData(
                    "POINTS_SPENT", Trl.T("Already spent"), null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red),
                new GridColumnData(
                    "POINTS_USED", Trl.T("Points used"), null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red),
                new GridColumnData(
                    "ADDED_DISCOUNT", Trl.T("Bonus added"), null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, new string[]{"CASE WHEN remaining_discount > 0 THEN remaining_discount ELSE null END AS added_discount"}, Color.Red, GridColumnFieldTypes.Float, temporary : true),
                new GridColumnData(
                    "USED_DISCOUNT", Trl.T("Bonus used"), null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, new string[]{"CASE WHEN remaining_discount < 0 THEN -remaining_discount ELSE null END AS used_discount"}, Color.Red, GridColumnFieldTypes.Float, temporary : true),
                new GridColumnData(
                    "POINTS_BALANCE", Trl.T("Balance"), null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red)
            });

            // The grid uses the form's own dbController, and ForeignKeyField ties its rows to
            // TRANSACTION_ID.
            grdPointCampaigns.DbController = form.dbController;
            grdPointCampaigns.DbTableName = "TRANS_POINT_CAMPAIGNS";
            grdPointCampaigns.EmbeddedNavigator.Name = "";
            grdPointCampaigns.ForeignKeyField = "TRANSACTION_ID";
            grdPointCampaigns.Location = new System.Drawing.Point(10, 10);
            grdPointCampaigns.MainView = vwPointCampaigns;
            grdPointCampaigns.Name = "grdPointCampaigns";
            grdPointCampaigns.OrderBy = "camp.code";
            grdPointCampaigns.PrimaryKeyField = "completely_used";
            grdPointCampaigns.Size = new System.Drawing.Size(550, 80);
            grdPointCampaigns.TabIndex = 1;
            grdPointCampaigns.ViewCollection.Add(vwPointCampaigns);

            // Copies the appearance of the promotions grid view, which is why grdPromos has to be
            // fetched before this step.
            vwPointCampaigns.Appearance.Assign(grdPromos.MainView.Appearance);
            vwPointCampaigns.GridControl = grdPointCampaigns;
            vwPointCampaigns.Name = "vwPointCampaigns";
            // The view cannot be edited, has no filtering, grouping or sorting, and has no column,
            // footer or group-panel menus.
            vwPointCampaigns.OptionsBehavior.Editable = false;
            vwPointCampaigns.OptionsCustomization.AllowFilter = false;
            vwPointCampaigns.OptionsCustomization.AllowGroup = false;
            vwPointCampaigns.OptionsCustomization.AllowSort = false;
            vwPointCampaigns.OptionsMenu.EnableColumnMenu = false;
            vwPointCampaigns.OptionsMenu.EnableFooterMenu = false;
            vwPointCampaigns.OptionsMenu.EnableGroupPanelMenu = false;
            vwPointCampaigns.OptionsView.EnableAppearanceEvenRow = true;
            vwPointCampaigns.OptionsView.EnableAppearanceOddRow = true;
            vwPointCampaigns.OptionsView.ShowGroupPanel = false;
        }

        /// <summary>
        /// Injects the points tab into the customer form's tabControl. It then stores the form and
        /// subscribes the load, clear, assign and row-click handlers.
        /// </summary>
        private void SetupCustomersForm(CustomersForm form)
        {
            FormBase.InjectControl<ComponentInjectingForm>("tabPointsManagement", form, "tabControl");
            // Every handler below reads this field, so they act on the most recently initialized
            // customers form.
            customersForm = form;
            customersForm.Load += new EventHandler(customersForm_Load);

            form.dbController.ClearExtraControls += new SimpleEvent(customersForm_ClearExtraControls);

            form.dbController.AssignUnboundedControls += new TableHandlingEvent(customersForm_AssignUnboundedControls);

            // grdPrizeReservations is looked up on the form after the injection call and cast
            // directly to GridControl.
            GridView gridView = (GridView)((GridControl)customersForm.GetControlByName("grdPrizeReservations")).MainView;
            gridView.RowClick += new RowClickEventHandler(vwPrizeReservations_RowClick);
        }

        /// <summary>
        /// Binds empty DataTables to the balance and reservation grids and then sets captions,
        /// alignment and formats. Columns are reached by name right after binding, so those names
        /// must match the DataTable column names.
        /// </summary>
        private void customersForm_Load(object sender, EventArgs eventArgs)
        {
            GridControl grdBalances = (GridControl)customersForm.GetControlByName("grdCampaignBalances");
            GridView gridView = (GridView)grdBalances.MainView;
            DataTable tableBalances = new DataTable();
            // Column order matters: AssignUnboundedControls adds rows as positional arrays of
            // campaign, balance, reserved points and discount.
            tableBalances.Columns.Add(new DataColumn("point_campaign", typeof(string)));
            tableBalances.Columns.Add(new DataColumn("i_points_balance", typeof(int)));
            tableBalances.Columns.Add(new DataColumn("i_points_reserved", typeof(int)));
            tableBalances.Columns.Add(new DataColumn("remaining_discount", typeof(decimal)));
            grdBalances.DataSource = tableBalances;
            gridView.Columns["point_campaign"].Caption = Trl.T("Point campaign");
            gridView.Columns["i_points_balance"].Caption = Trl.T("Points");
            gridView.Columns["i_points_balance"].AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridView.Columns["i_points_balance"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridView.Columns["i_points_reserved"].Caption = Trl.T("Reserved Points");
            gridView.Columns["i_points_reserved"].AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridView.Columns["i_points_reserved"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridView.Columns["remaining_discount"].Caption = Trl.T("Remaining discount");
            gridView.Columns["remaining_discount"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            gridView.Columns["remaining_discount"].DisplayFormat.FormatString = "N";
            gridView.Columns["remaining_discount"].AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridView.Columns["remaining_discount"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            GridControl grdReservations = (GridControl)customersForm.GetControlByName("grdPrizeReservations");
            GridView gridViewReservations = (GridView)grdReservations.MainView;
            // The order here has to match the SELECT in AssignUnboundedControls, because rows are
            // copied from it positionally through ItemArray.
            DataTable tableReservations = new DataTable();
            tableReservations.Columns.Add(new DataColumn("id", typeof(int)));
            tableReservations.Columns.Add(new DataColumn("point_campaign", typeof(string)));
            tableReservations.Columns.Add(new DataColumn("point_prize", typeof(string)));
            tableReservations.Columns.Add(new DataColumn("points_price", typeof(int)));
            tableReservations.Columns.Add(new DataColumn("price", typeof(decimal)));
            tableReservations.Columns.Add(new DataColumn("reservation_date", typeof(DateTime)));
            tableReservations.Columns.Add(new DataColumn("collection_date", typeof(DateTime)));
            grdReservations.DataSource = tableReservations;
            // The id is kept but hidden. It is what DeleteFocusedRow uses to find the record to
            // delete.
            gridViewReservations.Columns["id"].Visible = false;
            gridViewReservations.Columns["point_campaign"].Caption = Trl.T("Point campaign");
            gridViewReservations.Columns["point_prize"].Caption = Trl.T("Reserved prize");
            gridViewReservations.Columns["points_price"].Caption = Trl.T("Reserved Points");
            gridViewReservations.Columns["points_price"].AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridViewReservations.Columns["points_price"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridViewReservations.Columns["price"].Caption = Trl.T("Price");
            gridViewReservations.Columns["price"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            gridViewReservations.Columns["price"].DisplayFormat.FormatString = "N";
            gridViewReservations.Columns["price"].AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridViewReservations.Columns["price"].AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridViewReservations.Columns["reservation_date"].Caption = Trl.T("Reservation date");
            gridViewReservations.Columns["reservation_date"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            gridViewReservations.Columns["reservation_date"].DisplayFormat.FormatString = "dd/MM/yyyy HH:mm";
            gridViewReservations.Columns["collection_date"].Caption = Trl.T("Collection date");
            gridViewReservations.Columns["collection_date"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            gridViewReservations.Columns["collection_date"].DisplayFormat.FormatString = "dd/MM/yyyy HH:mm";
        }

        /// <summary>
        /// Empties both grid tables. It assumes Load has already bound DataTables as the grids'
        /// data sources.
        /// </summary>
        private void customersForm_ClearExtraControls()
        {
            GridControl grdBalances = (GridControl)customersForm.GetControlByName("grdCampaignBalances");
            DataTable tableBalances = (DataTable)grdBalances.DataSource;
            tableBalances.Rows.Clear();
            GridControl grdReservations = (GridControl)customersForm.GetControlByName("grdPrizeReservations");
            DataTable tableReservations = (DataTable)grdReservations.DataSource;
            tableReservations.Rows.Clear();
        }

        /// <summary>
        /// Rebuilds both grids from scratch for the loaded customer. They are filled only when
        /// exactly one record is loaded and its card_num is not DBNull. Otherwise they stay empty
        /// after the clear.
        /// </summary>
        private void customersForm_AssignUnboundedControls(DbDataTable table)
        {
            GridControl grdBalances = (GridControl)customersForm.GetControlByName("grdCampaignBalances");
            DataTable tableBalances = (DataTable)grdBalances.DataSource;
            tableBalances.Rows.Clear();
            GridControl grdReservations = (GridControl)customersForm.GetControlByName("grdPrizeReservations");
            DataTable tableReservations = (DataTable)grdReservations.DataSource;
            tableReservations.Rows.Clear();

            if (table.RecordCount == 1 && table["card_num"] != DBNull.Value)
            {
                // #30275 : unico metodo per calcolare bilancio

                DataTable dt = Globals.SelectDataTable(string.Format(
                    "SELECT p.code ||' '||p.description point_campaign, COALESCE(SUM(tp.points_gained-tp.points_spent),0) AS i_points_balance, "
                    + "COALESCE(SUM(tp.remaining_discount),0) AS remaining_discount "
                    + "FROM trans_point_campaigns tp JOIN point_campaigns p ON p.id=tp.point_campaign_id "
                    + "WHERE tp.points_card_num={0} AND tp.completely_used=0 AND tp.points_expiration_date >= TRUNCDATE(GETDATE()) AND tp.trans_deleted IS NULL GROUP BY p.code,p.description ",
                    SqlHelper.ToChar(table["card_num"])));

                // Sums points_price only over reservations whose collection_date is null, so
                // collected prizes no longer count as reserved.
                DataTable reserved = Globals.SelectDataTable(string.Format(
                    "SELECT c.code ||' '||c.description point_campaign, COALESCE(SUM(p.points_price),0) AS reserved_points"
                    + " FROM point_prize_reservations r "
                    + " JOIN point_campaign_prizes p ON r.point_campaign_prize_id = p.id"
                    + " JOIN point_campaigns c ON c.id=p.point_campaign_id "
                    + " WHERE r.card_num={0} AND r.collection_date IS NULL GROUP BY c.code,c.description ", SqlHelper.ToChar(table["card_num"])));

                // Rows are driven by the balance query, so a campaign that has uncollected
                // reservations but no balance row gets no line.
                foreach (DataRow row in dt.Rows)
                {
                    int reservedPoints = 0;
                    // Reserved rows are matched by the combined code-and-description text, because
                    // both queries build that text the same way. For example, balance 250 and an
                    // uncollected 100-point prize in the same campaign give one line showing 250
                    // and 100.
                    DataRow[] reservedRows = reserved.Select(string.Format("point_campaign={0}", SqlHelper.Quote(row["point_campaign"].ToString())));
                    if (reservedRows.Length > 0)
                    {
                        reservedPoints = SafeConvert.ToInt32(reservedRows[0]["reserved_points"]);
                    }

                    tableBalances.Rows.Add(new object[] { row["point_campaign"], row["i_points_balance"], reservedPoints, row["remaining_discount"] });
                }

                // This query applies no collection_date filter, so collected and uncollected
                // reservations are both listed.
                dt = Globals.SelectDataTable(string.Format(
                    "SELECT  r.id, c.code ||' '|| c.description point_campaign, a.code ||' '|| a.description point_prize, "
                    + "p.points_price, p.price, r.reservation_date, r.collection_date "
                    + "FROM point_prize_reservations r "
                    + "JOIN point_campaign_prizes p ON r.point_campaign_prize_id = p.id "
                    + "JOIN point_campaigns c ON c.id = p.point_campaign_id "
                    + "JOIN articles a ON a.id = p.article_id "
                    + "WHERE r.card_num = {0} ",
                     SqlHelper.ToChar(table["card_num"])));

                foreach (DataRow row in dt.Rows)
                {
                    // ItemArray is copied positionally, which relies on the SELECT column order
                    // matching tableReservations.
                    tableReservations.Rows.Add(row.ItemArray);
                }
            }
        }

        /// <summary>
        /// Shows the delete menu only for right-clicks on data rows. DevExpress uses negative row
        /// handles for group and special rows, and the RowHandle check leaves those out.
        /// </summary>
        private void vwPrizeReservations_RowClick(object sender, RowClickEventArgs e)
        {
            // If right-click is pressed:
            if (e.RowHandle >= 0 && (e.Button & MouseButtons.Right) != 0)
            {
                GridView gridView = (GridView)sender;
                DeleteRowMenu.Show(gridView.GridControl, e.HitInfo.HitPoint);
            }
        }

        /// <summary>
        /// Creates the context menu on first use and then reuses the same instance for every
        /// right-click.
        /// </summary>
        private ContextMenu DeleteRowMenu
        {
            get
            {
                if (deleteRowMenu != null) return deleteRowMenu;

                deleteRowMenu = new ContextMenu();

                MenuItem deleteMenuItem = new MenuItem(Trl.T("Delete Row"), new EventHandler(DeleteFocusedRow));

                deleteRowMenu.MenuItems.Add(deleteMenuItem);
                return deleteRowMenu;
            }
        }

        /// <summary>
        /// Deletes the focused reservation after two checks: it must not have been collected yet,
        /// and the user must confirm. "No" is the default button of the confirmation.
        /// </summary>
        private void DeleteFocusedRow(object sender, EventArgs e)
        {
            GridView gridView = (GridView)((GridControl)customersForm.GetControlByName("grdPrizeReservations")).MainView;
            // A null row means no row is focused, and nothing happens.
            DataRowView row = (DataRowView)gridView.GetRow(gridView.FocusedRowHandle);

            if (row == null)
            {
                return;
            }

            // The uppercase names resolve to the lowercase DataTable columns because column lookup
            // by name falls back to a case-insensitive match.
            if (row["COLLECTION_DATE"] != DBNull.Value)
            {
                QUAVORIXMessageBox.Show(customersForm, Trl.T("It's not possible to delete a prize reservation already collected!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            if (QUAVORIXMessageBox.Show(customersForm, Trl.T("Are you sure you want to delete this prize reservation?"), Trl.T("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }

            // The id value is formatted straight into the DELETE statement, which is sent through
            // Globals.Server.ExecuteSql to the database alias.
            string sql = string.Format("DELETE point_prize_reservations WHERE id = {0}", row["ID"]);

            Globals.Server.ExecuteSql(Globals.DbAlias, sql);

            // Update is called on the form's dbController once the row has been deleted on the
            // server.
            customersForm.dbController.Update();
        }

        /// <summary>
        /// Returns every value from the resource set for the current UI culture, loading it and
        /// falling back to parent cultures if needed. Each value is cast to string, so a non-string
        /// resource would throw.
        /// </summary>
        public string[] GetTsxsStrings()
        {
            List<string> lista = new List<string>();
            foreach (System.Collections.DictionaryEntry entry in Resources.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true))
            {
                lista.Add((string)entry.Value);
            }
            return lista.ToArray();
        }

        /// <summary>
        /// Created on first use by the DeleteRowMenu getter.
        /// </summary>
        private ContextMenu deleteRowMenu;
        /// <summary>
        /// Set in SetupCustomersForm and read by every customers-form handler.
        /// </summary>
        private CustomersForm customersForm;
    }
}
