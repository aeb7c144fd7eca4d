/*
 * Renranix integration setup form: its controls edit a single setup row, a grid on the second tab
 * edits the provider endpoints for that row, and a button runs a manual sync for chosen shops. The
 * constructor builds the controls, fills the shop picker, and reads the setup row and its enabled
 * providers. From those it builds a dictionary of provider consumers and hands it to a shared
 * synchronizer. The sync button first checks that an operator is chosen and that the provider list
 * is not empty. It then runs two passes over the checked shops: one for till credentials and one
 * for shop credentials, skipping shops the till pass already reached. Each successful login is
 * followed by four entity syncs, whose results go through DoSync and WriteResult into the results
 * box. Choosing a close payment shows or hides the credit-card fields, depending on that payment's
 * stored type.
 */
#define TRACE
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Plugin.Renranix.SharedClasses;
using Plugin.Renranix.SharedClasses.DataClasses;
using Plugin.Renranix.SharedClasses.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.Debug;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;
using Translation = QUAVORIX.Translation;

namespace Plugin.Renranix.Admin
{
    /// <summary>
    /// Setup form bound to RENRANIX_SETUP through dbController. The second tab edits
    /// RENRANIX_SETUP_PROVIDERS rows linked by ST_SETUP_ID.
    /// </summary>
    public class STSetupForm : FormBase
    {
        #region declaration

        /// <summary>
        /// Filled once in the constructor by LoadParameters. Nothing in this form reloads it after
        /// edits are saved, so provider changes made here take effect for sync only when the form
        /// is opened again.
        /// </summary>
        private STParameters _parameters;
        /// <summary>
        /// Keyed by provider code and built from _parameters.Providers. This same instance is
        /// passed to _providerSyncrhronizator.
        /// </summary>
        private Dictionary<string, IWebOrderProviderConsumer> _webOrderProviders;
        /// <summary>
        /// Created once in the constructor. Every login and entity sync in SyncUpdate_Click goes
        /// through this one object, one credential pair after another.
        /// </summary>
        private RenranixSync _providerSyncrhronizator;

        /// <summary>
        /// Designer container that owns contextMenuStrip1. It is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        public DevExpress.XtraTab.XtraTabControl TabControl;
        public DevExpress.XtraTab.XtraTabPage tabPageRenranixIntegrationSetup;
        /// <summary>
        /// Multiline log of the sync run. SyncUpdate_Click clears it before a run with checked
        /// shops, then appends to it from both passes, DoSync and WriteResult.
        /// </summary>
        private System.Windows.Forms.TextBox tbResults;
        private DbComboBox cmbSecurityProtocol;
        private QUAVORIXLabelControl lblSecurityProcotol;
        private QUAVORIXLabelControl lblOrderDoneNotifyInterval;
        protected DbTextEdit tbOrderDoneNotifyIntervalTime;
        protected DbTextEdit tbOrderDoneMaxNotifyNum;
        private QUAVORIXLabelControl lblOrderDoneMaxNotufyNum;
        private DbCheckEdit dbCheckEdit1;
        private QUAVORIXLabelControl quavorixLabelControl2;
        protected DbSearchComboBox dbSearchComboBox2;
        private QUAVORIXLabelControl lblVoucherArticle;
        protected DbSearchComboBox dbSearchComboBox1;
        private DbCheckEdit dbCheckEdit_BlinkBtn;
        private QUAVORIXLabelControl lblArtComment;
        protected DbSearchComboBox dbSearchComboBox_ArtComment;
        private QUAVORIXLabelControl lblAPIUrl;
        protected DbTextEdit tbAPIUrl;
        private QUAVORIXLabelControl lblServiceArticle;
        protected DbSearchComboBox cbServiceArticle;
        private QUAVORIXLabelControl lblSocketUrl;
        private QUAVORIXLabelControl label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblShopToSync;
        /// <summary>
        /// Checked list of shop ids filled by PopulateComboInit. Its EditValue is read twice in
        /// SyncUpdate_Click to build the till and shop IN lists.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit cbComboEditShopsToSync;
        private System.Windows.Forms.Button SyncUpdate;
        /// <summary>
        /// Its value must convert to a non-zero id, or SyncUpdate_Click stops before doing
        /// anything.
        /// </summary>
        protected DbSearchComboBox cbOperatorHidden;
        private QUAVORIXLabelControl lblHiddenOperator;
        private QUAVORIXLabelControl lblDeliveryArticle;
        private DbCheckEdit dbCheckEdit_PermitAutoClose;
        protected DbSearchComboBox cbDiscount;
        protected DbSearchComboBox cbComboDeliveryArticle;
        private DbCheckEdit chkAllowEmptyCustomer;
        protected DbTextEdit tbSocketIOServerUrl;
        private QUAVORIXLabelControl lblDiscount;
        private QUAVORIXLabelControl lblCreditCardToUse;
        /// <summary>
        /// Its SelectedIndexChanged handler decides whether lblCreditCardToUse and cbCreditCard are
        /// visible.
        /// </summary>
        protected DbComboBox cbClosePayment;
        private QUAVORIXLabelControl lblPayemntPaid;
        protected DbComboBox cbCreditCard;
        public DevExpress.XtraTab.XtraTabPage tabPageRenranixMultipleEndPoints;
        /// <summary>
        /// Grid over RENRANIX_SETUP_PROVIDERS, joined to the setup row through ST_SETUP_ID.
        /// LoadParameters reads its enabled rows only when the form is built.
        /// </summary>
        private DbGrid grdMultipleEndPoints;
        private DevExpress.XtraGrid.Views.Grid.GridView gridControlMultipleEndPoints;
        private DbCheckEdit chkForceTableUsageOrderPayed;

        #endregion declaration

        // CONSTRUCTOR --------------------------------------------------------------------------------

        #region CONSTRUCTOR

        public STSetupForm()
        {
            // Must run first, because PopulateComboInit fills cbComboEditShopsToSync, which is
            // created here.
            InitializeComponent();
            PopulateComboInit();

            // Parameters must be loaded before the provider dictionary and the synchronizer are
            // built, because both take their provider list from them.
            _parameters = LoadParameters();

            _webOrderProviders = new Dictionary<string, IWebOrderProviderConsumer>();
            // If two enabled providers share the same code, the last one read is kept, so the
            // form still opens.
            _parameters.Providers.ForEach(p => { _webOrderProviders[p.Code] = new WebOrderProviderConsumerBase(p); });

            // The synchronizer holds the same dictionary instance that SyncUpdate_Click checks for
            // emptiness.
            _providerSyncrhronizator = new RenranixSync(Globals.DbAlias, Globals.Server, _webOrderProviders, _parameters);
        }

        /// <summary>
        /// With no setup row, or more than one, this returns default parameters with no providers.
        /// The security protocol falls back to 0 when the column is empty.
        /// </summary>
        private STParameters LoadParameters()
        {
            // Defaults are returned unchanged whenever the single-row condition below fails.
            STParameters result = new STParameters();

            DataTable stSetup = Globals.SelectDataTable("SELECT * FROM renranix_setup");
            if (stSetup != null && stSetup.Rows.Count == 1)
            {
                DataRow row = stSetup.Rows[0];
                if (row != null)
                {
                    result.DeliveryArticleId = SafeConvert.ToInt32(row["delivery_article_id"]);
                    result.WebSocketUrl = SafeConvert.ToString(row["websocket_url"]);
                    result.ServiceArticleId = SafeConvert.ToInt32(row["service_article_id"]);
                    // A plain cast does not check that the number is a defined enum member. For
                    // example, a stored 3072, which the security-protocol combo lists as Tls 1.2,
                    // becomes the enum value 3072.
                    result.SecurityProtocol = (ZSecurityProcotolType)SafeConvert.ToInt32(row["security_protocol"], 0);

                    // Only enabled provider rows are read, and only when renranix_setup has
                    // exactly one row. Otherwise Providers stays empty and the sync button refuses
                    // to run.
                    DataTable providers = Globals.SelectDataTable($"SELECT * FROM renranix_setup_providers WHERE st_setup_id = {SafeConvert.ToInt32(row["Id"])} AND is_enabled = 1");
                    if (providers != null && providers.Rows.Count > 0)
                        foreach (DataRow p in providers.Rows)
                            result.Providers.Add(new RenranixSetupProvider() { Code = SafeConvert.ToString(p["weborder_code"]), Url = SafeConvert.ToString(p["weborder_url"]), IsEnabled = SafeConvert.ToBoolean(p["is_enabled"], false) });
                }
            }

            return result;
        }

