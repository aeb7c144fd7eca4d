/*
 * Edits which deactivatable plugins and plugin functions are enabled in one plugin set, using a
 * DevExpress master-detail grid bound to an in-memory DataSet. SetupGrid rebuilds the two tables
 * from Admin.DeactivablePluginsList, with each plugin left undecided and each function enabled.
 * The db controller's events then drive the flow. AssignUnboundedControls overlays the stored
 * pluginset_plugins and pluginset_functions rows onto those tables. Cell clicks toggle plugins and
 * functions and keep the two levels in step. CheckUserInput and BeforeUpdate validate before
 * saving, and SaveExtraRecordData writes the grid back into the record's child tables.
 * _newRecordID hands out negative temporary keys that keep falling for the form's lifetime.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.Server;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.Utilities;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Translation;

namespace QUAVORIX.Admin
{
	public partial class PluginSetsForm : FormBase
	{
		#region Variables
		/// <summary>
		/// Holds the master and detail tables and the "MasterDetails" relation; SetupGrid replaces
		/// it with a new DataSet on every rebuild.
		/// </summary>
		private DataSet _pluginSetDataSet;
		private DataTable _masterTable;
		private DataTable _detailsTable;
		/// <summary>
		/// Created once and kept across rebuilds, because it is registered in the grid's level tree
		/// under the relation name "MasterDetails", which is how the grid finds the child rows to
		/// show as details.
		/// </summary>
		private GridView _detailsView;
		#endregion

		/// <summary>
		/// Source of temporary keys for rows not yet matched to stored records; each use
		/// post-decrements, so the first plugin gets -1, its two functions -2 and -3, and the next
		/// plugin -4.
		/// </summary>
		private int _newRecordID = -1;

		#region Constructor
		public PluginSetsForm()
		{
			InitializeComponent();

			SetupGrid();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Setups the grid.
		/// </summary>
		private void SetupGrid()
		{
			// definition of the master table
			_pluginSetDataSet = new DataSet("MasterDetailSet");
			_masterTable = new DataTable("pluginset_plugins");
			DataColumn masterColumnID = _masterTable.Columns.Add("ID", typeof(Int32));
			_masterTable.Columns.Add("plugin_name", typeof(String));
			_masterTable.Columns.Add("plugin_description", typeof(String));
			_masterTable.Columns.Add("enabled", typeof(Boolean));

			_masterTable.PrimaryKey = new DataColumn[] { masterColumnID };
			_pluginSetDataSet.Tables.Add(_masterTable);

			// definition of the detail table
			_detailsTable = new DataTable("pluginset_functions");
			DataColumn detailsColumnMasterID = _detailsTable.Columns.Add("pluginset_plugin_id", typeof(Int32));
			DataColumn detailsColumnID = _detailsTable.Columns.Add("id", typeof(Int32));
			_detailsTable.Columns.Add("function_name", typeof(String));
			_detailsTable.Columns.Add("function_description", typeof(String));
			_detailsTable.Columns.Add("function_enabled", typeof(Boolean));

			_detailsTable.PrimaryKey = new DataColumn[] { detailsColumnID };
			_pluginSetDataSet.Tables.Add(_detailsTable);

			// create the relation
			_pluginSetDataSet.Relations.Add("MasterDetails", masterColumnID, detailsColumnMasterID);

			// add view for details table
			bool firstSetup = _detailsView == null;
			// Only the first call creates the view, hooks it into the level tree and subscribes
			// its click handler; later calls reuse it, so the handler is never attached twice.
			if (firstSetup) _detailsView = new GridView(vwPlugins.GridControl);
			_detailsView.ViewCaption = Trl.T("Plugin functions");
			if (firstSetup) vwPlugins.GridControl.LevelTree.Nodes.Add("MasterDetails", _detailsView);

			// Columns are regenerated from the newly created detail table on each rebuild, so the
			// captions and options below must be reapplied every time.
			_detailsView.PopulateColumns(_detailsTable);
			_detailsView.Name = "Details";

			_detailsView.Columns["id"].Visible = false;
			_detailsView.Columns["pluginset_plugin_id"].Visible = false;

			_detailsView.Columns["function_name"].Caption = Trl.T("Function name");
			_detailsView.Columns["function_name"].OptionsColumn.AllowEdit = false;
			_detailsView.Columns["function_name"].OptionsColumn.AllowFocus = false;

			_detailsView.Columns["function_description"].Caption = Trl.T("Function description");
			_detailsView.Columns["function_description"].OptionsColumn.AllowEdit = false;
			_detailsView.Columns["function_description"].OptionsColumn.AllowFocus = false;

			_detailsView.Columns["function_enabled"].Caption = Trl.T("Enabled");
			_detailsView.Columns["function_enabled"].OptionsColumn.AllowEdit = false;
			_detailsView.Columns["function_enabled"].OptionsColumn.AllowFocus = false;

			_detailsView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
			_detailsView.OptionsView.ShowGroupPanel = false;
			// Lets a plugin row with no functions still be expanded, showing an empty detail
			// level.
			_detailsView.OptionsDetail.AllowExpandEmptyDetails = true;
			_detailsView.OptionsCustomization.AllowGroup = false;
			_detailsView.OptionsCustomization.AllowColumnMoving = false;
			_detailsView.OptionsCustomization.AllowFilter = false;
			_detailsView.OptionsCustomization.AllowSort = false;

			if (firstSetup) _detailsView.RowCellClick += detailsView_RowCellClick;

			// The tables must be filled before they are bound, so the grid picks up the default
			// rows.
			SetupTable();

			grdPlugins.DataSource = _masterTable;

			vwPlugins.BestFitColumns();
		}

		/// <summary>
		/// Handles the RowCellClick event of the details view.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="RowCellClickEventArgs"/> instance containing the event data.</param>
		private void detailsView_RowCellClick(object sender, RowCellClickEventArgs e)
		{
			var view = (GridView)sender;

			// A negative handle means no data row is focused, and a null column means the click
			// was not on a cell.
			if (view.FocusedRowHandle < 0 || e.Column == null) return;		// nothing selected

			if (e.Column.FieldName != "function_enabled") return;

			DataRow row = view.GetDataRow(e.RowHandle);
			if (row == null) return;

			// Each click on the enabled cell flips the function's flag; the view itself is not
			// editable, so this is the only way the value changes.
			var isEnabled = !SafeConvert.ToBoolean(row["function_enabled"]);
			row["function_enabled"] = isEnabled;

			// there is no column exposure in the master tabel, but we have to set the state on it
			DataRow masterRow = row.GetParentRow("MasterDetails");
			// The plugin is enabled if at least one of its functions is. For example, with three
			// functions of which only one is on, switching that one off sets the plugin to false.
			bool any = masterRow.GetChildRows("MasterDetails").Select(pf => SafeConvert.ToBoolean(pf["function_enabled"])).Any(en => en);
			masterRow["enabled"] = any;
		}

		/// <summary>
		/// Setups the table.
		/// </summary>
		private void SetupTable()
		{
			// Builds one master row per deactivatable plugin and one child row per deactivatable
			// function; rows come from the plugin list, not from the database.
			foreach (String pluginName in Admin.DeactivablePluginsList.Keys)
			{
				var deactivablePlugin = Admin.DeactivablePluginsList[pluginName];

				var rowMaster = _masterTable.NewRow();

				var m_id = _newRecordID--;
				rowMaster["ID"] = m_id;
				rowMaster["plugin_name"] = deactivablePlugin.PluginName;
				rowMaster["plugin_description"] = deactivablePlugin.Description;
				// DBNull marks the plugin as undecided; AssignGridValues replaces it for plugins
				// that have a stored record, and CheckUserInput blocks saving while any remains.
				rowMaster["enabled"] = DBNull.Value;

				_masterTable.Rows.Add(rowMaster);

				foreach (String functionName in deactivablePlugin.DeactivableFunctions.Keys)
				{
					var rowDetail = _detailsTable.NewRow();

					// The detail table's key column is named "id"; DataTable column lookup falls
					// back to a case-insensitive match, so "ID" resolves to it.
					rowDetail["ID"] = _newRecordID--;
					rowDetail["pluginset_plugin_id"] = m_id;
					rowDetail["function_name"] = functionName;
					rowDetail["function_description"] = deactivablePlugin.DeactivableFunctions[functionName];
					rowDetail["function_enabled"] = true;

					_detailsTable.Rows.Add(rowDetail);
				}
			}
		}

		/// <summary>
		/// Handles the BeforeActionClear event of the PluginSetsForm control.
		/// </summary>
		/// <returns></returns>
		private bool PluginSetsForm_BeforeActionClear()
		{
			// Clears column filters so that rows rebuilt after the clear are not hidden by an old
			// filter; always returns true.
			vwPlugins.ClearColumnsFilter();
			return true;
		}
		#endregion

		#region DbController Event Handlers
		/// <summary>
		/// Handles the AssignUnboundedControls event of the dbController control.
		/// </summary>
		/// <param name="table">The table.</param>
		private void dbController_AssignUnboundedControls(SharedData.DbData.DbDataTable table)
		{
			// Rebuilds the default tables first, so the stored values of a previously shown record
			// do not carry over.
			SetupGrid();
			// With no record loaded, the grid keeps the defaults from SetupTable.
			if (table.RecordCount == 0) return;
			SharedData.DbData.DbDataRecord record = table.GetRecord(0);
			AssignGridValues(record);
		}

		/// <summary>
		/// Assigns the grid values.
		/// </summary>
		/// <param name="record">The record.</param>
		private void AssignGridValues(SharedData.DbData.DbDataRecord record)
		{
			// Uses the plugin rows already attached to the record if present; otherwise they are
			// loaded through the same query LoadExtraRecordData uses.
			SharedData.DbData.DbDataTable tPlugins = record.GetTable(_masterTable.TableName);

			if (tPlugins == null)
			{
				dbController_LoadExtraRecordData(record);

				tPlugins = record.GetTable(_masterTable.TableName);
			}

			for (Int32 iPlugin = 0; iPlugin < tPlugins.RecordCount; iPlugin++)
			{
				SharedData.DbData.DbDataRecord pluginRecord = tPlugins.GetRecord(iPlugin);
				SharedData.DbData.DbDataTable tFunctions = pluginRecord.GetTable("pluginset_functions");

				if (tFunctions == null)
				{
					// Function rows are fetched from the database only when the plugin record has
					// none attached yet.
					pluginRecord.AddOrReplaceTable(Globals.SelectTable(String.Format("SELECT * FROM pluginset_functions WHERE pluginset_plugin_id={0}", pluginRecord.ID)));

					tFunctions = pluginRecord.GetTable("pluginset_functions");
				}

				String plugin_name = (String)pluginRecord["plugin_name"];
				Boolean pluginFound = false;

				foreach (DataRow pluginRow in _masterTable.Rows)
				{
					if ((String)pluginRow["plugin_name"] == plugin_name)
					{
						// Replacing the temporary negative key with the stored id cascades to the
						// child rows' pluginset_plugin_id, because the relation's default foreign
						// key constraint cascades updates; the children stay attached.
						pluginRow["ID"] = SafeConvert.ToInt32(pluginRecord["id"]);
						// The second argument of true is passed as the fallback for SafeConvert,
						// and this is the value that ends the DBNull undecided state.
						pluginRow["enabled"] = SafeConvert.ToBoolean(pluginRecord["enabled"], true);

						pluginFound = true;

						// Nothing further to match, so the search over master rows ends here.
						if (tFunctions == null || tFunctions.RecordCount <= 0) break;

						foreach (SharedData.DbData.DbDataRecord functionRecord in tFunctions)
						{
							Boolean functionFound = false;
							String function_name = (String)functionRecord["function_name"];

							foreach (DataRow functionRow in pluginRow.GetChildRows("MasterDetails"))
							{
								if ((String)functionRow["function_name"] == function_name)
								{
									functionRow["ID"] = SafeConvert.ToInt32(functionRecord["id"]);
									functionRow["function_enabled"] = SafeConvert.ToBoolean(functionRecord["enabled"], true);

									functionFound = true;

									break;
								}
							}

							// A stored function that is not in the plugin's current function list
							// is still shown, as an extra child row keyed by its stored id.
							if (!functionFound)
							{
								DataRow NewFunctionRow = _detailsTable.NewRow();
								NewFunctionRow["ID"] = functionRecord.ID;
								NewFunctionRow["pluginset_plugin_id"] = SafeConvert.ToInt32(pluginRecord["id"]);
								NewFunctionRow["function_name"] = function_name;
								NewFunctionRow["function_description"] = (String)functionRecord["function_description"];
								NewFunctionRow["function_enabled"] = SafeConvert.ToBoolean(functionRecord["enabled"], true);
								_detailsTable.Rows.Add(NewFunctionRow);
							}
						}

						// Only the first master row with this plugin name is updated.
						break;
					}
				}

				// A stored plugin that is missing from DeactivablePluginsList is added with all
				// its stored functions, so stored settings are not dropped from view.
				if (!pluginFound)
				{
					DataRow rowPlugin = _masterTable.NewRow();
					rowPlugin["ID"] = pluginRecord.ID;
					rowPlugin["plugin_name"] = plugin_name;
					rowPlugin["plugin_description"] = (String)pluginRecord["plugin_description"];
					rowPlugin["enabled"] = SafeConvert.ToBoolean(pluginRecord["enabled"], true);

					_masterTable.Rows.Add(rowPlugin);

					foreach (SharedData.DbData.DbDataRecord functionRecord in tFunctions)
					{
						DataRow rowFunction = _detailsTable.NewRow();
						rowFunction["ID"] = functionRecord.ID;
						// The child is linked through its stored foreign key, which refers to the
						// same stored plugin whose id was used for the new master row above.
						rowFunction["pluginset_plugin_id"] = SafeConvert.ToInt32(functionRecord["pluginset_plugin_id"]);
						rowFunction["function_name"] = (String)functionRecord["function_name"];
						rowFunction["function_description"] = (String)functionRecord["function_description"];
						rowFunction["function_enabled"] = SafeConvert.ToBoolean(functionRecord["enabled"], true);
						_detailsTable.Rows.Add(rowFunction);
					}
				}
			}
		}

		/// <summary>
		/// Handles the ClearExtraControls event of the dbController control.
		/// </summary>
		private void dbController_ClearExtraControls()
		{
			SetupGrid();
		}

		/// <summary>
		/// Handles the LoadExtraRecordData event of the dbController control.
		/// </summary>
		/// <param name="record">The record.</param>
		private void dbController_LoadExtraRecordData(SharedData.DbData.DbDataRecord record)
		{
			// Attaches the set's plugin rows to the record, replacing any table already attached
			// under the same name.
			record.AddOrReplaceTable(Globals.SelectTable(String.Format("SELECT * FROM pluginset_plugins WHERE plugin_set_id={0}", record.ID)));
		}

		/// <summary>
		/// Handles the SaveExtraRecordData event of the dbController control.
		/// </summary>
		/// <param name="record">The record.</param>
		private void dbController_SaveExtraRecordData(SharedData.DbData.DbDataRecord record)
		{
			SaveGridValues(record);
		}

		/// <summary>
		/// Saves the grid values.
		/// </summary>
		/// <param name="record">The record.</param>
		private void SaveGridValues(SharedData.DbData.DbDataRecord record)
		{
			var recordCopy = record;

			Cursor = Cursors.WaitCursor;
			try
			{
				var listOfLicensedPlugins = new List<PluginSetLicenseChecker.LicensedPluginToCheck>();

				// Mirrors the grid into the record's child tables: existing child records are
				// matched by plugin and function name and updated, and missing ones are added with
				// ID -1.
				SharedData.DbData.DbDataTable tPlugins = record.GetTable(_masterTable.TableName);

				if (tPlugins == null)
				{
					tPlugins = new SharedData.DbData.DbDataTable(_masterTable.TableName);
					record.AddTable(tPlugins);
				}

				// The plugin rows are linked to the set through plugin_set_id, the same column
				// LoadExtraRecordData filters on.
				tPlugins.ForeignKeyField = "plugin_set_id";

				// loop through masterTable (pluginset_plugins)
				foreach (DataRow rowPlugin in _masterTable.Rows)
				{
					String plugin_name = (String)rowPlugin["plugin_name"];
					String plugin_description = (String)rowPlugin["plugin_description"];
					Boolean enabled = SafeConvert.ToBoolean(rowPlugin["enabled"], true);

					// Only plugins known to DeactivablePluginsList that name a license module are
					// passed to the license check.
					if (Admin.DeactivablePluginsList.ContainsKey(plugin_name) && !String.IsNullOrEmpty(Admin.DeactivablePluginsList[plugin_name].LicensedPluginModuleName))
					{
						listOfLicensedPlugins.Add(new PluginSetLicenseChecker.LicensedPluginToCheck
						{
							PluginName = plugin_name,
							PluginDescription = plugin_description,
							LicenseModuleName = Admin.DeactivablePluginsList[plugin_name].LicensedPluginModuleName,
							Enabled = enabled
						});
					}

					SharedData.DbData.DbDataRecord record1 = null;

					// A linear search by name; the break on a match leaves record1 set, and the
					// reset at the end of each pass leaves it null when nothing matches, including
					// when tPlugins is empty.
					for (Int32 iPlugin = 0; iPlugin < tPlugins.RecordCount; iPlugin++)
					{
						record1 = tPlugins.GetRecord(iPlugin);

						if ((String)record1["plugin_name"] == plugin_name)
						{
							// update plugin
							record1["enabled"] = enabled ? 1 : 0;

							SharedData.DbData.DbDataTable tFunctions = record1.GetTable("pluginset_functions");

							if (tFunctions == null)
							{
								tFunctions = new SharedData.DbData.DbDataTable("pluginset_functions");
								record1.AddTable(tFunctions);
							}

							// The function rows are linked to their plugin record through
							// pluginset_plugin_id.
							tFunctions.ForeignKeyField = "pluginset_plugin_id";

							// loop through detail table
							foreach (DataRow rowFunction in rowPlugin.GetChildRows("MasterDetails"))
							{
								String function_name = (String)rowFunction["function_name"];
								Boolean function_enabled = SafeConvert.ToBoolean(rowFunction["function_enabled"], true);

								SharedData.DbData.DbDataRecord record2 = null;

								// update the child records
								for (Int32 iFunction = 0; iFunction < tFunctions.RecordCount; iFunction++)
								{
									record2 = tFunctions.GetRecord(iFunction);

									if ((String)record2["function_name"] == function_name)
									{
										record2["enabled"] = function_enabled ? 1 : 0;
										break;
									}

									// Cleared for the same reason as record1, so that after the
									// loop a non-null record2 means a name match was found.
									record2 = null;
								}

								// if the child for this function does not exist, we have to create it
								if (record2 == null)
								{
									record2 = new SharedData.DbData.DbDataRecord("pluginset_functions");
									record2.ID = -1;
									record2["function_name"] = function_name;
									record2["function_description"] = (String)rowFunction["function_description"];
									record2["enabled"] = (function_enabled ? 1 : 0);
									tFunctions.AddRecord(record2);
								}
							}

							// A newly added plugin record gets its function child records when it
							// is created below.
							break;
						}

						record1 = null;
					}

					// No stored plugin has this name, so a new plugin record is created together
					// with its own function table holding every child row of the grid.
					if (record1 == null)
					{
						record1 = new SharedData.DbData.DbDataRecord(tPlugins.DbTableName);
						record1.ID = -1;
						record1["plugin_name"] = plugin_name;
						record1["plugin_description"] = (String)rowPlugin["plugin_description"];
						record1["enabled"] = enabled ? 1 : 0;

						tPlugins.AddRecord(record1);

						var tNewFunctions = new SharedData.DbData.DbDataTable("pluginset_functions");
						tNewFunctions.ForeignKeyField = "pluginset_plugin_id";
						record1.AddTable(tNewFunctions);

						foreach (DataRow rowFunction in rowPlugin.GetChildRows("MasterDetails"))
						{
							var newFunctionRecord = new SharedData.DbData.DbDataRecord("pluginset_functions");
							newFunctionRecord.ID = -1;
							newFunctionRecord["function_name"] = (String)rowFunction["function_name"];
							newFunctionRecord["function_description"] = (String)rowFunction["function_description"];
							newFunctionRecord["enabled"] = SafeConvert.ToBoolean(rowFunction["function_enabled"], true) ? 1 : 0;
							tNewFunctions.AddRecord(newFunctionRecord);
						}
					}
				}

				String licenseRelatedErrorMessage;
				// The check runs only for a record that already has a positive ID. A failure is
				// reported in a message box, and the method has no return value to pass it back.
				if (recordCopy != null && recordCopy.FieldPresent("ID") && SafeConvert.ToInt32(recordCopy.ID) > 0 &&
					!PluginSetLicenseChecker.CheckLicensedPlugins(recordCopy, listOfLicensedPlugins, false, out licenseRelatedErrorMessage))
				{
					// Restored before the dialog opens, so the message box is not shown with a
					// wait cursor; the finally block restores it again regardless.
					Cursor = Cursors.Default;
					QUAVORIXMessageBox.Show(licenseRelatedErrorMessage, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private bool dbController_BeforeUpdate()
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				var listOfLicensedPlugins = new List<PluginSetLicenseChecker.LicensedPluginToCheck>();

				// Builds the same licensed-plugin list as SaveGridValues, but here a failed check
				// cancels the update by returning false.
				foreach (DataRow rowPlugin in _masterTable.Rows)
				{
					String plugin_name = (String)rowPlugin["plugin_name"];
					String plugin_description = (String)rowPlugin["plugin_description"];
					Boolean enabled = SafeConvert.ToBoolean(rowPlugin["enabled"], true);

					if (Admin.DeactivablePluginsList.ContainsKey(plugin_name) && !String.IsNullOrEmpty(Admin.DeactivablePluginsList[plugin_name].LicensedPluginModuleName))
					{
						listOfLicensedPlugins.Add(new PluginSetLicenseChecker.LicensedPluginToCheck
						{
							PluginName = plugin_name,
							PluginDescription = plugin_description,
							LicenseModuleName = Admin.DeactivablePluginsList[plugin_name].LicensedPluginModuleName,
							Enabled = enabled
						});
					}
				}

				String licenseRelatedErrorMessage;

				// Checks only the first selected record. When nothing is selected the check is
				// skipped and the update is allowed.
				if (dbController.SelectedRecords.RecordCount > 0 &&
					!PluginSetLicenseChecker.CheckLicensedPlugins(dbController.SelectedRecords.GetRecord(0), listOfLicensedPlugins, true, out licenseRelatedErrorMessage))
				{
					Cursor = Cursors.Default;
					QUAVORIXMessageBox.Show(licenseRelatedErrorMessage, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

					return false;
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}

			return true;
		}
		#endregion

		#region GridSetup EventHandlers
		/// <summary>
		/// Handles the RowCellClick event of the vwPlugins control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RowCellClickEventArgs"/> instance containing the event data.</param>
		private void vwPlugins_RowCellClick(object sender, RowCellClickEventArgs e)
		{
			var view = (GridView)sender;

			if (view.FocusedRowHandle < 0 || e.Column == null) return;		// nothing selected

			if (e.Column.FieldName != "enabled") return;

			DataRow row = view.GetDataRow(e.RowHandle);
			if (row == null) return;

			// Flips the plugin flag and copies the new value to every function of that plugin,
			// which is the reverse of the rule in detailsView_RowCellClick.
			var isEnabled = !SafeConvert.ToBoolean(row["enabled"]);
			row["enabled"] = isEnabled;

			DataRow[] functionRows = row.GetChildRows("MasterDetails");

			if (functionRows.Length == 0) return;

			foreach (var functionRow in functionRows)
			{
				functionRow["function_enabled"] = isEnabled;
			}

		}
		#endregion

		/// <summary>
		/// This refuses to save while any plugin row is still undecided (DBNull), which is
		/// the state SetupTable gives to plugins that have no stored record.
		/// </summary>
		private bool dbController_CheckUserInput()
		{
			// The master table is checked directly, so rows hidden by a column filter are
			// checked too.
			foreach (DataRow dataRow in _masterTable.Rows)
			{
				// The check stops at the first undecided row, so one message is shown however many
				// plugins are undecided.
				if (dataRow != null && dataRow["enabled"] == DBNull.Value)
				{
					QUAVORIXMessageBox.Show(this, Trl.T("Some modules were recently added and have an indeterminate status.\n" +
						"Please specify the status of each module before saving the plugin set."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

					return false;
				}
			}

			return true;
		}

		private void PluginSetsForm_FillingSearchGrid(GridControl grdSearch, GridView vwSearch)
		{
			// Requests alphanumeric sorting on the CODE column of the search grid each time it is
			// filled.
			ApplySpecialSortToSearchGrid("CODE", DbSortMode.Alphanumeric);
		}
	}
}
