/*
 * Edits permission profile records through the inherited dbController, which calls the handlers
 * wired in InitializeComponent. The admin and till tabs show in-memory DataTables built from the
 * static permission lists. Each row is capped by the operator's own permission, overlaid with the
 * profile's stored child rows on load and written back on save. The field tab is a DbGrid on
 * FIELD_PERMISSIONS whose form and control cells use combos created at Load. Access-level checks
 * block editing, creating or deleting a profile at or above the operator's level, and password
 * policy changes are confirmed and logged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QUAVORIX.Admin.Components;
using QUAVORIX.DbHelper;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using QUAVORIX.Utilities;
using QUAVORIX.SharedData.DbData;
using DevExpress.XtraGrid.Views.Base;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using QUAVORIX.Translation;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;

namespace QUAVORIX.Admin
{
  /// <summary>
  /// Each selected profile is one controller record, and the admin and till grids are rebuilt for
  /// every record the controller shows.
  /// </summary>
  public class PermissionProfilesForm : FormBase
  {
    protected QUAVORIXLabelControl lblDescription;
    protected QUAVORIXLabelControl lblCode;
    protected DbMultiLanguageEdit edDescription;
    protected DbTextEdit edCode;
    protected DbTextEdit edAccessLevel;
    protected QUAVORIXLabelControl lblAccessLevel;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwAdminPermissions;
    protected DevExpress.XtraGrid.GridControl grdAdminPermissions;
    protected DevExpress.XtraGrid.Columns.GridColumn colAdminDescription;
    protected DevExpress.XtraGrid.Columns.GridColumn colAdminvalue;
    protected DevExpress.XtraGrid.GridControl grdTillPermissions;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwTillPermissions;
    protected DevExpress.XtraGrid.Columns.GridColumn colTillDescription;
    protected DevExpress.XtraGrid.Columns.GridColumn colTillPermission;
    protected DevExpress.XtraGrid.Columns.GridColumn colTillPermissionMaxOccurrences;
    protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit riMaxOccurrences;
    protected DevExpress.XtraTab.XtraTabControl tabPermissions;
    protected DevExpress.XtraTab.XtraTabPage tabAdminPermissions;
    protected DevExpress.XtraTab.XtraTabPage tabTillPermissions;
    protected DevExpress.XtraTab.XtraTabPage tabFieldPermissions;
    protected DbGrid grdFieldPermissions;
    protected DevExpress.XtraGrid.Views.Grid.GridView vwFieldPermissions;
    protected DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
    /// <summary>
    /// Holds one row per admin function, with the columns made in SetupTable. Each SetupGrids call
    /// replaces it with a new instance, and its table name is also the child table name used to
    /// read and save stored values.
    /// </summary>
    protected DataTable adminTable;
    /// <summary>
    /// Same layout as adminTable, for till functions, with max_occurrences editable in the grid.
    /// </summary>
    protected DataTable tillTable;
    /// <summary>
    /// Created in PermissionProfilesForm_Load and filled by LoadFormsName; its items show the short
    /// form name and carry the full name as their value.
    /// </summary>
    private GridComboBox comboFormsName;
    /// <summary>
    /// Shared by every row of the field grid, so it is refilled with the current row's form
    /// controls before each lookup or edit.
    /// </summary>
    private GridComboBox comboControlsName;
    protected DevExpress.XtraEditors.SimpleButton btnCopyFieldPemissions;
    protected DbSearchComboBox cbPasswordPolicy;
    protected QUAVORIXLabelControl lblPasswordPolicy;
    protected DbSearchComboBox cbVisibilityCriteria;
    protected QUAVORIXLabelControl lblVisibilityCriteria;

    /// <summary>
    /// Zero until the first CalcRowHeight call; while it is zero, the header guard in
    /// grid_MouseClick lets every click through.
    /// </summary>
    int rowHeight;
    /// <summary>
    /// Set in BeforeInsert and cleared in AfterInsert; CheckUserInput reads it to tell an insert
    /// from an update.
    /// </summary>
    bool _insertRecordInCourse;
    private System.ComponentModel.IContainer components = null;

    public PermissionProfilesForm()
    {
      // The macro needs the logged-in operator, and it is set before the designer wires up the
      // search statement that uses !!ReadOnlyPermissionProfile.
      if (Globals.Operator != null)
        UpdateReadonlyProfilesMacro();

      InitializeComponent();
    }

    /// <summary>
    /// Publishes the ReadOnlyPermissionProfile macro, built from the ReadOnlyVisibility macro and
    /// the operator's access level, so the profile search can mark read-only rows.
    /// </summary>
    private void UpdateReadonlyProfilesMacro()
    {
      // The value returned by LoadPermissions for the operator's profile is used as the operator's
      // access level.
      int accessLevel = Admin.LoadPermissions(Convert.ToInt32(Globals.Operator["permission_profile_id"]));
      System.Collections.Specialized.StringCollection itemsProfileLevels = new System.Collections.Specialized.StringCollection();
      string profilesLevel = "";
      // An administrator gets no level filter.
      if (accessLevel != Admin.AdministratorPermissionProfileLevel)
      {
        itemsProfileLevels.Add(accessLevel.ToString());
        profilesLevel = SqlHelper.GetFilterList(itemsProfileLevels, "access_level", false, false);
      }

      //update ReadOnlyPermissionProfile macro
      string readOnlyVisibility = SqlParser.Macros["ReadOnlyVisibility"];
      string readOnlyPermissionProfile;
      // With no visibility macro, a constant '0' READONLY column keeps the
      // search statement's column list the same.
      if (string.IsNullOrEmpty(readOnlyVisibility))
      {
        readOnlyPermissionProfile = " CAST('0' AS VARCHAR(1)) AS READONLY ";
      }
      else if (!string.IsNullOrEmpty(profilesLevel))
      {
        // The "{0}" in the macro is replaced by the access-level filter plus " AND ". This lets
        // the read-only column flag profiles at the operator's own level.
        readOnlyPermissionProfile = readOnlyVisibility.Replace("{0}", profilesLevel + " AND ");
      }
      else
        readOnlyPermissionProfile = readOnlyVisibility;

      // The macro is kept in SqlParser, so statements expanded after this call see this text
      // wherever !!ReadOnlyPermissionProfile appears.
      SqlParser.AddMacro("ReadOnlyPermissionProfile", readOnlyPermissionProfile);
    }

    /// <summary>
    /// Gives the translated label for a permission. Yes/no functions have two labels: NoAccess is
    /// Denied and every other value is Allowed. Other functions have three labels, and FullAccess
    /// and any value not listed fall to the default label.
    /// </summary>
    string PermissionString(Permissions permission, bool boolean)
    {
      if (boolean)
      {
        if (permission == Permissions.NoAccess)
        {
          return Trl.T("Denied");
        }
        else
        {
          return Trl.T("Allowed");
        }
      }
      switch (permission)
      {
        case Permissions.NoAccess:
          return Trl.T("No access");
        case Permissions.ReadOnly:
          return Trl.T("Read only");
        default:
          return Trl.T("Full access");
      }
    }

    /// <summary>
    /// Adds the grid columns to table and one row per Permission in list. permission holds the
    /// current value, max_permission the ceiling the click cycle cannot pass, and string_permission
    /// the text shown in the grid. Columns are added on every call, so table must be new.
    /// </summary>
    void SetupTable(DataTable table, List<Permission> list)
    {
      table.Columns.Add("function_name", typeof(string));
      table.Columns.Add("description", typeof(string));
      table.Columns.Add("boolean", typeof(bool));
      table.Columns.Add("string_permission", typeof(string));
      table.Columns.Add("max_permission", typeof(Permissions));
      table.Columns.Add("permission", typeof(Permissions));
      table.Columns.Add("limited_occurrences", typeof(bool));
      table.Columns.Add("max_occurrences", typeof(int));
      // The operator's profile is read once per table to get its access level; without an operator
      // or a profile record the level stays 0.
      int adminProfileLevel = 0;
      DbDataRecord operatorProfile = null;
      if (Globals.Operator != null)
        operatorProfile = Globals.SelectRecord("permission_profiles", Globals.Operator.GetPrimaryKey("permission_profile_id"));
      if (operatorProfile != null)
        adminProfileLevel = operatorProfile.GetPrimaryKey("access_level");

      foreach (Permission p in list)
      {
        DataRow row = table.NewRow();
        row["description"] = p.Description;
        row["function_name"] = p.FunctionName;
        row["boolean"] = p.Boolean;
        row["limited_occurrences"] = p.LimitedOccurrences;
        // A null MaxOccurrences leaves the cell as DBNull, which shows as empty.
        if (p.MaxOccurrences != null)
          row["max_occurrences"] = p.MaxOccurrences;

        Permissions permission;
        // An administrator operator gets Granted as the ceiling for every function. Any other
        // operator's own permission becomes the ceiling, and the grid can never raise a profile
        // above it.
        if (adminProfileLevel == Admin.AdministratorPermissionProfileLevel)
        {
          permission = Permissions.FullAccess;
        }
        else
        {
          // The DataTable name is passed as the permission category, so the table names set in
          // SetupGrids must match the stored permission tables.
          permission = Admin.GetPermission(table.TableName, p.FunctionName);
        }
        // A yes/no function reads Allowed at ReadOnly, so a Granted ceiling is lowered to
        // ReadOnly. The click cycle then only moves between Denied and Allowed, because Granted is
        // above the ceiling and drops back to None.
        if (p.Boolean && permission == Permissions.FullAccess)
        {
          permission = Permissions.ReadOnly;
        }
        row["max_permission"] = permission;
        // A new row starts at its ceiling. AssignGridValues then overwrites the rows that have a
        // stored value.
        row["permission"] = permission;
        row["string_permission"] = PermissionString(permission, p.Boolean);
        table.Rows.Add(row);
      }
    }

    /// <summary>
    /// Builds fresh admin and till tables and binds them, so any earlier grid edits are dropped.
    /// The field grid takes its rows through its DbController binding, so only its form combo is
    /// refilled here.
    /// </summary>
    void SetupGrids()
    {
      adminTable = new DataTable("admin_permissions");
      SetupTable(adminTable, Admin.AdminPermissionList);
      grdAdminPermissions.DataSource = adminTable;
      // BestFitColumns runs after binding so that widths fit the loaded descriptions.
      vwAdminPermissions.BestFitColumns();

      tillTable = new DataTable("till_permissions");
      SetupTable(tillTable, Admin.TillPermissionList);
      grdTillPermissions.DataSource = tillTable;
      vwTillPermissions.BestFitColumns();

      LoadFormsName(Admin.AdminFormList);
      vwFieldPermissions.BestFitColumns();
    }

    /// <summary>
    /// Loads the profile's stored admin and till permission rows as child tables of the record,
    /// selected by record.ID. AddOrReplaceTable makes a reload replace the tables rather than add
    /// to them.
    /// </summary>
    void dbController_LoadExtraRecordData(DbDataRecord record)
    {
      record.AddOrReplaceTable(Globals.SelectTable(String.Format("SELECT * FROM admin_permissions WHERE permission_profile_id={0}", record.ID)));
      record.AddOrReplaceTable(Globals.SelectTable(String.Format("SELECT * FROM till_permissions WHERE permission_profile_id={0}", record.ID)));
    }

    /// <summary>
    /// Overlays the stored permissions of record onto the grid rows built by SetupTable, using the
    /// child table whose name matches the grid table's name.
    /// </summary>
    void AssignGridValues(DataTable gridTable, DbDataRecord record)
    {
      DbDataTable table = record.GetTable(gridTable.TableName);
      if (table == null)
      { 
        // The child tables are loaded on demand when the record was handed over without them.
        this.dbController_LoadExtraRecordData(record); 
        table = record.GetTable(gridTable.TableName);  
      }

      // Stored rows are matched to grid rows by function_name. Stored functions with no grid row
      // are ignored, and grid rows with no stored row keep their ceiling value.
      for (int i = 0; i < table.RecordCount; i++)
      {
        DbDataRecord funcRecord = table.GetRecord(i);
        string funcName = (String)funcRecord["function_name"];
        // Going through ToString lets the stored permission parse whether it comes back as a
        // number or as an enum name.
        Permissions permission = (Permissions)Enum.Parse(typeof(Permissions), funcRecord["permission"].ToString());

        foreach (DataRow row in gridTable.Rows)
        {
          // Function names are compared exactly, so the match is case-sensitive.
          if ((String)row["function_name"] == funcName)
          {
            row["permission"] = permission;
            // string_permission is refreshed with the stored value so the shown text follows the
            // row's boolean type.
            row["string_permission"] = PermissionString(permission, (bool)row["boolean"]);

            // max_occurrences is copied only when the stored record has that field, so tables
            // without it still load.
            if (!funcRecord.FieldPresent("max_occurrences"))
            { break; }

            row["max_occurrences"] = funcRecord["max_occurrences"];

            break;
          }
        }
      }
    }

    /// <summary>
    /// Changes only the text shown in the field grid; the stored form and control values stay full
    /// names.
    /// </summary>
    private void VwFieldPermissions_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
    {
      var vw = sender as GridView;

      if (vw != null)
      {
        // The event gives a data source index, which is turned into a row handle to read the row.
        DataRow selectedRow = vw.GetDataRow(vw.GetRowHandle(e.ListSourceRowIndex));
        if (selectedRow == null) return;
        // The control combo is reloaded for this row's form before lookup, because each row may
        // belong to a different form. Values are compared case-insensitively.
        if (e.Column.FieldName.ToUpper() == "CONTROL_NAME" && e.Value != null)
        {
          var formName = SafeConvert.ToString(selectedRow["form_name"]);
          FormControlsParser.Instance.InitCombo(comboControlsName, formName, DetailType.Name);
          // If no control item matches, DisplayText is set to null.
          e.DisplayText = comboControlsName.Items.Cast<ImageComboBoxItem>()
            .FirstOrDefault(ici => string.Equals(SafeConvert.ToString(ici.Value), SafeConvert.ToString(e.Value), StringComparison.InvariantCultureIgnoreCase))
            ?.Description;
        }
        else if (e.Column.FieldName.ToUpper() == "FORM_NAME" && e.Value != null)
        {
          // Only the last dot-separated part is shown. For example, "A.B.OrdersForm" shows as
          // "OrdersForm".
          var values = SafeConvert.ToString(selectedRow["form_name"]).Split('.');
          e.DisplayText = values[values.Length - 1];
        }
      }
    }

    /// <summary>
    /// Picks the editor for a field grid cell as it enters edit mode.
    /// </summary>
    private void VwFieldPermissions_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
    {
      var vw = sender as GridView;

      if (vw != null)
      {
        if (e.Column.FieldName.ToUpper() == "FORM_NAME")
        {
          // The form column always offers the full form list.
          e.RepositoryItem = comboFormsName;
        }
        else if (e.Column.FieldName.ToUpper() == "CONTROL_NAME")
        {
          DataRow selectedRow = vw.GetDataRow(e.RowHandle);
          if (selectedRow == null) return;
          // The control list is offered only after a form is chosen; until then the column keeps
          // its default editor.
          if (!string.IsNullOrEmpty(SafeConvert.ToString(selectedRow["FORM_NAME"])))
          {
            string cntrl = SafeConvert.ToString(selectedRow["FORM_NAME"]);
            FormControlsParser.Instance.InitCombo(comboControlsName, cntrl, DetailType.Name);
            e.RepositoryItem = comboControlsName;
          }
        }
      }
    }

    /// <summary>
    /// Refills the form combo from the keys of formsList, sorted by full name, so forms in the same
    /// namespace sit together.
    /// </summary>
    void LoadFormsName(Dictionary<string, string> formsList)
    {
      comboFormsName.Items.Clear();
      List<string> lstForms = formsList.Keys.ToList();
      lstForms.Sort();
      foreach (var frmName in lstForms)
      {
        var val = frmName.Split('.');
        // The item shows the short name but keeps the full name as its value, which is what gets
        // stored.
        comboFormsName.Items.Add(new ImageComboBoxItem(val[val.Length - 1], frmName));
      }
    }

    /// <summary>
    /// Called by the controller when a record is shown. It rebuilds the grids, sets the enabled
    /// state from the record's level, then loads the stored values.
    /// </summary>
    void dbController_AssignUnboundedControls(DbDataTable table)
    {
      // The grids are rebuilt on every record change, which throws away any unsaved grid edits
      // from the previous record.
      SetupGrids();

      // With no record, the grids stay at their ceiling defaults.
      if (table.RecordCount == 0)
        return;

      // Only the first record is used, since the controller is set to single selection.
      DbDataRecord record = table.GetRecord(0);
      // Everything is re-enabled first so that a read-only record shown earlier does not leave the
      // controls disabled for this one.
      this.edAccessLevel.Enabled = true;
      this.grdAdminPermissions.Enabled = true;
      this.grdTillPermissions.Enabled = true;
      this.grdFieldPermissions.Enabled = true;
      this.edDescription.Enabled = true;
      this.cbVisibilityCriteria.Enabled = true;
      this.edCode.Enabled = true;
      this.cbPasswordPolicy.Enabled = true;
      this.btnCopyFieldPemissions.Enabled = true;

      // A profile at or above the operator's level is shown but locked. Its grids are disabled, so
      // they take no clicks and grid_MouseClick cannot change them.
      if (!this.IsLevelManageable(SafeConvert.ToInt32(record["access_level"])))
      {
        this.edAccessLevel.Enabled = false;
        this.grdAdminPermissions.Enabled = false;
        this.grdTillPermissions.Enabled = false;
        this.grdFieldPermissions.Enabled = false;
        this.edDescription.Enabled = false;
        this.cbVisibilityCriteria.Enabled = false;
        this.edCode.Enabled = false;
        this.cbPasswordPolicy.Enabled = false;
        this.btnCopyFieldPemissions.Enabled = false;
      }

      // Stored values go over the fresh ceiling rows, admin first and then till; each table is
      // filled independently.
      AssignGridValues(this.adminTable, record);
      AssignGridValues(this.tillTable, record);
    }

    bool IsLevelManageable(int recordLevel)
    {
      // The operator profile is read from the database on each call, so a changed operator level
      // takes effect at once.
      int adminProfileLevel = 0;
      DbDataRecord operatorProfile = null;
      if (Globals.Operator != null)
        operatorProfile = Globals.SelectRecord("permission_profiles", Globals.Operator.GetPrimaryKey("permission_profile_id"));
      if (operatorProfile != null)
      {
        adminProfileLevel = operatorProfile.GetPrimaryKey("access_level");
        // The operator's level must be strictly greater than the record's level, unless the
        // operator is administrator. For example, level 5 can manage level 4 but not level 5. With
        // no operator, or no operator profile found, every level is manageable.
        if (adminProfileLevel <= recordLevel && adminProfileLevel != Admin.AdministratorPermissionProfileLevel)
        {
          return false; //not manageable
        }
      }
      return true;
    }

    /// <summary>
    /// Writes every row of gridTable into the record's child table of the same name, and creates
    /// that table when the record has none.
    /// </summary>
    void SaveGridValues(DataTable gridTable, DbDataRecord record)
    {
      DbDataTable table = record.GetTable(gridTable.TableName);
      if (table == null)
      {
        table = new DbDataTable(gridTable.TableName);
        record.AddTable(table);
      }
      // The foreign key is set so that new child rows get linked to the profile when it is saved.
      table.ForeignKeyField = "permission_profile_id";

      // Every grid row is written, not just the changed ones. Rows are matched by function_name,
      // and unmatched rows are added with ID -1 as new records.
      foreach (DataRow row in gridTable.Rows)
      {
        string funcName = (string)row["function_name"];
        Permissions permission = (Permissions)row["permission"];
        // The parameter is reused here as the cursor for the matched row; the child table was
        // already taken from it above.
        record = null;

        // Stored rows are searched one by one for each grid row.
        for (int i = 0; i < table.RecordCount; i++)
        {
          record = table.GetRecord(i);
          if ((string)record["function_name"] == funcName)
          {
            // The enum is stored as its integer value, which AssignGridValues parses back.
            record["permission"] = (int)permission;
            if (!record.FieldPresent("max_occurrences"))
            { break; }

            record["max_occurrences"] = row["max_occurrences"];

            break;
          }
          else
            record = null;
        }

        // No stored row matched, so a new record is built for this function.
        if (record == null)
        {
          record = new DbDataRecord(table.DbTableName);
          record.ID = -1;
          record["function_name"] = funcName;
          record["permission"] = (int)permission;
          // For a new record the table decides whether max_occurrences is written, since the
          // record has no fields yet; existing rows use their own FieldPresent.
          if (table.FieldPresent("max_occurrences"))
          {
            record["max_occurrences"] = row["max_occurrences"];
          }

          table.AddRecord(record);
        }
      }
    }

    /// <summary>
    /// Called by the controller when the profile is saved, so both grids' values are written into
    /// the record's child tables.
    /// </summary>
    void dbController_SaveExtraRecordData(DbDataRecord record)
    {
      this.SaveGridValues(this.adminTable, record);
      this.SaveGridValues(this.tillTable, record);
    }

    /// <summary>
    /// On clear, the grids go back to ceiling defaults with no stored values.
    /// </summary>
    void dbController_ClearExtraControls()
    {
      SetupGrids();
    }

    /// <summary>
    /// Shared click handler of the admin and till grids. Each click on a data row moves its
    /// permission one step through NoAccess, ReadOnly and FullAccess, capped by max_permission.
    /// With a FullAccess ceiling the steps are NoAccess, ReadOnly, FullAccess, then NoAccess again.
    /// With a NoAccess ceiling every click gives NoAccess.
    /// </summary>
    void grid_MouseClick(object sender, MouseEventArgs e)
    {
      // Clicks above the height of the first row land on the header or auto-filter row and must
      // not change a permission. rowHeight comes from the first CalcRowHeight call.
      if (e.Y < rowHeight)
        return;

      // The view is taken from the clicked control, so the same code serves both grids; the change
      // goes to the focused row.
      GridView view = (GridView)((GridControl)sender).MainView;
      if (view.FocusedRowHandle < 0)
        return;
      DataRow row = view.GetDataRow(view.FocusedRowHandle);
      Permissions max_permission = (Permissions)row["max_permission"];
      Permissions permission = (Permissions)row["permission"];
      bool boolean = (bool)row["boolean"];

      if (permission == Permissions.NoAccess)
      {
        permission = Permissions.ReadOnly;
      }
      else if (permission == Permissions.ReadOnly)
      {
        permission = Permissions.FullAccess;
      }
      else
      {
        permission = Permissions.NoAccess;
      }
      // This relies on the enum order None < ReadOnly < Granted. For example, with a ReadOnly
      // ceiling, a click on ReadOnly gives Granted, which is above the ceiling, so the value wraps
      // to None.
      if (permission > max_permission)
      {
        permission = Permissions.NoAccess;
      }

      row["permission"] = permission;
      // The grid shows the text column, so it is updated together with the value.
      row["string_permission"] = PermissionString(permission, boolean);
    }

    /// <summary>
    /// Wired to the CalcRowHeight event of both permission views.
    /// </summary>
    private void vwTillPermissions_CalcRowHeight(object sender, RowHeightEventArgs e)
    {
      // Only the first measured height is kept, and both grids share it.
      if (rowHeight == 0)
        rowHeight = e.RowHeight;
    }

    /// <summary>
    /// Only the till view raises this event. Its description and permission columns are already not
    /// editable, so in practice this decides whether max_occurrences can be edited.
    /// </summary>
    private void vwTillPermissions_ShowingEditor(object sender, CancelEventArgs e)
    {
      GridView vw = sender as GridView;
      if (vw == null)
        return;

      // Uses the focused row, whose editor is about to open.
      DataRow current = vw.GetDataRow(vw.FocusedRowHandle);

      if (current != null)
        if (current["limited_occurrences"] is bool)
        {
          // The occurrence editor opens only for functions with limited occurrences. A row where
          // limited_occurrences is not a bool leaves the editor allowed.
          e.Cancel = !Convert.ToBoolean(current["limited_occurrences"]);
        }
    }

    private void vwTillPermissions_RowCellStyle(object sender, RowCellStyleEventArgs e)
    {
      if (e.Column.FieldName != "max_occurrences")
      {
        return;
      }
      GridView vw = sender as GridView;

      if (vw == null)
      {
        return;
      }

      // GetRow gives the DataRowView bound at that row handle.
      DataRowView row = (DataRowView)vw.GetRow(e.RowHandle);

      if (row != null)
        if (row["limited_occurrences"] is bool && Convert.ToBoolean(row["limited_occurrences"]))
        {
          // The yellow cell marks the functions where a maximum can be entered.
          e.Appearance.BackColor2 = Color.Yellow;
        }
    }

    /// <summary>
    /// Runs for the till view before an edited value is accepted.
    /// </summary>
    private void vwTillPermissions_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
    {
      GridView view = sender as GridView;
      if (view == null)
      {
        return;
      }

      if (view.FocusedColumn.FieldName != "max_occurrences")
      {
        return;
      }

      // A null value passes unchanged. Only empty text is rewritten below, and any other text is
      // left to the int column to convert.
      if (e.Value == null)
      {
        return;
      }

      // Empty text becomes DBNull, so clearing the cell stores null instead of failing the int
      // column.
      if (e.Value.ToString() == String.Empty)
      {
        e.Value = DBNull.Value;
      }
    }

    /// <summary>
    /// Returning true lets the clear go on.
    /// </summary>
    private bool PermissionProfilesForm_BeforeActionClear()
    {
      // Filters are cleared so that a cleared form shows every row again.
      vwAdminPermissions.ClearColumnsFilter();
      vwTillPermissions.ClearColumnsFilter();
      vwFieldPermissions.ClearColumnsFilter();
      return true;
    }

    /// <summary>
    /// The form combo's SelectedIndexChanged keeps the control combo in step with the chosen form.
    /// </summary>
    private void PermissionProfilesForm_Load(object sender, EventArgs e)
    {
      if (DesignMode == true)
        return;
      // The combos are built at load time on the field grid and not in design mode, because they
      // need the live grid.
      comboFormsName = new GridComboBox(grdFieldPermissions);
      comboFormsName.Sorted = true;
      comboFormsName.SelectedIndexChanged += ComboFormsName_SelectedIndexChanged;
      comboControlsName = new GridComboBox(grdFieldPermissions);
    }

    /// <summary>
    /// When a form is picked in the form cell editor, the control combo is refilled for it, so the
    /// next control edit lists that form's controls. The row's existing control value is not
    /// changed.
    /// </summary>
    private void ComboFormsName_SelectedIndexChanged(object sender, EventArgs e)
    {
      ComboBoxEdit combo = sender as ComboBoxEdit;
      if (combo != null && combo.SelectedItem != null && combo.SelectedItem != DBNull.Value)
      {
        string fromName = SafeConvert.ToString(combo.EditValue);
        FormControlsParser.Instance.InitCombo(comboControlsName, fromName, DetailType.Name);
      }
    }

    /// <summary>
    /// Checks the typed access level rather than the stored one, so an operator at level 5 cannot
    /// save a profile as level 5 or higher. Returning false stops the save.
    /// </summary>
    private bool dbController_CheckUserInput()
    {
      if (!this.IsLevelManageable(SafeConvert.ToInt32(this.edAccessLevel.Text)))
      {
        QUAVORIXMessageBox.Show(Trl.T("You cannot manage a permission profile with an access level equal to or greater than yours."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }

      // The fast-login warning applies only to updates of an existing profile. It never blocks the
      // save, since the method still returns true.
      if (!_insertRecordInCourse)
      {
        var visibility = Admin.GetChildVisibilitiy("OP.");
        // Finds operators with fast login on the selected profile, narrowed by the operator
        // visibility filter placed in the second placeholder.
        var dt = Globals.SelectDataTable(string.Format(@"SELECT OP.id 
                 FROM operators OP
                 JOIN permission_profiles PP ON OP.permission_profile_id = PP.id
                 WHERE OP.can_fast_login = 1 
                 AND PP.id = {0} {1}", SafeConvert.ToInt32(this.dbController.SelectedRecords.GetRecord(0)["id"])
                      , visibility));
        // A policy id above zero means a policy is selected.
        if (dt.Rows.Count > 0  && SafeConvert.ToInt32(this.cbPasswordPolicy.EditValue) > 0)
          QUAVORIXMessageBox.Show(
                      Trl.T("Warning!!! One or more operators have the 'Fast login' parameter enabled." +
                            "\nIf you want to use the 'Fast login' without password with these operators" +
                            "\nyou need to remove the policy from the relative permissions profile." +
                            "\nThe problem does not exist if on the tills is setted the 'Fast login and password'.")
                      ,
                      Trl.T("Warning"),
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Warning);


      }

      return true;
    }

    /// <summary>
    /// Uses the stored level of the selected record, because the profile is being removed, not
    /// edited.
    /// </summary>
    private bool dbController_BeforeDelete()
    {
      if (!this.IsLevelManageable(SafeConvert.ToInt32(this.dbController.SelectedRecords.GetRecord(0)["access_level"])))
      {
        QUAVORIXMessageBox.Show(Trl.T("You cannot delete a permission profile with an access level equal to or greater than yours."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Returning false stops the insert before anything is saved.
    /// </summary>
    private bool dbController_BeforeInsert()
    {
      // The flag is cleared in dbController_AfterInsert, so CheckUserInput can tell an insert from
      // an update.
      _insertRecordInCourse = true;
      if (!this.IsLevelManageable(SafeConvert.ToInt32(this.edAccessLevel.Text)))
      {
        QUAVORIXMessageBox.Show(Trl.T("You cannot create a permission profile with an access level equal to or greater than yours."), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Copies the selected profile's field permissions to a profile picked in
    /// CopyFieldPermissionsForm, which is given the source id.
    /// </summary>
    private void btnCopyFieldPemissions_Click(object sender, EventArgs e)
    {
      if (dbController.SelectedRecords.RecordCount == 0)
        return;

      DbDataRecord record = dbController.SelectedRecords.GetRecord(0);

      CopyFieldPermissionsForm form = new CopyFieldPermissionsForm();
      form.SetupForm(SafeConvert.ToInt32(record["id"]));
      if (form.ShowDialog() == DialogResult.OK)
      {
        // -1 means no profile was picked. Copying onto the same profile is skipped, because the
        // destination's rows are deleted before the inserts.
        if (form.SelectedProfile > -1 && form.SelectedProfile != SafeConvert.ToInt32(record["id"]))
          if (CopyFieldPermissions(record, form.SelectedProfile))
            QUAVORIXMessageBox.Show(this, Trl.T("Copy done with success"), Trl.T("Copy field permissions"), MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    /// <summary>
    /// Replaces the field permissions of destProfileID with the source rows through direct SQL,
    /// outside the controller. Each row gets its id from SelectNextval before its insert. If an
    /// insert throws, the error is shown and false is returned, and the rows inserted before it
    /// stay.
    /// </summary>
    private bool CopyFieldPermissions(DbDataRecord record, int destProfileID)
    {
      if (record == null)
        return false;

      // The source is the field_permissions table loaded on the selected record, not the grid's
      // unsaved state. An empty source returns before the delete, so the destination keeps its
      // rows.
      DbDataTable srcTable = record.GetTable("field_permissions");
      if (srcTable.RecordCount == 0)
        return false;

      //remove existing detail in destination profile id
      Globals.Server.ExecuteSql(Globals.DbAlias, string.Format("delete from field_permissions where permission_profile_id = {0}", destProfileID));
      foreach (DbDataRecord r in srcTable)
      {
        try
        {
          // A new id is taken from the sequence for every copied row.
          int id = Globals.Server.SelectNextval(Globals.DbAlias, "field_permissions");
          string sql = $@"INSERT INTO field_permissions (id, permission_profile_id, form_name, control_name) 
                                    VALUES ({id}, {destProfileID}, {SqlHelper.Quote(SafeConvert.ToString(r["form_name"]))}, {SqlHelper.Quote(SafeConvert.ToString(r["control_name"]))})";
          // Only an insert that reports affected rows is traced.
          if (Globals.Server.ExecuteSql(Globals.DbAlias, sql) > 0)
            Trace.TrcFull("Field permission copied from profile id {0} to profile id {1}", record["id"], destProfileID);
        }
        catch (Exception ex)
        {
          Trace.Trc("Error in copy field permissions: {0}", ex.Message);
          QUAVORIXMessageBox.Show(this, Trl.T("Error in copy field permissions"), Trl.T("Copy field permissions"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Runs before an update is saved, and returning false cancels it. First it finds out whether
    /// the policy field changed and whether a policy was set before the edit.
    /// </summary>
    private bool dbController_BeforeUpdate()
    {
      bool hasPrevPassPolicy = false;
      bool policyChange = false;
      // controllo se ho già una policy assegnata.
      foreach (DbDataRecord row in dbController.SelectedRecords)
      {
        // Modified is read before the break, so a change on the record that stops the loop still
        // counts.
        DbDataField field = row.GetField("password_policy_id");
        if (!policyChange && field.Modified)
          policyChange = true;
        // The loop stops at the first record that already had a policy; MultipleSelection is
        // false, so there is one record.
        if (field.OriginalValue != DBNull.Value)
        {
          hasPrevPassPolicy = true;
          break;
        }
      }

      if (policyChange)
      {
        if (hasPrevPassPolicy)
        {
          // Confirmation is asked only when an existing policy is being removed. Cancel aborts the
          // whole update and nothing is logged.
          if (cbPasswordPolicy.DbValue == DBNull.Value)
          {
            string msg =
              Trl.T("WARNING!!!\n" +
                    "You are removing the password authentication policy,\n" +
                    "this invalidate the security standard rules.\n" +
                    "Do you want to delete the policy?");
            //avviso se vuole eliminare la policy di autenticazione password
            if (QUAVORIXMessageBox.Show(this, msg, Trl.T("Check password policy"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
              return false;
          }
        }

        //Save the password policy change on the history table
        foreach (DbDataRecord row in dbController.SelectedRecords)
        {
          DbDataField field = row.GetField("password_policy_id");
          if (field.Modified)
          {
            // A null policy id is logged as 0.
            int oldPolicy = SafeConvert.ToInt32(field.OriginalValue, 0);
            int newPolicy = SafeConvert.ToInt32(field.NewValue, 0);
            string logString = $"Password policy change from {oldPolicy} to {newPolicy} on permission profile ID {row.GetField("ID")}";
            // One log entry is written per modified record, before the update itself is saved.
            ActivityLogManager.Log(DbActivityLog.ActivityTypes.PasswordPolicyChange, null, logString);
          }
        }
      }
      return true;
    }

    /// <summary>
    /// Clears the flag once the controller has inserted the record.
    /// </summary>
    private void dbController_AfterInsert(DbDataRecord record)
    {
      _insertRecordInCourse = false;
    }

    /// <summary>
    /// Releases the designer components, then lets the base form clean up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Builds the controls and wires the controller. LoadExtraRecordData and SaveExtraRecordData
    /// move the child rows, AssignUnboundedControls and ClearExtraControls rebuild the grids, and
    /// the Before handlers can veto actions. Both permission grids share grid_MouseClick and the
    /// row-height handler. The search statement uses the macros !!ReadOnlyPermissionProfile,
    /// !!PermissionProfilesLevel and !!VisibilityChildFilter.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PermissionProfilesForm));
      this.lblDescription = new QUAVORIXLabelControl();
      this.lblCode = new QUAVORIXLabelControl();
      this.edDescription = new DbMultiLanguageEdit();
      this.edCode = new DbTextEdit();
      this.edAccessLevel = new DbTextEdit();
      this.lblAccessLevel = new QUAVORIXLabelControl();
      this.grdAdminPermissions = new DevExpress.XtraGrid.GridControl();
      this.vwAdminPermissions = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colAdminDescription = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colAdminvalue = new DevExpress.XtraGrid.Columns.GridColumn();
      this.grdTillPermissions = new DevExpress.XtraGrid.GridControl();
      this.vwTillPermissions = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colTillDescription = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTillPermission = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTillPermissionMaxOccurrences = new DevExpress.XtraGrid.Columns.GridColumn();
      this.riMaxOccurrences = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.tabPermissions = new DevExpress.XtraTab.XtraTabControl();
      this.tabAdminPermissions = new DevExpress.XtraTab.XtraTabPage();
      this.tabTillPermissions = new DevExpress.XtraTab.XtraTabPage();
      this.tabFieldPermissions = new DevExpress.XtraTab.XtraTabPage();
      this.grdFieldPermissions = new DbGrid();
      this.vwFieldPermissions = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.btnCopyFieldPemissions = new DevExpress.XtraEditors.SimpleButton();
      this.cbPasswordPolicy = new DbSearchComboBox();
      this.lblPasswordPolicy = new QUAVORIXLabelControl();
      this.cbVisibilityCriteria = new DbSearchComboBox();
      this.lblVisibilityCriteria = new QUAVORIXLabelControl();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edAccessLevel.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdAdminPermissions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwAdminPermissions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdTillPermissions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwTillPermissions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.riMaxOccurrences)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabPermissions)).BeginInit();
      this.tabPermissions.SuspendLayout();
      this.tabAdminPermissions.SuspendLayout();
      this.tabTillPermissions.SuspendLayout();
      this.tabFieldPermissions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grdFieldPermissions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwFieldPermissions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbPasswordPolicy.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlControls
      // 
      this.pnlControls.Controls.Add(this.cbPasswordPolicy);
      this.pnlControls.Controls.Add(this.cbVisibilityCriteria);
      this.pnlControls.Controls.Add(this.lblPasswordPolicy);
      this.pnlControls.Controls.Add(this.btnCopyFieldPemissions);
      this.pnlControls.Controls.Add(this.lblVisibilityCriteria);
      this.pnlControls.Controls.Add(this.tabPermissions);
      this.pnlControls.Controls.Add(this.edAccessLevel);
      this.pnlControls.Controls.Add(this.lblAccessLevel);
      this.pnlControls.Controls.Add(this.edCode);
      this.pnlControls.Controls.Add(this.edDescription);
      this.pnlControls.Controls.Add(this.lblCode);
      this.pnlControls.Controls.Add(this.lblDescription);
      this.pnlControls.Size = new System.Drawing.Size(575, 570);
      this.pnlControls.TabIndex = 1;
      // 
      // dbController
      // 
      this.dbController.DbLanguageTableName = "LAN_PERMISSION_PROFILES";
      this.dbController.DbTableName = "PERMISSION_PROFILES";
      this.dbController.MultipleSelection = false;
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT pp.id,pp.code,COALESCE(lol.description, lsl.description, pp.description),",
        "!!ReadOnlyPermissionProfile",
        "FROM permission_profiles pp",
        "LEFT JOIN lan_permission_profiles lol ON (lol.field_name = 'DESCRIPTION' AND lol.language_id = !!CurrentLanguageID AND lol.parent_id = pp.id)",
        "LEFT JOIN lan_permission_profiles lsl ON (lsl.field_name = 'DESCRIPTION' AND lsl.language_id = !!MainLanguageID AND lsl.parent_id = pp.id)",
        "!!PermissionProfilesLevel",
        "!!VisibilityChildFilter",
        "ORDER BY code"};
      this.dbController.LoadExtraRecordData += new RecordHandlingEvent(this.dbController_LoadExtraRecordData);
      this.dbController.SaveExtraRecordData += new RecordHandlingEvent(this.dbController_SaveExtraRecordData);
      this.dbController.AssignUnboundedControls += new TableHandlingEvent(this.dbController_AssignUnboundedControls);
      this.dbController.CheckUserInput += new CheckUserInputEvent(this.dbController_CheckUserInput);
      this.dbController.BeforeInsert += new CheckUserInputEvent(this.dbController_BeforeInsert);
      this.dbController.AfterInsert += new RecordHandlingEvent(this.dbController_AfterInsert);
      this.dbController.BeforeUpdate += new CheckUserInputEvent(this.dbController_BeforeUpdate);
      this.dbController.BeforeDelete += new CheckUserInputEvent(this.dbController_BeforeDelete);
      this.dbController.ClearExtraControls += new SimpleEvent(this.dbController_ClearExtraControls);
      // 
      // lblDescription
      // 
      this.lblDescription.Appearance.Options.UseTextOptions = true;
      this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDescription.Location = new System.Drawing.Point(15, 45);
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
      this.lblCode.Location = new System.Drawing.Point(15, 11);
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
      this.edDescription.Location = new System.Drawing.Point(119, 51);
      this.edDescription.Name = "edDescription";
      this.edDescription.SearchMode = DbSearchMode.Like;
      this.edDescription.Size = new System.Drawing.Size(264, 20);
      this.edDescription.TabIndex = 2;
      // 
      // edCode
      // 
      this.edCode.DbController = this.dbController;
      this.edCode.DbFieldName = "CODE";
      this.edCode.LabelControl = this.lblCode;
      this.edCode.Location = new System.Drawing.Point(119, 17);
      this.edCode.Name = "edCode";
      this.edCode.SearchMode = DbSearchMode.Equal;
      this.edCode.Size = new System.Drawing.Size(104, 20);
      this.edCode.TabIndex = 1;
      // 
      // edAccessLevel
      // 
      this.edAccessLevel.DbController = this.dbController;
      this.edAccessLevel.DbFieldName = "ACCESS_LEVEL";
      this.edAccessLevel.LabelControl = this.lblAccessLevel;
      this.edAccessLevel.Location = new System.Drawing.Point(484, 85);
      this.edAccessLevel.Name = "edAccessLevel";
      this.edAccessLevel.Size = new System.Drawing.Size(92, 20);
      this.edAccessLevel.TabIndex = 4;
      // 
      // lblAccessLevel
      // 
      this.lblAccessLevel.Appearance.Options.UseTextOptions = true;
      this.lblAccessLevel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.lblAccessLevel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblAccessLevel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblAccessLevel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblAccessLevel.Location = new System.Drawing.Point(389, 79);
      this.lblAccessLevel.Name = "lblAccessLevel";
      this.lblAccessLevel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblAccessLevel.Size = new System.Drawing.Size(92, 26);
      this.lblAccessLevel.TabIndex = 4;
      this.lblAccessLevel.Text = "Access level";
      this.lblAccessLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // grdAdminPermissions
      // 
      this.grdAdminPermissions.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grdAdminPermissions.Location = new System.Drawing.Point(0, 0);
      this.grdAdminPermissions.MainView = this.vwAdminPermissions;
      this.grdAdminPermissions.Name = "grdAdminPermissions";
      this.grdAdminPermissions.Size = new System.Drawing.Size(568, 370);
      this.grdAdminPermissions.TabIndex = 0;
      this.grdAdminPermissions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.vwAdminPermissions});
      this.grdAdminPermissions.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseClick);
      // 
      // vwAdminPermissions
      // 
      this.vwAdminPermissions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
        this.colAdminDescription,
        this.colAdminvalue});
      this.vwAdminPermissions.GridControl = this.grdAdminPermissions;
      this.vwAdminPermissions.Name = "vwAdminPermissions";
      this.vwAdminPermissions.OptionsBehavior.Editable = false;
      this.vwAdminPermissions.OptionsCustomization.AllowFilter = false;
      this.vwAdminPermissions.OptionsCustomization.AllowGroup = false;
      this.vwAdminPermissions.OptionsMenu.EnableColumnMenu = false;
      this.vwAdminPermissions.OptionsMenu.EnableFooterMenu = false;
      this.vwAdminPermissions.OptionsMenu.EnableGroupPanelMenu = false;
      this.vwAdminPermissions.OptionsView.EnableAppearanceEvenRow = true;
      this.vwAdminPermissions.OptionsView.EnableAppearanceOddRow = true;
      this.vwAdminPermissions.OptionsView.ShowAutoFilterRow = true;
      this.vwAdminPermissions.OptionsView.ShowGroupPanel = false;
      this.vwAdminPermissions.CalcRowHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.vwTillPermissions_CalcRowHeight);
      // 
      // colAdminDescription
      // 
      this.colAdminDescription.Caption = "Admin function";
      this.colAdminDescription.FieldName = "description";
      this.colAdminDescription.Name = "colAdminDescription";
      this.colAdminDescription.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
      this.colAdminDescription.Visible = true;
      this.colAdminDescription.VisibleIndex = 0;
      this.colAdminDescription.Width = 183;
      // 
      // colAdminvalue
      // 
      this.colAdminvalue.Caption = "Permission";
      this.colAdminvalue.FieldName = "string_permission";
      this.colAdminvalue.Name = "colAdminvalue";
      this.colAdminvalue.Visible = true;
      this.colAdminvalue.VisibleIndex = 1;
      this.colAdminvalue.Width = 83;
      // 
      // grdTillPermissions
      // 
      this.grdTillPermissions.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grdTillPermissions.Location = new System.Drawing.Point(0, 0);
      this.grdTillPermissions.MainView = this.vwTillPermissions;
      this.grdTillPermissions.Name = "grdTillPermissions";
      this.grdTillPermissions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
        this.riMaxOccurrences});
      this.grdTillPermissions.Size = new System.Drawing.Size(568, 370);
      this.grdTillPermissions.TabIndex = 0;
      this.grdTillPermissions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.vwTillPermissions});
      this.grdTillPermissions.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grid_MouseClick);
      // 
      // vwTillPermissions
      // 
      this.vwTillPermissions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
        this.colTillDescription,
        this.colTillPermission,
        this.colTillPermissionMaxOccurrences});
      this.vwTillPermissions.GridControl = this.grdTillPermissions;
      this.vwTillPermissions.Name = "vwTillPermissions";
      this.vwTillPermissions.OptionsCustomization.AllowFilter = false;
      this.vwTillPermissions.OptionsCustomization.AllowGroup = false;
      this.vwTillPermissions.OptionsMenu.EnableColumnMenu = false;
      this.vwTillPermissions.OptionsMenu.EnableFooterMenu = false;
      this.vwTillPermissions.OptionsMenu.EnableGroupPanelMenu = false;
      this.vwTillPermissions.OptionsView.EnableAppearanceEvenRow = true;
      this.vwTillPermissions.OptionsView.EnableAppearanceOddRow = true;
      this.vwTillPermissions.OptionsView.ShowAutoFilterRow = true;
      this.vwTillPermissions.OptionsView.ShowGroupPanel = false;
      this.vwTillPermissions.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.vwTillPermissions_RowCellStyle);
      this.vwTillPermissions.CalcRowHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.vwTillPermissions_CalcRowHeight);
      this.vwTillPermissions.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.vwTillPermissions_ShowingEditor);
      this.vwTillPermissions.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.vwTillPermissions_ValidatingEditor);
      // 
      // colTillDescription
      // 
      this.colTillDescription.Caption = "Till function";
      this.colTillDescription.FieldName = "description";
      this.colTillDescription.Name = "colTillDescription";
      this.colTillDescription.OptionsColumn.AllowEdit = false;
      this.colTillDescription.OptionsColumn.ReadOnly = true;
      this.colTillDescription.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
      this.colTillDescription.Visible = true;
      this.colTillDescription.VisibleIndex = 0;
      this.colTillDescription.Width = 340;
      // 
      // colTillPermission
      // 
      this.colTillPermission.Caption = "Permission";
      this.colTillPermission.FieldName = "string_permission";
      this.colTillPermission.Name = "colTillPermission";
      this.colTillPermission.OptionsColumn.AllowEdit = false;
      this.colTillPermission.OptionsColumn.ReadOnly = true;
      this.colTillPermission.Visible = true;
      this.colTillPermission.VisibleIndex = 1;
      this.colTillPermission.Width = 160;
      // 
      // colTillPermissionMaxOccurrences
      // 
      this.colTillPermissionMaxOccurrences.AppearanceCell.Options.UseTextOptions = true;
      this.colTillPermissionMaxOccurrences.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.colTillPermissionMaxOccurrences.AppearanceHeader.Options.UseTextOptions = true;
      this.colTillPermissionMaxOccurrences.AppearanceHeader.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
      this.colTillPermissionMaxOccurrences.Caption = "Max occurrences";
      this.colTillPermissionMaxOccurrences.ColumnEdit = this.riMaxOccurrences;
      this.colTillPermissionMaxOccurrences.FieldName = "max_occurrences";
      this.colTillPermissionMaxOccurrences.Name = "colTillPermissionMaxOccurrences";
      this.colTillPermissionMaxOccurrences.OptionsFilter.AllowAutoFilter = false;
      this.colTillPermissionMaxOccurrences.Visible = true;
      this.colTillPermissionMaxOccurrences.VisibleIndex = 2;
      this.colTillPermissionMaxOccurrences.Width = 46;
      // 
      // riMaxOccurrences
      // 
      this.riMaxOccurrences.AutoHeight = false;
      this.riMaxOccurrences.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.riMaxOccurrences.MaxLength = 4;
      this.riMaxOccurrences.Name = "riMaxOccurrences";
      // 
      // tabPermissions
      // 
      this.tabPermissions.Location = new System.Drawing.Point(6, 165);
      this.tabPermissions.Name = "tabPermissions";
      this.tabPermissions.SelectedTabPage = this.tabAdminPermissions;
      this.tabPermissions.Size = new System.Drawing.Size(570, 395);
      this.tabPermissions.TabIndex = 6;
      this.tabPermissions.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
        this.tabAdminPermissions,
        this.tabTillPermissions,
        this.tabFieldPermissions});
      // 
      // tabAdminPermissions
      // 
      this.tabAdminPermissions.Controls.Add(this.grdAdminPermissions);
      this.tabAdminPermissions.Name = "tabAdminPermissions";
      this.tabAdminPermissions.Size = new System.Drawing.Size(568, 370);
      this.tabAdminPermissions.Text = "Admin Permissions";
      // 
      // tabTillPermissions
      // 
      this.tabTillPermissions.Controls.Add(this.grdTillPermissions);
      this.tabTillPermissions.Name = "tabTillPermissions";
      this.tabTillPermissions.Size = new System.Drawing.Size(568, 370);
      this.tabTillPermissions.Text = "Till Permissions";
      // 
      // tabFieldPermissions
      // 
      this.tabFieldPermissions.Controls.Add(this.grdFieldPermissions);
      this.tabFieldPermissions.Name = "tabFieldPermissions";
      this.tabFieldPermissions.Size = new System.Drawing.Size(568, 370);
      this.tabFieldPermissions.Text = "Field permissions";
      // 
      // grdFieldPermissions
      // 
      this.grdFieldPermissions.CanMerge = false;
      this.grdFieldPermissions.ChildGrids = new DbGrid[0];
      this.grdFieldPermissions.DbColumns.AddRange(new GridColumnData[] {
        new GridColumnData("FORM_NAME", "Form name", null, default(DbSearchMode), null, "", null, false, int.MaxValue, default(ColumnModes), null, System.Drawing.Color.Red, default(GridColumnFieldTypes), false, default(DbSortMode)),
        new GridColumnData("CONTROL_NAME", "Control name", null, default(DbSearchMode), null, "", null, false, int.MaxValue, default(ColumnModes), null, System.Drawing.Color.Red, default(GridColumnFieldTypes), false, default(DbSortMode))});
      this.grdFieldPermissions.DbController = this.dbController;
      this.grdFieldPermissions.DbTableName = "FIELD_PERMISSIONS";
      this.grdFieldPermissions.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grdFieldPermissions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
        new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
      this.grdFieldPermissions.ForeignKeyField = "PERMISSION_PROFILE_ID";
      this.grdFieldPermissions.Location = new System.Drawing.Point(0, 0);
      this.grdFieldPermissions.MainView = this.vwFieldPermissions;
      this.grdFieldPermissions.Name = "grdFieldPermissions";
      this.grdFieldPermissions.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
        this.repositoryItemTextEdit1});
      this.grdFieldPermissions.Size = new System.Drawing.Size(568, 370);
      this.grdFieldPermissions.TabIndex = 1;
      this.grdFieldPermissions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.vwFieldPermissions});
      // 
      // vwFieldPermissions
      // 
      this.vwFieldPermissions.GridControl = this.grdFieldPermissions;
      this.vwFieldPermissions.Name = "vwFieldPermissions";
      this.vwFieldPermissions.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
      this.vwFieldPermissions.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
      this.vwFieldPermissions.OptionsCustomization.AllowColumnMoving = false;
      this.vwFieldPermissions.OptionsCustomization.AllowFilter = false;
      this.vwFieldPermissions.OptionsCustomization.AllowGroup = false;
      this.vwFieldPermissions.OptionsCustomization.AllowQuickHideColumns = false;
      this.vwFieldPermissions.OptionsMenu.EnableColumnMenu = false;
      this.vwFieldPermissions.OptionsMenu.EnableFooterMenu = false;
      this.vwFieldPermissions.OptionsMenu.EnableGroupPanelMenu = false;
      this.vwFieldPermissions.OptionsView.EnableAppearanceEvenRow = true;
      this.vwFieldPermissions.OptionsView.EnableAppearanceOddRow = true;
      this.vwFieldPermissions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.vwFieldPermissions.OptionsView.ShowAutoFilterRow = true;
      this.vwFieldPermissions.OptionsView.ShowGroupPanel = false;
      this.vwFieldPermissions.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.VwFieldPermissions_CustomRowCellEditForEditing);
      this.vwFieldPermissions.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.VwFieldPermissions_CustomColumnDisplayText);
      // 
      // repositoryItemTextEdit1
      // 
      this.repositoryItemTextEdit1.AutoHeight = false;
      this.repositoryItemTextEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.repositoryItemTextEdit1.MaxLength = 4;
      this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
      // 
      // btnCopyFieldPemissions
      // 
      this.btnCopyFieldPemissions.Appearance.Options.UseTextOptions = true;
      this.btnCopyFieldPemissions.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.btnCopyFieldPemissions.Location = new System.Drawing.Point(449, 14);
      this.btnCopyFieldPemissions.Name = "btnCopyFieldPemissions";
      this.btnCopyFieldPemissions.Size = new System.Drawing.Size(134, 45);
      this.btnCopyFieldPemissions.TabIndex = 30;
      this.btnCopyFieldPemissions.Text = "Copy field permissions to profile";
      this.btnCopyFieldPemissions.Click += new System.EventHandler(this.btnCopyFieldPemissions_Click);
      // 
      // cbPasswordPolicy
      // 
      this.cbPasswordPolicy.AlphanumericSort = true;
      this.cbPasswordPolicy.ComboFillSql = new string[] {
        "SELECT pwp.id, pwp.code, pwp.description",
        "FROM password_policies pwp"};
      this.cbPasswordPolicy.DbController = this.dbController;
      this.cbPasswordPolicy.DbFieldName = "PASSWORD_POLICY_ID";
      this.cbPasswordPolicy.EditWidth = 80;
      this.cbPasswordPolicy.LabelControl = this.lblPasswordPolicy;
      this.cbPasswordPolicy.Location = new System.Drawing.Point(119, 85);
      this.cbPasswordPolicy.Name = "cbPasswordPolicy";
      this.cbPasswordPolicy.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbPasswordPolicy.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbPasswordPolicy.SearchMode = DbSearchMode.Equal;
      this.cbPasswordPolicy.Size = new System.Drawing.Size(264, 20);
      this.cbPasswordPolicy.TabIndex = 3;
      this.cbPasswordPolicy.ToOpenFormName = null;
      // 
      // lblPasswordPolicy
      // 
      this.lblPasswordPolicy.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblPasswordPolicy.Appearance.Options.UseBackColor = true;
      this.lblPasswordPolicy.Appearance.Options.UseTextOptions = true;
      this.lblPasswordPolicy.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblPasswordPolicy.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblPasswordPolicy.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblPasswordPolicy.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblPasswordPolicy.Location = new System.Drawing.Point(14, 79);
      this.lblPasswordPolicy.Name = "lblPasswordPolicy";
      this.lblPasswordPolicy.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblPasswordPolicy.Size = new System.Drawing.Size(109, 26);
      this.lblPasswordPolicy.TabIndex = 31;
      this.lblPasswordPolicy.Text = "Password policy";
      this.lblPasswordPolicy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbVisibilityCriteria
      // 
      this.cbVisibilityCriteria.AlphanumericSort = true;
      this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "  visibility_criteria.code,",
        "  visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_articles, 1) = 1",
        "!!VisibilityTableFilter"};
      this.cbVisibilityCriteria.DbController = this.dbController;
      this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
      this.cbVisibilityCriteria.EditValue = "";
      this.cbVisibilityCriteria.EditWidth = 80;
      this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
      this.cbVisibilityCriteria.Location = new System.Drawing.Point(119, 119);
      this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
      this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbVisibilityCriteria.SearchMode = DbSearchMode.Equal;
      this.cbVisibilityCriteria.Size = new System.Drawing.Size(264, 20);
      this.cbVisibilityCriteria.TabIndex = 16;
      this.cbVisibilityCriteria.ToOpenFormName = null;
      // 
      // lblVisibilityCriteria
      // 
      this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
      this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
      this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblVisibilityCriteria.Location = new System.Drawing.Point(15, 113);
      this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
      this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblVisibilityCriteria.Size = new System.Drawing.Size(85, 26);
      this.lblVisibilityCriteria.TabIndex = 17;
      this.lblVisibilityCriteria.Text = "Visibility criteria";
      this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // PermissionProfilesForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(785, 570);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MenuText = "&Permission profiles";
      this.MinimumSize = new System.Drawing.Size(638, 510);
      this.Name = "PermissionProfilesForm";
      this.RibbonBigButton = true;
      this.RibbonPageGroupName = "Operators";
      this.RibbonPageName = "Environment";
      this.Text = "Permission profiles definition";
      this.BeforeActionClear += new CheckUserInputEvent(this.PermissionProfilesForm_BeforeActionClear);
      this.Load += new System.EventHandler(this.PermissionProfilesForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edAccessLevel.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdAdminPermissions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwAdminPermissions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdTillPermissions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwTillPermissions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.riMaxOccurrences)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabPermissions)).EndInit();
      this.tabPermissions.ResumeLayout(false);
      this.tabAdminPermissions.ResumeLayout(false);
      this.tabTillPermissions.ResumeLayout(false);
      this.tabFieldPermissions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.grdFieldPermissions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwFieldPermissions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbPasswordPolicy.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
