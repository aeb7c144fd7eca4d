namespace QUAVORIX.Admin
{
    public partial class PromotionsForm : QUAVORIX.Admin.Components.FormBase
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabHowWhom = new DevExpress.XtraTab.XtraTabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chkCompaniesExcluded = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grdCompanies = new QUAVORIX.Admin.Components.DbGrid();
            this.gvCompanies = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdPromotionExclusions = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPromotionExclusions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.PromotionConceptStoreList = new QUAVORIX.Admin.Components.DbGrid();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.chkSubsidiesExcluded = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkCostCentersExcluded = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edActivationOrder = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblActivationOrder = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdSubsidies = new QUAVORIX.Admin.Components.DbGrid();
            this.gvSusidies = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdCostCenters = new QUAVORIX.Admin.Components.DbGrid();
            this.gvCostCenters = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edToGuests = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblToGuests = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edFromGuests = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFromGuests = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkApplyToSubsidizedCustomers = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkApplyToRegisteredCustomers = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkApplyToGenericCustomers = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbActivationMode = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblActivationMode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            this.cbGroup = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblPrintoutNotes = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edPrintoutNotes = new QUAVORIX.Admin.Components.DbMemoEdit();
            this.medDescription = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkIsValid = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edNotes2 = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.lblNotes = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edNotes3 = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.edNotes1 = new QUAVORIX.Admin.Components.DbMultiLanguageEdit();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabWhereWhen = new DevExpress.XtraTab.XtraTabPage();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdPromotionShopValidities = new QUAVORIX.Admin.Components.DbGrid();
            this.grdPromotionShopTimeVals = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPromotionShopTimeVals = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.vwPromotionShopValidities = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdPromotionDayValidities = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPromotionDayValidities = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.lblValidTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edValidTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.lblValidFrom = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edValidFrom = new QUAVORIX.Admin.Components.DbDateEdit();
            this.tabArticles = new DevExpress.XtraTab.XtraTabPage();
            this.chkApplyToMarkedArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkUseNetAmount = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.xtcPriceLevels = new DevExpress.XtraTab.XtraTabControl();
            this.xtpPriceLevelSingle = new DevExpress.XtraTab.XtraTabPage();
            this.grdPromotionPricelevelList = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPromotionPricelevelList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.xtpPriceLevelGroups = new DevExpress.XtraTab.XtraTabPage();
            this.grdPromotionGrpPriceLevelList = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPromotionGrpPricelevelList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edApplyToDiscountedArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edMinTransactionAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMinTransactionAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkUseSimpleActions = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grdPromotionSimpleActions = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPromotionSimpleActions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.edSuggestedSaleRemainingArt = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblSuggestedSaleRemainingArt = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMinArticlesAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMinArticlesAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkApplyToPromotedArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkApplyToCheaperArticles = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grdPromotionItemGroups = new QUAVORIX.Admin.Components.DbGrid();
            this.grdPromotionItems = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPromotionItems = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.vwPromotionItemGroups = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabActions = new DevExpress.XtraTab.XtraTabPage();
            this.grdPromotionActions = new QUAVORIX.Admin.Components.DbGrid();
            this.vwPromotionActions = new QUAVORIX.Admin.Components.QUAVORIXGridView();
            this.edMaxAmount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMaxAmount = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMaxPromosPerMarker = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMaxPromosPerMarker = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edMaxPromosPerTransaction = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblMaxPromosPerTransaction = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.tabPromotionBarcodes = new DevExpress.XtraTab.XtraTabPage();
            this.pnlVariableBarcode = new System.Windows.Forms.Panel();
            this.edBarcodeStartingDays = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblBarcodeStartingDays = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblBarcodeStartingDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBarcodeStartingDate = new QUAVORIX.Admin.Components.DbDateEdit();
            this.chkIncludeStarting = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.pnlThreshold = new System.Windows.Forms.Panel();
            this.quavorixLabelControl7 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.quavorixLabelControl8 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBarcodeThreshold = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edBarcodeRepetitionsCount = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edBarcodeDiscountValue = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblBarcodeDiscountValue = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbBarcodeDiscountType = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblBarcodeDiscountType = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.chkBarcodeIncludeDiscount = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edBarcodeExpirationDays = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblBarcodeExpirationDays = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblBarcodeExpirationDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edBarcodeExpirationDate = new QUAVORIX.Admin.Components.DbDateEdit();
            this.chkIncludeExpiration = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.quavorixLabelControl1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbVariablePromoType = new QUAVORIX.Admin.Components.DbComboBox();
            this.pnlVariableBarcodeSimple = new System.Windows.Forms.Panel();
            this.quavorixLabelControl6 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.quavorixLabelControl5 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.quavorixLabelControl4 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.quavorixLabelControl3 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.quavorixLabelControl2 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblVariableBarcodeFixedPart = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pnlVariableBarcodeQRcode = new System.Windows.Forms.Panel();
            this.chkAcceptVariableOffline = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.edVariableBarcodeFixedPart = new QUAVORIX.Admin.Components.DbTextEdit();
            this.chkVariableBarcode = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grpBarcodes = new DevExpress.XtraEditors.GroupControl();
            this.grdActivationBarcodes = new QUAVORIX.Admin.Components.DbGrid();
            this.vwActivationBarcodes = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabImage = new DevExpress.XtraTab.XtraTabPage();
            this.grdImages = new QUAVORIX.Admin.Components.QUAVORIXImagesGridControl();
            this.gvImages = new QUAVORIX.Admin.Components.QUAVORIXGridView();
            this.lblDisplayMessage = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDisplayMessage = new QUAVORIX.Admin.Components.DbMultiLanguageMemoEdit();
            this.dbCheckEdit1 = new QUAVORIX.Admin.Components.DbCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabHowWhom.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.chkCompaniesExcluded.Properties.BeginInit();
            this.grdCompanies.BeginInit();
            this.gvCompanies.BeginInit();
            this.grdPromotionExclusions.BeginInit();
            this.vwPromotionExclusions.BeginInit();
            this.PromotionConceptStoreList.BeginInit();
            this.gridView1.BeginInit();
            this.chkSubsidiesExcluded.Properties.BeginInit();
            this.chkCostCentersExcluded.Properties.BeginInit();
            this.edActivationOrder.Properties.BeginInit();
            this.grdSubsidies.BeginInit();
            this.gvSusidies.BeginInit();
            this.grdCostCenters.BeginInit();
            this.gvCostCenters.BeginInit();
            this.edToGuests.Properties.BeginInit();
            this.edFromGuests.Properties.BeginInit();
            this.chkApplyToSubsidizedCustomers.Properties.BeginInit();
            this.chkApplyToRegisteredCustomers.Properties.BeginInit();
            this.chkApplyToGenericCustomers.Properties.BeginInit();
            this.cbActivationMode.Properties.BeginInit();
            this.tabMainParameters.SuspendLayout();
            this.cbGroup.Properties.BeginInit();
            this.edPrintoutNotes.Properties.BeginInit();
            this.medDescription.Properties.BeginInit();
            this.chkIsValid.Properties.BeginInit();
            this.edNotes2.Properties.BeginInit();
            this.edNotes3.Properties.BeginInit();
            this.edNotes1.Properties.BeginInit();
            this.edCode.Properties.BeginInit();
            this.tabWhereWhen.SuspendLayout();
            this.cbVisibilityCriteria.Properties.BeginInit();
            this.grdPromotionShopValidities.BeginInit();
            this.grdPromotionShopTimeVals.BeginInit();
            this.vwPromotionShopTimeVals.BeginInit();
            this.vwPromotionShopValidities.BeginInit();
            this.grdPromotionDayValidities.BeginInit();
            this.vwPromotionDayValidities.BeginInit();
            this.edValidTo.Properties.CalendarTimeProperties.BeginInit();
            this.edValidTo.Properties.BeginInit();
            this.edValidFrom.Properties.CalendarTimeProperties.BeginInit();
            this.edValidFrom.Properties.BeginInit();
            this.tabArticles.SuspendLayout();
            this.chkApplyToMarkedArticles.Properties.BeginInit();
            this.chkUseNetAmount.Properties.BeginInit();
            this.xtcPriceLevels.BeginInit();
            this.xtcPriceLevels.SuspendLayout();
            this.xtpPriceLevelSingle.SuspendLayout();
            this.grdPromotionPricelevelList.BeginInit();
            this.vwPromotionPricelevelList.BeginInit();
            this.xtpPriceLevelGroups.SuspendLayout();
            this.grdPromotionGrpPriceLevelList.BeginInit();
            this.vwPromotionGrpPricelevelList.BeginInit();
            this.edApplyToDiscountedArticles.Properties.BeginInit();
            this.edMinTransactionAmount.Properties.BeginInit();
            this.chkUseSimpleActions.Properties.BeginInit();
            this.grdPromotionSimpleActions.BeginInit();
            this.vwPromotionSimpleActions.BeginInit();
            this.edSuggestedSaleRemainingArt.Properties.BeginInit();
            this.edMinArticlesAmount.Properties.BeginInit();
            this.chkApplyToPromotedArticles.Properties.BeginInit();
            this.chkApplyToCheaperArticles.Properties.BeginInit();
            this.grdPromotionItemGroups.BeginInit();
            this.grdPromotionItems.BeginInit();
            this.vwPromotionItems.BeginInit();
            this.vwPromotionItemGroups.BeginInit();
            this.tabActions.SuspendLayout();
            this.grdPromotionActions.BeginInit();
            this.vwPromotionActions.BeginInit();
            this.edMaxAmount.Properties.BeginInit();
            this.edMaxPromosPerMarker.Properties.BeginInit();
            this.edMaxPromosPerTransaction.Properties.BeginInit();
            this.tabPromotionBarcodes.SuspendLayout();
            this.pnlVariableBarcode.SuspendLayout();
            this.edBarcodeStartingDays.Properties.BeginInit();
            this.edBarcodeStartingDate.Properties.CalendarTimeProperties.BeginInit();
            this.edBarcodeStartingDate.Properties.BeginInit();
            this.chkIncludeStarting.Properties.BeginInit();
            this.pnlThreshold.SuspendLayout();
            this.edBarcodeThreshold.Properties.BeginInit();
            this.edBarcodeRepetitionsCount.Properties.BeginInit();
            this.edBarcodeDiscountValue.Properties.BeginInit();
            this.cbBarcodeDiscountType.Properties.BeginInit();
            this.chkBarcodeIncludeDiscount.Properties.BeginInit();
            this.edBarcodeExpirationDays.Properties.BeginInit();
            this.edBarcodeExpirationDate.Properties.CalendarTimeProperties.BeginInit();
            this.edBarcodeExpirationDate.Properties.BeginInit();
            this.chkIncludeExpiration.Properties.BeginInit();
            this.cbVariablePromoType.Properties.BeginInit();
            this.pnlVariableBarcodeSimple.SuspendLayout();
            this.pnlVariableBarcodeQRcode.SuspendLayout();
            this.chkAcceptVariableOffline.Properties.BeginInit();
            this.edVariableBarcodeFixedPart.Properties.BeginInit();
            this.chkVariableBarcode.Properties.BeginInit();
            this.grpBarcodes.BeginInit();
            this.grpBarcodes.SuspendLayout();
            this.grdActivationBarcodes.BeginInit();
            this.vwActivationBarcodes.BeginInit();
            this.tabImage.SuspendLayout();
            this.grdImages.BeginInit();
            this.gvImages.BeginInit();
            this.edDisplayMessage.Properties.BeginInit();
            this.dbCheckEdit1.Properties.BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_PROMOTIONS";
            this.dbController.DbSearchTableAlias = "P";
            this.dbController.DbTableName = "PROMOTIONS";
            this.dbController.SearchColumnNames = new string[] {
            "Code",
            "Activation",
            "Description"};
            this.dbController.SearchStatement = new string[] {
            "SELECT ",
            "p.id,",
            "p.code,",
            "p.activation_order,",
            "COALESCE(lol.description, lsl.description, p.description),",
            "!!ReadOnlyVisibility",
            "FROM promotions p",
            "LEFT JOIN lan_promotions lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_" +
                "id = !!CurrentLanguageID AND lol.parent_id = p.id)",
            "LEFT JOIN lan_promotions lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_" +
                "id = !!MainLanguageID AND lsl.parent_id = p.id)",
            "WHERE 1=1",
            "!!VisibilityChildFilter",
            "ORDER BY p.code"};
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsert);
            this.dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            this.dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.dbController_CustomizeSearch);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tabControl.HeaderAutoFill = DevExpress.Utils.DefaultBoolean.True;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabHowWhom;
            this.tabControl.Size = new System.Drawing.Size(773, 604);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters,
            this.tabWhereWhen,
            this.tabHowWhom,
            this.tabArticles,
            this.tabActions,
            this.tabPromotionBarcodes,
            this.tabImage});
            // 
            // tabHowWhom
            // 
            this.tabHowWhom.Controls.Add(this.tableLayoutPanel1);
            this.tabHowWhom.Controls.Add(this.PromotionConceptStoreList);
            this.tabHowWhom.Controls.Add(this.chkSubsidiesExcluded);
            this.tabHowWhom.Controls.Add(this.chkCostCentersExcluded);
            this.tabHowWhom.Controls.Add(this.edActivationOrder);
            this.tabHowWhom.Controls.Add(this.lblActivationOrder);
            this.tabHowWhom.Controls.Add(this.grdSubsidies);
            this.tabHowWhom.Controls.Add(this.grdCostCenters);
            this.tabHowWhom.Controls.Add(this.edToGuests);
            this.tabHowWhom.Controls.Add(this.lblToGuests);
            this.tabHowWhom.Controls.Add(this.edFromGuests);
            this.tabHowWhom.Controls.Add(this.lblFromGuests);
            this.tabHowWhom.Controls.Add(this.chkApplyToSubsidizedCustomers);
            this.tabHowWhom.Controls.Add(this.chkApplyToRegisteredCustomers);
            this.tabHowWhom.Controls.Add(this.chkApplyToGenericCustomers);
            this.tabHowWhom.Controls.Add(this.cbActivationMode);
            this.tabHowWhom.Controls.Add(this.lblActivationMode);
            this.tabHowWhom.Name = "tabHowWhom";
            this.tabHowWhom.Size = new System.Drawing.Size(771, 579);
            this.tabHowWhom.Text = "How and Whom";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.grdCompanies, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grdPromotionExclusions, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.chkCompaniesExcluded, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(19, 299);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(730, 158);
            this.tableLayoutPanel1.TabIndex = 19;
            // 
            // chkCompaniesExcluded
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.chkCompaniesExcluded, 2);
            this.chkCompaniesExcluded.DbController = this.dbController;
            this.chkCompaniesExcluded.DbFieldName = "COMPANIES_EXCLUDED";
            this.chkCompaniesExcluded.Location = new System.Drawing.Point(3, 133);
            this.chkCompaniesExcluded.Name = "chkCompaniesExcluded";
            this.chkCompaniesExcluded.Properties.Caption = "Companies in list are exclusions";
            this.chkCompaniesExcluded.Size = new System.Drawing.Size(414, 20);
            this.chkCompaniesExcluded.TabIndex = 17;
            // 
            // grdCompanies
            // 
            this.grdCompanies.CanMerge = false;
            this.grdCompanies.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {
                    };
            this.grdCompanies.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("COMPANY_ID", "Company", new string[] {
                            "SELECT c.id,CAST(c.code AS VARCHAR(30))||\' \'||c.description",
                            "FROM companies c",
                            "!!VisibilityChildFilter",
                            "ORDER BY c.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "No company", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdCompanies.DbController = this.dbController;
            this.grdCompanies.DbTableName = "PROMOTION_COMPANIES";
            this.grdCompanies.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdCompanies.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdCompanies.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdCompanies.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdCompanies.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdCompanies.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdCompanies.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdCompanies.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdCompanies.ForeignKeyField = "PROMOTION_ID";
            this.grdCompanies.Location = new System.Drawing.Point(3, 3);
            this.grdCompanies.MainView = this.gvCompanies;
            this.grdCompanies.Name = "grdCompanies";
            this.grdCompanies.OrderBy = "c.code";
            this.grdCompanies.Size = new System.Drawing.Size(338, 124);
            this.grdCompanies.TabIndex = 15;
            this.grdCompanies.UseEmbeddedNavigator = true;
            this.grdCompanies.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCompanies});
            // 
            // gvCompanies
            // 
            this.gvCompanies.GridControl = this.grdCompanies;
            this.gvCompanies.Name = "gvCompanies";
            this.gvCompanies.OptionsCustomization.AllowFilter = false;
            this.gvCompanies.OptionsCustomization.AllowGroup = false;
            this.gvCompanies.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvCompanies.OptionsView.ShowGroupPanel = false;
            // 
            // grdPromotionExclusions
            // 
            this.grdPromotionExclusions.CanMerge = false;
            this.grdPromotionExclusions.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {
                    };
            this.grdPromotionExclusions.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("EXCLUDED_PROMOTION_ID", "Blocked promotions", new string[] {
                            "SELECT ",
                            "px.id,",
                            "px.code||\' \'||COALESCE(lol.description, lsl.description, px.description)",
                            "FROM promotions px",
                            "LEFT JOIN lan_promotions lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = px.id)",
                            "LEFT JOIN lan_promotions lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = px.id)",
                            "WHERE px.is_valid=1",
                            "!!VisibilityChildFilter",
                            "ORDER BY px.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("EXCLUSION_BEHAVIOR", "Behavior", null, QUAVORIX.Admin.Components.DbSearchMode.Like, new QUAVORIX.Admin.Components.ComboItem[] {
                            new QUAVORIX.Admin.Components.ComboItem(1, "Exclude articles and menus"),
                            new QUAVORIX.Admin.Components.ComboItem(2, "Block promotion")}, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.List, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdPromotionExclusions.DbController = this.dbController;
            this.grdPromotionExclusions.DbTableName = "PROMOTION_EXCLUSIONS";
            this.grdPromotionExclusions.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdPromotionExclusions.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdPromotionExclusions.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdPromotionExclusions.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdPromotionExclusions.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdPromotionExclusions.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdPromotionExclusions.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdPromotionExclusions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdPromotionExclusions.ForeignKeyField = "PROMOTION_ID";
            this.grdPromotionExclusions.Location = new System.Drawing.Point(368, 3);
            this.grdPromotionExclusions.MainView = this.vwPromotionExclusions;
            this.grdPromotionExclusions.Name = "grdPromotionExclusions";
            this.grdPromotionExclusions.OrderBy = "px.code";
            this.grdPromotionExclusions.Size = new System.Drawing.Size(359, 124);
            this.grdPromotionExclusions.TabIndex = 16;
            this.grdPromotionExclusions.ToolTipController = this.toolTipController;
            this.grdPromotionExclusions.UseEmbeddedNavigator = true;
            this.grdPromotionExclusions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwPromotionExclusions});
            // 
            // vwPromotionExclusions
            // 
            this.vwPromotionExclusions.GridControl = this.grdPromotionExclusions;
            this.vwPromotionExclusions.Name = "vwPromotionExclusions";
            this.vwPromotionExclusions.OptionsCustomization.AllowFilter = false;
            this.vwPromotionExclusions.OptionsCustomization.AllowGroup = false;
            this.vwPromotionExclusions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwPromotionExclusions.OptionsView.ShowGroupPanel = false;
            this.vwPromotionExclusions.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwPromotionExclusions_InitNewRow);
            // 
            // toolTipController
            // 
            this.toolTipController.AutoPopDelay = 15000;
            this.toolTipController.CloseOnClick = DevExpress.Utils.DefaultBoolean.True;
            this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // PromotionConceptStoreList
            // 
            this.PromotionConceptStoreList.CanMerge = false;
            this.PromotionConceptStoreList.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {
                    };
            this.PromotionConceptStoreList.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("CONCEPT_STORE_ID", "ConceptStore", new string[] {
                            "SELECT CS.id, CS.code||\' \'||CS.description",
                            "FROM concept_stores CS",
                            "ORDER BY CS.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "No concept store", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.PromotionConceptStoreList.DbController = this.dbController;
            this.PromotionConceptStoreList.DbTableName = "PROMOTION_CONCEPTSTORES";
            this.PromotionConceptStoreList.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.PromotionConceptStoreList.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.PromotionConceptStoreList.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.PromotionConceptStoreList.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.PromotionConceptStoreList.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.PromotionConceptStoreList.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.PromotionConceptStoreList.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.PromotionConceptStoreList.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.PromotionConceptStoreList.ForeignKeyField = "PROMOTION_ID";
            this.PromotionConceptStoreList.Location = new System.Drawing.Point(19, 472);
            this.PromotionConceptStoreList.MainView = this.gridView1;
            this.PromotionConceptStoreList.Name = "PromotionConceptStoreList";
            this.PromotionConceptStoreList.OrderBy = "CS.code";
            this.PromotionConceptStoreList.Size = new System.Drawing.Size(338, 94);
            this.PromotionConceptStoreList.TabIndex = 18;
            this.PromotionConceptStoreList.UseEmbeddedNavigator = true;
            this.PromotionConceptStoreList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.PromotionConceptStoreList;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // chkSubsidiesExcluded
            // 
            this.chkSubsidiesExcluded.DbController = this.dbController;
            this.chkSubsidiesExcluded.DbFieldName = "SUBSIDIES_EXCLUDED";
            this.chkSubsidiesExcluded.Location = new System.Drawing.Point(381, 264);
            this.chkSubsidiesExcluded.Name = "chkSubsidiesExcluded";
            this.chkSubsidiesExcluded.Properties.Caption = "Subsidies in list are exclusions";
            this.chkSubsidiesExcluded.Size = new System.Drawing.Size(200, 20);
            this.chkSubsidiesExcluded.TabIndex = 14;
            // 
            // chkCostCentersExcluded
            // 
            this.chkCostCentersExcluded.DbController = this.dbController;
            this.chkCostCentersExcluded.DbFieldName = "COST_CENTERS_EXCLUDED";
            this.chkCostCentersExcluded.Location = new System.Drawing.Point(17, 264);
            this.chkCostCentersExcluded.Name = "chkCostCentersExcluded";
            this.chkCostCentersExcluded.Properties.Caption = "Cost centers in list are exclusions";
            this.chkCostCentersExcluded.Size = new System.Drawing.Size(200, 20);
            this.chkCostCentersExcluded.TabIndex = 13;
            // 
            // edActivationOrder
            // 
            this.edActivationOrder.DbController = this.dbController;
            this.edActivationOrder.DbFieldName = "ACTIVATION_ORDER";
            this.edActivationOrder.LabelControl = this.lblActivationOrder;
            this.edActivationOrder.Location = new System.Drawing.Point(487, 13);
            this.edActivationOrder.Name = "edActivationOrder";
            this.edActivationOrder.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edActivationOrder.Size = new System.Drawing.Size(80, 20);
            this.edActivationOrder.TabIndex = 3;
            // 
            // lblActivationOrder
            // 
            this.lblActivationOrder.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblActivationOrder.Appearance.Options.UseBackColor = true;
            this.lblActivationOrder.Appearance.Options.UseTextOptions = true;
            this.lblActivationOrder.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblActivationOrder.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblActivationOrder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblActivationOrder.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblActivationOrder.Location = new System.Drawing.Point(359, 13);
            this.lblActivationOrder.Name = "lblActivationOrder";
            this.lblActivationOrder.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblActivationOrder.Size = new System.Drawing.Size(120, 26);
            this.lblActivationOrder.TabIndex = 2;
            this.lblActivationOrder.Text = "Activation order";
            this.lblActivationOrder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblActivationOrder.Visible = false;
            // 
            // grdSubsidies
            // 
            this.grdSubsidies.CanMerge = false;
            this.grdSubsidies.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {
                    };
            this.grdSubsidies.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SUBSIDY_ID", "Subsidy", new string[] {
                            "SELECT ",
                            "s.id,",
                            "CAST(s.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description, s.description)",
                            "FROM subsidies s ",
                            "LEFT JOIN lan_subsidies lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = s.id)",
                            "LEFT JOIN lan_subsidies lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = s.id)",
                            "WHERE s.is_valid = 1 !!VisibilityChildFilter",
                            "ORDER BY s.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "No subsidy", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdSubsidies.DbController = this.dbController;
            this.grdSubsidies.DbTableName = "PROMOTION_SUBSIDIES";
            this.grdSubsidies.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdSubsidies.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdSubsidies.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdSubsidies.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdSubsidies.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdSubsidies.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdSubsidies.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdSubsidies.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdSubsidies.ForeignKeyField = "PROMOTION_ID";
            this.grdSubsidies.Location = new System.Drawing.Point(383, 134);
            this.grdSubsidies.MainView = this.gvSusidies;
            this.grdSubsidies.Name = "grdSubsidies";
            this.grdSubsidies.OrderBy = "s.code";
            this.grdSubsidies.Size = new System.Drawing.Size(366, 124);
            this.grdSubsidies.TabIndex = 12;
            this.grdSubsidies.UseEmbeddedNavigator = true;
            this.grdSubsidies.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvSusidies});
            // 
            // gvSusidies
            // 
            this.gvSusidies.GridControl = this.grdSubsidies;
            this.gvSusidies.Name = "gvSusidies";
            this.gvSusidies.OptionsCustomization.AllowFilter = false;
            this.gvSusidies.OptionsCustomization.AllowGroup = false;
            this.gvSusidies.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvSusidies.OptionsView.ShowGroupPanel = false;
            // 
            // grdCostCenters
            // 
            this.grdCostCenters.CanMerge = false;
            this.grdCostCenters.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {
                    };
            this.grdCostCenters.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("COST_CENTER_ID", "Cost center", new string[] {
                            "SELECT c.id,c.code||\' \'||c.description",
                            "FROM cost_centers c",
                            "WHERE !!VisibilityChildFilter",
                            "ORDER BY c.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "No cost center", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdCostCenters.DbController = this.dbController;
            this.grdCostCenters.DbTableName = "PROMOTION_COST_CENTERS";
            this.grdCostCenters.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdCostCenters.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdCostCenters.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdCostCenters.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdCostCenters.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdCostCenters.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdCostCenters.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdCostCenters.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdCostCenters.ForeignKeyField = "PROMOTION_ID";
            this.grdCostCenters.Location = new System.Drawing.Point(19, 134);
            this.grdCostCenters.MainView = this.gvCostCenters;
            this.grdCostCenters.Name = "grdCostCenters";
            this.grdCostCenters.OrderBy = "c.code";
            this.grdCostCenters.Size = new System.Drawing.Size(338, 124);
            this.grdCostCenters.TabIndex = 11;
            this.grdCostCenters.UseEmbeddedNavigator = true;
            this.grdCostCenters.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCostCenters});
            // 
            // gvCostCenters
            // 
            this.gvCostCenters.GridControl = this.grdCostCenters;
            this.gvCostCenters.Name = "gvCostCenters";
            this.gvCostCenters.OptionsCustomization.AllowFilter = false;
            this.gvCostCenters.OptionsCustomization.AllowGroup = false;
            this.gvCostCenters.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gvCostCenters.OptionsView.ShowGroupPanel = false;
            // 
            // edToGuests
            // 
            this.edToGuests.DbController = this.dbController;
            this.edToGuests.DbFieldName = "TO_GUESTS";
            this.edToGuests.LabelControl = this.lblToGuests;
            this.edToGuests.Location = new System.Drawing.Point(487, 48);
            this.edToGuests.Name = "edToGuests";
            this.edToGuests.Size = new System.Drawing.Size(80, 20);
            this.edToGuests.TabIndex = 7;
            // 
            // lblToGuests
            // 
            this.lblToGuests.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblToGuests.Appearance.Options.UseBackColor = true;
            this.lblToGuests.Appearance.Options.UseTextOptions = true;
            this.lblToGuests.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblToGuests.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblToGuests.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblToGuests.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblToGuests.Location = new System.Drawing.Point(359, 45);
            this.lblToGuests.Name = "lblToGuests";
            this.lblToGuests.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblToGuests.Size = new System.Drawing.Size(114, 26);
            this.lblToGuests.TabIndex = 6;
            this.lblToGuests.Text = "To table guests";
            this.lblToGuests.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblToGuests.Visible = false;
            // 
            // edFromGuests
            // 
            this.edFromGuests.DbController = this.dbController;
            this.edFromGuests.DbFieldName = "FROM_GUESTS";
            this.edFromGuests.LabelControl = this.lblFromGuests;
            this.edFromGuests.Location = new System.Drawing.Point(136, 48);
            this.edFromGuests.Name = "edFromGuests";
            this.edFromGuests.Size = new System.Drawing.Size(72, 20);
            this.edFromGuests.TabIndex = 5;
            // 
            // lblFromGuests
            // 
            this.lblFromGuests.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblFromGuests.Appearance.Options.UseBackColor = true;
            this.lblFromGuests.Appearance.Options.UseTextOptions = true;
            this.lblFromGuests.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFromGuests.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFromGuests.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblFromGuests.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFromGuests.Location = new System.Drawing.Point(16, 45);
            this.lblFromGuests.Name = "lblFromGuests";
            this.lblFromGuests.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFromGuests.Size = new System.Drawing.Size(114, 26);
            this.lblFromGuests.TabIndex = 4;
            this.lblFromGuests.Text = "From table guests";
            this.lblFromGuests.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblFromGuests.Visible = false;
            // 
            // chkApplyToSubsidizedCustomers
            // 
            this.chkApplyToSubsidizedCustomers.DbController = this.dbController;
            this.chkApplyToSubsidizedCustomers.DbFieldName = "APPLY_TO_SUBSIDIZED_CUSTOMERS";
            this.chkApplyToSubsidizedCustomers.Location = new System.Drawing.Point(223, 84);
            this.chkApplyToSubsidizedCustomers.Name = "chkApplyToSubsidizedCustomers";
            this.chkApplyToSubsidizedCustomers.Properties.Caption = "Apply to subsidized customers";
            this.chkApplyToSubsidizedCustomers.Size = new System.Drawing.Size(200, 20);
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
        }
    }
}
