/*
 * Holds the ArticlesForm logic that maps article behaviors to form actions, builds search filters,
 * switches editors between editable and read-only, validates the detail grids and checks price
 * formulas before saving. dbController drives most of it: CustomizeSearch adds SQL conditions,
 * selection changes run EnableDisableControls, and SaveExtraRecordData writes the behavior flags
 * back into the record. The Validate methods each return false on failure and mark the offending
 * grid cells. CheckArticlePrices uses GetArticlePrices to group the selected articles' prices,
 * then runs CheckFormulasCircularity on each group. Shared state is dbController.SelectedRecords
 * and the value of cbArticleBehavior.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Serialization;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using Image = System.Drawing.Image;

#endregion

namespace QUAVORIX.Admin
{
	public partial class ArticlesForm : FormBase
	{
		#region Article Behaviours

		#region Behavior Management Actions

		/// <summary>
		/// Builds the same behavior-to-action pair that RegisterArticleBehaviourFormActions creates
		/// inline.
		/// </summary>
		private KeyValuePair<ArticleBehaviors, Action> CreateArticleBehaviourFormAction(ArticleBehaviors articleBehavior, Action action)
		{
			return new KeyValuePair<ArticleBehaviors, Action>(articleBehavior, action);
		}

		/// <summary>
		/// Adds one entry for each of the four behaviors to _articleBehaviourFormActions, in the
		/// order Supplement, Container, Normal, Addition.
		/// </summary>
		private void RegisterArticleBehaviourFormActions()
		{
			// ReSharper disable once SuggestVarOrType_SimpleTypes
			KeyValuePair<ArticleBehaviors, Action> supplementBehaviorAction = new KeyValuePair<ArticleBehaviors, Action>(
				ArticleBehaviors.Supplement,
				SupplementArticleBehaviourFormActions);

			_articleBehaviourFormActions.Add(supplementBehaviorAction);

			// ReSharper disable once SuggestVarOrType_SimpleTypes
			KeyValuePair<ArticleBehaviors, Action> containerBehaviorAction = new KeyValuePair<ArticleBehaviors, Action>(
				ArticleBehaviors.Container,
				ContainerArticleBehaviourFormActions);
			_articleBehaviourFormActions.Add(containerBehaviorAction);

			// ReSharper disable once SuggestVarOrType_SimpleTypes
			KeyValuePair<ArticleBehaviors, Action> normalBehaviorAction = new KeyValuePair<ArticleBehaviors, Action>(
				ArticleBehaviors.Normal,
				NormalArticleBehaviourFormActions);
			_articleBehaviourFormActions.Add(normalBehaviorAction);

			// ReSharper disable once SuggestVarOrType_SimpleTypes
			KeyValuePair<ArticleBehaviors, Action> additionBehaviorAction = new KeyValuePair<ArticleBehaviors, Action>(
				ArticleBehaviors.Addition,
				AdditionArticleBehaviourFormActions);
			_articleBehaviourFormActions.Add(additionBehaviorAction);
		}

		#endregion

		/// <summary>
		/// Returns true only for Container and Supplement. ValidateMeasureUnitChange uses it to
		/// restrict these behaviors to a Counted measure unit.
		/// </summary>
		private bool IsArticleBehaviorWithOnlyPiecesMeasureUnitType(ArticleBehaviors behaviour)
		{
			// ReSharper disable once SuggestVarOrType_Elsewhere
			ArticleBehaviors[] _articleBehaviors = { ArticleBehaviors.Container, ArticleBehaviors.Supplement };

			return _articleBehaviors.Contains(behaviour);
		}

		#endregion

		#region Search

		/// <summary>
		/// Appends to sql.AdditionalConditions rather than replacing it. The visibility filter is
		/// added only when extended search is on and a visibility is chosen. The prepay filter is
		/// always added. A behavior filter follows, and each fragment starts with AND so it joins
		/// the conditions already there.
		/// </summary>
		public void dbController_CustomizeSearch(SqlParser sql)
		{
			if (chkExtendedSearch.Checked && cbVisibilityCriteria.DbValue != DBNull.Value)
			{
				// DbValue is known not to be DBNull here, and a null value falls back to an empty
				// string.
				var visibilityId = cbVisibilityCriteria.DbValue?.ToString() ?? String.Empty;

				sql.AdditionalConditions += VisibilityAnalyser.GetCompatibleVisibilities(visibilityId);
			}

			sql.AdditionalConditions += SQLConditionsFilterPrepayMode;

			// Set filtering on behaviour
			switch ((ArticleBehaviors)cbArticleBehavior.EditValue)
			{
				case ArticleBehaviors.Normal:
					sql.AdditionalConditions += "AND A.is_addition = 0\nAND A.is_container = 0\nAND A.is_supplement = 0";
					break;
				case ArticleBehaviors.Addition:
					sql.AdditionalConditions += "AND A.is_addition = 1";
					break;
				case ArticleBehaviors.Container:
					sql.AdditionalConditions += "AND A.is_container = 1";
					break;
				case ArticleBehaviors.Supplement:
					sql.AdditionalConditions += "AND A.is_supplement = 1";
					break;
			}
		}
		/// <summary>
		/// Cancels the cell editor when the focused row's READONLY column is true. A DBNull
		/// READONLY value leaves the row editable.
		/// </summary>
		public virtual void vwPrices_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// fix specific bug: when pricelevel is readonly, user is still able to edit price, when grid is inactive after pricelevel combo selection

			GridView gridView = sender as GridView;
			if (gridView == null)
			{
				return;
			}

			DataRow row = gridView.GetDataRow(gridView.FocusedRowHandle);
			if (row == null)
			{
				return;
			}

			if (row["READONLY"] is DBNull)
			{
				return;
			}

			if (Convert.ToBoolean(row["READONLY"]))
			{
				e.Cancel = true;
			}
		}
		#endregion

		#region Grid Customisation
		/// <summary>
		/// After refreshing the controls, excludes the current article's id from the swap-article
		/// combo so an article cannot be picked as its own swap. The id comes from
		/// dbController.SelectedRecords and is compared against the search table alias.
		/// </summary>
		protected virtual void ArticlesForm_SelectionChanged()
		{
			EnableDisableControls();

			if (this.dbController.SelectedRecords.RecordCount > 0)
			{
				(this.grdArticleSwaps.RepositoryItems["SWAP_ARTICLE_ID"] as GridSearchComboBox).ComboFillSql.AdditionalConditions = string.Format(" AND {0}.id != {1} ", this.dbController.DbSearchTableAlias, SafeConvert.ToInt32(this.dbController.SelectedRecords["id"]));
			}
		}
		/// <summary>
		/// Read-only state comes from IsSelectionReadOnly. The barcode grid is also disabled
		/// whenever more than one record is selected, because barcodes are edited per article.
		/// </summary>
		private void EnableDisableControls()
		{

			bool readOnly = IsSelectionReadOnly();
			bool multiple = dbController.SelectedRecords.RecordCount > 1;

			ToggleAllControls(tabMainParameters, readOnly);
			ToggleAllControls(tabPrices, readOnly);
			ToggleAllControls(tabOtherParameters, readOnly);
			ToggleAllControls(tabVatsAndFlags, readOnly);
			ToggleAllControls(tabOtherParameters, readOnly);
			this.cbCourse.Enabled = !readOnly;
			ToggleAllControls(this.gbProductionCenters, readOnly);
			
			ToggleAllControls(tabCustomAttributes, readOnly);
			ToggleAllControls(tabImage, readOnly);
			ToggleAllControls(tabPriceApprovals, readOnly);
			ToggleAllControls(tabArticleSwaps, readOnly);
            ToggleAllControls(tabDietary, readOnly);
			ToggleAllControls(this.tabMediaDistribution, readOnly);

			this.grdBarcodes.Enabled = !readOnly && !multiple;			
			SkipDisabledControlsCheck = readOnly;

			// The swap group follows edCanSwap regardless of read-only state.
			this.gbArticleSwaps.Enabled = this.edCanSwap.Checked;

			// These handlers run after the recursive toggling so their own enabling rules override
			// the generic ones. Both are called with null arguments because they ignore them.
			cbArticleType_EditValueChanged(null, null);
			cbArticleBehavior_SelectedIndexChanged(null, null);

			// Runs after the toggling, which may have re-enabled the checkbox, so promo behavior
			// stays off without the loyalty bundle.
			if (!Admin.LoyaltyBundleActive)
				this.chkPromoBehaviour.Enabled = false;

			// Popup Layers
			this.EnablingPopUpLayerButtons(this.grdPopuplayers.MainView.FocusedRowHandle, this.grdPopuplayers.MainView.DataRowCount);
		}

		/// <summary>
		/// Walks the control tree depth first. Text edits become ReadOnly so their text stays
		/// selectable, and the other known editor types are disabled. Grids whose name contains
		/// "prices" are left alone, since price rows are locked per row through READONLY in
		/// vwPrices_ShowingEditor.
		/// </summary>
		private void ToggleAllControls(Control parentControl, bool readOnly)
		{
			foreach (Control control in parentControl.Controls)
			{
				// When an admin shop is set, cbReferenceShop is skipped entirely, including its
				// children, because continue comes before the recursive call.
				if (control == this.cbReferenceShop && Admin.AdminShop != null)
					continue;
				var textBox = control as DbTextEdit;
				if (textBox != null)
				{
					textBox.ReadOnly = readOnly;
				}
				else if (control is DbComboBox)
					control.Enabled = !readOnly;
				else if (control is DbMemoEdit)
					control.Enabled = !readOnly;
				else if (control is DbCheckEdit)
					control.Enabled = !readOnly;
				else if (control is DbSearchComboBox)
					control.Enabled = !readOnly;
				else if (control is SimpleButton)
					control.Enabled = !readOnly;
				else if (control is DbDateEdit)
					control.Enabled = !readOnly;
				else if (control is DbGrid && !control.Name.ToLower().Contains("prices"))
					control.Enabled = !readOnly;
				else if (control is QUAVORIXImagesGridControl)
					control.Enabled = !readOnly;
				else if (control is DietaryGridControl)
					control.Enabled = !readOnly;
				// Recurses into every control, matched or not, so nested group boxes and panels
				// are covered.
				ToggleAllControls(control, readOnly);
			}
		}

		#endregion

		#region Form Customisations
		/// <summary>
		/// Like mode lets the visibility combo take part in the extended search, and None keeps it
		/// out of the search otherwise.
		/// </summary>
		private void chkExtendedSearch_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkExtendedSearch.Checked)
				cbVisibilityCriteria.SearchMode = DbSearchMode.Like;
			else
				cbVisibilityCriteria.SearchMode = DbSearchMode.None;
		}
		/// <summary>
		/// Hides the base ShowPricelevels. For each price tab it takes the first DbGrid on the page
		/// and applies the allowed pricelevel ids, using the ID of the DbDataRecord stored in the
		/// tab's Tag. A Tag of any other type makes the cast throw.
		/// </summary>
		new protected virtual void ShowPricelevels()
		{
			int[] filterPricelevelIDs = GetAllowedPricelevelsFilter(this.cbVisibilityCriteria.DbValue);

			foreach (XtraTabPage tab in this.tabPriceGrids.TabPages)
			{
				foreach (var control in tab.Controls)
				{
					var descriptionGrid = control as DbGrid;
					if (descriptionGrid != null)
					{
						SetPricelevels(descriptionGrid.MainView, ((DbData.DbDataRecord)tab.Tag)["ID"], filterPricelevelIDs);

						break;
					}
				}
			}
		}
		/// <summary>
		/// Refreshes the price grids first, then registers the AdditionVisibilityFilter macro for
		/// later SQL parsing. When the visibility is cleared to DBNull, the macro is not updated.
		/// </summary>
		private void cbVisibilityCriteria_EditValueChanged(object sender, System.EventArgs e)
		{
			ShowPricelevels();

			if (cbVisibilityCriteria.DbValue != DBNull.Value)
				SqlParser.AddMacro("AdditionVisibilityFilter", string.Format(VisibilityAnalyser.GetCompatibleVisibilities(cbVisibilityCriteria.DbValue?.ToString() ?? string.Empty), ""));
		}
		#endregion

		#region Grid Validations

		/// <summary>
		/// Checks every automatic-addition row that has a quantity and skips rows whose qty_weight
		/// is DBNull. For each checked row it loads the addition article's code, description and
		/// measure unit type for the messages. Both checks run, so one row can raise two messages,
		/// and every invalid row is reported before returning.
		/// </summary>
		private bool ValidateAdditions()
		{
			bool retValue = true;
			for (int i = 0; i < vwAutomaticAdditions.DataRowCount; i++)
			{
				DataRow row = vwAutomaticAdditions.GetDataRow(i);
				if (row["qty_weight"] != DBNull.Value)
				{
					DbData.DbDataRecord additionData = Globals.Server.SelectRecord(
                        Globals.DbAlias, 
                        "SELECT a.code, a.description, m.measure_unit_type FROM articles a JOIN measure_units m ON m.id = a.measure_unit_id " +
						string.Format("WHERE a.id = {0}", SafeConvert.ToInt32(row["ADDITION_ARTICLE_ID"])));
					decimal qty = Convert.ToDecimal(row["qty_weight"]);
					if (qty <= 0)
					{
						this.grdAutomaticAdditions.SetCellError(i, "Quantity", Trl.T("Quantity must be grater than zero"));
						QUAVORIXMessageBox.Show(this, Trl.T("Quantity of additions must be grater than zero (see addition {0} {1})", additionData["code"], additionData["description"]), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						retValue = false;
					}
					// A quantity that differs from its truncation is fractional. For example 2.5
					// truncates to 2 and fails when measure_unit_type is 1, while 3.0 passes.
					if (Convert.ToDecimal(additionData["measure_unit_type"]) == 1 && qty != Math.Truncate(qty))
					{
						this.grdAutomaticAdditions.SetCellError(i, "Quantity", Trl.T("Quantity must be a whole number for counted additions"));
						QUAVORIXMessageBox.Show(this, Trl.T("Quantity must be a whole number for counted additions (see addition {0} {1})", additionData["code"], additionData["description"]), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						retValue = false;
					}
				}
			}
			return retValue;
		}

		/// <summary>
		/// Returns true without checking anything when the search grid has no focused row.
		/// Otherwise every swap row whose SWAP_ARTICLE_ID equals the focused article's ID is
		/// flagged.
		/// </summary>
		private bool ValidateArticleSwaps()
		{
			var retValue = true;
			var grid = GetSearchGridView();
			var record = (DataRowView) grid.GetRow(grid.FocusedRowHandle);
			if (record == null)
				return retValue;

			for (int i = 0; i < vwArticleSwaps.DataRowCount; i++)
			{
				DataRow row = vwArticleSwaps.GetDataRow(i);
				if (SafeConvert.ToInt32(record.Row["ID"]) == SafeConvert.ToInt32(row?["SWAP_ARTICLE_ID"]))
				{
					this.grdArticleSwaps.SetCellError(i, "Article Swap", Trl.T("You cannot swap an article with itself !"));
					QUAVORIXMessageBox.Show(this, Trl.T("You cannot swap an article with itself !"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					retValue = false;
				}
			}
			return retValue;
		}

		/// <summary>
		/// As a side effect, renumbers ORDER_NUM from 1 to n in view order. MIN_QUANTITY must be
		/// null or at least 0, MAX_QUANTITY null or at least 1, and min no greater than max when
		/// both are set. For example min 3 and max 2 flags MAX_QUANTITY. Errors are shown only as
		/// cell errors, with no message box.
		/// </summary>
		private bool ValidatePopupLayers()
		{
			bool retValue = true;
			for (int i = 0; i < vwPopupLayers.DataRowCount; i++)
			{
				DataRow row = vwPopupLayers.GetDataRow(i);

				if (row != null)
					row["ORDER_NUM"] = i + 1;

				if (row["MIN_QUANTITY"] != DBNull.Value && SafeConvert.ToInt32(row["MIN_QUANTITY"]) < 0)
				{
					this.grdPopuplayers.SetCellError(i, "MIN_QUANTITY", Trl.T("The column {0} must be null, 0 or higher", this.grdPopuplayers.DbColumns["MIN_QUANTITY"].ColumnCaption));
					retValue = false;
				}
				if (row["MAX_QUANTITY"] != DBNull.Value && SafeConvert.ToInt32(row["MAX_QUANTITY"]) < 1)
				{
					this.grdPopuplayers.SetCellError(i, "MAX_QUANTITY", Trl.T("The column {0} must be null, 1 or higher", this.grdPopuplayers.DbColumns["MAX_QUANTITY"].ColumnCaption));
					retValue = false;
				}
				if ((row["MIN_QUANTITY"] != DBNull.Value && row["MAX_QUANTITY"] != DBNull.Value)
					&& (SafeConvert.ToInt32(row["MIN_QUANTITY"]) > SafeConvert.ToInt32(row["MAX_QUANTITY"])))
				{
					this.grdPopuplayers.SetCellError(i, "MAX_QUANTITY", Trl.T("The column {0} must higher than the column {1}", this.grdPopuplayers.DbColumns["MAX_QUANTITY"].ColumnCaption, this.grdPopuplayers.DbColumns["MIN_QUANTITY"].ColumnCaption));
					retValue = false;
				}
			}

			return retValue;
		}

		/// <summary>
		/// Uses a rounding factor of 0.01 unless system parameters supply one. Barcodes containing
		/// '?' skip every check.
		/// </summary>
		private bool ValidateBarcodes()
		{
			bool retValue = true;
			decimal roundFactor = 0.01M;
			if (Admin.SystemParameters != null)
				roundFactor = Admin.SystemParameters.RoundFactor;
			for (int i = 0; i < vwBarcodes.DataRowCount; i++)
			{
				DataRow row = vwBarcodes.GetDataRow(i);
				if (row != null)
				{
					string barCode = row["BARCODE"].ToString();
					if (barCode.IndexOf("?") < 0)
					{
						// Only 8- and 13-digit codes are EAN-checked. On an invalid code the user
						// chooses: Yes aborts by returning false at the end, and No keeps the row
						// and continues.
						if (barCode.Length == 8 || barCode.Length == 13)
						{ // EAN Check							
							if (!Util.CheckEANBarcode(barCode))
							{
								this.grdBarcodes.SetCellError(i, "BARCODE", Trl.T("This barcode is not a valid EAN barcode"));
								if (QUAVORIXMessageBox.Show(
									this,
									Trl.T("The barcode '{0}' is not a valid barcode\nDo you want to abort the operation?", barCode),
									Trl.T("Warning"),
									MessageBoxButtons.YesNo,
									MessageBoxIcon.Warning) == DialogResult.Yes)
								{
									retValue = false;
								}
							}
						}
						if (row["QUANTITY"] != DBNull.Value)
						{
							decimal barQty = SafeConvert.ToDecimal(row["QUANTITY"]);
							// A zero or negative quantity is cleared to DBNull and the price check
							// for that row is skipped.
							if (barQty <= 0)
							{
								row["QUANTITY"] = DBNull.Value;
								continue;
							}
							if (row["PRICE"] != DBNull.Value)
							{
								decimal price = SafeConvert.ToDecimal(row["PRICE"]);
								// Passes only when the unit price, rounded with roundFactor and
								// multiplied back by the quantity, equals the price exactly. A
								// failure switches to the tab holding the barcodes and returns at
								// once, so later rows are not checked.
								if (Util.Round(price / barQty, roundFactor) * barQty != price)
								{
									this.tabControl.SelectedTabPage = this.tabOtherParameters;
									this.grdBarcodes.SetCellError(i, "PRICE", Trl.T("The price cannot be divided by the specified quantity"));
									QUAVORIXMessageBox.Show(
										this,
										Trl.T("The price inserted for barcode '{0}'\ncannot be divided by the quantity ({1})", barCode, barQty),
										Trl.T("Error"),
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning);

									return false;
								}
							}
						}
					}
				}
			}
			return retValue;
		}
		#endregion

		#region Useful Functions
		/// <summary>
		/// Hook for derived forms, empty here.
		/// </summary>
		protected virtual void CustomizeNewGrid(DbGrid grid)
		{

		}
		#endregion
		#region Event Handlers

		private void cbArticleType_EditValueChanged(object sender, System.EventArgs e)
		{
			// When SelectedIndex is 1 or the selection is read-only, the no-discount/supplement
			// combo, its label and the no-service check are disabled.
			if (cbArticleType.SelectedIndex == 1 || IsSelectionReadOnly())
			{
				this.cbNoDiscSupp.Enabled = false;
				this.lblNoDiscSupp.Enabled = false;
				this.chkNoService.Enabled = false;
			}
			else
			{
				this.cbNoDiscSupp.Enabled = true;
				this.lblNoDiscSupp.Enabled = true;
				this.chkNoService.Enabled = true;
			}
		}

        #region DbController Event Handlers

        /// <summary>
        /// Action listener for saving info on the record
        /// </summary>
        /// <param name="record">The DbDataRecord</param>
        protected void dbController_SaveExtraRecordData(DbData.DbDataRecord record)
		{
			// Nothing is written when no behavior item is selected. Otherwise at most one flag
			// becomes true, and Normal sets all three to false.
			ImageComboBoxItem comboSelectedItem = cbArticleBehavior.SelectedItem;
			if (comboSelectedItem != null)
			{
				ArticleBehaviors behaviourAfter = (ArticleBehaviors)comboSelectedItem.Value;
				record["IS_ADDITION"] = behaviourAfter == ArticleBehaviors.Addition;
				record["IS_CONTAINER"] = behaviourAfter == ArticleBehaviors.Container;
				record["IS_SUPPLEMENT"] = behaviourAfter == ArticleBehaviors.Supplement;

				// A non-container article keeps no container rows. The loop deletes record 0 until
				// the table is empty, because each delete shifts the remaining records.
				if (behaviourAfter != ArticleBehaviors.Container)
				{
					DbData.DbDataTable containerTable = record.GetTable("ARTICLES_ART_CONTAINERS");
					while (containerTable.RecordCount > 0)
					{
						DbData.DbDataRecord containerRecord = containerTable.GetRecord(0);
						containerTable.DeleteRecord(containerRecord.ID);
					}
				}

				// In the case of multiselection, the modification of TARE would be done for all the selected records, that could not be the desired effect.
				if (this.dbController.SelectedRecords.RecordCount == 1)
				{
					// Tare is kept only when a measure unit is set and it is Weighted or
					// Container, or when the behavior is Container. In every other case it is
					// reset to 0.
					bool isTareEnabled = cbMeasureUnit.DbValue is DBNull == false && this.MatchMeasureUnitType(cbMeasureUnit.DbValue, DbMeasureUnit.MeasureUnitTypes.Weighted, DbMeasureUnit.MeasureUnitTypes.Container);
					if (behaviourAfter != ArticleBehaviors.Container && isTareEnabled == false)
					{
						record["TARE"] = 0;
					}
				}
			}
		}
		protected void cbMeasureUnit_EditValueChanging(object sender, ChangingEventArgs e)
		{
			// Skips the check while dbController is loading a record into the controls, so
			// displaying stored data never cancels an edit.
			if (dbController.AssignControlsInProgress)
				return;

			// Falls back to Normal when the combo does not hold an ArticleBehaviors value.
			ArticleBehaviors behavior = ArticleBehaviors.Normal;
			if (cbArticleBehavior.EditValue is ArticleBehaviors articleBehavior)
			{
				behavior = articleBehavior;
			}

			DbData.DbDataRecord measureUnitData = null;
			// Clearing the measure unit leaves measureUnitData null, and ValidateMeasureUnitChange
			// then accepts the change.
			if (e.NewValue != DBNull.Value)
				measureUnitData = Globals.SelectRecord(string.Format("SELECT id, measure_unit_type FROM measure_units WHERE id = {0}", SafeConvert.ToInt32(e.NewValue)));

			ValidateMeasureUnitChange(behavior, measureUnitData, e);
		}

		/// <summary>
		/// Cancels the change and shows an error only when the behavior is Container or Supplement
		/// and a non-null new unit is not Counted.
		/// </summary>
		private void ValidateMeasureUnitChange(ArticleBehaviors behavior, DbData.DbDataRecord measureUnit, ChangingEventArgs e)
		{
			if (IsArticleBehaviorWithOnlyPiecesMeasureUnitType(behavior) && measureUnit != null && SafeConvert.ToInt32(measureUnit["measure_unit_type"]) != (int)DbMeasureUnit.MeasureUnitTypes.Counted)
			{
				ShowMeasureUnitChangingError(behavior);
				e.Cancel = true;
			}
		}

		#endregion

		/// <summary>
		/// Also switches to tabOtherParameters. The comparison is exact and case-sensitive on the
		/// string value of BARCODE.
		/// </summary>
		public bool BarcodeCheckIfAlreadyInserted(string barcode)
		{
			bool ris = false;
			tabControl.SelectedTabPage = tabOtherParameters;
			for (int i = 0; i < this.vwBarcodes.DataRowCount; i++)
			{
				DataRow row = this.vwBarcodes.GetDataRow(i);
				if (row["BARCODE"].ToString() == barcode)
				{
					ris = true;
					break;
				}
			}
			return ris;
		}
		/// <summary>
		/// A barcode already in the grid is ignored. The early return still runs EndUpdate through
		/// finally. A new barcode is written into the new-item row created by AddNewRow.
		/// </summary>
		public override void BarcodeRead(string barcode)
		{
			tabControl.SelectedTabPage = this.tabBarcodes;
			try
			{
				this.vwBarcodes.BeginUpdate();
				for (int i = 0; i < this.vwBarcodes.DataRowCount; i++)
				{
					DataRow row = this.vwBarcodes.GetDataRow(i);
					if (row["BARCODE"].ToString() == barcode)
						return;
				}
				// Add to Barcode Data Table

				this.vwBarcodes.AddNewRow();
				this.vwBarcodes.GetDataRow(GridControl.NewItemRowHandle)["barcode"] = barcode;

			}
			finally
			{
				this.vwBarcodes.EndUpdate();
			}
		}
		#endregion
		#region Properties
		#region StockUp
		protected virtual void btnStockArticle_Click(object sender, System.EventArgs e)
		{
			// Stock creation needs a saved selection, so it refuses when nothing is selected or
			// there are unsaved edits.
			if (this.dbController.SelectedRecords.RecordCount == 0)
			{
				QUAVORIXMessageBox.Show(this, Trl.T("No article is selected."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (dbController.IsDataModified(null))
			{
				QUAVORIXMessageBox.Show(this, Trl.T("You need to save the sale article before\ncreating the corresponding stock article."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			Globals.PluginInfo pluginInfo;
			// The stock plugin is reached only by reflection: StockConnector is created and
			// UpdateStock receives this form, the selected records and true.
			if (Globals.PluginInfos.TryGetValue(@"Plugin.StockControl.Admin", out pluginInfo))
			{
				Type stockConnector = pluginInfo.Assembly.GetType(@"Plugin.StockControl.Admin.StockConnector");
				var stockConnectorObject = Activator.CreateInstance(stockConnector);
				stockConnector.GetMethod(@"UpdateStock").Invoke(stockConnectorObject, new Object[] { this, this.dbController.SelectedRecords, true });
			}
			else
			{
				QUAVORIXMessageBox.Show(this, Trl.T("Unable to load the stock plugin to execute this function."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region Checks prior saving
		/// <summary>
		/// For each price it follows the chain of pricelevels its formula refers to, parsing each
		/// formula into the referenced pricelevel code. It stops at the first failure, and errDesc
		/// stays null on success. A step may only move to a price with the same UOMUnitID at the
		/// same or an earlier list index. For example, with B at index 0 referencing A and A at
		/// index 1, the step to index 1 fails with the priority error.
		/// </summary>
		public static bool CheckFormulasCircularity(List<ArticlePrice> prices, out string errDesc)
		{
			bool res = true;

			errDesc = null;
			for (int idx = 0; idx < prices.Count && res; idx++)
			{
				int currentFormulaIndex = idx;
				ArticlePrice price = prices[idx];
				string formula = price.Formula;
				string plevelCode = price.PricelevelCode;
				List<string> plevelsProcessed = new List<string>();
				bool skipCondition;
				decimal multiplier;

				DbPrice.ParsePriceFormula(formula, out multiplier, out skipCondition, out string newPlevelCode);
				// The chain ends when a formula is empty or refers to no pricelevel.
				while (!string.IsNullOrEmpty(formula) && newPlevelCode != null && res)
				{
					// Revisiting a pricelevel code means a loop. For example A at index 0
					// referencing A is followed once, then reported as "A >>--> A".
					bool plevelIsAlreadyProcessed = plevelsProcessed.Contains(plevelCode);
					plevelsProcessed.Add(plevelCode);

					if (plevelIsAlreadyProcessed)
					{
						var usedPLevelCodes = new StringBuilder();
						foreach (var usedPlevel in plevelsProcessed)
							usedPLevelCodes.AppendFormat(string.IsNullOrEmpty(usedPLevelCodes.ToString()) ? "{1}" : " >>--> {1}", string.Empty, usedPlevel);

						errDesc = Trl.T("Formula {0} on pricelevel {2} leads to circular references of pricelevels:\n{1}", SqlHelper.Quote(prices[idx].Formula), usedPLevelCodes, plevelCode);
						res = false;

						break;
					}

					bool currentRowModified = false;
					// Follows only the first price in list order that matches the UOM and the
					// referenced pricelevel.
					for (int j2 = 0; j2 < prices.Count && !currentRowModified; j2++)
					{
						ArticlePrice formulaBasedOnPrice = prices[j2];
						string priceLevelCode = formulaBasedOnPrice.PricelevelCode;

						bool equalUomUnits = formulaBasedOnPrice.UOMUnitID == price.UOMUnitID;
						if (!equalUomUnits)
							continue;

						bool matchFormulaTargetPlevel = priceLevelCode == newPlevelCode;
						if (!matchFormulaTargetPlevel && newPlevelCode != null)
							continue;

						string formulaTargetPlevel = formulaBasedOnPrice.Formula;

						if (!string.IsNullOrEmpty(formulaTargetPlevel) && currentFormulaIndex < j2)
						{
							// when the target price has got a formula, and this formula has higher priority than the base price
							res = false;
							errDesc = Trl.T("Cannot use lower priority pricelevels formulas as formula operands:\r\n              on pricelevel {0}, formula {1} cannot reference formula {2} from pricelevel {3}",
								plevelCode, formula, formulaTargetPlevel, priceLevelCode);
						}
						else
						{
							formula = formulaTargetPlevel;
							plevelCode = priceLevelCode;
							currentFormulaIndex = j2;
							DbPrice.ParsePriceFormula(formula, out multiplier, out skipCondition, out newPlevelCode);
						}
						currentRowModified = true;
					}

					// Reached only when no price matched the reference, which ends the chain with
					// an error.
					if (currentRowModified) continue;
					{
						errDesc = Trl.T("Cannot calculate formula {0} on pricelevel {1}, since no matching price is found", SqlHelper.Quote(formula), plevelCode);
						res = false;
					}

					break;
				}
			}

			return res;
		}

		/// <summary>
		/// Builds one list of ArticlePrice for each selected article from its child tables named
		/// PRICES. A price that fails to load is logged, and the remaining prices of that table are
		/// skipped.
		/// </summary>
		private Dictionary<int, List<ArticlePrice>> GetArticlePrices()
		{
			var articlesPrices = new Dictionary<int, List<ArticlePrice>>();

			for (var i = 0; i < dbController.SelectedRecords.RecordCount; i++)
			{
				var article = dbController.SelectedRecords.GetRecord(i);
				articlesPrices.Add(article.ID, new List<ArticlePrice>());

				for (var j = 0; j < article.TablesCount; j++)
				{
					var table = article.GetTable(j);

					if (table.DbTableName != "PRICES")
						continue;

					for (var k = 0; k < table.RecordCount; k++)
					{
						var priceRecord = table.GetRecord(k);
						try
						{
							articlesPrices[article.ID].Add(new ArticlePrice(article.ID, priceRecord));
						}
						catch (Exception ex)
						{
							Trace.LogException(ex, string.Format("Could not load price (id = {0})", priceRecord != null ? priceRecord.ID.ToString() : ""), false);

							break;
						}
					}
				}
			}
			return articlesPrices;
		}

		/// <summary>
		/// Runs the formula check on each article and stops at the first failing one, prefixing the
		/// error with that article's code and description.
		/// </summary>
		private bool CheckArticlePrices(out string errDescr)
		{
			bool res = true;
			errDescr = null;

			var articlePrices = GetArticlePrices();
			foreach (KeyValuePair<int, List<ArticlePrice>> keyValuePair in articlePrices)
			{
				res &= CheckFormulasCircularity(keyValuePair.Value, out errDescr);

				if (!res)
				{
					var failedRecord = dbController.SelectedRecords.GetRecordByID(keyValuePair.Key);
					errDescr = Trl.T("Price formulas not well defined for article '{0} {1}':\n{2}", failedRecord["code"],failedRecord["description"], errDescr);
					break;
				}
			}

			return res;
		}
		#endregion

		/// <summary>
		/// Appends new popup layers after the existing ones. ValidatePopupLayers renumbers them
		/// anyway before saving.
		/// </summary>
		private void vwPopupLayers_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
		{
			this.vwPopupLayers.GetDataRow(e.RowHandle)["ORDER_NUM"] = this.vwPopupLayers.DataRowCount + 1;
		}

		/// <summary>
		/// New automatic additions get the next ORDER_NUM after the current row count.
		/// </summary>
		private void vwAutomaticAdditions_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
		{
			DataRow dataRow = this.vwAutomaticAdditions.GetDataRow(e.RowHandle);
			dataRow["ORDER_NUM"] = this.vwAutomaticAdditions.DataRowCount + 1;
		}
	}
}
#endregion
