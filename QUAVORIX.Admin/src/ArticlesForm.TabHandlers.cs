/*
 * Event handlers and helpers behind the article form's tabs, each working on its own grid or
 * controls. VAT override rows get a per-country state editor and take state and country from a
 * chosen region. Prepayment check boxes are mapped to and from one stored value in
 * dbfrPrepaymentModes and also build a search filter. Popup layer rows keep their ORDER_NUM
 * numbering in sequence through insert, delete and move operations.
 * ArticlesForm_BeforeActionSearch stores the last search SQL in lastSearchQuery, which the
 * import/export button later splits into a filter and an ordering.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin;
using QUAVORIX.Admin.Components;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate;
using QUAVORIX.Serialization;
using QUAVORIX.SharedData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using DevExpress.XtraEditors.Controls;
using System.Linq;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;

namespace QUAVORIX.Admin
{
	public partial class ArticlesForm : QUAVORIX.Admin.Components.FormBase
	{
		#region VatOverrides
		/// <summary>
		/// On multi-country systems, picks the STATE cell editor from the row's numeric country
		/// code, so each country offers its own state list. Rows with no data row or no country
		/// keep the default editor, and unlisted countries get comboStateEmpty.
		/// </summary>
		private void vwVatOverrides_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
		{
			if (Admin.MultiCountry)
			{
				if (e.Column.FieldName != "STATE")
					return;
				// GetDataRow gives null for handles that have no data row, such as group rows, so
				// there is nothing to inspect.
				if (!(vwVatOverrides.GetDataRow(e.RowHandle) != null))
					return;
				if (vwVatOverrides.GetDataRow(e.RowHandle)["country"] == System.DBNull.Value)
					return;
				switch (System.Convert.ToInt32(vwVatOverrides.GetDataRow(e.RowHandle)["country"]))
				{
					// Canada
					case 124:
						// When the state is empty it is set to the first list item, so just
						// showing the cell fills in a state; this needs the combo to have at least
						// one item.
						e.RepositoryItem = this.comboStateCA;
						if (vwVatOverrides.GetDataRow(e.RowHandle)["state"] == System.DBNull.Value)
							vwVatOverrides.GetDataRow(e.RowHandle)["state"] = this.comboStateCA.Items[0].Value;
						break;
					// France
					case 250:
						e.RepositoryItem = this.comboStateFR;
						if (vwVatOverrides.GetDataRow(e.RowHandle)["state"] == System.DBNull.Value)
							vwVatOverrides.GetDataRow(e.RowHandle)["state"] = this.comboStateFR.Items[0].Value;
						break;
					// United States
					case 840:
						e.RepositoryItem = this.comboStateUS;
						if (vwVatOverrides.GetDataRow(e.RowHandle)["state"] == System.DBNull.Value)
							vwVatOverrides.GetDataRow(e.RowHandle)["state"] = this.comboStateUS.Items[0].Value;
						break;
					// Brazil
					case 076:
						e.RepositoryItem = this.comboStateBR;
						if (vwVatOverrides.GetDataRow(e.RowHandle)["state"]  == System.DBNull.Value)
							vwVatOverrides.GetDataRow(e.RowHandle)["state"] = this.comboStateBR.Items[0].Value;
						break;
					// No default state is written for countries without their own list.
					default:
						e.RepositoryItem = this.comboStateEmpty;
						break;
				}
			}
		}
		#endregion

		#region Find Usages
		/// <summary>
		/// Only acts with exactly one selected record; with none or several, the click does
		/// nothing.
		/// </summary>
		private void btnFindUsages_Click(object sender, EventArgs e)
		{
			if (dbController.SelectedRecords.RecordCount == 1)
			{
				ArticleUsagesForm.ShowArticleUsages(dbController.SelectedRecords.GetRecord(0).ID);
			}
		}
		#endregion

		#region ImportExportBtn
		private void btnImportExport_Click(object sender, EventArgs e)
		{
			// After a search, its SQL is split so the import/export form gets the same WHERE
			// conditions and ORDER BY as the visible list. Without a search, the cached form keeps
			// whatever filter it was given earlier.
			if (lastSearchQuery.Length > 0)
			{				
				SqlParser parser = new SqlParser(lastSearchQuery);
				ImportExportForm.ArticlesFilter = parser.Conditions;
				ImportExportForm.ArticlesOrderBy = parser.OrderBy;
			}

			ImportExportForm.StartPosition = FormStartPosition.CenterParent;
			ImportExportForm.ShowDialog(this);
		}

		/// <summary>
		/// Created on first use and reused afterwards, so settings on it persist between dialogs.
		/// The EnableToolbarInsert value is read only once, when the form is created.
		/// </summary>
		protected virtual ImportExportArticlesLaunchForm ImportExportForm => _importExportForm ?? (_importExportForm = new ImportExportArticlesLaunchForm(base.EnableToolbarInsert));
		#endregion

		#region Update Search Query for Last SearchForm
		/// <summary>
		/// Read the SearchForm's query
		/// </summary>
		private bool ArticlesForm_BeforeActionSearch()
		{
			// Saved so btnImportExport_Click can reuse the same query.
			lastSearchQuery = dbController.Search();
			return true; // always search to have the most recent data
		}
		#endregion

		# region VatOverrides
		/// <summary>
		/// Only a change of REGION_ID does anything: the region's STATE and COUNTRY are copied into
		/// the row. An unknown region leaves both unchanged.
		/// </summary>
		private void vwVatOverrides_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			DataRow row = vwVatOverrides.GetDataRow(e.RowHandle);

			if (row == null)
				return;

			if (e.Column == vwVatOverrides.Columns["REGION_ID"])
			{
				DbData.DbDataRecord record = Globals.SelectRecord("regions", SafeConvert.ToInt32(row["REGION_ID"]));
				if (record != null)
				{
					row["STATE"] = record["STATE"];
					row["COUNTRY"] = record["COUNTRY"];
				}
			}
		}
		#endregion

		#region Prepayment mode
		/// <summary>
		/// A new array is built on each read. Its index matches PrepayModeControls, so outside
		/// Italy the loops only touch the first check box.
		/// </summary>
		public PrepayMode[] PrepayModes {
			get
			{
				if ((int)Admin.SystemParameters.Country == 380) // Italy
					return new PrepayMode[] { PrepayMode.Precollected, PrepayMode.Postcollected };
				else	// All other countries
					return new PrepayMode[] { PrepayMode.NoPrepayment } ;
			}
		}

		public DbCheckEdit[] PrepayModeControls
		{
			get { return new DbCheckEdit[] { this.chkPreCollectedPrepay, this.chkPostCollectedPrepay }; }
		}

		/// <summary>
		/// Turns the stored value into check marks, asking CheckPrepayMode once for each mode of
		/// the current country.
		/// </summary>
		private void dbfrPrepaymentModes_OnFieldChanged(string fieldName, object fieldValue)
		{
			PrepayMode prepaymentMode = (PrepayMode) SafeConvert.ToInt32(dbfrPrepaymentModes.DbValue);

			for (int i = 0; i < PrepayModes.Length; i++)
			{
				PrepayModeControls[i].Checked = DbCustomer.CheckPrepayMode(prepaymentMode, PrepayModes[i]);
			}
		}

	    /// <summary>
	    /// Writes the check boxes back into the stored value: checked sets the mode, unchecked
	    /// clears it, and indeterminate or hidden boxes leave the mode as it was.
	    /// </summary>
	    private void SetPrepayModeInDbFieldRepository()
		{
			PrepayMode prepaymentMode = (PrepayMode) SafeConvert.ToInt32(dbfrPrepaymentModes.DbValue);

			for (int i = 0; i < PrepayModes.Length; i++)
			{
				if (PrepayModeControls[i].Visible)
				{
					if (PrepayModeControls[i].CheckState == System.Windows.Forms.CheckState.Checked)
						DbCustomer.SetPrepayMode(ref prepaymentMode, PrepayModes[i]);

					else if (PrepayModeControls[i].CheckState == System.Windows.Forms.CheckState.Unchecked)
						DbCustomer.ClearPrepayMode(ref prepaymentMode, PrepayModes[i]);
				}
			}
			dbfrPrepaymentModes.DbValue = prepaymentMode;
		}

		/// <summary>
		/// Indeterminate is the state SQLConditionsFilterPrepayMode reads as "no filter", so this
		/// both resets the value and removes the prepayment search condition.
		/// </summary>
		private void clearPrepayModeControls()
		{
			dbfrPrepaymentModes.DbValue = PrepayMode.NoPrepayment;

			foreach (DbCheckEdit control in this.PrepayModeControls)
				control.CheckState = System.Windows.Forms.CheckState.Indeterminate;
		}

		/// <summary>
		/// Only return filter condition if a state is selected at least in one checkbox.
		/// </summary>
		protected string SQLConditionsFilterPrepayMode
		{
			get
			{			
				string sqlConditionFilterPrepayMode = null;

				// An indeterminate box passes null for its mode. For example, pre-collected
				// checked and post-collected indeterminate calls
				// SQLFilterPrepayMode("PREPAY_MODE", true, null); both indeterminate returns null.
				if (this.chkPreCollectedPrepay.CheckState != System.Windows.Forms.CheckState.Indeterminate ||
					this.chkPostCollectedPrepay.CheckState != System.Windows.Forms.CheckState.Indeterminate)
				{
					sqlConditionFilterPrepayMode = DbCustomer.SQLFilterPrepayMode("PREPAY_MODE",
						this.chkPreCollectedPrepay.CheckState != System.Windows.Forms.CheckState.Indeterminate ? this.chkPreCollectedPrepay.Checked : null,
						this.chkPostCollectedPrepay.CheckState != System.Windows.Forms.CheckState.Indeterminate ? this.chkPostCollectedPrepay.Checked : null);
				}
				return sqlConditionFilterPrepayMode;
			}
		}
		#endregion

		#region Barcodes
		/// <summary>
		/// Every barcode row whose BARCODE is null or empty gets a new generated code. Only when
		/// none was filled is a new barcode row added through BarcodeRead. EndUpdate sits in
		/// finally so the view is unlocked even if generation throws.
		/// </summary>
		private void btnCreateNewBarcode_Click(object sender, EventArgs e)
		{
			if (dbController.SelectedRecords.RecordCount == 1)
			{
				try
				{
					bool noEmptyCellsFound = true;
					this.vwBarcodes.BeginUpdate();

					for (int i = 0; i < this.vwBarcodes.DataRowCount; i++)
					{
						DataRow dataRow = this.vwBarcodes.GetDataRow(i);
						if (dataRow["BARCODE"] == DBNull.Value || (dataRow["BARCODE"] != DBNull.Value
							&& string.IsNullOrEmpty(SafeConvert.ToString(dataRow["BARCODE"]))))
						{
							//if barcode empty then generate one
							string barcode = AdminUtils.GetNewBarcode();
							// A null from the generator leaves the row empty and the flag
							// unchanged, so one more code may be requested for a new row.
							if (barcode != null)
							{
								dataRow["BARCODE"] = barcode;
								noEmptyCellsFound = false;
							}
						}
					}

					if (noEmptyCellsFound)
					{
						//if no empty barcode was found add a new one
						string newBarcode = AdminUtils.GetNewBarcode();
						if (newBarcode != null)
							BarcodeRead(newBarcode);
					}
				}
				finally
				{
					this.vwBarcodes.EndUpdate();
				}
			}
		}
		#endregion

		#region MeasureUnit
		/// <summary>
		/// Loads the measure unit by id; an id with no record makes the overload below return
		/// false.
		/// </summary>
		private bool MatchMeasureUnitType(object measureUnitId, params DbMeasureUnit.MeasureUnitTypes[] types)
		{
			var data = Globals.SelectRecord("measure_units", measureUnitId.ToInt32());
			return MatchMeasureUnitType(data, types);

		}
		private bool MatchMeasureUnitType(DbData.DbDataRecord dbMeasureUnits, params DbMeasureUnit.MeasureUnitTypes[] types)
		{
			if (dbMeasureUnits == null)
				return false;

			// Each requested type is cast to its int and compared as text with MEASURE_UNIT_TYPE,
			// so a stored 2 matches the type whose value is 2. An empty types list gives false.
			return types.Cast<int>().Any(type => type.ToString() == dbMeasureUnits["MEASURE_UNIT_TYPE"].ToString());
		}

		/// <summary>
		/// Returns null when cbMeasureUnit has no selection, even though the id comes from the
		/// parameter. Descriptions use the current-language translation, then the main-language
		/// one, then the base input_description.
		/// </summary>
		private DbData.DbDataRecord GetMeasureUnitData(int measureUnitID)
		{
			if (this.cbMeasureUnit.DbValue == DBNull.Value)
				return null;

			return Globals.SelectRecord((new SqlParser(
				"SELECT m.num_decimals numDecimals, m.short_description shortDesc, m.use_decimal_separator useDecimalSeparator, "
				+ " COALESCE(lol.description, lsl.description, m.input_description) inputDesc "
				+ " FROM measure_units m "
				+ " LEFT JOIN lan_measure_units lol ON (lol.field_name = 'INPUT_DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = m.id) "
				+ " LEFT JOIN lan_measure_units lsl ON (lsl.field_name = 'INPUT_DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = m.id) "
				+ " LEFT JOIN lan_measure_units lal ON (lal.field_name = 'SHORT_DESCRIPTION' AND lal.language_id = !!CurrentLanguageID AND lal.parent_id = m.id) "
				+ " LEFT JOIN lan_measure_units lbl ON (lbl.field_name = 'SHORT_DESCRIPTION' AND lbl.language_id = !!MainLanguageID AND lbl.parent_id = m.id) "
				+ " WHERE m.id = " + measureUnitID.ToString())).ToString());
		}
		#endregion

		#region Sorting
		/// <summary>
		/// Runs each time the search grid is filled, so the special sort is applied to the group
		/// and article code columns again every time.
		/// </summary>
		private void ArticlesForm_FillingSearchGrid(DevExpress.XtraGrid.GridControl grdSearch, DevExpress.XtraGrid.Views.Grid.GridView vwSearch)
		{
			ApplySpecialSortToSearchGrid("GROUP_CODE", DbSortMode.Default);
			ApplySpecialSortToSearchGrid("ARTICLE_CODE", DbSortMode.Default);
		}
		#endregion

		#region PriceApproval
		/// <summary>
		/// Ticking Approved stamps the current time, and unticking clears it. Other columns,
		/// non-grid senders and negative handles such as the new item row are ignored.
		/// </summary>
		private void gvPriceApprovals_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			if (e is null 
				|| !(sender is GridView view 
					&& e.RowHandle >= 0
					&& e.Column == view.Columns[ColNameApproved]))
			{
				return;
			}

			var dataRow = view.GetDataRow(e.RowHandle);
			// The cast expects the Approved cell to hold a bool.
			if ((bool)view.GetRowCellValue(e.RowHandle, ColNameApproved))
			{
				dataRow[ColNameApprovalTimestamp] = DateTime.Now;
			}
			else
			{
				dataRow[ColNameApprovalTimestamp] = DBNull.Value;
			}
		}
		#endregion

		#region PopupLayers Tab
		/// <summary>
		/// Deletes the focused row and closes the gap in the numbering: every row numbered above
		/// the deleted one drops by one. For example, 1,2,3,4 with 2 deleted becomes 1,2,3. The
		/// buttons are then refreshed with the old handle and the new count.
		/// </summary>
		private void DeleteFocusedRow(object sender, EventArgs e, string orderingFieldName)
		{
			if (!(sender is GridView gridView))
				return;

			int focusedRC = gridView.FocusedRowHandle;
			if ((focusedRC < 0))
				return;

			// Read before DeleteRow, because the row no longer exists afterwards.
			int deleteRowNum = SafeConvert.ToInt32(gridView.GetDataRow(focusedRC)[orderingFieldName]);

			gridView.DeleteRow(focusedRC);
			gridView.UpdateCurrentRow();

			for (int dataSetIndex = 0; dataSetIndex >= 0 && dataSetIndex < gridView.DataRowCount; dataSetIndex++)
			{
				var rowHandle = gridView.GetRowHandle(dataSetIndex);

				var dataRow = gridView.GetDataRow(rowHandle);
				var loopRowOrderNum = SafeConvert.ToInt32(dataRow[orderingFieldName]);
				
				if (loopRowOrderNum > deleteRowNum)
				{
					dataRow[orderingFieldName] = loopRowOrderNum - 1;
					gridView.UpdateCurrentRow();
				}
			}

			EnablingPopUpLayerButtons(focusedRC, gridView.DataRowCount);
		}

		/// <summary>
		/// A right-click on a data row of an editable popup grid shows a context menu of move,
		/// insert and delete, enabled by the same rules as the toolbar buttons. Read-only grids,
		/// grids without a new item row and merged data are skipped.
		/// </summary>
		private void grdPopuplayers_MouseDown(object sender, MouseEventArgs e)
		{
			// Check first to see which grid received the down click.
			QUAVORIX.Admin.Components.DbGrid grid = (QUAVORIX.Admin.Components.DbGrid)sender;

			DevExpress.XtraGrid.Views.Grid.GridView view = (DevExpress.XtraGrid.Views.Grid.GridView)grid.GetViewAt(new Point(e.X, e.Y));

			// this grid is not editable or cannot change rows
			if (!view.OptionsBehavior.Editable || view.OptionsView.NewItemRowPosition == DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None || grid.MergedData)
				return;

			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo
				= view.CalcHitInfo(new Point(e.X, e.Y));

			// only when right mouse button is pressed in a valid row
			if ((e.Button & MouseButtons.Right) == 0 || (!hitInfo.InRow) || view.IsGroupRow(hitInfo.RowHandle))
				return;

			// Focusing first makes every menu action, which works on the focused row, target the
			// clicked row.
			view.FocusedRowHandle = hitInfo.RowHandle;

			// Create and display a context menu.
			ContextMenu menu = new ContextMenu();

			menu.MenuItems.AddRange(new[]
			{
				new MenuItem(Trl.T("Move Up"), MoveRowUp) { Enabled = view.GetSelectedRows().Count() == 1 && view.FocusedRowHandle > 0 },
				new MenuItem(Trl.T("Insert Row"), InsertNewRow),
				new MenuItem(Trl.T("Move Down"), MoveRowDown) { Enabled = view.DataRowCount > 0 && view.GetSelectedRows().Count() == 1 && view.FocusedRowHandle < (view.DataRowCount - 1) },
				new MenuItem(Trl.T("Delete Row"), (a, b) => DeleteFocusedRow(view, e, "ORDER_NUM")) { Enabled = view.DataRowCount > 0, }
			});

			// Marking the event handled stops further default handling of this click.
			menu.Show(grid, hitInfo.HitPoint);

			((HandledMouseEventArgs)e).Handled = true;
		}

		private void btnPopUpLayerDelete_Click(object sender, EventArgs e)
		{
			// The event args are not needed to delete the focused row, so null is passed.
			DeleteFocusedRow(grdPopuplayers.MainView, null, "ORDER_NUM");
		}

		/// <summary>
		/// Keeps the toolbar buttons in step with the focused row.
		/// </summary>
		private void vwPopupLayers_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			if (e is FocusedRowChangedEventArgs focusedRowChangedEventArgs 
				&& sender is GridView gridView)
			{
				EnablingPopUpLayerButtons(focusedRowChangedEventArgs.FocusedRowHandle, gridView.DataRowCount);
			}
		}

		private void btnPopUpLayerInsert_Click(object sender, EventArgs e)
		{
			InsertNewRow(sender, e);
		}

		private void btnPopUpLayerMoveUp_Click(object sender, EventArgs e)
		{
			SwapRows(grdPopuplayers.MainView, true, "ORDER_NUM");
		}

		private void btnPopUpLayerMoveDown_Click(object sender, EventArgs e)
		{
			SwapRows(grdPopuplayers.MainView, false, "ORDER_NUM");
		}

		/// <summary>
		/// Example: with 3 rows and focus on handle 2, Move Up and Delete are enabled but Move Down
		/// is not, since 2 &lt; 2 is false. A negative handle disables all three.
		/// </summary>
		private void EnablingPopUpLayerButtons(int focusedRowHandle, int dataRowCount)
		{
			btnPopUpLayerMoveUp.Enabled = (focusedRowHandle > 0);
			btnPopUpLayerMoveDown.Enabled = (focusedRowHandle >= 0 && dataRowCount > 0 && focusedRowHandle < (dataRowCount - 1));
			btnPopUpLayerDelete.Enabled = (focusedRowHandle >= 0 && dataRowCount > 0);
		}
		private void InsertNewRow(object sender, EventArgs e)
		{
			var focusedRowHandle = grdPopuplayers.MainView.FocusedRowHandle;
			InsertNewRow(grdPopuplayers.MainView, focusedRowHandle, "ORDER_NUM");
		}

		/// <summary>
		/// The new row takes the ordering number of the row at insertionIndex, and existing rows at
		/// or above it move up by one. A negative index uses 1. For example, with numbers 1,2,3 and
		/// focus on 2, the old 2 and 3 become 3 and 4.
		/// </summary>
		private void InsertNewRow(GridView gridView, int insertionIndex, string orderingFieldName)
		{
			// deviling with negative index
			var insertRowOrderingNumber = insertionIndex < 0
				? 1
				: SafeConvert.ToInt32(gridView.GetDataRow(insertionIndex)[orderingFieldName]);

			gridView.AddNewRow();
			gridView.UpdateCurrentRow();

			for (int dataSetIndex = 0; dataSetIndex >= 0 && dataSetIndex < gridView.DataRowCount; dataSetIndex++)
			{
				var rowHandle = gridView.GetRowHandle(dataSetIndex);

				var dataRow = gridView.GetDataRow(rowHandle);
				var loopRowOrderingNumber = SafeConvert.ToInt32(dataRow[orderingFieldName]);
				if (loopRowOrderingNumber >= insertRowOrderingNumber)
				{
					// The last data row is treated as the row just added, so it gets the insertion
					// number instead of being incremented.
					if (dataSetIndex == gridView.DataRowCount - 1)
					{
						// Set new row to insertionIndex
						dataRow[orderingFieldName] = insertRowOrderingNumber;
						gridView.UpdateCurrentRow();
					}
					else
					{
						//  Update every greater popup number
						dataRow[orderingFieldName] = SafeConvert.ToInt32(dataRow[orderingFieldName]) + 1;
						gridView.UpdateCurrentRow();
					}
				}
			}
		}

		private void MoveRowUp(object sender, EventArgs e)
		{
			SwapRows(grdPopuplayers.MainView, true, "ORDER_NUM");
		}

		private void MoveRowDown(object sender, EventArgs e)
		{
			SwapRows(grdPopuplayers.MainView, false, "ORDER_NUM");
		}

		/// <summary>
		/// Swaps the selected row in the popuplayers GridView with the row above
		/// or below it.
		/// </summary>
		/// <param name="upDirection">if set to <c>true</c> moves the selected
		/// row up by one. Otherwise the selected row is moved down by one.</param>
		/// <param name="orderingFieldName">indicates the order diffrences of the rows</param>
		private void SwapRows(GridView gridView, bool upDirection, string orderingFieldName)
		{
			// Works only with exactly one selected row. It swaps ORDER_NUM with the neighbour
			// above or below, then moves focus so it follows the moved row. For example, moving
			// down a row numbered 3 above a row numbered 4 gives them 4 and 3.
			if (gridView.GetSelectedRows().Count() != 1)
				return;

			gridView.GridControl.Focus();

			int rc = gridView.FocusedRowHandle;
			if (rc < 0)
				return;

			DataRow oldRow = gridView.GetDataRow(rc);
			object sequence = oldRow[orderingFieldName];
			DataRow newRow = gridView.GetDataRow(rc + (upDirection ? -1 : 1));
			object newSequence = newRow[orderingFieldName];

			oldRow[orderingFieldName] = newSequence;
			newRow[orderingFieldName] = sequence;

			gridView.FocusedRowHandle = rc + (upDirection ? -1 : 1);
		}
		#endregion


		#region TLogo

		/// <summary>
		/// Result is the CRC-32 of the bytes modulo 999999999, so it lies between 0 and 999999998.
		/// It uses no form state.
		/// </summary>
		public static long CalculateImageCrc(byte[] bitmapBytes)
		{
			Crc32 crcCalc = new Crc32();
			crcCalc.Update(bitmapBytes);
			return crcCalc.Value % 999999999;
		}
		#endregion

		#region Article Swaps

		/// <summary>
		/// The swap settings can be changed only while swapping is allowed.
		/// </summary>
		private void edCanSwap_CheckedChanged(object sender, EventArgs e)
		{
			gbArticleSwaps.Enabled = edCanSwap.Checked;
		}
		#endregion

		#region Fix Layout for New Article Flags

		/// <summary>
		/// Moves each child of gbFlags into a docked FlowLayoutPanel, ordered by vertical position
		/// so the flow keeps their top-to-bottom order. After the first run the panel exists, so
		/// later visibility changes return at the guard.
		/// </summary>
		private void ReAlignControls()
		{
			if (gbFlags.Controls.OfType<FlowLayoutPanel>().Any())
				return;

			FlowLayoutPanel container = new FlowLayoutPanel();
			container.Dock = DockStyle.Fill;

			// The list is built before the loop changes gbFlags.Controls.
			foreach (var item in gbFlags.Controls.OfType<Control>().OrderBy(x => x.Location.Y).ToList())
			{
				gbFlags.Controls.Remove(item);
				container.Controls.Add(item);
			}

			gbFlags.Controls.Add(container);
		}

		private void gbFlags_VisibleChanged(object sender, EventArgs e)
		{
			ReAlignControls();
		}

		/// <summary>
		/// Price level and price level group exclude each other: either editor is blocked while the
		/// other column holds a value. For example, with PRICELEVEL_ID 5 set, PRICELEVEL_GROUP_ID
		/// cannot be edited until it is cleared.
		/// </summary>
		private void vwAutomaticAdditions_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ((vwAutomaticAdditions.FocusedColumn.FieldName == "PRICELEVEL_GROUP_ID" && vwAutomaticAdditions.GetFocusedRowCellValue("PRICELEVEL_ID").ToNullableInt32() != null) ||
				(vwAutomaticAdditions.FocusedColumn.FieldName == "PRICELEVEL_ID" && vwAutomaticAdditions.GetFocusedRowCellValue("PRICELEVEL_GROUP_ID").ToNullableInt32() != null))
			{
				e.Cancel = true;
			}
		}
		#endregion
	}
}
