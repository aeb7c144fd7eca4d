namespace QUAVORIX.Admin
{
    partial class WithdrawalTransactionsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        protected DevExpress.XtraTab.XtraTabPage tabMain;
        protected QUAVORIX.Admin.Components.DbGrid grdWithdrawalTransItems;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwWithdrawalTransItems;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbTill;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTill;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbWithdrawalDeposit;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblWithdrawalDeposit;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbDeleteOperator;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDeleteOperator;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbOperator;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblOperator;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbShop;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblShop;
        protected QUAVORIX.Admin.Components.DbTextEdit edComment;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblComment;
        protected QUAVORIX.Admin.Components.DbComboBox cbWithdrawalType;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblWithdrawalType;
        protected QUAVORIX.Admin.Components.DbDateEdit edBookkeepingDate;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblBookkeepingDate;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDeletedOn;
        protected QUAVORIX.Admin.Components.DbDateEdit edDeleteTimestamp;
        protected QUAVORIX.Admin.Components.DbTextEdit edAmount;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblAmount;
        protected QUAVORIX.Admin.Components.DbTextEdit edWithdrawalNum;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblWithdrawalNum;
        protected QUAVORIX.Admin.Components.DbDateEdit edDateTo;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDateTo;
        protected QUAVORIX.Admin.Components.DbDateEdit edDateFrom;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblWithdrawalDate;
        protected DevExpress.XtraTab.XtraTabPage tabStornoDetails;
        protected DevExpress.XtraEditors.GroupControl pnlTransVoid;
        protected QUAVORIX.Admin.Components.QUAVORIXGridControl grdStornoChildren;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwStornoChildren;
        protected System.Windows.Forms.PictureBox pbChildHint;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblChildStornoInfo;
        protected DevExpress.XtraEditors.GroupControl pnlOriginalTransVoid;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParentStornoInfo;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParentTill;
        protected QUAVORIX.Admin.Components.DbSearchComboBox cbParentTillID;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblParentTransDate;
        protected QUAVORIX.Admin.Components.DbDateEdit edParentTransDate;
        protected System.Windows.Forms.PictureBox pbParentHint;
        protected QUAVORIX.Admin.Components.DbGrid grdWithdrawalTransCurr;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwWithdrawalTransCurr;
        protected DevExpress.XtraEditors.GroupControl pnlTime;
        protected DevExpress.XtraEditors.GroupControl pnlWithdrawal;
        protected DevExpress.XtraEditors.GroupControl pnlDetails;
        protected DevExpress.XtraEditors.GroupControl pnlAmount;
        protected DevExpress.XtraEditors.GroupControl pnlPayments;
        protected DevExpress.XtraEditors.GroupControl pnlCurrencyDetails;
        protected DevExpress.XtraEditors.PanelControl pnlBackMain;
        protected DevExpress.XtraEditors.PanelControl pnlBackReversal;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WithdrawalTransactionsForm));
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tabMain = new DevExpress.XtraTab.XtraTabPage();
            this.pnlBackMain = new DevExpress.XtraEditors.PanelControl();
            this.pnlDetails = new DevExpress.XtraEditors.GroupControl();
            this.lblShop = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblTill = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDeleteOperator = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbTill = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.edDeleteTimestamp = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblDeletedOn = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbDeleteOperator = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbOperator = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbShop = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.pnlCurrencyDetails = new DevExpress.XtraEditors.GroupControl();
            this.grdWithdrawalTransCurr = new QUAVORIX.Admin.Components.DbGrid();
            this.vwWithdrawalTransCurr = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edComment = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblComment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlTime = new DevExpress.XtraEditors.GroupControl();
            this.lblWithdrawalDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblBookkeepingDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBookkeepingDate = new QUAVORIX.Admin.Components.DbDateEdit();
            this.pnlPayments = new DevExpress.XtraEditors.GroupControl();
            this.grdWithdrawalTransItems = new QUAVORIX.Admin.Components.DbGrid();
            this.vwWithdrawalTransItems = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pnlAmount = new DevExpress.XtraEditors.GroupControl();
            this.lblAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.pnlWithdrawal = new DevExpress.XtraEditors.GroupControl();
            this.lblWithdrawalNum = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edWithdrawalNum = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblWithdrawalType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbWithdrawalType = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblWithdrawalDeposit = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbWithdrawalDeposit = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.tabStornoDetails = new DevExpress.XtraTab.XtraTabPage();
            this.pnlBackReversal = new DevExpress.XtraEditors.PanelControl();
            this.lblParentStornoInfo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlTransVoid = new DevExpress.XtraEditors.GroupControl();
            this.grdStornoChildren = new QUAVORIX.Admin.Components.QUAVORIXGridControl();
            this.vwStornoChildren = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.pbChildHint = new System.Windows.Forms.PictureBox();
            this.lblChildStornoInfo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pbParentHint = new System.Windows.Forms.PictureBox();
            this.pnlOriginalTransVoid = new DevExpress.XtraEditors.GroupControl();
            this.lblParentTill = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbParentTillID = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblParentTransDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edParentTransDate = new QUAVORIX.Admin.Components.DbDateEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackMain)).BeginInit();
            this.pnlBackMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDetails)).BeginInit();
            this.pnlDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbTill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDeleteTimestamp.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDeleteTimestamp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDeleteOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCurrencyDetails)).BeginInit();
            this.pnlCurrencyDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdWithdrawalTransCurr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwWithdrawalTransCurr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTime)).BeginInit();
            this.pnlTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBookkeepingDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBookkeepingDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPayments)).BeginInit();
            this.pnlPayments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdWithdrawalTransItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwWithdrawalTransItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAmount)).BeginInit();
            this.pnlAmount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlWithdrawal)).BeginInit();
            this.pnlWithdrawal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edWithdrawalNum.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWithdrawalType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWithdrawalDeposit.Properties)).BeginInit();
            this.tabStornoDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackReversal)).BeginInit();
            this.pnlBackReversal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTransVoid)).BeginInit();
            this.pnlTransVoid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdStornoChildren)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwStornoChildren)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbChildHint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbParentHint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlOriginalTransVoid)).BeginInit();
            this.pnlOriginalTransVoid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbParentTillID.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edParentTransDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edParentTransDate.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.xtraTabControl1);
            this.pnlControls.Location = new System.Drawing.Point(0, 135);
            this.pnlControls.Size = new System.Drawing.Size(974, 466);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "WITHDRAWAL_TRANSACTIONS";
            this.dbController.MaxSearchRecords = 100000;
            this.dbController.MultipleSelection = false;
            this.dbController.SearchColumnNames = new string[] {
        "Shop",
        "Till",
        "Num",
        "Total",
        "Date/Time",
        "Operator",
        "Del"};
            this.dbController.SearchStatement = new string[] {
        "SELECT t.id,",
        "CAST(shops.code as VARCHAR(30)) || \' \' || shops.description shopInfo, ",
        "CAST(tl.code AS VARCHAR(20)) || \' \' || tl.description tillInfo, ",
        "t.withdrawal_num,",
        "t.amount withdrawalAmount, ",
        "t.withdrawal_date ts_trans_date,",
        "CAST(op.code AS VARCHAR(10)) || \' \' || op.description operatorInfo, ",
        "CAST((CASE WHEN (EXISTS (SELECT NULL FROM withdrawal_trans_links WHERE withdrawaltrans_id = t.id)) THEN \'1\' ELSE \'0\' END) AS VARCHAR(1)) stornochild,",
        resources.GetString("dbController.SearchStatement"),
        "CAST((CASE WHEN t.delete_operator_id IS NULL THEN \'0 \' ELSE \'1\' END) AS VARCHAR(1)) deleted",
        "FROM shops, withdrawal_transactions t",
        "LEFT JOIN tills tl ON tl.id = t.till_id ",
        "LEFT JOIN operators op ON op.id = t.operator_id ",
        "WHERE shops.id = t.shop_id",
        "!!ShopsFilter",
        "ORDER BY t.withdrawal_date DESC"};
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            this.dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.dbController_CustomizeSearch);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(2, 2);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tabMain;
            this.xtraTabControl1.Size = new System.Drawing.Size(970, 462);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMain,
            this.tabStornoDetails});
            // 
            // tabMain
            // 
            this.tabMain.AutoScroll = true;
            this.tabMain.AutoScrollMargin = new System.Drawing.Size(15, 15);
            this.tabMain.Controls.Add(this.pnlBackMain);
            this.tabMain.Name = "tabMain";
            this.tabMain.Size = new System.Drawing.Size(964, 434);
            this.tabMain.Text = "Main Data";
            // 
            // pnlBackMain
            // 
            this.pnlBackMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlBackMain.Controls.Add(this.pnlDetails);
            this.pnlBackMain.Controls.Add(this.pnlCurrencyDetails);
            this.pnlBackMain.Controls.Add(this.edComment);
            this.pnlBackMain.Controls.Add(this.pnlTime);
            this.pnlBackMain.Controls.Add(this.lblComment);
            this.pnlBackMain.Controls.Add(this.pnlPayments);
            this.pnlBackMain.Controls.Add(this.pnlAmount);
            this.pnlBackMain.Controls.Add(this.pnlWithdrawal);
            this.pnlBackMain.Location = new System.Drawing.Point(3, 3);
            this.pnlBackMain.MinimumSize = new System.Drawing.Size(900, 400);
            this.pnlBackMain.Name = "pnlBackMain";
            this.pnlBackMain.Size = new System.Drawing.Size(924, 411);
            this.pnlBackMain.TabIndex = 0;
            // 
            // pnlDetails
            // 
            this.pnlDetails.Controls.Add(this.lblShop);
            this.pnlDetails.Controls.Add(this.lblOperator);
            this.pnlDetails.Controls.Add(this.lblTill);
            this.pnlDetails.Controls.Add(this.lblDeleteOperator);
            this.pnlDetails.Controls.Add(this.cbTill);
            this.pnlDetails.Controls.Add(this.edDeleteTimestamp);
            this.pnlDetails.Controls.Add(this.lblDeletedOn);
            this.pnlDetails.Controls.Add(this.cbDeleteOperator);
            this.pnlDetails.Controls.Add(this.cbOperator);
            this.pnlDetails.Controls.Add(this.cbShop);
            this.pnlDetails.Location = new System.Drawing.Point(431, 10);
            this.pnlDetails.Name = "pnlDetails";
            this.pnlDetails.Size = new System.Drawing.Size(469, 181);
            this.pnlDetails.TabIndex = 2;
            this.pnlDetails.Text = "Details";
            // 
            // lblShop
            // 
            this.lblShop.Appearance.Options.UseTextOptions = true;
            this.lblShop.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblShop.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblShop.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblShop.Location = new System.Drawing.Point(11, 27);
            this.lblShop.Name = "lblShop";
            this.lblShop.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblShop.Size = new System.Drawing.Size(107, 26);
            this.lblShop.TabIndex = 0;
            this.lblShop.Text = "Shop";
            this.lblShop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblOperator
            // 
            this.lblOperator.Appearance.Options.UseTextOptions = true;
            this.lblOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOperator.Location = new System.Drawing.Point(11, 87);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOperator.Size = new System.Drawing.Size(107, 26);
            this.lblOperator.TabIndex = 4;
            this.lblOperator.Text = "Operator";
            this.lblOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTill
            // 
            this.lblTill.Appearance.Options.UseTextOptions = true;
            this.lblTill.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTill.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTill.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTill.Location = new System.Drawing.Point(11, 57);
            this.lblTill.Name = "lblTill";
            this.lblTill.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTill.Size = new System.Drawing.Size(107, 26);
            this.lblTill.TabIndex = 2;
            this.lblTill.Text = "Till";
            this.lblTill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDeleteOperator
            // 
            this.lblDeleteOperator.Appearance.Options.UseTextOptions = true;
            this.lblDeleteOperator.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDeleteOperator.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDeleteOperator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDeleteOperator.Location = new System.Drawing.Point(11, 117);
            this.lblDeleteOperator.Name = "lblDeleteOperator";
            this.lblDeleteOperator.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDeleteOperator.Size = new System.Drawing.Size(107, 26);
            this.lblDeleteOperator.TabIndex = 6;
            this.lblDeleteOperator.Text = "Deleted by";
            this.lblDeleteOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTill
            // 
            this.cbTill.AlphanumericSort = true;
            this.cbTill.ComboFillSql = new string[] {
        "SELECT tills.id,",
        "CAST(tills.code as VARCHAR(30)), tills.description",
        "FROM shops, tills ",
        "WHERE shops.id = tills.shop_id",
        "!!ShopsFilter"};
            this.cbTill.DbController = this.dbController;
            this.cbTill.DbFieldName = "TILL_ID";
            this.cbTill.EditWidth = 80;
            this.cbTill.LabelControl = this.lblTill;
            this.cbTill.Location = new System.Drawing.Point(124, 60);
            this.cbTill.Name = "cbTill";
            this.cbTill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbTill.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbTill.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbTill.Size = new System.Drawing.Size(375, 20);
            this.cbTill.TabIndex = 3;
            this.cbTill.ToOpenFormName = null;
            // 
            // edDeleteTimestamp
            // 
            this.edDeleteTimestamp.DbController = this.dbController;
            this.edDeleteTimestamp.DbFieldName = "DELETE_TIMESTAMP";
            this.edDeleteTimestamp.DbValue = resources.GetObject("edDeleteTimestamp.DbValue");
            this.edDeleteTimestamp.EditValue = null;
            this.edDeleteTimestamp.Location = new System.Drawing.Point(124, 150);
            this.edDeleteTimestamp.Name = "edDeleteTimestamp";
            this.edDeleteTimestamp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDeleteTimestamp.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDeleteTimestamp.Properties.DisplayFormat.FormatString = "G";
            this.edDeleteTimestamp.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edDeleteTimestamp.Properties.EditFormat.FormatString = "G";
            this.edDeleteTimestamp.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edDeleteTimestamp.Properties.Mask.BeepOnError = true;
            this.edDeleteTimestamp.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDeleteTimestamp.Properties.NullDate = "";
            this.edDeleteTimestamp.Size = new System.Drawing.Size(375, 20);
            this.edDeleteTimestamp.TabIndex = 9;
            // 
            // lblDeletedOn
            // 
            this.lblDeletedOn.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDeletedOn.Location = new System.Drawing.Point(11, 147);
            this.lblDeletedOn.Name = "lblDeletedOn";
            this.lblDeletedOn.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDeletedOn.Size = new System.Drawing.Size(107, 26);
            this.lblDeletedOn.TabIndex = 8;
            this.lblDeletedOn.Text = "Deleted on";
            this.lblDeletedOn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDeleteOperator
            // 
            this.cbDeleteOperator.AlphanumericSort = true;
            this.cbDeleteOperator.ComboFillSql = new string[] {
        "SELECT id, code, description ",
        "FROM operators",
        "!!PermissionProfilesLevelJoin",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.cbDeleteOperator.DbController = this.dbController;
            this.cbDeleteOperator.DbFieldName = "DELETE_OPERATOR_ID";
            this.cbDeleteOperator.EditWidth = 80;
            this.cbDeleteOperator.LabelControl = this.lblDeleteOperator;
            this.cbDeleteOperator.Location = new System.Drawing.Point(124, 120);
            this.cbDeleteOperator.Name = "cbDeleteOperator";
            this.cbDeleteOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDeleteOperator.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbDeleteOperator.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbDeleteOperator.Size = new System.Drawing.Size(375, 20);
            this.cbDeleteOperator.TabIndex = 7;
            this.cbDeleteOperator.ToOpenFormName = null;
            // 
            // cbOperator
            // 
            this.cbOperator.AlphanumericSort = true;
            this.cbOperator.ComboFillSql = new string[] {
        "SELECT id, code, description ",
        "FROM operators",
        "!!PermissionProfilesLevelJoin",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
            this.cbOperator.DbController = this.dbController;
            this.cbOperator.DbFieldName = "OPERATOR_ID";
            this.cbOperator.EditWidth = 80;
            this.cbOperator.LabelControl = this.lblOperator;
            this.cbOperator.Location = new System.Drawing.Point(124, 90);
            this.cbOperator.Name = "cbOperator";
            this.cbOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbOperator.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbOperator.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbOperator.Size = new System.Drawing.Size(375, 20);
            this.cbOperator.TabIndex = 5;
            this.cbOperator.ToOpenFormName = null;
            // 
            // cbShop
            // 
            this.cbShop.AlphanumericSort = true;
            this.cbShop.ComboFillSql = new string[] {
        "SELECT id, code, description ",
        "FROM shops",
        "!!ShopsFilter"};
            this.cbShop.DbController = this.dbController;
            this.cbShop.DbFieldName = "SHOP_ID";
            this.cbShop.EditWidth = 80;
            this.cbShop.LabelControl = this.lblShop;
            this.cbShop.Location = new System.Drawing.Point(124, 30);
            this.cbShop.Name = "cbShop";
            this.cbShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbShop.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbShop.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbShop.Size = new System.Drawing.Size(375, 20);
            this.cbShop.TabIndex = 1;
            this.cbShop.ToOpenFormName = null;
            // 
            // pnlCurrencyDetails
            // 
            this.pnlCurrencyDetails.Controls.Add(this.grdWithdrawalTransCurr);
            this.pnlCurrencyDetails.Location = new System.Drawing.Point(615, 297);
            this.pnlCurrencyDetails.Name = "pnlCurrencyDetails";
            this.pnlCurrencyDetails.Size = new System.Drawing.Size(285, 111);
            this.pnlCurrencyDetails.TabIndex = 5;
            this.pnlCurrencyDetails.Text = "Currency details";
            // 
            // grdWithdrawalTransCurr
            // 
            this.grdWithdrawalTransCurr.CanMerge = false;
            this.grdWithdrawalTransCurr.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdWithdrawalTransCurr.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("QUANTITY", "Quantity", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VALUE", "Value", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdWithdrawalTransCurr.DbController = this.dbController;
            this.grdWithdrawalTransCurr.DbTableName = "WITHDRAWAL_TRANS_CURR";
            this.grdWithdrawalTransCurr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdWithdrawalTransCurr.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdWithdrawalTransCurr.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdWithdrawalTransCurr.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdWithdrawalTransCurr.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdWithdrawalTransCurr.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdWithdrawalTransCurr.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdWithdrawalTransCurr.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdWithdrawalTransCurr.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdWithdrawalTransCurr.ForeignKeyField = "WITHDRAWAL_TRANS_ID";
            this.grdWithdrawalTransCurr.Location = new System.Drawing.Point(2, 20);
            this.grdWithdrawalTransCurr.MainView = this.vwWithdrawalTransCurr;
            this.grdWithdrawalTransCurr.Name = "grdWithdrawalTransCurr";
            this.grdWithdrawalTransCurr.Size = new System.Drawing.Size(281, 89);
            this.grdWithdrawalTransCurr.TabIndex = 0;
            this.grdWithdrawalTransCurr.UseEmbeddedNavigator = true;
            this.grdWithdrawalTransCurr.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwWithdrawalTransCurr});
            // 
            // vwWithdrawalTransCurr
            // 
            this.vwWithdrawalTransCurr.GridControl = this.grdWithdrawalTransCurr;
            this.vwWithdrawalTransCurr.Name = "vwWithdrawalTransCurr";
            this.vwWithdrawalTransCurr.OptionsBehavior.Editable = false;
            this.vwWithdrawalTransCurr.OptionsCustomization.AllowFilter = false;
            this.vwWithdrawalTransCurr.OptionsCustomization.AllowGroup = false;
            this.vwWithdrawalTransCurr.OptionsCustomization.AllowSort = false;
            this.vwWithdrawalTransCurr.OptionsView.EnableAppearanceEvenRow = true;
            this.vwWithdrawalTransCurr.OptionsView.EnableAppearanceOddRow = true;
            this.vwWithdrawalTransCurr.OptionsView.ShowGroupPanel = false;
            // 
            // edComment
            // 
            this.edComment.DbController = this.dbController;
            this.edComment.DbFieldName = "COMMENT_TEXT";
            this.edComment.EditValue = "";
            this.edComment.LabelControl = this.lblComment;
            this.edComment.Location = new System.Drawing.Point(555, 200);
            this.edComment.Name = "edComment";
            this.edComment.Size = new System.Drawing.Size(345, 20);
            this.edComment.TabIndex = 7;
            // 
            // lblComment
            // 
            this.lblComment.Appearance.Options.UseTextOptions = true;
            this.lblComment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblComment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblComment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblComment.Location = new System.Drawing.Point(442, 197);
            this.lblComment.Name = "lblComment";
            this.lblComment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblComment.Size = new System.Drawing.Size(94, 26);
            this.lblComment.TabIndex = 6;
            this.lblComment.Text = "Comment";
            this.lblComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlTime
            // 
            this.pnlTime.Controls.Add(this.lblWithdrawalDate);
            this.pnlTime.Controls.Add(this.edDateFrom);
            this.pnlTime.Controls.Add(this.lblDateTo);
            this.pnlTime.Controls.Add(this.edDateTo);
            this.pnlTime.Controls.Add(this.lblBookkeepingDate);
            this.pnlTime.Controls.Add(this.edBookkeepingDate);
            this.pnlTime.Location = new System.Drawing.Point(9, 10);
            this.pnlTime.Name = "pnlTime";
            this.pnlTime.Size = new System.Drawing.Size(410, 126);
            this.pnlTime.TabIndex = 0;
            this.pnlTime.Text = "Time";
            // 
            // lblWithdrawalDate
            // 
            this.lblWithdrawalDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWithdrawalDate.Location = new System.Drawing.Point(11, 55);
            this.lblWithdrawalDate.Name = "lblWithdrawalDate";
            this.lblWithdrawalDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWithdrawalDate.Size = new System.Drawing.Size(116, 26);
            this.lblWithdrawalDate.TabIndex = 2;
            this.lblWithdrawalDate.Text = "Trans. Date";
            this.lblWithdrawalDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDateFrom
            // 
            this.edDateFrom.DbController = this.dbController;
            this.edDateFrom.DbFieldName = "WITHDRAWAL_DATE";
            this.edDateFrom.DbValue = resources.GetObject("edDateFrom.DbValue");
            this.edDateFrom.EditValue = null;
            this.edDateFrom.LabelControl = this.lblWithdrawalDate;
            this.edDateFrom.Location = new System.Drawing.Point(132, 60);
            this.edDateFrom.Name = "edDateFrom";
            this.edDateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateFrom.Properties.DisplayFormat.FormatString = "G";
            this.edDateFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edDateFrom.Properties.EditFormat.FormatString = "G";
            this.edDateFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edDateFrom.Properties.Mask.BeepOnError = true;
            this.edDateFrom.Properties.Mask.EditMask = "G";
            this.edDateFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateFrom.Properties.NullDate = "";
            this.edDateFrom.Size = new System.Drawing.Size(204, 20);
            this.edDateFrom.TabIndex = 3;
            // 
            // lblDateTo
            // 
            this.lblDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDateTo.Location = new System.Drawing.Point(11, 86);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDateTo.Size = new System.Drawing.Size(116, 26);
            this.lblDateTo.TabIndex = 4;
            this.lblDateTo.Text = "Search to date";
            this.lblDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDateTo
            // 
            this.edDateTo.DbController = null;
            this.edDateTo.DbFieldName = "";
            this.edDateTo.DbValue = resources.GetObject("edDateTo.DbValue");
            this.edDateTo.EditValue = null;
            this.edDateTo.LabelControl = this.lblDateTo;
            this.edDateTo.Location = new System.Drawing.Point(132, 90);
            this.edDateTo.Name = "edDateTo";
            this.edDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edDateTo.Properties.DisplayFormat.FormatString = "G";
            this.edDateTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edDateTo.Properties.EditFormat.FormatString = "G";
            this.edDateTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edDateTo.Properties.Mask.BeepOnError = true;
            this.edDateTo.Properties.Mask.EditMask = "G";
            this.edDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edDateTo.Properties.NullDate = "";
            this.edDateTo.Size = new System.Drawing.Size(204, 20);
            this.edDateTo.TabIndex = 5;
            // 
            // lblBookkeepingDate
            // 
            this.lblBookkeepingDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblBookkeepingDate.Location = new System.Drawing.Point(11, 27);
            this.lblBookkeepingDate.Name = "lblBookkeepingDate";
            this.lblBookkeepingDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblBookkeepingDate.Size = new System.Drawing.Size(116, 26);
            this.lblBookkeepingDate.TabIndex = 0;
            this.lblBookkeepingDate.Text = "Bookkeeping date";
            this.lblBookkeepingDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edBookkeepingDate
            // 
            this.edBookkeepingDate.DbController = this.dbController;
            this.edBookkeepingDate.DbFieldName = "BOOKKEEPING_DATE";
            this.edBookkeepingDate.DbValue = resources.GetObject("edBookkeepingDate.DbValue");
            this.edBookkeepingDate.EditValue = null;
            this.edBookkeepingDate.LabelControl = this.lblBookkeepingDate;
            this.edBookkeepingDate.Location = new System.Drawing.Point(133, 30);
            this.edBookkeepingDate.Name = "edBookkeepingDate";
            this.edBookkeepingDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edBookkeepingDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edBookkeepingDate.Properties.Mask.BeepOnError = true;
            this.edBookkeepingDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edBookkeepingDate.Properties.NullDate = "";
            this.edBookkeepingDate.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edBookkeepingDate.Size = new System.Drawing.Size(151, 20);
            this.edBookkeepingDate.TabIndex = 1;
            // 
            // pnlPayments
            // 
            this.pnlPayments.Controls.Add(this.grdWithdrawalTransItems);
            this.pnlPayments.Location = new System.Drawing.Point(9, 297);
            this.pnlPayments.Name = "pnlPayments";
            this.pnlPayments.Size = new System.Drawing.Size(600, 111);
            this.pnlPayments.TabIndex = 4;
            this.pnlPayments.Text = "Payments";
            // 
            // grdWithdrawalTransItems
            // 
            this.grdWithdrawalTransItems.CanMerge = false;
            this.grdWithdrawalTransItems.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdWithdrawalTransItems.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PAYMENT_TYPE", "Payment type", null, QUAVORIX.Admin.Components.DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(1, "Notes/Coins"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "Credit cards"),
                        new QUAVORIX.Admin.Components.ComboItem(4, "Vouchers"),
                        new QUAVORIX.Admin.Components.ComboItem(5, "Cheques"),
                        new QUAVORIX.Admin.Components.ComboItem(6, "Debitors"),
                        new QUAVORIX.Admin.Components.ComboItem(8, "Currencies")}, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PAYMENT_ID", "Payment", new string[] {
                        "SELECT ",
                        "pay.id,",
                        "pay.code, ",
                        "COALESCE(lol.description, lsl.description, pay.description) ",
                        "FROM payments pay",
                        "LEFT JOIN lan_payments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                        "LEFT JOIN lan_payments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                        "WHERE 1=1",
                        "ORDER BY pay.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CURRENCY_ID", "Currency", new string[] {
                        "SELECT cu.id, cu.code, cu.description",
                        "FROM currencies cu",
                        "ORDER BY cu.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VOUCHER_ID", "Voucher", new string[] {
                        "SELECT ",
                        "v.id,",
                        "v.code,",
                        "COALESCE(lolv.description, lslv.description, v.description)",
                        "FROM vouchers v ",
                        "LEFT JOIN lan_vouchers lolv ON (lolv.field_name = \'DESCRIPTION\' AND lolv.language_id = !!CurrentLanguageID AND lolv.parent_id = v.id)",
                        "LEFT JOIN lan_vouchers lslv ON (lslv.field_name = \'DESCRIPTION\' AND lslv.language_id = !!MainLanguageID AND lslv.parent_id = v.id)",
                        "WHERE 1=1 ",
                        "ORDER BY v.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CREDIT_CARD_ID", "Credit card", new string[] {
                        "SELECT cc.id, cc.code, cc.description ",
                        "FROM credit_cards cc",
                        "ORDER BY cc.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("QUANTITY", "Quantity", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("VALUE", "Value", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("HASH_CODE", "hash_code", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Hidden, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdWithdrawalTransItems.DbController = this.dbController;
            this.grdWithdrawalTransItems.DbTableName = "WITHDRAWAL_TRANS_ITEMS";
            this.grdWithdrawalTransItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdWithdrawalTransItems.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdWithdrawalTransItems.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdWithdrawalTransItems.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdWithdrawalTransItems.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdWithdrawalTransItems.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdWithdrawalTransItems.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdWithdrawalTransItems.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdWithdrawalTransItems.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdWithdrawalTransItems.ForeignKeyField = "WITHDRAWAL_TRANS_ID";
            this.grdWithdrawalTransItems.Location = new System.Drawing.Point(2, 20);
            this.grdWithdrawalTransItems.MainView = this.vwWithdrawalTransItems;
            this.grdWithdrawalTransItems.Name = "grdWithdrawalTransItems";
            this.grdWithdrawalTransItems.Size = new System.Drawing.Size(596, 89);
            this.grdWithdrawalTransItems.TabIndex = 0;
            this.grdWithdrawalTransItems.UseEmbeddedNavigator = true;
            this.grdWithdrawalTransItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwWithdrawalTransItems});
            // 
            // vwWithdrawalTransItems
            // 
            this.vwWithdrawalTransItems.GridControl = this.grdWithdrawalTransItems;
            this.vwWithdrawalTransItems.Name = "vwWithdrawalTransItems";
            this.vwWithdrawalTransItems.OptionsBehavior.Editable = false;
            this.vwWithdrawalTransItems.OptionsCustomization.AllowFilter = false;
            this.vwWithdrawalTransItems.OptionsCustomization.AllowGroup = false;
            this.vwWithdrawalTransItems.OptionsCustomization.AllowSort = false;
            this.vwWithdrawalTransItems.OptionsView.EnableAppearanceEvenRow = true;
            this.vwWithdrawalTransItems.OptionsView.EnableAppearanceOddRow = true;
            this.vwWithdrawalTransItems.OptionsView.ShowGroupPanel = false;
            this.vwWithdrawalTransItems.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.vwWithdrawalTransItems_RowCellClick);
            // 
            // pnlAmount
            // 
            this.pnlAmount.Controls.Add(this.lblAmount);
            this.pnlAmount.Controls.Add(this.edAmount);
            this.pnlAmount.Location = new System.Drawing.Point(9, 144);
            this.pnlAmount.Name = "pnlAmount";
            this.pnlAmount.Size = new System.Drawing.Size(410, 76);
            this.pnlAmount.TabIndex = 1;
            this.pnlAmount.Text = "Amount";
            // 
            // lblAmount
            // 
            this.lblAmount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAmount.Location = new System.Drawing.Point(11, 33);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAmount.Size = new System.Drawing.Size(116, 26);
            this.lblAmount.TabIndex = 0;
            this.lblAmount.Text = "Total amount";
            this.lblAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edAmount
            // 
            this.edAmount.DbController = this.dbController;
            this.edAmount.DbFieldName = "AMOUNT";
            this.edAmount.EditValue = "";
            this.edAmount.LabelControl = this.lblAmount;
            this.edAmount.Location = new System.Drawing.Point(132, 36);
            this.edAmount.Name = "edAmount";
            this.edAmount.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edAmount.Size = new System.Drawing.Size(151, 20);
            this.edAmount.TabIndex = 1;
            // 
            // pnlWithdrawal
            // 
            this.pnlWithdrawal.Controls.Add(this.lblWithdrawalNum);
            this.pnlWithdrawal.Controls.Add(this.edWithdrawalNum);
            this.pnlWithdrawal.Controls.Add(this.lblWithdrawalType);
            this.pnlWithdrawal.Controls.Add(this.cbWithdrawalType);
            this.pnlWithdrawal.Controls.Add(this.lblWithdrawalDeposit);
            this.pnlWithdrawal.Controls.Add(this.cbWithdrawalDeposit);
            this.pnlWithdrawal.Location = new System.Drawing.Point(9, 229);
            this.pnlWithdrawal.Name = "pnlWithdrawal";
            this.pnlWithdrawal.Size = new System.Drawing.Size(891, 62);
            this.pnlWithdrawal.TabIndex = 3;
            this.pnlWithdrawal.Text = "Withdrawal";
            // 
            // lblWithdrawalNum
            // 
            this.lblWithdrawalNum.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWithdrawalNum.Location = new System.Drawing.Point(11, 27);
            this.lblWithdrawalNum.Name = "lblWithdrawalNum";
            this.lblWithdrawalNum.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWithdrawalNum.Size = new System.Drawing.Size(65, 26);
            this.lblWithdrawalNum.TabIndex = 0;
            this.lblWithdrawalNum.Text = "Op. num";
            this.lblWithdrawalNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edWithdrawalNum
            // 
            this.edWithdrawalNum.DbController = this.dbController;
            this.edWithdrawalNum.DbFieldName = "WITHDRAWAL_NUM";
            this.edWithdrawalNum.EditValue = "";
            this.edWithdrawalNum.LabelControl = this.lblWithdrawalNum;
            this.edWithdrawalNum.Location = new System.Drawing.Point(82, 30);
            this.edWithdrawalNum.Name = "edWithdrawalNum";
            this.edWithdrawalNum.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.edWithdrawalNum.Size = new System.Drawing.Size(92, 20);
            this.edWithdrawalNum.TabIndex = 1;
            // 
            // lblWithdrawalType
            // 
            this.lblWithdrawalType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWithdrawalType.Location = new System.Drawing.Point(174, 27);
            this.lblWithdrawalType.Name = "lblWithdrawalType";
            this.lblWithdrawalType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWithdrawalType.Size = new System.Drawing.Size(96, 26);
            this.lblWithdrawalType.TabIndex = 2;
            this.lblWithdrawalType.Text = "Operation type";
            this.lblWithdrawalType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbWithdrawalType
            // 
            this.cbWithdrawalType.ComboFillSql = null;
            this.cbWithdrawalType.DbController = this.dbController;
            this.cbWithdrawalType.DbFieldName = "WITHDRAWAL_TYPE";
            this.cbWithdrawalType.EditValue = "";
            this.cbWithdrawalType.LabelControl = this.lblWithdrawalType;
            this.cbWithdrawalType.Location = new System.Drawing.Point(275, 30);
            this.cbWithdrawalType.Name = "cbWithdrawalType";
            this.cbWithdrawalType.NullDescription = "All";
            this.cbWithdrawalType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbWithdrawalType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Withdrawal", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Deposit", 2, -1)});
            this.cbWithdrawalType.Properties.PopupSizeable = true;
            this.cbWithdrawalType.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbWithdrawalType.Size = new System.Drawing.Size(135, 20);
            this.cbWithdrawalType.TabIndex = 3;
            // 
            // lblWithdrawalDeposit
            // 
            this.lblWithdrawalDeposit.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWithdrawalDeposit.Location = new System.Drawing.Point(433, 26);
            this.lblWithdrawalDeposit.Name = "lblWithdrawalDeposit";
            this.lblWithdrawalDeposit.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWithdrawalDeposit.Size = new System.Drawing.Size(107, 26);
            this.lblWithdrawalDeposit.TabIndex = 4;
            this.lblWithdrawalDeposit.Text = "Withdrawal / deposit";
            this.lblWithdrawalDeposit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbWithdrawalDeposit
            // 
            this.cbWithdrawalDeposit.ComboFillSql = new string[] {
        "SELECT ",
        "w.id,",
        "w.code,",
        "COALESCE(lol.description, lsl.description, w.description) ",
        "FROM withdrawals w ",
        "LEFT JOIN lan_withdrawals lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = w.id)",
        "LEFT JOIN lan_withdrawals lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = w.id)",
        "WHERE 1=1",
        "ORDER BY w.code"};
            this.cbWithdrawalDeposit.DbController = this.dbController;
            this.cbWithdrawalDeposit.DbFieldName = "WITHDRAWAL_ID";
            this.cbWithdrawalDeposit.EditWidth = 50;
            this.cbWithdrawalDeposit.LabelControl = this.lblWithdrawalDeposit;
            this.cbWithdrawalDeposit.Location = new System.Drawing.Point(546, 30);
            this.cbWithdrawalDeposit.Name = "cbWithdrawalDeposit";
            this.cbWithdrawalDeposit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbWithdrawalDeposit.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbWithdrawalDeposit.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbWithdrawalDeposit.Size = new System.Drawing.Size(375, 20);
            this.cbWithdrawalDeposit.TabIndex = 5;
            this.cbWithdrawalDeposit.ToOpenFormName = null;
            // 
            // tabStornoDetails
            // 
            this.tabStornoDetails.AutoScroll = true;
            this.tabStornoDetails.AutoScrollMargin = new System.Drawing.Size(15, 15);
            this.tabStornoDetails.Controls.Add(this.pnlBackReversal);
            this.tabStornoDetails.Name = "tabStornoDetails";
            this.tabStornoDetails.Size = new System.Drawing.Size(767, 569);
            this.tabStornoDetails.Text = "Reversal details";
            // 
            // pnlBackReversal
            // 
            this.pnlBackReversal.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlBackReversal.Controls.Add(this.lblParentStornoInfo);
            this.pnlBackReversal.Controls.Add(this.pnlTransVoid);
            this.pnlBackReversal.Controls.Add(this.pbParentHint);
            this.pnlBackReversal.Controls.Add(this.pnlOriginalTransVoid);
            this.pnlBackReversal.Location = new System.Drawing.Point(7, 3);
            this.pnlBackReversal.MinimumSize = new System.Drawing.Size(900, 400);
            this.pnlBackReversal.Name = "pnlBackReversal";
            this.pnlBackReversal.Size = new System.Drawing.Size(941, 414);
            this.pnlBackReversal.TabIndex = 45;
            // 
            // lblParentStornoInfo
            // 
            this.lblParentStornoInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParentStornoInfo.Location = new System.Drawing.Point(395, 18);
            this.lblParentStornoInfo.Name = "lblParentStornoInfo";
            this.lblParentStornoInfo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParentStornoInfo.Size = new System.Drawing.Size(404, 79);
            this.lblParentStornoInfo.TabIndex = 44;
            this.lblParentStornoInfo.Text = "The current transaction is a reversal transaction. Information above determines which was the original transaction that was reversed.";
            this.lblParentStornoInfo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // pnlTransVoid
            // 
            this.pnlTransVoid.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pnlTransVoid.Controls.Add(this.grdStornoChildren);
            this.pnlTransVoid.Controls.Add(this.pbChildHint);
            this.pnlTransVoid.Controls.Add(this.lblChildStornoInfo);
            this.pnlTransVoid.Location = new System.Drawing.Point(9, 125);
            this.pnlTransVoid.Name = "pnlTransVoid";
            this.pnlTransVoid.Size = new System.Drawing.Size(929, 298);
            this.pnlTransVoid.TabIndex = 7;
            this.pnlTransVoid.Text = "Reversal transaction/s";
            // 
            // grdStornoChildren
            // 
            this.grdStornoChildren.Location = new System.Drawing.Point(4, 24);
            this.grdStornoChildren.MainView = this.vwStornoChildren;
            this.grdStornoChildren.Name = "grdStornoChildren";
            this.grdStornoChildren.Size = new System.Drawing.Size(920, 222);
            this.grdStornoChildren.TabIndex = 49;
            this.grdStornoChildren.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwStornoChildren});
            // 
            // vwStornoChildren
            // 
            this.vwStornoChildren.GridControl = this.grdStornoChildren;
            this.vwStornoChildren.Name = "vwStornoChildren";
            this.vwStornoChildren.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.vwStornoChildren.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.vwStornoChildren.OptionsBehavior.Editable = false;
            this.vwStornoChildren.OptionsBehavior.ReadOnly = true;
            this.vwStornoChildren.OptionsLayout.Columns.AddNewColumns = false;
            this.vwStornoChildren.OptionsLayout.Columns.RemoveOldColumns = false;
            this.vwStornoChildren.OptionsMenu.EnableColumnMenu = false;
            this.vwStornoChildren.OptionsMenu.EnableFooterMenu = false;
            this.vwStornoChildren.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwStornoChildren.OptionsView.ShowGroupPanel = false;
            // 
            // pbChildHint
            // 
            this.pbChildHint.BackColor = System.Drawing.Color.Transparent;
            this.pbChildHint.Image = ((System.Drawing.Image)(resources.GetObject("pbChildHint.Image")));
            this.pbChildHint.Location = new System.Drawing.Point(5, 251);
            this.pbChildHint.Name = "pbChildHint";
            this.pbChildHint.Size = new System.Drawing.Size(24, 26);
            this.pbChildHint.TabIndex = 45;
            this.pbChildHint.TabStop = false;
            // 
            // lblChildStornoInfo
            // 
            this.lblChildStornoInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblChildStornoInfo.Location = new System.Drawing.Point(45, 252);
            this.lblChildStornoInfo.Name = "lblChildStornoInfo";
            this.lblChildStornoInfo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblChildStornoInfo.Size = new System.Drawing.Size(497, 41);
            this.lblChildStornoInfo.TabIndex = 44;
            this.lblChildStornoInfo.Text = "The current transaction was reversed. Information above determines which was the reversal transaction generated by the operation.";
            this.lblChildStornoInfo.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // pbParentHint
            // 
            this.pbParentHint.BackColor = System.Drawing.Color.Transparent;
            this.pbParentHint.Image = ((System.Drawing.Image)(resources.GetObject("pbParentHint.Image")));
            this.pbParentHint.Location = new System.Drawing.Point(365, 45);
            this.pbParentHint.Name = "pbParentHint";
            this.pbParentHint.Size = new System.Drawing.Size(24, 26);
            this.pbParentHint.TabIndex = 2;
            this.pbParentHint.TabStop = false;
            // 
            // pnlOriginalTransVoid
            // 
            this.pnlOriginalTransVoid.Controls.Add(this.lblParentTill);
            this.pnlOriginalTransVoid.Controls.Add(this.cbParentTillID);
            this.pnlOriginalTransVoid.Controls.Add(this.lblParentTransDate);
            this.pnlOriginalTransVoid.Controls.Add(this.edParentTransDate);
            this.pnlOriginalTransVoid.Location = new System.Drawing.Point(9, 10);
            this.pnlOriginalTransVoid.Name = "pnlOriginalTransVoid";
            this.pnlOriginalTransVoid.Size = new System.Drawing.Size(337, 87);
            this.pnlOriginalTransVoid.TabIndex = 6;
            this.pnlOriginalTransVoid.Text = "Reversed transaction";
            // 
            // lblParentTill
            // 
            this.lblParentTill.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParentTill.Location = new System.Drawing.Point(9, 57);
            this.lblParentTill.Name = "lblParentTill";
            this.lblParentTill.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParentTill.Size = new System.Drawing.Size(97, 26);
            this.lblParentTill.TabIndex = 43;
            this.lblParentTill.Text = "Till";
            this.lblParentTill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbParentTillID
            // 
            this.cbParentTillID.AlphanumericSort = true;
            this.cbParentTillID.ComboFillSql = new string[] {
        "SELECT tills.id,",
        "tills.code, tills.description",
        "FROM shops, tills",
        "WHERE shops.id = tills.shop_id",
        "!!ShopsFilter",
        "ORDER BY tills.code"};
            this.cbParentTillID.DbController = null;
            this.cbParentTillID.DbFieldName = "PARENT_TILL_ID";
            this.cbParentTillID.EditValue = "";
            this.cbParentTillID.EditWidth = 50;
            this.cbParentTillID.LabelControl = this.lblParentTill;
            this.cbParentTillID.Location = new System.Drawing.Point(112, 60);
            this.cbParentTillID.Name = "cbParentTillID";
            this.cbParentTillID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbParentTillID.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbParentTillID.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            this.cbParentTillID.Size = new System.Drawing.Size(189, 20);
            this.cbParentTillID.TabIndex = 1;
            this.cbParentTillID.ToOpenFormName = null;
            // 
            // lblParentTransDate
            // 
            this.lblParentTransDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblParentTransDate.Location = new System.Drawing.Point(9, 27);
            this.lblParentTransDate.Name = "lblParentTransDate";
            this.lblParentTransDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblParentTransDate.Size = new System.Drawing.Size(97, 26);
            this.lblParentTransDate.TabIndex = 38;
            this.lblParentTransDate.Text = "Trans. date";
            this.lblParentTransDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edParentTransDate
            // 
            this.edParentTransDate.DbController = null;
            this.edParentTransDate.DbFieldName = "PARENT_TRANS_DATE";
            this.edParentTransDate.DbValue = resources.GetObject("edParentTransDate.DbValue");
            this.edParentTransDate.EditValue = null;
            this.edParentTransDate.LabelControl = this.lblParentTransDate;
            this.edParentTransDate.Location = new System.Drawing.Point(112, 30);
            this.edParentTransDate.Name = "edParentTransDate";
            this.edParentTransDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edParentTransDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edParentTransDate.Properties.DisplayFormat.FormatString = "G";
            this.edParentTransDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edParentTransDate.Properties.EditFormat.FormatString = "G";
            this.edParentTransDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.edParentTransDate.Properties.Mask.BeepOnError = true;
            this.edParentTransDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edParentTransDate.Properties.NullDate = "";
            this.edParentTransDate.Size = new System.Drawing.Size(189, 20);
            this.edParentTransDate.TabIndex = 0;
            // 
            // WithdrawalTransactionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.EnableToolbarInsert = false;
            this.EnableToolbarUpdate = false;
            this.HorizontalSearchGrid = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ListSize = 130;
            this.MenuText = "&Withdrawal transactions";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "WithdrawalTransactionsForm";
            this.RelativeItemTypeName = "";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Drawers";
            this.RibbonPageName = "Bookkeeping";
            this.Text = "Withdrawal / deposit transactions control";
            this.BeforeActionDelete += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.WithdrawalTransactionsForm_BeforeActionDelete);
            this.SelectionChanged += new QUAVORIX.Admin.Components.FormBase.SelectionChangedEvent(this.WithdrawalTransactionsForm_SelectionChanged);
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.WithdrawalTransactionsForm_FillingSearchGrid);
            this.CustomizeSearchGridRowCellStyle += new QUAVORIX.Admin.Components.FormBase.CustomizeSearchGridRowCellStyleEvent(this.WithdrawalTransactionsForm_CustomizeSearchGridRowCellStyle);
            this.BeforeLeaveRow += new QUAVORIX.Admin.Components.FormBase.BeforeLeaveRowEvent(this.WithdrawalTransactionsForm_BeforeLeaveRow);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackMain)).EndInit();
            this.pnlBackMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlDetails)).EndInit();
            this.pnlDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbTill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDeleteTimestamp.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDeleteTimestamp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDeleteOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCurrencyDetails)).EndInit();
            this.pnlCurrencyDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdWithdrawalTransCurr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwWithdrawalTransCurr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTime)).EndInit();
            this.pnlTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBookkeepingDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edBookkeepingDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPayments)).EndInit();
            this.pnlPayments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdWithdrawalTransItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwWithdrawalTransItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAmount)).EndInit();
            this.pnlAmount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlWithdrawal)).EndInit();
            this.pnlWithdrawal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edWithdrawalNum.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWithdrawalType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWithdrawalDeposit.Properties)).EndInit();
            this.tabStornoDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlBackReversal)).EndInit();
            this.pnlBackReversal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlTransVoid)).EndInit();
            this.pnlTransVoid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdStornoChildren)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwStornoChildren)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbChildHint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbParentHint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlOriginalTransVoid)).EndInit();
            this.pnlOriginalTransVoid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbParentTillID.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edParentTransDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edParentTransDate.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
