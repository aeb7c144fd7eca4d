/*
 * Builds the menu form's tabbed layout, binding editors and child grids to one shared dbController
 * on the MENUS table and wiring its record events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
namespace QUAVORIX.Admin

{
    public partial class MenusForm : QUAVORIX.Admin.Components.FormBase
    {
        /// <summary>
        /// Properties are set between the BeginInit/SuspendLayout calls and the matching
        /// EndInit/ResumeLayout calls, so layout and initialization run once at the end.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenusForm));
            lblDescription = new QUAVORIXLabelControl();
            lblCode = new QUAVORIXLabelControl();
            edCode = new DbTextEdit();
            cbMenuType = new DbComboBox();
            lblMenuType = new QUAVORIXLabelControl();
            chkValid = new DbCheckEdit();
            cbVisibilityCriteria = new DbSearchComboBox();
            lblVisibilityCriteria = new QUAVORIXLabelControl();
            grdMenuItems = new DbGrid();
            grpMenuSecItems = new DbGrid();
            vwMenuSecItems = new GridView();
            vwMenuItems = new GridView();
            chkPrintDetails = new DbCheckEdit();
            cbPricelevel = new DbSearchComboBox();
            lblPricelevel = new QUAVORIXLabelControl();
            chkExtendedSearch = new CheckEdit();
            medDescription = new DbMultiLanguageEdit();
            tabControl = new XtraTabControl();
            tabOtherParameters = new XtraTabPage();
            edPromptPrice = new DbCheckEdit();
            chkPromoBehaviour = new DbCheckEdit();
            lblNoDiscSupp = new QUAVORIXLabelControl();
            cbNoDiscSupp = new DbComboBox();
            panel1 = new PanelControl();
            grdMenuValidities = new DbGrid();
            vwMenuValidities = new GridView();
            grdBarcodes = new DbGrid();
            vwBarcodes = new GridView();
            btnCreateNewBarcode = new SimpleButton();
            edValidFrom = new DbDateEdit();
            lblValidFrom = new QUAVORIXLabelControl();
            lblValidTo = new QUAVORIXLabelControl();
            edValidTo = new DbDateEdit();
            chkNotReturnable = new DbCheckEdit();
            edLunchValue = new DbTextEdit();
            lblLunchValue = new QUAVORIXLabelControl();
            chkNoService = new DbCheckEdit();
            tabMainDefinitions = new XtraTabPage();
            lblGroupA = new QUAVORIXLabelControl();
            cbGroupA = new DbSearchComboBox();
            lblGroupB = new QUAVORIXLabelControl();
            cbGroupB = new DbSearchComboBox();
            lblGroupC = new QUAVORIXLabelControl();
            cbGroupC = new DbSearchComboBox();
            lblGroupD = new QUAVORIXLabelControl();
            cbGroupD = new DbSearchComboBox();
            cbSubsidyGroup = new DbSearchComboBox();
            lblSubsidyGroup = new QUAVORIXLabelControl();
            lblAbcGroup = new QUAVORIXLabelControl();
            cbAbcGroup = new DbSearchComboBox();
            tabMenuItems = new XtraTabPage();
            tabPrices = new XtraTabPage();
            layoutControl1 = new LayoutControl();
            cbReferenceShop = new DbSearchComboBox();
            grdPrices = new DbGrid();
            vwPrices = new GridView();
            edVat = new DbComboBox();
            lblVat = new QUAVORIXLabelControl();
            lcgPrices = new LayoutControlGroup();
            lciEdVat = new LayoutControlItem();
            lciRefShop = new LayoutControlItem();
            lciPromptPrice = new LayoutControlItem();
            lciHiddenPriceGrid = new LayoutControlItem();
            tabMenuGeneration = new XtraTabPage();
            lblBlockMenuDeconstruction = new QUAVORIXLabelControl();
            cbBlockMenuDeconstruction = new DbComboBox();
            toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            lblMenuGenerationOrder = new QUAVORIXLabelControl();
            edMenuGenerationOrder = new DbTextEdit();
            chkAutoMenuGeneration = new DbCheckEdit();
            grdMenuGenerationValidities = new DbGrid();
            vwMenuGenerationValidities = new GridView();
            tabImage = new XtraTabPage();
            tlcImages = new QUAVORIX.Admin.Components.QUAVORIXLayoutControl();
            cbImagePosition = new QUAVORIX.Admin.Components.DbComboBox();
            lblImagePosition = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            edHideDescriptionInABC = new QUAVORIX.Admin.Components.DbCheckEdit();
            edShowImageInKeys = new QUAVORIX.Admin.Components.DbCheckEdit();
            grdImages = new QUAVORIX.Admin.Components.QUAVORIXImagesGridControl();
            gvImages = new QUAVORIX.Admin.Components.QUAVORIXGridView();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            tlciShowImagesInKeys = new DevExpress.XtraLayout.LayoutControlItem();
            tlciHideDescriptionInABC = new DevExpress.XtraLayout.LayoutControlItem();
            tlcilblImagePosition = new DevExpress.XtraLayout.LayoutControlItem();
            tlcicbImagePosition = new DevExpress.XtraLayout.LayoutControlItem();
            tlciEmptySpace2 = new DevExpress.XtraLayout.EmptySpaceItem();
            tlciEmptySpace1 = new DevExpress.XtraLayout.EmptySpaceItem();
            tabMenuSwaps = new XtraTabPage();
            gbMenuSwaps = new GroupControl();
            grdMenuSwaps = new DbGrid();
            vwMenuSwaps = new GridView();
            edCanSwap = new DbCheckEdit();
            tabDietary = new XtraTabPage();
            gcDietary = new GroupControl();
            grdDietary = new DietaryGridControl();
            vwDietary = new QUAVORIXGridView();
            tabSupplements = new XtraTabPage();
            grdSupplements = new DbGrid();
            vwSupplements = new GridView();
            tabMediaDistribution = new XtraTabPage();
            mediaDistrListUserControlView = new MediaDistrListMediaUserControlView();
            ((System.ComponentModel.ISupportInitialize)(pnlControls)).BeginInit();
            pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbMenuType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkValid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdMenuItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpMenuSecItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwMenuSecItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwMenuItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkPrintDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbPricelevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkExtendedSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(medDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tabControl)).BeginInit();
            tabControl.SuspendLayout();
            tabOtherParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(edPromptPrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkPromoBehaviour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbNoDiscSupp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(panel1)).BeginInit();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdMenuValidities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwMenuValidities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdBarcodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwBarcodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edValidFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edValidFrom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edValidTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edValidTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkNotReturnable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edLunchValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkNoService.Properties)).BeginInit();
            tabMainDefinitions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbGroupA.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbGroupB.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbGroupC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbGroupD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbSubsidyGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cbAbcGroup.Properties)).BeginInit();
            tabMenuItems.SuspendLayout();
            tabPrices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbReferenceShop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdPrices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwPrices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edVat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lcgPrices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciEdVat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciRefShop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciPromptPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciHiddenPriceGrid)).BeginInit();
            tabMenuGeneration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbBlockMenuDeconstruction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edMenuGenerationOrder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chkAutoMenuGeneration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdMenuGenerationValidities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwMenuGenerationValidities)).BeginInit();
            tabImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(tlcImages)).BeginInit();
            tlcImages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cbImagePosition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edHideDescriptionInABC.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edShowImageInKeys.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grdImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gvImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tlciShowImagesInKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tlciHideDescriptionInABC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tlcilblImagePosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tlcicbImagePosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tlciEmptySpace2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(tlciEmptySpace1)).BeginInit();
            tabMenuSwaps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gbMenuSwaps)).BeginInit();
            gbMenuSwaps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdMenuSwaps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwMenuSwaps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(edCanSwap.Properties)).BeginInit();
            tabDietary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gcDietary)).BeginInit();
            gcDietary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdDietary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwDietary)).BeginInit();
            tabSupplements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdSupplements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(vwSupplements)).BeginInit();
            tabMediaDistribution.SuspendLayout();
            this.SuspendLayout();

            //
            // pnlControls
            //
            pnlControls.Controls.Add(tabControl);
            pnlControls.Size = new System.Drawing.Size(611, 526);
            pnlControls.TabIndex = 1;

            //
            // dbController
            //
            dbController.DbLanguageTableName = "LAN_MENUS";
            dbController.DbSearchTableAlias = "M";
            dbController.DbTableName = "MENUS";
            dbController.SearchColumnNames = new string[] {
            "Group",
            "Code",
            "Description"};
            dbController.SearchStatement = new string[] {
            "SELECT ",
            "m.id,",
            "g.code group_code, ",
            "m.code,",
            "COALESCE(lol.description, lsl.description, m.description), ",
            "!!ReadOnlyVisibility(m.)",
            "FROM menus m ",
            "LEFT JOIN lan_menus lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = m.id)",
            "LEFT JOIN lan_menus lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = m.id)",
            "LEFT JOIN groups g ON g.id = m.group_a_id",
            "WHERE 1=1",
            "!!VisibilityChildFilter(m.)",
            "ORDER BY g.code, m.code"};
            dbController.AfterInsert += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.DbController_AfterInsert);
            dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.dbController_AssignUnboundedControls);
            dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsert);
            dbController.BeforeUpdate += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeUpdate);
            dbController.AfterUpdate += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_AfterUpdate);
            dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.dbController_CustomizeSearch);
            dbController.SaveExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_SaveExtraRecordData);

            //
            // lblDescription
            //
            lblDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblDescription.Appearance.Options.UseBackColor = true;
            lblDescription.Appearance.Options.UseTextOptions = true;
            lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblDescription.Location = new System.Drawing.Point(15, 41);
            lblDescription.Name = "lblDescription";
            lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblDescription.Size = new System.Drawing.Size(106, 26);
            lblDescription.TabIndex = 3;
            lblDescription.Text = "Description";
            lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // lblCode
            //
            lblCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblCode.Appearance.Options.UseBackColor = true;
            lblCode.Appearance.Options.UseTextOptions = true;
            lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCode.Location = new System.Drawing.Point(15, 13);
            lblCode.Name = "lblCode";
            lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblCode.Size = new System.Drawing.Size(106, 26);
            lblCode.TabIndex = 0;
            lblCode.Text = "Code";
            lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // edCode
            //
            edCode.DbController = dbController;
            edCode.DbFieldName = "CODE";
            edCode.LabelControl = lblCode;
            edCode.Location = new System.Drawing.Point(125, 16);
            edCode.Name = "edCode";
            edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            edCode.Size = new System.Drawing.Size(136, 20);
            edCode.TabIndex = 1;

            //
            // cbMenuType
            //
            cbMenuType.ComboFillSql = null;
            cbMenuType.DbController = dbController;
            cbMenuType.DbFieldName = "MENU_TYPE";
            cbMenuType.LabelControl = lblMenuType;
            cbMenuType.Location = new System.Drawing.Point(125, 100);
            cbMenuType.Name = "cbMenuType";
            cbMenuType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbMenuType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Calculate article price from menu price - Best price for customer", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Calculate article price from menu price - Always Menu price", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Calculate menu price from article prices", 2, -1)});
            cbMenuType.Properties.PopupSizeable = true;
            cbMenuType.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            cbMenuType.Size = new System.Drawing.Size(325, 20);
            cbMenuType.TabIndex = 9;
            cbMenuType.SelectedIndexChanged += new System.EventHandler(this.cbMenuType_SelectedIndexChanged);

            //
            // lblMenuType
            //
            lblMenuType.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblMenuType.Appearance.Options.UseBackColor = true;
            lblMenuType.Appearance.Options.UseTextOptions = true;
            lblMenuType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblMenuType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblMenuType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblMenuType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblMenuType.Location = new System.Drawing.Point(15, 97);
            lblMenuType.Name = "lblMenuType";
            lblMenuType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblMenuType.Size = new System.Drawing.Size(106, 26);
            lblMenuType.TabIndex = 8;
            lblMenuType.Text = "Menu type";
            lblMenuType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // chkValid
            //
            chkValid.DbController = dbController;
            chkValid.DbFieldName = "IS_VALID";
            chkValid.DefaultValue = true;
            chkValid.Location = new System.Drawing.Point(415, 17);
            chkValid.Name = "chkValid";
            chkValid.Properties.Caption = "Menu valid";
            chkValid.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            chkValid.Size = new System.Drawing.Size(180, 19);
            chkValid.TabIndex = 2;

            //
            // cbVisibilityCriteria
            //
            cbVisibilityCriteria.AlphanumericSort = true;
            cbVisibilityCriteria.ComboFillSql = new string[] {
            "SELECT ",
            "visibility_criteria.id,",
            "visibility_criteria.code,",
            "visibility_criteria.description,",
            "  !!ReadOnlyVisibilityTable",
            "FROM visibility_criteria",
            "LEFT OUTER JOIN visibility_categories vc ON ",
            "  visibility_criteria.visibility_category_id = vc.id",
            "WHERE",
            "  COALESCE (vc.apply_articles, 1) = 1",
            "!!VisibilityTableFilter",
            ""};
            cbVisibilityCriteria.DbController = dbController;
            cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            cbVisibilityCriteria.EditWidth = 80;
            cbVisibilityCriteria.LabelControl = lblVisibilityCriteria;
            cbVisibilityCriteria.Location = new System.Drawing.Point(125, 72);
            cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbVisibilityCriteria.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            cbVisibilityCriteria.Size = new System.Drawing.Size(265, 20);
            cbVisibilityCriteria.TabIndex = 6;
            cbVisibilityCriteria.ToOpenFormName = null;
            cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);

            //
            // lblVisibilityCriteria
            //
            lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblVisibilityCriteria.Location = new System.Drawing.Point(15, 69);
            lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblVisibilityCriteria.Size = new System.Drawing.Size(106, 26);
            lblVisibilityCriteria.TabIndex = 5;
            lblVisibilityCriteria.Text = "Visibility criteria";
            lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // grdMenuItems
            //
            grdMenuItems.CanMerge = false;
            grdMenuItems.ChildGrids = new DbGrid[] {
            grpMenuSecItems};
            grdMenuItems.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("ARTICLE_ID", "Article", new string[] {
                "SELECT a.id,",
                "a.code,",
                "COALESCE(losa.description, lola.description, lssa.description, lsla.description, a.short_description, a.description) AS description",
                "FROM articles a",
                "LEFT JOIN lan_articles lola ON (lola.field_name = 'DESCRIPTION' AND lola.language_id = !!CurrentLanguageID AND lola.parent_id = a.id) ",
                "LEFT JOIN lan_articles losa ON (losa.field_name = 'SHORT_DESCRIPTION' AND losa.language_id = !!CurrentLanguageID AND losa.parent_id = a.id) ",
                "LEFT JOIN lan_articles lsla ON (lsla.field_name = 'DESCRIPTION' AND lsla.language_id = !!MainLanguageID AND lsla.parent_id = a.id) ",
                "LEFT JOIN lan_articles lssa ON (lssa.field_name = 'SHORT_DESCRIPTION' AND lssa.language_id = !!MainLanguageID AND lssa.parent_id = a.id) ",
                "WHERE 1=1 ",
                "!!MenuItemsFilter",
                "AND a.is_addition=0",
                "AND a.is_supplement=0",
                "ORDER BY a.code"}, DbSearchMode.None, null, "", null, false, 10023, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("UOM_UNIT_ID", "Unit of measure", new string[] {
                "SELECT uom_units.id, uom_units.display_description",
                "FROM uom_units",
                "ORDER BY uom_units.is_default, uom_units.factor"}, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("POPUP_LAYER_ID", "PopupLayer", new string[] {
                "SELECT pop.id, ",
                "pop.code,",
                "COALESCE(lolpop.description, lslpop.description, pop.description) ",
                "FROM popup_layers pop",
                "LEFT JOIN lan_popup_layers lolpop ON (lolpop.field_name = 'DESCRIPTION' AND lolpop.language_id = !!CurrentLanguageID AND lolpop.parent_id = pop.id) ",
                "LEFT JOIN lan_popup_layers lslpop ON (lslpop.field_name = 'DESCRIPTION' AND lslpop.language_id = !!MainLanguageID AND lslpop.parent_id = pop.id) ",
                "WHERE 1=1 ",
                "!!MenuItemsFilter",
                "ORDER BY pop.code"}, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("PRICE", "Article price", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("LINE_TYPE", "Price type", null, DbSearchMode.None, new ComboItem[] {
                new ComboItem(1, "Price from item price"),
                new ComboItem(2, "Price from menu pricelevel")}, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("COURSE_ID", "Default course", new string[] {
                "SELECT c.id, ",
                "CAST(c.course_order AS VARCHAR(30))||' '||COALESCE(lolc.description, lslc.description, c.indicator_text)",
                "FROM courses c ",
                "LEFT JOIN lan_courses lolc ON (lolc.field_name = 'INDICATOR_TEXT' AND lolc.language_id = !!CurrentLanguageID AND lolc.parent_id = c.id)",
                "LEFT JOIN lan_courses lslc ON (lslc.field_name = 'INDICATOR_TEXT' AND lslc.language_id = !!MainLanguageID AND lslc.parent_id = c.id)",
                "WHERE 1=1",
                "ORDER BY c.course_order"}, DbSearchMode.None, null, "None", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("ORDER_NUM", "", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.FromArgb(243, 199, 137), GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("POPUP_MIN_QTY", "Min.popup qty", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("POPUP_MAX_QTY", "Max.popup qty", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            grdMenuItems.DbController = dbController;
            grdMenuItems.DbTableName = "MENU_ITEMS";
            grdMenuItems.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdMenuItems.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdMenuItems.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdMenuItems.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdMenuItems.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdMenuItems.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdMenuItems.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdMenuItems.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdMenuItems.ForeignKeyField = "MENU_ID";
            grdMenuItems.Location = new System.Drawing.Point(10, 15);
            grdMenuItems.MainView = vwMenuItems;
            grdMenuItems.Name = "grdMenuItems";
            grdMenuItems.OrderBy = "order_num";
            grdMenuItems.Size = new System.Drawing.Size(585, 476);
            grdMenuItems.TabIndex = 9;
            grdMenuItems.UseEmbeddedNavigator = true;
            grdMenuItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {vwMenuItems});

            //
            // grpMenuSecItems
            //
            grpMenuSecItems.CanMerge = false;
            grpMenuSecItems.ChildGrids = new DbGrid[0];
            grpMenuSecItems.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("ARTICLE_ID", "Addition article", new string[] {
                "SELECT a.id,",
                "a.code,",
                "COALESCE(losad.description, lolad.description, lssad.description, lslad.description, a.short_description, a.description) AS description",
                "FROM articles a",
                "LEFT JOIN lan_articles lolad ON (lolad.field_name = 'DESCRIPTION' AND lolad.language_id = !!CurrentLanguageID AND lolad.parent_id = a.id) ",
                "LEFT JOIN lan_articles losad ON (losad.field_name = 'SHORT_DESCRIPTION' AND losad.language_id = !!CurrentLanguageID AND losad.parent_id = a.id) ",
                "LEFT JOIN lan_articles lslad ON (lslad.field_name = 'DESCRIPTION' AND lslad.language_id = !!MainLanguageID AND lslad.parent_id = a.id) ",
                "LEFT JOIN lan_articles lssad ON (lssad.field_name = 'SHORT_DESCRIPTION' AND lssad.language_id = !!MainLanguageID AND lssad.parent_id = a.id) ",
                "WHERE 1=1 ",
                "!!MenuItemsFilter",
                "AND a.is_addition=1",
                "ORDER BY a.code"}, DbSearchMode.None, null, "", null, false, 10023, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("POPUP_LAYER_ID", "Popup layer for additions/comments", new string[] {
                "SELECT pop.id, ",
                "pop.code,",
                "COALESCE(lolpopad.description, lslpopad.description, pop.description) ",
                "FROM popup_layers pop",
                "LEFT JOIN lan_popup_layers lolpopad ON (lolpopad.field_name = 'DESCRIPTION' AND lolpopad.language_id = !!CurrentLanguageID AND lolpopad.parent_id = pop.id) ",
                "LEFT JOIN lan_popup_layers lslpopad ON (lslpopad.field_name = 'DESCRIPTION' AND lslpopad.language_id = !!MainLanguageID AND lslpopad.parent_id = pop.id) ",
                "WHERE 1=1 ",
                "!!MenuItemsFilter",
                "ORDER BY pop.code"}, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.Int, false, DbSortMode.Default),
            new GridColumnData("ORDER_NUM", "", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Hidden, null, System.Drawing.Color.Red, GridColumnFieldTypes.Int, false, DbSortMode.Default)});
            grpMenuSecItems.DbController = null;
            grpMenuSecItems.DbTableName = "MENU_SECONDARY_ITEMS";
            grpMenuSecItems.EmbeddedNavigator.Buttons.Append.Visible = false;
            grpMenuSecItems.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grpMenuSecItems.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grpMenuSecItems.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grpMenuSecItems.EmbeddedNavigator.Buttons.Next.Visible = false;
            grpMenuSecItems.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grpMenuSecItems.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grpMenuSecItems.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grpMenuSecItems.ForeignKeyField = "MENU_ITEM_ID";
            grpMenuSecItems.Location = new System.Drawing.Point(0, 0);
            grpMenuSecItems.MainView = vwMenuSecItems;
            grpMenuSecItems.Name = "grpMenuSecItems";
            grpMenuSecItems.OrderBy = "order_num";
            grpMenuSecItems.Size = new System.Drawing.Size(400, 200);
            grpMenuSecItems.TabIndex = 0;
            grpMenuSecItems.UseEmbeddedNavigator = true;
            grpMenuSecItems.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {vwMenuSecItems});

            //
            // vwMenuSecItems
            //
            vwMenuSecItems.GridControl = grpMenuSecItems;
            vwMenuSecItems.Name = "vwMenuSecItems";
            vwMenuSecItems.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwMenuSecItems_InitNewRow);

            //
            // vwMenuItems
            //
            vwMenuItems.GridControl = grdMenuItems;
            vwMenuItems.Name = "vwMenuItems";
            vwMenuItems.OptionsCustomization.AllowColumnMoving = false;
            vwMenuItems.OptionsCustomization.AllowFilter = false;
            vwMenuItems.OptionsCustomization.AllowGroup = false;
            vwMenuItems.OptionsCustomization.AllowSort = false;
            vwMenuItems.OptionsDetail.AllowExpandEmptyDetails = true;
            vwMenuItems.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            vwMenuItems.OptionsDetail.AllowZoomDetail = false;
            vwMenuItems.OptionsMenu.EnableColumnMenu = false;
            vwMenuItems.OptionsMenu.EnableFooterMenu = false;
            vwMenuItems.OptionsMenu.EnableGroupPanelMenu = false;
            vwMenuItems.OptionsPrint.ExpandAllDetails = true;
            vwMenuItems.OptionsView.EnableAppearanceEvenRow = true;
            vwMenuItems.OptionsView.EnableAppearanceOddRow = true;
            vwMenuItems.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            vwMenuItems.OptionsView.ShowGroupPanel = false;
            vwMenuItems.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwMenuItems_CustomDrawCell);
            vwMenuItems.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.vwMenuItems_RowStyle);
            vwMenuItems.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwMenuItems_ShowingEditor);
            vwMenuItems.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwMenuItems_InitNewRow);
            vwMenuItems.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.vwMenuItems_FocusedRowChanged);
            vwMenuItems.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.vwMenuItems_FocusedColumnChanged);
            vwMenuItems.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwMenuItems_CellValueChanged);

            //
            // chkPrintDetails
            //
            chkPrintDetails.DbController = dbController;
            chkPrintDetails.DbFieldName = "PRINT_DETAILS";
            chkPrintDetails.DefaultValue = true;
            chkPrintDetails.Location = new System.Drawing.Point(10, 14);
            chkPrintDetails.Name = "chkPrintDetails";
            chkPrintDetails.Properties.Caption = "Print articles";
            chkPrintDetails.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            chkPrintDetails.Size = new System.Drawing.Size(223, 19);
            chkPrintDetails.TabIndex = 0;

            //
            // cbPricelevel
            //
            cbPricelevel.AlphanumericSort = true;
            cbPricelevel.ComboFillSql = new string[] {
            "SELECT ",
            "pl.id,",
            "pl.code,",
            "COALESCE(lol.description, lsl.description, pl.description)",
            "FROM pricelevels pl",
            "LEFT JOIN lan_pricelevels lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
            "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
            "WHERE 1=1",
            "!!MenuItemsFilter"};
            cbPricelevel.DbController = dbController;
            cbPricelevel.DbFieldName = "PRICELEVEL_ID";
            cbPricelevel.EditWidth = 80;
            cbPricelevel.LabelControl = lblPricelevel;
            cbPricelevel.Location = new System.Drawing.Point(125, 128);
            cbPricelevel.Name = "cbPricelevel";
            cbPricelevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbPricelevel.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            cbPricelevel.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            cbPricelevel.Size = new System.Drawing.Size(325, 20);
            cbPricelevel.TabIndex = 11;
            cbPricelevel.ToOpenFormName = null;

            //
            // lblPricelevel
            //
            lblPricelevel.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblPricelevel.Appearance.Options.UseBackColor = true;
            lblPricelevel.Appearance.Options.UseTextOptions = true;
            lblPricelevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblPricelevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblPricelevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblPricelevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblPricelevel.Location = new System.Drawing.Point(15, 125);
            lblPricelevel.Name = "lblPricelevel";
            lblPricelevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblPricelevel.Size = new System.Drawing.Size(106, 26);
            lblPricelevel.TabIndex = 10;
            lblPricelevel.Text = "Pricelevel";
            lblPricelevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // chkExtendedSearch
            //
            chkExtendedSearch.Location = new System.Drawing.Point(415, 73);
            chkExtendedSearch.Name = "chkExtendedSearch";
            chkExtendedSearch.Properties.Caption = "Extended search";
            chkExtendedSearch.Size = new System.Drawing.Size(180, 19);
            chkExtendedSearch.TabIndex = 7;
            chkExtendedSearch.CheckedChanged += new System.EventHandler(this.chkExtendedSearch_CheckedChanged);

            //
            // medDescription
            //
            medDescription.DbController = dbController;
            medDescription.DbFieldName = "DESCRIPTION";
            medDescription.EditValue = "";
            medDescription.LabelControl = lblDescription;
            medDescription.Location = new System.Drawing.Point(125, 44);
            medDescription.Name = "medDescription";
            medDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            medDescription.Size = new System.Drawing.Size(325, 20);
            medDescription.TabIndex = 4;

            //
            // tabControl
            //
            tabControl.Location = new System.Drawing.Point(0, 0);
            tabControl.MultiLine = DevExpress.Utils.DefaultBoolean.True;
            tabControl.Name = "tabControl";
            tabControl.SelectedTabPage = tabOtherParameters;
            tabControl.Size = new System.Drawing.Size(611, 529);
            tabControl.TabIndex = 0;
            tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            tabMainDefinitions,
            tabMenuItems,
            tabPrices,
            tabOtherParameters,
            tabMenuGeneration,
            tabImage,
            tabMenuSwaps,
            tabDietary,
            tabSupplements,
            tabMediaDistribution});

            //
            // tabOtherParameters
            //
            tabOtherParameters.Controls.Add(chkPromoBehaviour);
            tabOtherParameters.Controls.Add(lblNoDiscSupp);
            tabOtherParameters.Controls.Add(cbNoDiscSupp);
            tabOtherParameters.Controls.Add(panel1);
            tabOtherParameters.Controls.Add(chkNotReturnable);
            tabOtherParameters.Controls.Add(edLunchValue);
            tabOtherParameters.Controls.Add(lblLunchValue);
            tabOtherParameters.Controls.Add(chkNoService);
            tabOtherParameters.Controls.Add(chkPrintDetails);
            tabOtherParameters.Name = "tabOtherParameters";
            tabOtherParameters.Size = new System.Drawing.Size(605, 479);
            tabOtherParameters.Text = "Other parameters";

            //
            // chkPromoBehaviour
            //
            chkPromoBehaviour.DbController = dbController;
            chkPromoBehaviour.DbFieldName = "PROMOTIONS_BEHAVIOUR";
            chkPromoBehaviour.Location = new System.Drawing.Point(10, 64);
            chkPromoBehaviour.Name = "chkPromoBehaviour";
            chkPromoBehaviour.Properties.Caption = "Excluded from promotions";
            chkPromoBehaviour.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            chkPromoBehaviour.Size = new System.Drawing.Size(165, 19);
            chkPromoBehaviour.TabIndex = 2;
            chkPromoBehaviour.ToolTip = "If checked the menu is excluded by all promotions";

            //
            // lblNoDiscSupp
            //
            lblNoDiscSupp.Appearance.Options.UseTextOptions = true;
            lblNoDiscSupp.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblNoDiscSupp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblNoDiscSupp.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblNoDiscSupp.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblNoDiscSupp.Location = new System.Drawing.Point(8, 144);
            lblNoDiscSupp.Name = "lblNoDiscSupp";
            lblNoDiscSupp.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblNoDiscSupp.Size = new System.Drawing.Size(115, 26);
            lblNoDiscSupp.TabIndex = 4;
            lblNoDiscSupp.Text = "Disc./Suppl. behaviour";
            lblNoDiscSupp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // cbNoDiscSupp
            //
            cbNoDiscSupp.ComboFillSql = null;
            cbNoDiscSupp.DbController = dbController;
            cbNoDiscSupp.DbFieldName = "DISCOUNT_SUPPLEMENT_BEHAVIOUR";
            cbNoDiscSupp.LabelControl = lblNoDiscSupp;
            cbNoDiscSupp.Location = new System.Drawing.Point(131, 148);
            cbNoDiscSupp.Name = "cbNoDiscSupp";
            cbNoDiscSupp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbNoDiscSupp.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Discounts and supplements allowed", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("No discounts", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("No supplements", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("No discounts No supplements", 3, -1)});
            cbNoDiscSupp.Properties.PopupSizeable = true;
            cbNoDiscSupp.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            cbNoDiscSupp.Size = new System.Drawing.Size(150, 20);
            cbNoDiscSupp.TabIndex = 5;

            //
            // panel1
            //
            panel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            panel1.Controls.Add(grdMenuValidities);
            panel1.Controls.Add(grdBarcodes);
            panel1.Controls.Add(btnCreateNewBarcode);
            panel1.Controls.Add(edValidFrom);
            panel1.Controls.Add(lblValidFrom);
            panel1.Controls.Add(lblValidTo);
            panel1.Controls.Add(edValidTo);
            panel1.Location = new System.Drawing.Point(3, 207);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(598, 291);
            panel1.TabIndex = 0;

            //
            // grdMenuValidities
            //
            grdMenuValidities.CanMerge = true;
            grdMenuValidities.ChildGrids = new DbGrid[0];
            grdMenuValidities.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("DAY_OF_WEEK", "Day of week", null, DbSearchMode.Equal, new ComboItem[] {
                new ComboItem(10, "Everyday"),
                new ComboItem(1, "Monday"),
                new ComboItem(2, "Tuesday"),
                new ComboItem(3, "Wednesday"),
                new ComboItem(4, "Thursday"),
                new ComboItem(5, "Friday"),
                new ComboItem(6, "Saturday"),
                new ComboItem(7, "Sunday"),
                new ComboItem(8, "Monday/Friday"),
                new ComboItem(9, "Weekend")}, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("START_TIME", "From time", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("END_TIME", "To time", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            grdMenuValidities.DbController = dbController;
            grdMenuValidities.DbTableName = "MENU_VALIDITIES";
            grdMenuValidities.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdMenuValidities.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdMenuValidities.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdMenuValidities.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdMenuValidities.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdMenuValidities.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdMenuValidities.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdMenuValidities.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdMenuValidities.ForeignKeyField = "MENU_ID";
            grdMenuValidities.Location = new System.Drawing.Point(6, 40);
            grdMenuValidities.MainView = vwMenuValidities;
            grdMenuValidities.Name = "grdMenuValidities";
            grdMenuValidities.OrderBy = "day_of_week,start_time";
            grdMenuValidities.Size = new System.Drawing.Size(308, 249);
            grdMenuValidities.TabIndex = 3;
            grdMenuValidities.UseEmbeddedNavigator = true;
            grdMenuValidities.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {vwMenuValidities});

            //
            // vwMenuValidities
            //
            vwMenuValidities.GridControl = grdMenuValidities;
            vwMenuValidities.Name = "vwMenuValidities";
            vwMenuValidities.OptionsCustomization.AllowFilter = false;
            vwMenuValidities.OptionsCustomization.AllowGroup = false;
            vwMenuValidities.OptionsMenu.EnableColumnMenu = false;
            vwMenuValidities.OptionsMenu.EnableFooterMenu = false;
            vwMenuValidities.OptionsMenu.EnableGroupPanelMenu = false;
            vwMenuValidities.OptionsView.EnableAppearanceEvenRow = true;
            vwMenuValidities.OptionsView.EnableAppearanceOddRow = true;
            vwMenuValidities.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            vwMenuValidities.OptionsView.ShowGroupPanel = false;

            //
            // grdBarcodes
            //
            grdBarcodes.CanMerge = false;
            grdBarcodes.ChildGrids = new DbGrid[0];
            grdBarcodes.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("BARCODE", "Barcode", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("DESCRIPTION", "Label", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            grdBarcodes.DbController = dbController;
            grdBarcodes.DbTableName = "MENU_BARCODES";
            grdBarcodes.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdBarcodes.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdBarcodes.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdBarcodes.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdBarcodes.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdBarcodes.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdBarcodes.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdBarcodes.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdBarcodes.ForeignKeyField = "MENU_ID";
            grdBarcodes.Location = new System.Drawing.Point(320, 64);
            grdBarcodes.MainView = vwBarcodes;
            grdBarcodes.Name = "grdBarcodes";
            grdBarcodes.OrderBy = "barcode";
            grdBarcodes.Size = new System.Drawing.Size(275, 225);
            grdBarcodes.TabIndex = 5;
            grdBarcodes.UseEmbeddedNavigator = true;
            grdBarcodes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {vwBarcodes});

            //
            // vwBarcodes
            //
            vwBarcodes.GridControl = grdBarcodes;
            vwBarcodes.Name = "vwBarcodes";
            vwBarcodes.OptionsCustomization.AllowFilter = false;
            vwBarcodes.OptionsCustomization.AllowGroup = false;
            vwBarcodes.OptionsMenu.EnableColumnMenu = false;
            vwBarcodes.OptionsMenu.EnableFooterMenu = false;
            vwBarcodes.OptionsMenu.EnableGroupPanelMenu = false;
            vwBarcodes.OptionsView.EnableAppearanceEvenRow = true;
            vwBarcodes.OptionsView.EnableAppearanceOddRow = true;
            vwBarcodes.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            vwBarcodes.OptionsView.ShowGroupPanel = false;

            //
            // btnCreateNewBarcode
            //
            btnCreateNewBarcode.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCreateNewBarcode.Location = new System.Drawing.Point(444, 37);
            btnCreateNewBarcode.Name = "btnCreateNewBarcode";
            btnCreateNewBarcode.Size = new System.Drawing.Size(150, 23);
            btnCreateNewBarcode.TabIndex = 4;
            btnCreateNewBarcode.Text = "Create new barcode";
            btnCreateNewBarcode.Click += new System.EventHandler(this.btnCreateNewBarcode_Click);

            //
            // edValidFrom
            //
            edValidFrom.DbController = dbController;
            edValidFrom.DbFieldName = "VALID_FROM";
            edValidFrom.DbValue = new System.DateTime(0L);
            edValidFrom.EditValue = new System.DateTime(0L);
            edValidFrom.LabelControl = lblValidFrom;
            edValidFrom.Location = new System.Drawing.Point(127, 14);
            edValidFrom.Name = "edValidFrom";
            edValidFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            edValidFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            edValidFrom.Properties.Mask.BeepOnError = true;
            edValidFrom.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            edValidFrom.Properties.NullDate = "";
            edValidFrom.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            edValidFrom.Size = new System.Drawing.Size(150, 20);
            edValidFrom.TabIndex = 0;

            //
            // lblValidFrom
            //
            lblValidFrom.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblValidFrom.Appearance.Options.UseBackColor = true;
            lblValidFrom.Appearance.Options.UseTextOptions = true;
            lblValidFrom.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblValidFrom.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblValidFrom.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblValidFrom.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblValidFrom.Location = new System.Drawing.Point(6, 10);
            lblValidFrom.Name = "lblValidFrom";
            lblValidFrom.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblValidFrom.Size = new System.Drawing.Size(115, 26);
            lblValidFrom.TabIndex = 0;
            lblValidFrom.Text = "Valid from";
            lblValidFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // lblValidTo
            //
            lblValidTo.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblValidTo.Appearance.Options.UseBackColor = true;
            lblValidTo.Appearance.Options.UseTextOptions = true;
            lblValidTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblValidTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblValidTo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblValidTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblValidTo.Location = new System.Drawing.Point(322, 10);
            lblValidTo.Name = "lblValidTo";
            lblValidTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblValidTo.Size = new System.Drawing.Size(115, 26);
            lblValidTo.TabIndex = 1;
            lblValidTo.Text = "Valid up to";
            lblValidTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // edValidTo
            //
            edValidTo.DbController = dbController;
            edValidTo.DbFieldName = "VALID_TO";
            edValidTo.DbValue = new System.DateTime(0L);
            edValidTo.EditValue = new System.DateTime(0L);
            edValidTo.LabelControl = lblValidTo;
            edValidTo.Location = new System.Drawing.Point(444, 14);
            edValidTo.Name = "edValidTo";
            edValidTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            edValidTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            edValidTo.Properties.Mask.BeepOnError = true;
            edValidTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            edValidTo.Properties.NullDate = "";
            edValidTo.Size = new System.Drawing.Size(150, 20);
            edValidTo.TabIndex = 2;

            //
            // chkNotReturnable
            //
            chkNotReturnable.DbController = dbController;
            chkNotReturnable.DbFieldName = "NOT_RETURNABLE";
            chkNotReturnable.Location = new System.Drawing.Point(10, 89);
            chkNotReturnable.Name = "chkNotReturnable";
            chkNotReturnable.Properties.Caption = "Not returnable";
            chkNotReturnable.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            chkNotReturnable.Size = new System.Drawing.Size(165, 19);
            chkNotReturnable.TabIndex = 3;

            //
            // edLunchValue
            //
            edLunchValue.DbController = dbController;
            edLunchValue.DbFieldName = "LUNCH_VALUE";
            edLunchValue.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            edLunchValue.LabelControl = lblLunchValue;
            edLunchValue.Location = new System.Drawing.Point(131, 174);
            edLunchValue.Name = "edLunchValue";
            edLunchValue.Properties.Appearance.Options.UseTextOptions = true;
            edLunchValue.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            edLunchValue.Properties.DisplayFormat.FormatString = "N";
            edLunchValue.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edLunchValue.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            edLunchValue.Size = new System.Drawing.Size(150, 20);
            edLunchValue.TabIndex = 7;

            //
            // lblLunchValue
            //
            lblLunchValue.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblLunchValue.Appearance.Options.UseBackColor = true;
            lblLunchValue.Appearance.Options.UseTextOptions = true;
            lblLunchValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblLunchValue.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblLunchValue.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblLunchValue.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblLunchValue.Location = new System.Drawing.Point(8, 170);
            lblLunchValue.Name = "lblLunchValue";
            lblLunchValue.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblLunchValue.Size = new System.Drawing.Size(115, 26);
            lblLunchValue.TabIndex = 6;
            lblLunchValue.Text = "Lunch value";
            lblLunchValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // chkNoService
            //
            chkNoService.DbController = dbController;
            chkNoService.DbFieldName = "NO_SERVICE";
            chkNoService.Location = new System.Drawing.Point(10, 39);
            chkNoService.Name = "chkNoService";
            chkNoService.Properties.Caption = "Excluded from service";
            chkNoService.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            chkNoService.Size = new System.Drawing.Size(223, 19);
            chkNoService.TabIndex = 1;

            //
            // tabMainDefinitions
            //
            tabMainDefinitions.Controls.Add(lblGroupA);
            tabMainDefinitions.Controls.Add(cbGroupA);
            tabMainDefinitions.Controls.Add(lblGroupB);
            tabMainDefinitions.Controls.Add(cbGroupB);
            tabMainDefinitions.Controls.Add(lblGroupC);
            tabMainDefinitions.Controls.Add(cbGroupC);
            tabMainDefinitions.Controls.Add(lblGroupD);
            tabMainDefinitions.Controls.Add(cbGroupD);
            tabMainDefinitions.Controls.Add(cbSubsidyGroup);
            tabMainDefinitions.Controls.Add(lblAbcGroup);
            tabMainDefinitions.Controls.Add(lblSubsidyGroup);
            tabMainDefinitions.Controls.Add(cbAbcGroup);
            tabMainDefinitions.Controls.Add(chkValid);
            tabMainDefinitions.Controls.Add(medDescription);
            tabMainDefinitions.Controls.Add(lblVisibilityCriteria);
            tabMainDefinitions.Controls.Add(lblPricelevel);
            tabMainDefinitions.Controls.Add(lblDescription);
            tabMainDefinitions.Controls.Add(cbPricelevel);
            tabMainDefinitions.Controls.Add(lblCode);
            tabMainDefinitions.Controls.Add(edCode);
            tabMainDefinitions.Controls.Add(cbVisibilityCriteria);
            tabMainDefinitions.Controls.Add(lblMenuType);
            tabMainDefinitions.Controls.Add(cbMenuType);
            tabMainDefinitions.Controls.Add(chkExtendedSearch);
            tabMainDefinitions.Name = "tabMainDefinitions";
            tabMainDefinitions.Size = new System.Drawing.Size(605, 479);
            tabMainDefinitions.Text = "Main definitions";

            //
            // lblGroupA
            //
            lblGroupA.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblGroupA.Appearance.Options.UseBackColor = true;
            lblGroupA.Appearance.Options.UseTextOptions = true;
            lblGroupA.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblGroupA.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblGroupA.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblGroupA.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblGroupA.Location = new System.Drawing.Point(15, 173);
            lblGroupA.Name = "lblGroupA";
            lblGroupA.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblGroupA.Size = new System.Drawing.Size(106, 26);
            lblGroupA.TabIndex = 12;
            lblGroupA.Text = "Group A";
            lblGroupA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // cbGroupA
            //
            cbGroupA.AlphanumericSort = true;
            cbGroupA.ComboFillSql = new string[] {
            "SELECT ",
            "g.id,",
            "g.code,",
            "COALESCE(lol.description, lsl.description, g.description) ",
            "FROM groups g ",
            "LEFT JOIN lan_groups lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)",
            "LEFT JOIN lan_groups lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)",
            "WHERE 1=1"};
            cbGroupA.DbController = dbController;
            cbGroupA.DbFieldName = "GROUP_A_ID";
            cbGroupA.EditValue = "";
            cbGroupA.EditWidth = 80;
            cbGroupA.LabelControl = lblGroupA;
            cbGroupA.Location = new System.Drawing.Point(125, 176);
            cbGroupA.Name = "cbGroupA";
            cbGroupA.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbGroupA.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            cbGroupA.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            cbGroupA.Size = new System.Drawing.Size(325, 20);
            cbGroupA.TabIndex = 13;
            cbGroupA.ToOpenFormName = "GroupsForm";

            //
            // lblGroupB
            //
            lblGroupB.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblGroupB.Appearance.Options.UseBackColor = true;
            lblGroupB.Appearance.Options.UseTextOptions = true;
            lblGroupB.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblGroupB.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblGroupB.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblGroupB.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblGroupB.Location = new System.Drawing.Point(15, 201);
            lblGroupB.Name = "lblGroupB";
            lblGroupB.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblGroupB.Size = new System.Drawing.Size(106, 26);
            lblGroupB.TabIndex = 14;
            lblGroupB.Text = "Group B";
            lblGroupB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // cbGroupB
            //
            cbGroupB.AlphanumericSort = true;
            cbGroupB.ComboFillSql = new string[] {
            "SELECT ",
            "g.id,",
            "g.code,",
            "COALESCE(lol.description, lsl.description, g.description) ",
            "FROM groups g ",
            "LEFT JOIN lan_groups lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)",
            "LEFT JOIN lan_groups lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)",
            "WHERE 1=1"};
            cbGroupB.DbController = dbController;
            cbGroupB.DbFieldName = "GROUP_B_ID";
            cbGroupB.EditValue = "";
            cbGroupB.EditWidth = 80;
            cbGroupB.LabelControl = lblGroupB;
            cbGroupB.Location = new System.Drawing.Point(125, 204);
            cbGroupB.Name = "cbGroupB";
            cbGroupB.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbGroupB.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            cbGroupB.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            cbGroupB.Size = new System.Drawing.Size(325, 20);
            cbGroupB.TabIndex = 15;
            cbGroupB.ToOpenFormName = "GroupsForm";

            //
            // lblGroupC
            //
            lblGroupC.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblGroupC.Appearance.Options.UseBackColor = true;
            lblGroupC.Appearance.Options.UseTextOptions = true;
            lblGroupC.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblGroupC.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblGroupC.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblGroupC.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblGroupC.Location = new System.Drawing.Point(15, 229);
            lblGroupC.Name = "lblGroupC";
            lblGroupC.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblGroupC.Size = new System.Drawing.Size(106, 26);
            lblGroupC.TabIndex = 16;
            lblGroupC.Text = "Group C";
            lblGroupC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // cbGroupC
            //
            cbGroupC.AlphanumericSort = true;
            cbGroupC.ComboFillSql = new string[] {
            "SELECT ",
            "g.id,",
            "g.code,",
            "COALESCE(lol.description, lsl.description, g.description) ",
            "FROM groups g ",
            "LEFT JOIN lan_groups lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)",
            "LEFT JOIN lan_groups lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)",
            "WHERE 1=1"};
            cbGroupC.DbController = dbController;
            cbGroupC.DbFieldName = "GROUP_C_ID";
            cbGroupC.EditValue = "";
            cbGroupC.EditWidth = 80;
            cbGroupC.LabelControl = lblGroupC;
            cbGroupC.Location = new System.Drawing.Point(125, 232);
            cbGroupC.Name = "cbGroupC";
            cbGroupC.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbGroupC.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            cbGroupC.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            cbGroupC.Size = new System.Drawing.Size(325, 20);
            cbGroupC.TabIndex = 17;
            cbGroupC.ToOpenFormName = "GroupsForm";

            //
            // lblGroupD
            //
            lblGroupD.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblGroupD.Appearance.Options.UseBackColor = true;
            lblGroupD.Appearance.Options.UseTextOptions = true;
            lblGroupD.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblGroupD.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblGroupD.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblGroupD.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblGroupD.Location = new System.Drawing.Point(15, 257);
            lblGroupD.Name = "lblGroupD";
            lblGroupD.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblGroupD.Size = new System.Drawing.Size(106, 26);
            lblGroupD.TabIndex = 18;
            lblGroupD.Text = "Group D";
            lblGroupD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // cbGroupD
            //
            cbGroupD.AlphanumericSort = true;
            cbGroupD.ComboFillSql = new string[] {
            "SELECT ",
            "g.id,",
            "g.code,",
            "COALESCE(lol.description, lsl.description, g.description) ",
            "FROM groups g ",
            "LEFT JOIN lan_groups lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)",
            "LEFT JOIN lan_groups lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)",
            "WHERE 1=1"};
            cbGroupD.DbController = dbController;
            cbGroupD.DbFieldName = "GROUP_D_ID";
            cbGroupD.EditValue = "";
            cbGroupD.EditWidth = 80;
            cbGroupD.LabelControl = lblGroupD;
            cbGroupD.Location = new System.Drawing.Point(125, 260);
            cbGroupD.Name = "cbGroupD";
            cbGroupD.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbGroupD.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            cbGroupD.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            cbGroupD.Size = new System.Drawing.Size(325, 20);
            cbGroupD.TabIndex = 19;
            cbGroupD.ToOpenFormName = "GroupsForm";

            //
            // cbSubsidyGroup
            //
            cbSubsidyGroup.AlphanumericSort = true;
            cbSubsidyGroup.ComboFillSql = new string[] {
            "SELECT ",
            "g.id,",
            "g.code,",
            "COALESCE(lol.description, lsl.description, g.description) ",
            "FROM groups g ",
            "LEFT JOIN lan_groups lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)",
            "LEFT JOIN lan_groups lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)",
            "WHERE 1=1"};
            cbSubsidyGroup.DbController = dbController;
            cbSubsidyGroup.DbFieldName = "SUBSIDY_GROUP_ID";
            cbSubsidyGroup.EditValue = "";
            cbSubsidyGroup.EditWidth = 80;
            cbSubsidyGroup.LabelControl = lblSubsidyGroup;
            cbSubsidyGroup.Location = new System.Drawing.Point(125, 288);
            cbSubsidyGroup.Name = "cbSubsidyGroup";
            cbSubsidyGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbSubsidyGroup.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            cbSubsidyGroup.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            cbSubsidyGroup.Size = new System.Drawing.Size(325, 20);
            cbSubsidyGroup.TabIndex = 21;
            cbSubsidyGroup.ToOpenFormName = "GroupsForm";

            //
            // lblSubsidyGroup
            //
            lblSubsidyGroup.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblSubsidyGroup.Appearance.Options.UseBackColor = true;
            lblSubsidyGroup.Appearance.Options.UseTextOptions = true;
            lblSubsidyGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblSubsidyGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblSubsidyGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblSubsidyGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblSubsidyGroup.Location = new System.Drawing.Point(15, 285);
            lblSubsidyGroup.Name = "lblSubsidyGroup";
            lblSubsidyGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblSubsidyGroup.Size = new System.Drawing.Size(106, 26);
            lblSubsidyGroup.TabIndex = 20;
            lblSubsidyGroup.Text = "Subsidy group";
            lblSubsidyGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // lblAbcGroup
            //
            lblAbcGroup.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblAbcGroup.Appearance.Options.UseBackColor = true;
            lblAbcGroup.Appearance.Options.UseTextOptions = true;
            lblAbcGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblAbcGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblAbcGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblAbcGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblAbcGroup.Location = new System.Drawing.Point(15, 313);
            lblAbcGroup.Name = "lblAbcGroup";
            lblAbcGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblAbcGroup.Size = new System.Drawing.Size(106, 26);
            lblAbcGroup.TabIndex = 22;
            lblAbcGroup.Text = "Abc group";
            lblAbcGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // cbAbcGroup
            //
            cbAbcGroup.AlphanumericSort = true;
            cbAbcGroup.ComboFillSql = new string[] {
            "SELECT ",
            "g.id,",
            "g.code,",
            "COALESCE(lol.description, lsl.description, g.description) ",
            "FROM groups g ",
            "LEFT JOIN lan_groups lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = g.id)",
            "LEFT JOIN lan_groups lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = g.id)",
            "WHERE 1=1"};
            cbAbcGroup.DbController = dbController;
            cbAbcGroup.DbFieldName = "ABC_GROUP_ID";
            cbAbcGroup.EditValue = "";
            cbAbcGroup.EditWidth = 80;
            cbAbcGroup.LabelControl = lblAbcGroup;
            cbAbcGroup.Location = new System.Drawing.Point(125, 316);
            cbAbcGroup.Name = "cbAbcGroup";
            cbAbcGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbAbcGroup.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            cbAbcGroup.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            cbAbcGroup.Size = new System.Drawing.Size(325, 20);
            cbAbcGroup.TabIndex = 23;
            cbAbcGroup.ToOpenFormName = "GroupsForm";

            //
            // tabMenuItems
            //
            tabMenuItems.Controls.Add(grdMenuItems);
            tabMenuItems.Name = "tabMenuItems";
            tabMenuItems.Size = new System.Drawing.Size(605, 479);
            tabMenuItems.Text = "Items";

            //
            // tabPrices
            //
            tabPrices.Controls.Add(layoutControl1);
            tabPrices.Name = "tabPrices";
            tabPrices.Size = new System.Drawing.Size(605, 479);
            tabPrices.Text = "Prices";

            //
            // layoutControl1
            //
            layoutControl1.Controls.Add(cbReferenceShop);
            layoutControl1.Controls.Add(edPromptPrice);
            layoutControl1.Controls.Add(grdPrices);
            layoutControl1.Controls.Add(edVat);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(608, 325, 763, 350);
            layoutControl1.Root = lcgPrices;
            layoutControl1.Size = new System.Drawing.Size(605, 479);
            layoutControl1.TabIndex = 12;

            //
            // cbReferenceShop
            //
            cbReferenceShop.AlphanumericSort = true;
            cbReferenceShop.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            cbReferenceShop.ComboFillSql = new string[] {
            "SELECT ",
            "\tid, code , description ",
            "FROM ",
            "\tshops ",
            "WHERE",
            "\t1=1 !!ShopsFilter"};
            cbReferenceShop.DbController = null;
            cbReferenceShop.DbFieldName = "UOM_GROUP_ID";
            cbReferenceShop.EditValue = "";
            cbReferenceShop.EditWidth = 80;
            cbReferenceShop.Location = new System.Drawing.Point(269, 36);
            cbReferenceShop.Name = "cbReferenceShop";
            cbReferenceShop.NullDescription = " ";
            cbReferenceShop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbReferenceShop.SearchColumnNames = new string[] {
            "Code",
            "Description"};
            cbReferenceShop.Size = new System.Drawing.Size(324, 20);
            cbReferenceShop.StyleController = layoutControl1;
            cbReferenceShop.TabIndex = 11;
            cbReferenceShop.ToOpenFormName = null;
            cbReferenceShop.EditValueChanged += new System.EventHandler(this.cbReferenceShop_SelectedIndexChanged);

            //
            // edPromptPrice
            //
            edPromptPrice.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            edPromptPrice.DbController = dbController;
            edPromptPrice.DbFieldName = "PROMPT_PRICE";
            edPromptPrice.Location = new System.Drawing.Point(269, 60);
            edPromptPrice.Name = "edPromptPrice";
            edPromptPrice.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            edPromptPrice.Properties.Appearance.Options.UseBackColor = true;
            edPromptPrice.Properties.Appearance.Options.UseFont = true;
            edPromptPrice.Properties.Caption = "Prompt price";
            edPromptPrice.Size = new System.Drawing.Size(324, 19);
            edPromptPrice.StyleController = layoutControl1;
            edPromptPrice.TabIndex = 8;

            //
            // grdPrices
            //
            grdPrices.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            grdPrices.CanMerge = true;
            grdPrices.ChildGrids = new DbGrid[0];
            grdPrices.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                "SELECT ",
                "pricelevels.id,",
                "pricelevels.code,",
                "COALESCE(lol.description, lsl.description, pricelevels.description)",
                "FROM pricelevels",
                "LEFT JOIN lan_pricelevels lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pricelevels.id)",
                "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pricelevels.id)",
                "WHERE 1=1",
                "ORDER BY pricelevels.code"}, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("PRICE", "Price", null, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("FORMULA", "Formula", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("READONLY", "Read Only", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, new string[] {
                "!!ReadOnlyPricelevelChildFilter"}, System.Drawing.Color.PeachPuff, GridColumnFieldTypes.Bool, false, DbSortMode.Default)});
            grdPrices.DbController = dbController;
            grdPrices.DbTableName = "MENU_PRICES";
            grdPrices.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdPrices.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdPrices.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdPrices.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdPrices.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdPrices.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdPrices.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdPrices.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdPrices.ForeignKeyField = "MENU_ID";
            grdPrices.Location = new System.Drawing.Point(269, 83);
            grdPrices.MainView = vwPrices;
            grdPrices.Name = "grdPrices";
            grdPrices.OrderBy = "pricelevels.code";
            grdPrices.Size = new System.Drawing.Size(324, 384);
            grdPrices.TabIndex = 9;
            grdPrices.UseEmbeddedNavigator = true;
            grdPrices.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {vwPrices});
            grdPrices.Visible = false;

            //
            // vwPrices
            //
            vwPrices.GridControl = grdPrices;
            vwPrices.Name = "vwPrices";
            vwPrices.OptionsCustomization.AllowFilter = false;
            vwPrices.OptionsCustomization.AllowGroup = false;
            vwPrices.OptionsCustomization.AllowSort = false;
            vwPrices.OptionsMenu.EnableColumnMenu = false;
            vwPrices.OptionsMenu.EnableFooterMenu = false;
            vwPrices.OptionsMenu.EnableGroupPanelMenu = false;
            vwPrices.OptionsView.EnableAppearanceEvenRow = true;
            vwPrices.OptionsView.EnableAppearanceOddRow = true;
            vwPrices.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            vwPrices.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            vwPrices.OptionsView.ShowGroupPanel = false;

            //
            // edVat
            //
            edVat.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            edVat.ComboFillSql = new string[] {
            "SELECT ",
            "v.id,",
            "CAST(v.code AS VARCHAR(30))||' '||COALESCE(lol.description, lsl.description, v.description, CAST(v.vat_percent AS VARCHAR(20)))",
            "FROM vats v",
            "LEFT JOIN lan_vats lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = v.id)",
            "LEFT JOIN lan_vats lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = v.id)",
            "WHERE 1=1",
            "!!VisibilityChildFilter",
            "!!MenuVatFilter",
            "ORDER BY v.code"};
            edVat.DbController = dbController;
            edVat.DbFieldName = "VAT_ID";
            edVat.EditValue = "";
            edVat.LabelControl = lblVat;
            edVat.Location = new System.Drawing.Point(269, 12);
            edVat.Name = "edVat";
            edVat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            edVat.Properties.PopupSizeable = true;
            edVat.Size = new System.Drawing.Size(324, 20);
            edVat.StyleController = layoutControl1;
            toolTipTitleItem1.Text = "Menu vat:";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "If setted, this vat will be used by all articles belonging to the menu instead of that is configured on the single article.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            edVat.SuperTip = superToolTip1;
            edVat.TabIndex = 2;

            //
            // lblVat
            //
            lblVat.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblVat.Appearance.Options.UseBackColor = true;
            lblVat.Appearance.Options.UseTextOptions = true;
            lblVat.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            lblVat.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblVat.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblVat.Location = new System.Drawing.Point(179, 11);
            lblVat.Name = "lblVat";
            lblVat.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblVat.Size = new System.Drawing.Size(85, 26);
            lblVat.TabIndex = 0;
            lblVat.Text = "Vat";
            lblVat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            //
            // lcgPrices
            //
            lcgPrices.CustomizationFormText = "lcgPrices";
            lcgPrices.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            lcgPrices.GroupBordersVisible = false;
            lcgPrices.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            lciEdVat,
            lciRefShop,
            lciPromptPrice,
            lciHiddenPriceGrid});
            lcgPrices.Name = "Root";
            lcgPrices.Size = new System.Drawing.Size(605, 479);
            lcgPrices.TextVisible = false;

            //
            // lciEdVat
            //
            lciEdVat.Control = edVat;
            lciEdVat.CustomizationFormText = "Vat:";
            lciEdVat.Location = new System.Drawing.Point(0, 0);
            lciEdVat.Name = "lciEdVat";
            lciEdVat.Size = new System.Drawing.Size(585, 24);
            lciEdVat.Text = "Vat:";
            lciEdVat.TextSize = new System.Drawing.Size(254, 13);

            //
            // lciRefShop
            //
            lciRefShop.Control = cbReferenceShop;
            lciRefShop.CustomizationFormText = "Ref. shop:";
            lciRefShop.Location = new System.Drawing.Point(0, 24);
            lciRefShop.Name = "lciRefShop";
            lciRefShop.Size = new System.Drawing.Size(585, 24);
            lciRefShop.Text = "Ref. shop:";
            lciRefShop.TextSize = new System.Drawing.Size(254, 13);

            //
            // lciPromptPrice
            //
            lciPromptPrice.Control = edPromptPrice;
            lciPromptPrice.CustomizationFormText = "Prompt Price:";
            lciPromptPrice.Location = new System.Drawing.Point(0, 48);
            lciPromptPrice.Name = "lciPromptPrice";
            lciPromptPrice.Size = new System.Drawing.Size(585, 23);
            lciPromptPrice.Text = "Prompt Price:";
            lciPromptPrice.TextSize = new System.Drawing.Size(254, 13);

            //
            // lciHiddenPriceGrid
            //
            lciHiddenPriceGrid.Control = grdPrices;
            lciHiddenPriceGrid.CustomizationFormText = "This grid is used as template for runtime grid creation";
            lciHiddenPriceGrid.Location = new System.Drawing.Point(0, 71);
            lciHiddenPriceGrid.Name = "lciHiddenPriceGrid";
            lciHiddenPriceGrid.Size = new System.Drawing.Size(585, 388);
            lciHiddenPriceGrid.Text = "This grid is used as template for runtime grid creation";
            lciHiddenPriceGrid.TextSize = new System.Drawing.Size(254, 13);
            lciHiddenPriceGrid.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInCustomization;

            //
            // tabMenuGeneration
            //
            tabMenuGeneration.Controls.Add(lblBlockMenuDeconstruction);
            tabMenuGeneration.Controls.Add(cbBlockMenuDeconstruction);
            tabMenuGeneration.Controls.Add(lblMenuGenerationOrder);
            tabMenuGeneration.Controls.Add(edMenuGenerationOrder);
            tabMenuGeneration.Controls.Add(chkAutoMenuGeneration);
            tabMenuGeneration.Controls.Add(grdMenuGenerationValidities);
            tabMenuGeneration.Name = "tabMenuGeneration";
            tabMenuGeneration.Size = new System.Drawing.Size(605, 479);
            tabMenuGeneration.Text = "Menu generation";

            //
            // lblBlockMenuDeconstruction
            //
            lblBlockMenuDeconstruction.Appearance.Options.UseTextOptions = true;
            lblBlockMenuDeconstruction.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblBlockMenuDeconstruction.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblBlockMenuDeconstruction.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblBlockMenuDeconstruction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblBlockMenuDeconstruction.Location = new System.Drawing.Point(11, 40);
            lblBlockMenuDeconstruction.Name = "lblBlockMenuDeconstruction";
            lblBlockMenuDeconstruction.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblBlockMenuDeconstruction.Size = new System.Drawing.Size(156, 26);
            lblBlockMenuDeconstruction.TabIndex = 21;
            lblBlockMenuDeconstruction.Text = "Block menu deconstruction";
            lblBlockMenuDeconstruction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // cbBlockMenuDeconstruction
            //
            cbBlockMenuDeconstruction.ComboFillSql = null;
            cbBlockMenuDeconstruction.DbController = dbController;
            cbBlockMenuDeconstruction.DbFieldName = "BLOCK_MENU_DECONSTRUCTION";
            cbBlockMenuDeconstruction.LabelControl = lblBlockMenuDeconstruction;
            cbBlockMenuDeconstruction.Location = new System.Drawing.Point(171, 44);
            cbBlockMenuDeconstruction.Name = "cbBlockMenuDeconstruction";
            cbBlockMenuDeconstruction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbBlockMenuDeconstruction.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("No Blocks", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Block deconstruction by functions", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Block deconstruction by promotions", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Block deconstruction by functions and promotions", 3, -1)});
            cbBlockMenuDeconstruction.Properties.PopupSizeable = true;
            cbBlockMenuDeconstruction.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            cbBlockMenuDeconstruction.Size = new System.Drawing.Size(147, 20);
            toolTipTitleItem3.Appearance.Image = QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem3.Appearance.Options.UseImage = true;
            toolTipTitleItem3.ImageOptions.Image = QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem3.Text = "Block menu deconstruction:";
            toolTipItem3.LeftIndent = 6;
            superToolTip2.Items.Add(toolTipTitleItem3);
            superToolTip2.Items.Add(toolTipItem3);
            cbBlockMenuDeconstruction.SuperTip = superToolTip2;
            cbBlockMenuDeconstruction.TabIndex = 22;
            cbBlockMenuDeconstruction.ToolTipController = toolTipController;

            //
            // toolTipController
            //
            toolTipController.CloseOnClick = DevExpress.Utils.DefaultBoolean.True;
            toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;

            //
            // lblMenuGenerationOrder
            //
            lblMenuGenerationOrder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblMenuGenerationOrder.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblMenuGenerationOrder.Appearance.Options.UseBackColor = true;
            lblMenuGenerationOrder.Appearance.Options.UseTextOptions = true;
            lblMenuGenerationOrder.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblMenuGenerationOrder.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblMenuGenerationOrder.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblMenuGenerationOrder.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblMenuGenerationOrder.Location = new System.Drawing.Point(365, 12);
            lblMenuGenerationOrder.Name = "lblMenuGenerationOrder";
            lblMenuGenerationOrder.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblMenuGenerationOrder.Size = new System.Drawing.Size(115, 26);
            lblMenuGenerationOrder.TabIndex = 20;
            lblMenuGenerationOrder.Text = "Menu generation order";
            lblMenuGenerationOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // edMenuGenerationOrder
            //
            edMenuGenerationOrder.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            edMenuGenerationOrder.DbController = dbController;
            edMenuGenerationOrder.DbFieldName = "MENU_GENERATION_ORDER";
            edMenuGenerationOrder.Location = new System.Drawing.Point(486, 13);
            edMenuGenerationOrder.Name = "edMenuGenerationOrder";
            edMenuGenerationOrder.Properties.Appearance.Options.UseTextOptions = true;
            edMenuGenerationOrder.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            edMenuGenerationOrder.Properties.AutoHeight = false;
            edMenuGenerationOrder.Size = new System.Drawing.Size(99, 26);
            toolTipTitleItem5.Appearance.Image = QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem5.Appearance.Options.UseImage = true;
            toolTipTitleItem5.ImageOptions.Image = QUAVORIX.Admin.Properties.Resources.About;
            toolTipTitleItem5.Text = "Menu Generation Order";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "This value determines the generation order of the menu in respect to the promotion. If has the same effect like the Activation Order field in the Promotions definition page.";
            superToolTip3.Items.Add(toolTipTitleItem5);
            superToolTip3.Items.Add(toolTipItem5);
            edMenuGenerationOrder.SuperTip = superToolTip3;
            edMenuGenerationOrder.TabIndex = 19;
            edMenuGenerationOrder.ToolTipController = toolTipController;

            //
            // chkAutoMenuGeneration
            //
            chkAutoMenuGeneration.DbController = dbController;
            chkAutoMenuGeneration.DbFieldName = "AUTO_MENU_GENERATION";
            chkAutoMenuGeneration.Location = new System.Drawing.Point(11, 16);
            chkAutoMenuGeneration.Name = "chkAutoMenuGeneration";
            chkAutoMenuGeneration.Properties.Caption = "Generate menu from articles";
            chkAutoMenuGeneration.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
            chkAutoMenuGeneration.Size = new System.Drawing.Size(223, 19);
            chkAutoMenuGeneration.TabIndex = 6;
            chkAutoMenuGeneration.ToolTip = "For a correct use of this flag the menu price is mandatory and the sum of the articles price must be greater then menu price";
            chkAutoMenuGeneration.ToolTipController = toolTipController;
            chkAutoMenuGeneration.CheckedChanged += new System.EventHandler(this.AutoMenuGeneration_CheckedChanged);

            //
            // grdMenuGenerationValidities
            //
            grdMenuGenerationValidities.CanMerge = true;
            grdMenuGenerationValidities.ChildGrids = new DbGrid[0];
            grdMenuGenerationValidities.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("DAY_OF_WEEK", "Day of week", null, DbSearchMode.Equal, new ComboItem[] {
                new ComboItem(10, "Everyday"),
                new ComboItem(1, "Monday"),
                new ComboItem(2, "Tuesday"),
                new ComboItem(3, "Wednesday"),
                new ComboItem(4, "Thursday"),
                new ComboItem(5, "Friday"),
                new ComboItem(6, "Saturday"),
                new ComboItem(7, "Sunday"),
                new ComboItem(8, "Monday/Friday"),
                new ComboItem(9, "Weekend")}, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("START_TIME", "From time", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("END_TIME", "To time", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Transparent, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            grdMenuGenerationValidities.DbController = dbController;
            grdMenuGenerationValidities.DbTableName = "MENU_GEN_VALIDITIES";
            grdMenuGenerationValidities.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdMenuGenerationValidities.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdMenuGenerationValidities.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdMenuGenerationValidities.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdMenuGenerationValidities.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdMenuGenerationValidities.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdMenuGenerationValidities.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdMenuGenerationValidities.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdMenuGenerationValidities.ForeignKeyField = "MENU_ID";
            grdMenuGenerationValidities.Location = new System.Drawing.Point(11, 79);
            grdMenuGenerationValidities.MainView = vwMenuGenerationValidities;
            grdMenuGenerationValidities.Name = "grdMenuGenerationValidities";
            grdMenuGenerationValidities.OrderBy = "day_of_week,start_time";
            grdMenuGenerationValidities.Size = new System.Drawing.Size(308, 249);
            grdMenuGenerationValidities.TabIndex = 15;
            grdMenuGenerationValidities.UseEmbeddedNavigator = true;
            grdMenuGenerationValidities.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {vwMenuGenerationValidities});
            grdMenuGenerationValidities.EnabledChanged += new System.EventHandler(this.AutoMenuGeneration_CheckedChanged);

            //
            // vwMenuGenerationValidities
            //
            vwMenuGenerationValidities.GridControl = grdMenuGenerationValidities;
            vwMenuGenerationValidities.Name = "vwMenuGenerationValidities";
            vwMenuGenerationValidities.OptionsCustomization.AllowFilter = false;
            vwMenuGenerationValidities.OptionsCustomization.AllowGroup = false;
            vwMenuGenerationValidities.OptionsMenu.EnableColumnMenu = false;
            vwMenuGenerationValidities.OptionsMenu.EnableFooterMenu = false;
            vwMenuGenerationValidities.OptionsMenu.EnableGroupPanelMenu = false;
            vwMenuGenerationValidities.OptionsView.EnableAppearanceEvenRow = true;
            vwMenuGenerationValidities.OptionsView.EnableAppearanceOddRow = true;
            vwMenuGenerationValidities.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            vwMenuGenerationValidities.OptionsView.ShowGroupPanel = false;

            //
            // tabImage
            //
            tabImage.Controls.Add(tlcImages);
            tabImage.Name = "tabImage";
            tabImage.Size = new System.Drawing.Size(605, 479);
            tabImage.Text = "Image";

            //
            // tlcImages
            //
            tlcImages.Controls.Add(cbImagePosition);
            tlcImages.Controls.Add(lblImagePosition);
            tlcImages.Controls.Add(edHideDescriptionInABC);
            tlcImages.Controls.Add(edShowImageInKeys);
            tlcImages.Controls.Add(grdImages);
            tlcImages.Location = new System.Drawing.Point(0, 3);
            tlcImages.Name = "tlcImages";
            tlcImages.Root = Root;
            tlcImages.Size = new System.Drawing.Size(606, 279);
            tlcImages.TabIndex = 34;
            tlcImages.Text = "tlcImages";

            //
            // cbImagePosition
            //
            cbImagePosition.ComboFillSql = null;
            cbImagePosition.DbController = dbController;
            cbImagePosition.DbFieldName = "IMAGE_POSITION";
            cbImagePosition.LabelControl = lblImagePosition;
            cbImagePosition.Location = new System.Drawing.Point(207, 247);
            cbImagePosition.Name = "cbImagePosition";
            cbImagePosition.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbImagePosition.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Top", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Left", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Bottom", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Right", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Center resized", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Center", 5, -1)});
            cbImagePosition.Properties.PopupSizeable = true;
            cbImagePosition.Size = new System.Drawing.Size(191, 20);
            cbImagePosition.StyleController = tlcImages;
            cbImagePosition.TabIndex = 32;

            //
            // lblImagePosition
            //
            lblImagePosition.Appearance.BackColor = System.Drawing.Color.Transparent;
            lblImagePosition.Appearance.Options.UseBackColor = true;
            lblImagePosition.Appearance.Options.UseTextOptions = true;
            lblImagePosition.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            lblImagePosition.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            lblImagePosition.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            lblImagePosition.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblImagePosition.Location = new System.Drawing.Point(12, 247);
            lblImagePosition.Name = "lblImagePosition";
            lblImagePosition.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            lblImagePosition.Size = new System.Drawing.Size(191, 20);
            lblImagePosition.StyleController = tlcImages;
            lblImagePosition.TabIndex = 31;
            lblImagePosition.Text = "Image position in ABC areas";
            lblImagePosition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // edHideDescriptionInABC
            //
            edHideDescriptionInABC.DbController = dbController;
            edHideDescriptionInABC.DbFieldName = "HIDE_DESC_IN_ABC_AREA";
            edHideDescriptionInABC.Location = new System.Drawing.Point(12, 224);
            edHideDescriptionInABC.Name = "edHideDescriptionInABC";
            edHideDescriptionInABC.Properties.Caption = "Hide menu description in ABC areas";
            edHideDescriptionInABC.Size = new System.Drawing.Size(582, 19);
            edHideDescriptionInABC.StyleController = tlcImages;
            edHideDescriptionInABC.TabIndex = 30;

            //
            // edShowImageInKeys
            //
            edShowImageInKeys.DbController = dbController;
            edShowImageInKeys.DbFieldName = "SHOW_IMAGE_IN_KEYS";
            edShowImageInKeys.Location = new System.Drawing.Point(12, 201);
            edShowImageInKeys.Name = "edShowImageInKeys";
            edShowImageInKeys.Properties.Caption = "Show image in article keys";
            edShowImageInKeys.Size = new System.Drawing.Size(582, 19);
            edShowImageInKeys.StyleController = tlcImages;
            edShowImageInKeys.TabIndex = 29;

            //
            // grdImages
            //
            grdImages.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            grdImages.DbController = dbController;
            grdImages.DbImagesTableName = "MENU_IMAGES";
            grdImages.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdImages.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdImages.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdImages.ForeignKeyImageField = "MENU_ID";
            grdImages.Location = new System.Drawing.Point(12, 12);
            grdImages.MainView = gvImages;
            grdImages.Name = "grdImages";
            grdImages.Size = new System.Drawing.Size(582, 175);
            grdImages.TabIndex = 33;
            grdImages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {gvImages});

            //
            // gvImages
            //
            gvImages.BestFitEnabled = true;
            gvImages.GridControl = grdImages;
            gvImages.Name = "gvImages";
            gvImages.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gvImages.OptionsCustomization.AllowFilter = false;
            gvImages.OptionsCustomization.AllowGroup = false;
            gvImages.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            gvImages.OptionsView.ShowGroupPanel = false;
            gvImages.RowHeight = 155;

            //
            // Root
            //
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem1,
            tlciShowImagesInKeys,
            tlciHideDescriptionInABC,
            tlcilblImagePosition,
            tlcicbImagePosition,
            tlciEmptySpace2,
            tlciEmptySpace1});
            Root.Name = "Root";
            Root.Size = new System.Drawing.Size(606, 279);
            Root.TextVisible = false;

            //
            // layoutControlItem1
            //
            layoutControlItem1.Control = grdImages;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.MinSize = new System.Drawing.Size(104, 24);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(586, 179);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;

            //
            // tlciShowImagesInKeys
            //
            tlciShowImagesInKeys.Control = edShowImageInKeys;
            tlciShowImagesInKeys.Location = new System.Drawing.Point(0, 189);
            tlciShowImagesInKeys.Name = "tlciShowImagesInKeys";
            tlciShowImagesInKeys.Size = new System.Drawing.Size(586, 23);
            tlciShowImagesInKeys.TextSize = new System.Drawing.Size(0, 0);
            tlciShowImagesInKeys.TextVisible = false;

            //
            // tlciHideDescriptionInABC
            //
            tlciHideDescriptionInABC.Control = edHideDescriptionInABC;
            tlciHideDescriptionInABC.Location = new System.Drawing.Point(0, 212);
            tlciHideDescriptionInABC.Name = "tlciHideDescriptionInABC";
            tlciHideDescriptionInABC.Size = new System.Drawing.Size(586, 23);
            tlciHideDescriptionInABC.TextSize = new System.Drawing.Size(0, 0);
            tlciHideDescriptionInABC.TextVisible = false;

            //
            // tlcilblImagePosition
            //
            tlcilblImagePosition.Control = lblImagePosition;
            tlcilblImagePosition.Location = new System.Drawing.Point(0, 235);
            tlcilblImagePosition.MinSize = new System.Drawing.Size(14, 17);
            tlcilblImagePosition.Name = "tlcilblImagePosition";
            tlcilblImagePosition.Size = new System.Drawing.Size(195, 24);
            tlcilblImagePosition.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            tlcilblImagePosition.TextSize = new System.Drawing.Size(0, 0);
            tlcilblImagePosition.TextVisible = false;

            //
            // tlcicbImagePosition
            //
            tlcicbImagePosition.Control = cbImagePosition;
            tlcicbImagePosition.Location = new System.Drawing.Point(195, 235);
            tlcicbImagePosition.Name = "tlcicbImagePosition";
            tlcicbImagePosition.Size = new System.Drawing.Size(195, 24);
            tlcicbImagePosition.TextSize = new System.Drawing.Size(0, 0);
            tlcicbImagePosition.TextVisible = false;

            //
            // tlciEmptySpace2
            //
            tlciEmptySpace2.AllowHotTrack = false;
            tlciEmptySpace2.Location = new System.Drawing.Point(390, 235);
            tlciEmptySpace2.Name = "tlciEmptySpace2";
            tlciEmptySpace2.Size = new System.Drawing.Size(196, 24);
            tlciEmptySpace2.TextSize = new System.Drawing.Size(0, 0);

            //
            // tlciEmptySpace1
            //
            tlciEmptySpace1.AllowHotTrack = false;
            tlciEmptySpace1.Location = new System.Drawing.Point(0, 179);
            tlciEmptySpace1.MaxSize = new System.Drawing.Size(0, 10);
            tlciEmptySpace1.MinSize = new System.Drawing.Size(10, 10);
            tlciEmptySpace1.Name = "tlciEmptySpace1";
            tlciEmptySpace1.Size = new System.Drawing.Size(586, 10);
            tlciEmptySpace1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            tlciEmptySpace1.TextSize = new System.Drawing.Size(0, 0);

            //
            // tabMenuSwaps
            //
            tabMenuSwaps.Controls.Add(gbMenuSwaps);
            tabMenuSwaps.Controls.Add(edCanSwap);
            tabMenuSwaps.Name = "tabMenuSwaps";
            tabMenuSwaps.Size = new System.Drawing.Size(605, 479);
            tabMenuSwaps.Text = "Menu swaps";

            //
            // gbMenuSwaps
            //
            gbMenuSwaps.Controls.Add(grdMenuSwaps);
            gbMenuSwaps.Location = new System.Drawing.Point(10, 43);
            gbMenuSwaps.Name = "gbMenuSwaps";
            gbMenuSwaps.Size = new System.Drawing.Size(588, 179);
            gbMenuSwaps.TabIndex = 29;
            gbMenuSwaps.Text = "Swaps";

            //
            // grdMenuSwaps
            //
            grdMenuSwaps.CanMerge = true;
            grdMenuSwaps.ChildGrids = new DbGrid[0];
            grdMenuSwaps.DbColumns.AddRange(new GridColumnData[] { new GridColumnData("SWAP_MENU_ID", "Menu swap", new string[] {
            "SELECT m.id,",
            "m.code, COALESCE(lol.description, lsl.description, m.description)",
            "FROM menus m",
            "LEFT JOIN lan_menus lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = m.id)",
            "LEFT JOIN lan_menus lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = m.id)",
            "WHERE can_swap=1",
            "!!VisibilityChildFilter"}, DbSearchMode.Equal, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            grdMenuSwaps.DbController = dbController;
            grdMenuSwaps.DbTableName = "MENU_SWAPS";
            grdMenuSwaps.Dock = System.Windows.Forms.DockStyle.Fill;
            grdMenuSwaps.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdMenuSwaps.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdMenuSwaps.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdMenuSwaps.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdMenuSwaps.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdMenuSwaps.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdMenuSwaps.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdMenuSwaps.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdMenuSwaps.ForeignKeyField = "MENU_ID";
            grdMenuSwaps.Location = new System.Drawing.Point(2, 20);
            grdMenuSwaps.MainView = vwMenuSwaps;
            grdMenuSwaps.Name = "grdMenuSwaps";
            grdMenuSwaps.ShowOnlyPredefinedDetails = true;
            grdMenuSwaps.Size = new System.Drawing.Size(584, 157);
            grdMenuSwaps.TabIndex = 2;
            grdMenuSwaps.UseEmbeddedNavigator = true;
            grdMenuSwaps.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {vwMenuSwaps});
            
            //
            // vwMenuSwaps
            //
            vwMenuSwaps.GridControl = grdMenuSwaps;
            vwMenuSwaps.Name = "vwMenuSwaps";
            vwMenuSwaps.OptionsCustomization.AllowFilter = false;
            vwMenuSwaps.OptionsCustomization.AllowGroup = false;
            vwMenuSwaps.OptionsMenu.EnableColumnMenu = false;
            vwMenuSwaps.OptionsMenu.EnableFooterMenu = false;
            vwMenuSwaps.OptionsMenu.EnableGroupPanelMenu = false;
            vwMenuSwaps.OptionsView.EnableAppearanceEvenRow = true;
            vwMenuSwaps.OptionsView.EnableAppearanceOddRow = true;
            vwMenuSwaps.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            vwMenuSwaps.OptionsView.ShowGroupPanel = false;

            //
            // edCanSwap
            //
            edCanSwap.DbController = dbController;
            edCanSwap.DbFieldName = "CAN_SWAP";
            edCanSwap.Location = new System.Drawing.Point(10, 7);
            edCanSwap.Name = "edCanSwap";
            edCanSwap.Properties.Caption = "Can swap";
            edCanSwap.Size = new System.Drawing.Size(210, 19);
            edCanSwap.TabIndex = 28;
            edCanSwap.CheckedChanged += new System.EventHandler(this.edCanSwap_CheckedChanged);

            //
            // tabDietary
            //
            tabDietary.Controls.Add(gcDietary);
            tabDietary.Name = "tabDietary";
            tabDietary.Size = new System.Drawing.Size(605, 479);
            tabDietary.Text = "Dietary";

            //
            // gcDietary
            //
            gcDietary.Controls.Add(grdDietary);
            gcDietary.Dock = DockStyle.Fill;
            gcDietary.Location = new System.Drawing.Point(0, 0);
            gcDietary.Name = "gcDietary";
            gcDietary.Size = new System.Drawing.Size(605, 479);
            gcDietary.TabIndex = 11;
            gcDietary.Text = "Custom attributes";

            //
            // grdDietary
            //
            grdDietary.DbController = dbController;
            grdDietary.DbLanguageTableName = "LAN_CUSTOM_ATTR_DATA";
            grdDietary.Dock = System.Windows.Forms.DockStyle.Fill;
            grdDietary.ForeignKeyField = "MENU_ID";
            grdDietary.Location = new System.Drawing.Point(2, 20);
            grdDietary.MainView = vwDietary;
            grdDietary.Name = "grdDietary";
            grdDietary.ShowAllergens = true;
            grdDietary.ShowNutrValues = true;
            grdDietary.ShowOtherInformation = true;
            grdDietary.ShowProperties = true;
            grdDietary.Size = new System.Drawing.Size(601, 457);
            grdDietary.TabIndex = 11;
            grdDietary.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {vwDietary});

            //
            // vwDietary
            //
            vwDietary.BestFitEnabled = true;
            vwDietary.GridControl = grdDietary;
            vwDietary.Name = "vwDietary";

            //
            // tabSupplements
            //
            tabSupplements.Controls.Add(grdSupplements);
            tabSupplements.Name = "tabSupplements";
            tabSupplements.Size = new System.Drawing.Size(605, 479);
            tabSupplements.Text = "Supplements";

            //
            // grdSupplements
            //
            grdSupplements.CanMerge = false;
            grdSupplements.ChildGrids = new DbGrid[0];
            grdSupplements.DbColumns.AddRange(new GridColumnData[] {
            new GridColumnData("ARTICLE_ID", "Article", new string[] {
                "SELECT a1.id, a1.code, a1.description",
                "FROM articles a1",
                "WHERE 1 = 1",
                "!!VisibilityChildFilter(a1.)",
                "ORDER BY a1.code"}, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                "SELECT pricelevels.id, pricelevels.code, pricelevels.description",
                "FROM pricelevels",
                "ORDER BY pricelevels.code"}, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("SUPPLEMENT_ID", "Supplement", new string[] {
                "SELECT a2.id, a2.code, a2.description",
                "FROM articles a2",
                "WHERE 1 = 1",
                "  AND a2.is_supplement = 1",
                "!!VisibilityChildFilter(a2.)",
                "ORDER BY a2.code"}, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("PRICE", "Price", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("VALID_FROM", "Valid From", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default),
            new GridColumnData("VALID_TO", "Valid To", null, DbSearchMode.None, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, System.Drawing.Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Default)});
            grdSupplements.DbController = dbController;
            grdSupplements.DbTableName = "SUPPLEMENTS";
            grdSupplements.EmbeddedNavigator.Buttons.Append.Visible = false;
            grdSupplements.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            grdSupplements.EmbeddedNavigator.Buttons.Edit.Visible = false;
            grdSupplements.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            grdSupplements.EmbeddedNavigator.Buttons.Next.Visible = false;
            grdSupplements.EmbeddedNavigator.Buttons.Prev.Visible = false;
            grdSupplements.EmbeddedNavigator.Buttons.Remove.Visible = false;
            grdSupplements.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            grdSupplements.ForeignKeyField = "MENU_ID";
            grdSupplements.Location = new System.Drawing.Point(5, 12);
            grdSupplements.MainView = vwSupplements;
            grdSupplements.Name = "grdSupplements";
            grdSupplements.Size = new System.Drawing.Size(593, 479);
            grdSupplements.TabIndex = 0;
            grdSupplements.UseEmbeddedNavigator = true;
            grdSupplements.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {vwSupplements});

            //
            // vwSupplements
            //
            vwSupplements.GridControl = grdSupplements;
            vwSupplements.Name = "vwSupplements";
            vwSupplements.OptionsCustomization.AllowColumnMoving = false;
            vwSupplements.OptionsCustomization.AllowFilter = false;
            vwSupplements.OptionsCustomization.AllowGroup = false;
            vwSupplements.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            vwSupplements.OptionsMenu.EnableColumnMenu = false;
            vwSupplements.OptionsMenu.EnableFooterMenu = false;
            vwSupplements.OptionsMenu.EnableGroupPanelMenu = false;
            vwSupplements.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            vwSupplements.OptionsView.ShowGroupPanel = false;

            //
            // tabMediaDistribution
            //
            tabMediaDistribution.Controls.Add(mediaDistrListUserControlView);
            tabMediaDistribution.Name = "tabMediaDistribution";
            tabMediaDistribution.Size = new System.Drawing.Size(605, 479);
            tabMediaDistribution.Text = "Media distribution";

            //
            // mediaDistrListUserControlView
            //
            mediaDistrListUserControlView.Dock = System.Windows.Forms.DockStyle.Fill;
            mediaDistrListUserControlView.Location = new System.Drawing.Point(0, 0);
            mediaDistrListUserControlView.MediaTypeFolderPrefix = "Menus";
            mediaDistrListUserControlView.Name = "mediaDistrListUserControlView";
            mediaDistrListUserControlView.Size = new System.Drawing.Size(605, 479);
            mediaDistrListUserControlView.TabIndex = 0;

            //
            // MenusForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(808, 526);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "&Menu";
            this.MinimumSize = new System.Drawing.Size(640, 514);
            this.Name = "MenusForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Sale items";
            this.RibbonPageName = "Sale items";
            this.Text = "Menu definition";
            this.SelectionChanged += new QUAVORIX.Admin.Components.FormBase.SelectionChangedEvent(this.MenusForm_SelectionChanged);
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.MenusForm_FillingSearchGrid);
            this.BeforeLeaveRow += new QUAVORIX.Admin.Components.FormBase.BeforeLeaveRowEvent(this.MenusForm_BeforeLeaveRow);
            this.Load += new System.EventHandler(this.MenusForm_Load);
            ((System.ComponentModel.ISupportInitialize)(pnlControls)).EndInit();
            pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbMenuType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkValid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grdMenuItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grpMenuSecItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(vwMenuSecItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(vwMenuItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkPrintDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbPricelevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkExtendedSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(medDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tabControl)).EndInit();
            tabControl.ResumeLayout(false);
            tabOtherParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(chkPromoBehaviour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbNoDiscSupp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(panel1)).EndInit();
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grdMenuValidities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(vwMenuValidities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grdBarcodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(vwBarcodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edValidFrom.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edValidFrom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edValidTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edValidTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkNotReturnable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edLunchValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkNoService.Properties)).EndInit();
            tabMainDefinitions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(cbGroupA.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbGroupB.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbGroupC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbGroupD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbSubsidyGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cbAbcGroup.Properties)).EndInit();
            tabMenuItems.ResumeLayout(false);
            tabPrices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(cbReferenceShop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edPromptPrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grdPrices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(vwPrices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edVat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lcgPrices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciEdVat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciRefShop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciPromptPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciHiddenPriceGrid)).EndInit();
            tabMenuGeneration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(cbBlockMenuDeconstruction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edMenuGenerationOrder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chkAutoMenuGeneration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grdMenuGenerationValidities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(vwMenuGenerationValidities)).EndInit();
            tabImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(tlcImages)).EndInit();
            tlcImages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(cbImagePosition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edHideDescriptionInABC.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edShowImageInKeys.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(grdImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gvImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tlciShowImagesInKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tlciHideDescriptionInABC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tlcilblImagePosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tlcicbImagePosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tlciEmptySpace2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(tlciEmptySpace1)).EndInit();
            tabMenuSwaps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gbMenuSwaps)).EndInit();
            gbMenuSwaps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grdMenuSwaps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(vwMenuSwaps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(edCanSwap.Properties)).EndInit();
            tabDietary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(gcDietary)).EndInit();
            gcDietary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grdDietary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(vwDietary)).EndInit();
            tabSupplements.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grdSupplements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(vwSupplements)).EndInit();
            tabMediaDistribution.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
