/*
 * Shows one parameters record in a tabbed form: the editors are bound through DbFieldName to
 * columns of the OND_PARAMETERS table, and four DbGrid controls show child tables through the same
 * dbController. The constructor hooks three controller events. LoadExtraRecordData builds the
 * status lists from the loaded child tables. CheckUserInput can veto a save when the deposit
 * settings disagree. AfterUpdate stores the order-status defaults only after the record has been
 * written. Grid events on the two status views show numeric statuses as enum names. They also lock
 * and grey cells that may not be edited and mark rows that differ from their defaults. The deposit
 * checkbox turns the whole deposit parameters panel on or off.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Plugin.OrderAndDelivery.SharedClasses;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using System.ComponentModel;
using QUAVORIX.SharedData.DbData;

namespace Plugin.OrderAndDelivery.Admin
{
    /// <summary>
    /// Edits the single OND_PARAMETERS record, with grids for price levels per order type,
    /// per-status effects, statuses excluded from time-slot handling and per-shop deposit
    /// overrides. The toolbar allows no insert, delete, search or undo, so only the existing record
    /// is edited.
    /// </summary>
    public class OrderAndDeliveryParametersForm : FormBase
    {
        /// <summary>
        /// Released in Dispose only when it is not null.
        /// </summary>
        private IContainer components;
        private XtraTabControl xtraTabControl;
        private XtraTabPage tpOrderParameters;
        protected GroupControl pnlOndParameters;
        protected DbTextEdit edOrderOffsetTime;
        private QUAVORIXLabelControl lblOffsetTime;
        protected DbTextEdit edMaxOrderDays;
        private QUAVORIXLabelControl lblMaxOrderDays;
        protected DbTextEdit edOrderPreparationTime;
        private QUAVORIXLabelControl lblPreparationTime;
        protected DbTextEdit edOffsetDay;
        private QUAVORIXLabelControl lblOffsetDay;
        /// <summary>
        /// No fill query is set; the three items are fixed in the designer with the values 1, 2 and
        /// 3, which are stored in DATE_TIME_TYPE.
        /// </summary>
        private DbComboBox cbDateTimeType;
        private QUAVORIXLabelControl lblDateTimeType;
        protected DbTextEdit edBarcodePrefix;
        private QUAVORIXLabelControl lblBarcodePrefix;
        protected DbTextEdit edOrderPreparationWeight;
        private QUAVORIXLabelControl lblPreparationWeight;
        private DbComboBox edOrderTemplate;
        private QUAVORIXLabelControl lblOrderTemplate;
        private DbComboBox cbSingleCustomer;
        private QUAVORIXLabelControl lblSingleCustomer;
        private XtraTabPage tpOrderStatus;
        protected DbTextEdit edOrderDeletionTimeout;
        private QUAVORIXLabelControl lblOrderDeletionTimeout;
        /// <summary>
        /// Bound to OND_CHANGE_STATUS_EFFECTS with an ExtraFilter, so it lists only rows whose
        /// TILL_ID and SHOP_ID are both null, sorted by CHANGE_STATUS.
        /// </summary>
        protected DbGrid grdOrderStatus;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwOrderStatus;
        private QUAVORIXLabelControl lblPopupLayer;
        private DbComboBox edPopupLayer;
        private XtraTabPage tpExcludeStatus;
        /// <summary>
        /// Has no extra filter and sorts by EXCLUDE_STATUS, not by status.
        /// </summary>
        protected DbGrid grdExcludeStatus;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwExcludeStatus;
        protected GroupControl grpPriceLevelsOrderTypes;
        protected DbGrid grdPriceLevelsOrderType;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwPriceLevelOrderTypes;
        protected DbCheckEdit chkShowLoginButtons;
        private XtraTabPage tpDeposit;
        protected GroupControl grcDepositParameters;
        protected DbTextEdit edDepositPercent;
        private QUAVORIXLabelControl lblDepositPercent;
        protected DbCheckEdit ckDepositModifiable;
        protected DbCheckEdit ckDepositMandatory;
        private DbSearchComboBox cbDepositArticle;
        private QUAVORIXLabelControl lblDepositArticle;
        private DbSearchComboBox cbDepositPayment;
        private QUAVORIXLabelControl lblDepositPayment;
        /// <summary>
        /// Bound to ORDER_SHOP_DEPOSIT. Its delete-order column uses fixed items 0 and 1, while
        /// cbDepositDeleteOrder gets its items from DepositDeleteOrderEnum in the constructor.
        /// </summary>
        protected DbGrid gdDepositShops;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwDepositShops;
        private QUAVORIXLabelControl lblDepositShopsOverride;
        protected GroupControl grcDeposit;
        /// <summary>
        /// Its check state is the only input to grcDepositParameters.Enabled.
        /// </summary>
        protected DbCheckEdit ckDepositEnabled;
        /// <summary>
        /// Starts with no items and no fill query; the constructor adds the entries.
        /// </summary>
        private DbComboBox cbDepositDeleteOrder;
        private QUAVORIXLabelControl lblDepositDeleteOrder;
        private DbComboBox cbDefaultOperator;
        private QUAVORIXLabelControl lblDefaultOperator;
        private DbComboBox cbQrCodeTableTemplate;
        private QUAVORIXLabelControl lblQrCodeTableTemplate;
        protected DbTextEdit edDeliveryBlockTimeout;
        private QUAVORIXLabelControl lblDeliveryBlockTimeout;
        protected DbCheckEdit chkDepositAllowSubsidies;
        private QUAVORIXLabelControl lblPopupLayerTakeAway;
        private DbComboBox edPopupLayerTakeAway;
        private QUAVORIXLabelControl lblPopupLayerOnd;
        private DbComboBox edPopupLayerOnd;
        private QUAVORIXLabelControl lblPopupLayerDineIn;
        private DbComboBox edPopupLayerDineIn;
        private DbComboBox edPaymentConfirmationTemplate;
        private QUAVORIXLabelControl lblPaymentConfirmTemplate;

        /// <summary>
        /// Handlers are attached after InitializeComponent because the views and check boxes are
        /// created there; before that call these fields are still null.
        /// </summary>
        public OrderAndDeliveryParametersForm()
        {
            this.InitializeComponent();
            this.dbController.LoadExtraRecordData += new RecordHandlingEvent(this.DbController_LoadExtraRecordData);
            this.dbController.AfterUpdate += new RecordHandlingEvent(this.DbController_AfterUpdate);
            this.dbController.CheckUserInput += new CheckUserInputEvent(this.DbController_CheckUserInput);
            // The same display-text handler serves both status grids, so both show CHANGE_STATUS
            // the same way.
            this.vwOrderStatus.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.StatusCustomColumnDisplayText);
            // The status column is never editable. The delete-timeout cell is also locked for
            // statuses that may not kill an order, using the same rule that greys the cell in
            // RowCellStyle.
            this.vwOrderStatus.ShowingEditor += (s, e) => {
                DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)s;
                if (view != null)
                    e.Cancel = view.FocusedColumn.FieldName == "CHANGE_STATUS" || !CanEditGridControlOrderStatusRow(view, view.FocusedColumn, view.FocusedRowHandle);
            };
            this.vwOrderStatus.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.vwOrderStatus_RowCellStyle);

            this.vwExcludeStatus.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.StatusCustomColumnDisplayText);
            this.vwExcludeStatus.ShowingEditor += (sender, e) => {
                // Only the status column is blocked, so EXCLUDE_STATUS stays editable.
                if ((sender as DevExpress.XtraGrid.Views.Grid.GridView)?.FocusedColumn.FieldName == "CHANGE_STATUS")
                    e.Cancel = true;
            };
            // The exclude grid has no lock rule, so every cell stays white.
            this.vwExcludeStatus.RowCellStyle += (object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e) => {
                // The alignment is written to the column object, not to the event's appearance, so
                // it stays set after the event returns.
                e.Column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Near;
                if (e.Column.FieldName == "CHANGE_STATUS")
                    e.Column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
                e.Appearance.BackColor = Color.White;
            };

            // Syncs the parameters panel with the checkbox once, at construction. Later changes
            // come through ckDepositEnabled_CheckedChanged, which is wired to both CheckedChanged
            // and CheckStateChanged.
            grcDepositParameters.Enabled = ckDepositEnabled.CheckState == CheckState.Checked;
            // The items are filled in code with translated text. Their values are the
            // DepositDeleteOrderEnum integers that are stored in DEPOSIT_DELETE_ORDER. Clear keeps
            // the entries from being added twice.
            cbDepositDeleteOrder.Properties.Items.Clear();
            // Each item shows the Trl.TrlEnum text but stores the cast integer, so changing an
            // enum value changes what is written to DEPOSIT_DELETE_ORDER.
            cbDepositDeleteOrder.Properties.Items.Add(new ImageComboBoxItem(Trl.TrlEnum(DepositDeleteOrderEnum.DepositDoNotReturn), (int)DepositDeleteOrderEnum.DepositDoNotReturn));
            cbDepositDeleteOrder.Properties.Items.Add(new ImageComboBoxItem(Trl.TrlEnum(DepositDeleteOrderEnum.DepositVoid), (int)DepositDeleteOrderEnum.DepositVoid));
        }

        /// <summary>
        /// Both branches assign BackColor, so in this grid the even and odd row colours enabled in
        /// the designer are replaced by grey, white or yellow.
        /// </summary>
        private void vwOrderStatus_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            e.Column.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Near;
            if (e.Column.FieldName == "CHANGE_STATUS")
                e.Column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;

            // Setting the fore colour to the back colour hides the value of a locked cell, not
            // just its background.
            if (!CanEditGridControlOrderStatusRow(sender as DevExpress.XtraGrid.Views.Grid.GridView, e.Column, e.RowHandle))
            {
                e.Appearance.BackColor = Color.LightGray;
                e.Appearance.ForeColor = Color.LightGray;
            }
            else
            {
                e.Appearance.BackColor = Color.White;
            }

            // Negative handles are not data rows, for example the new-item row, so they get no
            // default comparison.
            if (e.RowHandle >= 0)
            {
                // GetDataRow can return null for a handle that has no DataRow behind it, hence the
                // check below.
                DataRow dataRow = vwOrderStatus.GetDataRow(e.RowHandle);
                if (dataRow != null)
                {
                    // The DataTable indexer finds "change_status" even though the grid column is
                    // "CHANGE_STATUS".
                    int change_status = (SafeConvert.ToInt32(dataRow["change_status"]));
                    // A row is only checked against its default when the table carries till_id.
                    if (dataRow.Table.Columns.Contains("till_id"))
                    {
                        // A null result means no default is known for this status, and the row
                        // keeps its grey or white colour.
                        DbDataRecord procEffect = OrderStatusEntryAdmin.GetDefaultOrderStatus(change_status);
                        // This runs after the grey or white colour above, so a row that differs
                        // from its default shows yellow even on a locked cell.
                        if (procEffect != null && OrderStatusEntryAdmin.Compare(procEffect, dataRow) != 0)
                        {
                            // For example, a row for status 3 whose timeouts differ from the
                            // default for status 3 makes Compare return a value other than zero,
                            // and every cell of the row turns yellow.
                            e.Appearance.BackColor = Color.LightYellow;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Defaults are saved only after the record update, so a rejected save never changes them.
        /// </summary>
        private void DbController_AfterUpdate(DbDataRecord record)
        {
            // GetTable returns null when the record carries no such table, and then no defaults
            // are saved.
            DbDataTable table = record.GetTable("ond_change_status_effects");
            if (table != null)
                OrderStatusEntryAdmin.SaveDefaultOrderStatus(table);
        }

        /// <summary>
        /// For example, a cell value of 2 parses to the OrderStatuses member with value 2 and shows
        /// that member's name. Text such as "abc" fails to parse and is shown unchanged.
        /// </summary>
        private void StatusCustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // A negative ListSourceRowIndex is not a data row, so its display text is left alone.
            if (e.Column.FieldName == "CHANGE_STATUS")
                if (e.ListSourceRowIndex >= 0)
                {
                    // Enum.TryParse also accepts numeric text, so a number not defined in
                    // OrderStatuses still shows as that number. Text that fails to parse keeps the
                    // raw display value.
                    if (Enum.TryParse(e.Value.ToString(), true, out OrderStatuses status))
                        e.DisplayText = status.ToString();
                }
        }

        private void DbController_LoadExtraRecordData(DbDataRecord record)
        {
            // Both lists are built from the loaded record before the grids show it. A table
            // missing from the record is skipped.
            var table = record.GetTable("ond_change_status_effects");
            if (table != null)
                OrderStatusEntryAdmin.BuildOrderStatusList(table);
            // The two tables are looked up on their own, so one can be missing while the other is
            // still built.
            var excludeStatusTable = record.GetTable("ond_excl_status_tslotmgr");
            if (excludeStatusTable != null)
                OrderStatusEntryAdmin.BuildExcludeStatusList(excludeStatusTable);
        }

        /// <summary>
        /// Returns true for every cell except KILL_ORDER_TIMEOUT on a row whose status is in
        /// StatusesForbiddenToKillOrder.
        /// </summary>
        private bool CanEditGridControlOrderStatusRow(DevExpress.XtraGrid.Views.Grid.GridView view, DevExpress.XtraGrid.Columns.GridColumn col, int rowHandle)
        {
            // Fail safe. Set true
            bool ok = true;
            // If the cancel order time out row don't get it
            if (rowHandle >= 0) {
                // Any column other than KILL_ORDER_TIMEOUT keeps ok true. A row that is not a
                // DataRowView also keeps it true, so such cells stay editable.
                if(col.FieldName == "KILL_ORDER_TIMEOUT")
                {
                    // Get the order status from the row
                    if (view.GetRow(rowHandle) is DataRowView selectedRowView)
                    {
                        // It needs to convert in order to get its value
                        int orderChangeStatus = QUAVORIX.Utilities.SafeConvert.ToInt32(selectedRowView["CHANGE_STATUS"]);
                        // Determine wether the order status is one of the forbidden statuses then disable timeout cancel order grid cell
                        ok = !(OrderStatusEntryAdmin.StatusesForbiddenToKillOrder.Contains(orderChangeStatus));
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// Checks run in this order and stop at the first failure, with one message per save
        /// attempt. Article and payment must both be set or both be empty.
        /// </summary>
        private bool DbController_CheckUserInput()
        {

            // DBNull.Value is a single shared instance, so these reference comparisons test for an
            // empty database value. Example: article chosen and payment empty means this message
            // is shown and false is returned.
            if (cbDepositArticle.DbValue != DBNull.Value && cbDepositPayment.DbValue == DBNull.Value)
            {
                QUAVORIXMessageBox.Show(Trl.T("Deposit payment must be specified!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // This is the reverse case: a payment is chosen but no article.
            if (cbDepositArticle.DbValue == DBNull.Value && cbDepositPayment.DbValue != DBNull.Value)
            {
                QUAVORIXMessageBox.Show(Trl.T("Deposit article must be specified!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // Mandatory or Modifiable needs both article and payment, even though the message
            // mentions only Mandatory.
            if (ckDepositMandatory.Checked || ckDepositModifiable.Checked)
            {
                // Once the two checks above pass, article and payment are either both set or both
                // empty. This test can therefore only fail when both are empty.
                if (cbDepositArticle.DbValue == DBNull.Value || cbDepositPayment.DbValue == DBNull.Value)
                {
                    QUAVORIXMessageBox.Show(Trl.T("Deposit is mandatory, so deposit article and deposit payment must be specified!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }

            // Only the text is checked for emptiness; the value itself is not range-checked here.
            if (ckDepositMandatory.Checked && string.IsNullOrEmpty(edDepositPercent.Text))
            {
                // Only Mandatory needs the percent; with only Modifiable checked an empty percent
                // is accepted.
                QUAVORIXMessageBox.Show(Trl.T("Deposit is mandatory, so deposit percent amount must be specified!"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // Returning true lets the save go ahead.
            return true;
        }

        /// <summary>
        /// It is attached to both CheckedChanged and CheckStateChanged, so one click can run it
        /// twice. That does no harm because it only copies the current state into Enabled.
        /// </summary>
        private void ckDepositEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The sender is tested for its type, so the handler does nothing when it is raised by
            // another control.
            if (sender is DbCheckEdit dbCheckEdit)
            {
                // Disabling the group control also disables every editor and the shops grid inside
                // it.
                grcDepositParameters.Enabled = dbCheckEdit.CheckState == CheckState.Checked;
            }
        }

        /// <summary>
        /// Releases the designer container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            // The base form is always disposed, also when disposing is false.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control and calls BeginInit or SuspendLayout on the containers and editor
        /// properties. It then sets the properties and closes each with a matching EndInit or
        /// ResumeLayout at the end, so a control added here needs both calls. Tokens beginning with
        /// !! are left in the fill SQL exactly as written and are not resolved in this method. The
        /// price-level grid links to the parent record through the PARAMS_ID foreign key.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(OrderAndDeliveryParametersForm));
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tpOrderParameters = new DevExpress.XtraTab.XtraTabPage();
            this.pnlOndParameters = new DevExpress.XtraEditors.GroupControl();
            this.lblPopupLayerTakeAway = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edPopupLayerTakeAway = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblPopupLayerOnd = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edPopupLayerOnd = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblPopupLayerDineIn = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edPopupLayerDineIn = new QUAVORIX.Admin.Components.DbComboBox();
            this.cbQrCodeTableTemplate = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblQrCodeTableTemplate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDeliveryBlockTimeout = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDeliveryBlockTimeout = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbDefaultOperator = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblDefaultOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grpPriceLevelsOrderTypes = new DevExpress.XtraEditors.GroupControl();
            this.grdPriceLevelsOrderType = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPriceLevelOrderTypes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.chkShowLoginButtons = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edOrderDeletionTimeout = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOffsetTime = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblOrderDeletionTimeout = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblPopupLayer = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edPopupLayer = new QUAVORIX.Admin.Components.DbComboBox();
            this.cbSingleCustomer = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblSingleCustomer = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOrderTemplate = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblOrderTemplate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOrderPreparationWeight = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblPreparationWeight = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBarcodePrefix = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblBarcodePrefix = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbDateTimeType = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblDateTimeType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOffsetDay = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOffsetDay = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOrderOffsetTime = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edMaxOrderDays = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMaxOrderDays = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOrderPreparationTime = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblPreparationTime = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tpOrderStatus = new DevExpress.XtraTab.XtraTabPage();
            this.grdOrderStatus = new QUAVORIX.Admin.Components.DbGrid();
            this.vwOrderStatus = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tpExcludeStatus = new DevExpress.XtraTab.XtraTabPage();
            this.grdExcludeStatus = new QUAVORIX.Admin.Components.DbGrid();
            this.vwExcludeStatus = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tpDeposit = new DevExpress.XtraTab.XtraTabPage();
            this.grcDeposit = new DevExpress.XtraEditors.GroupControl();
            this.ckDepositEnabled = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grcDepositParameters = new DevExpress.XtraEditors.GroupControl();
            this.cbDepositDeleteOrder = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblDepositDeleteOrder = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDepositShopsOverride = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.gdDepositShops = new QUAVORIX.Admin.Components.DbGrid();
            this.vwDepositShops = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cbDepositPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblDepositPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbDepositArticle = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblDepositArticle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDepositPercent = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDepositPercent = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkDepositAllowSubsidies = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.ckDepositModifiable = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.ckDepositMandatory = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edPaymentConfirmationTemplate = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblPaymentConfirmTemplate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.tpOrderParameters.SuspendLayout();
            ((ISupportInitialize)(this.pnlOndParameters)).BeginInit();
            this.pnlOndParameters.SuspendLayout();
            ((ISupportInitialize)(this.edPopupLayerTakeAway.Properties)).BeginInit();
            ((ISupportInitialize)(this.edPopupLayerOnd.Properties)).BeginInit();
            ((ISupportInitialize)(this.edPopupLayerDineIn.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbQrCodeTableTemplate.Properties)).BeginInit();
            ((ISupportInitialize)(this.edDeliveryBlockTimeout.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbDefaultOperator.Properties)).BeginInit();
            ((ISupportInitialize)(this.grpPriceLevelsOrderTypes)).BeginInit();
            this.grpPriceLevelsOrderTypes.SuspendLayout();
            ((ISupportInitialize)(this.grdPriceLevelsOrderType)).BeginInit();
            ((ISupportInitialize)(this.vwPriceLevelOrderTypes)).BeginInit();
            ((ISupportInitialize)(this.chkShowLoginButtons.Properties)).BeginInit();
            ((ISupportInitialize)(this.edOrderDeletionTimeout.Properties)).BeginInit();
            ((ISupportInitialize)(this.edPopupLayer.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbSingleCustomer.Properties)).BeginInit();
            ((ISupportInitialize)(this.edOrderTemplate.Properties)).BeginInit();
            ((ISupportInitialize)(this.edOrderPreparationWeight.Properties)).BeginInit();
            ((ISupportInitialize)(this.edBarcodePrefix.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbDateTimeType.Properties)).BeginInit();
            ((ISupportInitialize)(this.edOffsetDay.Properties)).BeginInit();
            ((ISupportInitialize)(this.edOrderOffsetTime.Properties)).BeginInit();
            ((ISupportInitialize)(this.edMaxOrderDays.Properties)).BeginInit();
            ((ISupportInitialize)(this.edOrderPreparationTime.Properties)).BeginInit();
            this.tpOrderStatus.SuspendLayout();
            ((ISupportInitialize)(this.grdOrderStatus)).BeginInit();
            ((ISupportInitialize)(this.vwOrderStatus)).BeginInit();
            this.tpExcludeStatus.SuspendLayout();
            ((ISupportInitialize)(this.grdExcludeStatus)).BeginInit();
            ((ISupportInitialize)(this.vwExcludeStatus)).BeginInit();
            this.tpDeposit.SuspendLayout();
            ((ISupportInitialize)(this.grcDeposit)).BeginInit();
            this.grcDeposit.SuspendLayout();
            ((ISupportInitialize)(this.ckDepositEnabled.Properties)).BeginInit();
            ((ISupportInitialize)(this.grcDepositParameters)).BeginInit();
            this.grcDepositParameters.SuspendLayout();
            ((ISupportInitialize)(this.cbDepositDeleteOrder.Properties)).BeginInit();
            ((ISupportInitialize)(this.gdDepositShops)).BeginInit();
            ((ISupportInitialize)(this.vwDepositShops)).BeginInit();
            ((ISupportInitialize)(this.cbDepositPayment.Properties)).BeginInit();
            ((ISupportInitialize)(this.cbDepositArticle.Properties)).BeginInit();
            ((ISupportInitialize)(this.edDepositPercent.Properties)).BeginInit();
            ((ISupportInitialize)(this.chkDepositAllowSubsidies.Properties)).BeginInit();
            ((ISupportInitialize)(this.ckDepositModifiable.Properties)).BeginInit();
            ((ISupportInitialize)(this.ckDepositMandatory.Properties)).BeginInit();
            ((ISupportInitialize)this.edPaymentConfirmationTemplate.Properties).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add((Control)this.xtraTabControl);
            this.pnlControls.Location = new Point(0, 0);
            this.pnlControls.Size = new Size(974, 601);
            this.dbController.DbTableName = "OND_PARAMETERS";
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Dock = DockStyle.Fill;
            this.xtraTabControl.Location = new Point(2, 2);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.SelectedTabPage = this.tpOrderParameters;
            this.xtraTabControl.Size = new Size(970, 597);
            this.xtraTabControl.TabIndex = 0;
            this.xtraTabControl.TabPages.AddRange(new XtraTabPage[4] { this.tpOrderParameters, this.tpOrderStatus, this.tpExcludeStatus, this.tpDeposit});
            // 
            // tpOrderParameters
            // 
            this.tpOrderParameters.Controls.Add((Control)this.pnlOndParameters);
            this.tpOrderParameters.Name = "tpOrderParameters";
            this.tpOrderParameters.Size = new Size(968, 572);
            this.tpOrderParameters.Text = "Order Parameters";
            // 
            // pnlOndParameters
            // 
            this.pnlOndParameters.Appearance.BackColor = Color.Transparent;
            this.pnlOndParameters.Appearance.Options.UseBackColor = true;
            this.pnlOndParameters.Controls.Add((Control)this.lblPopupLayerTakeAway);
            this.pnlOndParameters.Controls.Add((Control)this.edPopupLayerTakeAway);
            this.pnlOndParameters.Controls.Add((Control)this.lblPopupLayerOnd);
            this.pnlOndParameters.Controls.Add((Control)this.edPopupLayerOnd);
            this.pnlOndParameters.Controls.Add((Control)this.lblPopupLayerDineIn);
            this.pnlOndParameters.Controls.Add((Control)this.edPopupLayerDineIn);
            this.pnlOndParameters.Controls.Add((Control)this.cbQrCodeTableTemplate);
            this.pnlOndParameters.Controls.Add((Control)this.lblQrCodeTableTemplate);
            this.pnlOndParameters.Controls.Add((Control)this.edDeliveryBlockTimeout);
            this.pnlOndParameters.Controls.Add((Control)this.lblDeliveryBlockTimeout);
            this.pnlOndParameters.Controls.Add((Control)this.cbDefaultOperator);
            this.pnlOndParameters.Controls.Add((Control)this.lblDefaultOperator);
            this.pnlOndParameters.Controls.Add((Control)this.grpPriceLevelsOrderTypes);
            this.pnlOndParameters.Controls.Add((Control)this.chkShowLoginButtons);
            this.pnlOndParameters.Controls.Add((Control)this.edOrderDeletionTimeout);
            this.pnlOndParameters.Controls.Add((Control)this.lblOrderDeletionTimeout);
            this.pnlOndParameters.Controls.Add((Control)this.lblPopupLayer);
            this.pnlOndParameters.Controls.Add((Control)this.edPopupLayer);
            this.pnlOndParameters.Controls.Add((Control)this.cbSingleCustomer);
            this.pnlOndParameters.Controls.Add((Control)this.lblSingleCustomer);
            this.pnlOndParameters.Controls.Add((Control)this.edPaymentConfirmationTemplate);
            this.pnlOndParameters.Controls.Add((Control)this.edOrderTemplate);
            this.pnlOndParameters.Controls.Add((Control)this.lblPaymentConfirmTemplate);
            this.pnlOndParameters.Controls.Add((Control)this.lblOrderTemplate);
            this.pnlOndParameters.Controls.Add((Control)this.edOrderPreparationWeight);
            this.pnlOndParameters.Controls.Add((Control)this.lblPreparationWeight);
            this.pnlOndParameters.Controls.Add((Control)this.edBarcodePrefix);
            this.pnlOndParameters.Controls.Add((Control)this.lblBarcodePrefix);
            this.pnlOndParameters.Controls.Add((Control)this.cbDateTimeType);
            this.pnlOndParameters.Controls.Add((Control)this.lblDateTimeType);
            this.pnlOndParameters.Controls.Add((Control)this.edOffsetDay);
            this.pnlOndParameters.Controls.Add((Control)this.lblOffsetDay);
            this.pnlOndParameters.Controls.Add((Control)this.edOrderOffsetTime);
            this.pnlOndParameters.Controls.Add((Control)this.lblOffsetTime);
            this.pnlOndParameters.Controls.Add((Control)this.edMaxOrderDays);
            this.pnlOndParameters.Controls.Add((Control)this.edOrderPreparationTime);
            this.pnlOndParameters.Controls.Add((Control)this.lblMaxOrderDays);
            this.pnlOndParameters.Controls.Add((Control)this.lblPreparationTime);
            this.pnlOndParameters.Dock = DockStyle.Fill;
            this.pnlOndParameters.Location = new Point(0, 0);
            this.pnlOndParameters.Name = "pnlOndParameters";
            this.pnlOndParameters.Padding = new Padding(3, 3, 3, 3);
            this.pnlOndParameters.Size = new Size(968, 572);
            this.pnlOndParameters.TabIndex = 0;
            this.pnlOndParameters.Text = "Order and Delivery parameters";
            // 
            // lblPopupLayerTakeAway
            // 
            this.lblPopupLayerTakeAway.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblPopupLayerTakeAway.Location = new Point(13, 476);
            this.lblPopupLayerTakeAway.Name = "lblPopupLayerTakeAway";
            this.lblPopupLayerTakeAway.Padding = new Padding(3, 0, 3, 0);
            this.lblPopupLayerTakeAway.Size = new Size(176, 26);
            this.lblPopupLayerTakeAway.TabIndex = 28;
            this.lblPopupLayerTakeAway.Text = "Popup Layer (Take Away)";
            this.lblPopupLayerTakeAway.TextAlign = ContentAlignment.TopLeft;
            this.lblPopupLayerTakeAway.Visible = false;
            // 
            // edPopupLayerTakeAway
            // 
            this.edPopupLayerTakeAway.ComboFillSql = new string[6] {
        " SELECT pl.id, cast(pl.code as VARCHAR(10)) ||' '|| COALESCE(lol.description, lsl.description, pl.description)",
        " FROM popup_layers pl",
        " LEFT JOIN lan_popup_layers lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        " LEFT JOIN lan_popup_layers lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        " WHERE 1=1!!VisibilityChildFilter ",
        " ORDER BY pl.code"};
            this.edPopupLayerTakeAway.DbController = this.dbController;
            this.edPopupLayerTakeAway.DbFieldName = "POPUP_LAYER_ID_TAKEAWAY";
            this.edPopupLayerTakeAway.LabelControl = this.lblPopupLayerTakeAway;
            this.edPopupLayerTakeAway.Location = new Point(206, 480);
            this.edPopupLayerTakeAway.Name = "edPopupLayerTakeAway";
            this.edPopupLayerTakeAway.Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.edPopupLayerTakeAway.Properties.PopupSizeable = true;
            this.edPopupLayerTakeAway.SearchMode = DbSearchMode.Like;
            this.edPopupLayerTakeAway.Size = new Size(229, 20);
            this.edPopupLayerTakeAway.TabIndex = 29;
            // 
            // lblPopupLayerOnd
            // 
            this.lblPopupLayerOnd.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblPopupLayerOnd.Location = new Point(13, 447);
            this.lblPopupLayerOnd.Name = "lblPopupLayerOnd";
            this.lblPopupLayerOnd.Padding = new Padding(3, 0, 3, 0);
            this.lblPopupLayerOnd.Size = new Size(187, 26);
            this.lblPopupLayerOnd.TabIndex = 26;
            this.lblPopupLayerOnd.Text = "Popup Layer (Order & Delivery)";
            this.lblPopupLayerOnd.TextAlign = ContentAlignment.TopLeft;
            this.lblPopupLayerOnd.Visible = false;
            // 
            // edPopupLayerOnd
            // 
            this.edPopupLayerOnd.ComboFillSql = new string[6] {
        " SELECT pl.id, cast(pl.code as VARCHAR(10)) ||' '|| COALESCE(lol.description, lsl.description, pl.description)",
        " FROM popup_layers pl",
        " LEFT JOIN lan_popup_layers lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        " LEFT JOIN lan_popup_layers lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        " WHERE 1=1!!VisibilityChildFilter ",
        " ORDER BY pl.code"};
            this.edPopupLayerOnd.DbController = this.dbController;
            this.edPopupLayerOnd.DbFieldName = "POPUP_LAYER_ID_ORDERDELIVERY";
            this.edPopupLayerOnd.LabelControl = this.lblPopupLayerOnd;
            this.edPopupLayerOnd.Location = new Point(206, 451);
            this.edPopupLayerOnd.Name = "edPopupLayerOnd";
            this.edPopupLayerOnd.Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.edPopupLayerOnd.Properties.PopupSizeable = true;
            this.edPopupLayerOnd.SearchMode = DbSearchMode.Like;
            this.edPopupLayerOnd.Size = new Size(229, 20);
            this.edPopupLayerOnd.TabIndex = 27;
            // 
            // lblPopupLayerDineIn
            // 
            this.lblPopupLayerDineIn.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblPopupLayerDineIn.Location = new Point(13, 417);
            this.lblPopupLayerDineIn.Name = "lblPopupLayerDineIn";
            this.lblPopupLayerDineIn.Padding = new Padding(3, 0, 3, 0);
            this.lblPopupLayerDineIn.Size = new Size(187, 26);
            this.lblPopupLayerDineIn.TabIndex = 24;
            this.lblPopupLayerDineIn.Text = "Popup Layer (Dine In)";
            this.lblPopupLayerDineIn.TextAlign = ContentAlignment.TopLeft;
            this.lblPopupLayerDineIn.Visible = false;
            // 
            // edPopupLayerDineIn
            // 
            this.edPopupLayerDineIn.ComboFillSql = new string[6] {
        " SELECT pl.id, cast(pl.code as VARCHAR(10)) ||' '|| COALESCE(lol.description, lsl.description, pl.description)",
        " FROM popup_layers pl",
        " LEFT JOIN lan_popup_layers lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        " LEFT JOIN lan_popup_layers lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        " WHERE 1=1!!VisibilityChildFilter ",
        " ORDER BY pl.code"};
            this.edPopupLayerDineIn.DbController = this.dbController;
            this.edPopupLayerDineIn.DbFieldName = "POPUP_LAYER_ID_DINEIN";
            this.edPopupLayerDineIn.LabelControl = this.lblPopupLayerDineIn;
            this.edPopupLayerDineIn.Location = new Point(206, 421);
            this.edPopupLayerDineIn.Name = "edPopupLayerDineIn";
            this.edPopupLayerDineIn.Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.edPopupLayerDineIn.Properties.PopupSizeable = true;
            this.edPopupLayerDineIn.SearchMode = DbSearchMode.Like;
            this.edPopupLayerDineIn.Size = new Size(229, 20);
            this.edPopupLayerDineIn.TabIndex = 25;
            // 
            // cbQrCodeTableTemplate
            // 
            this.cbQrCodeTableTemplate.ComboFillSql = new string[3]
            {
        "select id, cast(code as VARCHAR(10)) ||' '|| description ",
        "from printout_templates",
        "order by code"
            };
            this.cbQrCodeTableTemplate.DbController = this.dbController;
            this.cbQrCodeTableTemplate.DbFieldName = "TABLEQRCODE_TEMPLATE_ID";
            this.cbQrCodeTableTemplate.LabelControl = this.lblQrCodeTableTemplate;
            this.cbQrCodeTableTemplate.Location = new Point(206, 509);
            this.cbQrCodeTableTemplate.Name = "cbQrCodeTableTemplate";
            this.cbQrCodeTableTemplate.Properties.Buttons.AddRange(new EditorButton[1]
            {new EditorButton(ButtonPredefines.Combo)});
            this.cbQrCodeTableTemplate.Properties.PopupSizeable = true;
            this.cbQrCodeTableTemplate.Size = new Size(229, 20);
            this.cbQrCodeTableTemplate.TabIndex = 25;
            // 
            // lblQrCodeTableTemplate
            // 
            this.lblQrCodeTableTemplate.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblQrCodeTableTemplate.Location = new Point(13, 506);
            this.lblQrCodeTableTemplate.Name = "lblQrCodeTableTemplate";
            this.lblQrCodeTableTemplate.Padding = new Padding(3, 0, 3, 0);
            this.lblQrCodeTableTemplate.Size = new Size(187, 26);
            this.lblQrCodeTableTemplate.TabIndex = 24;
            this.lblQrCodeTableTemplate.Text = "QrCode Table Template";
            this.lblQrCodeTableTemplate.TextAlign = ContentAlignment.TopLeft;
            // 
            // edDeliveryBlockTimeout
            // 
            this.edDeliveryBlockTimeout.DbController = this.dbController;
            this.edDeliveryBlockTimeout.DbFieldName = "DELIVERY_BLOCK_TIMEOUT";
            this.edDeliveryBlockTimeout.LabelControl = this.lblDeliveryBlockTimeout;
            this.edDeliveryBlockTimeout.Location = new Point(206, 539);
            this.edDeliveryBlockTimeout.Name = "edDeliveryBlockTimeout";
            this.edDeliveryBlockTimeout.Size = new Size(73, 20);
            this.edDeliveryBlockTimeout.TabIndex = 49;
            // 
            // lblDeliveryBlockTimeout
            // 
            this.lblDeliveryBlockTimeout.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblDeliveryBlockTimeout.Location = new Point(13, 536);
            this.lblDeliveryBlockTimeout.Name = "lblDeliveryBlockTimeout";
            this.lblDeliveryBlockTimeout.Padding = new Padding(3, 0, 3, 0);
            this.lblDeliveryBlockTimeout.Size = new Size(187, 26);
            this.lblDeliveryBlockTimeout.TabIndex = 48;
            this.lblDeliveryBlockTimeout.Text = "Delivery Block Timeout (minutes)";
            this.lblDeliveryBlockTimeout.TextAlign = ContentAlignment.TopLeft;
            // 
            // cbDefaultOperator
            // 
            this.cbDefaultOperator.ComboFillSql = new string[3] {
        "SELECT id,CAST(code AS VARCHAR(30))||\' \'||description",
        "FROM operators",
        "ORDER BY code"};
            this.cbDefaultOperator.DbController = this.dbController;
            this.cbDefaultOperator.DbFieldName = "DEFAULT_OPERATOR_ID";
            this.cbDefaultOperator.LabelControl = this.lblDefaultOperator;
            this.cbDefaultOperator.Location = new Point(206, 362);
            this.cbDefaultOperator.Name = "cbDefaultOperator";
            this.cbDefaultOperator.Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.cbDefaultOperator.Properties.PopupSizeable = true;
            this.cbDefaultOperator.Size = new Size(229, 20);
            this.cbDefaultOperator.TabIndex = 23;
            // 
            // lblDefaultOperator
            // 
            this.lblDefaultOperator.Appearance.Options.UseTextOptions = true;
            this.lblDefaultOperator.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblDefaultOperator.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDefaultOperator.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblDefaultOperator.Location = new Point(13, 359);
            this.lblDefaultOperator.Name = "lblDefaultOperator";
            this.lblDefaultOperator.Padding = new Padding(3, 0, 3, 0);
            this.lblDefaultOperator.Size = new Size(187, 26);
            this.lblDefaultOperator.TabIndex = 22;
            this.lblDefaultOperator.Text = "Default Operator";
            this.lblDefaultOperator.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // grpPriceLevelsOrderTypes
            // 
            this.grpPriceLevelsOrderTypes.Appearance.BackColor = Color.Transparent;
            this.grpPriceLevelsOrderTypes.Appearance.Options.UseBackColor = true;
            this.grpPriceLevelsOrderTypes.Controls.Add(grdPriceLevelsOrderType);
            this.grpPriceLevelsOrderTypes.Location = new Point(541, 78);
            this.grpPriceLevelsOrderTypes.Name = "grpPriceLevelsOrderTypes";
            this.grpPriceLevelsOrderTypes.Size = new Size(388, 236);
            this.grpPriceLevelsOrderTypes.TabIndex = 27;
            this.grpPriceLevelsOrderTypes.Text = "PriceLevel By Order Type";
            // 
            // grdPriceLevelsOrderType
            // 
            this.grdPriceLevelsOrderType.CanMerge = false;
            this.grdPriceLevelsOrderType.ChildGrids = new DbGrid[0];
            this.grdPriceLevelsOrderType.DbColumns.AddRange(new GridColumnData[]
            {

        new GridColumnData("ORDER_TYPE", "Order Type",  null, DbSearchMode.Like, new ComboItem[] {

            new ComboItem(0, "None"),

            new ComboItem(1, "Dine in"),

            new ComboItem(2, "Take Away"),

            new ComboItem(3, "Delivery")}, "",  null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String),

        new GridColumnData("PRICELEVEL_ID", "Pricelevel",  new string[]{"SELECT ", "pl.id," ,"pl.code, COALESCE(lolplm.description, lslplm.description, pl.description) ", "FROM pricelevels pl", "LEFT JOIN lan_pricelevels lolplm ON (lolplm.field_name = 'DESCRIPTION' AND lolplm.language_id = !!CurrentLanguageID AND lolplm.parent_id = pl.id)", "LEFT JOIN lan_pricelevels lslplm ON (lslplm.field_name = 'DESCRIPTION' AND lslplm.language_id = !!MainLanguageID AND lslplm.parent_id = pl.id)",
          "WHERE 1=1","ORDER BY pl.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String)
            });
            this.grdPriceLevelsOrderType.DbController = dbController;
            this.grdPriceLevelsOrderType.DbTableName = "OND_PRICELVL_OTYPE";
            this.grdPriceLevelsOrderType.Dock = DockStyle.Fill;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.Edit.Visible=false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPriceLevelsOrderType.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[1]{ new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPriceLevelsOrderType.ForeignKeyField = "PARAMS_ID";
            this.grdPriceLevelsOrderType.Location = new Point(2, 23);
            this.grdPriceLevelsOrderType.MainView = this.vwPriceLevelOrderTypes;
            this.grdPriceLevelsOrderType.Name = "grdPriceLevelsOrderType";
            this.grdPriceLevelsOrderType.OrderBy = "ORDER_TYPE";
            this.grdPriceLevelsOrderType.Size = new Size(384, 211);
            this.grdPriceLevelsOrderType.TabIndex = 0;
            this.grdPriceLevelsOrderType.UseEmbeddedNavigator = true;
            this.grdPriceLevelsOrderType.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[1]
            {
         vwPriceLevelOrderTypes
            });
            // 
            // vwPriceLevelOrderTypes
            // 
            this.vwPriceLevelOrderTypes.GridControl = this.grdPriceLevelsOrderType;
            this.vwPriceLevelOrderTypes.Name = "vwPriceLevelOrderTypes";
            this.vwPriceLevelOrderTypes.OptionsCustomization.AllowFilter = false;
            this.vwPriceLevelOrderTypes.OptionsCustomization.AllowGroup = false;
            this.vwPriceLevelOrderTypes.OptionsMenu.EnableColumnMenu = false;
            this.vwPriceLevelOrderTypes.OptionsMenu.EnableFooterMenu = false;
            this.vwPriceLevelOrderTypes.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwPriceLevelOrderTypes.OptionsView.EnableAppearanceEvenRow = true;
            this.vwPriceLevelOrderTypes.OptionsView.EnableAppearanceOddRow = true;
            this.vwPriceLevelOrderTypes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPriceLevelOrderTypes.OptionsView.ShowGroupPanel = false;
            // 
            // chkShowLoginButtons
            // 
            this.chkShowLoginButtons.DbController = this.dbController;
            this.chkShowLoginButtons.DbFieldName = "FLG_BUTTON_SHOWLISTORDERS";
            this.chkShowLoginButtons.Location = new Point(541, 37);
            this.chkShowLoginButtons.Name = "chkShowLoginButtons";
            this.chkShowLoginButtons.Properties.Caption = "Show buttons on the login screen";
            this.chkShowLoginButtons.Size = new Size(207, 20);
            this.chkShowLoginButtons.TabIndex = 26;
            // 
            // edOrderDeletionTimeout
            // 
            this.edOrderDeletionTimeout.DbController = this.dbController;
            this.edOrderDeletionTimeout.DbFieldName = "ORDER_DELETION_TIMEOUT";
            this.edOrderDeletionTimeout.LabelControl = this.lblOrderDeletionTimeout;
            this.edOrderDeletionTimeout.Location = new Point(206, 332);
            this.edOrderDeletionTimeout.Name = "edOrderDeletionTimeout";
            this.edOrderDeletionTimeout.Size = new Size(73, 20);
            this.edOrderDeletionTimeout.TabIndex = 21;
            // 
            // lblOffsetTime
            // 
            this.lblOffsetTime.Appearance.Options.UseTextOptions = true;
            this.lblOffsetTime.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblOffsetTime.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblOffsetTime.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblOffsetTime.Location = new Point(13, 120);
            this.lblOffsetTime.Name = "lblOffsetTime";
            this.lblOffsetTime.Padding = new Padding(3, 0, 3, 0);
            this.lblOffsetTime.Size = new Size(187, 26);
            this.lblOffsetTime.TabIndex = 6;
            this.lblOffsetTime.Text = "Offset Time (minutes)";
            this.lblOffsetTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblOrderDeletionTimeout
            // 
            this.lblOrderDeletionTimeout.Appearance.Options.UseTextOptions = true;
            this.lblOrderDeletionTimeout.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblOrderDeletionTimeout.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblOrderDeletionTimeout.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblOrderDeletionTimeout.Location = new Point(13, 329);
            this.lblOrderDeletionTimeout.Name = "lblOrderDeletionTimeout";
            this.lblOrderDeletionTimeout.Padding = new Padding(3, 0, 3, 0);
            this.lblOrderDeletionTimeout.Size = new Size(187, 26);
            this.lblOrderDeletionTimeout.TabIndex = 20;
            this.lblOrderDeletionTimeout.Text = "Order Deletion Timeout (minutes)";
            this.lblOrderDeletionTimeout.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblPopupLayer
            // 
            this.lblPopupLayer.Appearance.Options.UseTextOptions = true;
            this.lblPopupLayer.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblPopupLayer.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblPopupLayer.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblPopupLayer.Location = new Point(13, 388);
            this.lblPopupLayer.Name = "lblPopupLayer";
            this.lblPopupLayer.Padding = new Padding(3, 0, 3, 0);
            this.lblPopupLayer.Size = new Size(187, 26);
            this.lblPopupLayer.TabIndex = 18;
            this.lblPopupLayer.Text = "Popup Layer (Default)";
            this.lblPopupLayer.TextAlign = ContentAlignment.MiddleLeft;
            this.lblPopupLayer.Visible = false;
            // 
            // edPopupLayer
            // 
            this.edPopupLayer.ComboFillSql = new string[6] {
        " SELECT pl.id, cast(pl.code as VARCHAR(10)) ||' '|| COALESCE(lol.description, lsl.description, pl.description)",
        " FROM popup_layers pl",
        " LEFT JOIN lan_popup_layers lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
        " LEFT JOIN lan_popup_layers lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
        " WHERE 1=1!!VisibilityChildFilter ",
        " ORDER BY pl.code"};
            this.edPopupLayer.DbController = this.dbController;
            this.edPopupLayer.DbFieldName = "POPUP_LAYER_ID";
            this.edPopupLayer.LabelControl = this.lblPopupLayer;
            this.edPopupLayer.Location = new Point(206, 391);
            this.edPopupLayer.Name = "edPopupLayer";
            this.edPopupLayer.Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.edPopupLayer.Properties.PopupSizeable = true;
            this.edPopupLayer.Size = new Size(229, 20);
            this.edPopupLayer.TabIndex = 19;
            // 
            // cbSingleCustomer
            // 
            this.cbSingleCustomer.ComboFillSql = new string[3]
            {
        "select id, cast(code as VARCHAR(10)) ||' '|| description ",
        "from customers",
        "order by code"
            };
            this.cbSingleCustomer.DbController = this.dbController;
            this.cbSingleCustomer.DbFieldName = "SINGLE_CUSTOMER_ID";
            this.cbSingleCustomer.LabelControl = this.lblSingleCustomer;
            this.cbSingleCustomer.Location = new Point(206, 243);
            this.cbSingleCustomer.Name = "cbSingleCustomer";
            this.cbSingleCustomer.Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.cbSingleCustomer.Properties.PopupSizeable = true;
            this.cbSingleCustomer.Size = new Size(229, 20);
            this.cbSingleCustomer.TabIndex = 15;
            // 
            // lblSingleCustomer
            // 
            this.lblSingleCustomer.Appearance.Options.UseTextOptions = true;
            this.lblSingleCustomer.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblSingleCustomer.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblSingleCustomer.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblSingleCustomer.Location = new Point(13, 240);
            this.lblSingleCustomer.Name = "lblSingleCustomer";
            this.lblSingleCustomer.Padding = new Padding(3, 0, 3, 0);
            this.lblSingleCustomer.Size = new Size(187, 26);
            this.lblSingleCustomer.TabIndex = 14;
            this.lblSingleCustomer.Text = "Single customer";
            this.lblSingleCustomer.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSingleCustomer.Visible = false;
            // 
            // edOrderTemplate
            // 
            this.edOrderTemplate.ComboFillSql = new string[3]
            {
        "select id, cast(code as VARCHAR(10)) ||' '|| description ",
        "from printout_templates",
        "order by code"
            };
            this.edOrderTemplate.DbController = this.dbController;
            this.edOrderTemplate.DbFieldName = "ORDER_TEMPLATE_ID";
            this.edOrderTemplate.LabelControl = this.lblOrderTemplate;
            this.edOrderTemplate.Location = new Point(206, 273);
            this.edOrderTemplate.Name = "edOrderTemplate";
            this.edOrderTemplate.Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.edOrderTemplate.Properties.PopupSizeable = true;
            this.edOrderTemplate.Size = new Size(229, 20);
            this.edOrderTemplate.TabIndex = 17;
            // 
            // lblOrderTemplate
            // 
            this.lblOrderTemplate.Appearance.Options.UseTextOptions = true;
            this.lblOrderTemplate.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblOrderTemplate.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblOrderTemplate.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblOrderTemplate.Location = new Point(13, 270);
            this.lblOrderTemplate.Name = "lblOrderTemplate";
            this.lblOrderTemplate.Padding = new Padding(3, 0, 3, 0);
            this.lblOrderTemplate.Size = new Size(187, 26);
            this.lblOrderTemplate.TabIndex = 16;
            this.lblOrderTemplate.Text = "Order Template";
            this.lblOrderTemplate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edOrderPreparationWeight
            // 
            this.edOrderPreparationWeight.DbController = this.dbController;
            this.edOrderPreparationWeight.DbFieldName = "DEFAULT_PREPARATION_WEIGHT";
            this.edOrderPreparationWeight.LabelControl = this.lblPreparationWeight;
            this.edOrderPreparationWeight.Location = new Point(206, 63);
            this.edOrderPreparationWeight.Name = "edOrderPreparationWeight";
            this.edOrderPreparationWeight.Size = new Size(73, 20);
            this.edOrderPreparationWeight.TabIndex = 3;
            // 
            // lblPreparationWeight
            // 
            this.lblPreparationWeight.Appearance.Options.UseTextOptions = true;
            this.lblPreparationWeight.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblPreparationWeight.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblPreparationWeight.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblPreparationWeight.Location = new Point(13, 60);
            this.lblPreparationWeight.Name = "lblPreparationWeight";
            this.lblPreparationWeight.Padding = new Padding(3, 0, 3, 0);
            this.lblPreparationWeight.Size = new Size(187, 26);
            this.lblPreparationWeight.TabIndex = 2;
            this.lblPreparationWeight.Text = "Preparation Weight (decimal)";
            this.lblPreparationWeight.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edBarcodePrefix
            // 
            this.edBarcodePrefix.DbController = this.dbController;
            this.edBarcodePrefix.DbFieldName = "BARCODE_PREFIX";
            this.edBarcodePrefix.LabelControl = this.lblBarcodePrefix;
            this.edBarcodePrefix.Location = new Point(206, 183);
            this.edBarcodePrefix.Name = "edBarcodePrefix";
            this.edBarcodePrefix.Size = new Size(122, 20);
            this.edBarcodePrefix.TabIndex = 11;
            // 
            // lblBarcodePrefix
            // 
            this.lblBarcodePrefix.Appearance.Options.UseTextOptions = true;
            this.lblBarcodePrefix.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblBarcodePrefix.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblBarcodePrefix.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblBarcodePrefix.Location = new Point(13, 180);
            this.lblBarcodePrefix.Name = "lblBarcodePrefix";
            this.lblBarcodePrefix.Padding = new Padding(3, 0, 3, 0);
            this.lblBarcodePrefix.Size = new Size(187, 26);
            this.lblBarcodePrefix.TabIndex = 10;
            this.lblBarcodePrefix.Text = "Barcode Prefix";
            this.lblBarcodePrefix.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbDateTimeType
            // 
            this.cbDateTimeType.ComboFillSql = null;
            this.cbDateTimeType.DbController = this.dbController;
            this.cbDateTimeType.DbFieldName = "DATE_TIME_TYPE";
            this.cbDateTimeType.LabelControl = this.lblDateTimeType;
            this.cbDateTimeType.Location = new Point(206, 213);
            this.cbDateTimeType.Name = "cbDateTimeType";
            this.cbDateTimeType.Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.cbDateTimeType.Properties.Items.AddRange(new ImageComboBoxItem[3]
            {
        new ImageComboBoxItem("Date and Time", 1, -1),
        new ImageComboBoxItem("Date and Time Slot", 2, -1),
        new ImageComboBoxItem("Time Slot", 3, -1)
            });
            this.cbDateTimeType.Properties.PopupSizeable = true;
            this.cbDateTimeType.Size = new Size(229, 20);
            this.cbDateTimeType.TabIndex = 13;
            // 
            // lblDateTimeType
            // 
            this.lblDateTimeType.Appearance.Options.UseTextOptions = true;
            this.lblDateTimeType.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblDateTimeType.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDateTimeType.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblDateTimeType.Location = new Point(13, 210);
            this.lblDateTimeType.Name = "lblDateTimeType";
            this.lblDateTimeType.Padding = new Padding(3, 0, 3, 0);
            this.lblDateTimeType.Size = new Size(140, 26);
            this.lblDateTimeType.TabIndex = 12;
            this.lblDateTimeType.Text = "Date Order Type";
            this.lblDateTimeType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edOffsetDay
            // 
            this.edOffsetDay.DbController = this.dbController;
            this.edOffsetDay.DbFieldName = "ORDER_OFFSET_DAY";
            this.edOffsetDay.LabelControl = this.lblOffsetDay;
            this.edOffsetDay.Location = new Point(206, 153);
            this.edOffsetDay.Name = "edOffsetDay";
            this.edOffsetDay.Size = new Size(73, 20);
            this.edOffsetDay.TabIndex = 9;
            // 
            // lblOffsetDay
            // 
            this.lblOffsetDay.Appearance.Options.UseTextOptions = true;
            this.lblOffsetDay.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblOffsetDay.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblOffsetDay.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblOffsetDay.Location = new Point(13, 150);
            this.lblOffsetDay.Name = "lblOffsetDay";
            this.lblOffsetDay.Padding = new Padding(3, 0, 3, 0);
            this.lblOffsetDay.Size = new Size(187, 26);
            this.lblOffsetDay.TabIndex = 8;
            this.lblOffsetDay.Text = "Offset Day (days)";
            this.lblOffsetDay.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edOrderOffsetTime
            // 
            this.edOrderOffsetTime.DbController = this.dbController;
            this.edOrderOffsetTime.DbFieldName = "ORDER_OFFSET_TIME";
            this.edOrderOffsetTime.LabelControl = this.lblOffsetTime;
            this.edOrderOffsetTime.Location = new Point(206, 123);
            this.edOrderOffsetTime.Name = "edOrderOffsetTime";
            this.edOrderOffsetTime.Size = new Size(73, 20);
            this.edOrderOffsetTime.TabIndex = 7;
            // 
            // edMaxOrderDays
            // 
            this.edMaxOrderDays.DbController = this.dbController;
            this.edMaxOrderDays.DbFieldName = "MAX_ORDER_DAYS";
            this.edMaxOrderDays.LabelControl = this.lblMaxOrderDays;
            this.edMaxOrderDays.Location = new Point(206, 93);
            this.edMaxOrderDays.Name = "edMaxOrderDays";
            this.edMaxOrderDays.Size = new Size(73, 20);
            this.edMaxOrderDays.TabIndex = 5;
            // 
            // lblMaxOrderDays
            // 
            this.lblMaxOrderDays.Appearance.Options.UseTextOptions = true;
            this.lblMaxOrderDays.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblMaxOrderDays.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblMaxOrderDays.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblMaxOrderDays.Location = new Point(13, 90);
            this.lblMaxOrderDays.Name = "lblMaxOrderDays";
            this.lblMaxOrderDays.Padding = new Padding(3, 0, 3, 0);
            this.lblMaxOrderDays.Size = new Size(187, 26);
            this.lblMaxOrderDays.TabIndex = 4;
            this.lblMaxOrderDays.Text = "Max Order Days";
            this.lblMaxOrderDays.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edOrderPreparationTime
            // 
            this.edOrderPreparationTime.DbController = this.dbController;
            this.edOrderPreparationTime.DbFieldName = "DEFAULT_PREPARATION_TIME";
            this.edOrderPreparationTime.LabelControl = this.lblPreparationTime;
            this.edOrderPreparationTime.Location = new Point(206, 33);
            this.edOrderPreparationTime.Name = "edOrderPreparationTime";
            this.edOrderPreparationTime.Size = new Size(73, 20);
            this.edOrderPreparationTime.TabIndex = 1;
            // 
            // lblPreparationTime
            // 
            this.lblPreparationTime.Appearance.Options.UseTextOptions = true;
            this.lblPreparationTime.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblPreparationTime.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblPreparationTime.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblPreparationTime.Location = new Point(13, 30);
            this.lblPreparationTime.Name = "lblPreparationTime";
            this.lblPreparationTime.Padding = new Padding(3, 0, 3, 0);
            this.lblPreparationTime.Size = new Size(187, 26);
            this.lblPreparationTime.TabIndex = 0;
            this.lblPreparationTime.Text = "Preparation Time (minutes)";
            this.lblPreparationTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tpOrderStatus
            // 
            this.tpOrderStatus.Controls.Add(grdOrderStatus);
            this.tpOrderStatus.Name = "tpOrderStatus";
            this.tpOrderStatus.Size = new Size(968, 572);
            this.tpOrderStatus.Text = "Order Status";
            // 
            // grdOrderStatus
            // 
            this.grdOrderStatus.CanMerge = false;
            this.grdOrderStatus.ChildGrids = new DbGrid[0];
            this.grdOrderStatus.DbColumns.AddRange(new GridColumnData[] {

                new GridColumnData("CHANGE_STATUS", "Order Status", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String),
                new GridColumnData("BLINK_TIMEOUT", "Timeout Blink", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String),
                new GridColumnData("SOUND_TIMEOUT", "Timeout Sound", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String),
                new GridColumnData("KILL_ORDER_TIMEOUT", "Timeout Delete Order", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String),
                new GridColumnData("FILTER_ID", "Filter", 
            new string[] { 
            "select id, code, description ",
            "from ond_order_filters",
            "order by code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String)
            });
            this.grdOrderStatus.DbController = this.dbController;
            this.grdOrderStatus.DbTableName = "OND_CHANGE_STATUS_EFFECTS";
            this.grdOrderStatus.Dock = DockStyle.Fill;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[1]{ new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdOrderStatus.ExtraFilter = new string[] { "AND TILL_ID IS NULL AND SHOP_ID IS NULL" };
            this.grdOrderStatus.Location = new Point(0, 0);
            this.grdOrderStatus.MainView = this.vwOrderStatus;
            this.grdOrderStatus.Name = "grdOrderStatus";
            this.grdOrderStatus.OrderBy = "CHANGE_STATUS";
            this.grdOrderStatus.Size = new Size(968, 572);
            this.grdOrderStatus.TabIndex = 2;
            this.grdOrderStatus.UseEmbeddedNavigator = true;
            this.grdOrderStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[1]
            {
         vwOrderStatus
            });
            // 
            // vwOrderStatus
            // 
            this.vwOrderStatus.GridControl = this.grdOrderStatus;
            this.vwOrderStatus.Name = "vwOrderStatus";
            this.vwOrderStatus.OptionsCustomization.AllowFilter = false;
            this.vwOrderStatus.OptionsCustomization.AllowGroup = false;
            this.vwOrderStatus.OptionsMenu.EnableColumnMenu = false;
            this.vwOrderStatus.OptionsMenu.EnableFooterMenu = false;
            this.vwOrderStatus.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwOrderStatus.OptionsView.EnableAppearanceEvenRow = true;
            this.vwOrderStatus.OptionsView.EnableAppearanceOddRow = true;
            this.vwOrderStatus.OptionsView.ShowGroupPanel = false;
            // 
            // tpExcludeStatus
            // 
            this.tpExcludeStatus.Controls.Add(grdExcludeStatus);
            this.tpExcludeStatus.Name = "tpExcludeStatus";
            this.tpExcludeStatus.Size = new Size(968, 572);
            this.tpExcludeStatus.Text = "Exclude status TimeSlot Manager";
            // 
            // grdExcludeStatus
            // 
            this.grdExcludeStatus.CanMerge = false;
            this.grdExcludeStatus.ChildGrids = new DbGrid[0];
            this.grdExcludeStatus.DbColumns.AddRange(new GridColumnData[]
            {
        new GridColumnData("CHANGE_STATUS", "Order Status", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String),
        new GridColumnData("EXCLUDE_STATUS", "Exclude status", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.Bool)
            });
            this.grdExcludeStatus.DbController = this.dbController;
            this.grdExcludeStatus.DbTableName = "OND_EXCL_STATUS_TSLOTMGR";
            this.grdExcludeStatus.Dock = DockStyle.Fill;
            this.grdExcludeStatus.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdExcludeStatus.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdExcludeStatus.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdExcludeStatus.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdExcludeStatus.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdExcludeStatus.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdExcludeStatus.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdExcludeStatus.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[1]{ new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdExcludeStatus.ExtraFilter = new string[0];
            this.grdExcludeStatus.Location = new Point(0, 0);
            this.grdExcludeStatus.MainView = this.vwExcludeStatus;
            this.grdExcludeStatus.Name = "grdExcludeStatus";
            this.grdExcludeStatus.OrderBy = "EXCLUDE_STATUS";
            this.grdExcludeStatus.Size = new Size(968, 572);
            this.grdExcludeStatus.TabIndex = 3;
            this.grdExcludeStatus.UseEmbeddedNavigator = true;
            this.grdExcludeStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[1]
            {
         vwExcludeStatus
            });
            // 
            // vwExcludeStatus
            // 
            this.vwExcludeStatus.GridControl = this.grdExcludeStatus;
            this.vwExcludeStatus.Name = "vwExcludeStatus";
            this.vwExcludeStatus.OptionsCustomization.AllowFilter = false;
            this.vwExcludeStatus.OptionsCustomization.AllowGroup = false;
            this.vwExcludeStatus.OptionsMenu.EnableColumnMenu = false;
            this.vwExcludeStatus.OptionsMenu.EnableFooterMenu = false;
            this.vwExcludeStatus.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwExcludeStatus.OptionsView.EnableAppearanceEvenRow = true;
            this.vwExcludeStatus.OptionsView.EnableAppearanceOddRow = true;
            this.vwExcludeStatus.OptionsView.ShowGroupPanel = false;
            // 
            // tpDeposit
            // 
            this.tpDeposit.Controls.Add(grcDeposit);
            this.tpDeposit.Name = "tpDeposit";
            this.tpDeposit.Size = new Size(968, 572);
            this.tpDeposit.Text = "Deposit Parameters";
            // 
            // grcDeposit
            // 
            this.grcDeposit.Appearance.BackColor = Color.Transparent;
            this.grcDeposit.Appearance.Options.UseBackColor = true;
            this.grcDeposit.BorderStyle = BorderStyles.Flat;
            this.grcDeposit.Controls.Add(ckDepositEnabled);
            this.grcDeposit.Controls.Add(grcDepositParameters);
            this.grcDeposit.Dock = DockStyle.Fill;
            this.grcDeposit.Location = new Point(0, 0);
            this.grcDeposit.Name = "grcDeposit";
            this.grcDeposit.Padding = new Padding(3, 3, 3, 3);
            this.grcDeposit.Size = new Size(968, 572);
            this.grcDeposit.TabIndex = 42;
            this.grcDeposit.Text = "Deposit";
            // 
            // ckDepositEnabled
            // 
            this.ckDepositEnabled.DbController = this.dbController;
            this.ckDepositEnabled.DbFieldName = "DEPOSIT_IS_ENABLED";
            this.ckDepositEnabled.Location = new Point(30, 35);
            this.ckDepositEnabled.Name = "ckDepositEnabled";
            this.ckDepositEnabled.Properties.Caption = "Enable Deposit";
            this.ckDepositEnabled.Size = new Size(207, 20);
            this.ckDepositEnabled.TabIndex = 41;
            this.ckDepositEnabled.CheckedChanged += ckDepositEnabled_CheckedChanged;
            this.ckDepositEnabled.CheckStateChanged += ckDepositEnabled_CheckedChanged;
            // 
            // grcDepositParameters
            // 
            this.grcDepositParameters.Appearance.BackColor = Color.Transparent;
            this.grcDepositParameters.Appearance.Options.UseBackColor = true;
            this.grcDepositParameters.BorderStyle = BorderStyles.Flat;
            this.grcDepositParameters.Controls.Add(cbDepositDeleteOrder);
            this.grcDepositParameters.Controls.Add(lblDepositDeleteOrder);
            this.grcDepositParameters.Controls.Add(lblDepositShopsOverride);
            this.grcDepositParameters.Controls.Add(gdDepositShops);
            this.grcDepositParameters.Controls.Add(cbDepositPayment);
            this.grcDepositParameters.Controls.Add(lblDepositPayment);
            this.grcDepositParameters.Controls.Add(cbDepositArticle);
            this.grcDepositParameters.Controls.Add(lblDepositArticle);
            this.grcDepositParameters.Controls.Add(edDepositPercent);
            this.grcDepositParameters.Controls.Add(lblDepositPercent);
            this.grcDepositParameters.Controls.Add(chkDepositAllowSubsidies);
            this.grcDepositParameters.Controls.Add(ckDepositModifiable);
            this.grcDepositParameters.Controls.Add(ckDepositMandatory);
            this.grcDepositParameters.Location = new Point(9, 66);
            this.grcDepositParameters.Name = "grcDepositParameters";
            this.grcDepositParameters.Padding = new Padding(3, 3, 3, 3);
            this.grcDepositParameters.Size = new Size(947, 489);
            this.grcDepositParameters.TabIndex = 1;
            this.grcDepositParameters.Text = "Parameters";
            // 
            // cbDepositDeleteOrder
            // 
            this.cbDepositDeleteOrder.ComboFillSql = null;
            this.cbDepositDeleteOrder.DbController = this.dbController;
            this.cbDepositDeleteOrder.DbFieldName = "DEPOSIT_DELETE_ORDER";
            this.cbDepositDeleteOrder.LabelControl = this.lblDepositDeleteOrder;
            this.cbDepositDeleteOrder.Location = new Point(180, 130);
            this.cbDepositDeleteOrder.Name = "cbDepositDeleteOrder";
            this.cbDepositDeleteOrder.Properties.Buttons.AddRange(new EditorButton[1]{ new EditorButton(ButtonPredefines.Combo)});
            this.cbDepositDeleteOrder.Size = new Size(289, 20);
            this.cbDepositDeleteOrder.TabIndex = 42;
            // 
            // lblDepositDeleteOrder
            // 
            this.lblDepositDeleteOrder.Appearance.Options.UseTextOptions = true;
            this.lblDepositDeleteOrder.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblDepositDeleteOrder.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDepositDeleteOrder.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblDepositDeleteOrder.Location = new Point(20, 127);
            this.lblDepositDeleteOrder.Name = "lblDepositDeleteOrder";
            this.lblDepositDeleteOrder.Padding = new Padding(3, 0, 3, 0);
            this.lblDepositDeleteOrder.Size = new Size(154, 26);
            this.lblDepositDeleteOrder.TabIndex = 41;
            this.lblDepositDeleteOrder.Text = "Delete Order";
            this.lblDepositDeleteOrder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblDepositShopsOverride
            // 
            this.lblDepositShopsOverride.Appearance.Options.UseTextOptions = true;
            this.lblDepositShopsOverride.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblDepositShopsOverride.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDepositShopsOverride.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblDepositShopsOverride.Location = new Point(20, 170);
            this.lblDepositShopsOverride.Name = "lblDepositShopsOverride";
            this.lblDepositShopsOverride.Padding = new Padding(3, 0, 3, 0);
            this.lblDepositShopsOverride.Size = new Size(154, 26);
            this.lblDepositShopsOverride.TabIndex = 40;
            this.lblDepositShopsOverride.Text = "Shops override";
            this.lblDepositShopsOverride.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // gdDepositShops
            // 
            this.gdDepositShops.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.gdDepositShops.CanMerge = false;
            this.gdDepositShops.ChildGrids = new DbGrid[0];
            this.gdDepositShops.DbColumns.AddRange(new GridColumnData[]
           {

            new GridColumnData("SHOP_ID", "Shop"
              , new string[]{
                      "SELECT shops.id, shops.code, shops.description",
                      "FROM shops",
                      "WHERE",
                      "!!ShopsFilter"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String),

            new GridColumnData("DPST_SHOP_PRCNTAMT", "Percent Amount", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Float),

            new GridColumnData("DPST_SHOP_ARTID", "Deposit Article"
             ,new string[]{
                    "SELECT a.id, a.code, ",
                    "COALESCE(losa1.description, lola1.description, lssa1.description, lsla1.description, a.short_description, a.description) AS description",
                    "FROM articles a ",
                    "LEFT JOIN lan_articles lola1 ON (lola1.field_name = 'DESCRIPTION'  AND lola1.language_id = !!CurrentLanguageID AND lola1.parent_id = a.id)",
                    "LEFT JOIN lan_articles losa1 ON (losa1.field_name = 'SHORT_DESCRIPTION'  AND losa1.language_id = !!CurrentLanguageID AND losa1.parent_id = a.id)",
                    "LEFT JOIN lan_articles lsla1 ON (lsla1.field_name = 'DESCRIPTION'  AND lsla1.language_id = !!MainLanguageID AND lsla1.parent_id = a.id)",
                    "LEFT JOIN lan_articles lssa1 ON (lssa1.field_name = 'SHORT_DESCRIPTION'  AND lssa1.language_id = !!MainLanguageID AND lssa1.parent_id = a.id)",
                    "WHERE a.is_valid=1 " ,
                    "AND a.article_type IN (2,3) ",
                    "!!VisibilityChildFilter",
                    "ORDER BY a.code"
            }, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String),
            new GridColumnData("DPST_SHOP_PAYID", "Deposit Payment",
               new string[]{
                   "SELECT ",
                   "pay.id,",
                   "pay.code, ",
                   "COALESCE(lolp.description, lslp.description, pay.description) ",
                   "FROM ",
                   "payments pay",
                    "LEFT JOIN lan_payments lolp ON (lolp.field_name = 'DESCRIPTION' AND lolp.language_id = !!CurrentLanguageID AND lolp.parent_id = pay.id)",
                    "LEFT JOIN lan_payments lslp ON (lslp.field_name = 'DESCRIPTION' AND lslp.language_id = !!MainLanguageID AND lslp.parent_id = pay.id)",
                   "WHERE pay.payment_type = 6",
                   "ORDER BY pay.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String),

            new GridColumnData("DPST_SHOP_DELORDER", "Delete Order"
             , null, DbSearchMode.Like, new ComboItem[] {
                 new ComboItem(0, "Do not return the deposit"),
                 new ComboItem(1, "Void deposit transaction")
            }, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String),
                        new GridColumnData("DPST_SHOP_IS_MNDTRY", "Mandatory" , null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Bool),
            new GridColumnData("DPST_SHOP_IS_MDFBL", "Modifiable", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Bool)
           });
            this.gdDepositShops.DbController = this.dbController;
            this.gdDepositShops.DbTableName = "ORDER_SHOP_DEPOSIT";
            this.gdDepositShops.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gdDepositShops.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gdDepositShops.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gdDepositShops.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gdDepositShops.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gdDepositShops.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gdDepositShops.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gdDepositShops.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[1]{ new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.gdDepositShops.Location = new Point(21, 202);
            this.gdDepositShops.MainView = this.vwDepositShops;
            this.gdDepositShops.Name = "gdDepositShops";
            this.gdDepositShops.OrderBy = "shops.code";
            this.gdDepositShops.Size = new Size(906, 269);
            this.gdDepositShops.TabIndex = 39;
            this.gdDepositShops.UseEmbeddedNavigator = true;
            this.gdDepositShops.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[1]
            {
             vwDepositShops
            });
            // 
            // vwDepositShops
            // 
            this.vwDepositShops.GridControl = this.gdDepositShops;
            this.vwDepositShops.Name = "vwDepositShops";
            this.vwDepositShops.OptionsCustomization.AllowGroup = false;
            this.vwDepositShops.OptionsMenu.EnableColumnMenu = false;
            this.vwDepositShops.OptionsMenu.EnableFooterMenu = false;
            this.vwDepositShops.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwDepositShops.OptionsView.EnableAppearanceEvenRow = true;
            this.vwDepositShops.OptionsView.EnableAppearanceOddRow = true;
            this.vwDepositShops.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwDepositShops.OptionsView.ShowGroupPanel = false;
            // 
            // cbDepositPayment
            // 
            this.cbDepositPayment.ComboFillSql = new string[4]
            {
                "SELECT id, cast(code as VARCHAR(30)), description ",
                "FROM payments",
                "WHERE payment_type = 6 ",
                "ORDER BY code"
            };
            this.cbDepositPayment.DbController = this.dbController;
            this.cbDepositPayment.DbFieldName = "DEPOSIT_PAYMENT_ID";
            this.cbDepositPayment.EditWidth = 80;
            this.cbDepositPayment.LabelControl = this.lblDepositPayment;
            this.cbDepositPayment.Location = new Point(180, 100);
            this.cbDepositPayment.Name = "cbDepositPayment";
            this.cbDepositPayment.Properties.Buttons.AddRange(new EditorButton[1]{ new EditorButton(ButtonPredefines.Combo)});
            this.cbDepositPayment.SearchColumnNames = new string[2]
            {
                "Code",
                "Description"
            };
            this.cbDepositPayment.Size = new Size(289, 20);
            this.cbDepositPayment.TabIndex = 38;
            this.cbDepositPayment.ToOpenFormName = null;
            // 
            // lblDepositPayment
            // 
            this.lblDepositPayment.Appearance.Options.UseTextOptions = true;
            this.lblDepositPayment.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblDepositPayment.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDepositPayment.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblDepositPayment.Location = new Point(20, 97);
            this.lblDepositPayment.Name = "lblDepositPayment";
            this.lblDepositPayment.Padding = new Padding(3, 0, 3, 0);
            this.lblDepositPayment.Size = new Size(154, 26);
            this.lblDepositPayment.TabIndex = 37;
            this.lblDepositPayment.Text = "Payment";
            this.lblDepositPayment.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbDepositArticle
            // 
            this.cbDepositArticle.ComboFillSql = new string[4]
            {
                "SELECT id, cast(code as VARCHAR(30)), description ",
                "FROM articles",
                "WHERE article_type IN (2,3) ",
                "ORDER BY code"
            };
            this.cbDepositArticle.DbController = this.dbController;
            this.cbDepositArticle.DbFieldName = "DEPOSIT_ART_ID";
            this.cbDepositArticle.EditWidth = 80;
            this.cbDepositArticle.LabelControl = this.lblDepositArticle;
            this.cbDepositArticle.Location = new Point(180, 70);
            this.cbDepositArticle.Name = "cbDepositArticle";
            this.cbDepositArticle.Properties.Buttons.AddRange(new EditorButton[1]{ new EditorButton(ButtonPredefines.Combo)});
            this.cbDepositArticle.SearchColumnNames = new string[2]
            {
                "Code",
                "Description"
            };
            this.cbDepositArticle.Size = new Size(289, 20);
            this.cbDepositArticle.TabIndex = 36;
            this.cbDepositArticle.ToOpenFormName = null;
            // 
            // lblDepositArticle
            // 
            this.lblDepositArticle.Appearance.Options.UseTextOptions = true;
            this.lblDepositArticle.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblDepositArticle.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDepositArticle.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblDepositArticle.Location = new Point(20, 67);
            this.lblDepositArticle.Name = "lblDepositArticle";
            this.lblDepositArticle.Padding = new Padding(3, 0, 3, 0);
            this.lblDepositArticle.Size = new Size(154, 26);
            this.lblDepositArticle.TabIndex = 35;
            this.lblDepositArticle.Text = "Article";
            this.lblDepositArticle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // edDepositPercent
            // 
            this.edDepositPercent.DbController = this.dbController;
            this.edDepositPercent.DbFieldName = "DEPOSIT_PERCENT_AMT";
            this.edDepositPercent.LabelControl = this.lblDepositPercent;
            this.edDepositPercent.Location = new Point(180, 40);
            this.edDepositPercent.Name = "edDepositPercent";
            this.edDepositPercent.Size = new Size(177, 20);
            this.edDepositPercent.TabIndex = 34;
            // 
            // lblDepositPercent
            // 
            this.lblDepositPercent.Appearance.Options.UseTextOptions = true;
            this.lblDepositPercent.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblDepositPercent.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblDepositPercent.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblDepositPercent.Location = new Point(20, 37);
            this.lblDepositPercent.Name = "lblDepositPercent";
            this.lblDepositPercent.Padding = new Padding(3, 0, 3, 0);
            this.lblDepositPercent.Size = new Size(154, 26);
            this.lblDepositPercent.TabIndex = 33;
            this.lblDepositPercent.Text = "Percent amount";
            this.lblDepositPercent.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chkDepositAllowSubsidies
            // 
            this.chkDepositAllowSubsidies.DbController = this.dbController;
            this.chkDepositAllowSubsidies.DbFieldName = "DEPOSIT_ALLOW_SUBSIDIES";
            this.chkDepositAllowSubsidies.Location = new Point(548, 101);
            this.chkDepositAllowSubsidies.Name = "chkDepositAllowSubsidies";
            this.chkDepositAllowSubsidies.Properties.Caption = "Allow Subsidy Payment";
            this.chkDepositAllowSubsidies.Size = new Size(207, 20);
            this.chkDepositAllowSubsidies.TabIndex = 32;
            // 
            // ckDepositModifiable
            // 
            this.ckDepositModifiable.DbController = this.dbController;
            this.ckDepositModifiable.DbFieldName = "DEPOSIT_IS_MODIFIABLE";
            this.ckDepositModifiable.Location = new Point(548, 71);
            this.ckDepositModifiable.Name = "ckDepositModifiable";
            this.ckDepositModifiable.Properties.Caption = "Modifiable";
            this.ckDepositModifiable.Size = new Size(207, 20);
            this.ckDepositModifiable.TabIndex = 32;
            // 
            // ckDepositMandatory
            // 
            this.ckDepositMandatory.DbController = this.dbController;
            this.ckDepositMandatory.DbFieldName = "DEPOSIT_IS_MANDATORY";
            this.ckDepositMandatory.Location = new Point(548, 41);
            this.ckDepositMandatory.Name = "ckDepositMandatory";
            this.ckDepositMandatory.Properties.Caption = "Mandatory";
            this.ckDepositMandatory.Size = new Size(207, 20);
            this.ckDepositMandatory.TabIndex = 31;
            // 
            // edPaymentConfirmationTemplate
            // 
            this.edPaymentConfirmationTemplate.ComboFillSql = new string[]
            {
        "select id, cast(code as VARCHAR(10)) ||' '|| description ",
        "from printout_templates",
        "order by code"
            };
            this.edPaymentConfirmationTemplate.DbController = this.dbController;
            this.edPaymentConfirmationTemplate.DbFieldName = "PAYMENT_CONFIRM_TEMPLATE_ID";
            this.edPaymentConfirmationTemplate.LabelControl = this.lblPaymentConfirmTemplate;
            this.edPaymentConfirmationTemplate.Location = new Point(206, 303);
            this.edPaymentConfirmationTemplate.Name = "edPaymentConfirmationTemplate";
            this.edPaymentConfirmationTemplate.Properties.Buttons.AddRange(new EditorButton[1]
            {
        new EditorButton(ButtonPredefines.Combo)
            });
            this.edPaymentConfirmationTemplate.Properties.PopupSizeable = true;
            this.edPaymentConfirmationTemplate.Size = new Size(229, 20);
            this.edPaymentConfirmationTemplate.TabIndex = 17;
            // 
            // lblPaymentConfirmTemplate
            // 
            this.lblPaymentConfirmTemplate.Appearance.Options.UseTextOptions = true;
            this.lblPaymentConfirmTemplate.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblPaymentConfirmTemplate.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            this.lblPaymentConfirmTemplate.AutoSizeMode = LabelAutoSizeMode.Vertical;
            this.lblPaymentConfirmTemplate.Location = new Point(13, 300);
            this.lblPaymentConfirmTemplate.Name = "lblPaymentConfirmTemplate";
            this.lblPaymentConfirmTemplate.Padding = new Padding(3, 0, 3, 0);
            this.lblPaymentConfirmTemplate.Size = new Size(187, 26);
            this.lblPaymentConfirmTemplate.TabIndex = 16;
            this.lblPaymentConfirmTemplate.Text = "Payment Confirmation Template";
            this.lblPaymentConfirmTemplate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // OrderAndDeliveryParametersForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(974, 601);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.EnableToolbarUndo = false;
            this.HideSearchGrid = true;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MenuText = "Order And Delivery Parameters";
            this.Name = "OrderAndDeliveryParametersForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Parameters";
            this.RibbonPageName = "Order And Delivery";
            this.Text = "Order and Delivery Parameters";
            ((ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.tpOrderParameters.ResumeLayout(false);
            ((ISupportInitialize)(this.pnlOndParameters)).EndInit();
            this.pnlOndParameters.ResumeLayout(false);
            ((ISupportInitialize)(this.edPopupLayerTakeAway.Properties)).EndInit();
            ((ISupportInitialize)(this.edPopupLayerOnd.Properties)).EndInit();
            ((ISupportInitialize)(this.edPopupLayerDineIn.Properties)).EndInit();
            ((ISupportInitialize)(this.cbQrCodeTableTemplate.Properties)).EndInit();
            ((ISupportInitialize)(this.edDeliveryBlockTimeout.Properties)).EndInit();
            ((ISupportInitialize)(this.cbDefaultOperator.Properties)).EndInit();
            ((ISupportInitialize)(this.grpPriceLevelsOrderTypes)).EndInit();
            this.grpPriceLevelsOrderTypes.ResumeLayout(false);
            ((ISupportInitialize)(this.grdPriceLevelsOrderType)).EndInit();
            ((ISupportInitialize)(this.vwPriceLevelOrderTypes)).EndInit();
            ((ISupportInitialize)(this.chkShowLoginButtons.Properties)).EndInit();
            ((ISupportInitialize)(this.edOrderDeletionTimeout.Properties)).EndInit();
            ((ISupportInitialize)(this.edPopupLayer.Properties)).EndInit();
            ((ISupportInitialize)(this.cbSingleCustomer.Properties)).EndInit();
            ((ISupportInitialize)(this.edOrderTemplate.Properties)).EndInit();
            ((ISupportInitialize)(this.edOrderPreparationWeight.Properties)).EndInit();
            ((ISupportInitialize)(this.edBarcodePrefix.Properties)).EndInit();
            ((ISupportInitialize)(this.cbDateTimeType.Properties)).EndInit();
            ((ISupportInitialize)(this.edOffsetDay.Properties)).EndInit();
            ((ISupportInitialize)(this.edOrderOffsetTime.Properties)).EndInit();
            ((ISupportInitialize)(this.edMaxOrderDays.Properties)).EndInit();
            ((ISupportInitialize)(this.edOrderPreparationTime.Properties)).EndInit();
            this.tpOrderStatus.ResumeLayout(false);
            ((ISupportInitialize)(this.grdOrderStatus)).EndInit();
            ((ISupportInitialize)(this.vwOrderStatus)).EndInit();
            this.tpExcludeStatus.ResumeLayout(false);
            ((ISupportInitialize)(this.grdExcludeStatus)).EndInit();
            ((ISupportInitialize)(this.vwExcludeStatus)).EndInit();
            this.tpDeposit.ResumeLayout(false);
            ((ISupportInitialize)(this.grcDeposit)).EndInit();
            this.grcDeposit.ResumeLayout(false);
            ((ISupportInitialize)(this.ckDepositEnabled.Properties)).EndInit();
            ((ISupportInitialize)(this.grcDepositParameters)).EndInit();
            this.grcDepositParameters.ResumeLayout(false);
            ((ISupportInitialize)(this.cbDepositDeleteOrder.Properties)).EndInit();
            ((ISupportInitialize)(this.gdDepositShops)).EndInit();
            ((ISupportInitialize)(this.vwDepositShops)).EndInit();
            ((ISupportInitialize)(this.cbDepositPayment.Properties)).EndInit();
            ((ISupportInitialize)(this.cbDepositArticle.Properties)).EndInit();
            ((ISupportInitialize)(this.edDepositPercent.Properties)).EndInit();
            ((ISupportInitialize)(this.chkDepositAllowSubsidies.Properties)).EndInit();
            ((ISupportInitialize)(this.ckDepositModifiable.Properties)).EndInit();
            ((ISupportInitialize)(this.ckDepositMandatory.Properties)).EndInit();
            ((ISupportInitialize)this.edPaymentConfirmationTemplate.Properties).EndInit();
            this.ResumeLayout(false);
        }
    }
}
