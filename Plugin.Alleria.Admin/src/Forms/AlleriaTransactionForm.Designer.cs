namespace Plugin.Alleria.Admin.Forms
{
    using System.Collections.Generic;

    public partial class AlleriaTransactionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabAlleria = new DevExpress.XtraTab.XtraTabPage();
            this.pnlStatuses = new DevExpress.XtraEditors.PanelControl();
            this.btnUpdateStatus = new DevExpress.XtraEditors.SimpleButton();
            this.grdStatuses = new DevExpress.XtraGrid.GridControl();
            this.vwStatuses = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colSendStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.statusCombBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colLastSend = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.colTransactionType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.transactionTypeComboBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.statusLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.pnlCoupons = new DevExpress.XtraEditors.PanelControl();
            this.grdVouchers = new DevExpress.XtraGrid.GridControl();
            this.vwVouchers = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.grdCoupons = new DevExpress.XtraGrid.GridControl();
            this.vwCoupons = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCoupon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsValid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromotion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPromotionComboBoxEditControl = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.pnlLoyaltyCustomer = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblOriginalPoints = new DevExpress.XtraEditors.LabelControl();
            this.txtEmail = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblEMail = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.txtLastName = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLastName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.txtFirstName = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFIrstName = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.txtLoyaltyCardNum = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLoyaltyCardNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlLoyaltyStatus = new DevExpress.XtraEditors.PanelControl();
            this.txtLastSendAttempt = new DevExpress.XtraEditors.LabelControl();
            this.txtPendingAttempts = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblLoyaltySendStatus = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.txtSendMessage = new QUAVORIX.Admin.Components.DbTextEdit();
            this.cmbLoyaltySendStatus = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblSendMessage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblLoyaltyLastSendDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabAlleria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlStatuses)).BeginInit();
            this.pnlStatuses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStatuses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwStatuses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCombBoxEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeComboBoxEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCoupons)).BeginInit();
            this.pnlCoupons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdVouchers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwVouchers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCoupons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCoupons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colPromotionComboBoxEditControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLoyaltyCustomer)).BeginInit();
            this.pnlLoyaltyCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFirstName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoyaltyCardNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLoyaltyStatus)).BeginInit();
            this.pnlLoyaltyStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPendingAttempts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSendMessage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLoyaltySendStatus.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // dbController
            //
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.LoadExtraRecordData);
            this.dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.SaveExtraRecordData);
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.AssignUnboundedControls);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.ClearExtraControls);
            //
            // pnlControls
            //
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Location = new System.Drawing.Point(279, 0);
            this.pnlControls.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlControls.Size = new System.Drawing.Size(900, 734);
            //
            // tabControl
            //
            this.tabControl.Location = new System.Drawing.Point(1, 7);
            this.tabControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabAlleria;
            this.tabControl.Size = new System.Drawing.Size(915, 727);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabAlleria});
            //
            // tabAlleria
            //
            this.tabAlleria.Controls.Add(this.pnlStatuses);
            this.tabAlleria.Controls.Add(this.pnlCoupons);
            this.tabAlleria.Controls.Add(this.pnlLoyaltyCustomer);
            this.tabAlleria.Controls.Add(this.pnlLoyaltyStatus);
            this.tabAlleria.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabAlleria.Name = "tabAlleria";
            this.tabAlleria.Size = new System.Drawing.Size(913, 697);
            this.tabAlleria.Text = "Alleria";
            //
            // pnlStatuses
            //
            this.pnlStatuses.Controls.Add(this.btnUpdateStatus);
            this.pnlStatuses.Controls.Add(this.grdStatuses);
            this.pnlStatuses.Location = new System.Drawing.Point(4, 4);
            this.pnlStatuses.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlStatuses.Name = "pnlStatuses";
            this.pnlStatuses.Size = new System.Drawing.Size(893, 124);
            this.pnlStatuses.TabIndex = 12;
            //
            // btnUpdateStatus
            //
            this.btnUpdateStatus.Location = new System.Drawing.Point(771, 7);
            this.btnUpdateStatus.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnUpdateStatus.Name = "btnUpdateStatus";
            this.btnUpdateStatus.Size = new System.Drawing.Size(116, 111);
            this.btnUpdateStatus.TabIndex = 1;
            this.btnUpdateStatus.Text = "Update Status";
            this.btnUpdateStatus.Visible = false;
            this.btnUpdateStatus.Click += new System.EventHandler(this.btnUpdateStatus_Click);
            //
            // grdStatuses
            //
            this.grdStatuses.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grdStatuses.Location = new System.Drawing.Point(9, 7);
            this.grdStatuses.MainView = this.vwStatuses;
            this.grdStatuses.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grdStatuses.Name = "grdStatuses";
            this.grdStatuses.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox1,
            this.repositoryItemDateEdit1,
            this.repositoryItemLookUpEdit1,
            this.transactionTypeComboBoxEdit,
            this.statusLookUpEdit,
            this.statusCombBoxEdit});
            this.grdStatuses.Size = new System.Drawing.Size(753, 112);
            this.grdStatuses.TabIndex = 0;
            this.grdStatuses.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwStatuses});
            //
            // vwStatuses
            //
            this.vwStatuses.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSendStatus,
            this.colLastSend,
            this.colTransactionType,
            this.colMessage});
            this.vwStatuses.DetailHeight = 458;
            this.vwStatuses.FixedLineWidth = 3;
            this.vwStatuses.GridControl = this.grdStatuses;
            this.vwStatuses.Name = "vwStatuses";
            this.vwStatuses.OptionsBehavior.AutoPopulateColumns = false;
            this.vwStatuses.OptionsView.ShowGroupPanel = false;
            //
            // colSendStatus
            //
            this.colSendStatus.Caption = "Status";
            this.colSendStatus.ColumnEdit = this.statusCombBoxEdit;
            this.colSendStatus.FieldName = "send_status";
            this.colSendStatus.MinWidth = 27;
            this.colSendStatus.Name = "colSendStatus";
            this.colSendStatus.Visible = true;
            this.colSendStatus.VisibleIndex = 0;
            this.colSendStatus.Width = 103;
            //
            // statusCombBoxEdit
            //
            this.statusCombBoxEdit.AutoHeight = false;
            this.statusCombBoxEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusCombBoxEdit.Items.AddRange(new object[] {
            "Da Inviare",
            "Invio Fallito",
            "Inviato",
            "Da non inviare"});
            this.statusCombBoxEdit.Name = "statusCombBoxEdit";
            //
            // colLastSend
            //
            this.colLastSend.Caption = "Last send";
            this.colLastSend.ColumnEdit = this.repositoryItemDateEdit1;
            this.colLastSend.DisplayFormat.FormatString = "dd/MM/yyyy HH:mm:ss";
            this.colLastSend.FieldName = "last_send_timestamp";
            this.colLastSend.MinWidth = 27;
            this.colLastSend.Name = "colLastSend";
            this.colLastSend.Visible = true;
            this.colLastSend.VisibleIndex = 1;
            this.colLastSend.Width = 128;
            //
            // repositoryItemDateEdit1
            //
            this.repositoryItemDateEdit1.AutoHeight = false;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            //
            // colTransactionType
            //
            this.colTransactionType.Caption = "Type";
            this.colTransactionType.ColumnEdit = this.transactionTypeComboBoxEdit;
            this.colTransactionType.FieldName = "transaction_type";
            this.colTransactionType.MinWidth = 27;
            this.colTransactionType.Name = "colTransactionType";
            this.colTransactionType.Visible = true;
            this.colTransactionType.VisibleIndex = 2;
            this.colTransactionType.Width = 95;
            //
            // transactionTypeComboBoxEdit
            //
            this.transactionTypeComboBoxEdit.AutoHeight = false;
            this.transactionTypeComboBoxEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.transactionTypeComboBoxEdit.Items.AddRange(new object[] {
            "Inserisci",
            "Cancella"});
            this.transactionTypeComboBoxEdit.Name = "transactionTypeComboBoxEdit";
            //
            // colMessage
            //
            this.colMessage.Caption = "Message";
            this.colMessage.FieldName = "message";
            this.colMessage.MinWidth = 27;
            this.colMessage.Name = "colMessage";
            this.colMessage.Visible = true;
            this.colMessage.VisibleIndex = 3;
            this.colMessage.Width = 100;
            //
            // repositoryItemComboBox1
            //
            this.repositoryItemComboBox1.AutoHeight = false;
            this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            //
            // repositoryItemLookUpEdit1
            //
            this.repositoryItemLookUpEdit1.AutoHeight = false;
            this.repositoryItemLookUpEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemLookUpEdit1.Name = "repositoryItemLookUpEdit1";
            //
            // statusLookUpEdit
            //
            this.statusLookUpEdit.AutoHeight = false;
            this.statusLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.statusLookUpEdit.Name = "statusLookUpEdit";
            //
            // pnlCoupons
            //
            this.pnlCoupons.Controls.Add(this.grdVouchers);
            this.pnlCoupons.Controls.Add(this.grdCoupons);
            this.pnlCoupons.Location = new System.Drawing.Point(5, 294);
            this.pnlCoupons.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlCoupons.Name = "pnlCoupons";
            this.pnlCoupons.Size = new System.Drawing.Size(895, 387);
            this.pnlCoupons.TabIndex = 10;
            //
            // grdVouchers
            //
            this.grdVouchers.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grdVouchers.Location = new System.Drawing.Point(8, 201);
            this.grdVouchers.MainView = this.vwVouchers;
            this.grdVouchers.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grdVouchers.Name = "grdVouchers";
            this.grdVouchers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBox2});
            this.grdVouchers.Size = new System.Drawing.Size(883, 179);
            this.grdVouchers.TabIndex = 1;
            this.grdVouchers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwVouchers});
            //
            // vwVouchers
            //
            this.vwVouchers.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4});
            this.vwVouchers.DetailHeight = 458;
            this.vwVouchers.FixedLineWidth = 3;
            this.vwVouchers.GridControl = this.grdVouchers;
            this.vwVouchers.Name = "vwVouchers";
            this.vwVouchers.OptionsBehavior.AutoPopulateColumns = false;
            this.vwVouchers.OptionsBehavior.Editable = false;
            this.vwVouchers.OptionsBehavior.ReadOnly = true;
            this.vwVouchers.OptionsView.ShowGroupPanel = false;
            //
            // gridColumn1
            //
            this.gridColumn1.Caption = "Voucher";
            this.gridColumn1.FieldName = "voucher_code";
            this.gridColumn1.MinWidth = 27;
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 100;
            //
            // gridColumn2
            //
            this.gridColumn2.Caption = "Description";
            this.gridColumn2.FieldName = "description";
            this.gridColumn2.MinWidth = 27;
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 100;
            //
            // gridColumn3
            //
            this.gridColumn3.Caption = "Burn code";
            this.gridColumn3.FieldName = "voucher_burn_code";
            this.gridColumn3.MinWidth = 27;
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 3;
            this.gridColumn3.Width = 100;
            //
            // gridColumn4
            //
            this.gridColumn4.Caption = "Is exclusive";
            this.gridColumn4.FieldName = "is_exclusive";
            this.gridColumn4.MinWidth = 27;
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 2;
            this.gridColumn4.Width = 100;
            //
            // repositoryItemComboBox2
            //
            this.repositoryItemComboBox2.AutoHeight = false;
            this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            //
            // grdCoupons
            //
            this.grdCoupons.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grdCoupons.Location = new System.Drawing.Point(9, 7);
            this.grdCoupons.MainView = this.vwCoupons;
            this.grdCoupons.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.grdCoupons.Name = "grdCoupons";
            this.grdCoupons.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.colPromotionComboBoxEditControl});
            this.grdCoupons.Size = new System.Drawing.Size(881, 187);
            this.grdCoupons.TabIndex = 0;
            this.grdCoupons.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwCoupons});
            //
            // vwCoupons
            //
            this.vwCoupons.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCoupon,
            this.colDescription,
            this.colIsValid,
            this.colStatus,
            this.colPromotion});
            this.vwCoupons.DetailHeight = 458;
            this.vwCoupons.FixedLineWidth = 3;
            this.vwCoupons.GridControl = this.grdCoupons;
            this.vwCoupons.Name = "vwCoupons";
            this.vwCoupons.OptionsBehavior.AutoPopulateColumns = false;
            this.vwCoupons.OptionsBehavior.Editable = false;
            this.vwCoupons.OptionsBehavior.ReadOnly = true;
            this.vwCoupons.OptionsView.ShowGroupPanel = false;
            //
            // colCoupon
            //
            this.colCoupon.Caption = "Coupon";
            this.colCoupon.FieldName = "coupon_code";
            this.colCoupon.MinWidth = 27;
            this.colCoupon.Name = "colCoupon";
            this.colCoupon.Visible = true;
            this.colCoupon.VisibleIndex = 0;
            this.colCoupon.Width = 100;
            //
            // colDescription
            //
            this.colDescription.Caption = "Description";
            this.colDescription.FieldName = "description";
            this.colDescription.MinWidth = 27;
            this.colDescription.Name = "colDescription";
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 1;
            this.colDescription.Width = 100;
            //
            // colIsValid
            //
            this.colIsValid.Caption = "Valid";
            this.colIsValid.FieldName = "is_valid";
            this.colIsValid.MinWidth = 27;
            this.colIsValid.Name = "colIsValid";
            this.colIsValid.Visible = true;
            this.colIsValid.VisibleIndex = 2;
            this.colIsValid.Width = 100;
            //
            // colStatus
            //
            this.colStatus.Caption = "Status";
            this.colStatus.FieldName = "status";
            this.colStatus.MinWidth = 27;
            this.colStatus.Name = "colStatus";
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 3;
            this.colStatus.Width = 100;
            //
            // colPromotion
            //
            this.colPromotion.Caption = "Promotion";
            this.colPromotion.FieldName = "promotion_code";
            this.colPromotion.MinWidth = 27;
            this.colPromotion.Name = "colPromotion";
            this.colPromotion.Visible = true;
            this.colPromotion.VisibleIndex = 4;
            this.colPromotion.Width = 100;
            //
            // colPromotionComboBoxEditControl
            //
            this.colPromotionComboBoxEditControl.AutoHeight = false;
            this.colPromotionComboBoxEditControl.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.colPromotionComboBoxEditControl.Name = "colPromotionComboBoxEditControl";
            //
            // pnlLoyaltyCustomer
            //
            this.pnlLoyaltyCustomer.Controls.Add(this.labelControl1);
            this.pnlLoyaltyCustomer.Controls.Add(this.lblOriginalPoints);
            this.pnlLoyaltyCustomer.Controls.Add(this.txtEmail);
            this.pnlLoyaltyCustomer.Controls.Add(this.lblEMail);
            this.pnlLoyaltyCustomer.Controls.Add(this.txtLastName);
            this.pnlLoyaltyCustomer.Controls.Add(this.lblLastName);
            this.pnlLoyaltyCustomer.Controls.Add(this.txtFirstName);
            this.pnlLoyaltyCustomer.Controls.Add(this.lblFIrstName);
            this.pnlLoyaltyCustomer.Controls.Add(this.txtLoyaltyCardNum);
            this.pnlLoyaltyCustomer.Controls.Add(this.lblLoyaltyCardNum);
            this.pnlLoyaltyCustomer.Location = new System.Drawing.Point(5, 136);
            this.pnlLoyaltyCustomer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlLoyaltyCustomer.Name = "pnlLoyaltyCustomer";
            this.pnlLoyaltyCustomer.Size = new System.Drawing.Size(897, 150);
            this.pnlLoyaltyCustomer.TabIndex = 9;
            //
            // labelControl1
            //
            this.labelControl1.Appearance.BackColor = System.Drawing.Color.MidnightBlue;
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.ForeColor = System.Drawing.Color.Snow;
            this.labelControl1.Appearance.Options.UseBackColor = true;
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Appearance.Options.UseForeColor = true;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(495, 7);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(391, 31);
            this.labelControl1.TabIndex = 15;
            this.labelControl1.Text = "Points";
            //
            // lblOriginalPoints
            //
            this.lblOriginalPoints.Appearance.BackColor = System.Drawing.Color.White;
            this.lblOriginalPoints.Appearance.Font = new System.Drawing.Font("Tahoma", 48F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOriginalPoints.Appearance.Options.UseBackColor = true;
            this.lblOriginalPoints.Appearance.Options.UseFont = true;
            this.lblOriginalPoints.Appearance.Options.UseTextOptions = true;
            this.lblOriginalPoints.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblOriginalPoints.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOriginalPoints.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOriginalPoints.Location = new System.Drawing.Point(497, 42);
            this.lblOriginalPoints.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblOriginalPoints.Name = "lblOriginalPoints";
            this.lblOriginalPoints.Size = new System.Drawing.Size(388, 93);
            this.lblOriginalPoints.TabIndex = 14;
            this.lblOriginalPoints.Text = "9999";
            //
            // txtEmail
            //
            this.txtEmail.DbController = null;
            this.txtEmail.DbFieldName = null;
            this.txtEmail.Enabled = false;
            this.txtEmail.Location = new System.Drawing.Point(172, 109);
            this.txtEmail.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.txtEmail.Properties.AppearanceDisabled.BackColor2 = System.Drawing.SystemColors.ControlLight;
            this.txtEmail.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmail.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.txtEmail.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.txtEmail.Properties.AppearanceDisabled.Options.UseFont = true;
            this.txtEmail.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtEmail.Size = new System.Drawing.Size(315, 22);
            this.txtEmail.TabIndex = 13;
            //
            // lblEMail
            //
            this.lblEMail.Appearance.Options.UseTextOptions = true;
            this.lblEMail.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblEMail.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblEMail.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblEMail.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblEMail.Location = new System.Drawing.Point(12, 109);
            this.lblEMail.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblEMail.Name = "lblEMail";
            this.lblEMail.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblEMail.Size = new System.Drawing.Size(152, 26);
            this.lblEMail.TabIndex = 12;
            this.lblEMail.Text = "eMail";
            this.lblEMail.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // txtLastName
            //
            this.txtLastName.DbController = null;
            this.txtLastName.DbFieldName = null;
            this.txtLastName.Enabled = false;
            this.txtLastName.Location = new System.Drawing.Point(172, 75);
            this.txtLastName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.txtLastName.Properties.AppearanceDisabled.BackColor2 = System.Drawing.SystemColors.ControlLight;
            this.txtLastName.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLastName.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.txtLastName.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.txtLastName.Properties.AppearanceDisabled.Options.UseFont = true;
            this.txtLastName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtLastName.Size = new System.Drawing.Size(315, 22);
            this.txtLastName.TabIndex = 11;
            //
            // lblLastName
            //
            this.lblLastName.Appearance.Options.UseTextOptions = true;
            this.lblLastName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLastName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLastName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLastName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLastName.Location = new System.Drawing.Point(9, 75);
            this.lblLastName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLastName.Size = new System.Drawing.Size(152, 26);
            this.lblLastName.TabIndex = 10;
            this.lblLastName.Text = "Last Name";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // txtFirstName
            //
            this.txtFirstName.DbController = null;
            this.txtFirstName.DbFieldName = null;
            this.txtFirstName.Enabled = false;
            this.txtFirstName.Location = new System.Drawing.Point(172, 41);
            this.txtFirstName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.txtFirstName.Properties.AppearanceDisabled.BackColor2 = System.Drawing.SystemColors.ControlLight;
            this.txtFirstName.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFirstName.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.txtFirstName.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.txtFirstName.Properties.AppearanceDisabled.Options.UseFont = true;
            this.txtFirstName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtFirstName.Size = new System.Drawing.Size(315, 22);
            this.txtFirstName.TabIndex = 9;
            //
            // lblFIrstName
            //
            this.lblFIrstName.Appearance.Options.UseTextOptions = true;
            this.lblFIrstName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFIrstName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblFIrstName.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFIrstName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFIrstName.Location = new System.Drawing.Point(9, 41);
            this.lblFIrstName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblFIrstName.Name = "lblFIrstName";
            this.lblFIrstName.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFIrstName.Size = new System.Drawing.Size(152, 26);
            this.lblFIrstName.TabIndex = 8;
            this.lblFIrstName.Text = "First Name";
            this.lblFIrstName.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // txtLoyaltyCardNum
            //
            this.txtLoyaltyCardNum.DbController = null;
            this.txtLoyaltyCardNum.DbFieldName = null;
            this.txtLoyaltyCardNum.Enabled = false;
            this.txtLoyaltyCardNum.Location = new System.Drawing.Point(172, 7);
            this.txtLoyaltyCardNum.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtLoyaltyCardNum.Name = "txtLoyaltyCardNum";
            this.txtLoyaltyCardNum.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.txtLoyaltyCardNum.Properties.AppearanceDisabled.BackColor2 = System.Drawing.SystemColors.ControlLight;
            this.txtLoyaltyCardNum.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLoyaltyCardNum.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.txtLoyaltyCardNum.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.txtLoyaltyCardNum.Properties.AppearanceDisabled.Options.UseFont = true;
            this.txtLoyaltyCardNum.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtLoyaltyCardNum.Size = new System.Drawing.Size(315, 22);
            this.txtLoyaltyCardNum.TabIndex = 7;
            //
            // lblLoyaltyCardNum
            //
            this.lblLoyaltyCardNum.Appearance.Options.UseTextOptions = true;
            this.lblLoyaltyCardNum.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLoyaltyCardNum.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLoyaltyCardNum.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLoyaltyCardNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLoyaltyCardNum.Location = new System.Drawing.Point(9, 7);
            this.lblLoyaltyCardNum.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblLoyaltyCardNum.Name = "lblLoyaltyCardNum";
            this.lblLoyaltyCardNum.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLoyaltyCardNum.Size = new System.Drawing.Size(152, 26);
            this.lblLoyaltyCardNum.TabIndex = 6;
            this.lblLoyaltyCardNum.Text = "Card number";
            this.lblLoyaltyCardNum.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // pnlLoyaltyStatus
            //
            this.pnlLoyaltyStatus.Controls.Add(this.txtLastSendAttempt);
            this.pnlLoyaltyStatus.Controls.Add(this.txtPendingAttempts);
            this.pnlLoyaltyStatus.Controls.Add(this.lblLoyaltySendStatus);
            this.pnlLoyaltyStatus.Controls.Add(this.txtSendMessage);
            this.pnlLoyaltyStatus.Controls.Add(this.cmbLoyaltySendStatus);
            this.pnlLoyaltyStatus.Controls.Add(this.lblSendMessage);
            this.pnlLoyaltyStatus.Controls.Add(this.lblLoyaltyLastSendDate);
            this.pnlLoyaltyStatus.Location = new System.Drawing.Point(5, 4);
            this.pnlLoyaltyStatus.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pnlLoyaltyStatus.Name = "pnlLoyaltyStatus";
            this.pnlLoyaltyStatus.Size = new System.Drawing.Size(897, 124);
            this.pnlLoyaltyStatus.TabIndex = 7;
            //
            // txtLastSendAttempt
            //
            this.txtLastSendAttempt.Appearance.BorderColor = System.Drawing.Color.DimGray;
            this.txtLastSendAttempt.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLastSendAttempt.Appearance.Options.UseBorderColor = true;
            this.txtLastSendAttempt.Appearance.Options.UseFont = true;
            this.txtLastSendAttempt.Appearance.Options.UseTextOptions = true;
            this.txtLastSendAttempt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.txtLastSendAttempt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.txtLastSendAttempt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.txtLastSendAttempt.Location = new System.Drawing.Point(172, 41);
            this.txtLastSendAttempt.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtLastSendAttempt.Name = "txtLastSendAttempt";
            this.txtLastSendAttempt.Size = new System.Drawing.Size(261, 26);
            this.txtLastSendAttempt.TabIndex = 7;
            this.txtLastSendAttempt.Text = "__/__/____ __:__:__";
            //
            // txtPendingAttempts
            //
            this.txtPendingAttempts.DbController = null;
            this.txtPendingAttempts.DbFieldName = null;
            this.txtPendingAttempts.Location = new System.Drawing.Point(441, 7);
            this.txtPendingAttempts.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtPendingAttempts.Name = "txtPendingAttempts";
            this.txtPendingAttempts.Size = new System.Drawing.Size(164, 22);
            this.txtPendingAttempts.TabIndex = 6;
            //
            // lblLoyaltySendStatus
            //
            this.lblLoyaltySendStatus.Appearance.Options.UseTextOptions = true;
            this.lblLoyaltySendStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLoyaltySendStatus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLoyaltySendStatus.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLoyaltySendStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLoyaltySendStatus.Location = new System.Drawing.Point(7, 7);
            this.lblLoyaltySendStatus.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblLoyaltySendStatus.Name = "lblLoyaltySendStatus";
            this.lblLoyaltySendStatus.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLoyaltySendStatus.Size = new System.Drawing.Size(152, 26);
            this.lblLoyaltySendStatus.TabIndex = 0;
            this.lblLoyaltySendStatus.Text = "Send Status";
            this.lblLoyaltySendStatus.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // txtSendMessage
            //
            this.txtSendMessage.DbController = null;
            this.txtSendMessage.DbFieldName = null;
            this.txtSendMessage.Enabled = false;
            this.txtSendMessage.Location = new System.Drawing.Point(167, 75);
            this.txtSendMessage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txtSendMessage.Name = "txtSendMessage";
            this.txtSendMessage.Properties.AppearanceDisabled.BackColor = System.Drawing.SystemColors.Control;
            this.txtSendMessage.Properties.AppearanceDisabled.BackColor2 = System.Drawing.SystemColors.ControlLight;
            this.txtSendMessage.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSendMessage.Properties.AppearanceDisabled.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.txtSendMessage.Properties.AppearanceDisabled.Options.UseBackColor = true;
            this.txtSendMessage.Properties.AppearanceDisabled.Options.UseFont = true;
            this.txtSendMessage.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.txtSendMessage.Size = new System.Drawing.Size(719, 22);
            this.txtSendMessage.TabIndex = 5;
            //
            // cmbLoyaltySendStatus
            //
            this.cmbLoyaltySendStatus.ComboFillSql = null;
            this.cmbLoyaltySendStatus.DbController = null;
            this.cmbLoyaltySendStatus.DbFieldName = null;
            this.cmbLoyaltySendStatus.LabelControl = this.lblLoyaltySendStatus;
            this.cmbLoyaltySendStatus.Location = new System.Drawing.Point(167, 7);
            this.cmbLoyaltySendStatus.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cmbLoyaltySendStatus.Name = "cmbLoyaltySendStatus";
            this.cmbLoyaltySendStatus.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbLoyaltySendStatus.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Pending", -1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Failed", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Sent", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Not to Send", 2, -1)});
            this.cmbLoyaltySendStatus.Properties.PopupSizeable = true;
            this.cmbLoyaltySendStatus.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cmbLoyaltySendStatus.Size = new System.Drawing.Size(267, 22);
            this.cmbLoyaltySendStatus.TabIndex = 1;
            this.cmbLoyaltySendStatus.SelectedIndexChanged += new System.EventHandler(this.cmbLoyaltySendStatus_SelectedIndexChanged);
            //
            // lblSendMessage
            //
            this.lblSendMessage.Appearance.Options.UseTextOptions = true;
            this.lblSendMessage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSendMessage.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSendMessage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSendMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSendMessage.Location = new System.Drawing.Point(7, 75);
            this.lblSendMessage.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblSendMessage.Name = "lblSendMessage";
            this.lblSendMessage.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSendMessage.Size = new System.Drawing.Size(152, 26);
            this.lblSendMessage.TabIndex = 4;
            this.lblSendMessage.Text = "Last message";
            this.lblSendMessage.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // lblLoyaltyLastSendDate
            //
            this.lblLoyaltyLastSendDate.Appearance.Options.UseTextOptions = true;
            this.lblLoyaltyLastSendDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblLoyaltyLastSendDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLoyaltyLastSendDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLoyaltyLastSendDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblLoyaltyLastSendDate.Location = new System.Drawing.Point(7, 41);
            this.lblLoyaltyLastSendDate.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblLoyaltyLastSendDate.Name = "lblLoyaltyLastSendDate";
            this.lblLoyaltyLastSendDate.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLoyaltyLastSendDate.Size = new System.Drawing.Size(152, 26);
            this.lblLoyaltyLastSendDate.TabIndex = 2;
            this.lblLoyaltyLastSendDate.Text = "Last send attempt";
            this.lblLoyaltyLastSendDate.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            //
            // AlleriaTransactionForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1179, 734);
            this.ListSize = 263;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MinimumSize = new System.Drawing.Size(1194, 770);
            this.Name = "AlleriaTransactionForm";
            this.Text = "AlleriaTransactionForm";
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabAlleria.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlStatuses)).EndInit();
            this.pnlStatuses.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdStatuses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwStatuses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCombBoxEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transactionTypeComboBoxEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCoupons)).EndInit();
            this.pnlCoupons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdVouchers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwVouchers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCoupons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCoupons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colPromotionComboBoxEditControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLoyaltyCustomer)).EndInit();
            this.pnlLoyaltyCustomer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFirstName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLoyaltyCardNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLoyaltyStatus)).EndInit();
            this.pnlLoyaltyStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtPendingAttempts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSendMessage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLoyaltySendStatus.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabAlleria;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblLoyaltyLastSendDate;
        private QUAVORIX.Admin.Components.DbComboBox cmbLoyaltySendStatus;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblLoyaltySendStatus;
        private QUAVORIX.Admin.Components.DbTextEdit txtSendMessage;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSendMessage;
        private DevExpress.XtraEditors.PanelControl pnlCoupons;
        private DevExpress.XtraGrid.GridControl grdCoupons;
        private DevExpress.XtraEditors.PanelControl pnlLoyaltyCustomer;
        private DevExpress.XtraEditors.LabelControl lblOriginalPoints;
        private QUAVORIX.Admin.Components.DbTextEdit txtEmail;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblEMail;
        private QUAVORIX.Admin.Components.DbTextEdit txtLastName;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblLastName;
        private QUAVORIX.Admin.Components.DbTextEdit txtFirstName;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblFIrstName;
        private QUAVORIX.Admin.Components.DbTextEdit txtLoyaltyCardNum;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblLoyaltyCardNum;
        private DevExpress.XtraEditors.PanelControl pnlLoyaltyStatus;
        private QUAVORIX.Admin.Components.DbTextEdit txtPendingAttempts;
        private DevExpress.XtraEditors.LabelControl txtLastSendAttempt;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox colPromotionComboBoxEditControl;
        private DevExpress.XtraGrid.Views.Grid.GridView vwCoupons;
        private DevExpress.XtraGrid.Columns.GridColumn colCoupon;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colIsValid;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colPromotion;

        #region Context Fields

        private List<QUAVORIX.SharedData.DbData.DbDataRecord> _promotions;

        protected QUAVORIX.SharedData.DbData.DbDataRecord CurrentRecord
        {
            get
            {
                if (this.dbController.SelectedRecords.RecordCount != 1)
                    return null;

                return this.dbController.SelectedRecords.GetRecord(0);
            }
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl pnlStatuses;
        private DevExpress.XtraGrid.GridControl grdStatuses;
        private DevExpress.XtraGrid.Views.Grid.GridView vwStatuses;
        private DevExpress.XtraGrid.Columns.GridColumn colSendStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colLastSend;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionType;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox transactionTypeComboBoxEdit;
        private DevExpress.XtraGrid.Columns.GridColumn colMessage;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox statusCombBoxEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit statusLookUpEdit;
        private DevExpress.XtraEditors.SimpleButton btnUpdateStatus;
        private DevExpress.XtraGrid.GridControl grdVouchers;
        private DevExpress.XtraGrid.Views.Grid.GridView vwVouchers;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
    }
}
