/*
 * Edits rows of the CURRENCIES table through the inherited dbController, which binds each Db*
 * editor by DbFieldName. It also loads the rate, override and denomination grids as child tables
 * keyed by CURRENCY_ID. dbController_CheckUserInput validates in a fixed sequence: the main-tab
 * round factor against Decimals, then every rate row, then the override grid through
 * CheckOverrideGridValues. The BeforeInsert and BeforeUpdate hooks prepare the override rows. NULL
 * flags are filled from the main-tab checkboxes, and a blank rounding method becomes NULL.
 * Operators without full visibility get disabled editors, and the rate and override grids follow
 * the toolbar update permission on every selection change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Uses dbController and pnlControls from FormBase. The four tabs added in InitializeComponent
	/// all edit the currency record the controller has selected.
	/// </summary>
	public class CurrenciesForm : FormBase
	{
		protected XtraTabControl tabControl;
		protected XtraTabPage tabMainDefinitions;
		protected XtraTabPage tabShops;
		/// <summary>
		/// Child grid over CURRENCY_RATES, created disabled. dbController_CheckUserInput requires
		/// LOCAL_VALUE and CHANGE above zero in each of its rows.
		/// </summary>
		protected DbGrid grdCurrencyRates;
		protected GridView vwCurrencyRates;
		protected DbCheckEdit chkUseSecondDrawer;
		protected DbCheckEdit chkChangeGiven;
		protected DbCheckEdit chkPrintOnBill;
		protected DbComboBox cbPayment;
		protected QUAVORIXLabelControl lblPayment;
		protected QUAVORIXLabelControl lblDecimals;
		protected DbTextEdit edDecimals;
		protected QUAVORIXLabelControl lblRoundFactor;
		protected DbTextEdit edRoundFactor;
		protected QUAVORIXLabelControl lblDescription;
		protected QUAVORIXLabelControl lblCode;
		protected DbTextEdit edDescription;
		protected DbTextEdit edCode;
		/// <summary>
		/// Child grid over CURRENCY_PARAMS_OVERRIDES. Each row targets one shop or one region, is
		/// validated by CheckOverrideGridValues and is prepared by the two save hooks.
		/// </summary>
		protected DbGrid dbgShopsOverrides;
		/// <summary>
		/// Main view of dbgShopsOverrides. The save-time methods reach its rows through the grid's
		/// DefaultView cast to GridView, not through this field.
		/// </summary>
		protected GridView gridView1;
		protected DevExpress.XtraEditors.GroupControl gbShopOverrides;
		protected XtraTabPage tabDenominations;
		protected DevExpress.XtraEditors.GroupControl grpDenominations;
		protected DbGrid grdDenominations;
		protected GridView vwDenominations;
		protected XtraTabPage tabKeypadAmounts;
		protected DevExpress.XtraEditors.GroupControl pnlAmounts;
		protected DbTextEdit edPrepayValue4;
		protected QUAVORIXLabelControl lblPrepayAmounts;
		protected DbTextEdit edPrepayValue3;
		protected DbTextEdit edPrepayValue2;
		protected DbTextEdit edPrepayValue1;
		protected DbTextEdit edAmountValue4;
		protected QUAVORIXLabelControl lblFixedAmounts;
		protected DbTextEdit edAmountValue3;
		protected DbTextEdit edAmountValue2;
		protected DbTextEdit edAmountValue1;
		protected DbComboBox cbRoundingMethod;
		protected QUAVORIXLabelControl lblRoundingMethod;
		private readonly System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components may be null here, which the null-conditional call allows.
			if (disposing)
			{
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the designer layout and wires the controller: search SQL, editors bound by field
		/// name, child grids keyed by CURRENCY_ID, and the CheckUserInput, AfterSetupControls,
		/// FillingSearchGrid and SelectionChanged handlers. The last entry of the visibility query
		/// is chosen from Admin.FullVisibilityOperator when this method runs. Operators without
		/// full visibility therefore never see visibility criterion id 1 in the rates grid.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(CurrenciesForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
            this.cbRoundingMethod = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblRoundingMethod = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.grdCurrencyRates = new QUAVORIX.Admin.Components.DbGrid();
            this.vwCurrencyRates = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.chkUseSecondDrawer = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkChangeGiven = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.chkPrintOnBill = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.cbPayment = new QUAVORIX.Admin.Components.DbComboBox();
            this.lblPayment = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblDecimals = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDecimals = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblRoundFactor = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edRoundFactor = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.tabShops = new DevExpress.XtraTab.XtraTabPage();
            this.gbShopOverrides = new DevExpress.XtraEditors.GroupControl();
            this.dbgShopsOverrides = new QUAVORIX.Admin.Components.DbGrid();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabDenominations = new DevExpress.XtraTab.XtraTabPage();
            this.grpDenominations = new DevExpress.XtraEditors.GroupControl();
            this.grdDenominations = new QUAVORIX.Admin.Components.DbGrid();
            this.vwDenominations = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabKeypadAmounts = new DevExpress.XtraTab.XtraTabPage();
            this.pnlAmounts = new DevExpress.XtraEditors.GroupControl();
            this.edPrepayValue4 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblPrepayAmounts = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edPrepayValue3 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edPrepayValue2 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edPrepayValue1 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edAmountValue4 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.lblFixedAmounts = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edAmountValue3 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edAmountValue2 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.edAmountValue1 = new QUAVORIX.Admin.Components.DbTextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainDefinitions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRoundingMethod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCurrencyRates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCurrencyRates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSecondDrawer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChangeGiven.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintOnBill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPayment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDecimals.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRoundFactor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            this.tabShops.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbShopOverrides)).BeginInit();
            this.gbShopOverrides.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbgShopsOverrides)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.tabDenominations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDenominations)).BeginInit();
            this.grpDenominations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDenominations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDenominations)).BeginInit();
            this.tabKeypadAmounts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlAmounts)).BeginInit();
            this.pnlAmounts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayValue4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayValue3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayValue2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayValue1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAmountValue4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAmountValue3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAmountValue2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAmountValue1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(582, 483);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "CURRENCIES";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description,",
        "!!ReadOnlyCurrency",
        "FROM currencies ",
        "!!CurrencyVisibilityFilter",
        "ORDER BY code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.AfterSetupControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_AfterSetupControls);
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.MultiLine = DevExpress.Utils.DefaultBoolean.True;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainDefinitions;
            this.tabControl.Size = new System.Drawing.Size(587, 486);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainDefinitions,
            this.tabShops,
            this.tabDenominations,
            this.tabKeypadAmounts});
            // 
            // tabMainDefinitions
            // 
            this.tabMainDefinitions.Controls.Add(this.cbRoundingMethod);
            this.tabMainDefinitions.Controls.Add(this.lblRoundingMethod);
            this.tabMainDefinitions.Controls.Add(this.grdCurrencyRates);
            this.tabMainDefinitions.Controls.Add(this.chkUseSecondDrawer);
            this.tabMainDefinitions.Controls.Add(this.chkChangeGiven);
            this.tabMainDefinitions.Controls.Add(this.chkPrintOnBill);
            this.tabMainDefinitions.Controls.Add(this.cbPayment);
            this.tabMainDefinitions.Controls.Add(this.lblPayment);
            this.tabMainDefinitions.Controls.Add(this.lblDecimals);
            this.tabMainDefinitions.Controls.Add(this.edDecimals);
            this.tabMainDefinitions.Controls.Add(this.lblRoundFactor);
            this.tabMainDefinitions.Controls.Add(this.edRoundFactor);
            this.tabMainDefinitions.Controls.Add(this.lblDescription);
            this.tabMainDefinitions.Controls.Add(this.lblCode);
            this.tabMainDefinitions.Controls.Add(this.edDescription);
            this.tabMainDefinitions.Controls.Add(this.edCode);
            this.tabMainDefinitions.Name = "tabMainDefinitions";
            this.tabMainDefinitions.Size = new System.Drawing.Size(585, 461);
            this.tabMainDefinitions.Text = "Main definitions";
            // 
            // cbRoundingMethod
            // 
            this.cbRoundingMethod.ComboFillSql = null;
            this.cbRoundingMethod.DbController = this.dbController;
            this.cbRoundingMethod.DbFieldName = "ROUNDING_METHOD";
            this.cbRoundingMethod.EditValue = "";
            this.cbRoundingMethod.LabelControl = this.lblRoundingMethod;
            this.cbRoundingMethod.Location = new System.Drawing.Point(362, 104);
            this.cbRoundingMethod.Name = "cbRoundingMethod";
            this.cbRoundingMethod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbRoundingMethod.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Mathematical", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("RoundUp", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Round down", 3, -1)});
            this.cbRoundingMethod.Properties.PopupSizeable = true;
            this.cbRoundingMethod.SearchMode = DbSearchMode.Like;
            this.cbRoundingMethod.Size = new System.Drawing.Size(104, 20);
            this.cbRoundingMethod.TabIndex = 15;
            // 
            // lblRoundingMethod
            // 
            this.lblRoundingMethod.Appearance.Options.UseTextOptions = true;
            this.lblRoundingMethod.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRoundingMethod.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRoundingMethod.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRoundingMethod.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRoundingMethod.Location = new System.Drawing.Point(260, 101);
            this.lblRoundingMethod.Name = "lblRoundingMethod";
            this.lblRoundingMethod.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRoundingMethod.Size = new System.Drawing.Size(96, 26);
            this.lblRoundingMethod.TabIndex = 14;
            this.lblRoundingMethod.Text = "Rounding Method";
            this.lblRoundingMethod.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // grdCurrencyRates
            // 
            this.grdCurrencyRates.CanMerge = false;
            this.grdCurrencyRates.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {};
            this.grdCurrencyRates.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("VISIBILITY_CRITERIA_ID", "Visibility criteria", new string[] {
                        "SELECT ID,CAST(code AS VARCHAR(30))||' '||description,",
                        "!!ReadOnlyVisibilityTable",
                        "FROM visibility_criteria",
                        "!!VisibilityTableFilter",
                        (QUAVORIX.Admin.Admin.FullVisibilityOperator==false?"AND id <> 1":"")}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Alphanumeric),
            new QUAVORIX.Admin.Components.GridColumnData("VALID_FROM", "Valid from", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("LOCAL_VALUE", "Local value", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CHANGE", "Change", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdCurrencyRates.DbController = this.dbController;
            this.grdCurrencyRates.DbTableName = "CURRENCY_RATES";
            this.grdCurrencyRates.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdCurrencyRates.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdCurrencyRates.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdCurrencyRates.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdCurrencyRates.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdCurrencyRates.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdCurrencyRates.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdCurrencyRates.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdCurrencyRates.Enabled = false;
            this.grdCurrencyRates.ExtraFilter = new string[] {
        "!!VisibilityChildFilter"};
            this.grdCurrencyRates.ForeignKeyField = "CURRENCY_ID";
            this.grdCurrencyRates.Location = new System.Drawing.Point(2, 165);
            this.grdCurrencyRates.MainView = this.vwCurrencyRates;
            this.grdCurrencyRates.Name = "grdCurrencyRates";
            this.grdCurrencyRates.OrderBy = "visibility_criteria.code";
            this.grdCurrencyRates.Size = new System.Drawing.Size(576, 293);
            this.grdCurrencyRates.TabIndex = 13;
            this.grdCurrencyRates.UseEmbeddedNavigator = true;
            this.grdCurrencyRates.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwCurrencyRates});
            // 
            // vwCurrencyRates
            // 
            this.vwCurrencyRates.GridControl = this.grdCurrencyRates;
            this.vwCurrencyRates.Name = "vwCurrencyRates";
            this.vwCurrencyRates.OptionsCustomization.AllowFilter = false;
            this.vwCurrencyRates.OptionsCustomization.AllowGroup = false;
            this.vwCurrencyRates.OptionsMenu.EnableColumnMenu = false;
            this.vwCurrencyRates.OptionsMenu.EnableFooterMenu = false;
            this.vwCurrencyRates.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwCurrencyRates.OptionsView.EnableAppearanceEvenRow = true;
            this.vwCurrencyRates.OptionsView.EnableAppearanceOddRow = true;
            this.vwCurrencyRates.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwCurrencyRates.OptionsView.ShowGroupPanel = false;
            // 
            // chkUseSecondDrawer
            // 
            this.chkUseSecondDrawer.DbController = this.dbController;
            this.chkUseSecondDrawer.DbFieldName = "USE_SECOND_DRAWER";
            this.chkUseSecondDrawer.Location = new System.Drawing.Point(362, 140);
            this.chkUseSecondDrawer.Name = "chkUseSecondDrawer";
            this.chkUseSecondDrawer.Properties.Caption = "Use second drawer";
            this.chkUseSecondDrawer.Size = new System.Drawing.Size(212, 20);
            this.chkUseSecondDrawer.TabIndex = 12;
            // 
            // chkChangeGiven
            // 
            this.chkChangeGiven.DbController = this.dbController;
            this.chkChangeGiven.DbFieldName = "CHANGE_GIVEN";
            this.chkChangeGiven.Location = new System.Drawing.Point(178, 140);
            this.chkChangeGiven.Name = "chkChangeGiven";
            this.chkChangeGiven.Properties.Caption = "Change with currency";
            this.chkChangeGiven.Size = new System.Drawing.Size(176, 20);
            this.chkChangeGiven.TabIndex = 11;
            // 
            // chkPrintOnBill
            // 
            this.chkPrintOnBill.DbController = this.dbController;
            this.chkPrintOnBill.DbFieldName = "PRINT_ON_BILL";
            this.chkPrintOnBill.Location = new System.Drawing.Point(13, 140);
            this.chkPrintOnBill.Name = "chkPrintOnBill";
            this.chkPrintOnBill.Properties.Caption = "Print on bill";
            this.chkPrintOnBill.Size = new System.Drawing.Size(159, 20);
            this.chkPrintOnBill.TabIndex = 10;
            // 
            // cbPayment
            // 
            this.cbPayment.ComboFillSql = new string[] {
        "SELECT ",
        "pay.id,",
        "CAST(pay.code AS VARCHAR(30))||\' \'||COALESCE(lol.description, lsl.description, pay.de" +
            "scription)",
        "FROM payments pay",
        "LEFT JOIN lan_payments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id " +
            "= !!CurrentLanguageID AND lol.parent_id = pay.id)",
        "LEFT JOIN lan_payments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id" +
            " = !!MainLanguageID AND lsl.parent_id = pay.id)",
        "WHERE pay.payment_type = 1",
        "AND pay.is_valid = 1",
        "ORDER BY pay.code"};
            this.cbPayment.DbController = this.dbController;
            this.cbPayment.DbFieldName = "PAYMENT_ID";
            this.cbPayment.EditValue = "";
            this.cbPayment.LabelControl = this.lblPayment;
            this.cbPayment.Location = new System.Drawing.Point(116, 104);
            this.cbPayment.Name = "cbPayment";
            this.cbPayment.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbPayment.Properties.PopupSizeable = true;
            this.cbPayment.SearchMode = DbSearchMode.Like;
            this.cbPayment.Size = new System.Drawing.Size(104, 20);
            this.cbPayment.TabIndex = 9;
            // 
            // lblPayment
            // 
            this.lblPayment.Appearance.Options.UseTextOptions = true;
            this.lblPayment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPayment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPayment.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPayment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPayment.Location = new System.Drawing.Point(12, 101);
            this.lblPayment.Name = "lblPayment";
            this.lblPayment.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPayment.Size = new System.Drawing.Size(96, 26);
            this.lblPayment.TabIndex = 8;
            this.lblPayment.Text = "Payment";
            this.lblPayment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDecimals
            // 
            this.lblDecimals.Appearance.Options.UseTextOptions = true;
            this.lblDecimals.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDecimals.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDecimals.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDecimals.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDecimals.Location = new System.Drawing.Point(260, 67);
            this.lblDecimals.Name = "lblDecimals";
            this.lblDecimals.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDecimals.Size = new System.Drawing.Size(96, 26);
            this.lblDecimals.TabIndex = 6;
            this.lblDecimals.Text = "Decimals";
            this.lblDecimals.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDecimals
            // 
            this.edDecimals.DbController = this.dbController;
            this.edDecimals.DbFieldName = "DECIMALS";
            this.edDecimals.DefaultValue = "2";
            this.edDecimals.LabelControl = this.lblDecimals;
            this.edDecimals.Location = new System.Drawing.Point(364, 70);
            this.edDecimals.Name = "edDecimals";
            this.edDecimals.Size = new System.Drawing.Size(104, 20);
            this.edDecimals.TabIndex = 7;
            // 
            // lblRoundFactor
            // 
            this.lblRoundFactor.Appearance.Options.UseTextOptions = true;
            this.lblRoundFactor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblRoundFactor.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblRoundFactor.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRoundFactor.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRoundFactor.Location = new System.Drawing.Point(12, 67);
            this.lblRoundFactor.Name = "lblRoundFactor";
            this.lblRoundFactor.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblRoundFactor.Size = new System.Drawing.Size(96, 26);
            this.lblRoundFactor.TabIndex = 4;
            this.lblRoundFactor.Text = "Round factor";
            this.lblRoundFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edRoundFactor
            // 
            this.edRoundFactor.DbController = this.dbController;
            this.edRoundFactor.DbFieldName = "ROUND_FACTOR";
            this.edRoundFactor.DefaultValue = "0.05";
            this.edRoundFactor.LabelControl = this.lblRoundFactor;
            this.edRoundFactor.Location = new System.Drawing.Point(116, 70);
            this.edRoundFactor.Name = "edRoundFactor";
            this.edRoundFactor.Size = new System.Drawing.Size(104, 20);
            this.edRoundFactor.TabIndex = 5;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(12, 38);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(96, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(12, 9);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(96, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edDescription
            // 
            this.edDescription.DbController = this.dbController;
            this.edDescription.DbFieldName = "DESCRIPTION";
            this.edDescription.LabelControl = this.lblDescription;
            this.edDescription.Location = new System.Drawing.Point(116, 41);
            this.edDescription.Name = "edDescription";
            this.edDescription.SearchMode = DbSearchMode.Like;
            this.edDescription.Size = new System.Drawing.Size(248, 20);
            this.edDescription.TabIndex = 3;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(116, 12);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // tabShops
            // 
            this.tabShops.Controls.Add(this.gbShopOverrides);
            this.tabShops.Name = "tabShops";
            this.tabShops.Size = new System.Drawing.Size(585, 461);
            this.tabShops.Text = "Parameters override";
            // 
            // gbShopOverrides
            // 
            this.gbShopOverrides.Controls.Add(this.dbgShopsOverrides);
            this.gbShopOverrides.Location = new System.Drawing.Point(3, 3);
            this.gbShopOverrides.Name = "gbShopOverrides";
            this.gbShopOverrides.Size = new System.Drawing.Size(574, 451);
            this.gbShopOverrides.TabIndex = 0;
            this.gbShopOverrides.Text = "Parameters override";
            // 
            // dbgShopsOverrides
            // 
            this.dbgShopsOverrides.CanMerge = false;
            this.dbgShopsOverrides.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {};
            this.dbgShopsOverrides.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("SHOP_ID", "Shop", new string[] {
                        "SELECT shops.id, shops.code, shops.description",
                        "FROM shops",
                        "!!ShopsFilter"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Alphanumeric),
            new QUAVORIX.Admin.Components.GridColumnData("REGION_ID", "Regions", new string[] {
                        "SELECT regions.ID, regions.code, regions.description, ",
                        "FROM regions",
                        "!!RegionsFilter"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Alphanumeric),
            new QUAVORIX.Admin.Components.GridColumnData("ROUND_FACTOR", "Round factor", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DECIMALS", "Decimals", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PAYMENT_ID", "Payment", new string[] {
                        "SELECT ",
                        "pay.id, pay.code, COALESCE(lol.description, lsl.description, pay.description)",
                        "FROM payments pay",
                        "LEFT JOIN lan_payments lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pay.id)",
                        "LEFT JOIN lan_payments lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pay.id)",
                        "WHERE pay.payment_type=1",
                        "ORDER BY pay.code\t\t\t\t"}, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Alphanumeric),
            new QUAVORIX.Admin.Components.GridColumnData("ROUNDING_METHOD", "Rounding method", null, QUAVORIX.Admin.Components.DbSearchMode.None, new QUAVORIX.Admin.Components.ComboItem[] {
                        new QUAVORIX.Admin.Components.ComboItem(0, ""),
                        new QUAVORIX.Admin.Components.ComboItem(1, "Mathematical"),
                        new QUAVORIX.Admin.Components.ComboItem(2, "RoundUp"),
                        new QUAVORIX.Admin.Components.ComboItem(3, "Round Down")}, "No override", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("PRINT_ON_BILL", "Print On Bill", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("CHANGE_GIVEN", "Change Given", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("USE_SECOND_DRAWER", "Use Second Drawer", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Bool, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.dbgShopsOverrides.DbController = this.dbController;
            this.dbgShopsOverrides.DbTableName = "CURRENCY_PARAMS_OVERRIDES";
            this.dbgShopsOverrides.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbgShopsOverrides.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.dbgShopsOverrides.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.dbgShopsOverrides.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.dbgShopsOverrides.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.dbgShopsOverrides.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.dbgShopsOverrides.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.dbgShopsOverrides.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.dbgShopsOverrides.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.dbgShopsOverrides.ForeignKeyField = "CURRENCY_ID";
            this.dbgShopsOverrides.Location = new System.Drawing.Point(2, 23);
            this.dbgShopsOverrides.MainView = this.gridView1;
            this.dbgShopsOverrides.Name = "dbgShopsOverrides";
            this.dbgShopsOverrides.Size = new System.Drawing.Size(570, 426);
            this.dbgShopsOverrides.TabIndex = 0;
            this.dbgShopsOverrides.UseEmbeddedNavigator = true;
            this.dbgShopsOverrides.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.dbgShopsOverrides;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView1.OptionsView.EnableAppearanceOddRow = true;
            this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // tabDenominations
            // 
            this.tabDenominations.Controls.Add(this.grpDenominations);
            this.tabDenominations.Name = "tabDenominations";
            this.tabDenominations.Size = new System.Drawing.Size(585, 461);
            this.tabDenominations.Text = "Currency denominations";
            // 
            // grpDenominations
            // 
            this.grpDenominations.Controls.Add(this.grdDenominations);
            this.grpDenominations.Location = new System.Drawing.Point(14, 12);
            this.grpDenominations.Name = "grpDenominations";
            this.grpDenominations.Size = new System.Drawing.Size(212, 436);
            this.grpDenominations.TabIndex = 0;
            // 
            // grdDenominations
            // 
            this.grdDenominations.CanMerge = false;
            this.grdDenominations.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[] {};
            this.grdDenominations.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("AMOUNT", "Denominations", null, QUAVORIX.Admin.Components.DbSearchMode.None, null, "", null, false, System.Int32.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdDenominations.DbController = this.dbController;
            this.grdDenominations.DbTableName = "CURRENCY_DENOMINATIONS";
            this.grdDenominations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDenominations.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdDenominations.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdDenominations.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdDenominations.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdDenominations.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdDenominations.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdDenominations.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdDenominations.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdDenominations.ForeignKeyField = "CURRENCY_ID";
            this.grdDenominations.Location = new System.Drawing.Point(2, 23);
            this.grdDenominations.MainView = this.vwDenominations;
            this.grdDenominations.Name = "grdDenominations";
            this.grdDenominations.OrderBy = "amount DESC";
            this.grdDenominations.Size = new System.Drawing.Size(208, 411);
            this.grdDenominations.TabIndex = 1;
            this.grdDenominations.UseEmbeddedNavigator = true;
            this.grdDenominations.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDenominations});
            // 
            // vwDenominations
            // 
            this.vwDenominations.GridControl = this.grdDenominations;
            this.vwDenominations.Name = "vwDenominations";
            this.vwDenominations.OptionsCustomization.AllowFilter = false;
            this.vwDenominations.OptionsCustomization.AllowGroup = false;
            this.vwDenominations.OptionsMenu.EnableColumnMenu = false;
            this.vwDenominations.OptionsMenu.EnableFooterMenu = false;
            this.vwDenominations.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwDenominations.OptionsView.EnableAppearanceEvenRow = true;
            this.vwDenominations.OptionsView.EnableAppearanceOddRow = true;
            this.vwDenominations.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwDenominations.OptionsView.ShowGroupPanel = false;
            // 
            // tabKeypadAmounts
            // 
            this.tabKeypadAmounts.Controls.Add(this.pnlAmounts);
            this.tabKeypadAmounts.Name = "tabKeypadAmounts";
            this.tabKeypadAmounts.Size = new System.Drawing.Size(585, 461);
            this.tabKeypadAmounts.Text = "Keypad Amounts";
            // 
            // pnlAmounts
            // 
            this.pnlAmounts.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlAmounts.Appearance.Options.UseBackColor = true;
            this.pnlAmounts.Controls.Add(this.edPrepayValue4);
            this.pnlAmounts.Controls.Add(this.lblPrepayAmounts);
            this.pnlAmounts.Controls.Add(this.edPrepayValue3);
            this.pnlAmounts.Controls.Add(this.edPrepayValue2);
            this.pnlAmounts.Controls.Add(this.edPrepayValue1);
            this.pnlAmounts.Controls.Add(this.edAmountValue4);
            this.pnlAmounts.Controls.Add(this.edAmountValue3);
            this.pnlAmounts.Controls.Add(this.edAmountValue2);
            this.pnlAmounts.Controls.Add(this.edAmountValue1);
            this.pnlAmounts.Controls.Add(this.lblFixedAmounts);
            this.pnlAmounts.Location = new System.Drawing.Point(9, 17);
            this.pnlAmounts.Name = "pnlAmounts";
            this.pnlAmounts.Size = new System.Drawing.Size(565, 106);
            this.pnlAmounts.TabIndex = 0;
            this.pnlAmounts.Text = "Amounts";
            // 
            // edPrepayValue4
            // 
            this.edPrepayValue4.DbController = this.dbController;
            this.edPrepayValue4.DbFieldName = "PREPAY_VALUE4";
            this.edPrepayValue4.DefaultValue = "100";
            this.edPrepayValue4.EditValue = "";
            this.edPrepayValue4.LabelControl = this.lblPrepayAmounts;
            this.edPrepayValue4.Location = new System.Drawing.Point(457, 62);
            this.edPrepayValue4.Name = "edPrepayValue4";
            this.edPrepayValue4.Size = new System.Drawing.Size(85, 20);
            this.edPrepayValue4.TabIndex = 9;
            // 
            // lblPrepayAmounts
            // 
            this.lblPrepayAmounts.Appearance.Options.UseTextOptions = true;
            this.lblPrepayAmounts.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblPrepayAmounts.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrepayAmounts.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblPrepayAmounts.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblPrepayAmounts.Location = new System.Drawing.Point(10, 59);
            this.lblPrepayAmounts.Name = "lblPrepayAmounts";
            this.lblPrepayAmounts.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblPrepayAmounts.Size = new System.Drawing.Size(120, 26);
            this.lblPrepayAmounts.TabIndex = 5;
            this.lblPrepayAmounts.Text = "Prepayment amounts";
            this.lblPrepayAmounts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edPrepayValue3
            // 
            this.edPrepayValue3.DbController = this.dbController;
            this.edPrepayValue3.DbFieldName = "PREPAY_VALUE3";
            this.edPrepayValue3.DefaultValue = "50";
            this.edPrepayValue3.EditValue = "";
            this.edPrepayValue3.LabelControl = this.lblPrepayAmounts;
            this.edPrepayValue3.Location = new System.Drawing.Point(347, 62);
            this.edPrepayValue3.Name = "edPrepayValue3";
            this.edPrepayValue3.Size = new System.Drawing.Size(85, 20);
            this.edPrepayValue3.TabIndex = 8;
            // 
            // edPrepayValue2
            // 
            this.edPrepayValue2.DbController = this.dbController;
            this.edPrepayValue2.DbFieldName = "PREPAY_VALUE2";
            this.edPrepayValue2.DefaultValue = "20";
            this.edPrepayValue2.EditValue = "";
            this.edPrepayValue2.LabelControl = this.lblPrepayAmounts;
            this.edPrepayValue2.Location = new System.Drawing.Point(242, 62);
            this.edPrepayValue2.Name = "edPrepayValue2";
            this.edPrepayValue2.Size = new System.Drawing.Size(85, 20);
            this.edPrepayValue2.TabIndex = 7;
            // 
            // edPrepayValue1
            // 
            this.edPrepayValue1.DbController = this.dbController;
            this.edPrepayValue1.DbFieldName = "PREPAY_VALUE1";
            this.edPrepayValue1.DefaultValue = "10";
            this.edPrepayValue1.EditValue = "";
            this.edPrepayValue1.LabelControl = this.lblPrepayAmounts;
            this.edPrepayValue1.Location = new System.Drawing.Point(135, 62);
            this.edPrepayValue1.Name = "edPrepayValue1";
            this.edPrepayValue1.Size = new System.Drawing.Size(85, 20);
            this.edPrepayValue1.TabIndex = 6;
            // 
            // edAmountValue4
            // 
            this.edAmountValue4.DbController = this.dbController;
            this.edAmountValue4.DbFieldName = "AMOUNT_VALUE4";
            this.edAmountValue4.DefaultValue = "100";
            this.edAmountValue4.EditValue = "";
            this.edAmountValue4.LabelControl = this.lblFixedAmounts;
            this.edAmountValue4.Location = new System.Drawing.Point(457, 32);
            this.edAmountValue4.Name = "edAmountValue4";
            this.edAmountValue4.Size = new System.Drawing.Size(85, 20);
            this.edAmountValue4.TabIndex = 4;
            // 
            // lblFixedAmounts
            // 
            this.lblFixedAmounts.Appearance.Options.UseTextOptions = true;
            this.lblFixedAmounts.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblFixedAmounts.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFixedAmounts.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblFixedAmounts.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblFixedAmounts.Location = new System.Drawing.Point(10, 29);
            this.lblFixedAmounts.Name = "lblFixedAmounts";
            this.lblFixedAmounts.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblFixedAmounts.Size = new System.Drawing.Size(120, 26);
            this.lblFixedAmounts.TabIndex = 0;
            this.lblFixedAmounts.Text = "Fixed amounts";
            this.lblFixedAmounts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edAmountValue3
            // 
            this.edAmountValue3.DbController = this.dbController;
            this.edAmountValue3.DbFieldName = "AMOUNT_VALUE3";
            this.edAmountValue3.DefaultValue = "50";
            this.edAmountValue3.EditValue = "";
            this.edAmountValue3.LabelControl = this.lblFixedAmounts;
            this.edAmountValue3.Location = new System.Drawing.Point(347, 32);
            this.edAmountValue3.Name = "edAmountValue3";
            this.edAmountValue3.Size = new System.Drawing.Size(85, 20);
            this.edAmountValue3.TabIndex = 3;
            // 
            // edAmountValue2
            // 
            this.edAmountValue2.DbController = this.dbController;
            this.edAmountValue2.DbFieldName = "AMOUNT_VALUE2";
            this.edAmountValue2.DefaultValue = "20";
            this.edAmountValue2.EditValue = "";
            this.edAmountValue2.LabelControl = this.lblFixedAmounts;
            this.edAmountValue2.Location = new System.Drawing.Point(242, 32);
            this.edAmountValue2.Name = "edAmountValue2";
            this.edAmountValue2.Size = new System.Drawing.Size(85, 20);
            this.edAmountValue2.TabIndex = 2;
            // 
            // edAmountValue1
            // 
            this.edAmountValue1.DbController = this.dbController;
            this.edAmountValue1.DbFieldName = "AMOUNT_VALUE1";
            this.edAmountValue1.DefaultValue = "10";
            this.edAmountValue1.EditValue = "";
            this.edAmountValue1.LabelControl = this.lblFixedAmounts;
            this.edAmountValue1.Location = new System.Drawing.Point(135, 32);
            this.edAmountValue1.Name = "edAmountValue1";
            this.edAmountValue1.Size = new System.Drawing.Size(85, 20);
            this.edAmountValue1.TabIndex = 1;
            // 
            // CurrenciesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(784, 483);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Curre&ncies";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "CurrenciesForm";
            this.RibbonPageGroupName = "Settlements";
            this.RibbonPageName = "Sale items";
            this.Text = "Currencies definition";
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.CurrenciesForm_FillingSearchGrid);
            this.SelectionChanged += new QUAVORIX.Admin.Components.FormBase.SelectionChangedEvent(this.CurrenciesForm_SelectionChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainDefinitions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbRoundingMethod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCurrencyRates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwCurrencyRates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSecondDrawer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChangeGiven.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintOnBill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPayment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDecimals.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edRoundFactor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            this.tabShops.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbShopOverrides)).EndInit();
            this.gbShopOverrides.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbgShopsOverrides)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.tabDenominations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpDenominations)).EndInit();
            this.grpDenominations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDenominations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDenominations)).EndInit();
            this.tabKeypadAmounts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlAmounts)).EndInit();
            this.pnlAmounts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayValue4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayValue3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayValue2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edPrepayValue1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAmountValue4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAmountValue3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAmountValue2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edAmountValue1.Properties)).EndInit();
            this.ResumeLayout(false);

		}

		/// <summary>
		/// The validation hook is wired inside InitializeComponent. Only the two preparation hooks
		/// are attached here, after the designer setup has run.
		/// </summary>
		public CurrenciesForm() : base()
		{
			InitializeComponent();

			this.dbController.BeforeUpdate += new CheckUserInputEvent(this.DbController_BeforeUpdate);
			this.dbController.BeforeInsert += new CheckUserInputEvent(this.DbController_BeforeInsert);

		}

        /// <summary>
        /// Insert and update run the same preparation, so a new currency and an edited one store
        /// override rows in the same shape.
        /// </summary>
        private bool DbController_BeforeInsert()
        {
            DefaultFlagsInOverrides();
            ConvertRoundingMethodsValuesInOverrides();
            // Always returns true, so preparation never blocks an insert. Rejecting bad input is
            // left to dbController_CheckUserInput.
            return true;
		}

		/// <summary>
		/// Runs the same two steps as the insert hook. A change to one hook should be made to both,
		/// or inserted and updated currencies will store overrides differently.
		/// </summary>
		private bool DbController_BeforeUpdate()
		{
			DefaultFlagsInOverrides();
            ConvertRoundingMethodsValuesInOverrides();
            return true;
		}

        /// <summary>
        /// Works on the DbDataField values held by the controller's selected records (Modified and
        /// NewValue), not on the grid's DataRows the way DefaultFlagsInOverrides does.
        /// </summary>
        private void ConvertRoundingMethodsValuesInOverrides()
        {
            var records = dbController.SelectedRecords.GetRecords();

            foreach (DbDataRecord record in records)
            {
                // TablesCount covers each child table loaded with the record. The name test below
                // is case-insensitive because the grid declares the table in upper case.
                for (int i = 0; i < record.TablesCount; i++)
                {
                    DbDataTable dataTable = record.GetTable(i);

                    // Only the override child table is scanned. The other child tables loaded with
                    // the record (rates, denominations) have no rounding_method field.
                    if (string.Equals(dataTable.DbTableName, "currency_params_overrides", StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (DbDataRecord roundingRecord in dataTable.GetRecords())
                        {
                            DbDataField roundingField = roundingRecord.GetField("rounding_method");
                            // An override row whose rounding method was set back to the blank item
                            // (0, shown as "No override") is stored as NULL. That way the override
                            // carries no rounding method instead of an invalid value 0. Only
                            // modified fields are touched.
                            if (roundingField.Modified && Convert.ToInt32(roundingField.NewValue) == 0)
                            {
                                roundingField.NewValue = DBNull.Value;
                            }
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Boolean columns left NULL in override rows take the value of the matching checkbox on
		/// the main tab at save time. A flag that was never touched therefore inherits the
		/// currency-level setting.
		/// </summary>
		private void DefaultFlagsInOverrides()
		{
			//à part "WHERE NULL" dans le sql, il est a priori impossible de savoir qu'un test dans une combobox a été changé par l'user.
			//(affectation par l'user ou par un autre code de la valeur "" au même effet que la precedente)
			//aussi, on s'assure juste que cela n'arrive pas: avant d'enregistrer
			this.dbController.SelectedRecords.GetRecords();

			// Collects every checkbox the controller binds. With the controls this form declares,
			// these are PRINT_ON_BILL, CHANGE_GIVEN and USE_SECOND_DRAWER on the main tab.
			List<DbCheckEdit> flags = this.dbController.GetDbControls()
													  .Where(c => c is DbCheckEdit)
													  .Select(c => c as DbCheckEdit)
													  .ToList();

			// Example: an override row with PRINT_ON_BILL NULL while the main-tab box is checked
			// gets true. A row already holding false keeps false, because only DBNull cells are
			// replaced.
			void SetDefaultIfNull(DataRow row, string dbFieldName)
			{
				if (row[dbFieldName] == DBNull.Value)
				{
					// The checkbox is matched by DbFieldName, so the override column names must
					// stay identical to the checkbox field names. If no checkbox matches, the
					// value converts from null.
					row[dbFieldName] = SafeConvert.ToBoolean(flags.Where(f => f.DbFieldName == dbFieldName).FirstOrDefault()?.DbValue);
				}
			}
			
			// Unlike the rounding conversion, this step writes straight into the grid's DataRows.
			DevExpress.XtraGrid.Views.Grid.GridView gridView = this.dbgShopsOverrides.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

			// DataRowCount counts data rows only, so the new-item row at the bottom is not
			// visited. GetDataRow can still return null, which is checked.
			for (int i = 0; i < gridView.DataRowCount; i++)
			{
				DataRow row = gridView.GetDataRow(i);
				if (row != null)
				{
					SetDefaultIfNull(row, "PRINT_ON_BILL");
					SetDefaultIfNull(row, "CHANGE_GIVEN");
					SetDefaultIfNull(row, "USE_SECOND_DRAWER");
				}
			}
		}

		/// <summary>
		/// Returns true when every override row passes. On the first failure it marks that row with
		/// SetColumnError, focuses the grid, shows a single message and returns false. Rules are
		/// checked per row in this sequence: scope, Decimals range, positive round factor, then
		/// precision.
		/// </summary>
		public bool CheckOverrideGridValues()
		{
			//------------ CHECK VALUES IN THE SHOPS GRID ------------
			DbGrid subGridDefinition = this.dbgShopsOverrides;
			DevExpress.XtraGrid.Views.Grid.GridView subDefaultView = subGridDefinition.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
			string failureMessage = null;

			// Checking stops at the first bad row. Only that row's error markers are set, and only
			// one message is shown.
			for (int i = 0; i < subDefaultView.DataRowCount; i++)
			{
				DataRow row = subDefaultView.GetDataRow(i);
				if (row != null)
				{
					// Each override row must target exactly one scope: a shop or a region, never
					// both and never neither.
					if (row["SHOP_ID"] == DBNull.Value && row["REGION_ID"] == DBNull.Value)
					{
						failureMessage = Trl.T("Shop and Regions cannot be null at the same time");
						row.SetColumnError("SHOP_ID", Trl.T("This field cannot be null together with Regions field"));
						row.SetColumnError("REGION_ID", Trl.T("This field cannot be null together with Shop field"));
						break;
					}
					if (row["SHOP_ID"] != DBNull.Value && row["REGION_ID"] != DBNull.Value)
					{
						failureMessage = Trl.T("Choose either Shop or Regions: one must be null");
						row.SetColumnError("SHOP_ID", Trl.T("This field cannot contain a value together with Regions field"));
						row.SetColumnError("REGION_ID", Trl.T("This field cannot contain a value together with Shop field"));
						break;
					}
					if (row["DECIMALS"] != DBNull.Value)
					{
						// Override decimals must be in the range 0 to 3 inclusive. NULL means the
						// currency value is not overridden.
						if (SafeConvert.ToInt32(row["DECIMALS"]) < 0)
						{
							failureMessage = Trl.T("Decimals cannot be negative");
							row.SetColumnError("DECIMALS", Trl.T("This field cannot be negative"));
							break;
						}
						else if (SafeConvert.ToInt32(row["DECIMALS"]) > 3)
						{
							failureMessage = Trl.T("Decimals cannot be bigger than 3");
							row.SetColumnError("DECIMALS", Trl.T("This field cannot be bigger than 3"));
							break;
						}
					}
					// A NULL round factor is allowed because it means no override. Any value given
					// must be strictly positive.
					if (row["ROUND_FACTOR"] != DBNull.Value && SafeConvert.ToDecimal(row["ROUND_FACTOR"], null) <= 0)
					{
						failureMessage = Trl.T("Round factor must be positive");
						row.SetColumnError("ROUND_FACTOR", Trl.T("This field must be positive"));
						break;
					}
					// The precision rule from the main tab also applies within a row, but only
					// when that row overrides both Decimals and Round factor.
					if (row["DECIMALS"] != DBNull.Value && row["ROUND_FACTOR"] != DBNull.Value)
					{
						// Example: ROUND_FACTOR 0.25 with DECIMALS 1 gives CountDecimals 2, which
						// is above 1 and fails. The same factor with DECIMALS 2 passes.
						if (CountDecimals(row["ROUND_FACTOR"]) > Convert.ToInt32(row["DECIMALS"]))
						{
							failureMessage = Trl.T("The Round factor cannot have more digits than the number\nspecified within decimals parameter");
							row.SetColumnError("ROUND_FACTOR", Trl.T("This field cannot have more decimal digits than Decimals"));
							break;
						}
					}
				}
			}
			// Focus and the message box happen once, after the loop, for whichever rule stopped
			// it.
			if (failureMessage != null)
			{
				this.FocusControl(subGridDefinition);
				QUAVORIXMessageBox.Show(this,
						  failureMessage,
						  Trl.T("Error"),
						  MessageBoxButtons.OK, MessageBoxIcon.Error);

			}
			return failureMessage == null;
		}

		/// <summary>
		/// A null or DBNull value formats to an empty string and counts as 0 decimals. That is how
		/// the main-tab precision check passes with an empty round factor.
		/// </summary>
		private static int CountDecimals(object val)
		{
			// CountDecimals uses the current culture's decimal separator for both formatting and
			// searching, so it agrees with itself under any locale. Example: 0.050 gives "0.050",
			// which trims to "0.05" and returns 2. A value with no separator, such as 5, returns
			// 0.
			char decimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
			string strVal = Convert.ToString(val, NumberFormatInfo.CurrentInfo);
			if (strVal.IndexOf(decimalSeparator) < 0)
			{
				return 0;
			}
			// Trailing zeros are stripped only after a separator is known to exist, so an integer
			// like 100 is never trimmed to 1.
			while (strVal.EndsWith("0"))
			{
				strVal = strVal.Substring(0, (strVal.Length - 1));
			}
			// Example: 2.00 trims to "2." and the text after the separator is empty, so it returns
			// 0. For 1.25 it returns 2.
			return (strVal.Substring(strVal.IndexOf(decimalSeparator) + 1)).Length;
		}

		/// <summary>
		/// Registered as the controller's CheckUserInput handler and returns false when any check
		/// fails. The round factor and Decimals check exits at once with its own message, while
		/// rate rows are collected before the override grid is checked.
		/// </summary>
		private bool dbController_CheckUserInput()
		{
			// A zero round factor is replaced by 0.01 before the decimals check, so the 0.01
			// itself must fit the Decimals value. With Decimals = 1 it is rejected.
			if ((this.edRoundFactor.DbValue != DBNull.Value) && (Convert.ToDecimal(this.edRoundFactor.DbValue) == 0))
			{
				this.edRoundFactor.DbValue = 0.01;
			}

			// The round factor may not be more precise than Decimals allows. Example: factor 0.005
			// (3 digits) with Decimals 2 fails, while 0.05 with Decimals 2 passes.
			if ((this.edDecimals.DbValue != DBNull.Value) && (CountDecimals(this.edRoundFactor.DbValue) > Convert.ToInt32(this.edDecimals.DbValue)))
			{
				// With Decimals NULL this whole check is skipped, whatever the round factor holds.
				QUAVORIXMessageBox.Show(this,
									  Trl.T("The round factor cannot have more digits than the number\nspecified within decimals parameter"),
									  Trl.T("Error"),
									  MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.edRoundFactor.Focus();
				return false;
			}
			bool success = true;
			// Every rate row is checked, and a message appears for each bad cell rather than
			// stopping at the first one. The override grid is checked only when all rates are
			// valid.
			for (int i = 0; i < this.vwCurrencyRates.DataRowCount; i++)
			{
				DataRow row = this.vwCurrencyRates.GetDataRow(i);
				if (row != null)
				{
					// LOCAL_VALUE and CHANGE are tested independently, so one row can set two cell
					// errors and raise two messages.
					if (Convert.ToDecimal(row["LOCAL_VALUE"]) <= 0)
					{
						this.grdCurrencyRates.SetCellError(i, "LOCAL_VALUE", Trl.T("The local value must be more than zero"));
						QUAVORIXMessageBox.Show(this, Trl.T("The local value must be more than zero"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						success = false;
					}
					if (Convert.ToDecimal(row["CHANGE"]) <= 0)
					{
						this.grdCurrencyRates.SetCellError(i, "CHANGE", Trl.T("The change must be more than zero"));
						QUAVORIXMessageBox.Show(this, Trl.T("The change must be more than zero"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						success = false;
					}
				}
			}
			if (success)
			{
				success = CheckOverrideGridValues();
			}
			return success;
		}

		private void dbController_AfterSetupControls()
		{
			// Operators without full visibility get a read-only form. The controls are disabled
			// once the controller has finished setting them up, so later setup does not re-enable
			// them.
			if (!Admin.FullVisibilityOperator)
			{
				this.DisableAllControls();
			}
		}

		/// <summary>
		/// Disables the main-tab editors one by one and makes the denominations grid read-only. The
		/// rate and override grids are left to CurrenciesForm_SelectionChanged, which sets their
		/// Editable and ReadOnly flags.
		/// </summary>
		private void DisableAllControls()
		{
			this.edCode.Enabled = false;
			this.edCode.Enabled = false;
			this.edDescription.Enabled = false;
			this.edRoundFactor.Enabled = false;
			this.edDecimals.Enabled = false;
			this.cbPayment.Enabled = false;
			this.chkPrintOnBill.Enabled = false;
			this.chkChangeGiven.Enabled = false;
			this.chkUseSecondDrawer.Enabled = false;
			this.cbRoundingMethod.Enabled = false;

			// Both options are set on the denominations view, so neither can leave it editable on
			// its own.
			this.grdDenominations.MainView.OptionsBehavior.ReadOnly = true;
			this.grdDenominations.MainView.OptionsBehavior.Editable = false;

			// The keypad amount editors are found by type inside the amounts panel, so new amount
			// fields added there are disabled too.
			var allEditControls = this.pnlAmounts.Controls.GetAllControlsOfType<DbTextEdit>();
			
			foreach (DbTextEdit edControl in allEditControls)
			{
				edControl.Enabled = false;
			}
		}

		private void CurrenciesForm_SelectionChanged()
		{
			// Rate and override grids follow the toolbar update permission each time the selection
			// changes. Editable and ReadOnly are set together so they stay consistent.
			if (this.EnableToolbarUpdate == false)
			{
				this.grdCurrencyRates.MainView.OptionsBehavior.Editable = false;
				this.dbgShopsOverrides.MainView.OptionsBehavior.Editable = false;
				this.grdCurrencyRates.MainView.OptionsBehavior.ReadOnly = true;
				this.dbgShopsOverrides.MainView.OptionsBehavior.ReadOnly = true;
				return;
			}
			this.grdCurrencyRates.MainView.OptionsBehavior.Editable = true;
			this.dbgShopsOverrides.MainView.OptionsBehavior.Editable = true;
			this.grdCurrencyRates.MainView.OptionsBehavior.ReadOnly = false;
			this.dbgShopsOverrides.MainView.OptionsBehavior.ReadOnly = false;
		}

		/// <summary>
		/// Receives the search grid and its view, but only the column name and sort mode are passed
		/// on to ApplySpecialSortToSearchGrid.
		/// </summary>
		private void CurrenciesForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
		{
			// Codes are sorted numeric-or-string, so numeric codes order by value, matching the
			// search setting on the code editor.
			this.ApplySpecialSortToSearchGrid("CODE", DbSortMode.Alphanumeric);
		}
	}
}
