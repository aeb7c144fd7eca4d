/*
 * Builds a device health dashboard: cascading region, location, shop and till filters and a status
 * checklist drive a doughnut chart and a grid of devices. LoadData reads the organisation tables
 * and the device rows in the checked statuses into lists. It then refreshes the region parser and
 * calls UpdateControls, which builds a tree of TreeNodeBase nodes from those lists, optionally
 * under device-type nodes, then prunes and collapses it, and binds the chart to the top level and
 * the grid to the leaves. Combo changes rewrite the fill SQL of the combos below them and rebuild
 * the tree from the cached lists, while Search reloads from the database. Clicking a slice adds a
 * breadcrumb crumb, and PathChanged resolves the crumb path against the current tree to rebind the
 * chart and grid. Double-clicking a device row opens its history from the log table.
 */
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Admin.DeviceDashboard.Model;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.DeviceDashboard
{
	/// <summary>
	/// Search and Clear from the base toolbar arrive as the BeforeActionSearch and
	/// BeforeActionClear events wired in InitializeComponent.
	/// </summary>
	public class DeviceDashboardForm : FormBase
	{
		/// <summary>
		/// Answers descendant and cycle queries over the region hierarchy. It is created in the
		/// Load handler with its own data access and brought up to date by Refresh in LoadData.
		/// </summary>
		private RegionTreeParser _regionTreeParser;
		/// <summary>
		/// These lists hold rows from the last LoadData. Filter combos, grouping and breadcrumb
		/// navigation all work from them without querying again.
		/// </summary>
		private List<DbRegion> _regions;
		private List<DbLocation> _locations;
		private List<DbShop> _shops;
		private List<DbTill> _tills;
		private List<DbDeviceHealthStatus> _deviceStatus;
		/// <summary>
		/// Holds the top-level nodes shown at Root. Each rebuild assigns a new list, and both
		/// ParsePath and the Root branch of bceChart_PathChanged start from whatever list is
		/// current.
		/// </summary>
		private List<TreeNodeBase> _tree;

		private IContainer components;
		private ChartControl chartDevices;
		private QUAVORIXLabelControl lblRegion;
		private DbSearchComboBox cbRegions;
		private QUAVORIXLabelControl lblLocation;
		private DbSearchComboBox cbLocations;
		private QUAVORIXLabelControl lblTill;
		private DbSearchComboBox cbTills;
		private QUAVORIXLabelControl lblShop;
		private DbSearchComboBox cbShops;
		private QUAVORIXLabelControl lblStatus;
		private CheckedComboBoxEdit cbeStatus;
		private GridColumn colDeviceType;
		private GridColumn colDeviceName;
		private GridColumn colDeviceStatus;
		private GridColumn colStatusDescription;
		private GridColumn colStatusCode;
		private QUAVORIXGridControl grdDevices;
		private GridView vwDevices;
		private GridColumn colTill;
		private RepositoryItemImageComboBox riDeviceType;
		private BreadCrumbEdit bceChart;
		private CheckEdit chkGroupByDeviceType;

		/// <summary>
		/// The combo refills treat values of 0 or less as no filter, while the tree build treats
		/// exactly 0 as all.
		/// </summary>
		private int SelectedRegionID => SafeConvert.ToInt32(cbRegions.EditValue);
		private int SelectedLocationID => SafeConvert.ToInt32(cbLocations.EditValue);
		private int SelectedShopID => SafeConvert.ToInt32(cbShops.EditValue);
		private int SelectedTillID => SafeConvert.ToInt32(cbTills.EditValue);
		/// <summary>
		/// This is recomputed from the check boxes on every read. The status box has no change
		/// handler, so new checks affect the labels and counts only after the next rebuild, and the
		/// loaded rows only after the next search.
		/// </summary>
		private int[] _currentStatus => cbeStatus.Properties.Items
			.Where(p => p.CheckState == CheckState.Checked)
			.Select(p => (int)p.Tag)
			.ToArray();

		/// <summary>
		/// Status items must exist before SetDefaultStatus, because it looks one up among them.
		/// </summary>
		public DeviceDashboardForm()
		{
			InitializeComponent();
			PopulateStatusValues();
			SetDefaultStatus();

			// CalcHitInfo in the click handler needs runtime hit testing.
			chartDevices.RuntimeHitTesting = true;
			// One series is generated per distinct Constant value of the bound nodes.
			chartDevices.SeriesTemplate.SeriesDataMember = "Constant";
			// Each point takes its argument from the node's Name and its value from
			// DeviceStatusCount. The point's Tag is the bound node, which the draw and click
			// handlers read back.
			chartDevices.SeriesTemplate.ArgumentDataMember = "Name";
			chartDevices.SeriesTemplate.ValueDataMembers.AddRange(new[] { "DeviceStatusCount" });
			chartDevices.SeriesTemplate.ChangeView(DevExpress.XtraCharts.ViewType.Doughnut);
			chartDevices.SeriesTemplate.ToolTipEnabled = DefaultBoolean.True;
			// {A} is the argument and {V} the value, so a tooltip reads, for example, "North: 3".
			chartDevices.SeriesTemplate.ToolTipPointPattern = "{A}: {V}";
			chartDevices.CustomDrawSeriesPoint += ChartDevices_CustomDrawSeriesPoint;
			(chartDevices.SeriesTemplate.View as PieSeriesView).Animation.Duration = TimeSpan.FromMilliseconds(350);

		}

		/// <summary>
		/// The fragment starts with AND so it can follow an existing condition. The values come
		/// from integer tags, so the text holds only digits and commas apart from the fixed words.
		/// </summary>
		public string GetStatusFilterQuery()
		{
			var result = _currentStatus;
			if (result.Length == 0)
			{
				// With no status checked, an empty IN list would be invalid SQL, so this clause
				// makes the query return no device rows instead.
				return "AND 1=2";
			}
			// The tags are list positions set in PopulateStatusValues. With two statuses checked
			// this gives, for example, "AND device_status IN (1,3)".
			return "AND device_status IN (" + string.Join(",", result) + ")";

		}

		private void SetDefaultStatus()
		{
			// The Error item is checked by default. If it is not found, null is passed.
			var defaultValue = cbeStatus.Properties.Items.FirstOrDefault(p => string.Equals(p.Value.ToString(), DeviceHealthStatusType.Error.ToString(), StringComparison.InvariantCultureIgnoreCase));
			cbeStatus.SetEditValue(defaultValue);
		}

		/// <summary>
		/// Each enum value becomes one unchecked item whose value is the enum itself, which is what
		/// SetDefaultStatus compares by name.
		/// </summary>
		private void PopulateStatusValues()
		{
			var enumValues = Enum.GetValues(typeof(DeviceHealthStatusType));
			var index = 0;
			foreach (var value in enumValues)
			{
				cbeStatus.Properties.Items.Add(value, CheckState.Unchecked, true);
				// The tag is the item's position in Enum.GetValues order. The SQL filter and the
				// status counts rely on this position matching the stored device_status number.
				cbeStatus.Properties.Items[index].Tag = index;
				index++;
			}

		}

		/// <summary>
		/// Points whose Tag is not a TreeNodeBase keep the chart's default label and legend text.
		/// </summary>
		private void ChartDevices_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
		{
			var item = e.SeriesPoint.Tag as TreeNodeBase;
			if (item != null)
			{
				// This shows matching devices over all devices of the node, e.g. "North (3/10)".
				e.LabelText = string.Format("{0} ({1}/{2})", item.Name, item.GetDeviceStatusCount(_currentStatus), item.DeviceTotalCount);
				e.LegendText = e.LabelText;
			}
		}

		/// <summary>
		/// Each device type is listed under its enum value with a translated caption and no image
		/// (index -1), so the grid's type column shows text rather than a number.
		/// </summary>
		private void DeviceDashboardForm_Load(object sender, EventArgs e)
		{
			foreach (var item in Enum.GetValues(typeof(DeviceHealthType)).OfType<DeviceHealthType>())
			{
				riDeviceType.Items.Add(Trl.TrlEnum(item), item, -1);
			}
			// This must exist before LoadData and before any combo handler calls GetDescendants.
			_regionTreeParser = new RegionTreeParser(new RemoteDataAccess(Globals.ConnectionParameter));
			LoadData();
		}



		private void cbRegions_EditValueChanged(object sender, EventArgs e)
		{
			// A change from empty to empty, such as Clear after setting DBNull, is ignored so
			// dependent combos are not refilled for nothing. Arguments of another type always
			// proceed.
			var pce = e as ChangingEventArgs;
			if (pce != null)
			{
				if ((pce.OldValue == null || pce.OldValue == DBNull.Value))
				{
					if ((pce.NewValue == null || pce.NewValue == DBNull.Value))
						return;
				}
			}
			// The order matters. Each refill resets its own combo to empty, so the next query
			// filters by the wider selection still set.
			UpdateComboLocations();
			UpdateComboShops();
			UpdateComboTills();
			UpdateControls();
		}

		/// <summary>
		/// This uses the same empty-to-empty guard as the region handler. Only the combos below
		/// location are refilled, so the region selection stays as it is.
		/// </summary>
		private void cbLocations_EditValueChanged(object sender, EventArgs e)
		{
			var pce = e as ChangingEventArgs;
			if (pce != null)
			{
				if ((pce.OldValue == null || pce.OldValue == DBNull.Value))
				{
					if ((pce.NewValue == null || pce.NewValue == DBNull.Value))
						return;
				}
			}
			UpdateComboShops();
			UpdateComboTills();
			UpdateControls();
		}

		/// <summary>
		/// Only the till combo depends on the shop, so it is the only one refilled before the
		/// rebuild.
		/// </summary>
		private void cbShops_EditValueChanged(object sender, EventArgs e)
		{
			var pce = e as ChangingEventArgs;
			if (pce != null)
			{
				if ((pce.OldValue == null || pce.OldValue == DBNull.Value))
				{
					if ((pce.NewValue == null || pce.NewValue == DBNull.Value))
						return;
				}
			}
			UpdateComboTills();
			UpdateControls();
		}

		private void cbTills_EditValueChanged(object sender, EventArgs e)
		{
			var pce = e as ChangingEventArgs;
			if (pce != null)
			{
				if ((pce.OldValue == null || pce.OldValue == DBNull.Value))
				{
					if ((pce.NewValue == null || pce.NewValue == DBNull.Value))
						return;
				}
			}
			// No combo depends on the till, so a till change only rebuilds the tree with the new
			// till filter.
			UpdateControls();
		}


		/// <summary>
		/// The grid shows a translated status name instead of the enum number, colours it by
		/// severity, and leaves any other value in the default colour.
		/// </summary>
		private void vwDevices_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if (e.Column.FieldName == "DeviceStatus" && e.CellValue != null)
			{
				var cell = e.Cell as GridCellInfo;
				// The cell holds the leaf's DeviceStatus, which is already a
				// DeviceHealthStatusType, so this unboxing cast matches.
				var status = (DeviceHealthStatusType)e.CellValue;
				e.DisplayText = Trl.TrlEnum(status);

				switch (status)
				{
					case DeviceHealthStatusType.Ok:
						cell.Appearance.ForeColor = Color.Green;
						break;
					case DeviceHealthStatusType.Warning:
						cell.Appearance.ForeColor = Color.Orange;
						break;
					case DeviceHealthStatusType.Error:
						cell.Appearance.ForeColor = Color.Red;
						break;
					case DeviceHealthStatusType.Unknown:
						cell.Appearance.ForeColor = Color.DarkGray;
						break;
				}
			}
		}

		/// <summary>
		/// Setting each combo to DBNull can raise its change handler, which refills the combos
		/// below it and rebuilds the tree. The resets run from widest to narrowest.
		/// </summary>
		private bool DeviceDashboardForm_BeforeActionClear()
		{
			cbRegions.EditValue = DBNull.Value;
			cbRegions.Clear();

			cbLocations.EditValue = DBNull.Value;
			cbLocations.Clear();

			cbShops.EditValue = DBNull.Value;
			cbShops.Clear();

			cbTills.EditValue = DBNull.Value;
			cbTills.Clear();

			// Only the grid is emptied directly. Any later UpdateControls, such as the one from
			// the checkbox below, binds it again from _tree.
			grdDevices.DataSource = DBNull.Value;

			// Unchecking fires CheckedChanged, which rebuilds the tree, but only if the box was
			// checked.
			chkGroupByDeviceType.EditValue = false;

			// The status reset comes last, so any rebuild set off above still uses the statuses
			// that were checked before Clear.
			SetDefaultStatus();

			return true;
		}

		/// <summary>
		/// Only this path queries the database again, so statuses checked since the last load take
		/// effect here.
		/// </summary>
		private bool DeviceDashboardForm_BeforeActionSearch()
		{
			LoadData();
			return false;
		}

		private void chartDevices_MouseClick(object sender, MouseEventArgs e)
		{

			ChartHitInfo hi = chartDevices.CalcHitInfo(e.Location, true);
			if (hi.InSeriesPoint)
			{
				var tag = hi.SeriesPoint?.Tag;
				if (tag is TreeNodeBase item && item.NodeType != TreeNodeTypes.Till)
				{
					// Till nodes are not drilled into. A child crumb already present is reached by
					// extending the path rather than adding it again.
					if (!bceChart.SelectedNode.ChildNodes.Any(i => i.Value == (object)item.Id))
					{
						// The crumb value is the node's Id, which is the same string that
						// ParsePath matches against each path segment.
						var node = new BreadCrumbNode(item.Name, item.Id);
						bceChart.SelectedNode.ChildNodes.Add(node);
						// Selecting the new crumb changes the path. The drill-down relies on
						// PathChanged to rebind the chart and grid to this node's children.
						bceChart.SelectedNode = node;
					}
					else
					{
						// Appending the Id selects the existing child crumb by its value instead
						// of creating a duplicate.
						bceChart.Path = bceChart.Path + "\\" + item.Id;
					}
				}
			}
		}

		private void bceChart_PathChanged(object sender, BreadCrumbPathChangedEventArgs e)
		{
			var node = bceChart.SelectedNode;
			if (node.Parent == null)
			{
				// The Root crumb has no parent and shows the whole tree. A path that resolves to
				// nothing leaves the chart and grid unchanged.
				chartDevices.DataSource = _tree;
				grdDevices.DataSource = _tree.SelectMany(i => i.Leafs);
			}
			else
			{
				// The crumb path is made of crumb values: "Root" followed by node Ids, as built by
				// the click handler.
				var nodeItem = ParsePath(node.Path);
				if (nodeItem != null)
				{
					chartDevices.DataSource = nodeItem.Children;
					grdDevices.DataSource = nodeItem.Children.SelectMany(i => i.Leafs);
				}
			}
		}

		/// <summary>
		/// Grouping changes only the shape of the tree, so the rebuild reuses the rows already
		/// loaded.
		/// </summary>
		private void chkGroupByDeviceType_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		private void vwDevices_DoubleClick(object sender, EventArgs e)
		{
			// The cast yields null for anything other than a device leaf, so nothing opens then.
			var row = vwDevices.GetFocusedRow() as TreeNodeLeaf;
			if (row != null)
			{
				// The device name is quoted because it is text; till_id is an integer taken from
				// the tree.
				var selectQuery = string.Format("SELECT * FROM device_health_status_log WHERE till_id = {0} AND device_name = {1}", row.Parent.ItemId, SqlHelper.Quote(row.Name));
				// The query returns every logged entry for that device name on that till.
				var dataTable = Globals.Server.SelectDataTable(Globals.DbAlias, selectQuery);
				if (dataTable != null)
				{
					if (dataTable.Rows.Count == 0)
					{
						QUAVORIXMessageBox.Show(Trl.T("No historical data available for this device."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					// Each of these columns must exist in the log table. DataColumnCollection
					// throws for a missing name.
					dataTable.Columns.Remove("id");
					dataTable.Columns.Remove("till_id");
					dataTable.Columns.Remove("device_name");
					dataTable.Columns.Remove("device_type");
					dataTable.Columns["device_status"].Caption = Trl.T("Status");
					dataTable.Columns["health_status_code"].Caption = Trl.T("Status Code");
					dataTable.Columns["health_status_description"].Caption = Trl.T("Status Description");
					dataTable.Columns["health_status_timestamp"].Caption = Trl.T("Timestamp");
					// The dialog is modal and disposed after it closes, and the display-text
					// handler attached below goes with its view.
					using (var form = new GenericGridForm())
					{
						// CollapseSingleNodes can move a till from its shop to a location, region
						// or device-type node, and the lone-node step can make it top-level. So
						// the second name is not always a shop, and the first may be empty.
						form.Text = Trl.T("Device status history: {0} - {1} - {2} ({3})", row.Parent.Parent?.Name, row.Parent.Name, row.Name, Trl.TrlEnum(row.DeviceType));
						form.SetupDetailsGrid(dataTable, false);
						form.VwDetails.CustomColumnDisplayText += VwDetails_CustomColumnDisplayText;
						form.VwDetails.Columns["DEVICE_STATUS"].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
						form.VwDetails.Columns["HEALTH_STATUS_CODE"].AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
						// "g" is the .NET general short date and short time pattern.
						form.VwDetails.Columns["HEALTH_STATUS_TIMESTAMP"].DisplayFormat.FormatString = "g";
						form.StartPosition = FormStartPosition.CenterParent;
						form.ShowDialog();
					}

				}
			}
		}

		/// <summary>
		/// Only the status column is rewritten here, and every other column keeps the grid's
		/// default text.
		/// </summary>
		private void VwDetails_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			if (e.Column.FieldName == "device_status")
			{
				e.DisplayText = Trl.TrlEnum((DeviceHealthStatusType)e.Value);
			}
		}

		/// <summary>
		/// The location combo is refilled from the region selection alone.
		/// </summary>
		private void UpdateComboLocations()
		{
			var whereRegion = "";
			if (SelectedRegionID > 0)
			{
				// The region itself is included along with its descendants. For region 5 with
				// descendants 7 and 9, this gives "WHERE region_id IN (7,9,5)".
				var regionTDBs = _regionTreeParser.GetDescendants(SelectedRegionID)
					.Append(SelectedRegionID);
				var regionIds = string.Join(",", regionTDBs);
				// GetDescendants yields integers here, since an int is appended to it, so the IN
				// list contains only numbers.
				whereRegion = "WHERE region_id IN (" + regionIds + ")";
			}
			cbLocations.ComboFillSql = new[] {
				"SELECT id, code, description",
				"FROM locations",
				   whereRegion ,
				$"ORDER BY code"
			};
			// This reset makes SelectedLocationID 0, so the shop and till refills that follow
			// filter by region alone.
			cbLocations.EditValue = DBNull.Value;
			cbLocations.Clear();
			cbLocations.FillComboBox();
		}

		/// <summary>
		/// Shops link to regions only through locations, so the region case needs a subquery on
		/// locations.
		/// </summary>
		private void UpdateComboShops()
		{
			var whereLocation = "";
			// The narrowest selection wins: location first, then region, and with neither set, no
			// filter.
			if (SelectedLocationID > 0)
			{
				whereLocation = $"WHERE location_id = {SelectedLocationID}";
			}
			else if (SelectedRegionID > 0)
			{
				var regionTDBs = _regionTreeParser.GetDescendants(SelectedRegionID)
					.Append(SelectedRegionID);
				var regionIds = string.Join(",", regionTDBs);
				whereLocation = "WHERE location_id IN (SELECT id FROM locations WHERE region_id IN (" + regionIds + "))";
			}

			cbShops.ComboFillSql = new[] {
				"SELECT id, code, description",
				"FROM shops",
				  whereLocation ,
				$"ORDER BY code"
			};
			// The reset leaves SelectedShopID at 0, so the till refill that follows filters by
			// location or region.
			cbShops.EditValue = DBNull.Value;
			cbShops.Clear();
			cbShops.FillComboBox();
		}

		/// <summary>
		/// The till filter follows the same narrowest-first rule as shops, one level deeper.
		/// </summary>
		private void UpdateComboTills()
		{
			var whereShop = "";
			if (SelectedShopID > 0)
			{
				whereShop = $"WHERE shop_id = {SelectedShopID}";
			}
			else if (SelectedLocationID > 0)
			{
				whereShop = $"WHERE shop_id IN (SELECT id FROM shops WHERE location_id = {SelectedLocationID})";
			}
			else if (SelectedRegionID > 0)
			{
				var regionTDBs = _regionTreeParser.GetDescendants(SelectedRegionID)
					.Append(SelectedRegionID);
				var regionIds = string.Join(",", regionTDBs);
				// The nested subqueries walk from till shop to location to region, matching the
				// chain the tree build uses.
				whereShop = "WHERE shop_id IN (SELECT id FROM shops WHERE location_id IN (SELECT id FROM locations WHERE region_id IN (" + regionIds + ")))";
			}

			cbTills.ComboFillSql = new[] {
				"SELECT id, code, description",
				"FROM tills",
				  whereShop ,
				$"ORDER BY code"
			};
			cbTills.EditValue = DBNull.Value;
			cbTills.Clear();
			cbTills.FillComboBox();
		}

		/// <summary>
		/// The organisation tables are read in full every time; only the device rows are filtered,
		/// by status.
		/// </summary>
		private void LoadData()
		{
			var dataTable = Globals.Server.SelectDataTable(Globals.DbAlias, $"SELECT id, code, description, owner_region_id FROM regions");
			_regions = LocalDBClassBase.ConvertDataTable<DbRegion>(dataTable).ToList();
			dataTable = Globals.Server.SelectDataTable(Globals.DbAlias, $"SELECT id, code, description, region_id FROM locations");
			_locations = LocalDBClassBase.ConvertDataTable<DbLocation>(dataTable).ToList();
			dataTable = Globals.Server.SelectDataTable(Globals.DbAlias, $"SELECT id, code, description, location_id FROM shops");
			_shops = LocalDBClassBase.ConvertDataTable<DbShop>(dataTable).ToList();
			dataTable = Globals.Server.SelectDataTable(Globals.DbAlias, $"SELECT id, code, description, shop_id FROM tills");
			_tills = LocalDBClassBase.ConvertDataTable<DbTill>(dataTable).ToList();
			// "1=1" lets the status clause always start with AND. Only devices in the checked
			// statuses are loaded, so nothing else reaches the tree.
			dataTable = Globals.Server.SelectDataTable(Globals.DbAlias, $"SELECT * FROM device_health_status WHERE 1=1 " + GetStatusFilterQuery());
			_deviceStatus = LocalDBClassBase.ConvertDataTable<DbDeviceHealthStatus>(dataTable).ToList();
			// The parser is refreshed after the region rows reload, because the combo filters and
			// the cycle check in BuildDashboardItems read it.
			_regionTreeParser.Refresh();
			UpdateControls();
		}

		/// <summary>
		/// Every filter change, grouping toggle and load ends here, so the chart and grid always
		/// show a freshly built tree.
		/// </summary>
		private void UpdateControls()
		{
			BuildDashboardItems(chkGroupByDeviceType.Checked);
			// The breadcrumb returns to Root on every rebuild, because its nodes refer to the tree
			// just replaced.
			bceChart.SelectedNode = bceChart.Properties.Nodes.FirstNode;
			chartDevices.DataSource = _tree;
			grdDevices.DataSource = _tree.SelectMany(i => i.Leafs);
		}

		/// <summary>
		/// This finds or creates the node of an owner region, climbing the owner chain recursively.
		/// A new node goes into _tree only when it ends with no parent. Cycles are cut in
		/// BuildDashboardItems first; otherwise this recursion would not end.
		/// </summary>
		private TreeNodeBase GetParentRegion(int regionId, TreeNodeBase root)
		{
			var item = TreeHelper.FindNode(root == null ? _tree : root.Children, regionId, TreeNodeTypes.Region);

			if (item == null)
			{
				// The owner id must be present in _regions.
				var regionTDB = _regions.FirstOrDefault(i => i.ID == regionId);
				item = new TreeNodeBase(regionTDB.ID, TreeNodeTypes.Region, regionTDB.Description);

				if (regionTDB.OwnerRegionID != 0)
				{
					item.Parent = GetParentRegion(regionTDB.OwnerRegionID, root);
					if (item.Parent == null)
					{
						item.Parent = root;
					}
				}
				else
				{
					item.Parent = root;
				}
				if (item.Parent == null)
					_tree.Add(item);
			}
			return item;
		}
		/// <summary>
		/// Only the selected region and its descendants are iterated. Their owners above the
		/// selection are still created through GetParentRegion, so the path from the top down to
		/// the selected region appears. Owners left without devices are removed by the final prune
		/// in BuildDashboardItems.
		/// </summary>
		private void AddRegions(TreeNodeBase root)
		{
			var tree = root == null ? _tree : root.Children;
			var filteredRegions = _regionTreeParser.GetDescendants(SelectedRegionID)
					.Append(SelectedRegionID);
			// SelectedRegionID 0 means all regions.
			foreach (var regionItem in _regions.Where(i => filteredRegions.Contains(i.ID) || SelectedRegionID == 0))
			{
				var processed = false;
				// The node may already exist because GetParentRegion created it as the owner of an
				// earlier region. In that case it is not added to _tree a second time.
				var node = TreeHelper.FindNode(tree, regionItem.ID, TreeNodeTypes.Region);
				if (node == null)
				{
					node = new TreeNodeBase(regionItem.ID, TreeNodeTypes.Region, regionItem.Description);
				}
				else
				{
					processed = true;
				}


				if (regionItem.OwnerRegionID != 0)
				{
					// When grouped, root is a device-type node, so the owner chain is built again
					// separately under each device type.
					node.Parent = GetParentRegion(regionItem.OwnerRegionID, root);
					if (node.Parent == null)
					{
						node.Parent = root;
					}
				}
				else
				{
					node.Parent = root;
				}
				// A region with a parent is reached through that parent, so only new parentless
				// nodes join _tree directly.
				if (node.Parent == null && !processed)
					_tree.Add(node);

				AddLocations(node);

				// A region is dropped when none of its devices match the checked statuses.
				if (node.GetDeviceStatusCount(_currentStatus) == 0)
					_tree.RemoveFromTree(node);

			}
		}

		/// <summary>
		/// Only locations of this region are taken, and if a location is selected, only that one.
		/// </summary>
		private void AddLocations(TreeNodeBase regionNode)
		{
			var locationFiltered = _locations.Where(i => i.RegionId == regionNode.ItemId && (i.ID == SelectedLocationID || SelectedLocationID == 0));
			// With a single matching location there is no location level, and its shops hang
			// directly under the region.
			if (locationFiltered.Count() > 1)
			{
				foreach (var locationItem in locationFiltered)
				{
					// Passing regionNode as the parent places the location beneath the region.
					var node = new TreeNodeBase(locationItem.ID, TreeNodeTypes.Location, locationItem.Description, regionNode);
					AddShops(node.ItemId, node);
				}
			}
			else
			{
				var singleLocation = locationFiltered.FirstOrDefault();
				if (singleLocation != null)
				{
					AddShops(singleLocation.ID, regionNode);
				}
			}
		}

		/// <summary>
		/// Shops are attached to the given parent, which is either a location node or, for a single
		/// location, the region itself.
		/// </summary>
		private void AddShops(int locationId, TreeNodeBase parent)
		{
			foreach (var shopItem in _shops.Where(i => i.LocationID == locationId && (i.ID == SelectedShopID || SelectedShopID == 0)))
			{
				var node = new TreeNodeBase(shopItem.ID, TreeNodeTypes.Shop, shopItem.Description, parent);
				AddTills(node);
				if (node.GetDeviceStatusCount(_currentStatus) == 0)
					_tree.RemoveFromTree(node);

			}
		}

		private void AddTills(TreeNodeBase shopNode)
		{
			foreach (var tillItem in _tills.Where(i => i.ShopId == shopNode.ItemId && (i.ID == SelectedTillID || SelectedTillID == 0)))
			{
				var node = new TreeNodeBase(tillItem.ID, TreeNodeTypes.Till, tillItem.Description, shopNode);
				AddDevices(node);
				// Tills are dropped only when they have no devices at all, while shops are pruned
				// by matching status.
				if (node.DeviceTotalCount == 0)
					_tree.RemoveFromTree(node);
			}
		}

		/// <summary>
		/// The till's Root is read at build time, before any collapsing, so for a grouped build it
		/// is the device-type node the branch began under.
		/// </summary>
		private void AddDevices(TreeNodeBase tillNode)
		{

			// In grouped mode a till takes only the devices whose type equals the device-type node
			// at the root of its branch.
			foreach (var item in chkGroupByDeviceType.Checked ? _deviceStatus.Where(i => i.TillID == tillNode.ItemId && tillNode.Root.NodeType == TreeNodeTypes.DeviceType && i.DeviceType == tillNode.Root.ItemId) : _deviceStatus.Where(i => i.TillID == tillNode.ItemId))
			{
				var node = new TreeNodeLeaf(item.ID, item.DeviceName, tillNode);
				// Parent is the shop node, giving labels like "Shop - Till".
				node.Till = tillNode.Parent.Name + " - " + tillNode.Name;
				// Status and type are stored as integers and cast straight to the enums. The grid
				// colours, the status tags and the type lookup all depend on the same numbering.
				node.DeviceStatus = (DeviceHealthStatusType)item.DeviceStatus;
				node.DeviceType = (DeviceHealthType)item.DeviceType;
				node.StatusCode = item.HealthStatusCode;
				node.StatusDescription = item.HealthStatusDescription;
			}
		}

		/// <summary>
		/// Children are collapsed first, so chains fold bottom-up. A grouping node with exactly one
		/// child adopts that child's children and detaches the child. For example, Region →
		/// Location → shops A and B becomes Region → A, B.
		/// </summary>
		private void CollapseSingleNodes(TreeNodeBase node)
		{
			if (node.NodeType == TreeNodeTypes.DeviceType || node.NodeType == TreeNodeTypes.Region || node.NodeType == TreeNodeTypes.Location)
			{
				foreach (var child in node.Children.ToList())
				{
					CollapseSingleNodes(child);
				}
				// Shops and tills are never collapsed, and each node folds only once. If the
				// adopted children are again a single grouping node, that node stays.
				if (node.Children.Count == 1)
				{
					var child = node.Children.FirstOrDefault();
					// The list is copied first because reassigning Parent can change
					// child.Children while it is being walked.
					foreach (var subChild in child.Children.ToList())
					{
						subChild.Parent = node;
					}
					child.Parent = null;
				}
			}
		}

		private void BuildDashboardItems(bool groupByDeviceType)
		{
			_tree = new List<TreeNodeBase>();
			// Regions in a cycle get their owner cleared, which makes them top-level until the
			// next LoadData reloads _regions.
			var circularReferences = _regionTreeParser.CheckCirculareReferences();
			if (circularReferences.Any())
			{
				// These are the cached DbRegion rows, so clearing OwnerRegionID changes what
				// AddRegions and GetParentRegion read in this build and in later ones.
				var regions = _regions.Where(i => circularReferences.Contains(i.ID));
				var list = string.Join("\n", regions.Select(i => i.Description));
				QUAVORIXMessageBox.Show(Trl.T("Circular references detected on regions!\n{0}\n\nThe displayed data may not be correct.", list),
					Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				foreach (var item in regions)
				{
					item.OwnerRegionID = 0;
				}
			}

			if (groupByDeviceType)
			{
				// There is one top-level node per device type present in the loaded rows. The
				// regions are then built beneath each one.
				foreach (var i in _deviceStatus.Select(i => (DeviceHealthType)i.DeviceType).Distinct())
				{
					// ItemId holds the enum number, which AddDevices compares with each row's
					// DeviceType.
					_tree.Add(new TreeNodeBase((int)i, TreeNodeTypes.DeviceType, Trl.TrlEnum(i)));
				}

				// This iterates over a snapshot because AddRegions can change _tree.
				foreach (var i in _tree.ToList())
				{
					AddRegions(i);
				}
			}
			else
			{
				// A null root makes the parentless regions go straight into _tree.
				AddRegions(null);
			}

			// Empty grouping nodes are removed here. Shops and tills were already pruned while
			// building.
			_tree.RemoveAllFromTree(i =>
				i.DeviceTotalCount == 0 && (
				i.NodeType == TreeNodeTypes.Region ||
				i.NodeType == TreeNodeTypes.Location ||
				i.NodeType == TreeNodeTypes.DeviceType)
			);

			// Each top-level node is collapsed in turn over a copy of the list.
			foreach (var node in _tree.ToList())
			{
				CollapseSingleNodes(node);
			}


			// A lone top-level region or location is replaced by its children, so the chart opens
			// one level down. A lone device-type node is kept.
			if (_tree.Count == 1)
			{
				var singleNode = _tree.FirstOrDefault();
				if (singleNode.NodeType == TreeNodeTypes.Region || singleNode.NodeType == TreeNodeTypes.Location)
				{
					foreach (var item in singleNode.Children.ToList())
					{
						item.Parent = null;
						_tree.Add(item);
					}
					_tree.Remove(singleNode);
				}
			}
		}

		/// <summary>
		/// The path is split on backslashes and "Root" is skipped. Segments that match no child Id
		/// are passed over, and the last matched node is returned, or null if none matched.
		/// </summary>
		private TreeNodeBase ParsePath(string fullPath)
		{
			// For example, "Root\X\Y" gives three segments. "Root" is skipped, X is looked up
			// among the top-level nodes, and Y among X's children.
			var pathPiece = fullPath.Split('\\');
			var children = _tree;
			TreeNodeBase nodeItem = null;
			foreach (var path in pathPiece)
			{
				if (path == "Root")
				{
					continue;
				}
				// Only the current level is searched. An unmatched segment leaves the search at
				// the previous level, so the next segment is looked up there.
				var item = children.FirstOrDefault(i => i.Id == path);
				if (item != null)
				{
					children = item.Children;
					nodeItem = item;
				}
			}
			return nodeItem;
		}

		/// <summary>
		/// Only the designer container is disposed here; the controls go through the base Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Lays out the controls and wires this form's handlers, except CustomDrawSeriesPoint,
		/// which the constructor adds. The four combos start with unfiltered fill SQL, and the
		/// breadcrumb starts with the single crumb "Root", whose value ParsePath skips.
		/// </summary>
		private void InitializeComponent()
		{
			DevExpress.XtraEditors.BreadCrumbNode breadCrumbNode1 = new DevExpress.XtraEditors.BreadCrumbNode();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceDashboardForm));
			this.chartDevices = new DevExpress.XtraCharts.ChartControl();
			this.cbRegions = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblRegion = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblLocation = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbLocations = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.lblShop = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.lblStatus = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbShops = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.cbeStatus = new DevExpress.XtraEditors.CheckedComboBoxEdit();
			this.lblTill = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
			this.cbTills = new QUAVORIX.Admin.Components.DbSearchComboBox();
			this.colDeviceType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.riDeviceType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.colDeviceName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDeviceStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStatusDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStatusCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this.grdDevices = new QUAVORIX.Admin.Components.QUAVORIXGridControl();
			this.vwDevices = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colTill = new DevExpress.XtraGrid.Columns.GridColumn();
			this.bceChart = new DevExpress.XtraEditors.BreadCrumbEdit();
			this.chkGroupByDeviceType = new DevExpress.XtraEditors.CheckEdit();
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
			this.pnlControls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chartDevices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbRegions.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbLocations.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbShops.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeStatus.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTills.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.riDeviceType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDevices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vwDevices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bceChart.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkGroupByDeviceType.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlControls
			// 
			this.pnlControls.Controls.Add(this.chkGroupByDeviceType);
			this.pnlControls.Controls.Add(this.bceChart);
			this.pnlControls.Controls.Add(this.grdDevices);
			this.pnlControls.Controls.Add(this.lblTill);
			this.pnlControls.Controls.Add(this.cbTills);
			this.pnlControls.Controls.Add(this.lblShop);
			this.pnlControls.Controls.Add(this.cbShops);
			this.pnlControls.Controls.Add(this.lblStatus);
			this.pnlControls.Controls.Add(this.cbeStatus);
			this.pnlControls.Controls.Add(this.lblLocation);
			this.pnlControls.Controls.Add(this.cbLocations);
			this.pnlControls.Controls.Add(this.lblRegion);
			this.pnlControls.Controls.Add(this.cbRegions);
			this.pnlControls.Controls.Add(this.chartDevices);
			this.pnlControls.Location = new System.Drawing.Point(0, 0);
			this.pnlControls.Size = new System.Drawing.Size(1179, 684);
			// 
			// dbController
			// 
			this.dbController.DbTableName = "DEVICE_HEALTH_STATUS_LOG";
			this.dbController.SearchColumnNames = new string[0];
			this.dbController.SearchStatement = new[] {
				"SELECT *",
				"FROM device_health_status_log"};
			// 
			// chartDevices
			// 
			this.chartDevices.AnimationStartMode = DevExpress.XtraCharts.ChartAnimationMode.OnDataChanged;
			this.chartDevices.Legend.Name = "Default Legend";
			this.chartDevices.Legend.Visibility = DevExpress.Utils.DefaultBoolean.True;
			this.chartDevices.Location = new System.Drawing.Point(12, 129);
			this.chartDevices.Name = "chartDevices";
			this.chartDevices.RuntimeHitTesting = true;
			this.chartDevices.SeriesSerializable = new DevExpress.XtraCharts.Series[0];
			this.chartDevices.Size = new System.Drawing.Size(1155, 349);
			this.chartDevices.TabIndex = 0;
			this.chartDevices.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chartDevices_MouseClick);
			// 
			// cbRegions
			// 
			this.cbRegions.ComboFillSql = new[] {
				"SELECT id, code, description",
				"FROM regions",
				   $"ORDER BY code"
			};
			this.cbRegions.DbController = null;
			this.cbRegions.DbFieldName = null;
			this.cbRegions.EditWidth = 80;
			this.cbRegions.LabelControl = this.lblRegion;
			this.cbRegions.Location = new System.Drawing.Point(140, 18);
			this.cbRegions.Name = "cbRegions";
			this.cbRegions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.cbRegions.SearchColumnNames = new string[] {
		"Code",
		"Description"};
			this.cbRegions.Size = new System.Drawing.Size(224, 20);
			this.cbRegions.TabIndex = 2;
			this.cbRegions.ToOpenFormName = null;
			this.cbRegions.EditValueChanged += new System.EventHandler(this.cbRegions_EditValueChanged);
			// 
			// lblRegion
			// 
			this.lblRegion.Appearance.Options.UseTextOptions = true;
			this.lblRegion.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblRegion.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblRegion.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblRegion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblRegion.Location = new System.Drawing.Point(12, 15);
			this.lblRegion.Name = "lblRegion";
			this.lblRegion.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblRegion.Size = new System.Drawing.Size(98, 25);
			this.lblRegion.TabIndex = 3;
			this.lblRegion.Text = "Region";
			this.lblRegion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLocation
			// 
			this.lblLocation.Appearance.Options.UseTextOptions = true;
			this.lblLocation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblLocation.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblLocation.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblLocation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblLocation.Location = new System.Drawing.Point(12, 46);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblLocation.Size = new System.Drawing.Size(98, 25);
			this.lblLocation.TabIndex = 5;
			this.lblLocation.Text = "Location";
			this.lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbLocations
			// 
			this.cbLocations.ComboFillSql = new[] {
				"SELECT id, code, description",
				"FROM locations",
				   $"ORDER BY code"
			};
			this.cbLocations.DbController = null;
			this.cbLocations.DbFieldName = null;
			this.cbLocations.EditWidth = 80;
			this.cbLocations.LabelControl = this.lblLocation;
			this.cbLocations.Location = new System.Drawing.Point(140, 49);
			this.cbLocations.Name = "cbLocations";
			this.cbLocations.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.cbLocations.SearchColumnNames = new string[] {
		"Code",
		"Description"};
			this.cbLocations.Size = new System.Drawing.Size(224, 20);
			this.cbLocations.TabIndex = 4;
			this.cbLocations.ToOpenFormName = null;
			this.cbLocations.EditValueChanged += new System.EventHandler(this.cbLocations_EditValueChanged);
			// 
			// lblShop
			// 
			this.lblShop.Appearance.Options.UseTextOptions = true;
			this.lblShop.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblShop.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblShop.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblShop.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblShop.Location = new System.Drawing.Point(449, 15);
			this.lblShop.Name = "lblShop";
			this.lblShop.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblShop.Size = new System.Drawing.Size(98, 25);
			this.lblShop.TabIndex = 7;
			this.lblShop.Text = "Shop";
			this.lblShop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblStatus
			// 
			this.lblStatus.Appearance.Options.UseTextOptions = true;
			this.lblStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblStatus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblStatus.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblStatus.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblStatus.Location = new System.Drawing.Point(849, 15);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblStatus.Size = new System.Drawing.Size(98, 25);
			this.lblStatus.TabIndex = 7;
			this.lblStatus.Text = "Status";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbShops
			// 
			this.cbShops.ComboFillSql = new[] {
				"SELECT id, code, description",
				"FROM shops",
				   $"ORDER BY code"
			};
			this.cbShops.DbController = null;
			this.cbShops.DbFieldName = null;
			this.cbShops.EditWidth = 80;
			this.cbShops.LabelControl = this.lblShop;
			this.cbShops.Location = new System.Drawing.Point(572, 18);
			this.cbShops.Name = "cbShops";
			this.cbShops.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.cbShops.SearchColumnNames = new string[] {
		"Code",
		"Description"};
			this.cbShops.Size = new System.Drawing.Size(224, 20);
			this.cbShops.TabIndex = 6;
			this.cbShops.ToOpenFormName = null;
			this.cbShops.EditValueChanged += new System.EventHandler(this.cbShops_EditValueChanged);
			// 
			// cbeStatus
			// 
			this.cbeStatus.Name = "cbeStatus";
			this.cbeStatus.Size = new System.Drawing.Size(200, 20);
			this.cbeStatus.TabIndex = 14;
			this.cbeStatus.Properties.AllowMultiSelect = true;
			this.cbeStatus.Properties.IncrementalSearch = true;
			this.cbeStatus.Properties.ShowButtons = true;
			this.cbeStatus.Properties.SelectAllItemVisible = true;
			this.cbeStatus.Location = new System.Drawing.Point(950, 18);
			// 
			// lblTill
			// 
			this.lblTill.Appearance.Options.UseTextOptions = true;
			this.lblTill.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.lblTill.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.lblTill.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.lblTill.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblTill.Location = new System.Drawing.Point(449, 46);
			this.lblTill.Name = "lblTill";
			this.lblTill.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.lblTill.Size = new System.Drawing.Size(98, 25);
			this.lblTill.TabIndex = 9;
			this.lblTill.Text = "Till";
			this.lblTill.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbTills
			// 
			this.cbTills.ComboFillSql = new[] {
				"SELECT id, code, description",
				"FROM tills",
				   $"ORDER BY code"
			};
			this.cbTills.DbController = null;
			this.cbTills.DbFieldName = null;
			this.cbTills.EditWidth = 80;
			this.cbTills.LabelControl = this.lblTill;
			this.cbTills.Location = new System.Drawing.Point(572, 49);
			this.cbTills.Name = "cbTills";
			this.cbTills.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.cbTills.SearchColumnNames = new string[] {
		"Code",
		"Description"};
			this.cbTills.Size = new System.Drawing.Size(224, 20);
			this.cbTills.TabIndex = 8;
			this.cbTills.ToOpenFormName = null;
			this.cbTills.EditValueChanged += new System.EventHandler(this.cbTills_EditValueChanged);
			// 
			// colDeviceType
			// 
			this.colDeviceType.AppearanceCell.Options.UseTextOptions = true;
			this.colDeviceType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colDeviceType.Caption = "Device type";
			this.colDeviceType.ColumnEdit = this.riDeviceType;
			this.colDeviceType.FieldName = "DeviceType";
			this.colDeviceType.Name = "colDeviceType";
			this.colDeviceType.OptionsColumn.AllowEdit = false;
			this.colDeviceType.OptionsColumn.ReadOnly = true;
			this.colDeviceType.Visible = true;
			this.colDeviceType.VisibleIndex = 1;
			// 
			// riDeviceType
			// 
			this.riDeviceType.AutoHeight = false;
			this.riDeviceType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.riDeviceType.Name = "riDeviceType";
			// 
			// colDeviceName
			// 
			this.colDeviceName.AppearanceCell.Options.UseTextOptions = true;
			this.colDeviceName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colDeviceName.Caption = "Device name";
			this.colDeviceName.FieldName = "Name";
			this.colDeviceName.Name = "colDeviceName";
			this.colDeviceName.OptionsColumn.AllowEdit = false;
			this.colDeviceName.OptionsColumn.ReadOnly = true;
			this.colDeviceName.Visible = true;
			this.colDeviceName.VisibleIndex = 2;
			// 
			// colDeviceStatus
			// 
			this.colDeviceStatus.AppearanceCell.Options.UseTextOptions = true;
			this.colDeviceStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colDeviceStatus.Caption = "Status";
			this.colDeviceStatus.FieldName = "DeviceStatus";
			this.colDeviceStatus.Name = "colDeviceStatus";
			this.colDeviceStatus.OptionsColumn.AllowEdit = false;
			this.colDeviceStatus.OptionsColumn.ReadOnly = true;
			this.colDeviceStatus.Visible = true;
			this.colDeviceStatus.VisibleIndex = 3;
			// 
			// colStatusDescription
			// 
			this.colStatusDescription.AppearanceCell.Options.UseTextOptions = true;
			this.colStatusDescription.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colStatusDescription.Caption = "Status description";
			this.colStatusDescription.FieldName = "StatusDescription";
			this.colStatusDescription.Name = "colStatusDescription";
			this.colStatusDescription.OptionsColumn.AllowEdit = false;
			this.colStatusDescription.OptionsColumn.ReadOnly = true;
			this.colStatusDescription.Visible = true;
			this.colStatusDescription.VisibleIndex = 4;
			// 
			// colStatusCode
			// 
			this.colStatusCode.AppearanceCell.Options.UseTextOptions = true;
			this.colStatusCode.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colStatusCode.Caption = "Status code";
			this.colStatusCode.FieldName = "StatusCode";
			this.colStatusCode.Name = "colStatusCode";
			this.colStatusCode.OptionsColumn.AllowEdit = false;
			this.colStatusCode.OptionsColumn.ReadOnly = true;
			this.colStatusCode.Visible = true;
			this.colStatusCode.VisibleIndex = 5;
			// 
			// grdDevices
			// 
			this.grdDevices.Location = new System.Drawing.Point(12, 485);
			this.grdDevices.MainView = this.vwDevices;
			this.grdDevices.Name = "grdDevices";
			this.grdDevices.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.riDeviceType});
			this.grdDevices.Size = new System.Drawing.Size(1155, 187);
			this.grdDevices.TabIndex = 11;
			this.grdDevices.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.vwDevices});
			// 
			// vwDevices
			// 
			this.vwDevices.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
			this.colTill,
			this.colDeviceType,
			this.colDeviceName,
			this.colDeviceStatus,
			this.colStatusDescription,
			this.colStatusCode});
			this.vwDevices.GridControl = this.grdDevices;
			this.vwDevices.Name = "vwDevices";
			this.vwDevices.OptionsDetail.EnableMasterViewMode = false;
			this.vwDevices.OptionsView.ShowGroupExpandCollapseButtons = false;
			this.vwDevices.OptionsView.ShowGroupPanel = false;
			this.vwDevices.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.vwDevices_CustomDrawCell);
			this.vwDevices.DoubleClick += new System.EventHandler(this.vwDevices_DoubleClick);
			// 
			// colTill
			// 
			this.colTill.AppearanceCell.Options.UseTextOptions = true;
			this.colTill.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.colTill.Caption = "Till";
			this.colTill.FieldName = "Till";
			this.colTill.Name = "colTill";
			this.colTill.OptionsColumn.AllowEdit = false;
			this.colTill.OptionsColumn.ReadOnly = true;
			this.colTill.Visible = true;
			this.colTill.VisibleIndex = 0;
			// 
			// bceChart
			// 
			this.bceChart.Location = new System.Drawing.Point(12, 101);
			this.bceChart.Name = "bceChart";
			this.bceChart.Properties.AllowEdit = false;
			this.bceChart.Properties.AllowNodeDropDown = false;
			breadCrumbNode1.Caption = "Root";
			breadCrumbNode1.Value = "Root";
			this.bceChart.Properties.Nodes.AddRange(new DevExpress.XtraEditors.BreadCrumbNode[] {
			breadCrumbNode1});
			this.bceChart.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.bceChart.SelectedNode = breadCrumbNode1;
			this.bceChart.Size = new System.Drawing.Size(1155, 22);
			this.bceChart.TabIndex = 12;
			this.bceChart.PathChanged += new DevExpress.XtraEditors.BreadCrumbPathChangedEventHandler(this.bceChart_PathChanged);
			// 
			// chkGroupByDeviceType
			// 
			this.chkGroupByDeviceType.Location = new System.Drawing.Point(12, 75);
			this.chkGroupByDeviceType.Name = "chkGroupByDeviceType";
			this.chkGroupByDeviceType.Properties.Caption = "Group by device type";
			this.chkGroupByDeviceType.Size = new System.Drawing.Size(160, 20);
			this.chkGroupByDeviceType.TabIndex = 13;
			this.chkGroupByDeviceType.CheckedChanged += new System.EventHandler(this.chkGroupByDeviceType_CheckedChanged);
			// 
			// DeviceDashboardForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(1179, 684);
			this.EnableToolbarDelete = false;
			this.EnableToolbarInsert = false;
			this.EnableToolbarUndo = false;
			this.EnableToolbarUpdate = false;
			this.HideSearchGrid = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MenuText = "Device Dashboard";
			this.MinimumSize = new System.Drawing.Size(640, 516);
			this.Name = "DeviceDashboardForm";
			this.RibbonBigButton = true;
			this.RibbonPageGroupName = "Devices";
			this.RibbonPageName = "System";
			this.Text = "Device Dashboard";
			this.BeforeActionClear += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.DeviceDashboardForm_BeforeActionClear);
			this.BeforeActionSearch += new QUAVORIX.Admin.Components.CheckUserInputEvent(this.DeviceDashboardForm_BeforeActionSearch);
			this.Load += new System.EventHandler(this.DeviceDashboardForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
			this.pnlControls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chartDevices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbRegions.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbLocations.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbShops.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeStatus.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbTills.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.riDeviceType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdDevices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vwDevices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bceChart.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkGroupByDeviceType.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
