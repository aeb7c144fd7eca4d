/*
 * Edits discount records and their per-price-level threshold values. The main controls are bound
 * through dbController, and grdDiscountValues holds the DISCOUNT_VALUES rows linked by
 * DISCOUNT_ID. Load caches the round factor that the DISCOUNT cell check later compares amounts
 * against. Choosing a visibility criteria registers a filter macro and refills the price level
 * combo. Before saving, the controller's CheckUserInput hook rejects a bad threshold and discount
 * type pair or a discount with no value rows. With extended search on, searches are narrowed to
 * the compatible visibilities.
 */
using System;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using QUAVORIX.Admin.Components;
using QUAVORIX.Translation;
using DevExpress.XtraGrid.Views.Base;
using QUAVORIX.Admin.StandardForms.Extensions;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Bound editors reach the database only through dbController, via the DbController and
	/// DbFieldName settings in InitializeComponent. The handlers here add checks, sorting and
	/// filtering on top of that binding.
	/// </summary>
	public class DiscountsForm : FormBase
	{
		#region Private and protected declarations

		/// <summary>
		/// Holds the default decimal zero until the Load handler runs outside the designer. Every
		/// DISCOUNT cell check uses this cached copy, not a fresh read of Admin.RoundFactor.
		/// </summary>
		private decimal roundFactor;

        /// <summary>
        /// Child grid of DISCOUNT_VALUES rows for the current discount. CheckUserInput refuses to
        /// save while it holds no records.
        /// </summary>
        protected DbGrid grdDiscountValues;
        protected DevExpress.XtraGrid.Views.Grid.GridView vwDiscountValues;
        protected DevExpress.XtraTab.XtraTabControl tabControl;
        protected DevExpress.XtraTab.XtraTabPage tabPageMain;
        protected DbMultiLanguageEdit medDescription;
        protected QUAVORIXLabelControl lblDescription;
        protected DevExpress.XtraEditors.CheckEdit chkExtendedSearch;
        protected DbCheckEdit chkUseGrossAmount;
        protected DbCheckEdit chkVariable;
        protected DbComboBox cbApplySubsidized;
        protected QUAVORIXLabelControl lblApplySubsidized;
        protected DbComboBox cbAppliedOn;
        protected QUAVORIXLabelControl lblAppliedOn;
        protected DbComboBox cbDiscountType;
        protected QUAVORIXLabelControl lblDiscountType;
        protected DbTextEdit edNotes3;
        protected QUAVORIXLabelControl lblNotes;
        protected DbTextEdit edNotes2;
        /// <summary>
        /// Its value feeds both the price level filter macro and the extra search conditions added
        /// in CustomizeSearch.
        /// </summary>
        protected DbSearchComboBox cbVisibilityCriteria;
        protected QUAVORIXLabelControl lblVisibilityCriteria;
        protected DbCheckEdit chkUseLastThreshold;
        protected DbCheckEdit chkValid;
        protected DbTextEdit edNotes1;
        protected QUAVORIXLabelControl lblGroup;
        protected DbTextEdit edCode;
        protected QUAVORIXLabelControl lblCode;
        protected DbComboBox cbThresholdType;
        protected QUAVORIXLabelControl lblThresholdType;
        protected DbCheckEdit chkStopPromotions;
        protected DbComboBox cbUsageRestrictions;
        protected QUAVORIXLabelControl lblUsageRestrictions;
        protected DbCheckEdit chkApplyAfterPromotions;
        protected DbCheckEdit chkNonPromotedItems;
        protected QUAVORIXLabelControl lblAbc;
        protected DbSearchComboBox cbAbcGroup;
        protected DbSearchComboBox cbGroup;
		private System.ComponentModel.IContainer components;
		#endregion


		#region Constructor, destructor
		public DiscountsForm()
		{    
			InitializeComponent();
		}


		#endregion


		#region Private methods

		private void DiscountsForm_Load(object sender, EventArgs e)
		{
			// The designer has no live application data, so setup is skipped there.
			if (DesignMode)
				return;

			// Read once at load; later amount checks use this copy.
			roundFactor = Admin.RoundFactor;
            
			// Set-up the combo box accordingly to the group type
			cbGroup.SetAsComboForGroups();
			cbAbcGroup.SetAsComboForGroups();
		}


		/// <summary>
		/// Wired to BeforeInsert and returns true without checking anything.
		/// </summary>
		private bool dbController_BeforeInsert()
		{
			return true;
		}


		/// <summary>
		/// Clearing first drops any earlier sort, so these two columns alone set the row order.
		/// </summary>
		private void dbController_AfterSetupControls()
		{
            // Sort the discount table grid
            vwDiscountValues.ClearSorting();
            // Price level first, then threshold, matching the grid's OrderBy of pl.code,threshold.
            // User sorting is disabled on the view, so this order holds while the grid is shown.
            vwDiscountValues.Columns["PRICELEVEL_ID"].SortIndex = 0;
            vwDiscountValues.Columns["THRESHOLD"].SortIndex = 1;
		}


		/// <summary>
		/// Runs the checks in order and returns false at the first failure, so one save attempt
		/// shows at most one warning. DbValue is compared in its string form, so the combo values
		/// are matched as text such as "3".
		/// </summary>
		private bool dbController_CheckUserInput()
		{
			// Threshold type 3 ("Quantity multiply") is refused with discount types 3 and 4, the
			// two percent types, so it can be saved only with value types 1 and 2.
			if (cbThresholdType.DbValue.ToString() == "3")
			{
				if (cbDiscountType.DbValue.ToString() == "3" || cbDiscountType.DbValue.ToString() == "4")
				{
					QUAVORIXMessageBox.Show(this, Trl.T("Threshold type based on quantity with multiply can only be applied to value discounts"), 
								Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);

					return false;
				}
			}

            // Check if valid discount values were inserted
            if (grdDiscountValues.DataSource.RecordCount == 0)
            {
				// A discount whose header fields all pass is still refused while the value grid is
				// empty.
				QUAVORIXMessageBox.Show(this, Trl.T("It is necessary to insert at least a discount value!"), 
							Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				
				return false;
            }

			return true;
		}


		private void vwDiscountValues_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{								
			// Only edits to the DISCOUNT column are checked, so price level and threshold edits
			// pass without a message.
			if (e.Column.FieldName == "DISCOUNT")
			{				
				// A cleared cell is not checked, so emptying a value raises no warning.
				if (e.Value.ToString() != "")
				{
                    decimal enteredValue;
                    string discountType = cbDiscountType.DbValue.ToString();
                    // Only the value types 1 and 2 are checked against the round factor; the grid
                    // values of types 3 and 4 are never checked here.
                    if (discountType == "1" || discountType == "2")
					{
						enteredValue = Convert.ToDecimal(e.Value);
	
						// Flags amounts that are not a multiple of the round step, e.g. with a
						// factor of 0.05, 1.23 rounds to 1.25 and is flagged, while 1.25 passes.
						// The 0.0001 tolerance keeps decimal noise from flagging a valid amount.
						// The message only warns; the value stays in the cell.
						if (Math.Abs(enteredValue - Util.Round(enteredValue, roundFactor)) > 0.0001M)
						{
							QUAVORIXMessageBox.Show(this, Trl.T("The entered amount is not correct in relation with the current round factor!"),
								Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					}
				}
			}
		}


		/// <summary>
		/// Runs on every change of the edit value. A DBNull selection leaves the macro and the
		/// price level list as they were.
		/// </summary>
		private void cbVisibilityCriteria_EditValueChanged(object sender, System.EventArgs e)
		{
			if (cbVisibilityCriteria.DbValue != DBNull.Value)
			{
				string visibilityCriteriaID = SafeConvert.ToString(cbVisibilityCriteria.DbValue);

				// Ids of zero or less leave the previous filter macro and the price level list as
				// they were.
				if (Convert.ToInt32(visibilityCriteriaID) > 0)
				{
					string visibilityCriteriaTable;
					string visibilityCriteriaFilter;
					string visibilityCriteriaDescription;

					// Fills three outputs from the criteria id, but only the filter output is used
					// here.
					VisibilityAnalyser.PrepareVisibilityMacros(visibilityCriteriaID, out visibilityCriteriaTable, 
						out visibilityCriteriaFilter, out visibilityCriteriaDescription);

					// The filter is registered as the macro that the price level column's query
					// expands, and the combo is then refilled so its list follows the chosen
					// criteria.
					SqlParser.AddMacro("DiscountItemsFilter", visibilityCriteriaFilter);

					// This refresh must follow AddMacro. The refill expands !!DiscountItemsFilter,
					// so in the reverse order the list would follow the previous criteria.
					grdDiscountValues.RefreshComboValues("PRICELEVEL_ID");
				}
			}
		}


		private void chkExtendedSearch_CheckedChanged(object sender, EventArgs e)
		{
			if(chkExtendedSearch.Checked)
				this.cbVisibilityCriteria.SearchMode = DbSearchMode.Like;
			else
				this.cbVisibilityCriteria.SearchMode = DbSearchMode.Like;
		}


		/// <summary>
		/// Appends to sql.AdditionalConditions instead of replacing it, so conditions already there
		/// are kept.
		/// </summary>
		private void dbController_CustomizeSearch(SqlParser sql)
		{
			// The compatible visibilities are added only when extended search is on and a criteria
			// is selected; otherwise the search is not narrowed.
			if(this.chkExtendedSearch.Checked && this.cbVisibilityCriteria.DbValue != DBNull.Value)
			{
				string visibilityCriteriaID = SafeConvert.ToString(this.cbVisibilityCriteria.DbValue);
				sql.AdditionalConditions += VisibilityAnalyser.GetCompatibleVisibilities(visibilityCriteriaID);
			}
		}

		/// <summary>
		/// Only the Enabled state changes. A value already checked in chkNonPromotedItems stays set
		/// when the control is disabled.
		/// </summary>
		private void chkApplyAfterPromotions_CheckedChanged(object sender, EventArgs e)
		{
			// Any state other than unchecked, including indeterminate, enables the flag; the
			// tooltip of chkNonPromotedItems requires "Apply after promotions" to be active.
			this.chkNonPromotedItems.Enabled = (this.chkApplyAfterPromotions.CheckState != CheckState.Unchecked);
		}

		private void DiscountsForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
		{
            // Codes in the search grid are sorted as numbers, so code 10 follows code 9 rather
            // than code 1.
            ApplySpecialSortToSearchGrid("CODE", DbSortMode.Alphanumeric);
		}


		#endregion


		#region Dispose and component designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Container-owned components are released only on an explicit dispose, not on the
			// finalizer path.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			// The base form's cleanup runs in both the disposing and the finalizer paths.
			base.Dispose(disposing);
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscountsForm));
			this.grdDiscountValues = new QUAVORIX.Admin.Components.DbGrid();
			this.vwDiscountValues = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.tabPageMain = new DevExpress.XtraTab.XtraTabPage();
            this.cbAbcGroup = new DbSearchComboBox();
            this.lblAbc = new QUAVORIXLabelControl();
            this.chkNonPromotedItems = new DbCheckEdit();
            this.cbApplySubsidized = new DbComboBox();
            this.lblApplySubsidized = new QUAVORIXLabelControl();
            this.cbUsageRestrictions = new DbComboBox();
            this.lblUsageRestrictions = new QUAVORIXLabelControl();
            this.chkApplyAfterPromotions = new DbCheckEdit();
            this.chkStopPromotions = new DbCheckEdit();
            this.cbThresholdType = new DbComboBox();
            this.lblThresholdType = new QUAVORIXLabelControl();
            this.medDescription = new DbMultiLanguageEdit();
            this.lblDescription = new QUAVORIXLabelControl();
            this.chkExtendedSearch = new DevExpress.XtraEditors.CheckEdit();
            this.chkUseGrossAmount = new DbCheckEdit();
            this.chkVariable = new DbCheckEdit();
            this.cbAppliedOn = new DbComboBox();
            this.lblAppliedOn = new QUAVORIXLabelControl();
            this.cbDiscountType = new DbComboBox();
            this.lblDiscountType = new QUAVORIXLabelControl();
            this.edNotes3 = new DbTextEdit();
            this.lblNotes = new QUAVORIXLabelControl();
            this.edNotes2 = new DbTextEdit();
            this.cbVisibilityCriteria = new DbSearchComboBox();
            this.lblVisibilityCriteria = new QUAVORIXLabelControl();
            this.chkUseLastThreshold = new DbCheckEdit();
            this.chkValid = new DbCheckEdit();
            this.edNotes1 = new DbTextEdit();
            this.cbGroup = new DbSearchComboBox();
            this.lblGroup = new QUAVORIXLabelControl();
            this.edCode = new DbTextEdit();
            this.lblCode = new QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDiscountValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDiscountValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbAbcGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNonPromotedItems.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbApplySubsidized.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUsageRestrictions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyAfterPromotions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStopPromotions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbThresholdType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtendedSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseGrossAmount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVariable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAppliedOn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDiscountType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseLastThreshold.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValid.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(604, 547);
            // 
            // dbController
            // 
            this.dbController.DbLanguageTableName = "LAN_DISCOUNTS";
            this.dbController.DbSearchTableAlias = "D";
            this.dbController.DbTableName = "DISCOUNTS";
            this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.dbController.SearchStatement = new string[] {
        "SELECT ",
        "d.id,",
        "d.code,",
        "COALESCE(lol.description, lsl.description, d.description),",
        "!!ReadOnlyVisibility",
        "FROM discounts d",
        "LEFT JOIN lan_discounts lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language" +
            "_id = !!CurrentLanguageID AND lol.parent_id = d.id)",
        "LEFT JOIN lan_discounts lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_" +
            "id = !!MainLanguageID AND lsl.parent_id = d.id)",
        "WHERE 1=1",
        "!!VisibilityChildFilter",
        "ORDER BY d.code"};
            this.dbController.CheckUserInput += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_CheckUserInput);
            this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.dbController_BeforeInsert);
            this.dbController.AfterSetupControls += new Components.SimpleEvent(this.dbController_AfterSetupControls);
            this.dbController.CustomizeSearch += new QUAVORIX.Admin.Components.CustomizeSearch(this.dbController_CustomizeSearch);
            // 
            // grdDiscountValues
            // 
            this.grdDiscountValues.CanMerge = true;
            this.grdDiscountValues.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
            this.grdDiscountValues.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
            new QUAVORIX.Admin.Components.GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
                        "SELECT ",
                        "pl.id,",
                        "pl.code,",
                        "COALESCE(lol.description, lsl.description, pl.description)",
                        "FROM pricelevels pl",
                        "LEFT JOIN lan_pricelevels lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language" +
                            "_id = !!CurrentLanguageID AND lol.parent_id = pl.id)",
                        "LEFT JOIN lan_pricelevels lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language" +
                            "_id = !!MainLanguageID AND lsl.parent_id = pl.id)",
                        "WHERE 1 = 1",
                        "!!DiscountItemsFilter",
                        "!!VisibilityChildFilter"}, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "All pricelevels", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Alphanumeric),
            new QUAVORIX.Admin.Components.GridColumnData("THRESHOLD", "Threshold", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
            new QUAVORIX.Admin.Components.GridColumnData("DISCOUNT", "Discount", null, QUAVORIX.Admin.Components.DbSearchMode.Like, null, "", null, false, 2147483647, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
            this.grdDiscountValues.DbController = this.dbController;
            this.grdDiscountValues.DbTableName = "DISCOUNT_VALUES";
            this.grdDiscountValues.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.grdDiscountValues.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.grdDiscountValues.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.grdDiscountValues.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.grdDiscountValues.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.grdDiscountValues.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.grdDiscountValues.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.grdDiscountValues.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
            new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
            this.grdDiscountValues.ForeignKeyField = "DISCOUNT_ID";
            this.grdDiscountValues.Location = new System.Drawing.Point(6, 400);
            this.grdDiscountValues.MainView = this.vwDiscountValues;
            this.grdDiscountValues.Name = "grdDiscountValues";
            this.grdDiscountValues.OrderBy = "pl.code,threshold";
            this.grdDiscountValues.Size = new System.Drawing.Size(589, 190);
            this.grdDiscountValues.TabIndex = 32;
            this.grdDiscountValues.UseEmbeddedNavigator = true;
            this.grdDiscountValues.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.vwDiscountValues});
            // 
            // vwDiscountValues
            // 
            this.vwDiscountValues.GridControl = this.grdDiscountValues;
            this.vwDiscountValues.Name = "vwDiscountValues";
            this.vwDiscountValues.OptionsCustomization.AllowFilter = false;
            this.vwDiscountValues.OptionsCustomization.AllowGroup = false;
            this.vwDiscountValues.OptionsCustomization.AllowSort = false;
            this.vwDiscountValues.OptionsMenu.EnableColumnMenu = false;
            this.vwDiscountValues.OptionsMenu.EnableFooterMenu = false;
            this.vwDiscountValues.OptionsMenu.EnableGroupPanelMenu = false;
            this.vwDiscountValues.OptionsView.EnableAppearanceEvenRow = true;
            this.vwDiscountValues.OptionsView.EnableAppearanceOddRow = true;
            this.vwDiscountValues.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.vwDiscountValues.OptionsView.ShowGroupPanel = false;
            this.vwDiscountValues.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.vwDiscountValues_CellValueChanged);
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabPageMain;
            this.tabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.tabControl.Size = new System.Drawing.Size(600, 549);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPageMain});
            // 
            // tabPageMain
            // 
            this.tabPageMain.Controls.Add(this.lblCode);
            this.tabPageMain.Controls.Add(this.edCode);
            this.tabPageMain.Controls.Add(this.chkValid);
            this.tabPageMain.Controls.Add(this.lblDescription);
            this.tabPageMain.Controls.Add(this.medDescription);
            this.tabPageMain.Controls.Add(this.lblVisibilityCriteria);
            this.tabPageMain.Controls.Add(this.cbVisibilityCriteria);
            this.tabPageMain.Controls.Add(this.chkExtendedSearch);
            this.tabPageMain.Controls.Add(this.lblNotes);
            this.tabPageMain.Controls.Add(this.edNotes1);
            this.tabPageMain.Controls.Add(this.edNotes2);
            this.tabPageMain.Controls.Add(this.edNotes3);
            this.tabPageMain.Controls.Add(this.lblGroup);
            this.tabPageMain.Controls.Add(this.cbGroup);
            this.tabPageMain.Controls.Add(this.lblAbc);
            this.tabPageMain.Controls.Add(this.cbAbcGroup);
            this.tabPageMain.Controls.Add(this.chkApplyAfterPromotions);
            this.tabPageMain.Controls.Add(this.lblDiscountType);
            this.tabPageMain.Controls.Add(this.cbDiscountType);
            this.tabPageMain.Controls.Add(this.chkNonPromotedItems);
            this.tabPageMain.Controls.Add(this.lblAppliedOn);
            this.tabPageMain.Controls.Add(this.cbAppliedOn);
            this.tabPageMain.Controls.Add(this.chkUseLastThreshold);
            this.tabPageMain.Controls.Add(this.lblUsageRestrictions);
            this.tabPageMain.Controls.Add(this.cbUsageRestrictions);
            this.tabPageMain.Controls.Add(this.chkVariable);
            this.tabPageMain.Controls.Add(this.lblApplySubsidized);
            this.tabPageMain.Controls.Add(this.cbApplySubsidized);
            this.tabPageMain.Controls.Add(this.chkUseGrossAmount);
            this.tabPageMain.Controls.Add(this.lblThresholdType);
            this.tabPageMain.Controls.Add(this.cbThresholdType);
            this.tabPageMain.Controls.Add(this.chkStopPromotions);
            this.tabPageMain.Controls.Add(this.grdDiscountValues);
            this.tabPageMain.Name = "tabPageMain";
            this.tabPageMain.Size = new System.Drawing.Size(594, 543);
            this.tabPageMain.Text = "Main definition";
            // 
            // cbAbcGroup
            // 
            this.cbAbcGroup.AlphanumericSort = true;
            this.cbAbcGroup.ComboFillSql = new string[] {
        "SELECT ",
        "g.id,",
        "g.code,",
        "COALESCE(lol.description, lsl.description, g.description) ",
        "FROM groups g ",
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id" +
            " = !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id" +
            " = !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
            this.cbAbcGroup.DbController = this.dbController;
            this.cbAbcGroup.DbFieldName = "ABC_GROUP_ID";
            this.cbAbcGroup.EditValue = "";
            this.cbAbcGroup.EditWidth = 80;
            this.cbAbcGroup.LabelControl = this.lblAbc;
            this.cbAbcGroup.Location = new System.Drawing.Point(132, 188);
            this.cbAbcGroup.Name = "cbAbcGroup";
            this.cbAbcGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAbcGroup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbAbcGroup.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbAbcGroup.Size = new System.Drawing.Size(264, 20);
            this.cbAbcGroup.TabIndex = 15;
            this.cbAbcGroup.ToOpenFormName = "GroupsForm";
            // 
            // lblAbc
            // 
            this.lblAbc.Appearance.Options.UseTextOptions = true;
            this.lblAbc.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAbc.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAbc.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblAbc.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAbc.Location = new System.Drawing.Point(10, 185);
            this.lblAbc.Name = "lblAbc";
            this.lblAbc.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAbc.Size = new System.Drawing.Size(116, 26);
            this.lblAbc.TabIndex = 14;
            this.lblAbc.Text = "Abc group";
            this.lblAbc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkNonPromotedItems
            // 
            this.chkNonPromotedItems.DbController = this.dbController;
            this.chkNonPromotedItems.DbFieldName = "NON_PROMOTED_ITEMS";
            this.chkNonPromotedItems.Location = new System.Drawing.Point(402, 215);
            this.chkNonPromotedItems.Name = "chkNonPromotedItems";
            this.chkNonPromotedItems.Properties.Caption = "Non promoted items only";
            this.chkNonPromotedItems.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.chkNonPromotedItems.Size = new System.Drawing.Size(174, 19);
            this.chkNonPromotedItems.TabIndex = 27;
            this.chkNonPromotedItems.ToolTip = "This flag can be enabled only if the flag \"Apply after promotions\" is active. It " +
    "forces the discount to be calculated (and applied) only on articles which are no" +
    "t subject to a promotion.";
            // 
            // cbApplySubsidized
            // 
            this.cbApplySubsidized.ComboFillSql = null;
            this.cbApplySubsidized.DbController = this.dbController;
            this.cbApplySubsidized.DbFieldName = "APPLY_ON_SUBSIDIZED_ARTICLES";
            this.cbApplySubsidized.DefaultValue = 1;
            this.cbApplySubsidized.EditValue = "";
            this.cbApplySubsidized.LabelControl = this.lblApplySubsidized;
            this.cbApplySubsidized.Location = new System.Drawing.Point(132, 292);
            this.cbApplySubsidized.Name = "cbApplySubsidized";
            this.cbApplySubsidized.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbApplySubsidized.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("All articles", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Subsidized articles", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Non subsidized articles", 3, -1)});
            this.cbApplySubsidized.Properties.PopupSizeable = true;
            this.cbApplySubsidized.Size = new System.Drawing.Size(208, 20);
            this.cbApplySubsidized.TabIndex = 23;
            // 
            // lblApplySubsidized
            // 
            this.lblApplySubsidized.Appearance.Options.UseTextOptions = true;
            this.lblApplySubsidized.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblApplySubsidized.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblApplySubsidized.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblApplySubsidized.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblApplySubsidized.Location = new System.Drawing.Point(10, 289);
            this.lblApplySubsidized.Name = "lblApplySubsidized";
            this.lblApplySubsidized.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblApplySubsidized.Size = new System.Drawing.Size(116, 26);
            this.lblApplySubsidized.TabIndex = 22;
            this.lblApplySubsidized.Text = "With subsidy apply on";
            this.lblApplySubsidized.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbUsageRestrictions
            // 
            this.cbUsageRestrictions.ComboFillSql = null;
            this.cbUsageRestrictions.DbController = this.dbController;
            this.cbUsageRestrictions.DbFieldName = "USAGE_RESTRICTIONS";
            this.cbUsageRestrictions.EditValue = "";
            this.cbUsageRestrictions.LabelControl = this.lblUsageRestrictions;
            this.cbUsageRestrictions.Location = new System.Drawing.Point(132, 266);
            this.cbUsageRestrictions.Name = "cbUsageRestrictions";
            this.cbUsageRestrictions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbUsageRestrictions.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("No restrictions", 0, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Only once per element", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Only once and no other discounts", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Only once but with discounts of other groups", 3, -1)});
            this.cbUsageRestrictions.Properties.PopupSizeable = true;
            this.cbUsageRestrictions.Size = new System.Drawing.Size(208, 20);
            this.cbUsageRestrictions.TabIndex = 21;
            // 
            // lblUsageRestrictions
            // 
            this.lblUsageRestrictions.Appearance.Options.UseTextOptions = true;
            this.lblUsageRestrictions.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblUsageRestrictions.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblUsageRestrictions.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblUsageRestrictions.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblUsageRestrictions.Location = new System.Drawing.Point(10, 263);
            this.lblUsageRestrictions.Name = "lblUsageRestrictions";
            this.lblUsageRestrictions.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblUsageRestrictions.Size = new System.Drawing.Size(114, 26);
            this.lblUsageRestrictions.TabIndex = 20;
            this.lblUsageRestrictions.Text = "Usage restrictions";
            this.lblUsageRestrictions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkApplyAfterPromotions
            // 
            this.chkApplyAfterPromotions.DbController = this.dbController;
            this.chkApplyAfterPromotions.DbFieldName = "APPLY_AFTER_PROMOTIONS";
            this.chkApplyAfterPromotions.Location = new System.Drawing.Point(402, 189);
            this.chkApplyAfterPromotions.Name = "chkApplyAfterPromotions";
            this.chkApplyAfterPromotions.Properties.Caption = "Apply after promotions";
            this.chkApplyAfterPromotions.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.chkApplyAfterPromotions.Size = new System.Drawing.Size(174, 19);
            this.chkApplyAfterPromotions.TabIndex = 26;
            this.chkApplyAfterPromotions.ToolTip = "If the flag \"use gross amount\" is enabled, and a promotion applies a discount to" +
    " the item that discount is not considered in the calculation regardless of the " +
    "fact that it comes from a promotion.";
            this.chkApplyAfterPromotions.CheckedChanged += new System.EventHandler(this.chkApplyAfterPromotions_CheckedChanged);
            // 
            // chkStopPromotions
            // 
            this.chkStopPromotions.DbController = this.dbController;
            this.chkStopPromotions.DbFieldName = "STOP_PROMOTIONS";
            this.chkStopPromotions.Location = new System.Drawing.Point(402, 319);
            this.chkStopPromotions.Name = "chkStopPromotions";
            this.chkStopPromotions.Properties.Caption = "Stop promotions";
            this.chkStopPromotions.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.chkStopPromotions.Size = new System.Drawing.Size(174, 19);
            this.chkStopPromotions.TabIndex = 31;
            // 
            // cbThresholdType
            // 
            this.cbThresholdType.ComboFillSql = null;
            this.cbThresholdType.DbController = this.dbController;
            this.cbThresholdType.DbFieldName = "THRESHOLD_TYPE";
            this.cbThresholdType.DefaultValue = 1;
            this.cbThresholdType.EditValue = "";
            this.cbThresholdType.LabelControl = this.lblThresholdType;
            this.cbThresholdType.Location = new System.Drawing.Point(132, 318);
            this.cbThresholdType.Name = "cbThresholdType";
            this.cbThresholdType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbThresholdType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Amount", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Quantity", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Quantity multiply", 3, -1)});
            this.cbThresholdType.Properties.PopupSizeable = true;
            this.cbThresholdType.Size = new System.Drawing.Size(208, 20);
            this.cbThresholdType.TabIndex = 25;
            // 
            // lblThresholdType
            // 
            this.lblThresholdType.Appearance.Options.UseTextOptions = true;
            this.lblThresholdType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblThresholdType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblThresholdType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblThresholdType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblThresholdType.Location = new System.Drawing.Point(10, 315);
            this.lblThresholdType.Name = "lblThresholdType";
            this.lblThresholdType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblThresholdType.Size = new System.Drawing.Size(116, 26);
            this.lblThresholdType.TabIndex = 24;
            this.lblThresholdType.Text = "Threshold type";
            this.lblThresholdType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // medDescription
            // 
            this.medDescription.DbController = this.dbController;
            this.medDescription.DbFieldName = "DESCRIPTION";
            this.medDescription.EditValue = "";
            this.medDescription.LabelControl = this.lblDescription;
            this.medDescription.Location = new System.Drawing.Point(132, 38);
            this.medDescription.Name = "medDescription";
            this.medDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.medDescription.Size = new System.Drawing.Size(265, 20);
            this.medDescription.TabIndex = 4;
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(10, 35);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(116, 26);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkExtendedSearch
            // 
            this.chkExtendedSearch.Location = new System.Drawing.Point(402, 66);
            this.chkExtendedSearch.Name = "chkExtendedSearch";
            this.chkExtendedSearch.Properties.Caption = "Extended search";
            this.chkExtendedSearch.Size = new System.Drawing.Size(112, 19);
            this.chkExtendedSearch.TabIndex = 7;
            this.chkExtendedSearch.CheckedChanged += new System.EventHandler(this.chkExtendedSearch_CheckedChanged);
            // 
            // chkUseGrossAmount
            // 
            this.chkUseGrossAmount.DbController = this.dbController;
            this.chkUseGrossAmount.DbFieldName = "USE_GROSS_AMOUNT";
            this.chkUseGrossAmount.Location = new System.Drawing.Point(402, 293);
            this.chkUseGrossAmount.Name = "chkUseGrossAmount";
            this.chkUseGrossAmount.Properties.Caption = "Use gross amount";
            this.chkUseGrossAmount.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.chkUseGrossAmount.Size = new System.Drawing.Size(174, 19);
            this.chkUseGrossAmount.TabIndex = 30;
            // 
            // chkVariable
            // 
            this.chkVariable.DbController = this.dbController;
            this.chkVariable.DbFieldName = "IS_VARIABLE";
            this.chkVariable.Location = new System.Drawing.Point(402, 267);
            this.chkVariable.Name = "chkVariable";
            this.chkVariable.Properties.Caption = "Variable discount";
            this.chkVariable.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.chkVariable.Size = new System.Drawing.Size(174, 19);
            this.chkVariable.TabIndex = 29;
            // 
            // cbAppliedOn
            // 
            this.cbAppliedOn.ComboFillSql = null;
            this.cbAppliedOn.DbController = this.dbController;
            this.cbAppliedOn.DbFieldName = "APPLIED_ON";
            this.cbAppliedOn.EditValue = "";
            this.cbAppliedOn.LabelControl = this.lblAppliedOn;
            this.cbAppliedOn.Location = new System.Drawing.Point(132, 240);
            this.cbAppliedOn.Name = "cbAppliedOn";
            this.cbAppliedOn.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAppliedOn.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Last article", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Non discounted articles", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Preceding articles", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Whole transaction", 4, -1)});
            this.cbAppliedOn.Properties.PopupSizeable = true;
            this.cbAppliedOn.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbAppliedOn.Size = new System.Drawing.Size(208, 20);
            this.cbAppliedOn.TabIndex = 19;
            // 
            // lblAppliedOn
            // 
            this.lblAppliedOn.Appearance.Options.UseTextOptions = true;
            this.lblAppliedOn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblAppliedOn.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblAppliedOn.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblAppliedOn.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblAppliedOn.Location = new System.Drawing.Point(10, 237);
            this.lblAppliedOn.Name = "lblAppliedOn";
            this.lblAppliedOn.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblAppliedOn.Size = new System.Drawing.Size(114, 26);
            this.lblAppliedOn.TabIndex = 18;
            this.lblAppliedOn.Text = "Applied on";
            this.lblAppliedOn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDiscountType
            // 
            this.cbDiscountType.ComboFillSql = null;
            this.cbDiscountType.DbController = this.dbController;
            this.cbDiscountType.DbFieldName = "DISCOUNT_TYPE";
            this.cbDiscountType.EditValue = "";
            this.cbDiscountType.LabelControl = this.lblDiscountType;
            this.cbDiscountType.Location = new System.Drawing.Point(132, 214);
            this.cbDiscountType.Name = "cbDiscountType";
            this.cbDiscountType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDiscountType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Percent discount", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Percent supplement", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Value discount", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Value supplement", 2, -1)});
            this.cbDiscountType.Properties.PopupSizeable = true;
            this.cbDiscountType.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbDiscountType.Size = new System.Drawing.Size(208, 20);
            this.cbDiscountType.TabIndex = 17;
            // 
            // lblDiscountType
            // 
            this.lblDiscountType.Appearance.Options.UseTextOptions = true;
            this.lblDiscountType.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDiscountType.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDiscountType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblDiscountType.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDiscountType.Location = new System.Drawing.Point(10, 211);
            this.lblDiscountType.Name = "lblDiscountType";
            this.lblDiscountType.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDiscountType.Size = new System.Drawing.Size(116, 26);
            this.lblDiscountType.TabIndex = 16;
            this.lblDiscountType.Text = "Discount type";
            this.lblDiscountType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edNotes3
            // 
            this.edNotes3.DbController = this.dbController;
            this.edNotes3.DbFieldName = "NOTES3";
            this.edNotes3.LabelControl = this.lblNotes;
            this.edNotes3.Location = new System.Drawing.Point(132, 135);
            this.edNotes3.Name = "edNotes3";
            this.edNotes3.Size = new System.Drawing.Size(264, 20);
            this.edNotes3.TabIndex = 11;
            // 
            // lblNotes
            // 
            this.lblNotes.Appearance.Options.UseTextOptions = true;
            this.lblNotes.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblNotes.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblNotes.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblNotes.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblNotes.Location = new System.Drawing.Point(10, 91);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblNotes.Size = new System.Drawing.Size(116, 31);
            this.lblNotes.TabIndex = 8;
            this.lblNotes.Text = "Notes";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // edNotes2
            // 
            this.edNotes2.DbController = this.dbController;
            this.edNotes2.DbFieldName = "NOTES2";
            this.edNotes2.LabelControl = this.lblNotes;
            this.edNotes2.Location = new System.Drawing.Point(132, 113);
            this.edNotes2.Name = "edNotes2";
            this.edNotes2.Size = new System.Drawing.Size(264, 20);
            this.edNotes2.TabIndex = 10;
            // 
            // cbVisibilityCriteria
            // 
            this.cbVisibilityCriteria.AlphanumericSort = true;
            this.cbVisibilityCriteria.ComboFillSql = new string[] {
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
            this.cbVisibilityCriteria.DbController = this.dbController;
            this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
            this.cbVisibilityCriteria.EditWidth = 80;
            this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
            this.cbVisibilityCriteria.Location = new System.Drawing.Point(132, 65);
            this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
            this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbVisibilityCriteria.Size = new System.Drawing.Size(264, 20);
            this.cbVisibilityCriteria.TabIndex = 6;
            this.cbVisibilityCriteria.ToOpenFormName = null;
            this.cbVisibilityCriteria.EditValueChanged += new System.EventHandler(this.cbVisibilityCriteria_EditValueChanged);
            // 
            // lblVisibilityCriteria
            // 
            this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
            this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblVisibilityCriteria.Location = new System.Drawing.Point(10, 62);
            this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
            this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblVisibilityCriteria.Size = new System.Drawing.Size(116, 26);
            this.lblVisibilityCriteria.TabIndex = 5;
            this.lblVisibilityCriteria.Text = "Visibility criteria";
            this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkUseLastThreshold
            // 
            this.chkUseLastThreshold.DbController = this.dbController;
            this.chkUseLastThreshold.DbFieldName = "USE_LAST_THRESHOLD";
            this.chkUseLastThreshold.Location = new System.Drawing.Point(402, 241);
            this.chkUseLastThreshold.Name = "chkUseLastThreshold";
            this.chkUseLastThreshold.Properties.Caption = "Use last threshold";
            this.chkUseLastThreshold.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.chkUseLastThreshold.Size = new System.Drawing.Size(174, 19);
            this.chkUseLastThreshold.TabIndex = 28;
            // 
            // chkValid
            // 
            this.chkValid.DbController = this.dbController;
            this.chkValid.DbFieldName = "IS_VALID";
            this.chkValid.DefaultValue = true;
            this.chkValid.Location = new System.Drawing.Point(274, 12);
            this.chkValid.Name = "chkValid";
            this.chkValid.Properties.Caption = "Discount valid";
            this.chkValid.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.chkValid.Size = new System.Drawing.Size(184, 19);
            this.chkValid.TabIndex = 2;
            // 
            // edNotes1
            // 
            this.edNotes1.DbController = this.dbController;
            this.edNotes1.DbFieldName = "NOTES1";
            this.edNotes1.LabelControl = this.lblNotes;
            this.edNotes1.Location = new System.Drawing.Point(132, 91);
            this.edNotes1.Name = "edNotes1";
            this.edNotes1.Size = new System.Drawing.Size(264, 20);
            this.edNotes1.TabIndex = 9;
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
        "LEFT JOIN lan_groups lol ON (lol.field_name = \'DESCRIPTION\' AND lol.language_id" +
            " = !!CurrentLanguageID AND lol.parent_id = g.id)",
        "LEFT JOIN lan_groups lsl ON (lsl.field_name = \'DESCRIPTION\' AND lsl.language_id" +
            " = !!MainLanguageID AND lsl.parent_id = g.id)",
        "WHERE 1=1"};
            this.cbGroup.DbController = this.dbController;
            this.cbGroup.DbFieldName = "GROUP_A_ID";
            this.cbGroup.EditValue = "";
            this.cbGroup.EditWidth = 80;
            this.cbGroup.LabelControl = this.lblGroup;
            this.cbGroup.Location = new System.Drawing.Point(132, 162);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbGroup.SearchColumnNames = new string[] {
        "Code",
        "Description"};
            this.cbGroup.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.cbGroup.Size = new System.Drawing.Size(264, 20);
            this.cbGroup.TabIndex = 13;
            this.cbGroup.ToOpenFormName = "GroupsForm";
            // 
            // lblGroup
            // 
            this.lblGroup.Appearance.Options.UseTextOptions = true;
            this.lblGroup.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblGroup.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGroup.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblGroup.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblGroup.Location = new System.Drawing.Point(10, 159);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblGroup.Size = new System.Drawing.Size(116, 26);
            this.lblGroup.TabIndex = 12;
            this.lblGroup.Text = "Group";
            this.lblGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(132, 11);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(136, 20);
            this.edCode.TabIndex = 1;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(10, 8);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(116, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DiscountsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(801, 547);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "&Discounts";
            this.MinimumSize = new System.Drawing.Size(640, 516);
            this.Name = "DiscountsForm";
            this.RibbonBigButton = true;
            this.RibbonPageGroupName = "Settlements";
            this.RibbonPageName = "Sale items";
            this.Text = "Discounts definition";
            this.Load += new System.EventHandler(this.DiscountsForm_Load);
            this.FillingSearchGrid += new QUAVORIX.Admin.Components.FormBase.FillSearchGridEvent(this.DiscountsForm_FillingSearchGrid);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDiscountValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vwDiscountValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbAbcGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNonPromotedItems.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbApplySubsidized.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbUsageRestrictions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkApplyAfterPromotions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStopPromotions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbThresholdType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.medDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtendedSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseGrossAmount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkVariable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAppliedOn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDiscountType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseLastThreshold.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValid.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edNotes1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