        /// <summary>
        /// Called once from the constructor, so shops that gain credentials later appear only when
        /// the form is opened again.
        /// </summary>
        private void PopulateComboInit()
        {
            // Lists shops that have credentials on the shop itself or on any of its tills. The
            // same credential filters are repeated in both sync queries.
            DataTable shops = Globals.SelectDataTable("SELECT DISTINCT id, code, description FROM shops WHERE id IN (SELECT DISTINCT id FROM shops WHERE (websocket_auth_username IS NOT NULL AND websocket_auth_username <> '') AND (websocket_auth_password IS NOT NULL AND websocket_auth_password <> '')  UNION SELECT DISTINCT s.id FROM tills t LEFT JOIN shops s on s.id = t.shop_id WHERE (t.websocket_auth_username IS NOT NULL AND t.websocket_auth_username <> '') AND (t.websocket_auth_password IS NOT NULL AND t.websocket_auth_password <> '') ) ORDER by code ");
            // Clearing first keeps the list free of duplicates if this method is ever called
            // again.
            cbComboEditShopsToSync.Properties.Items.Clear();
            // Set this before any items are added, because SyncUpdate_Click casts EditValue
            // straight to List<object>.
            cbComboEditShopsToSync.Properties.EditValueType = DevExpress.XtraEditors.Repository.EditValueTypeCollection.List;

            if (shops.Rows.Count > 0)
            {
                foreach (DataRow dr in shops.Rows)
                {
                    // Each item's value is the raw id from the database and its caption is "(code)
                    // description". For example, code S01 and description Main show as "(S01)
                    // Main".
                    cbComboEditShopsToSync.Properties.Items.Add(dr["id"], $"({Convert.ToString(dr["code"])}) {Convert.ToString(dr["description"])}");
                }
            }
            else
            {
                // The placeholder uses id -1. If it is checked, -1 goes into the IN lists, matches
                // no till or shop, and both passes report that nothing is configured.
                cbComboEditShopsToSync.Properties.Items.Add(-1, " --- No Shops are configured to sync ---");
            }
        }
        #endregion CONSTRUCTOR

        #region Sync
        /// <summary>
        /// These values are compared with the payment_type column of payments in
        /// cbClosePayment_SelectedIndexChanged.
        /// </summary>
        public enum PaymentType
        {
            Cash = 1,
            CustomerCard = 2,
            /// <summary>
            /// This is the only member that the shown code compares against.
            /// </summary>
            CreditCard = 3,
            Voucher = 4,
            Cheque = 5,
            Debitor = 6,
            Subsidy = 7
        }

        /// <summary>
        /// Wired to SyncUpdate.Click in InitializeComponent. Everything runs on the UI thread, one
        /// credential pair at a time, and the hall warning is shown only after both passes.
        /// </summary>
        private void SyncUpdate_Click(object sender, EventArgs e)
        {
            // An EditValue of 0, including an empty value converted by SafeConvert, counts as no
            // operator chosen.
            if (SafeConvert.ToInt32(cbOperatorHidden.EditValue) == 0)
            {
                // The label turns red for a missing operator or an empty provider list. It is set
                // back to black only once both checks pass.
                lblHiddenOperator.ForeColor = Color.Red;
                MessageBox.Show(Translation.Trl.T("Select Operator to sync."));
                return;
            }

            // With the null-conditional, a null dictionary makes the comparison false, so only an
            // empty dictionary stops here. The constructor always assigns the dictionary.
            if (_webOrderProviders?.Count == 0)
            {
                lblHiddenOperator.ForeColor = Color.Red;
                MessageBox.Show(Translation.Trl.T("Providers list is empty, please insert valid provider(s) in configuration."));
                return;
            }

            lblHiddenOperator.ForeColor = Color.Black;

            // The cast to List<object> depends on EditValueType being set to List in
            // PopulateComboInit. With no shops checked, nothing runs and only the "no shop" line
            // is written.
            if (cbComboEditShopsToSync.EditValue != null && ((List<object>)cbComboEditShopsToSync.EditValue).Count > 0)
            {
                // Holds shop ids reached through a till login during the till pass. A shop reached
                // through two tills is added twice, which does not affect the Contains check.
                List<int> syncedShops = new List<int>();
                // Holds ready-formatted lines, each ending in a newline. They are concatenated
                // with no separator when shown.
                List<string> noHallShops = new List<string>();
                // The till-pass entry also names the till (three placeholders). The shop-pass
                // format below has only two and is passed through translation.
                const string NO_HALL_SHOP_CONFIGURATED_MESSAGE = "({0}) - {1} Till: {2}";
                // The newline is part of the translated format itself. Till-pass entries instead
                // get Environment.NewLine appended after formatting.
                string noHallShopMessage = Translation.Trl.T("({0}) - {1}" + Environment.NewLine);

                // Only the newest run stays in the log.
                tbResults.Clear();
                // ROW_NUMBER partitions the tills by username and password and keeps only row 1,
                // so each credential pair logs in and syncs once even when several tills share it.
                // The shop ids pass through SafeConvert.ToInt32, so only integers reach the IN
                // list.
                string sql = $"SELECT r.id, r.codedesc, r.shop_id, r.websocket_auth_username, r.websocket_auth_password, r.row_number_w FROM (SELECT t.id, CONCAT(t.code, CONCAT(' ', t.description)) codedesc, t.shop_id, t.websocket_auth_username, t.websocket_auth_password, ROW_NUMBER() OVER(PARTITION BY t.websocket_auth_username, t.websocket_auth_password  ORDER BY t.websocket_auth_username, t.websocket_auth_password) AS row_number_w FROM tills t WHERE (t.websocket_auth_username IS NOT NULL AND t.websocket_auth_username <> '') AND (t.websocket_auth_password IS NOT NULL AND t.websocket_auth_password <> '') AND shop_id IN ({string.Join(",", ((List<object>)cbComboEditShopsToSync.EditValue).Select(v => SafeConvert.ToInt32(v)))}) ) r WHERE r.row_number_w = 1 ORDER BY r.codedesc";
                DataTable foundTable = null;
                foundTable = Globals.SelectDataTable(sql);
                // Zero rows skips straight to the shop pass, after logging that no till is
                // configured.
                if (foundTable.Rows.Count > 0)
                {
                    // The finally block closes the wait form and re-enables the panel even if a
                    // sync call throws, so the form is never left locked.
                    try
                    {
                        // SyncUpdate sits inside groupBox1 within pnlControls. Disabling the panel
                        // therefore also blocks a second click while the run is in progress.
                        pnlControls.Enabled = false;
                        this.splashScreenManager.ShowWaitForm();
                        this.tbResults.AppendText($"START SYNCHRO{Environment.NewLine}");
                        this.tbResults.AppendText($"Founded {foundTable.Rows.Count} Credential in Tills to Sync.{Environment.NewLine}");

                        foreach (DataRow row in foundTable.Rows)
                        {
                            // Convert.ToInt32 here throws on DBNull, unlike the SafeConvert calls
                            // used elsewhere.
                            int id = Convert.ToInt32(row["id"]);
                            // Each lambda below captures this iteration's _shopId. DoSync invokes
                            // the lambda immediately, so it never runs with another row's value.
                            int _shopId = Convert.ToInt32(row["shop_id"]);
                            string codedesc = Convert.ToString(row["codedesc"]);
                            string username = Convert.ToString(row["websocket_auth_username"]);
                            string password = Convert.ToString(row["websocket_auth_password"]);

                            this.tbResults.AppendText($"{Environment.NewLine} --> SYNC Till ({id}) {codedesc}{Environment.NewLine}");
                            // This caption is replaced by each DoSync call, which shows the
                            // current entity instead.
                            splashScreenManager.SetWaitFormDescription($"RENRANIX SYNCHRO TILL: {codedesc}");

                            // Each credential pair gets its own login before its four syncs. A
                            // failed login is logged and the loop moves on to the next row.
                            if (_providerSyncrhronizator.STMLogin(username, password, out _, out _))
                            {
                                // The order is price levels, tables, categories, then products.
                                // Each step writes its own result, so a failed step does not stop
                                // the later ones.
                                DoSync(STSyncEntities.Pricelevels, () => _providerSyncrhronizator.SyncPricelevels(_shopId));
                                // The till pass calls SyncTables with 1 and the shop pass calls it
                                // with 0. Keep the two values distinct when changing either loop.
                                DoSync(STSyncEntities.Tables, () => _providerSyncrhronizator.SyncTables(_shopId, 1));
                                // No shop id is passed, so categories are sent once for every
                                // credential pair that logs in, whatever its shop.
                                DoSync(STSyncEntities.Categories, () => _providerSyncrhronizator.SyncCategories());
                                DoSync(STSyncEntities.Products, () => _providerSyncrhronizator.SyncProducts(_shopId));

                                // A shop is recorded only after a successful till login. If every
                                // till of a shop fails to log in, the shop pass below can still
                                // sync it.
                                syncedShops.Add(_shopId);
                                // Shops with no row in halls_shop_to_sync are collected, and after
                                // both passes they are reported in one message.
                                if (Globals.SelectDataTable($"SELECT * FROM halls_shop_to_sync WHERE shop_id = {_shopId}").Rows.Count == 0)
                                {
                                    // Reads the shop record only to get its code and description
                                    // for the warning text.
                                    DbDataRecord r = Globals.SelectRecord("SHOPS", _shopId);
                                    // For example, shop code S01, description Main and till "T1
                                    // Bar" give "(S01) - Main Till: T1 Bar" followed by a newline.
                                    noHallShops.Add(string.Format(NO_HALL_SHOP_CONFIGURATED_MESSAGE, r["code"], r["description"], codedesc) + Environment.NewLine);
                                }
                            }
                            else
                            {
                                // Only the username is written to the log on a failed login.
                                this.tbResults.AppendText($"SYNC Renranix Error loging with user:{username}{Environment.NewLine}");
                            }
                        }
                        this.tbResults.AppendText($"END SYNC{Environment.NewLine}");
                    }
                    finally
                    {
                        // CloseWaitForm runs before re-enabling the panel, on both normal exit and
                        // exception.
                        this.splashScreenManager.CloseWaitForm();
                        pnlControls.Enabled = true;
                    }
                }
                else
                {
                    Trace.Trc("Renranix - Sync: No till configured");
                    this.tbResults.AppendText($"NO TILL CONFIGURED TO SYNC{Environment.NewLine}");
                }

                // The same checked ids are converted again, so this IN list matches the till pass
                // exactly.
                sql = $"SELECT id, code, description, websocket_auth_username, websocket_auth_password FROM shops WHERE (websocket_auth_username IS NOT NULL AND websocket_auth_username <> '') AND (websocket_auth_password IS NOT NULL AND websocket_auth_password <> '')  AND id IN ({string.Join(",", ((List<object>)cbComboEditShopsToSync.EditValue).Select(v => SafeConvert.ToInt32(v)))}) ORDER by code";
                foundTable = null;
                foundTable = Globals.SelectDataTable(sql);
                if (foundTable.Rows.Count > 0)
                {
                    try
                    {
                        pnlControls.Enabled = false;
                        this.splashScreenManager.ShowWaitForm();
                        this.tbResults.AppendText($"START SYNCHRO{Environment.NewLine}");
                        this.tbResults.AppendText($"Founded {foundTable.Rows.Count} Credential in Shops to Sync.{Environment.NewLine}");

                        foreach (DataRow row in foundTable.Rows)
                        {
                            // Here the shop's own id comes from the id column, not from shop_id as
                            // in the till pass.
                            int _shopId = Convert.ToInt32(row["id"]);
                            string description = Convert.ToString(row["description"]);
                            string username = Convert.ToString(row["websocket_auth_username"]);
                            string password = Convert.ToString(row["websocket_auth_password"]);

                            // This check relies on the till pass running first: a shop already
                            // reached through one of its tills is not synced a second time with
                            // the shop's own credentials.
                            if (syncedShops.Contains(_shopId))
                            {
                                tbResults.AppendText($"SHOP {description} is already synced by till{Environment.NewLine}");
                                continue;
                            }

                            // The hall check runs before the login, so a shop is reported even if
                            // its login then fails.
                            if (Globals.SelectDataTable($"SELECT * FROM halls_shop_to_sync WHERE shop_id = {_shopId}").Rows.Count == 0)
                                noHallShops.Add(string.Format(noHallShopMessage, row["code"], description));

                            this.tbResults.AppendText($"{Environment.NewLine} --> SYNC Shop ({_shopId}) {description}{Environment.NewLine}");
                            splashScreenManager.SetWaitFormDescription($"RENRANIX SYNCHRO SHOP: {description}");

                            // A failed login here still leaves any earlier hall warning for this
                            // shop in noHallShops.
                            if (_providerSyncrhronizator.STMLogin(username, password, out _, out _))
                            {
                                DoSync(STSyncEntities.Pricelevels, () => _providerSyncrhronizator.SyncPricelevels(_shopId));
                                DoSync(STSyncEntities.Tables, () => _providerSyncrhronizator.SyncTables(_shopId, 0));
                                DoSync(STSyncEntities.Categories, () => _providerSyncrhronizator.SyncCategories());
                                DoSync(STSyncEntities.Products, () => _providerSyncrhronizator.SyncProducts(_shopId));
                            }
                            else
                            {
                                tbResults.AppendText($"SYNC Renranix Error loging with user:{username}{Environment.NewLine}");
                            }

                        }
                        // Each pass writes its own START and END markers, so a full run shows two
                        // blocks.
                        this.tbResults.AppendText($"END SYNC{Environment.NewLine}");
                    }
                    finally
                    {
                        this.splashScreenManager.CloseWaitForm();
                        pnlControls.Enabled = true;
                    }
                }
                else
                {
                    Trace.Trc("Renranix - Sync: No shop configured");
                    this.tbResults.AppendText($"NO SHOP CONFIGURED TO SYNC{Environment.NewLine}");
                }

                // This list holds entries from both passes. It is shown once, after all syncing is
                // done.
                if (noHallShops.Count > 0)
                {
                    // string.Empty is used as the separator because every entry already ends with
                    // a newline.
                    MessageBox.Show($"ATTENTION:\n The following shops don't have configurated halls: \n{string.Join(string.Empty, noHallShops)}", Translation.Trl.T("Shops without halls configurated"));
                }
            }
            else
            {
                // Reached when no shop is checked. Neither pass runs, the log is not cleared, and
                // no hall warning is possible.
                Trace.Trc("Renranix - Sync: No shop configured");
                this.tbResults.AppendText($"NO SHOP CONFIGURED TO SYNC{Environment.NewLine}");
            }

        }

