/*
 * A WinForms panel that adds deposit, address, order-and-delivery and order-status tabs to a shop
 * editing form and runs inside that form's save cycle. InitForm takes over the host form's
 * dbController and subscribes four handlers to it. The load handler reads the shop's
 * order_shop_deposit rows and shows a single row in the deposit editors. The check handler
 * validates the deposit settings and the local-service switch, and the save handler writes the
 * deposit editors back into a row attached to the shop record. The deposit editors have no
 * DbController, so only these handlers and the clear handler move their values. The order-status
 * grid rebuilds its status column's combo items each time its data source changes.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using Plugin.OrderAndDelivery.SharedClasses;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.StandardForms;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

#endregion

namespace Plugin.OrderAndDelivery.Admin
{
    /// <summary>
    /// Plain constructor use leaves the deposit handlers unhooked; they run only after InitForm has
    /// attached them to the host's controller.
    /// </summary>
    public class InjectionShopForm : FormBase
    {
        #region Variables

        /// <summary>
        /// Disposed in Dispose only when it is not null.
        /// </summary>
        private IContainer components;
        private DevExpress.XtraTab.XtraTabControl tabControlDeposit;
        private DevExpress.XtraTab.XtraTabPage tabOrderDeliveryDeposit;
        protected DevExpress.XtraEditors.GroupControl gcDepositParameters;
        /// <summary>
        /// Offers payments from a fixed payment-type filter; the chosen id is saved as
        /// dpst_shop_payid and must be set together with the article.
        /// </summary>
        private DbSearchComboBox cbDepositPayment;
        private QUAVORIXLabelControl lblDepositPayment;
        /// <summary>
        /// Offers articles from a fixed article-type filter; an empty value here with no stored
        /// deposit row means the save creates no deposit row.
        /// </summary>
        private DbSearchComboBox cbDepositArticle;
        private QUAVORIXLabelControl lblDepositArticle;
        protected DbTextEdit edDepositPercent;
        private QUAVORIXLabelControl lblDepositPercent;
        protected DbCheckEdit ckDepositModifiable;
        protected DbCheckEdit ckDepositMandatory;
        private DevExpress.XtraTab.XtraTabPage tabAddress;
        private DevExpress.XtraTab.XtraTabPage tabOrderAndDelivery;
        private DbMemoEdit edOrderOtherInfo;
        private QUAVORIXLabelControl lblOtherInfo;
        private QUAVORIXLabelControl lblOrderCity;
        private QUAVORIXLabelControl lblOrderState;
        private QUAVORIXLabelControl lblOrderFax;
        private QUAVORIXLabelControl lblOrderLatitude;
        private DbTextEdit edOrderLatitude;
        private QUAVORIXLabelControl lblOrderLongitude;
        private DbTextEdit edOrderLongitude;
        private QUAVORIXLabelControl lblOrderEmail;
        private DbTextEdit edOrderEmail;
        private DbTextEdit edOrderFax;
        private QUAVORIXLabelControl lblOrderPhone;
        private DbTextEdit edOrderPhone;
        private DbTextEdit edOrderState;
        private QUAVORIXLabelControl lblOrderCounty;
        private DbTextEdit edOrderCounty;
        private DbTextEdit edOrderCity;
        private DbTextEdit edOrderZipCode;
        private QUAVORIXLabelControl lblOrderZip;
        private DbTextEdit edOrderStreet;
        private QUAVORIXLabelControl lblOrderStreet;
        private DbTextEdit edOrderCO;
        private QUAVORIXLabelControl lblOrderCO;
        private DbTextEdit edMaximumOrderDays;
        private QUAVORIXLabelControl lblMaximumOrderDays;
        private DevExpress.XtraEditors.GroupControl gbOrderAreaZones;
        private DbGrid grdAreaZones;
        private DevExpress.XtraGrid.Views.Grid.GridView vwAreaZones;
        private QUAVORIXLabelControl lblDateTimeType;
        private DbCheckEdit chkUseLocalShopService;
        private DbComboBox cbDateTimeType;
        /// <summary>
        /// Holds a DepositDeleteOrderEnum value as an int; the compare and save steps pass it
        /// through SafeConvert.ToBoolean.
        /// </summary>
        private DbComboBox cbDepositDeleteOrder;
        private QUAVORIXLabelControl lblDepositDeleteOrder;
        private QUAVORIXLabelControl lblShopType;
        private DbComboBox cbShopType;
        private DevExpress.XtraTab.XtraTabPage tabOrderStatus;
        private DbGrid grdOrderStatus;
        private QUAVORIXGridView vwOrderStatus;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because it creates the combo and the grid that the
        /// next steps change and subscribe to.
        /// </summary>
        public InjectionShopForm()
        {
            InitializeComponent();
            // The designer items are replaced at run time so that the texts come from the
            // translated enum names and the values from the enum itself.
            cbDepositDeleteOrder.Properties.Items.Clear();
            cbDepositDeleteOrder.Properties.Items.Add(new
                DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.TrlEnum(DepositDeleteOrderEnum.DepositDoNotReturn),
                (int) DepositDeleteOrderEnum.DepositDoNotReturn, -1));
            cbDepositDeleteOrder.Properties.Items.Add(new
                DevExpress.XtraEditors.Controls.ImageComboBoxItem(Trl.TrlEnum(DepositDeleteOrderEnum.DepositVoid),
                (int) DepositDeleteOrderEnum.DepositVoid, -1));
            // The status combo items are refilled every time the grid gets a new data source,
            // because the column's combo list is built from that call.
            grdOrderStatus.DataSourceChanged += grdOrderStatus_DataSourceChanged;
        }

        /// <summary>
        /// Must be called after construction; it takes over the host shop form's controller and
        /// hooks the extra load, save, clear and check steps into its cycle.
        /// </summary>
        internal void InitForm(ShopsForm form)
        {
            // From here on, this form and the host form share one controller, so the host's load,
            // save, clear and check events reach the handlers below. Calling InitForm twice
            // subscribes each handler twice.
            dbController = form.dbController;
            dbController.LoadExtraRecordData += dbController_LoadExtraRecordData;
            dbController.SaveExtraRecordData += dbController_SaveExtraRecordData;
            dbController.ClearExtraControls += dbController_ClearExtraControls;
            dbController.CheckUserInput += dbController_CheckUserInput;
        }

        #endregion

        #region Methods

        /// <summary>
        /// clear cb and ck controls at the end of saving of shop data
        /// </summary>
        public void dbController_ClearExtraControls()
        {
            // The deposit controls have no DbController, so the shop controller does not clear
            // them and this method resets them by hand.
            cbDepositArticle.DbValue = null;
            cbDepositPayment.DbValue = null;
            ckDepositMandatory.Checked = false;
            ckDepositModifiable.Checked = false;
            edDepositPercent.DbValue = null;
            cbDepositDeleteOrder.DbValue = null;
        }

        /// <summary>
        /// pred popupem okna "SHOP" pro uložení změn kotroluj, zda-li nastavení depositu je možné
        /// </summary>
        public bool dbController_CheckUserInput()
        {
            // Article and payment must be set together; each check below stops at the first
            // failure and shows one message.
            if (cbDepositArticle.DbValue != DBNull.Value && cbDepositPayment.DbValue == DBNull.Value)
            {
                // The message is shown before returning false, so the user learns why the save
                // stopped.
                QUAVORIXMessageBox.Show(Trl.T("Deposit payment must be specified!"), Trl.T("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // This is the reverse of the check above: a payment without an article is also
            // rejected.
            if (cbDepositArticle.DbValue == DBNull.Value && cbDepositPayment.DbValue != DBNull.Value)
            {
                QUAVORIXMessageBox.Show(Trl.T("Deposit article must be specified!"), Trl.T("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // Either flag requires both article and payment; the two checks above already reject a
            // half-filled pair, so this one fires when both are empty.
            if (ckDepositMandatory.Checked || ckDepositModifiable.Checked)
            {
                if (cbDepositArticle.DbValue == DBNull.Value || cbDepositPayment.DbValue == DBNull.Value)
                {
                    QUAVORIXMessageBox.Show(
                        Trl.T("Deposit is mandatory, so deposit article and deposit payment must be specified!"),
                        Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }

            // Only the mandatory flag requires a percent; a modifiable-only deposit may be saved
            // with an empty percent, which SafeConvert stores as a decimal.
            if (ckDepositMandatory.Checked && string.IsNullOrEmpty(edDepositPercent.Text))
            {
                QUAVORIXMessageBox.Show(
                    Trl.T("Deposit is mandatory, so deposit percent amount must be specified!"),
                    Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // The confirmation is asked only when ond_connect_to_shop was modified and switched
            // on, and answering No blocks the save.
            if (dbController.SelectedRecords.RecordCount > 0 &&
                dbController.SelectedRecords.FieldModified("ond_connect_to_shop") &&
                chkUseLocalShopService.Checked)
            {
                // Any answer other than No, which here can only be Yes, lets the check go on to
                // succeed.
                if (QUAVORIXMessageBox.Show(
                    Trl.T(
                        "WARNING!!!\nSelecting the “Use Local Shop service” without the dedicated shop service running on the shop will cause the Zensaro server to stop or run improperly.\nDo you want to continue?"),
                    Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
            }

            // Reaching this line means every deposit rule passed and no confirmation was refused.
            return true;
        }

        /// <summary>
        /// fill deposit data
        /// </summary>
        public void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            // Controls are cleared first so that a shop without a deposit row does not show the
            // values of the previously loaded shop.
            dbController_ClearExtraControls();
            // The loaded shop's id is written straight into the SQL text, and all columns of its
            // deposit rows are selected.
            var sqlCommand = $"SELECT osd.* " +
                             $"FROM order_shop_deposit osd " +
                             $"WHERE shop_id = {record.ID}";

            // The name passed here is the name under which the save handler later looks up this
            // table with GetTable.
            DbDataTable shopDepositTable = Globals.SelectTable("order_shop_deposit", sqlCommand);
            // The deposit table is attached to the record even when it is empty, so the save
            // handler can find it under the same name.
            record.AddOrReplaceTable(shopDepositTable);
            // Only a single deposit row is copied into the controls; zero or several rows leave
            // them cleared.
            if (shopDepositTable != null && shopDepositTable.RecordCount == 1)
            {
                // Copies values only into the controls inside the deposit tab, and every deposit
                // editor sits in that tab's group box.
                dbController.CopyToUnboundedControls(tabOrderDeliveryDeposit, shopDepositTable.GetRecord(0));
            }
        }

        /// <summary>
        /// Změnil user nějaký data nebo ne
        /// </summary>
        public bool IsDataModified(DbDataRecord record)
        {
            // A record with ID 0 has never been saved, so it always counts as modified and a new
            // deposit row gets its fields written.
            if (record.ID == 0) return true;
            // Values are compared through SafeConvert so that DBNull in the record and null or
            // empty text in a control compare as equal; for example an empty percent box and a
            // stored 0 are not a change.
            return ((SafeConvert.ToInt32(record["dpst_shop_artid"]) !=
                     SafeConvert.ToInt32(cbDepositArticle.DbValue)) ||
                    (SafeConvert.ToInt32(record["dpst_shop_payid"]) != SafeConvert.ToInt32(cbDepositPayment.DbValue)) ||
                    (SafeConvert.ToDecimal(record["dpst_shop_prcntamt"]) !=
                     SafeConvert.ToDecimal(edDepositPercent.Text)) ||
                    (SafeConvert.ToBoolean(record["dpst_shop_is_mndtry"]) !=
                     SafeConvert.ToBoolean(ckDepositMandatory.Checked)) ||
                    (SafeConvert.ToBoolean(record["dpst_shop_is_mdfbl"]) !=
                     SafeConvert.ToBoolean(ckDepositModifiable.Checked)) ||
                    (SafeConvert.ToBoolean(record["dpst_shop_delorder"]) !=
                     SafeConvert.ToBoolean(cbDepositDeleteOrder.DbValue)));
        }

        /// <summary>
        /// uložení data
        /// </summary>
        public void dbController_SaveExtraRecordData(DbDataRecord record)
        {
            // The table is created if loading never attached it, so that GetTable below does not
            // return null.
            var osdTable = record.GetTable("order_shop_deposit");
            if (osdTable == null)
            {
                osdTable = new DbDataTable("order_shop_deposit");
                record.AddOrReplaceTable(osdTable);
            }

            var shopDepositTable = record.GetTable("order_shop_deposit");
            // Without an id field there is no shop to attach the deposit to, so the deposit
            // controls are only reset.
            if (record.FieldPresent("id"))
            {
                DbDataRecord shopDepositRecord;
                // A single stored row is edited in place. Zero rows, and also two or more, take
                // the else branch and build a fresh row. For example, two stored rows plus a
                // chosen article lead to a third row being appended.
                if (shopDepositTable.RecordCount == 1)
                {
                    shopDepositRecord = shopDepositTable.GetRecord(0);
                }
                else
                {
                    // With no stored deposit row and no deposit article chosen, nothing is
                    // created, so a shop without a deposit gets no order_shop_deposit row at all.
                    if (cbDepositArticle.DbValue == DBNull.Value) return;
                    // ID 0 marks the row as new, so IsDataModified returns true for it and the
                    // AddRecord branch below runs.
                    shopDepositRecord = new DbDataRecord("order_shop_deposit") {ID = 0};
                }

                if (shopDepositRecord != null)
                {
                    // shop_id is set before the comparison so the row always points at the shop
                    // being saved.
                    shopDepositRecord["shop_id"] = record.ID;
                    // For an existing row this skips the writes when nothing changed. For example,
                    // a stored article 5, percent 10 and both flags false, shown as article 5,
                    // text "10" and both boxes unchecked, compare equal, so the row is left
                    // untouched.
                    if (IsDataModified(shopDepositRecord))
                    {
                        // Both ids are stored as strings through SafeConvert.ToString, while
                        // IsDataModified compares them as Int32.
                        shopDepositRecord["dpst_shop_artid"] = SafeConvert.ToString(cbDepositArticle.DbValue);
                        shopDepositRecord["dpst_shop_payid"] = SafeConvert.ToString(cbDepositPayment.DbValue);
                        shopDepositRecord["dpst_shop_prcntamt"] = SafeConvert.ToDecimal(edDepositPercent.Text);
                        shopDepositRecord["dpst_shop_is_mndtry"] = SafeConvert.ToBoolean(ckDepositMandatory.Checked);
                        shopDepositRecord["dpst_shop_is_mdfbl"] = SafeConvert.ToBoolean(ckDepositModifiable.Checked);
                        shopDepositRecord["dpst_shop_delorder"] = SafeConvert.ToBoolean(cbDepositDeleteOrder.DbValue);
                        // Only a new row is added to the table; an existing row was changed in
                        // place.
                        if (shopDepositRecord.ID == 0)
                        {
                            shopDepositTable.AddRecord(shopDepositRecord);
                        }

                        // Re-attaches the table so the host record carries the updated or new
                        // deposit row when the controller goes on saving.
                        record.AddOrReplaceTable(shopDepositTable);
                    }
                }
            }
            else
            {
                dbController_ClearExtraControls();
            }
        }

        #endregion


        #region grid status

        /// <summary>
        /// napojení na výčet stavu
        /// </summary>
        private void grdOrderStatus_DataSourceChanged(object sender, EventArgs e)
        {
            // Old items are cleared first so that repeated data-source changes do not duplicate
            // the list.
            grdOrderStatus.DbColumns["CHANGE_STATUS"].ComboItems.Clear();

            // The column is found by the name CHANGE_STATUS, so that name must match the
            // GridColumnData defined in InitializeComponent, or the lookup fails.
            var items = OrderAndDeliveryAdmin.GetStatusItemCombo();
            grdOrderStatus.DbColumns["CHANGE_STATUS"].ComboItems.AddRange(items);
            grdOrderStatus.SetCellStyle(grdOrderStatus.DbColumns["CHANGE_STATUS"]); // the column's editor was made before its items
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, while the base class runs its
            // cleanup in both cases.
            if (disposing && (components != null)) components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds four tabs inside tabControlDeposit on pnlControls and sets the controller's table
        /// to SHOP_OWNERS. The deposit editors get a null DbController, so the handlers above move
        /// their values. The remaining editors and both grids are given this.dbController, and the
        /// grids link their rows to the shop through SHOP_ID. Each BeginInit and SuspendLayout here
        /// is matched by an EndInit and ResumeLayout at the end, so the properties set in between
        /// take effect together.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InjectionShopForm));
            this.tabControlDeposit = new DevExpress.XtraTab.XtraTabControl();
            this.tabOrderDeliveryDeposit = new DevExpress.XtraTab.XtraTabPage();
            this.gcDepositParameters = new DevExpress.XtraEditors.GroupControl();
            this.cbDepositDeleteOrder = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblDepositDeleteOrder = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbDepositPayment = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblDepositPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbDepositArticle = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblDepositArticle = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDepositPercent = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDepositPercent = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.ckDepositModifiable = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.ckDepositMandatory = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.tabAddress = new DevExpress.XtraTab.XtraTabPage();
            this.gbOrderAreaZones = new DevExpress.XtraEditors.GroupControl();
            this.grdAreaZones = new QUAVORIX.Admin.Components.DbGrid();
            this.vwAreaZones = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edOrderOtherInfo = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.lblOtherInfo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblOrderCity = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblOrderState = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblOrderFax = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblOrderEmail = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOrderEmail = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOrderLatitude = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOrderLatitude = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOrderLongitude = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOrderLongitude = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edOrderFax = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOrderPhone = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOrderPhone = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edOrderState = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOrderCounty = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOrderCounty = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edOrderCity = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edOrderZipCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOrderZip = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOrderStreet = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOrderStreet = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOrderCO = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblOrderCO = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabOrderAndDelivery = new DevExpress.XtraTab.XtraTabPage();
            this.chkUseLocalShopService = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblShopType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbShopType = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblDateTimeType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbDateTimeType = new QUAVORIX.Admin.Components.DbComboBox();
            this.edMaximumOrderDays = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMaximumOrderDays = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabOrderStatus = new DevExpress.XtraTab.XtraTabPage();
            this.grdOrderStatus = new QUAVORIX.Admin.Components.DbGrid();
            this.vwOrderStatus = new QUAVORIX.Admin.Components.QUAVORIXGridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlDeposit)).BeginInit();
            this.tabControlDeposit.SuspendLayout();
            this.tabOrderDeliveryDeposit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDepositParameters)).BeginInit();
            this.gcDepositParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDepositDeleteOrder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDepositPayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDepositArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDepositPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckDepositModifiable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckDepositMandatory.Properties)).BeginInit();
            this.tabAddress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbOrderAreaZones)).BeginInit();
            this.gbOrderAreaZones.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdAreaZones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwAreaZones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderOtherInfo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderLatitude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderLongitude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderFax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderPhone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderCounty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderCity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderZipCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderCO.Properties)).BeginInit();
            this.tabOrderAndDelivery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseLocalShopService.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShopType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDateTimeType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaximumOrderDays.Properties)).BeginInit();
            this.tabOrderStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdOrderStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwOrderStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControlDeposit);
            this.pnlControls.Size = new System.Drawing.Size(687, 561);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "SHOP_OWNERS";
            // 
            // tabControlDeposit
            // 
            this.tabControlDeposit.Location = new System.Drawing.Point(0, 5);
            this.tabControlDeposit.Name = "tabControlDeposit";
            this.tabControlDeposit.SelectedTabPage = this.tabOrderDeliveryDeposit;
            this.tabControlDeposit.Size = new System.Drawing.Size(682, 556);
            this.tabControlDeposit.TabIndex = 0;
            this.tabControlDeposit.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabOrderDeliveryDeposit,
            this.tabAddress,
            this.tabOrderAndDelivery,
            this.tabOrderStatus});
            // 
            // tabOrderDeliveryDeposit
            // 
            this.tabOrderDeliveryDeposit.Controls.Add(this.gcDepositParameters);
            this.tabOrderDeliveryDeposit.Name = "tabOrderDeliveryDeposit";
            this.tabOrderDeliveryDeposit.Size = new System.Drawing.Size(676, 528);
            this.tabOrderDeliveryDeposit.Text = "Order Delivery Deposit";
            // 
            // gcDepositParameters
            // 
            this.gcDepositParameters.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gcDepositParameters.Appearance.Options.UseBackColor = true;
            this.gcDepositParameters.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.gcDepositParameters.Controls.Add(this.cbDepositDeleteOrder);
            this.gcDepositParameters.Controls.Add(this.lblDepositDeleteOrder);
            this.gcDepositParameters.Controls.Add(this.cbDepositPayment);
            this.gcDepositParameters.Controls.Add(this.lblDepositPayment);
            this.gcDepositParameters.Controls.Add(this.cbDepositArticle);
            this.gcDepositParameters.Controls.Add(this.lblDepositArticle);
            this.gcDepositParameters.Controls.Add(this.edDepositPercent);
            this.gcDepositParameters.Controls.Add(this.lblDepositPercent);
            this.gcDepositParameters.Controls.Add(this.ckDepositModifiable);
            this.gcDepositParameters.Controls.Add(this.ckDepositMandatory);
            this.gcDepositParameters.Location = new System.Drawing.Point(13, 14);
            this.gcDepositParameters.Name = "gcDepositParameters";
            this.gcDepositParameters.Padding = new System.Windows.Forms.Padding(3);
            this.gcDepositParameters.Size = new System.Drawing.Size(651, 170);
            this.gcDepositParameters.TabIndex = 2;
            this.gcDepositParameters.Text = "Deposit parameters";
            // 
            // cbDepositDeleteOrder
            // 
            this.cbDepositDeleteOrder.ComboFillSql = null;
            this.cbDepositDeleteOrder.DbController = null;
            this.cbDepositDeleteOrder.DbFieldName = "DPST_SHOP_DELORDER";
            this.cbDepositDeleteOrder.LabelControl = this.lblDepositDeleteOrder;
            this.cbDepositDeleteOrder.Location = new System.Drawing.Point(180, 130);
            this.cbDepositDeleteOrder.Name = "cbDepositDeleteOrder";
            this.cbDepositDeleteOrder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDepositDeleteOrder.SearchMode = DbSearchMode.Like;
            this.cbDepositDeleteOrder.Size = new System.Drawing.Size(289, 20);
            this.cbDepositDeleteOrder.TabIndex = 4;
            // 
            // lblDepositDeleteOrder
            // 
            this.lblDepositDeleteOrder.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDepositDeleteOrder.Location = new System.Drawing.Point(30, 127);
            this.lblDepositDeleteOrder.Name = "lblDepositDeleteOrder";
            this.lblDepositDeleteOrder.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDepositDeleteOrder.Size = new System.Drawing.Size(140, 26);
            this.lblDepositDeleteOrder.TabIndex = 39;
            this.lblDepositDeleteOrder.Text = "Delete Order";
            this.lblDepositDeleteOrder.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cbDepositPayment
            // 
            this.cbDepositPayment.ComboFillSql = new string[] {
        "SELECT id, cast(code as VARCHAR(30)), description ",
        "FROM payments",
        "WHERE payment_type = 6 ",
        "ORDER BY code"};
            this.cbDepositPayment.DbController = null;
            this.cbDepositPayment.DbFieldName = "DPST_SHOP_PAYID";
            this.cbDepositPayment.EditWidth = 80;
            this.cbDepositPayment.LabelControl = this.lblDepositPayment;
            this.cbDepositPayment.Location = new System.Drawing.Point(180, 100);
            this.cbDepositPayment.Name = "cbDepositPayment";
            this.cbDepositPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDepositPayment.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbDepositPayment.SearchMode = DbSearchMode.Like;
            this.cbDepositPayment.Size = new System.Drawing.Size(289, 20);
            this.cbDepositPayment.TabIndex = 3;
            this.cbDepositPayment.ToOpenFormName = null;
            // 
            // lblDepositPayment
            // 
            this.lblDepositPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDepositPayment.Location = new System.Drawing.Point(30, 97);
            this.lblDepositPayment.Name = "lblDepositPayment";
            this.lblDepositPayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDepositPayment.Size = new System.Drawing.Size(140, 26);
            this.lblDepositPayment.TabIndex = 37;
            this.lblDepositPayment.Text = "Payment";
            this.lblDepositPayment.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cbDepositArticle
            // 
            this.cbDepositArticle.ComboFillSql = new string[] {
        "SELECT id, cast(code as VARCHAR(30)), description ",
        "FROM articles",
        "WHERE article_type IN (2,3) ",
        "ORDER BY code"};
            this.cbDepositArticle.DbController = null;
            this.cbDepositArticle.DbFieldName = "DPST_SHOP_ARTID";
            this.cbDepositArticle.EditWidth = 80;
            this.cbDepositArticle.LabelControl = this.lblDepositArticle;
            this.cbDepositArticle.Location = new System.Drawing.Point(180, 70);
            this.cbDepositArticle.Name = "cbDepositArticle";
            this.cbDepositArticle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDepositArticle.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbDepositArticle.SearchMode = DbSearchMode.Like;
            this.cbDepositArticle.Size = new System.Drawing.Size(289, 20);
            this.cbDepositArticle.TabIndex = 2;
            this.cbDepositArticle.ToOpenFormName = null;
            // 
            // lblDepositArticle
            // 
            this.lblDepositArticle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDepositArticle.Location = new System.Drawing.Point(30, 67);
            this.lblDepositArticle.Name = "lblDepositArticle";
            this.lblDepositArticle.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDepositArticle.Size = new System.Drawing.Size(140, 26);
            this.lblDepositArticle.TabIndex = 35;
            this.lblDepositArticle.Text = "Article";
            this.lblDepositArticle.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edDepositPercent
            // 
            this.edDepositPercent.DbController = null;
            this.edDepositPercent.DbFieldName = "DPST_SHOP_PRCNTAMT";
            this.edDepositPercent.LabelControl = this.lblDepositPercent;
            this.edDepositPercent.Location = new System.Drawing.Point(180, 40);
            this.edDepositPercent.Name = "edDepositPercent";
            this.edDepositPercent.SearchMode = DbSearchMode.Like;
            this.edDepositPercent.Size = new System.Drawing.Size(177, 20);
            this.edDepositPercent.TabIndex = 1;
            // 
            // lblDepositPercent
            // 
            this.lblDepositPercent.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDepositPercent.Location = new System.Drawing.Point(30, 37);
            this.lblDepositPercent.Name = "lblDepositPercent";
            this.lblDepositPercent.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDepositPercent.Size = new System.Drawing.Size(140, 26);
            this.lblDepositPercent.TabIndex = 33;
            this.lblDepositPercent.Text = "Percent amount";
            this.lblDepositPercent.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // ckDepositModifiable
            // 
            this.ckDepositModifiable.DbController = null;
            this.ckDepositModifiable.DbFieldName = "DPST_SHOP_IS_MDFBL";
            this.ckDepositModifiable.Location = new System.Drawing.Point(500, 71);
            this.ckDepositModifiable.Name = "ckDepositModifiable";
            this.ckDepositModifiable.Properties.Caption = "Modifiable";
            this.ckDepositModifiable.Size = new System.Drawing.Size(143, 19);
            this.ckDepositModifiable.TabIndex = 6;
            // 
            // ckDepositMandatory
            // 
            this.ckDepositMandatory.DbController = null;
            this.ckDepositMandatory.DbFieldName = "DPST_SHOP_IS_MNDTRY";
            this.ckDepositMandatory.Location = new System.Drawing.Point(500, 41);
            this.ckDepositMandatory.Name = "ckDepositMandatory";
            this.ckDepositMandatory.Properties.Caption = "Mandatory";
            this.ckDepositMandatory.Size = new System.Drawing.Size(143, 19);
            this.ckDepositMandatory.TabIndex = 5;
            // 
            // tabAddress
            // 
            this.tabAddress.Controls.Add(this.gbOrderAreaZones);
            this.tabAddress.Controls.Add(this.edOrderOtherInfo);
            this.tabAddress.Controls.Add(this.lblOrderCity);
            this.tabAddress.Controls.Add(this.lblOrderState);
            this.tabAddress.Controls.Add(this.lblOrderFax);
            this.tabAddress.Controls.Add(this.lblOtherInfo);
            this.tabAddress.Controls.Add(this.lblOrderEmail);
            this.tabAddress.Controls.Add(this.edOrderEmail);
            this.tabAddress.Controls.Add(this.lblOrderLatitude);
            this.tabAddress.Controls.Add(this.edOrderLatitude);
            this.tabAddress.Controls.Add(this.lblOrderLongitude);
            this.tabAddress.Controls.Add(this.edOrderLongitude);
            this.tabAddress.Controls.Add(this.edOrderFax);
            this.tabAddress.Controls.Add(this.lblOrderPhone);
            this.tabAddress.Controls.Add(this.edOrderPhone);
            this.tabAddress.Controls.Add(this.edOrderState);
            this.tabAddress.Controls.Add(this.lblOrderCounty);
            this.tabAddress.Controls.Add(this.edOrderCounty);
            this.tabAddress.Controls.Add(this.edOrderCity);
            this.tabAddress.Controls.Add(this.edOrderZipCode);
            this.tabAddress.Controls.Add(this.lblOrderZip);
            this.tabAddress.Controls.Add(this.edOrderStreet);
            this.tabAddress.Controls.Add(this.lblOrderStreet);
            this.tabAddress.Controls.Add(this.edOrderCO);
            this.tabAddress.Controls.Add(this.lblOrderCO);
            this.tabAddress.Name = "tabAddress";
            this.tabAddress.Size = new System.Drawing.Size(676, 528);
            this.tabAddress.Text = "Address";
            // 
            // gbOrderAreaZones
            // 
            this.gbOrderAreaZones.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbOrderAreaZones.Appearance.Options.UseBackColor = true;
            this.gbOrderAreaZones.Controls.Add(this.grdAreaZones);
            this.gbOrderAreaZones.Location = new System.Drawing.Point(118, 299);
            this.gbOrderAreaZones.Name = "gbOrderAreaZones";
            this.gbOrderAreaZones.Size = new System.Drawing.Size(534, 209);
            this.gbOrderAreaZones.TabIndex = 36;
            this.gbOrderAreaZones.Text = "Area Zones";
            // 
            // grdAreaZones
            // 
            this.grdAreaZones.CanMerge = false;
            this.grdAreaZones.ChildGrids = new DbGrid[0];
            this.grdAreaZones.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("OND_AREA_ZONE_ID", "Area zone", new string[] {
                    "SELECT az.id, az.code, az.description",
                    "FROM ond_area_zones az",
                    "WHERE 1 = 1"}, DbSearchMode.Like, null, String.Empty, null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdAreaZones.DbController = this.dbController;
            this.grdAreaZones.DbTableName = "OND_SHOPS_AREA_ZONES";
            this.grdAreaZones.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdAreaZones.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdAreaZones.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdAreaZones.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdAreaZones.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdAreaZones.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdAreaZones.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdAreaZones.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdAreaZones.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdAreaZones.ForeignKeyField = "SHOP_ID";
            this.grdAreaZones.Location = new System.Drawing.Point(2, 20);
            this.grdAreaZones.MainView = this.vwAreaZones;
            this.grdAreaZones.Name = "grdAreaZones";
            this.grdAreaZones.OrderBy = "az.code";
            this.grdAreaZones.Size = new System.Drawing.Size(530, 187);
            this.grdAreaZones.TabIndex = 12;
            this.grdAreaZones.UseEmbeddedNavigator = true;
            this.grdAreaZones.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwAreaZones});
            // 
            // vwAreaZones
            // 
            this.vwAreaZones.GridControl = this.grdAreaZones;
            this.vwAreaZones.Name = "vwAreaZones";
            this.vwAreaZones.OptionsCustomization.AllowFilter = false;
            this.vwAreaZones.OptionsCustomization.AllowGroup = false;
            this.vwAreaZones.OptionsMenu.EnableColumnMenu = false;
            this.vwAreaZones.OptionsMenu.EnableFooterMenu = false;
            this.vwAreaZones.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwAreaZones.OptionsView.EnableAppearanceEvenRow = true;
            this.vwAreaZones.OptionsView.EnableAppearanceOddRow = true;
            this.vwAreaZones.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwAreaZones.OptionsView.ShowGroupPanel = false;
            // 
            // edOrderOtherInfo
            // 
            this.edOrderOtherInfo.DbController = this.dbController;
            this.edOrderOtherInfo.DbFieldName = "OTHER_INFOS";
            this.edOrderOtherInfo.EditValue = "";
            this.edOrderOtherInfo.LabelControl = this.lblOtherInfo;
            this.edOrderOtherInfo.Location = new System.Drawing.Point(118, 193);
            this.edOrderOtherInfo.MaxLineLength = null;
            this.edOrderOtherInfo.Name = "edOrderOtherInfo";
            this.edOrderOtherInfo.Size = new System.Drawing.Size(534, 93);
            this.edOrderOtherInfo.TabIndex = 11;
            // 
            // lblOtherInfo
            // 
            this.lblOtherInfo.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOtherInfo.Appearance.Options.UseBackColor = true;
            this.lblOtherInfo.Appearance.Options.UseTextOptions = true;
            this.lblOtherInfo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOtherInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOtherInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOtherInfo.Location = new System.Drawing.Point(18, 188);
            this.lblOtherInfo.Name = "lblOtherInfo";
            this.lblOtherInfo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOtherInfo.Size = new System.Drawing.Size(95, 26);
            this.lblOtherInfo.TabIndex = 35;
            this.lblOtherInfo.Text = "Other info";
            this.lblOtherInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOrderCity
            // 
            this.lblOrderCity.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderCity.Appearance.Options.UseBackColor = true;
            this.lblOrderCity.Appearance.Options.UseTextOptions = true;
            this.lblOrderCity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderCity.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderCity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrderCity.Location = new System.Drawing.Point(213, 65);
            this.lblOrderCity.Name = "lblOrderCity";
            this.lblOrderCity.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderCity.Size = new System.Drawing.Size(90, 26);
            this.lblOrderCity.TabIndex = 15;
            this.lblOrderCity.Text = "City";
            this.lblOrderCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOrderState
            // 
            this.lblOrderState.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderState.Appearance.Options.UseBackColor = true;
            this.lblOrderState.Appearance.Options.UseTextOptions = true;
            this.lblOrderState.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderState.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderState.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrderState.Location = new System.Drawing.Point(317, 90);
            this.lblOrderState.Name = "lblOrderState";
            this.lblOrderState.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderState.Size = new System.Drawing.Size(100, 26);
            this.lblOrderState.TabIndex = 19;
            this.lblOrderState.Text = "State/Province";
            this.lblOrderState.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOrderFax
            // 
            this.lblOrderFax.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderFax.Appearance.Options.UseBackColor = true;
            this.lblOrderFax.Appearance.Options.UseTextOptions = true;
            this.lblOrderFax.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderFax.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderFax.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrderFax.Location = new System.Drawing.Point(317, 115);
            this.lblOrderFax.Name = "lblOrderFax";
            this.lblOrderFax.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderFax.Size = new System.Drawing.Size(100, 26);
            this.lblOrderFax.TabIndex = 23;
            this.lblOrderFax.Text = "Fax";
            this.lblOrderFax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOrderEmail
            // 
            this.lblOrderEmail.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderEmail.Appearance.Options.UseBackColor = true;
            this.lblOrderEmail.Appearance.Options.UseTextOptions = true;
            this.lblOrderEmail.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderEmail.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderEmail.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrderEmail.Location = new System.Drawing.Point(18, 140);
            this.lblOrderEmail.Name = "lblOrderEmail";
            this.lblOrderEmail.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderEmail.Size = new System.Drawing.Size(95, 26);
            this.lblOrderEmail.TabIndex = 25;
            this.lblOrderEmail.Text = "E-mail";
            this.lblOrderEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edOrderEmail
            // 
            this.edOrderEmail.DbController = this.dbController;
            this.edOrderEmail.DbFieldName = "EMAIL";
            this.edOrderEmail.EditValue = "";
            this.edOrderEmail.LabelControl = this.lblOrderEmail;
            this.edOrderEmail.Location = new System.Drawing.Point(118, 143);
            this.edOrderEmail.Name = "edOrderEmail";
            this.edOrderEmail.SearchMode = DbSearchMode.None;
            this.edOrderEmail.Size = new System.Drawing.Size(180, 20);
            this.edOrderEmail.TabIndex = 8;
            // 
            // lblOrderLatitude
            // 
            this.lblOrderLatitude.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderLatitude.Appearance.Options.UseBackColor = true;
            this.lblOrderLatitude.Appearance.Options.UseTextOptions = true;
            this.lblOrderLatitude.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderLatitude.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderLatitude.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrderLatitude.Location = new System.Drawing.Point(18, 165);
            this.lblOrderLatitude.Name = "lblOrderLatitude";
            this.lblOrderLatitude.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderLatitude.Size = new System.Drawing.Size(95, 26);
            this.lblOrderLatitude.TabIndex = 25;
            this.lblOrderLatitude.Text = "Latitude";
            this.lblOrderLatitude.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edOrderLatitude
            // 
            this.edOrderLatitude.DbController = this.dbController;
            this.edOrderLatitude.DbFieldName = "LATITUDE";
            this.edOrderLatitude.EditValue = "";
            this.edOrderLatitude.LabelControl = this.lblOrderLatitude;
            this.edOrderLatitude.Location = new System.Drawing.Point(118, 168);
            this.edOrderLatitude.Name = "edOrderLatitude";
            this.edOrderLatitude.SearchMode = DbSearchMode.None;
            this.edOrderLatitude.Size = new System.Drawing.Size(180, 20);
            this.edOrderLatitude.TabIndex = 9;
            // 
            // lblOrderLongitude
            // 
            this.lblOrderLongitude.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderLongitude.Appearance.Options.UseBackColor = true;
            this.lblOrderLongitude.Appearance.Options.UseTextOptions = true;
            this.lblOrderLongitude.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderLongitude.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderLongitude.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrderLongitude.Location = new System.Drawing.Point(317, 165);
            this.lblOrderLongitude.Name = "lblOrderLongitude";
            this.lblOrderLongitude.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderLongitude.Size = new System.Drawing.Size(100, 26);
            this.lblOrderLongitude.TabIndex = 25;
            this.lblOrderLongitude.Text = "Longitude";
            this.lblOrderLongitude.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edOrderLongitude
            // 
            this.edOrderLongitude.DbController = this.dbController;
            this.edOrderLongitude.DbFieldName = "LONGITUDE";
            this.edOrderLongitude.EditValue = "";
            this.edOrderLongitude.LabelControl = this.lblOrderLongitude;
            this.edOrderLongitude.Location = new System.Drawing.Point(423, 168);
            this.edOrderLongitude.Name = "edOrderLongitude";
            this.edOrderLongitude.SearchMode = DbSearchMode.None;
            this.edOrderLongitude.Size = new System.Drawing.Size(229, 20);
            this.edOrderLongitude.TabIndex = 10;
            // 
            // edOrderFax
            // 
            this.edOrderFax.DbController = this.dbController;
            this.edOrderFax.DbFieldName = "FAX";
            this.edOrderFax.EditValue = "";
            this.edOrderFax.LabelControl = this.lblOrderFax;
            this.edOrderFax.Location = new System.Drawing.Point(423, 118);
            this.edOrderFax.Name = "edOrderFax";
            this.edOrderFax.SearchMode = DbSearchMode.None;
            this.edOrderFax.Size = new System.Drawing.Size(229, 20);
            this.edOrderFax.TabIndex = 7;
            // 
            // lblOrderPhone
            // 
            this.lblOrderPhone.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderPhone.Appearance.Options.UseBackColor = true;
            this.lblOrderPhone.Appearance.Options.UseTextOptions = true;
            this.lblOrderPhone.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderPhone.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderPhone.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrderPhone.Location = new System.Drawing.Point(18, 115);
            this.lblOrderPhone.Name = "lblOrderPhone";
            this.lblOrderPhone.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderPhone.Size = new System.Drawing.Size(95, 26);
            this.lblOrderPhone.TabIndex = 21;
            this.lblOrderPhone.Text = "Phone";
            this.lblOrderPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edOrderPhone
            // 
            this.edOrderPhone.DbController = this.dbController;
            this.edOrderPhone.DbFieldName = "PHONE";
            this.edOrderPhone.EditValue = "";
            this.edOrderPhone.LabelControl = this.lblOrderPhone;
            this.edOrderPhone.Location = new System.Drawing.Point(118, 118);
            this.edOrderPhone.Name = "edOrderPhone";
            this.edOrderPhone.SearchMode = DbSearchMode.None;
            this.edOrderPhone.Size = new System.Drawing.Size(180, 20);
            this.edOrderPhone.TabIndex = 6;
            // 
            // edOrderState
            // 
            this.edOrderState.DbController = this.dbController;
            this.edOrderState.DbFieldName = "STATE";
            this.edOrderState.EditValue = "";
            this.edOrderState.LabelControl = this.lblOrderState;
            this.edOrderState.Location = new System.Drawing.Point(423, 93);
            this.edOrderState.Name = "edOrderState";
            this.edOrderState.SearchMode = DbSearchMode.None;
            this.edOrderState.Size = new System.Drawing.Size(229, 20);
            this.edOrderState.TabIndex = 5;
            // 
            // lblOrderCounty
            // 
            this.lblOrderCounty.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderCounty.Appearance.Options.UseBackColor = true;
            this.lblOrderCounty.Appearance.Options.UseTextOptions = true;
            this.lblOrderCounty.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderCounty.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderCounty.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrderCounty.Location = new System.Drawing.Point(18, 90);
            this.lblOrderCounty.Name = "lblOrderCounty";
            this.lblOrderCounty.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderCounty.Size = new System.Drawing.Size(95, 26);
            this.lblOrderCounty.TabIndex = 17;
            this.lblOrderCounty.Text = "Country";
            this.lblOrderCounty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edOrderCounty
            // 
            this.edOrderCounty.DbController = this.dbController;
            this.edOrderCounty.DbFieldName = "COUNTRY";
            this.edOrderCounty.EditValue = "";
            this.edOrderCounty.LabelControl = this.lblOrderCounty;
            this.edOrderCounty.Location = new System.Drawing.Point(118, 93);
            this.edOrderCounty.Name = "edOrderCounty";
            this.edOrderCounty.SearchMode = DbSearchMode.None;
            this.edOrderCounty.Size = new System.Drawing.Size(180, 20);
            this.edOrderCounty.TabIndex = 4;
            // 
            // edOrderCity
            // 
            this.edOrderCity.DbController = this.dbController;
            this.edOrderCity.DbFieldName = "CITY";
            this.edOrderCity.EditValue = "";
            this.edOrderCity.LabelControl = this.lblOrderCity;
            this.edOrderCity.Location = new System.Drawing.Point(307, 68);
            this.edOrderCity.Name = "edOrderCity";
            this.edOrderCity.SearchMode = DbSearchMode.None;
            this.edOrderCity.Size = new System.Drawing.Size(345, 20);
            this.edOrderCity.TabIndex = 3;
            // 
            // edOrderZipCode
            // 
            this.edOrderZipCode.DbController = this.dbController;
            this.edOrderZipCode.DbFieldName = "ZIP_CODE";
            this.edOrderZipCode.EditValue = "";
            this.edOrderZipCode.LabelControl = this.lblOrderZip;
            this.edOrderZipCode.Location = new System.Drawing.Point(118, 68);
            this.edOrderZipCode.Name = "edOrderZipCode";
            this.edOrderZipCode.SearchMode = DbSearchMode.None;
            this.edOrderZipCode.Size = new System.Drawing.Size(75, 20);
            this.edOrderZipCode.TabIndex = 2;
            // 
            // lblOrderZip
            // 
            this.lblOrderZip.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderZip.Appearance.Options.UseBackColor = true;
            this.lblOrderZip.Appearance.Options.UseTextOptions = true;
            this.lblOrderZip.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderZip.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderZip.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrderZip.Location = new System.Drawing.Point(18, 65);
            this.lblOrderZip.Name = "lblOrderZip";
            this.lblOrderZip.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderZip.Size = new System.Drawing.Size(95, 26);
            this.lblOrderZip.TabIndex = 13;
            this.lblOrderZip.Text = "ZIP";
            this.lblOrderZip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edOrderStreet
            // 
            this.edOrderStreet.DbController = this.dbController;
            this.edOrderStreet.DbFieldName = "STREET";
            this.edOrderStreet.EditValue = "";
            this.edOrderStreet.LabelControl = this.lblOrderStreet;
            this.edOrderStreet.Location = new System.Drawing.Point(118, 18);
            this.edOrderStreet.Name = "edOrderStreet";
            this.edOrderStreet.SearchMode = DbSearchMode.None;
            this.edOrderStreet.Size = new System.Drawing.Size(264, 20);
            this.edOrderStreet.TabIndex = 0;
            // 
            // lblOrderStreet
            // 
            this.lblOrderStreet.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderStreet.Appearance.Options.UseBackColor = true;
            this.lblOrderStreet.Appearance.Options.UseTextOptions = true;
            this.lblOrderStreet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderStreet.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderStreet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrderStreet.Location = new System.Drawing.Point(18, 15);
            this.lblOrderStreet.Name = "lblOrderStreet";
            this.lblOrderStreet.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderStreet.Size = new System.Drawing.Size(95, 26);
            this.lblOrderStreet.TabIndex = 11;
            this.lblOrderStreet.Text = "Street";
            this.lblOrderStreet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edOrderCO
            // 
            this.edOrderCO.DbController = this.dbController;
            this.edOrderCO.DbFieldName = "C_O";
            this.edOrderCO.EditValue = "";
            this.edOrderCO.LabelControl = this.lblOrderCO;
            this.edOrderCO.Location = new System.Drawing.Point(118, 43);
            this.edOrderCO.Name = "edOrderCO";
            this.edOrderCO.SearchMode = DbSearchMode.None;
            this.edOrderCO.Size = new System.Drawing.Size(264, 20);
            this.edOrderCO.TabIndex = 1;
            // 
            // lblOrderCO
            // 
            this.lblOrderCO.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOrderCO.Appearance.Options.UseBackColor = true;
            this.lblOrderCO.Appearance.Options.UseTextOptions = true;
            this.lblOrderCO.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOrderCO.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOrderCO.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOrderCO.Location = new System.Drawing.Point(18, 40);
            this.lblOrderCO.Name = "lblOrderCO";
            this.lblOrderCO.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOrderCO.Size = new System.Drawing.Size(95, 26);
            this.lblOrderCO.TabIndex = 9;
            this.lblOrderCO.Text = "C/O";
            this.lblOrderCO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabOrderAndDelivery
            // 
            this.tabOrderAndDelivery.Controls.Add(this.chkUseLocalShopService);
            this.tabOrderAndDelivery.Controls.Add(this.lblShopType);
            this.tabOrderAndDelivery.Controls.Add(this.cbShopType);
            this.tabOrderAndDelivery.Controls.Add(this.lblDateTimeType);
            this.tabOrderAndDelivery.Controls.Add(this.cbDateTimeType);
            this.tabOrderAndDelivery.Controls.Add(this.edMaximumOrderDays);
            this.tabOrderAndDelivery.Controls.Add(this.lblMaximumOrderDays);
            this.tabOrderAndDelivery.Name = "tabOrderAndDelivery";
            this.tabOrderAndDelivery.Size = new System.Drawing.Size(676, 528);
            this.tabOrderAndDelivery.Text = "Order and delivery";
            // 
            // chkUseLocalShopService
            // 
            this.chkUseLocalShopService.DbController = this.dbController;
            this.chkUseLocalShopService.DbFieldName = "OND_CONNECT_TO_SHOP";
            this.chkUseLocalShopService.Location = new System.Drawing.Point(329, 49);
            this.chkUseLocalShopService.Name = "chkUseLocalShopService";
            this.chkUseLocalShopService.Properties.Caption = "Use Local Shop Service";
            this.chkUseLocalShopService.Size = new System.Drawing.Size(158, 19);
            toolTipTitleItem1.Text = "Use Local Shop Service";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.chkUseLocalShopService.SuperTip = superToolTip1;
            this.chkUseLocalShopService.TabIndex = 11;
            // 
            // lblShopType
            // 
            this.lblShopType.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblShopType.Appearance.Options.UseBackColor = true;
            this.lblShopType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblShopType.Location = new System.Drawing.Point(18, 80);
            this.lblShopType.Name = "lblShopType";
            this.lblShopType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblShopType.Size = new System.Drawing.Size(124, 26);
            this.lblShopType.TabIndex = 21;
            this.lblShopType.Text = "Behavior";
            this.lblShopType.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cbShopType
            // 
            this.cbShopType.ComboFillSql = null;
            this.cbShopType.DbController = this.dbController;
            this.cbShopType.DbFieldName = "OND_SHOP_TYPE";
            this.cbShopType.LabelControl = this.lblShopType;
            this.cbShopType.Location = new System.Drawing.Point(165, 83);
            this.cbShopType.Name = "cbShopType";
            this.cbShopType.NullDescription = "No Order Service";
            this.cbShopType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbShopType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Standard", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Virtual", 2, -1)});
            this.cbShopType.Properties.PopupSizeable = true;
            this.cbShopType.Size = new System.Drawing.Size(129, 20);
            this.cbShopType.TabIndex = 20;
            // 
            // lblDateTimeType
            // 
            this.lblDateTimeType.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblDateTimeType.Appearance.Options.UseBackColor = true;
            this.lblDateTimeType.Appearance.Options.UseTextOptions = true;
            this.lblDateTimeType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDateTimeType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDateTimeType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDateTimeType.Location = new System.Drawing.Point(18, 15);
            this.lblDateTimeType.Name = "lblDateTimeType";
            this.lblDateTimeType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTimeType.Size = new System.Drawing.Size(141, 26);
            this.lblDateTimeType.TabIndex = 19;
            this.lblDateTimeType.Text = "Date/time type";
            this.lblDateTimeType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDateTimeType
            // 
            this.cbDateTimeType.ComboFillSql = null;
            this.cbDateTimeType.DbController = this.dbController;
            this.cbDateTimeType.DbFieldName = "OND_DATE_TIME_TYPE";
            this.cbDateTimeType.LabelControl = this.lblDateTimeType;
            this.cbDateTimeType.Location = new System.Drawing.Point(165, 18);
            this.cbDateTimeType.Name = "cbDateTimeType";
            this.cbDateTimeType.NullDescription = "No Order Service";
            this.cbDateTimeType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDateTimeType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("No Order Service", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Date And Time", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Date And Time Slot", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Time Slot", 3, -1)});
            this.cbDateTimeType.Properties.PopupSizeable = true;
            this.cbDateTimeType.Size = new System.Drawing.Size(129, 20);
            this.cbDateTimeType.TabIndex = 1;
            // 
            // edMaximumOrderDays
            // 
            this.edMaximumOrderDays.DbController = this.dbController;
            this.edMaximumOrderDays.DbFieldName = "OND_MAX_ORDER_DAYS";
            this.edMaximumOrderDays.EditValue = "";
            this.edMaximumOrderDays.LabelControl = this.lblMaximumOrderDays;
            this.edMaximumOrderDays.Location = new System.Drawing.Point(165, 48);
            this.edMaximumOrderDays.Name = "edMaximumOrderDays";
            this.edMaximumOrderDays.Size = new System.Drawing.Size(129, 20);
            this.edMaximumOrderDays.TabIndex = 2;
            // 
            // lblMaximumOrderDays
            // 
            this.lblMaximumOrderDays.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMaximumOrderDays.Appearance.Options.UseBackColor = true;
            this.lblMaximumOrderDays.Appearance.Options.UseTextOptions = true;
            this.lblMaximumOrderDays.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblMaximumOrderDays.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblMaximumOrderDays.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMaximumOrderDays.Location = new System.Drawing.Point(18, 45);
            this.lblMaximumOrderDays.Name = "lblMaximumOrderDays";
            this.lblMaximumOrderDays.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMaximumOrderDays.Size = new System.Drawing.Size(141, 26);
            this.lblMaximumOrderDays.TabIndex = 17;
            this.lblMaximumOrderDays.Text = "Maximum day for orders";
            this.lblMaximumOrderDays.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabOrderStatus
            // 
            this.tabOrderStatus.Controls.Add(this.grdOrderStatus);
            this.tabOrderStatus.Name = "tabOrderStatus";
            this.tabOrderStatus.Size = new System.Drawing.Size(676, 528);
            this.tabOrderStatus.Text = "Order and Delivery Order Status";
            // 
            // grdOrderStatus
            // 
            this.grdOrderStatus.CanMerge = false;
            this.grdOrderStatus.ChildGrids = new DbGrid[0];
            this.grdOrderStatus.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("CHANGE_STATUS", "Order Status", null, DbSearchMode.Like, null, String.Empty, null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.Int, false, DbSortMode.Default),
            new GridColumnData("BLINK_TIMEOUT", "Timeout Blink", null, DbSearchMode.Like, null, String.Empty, null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.Int, false, DbSortMode.Default),
            new GridColumnData("SOUND_TIMEOUT", "Timeout Sound", null, DbSearchMode.Like, null, String.Empty, null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.Int, false, DbSortMode.Default),
            new GridColumnData("KILL_ORDER_TIMEOUT", "Timeout Delete Order", null, DbSearchMode.Like, null, String.Empty, null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.Int, false, DbSortMode.Default),
            new GridColumnData("FILTER_ID", "Filter", new string[] {
                    "select id, code, description ",
                    "from ond_order_filters",
                    "order by code"}, DbSearchMode.Like, null, String.Empty, null, false, int.MaxValue, ColumnModes.Normal, null, Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            this.grdOrderStatus.DbController = this.dbController;
            this.grdOrderStatus.DbTableName = "OND_CHANGE_STATUS_EFFECTS";
            this.grdOrderStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdOrderStatus.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdOrderStatus.ExtraFilter = new string[0];
            this.grdOrderStatus.ForeignKeyField = "SHOP_ID";
            this.grdOrderStatus.Location = new System.Drawing.Point(0, 0);
            this.grdOrderStatus.MainView = this.vwOrderStatus;
            this.grdOrderStatus.Name = "grdOrderStatus";
            this.grdOrderStatus.OrderBy = "CHANGE_STATUS";
            this.grdOrderStatus.Size = new System.Drawing.Size(748, 529);
            this.grdOrderStatus.TabIndex = 2;
            this.grdOrderStatus.UseEmbeddedNavigator = true;
            this.grdOrderStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwOrderStatus});
            // 
            // vwOrderStatus
            // 
            this.vwOrderStatus.BestFitEnabled = true;
            this.vwOrderStatus.GridControl = this.grdOrderStatus;
            this.vwOrderStatus.Name = "vwOrderStatus";
            this.vwOrderStatus.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwOrderStatus.OptionsView.ShowGroupPanel = false;
            // 
            // InjectionShopForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Name = "InjectionShopForm";
            this.Text = "InjectionForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControlDeposit)).EndInit();
            this.tabControlDeposit.ResumeLayout(false);
            this.tabOrderDeliveryDeposit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDepositParameters)).EndInit();
            this.gcDepositParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbDepositDeleteOrder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDepositPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDepositArticle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDepositPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckDepositModifiable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckDepositMandatory.Properties)).EndInit();
            this.tabAddress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbOrderAreaZones)).EndInit();
            this.gbOrderAreaZones.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdAreaZones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwAreaZones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderOtherInfo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderLatitude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderLongitude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderFax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderPhone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderCounty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderCity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderZipCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOrderCO.Properties)).EndInit();
            this.tabOrderAndDelivery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkUseLocalShopService.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShopType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDateTimeType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edMaximumOrderDays.Properties)).EndInit();
            this.tabOrderStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdOrderStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwOrderStatus)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
