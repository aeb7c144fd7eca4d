/*
 * Binds one till record's self-checkout settings to editors and child grids through the shared
 * dbController, with each child grid tied to its table by a TILL_ID or TABLET_TILL_ID foreign key.
 * InitializeComponent builds two top tabs: the self-checkout configuration, with two inner pages,
 * and the tablet page. When data arrives, DataSourceChanged handlers pad the item-display and
 * status grids so each known code has a row. Load handlers fill their combo captions, and Click
 * handlers flip boolean cells. DbController_AssignUnboundedControls, given the loaded table, picks
 * the visible top tab from the till type, and DbController_SaveExtraRecordData sets sco_version on
 * new records.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Plugin.SelfCheckout.SharedClasses;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Constants = Plugin.SelfCheckout.SharedClasses.Constants;

namespace Plugin.SelfCheckout.Admin
{
    /// <summary>
    /// Settings page for one till record, showing either the self-checkout pages or the tablet page
    /// depending on the till's type.
    /// </summary>
    public class InjectedTillsForm : FormBase
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Outer tab control holding xtpSCOConf and xtpSCOTablet; only their PageVisible is changed
        /// at run time, by DbController_AssignUnboundedControls.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private QUAVORIXLabelControl lblSCOPricelevels;
        private DbGrid grdSCOPricelevels;
        private GridView vwSCOPricelevels;
        private DbGrid grdSCOItemDisplay;
        private GridView vwSCOItemDisplay;
        private DevExpress.XtraEditors.GroupControl gcOutOfOrder;
        protected DbMultiLanguageEdit medOutOfOrder;
        protected QUAVORIXLabelControl lblOutOfOrderMessage;
        private DevExpress.XtraTab.XtraTabPage xtpSCOConf;
        private DevExpress.XtraTab.XtraTabPage xtpSCOTablet;
        private DevExpress.XtraEditors.GroupControl grpSCOTablet;
        private DbGrid grdSCOTabletTills;
        private GridView gvSCOTabletTills;
        protected QUAVORIXLabelControl lblShortDescription;
        private DevExpress.XtraEditors.GroupControl gcRandomControl;
        private DbTextEdit teAboveAmount;
        protected QUAVORIXLabelControl lblAboveAmount;
        private DbTextEdit teEveryNrTransactions;
        protected QUAVORIXLabelControl lblEveryNrTransactions;
        protected DbMultiLanguageEdit medDescription;
        protected QUAVORIXLabelControl lblControlMessage;
        private DbCheckEdit chkRandomControl;
        private DevExpress.XtraEditors.GroupControl gcOverrideColorsConfiguration;
        private DbGrid grdSCOLedColors;
        private GridView vwSCOLedColors;
        protected QUAVORIXLabelControl lblShortDescriptionOverride;
        private DevExpress.XtraTab.XtraTabControl tabControlTillSCO;
        private DevExpress.XtraTab.XtraTabPage tpTillConfigPage1;
        private DevExpress.XtraTab.XtraTabPage tpTillConfigPage2;
        private DevExpress.XtraEditors.GroupControl gcOperator;
        private QUAVORIXLabelControl lblAdministratorPassword;
        private DbTextEdit edAdministratorPassword;
        private QUAVORIXLabelControl lblSCOOperator;
        private DbSearchComboBox cbSCOOperator;
        private DbTextEdit teTillsPerPage;
        protected QUAVORIXLabelControl lblTillsPerPage;
        private DevExpress.XtraEditors.GroupControl gcEnableStatus;
        private DbGrid grdStatusConfiguration;
        /// <summary>
        /// Main view of grdStatusConfiguration; the status handlers reach it through
        /// grdStatusConfiguration.MainView rather than by this field.
        /// </summary>
        private GridView gridView2;
        protected QUAVORIXLabelControl lblStatusConfiguration;
        protected QUAVORIXLabelControl lblGroupOverride;
        private DbComboBox cbUsedGroupOverride;
        /// <summary>
        /// Created hidden with no controller or field; it is bound only by
        /// ProcessBackwardCompatibility.
        /// </summary>
        private DbCheckEdit chkMultiPriceLevels;

        /// <summary>
        /// Maps receipt item code to its translated caption. ListDictionary keeps insertion order,
        /// so combos and added rows follow ascending code order.
        /// </summary>
        readonly ListDictionary itemDescriptions = new ListDictionary();

        public InjectedTillsForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it writes to chkMultiPriceLevels and
            // dbController wiring that InitializeComponent creates; before that call the checkbox
            // field is still null.
            ProcessBackwardCompatibility();
        }

        private void ProcessBackwardCompatibility()
        {
            // The multi price level checkbox is bound only when the tills table has the
            // allow_multi_plevels column. Otherwise it stays hidden with no field, so saving never
            // touches a missing column. The designer is skipped because it has no server.
            if (!DesignMode && Globals.Server != null && SCOAdminPlugin.CheckColumnPresence("tills", "allow_multi_plevels"))
            {
                chkMultiPriceLevels.Visible = true;
                // Uses the same controller as every designer-bound editor, so the checkbox value
                // is loaded and saved with the rest of the till record.
                chkMultiPriceLevels.DbController = dbController;
                chkMultiPriceLevels.DbFieldName = "ALLOW_MULTI_PLEVELS";
            }
        }

        /// <summary>
        /// Fills the code-to-caption list shared by GetSCOItemCombo and
        /// grdSCOItemDisplay_DataSourceChanged; whichever of them runs first does the fill, and the
        /// other reuses it.
        /// </summary>
        private void PrepareItemDescriptions()
        {
            // The codes are filled once per form. Code 16 depends on AddTaxes as it stands at that
            // first call, so the list can have a gap at 16.
            if (itemDescriptions.Count > 0)
                return;
            // Keys are the stored ITEM_CODE values; captions go through Trl.T once, so they stay
            // in the language that was current at the first fill.
            itemDescriptions.Add(1, Trl.T("Articles"));
            itemDescriptions.Add(2, Trl.T("Automatic articles"));
            itemDescriptions.Add(3, Trl.T("Subsidized article"));
            itemDescriptions.Add(4, Trl.T("Discounts"));
            itemDescriptions.Add(5, Trl.T("Menu"));
            itemDescriptions.Add(6, Trl.T("Article comments"));
            itemDescriptions.Add(7, Trl.T("Payments"));
            itemDescriptions.Add(8, Trl.T("Transaction causals"));
            itemDescriptions.Add(9, Trl.T("Course indicators"));
            itemDescriptions.Add(10, Trl.T("Table description"));
            itemDescriptions.Add(11, Trl.T("Promotions"));
            itemDescriptions.Add(12, Trl.T("Negative articles"));
            itemDescriptions.Add(13, Trl.T("Menu articles"));
            itemDescriptions.Add(14, Trl.T("Customer"));
            itemDescriptions.Add(15, Trl.T("Subsidy"));
            // Example: with AddTaxes false the list holds 21 entries and runs 15 then 17, so the
            // grid gets no padded row for 16 and the combo has no caption for it.
            if (QUAVORIX.Admin.Admin.AddTaxes)
                itemDescriptions.Add(16, Trl.T("Tax subtotal"));
            itemDescriptions.Add(17, Trl.T("Offered articles"));
            itemDescriptions.Add(18, Trl.T("Discarded articles"));
            itemDescriptions.Add(19, Trl.T("Voided articles"));
            itemDescriptions.Add(20, Trl.T("Voided menus"));
            itemDescriptions.Add(21, Trl.T("Voided article comments"));
            itemDescriptions.Add(22, Trl.T("Voided menu article"));
        }

        /// <summary>
        /// Combo entries for ITEM_CODE, in code order, with translated captions.
        /// </summary>
        private ComboItem[] GetSCOItemCombo()
        {
            // Called here too so the combo is complete even when Load fires before any data source
            // change.
            PrepareItemDescriptions();
            List<ComboItem> result = new List<ComboItem>();
            foreach (int k in itemDescriptions.Keys)
            {
                // Each value is stored as object in the ListDictionary, so ToString gives back the
                // translated caption.
                result.Add(new ComboItem(k, itemDescriptions[k].ToString()));
            }
            return result.ToArray();
        }

        private void grdSCOItemDisplay_DataSourceChanged(object sender, EventArgs e)
        {
            GridView view = grdSCOItemDisplay.MainView;
            // BeginUpdate holds redraw until the matching EndUpdate below, so appending many rows
            // repaints once.
            view.BeginUpdate();
            PrepareItemDescriptions();
            // Makes the grid hold one row per known code. Each code missing from the loaded rows
            // is appended with HIDE_LINE false, so nothing is hidden until the user ticks it.
            // Codes already present are left as they are.
            foreach (int k in itemDescriptions.Keys)
            {
                bool exists = false;
                // Linear scan per code; with 22 codes and at most as many rows, this is at most 22
                // × 22 checks.
                for (int i = 0; i < view.DataRowCount; i++)
                {
                    // Convert.ToInt32 throws on DBNull, so every loaded row is expected to carry
                    // an ITEM_CODE.
                    if (Convert.ToInt32(view.GetDataRow(i)["ITEM_CODE"]) == k)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    // The new row is committed first and then read back as the last data row, so
                    // its key and default can be set.
                    view.AddNewRow();
                    view.UpdateCurrentRow();
                    DataRow r = view.GetDataRow(view.DataRowCount - 1);
                    r["ITEM_CODE"] = k;
                    r["HIDE_LINE"] = false;
                }
            }
            view.EndUpdate();
        }

        /// <summary>
        /// Same fill as the item grid, for each status from GetListSCOStatus. Missing statuses get
        /// ENABLED and ALERT both true, so adding a row never changes behaviour from an all-on
        /// default.
        /// </summary>
        private void grdStatusConfiguration_DataSourceChanged(object sender, EventArgs e)
        {
            GridView view = grdStatusConfiguration.MainView;
            view.BeginUpdate();
            foreach (var status in Constants.GetListSCOStatus())
            {
                // The enum's integer is the stored key, the same value GetStatusItemCombo uses, so
                // padded rows show their translated caption.
                int k = (int)status;
                bool exists = false;
                // Same linear scan as the item grid: at most one pass over the rows for each
                // status.
                for (int i = 0; i < view.DataRowCount; i++)
                {
                    if (Convert.ToInt32(view.GetDataRow(i)["SCO_STATUS"]) == k)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    view.AddNewRow();
                    view.UpdateCurrentRow();
                    DataRow r = view.GetDataRow(view.DataRowCount - 1);
                    r["SCO_STATUS"] = k;
                    r["ENABLED"] = true;
                    r["ALERT"] = true;
                }
            }
            view.EndUpdate();
        }

        private void grdStatusConfiguration_Load(object sender, EventArgs e)
        {
            // Maps stored SCO_STATUS numbers to translated names in the column's combo; the status
            // grid gets its combo only here.
            ComboItem[] a = GetStatusItemCombo();
            grdStatusConfiguration.DbColumns["SCO_STATUS"].ComboItems.AddRange(a);
        }

        private void grdStatusConfiguration_Click(object sender, EventArgs e)
        {
            // Shares the toggle pattern of grdSCOItemDisplay_Click: read the focused row, drop
            // focus, then write the column's value straight into that DataRow.
            GridView view = grdStatusConfiguration.MainView;
            // A click with no focused data row does nothing.
            DataRow row = view.GetDataRow(view.FocusedRowHandle);
            if (row == null)
                return;
            // Focus is moved off the row before the value is flipped. The flip then goes straight
            // to the DataRow read above.
            view.FocusedRowHandle = Int32.MinValue;
            // The boolean columns are toggled by a single click rather than by an editor;
            // SafeConvert treats the stored value as a bool before inverting it.
            if (view.FocusedColumn.FieldName.ToUpper() == "ENABLED")
                row["ENABLED"] = !SafeConvert.ToBoolean(row["ENABLED"]);
            // Both checks run, but a column has one field name, so at most one of them matches;
            // clicks on SCO_STATUS change nothing.
            if (view.FocusedColumn.FieldName.ToUpper() == "ALERT")
                row["ALERT"] = !SafeConvert.ToBoolean(row["ALERT"]);
        }

        private void grdSCOItemDisplay_Load(object sender, EventArgs e)
        {
            // Fills ITEM_CODE captions in ascending code order from the shared list, so padded
            // codes and loaded codes show the same text.
            ComboItem[] a = GetSCOItemCombo();
            grdSCOItemDisplay.DbColumns["ITEM_CODE"].ComboItems.AddRange(a);
        }

        private void grdSCOItemDisplay_Click(object sender, EventArgs e)
        {
            GridView view = grdSCOItemDisplay.MainView;
            DataRow row = view.GetDataRow(view.FocusedRowHandle);
            if (row == null)
                return;
            // Focus is dropped before the flip, as in the status grid.
            view.FocusedRowHandle = Int32.MinValue;
            // Only HIDE_LINE toggles; a click on the ITEM_CODE column changes nothing.
            if (view.FocusedColumn.FieldName.ToUpper() == "HIDE_LINE")
                row["HIDE_LINE"] = !SafeConvert.ToBoolean(row["HIDE_LINE"]);
        }

        /// <summary>
        /// Status combo entries use the enum's integer as value and its translated name as text,
        /// matching the SCO_STATUS values stored by the fill above.
        /// </summary>
        private ComboItem[] GetStatusItemCombo()
        {
            // The order of GetListSCOStatus decides the order of the combo entries.
            List<SharedClasses.Enums.ScoStatusValues> source = Constants.GetListSCOStatus();
            List<ComboItem> result = new List<ComboItem>();
            foreach (SharedClasses.Enums.ScoStatusValues value in source)
            {
                // Trl.TrlEnum gives the translated name of the enum value, which becomes the
                // entry's display text.
                result.Add(new ComboItem((int)value, Trl.TrlEnum(value)));
            }
            return result.ToArray();
        }

        /// <summary>
        /// The LED colour grid shows the same status captions as the status grid.
        /// </summary>
        private void grdSCOLedColors_DataSourceChanged(object sender, EventArgs e)
        {
            ComboItem[] a = GetStatusItemCombo();
            // Clear comes first, so each data source change replaces the entries rather than
            // adding another set; this handler is the LED grid's only combo fill.
            grdSCOLedColors.DbColumns["SCO_STATUS"].ComboItems.Clear();
            grdSCOLedColors.DbColumns["SCO_STATUS"].ComboItems.AddRange(a);
        }

        /// <summary>
        /// Reads TILL_TYPE and SHOP_ID from OriginalValue, the values as loaded, so edits not yet
        /// saved do not switch pages.
        /// </summary>
        public void DbController_AssignUnboundedControls(DbDataTable table)
        {
            if (table.RecordCount == 1)
            {
                // Page choice applies only when exactly one till is loaded. A tablet till gets the
                // tablet page, a self-checkout till gets the self-checkout pages, and any other
                // type gets neither.
                if (SafeConvert.ToInt32(table.GetRecord(0).GetField("TILL_TYPE").OriginalValue) == (int)DbTill.Types.ShopTablet)
                {
                    xtpSCOTablet.PageVisible = true;
                    xtpSCOConf.PageVisible = false;
                    // The tablet may only pick enabled tills of type 13 that belong to its own
                    // shop, so this lookup is rebuilt from the loaded record's SHOP_ID each time.
                    grdSCOTabletTills.DbColumns[0].LookupSql = new string[]
                    {
                        "SELECT id, cast(code AS VARCHAR(20)) || ' ' || description ",
                        "FROM tills ",
                        $"WHERE enabled = 1 AND shop_id = {SafeConvert.ToInt32(table.GetRecord(0).GetField("SHOP_ID").OriginalValue)} ",
                        "AND till_type IN (13) "
                    };
                    // Called after LookupSql is replaced, so the tills combo loads the rows of the
                    // newly loaded shop.
                    grdSCOTabletTills.RefreshComboValues("description");
                }
                else if (SafeConvert.ToInt32(table.GetRecord(0).GetField("TILL_TYPE").OriginalValue) == (int)DbTill.Types.TillSelfCheckout)
                {
                    xtpSCOTablet.PageVisible = false;
                    xtpSCOConf.PageVisible = true;
                }
                else
                {
                    xtpSCOTablet.PageVisible = false;
                    xtpSCOConf.PageVisible = false;
                }
            }
            // Runs whatever the record count, so the price level combo is refreshed even when no
            // page choice was made.
            grdSCOPricelevels.RefreshComboValues("pricelevel_id");
        }

        public void DbController_SaveExtraRecordData(DbDataRecord record)
        {
            // A record with no id field, or with id 0, is being inserted and starts with
            // sco_version 0. Existing records keep their stored version.
            if (!record.FieldPresent("id") || SafeConvert.ToInt32(record["id"]) == 0)
                record["sco_version"] = 0;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls are released by the base
            // class.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and SuspendLayout at the start, matched by EndInit and ResumeLayout at the
        /// end, bracket every property set, so each control applies them together. Each bound
        /// editor takes dbController plus a DbFieldName naming its column. Each grid takes a
        /// DbTableName, a ForeignKeyField and an OrderBy, and hides the navigator's edit buttons
        /// apart from its export button. cbUsedGroupOverride stores 1 to 4. teAboveAmount and
        /// teEveryNrTransactions default to "0". Both message editors cap input at 40 characters.
        /// grdSCOItemDisplay copies grdSCOPricelevels.Size, so grdSCOPricelevels must be sized
        /// first.
        /// </summary>
        private void InitializeComponent()
        {
            xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            xtpSCOConf = new DevExpress.XtraTab.XtraTabPage();
            tabControlTillSCO = new DevExpress.XtraTab.XtraTabControl();
            tpTillConfigPage2 = new DevExpress.XtraTab.XtraTabPage();
            cbUsedGroupOverride = new DbComboBox();
            lblGroupOverride = new QUAVORIXLabelControl();
            gcRandomControl = new DevExpress.XtraEditors.GroupControl();
            teAboveAmount = new DbTextEdit();
            lblAboveAmount = new QUAVORIXLabelControl();
            teEveryNrTransactions = new DbTextEdit();
            lblEveryNrTransactions = new QUAVORIXLabelControl();
            medDescription = new DbMultiLanguageEdit();
            lblControlMessage = new QUAVORIXLabelControl();
            chkRandomControl = new DbCheckEdit();
            gcOverrideColorsConfiguration = new DevExpress.XtraEditors.GroupControl();
            grdSCOLedColors = new DbGrid();
            vwSCOLedColors = new GridView();
            lblShortDescriptionOverride = new QUAVORIXLabelControl();
            tpTillConfigPage1 = new DevExpress.XtraTab.XtraTabPage();
            gcEnableStatus = new DevExpress.XtraEditors.GroupControl();
            grdStatusConfiguration = new DbGrid();
            gridView2 = new GridView();
            lblStatusConfiguration = new QUAVORIXLabelControl();
            gcOperator = new DevExpress.XtraEditors.GroupControl();
            lblAdministratorPassword = new QUAVORIXLabelControl();
            edAdministratorPassword = new DbTextEdit();
            lblSCOOperator = new QUAVORIXLabelControl();
            cbSCOOperator = new DbSearchComboBox();
            gcOutOfOrder = new DevExpress.XtraEditors.GroupControl();
            medOutOfOrder = new DbMultiLanguageEdit();
            lblOutOfOrderMessage = new QUAVORIXLabelControl();
            lblSCOPricelevels = new QUAVORIXLabelControl();
            grdSCOPricelevels = new DbGrid();
            vwSCOPricelevels = new GridView();
            grdSCOItemDisplay = new DbGrid();
            vwSCOItemDisplay = new GridView();
            xtpSCOTablet = new DevExpress.XtraTab.XtraTabPage();
            teTillsPerPage = new DbTextEdit();
            lblTillsPerPage = new QUAVORIXLabelControl();
            grpSCOTablet = new DevExpress.XtraEditors.GroupControl();
            grdSCOTabletTills = new DbGrid();
            gvSCOTabletTills = new GridView();
            lblShortDescription = new QUAVORIXLabelControl();
            chkMultiPriceLevels = new DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            xtpSCOConf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tabControlTillSCO).BeginInit();
            tabControlTillSCO.SuspendLayout();
            tpTillConfigPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cbUsedGroupOverride.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcRandomControl).BeginInit();
            gcRandomControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)teAboveAmount.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)teEveryNrTransactions.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)medDescription.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkRandomControl.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcOverrideColorsConfiguration).BeginInit();
            gcOverrideColorsConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grdSCOLedColors).BeginInit();
            ((System.ComponentModel.ISupportInitialize)vwSCOLedColors).BeginInit();
            tpTillConfigPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gcEnableStatus).BeginInit();
            gcEnableStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grdStatusConfiguration).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcOperator).BeginInit();
            gcOperator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)edAdministratorPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbSCOOperator.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gcOutOfOrder).BeginInit();
            gcOutOfOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)medOutOfOrder.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)grdSCOPricelevels).BeginInit();
            ((System.ComponentModel.ISupportInitialize)vwSCOPricelevels).BeginInit();
            ((System.ComponentModel.ISupportInitialize)grdSCOItemDisplay).BeginInit();
            ((System.ComponentModel.ISupportInitialize)vwSCOItemDisplay).BeginInit();
            xtpSCOTablet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)teTillsPerPage.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)grpSCOTablet).BeginInit();
            grpSCOTablet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)grdSCOTabletTills).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvSCOTabletTills).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkMultiPriceLevels.Properties).BeginInit();
            SuspendLayout();
            //
            // pnlControls
            //
            pnlControls.Controls.Add(xtraTabControl1);
            //
            // xtraTabControl1
            //
            xtraTabControl1.Dock = DockStyle.Fill;
            xtraTabControl1.Location = new System.Drawing.Point(2, 2);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = xtpSCOConf;
            xtraTabControl1.Size = new System.Drawing.Size(773, 597);
            xtraTabControl1.TabIndex = 4;
            xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtpSCOConf, xtpSCOTablet });
            //
            // xtpSCOConf
            //
            xtpSCOConf.Controls.Add(tabControlTillSCO);
            xtpSCOConf.Name = "xtpSCOConf";
            xtpSCOConf.Padding = new Padding(3);
            xtpSCOConf.Size = new System.Drawing.Size(767, 569);
            xtpSCOConf.Text = "Self-Checkout Configuration";
            //
            // tabControlTillSCO
            //
            tabControlTillSCO.Dock = DockStyle.Fill;
            tabControlTillSCO.Location = new System.Drawing.Point(3, 3);
            tabControlTillSCO.Name = "tabControlTillSCO";
            tabControlTillSCO.SelectedTabPage = tpTillConfigPage2;
            tabControlTillSCO.Size = new System.Drawing.Size(761, 563);
            tabControlTillSCO.TabIndex = 15;
            tabControlTillSCO.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { tpTillConfigPage1, tpTillConfigPage2 });
            //
            // tpTillConfigPage2
            //
            tpTillConfigPage2.Controls.Add(chkMultiPriceLevels);
            tpTillConfigPage2.Controls.Add(cbUsedGroupOverride);
            tpTillConfigPage2.Controls.Add(lblGroupOverride);
            tpTillConfigPage2.Controls.Add(gcRandomControl);
            tpTillConfigPage2.Controls.Add(gcOverrideColorsConfiguration);
            tpTillConfigPage2.Name = "tpTillConfigPage2";
            tpTillConfigPage2.Padding = new Padding(3);
            tpTillConfigPage2.Size = new System.Drawing.Size(755, 535);
            tpTillConfigPage2.Text = "SCO Configuration Page 2";
            //
            // cbUsedGroupOverride
            //
            cbUsedGroupOverride.ComboFillSql = null;
            cbUsedGroupOverride.DbController = dbController;
            cbUsedGroupOverride.DbFieldName = "SCO_USED_GROUP";
            cbUsedGroupOverride.Location = new System.Drawing.Point(139, 157);
            cbUsedGroupOverride.Name = "cbUsedGroupOverride";
            cbUsedGroupOverride.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbUsedGroupOverride.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Group A", 1, -1),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Group B", 2, -1),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Group C", 3, -1),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Group D", 4, -1)});
            cbUsedGroupOverride.Properties.PopupSizeable = true;
            cbUsedGroupOverride.Size = new System.Drawing.Size(272, 20);
            cbUsedGroupOverride.TabIndex = 25;
            //
            // lblGroupOverride
            //
            lblGroupOverride.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblGroupOverride.Appearance.Options.UseBackColor = true;
            lblGroupOverride.Appearance.Options.UseTextOptions = true;
            lblGroupOverride.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblGroupOverride.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblGroupOverride.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblGroupOverride.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblGroupOverride.Location = new System.Drawing.Point(6, 153);
            lblGroupOverride.Name = "lblGroupOverride";
            lblGroupOverride.Padding = new Padding(3, 0, 3, 0);
            lblGroupOverride.Size = new System.Drawing.Size(120, 26);
            lblGroupOverride.TabIndex = 19;
            lblGroupOverride.Text = "Group by override";
            lblGroupOverride.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // gcRandomControl
            //
            gcRandomControl.Controls.Add(teAboveAmount);
            gcRandomControl.Controls.Add(teEveryNrTransactions);
            gcRandomControl.Controls.Add(lblAboveAmount);
            gcRandomControl.Controls.Add(lblEveryNrTransactions);
            gcRandomControl.Controls.Add(medDescription);
            gcRandomControl.Controls.Add(lblControlMessage);
            gcRandomControl.Controls.Add(chkRandomControl);
            gcRandomControl.Location = new System.Drawing.Point(6, 17);
            gcRandomControl.Name = "gcRandomControl";
            gcRandomControl.Size = new System.Drawing.Size(743, 134);
            gcRandomControl.TabIndex = 7;
            gcRandomControl.Text = "Random control configuration";
            //
            // teAboveAmount
            //
            teAboveAmount.DbController = dbController;
            teAboveAmount.DbFieldName = "SCO_RC_AMOUNT";
            teAboveAmount.DefaultValue = "0";
            teAboveAmount.LabelControl = lblAboveAmount;
            teAboveAmount.Location = new System.Drawing.Point(390, 92);
            teAboveAmount.Name = "teAboveAmount";
            teAboveAmount.Size = new System.Drawing.Size(80, 20);
            teAboveAmount.TabIndex = 12;
            //
            // lblAboveAmount
            //
            lblAboveAmount.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblAboveAmount.Appearance.Options.UseBackColor = true;
            lblAboveAmount.Appearance.Options.UseTextOptions = true;
            lblAboveAmount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblAboveAmount.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblAboveAmount.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblAboveAmount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblAboveAmount.Location = new System.Drawing.Point(264, 88);
            lblAboveAmount.Name = "lblAboveAmount";
            lblAboveAmount.Padding = new Padding(3, 0, 3, 0);
            lblAboveAmount.Size = new System.Drawing.Size(120, 26);
            lblAboveAmount.TabIndex = 11;
            lblAboveAmount.Text = "Above amount";
            lblAboveAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // teEveryNrTransactions
            //
            teEveryNrTransactions.DbController = dbController;
            teEveryNrTransactions.DbFieldName = "SCO_RC_NR_TRX";
            teEveryNrTransactions.DefaultValue = "0";
            teEveryNrTransactions.LabelControl = lblEveryNrTransactions;
            teEveryNrTransactions.Location = new System.Drawing.Point(133, 92);
            teEveryNrTransactions.Name = "teEveryNrTransactions";
            teEveryNrTransactions.Size = new System.Drawing.Size(80, 20);
            teEveryNrTransactions.TabIndex = 10;
            //
            // lblEveryNrTransactions
            //
            lblEveryNrTransactions.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblEveryNrTransactions.Appearance.Options.UseBackColor = true;
            lblEveryNrTransactions.Appearance.Options.UseTextOptions = true;
            lblEveryNrTransactions.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblEveryNrTransactions.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblEveryNrTransactions.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblEveryNrTransactions.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblEveryNrTransactions.Location = new System.Drawing.Point(7, 86);
            lblEveryNrTransactions.Name = "lblEveryNrTransactions";
            lblEveryNrTransactions.Padding = new Padding(3, 0, 3, 0);
            lblEveryNrTransactions.Size = new System.Drawing.Size(120, 26);
            lblEveryNrTransactions.TabIndex = 9;
            lblEveryNrTransactions.Text = "Every X transactions";
            lblEveryNrTransactions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // medDescription
            //
            medDescription.DbController = dbController;
            medDescription.DbFieldName = "SCO_RC_MESSAGE";
            medDescription.EditValue = "";
            medDescription.LabelControl = lblControlMessage;
            medDescription.Location = new System.Drawing.Point(133, 58);
            medDescription.Name = "medDescription";
            medDescription.Properties.MaxLength = 40;
            medDescription.Size = new System.Drawing.Size(500, 20);
            medDescription.TabIndex = 8;
            //
            // lblControlMessage
            //
            lblControlMessage.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblControlMessage.Appearance.Options.UseBackColor = true;
            lblControlMessage.Appearance.Options.UseTextOptions = true;
            lblControlMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblControlMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblControlMessage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblControlMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblControlMessage.Location = new System.Drawing.Point(7, 54);
            lblControlMessage.Name = "lblControlMessage";
            lblControlMessage.Padding = new Padding(3, 0, 3, 0);
            lblControlMessage.Size = new System.Drawing.Size(120, 26);
            lblControlMessage.TabIndex = 7;
            lblControlMessage.Text = "Control message";
            lblControlMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // chkRandomControl
            //
            chkRandomControl.DbController = dbController;
            chkRandomControl.DbFieldName = "SCO_RC_ENABLED";
            chkRandomControl.Location = new System.Drawing.Point(7, 29);
            chkRandomControl.Name = "chkRandomControl";
            chkRandomControl.Properties.Caption = "Enabled";
            chkRandomControl.Size = new System.Drawing.Size(220, 19);
            chkRandomControl.TabIndex = 6;
            //
            // gcOverrideColorsConfiguration
            //
            gcOverrideColorsConfiguration.Controls.Add(grdSCOLedColors);
            gcOverrideColorsConfiguration.Controls.Add(lblShortDescriptionOverride);
            gcOverrideColorsConfiguration.Location = new System.Drawing.Point(6, 204);
            gcOverrideColorsConfiguration.Name = "gcOverrideColorsConfiguration";
            gcOverrideColorsConfiguration.Size = new System.Drawing.Size(743, 261);
            gcOverrideColorsConfiguration.TabIndex = 14;
            gcOverrideColorsConfiguration.Text = "Colors configuration overrides";
            //
            // grdSCOLedColors
            //
            grdSCOLedColors.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdSCOLedColors.CanMerge = true;
            grdSCOLedColors.ChildGrids = new DbGrid[0];
            grdSCOLedColors.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("SCO_STATUS", "SCO status", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, (GridColumnFieldTypes)1, false, 0),
                new GridColumnData("RED", "R (0-255)", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, (GridColumnFieldTypes)1, false, 0),
                new GridColumnData("GREEN", "G (0-255)", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, (GridColumnFieldTypes)1, false, 0),
                new GridColumnData("BLUE", "B (0-255)", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, (GridColumnFieldTypes)1, false, 0),
                new GridColumnData("BLINK", "Blinking", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, (GridColumnFieldTypes)3, false, 0),
                new GridColumnData("BLINK_TIME_ON", "Blink time on (ms)", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, (GridColumnFieldTypes)1, false, 0),
                new GridColumnData("BLINK_TIME_OFF", "Blink time off (ms)", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, (GridColumnFieldTypes)1, false, 0)});
            grdSCOLedColors.DbController = dbController;
            grdSCOLedColors.DbTableName = "SCO_TILLS_LED_COLORS";
            grdSCOLedColors.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdSCOLedColors.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdSCOLedColors.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdSCOLedColors.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdSCOLedColors.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdSCOLedColors.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdSCOLedColors.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdSCOLedColors.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
                new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdSCOLedColors.ForeignKeyField = "TILL_ID";
            grdSCOLedColors.Location = new System.Drawing.Point(7, 55);
            grdSCOLedColors.MainView = vwSCOLedColors;
            grdSCOLedColors.Name = "grdSCOLedColors";
            grdSCOLedColors.OrderBy = "sco_status";
            grdSCOLedColors.Size = new System.Drawing.Size(730, 185);
            grdSCOLedColors.TabIndex = 15;
            grdSCOLedColors.UseEmbeddedNavigator = true;
            grdSCOLedColors.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { vwSCOLedColors });
            grdSCOLedColors.DataSourceChanged += new EventHandler(grdSCOLedColors_DataSourceChanged);
            //
            // vwSCOLedColors
            //
            vwSCOLedColors.GridControl = grdSCOLedColors;
            vwSCOLedColors.Name = "vwSCOLedColors";
            vwSCOLedColors.OptionsCustomization.AllowColumnMoving = false;
            vwSCOLedColors.OptionsCustomization.AllowFilter = false;
            vwSCOLedColors.OptionsCustomization.AllowGroup = false;
            vwSCOLedColors.OptionsMenu.EnableColumnMenu = false;
            vwSCOLedColors.OptionsMenu.EnableFooterMenu = false;
            vwSCOLedColors.OptionsMenu.EnableGroupPanelMenu = false;
            vwSCOLedColors.OptionsView.EnableAppearanceEvenRow = true;
            vwSCOLedColors.OptionsView.EnableAppearanceOddRow = true;
            vwSCOLedColors.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            vwSCOLedColors.OptionsView.ShowGroupPanel = false;
            //
            // lblShortDescriptionOverride
            //
            lblShortDescriptionOverride.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblShortDescriptionOverride.Appearance.Options.UseBackColor = true;
            lblShortDescriptionOverride.Appearance.Options.UseTextOptions = true;
            lblShortDescriptionOverride.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblShortDescriptionOverride.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblShortDescriptionOverride.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblShortDescriptionOverride.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblShortDescriptionOverride.Location = new System.Drawing.Point(7, 23);
            lblShortDescriptionOverride.Name = "lblShortDescriptionOverride";
            lblShortDescriptionOverride.Padding = new Padding(3, 0, 3, 0);
            lblShortDescriptionOverride.Size = new System.Drawing.Size(365, 26);
            lblShortDescriptionOverride.TabIndex = 14;
            lblShortDescriptionOverride.Text = "Overrides the Shops values for this Till only";
            lblShortDescriptionOverride.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // tpTillConfigPage1
            //
            tpTillConfigPage1.Controls.Add(gcEnableStatus);
            tpTillConfigPage1.Controls.Add(gcOperator);
            tpTillConfigPage1.Controls.Add(gcOutOfOrder);
            tpTillConfigPage1.Controls.Add(lblSCOPricelevels);
            tpTillConfigPage1.Controls.Add(grdSCOPricelevels);
            tpTillConfigPage1.Controls.Add(grdSCOItemDisplay);
            tpTillConfigPage1.Name = "tpTillConfigPage1";
            tpTillConfigPage1.Padding = new Padding(3);
            tpTillConfigPage1.Size = new System.Drawing.Size(755, 535);
            tpTillConfigPage1.Text = "SCO Configuration Page 1";
            //
            // gcEnableStatus
            //
            gcEnableStatus.Controls.Add(grdStatusConfiguration);
            gcEnableStatus.Controls.Add(lblStatusConfiguration);
            gcEnableStatus.Location = new System.Drawing.Point(390, 205);
            gcEnableStatus.Name = "gcEnableStatus";
            gcEnableStatus.Size = new System.Drawing.Size(359, 324);
            gcEnableStatus.TabIndex = 16;
            gcEnableStatus.Text = "Status configuration overrides";
            //
            // grdStatusConfiguration
            //
            grdStatusConfiguration.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdStatusConfiguration.CanMerge = true;
            grdStatusConfiguration.ChildGrids = new DbGrid[0];
            grdStatusConfiguration.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("SCO_STATUS", "SCO status", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, (GridColumnFieldTypes)1, false, 0),
                new GridColumnData("ENABLED", "Enabled", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, (GridColumnFieldTypes)3, false, 0),
                new GridColumnData("ALERT", "Alert", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, (GridColumnFieldTypes)3, false, 0)});
            grdStatusConfiguration.DbController = dbController;
            grdStatusConfiguration.DbTableName = "SCO_TILLS_STATUS";
            grdStatusConfiguration.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdStatusConfiguration.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdStatusConfiguration.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdStatusConfiguration.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdStatusConfiguration.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdStatusConfiguration.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdStatusConfiguration.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdStatusConfiguration.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
                new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdStatusConfiguration.ForeignKeyField = "TILL_ID";
            grdStatusConfiguration.Location = new System.Drawing.Point(7, 55);
            grdStatusConfiguration.MainView = gridView2;
            grdStatusConfiguration.Name = "grdStatusConfiguration";
            grdStatusConfiguration.OrderBy = "sco_status";
            grdStatusConfiguration.Size = new System.Drawing.Size(346, 264);
            grdStatusConfiguration.TabIndex = 15;
            grdStatusConfiguration.UseEmbeddedNavigator = true;
            grdStatusConfiguration.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView2 });
            grdStatusConfiguration.DataSourceChanged += new EventHandler(grdStatusConfiguration_DataSourceChanged);
            grdStatusConfiguration.Load += new EventHandler(grdStatusConfiguration_Load);
            grdStatusConfiguration.Click += new EventHandler(grdStatusConfiguration_Click);
            //
            // gridView2
            //
            gridView2.GridControl = grdStatusConfiguration;
            gridView2.Name = "gridView2";
            gridView2.OptionsCustomization.AllowColumnMoving = false;
            gridView2.OptionsCustomization.AllowFilter = false;
            gridView2.OptionsCustomization.AllowGroup = false;
            gridView2.OptionsMenu.EnableColumnMenu = false;
            gridView2.OptionsMenu.EnableFooterMenu = false;
            gridView2.OptionsMenu.EnableGroupPanelMenu = false;
            gridView2.OptionsView.EnableAppearanceEvenRow = true;
            gridView2.OptionsView.EnableAppearanceOddRow = true;
            gridView2.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            gridView2.OptionsView.ShowGroupPanel = false;
            //
            // lblStatusConfiguration
            //
            lblStatusConfiguration.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblStatusConfiguration.Appearance.Options.UseBackColor = true;
            lblStatusConfiguration.Appearance.Options.UseTextOptions = true;
            lblStatusConfiguration.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblStatusConfiguration.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblStatusConfiguration.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblStatusConfiguration.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblStatusConfiguration.Location = new System.Drawing.Point(7, 23);
            lblStatusConfiguration.Name = "lblStatusConfiguration";
            lblStatusConfiguration.Padding = new Padding(3, 0, 3, 0);
            lblStatusConfiguration.Size = new System.Drawing.Size(365, 26);
            lblStatusConfiguration.TabIndex = 14;
            lblStatusConfiguration.Text = "Overrides the Shops values for this Till only";
            lblStatusConfiguration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // gcOperator
            //
            gcOperator.Controls.Add(lblAdministratorPassword);
            gcOperator.Controls.Add(edAdministratorPassword);
            gcOperator.Controls.Add(lblSCOOperator);
            gcOperator.Controls.Add(cbSCOOperator);
            gcOperator.Location = new System.Drawing.Point(6, 6);
            gcOperator.Name = "gcOperator";
            gcOperator.Size = new System.Drawing.Size(743, 95);
            gcOperator.TabIndex = 4;
            gcOperator.Text = "Operator settings";
            //
            // lblAdministratorPassword
            //
            lblAdministratorPassword.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblAdministratorPassword.Location = new System.Drawing.Point(7, 29);
            lblAdministratorPassword.Name = "lblAdministratorPassword";
            lblAdministratorPassword.Padding = new Padding(3, 0, 3, 0);
            lblAdministratorPassword.Size = new System.Drawing.Size(225, 20);
            lblAdministratorPassword.TabIndex = 2;
            lblAdministratorPassword.Text = "Administrator password";
            lblAdministratorPassword.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // edAdministratorPassword
            //
            edAdministratorPassword.DbController = dbController;
            edAdministratorPassword.DbFieldName = "SCO_ADMIN_PWD";
            edAdministratorPassword.LabelControl = lblAdministratorPassword;
            edAdministratorPassword.Location = new System.Drawing.Point(238, 30);
            edAdministratorPassword.Name = "edAdministratorPassword";
            edAdministratorPassword.Size = new System.Drawing.Size(395, 20);
            edAdministratorPassword.TabIndex = 3;
            //
            // lblSCOOperator
            //
            lblSCOOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblSCOOperator.Location = new System.Drawing.Point(7, 55);
            lblSCOOperator.Name = "lblSCOOperator";
            lblSCOOperator.Padding = new Padding(3, 0, 3, 0);
            lblSCOOperator.Size = new System.Drawing.Size(225, 20);
            lblSCOOperator.TabIndex = 4;
            lblSCOOperator.Text = "Operator";
            lblSCOOperator.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // cbSCOOperator
            //
            cbSCOOperator.ComboFillSql = new string[] {
                "SELECT id, code, description ",
                "FROM operators ",
                "!!VisibilityChildFilter ",
                "ORDER BY code"};
            cbSCOOperator.DbController = dbController;
            cbSCOOperator.DbFieldName = "SCO_OPERATOR_ID";
            cbSCOOperator.EditWidth = 80;
            cbSCOOperator.LabelControl = lblSCOOperator;
            cbSCOOperator.Location = new System.Drawing.Point(238, 56);
            cbSCOOperator.Name = "cbSCOOperator";
            cbSCOOperator.NullDescription = "None";
            cbSCOOperator.SearchColumnNames = new string[] { "Code", "Description" };
            cbSCOOperator.Size = new System.Drawing.Size(395, 20);
            cbSCOOperator.TabIndex = 5;
            cbSCOOperator.ToOpenFormName = null;
            //
            // gcOutOfOrder
            //
            gcOutOfOrder.Controls.Add(medOutOfOrder);
            gcOutOfOrder.Controls.Add(lblOutOfOrderMessage);
            gcOutOfOrder.Location = new System.Drawing.Point(6, 116);
            gcOutOfOrder.Name = "gcOutOfOrder";
            gcOutOfOrder.Size = new System.Drawing.Size(743, 71);
            gcOutOfOrder.TabIndex = 1;
            gcOutOfOrder.Text = "Out of order";
            //
            // medOutOfOrder
            //
            medOutOfOrder.DbController = dbController;
            medOutOfOrder.DbFieldName = "SCO_OUT_OF_ORDER_MSG";
            medOutOfOrder.EditValue = "";
            medOutOfOrder.Location = new System.Drawing.Point(133, 33);
            medOutOfOrder.Name = "medOutOfOrder";
            medOutOfOrder.Properties.MaxLength = 40;
            medOutOfOrder.Size = new System.Drawing.Size(500, 20);
            medOutOfOrder.TabIndex = 3;
            //
            // lblOutOfOrderMessage
            //
            lblOutOfOrderMessage.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblOutOfOrderMessage.Appearance.Options.UseBackColor = true;
            lblOutOfOrderMessage.Appearance.Options.UseTextOptions = true;
            lblOutOfOrderMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblOutOfOrderMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblOutOfOrderMessage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblOutOfOrderMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblOutOfOrderMessage.Location = new System.Drawing.Point(7, 29);
            lblOutOfOrderMessage.Name = "lblOutOfOrderMessage";
            lblOutOfOrderMessage.Padding = new Padding(3, 0, 3, 0);
            lblOutOfOrderMessage.Size = new System.Drawing.Size(120, 26);
            lblOutOfOrderMessage.TabIndex = 2;
            lblOutOfOrderMessage.Text = "Message";
            lblOutOfOrderMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblSCOPricelevels
            //
            lblSCOPricelevels.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblSCOPricelevels.Location = new System.Drawing.Point(6, 205);
            lblSCOPricelevels.Name = "lblSCOPricelevels";
            lblSCOPricelevels.Padding = new Padding(3, 0, 3, 0);
            lblSCOPricelevels.Size = new System.Drawing.Size(225, 20);
            lblSCOPricelevels.TabIndex = 4;
            lblSCOPricelevels.Text = "Additional Self Checkout pricelevels";
            lblSCOPricelevels.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // grdSCOPricelevels
            //
            grdSCOPricelevels.CanMerge = true;
            grdSCOPricelevels.ChildGrids = new DbGrid[0];
            grdSCOPricelevels.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("PRICELEVEL_ID", "Additional pricelevel", new string[] {
                    "SELECT ",
                    "kpl.id,",
                    "CAST(kpl.code  AS VARCHAR(30))||' '||COALESCE(klol.description, klsl.description, kpl.description) ",
                    "FROM pricelevels kpl",
                    "LEFT JOIN lan_pricelevels klol ON (klol.field_name = 'DESCRIPTION' AND klol.language_id = !!CurrentLanguageID AND klol.parent_id = kpl.id)",
                    "LEFT JOIN lan_pricelevels klsl ON (klsl.field_name = 'DESCRIPTION' AND klsl.language_id = !!MainLanguageID AND klsl.parent_id = kpl.id)",
                    "WHERE 1=1",
                    "!!TillKeysFilter",
                    "ORDER BY kpl.code"}, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Transparent, 0, false, 0)});
            grdSCOPricelevels.DbController = dbController;
            grdSCOPricelevels.DbTableName = "TILL_SCO_PRICELEVELS";
            grdSCOPricelevels.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdSCOPricelevels.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdSCOPricelevels.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdSCOPricelevels.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdSCOPricelevels.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdSCOPricelevels.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdSCOPricelevels.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdSCOPricelevels.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
                new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdSCOPricelevels.ForeignKeyField = "TILL_ID";
            grdSCOPricelevels.Location = new System.Drawing.Point(6, 231);
            grdSCOPricelevels.MainView = vwSCOPricelevels;
            grdSCOPricelevels.Name = "grdSCOPricelevels";
            grdSCOPricelevels.OrderBy = "kpl.code";
            grdSCOPricelevels.Size = new System.Drawing.Size(378, 137);
            grdSCOPricelevels.TabIndex = 5;
            grdSCOPricelevels.UseEmbeddedNavigator = true;
            grdSCOPricelevels.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { vwSCOPricelevels });
            //
            // vwSCOPricelevels
            //
            vwSCOPricelevels.GridControl = grdSCOPricelevels;
            vwSCOPricelevels.Name = "vwSCOPricelevels";
            vwSCOPricelevels.OptionsCustomization.AllowFilter = false;
            vwSCOPricelevels.OptionsCustomization.AllowGroup = false;
            vwSCOPricelevels.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            vwSCOPricelevels.OptionsView.ShowGroupPanel = false;
            //
            // grdSCOItemDisplay
            //
            grdSCOItemDisplay.CanMerge = true;
            grdSCOItemDisplay.ChildGrids = new DbGrid[0];
            grdSCOItemDisplay.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("ITEM_CODE", "Display item", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Transparent, 0, false, 0),
                new GridColumnData("HIDE_LINE", "Hide line", null, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, 0, false, 0)});
            grdSCOItemDisplay.DbController = dbController;
            grdSCOItemDisplay.DbTableName = "SCO_ITEM_DISPLAY";
            grdSCOItemDisplay.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdSCOItemDisplay.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdSCOItemDisplay.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdSCOItemDisplay.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdSCOItemDisplay.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdSCOItemDisplay.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdSCOItemDisplay.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdSCOItemDisplay.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
                new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdSCOItemDisplay.ForeignKeyField = "TILL_ID";
            grdSCOItemDisplay.Location = new System.Drawing.Point(6, 374);
            grdSCOItemDisplay.MainView = vwSCOItemDisplay;
            grdSCOItemDisplay.Name = "grdSCOItemDisplay";
            grdSCOItemDisplay.OrderBy = "item_code";
            grdSCOItemDisplay.Size = grdSCOPricelevels.Size;
            grdSCOItemDisplay.TabIndex = 6;
            grdSCOItemDisplay.UseEmbeddedNavigator = true;
            grdSCOItemDisplay.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { vwSCOItemDisplay });
            grdSCOItemDisplay.DataSourceChanged += new EventHandler(grdSCOItemDisplay_DataSourceChanged);
            grdSCOItemDisplay.Load += new EventHandler(grdSCOItemDisplay_Load);
            grdSCOItemDisplay.Click += new EventHandler(grdSCOItemDisplay_Click);
            //
            // vwSCOItemDisplay
            //
            vwSCOItemDisplay.GridControl = grdSCOItemDisplay;
            vwSCOItemDisplay.Name = "vwSCOItemDisplay";
            vwSCOItemDisplay.OptionsCustomization.AllowFilter = false;
            vwSCOItemDisplay.OptionsCustomization.AllowGroup = false;
            vwSCOItemDisplay.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            vwSCOItemDisplay.OptionsView.ShowGroupPanel = false;
            //
            // xtpSCOTablet
            //
            xtpSCOTablet.Controls.Add(teTillsPerPage);
            xtpSCOTablet.Controls.Add(lblTillsPerPage);
            xtpSCOTablet.Controls.Add(grpSCOTablet);
            xtpSCOTablet.Name = "xtpSCOTablet";
            xtpSCOTablet.Padding = new Padding(3);
            xtpSCOTablet.Size = new System.Drawing.Size(767, 569);
            xtpSCOTablet.Text = "Self-Checkout Tablet Configuration";
            //
            // teTillsPerPage
            //
            teTillsPerPage.DbController = dbController;
            teTillsPerPage.DbFieldName = "SCO_TILLS_PER_PAGE";
            teTillsPerPage.LabelControl = lblTillsPerPage;
            teTillsPerPage.Location = new System.Drawing.Point(132, 240);
            teTillsPerPage.Name = "teTillsPerPage";
            teTillsPerPage.Size = new System.Drawing.Size(80, 20);
            teTillsPerPage.TabIndex = 19;
            //
            // lblTillsPerPage
            //
            lblTillsPerPage.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblTillsPerPage.Appearance.Options.UseBackColor = true;
            lblTillsPerPage.Appearance.Options.UseTextOptions = true;
            lblTillsPerPage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblTillsPerPage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblTillsPerPage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblTillsPerPage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblTillsPerPage.Location = new System.Drawing.Point(11, 234);
            lblTillsPerPage.Name = "lblTillsPerPage";
            lblTillsPerPage.Padding = new Padding(3, 0, 3, 0);
            lblTillsPerPage.Size = new System.Drawing.Size(120, 26);
            lblTillsPerPage.TabIndex = 18;
            lblTillsPerPage.Text = "Tills per page";
            lblTillsPerPage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // grpSCOTablet
            //
            grpSCOTablet.Controls.Add(grdSCOTabletTills);
            grpSCOTablet.Controls.Add(lblShortDescription);
            grpSCOTablet.Location = new System.Drawing.Point(6, 15);
            grpSCOTablet.Name = "grpSCOTablet";
            grpSCOTablet.Size = new System.Drawing.Size(737, 195);
            grpSCOTablet.TabIndex = 17;
            grpSCOTablet.Text = "Self-Checkout Tablet configuration";
            //
            // grdSCOTabletTills
            //
            grdSCOTabletTills.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdSCOTabletTills.CanMerge = true;
            grdSCOTabletTills.ChildGrids = new DbGrid[0];
            grdSCOTabletTills.DbColumns.AddRange(new GridColumnData[] {
                new GridColumnData("SCO_TILL_ID", "Self-Checkout tills", new string[] {
                    "select id, cast(code as varchar(20))  || ' ' || description",
                    "from tills",
                    "where till_type = 13"}, 0, null, "", null, false, int.MaxValue, 0, null, System.Drawing.Color.Red, (GridColumnFieldTypes)1, false, (DbSortMode)1)});
            grdSCOTabletTills.DbController = dbController;
            grdSCOTabletTills.DbTableName = "SCO_TABLET_TILLS";
            grdSCOTabletTills.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdSCOTabletTills.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdSCOTabletTills.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdSCOTabletTills.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdSCOTabletTills.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdSCOTabletTills.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdSCOTabletTills.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdSCOTabletTills.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
                new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdSCOTabletTills.ForeignKeyField = "TABLET_TILL_ID";
            grdSCOTabletTills.Location = new System.Drawing.Point(5, 55);
            grdSCOTabletTills.MainView = gvSCOTabletTills;
            grdSCOTabletTills.Name = "grdSCOTabletTills";
            grdSCOTabletTills.Size = new System.Drawing.Size(717, 125);
            grdSCOTabletTills.TabIndex = 18;
            grdSCOTabletTills.UseEmbeddedNavigator = true;
            grdSCOTabletTills.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvSCOTabletTills });
            //
            // gvSCOTabletTills
            //
            gvSCOTabletTills.GridControl = grdSCOTabletTills;
            gvSCOTabletTills.Name = "gvSCOTabletTills";
            gvSCOTabletTills.OptionsCustomization.AllowColumnMoving = false;
            gvSCOTabletTills.OptionsCustomization.AllowFilter = false;
            gvSCOTabletTills.OptionsCustomization.AllowGroup = false;
            gvSCOTabletTills.OptionsMenu.EnableColumnMenu = false;
            gvSCOTabletTills.OptionsMenu.EnableFooterMenu = false;
            gvSCOTabletTills.OptionsMenu.EnableGroupPanelMenu = false;
            gvSCOTabletTills.OptionsView.EnableAppearanceEvenRow = true;
            gvSCOTabletTills.OptionsView.EnableAppearanceOddRow = true;
            gvSCOTabletTills.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            gvSCOTabletTills.OptionsView.ShowGroupPanel = false;
            //
            // lblShortDescription
            //
            lblShortDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblShortDescription.Appearance.Options.UseBackColor = true;
            lblShortDescription.Appearance.Options.UseTextOptions = true;
            lblShortDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblShortDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblShortDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblShortDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblShortDescription.Location = new System.Drawing.Point(5, 23);
            lblShortDescription.Name = "lblShortDescription";
            lblShortDescription.Padding = new Padding(3, 0, 3, 0);
            lblShortDescription.Size = new System.Drawing.Size(365, 26);
            lblShortDescription.TabIndex = 17;
            lblShortDescription.Text = "Select Self-Checkout tills that can be handled by this Tablet";
            lblShortDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // chkMultiPriceLevels
            //
            chkMultiPriceLevels.Visible = false;
            chkMultiPriceLevels.DbValue = null;
            chkMultiPriceLevels.Location = new System.Drawing.Point(461, 160);
            chkMultiPriceLevels.Name = "chkMultiPriceLevels";
            chkMultiPriceLevels.Properties.Caption = "Allow multi pricelevel in transaction";
            chkMultiPriceLevels.Size = new System.Drawing.Size(210, 19);
            chkMultiPriceLevels.TabIndex = 26;
            //
            // InjectedTillsForm
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(974, 601);
            Name = "InjectedTillsForm";
            Text = "InjectedTillsForm";
            ((System.ComponentModel.ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            xtpSCOConf.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tabControlTillSCO).EndInit();
            tabControlTillSCO.ResumeLayout(false);
            tpTillConfigPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)cbUsedGroupOverride.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcRandomControl).EndInit();
            gcRandomControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)teAboveAmount.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)teEveryNrTransactions.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)medDescription.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkRandomControl.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcOverrideColorsConfiguration).EndInit();
            gcOverrideColorsConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grdSCOLedColors).EndInit();
            ((System.ComponentModel.ISupportInitialize)vwSCOLedColors).EndInit();
            tpTillConfigPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gcEnableStatus).EndInit();
            gcEnableStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grdStatusConfiguration).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView2).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcOperator).EndInit();
            gcOperator.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)edAdministratorPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbSCOOperator.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gcOutOfOrder).EndInit();
            gcOutOfOrder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)medOutOfOrder.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)grdSCOPricelevels).EndInit();
            ((System.ComponentModel.ISupportInitialize)vwSCOPricelevels).EndInit();
            ((System.ComponentModel.ISupportInitialize)grdSCOItemDisplay).EndInit();
            ((System.ComponentModel.ISupportInitialize)vwSCOItemDisplay).EndInit();
            xtpSCOTablet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)teTillsPerPage.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)grpSCOTablet).EndInit();
            grpSCOTablet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)grdSCOTabletTills).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvSCOTabletTills).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkMultiPriceLevels.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
