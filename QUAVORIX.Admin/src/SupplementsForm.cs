/*
 * Edits supplement definitions in a DevExpress grid bound to the SUPPLEMENTS table; each row ties
 * a menu, an article and a price level to a supplement article, with a price and an optional
 * validity range. Load fills the filter combos and gives the grid a filter that matches nothing,
 * and Load grid turns the chosen filters into SQL conditions before setting the grid up again.
 * Shown reads the user's permission and the IDs of read-only price levels and menus.
 * ReadOnlyAllowEdit then consults those IDs when rows are validated, edited, drawn or deleted.
 * Column errors set during row validation are read back through HasRowErrors, which governs cell
 * drawing, editing and whether the controller may save.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace QUAVORIX.Admin
{
	/// <summary>
	/// Form built on FormBase; dbController and pnlControls are used here without being declared in
	/// this class, so they come through that base.
	/// </summary>
	public class SupplementsForm : FormBase
	{
		#region Enums

		/// <summary>
		/// Two placement choices whose display captions are supplied by the Trl_T attribute on each
		/// member.
		/// </summary>
		public enum SupplementSupplementsPositions
		{
			[Trl_T("Next to parent")]
			NextToParent,
			[Trl_T("Bottom of list")]
			Bottom,
		}

		#endregion

		#region Fields

		/// <summary>
		/// IDs of price levels whose READONLY value was true when Shown ran.
		/// </summary>
		private List<int> _priceLevels;
		/// <summary>
		/// IDs of menus flagged READONLY in the menu combo's data, built the same way in Shown.
		/// </summary>
		private List<int> _menus;
		/// <summary>
		/// Starts at FullAccess, so nothing is restricted until Shown replaces it with the stored
		/// permission.
		/// </summary>
		private Permissions _opPermission = Permissions.FullAccess;
		#endregion

		#region Constructors

		public SupplementsForm()
		{
			InitializeComponent();
		}

		#endregion

		#region Methods

		private void SupplementsForm_Shown(object sender, EventArgs e)
		{
			foreach(GridColumn column in vwSupplements.Columns)
			{
				RepositoryItem item = column.ColumnEdit;
				if(item is GridSearchComboBox || item is GridComboBox)
				{
					// Value filter mode makes the grid filter combo columns on the stored IDs
					// rather than on their display text.
					column.FilterMode = ColumnFilterMode.Value;
				}
			}

			// Without full access, the new-item row is hidden and the wizard disabled here, while
			// ShowingEditor cancels every edit on the same flag.
			_opPermission = Admin.GetPermission("admin_permissions", Name);
			if(_opPermission != Permissions.FullAccess)
			{
				vwSupplements.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
				btnWizard.Enabled = false;
			}

			// These direct casts throw InvalidCastException if the repository items stored under
			// these field names are of another type.
			GridSearchComboBox priceLevelCombo = (GridSearchComboBox)grdSupplements.RepositoryItems["PRICELEVEL_ID"];
			GridSearchComboBox menuCombo = (GridSearchComboBox)grdSupplements.RepositoryItems["MENU_ID"];
			// The price level query passes an empty alias while the menu query passes "m1",
			// matching the table alias each combo's fill SQL uses.
			SupplementsWizardDefinitionsForm.GetReadOnlyFilteredData(priceLevelCombo.ComboFillSql.ToString(), "", out DbDataTable priceLevelsTable);
			SupplementsWizardDefinitionsForm.GetReadOnlyFilteredData(menuCombo.ComboFillSql.ToString(), "m1", out DbDataTable menusTable);

			// These lists feed ReadOnlyAllowEdit, which runs from ValidateRow, ShowingEditor,
			// CustomDrawCell and BeforeDeleteRow; they stay null until Shown has run.
			_priceLevels = priceLevelsTable.GetRecords().Where(x => x["READONLY"].ToBoolean()).Select(x => x.ID).ToList();
			_menus = menusTable.GetRecords().Where(x => x["READONLY"].ToBoolean()).Select(x => x.ID).ToList();
		}

		/// <summary>
		/// Mandatory-field and price-level problems only mark columns, which makes Row.HasErrors
		/// true and lets dbController_CheckUserInput block the save; a duplicate key also sets
		/// e.Valid to false, so the grid rejects the row.
		/// </summary>
		private void vwSupplements_ValidateRow(object sender, ValidateRowEventArgs e)
		{
			GridView view = sender as GridView;
			DataRowView rowView = null;
			if(view != null)
				rowView = view.GetRow(view.FocusedRowHandle) as DataRowView;
			if(rowView != null)
			{
				// Errors from the previous validation pass are cleared first so a corrected row
				// stops showing old messages.
				for(int idx = 0; idx < view.Columns.Count; idx++)
				{
					rowView.Row.SetColumnError(idx, "");
				}
				// An empty date editor can leave DateTime.MinValue in the cell; storing DBNull
				// keeps a missing validity bound empty instead of saving that minimum date.
				if(rowView.Row["VALID_FROM"].ToDate() == DateTime.MinValue)
					rowView.Row["VALID_FROM"] = DBNull.Value;
				if(rowView.Row["VALID_TO"].ToDate() == DateTime.MinValue)
					rowView.Row["VALID_TO"] = DBNull.Value;
				// Because of the else-if, a missing supplement is reported only once an article is
				// present, so at most one mandatory message shows at a time.
				if(rowView.Row["ARTICLE_ID"] == DBNull.Value)
				{
					string sMsg = Trl.T("Article is mandatory");
					rowView.Row.SetColumnError("ARTICLE_ID", sMsg);
				}
				else if(rowView.Row["SUPPLEMENT_ID"] == DBNull.Value)
				{
					string sMsg = Trl.T("Supplement article is mandatory");
					rowView.Row.SetColumnError("SUPPLEMENT_ID", sMsg);
				}
				// The duplicate scan stops as soon as e.Valid turns false. The key compares
				// MENU_ID, ARTICLE_ID and PRICELEVEL_ID as strings, so two rows with an empty
				// value in the same column count as equal.
				for(int i = 0; i < view.RowCount && e.Valid; i++)
				{
					// The focused row is skipped so it is not matched against itself.
					if(i != view.FocusedRowHandle)
					{
						DataRowView tmp = (DataRowView)view.GetRow(i);
						if(tmp != null)
						{
							// For example, if row 0 holds menu 4, article 12 and price level 2 and
							// the focused row 3 is given the same three values, row 0 matches and
							// row 3's ARTICLE_ID gets the message.
							if(tmp["MENU_ID"].ToString() == rowView["MENU_ID"].ToString() &&
								tmp["ARTICLE_ID"].ToString() == rowView["ARTICLE_ID"].ToString() &&
								tmp["PRICELEVEL_ID"].ToString() == rowView["PRICELEVEL_ID"].ToString())
							{
								string sMsg = Trl.T("Can define at most one supplement on a given menu/pricelevel/article\n");
								rowView.Row.SetColumnError("ARTICLE_ID", sMsg);
								e.Valid = false;
							}
						}
					}
				}
				// The menu is passed here so the check uses the menu currently in the row;
				// ShowingEditor and CustomDrawCell pass only the stored READONLY flag.
				if(!ReadOnlyAllowEdit(rowView.Row["READONLY"], rowView.Row["PRICELEVEL_ID"], rowView.Row["MENU_ID"]))
				{
					string sMsg = Trl.T("You are not allowed to set this pricelevel on the selected menu");
					rowView.Row.SetColumnError("PRICELEVEL_ID", sMsg);
				}
			}
		}

		private void vwSupplements_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			GridView view = sender as GridView;
			// Only edits in the SUPPLEMENT_ID column are checked; the chosen article is looked up
			// by its value converted to an integer.
			if(view != null && view.FocusedColumn == view.Columns["SUPPLEMENT_ID"])
			{
				// The value is only checked when the selected article exists; if no record is
				// found, e.Valid is left as it was.
				DbDataRecord rec = Globals.SelectRecord(string.Format("SELECT is_addition FROM articles WHERE id = {0}", e.Value.ToInt32()));
				if(rec != null)
				{
					// An IS_ADDITION of 0 accepts the value and any other value rejects it;
					// ErrorText is set either way but only matters on rejection.
					e.Valid = Convert.ToInt16(rec.GetField("IS_ADDITION").OriginalValue) == 0;
					e.ErrorText = Trl.T("Cannot select articles already having behavior 'Addition'");
				}
			}
		}

		private void vwSupplements_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
		{
			// NoAction suppresses the grid's built-in invalid-row dialog; errors appear only as
			// the column error marks set in ValidateRow.
			e.ExceptionMode = ExceptionMode.NoAction;
		}

		/// <summary>
		/// Launch the wizard to construct supplement definitions
		/// </summary>
		private void btnWizard_Click(object sender, EventArgs e)
		{
			// The using block disposes the wizard form whether or not it returns OK.
			using(SupplementsWizardDefinitionsForm oForm = new SupplementsWizardDefinitionsForm())
			{
				if(oForm.ShowDialog() == DialogResult.OK)
				{
					// After a successful wizard run the grid is fetched again so it shows the
					// definitions the wizard created.
					DbDataTable dtAfter = grdSupplements.SelectData();
					grdSupplements.DataSource = dtAfter;
				}
			}

		}

		/// <summary>
		/// Returns correct repositoryItem for the auto filter row
		/// </summary>
		private void vwSupplements_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			var view = sender as GridView;
			if(view == null)
				return;

			// Only the auto filter row is changed; data rows keep the editors assigned to their
			// columns.
			if(e.RowHandle != GridControl.AutoFilterRowHandle)
				return;

			// Except for the two date columns, each column's filter cell uses the repository item
			// stored under its field name.
			if(e.Column.FieldName != "VALID_FROM" && e.Column.FieldName != "VALID_TO")
				e.RepositoryItem = view.GridControl.RepositoryItems[e.Column.FieldName];
		}

		/// <summary>
		/// In this event we calculate the display texts of the filter popup items
		/// </summary>
		private void vwSupplements_ShowFilterPopupListBox(object sender, FilterPopupListBoxEventArgs e)
		{
			// The focus moves to the auto filter row and pending messages are pumped before
			// reading display texts; each filter item then takes the display text of the first
			// visible row with the same code. Items whose code is 0 or below keep their original
			// text.
			vwSupplements.FocusedRowHandle = GridControl.AutoFilterRowHandle;
			Application.DoEvents();
			for(int idx = 0; idx < e.ComboBox.Items.Count; idx++)
			{
				FilterItem item = (FilterItem)e.ComboBox.Items[idx];
				// For an item with value 7, if rows 0 and 5 both hold 7, the break takes row 0's
				// display text.
				for(int code = item.Value.ToInt32(), idr = 0; code > 0 && idr < vwSupplements.RowCount; idr++)
				{
					if(item.Value.ToInt32() == vwSupplements.GetRowCellValue(idr, e.Column).ToInt32())
					{
						item.Text = SafeConvert.ToString(vwSupplements.GetRowCellDisplayText(idr, e.Column));
						break;
					}
				}
			}
		}

		/// <summary>
		/// This toupdate the filtered searchcombobox
		/// </summary>
		private void dbController_AssignUnboundedControls(DbDataTable table)
		{
			foreach(GridColumn column in vwSupplements.Columns)
			{
				// After each table load, every search combo is given fresh popup data so it lists
				// the values the grid now holds.
				if(vwSupplements.GridControl.RepositoryItems[column.FieldName] is GridSearchComboBox)
				{
					((GridSearchComboBox)vwSupplements.GridControl.RepositoryItems[column.FieldName]).LoadPopupData();
				}
			}
		}

		/// <summary>
		/// Filter the grid with the chosen criteria
		/// </summary>
		private void btnLoadGrid_Click(object sender, EventArgs e)
		{
			// Both the grid and ExtraFilter are cleared before the new conditions are built, so
			// filters from an earlier load never carry over.
			grdSupplements.Clear();
			grdSupplements.ExtraFilter = new string[0];
			List<string> lstExtraCondition = new List<string>();
			// Each chosen filter adds one AND condition with its ID converted to an integer, and
			// an empty combo (DBNull) adds nothing; for example, menu 4 and price level 2 with no
			// dates give "AND supplements.menu_id=4", "AND supplements.pricelevel_id=2", the
			// ROWNUM cap and the visibility filter.
			if(cmbMenu.DbValue != DBNull.Value)
			{
				lstExtraCondition.Add($"AND supplements.menu_id={cmbMenu.DbValue.ToInt32()}");
			}
			if(cmbArticleMenu.DbValue != DBNull.Value)
			{
				lstExtraCondition.Add($"AND supplements.article_id={cmbArticleMenu.DbValue.ToInt32()}");
			}
			if(cmbArticleSupplement.DbValue != DBNull.Value)
			{
				lstExtraCondition.Add($"AND supplements.supplement_id={cmbArticleSupplement.DbValue.ToInt32()}");
			}
			if(cmbPriceLevel.DbValue != DBNull.Value)
			{
				lstExtraCondition.Add($"AND supplements.pricelevel_id={cmbPriceLevel.DbValue.ToInt32()}");
			}
			// Date filters use SQL comparisons, so once a bound is set, rows whose stored date is
			// NULL do not match it.
			if(edValidityFrom.EditValue != null && edValidityFrom.EditValue != DBNull.Value)
			{
				lstExtraCondition.Add("AND supplements.valid_from>=" + SqlHelper.TO_DATE(edValidityFrom.DateTime));
			}
			if(edValidityTo.EditValue != null && edValidityTo.EditValue != DBNull.Value)
			{
				lstExtraCondition.Add("AND supplements.valid_to<=" + SqlHelper.TO_DATE(edValidityTo.DateTime));
			}
			// ROWNUM caps the result at MaxSearchRecords, which is also the number shown in
			// lblItemMessage. The visibility filter has to be re-added because ExtraFilter was
			// replaced as a whole.
			lstExtraCondition.Add($"AND ROWNUM <= {dbController.MaxSearchRecords}");
			lstExtraCondition.Add("!!VisibilityChildFilter(m1.)");
			grdSupplements.ExtraFilter = lstExtraCondition.ToArray();
			// Setup runs after ExtraFilter is assigned, so it sees the new conditions; the
			// controller's selected records are then cleared before AddRecord(0) is called.
			grdSupplements.Setup();

			dbController.SelectedRecords.Clear();
			dbController.AddRecord(0);
		}

		private void SupplementsForm_Load(object sender, EventArgs e)
		{
			// Skipped in the designer, so the combos are filled only at run time.
			if(DesignMode == false)
			{
				cmbArticleMenu.FillComboBox();
				cmbMenu.FillComboBox();
				cmbArticleSupplement.FillComboBox();
				cmbPriceLevel.FillComboBox();
				edValidityFrom.EditValue = DBNull.Value;
				edValidityTo.EditValue = DBNull.Value;
				// "1=2" matches no row, so the grid opens empty until the user presses Load grid.
				grdSupplements.ExtraFilter = new string[] { $"AND 1=2" };
				// Replaces the label's designer text with the limit actually set on dbController.
				lblItemMessage.Text = Trl.T("The number of records in the grid is limited to {0}", dbController.MaxSearchRecords);
			}
		}

		private void btnClearFilters_Click(object sender, EventArgs e)
		{
			// Only the filter editors are reset; the grid keeps its rows until Load grid is
			// pressed again.
			cmbArticleMenu.EditValue = DBNull.Value;
			cmbMenu.EditValue = DBNull.Value;
			cmbArticleSupplement.EditValue = DBNull.Value;
			cmbPriceLevel.EditValue = DBNull.Value;
			edValidityFrom.EditValue = DBNull.Value;
			edValidityTo.EditValue = DBNull.Value;
		}

		private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Tooltips are built only for the supplements grid; any other control gets a null
			// e.Info through the finally block.
			if(e.SelectedControl != grdSupplements)
				return;
			DevExpress.XtraGrid.GridControl grdCtl = e.SelectedControl as DevExpress.XtraGrid.GridControl;
			if(grdCtl == null)
				return;
			ToolTipControlInfo info = null;
			try
			{
				DevExpress.XtraGrid.Views.Grid.GridView view = grdCtl.GetViewAt(e.ControlMousePosition) as DevExpress.XtraGrid.Views.Grid.GridView; ;
				if(view == null)
					return;
				GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
				// Only hits inside a data row qualify; any other hit leaves info null.
				if(hitInfo.InDataRow == true)
				{
					DataRow dr = vwSupplements.GetDataRow(hitInfo.RowHandle);
					string sError = "";

					// The tooltip message collects both calculated invalid flags; it appears only
					// when at least one of them is set.
					if(dr["IS_INVALID_MENU"].ToBoolean() == true)
					{
						// IS_INVALID_MENU is computed in the select as 1 when the menu's type is
						// 2, and IS_INVALID_SUPPLEMENT as 1 when the supplement article has
						// is_supplement 0; the first message assigns and the second appends, so a
						// row with both flags set shows two lines.
						sError = Trl.T("'{0}' can't be of type 'Calculate menu price from article prices'\n", dr["MENU_ID_LOOKUP"].ToString());
					}
					if(dr["IS_INVALID_SUPPLEMENT"].ToBoolean() == true)
					{
						sError += Trl.T("'{0}' is not flagged as a supplement\n", dr["SUPPLEMENT_ID_LOOKUP"].ToString());
					}

					if(sError != "")
					{
						// The same text feeds both the plain tooltip and a SuperTip with a warning
						// image, and ToolTipType selects the SuperTip.
						info = new ToolTipControlInfo(new DevExpress.XtraGrid.Views.Base.CellToolTipInfo(hitInfo.RowHandle, hitInfo.Column, "cell")
													  , sError
													  , Trl.T("Invalid supplement"));
						info.SuperTip = new SuperToolTip();
						SuperToolTipSetupArgs args = new SuperToolTipSetupArgs();
						args.Contents.Text = sError;
						args.Contents.ImageOptions.Image = Properties.Resources.sign_warning;
						info.SuperTip.Setup(args);
						info.ToolTipType = ToolTipType.SuperTip;
					}
				}
			}
			finally
			{
				// Setting e.Info in finally means every early return leaves null, which shows no
				// tooltip.
				e.Info = info;
			}
		}

		private void vwSupplements_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
		{
			// The direct cast assumes the sender is a GridView; vwSupplements is the grid's only
			// view.
			GridView view = (GridView)sender;
			DataRow dr = view.GetDataRow(e.RowHandle);
			// Rows with validation errors and special rows with negative handles keep their
			// default drawing, so the error marks stay visible.
			if(dr == null || e.RowHandle < 0 || HasRowErrors(view, e.RowHandle))
				return;
			Color color = Color.Gold;
			// Rows without a READONLY value, such as new rows, keep their default background;
			// other rows are filled gold, or light salmon when editing is refused.
			if(dr["READONLY"] is DBNull)
				return;
			// For example, READONLY true with price level 2 in _priceLevels is refused and drawn
			// light salmon, while the same row with price level 5, outside the list, is drawn
			// gold.
			if(!ReadOnlyAllowEdit(dr["READONLY"], dr["PRICELEVEL_ID"]))
			{
				color = Color.LightSalmon;
			}
			// A new brush is created and disposed for each cell fill.
			using(SolidBrush brush = new SolidBrush(color))
			{
				e.Graphics.FillRectangle(brush, e.Bounds);
			}
		}

		private void vwSupplements_ShowingEditor(object sender, CancelEventArgs e)
		{
			if(_opPermission != Permissions.FullAccess)
			{
				e.Cancel = true;
				return;
			}
			GridView view = sender as GridView;
			if(view == null)
				return;
			// Once a row has a positive ID its menu cannot be changed, so only new rows accept a
			// menu.
			if(view.FocusedColumn.FieldName.Equals("MENU_ID") && view.GetRowCellValue(view.FocusedRowHandle,"ID").ToInt32() > 0)
			{
				e.Cancel = true;
                return;
			}
			// A row that already carries errors stays editable so the user can correct it.
			if(HasRowErrors(view, view.FocusedRowHandle))
				return;
			DataRow dr = view.GetDataRow(view.FocusedRowHandle);
			if(dr == null)
				return;
			if(dr["READONLY"] is DBNull)
				return;
			// Unlike ValidateRow, no menu is passed here, so the stored READONLY flag decides,
			// together with the current price level.
			e.Cancel = !ReadOnlyAllowEdit(dr["READONLY"], dr["PRICELEVEL_ID"]);
		}

		/// <summary>
		/// Decides whether a row may be edited or deleted: returns false only when the row counts
		/// as read-only and its price level is empty or one of the read-only price levels loaded on
		/// Shown. When a non-null menuId is passed, membership of that menu in _menus replaces the
		/// row's own READONLY flag, so a newly chosen menu is judged by its current state rather
		/// than the value loaded with the row.
		/// </summary>
		private bool ReadOnlyAllowEdit(object rowReadOnly, object rowPl, object menuId = null)
		{
			bool rowReadOnlyB = false;
			// Both values DBNull means a new row with no menu yet, so editing is allowed without
			// consulting the lists. With the default menuId of null this shortcut never applies.
			if(rowReadOnly is DBNull && menuId is DBNull)
			{
				return true;
			}
			rowReadOnlyB = rowReadOnly.ToString().ToBoolean();
			if(menuId != null && menuId != DBNull.Value)
				rowReadOnlyB = _menus.Contains(menuId.ToInt32());

			// For example, READONLY true with price level 2 in _priceLevels returns false, and the
			// same row with price level 5 returns true; passing menu 8, which is not in _menus,
			// makes the read-only part false, so the method returns true whatever the price level.
			bool plOk = rowPl == DBNull.Value || _priceLevels.Contains(rowPl.ToInt32());

			return !(rowReadOnlyB && plOk);
		}

		private bool HasRowErrors(GridView gridView, int rowHandle)
		{
			var rowView = gridView.GetRow(rowHandle) as DataRowView;
			// A handle with no DataRowView behind it counts as error-free; otherwise the result is
			// DataRow.HasErrors, which is true once any column error is set.
			return rowView?.Row == null ? false : rowView.Row.HasErrors;
		}

		/// <summary>
		/// Registered as dbController.CheckUserInput; returning false after the message reports to
		/// the controller that the input cannot be saved.
		/// </summary>
		private bool dbController_CheckUserInput()
		{
			// A single row with errors blocks saving the whole grid.
			for(int idr = 0; idr < vwSupplements.RowCount; idr++)
			{
				if(HasRowErrors(vwSupplements, idr))
				{
					QUAVORIXMessageBox.Show(Trl.T("It is not possible to save when there are errors in the table."),
										 Trl.T("Unable to save"),
										 MessageBoxButtons.OK,
										 MessageBoxIcon.Error);
					return false;
				}
			}

			return true;
		}

		private void grdSupplements_BeforeDeleteRow(GridView view, int focusedRowHandle, ref bool abort)
		{
			DbDataTable dt = grdSupplements.DataSource;
			// Unsaved rows, with an ID of 0 or below, can always be deleted. Saved rows are judged
			// by the READONLY and PRICELEVEL_ID values as loaded, so an unsaved edit cannot unlock
			// a delete.
			int id = view.GetRowCellValue(focusedRowHandle, "ID").ToInt32();
			if(id <= 0)
				return;
			var rec = dt.GetRecordByID(id);
			DbDataField plIdF = rec.GetField("PRICELEVEL_ID");
            DbDataField readOnlyF = rec.GetField("READONLY");
			// For example, a saved row loaded with READONLY true and no price level gives plOk
			// true, so the delete is aborted and the message shown.
			abort = !ReadOnlyAllowEdit(readOnlyF.OriginalValue, plIdF.OriginalValue);
			if(abort)
			{
				QUAVORIXMessageBox.Show(Trl.T("You cannot delete a saved record \nfor which you do not have the right privileges."),
					Trl.T("Unable to delete"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
		}
		#endregion

		#region Designer

		/// <summary>
		/// Container that owns components created with it, such as toolTipController; it is
		/// disposed in Dispose.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// Grid bound to dbController and the SUPPLEMENTS table, with its column lookups and
		/// calculated columns defined in InitializeComponent.
		/// </summary>
		private DbGrid grdSupplements;
		private GridView vwSupplements;
		private SimpleButton btnWizard;
		private LayoutControl layoutControl1;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem2;
		private EmptySpaceItem emptySpaceItem1;
		private EmptySpaceItem emptySpaceItem2;
		/// <summary>
		/// The filter combos have no DbController or field name; Load fills them, Load grid reads
		/// them and Clear filters empties them.
		/// </summary>
		private DbSearchComboBox cmbMenu;
		private DbSearchComboBox cmbArticleMenu;
		private DbSearchComboBox cmbArticleSupplement;
		private SimpleButton btnLoadGrid;
		private LayoutControlItem lciMenu;
		private LayoutControlItem lciArticleMenu;
		private LayoutControlItem lciArticleSupplement;
		private LayoutControlItem layoutControlItem6;
		private DbSearchComboBox cmbPriceLevel;
		/// <summary>
		/// Validity bounds read by Load grid; Load and Clear filters set them to DBNull.
		/// </summary>
		private DateEdit edValidityTo;
		private LayoutControlItem lciPriceLevel;
		private LayoutControlItem lciValidityTo;
		private DateEdit edValidityFrom;
		private LayoutControlItem lciValidityFrom;
		private SimpleButton btnClearFilters;
		private LayoutControlItem layoutControlItem3;
		private EmptySpaceItem emptySpaceItem3;
		/// <summary>
		/// Caption showing the record limit; Load overwrites its designer text.
		/// </summary>
		private SimpleLabelItem lblItemMessage;
		private EmptySpaceItem emptySpaceItem4;
		/// <summary>
		/// Tooltip controller set on the grid, whose GetActiveObjectInfo handler builds the
		/// invalid-supplement tips.
		/// </summary>
		private ToolTipController toolTipController;

		protected override void Dispose(bool disposing)
		{
			// The owned components are disposed before the base form's own disposal.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the form and wires every handler used in this class. The grid's MENU_ID lookup
		/// leaves out menus of type 2, and ARTICLE_ID leaves out additions and supplements. The
		/// IS_INVALID_MENU, IS_INVALID_SUPPLEMENT and READONLY columns are filled by SQL
		/// expressions, with READONLY taken through the menu alias m1. The PRICELEVEL_ID lookup
		/// also selects a read-only value, which Shown reads. Load later replaces the initial
		/// ExtraFilter with one that matches no row.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SupplementsForm));
			grdSupplements = new DbGrid();
			vwSupplements = new GridView();
			toolTipController = new ToolTipController(components);
			btnWizard = new SimpleButton();
			layoutControl1 = new LayoutControl();
			cmbMenu = new DbSearchComboBox();
			cmbArticleMenu = new DbSearchComboBox();
			cmbArticleSupplement = new DbSearchComboBox();
			btnLoadGrid = new SimpleButton();
			cmbPriceLevel = new DbSearchComboBox();
			edValidityTo = new DateEdit();
			edValidityFrom = new DateEdit();
			btnClearFilters = new SimpleButton();
			layoutControlGroup1 = new LayoutControlGroup();
			layoutControlItem1 = new LayoutControlItem();
			layoutControlItem2 = new LayoutControlItem();
			emptySpaceItem1 = new EmptySpaceItem();
			emptySpaceItem2 = new EmptySpaceItem();
			lciArticleMenu = new LayoutControlItem();
			lciArticleSupplement = new LayoutControlItem();
			lciPriceLevel = new LayoutControlItem();
			lciValidityTo = new LayoutControlItem();
			layoutControlItem6 = new LayoutControlItem();
			lciValidityFrom = new LayoutControlItem();
			layoutControlItem3 = new LayoutControlItem();
			emptySpaceItem3 = new EmptySpaceItem();
			lblItemMessage = new SimpleLabelItem();
			lciMenu = new LayoutControlItem();
			emptySpaceItem4 = new EmptySpaceItem();
			((ISupportInitialize)pnlControls).BeginInit();
			pnlControls.SuspendLayout();
			((ISupportInitialize)grdSupplements).BeginInit();
			((ISupportInitialize)vwSupplements).BeginInit();
			((ISupportInitialize)layoutControl1).BeginInit();
			layoutControl1.SuspendLayout();
			((ISupportInitialize)cmbMenu.Properties).BeginInit();
			((ISupportInitialize)cmbArticleMenu.Properties).BeginInit();
			((ISupportInitialize)cmbArticleSupplement.Properties).BeginInit();
			((ISupportInitialize)cmbPriceLevel.Properties).BeginInit();
			((ISupportInitialize)edValidityTo.Properties.CalendarTimeProperties).BeginInit();
			((ISupportInitialize)edValidityTo.Properties).BeginInit();
			((ISupportInitialize)edValidityFrom.Properties.CalendarTimeProperties).BeginInit();
			((ISupportInitialize)edValidityFrom.Properties).BeginInit();
			((ISupportInitialize)layoutControlGroup1).BeginInit();
			((ISupportInitialize)layoutControlItem1).BeginInit();
			((ISupportInitialize)layoutControlItem2).BeginInit();
			((ISupportInitialize)emptySpaceItem1).BeginInit();
			((ISupportInitialize)emptySpaceItem2).BeginInit();
			((ISupportInitialize)lciArticleMenu).BeginInit();
			((ISupportInitialize)lciArticleSupplement).BeginInit();
			((ISupportInitialize)lciPriceLevel).BeginInit();
			((ISupportInitialize)lciValidityTo).BeginInit();
			((ISupportInitialize)layoutControlItem6).BeginInit();
			((ISupportInitialize)lciValidityFrom).BeginInit();
			((ISupportInitialize)layoutControlItem3).BeginInit();
			((ISupportInitialize)emptySpaceItem3).BeginInit();
			((ISupportInitialize)lblItemMessage).BeginInit();
			((ISupportInitialize)lciMenu).BeginInit();
			((ISupportInitialize)emptySpaceItem4).BeginInit();
			SuspendLayout();
			// 
			// pnlControls
			// 
			pnlControls.Controls.Add(layoutControl1);
			pnlControls.Location = new Point(0, 0);
			pnlControls.Size = new Size(892, 573);
			// 
			// dbController
			// 
			dbController.MaxSearchRecords = 10000;
			dbController.MultipleSelection = false;
			dbController.AssignUnboundedControls += new TableHandlingEvent(dbController_AssignUnboundedControls);
			dbController.CheckUserInput += new CheckUserInputEvent(dbController_CheckUserInput);
			// 
			// grdSupplements
			// 
			grdSupplements.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			grdSupplements.CanMerge = false;
			grdSupplements.ChildGrids = new DbGrid[0];
			grdSupplements.DbColumns.AddRange(new GridColumnData[] {
				new GridColumnData("MENU_ID", "Menu", new string[] {
					"SELECT m1.id, m1.code, m1.description",
					"FROM menus m1",
					"WHERE 1 = 1",
					"AND m1.is_valid = 1",
					"AND m1.menu_type != 2 ",
					"!!VisibilityChildFilter(m1.)",
					"ORDER BY m1.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Alphanumeric),
				new GridColumnData("ARTICLE_ID", "Article", new string[] {
					"SELECT a1.id, a1.code, a1.description",
					"FROM articles a1",
					"WHERE 1 = 1",
					" AND a1.is_addition = 0",
					" AND a1.is_supplement = 0",
					"!!VisibilityChildFilter(a1.)",
					"ORDER BY a1.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Alphanumeric),
				new GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
					"SELECT pricelevels.id, pricelevels.code, pricelevels.description, !!ReadOnlyVisibility(pricelevels.)",
					"FROM pricelevels",
					"WHERE 1 = 1",
					"!!VisibilityChildFilter(pricelevels.)",
					"ORDER BY pricelevels.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Alphanumeric),
				new GridColumnData("SUPPLEMENT_ID", "Supplement article", new string[] {
					"SELECT a2.id, a2.code, a2.description",
					"FROM articles a2",
					"WHERE 1 = 1",
					"  AND a2.is_supplement = 1",
					"!!VisibilityChildFilter(a2.)",
					"ORDER BY a2.code"}, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.String, false, DbSortMode.Alphanumeric),
				new GridColumnData("PRICE", "Price", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Float, false, DbSortMode.Default),
				new GridColumnData("VALID_FROM", "Valid From", null, DbSearchMode.Like, null, "\"\"", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Date, false, DbSortMode.Default),
				new GridColumnData("VALID_TO", "Valid To", null, DbSearchMode.Like, null, "\"\"", null, false, int.MaxValue, ColumnModes.Normal, null, Color.Red, GridColumnFieldTypes.Date, false, DbSortMode.Default),
				new GridColumnData("IS_INVALID_MENU", "Is Invalid Menu", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, new string[] {
					"CASE WHEN m1.menu_type = 2 THEN 1 ELSE 0 END as IS_INVALID_MENU"}, Color.Red, GridColumnFieldTypes.String, true, DbSortMode.Default),
				new GridColumnData("IS_INVALID_SUPPLEMENT", "Is Invalid Supplement", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal, new string[] {
					"CASE WHEN a2.is_supplement = 0 THEN 1 ELSE 0 END IS_INVALID_SUPPLEMENT"}, Color.Red, GridColumnFieldTypes.String, true, DbSortMode.Default),
				new GridColumnData("READONLY", "Read Only", null, DbSearchMode.Like, null, "", null, false, int.MaxValue, ColumnModes.Normal | ColumnModes.Normal, new string[] {
					"!!ReadOnlyVisibility(m1.)"}, Color.Red, GridColumnFieldTypes.Bool, true, DbSortMode.Default)});
			grdSupplements.DbController = dbController;
			grdSupplements.DbTableName = "SUPPLEMENTS";
			grdSupplements.EmbeddedNavigator.Buttons.Append.Visible = false;
			grdSupplements.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			grdSupplements.EmbeddedNavigator.Buttons.Edit.Visible = false;
			grdSupplements.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			grdSupplements.EmbeddedNavigator.Buttons.Next.Visible = false;
			grdSupplements.EmbeddedNavigator.Buttons.Prev.Visible = false;
			grdSupplements.EmbeddedNavigator.Buttons.Remove.Visible = false;
			grdSupplements.EmbeddedNavigator.CustomButtons.AddRange(new NavigatorCustomButton[] {
				new NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
			grdSupplements.ExtraFilter = new string[] { "!!VisibilityChildFilter(m1.)" };
			grdSupplements.Location = new Point(12, 110);
			grdSupplements.MainView = vwSupplements;
			grdSupplements.Name = "grdSupplements";
			grdSupplements.OrderBy = "MENU_ID";
			grdSupplements.Size = new Size(864, 384);
			grdSupplements.TabIndex = 0;
			grdSupplements.ToolTipController = toolTipController;
			grdSupplements.UseEmbeddedNavigator = true;
			grdSupplements.ViewCollection.AddRange(new BaseView[] { vwSupplements });
			grdSupplements.BeforeDeleteRow += new DbGrid.BeforeDeleteRowDelegate(grdSupplements_BeforeDeleteRow);
			// 
			// vwSupplements
			// 
			vwSupplements.GridControl = grdSupplements;
			vwSupplements.Name = "vwSupplements";
			vwSupplements.OptionsCustomization.AllowColumnMoving = false;
			vwSupplements.OptionsCustomization.AllowGroup = false;
			vwSupplements.OptionsFilter.AllowColumnMRUFilterList = false;
			vwSupplements.OptionsFilter.AllowMRUFilterList = false;
			vwSupplements.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
			vwSupplements.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
			vwSupplements.OptionsView.ShowGroupPanel = false;
			vwSupplements.CustomDrawCell += new RowCellCustomDrawEventHandler(vwSupplements_CustomDrawCell);
			vwSupplements.CustomRowCellEdit += new CustomRowCellEditEventHandler(vwSupplements_CustomRowCellEdit);
			vwSupplements.ShowingEditor += new CancelEventHandler(vwSupplements_ShowingEditor);
			vwSupplements.InvalidRowException += new InvalidRowExceptionEventHandler(vwSupplements_InvalidRowException);
			vwSupplements.ValidateRow += new ValidateRowEventHandler(vwSupplements_ValidateRow);
			vwSupplements.ShowFilterPopupListBox += new FilterPopupListBoxEventHandler(vwSupplements_ShowFilterPopupListBox);
			vwSupplements.ValidatingEditor += new BaseContainerValidateEditorEventHandler(vwSupplements_ValidatingEditor);
			// 
			// toolTipController
			// 
			toolTipController.AutoPopDelay = 20000;
			toolTipController.ToolTipType = ToolTipType.SuperTip;
			toolTipController.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(toolTipController_GetActiveObjectInfo);
			// 
			// btnWizard
			// 
			btnWizard.Location = new Point(12, 535);
			btnWizard.Name = "btnWizard";
			btnWizard.Size = new Size(201, 22);
			btnWizard.StyleController = layoutControl1;
			btnWizard.TabIndex = 3;
			btnWizard.Text = "Definitions wizard";
			btnWizard.Click += new EventHandler(btnWizard_Click);
			// 
			// layoutControl1
			// 
			layoutControl1.Controls.Add(grdSupplements);
			layoutControl1.Controls.Add(btnWizard);
			layoutControl1.Controls.Add(cmbMenu);
			layoutControl1.Controls.Add(cmbArticleMenu);
			layoutControl1.Controls.Add(cmbArticleSupplement);
			layoutControl1.Controls.Add(btnLoadGrid);
			layoutControl1.Controls.Add(cmbPriceLevel);
			layoutControl1.Controls.Add(edValidityTo);
			layoutControl1.Controls.Add(edValidityFrom);
			layoutControl1.Controls.Add(btnClearFilters);
			layoutControl1.Dock = DockStyle.Fill;
			layoutControl1.Location = new Point(2, 2);
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(945, 310, 650, 400);
			layoutControl1.Root = layoutControlGroup1;
			layoutControl1.Size = new Size(888, 569);
			layoutControl1.TabIndex = 5;
			// 
			// cmbMenu
			// 
			cmbMenu.AlphanumericSort = true;
			cmbMenu.ComboFillSql = new string[] {
				"SELECT m1.id, m1.code, m1.description",
				"FROM menus m1",
				"WHERE 1 = 1",
				"!!VisibilityChildFilter(m1.)",
				"ORDER BY m1.code"};
			cmbMenu.DbController = null;
			cmbMenu.DbFieldName = null;
			cmbMenu.EditWidth = 80;
			cmbMenu.Location = new Point(230, 12);
			cmbMenu.Name = "cmbMenu";
			cmbMenu.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			cmbMenu.SearchColumnNames = new string[] { "Code", "Description" };
			cmbMenu.Size = new Size(212, 20);
			cmbMenu.StyleController = layoutControl1;
			cmbMenu.TabIndex = 5;
			cmbMenu.ToOpenFormName = null;
			// 
			// cmbArticleMenu
			// 
			cmbArticleMenu.AlphanumericSort = true;
			cmbArticleMenu.ComboFillSql = new string[] {
				"SELECT a1.id, a1.code, a1.description FROM articles a1",
				"WHERE 1 = 1 AND a1.is_addition = 0 AND a1.is_supplement = 0",
				"!!VisibilityChildFilter(a1.)ORDER BY a1.code"};
			cmbArticleMenu.DbController = null;
			cmbArticleMenu.DbFieldName = null;
			cmbArticleMenu.EditWidth = 80;
			cmbArticleMenu.Location = new Point(664, 12);
			cmbArticleMenu.Name = "cmbArticleMenu";
			cmbArticleMenu.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			cmbArticleMenu.SearchColumnNames = new string[] { "Code", "Description" };
			cmbArticleMenu.Size = new Size(212, 20);
			cmbArticleMenu.StyleController = layoutControl1;
			cmbArticleMenu.TabIndex = 6;
			cmbArticleMenu.ToOpenFormName = null;
			// 
			// cmbArticleSupplement
			// 
			cmbArticleSupplement.AlphanumericSort = true;
			cmbArticleSupplement.ComboFillSql = new string[] {
				"SELECT a2.id, a2.code, a2.description",
				"FROM articles a2",
				"WHERE 1 = 1",
				"AND a2.is_supplement = 1",
				"!!VisibilityChildFilter(a2.)",
				"ORDER BY a2.code"};
			cmbArticleSupplement.DbController = null;
			cmbArticleSupplement.DbFieldName = null;
			cmbArticleSupplement.EditWidth = 80;
			cmbArticleSupplement.Location = new Point(664, 36);
			cmbArticleSupplement.Name = "cmbArticleSupplement";
			cmbArticleSupplement.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			cmbArticleSupplement.SearchColumnNames = new string[] { "Code", "Description" };
			cmbArticleSupplement.Size = new Size(212, 20);
			cmbArticleSupplement.StyleController = layoutControl1;
			cmbArticleSupplement.TabIndex = 7;
			cmbArticleSupplement.ToOpenFormName = null;
			// 
			// btnLoadGrid
			// 
			btnLoadGrid.Location = new Point(12, 84);
			btnLoadGrid.Name = "btnLoadGrid";
			btnLoadGrid.Size = new Size(124, 22);
			btnLoadGrid.StyleController = layoutControl1;
			btnLoadGrid.TabIndex = 8;
			btnLoadGrid.Text = "Load grid";
			btnLoadGrid.Click += new EventHandler(btnLoadGrid_Click);
			// 
			// cmbPriceLevel
			// 
			cmbPriceLevel.AlphanumericSort = true;
			cmbPriceLevel.ComboFillSql = new string[] {
				"SELECT pricelevels.id, pricelevels.code, pricelevels.description",
				"FROM pricelevels",
				"ORDER BY pricelevels.code"};
			cmbPriceLevel.DbController = null;
			cmbPriceLevel.DbFieldName = null;
			cmbPriceLevel.EditWidth = 80;
			cmbPriceLevel.Location = new Point(664, 60);
			cmbPriceLevel.Name = "cmbPriceLevel";
			cmbPriceLevel.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			cmbPriceLevel.SearchColumnNames = new string[] { "Code", "Description" };
			cmbPriceLevel.Size = new Size(212, 20);
			cmbPriceLevel.StyleController = layoutControl1;
			cmbPriceLevel.TabIndex = 9;
			cmbPriceLevel.ToOpenFormName = null;
			// 
			// edValidityTo
			// 
			edValidityTo.EditValue = null;
			edValidityTo.Location = new Point(230, 60);
			edValidityTo.Name = "edValidityTo";
			edValidityTo.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			edValidityTo.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			edValidityTo.Size = new Size(212, 20);
			edValidityTo.StyleController = layoutControl1;
			edValidityTo.TabIndex = 10;
			// 
			// edValidityFrom
			// 
			edValidityFrom.EditValue = null;
			edValidityFrom.Location = new Point(230, 36);
			edValidityFrom.Name = "edValidityFrom";
			edValidityFrom.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			edValidityFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			edValidityFrom.Size = new Size(212, 20);
			edValidityFrom.StyleController = layoutControl1;
			edValidityFrom.TabIndex = 11;
			// 
			// btnClearFilters
			// 
			btnClearFilters.Location = new Point(140, 84);
			btnClearFilters.Name = "btnClearFilters";
			btnClearFilters.Size = new Size(134, 22);
			btnClearFilters.StyleController = layoutControl1;
			btnClearFilters.TabIndex = 12;
			btnClearFilters.Text = "Clear filters";
			btnClearFilters.Click += new EventHandler(btnClearFilters_Click);
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.CustomizationFormText = "Root";
			layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
				layoutControlItem1,
				layoutControlItem2,
				emptySpaceItem1,
				emptySpaceItem2,
				lciArticleMenu,
				lciArticleSupplement,
				lciPriceLevel,
				lciValidityTo,
				layoutControlItem6,
				lciValidityFrom,
				layoutControlItem3,
				emptySpaceItem3,
				lblItemMessage,
				lciMenu,
				emptySpaceItem4});
			layoutControlGroup1.Name = "Root";
			layoutControlGroup1.Size = new Size(888, 569);
			layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = grdSupplements;
			layoutControlItem1.CustomizationFormText = "layoutControlItem1";
			layoutControlItem1.Location = new Point(0, 98);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new Size(868, 388);
			layoutControlItem1.Text = " ";
			layoutControlItem1.TextSize = new Size(0, 0);
			layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			layoutControlItem2.Control = btnWizard;
			layoutControlItem2.ControlAlignment = ContentAlignment.BottomLeft;
			layoutControlItem2.CustomizationFormText = "layoutControlItem2";
			layoutControlItem2.Location = new Point(0, 523);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Size = new Size(205, 26);
			layoutControlItem2.Text = " ";
			layoutControlItem2.TextSize = new Size(0, 0);
			layoutControlItem2.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			emptySpaceItem1.AllowHotTrack = false;
			emptySpaceItem1.CustomizationFormText = "Empty";
			emptySpaceItem1.Location = new Point(434, 486);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new Size(434, 63);
			emptySpaceItem1.Text = "Empty";
			emptySpaceItem1.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem2
			// 
			emptySpaceItem2.AllowHotTrack = false;
			emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
			emptySpaceItem2.Location = new Point(0, 486);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.Size = new Size(434, 20);
			emptySpaceItem2.Text = " ";
			emptySpaceItem2.TextSize = new Size(0, 0);
			// 
			// lciArticleMenu
			// 
			lciArticleMenu.Control = cmbArticleMenu;
			lciArticleMenu.Location = new Point(434, 0);
			lciArticleMenu.Name = "lciArticleMenu";
			lciArticleMenu.Size = new Size(434, 24);
			lciArticleMenu.Text = "Menu article";
			lciArticleMenu.TextAlignMode = TextAlignModeItem.CustomSize;
			lciArticleMenu.TextSize = new Size(188, 13);
			lciArticleMenu.TextToControlDistance = 30;
			// 
			// lciArticleSupplement
			// 
			lciArticleSupplement.Control = cmbArticleSupplement;
			lciArticleSupplement.Location = new Point(434, 24);
			lciArticleSupplement.Name = "lciArticleSupplement";
			lciArticleSupplement.Size = new Size(434, 24);
			lciArticleSupplement.Text = "Supplement article";
			lciArticleSupplement.TextAlignMode = TextAlignModeItem.CustomSize;
			lciArticleSupplement.TextSize = new Size(188, 13);
			lciArticleSupplement.TextToControlDistance = 30;
			// 
			// lciPriceLevel
			// 
			lciPriceLevel.Control = cmbPriceLevel;
			lciPriceLevel.Location = new Point(434, 48);
			lciPriceLevel.Name = "lciPriceLevel";
			lciPriceLevel.Size = new Size(434, 24);
			lciPriceLevel.Text = "Price level";
			lciPriceLevel.TextAlignMode = TextAlignModeItem.CustomSize;
			lciPriceLevel.TextSize = new Size(188, 13);
			lciPriceLevel.TextToControlDistance = 30;
			// 
			// lciValidityTo
			// 
			lciValidityTo.Control = edValidityTo;
			lciValidityTo.Location = new Point(0, 48);
			lciValidityTo.Name = "lciValidityTo";
			lciValidityTo.Size = new Size(434, 24);
			lciValidityTo.Text = "Validity to";
			lciValidityTo.TextAlignMode = TextAlignModeItem.CustomSize;
			lciValidityTo.TextSize = new Size(188, 13);
			lciValidityTo.TextToControlDistance = 30;
			// 
			// layoutControlItem6
			// 
			layoutControlItem6.Control = btnLoadGrid;
			layoutControlItem6.Location = new Point(0, 72);
			layoutControlItem6.Name = "layoutControlItem6";
			layoutControlItem6.Size = new Size(128, 26);
			layoutControlItem6.TextSize = new Size(0, 0);
			layoutControlItem6.TextVisible = false;
			// 
			// lciValidityFrom
			// 
			lciValidityFrom.Control = edValidityFrom;
			lciValidityFrom.Location = new Point(0, 24);
			lciValidityFrom.Name = "lciValidityFrom";
			lciValidityFrom.Size = new Size(434, 24);
			lciValidityFrom.Text = "Validiy from";
			lciValidityFrom.TextAlignMode = TextAlignModeItem.CustomSize;
			lciValidityFrom.TextSize = new Size(188, 13);
			lciValidityFrom.TextToControlDistance = 30;
			// 
			// layoutControlItem3
			// 
			layoutControlItem3.Control = btnClearFilters;
			layoutControlItem3.Location = new Point(128, 72);
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.Size = new Size(138, 26);
			layoutControlItem3.TextSize = new Size(0, 0);
			layoutControlItem3.TextVisible = false;
			// 
			// emptySpaceItem3
			// 
			emptySpaceItem3.AllowHotTrack = false;
			emptySpaceItem3.Location = new Point(266, 72);
			emptySpaceItem3.Name = "emptySpaceItem3";
			emptySpaceItem3.Size = new Size(602, 26);
			emptySpaceItem3.TextSize = new Size(0, 0);
			// 
			// lblItemMessage
			// 
			lblItemMessage.AllowHotTrack = false;
			lblItemMessage.AppearanceItemCaption.FontStyleDelta = FontStyle.Bold;
			lblItemMessage.AppearanceItemCaption.Options.UseFont = true;
			lblItemMessage.Location = new Point(0, 506);
			lblItemMessage.Name = "lblItemMessage";
			lblItemMessage.Size = new Size(434, 17);
			lblItemMessage.Text = "The number of records in the grid is limited to 1000";
			lblItemMessage.TextSize = new Size(288, 13);
			// 
			// lciMenu
			// 
			lciMenu.Control = cmbMenu;
			lciMenu.Location = new Point(0, 0);
			lciMenu.Name = "lciMenu";
			lciMenu.Size = new Size(434, 24);
			lciMenu.Text = "Menu";
			lciMenu.TextAlignMode = TextAlignModeItem.CustomSize;
			lciMenu.TextSize = new Size(188, 13);
			lciMenu.TextToControlDistance = 30;
			// 
			// emptySpaceItem4
			// 
			emptySpaceItem4.AllowHotTrack = false;
			emptySpaceItem4.Location = new Point(205, 523);
			emptySpaceItem4.Name = "emptySpaceItem4";
			emptySpaceItem4.Size = new Size(229, 26);
			emptySpaceItem4.TextSize = new Size(0, 0);
			// 
			// SupplementsForm
			// 
			AutoScaleDimensions = new SizeF(96f, 96f);
			ClientSize = new Size(892, 573);
			EnableToolbarClean = false;
			EnableToolbarDelete = false;
			EnableToolbarInsert = false;
			EnableToolbarSearch = false;
			Icon = (Icon)resources.GetObject("$this.Icon");
			MenuText = "Supplements";
			Name = "SupplementsForm";
			RelativeItemTypeName = "";
			RibbonBigButton = true;
			RibbonPageGroupName = "Sale items";
			RibbonPageName = "Sale items";
			Text = "Supplements definition";
			Load += new EventHandler(SupplementsForm_Load);
			Shown += new EventHandler(SupplementsForm_Shown);
			((ISupportInitialize)pnlControls).EndInit();
			pnlControls.ResumeLayout(false);
			((ISupportInitialize)grdSupplements).EndInit();
			((ISupportInitialize)vwSupplements).EndInit();
			((ISupportInitialize)layoutControl1).EndInit();
			layoutControl1.ResumeLayout(false);
			((ISupportInitialize)cmbMenu.Properties).EndInit();
			((ISupportInitialize)cmbArticleMenu.Properties).EndInit();
			((ISupportInitialize)cmbArticleSupplement.Properties).EndInit();
			((ISupportInitialize)cmbPriceLevel.Properties).EndInit();
			((ISupportInitialize)edValidityTo.Properties.CalendarTimeProperties).EndInit();
			((ISupportInitialize)edValidityTo.Properties).EndInit();
			((ISupportInitialize)edValidityFrom.Properties.CalendarTimeProperties).EndInit();
			((ISupportInitialize)edValidityFrom.Properties).EndInit();
			((ISupportInitialize)layoutControlGroup1).EndInit();
			((ISupportInitialize)layoutControlItem1).EndInit();
			((ISupportInitialize)layoutControlItem2).EndInit();
			((ISupportInitialize)emptySpaceItem1).EndInit();
			((ISupportInitialize)emptySpaceItem2).EndInit();
			((ISupportInitialize)lciArticleMenu).EndInit();
			((ISupportInitialize)lciArticleSupplement).EndInit();
			((ISupportInitialize)lciPriceLevel).EndInit();
			((ISupportInitialize)lciValidityTo).EndInit();
			((ISupportInitialize)layoutControlItem6).EndInit();
			((ISupportInitialize)lciValidityFrom).EndInit();
			((ISupportInitialize)layoutControlItem3).EndInit();
			((ISupportInitialize)emptySpaceItem3).EndInit();
			((ISupportInitialize)lblItemMessage).EndInit();
			((ISupportInitialize)lciMenu).EndInit();
			((ISupportInitialize)emptySpaceItem4).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
