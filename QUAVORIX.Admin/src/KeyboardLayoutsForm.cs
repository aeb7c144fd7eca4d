/*
 * Lets an administrator edit a keyboard layout record, its key rows and each key's diacritic
 * variant rows, with a touch keyboard control as a live preview. Changes flow both ways. Loading a
 * record builds the preview from the key and diacritic tables, and clicking a preview key finds or
 * adds the matching grid row. Choosing a preset copies the preview's key arrays into the grid, and
 * editing a key or its variants pushes that one key back to the preview. The field keyClickArgs
 * carries a click from KeyMouseUp into the grid's InitNewRow handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Admin.Components;
using QUAVORIX.FrontEnd.UserInterface.WPF.Controls;
using static QUAVORIX.FrontEnd.UserInterface.WPF.Controls.TouchKeyboard;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin;

/// <summary>
/// Key rows are matched by the pair LAYER and POSITION, where LAYER is 1 to 3 and POSITION is the
/// index in that layer's key array.
/// </summary>
public class KeyboardLayoutsForm : FormBase
{
	/// <summary>
	/// Set by a preview click and cleared by SetKeyRowData or a preset copy; while it is non-null,
	/// the next new key row is filled from it.
	/// </summary>
	private KeyMouseUpEventArgs keyClickArgs;

	private int _nextID = -5000;

	private bool _isExpandingMasterRow;

	private int diacriticPosition = 1;

	private IContainer components;

	protected QUAVORIXLabelControl lblCode;

	protected QUAVORIXLabelControl lblDescription;

	protected DbTextEdit edDescription;

	protected DbGrid grdKeys;

	protected GridView vwKeys;

	protected SimpleButton btnQwertz;

	protected SimpleButton btnQwerty;

	protected SimpleButton btnAzerty;

	protected DbGrid dbGridDiacritics;

	protected GridView gridViewDiacritics;

	protected GroupControl grpDefaultLayouts;

	protected GroupControl grpAssignment;

	protected DbTextEdit edCode;

	protected PosTouchKeyboard posTouchKeyboard1;

	public KeyboardLayoutsForm()
	{
		InitializeComponent();
		// Skipped in the designer so that translation and the diacritics event hooks run only at
		// runtime.
		if (!base.DesignMode)
		{
			// Only the "Letters" and "Symbols" parts of the combo captions are translated, so the
			// "page 1" and "page 2" suffixes stay as written.
			foreach (ComboItem comboItem in (System.Collections.CollectionBase)grdKeys.DbColumns["LAYER"].ComboItems)
			{
				comboItem.Description = comboItem.Description.Replace("Letters", QUAVORIX.Translation.Trl.T("Letters")).Replace("Symbols", QUAVORIX.Translation.Trl.T("Symbols"));
			}
			grdKeys.AutoExpandDetails = false;
			// These three hooks keep diacritic POSITION values filled and keep the preview in step
			// with diacritic edits.
			gridViewDiacritics.ValidateRow += gridViewDiacritics_ValidateRow;
			gridViewDiacritics.RowCountChanged += gridViewDiacritics_RowCountChanged;
			gridViewDiacritics.CellValueChanged += gridViewDiacritics_CellValueChanged;
		}
	}

	/// <summary>
	/// Each preset button first switches the preview to a built-in layout and then merges that
	/// layout's keys into the grid, so the order of the two lines matters.
	/// </summary>
	private void btnQwerty_Click(object sender, EventArgs e)
	{
		posTouchKeyboard1.KeyboardLayout = "configuratorQWERTY";
		CopyKeysToTables();
	}

	private void btnQwertz_Click(object sender, EventArgs e)
	{
		posTouchKeyboard1.KeyboardLayout = "configuratorQWERTZ";
		CopyKeysToTables();
	}

	private void btnAzerty_Click(object sender, EventArgs e)
	{
		posTouchKeyboard1.KeyboardLayout = "configuratorAZERTY";
		CopyKeysToTables();
	}

	/// <summary>
	/// Each read hands out the current value and then decrements it, giving -5000, -5001, ... for
	/// rows that have no database ID yet.
	/// </summary>
	private int NextID => _nextID--;

	/// <summary>
	/// Works through layers 1 to 3 and each array index: a matching LAYER/POSITION row gets the new
	/// VALUE, or is deleted if the preset key is blank; otherwise a new row is added. Diacritic
	/// rows are then added under the key. Example: layer 1, index 0 holds "q" and a row (1, 0)
	/// exists, so that row's VALUE becomes "q".
	/// </summary>
	private void CopyKeysToTables()
	{
		// Clears any pending keyboard click so the new rows added below are not filled by
		// gridViewKeys_InitNewKeyRow.
		keyClickArgs = null;
		// The first key array is discarded; only the three layers and the diacritics map are used.
		posTouchKeyboard1.GetCurrentKeyArrays(out var _, out var layer1, out var layer2, out var layer3, out var diacriticsMap);
		for (int layerNumber = 1; layerNumber <= 3; layerNumber++)
		{
			// The loop bounds keep layerNumber between 1 and 3, so each pass gets one of the three
			// arrays.
			string[] keys = layerNumber switch
			{
				1 => layer1, 
				2 => layer2, 
				3 => layer3, 
				_ => null, 
			};
			for (int position = 0; position < keys.Length; position++)
			{
				// Trim turns a blank key face " " into "", which sends an existing row down the
				// delete branch and stops a new row from being added.
				string keyValue = keys[position].ToString().Trim();
				DataRow keyRow = null;
				int keyRowHandle = vwKeys.FocusedRowHandle;
				for (int k = 0; k < vwKeys.RowCount; k++)
				{
					DataRow row = vwKeys.GetDataRow(k);
					if (row != null && (int)row["LAYER"] == layerNumber && (int)row["POSITION"] == position)
					{
						if (string.IsNullOrEmpty(keyValue))
						{
							// A preset key with no value removes the stored row, so the layout
							// loses that position rather than keeping a blank key.
							vwKeys.DeleteRow(k);
						}
						else
						{
							keyRow = row;
							keyRowHandle = k;
							row["VALUE"] = keyValue;
						}
						break;
					}
				}
				if (keyRow == null && !string.IsNullOrEmpty(keyValue))
				{
					// Reuses the trailing row only while its POSITION is still DBNull, i.e. a
					// blank row left by an earlier AddNewRow; any filled row forces a fresh
					// AddNewRow so an existing key is never overwritten.
					DataRow newRow = vwKeys.GetDataRow(vwKeys.RowCount - 1);
					keyRowHandle = vwKeys.RowCount - 1;
					if (newRow != null && newRow["POSITION"] != DBNull.Value)
					{
						newRow = null;
					}
					if (newRow == null)
					{
						// The new row is committed before its DataRow is fetched from the focused
						// handle and filled.
						vwKeys.AddNewRow();
                        vwKeys.UpdateCurrentRow();
						newRow = vwKeys.GetDataRow(vwKeys.FocusedRowHandle);
						keyRowHandle = vwKeys.FocusedRowHandle;
					}
					newRow["ID"] = DBNull.Value;
					// -1 stands for the layout ID while no layout record is selected.
					newRow["KEYBOARD_LAYOUT_ID"] = ((dbController.SelectedRecords.RecordCount > 0) ? dbController.SelectedRecords["ID"] : -1);
					newRow["LAYER"] = layerNumber;
					newRow["POSITION"] = position;
					newRow["VALUE"] = keyValue;
					keyRow = newRow;
				}
				// Diacritic variants are keyed by the first character of the key value, so a
				// multi-character value such as "ab" picks up the variants of 'a'.
				if (keyRow == null || !diacriticsMap.ContainsKey(keyValue[0]))
				{
					continue;
				}
				char[] variants = diacriticsMap[keyValue[0]].ToCharArray();
                // Expanding the master row creates the detail view that GetDetailView returns; the
                // designer allows empty details to expand.
                vwKeys.SetMasterRowExpandedEx(keyRowHandle, 0, expanded: true);
				GridView detailView = vwKeys.GetDetailView(keyRowHandle, 0) as GridView;
				foreach (char c in variants)
				{
					// When no detail view is available, the variants for this key are skipped.
					if (detailView != null)
					{
						// The last detail row is reused only while its VALUE is still DBNull, the
						// same rule the key rows follow for POSITION.
						DataRow diacriticRow = detailView.GetDataRow(detailView.RowCount - 1);
						if (diacriticRow != null && diacriticRow["VALUE"] != DBNull.Value)
						{
							diacriticRow = null;
						}
						if (diacriticRow == null)
						{
							detailView.AddNewRow();
                            detailView.UpdateCurrentRow();
							diacriticRow = detailView.GetDataRow(detailView.FocusedRowHandle);
						}
						// diacriticPosition is a form-wide counter that is never reset, so variant
						// positions keep rising across keys and presets instead of restarting at 1
						// for each key.
						diacriticRow["POSITION"] = diacriticPosition++;
						diacriticRow["VALUE"] = c.ToString();
					}
				}
			}
		}
		// Removes any rows that kept an empty VALUE after the merge.
		CleanupEmptyRecords();
	}

	/// <summary>
	/// Returning true lets the insert go ahead after the empty key records are removed.
	/// </summary>
	private bool dbController_BeforeInsert()
	{
		CleanupEmptyRecords();
		return true;
	}

	private void CleanupEmptyRecords()
	{
		DbDataTable dataSource = grdKeys.DataSource;
		if (dataSource == null)
		{
			return;
		}
		// Iterates from the end so that deleting a record does not shift the indexes still to be
		// visited.
		for (int i = dataSource.RecordCount - 1; i >= 0; i--)
		{
			DbDataRecord record = dataSource.GetRecord(i);
			// Records whose VALUE is empty are dropped; the preset copy and the insert path both
			// depend on this to remove keys that were blanked out.
			if (record["VALUE"].ToString() == "")
			{
				dataSource.DeleteRecord(record.ID);
			}
		}
		grdKeys.DataSource = dataSource;
	}

	private void dbController_ClearExtraControls()
	{
		// A cleared form shows the empty configurator layout in the preview.
		posTouchKeyboard1.KeyboardLayout = "configuratorempty";
	}

	/// <summary>
	/// Copies the table name and each field's name and type into a new DataTable that has no rows.
	/// </summary>
	private DataTable GetEmptyDataTable(DbDataTable dbtbl)
	{
		DataTable dataTable = new DataTable();
		dataTable.TableName = dbtbl.DbTableName;
		for (int i = 0; i < dbtbl.FieldCount; i++)
		{
			dataTable.Columns.Add(new DataColumn(dbtbl.FieldName(i), dbtbl.FieldType(i)));
		}
		return dataTable;
	}

	/// <summary>
	/// Copies the record's key child table, and every key's diacritic child rows, into plain
	/// DataTables for the preview. Example: two keys with three and two variants give five
	/// keys-table rows? No: two key rows and one diacritics table with five rows.
	/// </summary>
	private void dbController_LoadExtraRecordData(DbDataRecord record)
	{
		if (record != null)
		{
			DbDataTable keysTable = record.GetTable("KEYBOARD_KEYS2");
			if (keysTable != null)
			{
				DataTable keysData = GetEmptyDataTable(keysTable);
				DataTable diacriticsData = null;
				for (int i = 0; i < keysTable.RecordCount; i++)
				{
					DbDataRecord keyRecord = keysTable.GetRecord(i);
					DbDataTable diacriticsTable = keyRecord.GetTable("KEYBOARD_KEY_DIACRITICS2");
					// The diacritics schema is built from the first key that has a diacritics
					// table, and all keys then share that one table.
					if (diacriticsData == null && diacriticsTable != null)
					{
						diacriticsData = GetEmptyDataTable(diacriticsTable);
					}
					DataRow keyRow = keysData.NewRow();
					foreach (DataColumn column in keysData.Columns)
					{
						// Values are copied by column name, so each DataTable column must exist as
						// a field on the record.
						keyRow[column] = keyRecord[column.ColumnName];
					}
					keysData.Rows.Add(keyRow);
					if (diacriticsTable != null)
					{
						for (int j = 0; j < diacriticsTable.RecordCount; j++)
						{
							DbDataRecord diacriticRecord = diacriticsTable.GetRecord(j);
							DataRow diacriticRow = diacriticsData.NewRow();
							foreach (DataColumn diacriticColumn in diacriticsData.Columns)
							{
								diacriticRow[diacriticColumn] = diacriticRecord[diacriticColumn.ColumnName];
							}
							diacriticsData.Rows.Add(diacriticRow);
						}
					}
				}
				// The diacritics table stays null when no key record carries a
				// KEYBOARD_KEY_DIACRITICS2 table.
				posTouchKeyboard1.SetupLayoutFromTables(record["CODE"].ToString(), keysData, diacriticsData, ' ');
			}
		}
	}

	private void dbGridKeys_BeforeDeleteRow(GridView view, int focusedRowHandle, ref bool abort)
	{
		// The row is read from vwKeys with the given handle, before the delete, so its LAYER and
		// POSITION are still there.
		DataRow dataRow = vwKeys.GetDataRow(focusedRowHandle);
		if (dataRow != null)
		{
			// Resets the deleted key in the preview to a blank face with no variants.
			posTouchKeyboard1.SetupSingleKey((int)dataRow["LAYER"], (int)dataRow["POSITION"], " ", "");
		}
	}

	/// <summary>
	/// Runs when AddNewRow creates a key row. It fills the row only for a pending preview click, so
	/// preset copies, which clear the click first, fill their rows themselves.
	/// </summary>
	private void gridViewKeys_InitNewKeyRow(object sender, InitNewRowEventArgs e)
	{
		if (keyClickArgs != null)
		{
			DataRow dataRow = vwKeys.GetDataRow(e.RowHandle);
			dataRow["ID"] = DBNull.Value;
			dataRow["KEYBOARD_LAYOUT_ID"] = ((dbController.SelectedRecords.RecordCount > 0) ? dbController.SelectedRecords["ID"] : -1);
			SetKeyRowData(e.RowHandle);
			// Ends the edit on both the DataRow and its view so the values written here are
			// committed before the grid moves on.
			if (vwKeys.GetRow(e.RowHandle) is DataRowView dataRowView)
			{
				dataRowView.Row.EndEdit();
				dataRowView.EndEdit();
			}
		}
	}

	/// <summary>
	/// Rebuilds one preview key from a committed key row. Rows that still lack LAYER or POSITION,
	/// such as a half-filled new row, are ignored.
	/// </summary>
	private void gridViewKeys_RowUpdated(object sender, RowObjectEventArgs e)
	{
		if (!(e.Row is DataRowView dataRowView) || !(dataRowView.Row["LAYER"] != DBNull.Value) || !(dataRowView.Row["POSITION"] != DBNull.Value))
		{
			return;
		}
		int layerNumber = (int)dataRowView.Row["LAYER"];
		int keyColumnNumber = (int)dataRowView.Row["POSITION"];
		string keyValue = dataRowView.Row["VALUE"].ToString();
		string variants = "";
		// Variants are collected only when the detail view has more than one row; one row can be
		// just the new-item row.
		if (vwKeys.GetDetailView(e.RowHandle, 0) is GridView gridView && gridView.RowCount > 1)
		{
			// DataRowCount leaves out the new-item row; variants are joined in row order. Example:
			// rows "á" and "à" give "áà".
			for (int i = 0; i < gridView.DataRowCount; i++)
			{
				variants += gridView.GetDataRow(i)["VALUE"].ToString();
			}
		}
		// An empty value is not sent to the preview; clearing a key is done through
		// dbGridKeys_BeforeDeleteRow instead.
		if (!string.IsNullOrEmpty(keyValue))
		{
			posTouchKeyboard1.SetupSingleKey(layerNumber, keyColumnNumber, keyValue, variants);
		}
	}

	private void posTouchKeyboard1_KeyMouseUp(KeyMouseUpEventArgs eventArgs)
	{
		// Only keys on layer 1, or below column 9 on higher layers, start an assignment; other
		// clicks on layers 2 and 3 are ignored.
		if (eventArgs.LayerNumber <= 1 || eventArgs.KeyColumnNumber < 9)
		{
            // A pending cell edit is committed before the click changes which row is focused or
            // filled.
            vwKeys.CloseEditor();
            vwKeys.UpdateCurrentRow();
			// If no row matches, AddNewRow below raises InitNewRow, which reads this value to fill
			// the new row.
			keyClickArgs = eventArgs;
			for (int i = 0; i < vwKeys.RowCount; i++)
			{
				DataRow dataRow = vwKeys.GetDataRow(i);
				// The lookup uses ConvertedPosition, the same value SetKeyRowData writes to
				// POSITION, so a later click on that key finds the row.
				if (dataRow != null && (int)dataRow["LAYER"] == eventArgs.LayerNumber && (int)dataRow["POSITION"] == eventArgs.ConvertedPosition)
				{
					SetKeyRowData(i);
                    vwKeys.FocusedRowHandle = i;
					return;
				}
			}
            vwKeys.AddNewRow();
		}
	}

	private void posTouchKeyboard1_BeforeKeyPress(char chr, ref bool skipProcessing)
	{
		// Key presses on the preview keyboard never type text; clicks are handled only through
		// KeyMouseUp.
		skipProcessing = true;
	}

	/// <summary>
	/// Writes the pending click's layer, position and face text into row rh. It then focuses VALUE,
	/// expands the key's variants and opens the cell editor so the user can type at once.
	/// </summary>
	private void SetKeyRowData(int rh)
	{
		if (keyClickArgs != null)
		{
			DataRow dataRow = vwKeys.GetDataRow(rh);
			dataRow["LAYER"] = keyClickArgs.LayerNumber;
			dataRow["POSITION"] = keyClickArgs.ConvertedPosition;
			// A blank key face " " is stored as an empty VALUE, which CleanupEmptyRecords later
			// deletes.
			dataRow["VALUE"] = ((keyClickArgs.Key.Text == " ") ? "" : keyClickArgs.Key.Text);
            vwKeys.FocusedColumn = vwKeys.Columns["VALUE"];
			// While the flag is set, gridViewDiacritics_RowCountChanged does not push the focused
			// key to the preview, because expanding the master row changes the detail row count.
			_isExpandingMasterRow = true;
			try
			{
				// The designer allows only one master row to be expanded, so opening this key's
				// variants collapses any other key.
				vwKeys.ExpandMasterRow(rh);
			}
			finally
			{
				_isExpandingMasterRow = false;
			}
            vwKeys.ShowEditor();
			// Clearing the click here makes the InitNewRow path fill a row only once per keyboard
			// click.
			keyClickArgs = null;
		}
	}

	private void gridViewDiacritics_ValidateRow(object sender, ValidateRowEventArgs e)
	{
		// Gives a new variant row with no POSITION one more than the highest position in its view,
		// starting at 1. Example: existing positions 1 and 3 give 4; an empty view gives 1.
		if (e.Row is DataRowView dataRowView && dataRowView.Row["POSITION"] == DBNull.Value)
		{
			int nextPosition = 1;
			if (sender is GridView view)
			{
				for (int i = 0; i < view.DataRowCount; i++)
				{
					DataRow row = view.GetDataRow(i);
					if (row != null && row["POSITION"] != DBNull.Value)
					{
						nextPosition = Math.Max(nextPosition, Convert.ToInt32(row["POSITION"]) + 1);
					}
				}
			}
			dataRowView.Row["POSITION"] = nextPosition;
		}
	}

	/// <summary>
	/// Adding or removing a variant changes the detail row count, so the focused key is sent to the
	/// preview again with its new variant list.
	/// </summary>
	private void gridViewDiacritics_RowCountChanged(object sender, EventArgs e)
	{
		if (!_isExpandingMasterRow)
		{
			gridViewKeys_RowUpdated(vwKeys, new RowObjectEventArgs(vwKeys.FocusedRowHandle, vwKeys.GetRow(vwKeys.FocusedRowHandle)));
		}
	}

	private void gridViewDiacritics_CellValueChanged(object sender, CellValueChangedEventArgs e)
	{
		// The position is assigned and the edit committed before the preview update, so the
		// changed variant is part of the variant string read for the focused key.
		gridViewDiacritics_ValidateRow(sender, new ValidateRowEventArgs(e.RowHandle, ((GridView)sender).GetRow(e.RowHandle)));
		if (((GridView)sender).GetRow(e.RowHandle) is DataRowView dataRowView)
		{
			dataRowView.Row.EndEdit();
			dataRowView.EndEdit();
		}
		gridViewKeys_RowUpdated(vwKeys, new RowObjectEventArgs(vwKeys.FocusedRowHandle, vwKeys.GetRow(vwKeys.FocusedRowHandle)));
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Besides layout, this sets the key grid's layout foreign key, its diacritics child grid and
	/// ordering by layer then position, and it wires the controller, grid and keyboard events the
	/// handlers above depend on.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeyboardLayoutsForm));
		this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
		this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
		this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
		this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
		this.grdKeys = new QUAVORIX.Admin.Components.DbGrid();
		this.dbGridDiacritics = new QUAVORIX.Admin.Components.DbGrid();
		this.gridViewDiacritics = new DevExpress.XtraGrid.Views.Grid.GridView();
		this.vwKeys = new DevExpress.XtraGrid.Views.Grid.GridView();
		this.btnQwerty = new DevExpress.XtraEditors.SimpleButton();
		this.btnQwertz = new DevExpress.XtraEditors.SimpleButton();
		this.btnAzerty = new DevExpress.XtraEditors.SimpleButton();
		this.posTouchKeyboard1 = new QUAVORIX.FrontEnd.UserInterface.WPF.Controls.PosTouchKeyboard();
		this.grpDefaultLayouts = new DevExpress.XtraEditors.GroupControl();
		this.grpAssignment = new DevExpress.XtraEditors.GroupControl();
		((System.ComponentModel.ISupportInitialize)this.pnlControls).BeginInit();
		this.pnlControls.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.edCode.Properties).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.edDescription.Properties).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.grdKeys).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.dbGridDiacritics).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.gridViewDiacritics).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.vwKeys).BeginInit();
		((System.ComponentModel.ISupportInitialize)this.grpDefaultLayouts).BeginInit();
		this.grpDefaultLayouts.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.grpAssignment).BeginInit();
		this.grpAssignment.SuspendLayout();
		base.SuspendLayout();
		this.pnlControls.Controls.Add(this.grpAssignment);
		this.pnlControls.Controls.Add(this.grpDefaultLayouts);
		this.pnlControls.Controls.Add(this.posTouchKeyboard1);
		this.pnlControls.Controls.Add(this.lblDescription);
		this.pnlControls.Controls.Add(this.edDescription);
		this.pnlControls.Controls.Add(this.lblCode);
		this.pnlControls.Controls.Add(this.edCode);
		this.pnlControls.Margin = new System.Windows.Forms.Padding(4);
		this.pnlControls.Size = new System.Drawing.Size(908, 702);
		this.dbController.DbTableName = "KEYBOARD_LAYOUTS2";
		this.dbController.SearchStatement = new string[2] { "SELECT id, code, description", "FROM keyboard_layouts2" };
		this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(dbController_LoadExtraRecordData);
		this.dbController.BeforeInsert += new QUAVORIX.Admin.Components.CheckUserInputEvent(dbController_BeforeInsert);
		this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(dbController_ClearExtraControls);
		this.edCode.DbController = this.dbController;
		this.edCode.DbFieldName = "CODE";
		this.edCode.LabelControl = this.lblCode;
		this.edCode.Location = new System.Drawing.Point(156, 19);
		this.edCode.Margin = new System.Windows.Forms.Padding(4);
		this.edCode.Name = "edCode";
		this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
		this.edCode.Size = new System.Drawing.Size(125, 22);
		this.edCode.TabIndex = 1;
		this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
		this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
		this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
		this.lblCode.Location = new System.Drawing.Point(15, 14);
		this.lblCode.Margin = new System.Windows.Forms.Padding(4);
		this.lblCode.Name = "lblCode";
		this.lblCode.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.lblCode.Size = new System.Drawing.Size(133, 32);
		this.lblCode.TabIndex = 3;
		this.lblCode.Text = "Code";
		this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.edDescription.DbController = this.dbController;
		this.edDescription.DbFieldName = "DESCRIPTION";
		this.edDescription.LabelControl = this.lblDescription;
		this.edDescription.Location = new System.Drawing.Point(156, 56);
		this.edDescription.Margin = new System.Windows.Forms.Padding(4);
		this.edDescription.Name = "edDescription";
		this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
		this.edDescription.Size = new System.Drawing.Size(374, 22);
		this.edDescription.TabIndex = 2;
		this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
		this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
		this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
		this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
		this.lblDescription.Location = new System.Drawing.Point(15, 51);
		this.lblDescription.Margin = new System.Windows.Forms.Padding(4);
		this.lblDescription.Name = "lblDescription";
		this.lblDescription.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.lblDescription.Size = new System.Drawing.Size(125, 32);
		this.lblDescription.TabIndex = 3;
		this.lblDescription.Text = "Description";
		this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.grdKeys.CanMerge = false;
		this.grdKeys.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[1] { this.dbGridDiacritics };
		this.grdKeys.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[3]
		{
			new QUAVORIX.Admin.Components.GridColumnData("LAYER", "Layer", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, new QUAVORIX.Admin.Components.ComboItem[3]
			{
				new QUAVORIX.Admin.Components.ComboItem(1, "Letters"),
				new QUAVORIX.Admin.Components.ComboItem(2, "Symbols page 1"),
				new QUAVORIX.Admin.Components.ComboItem(3, "Symbols page 2")
			}, "", null, useTreeSearch: false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, temporary: false),
			new QUAVORIX.Admin.Components.GridColumnData("POSITION", "Key", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, useTreeSearch: false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, temporary: false),
			new QUAVORIX.Admin.Components.GridColumnData("VALUE", "Value", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, useTreeSearch: false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, temporary: false)
		});
		this.grdKeys.DbController = this.dbController;
		this.grdKeys.DbTableName = "KEYBOARD_KEYS2";
		this.grdKeys.Dock = System.Windows.Forms.DockStyle.Fill;
		this.grdKeys.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
		this.grdKeys.ForeignKeyField = "KEYBOARD_LAYOUT_ID";
		this.grdKeys.Location = new System.Drawing.Point(2, 24);
		this.grdKeys.MainView = this.vwKeys;
		this.grdKeys.Margin = new System.Windows.Forms.Padding(4);
		this.grdKeys.Name = "grdKeys";
		this.grdKeys.OrderBy = "layer, position";
		this.grdKeys.Size = new System.Drawing.Size(271, 656);
		this.grdKeys.TabIndex = 6;
		this.grdKeys.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[1] { this.vwKeys });
		this.grdKeys.BeforeDeleteRow += new QUAVORIX.Admin.Components.DbGrid.BeforeDeleteRowDelegate(dbGridKeys_BeforeDeleteRow);
		this.dbGridDiacritics.CanMerge = false;
		this.dbGridDiacritics.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
		this.dbGridDiacritics.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[2]
		{
			new QUAVORIX.Admin.Components.GridColumnData("POSITION", "Position", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, useTreeSearch: false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.Int, temporary: false),
			new QUAVORIX.Admin.Components.GridColumnData("VALUE", "Variant", null, QUAVORIX.Admin.Components.DbSearchMode.Equal, null, "", null, useTreeSearch: false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, null, System.Drawing.Color.Red, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, temporary: false)
		});
		this.dbGridDiacritics.DbController = this.dbController;
		this.dbGridDiacritics.DbTableName = "KEYBOARD_KEY_DIACRITICS2";
		this.dbGridDiacritics.ForeignKeyField = "KEYBOARD_KEY_ID";
		this.dbGridDiacritics.Location = new System.Drawing.Point(0, 0);
		this.dbGridDiacritics.MainView = this.gridViewDiacritics;
		this.dbGridDiacritics.Name = "dbGridDiacritics";
		this.dbGridDiacritics.OrderBy = "position";
		this.dbGridDiacritics.Size = new System.Drawing.Size(400, 200);
		this.dbGridDiacritics.TabIndex = 0;
		this.dbGridDiacritics.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[1] { this.gridViewDiacritics });
		this.gridViewDiacritics.GridControl = this.dbGridDiacritics;
		this.gridViewDiacritics.Name = "gridViewDiacritics";
		this.gridViewDiacritics.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
		this.gridViewDiacritics.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
		this.gridViewDiacritics.OptionsFilter.AllowColumnMRUFilterList = false;
		this.gridViewDiacritics.OptionsFilter.AllowFilterEditor = false;
		this.gridViewDiacritics.OptionsFilter.AllowMRUFilterList = false;
		this.gridViewDiacritics.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
		this.gridViewDiacritics.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
		this.gridViewDiacritics.OptionsView.ShowGroupPanel = false;
		this.vwKeys.GridControl = this.grdKeys;
		this.vwKeys.Name = "vwKeys";
		this.vwKeys.OptionsDetail.AllowExpandEmptyDetails = true;
		this.vwKeys.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
		this.vwKeys.OptionsDetail.AllowZoomDetail = false;
		this.vwKeys.OptionsView.EnableAppearanceEvenRow = true;
		this.vwKeys.OptionsView.EnableAppearanceOddRow = true;
		this.vwKeys.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
		this.vwKeys.OptionsView.ShowGroupPanel = false;
		this.vwKeys.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(gridViewKeys_InitNewKeyRow);
		this.vwKeys.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(gridViewKeys_RowUpdated);
		this.btnQwerty.Location = new System.Drawing.Point(16, 54);
		this.btnQwerty.Margin = new System.Windows.Forms.Padding(4);
		this.btnQwerty.Name = "btnQwerty";
		this.btnQwerty.Size = new System.Drawing.Size(138, 40);
		this.btnQwerty.TabIndex = 3;
		this.btnQwerty.Text = "QWERTY";
		this.btnQwerty.Click += new System.EventHandler(btnQwerty_Click);
		this.btnQwertz.Location = new System.Drawing.Point(209, 54);
		this.btnQwertz.Margin = new System.Windows.Forms.Padding(4);
		this.btnQwertz.Name = "btnQwertz";
		this.btnQwertz.Size = new System.Drawing.Size(138, 40);
		this.btnQwertz.TabIndex = 4;
		this.btnQwertz.Text = "QWERTZ";
		this.btnQwertz.Click += new System.EventHandler(btnQwertz_Click);
		this.btnAzerty.Location = new System.Drawing.Point(401, 54);
		this.btnAzerty.Margin = new System.Windows.Forms.Padding(4);
		this.btnAzerty.Name = "btnAzerty";
		this.btnAzerty.Size = new System.Drawing.Size(138, 40);
		this.btnAzerty.TabIndex = 5;
		this.btnAzerty.Text = "AZERTY";
		this.btnAzerty.Click += new System.EventHandler(btnAzerty_Click);
		this.posTouchKeyboard1.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		this.posTouchKeyboard1.KeyboardLayout = "sg";
		this.posTouchKeyboard1.Location = new System.Drawing.Point(8, 139);
		this.posTouchKeyboard1.Margin = new System.Windows.Forms.Padding(4);
		this.posTouchKeyboard1.Name = "posTouchKeyboard1";
		this.posTouchKeyboard1.Size = new System.Drawing.Size(562, 275);
		this.posTouchKeyboard1.TabIndex = 8;
		this.posTouchKeyboard1.BeforeKeyPress += new QUAVORIX.FrontEnd.UserInterface.WPF.Controls.TouchKeyboard.BeforeKeyPressDelegate(posTouchKeyboard1_BeforeKeyPress);
		this.posTouchKeyboard1.KeyMouseUp += new QUAVORIX.FrontEnd.UserInterface.WPF.Controls.TouchKeyboard.KeyMouseUpDelegate(posTouchKeyboard1_KeyMouseUp);
		this.grpDefaultLayouts.Controls.Add(this.btnQwerty);
		this.grpDefaultLayouts.Controls.Add(this.btnQwertz);
		this.grpDefaultLayouts.Controls.Add(this.btnAzerty);
		this.grpDefaultLayouts.Location = new System.Drawing.Point(11, 571);
		this.grpDefaultLayouts.Margin = new System.Windows.Forms.Padding(4);
		this.grpDefaultLayouts.Name = "grpDefaultLayouts";
		this.grpDefaultLayouts.Size = new System.Drawing.Size(555, 125);
		this.grpDefaultLayouts.TabIndex = 9;
		this.grpDefaultLayouts.Text = "Default layouts";
		this.grpAssignment.Controls.Add(this.grdKeys);
		this.grpAssignment.Location = new System.Drawing.Point(578, 14);
		this.grpAssignment.Margin = new System.Windows.Forms.Padding(4);
		this.grpAssignment.Name = "grpAssignment";
		this.grpAssignment.Size = new System.Drawing.Size(275, 682);
		this.grpAssignment.TabIndex = 10;
		this.grpAssignment.Text = "Key Assignment";
		base.AutoScaleDimensions = new System.Drawing.SizeF(120f, 120f);
		base.ClientSize = new System.Drawing.Size(1105, 702);
		base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
		base.Margin = new System.Windows.Forms.Padding(4);
		base.MenuText = "Keyboard layouts";
		this.MinimumSize = new System.Drawing.Size(1120, 738);
		base.Name = "KeyboardLayoutsForm";
		base.RibbonBigButton = true;
		base.RibbonPageGroupName = "General";
		base.RibbonPageName = "System";
		this.Text = "Keyboard layouts";
		((System.ComponentModel.ISupportInitialize)this.pnlControls).EndInit();
		this.pnlControls.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.edCode.Properties).EndInit();
		((System.ComponentModel.ISupportInitialize)this.edDescription.Properties).EndInit();
		((System.ComponentModel.ISupportInitialize)this.grdKeys).EndInit();
		((System.ComponentModel.ISupportInitialize)this.dbGridDiacritics).EndInit();
		((System.ComponentModel.ISupportInitialize)this.gridViewDiacritics).EndInit();
		((System.ComponentModel.ISupportInitialize)this.vwKeys).EndInit();
		((System.ComponentModel.ISupportInitialize)this.grpDefaultLayouts).EndInit();
		this.grpDefaultLayouts.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.grpAssignment).EndInit();
		this.grpAssignment.ResumeLayout(false);
		base.ResumeLayout(false);
	}
}