        /// <summary>
        /// Shows the entity name on the wait form and in the log, runs the call, then writes its
        /// counts or its error.
        /// </summary>
        private void DoSync(STSyncEntities entity, Func<STMRespContent> func)
        {
            // The enum name is upper-cased for display. For example, STSyncEntities.Pricelevels
            // shows as "PRICELEVELS".
            splashScreenManager.SetWaitFormDescription($"RENRANIX SYNCHRO {entity.ToString().ToUpper()}");
            this.tbResults.AppendText($"SYNC {entity.ToString().ToUpper()}{Environment.NewLine}");
            // The call is synchronous. An exception from it leaves DoSync and ends the whole run
            // in SyncUpdate_Click, whose finally block then restores the panel.
            STMRespContent respData = func.Invoke();
            // Results are written after each entity, so the log grows step by step during a run.
            WriteResult(entity, respData);
        }

        /// <summary>
        /// A null response writes nothing. Any null result list is counted as 0. A non-empty Error
        /// is written in place of the counts.
        /// </summary>
        private void WriteResult(STSyncEntities entity, STMRespContent respData)
        {
            // When the response is null, the log shows only the "SYNC entity" header that DoSync
            // already wrote.
            if (respData != null)
            {
                if (String.IsNullOrEmpty(respData.Error))
                {
                    // For example, TotalSent 10, an updated list of 3 items and a null created
                    // list produce "SENT: 10", "UPDATED: 3" and "CREATED: 0".
                    this.tbResults.AppendText($"SYNC {entity.ToString().ToUpper()} RESULT: {Environment.NewLine}"
                                            + $" SENT:       {respData.TotalSent}{Environment.NewLine}"
                                            + $" UPDATED:    {(respData.updated != null ? SafeConvert.ToInt32(respData.updated.Count) : 0)}{Environment.NewLine}"
                                            + $" CREATED:    {(respData.created != null ? SafeConvert.ToInt32(respData.created.Count) : 0)}{Environment.NewLine}"
                                            + $" DELETED:    {(respData.deleted != null ? SafeConvert.ToInt32(respData.deleted.Count) : 0)}{Environment.NewLine}"
                                            + $" NOTUPDATED: {(respData.notupdated != null ? SafeConvert.ToInt32(respData.notupdated.Count) : 0)}{Environment.NewLine}"
                                            + $" UNCHANGED:  {(respData.unchanged != null ? SafeConvert.ToInt32(respData.unchanged.Count) : 0)}{Environment.NewLine}");
                }
                else
                {
                    // The raw error text takes the place of the count block for this entity only.
                    // Later entities are still synced.
                    this.tbResults.AppendText($"{respData.Error}{Environment.NewLine}");
                }
            }
        }
        #endregion Sync

