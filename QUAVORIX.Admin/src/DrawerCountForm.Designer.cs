namespace QUAVORIX.Admin
{
    partial class DrawerCountForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrawerCountForm));
            this.grdCheques = new DevExpress.XtraGrid.GridControl();
            this.vwCheques = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnPrintOnly = new DevExpress.XtraEditors.SimpleButton();
            this.chkAutomaticRefresh = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.btnCountSelected = new DevExpress.XtraEditors.SimpleButton();
            this.btnOpenShift = new DevExpress.XtraEditors.SimpleButton();
            this.lblSelectDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdDrawers = new DevExpress.XtraGrid.GridControl();
            this.vwDrawerSelection = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabNotesCoins = new DevExpress.XtraTab.XtraTabPage();
            this.pnlCashTotalAmt = new System.Windows.Forms.Panel();
            this.lblTotCashAmt = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTotCashAmt = new QUAVORIX.Admin.Components.DbTextEdit();
            this.grdNotesCoins = new DevExpress.XtraGrid.GridControl();
            this.vwNotesCoins = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.riIntColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.riDecimalColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.tabCurrencies = new DevExpress.XtraTab.XtraTabPage();
            this.grdCurrencies = new DevExpress.XtraGrid.GridControl();
            this.vwCurrencies = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.riShow = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.tabVouchers = new DevExpress.XtraTab.XtraTabPage();
            this.grdVouchers = new DevExpress.XtraGrid.GridControl();
            this.vwVouchers = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.riSignedQuantityEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.tabCreditCards = new DevExpress.XtraTab.XtraTabPage();
            this.grdCreditCards = new DevExpress.XtraGrid.GridControl();
            this.vwCreditCards = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabCheques = new DevExpress.XtraTab.XtraTabPage();
            this.edDrawerTotal = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDrawerTotal = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edTabTotal = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblTabTotal = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblWait = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnResetPage = new DevExpress.XtraEditors.SimpleButton();
            this.btnResetAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnConfirm = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.tmRefresh = new System.Windows.Forms.Timer(this.components);
            this.tabPageSelect = new DevExpress.XtraTab.XtraTabControl();
            this.tabSelection = new DevExpress.XtraTab.XtraTabPage();
            this.tabDrawerCount = new DevExpress.XtraTab.XtraTabPage();
            this.lbTotalNotes = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lbTotalCoins = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edOnlyCoins = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edOnlyNotes = new QUAVORIX.Admin.Components.DbTextEdit();
            this.btnShowAllItems = new DevExpress.XtraEditors.SimpleButton();
            this.btnCashCountMode = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCheques)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCheques)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticRefresh.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDrawers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDrawerSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabNotesCoins.SuspendLayout();
            this.pnlCashTotalAmt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edTotCashAmt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdNotesCoins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwNotesCoins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIntColumnEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDecimalColumnEdit)).BeginInit();
            this.tabCurrencies.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCurrencies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCurrencies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riShow)).BeginInit();
            this.tabVouchers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdVouchers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwVouchers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSignedQuantityEdit)).BeginInit();
            this.tabCreditCards.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCreditCards)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCreditCards)).BeginInit();
            this.tabCheques.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edDrawerTotal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTabTotal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPageSelect)).BeginInit();
            this.tabPageSelect.SuspendLayout();
            this.tabSelection.SuspendLayout();
            this.tabDrawerCount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edOnlyCoins.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOnlyNotes.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlControls.Controls.Add(this.tabPageSelect);
            this.pnlControls.Dock = System.Windows.Forms.DockStyle.None;
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(892, 573);
            // 
            // grdCheques
            // 
            this.grdCheques.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCheques.Location = new System.Drawing.Point(0, 0);
            this.grdCheques.MainView = this.vwCheques;
            this.grdCheques.Name = "grdCheques";
            this.grdCheques.Size = new System.Drawing.Size(887, 463);
            this.grdCheques.TabIndex = 14;
            this.grdCheques.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwCheques});
            // 
            // vwCheques
            // 
            this.vwCheques.GridControl = this.grdCheques;
            this.vwCheques.Name = "vwCheques";
            this.vwCheques.OptionsCustomization.AllowColumnMoving = false;
            this.vwCheques.OptionsCustomization.AllowFilter = false;
            this.vwCheques.OptionsCustomization.AllowGroup = false;
            this.vwCheques.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            this.vwCheques.OptionsDetail.AllowZoomDetail = false;
            this.vwCheques.OptionsDetail.EnableDetailToolTip = true;
            this.vwCheques.OptionsDetail.ShowDetailTabs = false;
            this.vwCheques.OptionsView.EnableAppearanceEvenRow = true;
            this.vwCheques.OptionsView.EnableAppearanceOddRow = true;
            this.vwCheques.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.vwCheques.OptionsView.ShowGroupPanel = false;
            // 
            // btnPrintOnly
            // 
            this.btnPrintOnly.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnPrintOnly.Appearance.Options.UseTextOptions = true;
            this.btnPrintOnly.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnPrintOnly.Location = new System.Drawing.Point(245, 505);
            this.btnPrintOnly.Name = "btnPrintOnly";
            this.btnPrintOnly.Size = new System.Drawing.Size(115, 40);
            this.btnPrintOnly.TabIndex = 12;
            this.btnPrintOnly.Text = "Print-only drawer count";
            this.btnPrintOnly.Click += new System.EventHandler(this.btnPrintOnly_Click);
            // 
            // chkAutomaticRefresh
            // 
            this.chkAutomaticRefresh.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.chkAutomaticRefresh.DbController = null;
            this.chkAutomaticRefresh.DbFieldName = null;
            this.chkAutomaticRefresh.Location = new System.Drawing.Point(563, 516);
            this.chkAutomaticRefresh.Name = "chkAutomaticRefresh";
            this.chkAutomaticRefresh.Properties.Appearance.Options.UseTextOptions = true;
            this.chkAutomaticRefresh.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkAutomaticRefresh.Properties.Caption = "Enable automatic refresh (every 30 seconds)";
            this.chkAutomaticRefresh.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkAutomaticRefresh.Size = new System.Drawing.Size(326, 20);
            this.chkAutomaticRefresh.TabIndex = 2;
            this.chkAutomaticRefresh.CheckedChanged += new System.EventHandler(this.chkAutomaticRefresh_CheckedChanged);
            // 
            // btnCountSelected
            // 
            this.btnCountSelected.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnCountSelected.Appearance.Options.UseTextOptions = true;
            this.btnCountSelected.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnCountSelected.Location = new System.Drawing.Point(3, 505);
            this.btnCountSelected.Name = "btnCountSelected";
            this.btnCountSelected.Size = new System.Drawing.Size(115, 40);
            this.btnCountSelected.TabIndex = 0;
            this.btnCountSelected.Text = "Count selected";
            this.btnCountSelected.Click += new System.EventHandler(this.btnCountSelected_Click);
            // 
            // btnOpenShift
            // 
            this.btnOpenShift.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnOpenShift.Appearance.Options.UseTextOptions = true;
            this.btnOpenShift.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnOpenShift.Location = new System.Drawing.Point(124, 505);
            this.btnOpenShift.Name = "btnOpenShift";
            this.btnOpenShift.Size = new System.Drawing.Size(115, 40);
            this.btnOpenShift.TabIndex = 1;
            this.btnOpenShift.Text = "Open new shift";
            this.btnOpenShift.Click += new System.EventHandler(this.btnOpenShift_Click);
            // 
            // lblSelectDescription
            // 
            this.lblSelectDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelectDescription.Appearance.Options.UseTextOptions = true;
            this.lblSelectDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblSelectDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSelectDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblSelectDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSelectDescription.Location = new System.Drawing.Point(3, 0);
            this.lblSelectDescription.Name = "lblSelectDescription";
            this.lblSelectDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSelectDescription.Size = new System.Drawing.Size(886, 26);
            this.lblSelectDescription.TabIndex = 11;
            this.lblSelectDescription.Text = "Double-click on a line in the list to perform drawer count";
            this.lblSelectDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdDrawers
            // 
            this.grdDrawers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdDrawers.Location = new System.Drawing.Point(3, 29);
            this.grdDrawers.MainView = this.vwDrawerSelection;
            this.grdDrawers.Name = "grdDrawers";
            this.grdDrawers.Size = new System.Drawing.Size(886, 470);
            this.grdDrawers.TabIndex = 10;
            this.grdDrawers.UseDisabledStatePainter = false;
            this.grdDrawers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDrawerSelection});
            // 
            // vwDrawerSelection
            // 
            this.vwDrawerSelection.GridControl = this.grdDrawers;
            this.vwDrawerSelection.Name = "vwDrawerSelection";
            this.vwDrawerSelection.OptionsBehavior.Editable = false;
            this.vwDrawerSelection.OptionsDetail.EnableDetailToolTip = true;
            this.vwDrawerSelection.OptionsView.EnableAppearanceEvenRow = true;
            this.vwDrawerSelection.OptionsView.EnableAppearanceOddRow = true;
            this.vwDrawerSelection.OptionsView.ShowGroupPanel = false;
            this.vwDrawerSelection.DoubleClick += new System.EventHandler(this.vwDrawerSelection_DoubleClick);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Location = new System.Drawing.Point(3, 15);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabNotesCoins;
            this.tabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
            this.tabControl.Size = new System.Drawing.Size(889, 488);
            this.tabControl.TabIndex = 9;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabNotesCoins,
            this.tabCurrencies,
            this.tabVouchers,
            this.tabCreditCards,
            this.tabCheques});
            this.tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabControl_SelectedPageChanged);
            // 
            // tabNotesCoins
            // 
            this.tabNotesCoins.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Control;
            this.tabNotesCoins.Appearance.PageClient.Options.UseBackColor = true;
            this.tabNotesCoins.Controls.Add(this.pnlCashTotalAmt);
            this.tabNotesCoins.Controls.Add(this.grdNotesCoins);
            this.tabNotesCoins.Name = "tabNotesCoins";
            this.tabNotesCoins.Size = new System.Drawing.Size(887, 463);
            this.tabNotesCoins.Text = "Notes and coins";
            this.tabNotesCoins.VisibleChanged += new System.EventHandler(this.tabNotesCoins_VisibleChanged);
            // 
            // pnlCashTotalAmt
            // 
            this.pnlCashTotalAmt.Controls.Add(this.lblTotCashAmt);
            this.pnlCashTotalAmt.Controls.Add(this.edTotCashAmt);
            this.pnlCashTotalAmt.Location = new System.Drawing.Point(0, 3);
            this.pnlCashTotalAmt.Name = "pnlCashTotalAmt";
            this.pnlCashTotalAmt.Size = new System.Drawing.Size(351, 185);
            this.pnlCashTotalAmt.TabIndex = 12;
            this.pnlCashTotalAmt.Visible = false;
            // 
            // lblTotCashAmt
            // 
            this.lblTotCashAmt.Appearance.Options.UseTextOptions = true;
            this.lblTotCashAmt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTotCashAmt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTotCashAmt.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTotCashAmt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTotCashAmt.Location = new System.Drawing.Point(14, 47);
            this.lblTotCashAmt.Name = "lblTotCashAmt";
            this.lblTotCashAmt.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTotCashAmt.Size = new System.Drawing.Size(151, 26);
            this.lblTotCashAmt.TabIndex = 0;
            this.lblTotCashAmt.Text = "Total cash amount";
            this.lblTotCashAmt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTotCashAmt
            // 
            this.edTotCashAmt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.edTotCashAmt.Cursor = System.Windows.Forms.Cursors.Default;
            this.edTotCashAmt.DbController = null;
            this.edTotCashAmt.DbFieldName = null;
            this.edTotCashAmt.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.edTotCashAmt.EditValue = "0.00";
            this.edTotCashAmt.Location = new System.Drawing.Point(171, 47);
            this.edTotCashAmt.MinimumSize = new System.Drawing.Size(84, 26);
            this.edTotCashAmt.Name = "edTotCashAmt";
            this.edTotCashAmt.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edTotCashAmt.Properties.Appearance.Options.UseFont = true;
            this.edTotCashAmt.Properties.Appearance.Options.UseTextOptions = true;
            this.edTotCashAmt.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edTotCashAmt.Properties.DisplayFormat.FormatString = "###,###,###,##0.00";
            this.edTotCashAmt.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTotCashAmt.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edTotCashAmt.Size = new System.Drawing.Size(84, 26);
            this.edTotCashAmt.TabIndex = 1;
            this.edTotCashAmt.EditValueChanged += new System.EventHandler(this.edTotCashAmt_EditValueChanged);
            // 
            // grdNotesCoins
            // 
            this.grdNotesCoins.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdNotesCoins.Location = new System.Drawing.Point(0, 0);
            this.grdNotesCoins.MainView = this.vwNotesCoins;
            this.grdNotesCoins.Name = "grdNotesCoins";
            this.grdNotesCoins.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riIntColumnEdit,
            this.riDecimalColumnEdit});
            this.grdNotesCoins.Size = new System.Drawing.Size(887, 463);
            this.grdNotesCoins.TabIndex = 11;
            this.grdNotesCoins.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwNotesCoins});
            // 
            // vwNotesCoins
            // 
            this.vwNotesCoins.GridControl = this.grdNotesCoins;
            this.vwNotesCoins.Name = "vwNotesCoins";
            this.vwNotesCoins.OptionsCustomization.AllowColumnMoving = false;
            this.vwNotesCoins.OptionsCustomization.AllowFilter = false;
            this.vwNotesCoins.OptionsCustomization.AllowGroup = false;
            this.vwNotesCoins.OptionsDetail.AllowExpandEmptyDetails = true;
            this.vwNotesCoins.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            this.vwNotesCoins.OptionsDetail.AllowZoomDetail = false;
            this.vwNotesCoins.OptionsDetail.EnableDetailToolTip = true;
            this.vwNotesCoins.OptionsDetail.ShowDetailTabs = false;
            this.vwNotesCoins.OptionsView.EnableAppearanceEvenRow = true;
            this.vwNotesCoins.OptionsView.EnableAppearanceOddRow = true;
            this.vwNotesCoins.OptionsView.ShowGroupPanel = false;
            this.vwNotesCoins.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwNotesCoins_CellValueChanged);
            this.vwNotesCoins.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.vwNotesCoins_ValidatingEditor);
            // 
            // riIntColumnEdit
            // 
            this.riIntColumnEdit.AutoHeight = false;
            this.riIntColumnEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.riIntColumnEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.riIntColumnEdit.Name = "riIntColumnEdit";
            this.riIntColumnEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.riIntColumnEdit_EditPositiveValueChanging);
            this.riIntColumnEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ColumnEdit_ParseEditValue);
            // 
            // riDecimalColumnEdit
            // 
            this.riDecimalColumnEdit.AutoHeight = false;
            this.riDecimalColumnEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.riDecimalColumnEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.riDecimalColumnEdit.Name = "riDecimalColumnEdit";
            this.riDecimalColumnEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.riDecimalColumnEdit_EditValueChanging);
            this.riDecimalColumnEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ColumnEdit_ParseEditValue);
            // 
            // tabCurrencies
            // 
            this.tabCurrencies.Appearance.PageClient.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tabCurrencies.Appearance.PageClient.Options.UseBackColor = true;
            this.tabCurrencies.Controls.Add(this.grdCurrencies);
            this.tabCurrencies.Name = "tabCurrencies";
            this.tabCurrencies.Size = new System.Drawing.Size(887, 463);
            this.tabCurrencies.Text = "Foreign currencies";
            // 
            // grdCurrencies
            // 
            this.grdCurrencies.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCurrencies.Location = new System.Drawing.Point(0, 0);
            this.grdCurrencies.MainView = this.vwCurrencies;
            this.grdCurrencies.Name = "grdCurrencies";
            this.grdCurrencies.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riShow});
            this.grdCurrencies.Size = new System.Drawing.Size(887, 463);
            this.grdCurrencies.TabIndex = 12;
            this.grdCurrencies.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwCurrencies});
            // 
            // vwCurrencies
            // 
            this.vwCurrencies.GridControl = this.grdCurrencies;
            this.vwCurrencies.Name = "vwCurrencies";
            this.vwCurrencies.OptionsCustomization.AllowColumnMoving = false;
            this.vwCurrencies.OptionsCustomization.AllowFilter = false;
            this.vwCurrencies.OptionsCustomization.AllowGroup = false;
            this.vwCurrencies.OptionsDetail.EnableDetailToolTip = true;
            this.vwCurrencies.OptionsView.EnableAppearanceEvenRow = true;
            this.vwCurrencies.OptionsView.EnableAppearanceOddRow = true;
            this.vwCurrencies.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.vwCurrencies.OptionsView.ShowGroupPanel = false;
            this.vwCurrencies.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwCurrencies_CellValueChanged);
            // 
            // riShow
            // 
            this.riShow.AutoHeight = false;
            this.riShow.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "...", -1, false, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Currency details", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.riShow.Name = "riShow";
            this.riShow.Click += new System.EventHandler(this.Show_Click);
            // 
            // tabVouchers
            // 
            this.tabVouchers.Controls.Add(this.grdVouchers);
            this.tabVouchers.Name = "tabVouchers";
            this.tabVouchers.Size = new System.Drawing.Size(887, 463);
            this.tabVouchers.Text = "Vouchers";
            // 
            // grdVouchers
            // 
            this.grdVouchers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdVouchers.Location = new System.Drawing.Point(0, 0);
            this.grdVouchers.MainView = this.vwVouchers;
            this.grdVouchers.Name = "grdVouchers";
            this.grdVouchers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riSignedQuantityEdit});
            this.grdVouchers.Size = new System.Drawing.Size(887, 463);
            this.grdVouchers.TabIndex = 13;
            this.grdVouchers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwVouchers});
            // 
            // vwVouchers
            // 
            this.vwVouchers.GridControl = this.grdVouchers;
            this.vwVouchers.Name = "vwVouchers";
            this.vwVouchers.OptionsCustomization.AllowColumnMoving = false;
            this.vwVouchers.OptionsCustomization.AllowFilter = false;
            this.vwVouchers.OptionsCustomization.AllowGroup = false;
            this.vwVouchers.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            this.vwVouchers.OptionsDetail.AllowZoomDetail = false;
            this.vwVouchers.OptionsDetail.EnableDetailToolTip = true;
            this.vwVouchers.OptionsDetail.ShowDetailTabs = false;
            this.vwVouchers.OptionsView.EnableAppearanceEvenRow = true;
            this.vwVouchers.OptionsView.EnableAppearanceOddRow = true;
            this.vwVouchers.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.vwVouchers.OptionsView.ShowGroupPanel = false;
            // 
            // riSignedQuantityEdit
            // 
            this.riSignedQuantityEdit.AutoHeight = false;
            this.riSignedQuantityEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.riSignedQuantityEdit.Name = "riSignedQuantityEdit";
            this.riSignedQuantityEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.riSignedQuantityEdit_EditValueChanging);
            this.riSignedQuantityEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.ColumnEdit_ParseEditValue);
            // 
            // tabCreditCards
            // 
            this.tabCreditCards.Controls.Add(this.grdCreditCards);
            this.tabCreditCards.Name = "tabCreditCards";
            this.tabCreditCards.Size = new System.Drawing.Size(887, 463);
            this.tabCreditCards.Text = "Credit cards";
            // 
            // grdCreditCards
            // 
            this.grdCreditCards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCreditCards.Location = new System.Drawing.Point(0, 0);
            this.grdCreditCards.MainView = this.vwCreditCards;
            this.grdCreditCards.Name = "grdCreditCards";
            this.grdCreditCards.Size = new System.Drawing.Size(887, 463);
            this.grdCreditCards.TabIndex = 14;
            this.grdCreditCards.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwCreditCards});
            // 
            // vwCreditCards
            // 
            this.vwCreditCards.GridControl = this.grdCreditCards;
            this.vwCreditCards.Name = "vwCreditCards";
            this.vwCreditCards.OptionsCustomization.AllowColumnMoving = false;
            this.vwCreditCards.OptionsCustomization.AllowFilter = false;
            this.vwCreditCards.OptionsCustomization.AllowGroup = false;
            this.vwCreditCards.OptionsDetail.AllowExpandEmptyDetails = true;
            this.vwCreditCards.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            this.vwCreditCards.OptionsDetail.AllowZoomDetail = false;
            this.vwCreditCards.OptionsDetail.EnableDetailToolTip = true;
            this.vwCreditCards.OptionsDetail.ShowDetailTabs = false;
            this.vwCreditCards.OptionsDetail.SmartDetailExpand = false;
            this.vwCreditCards.OptionsView.EnableAppearanceEvenRow = true;
            this.vwCreditCards.OptionsView.EnableAppearanceOddRow = true;
            this.vwCreditCards.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.vwCreditCards.OptionsView.ShowGroupPanel = false;
            // 
            // tabCheques
            // 
            this.tabCheques.Controls.Add(this.grdCheques);
            this.tabCheques.Name = "tabCheques";
            this.tabCheques.Size = new System.Drawing.Size(887, 463);
            this.tabCheques.Text = "Cheques";
            // 
            // edDrawerTotal
            // 
            this.edDrawerTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.edDrawerTotal.DbController = null;
            this.edDrawerTotal.DbFieldName = null;
            this.edDrawerTotal.LabelControl = this.lblDrawerTotal;
            this.edDrawerTotal.Location = new System.Drawing.Point(290, 514);
            this.edDrawerTotal.MinimumSize = new System.Drawing.Size(84, 26);
            this.edDrawerTotal.Name = "edDrawerTotal";
            this.edDrawerTotal.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edDrawerTotal.Properties.Appearance.Options.UseFont = true;
            this.edDrawerTotal.Properties.Appearance.Options.UseTextOptions = true;
            this.edDrawerTotal.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edDrawerTotal.Properties.ReadOnly = true;
            this.edDrawerTotal.Size = new System.Drawing.Size(84, 26);
            this.edDrawerTotal.TabIndex = 3;
            // 
            // lblDrawerTotal
            // 
            this.lblDrawerTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDrawerTotal.Appearance.Options.UseTextOptions = true;
            this.lblDrawerTotal.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDrawerTotal.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDrawerTotal.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDrawerTotal.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDrawerTotal.Location = new System.Drawing.Point(193, 514);
            this.lblDrawerTotal.Name = "lblDrawerTotal";
            this.lblDrawerTotal.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDrawerTotal.Size = new System.Drawing.Size(97, 26);
            this.lblDrawerTotal.TabIndex = 2;
            this.lblDrawerTotal.Text = "Total amount in the drawer";
            this.lblDrawerTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edTabTotal
            // 
            this.edTabTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.edTabTotal.Cursor = System.Windows.Forms.Cursors.Default;
            this.edTabTotal.DbController = null;
            this.edTabTotal.DbFieldName = null;
            this.edTabTotal.LabelControl = this.lblTabTotal;
            this.edTabTotal.Location = new System.Drawing.Point(94, 514);
            this.edTabTotal.MinimumSize = new System.Drawing.Size(84, 26);
            this.edTabTotal.Name = "edTabTotal";
            this.edTabTotal.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edTabTotal.Properties.Appearance.Options.UseFont = true;
            this.edTabTotal.Properties.Appearance.Options.UseTextOptions = true;
            this.edTabTotal.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edTabTotal.Properties.ReadOnly = true;
            this.edTabTotal.Size = new System.Drawing.Size(84, 26);
            this.edTabTotal.TabIndex = 1;
            this.edTabTotal.EditValueChanged += new System.EventHandler(this.edTabTotal_EditValueChanged);
            // 
            // lblTabTotal
            // 
            this.lblTabTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblTabTotal.Appearance.Options.UseTextOptions = true;
            this.lblTabTotal.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTabTotal.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTabTotal.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTabTotal.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTabTotal.Location = new System.Drawing.Point(3, 514);
            this.lblTabTotal.Name = "lblTabTotal";
            this.lblTabTotal.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblTabTotal.Size = new System.Drawing.Size(90, 26);
            this.lblTabTotal.TabIndex = 0;
            this.lblTabTotal.Text = "Total amount for current tab";
            this.lblTabTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblWait
            // 
            this.lblWait.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWait.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblWait.Appearance.Options.UseFont = true;
            this.lblWait.Appearance.Options.UseForeColor = true;
            this.lblWait.Appearance.Options.UseTextOptions = true;
            this.lblWait.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblWait.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblWait.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblWait.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblWait.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.lblWait.Location = new System.Drawing.Point(231, 168);
            this.lblWait.Name = "lblWait";
            this.lblWait.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblWait.Size = new System.Drawing.Size(351, 40);
            this.lblWait.TabIndex = 23;
            this.lblWait.Text = "Refreshing list of drawers to count";
            this.lblWait.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnResetPage
            // 
            this.btnResetPage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnResetPage.Appearance.Options.UseTextOptions = true;
            this.btnResetPage.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnResetPage.Location = new System.Drawing.Point(706, 509);
            this.btnResetPage.Name = "btnResetPage";
            this.btnResetPage.Size = new System.Drawing.Size(90, 34);
            this.btnResetPage.TabIndex = 6;
            this.btnResetPage.Text = "Reset page";
            this.btnResetPage.Click += new System.EventHandler(this.btnResetPage_Click);
            // 
            // btnResetAll
            // 
            this.btnResetAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnResetAll.Appearance.Options.UseTextOptions = true;
            this.btnResetAll.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnResetAll.Location = new System.Drawing.Point(799, 509);
            this.btnResetAll.Name = "btnResetAll";
            this.btnResetAll.Size = new System.Drawing.Size(90, 34);
            this.btnResetAll.TabIndex = 7;
            this.btnResetAll.Text = "Reset all";
            this.btnResetAll.Click += new System.EventHandler(this.btnResetAll_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnConfirm.Appearance.Options.UseTextOptions = true;
            this.btnConfirm.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnConfirm.Location = new System.Drawing.Point(521, 509);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(90, 34);
            this.btnConfirm.TabIndex = 4;
            this.btnConfirm.Text = "Save";
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.Appearance.Options.UseTextOptions = true;
            this.btnCancel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnCancel.Location = new System.Drawing.Point(614, 509);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 34);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tmRefresh
            // 
            this.tmRefresh.Interval = 30000;
            this.tmRefresh.Tick += new System.EventHandler(this.tmRefresh_Tick);
            // 
            // tabPageSelect
            // 
            this.tabPageSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabPageSelect.Location = new System.Drawing.Point(0, 0);
            this.tabPageSelect.Name = "tabPageSelect";
            this.tabPageSelect.SelectedTabPage = this.tabSelection;
            this.tabPageSelect.Size = new System.Drawing.Size(894, 573);
            this.tabPageSelect.TabIndex = 5;
            this.tabPageSelect.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabSelection,
            this.tabDrawerCount});
            this.tabPageSelect.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabPageSelect_KeyDown);
            // 
            // tabSelection
            // 
            this.tabSelection.Controls.Add(this.lblWait);
            this.tabSelection.Controls.Add(this.lblSelectDescription);
            this.tabSelection.Controls.Add(this.chkAutomaticRefresh);
            this.tabSelection.Controls.Add(this.btnPrintOnly);
            this.tabSelection.Controls.Add(this.btnOpenShift);
            this.tabSelection.Controls.Add(this.grdDrawers);
            this.tabSelection.Controls.Add(this.btnCountSelected);
            this.tabSelection.Name = "tabSelection";
            this.tabSelection.Size = new System.Drawing.Size(892, 548);
            this.tabSelection.Text = "Selection";
            // 
            // tabDrawerCount
            // 
            this.tabDrawerCount.Controls.Add(this.lbTotalNotes);
            this.tabDrawerCount.Controls.Add(this.lbTotalCoins);
            this.tabDrawerCount.Controls.Add(this.edOnlyCoins);
            this.tabDrawerCount.Controls.Add(this.edOnlyNotes);
            this.tabDrawerCount.Controls.Add(this.btnResetPage);
            this.tabDrawerCount.Controls.Add(this.btnShowAllItems);
            this.tabDrawerCount.Controls.Add(this.btnResetAll);
            this.tabDrawerCount.Controls.Add(this.btnConfirm);
            this.tabDrawerCount.Controls.Add(this.btnCancel);
            this.tabDrawerCount.Controls.Add(this.edDrawerTotal);
            this.tabDrawerCount.Controls.Add(this.edTabTotal);
            this.tabDrawerCount.Controls.Add(this.lblTabTotal);
            this.tabDrawerCount.Controls.Add(this.lblDrawerTotal);
            this.tabDrawerCount.Controls.Add(this.btnCashCountMode);
            this.tabDrawerCount.Controls.Add(this.tabControl);
            this.tabDrawerCount.Name = "tabDrawerCount";
            this.tabDrawerCount.Size = new System.Drawing.Size(892, 548);
            this.tabDrawerCount.Text = "Drawer count";
            // 
            // lbTotalNotes
            // 
            this.lbTotalNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbTotalNotes.Appearance.Options.UseTextOptions = true;
            this.lbTotalNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lbTotalNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbTotalNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lbTotalNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbTotalNotes.Location = new System.Drawing.Point(355, 514);
            this.lbTotalNotes.Name = "lbTotalNotes";
            this.lbTotalNotes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lbTotalNotes.Size = new System.Drawing.Size(44, 26);
            this.lbTotalNotes.TabIndex = 28;
            this.lbTotalNotes.Text = "Total notes";
            this.lbTotalNotes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbTotalNotes.Visible = false;
            // 
            // lbTotalCoins
            // 
            this.lbTotalCoins.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbTotalCoins.Appearance.Options.UseTextOptions = true;
            this.lbTotalCoins.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lbTotalCoins.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbTotalCoins.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lbTotalCoins.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lbTotalCoins.Location = new System.Drawing.Point(342, 504);
            this.lbTotalCoins.Name = "lbTotalCoins";
            this.lbTotalCoins.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lbTotalCoins.Size = new System.Drawing.Size(43, 26);
            this.lbTotalCoins.TabIndex = 27;
            this.lbTotalCoins.Text = "Total coins";
            this.lbTotalCoins.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbTotalCoins.Visible = false;
            // 
            // edOnlyCoins
            // 
            this.edOnlyCoins.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.edOnlyCoins.Cursor = System.Windows.Forms.Cursors.Default;
            this.edOnlyCoins.DbController = null;
            this.edOnlyCoins.DbFieldName = null;
            this.edOnlyCoins.EditValue = "0.00";
            this.edOnlyCoins.LabelControl = this.lblTabTotal;
            this.edOnlyCoins.Location = new System.Drawing.Point(391, 514);
            this.edOnlyCoins.MinimumSize = new System.Drawing.Size(32, 26);
            this.edOnlyCoins.Name = "edOnlyCoins";
            this.edOnlyCoins.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edOnlyCoins.Properties.Appearance.Options.UseFont = true;
            this.edOnlyCoins.Properties.Appearance.Options.UseTextOptions = true;
            this.edOnlyCoins.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edOnlyCoins.Properties.ReadOnly = true;
            this.edOnlyCoins.Size = new System.Drawing.Size(32, 26);
            this.edOnlyCoins.TabIndex = 26;
            this.edOnlyCoins.Visible = false;
            // 
            // edOnlyNotes
            // 
            this.edOnlyNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.edOnlyNotes.Cursor = System.Windows.Forms.Cursors.Default;
            this.edOnlyNotes.DbController = null;
            this.edOnlyNotes.DbFieldName = null;
            this.edOnlyNotes.EditValue = "0.00";
            this.edOnlyNotes.LabelControl = this.lblTabTotal;
            this.edOnlyNotes.Location = new System.Drawing.Point(405, 504);
            this.edOnlyNotes.MinimumSize = new System.Drawing.Size(32, 26);
            this.edOnlyNotes.Name = "edOnlyNotes";
            this.edOnlyNotes.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edOnlyNotes.Properties.Appearance.Options.UseFont = true;
            this.edOnlyNotes.Properties.Appearance.Options.UseTextOptions = true;
            this.edOnlyNotes.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edOnlyNotes.Properties.ReadOnly = true;
            this.edOnlyNotes.Size = new System.Drawing.Size(32, 26);
            this.edOnlyNotes.TabIndex = 25;
            this.edOnlyNotes.Visible = false;
            // 
            // btnShowAllItems
            // 
            this.btnShowAllItems.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnShowAllItems.Appearance.Options.UseTextOptions = true;
            this.btnShowAllItems.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnShowAllItems.Location = new System.Drawing.Point(763, 1);
            this.btnShowAllItems.MaximumSize = new System.Drawing.Size(500, 34);
            this.btnShowAllItems.Name = "btnShowAllItems";
            this.btnShowAllItems.Size = new System.Drawing.Size(126, 34);
            this.btnShowAllItems.TabIndex = 24;
            this.btnShowAllItems.Text = "Show unused items";
            this.btnShowAllItems.Click += new System.EventHandler(this.btnShowAllItems_Click);
            // 
            // btnCashCountMode
            // 
            this.btnCashCountMode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnCashCountMode.Appearance.Options.UseTextOptions = true;
            this.btnCashCountMode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.btnCashCountMode.Location = new System.Drawing.Point(763, 1);
            this.btnCashCountMode.MaximumSize = new System.Drawing.Size(500, 34);
            this.btnCashCountMode.Name = "btnCashCountMode";
            this.btnCashCountMode.Size = new System.Drawing.Size(126, 34);
            this.btnCashCountMode.TabIndex = 24;
            this.btnCashCountMode.Text = "Specify cash total amount";
            this.btnCashCountMode.Visible = false;
            this.btnCashCountMode.Click += new System.EventHandler(this.btnCashTotalAmt_Click);
            // 
            // DrawerCountForm
            // 
            this.AutoResize = false;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(892, 573);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.EnableToolbarUndo = false;
            this.EnableToolbarUpdate = false;
            this.FormAvailability = QUAVORIX.Admin.Components.FormAvailabilityOptions.OnlyMainDatabaseAndOnlyOnMainServer;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Drawer counts";
            this.Name = "DrawerCountForm";
            this.RelativeItemTypeName = "";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Management";
            this.RibbonPageName = "Tasks";
            this.Text = "Drawer counts";
            this.Load += new System.EventHandler(this.DrawerCountForm_Load);
            this.Shown += new System.EventHandler(this.DrawerCountForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCheques)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCheques)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticRefresh.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDrawers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDrawerSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabNotesCoins.ResumeLayout(false);
            this.pnlCashTotalAmt.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edTotCashAmt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdNotesCoins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwNotesCoins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riIntColumnEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDecimalColumnEdit)).EndInit();
            this.tabCurrencies.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCurrencies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCurrencies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riShow)).EndInit();
            this.tabVouchers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdVouchers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwVouchers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSignedQuantityEdit)).EndInit();
            this.tabCreditCards.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCreditCards)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCreditCards)).EndInit();
            this.tabCheques.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edDrawerTotal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edTabTotal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabPageSelect)).EndInit();
            this.tabPageSelect.ResumeLayout(false);
            this.tabSelection.ResumeLayout(false);
            this.tabDrawerCount.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edOnlyCoins.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edOnlyNotes.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
