using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    partial class PriceModificationsForm
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PriceModificationsForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainParameters = new DevExpress.XtraTab.XtraTabPage();
            this.gdArticlePriceModifications = new DevExpress.XtraEditors.GroupControl();
            this.grdArticlePriceModifications = new QUAVORIX.Admin.Components.DbGrid();
            this.vwArticlePriceModifications = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gdMenuPriceModifications = new DevExpress.XtraEditors.GroupControl();
            this.grdMenuPriceModifications = new QUAVORIX.Admin.Components.DbGrid();
            this.vwMenuPriceModifications = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.btnApplyModifications = new DevExpress.XtraEditors.SimpleButton();
            this.tabWizard = new DevExpress.XtraTab.XtraTabPage();
            this.xtcOperations = new DevExpress.XtraTab.XtraTabControl();
            this.xtpSelection = new DevExpress.XtraTab.XtraTabPage();
            this.gcArticlesSelection = new DevExpress.XtraEditors.GroupControl();
            this.lblVAT = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbVATPos = new QUAVORIX.Admin.Components.DbComboBox();
            this.cbVAT = new QUAVORIX.Admin.Components.DbComboBox();
            this.gcGeneralSelection = new DevExpress.XtraEditors.GroupControl();
            this.chkSelectOnlyWithPrice = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.lblItemGroup = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.cbGroupLetter = new QUAVORIX.Admin.Components.DbComboBox();
            this.cbGroup = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblModificationDateTo = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblModificationDate = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edModificationDateTo = new QUAVORIX.Admin.Components.DbDateEdit();
            this.edModificationDate = new QUAVORIX.Admin.Components.DbDateEdit();
            this.clbPriceLevel = new QUAVORIX.Admin.Components.DbBoundCheckedListBox();
            this.pnlReloadWarning = new DevExpress.XtraEditors.PanelControl();
            this.lblRefreshIcon = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblRefreshWarning = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnSelectArticles = new DevExpress.XtraEditors.SimpleButton();
            this.xtpCalculation = new DevExpress.XtraTab.XtraTabPage();
            this.pcCalculatePrices = new DevExpress.XtraEditors.PanelControl();
            this.edRoundFactor = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRoundFactor = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edPriceFormula = new DevExpress.XtraEditors.TextEdit();
            this.lblPriceFormula = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnCalculatePrice = new DevExpress.XtraEditors.SimpleButton();
            this.grdMenuPriceWizard = new QUAVORIX.Admin.Components.DbGrid();
            this.vwMenuPriceWizard = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdArticlePriceWizard = new QUAVORIX.Admin.Components.DbGrid();
            this.vwArticlePriceWizard = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gdArticlePriceModifications)).BeginInit();
            this.gdArticlePriceModifications.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdArticlePriceModifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwArticlePriceModifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gdMenuPriceModifications)).BeginInit();
            this.gdMenuPriceModifications.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMenuPriceModifications)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwMenuPriceModifications)).BeginInit();
            this.tabWizard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtcOperations)).BeginInit();
            this.xtcOperations.SuspendLayout();
            this.xtpSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcArticlesSelection)).BeginInit();
            this.gcArticlesSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbVATPos.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVAT.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcGeneralSelection)).BeginInit();
            this.gcGeneralSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectOnlyWithPrice.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupLetter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edModificationDateTo.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edModificationDateTo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edModificationDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edModificationDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlReloadWarning)).BeginInit();
            this.pnlReloadWarning.SuspendLayout();
            this.xtpCalculation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcCalculatePrices)).BeginInit();
            this.pcCalculatePrices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edRoundFactor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPriceFormula.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMenuPriceWizard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwMenuPriceWizard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdArticlePriceWizard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwArticlePriceWizard)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Location = new System.Drawing.Point(0, 0);
            this.pnlControls.Size = new System.Drawing.Size(974, 601);
            // 
            // dbController
            // 
            this.dbController.SearchStatement = new string[0];
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainParameters;
            this.tabControl.Size = new System.Drawing.Size(970, 597);
            this.tabControl.TabIndex = 1;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainParameters,
            this.tabWizard});
            // 
            // tabMainParameters
            // 
            this.tabMainParameters.Controls.Add(this.gdArticlePriceModifications);
            this.tabMainParameters.Controls.Add(this.gdMenuPriceModifications);
            this.tabMainParameters.Controls.Add(this.btnApplyModifications);
            this.tabMainParameters.Name = "tabMainParameters";
            this.tabMainParameters.Size = new System.Drawing.Size(964, 569);
            this.tabMainParameters.Text = "Main definitions";
            // 
            // gdArticlePriceModifications
            // 
            this.gdArticlePriceModifications.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.gdArticlePriceModifications.Controls.Add(this.grdArticlePriceModifications);
            this.gdArticlePriceModifications.Location = new System.Drawing.Point(8, 3);
            this.gdArticlePriceModifications.Name = "gdArticlePriceModifications";
            this.gdArticlePriceModifications.Size = new System.Drawing.Size(951, 273);
            this.gdArticlePriceModifications.TabIndex = 4;
            this.gdArticlePriceModifications.Text = "Article Price Modifications";
            // 
            // grdArticlePriceModifications
            // 
            this.grdArticlePriceModifications.CanMerge = false;
            this.grdArticlePriceModifications.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdArticlePriceModifications.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("MODIFICATION_DATE", "Modification date", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MODIFICATION_DATE_TO", "Modification date to", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("ARTICLE_ID", "Article", new string[] {
                        "SELECT a.id,",
                        "a.code, ",
                        "COALESCE(los.description, lol.description, lss.description, lsl.description, a.short_description, a.description) AS description",
                        "FROM articles a ",
                        "LEFT JOIN lan_articles lol ON (lol.field_name = \'DESCRIPTION\'  AND lol.language_id = !!CurrentLanguageID AND lol.parent_" +
                            "id = a.id)",
                        "LEFT JOIN lan_articles los ON (los.field_name = \'SHORT_DESCRIPTION\'  AND los.language_id = !!CurrentLanguageID AND" +
                            " los.parent_id = a.id)",
                        "LEFT JOIN lan_articles lsl ON (lsl.field_name = \'DESCRIPTION\'  AND lsl.language_id = !!MainLanguageID AND lsl.paren" +
                            "t_id = a.id)",
                        "LEFT JOIN lan_articles lss ON (lss.field_name = \'SHORT_DESCRIPTION\'  AND lss.language_id = !!MainLanguageID AND lss." +
                            "parent_id = a.id)",
                        "WHERE 1 = 1",
                        "!!VisibilityChildFilter",
                        "ORDER BY a.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 10023, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("UOM_UNIT_ID", "Unit of measure", new string[] {
                        "SELECT uom_units.id, uom_units.display_description",
                        "FROM uom_units",
                        "ORDER BY uom_units.is_default, uom_units.factor"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                        "SELECT pl.id,",
                        "pl.code,",
                        "COALESCE(lolpl.description, lslpl.description, pl.description) ",
                        "FROM pricelevels pl",
                        "LEFT JOIN lan_pricelevels lolpl ON (lolpl.field_name = \'DESCRIPTION\' AND lolpl.language_id = !!CurrentLanguageID AND lo" +
                            "lpl.parent_id = pl.id)",
                        "LEFT JOIN lan_pricelevels lslpl ON (lslpl.field_name = \'DESCRIPTION\' AND lslpl.language_id = !!MainLanguageID AND lsl" +
                            "pl.parent_id = pl.id)",
                        "WHERE 1=1",
                        "!!VisibilityChildFilter"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "Reference price", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CURRPRICE", "Current price", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "(select prices.price from prices where prices.article_id = a.id",
                        "and prices.pricelevel_id = price_modifications.pricelevel_id and COALESCE(prices.uom_unit_id, 0) = COALESCE(price_m" +
                            "odifications.uom_unit_id, 0)) currprice"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("NEW_PRICE", "New price", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("NEW_FORMULA", "New formula", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PRICE_MOD_CAUSAL_ID", "Modification causal", new string[] {
                        "SELECT ",
                        "pmc.id,",
                        "pmc.code,",
                        "COALESCE(lolpc.description, lslpc.description, pmc.description) ",
                        "FROM price_modification_causals pmc",
                        "LEFT JOIN lan_price_mod_causals lolpc ON (lolpc.field_name = \'DESCRIPTION\' AND lolpc.language_id = !!CurrentLanguageID " +
                            "AND lolpc.parent_id = pmc.id)",
                        "LEFT JOIN lan_price_mod_causals lslpc ON (lslpc.field_name = \'DESCRIPTION\' AND lslpc.language_id = !!MainLanguageID AN" +
                            "D lslpc.parent_id = pmc.id)",
                        "WHERE 1=1",
                        "ORDER BY pmc.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("READONLY", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Hidden, new string[] {
                        "READONLY"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("READONLY_PRICELEVEL", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Hidden, new string[] {
                        "READONLY_PRICELEVEL"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdArticlePriceModifications.DbController = this.dbController;
            this.grdArticlePriceModifications.DbTableName = "PRICE_MODIFICATIONS";
            this.grdArticlePriceModifications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdArticlePriceModifications.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdArticlePriceModifications.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdArticlePriceModifications.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdArticlePriceModifications.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdArticlePriceModifications.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdArticlePriceModifications.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdArticlePriceModifications.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdArticlePriceModifications.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdArticlePriceModifications.ExtraFilter = new string[] {
        "!!VisibilityChildFilter(a.)"};
            this.grdArticlePriceModifications.Location = new System.Drawing.Point(2, 20);
            this.grdArticlePriceModifications.MainView = this.vwArticlePriceModifications;
            this.grdArticlePriceModifications.Name = "grdArticlePriceModifications";
            this.grdArticlePriceModifications.OrderBy = "modification_date, a.code, pl.code";
            this.grdArticlePriceModifications.Size = new System.Drawing.Size(947, 251);
            this.grdArticlePriceModifications.TabIndex = 0;
            this.grdArticlePriceModifications.Tag = "ARTICLES";
            this.grdArticlePriceModifications.UseEmbeddedNavigator = true;
            this.grdArticlePriceModifications.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwArticlePriceModifications});
            this.grdArticlePriceModifications.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.CustomizeGridSearch);
            this.grdArticlePriceModifications.BeforeDeleteRow += new QUAVORIX.Admin.Components.DbGrid.BeforeDeleteRowDelegate(this.BeforeDeleteGridRow);
            // 
            // vwArticlePriceModifications
            // 
            this.vwArticlePriceModifications.GridControl = this.grdArticlePriceModifications;
            this.vwArticlePriceModifications.Name = "vwArticlePriceModifications";
            this.vwArticlePriceModifications.OptionsCustomization.AllowFilter = false;
            this.vwArticlePriceModifications.OptionsCustomization.AllowGroup = false;
            this.vwArticlePriceModifications.OptionsDetail.AllowExpandEmptyDetails = true;
            this.vwArticlePriceModifications.OptionsDetail.AllowZoomDetail = false;
            this.vwArticlePriceModifications.OptionsMenu.EnableColumnMenu = false;
            this.vwArticlePriceModifications.OptionsMenu.EnableFooterMenu = false;
            this.vwArticlePriceModifications.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwArticlePriceModifications.OptionsView.EnableAppearanceEvenRow = true;
            this.vwArticlePriceModifications.OptionsView.EnableAppearanceOddRow = true;
            this.vwArticlePriceModifications.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwArticlePriceModifications.OptionsView.ShowAutoFilterRow = true;
            this.vwArticlePriceModifications.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.vwArticlePriceModifications.OptionsView.ShowGroupPanel = false;
            this.vwArticlePriceModifications.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.SetRowCellStyle);
            this.vwArticlePriceModifications.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.ShowingGridEditor);
            this.vwArticlePriceModifications.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwPriceModifications_InitNewRow);
            this.vwArticlePriceModifications.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.vwPriceModifications_FocusedRowChanged);
            this.vwArticlePriceModifications.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.vwPriceModifications_FocusedColumnChanged);
            this.vwArticlePriceModifications.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwArticlePriceModifications_CellValueChanged);
            // 
            // gdMenuPriceModifications
            // 
            this.gdMenuPriceModifications.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gdMenuPriceModifications.Controls.Add(this.grdMenuPriceModifications);
            this.gdMenuPriceModifications.Location = new System.Drawing.Point(8, 282);
            this.gdMenuPriceModifications.Name = "gdMenuPriceModifications";
            this.gdMenuPriceModifications.Size = new System.Drawing.Size(951, 240);
            this.gdMenuPriceModifications.TabIndex = 3;
            this.gdMenuPriceModifications.Text = "Menu Price Modifications";
            // 
            // grdMenuPriceModifications
            // 
            this.grdMenuPriceModifications.CanMerge = false;
            this.grdMenuPriceModifications.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdMenuPriceModifications.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("MODIFICATION_DATE", "Modification date", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MODIFICATION_DATE_TO", "Modification date to", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("MENU_ID", "Menu", new string[] {
                        "SELECT m.id,",
                        "m.code,",
                        "COALESCE(lolm.description, lslm.description, m.description) ",
                        "FROM menus m",
                        "LEFT JOIN lan_menus lolm ON (lolm.field_name = \'DESCRIPTION\' AND lolm.language_id = !!CurrentLanguageID AND lolm.par" +
                            "ent_id = m.id)",
                        "LEFT JOIN lan_menus lslm ON (lslm.field_name = \'DESCRIPTION\' AND lslm.language_id = !!MainLanguageID AND lslm.parent" +
                            "_id = m.id)",
                        "WHERE m.menu_type in (1,3)",
                        "AND m.is_valid=1 ",
                        "!!VisibilityChildFilter",
                        "ORDER BY m.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                        "SELECT pl.id,",
                        "pl.code,",
                        "COALESCE(lolplm.description, lslplm.description, pl.description) ",
                        "FROM pricelevels pl",
                        "LEFT JOIN lan_pricelevels lolplm ON (lolplm.field_name = \'DESCRIPTION\' AND lolplm.language_id = !!CurrentLanguageID AN" +
                            "D lolplm.parent_id = pl.id)",
                        "LEFT JOIN lan_pricelevels lslplm ON (lslplm.field_name = \'DESCRIPTION\' AND lslplm.language_id = !!MainLanguageID AND " +
                            "lslplm.parent_id = pl.id)",
                        "WHERE 1=1",
                        "!!VisibilityChildFilter"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "Reference price", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CURRPRICE", "Current Price", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "(select menu_prices.price from menu_prices where menu_prices.menu_id = m.id",
                        "and menu_prices.pricelevel_id = menu_price_modifications.pricelevel_id) currprice"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("NEW_PRICE", "New price", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("READONLY", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Hidden, new string[] {
                        "READONLY"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("READONLY_PRICELEVEL", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Hidden, new string[] {
                        "READONLY_PRICELEVEL"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdMenuPriceModifications.DbController = this.dbController;
            this.grdMenuPriceModifications.DbTableName = "MENU_PRICE_MODIFICATIONS";
            this.grdMenuPriceModifications.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMenuPriceModifications.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdMenuPriceModifications.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdMenuPriceModifications.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdMenuPriceModifications.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdMenuPriceModifications.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdMenuPriceModifications.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdMenuPriceModifications.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdMenuPriceModifications.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdMenuPriceModifications.ExtraFilter = new string[] {
        "!!VisibilityChildFilter(pl.) ",
        "!!VisibilityChildFilter(m.)"};
            this.grdMenuPriceModifications.Location = new System.Drawing.Point(2, 20);
            this.grdMenuPriceModifications.MainView = this.vwMenuPriceModifications;
            this.grdMenuPriceModifications.Name = "grdMenuPriceModifications";
            this.grdMenuPriceModifications.OrderBy = "modification_date, m.code, pl.code";
            this.grdMenuPriceModifications.Size = new System.Drawing.Size(947, 218);
            this.grdMenuPriceModifications.TabIndex = 1;
            this.grdMenuPriceModifications.Tag = "MENUS";
            this.grdMenuPriceModifications.UseEmbeddedNavigator = true;
            this.grdMenuPriceModifications.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwMenuPriceModifications});
            this.grdMenuPriceModifications.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.CustomizeGridSearch);
            this.grdMenuPriceModifications.BeforeDeleteRow += new QUAVORIX.Admin.Components.DbGrid.BeforeDeleteRowDelegate(this.BeforeDeleteGridRow);
            // 
            // vwMenuPriceModifications
            // 
            this.vwMenuPriceModifications.GridControl = this.grdMenuPriceModifications;
            this.vwMenuPriceModifications.Name = "vwMenuPriceModifications";
            this.vwMenuPriceModifications.OptionsCustomization.AllowFilter = false;
            this.vwMenuPriceModifications.OptionsCustomization.AllowGroup = false;
            this.vwMenuPriceModifications.OptionsDetail.AllowExpandEmptyDetails = true;
            this.vwMenuPriceModifications.OptionsDetail.AllowZoomDetail = false;
            this.vwMenuPriceModifications.OptionsMenu.EnableColumnMenu = false;
            this.vwMenuPriceModifications.OptionsMenu.EnableFooterMenu = false;
            this.vwMenuPriceModifications.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwMenuPriceModifications.OptionsView.EnableAppearanceEvenRow = true;
            this.vwMenuPriceModifications.OptionsView.EnableAppearanceOddRow = true;
            this.vwMenuPriceModifications.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwMenuPriceModifications.OptionsView.ShowAutoFilterRow = true;
            this.vwMenuPriceModifications.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.vwMenuPriceModifications.OptionsView.ShowGroupPanel = false;
            this.vwMenuPriceModifications.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.SetRowCellStyle);
            this.vwMenuPriceModifications.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.ShowingGridEditor);
            this.vwMenuPriceModifications.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.vwPriceModifications_InitNewRow);
            this.vwMenuPriceModifications.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwMenuPriceModifications_CellValueChanged);
            // 
            // btnApplyModifications
            // 
            this.btnApplyModifications.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApplyModifications.Location = new System.Drawing.Point(793, 528);
            this.btnApplyModifications.Name = "btnApplyModifications";
            this.btnApplyModifications.Size = new System.Drawing.Size(168, 38);
            this.btnApplyModifications.TabIndex = 2;
            this.btnApplyModifications.Text = "Apply modifications";
            this.btnApplyModifications.Click += new System.EventHandler(this.btnApplyModifications_Click);
            // 
            // tabWizard
            // 
            this.tabWizard.Controls.Add(this.xtcOperations);
            this.tabWizard.Controls.Add(this.grdMenuPriceWizard);
            this.tabWizard.Controls.Add(this.grdArticlePriceWizard);
            this.tabWizard.Name = "tabWizard";
            this.tabWizard.Size = new System.Drawing.Size(964, 569);
            this.tabWizard.Text = "Price Wizard";
            // 
            // xtcOperations
            // 
            this.xtcOperations.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left));
            this.xtcOperations.Location = new System.Drawing.Point(4, 5);
            this.xtcOperations.Name = "xtcOperations";
            this.xtcOperations.SelectedTabPage = this.xtpSelection;
            this.xtcOperations.Size = new System.Drawing.Size(333, 559);
            this.xtcOperations.TabIndex = 0;
            this.xtcOperations.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpSelection,
            this.xtpCalculation});
            // 
            // xtpSelection
            // 
            this.xtpSelection.Controls.Add(this.gcArticlesSelection);
            this.xtpSelection.Controls.Add(this.gcGeneralSelection);
            this.xtpSelection.Controls.Add(this.pnlReloadWarning);
            this.xtpSelection.Controls.Add(this.btnSelectArticles);
            this.xtpSelection.Name = "xtpSelection";
            this.xtpSelection.Size = new System.Drawing.Size(327, 531);
            this.xtpSelection.Text = "Items selection";
            // 
            // gcArticlesSelection
            // 
            this.gcArticlesSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcArticlesSelection.Controls.Add(this.lblVAT);
            this.gcArticlesSelection.Controls.Add(this.cbVATPos);
            this.gcArticlesSelection.Controls.Add(this.cbVAT);
            this.gcArticlesSelection.Location = new System.Drawing.Point(4, 315);
            this.gcArticlesSelection.Name = "gcArticlesSelection";
            this.gcArticlesSelection.Size = new System.Drawing.Size(320, 57);
            this.gcArticlesSelection.TabIndex = 2;
            this.gcArticlesSelection.Text = "Articles criteria";
            // 
            // lblVAT
            // 
            this.lblVAT.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVAT.Appearance.Options.UseBackColor = true;
            this.lblVAT.Appearance.Options.UseTextOptions = true;
            this.lblVAT.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblVAT.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVAT.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVAT.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblVAT.Location = new System.Drawing.Point(3, 22);
            this.lblVAT.Name = "lblVAT";
            this.lblVAT.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVAT.Size = new System.Drawing.Size(76, 26);
            this.lblVAT.TabIndex = 11;
            this.lblVAT.Text = "VAT ";
            this.lblVAT.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // cbVATPos
            // 
            this.cbVATPos.ComboFillSql = null;
            this.cbVATPos.DbController = null;
            this.cbVATPos.DbFieldName = null;
            this.cbVATPos.DefaultValue = 1;
            this.cbVATPos.EditValue = "";
            this.cbVATPos.Location = new System.Drawing.Point(87, 26);
            this.cbVATPos.Name = "cbVATPos";
            this.cbVATPos.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVATPos.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("1", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("2", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("3", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("4", 4, -1)});
            this.cbVATPos.Properties.PopupSizeable = true;
            this.cbVATPos.Size = new System.Drawing.Size(32, 20);
            this.cbVATPos.TabIndex = 12;
            this.cbVATPos.SelectedIndexChanged += new System.EventHandler(this.cbsFilter_SelectedIndexChanged);
            // 
            // cbVAT
            // 
            this.cbVAT.ComboFillSql = new string[] {
        "SELECT ",
        "v.id,",
        "CAST(v.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description, v.descripti" +
            "on) ",
        "FROM vats v",
        "LEFT JOIN lan_vats lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!Curre" +
            "ntLanguageID AND lol.parent_id = v.id)",
        "LEFT JOIN lan_vats lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainL" +
            "anguageID AND lsl.parent_id = v.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter",
        "ORDER BY v.code"};
            this.cbVAT.DbController = null;
            this.cbVAT.DbFieldName = null;
            this.cbVAT.EditValue = "";
            this.cbVAT.Location = new System.Drawing.Point(125, 26);
            this.cbVAT.Name = "cbVAT";
            this.cbVAT.NullDescription = " ";
            this.cbVAT.Properties.AllowNullInput = DefaultBoolean.True;
            this.cbVAT.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVAT.Properties.PopupSizeable = true;
            this.cbVAT.Size = new System.Drawing.Size(184, 20);
            this.cbVAT.TabIndex = 13;
            this.cbVAT.SelectedIndexChanged += new System.EventHandler(this.cbsFilter_SelectedIndexChanged);
            // 
            // gcGeneralSelection
            // 
            this.gcGeneralSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gcGeneralSelection.Controls.Add(this.cbGroupLetter);
            this.gcGeneralSelection.Controls.Add(this.cbVisibilityCriteria);
            this.gcGeneralSelection.Controls.Add(this.edModificationDate);
            this.gcGeneralSelection.Controls.Add(this.chkSelectOnlyWithPrice);
            this.gcGeneralSelection.Controls.Add(this.lblItemGroup);
            this.gcGeneralSelection.Controls.Add(this.cbGroup);
            this.gcGeneralSelection.Controls.Add(this.lblVisibilityCriteria);
            this.gcGeneralSelection.Controls.Add(this.lblModificationDateTo);
            this.gcGeneralSelection.Controls.Add(this.lblModificationDate);
            this.gcGeneralSelection.Controls.Add(this.edModificationDateTo);
            this.gcGeneralSelection.Controls.Add(this.clbPriceLevel);
            this.gcGeneralSelection.Location = new System.Drawing.Point(4, 4);
            this.gcGeneralSelection.MinimumSize = new System.Drawing.Size(314, 305);
            this.gcGeneralSelection.Name = "gcGeneralSelection";
            this.gcGeneralSelection.Size = new System.Drawing.Size(320, 305);
            this.gcGeneralSelection.TabIndex = 1;
            this.gcGeneralSelection.Text = "Overall criteria";
            // 
            // chkSelectOnlyWithPrice
            // 
            this.chkSelectOnlyWithPrice.DbController = null;
            this.chkSelectOnlyWithPrice.DbFieldName = "";
            this.chkSelectOnlyWithPrice.Location = new System.Drawing.Point(6, 107);
            this.chkSelectOnlyWithPrice.Name = "chkSelectOnlyWithPrice";
            this.chkSelectOnlyWithPrice.Properties.Caption = "Select only the article with price defined";
            this.chkSelectOnlyWithPrice.Size = new System.Drawing.Size(280, 19);
            this.chkSelectOnlyWithPrice.TabIndex = 9;
            this.chkSelectOnlyWithPrice.CheckedChanged += new System.EventHandler(this.chkSelectOnlyWithPrice_CheckedChanged);
            // 
            // lblItemGroup
            // 
            this.lblItemGroup.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblItemGroup.Appearance.Options.UseBackColor = true;
            this.lblItemGroup.Appearance.Options.UseTextOptions = true;
            this.lblItemGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblItemGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblItemGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblItemGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblItemGroup.Location = new System.Drawing.Point(3, 75);
            this.lblItemGroup.Name = "lblItemGroup";
            this.lblItemGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblItemGroup.Size = new System.Drawing.Size(110, 26);
            this.lblItemGroup.TabIndex = 6;
            this.lblItemGroup.Text = "Item group";
            this.lblItemGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbGroupLetter
            // 
            this.cbGroupLetter.ComboFillSql = null;
            this.cbGroupLetter.DbController = null;
            this.cbGroupLetter.DbFieldName = null;
            this.cbGroupLetter.DefaultValue = 1;
            this.cbGroupLetter.EditValue = "";
            this.cbGroupLetter.Location = new System.Drawing.Point(112, 78);
            this.cbGroupLetter.Name = "cbGroupLetter";
            this.cbGroupLetter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbGroupLetter.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("A", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("B", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("C", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("D", 4, -1)});
            this.cbGroupLetter.Properties.PopupSizeable = true;
            this.cbGroupLetter.Size = new System.Drawing.Size(32, 20);
            this.cbGroupLetter.TabIndex = 7;
            this.cbGroupLetter.SelectedIndexChanged += new System.EventHandler(this.cbsFilter_SelectedIndexChanged);
            // 
            // cbGroup
            // 
            this.cbGroup.AlphanumericSort = true;
            this.cbGroup.ComboFillSql = new string[] {
        "SELECT ",
        "g.id,",
        "g.code,",
        "COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !" +
            "!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !" +
            "!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
            this.cbGroup.DbController = null;
            this.cbGroup.DbFieldName = null;
            this.cbGroup.EditWidth = 50;
            this.cbGroup.Location = new System.Drawing.Point(150, 78);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.NullDescription = "";
            this.cbGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbGroup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbGroup.Size = new System.Drawing.Size(165, 20);
            this.cbGroup.TabIndex = 13;
            this.cbGroup.ToOpenFormName = null;
            this.cbGroup.EditValueChanged += new System.EventHandler(this.cbsFilter_SelectedIndexChanged);
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "visibility_criteria.code,",
        "visibility_criteria.description,",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_articles, 1) = 1",
        "!!VisibilityTableFilter",
        ""};
            this.cbVisibilityCriteria.DbController = null;
            this.cbVisibilityCriteria.DbFieldName = null;
            this.cbVisibilityCriteria.EditValue = "";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(112, 51);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.NullDescription = "All";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(203, 20);
            this.cbVisibilityCriteria.TabIndex = 5;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbsFilter_SelectedIndexChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(3, 48);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(110, 26);
            this.lblVisibilityCriteria.TabIndex = 4;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblModificationDateTo
            // 
            this.lblModificationDateTo.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblModificationDateTo.Appearance.Options.UseBackColor = true;
            this.lblModificationDateTo.Appearance.Options.UseTextOptions = true;
            this.lblModificationDateTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblModificationDateTo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblModificationDateTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblModificationDateTo.Location = new System.Drawing.Point(202, 22);
            this.lblModificationDateTo.Name = "lblModificationDateTo";
            this.lblModificationDateTo.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblModificationDateTo.Size = new System.Drawing.Size(21, 26);
            this.lblModificationDateTo.TabIndex = 2;
            this.lblModificationDateTo.Text = "to";
            this.lblModificationDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblModificationDate
            // 
            this.lblModificationDate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblModificationDate.Appearance.Options.UseBackColor = true;
            this.lblModificationDate.Appearance.Options.UseTextOptions = true;
            this.lblModificationDate.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblModificationDate.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblModificationDate.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblModificationDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblModificationDate.Location = new System.Drawing.Point(3, 22);
            this.lblModificationDate.Name = "lblModificationDate";
            this.lblModificationDate.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblModificationDate.Size = new System.Drawing.Size(110, 26);
            this.lblModificationDate.TabIndex = 0;
            this.lblModificationDate.Text = "Modification period";
            this.lblModificationDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edModificationDateTo
            // 
            this.edModificationDateTo.DbController = null;
            this.edModificationDateTo.DbFieldName = null;
            this.edModificationDateTo.DbValue = new System.DateTime(2006, 3, 26, 0, 0, 0, 0);
            this.edModificationDateTo.EditValue = new System.DateTime(2006, 3, 26, 0, 0, 0, 0);
            this.edModificationDateTo.Location = new System.Drawing.Point(229, 26);
            this.edModificationDateTo.Name = "edModificationDateTo";
            this.edModificationDateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edModificationDateTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edModificationDateTo.Properties.Mask.BeepOnError = true;
            this.edModificationDateTo.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edModificationDateTo.Properties.NullDate = "";
            this.edModificationDateTo.Properties.NullValuePromptShowForEmptyValue = true;
            this.edModificationDateTo.Size = new System.Drawing.Size(85, 20);
            this.edModificationDateTo.TabIndex = 3;
            // 
            // edModificationDate
            // 
            this.edModificationDate.DbController = null;
            this.edModificationDate.DbFieldName = null;
            this.edModificationDate.DbValue = new System.DateTime(2006, 3, 26, 0, 0, 0, 0);
            this.edModificationDate.EditValue = new System.DateTime(2006, 3, 26, 0, 0, 0, 0);
            this.edModificationDate.Location = new System.Drawing.Point(112, 25);
            this.edModificationDate.Name = "edModificationDate";
            this.edModificationDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.edModificationDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edModificationDate.Properties.Mask.BeepOnError = true;
            this.edModificationDate.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
            this.edModificationDate.Properties.NullDate = "";
            this.edModificationDate.Size = new System.Drawing.Size(85, 20);
            this.edModificationDate.TabIndex = 1;
            // 
            // clbPriceLevel
            // 
            this.clbPriceLevel.AlphanumericSort = true;
            this.clbPriceLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clbPriceLevel.Caption = "Pricelevels";
            this.clbPriceLevel.DbController = null;
            this.clbPriceLevel.DbFieldName = null;
            this.clbPriceLevel.DbValue = ((object)(resources.GetObject("clbPriceLevel.DbValue")));
            this.clbPriceLevel.Label = null;
            this.clbPriceLevel.LabelControl = null;
            this.clbPriceLevel.ListFillSql = new string[] {
        "SELECT ",
        "pl.id,",
        "CAST(pl.code AS VARCHAR(20))||\' \'||COALESCE(lolpls.description, lslpls.description, pl.de" +
            "scription) ",
        "FROM pricelevels pl",
        "LEFT JOIN lan_pricelevels lolpls ON (lolpls.field_name = \'DESCRIPTION\' AND lolpls.lang" +
            "uage_id = !!CurrentLanguageID AND lolpls.parent_id = pl.id)",
        "LEFT JOIN lan_pricelevels lslpls ON (lslpls.field_name = \'DESCRIPTION\' AND lslpls.lang" +
            "uage_id = !!MainLanguageID AND lslpls.parent_id = pl.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter"};
            this.clbPriceLevel.Location = new System.Drawing.Point(2, 131);
            this.clbPriceLevel.Name = "clbPriceLevel";
            this.clbPriceLevel.Nullable = false;
            this.clbPriceLevel.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.clbPriceLevel.ShowSearchEdit = true;
            this.clbPriceLevel.Size = new System.Drawing.Size(313, 169);
            this.clbPriceLevel.TabIndex = 10;
            // 
            // pnlReloadWarning
            // 
            this.pnlReloadWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlReloadWarning.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlReloadWarning.Appearance.Options.UseBackColor = true;
            this.pnlReloadWarning.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlReloadWarning.Controls.Add(this.lblRefreshIcon);
            this.pnlReloadWarning.Controls.Add(this.lblRefreshWarning);
            this.pnlReloadWarning.Location = new System.Drawing.Point(4, 491);
            this.pnlReloadWarning.Name = "pnlReloadWarning";
            this.pnlReloadWarning.Size = new System.Drawing.Size(152, 39);
            this.pnlReloadWarning.TabIndex = 60;
            this.pnlReloadWarning.Visible = false;
            // 
            // lblRefreshIcon
            // 
            this.lblRefreshIcon.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRefreshIcon.Appearance.Options.UseBackColor = true;
            this.lblRefreshIcon.Appearance.Options.UseTextOptions = true;
            this.lblRefreshIcon.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRefreshIcon.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRefreshIcon.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRefreshIcon.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRefreshIcon.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.lblRefreshIcon.Location = new System.Drawing.Point(119, 2);
            this.lblRefreshIcon.Name = "lblRefreshIcon";
            this.lblRefreshIcon.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRefreshIcon.Size = new System.Drawing.Size(32, 35);
            this.lblRefreshIcon.TabIndex = 1;
            this.lblRefreshIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRefreshWarning
            // 
            this.lblRefreshWarning.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRefreshWarning.Appearance.Options.UseBackColor = true;
            this.lblRefreshWarning.Appearance.Options.UseTextOptions = true;
            this.lblRefreshWarning.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRefreshWarning.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRefreshWarning.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRefreshWarning.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRefreshWarning.Location = new System.Drawing.Point(1, 2);
            this.lblRefreshWarning.Name = "lblRefreshWarning";
            this.lblRefreshWarning.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRefreshWarning.Size = new System.Drawing.Size(118, 35);
            this.lblRefreshWarning.TabIndex = 14;
            this.lblRefreshWarning.Text = "Filter changed articles must be reloaded";
            this.lblRefreshWarning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSelectArticles
            // 
            this.btnSelectArticles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectArticles.Location = new System.Drawing.Point(219, 493);
            this.btnSelectArticles.Name = "btnSelectArticles";
            this.btnSelectArticles.Size = new System.Drawing.Size(105, 35);
            this.btnSelectArticles.TabIndex = 15;
            this.btnSelectArticles.Text = "Select items";
            this.btnSelectArticles.Click += new System.EventHandler(this.btnSelectArticles_Click);
            // 
            // xtpCalculation
            // 
            this.xtpCalculation.Controls.Add(this.pcCalculatePrices);
            this.xtpCalculation.Name = "xtpCalculation";
            this.xtpCalculation.Size = new System.Drawing.Size(321, 531);
            this.xtpCalculation.Text = "Price calculation";
            // 
            // pcCalculatePrices
            // 
            this.pcCalculatePrices.Controls.Add(this.edRoundFactor);
            this.pcCalculatePrices.Controls.Add(this.lblRoundFactor);
            this.pcCalculatePrices.Controls.Add(this.edPriceFormula);
            this.pcCalculatePrices.Controls.Add(this.lblPriceFormula);
            this.pcCalculatePrices.Controls.Add(this.btnCalculatePrice);
            this.pcCalculatePrices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcCalculatePrices.Location = new System.Drawing.Point(0, 0);
            this.pcCalculatePrices.Name = "pcCalculatePrices";
            this.pcCalculatePrices.Size = new System.Drawing.Size(321, 531);
            this.pcCalculatePrices.TabIndex = 0;
            // 
            // edRoundFactor
            // 
            this.edRoundFactor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edRoundFactor.DbController = null;
            this.edRoundFactor.DbFieldName = null;
            this.edRoundFactor.EditType = QUAVORIX.Admin.Components.TextEditEditTypes.Float;
            this.edRoundFactor.EditValue = "";
            this.edRoundFactor.Location = new System.Drawing.Point(113, 54);
            this.edRoundFactor.Name = "edRoundFactor";
            this.edRoundFactor.Properties.Appearance.Options.UseTextOptions = true;
            this.edRoundFactor.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.edRoundFactor.Properties.DisplayFormat.FormatString = "N";
            this.edRoundFactor.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edRoundFactor.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.edRoundFactor.Size = new System.Drawing.Size(58, 20);
            this.edRoundFactor.TabIndex = 8;
            // 
            // lblRoundFactor
            // 
            this.lblRoundFactor.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblRoundFactor.Appearance.Options.UseBackColor = true;
            this.lblRoundFactor.Appearance.Options.UseTextOptions = true;
            this.lblRoundFactor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRoundFactor.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRoundFactor.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRoundFactor.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRoundFactor.Location = new System.Drawing.Point(11, 51);
            this.lblRoundFactor.Name = "lblRoundFactor";
            this.lblRoundFactor.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRoundFactor.Size = new System.Drawing.Size(96, 26);
            this.lblRoundFactor.TabIndex = 7;
            this.lblRoundFactor.Text = "Round factor";
            this.lblRoundFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPriceFormula
            // 
            this.edPriceFormula.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.edPriceFormula.EditValue = "";
            this.edPriceFormula.Location = new System.Drawing.Point(113, 28);
            this.edPriceFormula.Name = "edPriceFormula";
            this.edPriceFormula.Size = new System.Drawing.Size(197, 20);
            this.edPriceFormula.TabIndex = 6;
            // 
            // lblPriceFormula
            // 
            this.lblPriceFormula.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblPriceFormula.Appearance.Options.UseBackColor = true;
            this.lblPriceFormula.Appearance.Options.UseTextOptions = true;
            this.lblPriceFormula.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPriceFormula.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPriceFormula.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPriceFormula.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPriceFormula.Location = new System.Drawing.Point(11, 25);
            this.lblPriceFormula.Name = "lblPriceFormula";
            this.lblPriceFormula.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPriceFormula.Size = new System.Drawing.Size(96, 26);
            this.lblPriceFormula.TabIndex = 5;
            this.lblPriceFormula.Text = "New price formula";
            this.lblPriceFormula.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCalculatePrice
            // 
            this.btnCalculatePrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCalculatePrice.Location = new System.Drawing.Point(203, 493);
            this.btnCalculatePrice.Name = "btnCalculatePrice";
            this.btnCalculatePrice.Size = new System.Drawing.Size(115, 35);
            this.btnCalculatePrice.TabIndex = 9;
            this.btnCalculatePrice.Text = "Calculate new prices";
            this.btnCalculatePrice.Click += new System.EventHandler(this.btnCalculatePrice_Click);
            // 
            // grdMenuPriceWizard
            // 
            this.grdMenuPriceWizard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdMenuPriceWizard.CanMerge = false;
            this.grdMenuPriceWizard.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdMenuPriceWizard.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("MENU_ID", "Menu", new string[] {
                        "SELECT ",
                        "m.id,",
                        "m.code,",
                        "COALESCE(lolm.description, lslm.description, m.description) ",
                        "FROM menus m",
                        "LEFT JOIN lan_menus lolm ON (lolm.field_name = \'DESCRIPTION\' AND lolm.language_id = !!CurrentLanguageID AND lolm.parent" +
                            "_id = m.id)",
                        "LEFT JOIN lan_menus lslm ON (lslm.field_name = \'DESCRIPTION\' AND lslm.language_id = !!MainLanguageID AND lslm.parent_i" +
                            "d = m.id)",
                        "WHERE 1 = 1",
                        "ORDER BY m.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                        "SELECT ",
                        "pl.id,",
                        "pl.code, COALESCE(lolplm.description, lslplm.description, pl.description) ",
                        "FROM pricelevels pl",
                        "LEFT JOIN lan_pricelevels lolplm ON (lolplm.field_name = \'DESCRIPTION\' AND lolplm.language_id = !!CurrentLanguageID AND" +
                            " lolplm.parent_id = pl.id)",
                        "LEFT JOIN lan_pricelevels lslplm ON (lslplm.field_name = \'DESCRIPTION\' AND lslplm.language_id = !!MainLanguageID AND l" +
                            "slplm.parent_id = pl.id)",
                        "WHERE 1=1"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CURRENT_PRICE", "Current price", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "null current_price"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("NEW_PRICE", "New price", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "CAST(null AS NUMERIC(10,2)) new_price"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("READONLY", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Hidden, new string[] {
                        "READONLY"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdMenuPriceWizard.DbController = null;
            this.grdMenuPriceWizard.DbTableName = "MENU_PRICE_MODIFICATIONS";
            this.grdMenuPriceWizard.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdMenuPriceWizard.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdMenuPriceWizard.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdMenuPriceWizard.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdMenuPriceWizard.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdMenuPriceWizard.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdMenuPriceWizard.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdMenuPriceWizard.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdMenuPriceWizard.Location = new System.Drawing.Point(343, 297);
            this.grdMenuPriceWizard.MainView = this.vwMenuPriceWizard;
            this.grdMenuPriceWizard.Name = "grdMenuPriceWizard";
            this.grdMenuPriceWizard.OrderBy = "m.code";
            this.grdMenuPriceWizard.Size = new System.Drawing.Size(616, 267);
            this.grdMenuPriceWizard.TabIndex = 17;
            this.grdMenuPriceWizard.UseEmbeddedNavigator = true;
            this.grdMenuPriceWizard.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwMenuPriceWizard});
            this.grdMenuPriceWizard.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.CustomizeGridSearch);
            // 
            // vwMenuPriceWizard
            // 
            this.vwMenuPriceWizard.GridControl = this.grdMenuPriceWizard;
            this.vwMenuPriceWizard.Name = "vwMenuPriceWizard";
            this.vwMenuPriceWizard.OptionsCustomization.AllowFilter = false;
            this.vwMenuPriceWizard.OptionsCustomization.AllowGroup = false;
            this.vwMenuPriceWizard.OptionsDetail.AllowExpandEmptyDetails = true;
            this.vwMenuPriceWizard.OptionsDetail.AllowZoomDetail = false;
            this.vwMenuPriceWizard.OptionsMenu.EnableColumnMenu = false;
            this.vwMenuPriceWizard.OptionsMenu.EnableFooterMenu = false;
            this.vwMenuPriceWizard.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwMenuPriceWizard.OptionsView.EnableAppearanceEvenRow = true;
            this.vwMenuPriceWizard.OptionsView.EnableAppearanceOddRow = true;
            this.vwMenuPriceWizard.OptionsView.ShowAutoFilterRow = true;
            this.vwMenuPriceWizard.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.vwMenuPriceWizard.OptionsView.ShowGroupPanel = false;
            this.vwMenuPriceWizard.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.SetRowCellStyle);
            this.vwMenuPriceWizard.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.ShowingGridEditor);
            this.vwMenuPriceWizard.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwMenuPriceWizard_CellValueChanged);
            // 
            // grdArticlePriceWizard
            // 
            this.grdArticlePriceWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdArticlePriceWizard.CanMerge = false;
            this.grdArticlePriceWizard.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdArticlePriceWizard.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("ARTICLE_ID", "Article", new string[] {
                        "SELECT ",
                        "a.id,",
                        "a.code, ",
                        "COALESCE(losa.description, lola.description, lssa.description, lsla.description, a.short_description, a.description) AS" +
                            " description",
                        "FROM articles a  ",
                        "LEFT JOIN lan_articles lola ON (lola.field_name = \'DESCRIPTION\'  AND lola.language_id = !!CurrentLanguageID AND lola.pa" +
                            "rent_id = a.id)",
                        "LEFT JOIN lan_articles losa ON (losa.field_name = \'SHORT_DESCRIPTION\'  AND losa.language_id = !!CurrentLanguageID AND l" +
                            "osa.parent_id = a.id)",
                        "LEFT JOIN lan_articles lsla ON (lsla.field_name = \'DESCRIPTION\'  AND lsla.language_id = !!MainLanguageID AND lsla.pare" +
                            "nt_id = a.id)",
                        "LEFT JOIN lan_articles lssa ON (lssa.field_name = \'SHORT_DESCRIPTION\'  AND lssa.language_id = !!MainLanguageID AND lssa" +
                            ".parent_id = a.id)",
                        "WHERE 1 = 1",
                        "ORDER BY a.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 10023, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                        "SELECT ",
                        "pl.id,",
                        "pl.code, COALESCE(lolpl.description, lslpl.description, pl.description) ",
                        "FROM pricelevels pl",
                        "LEFT JOIN lan_pricelevels lolpl ON (lolpl.field_name = \'DESCRIPTION\' AND lolpl.language_id = !!CurrentLanguageID AND lol" +
                            "pl.parent_id = pl.id)",
                        "LEFT JOIN lan_pricelevels lslpl ON (lslpl.field_name = \'DESCRIPTION\' AND lslpl.language_id = !!MainLanguageID AND lslpl" +
                            ".parent_id = pl.id)",
                        "WHERE 1=1"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CURRENT_PRICE", "Current price", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "null current_price"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("NEW_PRICE", "New price", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "CAST(null AS NUMERIC(10,2)) new_price"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("NEW_FORMULA", "New formula", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, new string[] {
                        "\' \' new_formula"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PRICE_MOD_CAUSAL_ID", "Modification causal", new string[] {
                        "SELECT ",
                        "pmc.id,",
                        "pmc.code,",
                        "COALESCE(lolpc.description, lslpc.description, pmc.description) ",
                        "FROM price_modification_causals pmc",
                        "LEFT JOIN lan_price_mod_causals lolpc ON (lolpc.field_name = \'DESCRIPTION\' AND lolpc.language_id = !!CurrentLanguageID " +
                            "AND lolpc.parent_id = pmc.id)",
                        "LEFT JOIN lan_price_mod_causals lslpc ON (lslpc.field_name = \'DESCRIPTION\' AND lslpc.language_id = !!MainLanguageID AN" +
                            "D lslpc.parent_id = pmc.id)",
                        "WHERE 1=1",
                        "ORDER BY pmc.code"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("READONLY", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Hidden, new string[] {
                        "READONLY"}, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("UOM_UNIT_ID", "", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Hidden, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, true, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdArticlePriceWizard.DbController = null;
            this.grdArticlePriceWizard.DbTableName = "PRICE_MODIFICATIONS";
            this.grdArticlePriceWizard.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdArticlePriceWizard.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdArticlePriceWizard.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdArticlePriceWizard.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdArticlePriceWizard.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdArticlePriceWizard.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdArticlePriceWizard.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdArticlePriceWizard.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdArticlePriceWizard.Location = new System.Drawing.Point(343, 5);
            this.grdArticlePriceWizard.MainView = this.vwArticlePriceWizard;
            this.grdArticlePriceWizard.Name = "grdArticlePriceWizard";
            this.grdArticlePriceWizard.OrderBy = "a.code";
            this.grdArticlePriceWizard.Size = new System.Drawing.Size(616, 276);
            this.grdArticlePriceWizard.TabIndex = 16;
            this.grdArticlePriceWizard.UseEmbeddedNavigator = true;
            this.grdArticlePriceWizard.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwArticlePriceWizard});
            this.grdArticlePriceWizard.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.CustomizeGridSearch);
            // 
            // vwArticlePriceWizard
            // 
            this.vwArticlePriceWizard.GridControl = this.grdArticlePriceWizard;
            this.vwArticlePriceWizard.Name = "vwArticlePriceWizard";
            this.vwArticlePriceWizard.OptionsCustomization.AllowFilter = false;
            this.vwArticlePriceWizard.OptionsCustomization.AllowGroup = false;
            this.vwArticlePriceWizard.OptionsDetail.AllowExpandEmptyDetails = true;
            this.vwArticlePriceWizard.OptionsDetail.AllowZoomDetail = false;
            this.vwArticlePriceWizard.OptionsMenu.EnableColumnMenu = false;
            this.vwArticlePriceWizard.OptionsMenu.EnableFooterMenu = false;
            this.vwArticlePriceWizard.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwArticlePriceWizard.OptionsView.EnableAppearanceEvenRow = true;
            this.vwArticlePriceWizard.OptionsView.EnableAppearanceOddRow = true;
            this.vwArticlePriceWizard.OptionsView.ShowAutoFilterRow = true;
            this.vwArticlePriceWizard.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.vwArticlePriceWizard.OptionsView.ShowGroupPanel = false;
            this.vwArticlePriceWizard.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.SetRowCellStyle);
            this.vwArticlePriceWizard.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.ShowingGridEditor);
            this.vwArticlePriceWizard.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwPriceWizard_CellValueChanged);
            // 
            // PriceModificationsForm
            // 
            this.AutoResize = false;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(974, 601);
            this.EnableToolbarClean = false;
            this.EnableToolbarDelete = false;
            this.EnableToolbarInsert = false;
            this.EnableToolbarSearch = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "&Price modifications";
            this.MinimumSize = new System.Drawing.Size(640, 517);
            this.Name = "PriceModificationsForm";
            this.RelativeItemTypeName = "";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Conversions";
            this.RibbonPageName = "Tasks";
            this.Text = "Scheduled price modifications definition";
            this.Load += new System.EventHandler(this.PriceModificationsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gdArticlePriceModifications)).EndInit();
            this.gdArticlePriceModifications.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdArticlePriceModifications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwArticlePriceModifications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gdMenuPriceModifications)).EndInit();
            this.gdMenuPriceModifications.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMenuPriceModifications)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwMenuPriceModifications)).EndInit();
            this.tabWizard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtcOperations)).EndInit();
            this.xtcOperations.ResumeLayout(false);
            this.xtpSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcArticlesSelection)).EndInit();
            this.gcArticlesSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbVATPos.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVAT.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcGeneralSelection)).EndInit();
            this.gcGeneralSelection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSelectOnlyWithPrice.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroupLetter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edModificationDateTo.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edModificationDateTo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edModificationDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edModificationDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlReloadWarning)).EndInit();
            this.pnlReloadWarning.ResumeLayout(false);
            this.xtpCalculation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcCalculatePrices)).EndInit();
            this.pcCalculatePrices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edRoundFactor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPriceFormula.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMenuPriceWizard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwMenuPriceWizard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdArticlePriceWizard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwArticlePriceWizard)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