        /// <summary>
        /// Wired in InitializeComponent. It runs whenever the selection changes, including when a
        /// loaded record sets the combo.
        /// </summary>
        private void cbClosePayment_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is treated as no selection, so the credit-card fields are hidden.
            if (cbClosePayment.SelectedItem != null && cbClosePayment.SelectedIndex > 0)
            {
                ImageComboBoxItem selectedPayment = cbClosePayment.SelectedItem;
                // When the value is null or DBNull, neither branch runs, so the credit-card fields
                // keep whatever visibility they had before.
                if (selectedPayment.Value != null && selectedPayment.Value != DBNull.Value)
                {
                    // The credit-card picker is shown only when the chosen payment's stored type
                    // equals PaymentType.CreditCard (3).
                    if (Convert.ToInt32(Globals.SelectRecord("payments", (selectedPayment.Value as DbComboBoxValue).ID).GetField("payment_type").OriginalValue) == (int)PaymentType.CreditCard)
                    {
                        lblCreditCardToUse.Visible = true;
                        cbCreditCard.Visible = true;
                        // Returns early so the hide branch is skipped.
                        return;
                    } else
                    {
                        // Any payment type other than CreditCard hides both credit-card controls.
                        lblCreditCardToUse.Visible = false;
                        cbCreditCard.Visible = false;
                    };
                }
            } else 
            {
                lblCreditCardToUse.Visible = false;
                cbCreditCard.Visible = false;
            }
        }

        /// <summary>
        /// Releases the designer components container, then lets the base form dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit dispose, not when running from a
            // finalizer. base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds all controls and attaches the SyncUpdate.Click and
        /// cbClosePayment.SelectedIndexChanged handlers. Renaming either handler method means
        /// updating its attachment here. The security-protocol combo stores the numeric values 0,
        /// 48, 192, 768, 3072 and 12288, which LoadParameters casts back to ZSecurityProcotolType.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::QUAVORIX.Admin.Components.WaitingForm), true, true);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabPageRenranixIntegrationSetup = new DevExpress.XtraTab.XtraTabPage();
            this.chkAllowEmptyCustomer = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.tbResults = new System.Windows.Forms.TextBox();
            this.cmbSecurityProtocol = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblSecurityProcotol = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblOrderDoneNotifyInterval = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tbOrderDoneNotifyIntervalTime = new QUAVORIX.Admin.Components.DbTextEdit();
            this.tbOrderDoneMaxNotifyNum = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOrderDoneMaxNotufyNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbCheckEdit1 = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.quavorixLabelControl2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbSearchComboBox2 = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVoucherArticle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbSearchComboBox1 = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.dbCheckEdit_BlinkBtn = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblArtComment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbSearchComboBox_ArtComment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblAPIUrl = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tbAPIUrl = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblServiceArticle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbServiceArticle = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblSocketUrl = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.label3 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblShopToSync = new System.Windows.Forms.Label();
            this.cbComboEditShopsToSync = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.SyncUpdate = new System.Windows.Forms.Button();
            this.cbOperatorHidden = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblHiddenOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDeliveryArticle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.dbCheckEdit_PermitAutoClose = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbDiscount = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbComboDeliveryArticle = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.tbSocketIOServerUrl = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDiscount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCreditCardToUse = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbClosePayment = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblPayemntPaid = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbCreditCard = new QUAVORIX.Admin.Components.DbComboBox();
            this.tabPageRenranixMultipleEndPoints = new DevExpress.XtraTab.XtraTabPage();
            this.grdMultipleEndPoints = new QUAVORIX.Admin.Components.DbGrid();
            this.gridControlMultipleEndPoints = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.chkForceTableUsageOrderPayed = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            this.tabPageRenranixIntegrationSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllowEmptyCustomer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSecurityProtocol.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOrderDoneNotifyIntervalTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOrderDoneMaxNotifyNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBox2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEdit_BlinkBtn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBox_ArtComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAPIUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServiceArticle.Properties)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbComboEditShopsToSync.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperatorHidden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEdit_PermitAutoClose.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDiscount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbComboDeliveryArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSocketIOServerUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbClosePayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreditCard.Properties)).BeginInit();
            this.tabPageRenranixMultipleEndPoints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMultipleEndPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMultipleEndPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkForceTableUsageOrderPayed.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.TabControl);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(968, 667);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "RENRANIX_SETUP";
            this.dbController.SearchColumnNames = new string[0];
            // 
            // splashScreenManager
            // 
            this.splashScreenManager.ClosingDelay = 500;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // TabControl
            // 
            this.TabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Margin = new System.Windows.Forms.Padding(2);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedTabPage = this.tabPageRenranixIntegrationSetup;
            this.TabControl.Size = new System.Drawing.Size(968, 667);
            this.TabControl.TabIndex = 68;
            this.TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageRenranixIntegrationSetup,
            this.tabPageRenranixMultipleEndPoints});
            // 
            // tabPageRenranixIntegrationSetup
            // 
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.chkForceTableUsageOrderPayed);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.chkAllowEmptyCustomer);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.tbResults);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.cmbSecurityProtocol);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblSecurityProcotol);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblOrderDoneNotifyInterval);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.tbOrderDoneNotifyIntervalTime);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.tbOrderDoneMaxNotifyNum);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblOrderDoneMaxNotufyNum);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.dbCheckEdit1);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.quavorixLabelControl2);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.dbSearchComboBox2);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblVoucherArticle);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.dbSearchComboBox1);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.dbCheckEdit_BlinkBtn);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblArtComment);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.dbSearchComboBox_ArtComment);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblAPIUrl);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.tbAPIUrl);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblServiceArticle);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.cbServiceArticle);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblSocketUrl);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.label3);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.groupBox1);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.cbOperatorHidden);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblHiddenOperator);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblDeliveryArticle);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.dbCheckEdit_PermitAutoClose);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.cbDiscount);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.cbComboDeliveryArticle);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.tbSocketIOServerUrl);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblDiscount);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblCreditCardToUse);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.cbClosePayment);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.lblPayemntPaid);
            this.tabPageRenranixIntegrationSetup.Controls.Add(this.cbCreditCard);
            this.tabPageRenranixIntegrationSetup.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageRenranixIntegrationSetup.Name = "tabPageRenranixIntegrationSetup";
            this.tabPageRenranixIntegrationSetup.Size = new System.Drawing.Size(966, 642);
            this.tabPageRenranixIntegrationSetup.Text = "Integration Setup";
            // 
            // chkAllowEmptyCustomer
            // 
            this.chkAllowEmptyCustomer.DbController = this.dbController;
            this.chkAllowEmptyCustomer.DbFieldName = "ALLOW_EMPTY_CUSTOMER";
            this.chkAllowEmptyCustomer.Location = new System.Drawing.Point(11, 159);
            this.chkAllowEmptyCustomer.Name = "chkAllowEmptyCustomer";
            this.chkAllowEmptyCustomer.Properties.AutoWidth = true;
            this.chkAllowEmptyCustomer.Properties.Caption = "Consenti import ordini senza cliente";
            this.chkAllowEmptyCustomer.Size = new System.Drawing.Size(192, 20);
            this.chkAllowEmptyCustomer.TabIndex = 102;
            // 
            // tbResults
            // 
            this.tbResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tbResults.Location = new System.Drawing.Point(11, 381);
            this.tbResults.Multiline = true;
            this.tbResults.Name = "tbResults";
            this.tbResults.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbResults.Size = new System.Drawing.Size(936, 254);
            this.tbResults.TabIndex = 101;
            // 
            // cmbSecurityProtocol
            // 
            this.cmbSecurityProtocol.ComboFillSql = null;
            this.cmbSecurityProtocol.DbController = this.dbController;
            this.cmbSecurityProtocol.DbFieldName = "SECURITY_PROTOCOL";
            this.cmbSecurityProtocol.LabelControl = this.lblSecurityProcotol;
            this.cmbSecurityProtocol.Location = new System.Drawing.Point(161, 9);
            this.cmbSecurityProtocol.Name = "cmbSecurityProtocol";
            this.cmbSecurityProtocol.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbSecurityProtocol.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("SystemDefault", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("SSL 3", 48, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Tls 1.0", 192, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Tls 1.1", 768, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Tls 1.2", 3072, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Tls 1.3", 12288, -1)});
            this.cmbSecurityProtocol.Properties.PopupSizeable = true;
            this.cmbSecurityProtocol.Size = new System.Drawing.Size(382, 20);
            this.cmbSecurityProtocol.TabIndex = 98;
            // 
            // lblSecurityProcotol
            // 
            this.lblSecurityProcotol.Appearance.Options.UseTextOptions = true;
            this.lblSecurityProcotol.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSecurityProcotol.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSecurityProcotol.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSecurityProcotol.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSecurityProcotol.Location = new System.Drawing.Point(11, 8);
            this.lblSecurityProcotol.Name = "lblSecurityProcotol";
            this.lblSecurityProcotol.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSecurityProcotol.Size = new System.Drawing.Size(85, 17);
            this.lblSecurityProcotol.TabIndex = 96;
            this.lblSecurityProcotol.Text = "Security Protocol";
            this.lblSecurityProcotol.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // lblOrderDoneNotifyInterval
            // 
            this.lblOrderDoneNotifyInterval.Appearance.Options.UseTextOptions = true;
            this.lblOrderDoneNotifyInterval.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderDoneNotifyInterval.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderDoneNotifyInterval.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOrderDoneNotifyInterval.Location = new System.Drawing.Point(573, 328);
            this.lblOrderDoneNotifyInterval.Name = "lblOrderDoneNotifyInterval";
            this.lblOrderDoneNotifyInterval.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderDoneNotifyInterval.Size = new System.Drawing.Size(277, 22);
            this.lblOrderDoneNotifyInterval.TabIndex = 100;
            this.lblOrderDoneNotifyInterval.Text = "Interval to send notification of closed order (seconds)";
            this.lblOrderDoneNotifyInterval.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbOrderDoneNotifyIntervalTime
            // 
            this.tbOrderDoneNotifyIntervalTime.DbController = this.dbController;
            this.tbOrderDoneNotifyIntervalTime.DbFieldName = "ORDER_DONE_INTERVAL_NOTIFY";
            this.tbOrderDoneNotifyIntervalTime.Location = new System.Drawing.Point(856, 330);
            this.tbOrderDoneNotifyIntervalTime.Name = "tbOrderDoneNotifyIntervalTime";
            this.tbOrderDoneNotifyIntervalTime.Size = new System.Drawing.Size(91, 20);
            this.tbOrderDoneNotifyIntervalTime.TabIndex = 99;
            // 
            // tbOrderDoneMaxNotifyNum
            // 
            this.tbOrderDoneMaxNotifyNum.DbController = this.dbController;
            this.tbOrderDoneMaxNotifyNum.DbFieldName = "ORDER_DONE_MAX_NOTIFY_NUMBER";
            this.tbOrderDoneMaxNotifyNum.Location = new System.Drawing.Point(856, 299);
            this.tbOrderDoneMaxNotifyNum.Name = "tbOrderDoneMaxNotifyNum";
            this.tbOrderDoneMaxNotifyNum.Size = new System.Drawing.Size(91, 20);
            this.tbOrderDoneMaxNotifyNum.TabIndex = 97;
            // 
            // lblOrderDoneMaxNotufyNum
            // 
            this.lblOrderDoneMaxNotufyNum.Appearance.Options.UseTextOptions = true;
            this.lblOrderDoneMaxNotufyNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderDoneMaxNotufyNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderDoneMaxNotufyNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOrderDoneMaxNotufyNum.Location = new System.Drawing.Point(573, 294);
            this.lblOrderDoneMaxNotufyNum.Name = "lblOrderDoneMaxNotufyNum";
            this.lblOrderDoneMaxNotufyNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderDoneMaxNotufyNum.Size = new System.Drawing.Size(246, 31);
            this.lblOrderDoneMaxNotufyNum.TabIndex = 95;
            this.lblOrderDoneMaxNotufyNum.Text = "Number of order notifications done\r\nMinumun value : 1 (single notify)";
            this.lblOrderDoneMaxNotufyNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbCheckEdit1
            // 
            this.dbCheckEdit1.DbController = this.dbController;
            this.dbCheckEdit1.DbFieldName = "TRS_COMMENT4MONITOR";
            this.dbCheckEdit1.Location = new System.Drawing.Point(573, 272);
            this.dbCheckEdit1.Name = "dbCheckEdit1";
            this.dbCheckEdit1.Properties.AutoWidth = true;
            this.dbCheckEdit1.Properties.Caption = "Aggiungi commento alla transazione";
            this.dbCheckEdit1.Size = new System.Drawing.Size(194, 20);
            this.dbCheckEdit1.TabIndex = 94;
            // 
            // quavorixLabelControl2
            // 
            this.quavorixLabelControl2.Appearance.Options.UseTextOptions = true;
            this.quavorixLabelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.quavorixLabelControl2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.quavorixLabelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.quavorixLabelControl2.Location = new System.Drawing.Point(573, 242);
            this.quavorixLabelControl2.Name = "quavorixLabelControl2";
            this.quavorixLabelControl2.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.quavorixLabelControl2.Size = new System.Drawing.Size(101, 26);
            this.quavorixLabelControl2.TabIndex = 92;
            this.quavorixLabelControl2.Text = "Article For Monitor";
            this.quavorixLabelControl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbSearchComboBox2
            // 
            this.dbSearchComboBox2.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM articles",
        "WHERE NOT EXISTS (SELECT 1 FROM shop_online_assortment WHERE article_id = articles.id)",
        "AND is_valid=1 ",
        "AND is_addition = 0",
        "ORDER BY code"};
            this.dbSearchComboBox2.DbController = this.dbController;
            this.dbSearchComboBox2.DbFieldName = "ARTICLE4MONITOR_ID";
            this.dbSearchComboBox2.EditWidth = 80;
            this.dbSearchComboBox2.Location = new System.Drawing.Point(680, 246);
            this.dbSearchComboBox2.Name = "dbSearchComboBox2";
            this.dbSearchComboBox2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbSearchComboBox2.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbSearchComboBox2.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbSearchComboBox2.Size = new System.Drawing.Size(267, 20);
            this.dbSearchComboBox2.TabIndex = 93;
            this.dbSearchComboBox2.ToOpenFormName = null;
            // 
            // lblVoucherArticle
            // 
            this.lblVoucherArticle.Appearance.Options.UseTextOptions = true;
            this.lblVoucherArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVoucherArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVoucherArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVoucherArticle.Location = new System.Drawing.Point(573, 216);
            this.lblVoucherArticle.Name = "lblVoucherArticle";
            this.lblVoucherArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVoucherArticle.Size = new System.Drawing.Size(79, 26);
            this.lblVoucherArticle.TabIndex = 90;
            this.lblVoucherArticle.Text = "Voucher Article";
            this.lblVoucherArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbSearchComboBox1
            // 
            this.dbSearchComboBox1.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM articles",
        "WHERE NOT EXISTS (SELECT 1 FROM shop_online_assortment WHERE article_id = articles.id)",
        "AND is_valid=1 ",
        "AND is_addition = 0",
        "ORDER BY code"};
            this.dbSearchComboBox1.DbController = this.dbController;
            this.dbSearchComboBox1.DbFieldName = "VOUCHER_ARTICLE_ID";
            this.dbSearchComboBox1.EditWidth = 80;
            this.dbSearchComboBox1.Location = new System.Drawing.Point(680, 220);
            this.dbSearchComboBox1.Name = "dbSearchComboBox1";
            this.dbSearchComboBox1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbSearchComboBox1.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbSearchComboBox1.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbSearchComboBox1.Size = new System.Drawing.Size(267, 20);
            this.dbSearchComboBox1.TabIndex = 91;
            this.dbSearchComboBox1.ToOpenFormName = null;
            // 
            // dbCheckEdit_BlinkBtn
            // 
            this.dbCheckEdit_BlinkBtn.DbController = this.dbController;
            this.dbCheckEdit_BlinkBtn.DbFieldName = "EXCLUDE_BLINK_BUTTON";
            this.dbCheckEdit_BlinkBtn.Location = new System.Drawing.Point(573, 195);
            this.dbCheckEdit_BlinkBtn.Name = "dbCheckEdit_BlinkBtn";
            this.dbCheckEdit_BlinkBtn.Properties.Caption = "Disabilita il Blink su pulsante tavoli";
            this.dbCheckEdit_BlinkBtn.Size = new System.Drawing.Size(186, 20);
            this.dbCheckEdit_BlinkBtn.TabIndex = 89;
            // 
            // lblArtComment
            // 
            this.lblArtComment.Appearance.Options.UseTextOptions = true;
            this.lblArtComment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblArtComment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblArtComment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblArtComment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblArtComment.Location = new System.Drawing.Point(573, 163);
            this.lblArtComment.Name = "lblArtComment";
            this.lblArtComment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblArtComment.Size = new System.Drawing.Size(79, 26);
            this.lblArtComment.TabIndex = 87;
            this.lblArtComment.Text = "Commento su Articolo";
            this.lblArtComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbSearchComboBox_ArtComment
            // 
            this.dbSearchComboBox_ArtComment.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM comments",
        "ORDER BY code"};
            this.dbSearchComboBox_ArtComment.DbController = this.dbController;
            this.dbSearchComboBox_ArtComment.DbFieldName = "ARTICLE_COMMENT_ID";
            this.dbSearchComboBox_ArtComment.EditWidth = 80;
            this.dbSearchComboBox_ArtComment.Location = new System.Drawing.Point(680, 167);
            this.dbSearchComboBox_ArtComment.Name = "dbSearchComboBox_ArtComment";
            this.dbSearchComboBox_ArtComment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbSearchComboBox_ArtComment.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbSearchComboBox_ArtComment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbSearchComboBox_ArtComment.Size = new System.Drawing.Size(267, 20);
            this.dbSearchComboBox_ArtComment.TabIndex = 88;
            this.dbSearchComboBox_ArtComment.ToOpenFormName = null;
            // 
            // lblAPIUrl
            // 
            this.lblAPIUrl.Appearance.Options.UseTextOptions = true;
            this.lblAPIUrl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAPIUrl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAPIUrl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAPIUrl.Location = new System.Drawing.Point(8, 70);
            this.lblAPIUrl.Name = "lblAPIUrl";
            this.lblAPIUrl.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAPIUrl.Size = new System.Drawing.Size(107, 26);
            this.lblAPIUrl.TabIndex = 85;
            this.lblAPIUrl.Text = "API URL";
            this.lblAPIUrl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAPIUrl
            // 
            this.tbAPIUrl.DbController = this.dbController;
            this.tbAPIUrl.DbFieldName = "RENRANIX_API_URL";
            this.tbAPIUrl.Location = new System.Drawing.Point(161, 74);
            this.tbAPIUrl.Name = "tbAPIUrl";
            this.tbAPIUrl.Size = new System.Drawing.Size(382, 20);
            this.tbAPIUrl.TabIndex = 86;
            // 
            // lblServiceArticle
            // 
            this.lblServiceArticle.Appearance.Options.UseTextOptions = true;
            this.lblServiceArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblServiceArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblServiceArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblServiceArticle.Location = new System.Drawing.Point(573, 94);
            this.lblServiceArticle.Name = "lblServiceArticle";
            this.lblServiceArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblServiceArticle.Size = new System.Drawing.Size(79, 26);
            this.lblServiceArticle.TabIndex = 83;
            this.lblServiceArticle.Text = "Service article";
            this.lblServiceArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbServiceArticle
            // 
            this.cbServiceArticle.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM articles",
        "WHERE EXISTS (SELECT 1 FROM shop_online_assortment WHERE article_id = articles.id)",
        "ORDER BY code"};
            this.cbServiceArticle.DbController = this.dbController;
            this.cbServiceArticle.DbFieldName = "SERVICE_ARTICLE_ID";
            this.cbServiceArticle.EditWidth = 80;
            this.cbServiceArticle.Location = new System.Drawing.Point(680, 98);
            this.cbServiceArticle.Name = "cbServiceArticle";
            this.cbServiceArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbServiceArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbServiceArticle.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbServiceArticle.Size = new System.Drawing.Size(267, 20);
            this.cbServiceArticle.TabIndex = 84;
            this.cbServiceArticle.ToOpenFormName = null;
            // 
            // lblSocketUrl
            // 
            this.lblSocketUrl.Appearance.Options.UseTextOptions = true;
            this.lblSocketUrl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSocketUrl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSocketUrl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSocketUrl.Location = new System.Drawing.Point(8, 38);
            this.lblSocketUrl.Name = "lblSocketUrl";
            this.lblSocketUrl.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSocketUrl.Size = new System.Drawing.Size(107, 26);
            this.lblSocketUrl.TabIndex = 68;
            this.lblSocketUrl.Text = "SocketIO server URL";
            this.lblSocketUrl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label3.Appearance.Options.UseFont = true;
            this.label3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.label3.Location = new System.Drawing.Point(8, 211);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label3.Size = new System.Drawing.Size(394, 14);
            this.label3.TabIndex = 79;
            this.label3.Text = "ATTENZIONE: occorre inserire le credenziali di accesso nei Negozi";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblShopToSync);
            this.groupBox1.Controls.Add(this.cbComboEditShopsToSync);
            this.groupBox1.Controls.Add(this.SyncUpdate);
            this.groupBox1.Location = new System.Drawing.Point(11, 225);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(532, 148);
            this.groupBox1.TabIndex = 74;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sync";
            // 
            // lblShopToSync
            // 
            this.lblShopToSync.AutoSize = true;
            this.lblShopToSync.Location = new System.Drawing.Point(6, 17);
            this.lblShopToSync.Name = "lblShopToSync";
            this.lblShopToSync.Size = new System.Drawing.Size(241, 13);
            this.lblShopToSync.TabIndex = 12;
            this.lblShopToSync.Text = "Select shops to send to synchronize with renranix";
            // 
            // cbComboEditShopsToSync
            // 
            this.cbComboEditShopsToSync.Location = new System.Drawing.Point(9, 33);
            this.cbComboEditShopsToSync.Name = "cbComboEditShopsToSync";
            this.cbComboEditShopsToSync.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbComboEditShopsToSync.Size = new System.Drawing.Size(250, 20);
            this.cbComboEditShopsToSync.TabIndex = 11;
            // 
            // SyncUpdate
            // 
            this.SyncUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.SyncUpdate.Location = new System.Drawing.Point(9, 59);
            this.SyncUpdate.Name = "SyncUpdate";
            this.SyncUpdate.Size = new System.Drawing.Size(250, 69);
            this.SyncUpdate.TabIndex = 10;
            this.SyncUpdate.Text = "Avvia sincronizzazione con Renranix";
            this.SyncUpdate.UseVisualStyleBackColor = true;
            this.SyncUpdate.Click += new System.EventHandler(this.SyncUpdate_Click);
            // 
            // cbOperatorHidden
            // 
            this.cbOperatorHidden.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM operators",
        "ORDER BY code"};
            this.cbOperatorHidden.DbController = this.dbController;
            this.cbOperatorHidden.DbFieldName = "HIDDEN_OPERATOR_ID";
            this.cbOperatorHidden.EditWidth = 80;
            this.cbOperatorHidden.Location = new System.Drawing.Point(680, 9);
            this.cbOperatorHidden.Name = "cbOperatorHidden";
            this.cbOperatorHidden.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOperatorHidden.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbOperatorHidden.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbOperatorHidden.Size = new System.Drawing.Size(267, 20);
            this.cbOperatorHidden.TabIndex = 76;
            this.cbOperatorHidden.ToOpenFormName = null;
            // 
            // lblHiddenOperator
            // 
            this.lblHiddenOperator.Appearance.Options.UseTextOptions = true;
            this.lblHiddenOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblHiddenOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblHiddenOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblHiddenOperator.Location = new System.Drawing.Point(573, 5);
            this.lblHiddenOperator.Name = "lblHiddenOperator";
            this.lblHiddenOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblHiddenOperator.Size = new System.Drawing.Size(87, 26);
            this.lblHiddenOperator.TabIndex = 75;
            this.lblHiddenOperator.Text = "Hidden Operator";
            this.lblHiddenOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDeliveryArticle
            // 
            this.lblDeliveryArticle.Appearance.Options.UseTextOptions = true;
            this.lblDeliveryArticle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDeliveryArticle.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDeliveryArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDeliveryArticle.Location = new System.Drawing.Point(573, 37);
            this.lblDeliveryArticle.Name = "lblDeliveryArticle";
            this.lblDeliveryArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDeliveryArticle.Size = new System.Drawing.Size(79, 26);
            this.lblDeliveryArticle.TabIndex = 77;
            this.lblDeliveryArticle.Text = "Delivery Article";
            this.lblDeliveryArticle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dbCheckEdit_PermitAutoClose
            // 
            this.dbCheckEdit_PermitAutoClose.DbController = this.dbController;
            this.dbCheckEdit_PermitAutoClose.DbFieldName = "PERMIT_AUTO_CLOSE";
            this.dbCheckEdit_PermitAutoClose.Location = new System.Drawing.Point(573, 131);
            this.dbCheckEdit_PermitAutoClose.Name = "dbCheckEdit_PermitAutoClose";
            this.dbCheckEdit_PermitAutoClose.Properties.Caption = "Permetti la chiusura automatica degli ordini già pagati";
            this.dbCheckEdit_PermitAutoClose.Size = new System.Drawing.Size(312, 20);
            this.dbCheckEdit_PermitAutoClose.TabIndex = 82;
            // 
            // cbDiscount
            // 
            this.cbDiscount.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM discounts",
        "ORDER BY code"};
            this.cbDiscount.DbController = this.dbController;
            this.cbDiscount.DbFieldName = "DISCOUNT_TO_APPLY_ID";
            this.cbDiscount.EditWidth = 80;
            this.cbDiscount.Location = new System.Drawing.Point(680, 69);
            this.cbDiscount.Name = "cbDiscount";
            this.cbDiscount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDiscount.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbDiscount.Size = new System.Drawing.Size(267, 20);
            this.cbDiscount.TabIndex = 73;
            this.cbDiscount.ToOpenFormName = null;
            // 
            // cbComboDeliveryArticle
            // 
            this.cbComboDeliveryArticle.ComboFillSql = new string[] {
        "SELECT id, code, description",
        "FROM articles",
        "WHERE EXISTS (SELECT 1 FROM shop_online_assortment WHERE article_id = articles.id)",
        "ORDER BY code"};
            this.cbComboDeliveryArticle.DbController = this.dbController;
            this.cbComboDeliveryArticle.DbFieldName = "DELIVERY_ARTICLE_ID";
            this.cbComboDeliveryArticle.EditWidth = 80;
            this.cbComboDeliveryArticle.Location = new System.Drawing.Point(680, 41);
            this.cbComboDeliveryArticle.Name = "cbComboDeliveryArticle";
            this.cbComboDeliveryArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbComboDeliveryArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbComboDeliveryArticle.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbComboDeliveryArticle.Size = new System.Drawing.Size(267, 20);
            this.cbComboDeliveryArticle.TabIndex = 78;
            this.cbComboDeliveryArticle.ToOpenFormName = null;
            // 
            // tbSocketIOServerUrl
            // 
            this.tbSocketIOServerUrl.DbController = this.dbController;
            this.tbSocketIOServerUrl.DbFieldName = "WEBSOCKET_URL";
            this.tbSocketIOServerUrl.Location = new System.Drawing.Point(161, 42);
            this.tbSocketIOServerUrl.Name = "tbSocketIOServerUrl";
            this.tbSocketIOServerUrl.Size = new System.Drawing.Size(382, 20);
            this.tbSocketIOServerUrl.TabIndex = 69;
            // 
            // lblDiscount
            // 
            this.lblDiscount.Appearance.Options.UseTextOptions = true;
            this.lblDiscount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDiscount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDiscount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDiscount.Location = new System.Drawing.Point(573, 65);
            this.lblDiscount.Name = "lblDiscount";
            this.lblDiscount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDiscount.Size = new System.Drawing.Size(91, 26);
            this.lblDiscount.TabIndex = 72;
            this.lblDiscount.Text = "Discount to Apply";
            this.lblDiscount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCreditCardToUse
            // 
            this.lblCreditCardToUse.Appearance.Options.UseTextOptions = true;
            this.lblCreditCardToUse.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCreditCardToUse.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCreditCardToUse.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCreditCardToUse.Location = new System.Drawing.Point(124, 127);
            this.lblCreditCardToUse.Name = "lblCreditCardToUse";
            this.lblCreditCardToUse.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCreditCardToUse.Size = new System.Drawing.Size(95, 26);
            this.lblCreditCardToUse.TabIndex = 81;
            this.lblCreditCardToUse.Text = "Credit Card to use";
            this.lblCreditCardToUse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbClosePayment
            // 
            this.cbClosePayment.ComboFillSql = new string[] {
        "SELECT id, cast(code as varchar(8))||\' - \'||description",
        "from payments order by code"};
            this.cbClosePayment.DbController = this.dbController;
            this.cbClosePayment.DbFieldName = "CLOSE_ORDER_PAYMENT_ID";
            this.cbClosePayment.Location = new System.Drawing.Point(231, 102);
            this.cbClosePayment.Name = "cbClosePayment";
            this.cbClosePayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbClosePayment.Properties.PopupSizeable = true;
            this.cbClosePayment.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbClosePayment.Size = new System.Drawing.Size(312, 20);
            this.cbClosePayment.TabIndex = 71;
            this.cbClosePayment.SelectedIndexChanged += new System.EventHandler(this.cbClosePayment_SelectedIndexChanged);
            // 
            // lblPayemntPaid
            // 
            this.lblPayemntPaid.Appearance.Options.UseTextOptions = true;
            this.lblPayemntPaid.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPayemntPaid.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPayemntPaid.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPayemntPaid.Location = new System.Drawing.Point(8, 98);
            this.lblPayemntPaid.Name = "lblPayemntPaid";
            this.lblPayemntPaid.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPayemntPaid.Size = new System.Drawing.Size(211, 26);
            this.lblPayemntPaid.TabIndex = 70;
            this.lblPayemntPaid.Text = "Payment used to close already paid orders";
            this.lblPayemntPaid.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbCreditCard
            // 
            this.cbCreditCard.ComboFillSql = new string[] {
        "SELECT id, cast(code as varchar(8))||\' - \'||description",
        "from credit_cards order by code"};
            this.cbCreditCard.DbController = this.dbController;
            this.cbCreditCard.DbFieldName = "CREDIT_CARD_ID";
            this.cbCreditCard.Location = new System.Drawing.Point(231, 131);
            this.cbCreditCard.Name = "cbCreditCard";
            this.cbCreditCard.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCreditCard.Properties.PopupSizeable = true;
            this.cbCreditCard.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbCreditCard.Size = new System.Drawing.Size(312, 20);
            this.cbCreditCard.TabIndex = 80;
            // 
            // tabPageRenranixMultipleEndPoints
            // 
            this.tabPageRenranixMultipleEndPoints.Controls.Add(this.grdMultipleEndPoints);
            this.tabPageRenranixMultipleEndPoints.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageRenranixMultipleEndPoints.Name = "tabPageRenranixMultipleEndPoints";
            this.tabPageRenranixMultipleEndPoints.Size = new System.Drawing.Size(770, 576);
            this.tabPageRenranixMultipleEndPoints.Text = "EndPoints";
            // 
            // grdMultipleEndPoints
            // 
            this.grdMultipleEndPoints.CanMerge = true;
            this.grdMultipleEndPoints.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdMultipleEndPoints.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("WEBORDER_CODE", "Provider", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("WEBORDER_URL", "URL", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("IS_ENABLED", "Enabled", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdMultipleEndPoints.DbController = this.dbController;
            this.grdMultipleEndPoints.DbTableName = "RENRANIX_SETUP_PROVIDERS";
            this.grdMultipleEndPoints.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdMultipleEndPoints.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdMultipleEndPoints.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdMultipleEndPoints.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdMultipleEndPoints.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdMultipleEndPoints.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdMultipleEndPoints.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdMultipleEndPoints.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdMultipleEndPoints.ForeignKeyField = "ST_SETUP_ID";
            this.grdMultipleEndPoints.Location = new System.Drawing.Point(17, 14);
            this.grdMultipleEndPoints.MainView = this.gridControlMultipleEndPoints;
            this.grdMultipleEndPoints.Name = "grdMultipleEndPoints";
            this.grdMultipleEndPoints.Size = new System.Drawing.Size(945, 481);
            this.grdMultipleEndPoints.TabIndex = 24;
            this.grdMultipleEndPoints.UseEmbeddedNavigator = true;
            this.grdMultipleEndPoints.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridControlMultipleEndPoints});
            // 
            // gridControlMultipleEndPoints
            // 
            this.gridControlMultipleEndPoints.ActiveFilterEnabled = false;
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButton.BackColor = System.Drawing.Color.Silver;
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(212)))), ((int)(((byte)(212)))));
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButton.BorderColor = System.Drawing.Color.Silver;
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButton.ForeColor = System.Drawing.Color.Gray;
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButton.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButton.Options.UseBorderColor = true;
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButton.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButtonActive.BackColor = System.Drawing.Color.LightGray;
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButtonActive.BackColor2 = System.Drawing.Color.WhiteSmoke;
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButtonActive.BorderColor = System.Drawing.Color.LightGray;
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButtonActive.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.ColumnFilterButtonActive.Options.UseBorderColor = true;
            this.gridControlMultipleEndPoints.Appearance.DetailTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gridControlMultipleEndPoints.Appearance.DetailTip.ForeColor = System.Drawing.Color.Black;
            this.gridControlMultipleEndPoints.Appearance.DetailTip.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.DetailTip.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gridControlMultipleEndPoints.Appearance.Empty.ForeColor = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.Empty.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.Empty.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.gridControlMultipleEndPoints.Appearance.EvenRow.BackColor2 = System.Drawing.Color.GhostWhite;
            this.gridControlMultipleEndPoints.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.gridControlMultipleEndPoints.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gridControlMultipleEndPoints.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.EvenRow.Options.UseFont = true;
            this.gridControlMultipleEndPoints.Appearance.EvenRow.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.FilterCloseButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridControlMultipleEndPoints.Appearance.FilterCloseButton.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(118)))), ((int)(((byte)(170)))), ((int)(((byte)(225)))));
            this.gridControlMultipleEndPoints.Appearance.FilterCloseButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridControlMultipleEndPoints.Appearance.FilterCloseButton.ForeColor = System.Drawing.Color.Black;
            this.gridControlMultipleEndPoints.Appearance.FilterCloseButton.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.gridControlMultipleEndPoints.Appearance.FilterCloseButton.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.FilterCloseButton.Options.UseBorderColor = true;
            this.gridControlMultipleEndPoints.Appearance.FilterCloseButton.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.FilterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(80)))), ((int)(((byte)(135)))));
            this.gridControlMultipleEndPoints.Appearance.FilterPanel.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridControlMultipleEndPoints.Appearance.FilterPanel.ForeColor = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.FilterPanel.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.FilterPanel.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.FixedLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.gridControlMultipleEndPoints.Appearance.FixedLine.ForeColor = System.Drawing.Color.Black;
            this.gridControlMultipleEndPoints.Appearance.FixedLine.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.FixedLine.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(225)))));
            this.gridControlMultipleEndPoints.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.gridControlMultipleEndPoints.Appearance.FocusedCell.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.FocusedCell.Options.UseFont = true;
            this.gridControlMultipleEndPoints.Appearance.FocusedCell.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.FocusedRow.BackColor = System.Drawing.Color.Navy;
            this.gridControlMultipleEndPoints.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(178)))));
            this.gridControlMultipleEndPoints.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.FocusedRow.Options.UseFont = true;
            this.gridControlMultipleEndPoints.Appearance.FocusedRow.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.FooterPanel.BackColor = System.Drawing.Color.Silver;
            this.gridControlMultipleEndPoints.Appearance.FooterPanel.BorderColor = System.Drawing.Color.Silver;
            this.gridControlMultipleEndPoints.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.gridControlMultipleEndPoints.Appearance.FooterPanel.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.gridControlMultipleEndPoints.Appearance.FooterPanel.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.GroupButton.BackColor = System.Drawing.Color.Silver;
            this.gridControlMultipleEndPoints.Appearance.GroupButton.BorderColor = System.Drawing.Color.Silver;
            this.gridControlMultipleEndPoints.Appearance.GroupButton.ForeColor = System.Drawing.Color.Black;
            this.gridControlMultipleEndPoints.Appearance.GroupButton.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.GroupButton.Options.UseBorderColor = true;
            this.gridControlMultipleEndPoints.Appearance.GroupButton.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gridControlMultipleEndPoints.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(202)))), ((int)(((byte)(202)))));
            this.gridControlMultipleEndPoints.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.gridControlMultipleEndPoints.Appearance.GroupFooter.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.gridControlMultipleEndPoints.Appearance.GroupFooter.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.GroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.gridControlMultipleEndPoints.Appearance.GroupPanel.BackColor2 = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.GroupPanel.ForeColor = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.GroupPanel.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.GroupPanel.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.GroupRow.BackColor = System.Drawing.Color.Gray;
            this.gridControlMultipleEndPoints.Appearance.GroupRow.ForeColor = System.Drawing.Color.Silver;
            this.gridControlMultipleEndPoints.Appearance.GroupRow.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.GroupRow.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.HeaderPanel.BackColor = System.Drawing.Color.Silver;
            this.gridControlMultipleEndPoints.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.Silver;
            this.gridControlMultipleEndPoints.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.gridControlMultipleEndPoints.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gridControlMultipleEndPoints.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Gray;
            this.gridControlMultipleEndPoints.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.gridControlMultipleEndPoints.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.HideSelectionRow.Options.UseFont = true;
            this.gridControlMultipleEndPoints.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.HorzLine.BackColor = System.Drawing.Color.Silver;
            this.gridControlMultipleEndPoints.Appearance.HorzLine.ForeColor = System.Drawing.Color.Gray;
            this.gridControlMultipleEndPoints.Appearance.HorzLine.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.HorzLine.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.OddRow.BackColor2 = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.gridControlMultipleEndPoints.Appearance.OddRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.gridControlMultipleEndPoints.Appearance.OddRow.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.OddRow.Options.UseFont = true;
            this.gridControlMultipleEndPoints.Appearance.OddRow.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.Preview.BackColor = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.Preview.BackColor2 = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.Preview.ForeColor = System.Drawing.Color.Navy;
            this.gridControlMultipleEndPoints.Appearance.Preview.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.Preview.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.Row.BackColor = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.gridControlMultipleEndPoints.Appearance.Row.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.Row.Options.UseFont = true;
            this.gridControlMultipleEndPoints.Appearance.Row.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.RowSeparator.BackColor = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.RowSeparator.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.gridControlMultipleEndPoints.Appearance.RowSeparator.ForeColor = System.Drawing.Color.Gray;
            this.gridControlMultipleEndPoints.Appearance.RowSeparator.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.RowSeparator.Options.UseFont = true;
            this.gridControlMultipleEndPoints.Appearance.RowSeparator.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(10)))), ((int)(((byte)(138)))));
            this.gridControlMultipleEndPoints.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.gridControlMultipleEndPoints.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.SelectedRow.Options.UseFont = true;
            this.gridControlMultipleEndPoints.Appearance.SelectedRow.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.Appearance.VertLine.BackColor = System.Drawing.Color.Silver;
            this.gridControlMultipleEndPoints.Appearance.VertLine.ForeColor = System.Drawing.Color.Gray;
            this.gridControlMultipleEndPoints.Appearance.VertLine.Options.UseBackColor = true;
            this.gridControlMultipleEndPoints.Appearance.VertLine.Options.UseForeColor = true;
            this.gridControlMultipleEndPoints.GridControl = this.grdMultipleEndPoints;
            this.gridControlMultipleEndPoints.Name = "gridControlMultipleEndPoints";
            this.gridControlMultipleEndPoints.OptionsCustomization.AllowFilter = false;
            this.gridControlMultipleEndPoints.OptionsCustomization.AllowGroup = false;
            this.gridControlMultipleEndPoints.OptionsCustomization.AllowSort = false;
            this.gridControlMultipleEndPoints.OptionsMenu.EnableColumnMenu = false;
            this.gridControlMultipleEndPoints.OptionsMenu.EnableFooterMenu = false;
            this.gridControlMultipleEndPoints.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridControlMultipleEndPoints.OptionsView.EnableAppearanceEvenRow = true;
            this.gridControlMultipleEndPoints.OptionsView.EnableAppearanceOddRow = true;
            this.gridControlMultipleEndPoints.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridControlMultipleEndPoints.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridControlMultipleEndPoints.OptionsView.ShowGroupPanel = false;
            // 
            // chkForceTableUsageOrderPayed
            // 
            this.chkForceTableUsageOrderPayed.DbController = this.dbController;
            this.chkForceTableUsageOrderPayed.DbFieldName = "FORCETABLEUSAGEORDERPAYED";
            this.chkForceTableUsageOrderPayed.Location = new System.Drawing.Point(11, 184);
            this.chkForceTableUsageOrderPayed.Name = "chkForceTableUsageOrderPayed";
            this.chkForceTableUsageOrderPayed.Properties.AutoWidth = true;
            this.chkForceTableUsageOrderPayed.Properties.Caption = "Consenti forzatura tavolo in transazione per ordini già pagati da renranix";
            this.chkForceTableUsageOrderPayed.Size = new System.Drawing.Size(368, 20);
            this.chkForceTableUsageOrderPayed.TabIndex = 104;
            // 
            // STSetupForm
            // 
            this.AutoResize = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(968, 667);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.MenuText = "Setup";
            this.MinimumSize = new System.Drawing.Size(886, 510);
            this.Name = "STSetupForm";
            this.RibbonBigButton = true;
            this.RibbonPageName = "Renranix integration";
            this.Text = "Renranix Integration Setup";
            this.Controls.SetChildIndex(this.pnlControls, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            this.tabPageRenranixIntegrationSetup.ResumeLayout(false);
            this.tabPageRenranixIntegrationSetup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAllowEmptyCustomer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSecurityProtocol.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOrderDoneNotifyIntervalTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbOrderDoneMaxNotifyNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBox2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEdit_BlinkBtn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbSearchComboBox_ArtComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAPIUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServiceArticle.Properties)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbComboEditShopsToSync.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperatorHidden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbCheckEdit_PermitAutoClose.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDiscount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbComboDeliveryArticle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbSocketIOServerUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbClosePayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreditCard.Properties)).EndInit();
            this.tabPageRenranixMultipleEndPoints.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMultipleEndPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlMultipleEndPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkForceTableUsageOrderPayed.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
