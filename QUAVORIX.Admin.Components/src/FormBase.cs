using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QUAVORIX.Core.Debug;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// The base of the Admin's table forms: a search list of the table's records (beside or above
    /// the editors, hidden with HideSearchGrid) and the panel of editors (pnlControls) bound to the
    /// records through dbController. The actions search, insert, save (update), delete, undo and
    /// clear work on the records shown; the derived form takes part through the controller's and
    /// the form's events. A read-only form (no permission to write) only searches and shows.
    /// </summary>
    public class FormBase : GenericAdminForm
    {
        public delegate void FillSearchGridEvent(GridControl grdSearch, GridView vwSearch);
        public delegate void SelectionChangedEvent();
        public delegate void BeforeLeaveRowEvent(ref bool isDataModified);
        public delegate void CustomizeSearchGridRowCellStyleEvent(DataRowView row, RowCellStyleEventArgs e, GridView vwSearch);

        public DbController dbController;
        protected PanelControl pnlControls;
        protected GridControl grdSearch;
        protected GridView vwSearch;
        private readonly Splitter splitter;
        private FormResizer resizer;
        private readonly Container formComponents = new Container();
        private bool hideSearchGrid;
        private bool horizontalSearchGrid;
        private bool loadingSelection;
        private readonly List<string> specialSortColumns = new List<string>();
        private bool enableUpdate = true, enableInsert = true, enableDelete = true, enableUndo = true, enableClean = true, enableSearch = true;
        private int[] columnWidths, calculatedColumnWidths;
        private bool selectionReadOnly;
        private readonly List<BaseEdit> lockedEditors = new List<BaseEdit>();
        private WaitingForm waitForm;

        public FormBase()
        {
            dbController = new DbController { OwnerForm = this };
            grdSearch = new GridControl { Name = "grdSearch", Dock = DockStyle.Left, Width = 250 };
            vwSearch = new GridView { Name = "vwSearch" };
            grdSearch.MainView = vwSearch;
            vwSearch.OptionsBehavior.Editable = false;
            vwSearch.OptionsSelection.MultiSelect = true;
            vwSearch.OptionsView.ShowGroupPanel = false;
            vwSearch.FocusedRowChanged += (sender, e) => SearchSelectionChanged();
            vwSearch.SelectionChanged += (sender, e) => SearchSelectionChanged();
            vwSearch.RowCellStyle += VwSearch_RowCellStyle;
            splitter = new Splitter { Dock = DockStyle.Left, Width = 4 };
            pnlControls = new PanelControl { Name = "pnlControls", Dock = DockStyle.Fill, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
            Controls.Add(pnlControls);
            Controls.Add(splitter);
            Controls.Add(grdSearch);
        }

        #region Events
        public event FillSearchGridEvent FillingSearchGrid;
        public event SelectionChangedEvent SelectionChanged;
        public event BeforeLeaveRowEvent BeforeLeaveRow;
        public event CustomizeSearchGridRowCellStyleEvent CustomizeSearchGridRowCellStyle;
        public event CheckUserInputEvent BeforeActionSearch;
        public event CheckUserInputEvent BeforeActionUpdate;
        public event CheckUserInputEvent BeforeActionInsert;
        public event CheckUserInputEvent BeforeActionDelete;
        public event CheckUserInputEvent BeforeActionUndo;
        public event CheckUserInputEvent BeforeActionClear;
        public event TableModifiedEvent TableModified;
        public event OpenMdiForm OpenMdiForm;
        #endregion

        #region Properties
        [Category("QUAVORIX Admin"), DefaultValue(true)]
        public bool EnableToolbarUpdate { get => enableUpdate && !ReadOnly && !SelectionLocked; set => enableUpdate = value; }

        [Category("QUAVORIX Admin"), DefaultValue(true)]
        public bool EnableToolbarInsert { get => enableInsert && !ReadOnly; set => enableInsert = value; }

        [Category("QUAVORIX Admin"), DefaultValue(true)]
        public bool EnableToolbarDelete { get => enableDelete && !ReadOnly && !SelectionLocked; set => enableDelete = value; }

        [Category("QUAVORIX Admin"), DefaultValue(true)]
        public bool EnableToolbarUndo { get => enableUndo; set => enableUndo = value; }

        [Category("QUAVORIX Admin"), DefaultValue(true)]
        public bool EnableToolbarClean { get => enableClean; set => enableClean = value; }

        [Category("QUAVORIX Admin"), DefaultValue(true)]
        public bool EnableToolbarSearch { get => enableSearch; set => enableSearch = value; }

        /// <summary>
        /// Without permission to write the form only searches and shows records.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// The records shown may be saved even when they are read-only for the operator (their
        /// READONLY column in the search list); the form then guards the parts it must itself.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IgnoreReadOnlyForUpdate { get; set; }

        /// <summary>
        /// The fields of disabled editors are left out when the form checks whether the operator
        /// changed the records (their values are the program's).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SkipDisabledControlsCheck { get; set; }

        /// <summary>
        /// True while the records shown are read-only for the operator and the form does not
        /// ignore it: they cannot be saved or deleted and their editors are locked.
        /// </summary>
        private bool SelectionLocked => selectionReadOnly && !IgnoreReadOnlyForUpdate;

        [Category("QUAVORIX Admin"), DefaultValue(false)]
        public bool HideSearchGrid
        {
            get { return hideSearchGrid; }
            set { hideSearchGrid = value; grdSearch.Visible = splitter.Visible = !value; }
        }

        [Category("QUAVORIX Admin"), Description("The search list above the editors instead of beside them"), DefaultValue(false)]
        public bool HorizontalSearchGrid
        {
            get { return horizontalSearchGrid; }
            set
            {
                int size = ListSize;
                horizontalSearchGrid = value;
                grdSearch.Dock = splitter.Dock = value ? DockStyle.Top : DockStyle.Left;
                ListSize = size;
            }
        }

        /// <summary>
        /// The width (or the height, above the editors) of the search list.
        /// </summary>
        [Category("QUAVORIX Admin"), DefaultValue(250)]
        public int ListSize
        {
            get { return horizontalSearchGrid ? grdSearch.Height : grdSearch.Width; }
            set { if (horizontalSearchGrid) grdSearch.Height = value; else grdSearch.Width = value; }
        }

        [Category("QUAVORIX Admin"), Description("The editors follow the size of the form"), DefaultValue(true)]
        public bool AutoResize { get; set; } = true;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ReadOnlyColor { get; set; } = Color.LightGray;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color DeletedColor { get; set; } = Color.FromArgb(210, 210, 210);

        /// <summary>
        /// Set while loading when the form found it cannot be used: the main form closes it.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FormToClose { get; set; }

        /// <summary>
        /// The widths of the search list's columns, one per column (the ones kept in the user
        /// settings); the array may be written into and is applied when AutomaticColumnWidths is
        /// false.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int[] ColumnWidths
        {
            get
            {
                if (vwSearch.Columns.Count > 0 && (columnWidths == null || columnWidths.Length != vwSearch.Columns.Count))
                    columnWidths = CurrentColumnWidths();
                return columnWidths ?? new int[0];
            }
            set { columnWidths = value; ApplyColumnWidths(); }
        }

        /// <summary>
        /// The widths the search list gave its columns by itself, one per column.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int[] CalculatedColumnWidths
        {
            get
            {
                if (calculatedColumnWidths == null || calculatedColumnWidths.Length != vwSearch.Columns.Count)
                    calculatedColumnWidths = CurrentColumnWidths();
                return calculatedColumnWidths;
            }
        }

        private int[] CurrentColumnWidths()
        {
            return vwSearch.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Select(c => c.Width).ToArray();
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutomaticColumnWidths { get; set; } = true;

        /// <summary>
        /// The main form the form belongs to.
        /// </summary>
        [Browsable(false)]
        public Form ParentMainForm => MdiParent ?? Owner;
        #endregion

        #region Loading
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                formComponents.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            try
            {
                Globals.TranslateForm(this);
                if (Globals.Server != null)
                    dbController.SetupControls();
                ApplyFieldPermissions();
                if (AutoResize)
                    ReinitializeResizer();
                new EnterKeyManagement().ManageENTERKeyAsSearchAction(this);
                if (Globals.Server != null && !string.IsNullOrEmpty(dbController.DbTableName))
                    dbController.Clear();
                else if (Globals.Server != null)
                    dbController.AddRecord(0); // a form of grids only shows their rows; one that saves its own data gets its BeforeUpdate
                if (Globals.Server != null && !string.IsNullOrEmpty(dbController.DbTableName) && !EnableToolbarSearch && !EnableToolbarInsert)
                    LoadSingleRecord();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// A form without search and insert (parameters) shows the one record of its table; while
        /// the table is empty a new one is stored as ID 0, where the code reads it.
        /// </summary>
        private void LoadSingleRecord()
        {
            DbDataTable rows = Globals.SelectTable(dbController.DbTableName, "SELECT " + dbController.DbPrimaryKeyFieldName + " FROM " + dbController.DbTableName + " ORDER BY " + dbController.DbPrimaryKeyFieldName);
            if (rows.RecordCount == 0)
            {
                dbController.AddRecord(0);
                DbDataRecord record = dbController.SelectedRecords.GetRecord(0);
                Globals.InsertRecord(ref record, false);
            }
            dbController.LoadRecords(new[] { rows.RecordCount == 0 ? 0 : rows.GetRecord(0).GetPrimaryKey(dbController.DbPrimaryKeyFieldName) });
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// The controls the operator's permission profile lists for this form (field_permissions)
        /// cannot be changed.
        /// </summary>
        public void ApplyFieldPermissions()
        {
            foreach (DbDataRecord permission in Globals.GetFieldPermission(Name))
            {
                Control control = GetControlByName(SafeConvert.ToString(permission["control_name"]));
                if (control is BaseEdit edit)
                    edit.ReadOnly = true;
                else if (control != null)
                    control.Enabled = false;
            }
        }

        public void ReinitializeResizer()
        {
            resizer?.Dispose();
            resizer = new FormResizer(formComponents);
            resizer.StartAutoResize(this);
        }
        #endregion

        #region Actions
        private static bool Allowed(CheckUserInputEvent handlers)
        {
            return handlers == null || handlers.GetInvocationList().All(h => ((CheckUserInputEvent)h)());
        }

        /// <summary>
        /// Lists the records found by the search fields and shows the first.
        /// </summary>
        public virtual void ActionSearch()
        {
            if (!EnableToolbarSearch || !CommitGridRows(this) || !Allowed(BeforeActionSearch))
                return;
            // The search is read before the records shown are left: BeforeLeaveRow may reset the search fields.
            string search = dbController.SearchStatement == null || dbController.SearchStatement.Length == 0 ? null : dbController.Search();
            if (!DiscardModifiedFormData() || search == null)
                return; // search null: the form lists its data itself (BeforeActionSearch)
            Cursor = Cursors.WaitCursor;
            try
            {
                var rows = new MemDataTable(Globals.GetCompressedLookupValues(search), false);
                loadingSelection = true;
                grdSearch.DataSource = rows;
                vwSearch.PopulateColumns();
                string[] captions = dbController.SearchColumnNames ?? new string[0];
                for (int i = 0; i < vwSearch.Columns.Count; i++)
                {
                    var column = vwSearch.Columns[i];
                    column.Visible = i > 0 && column.FieldName != "READONLY";
                    if (i > 0 && i - 1 < captions.Length)
                        column.Caption = Trl.T(captions[i - 1]);
                }
                calculatedColumnWidths = CurrentColumnWidths();
                ApplyColumnWidths();
                specialSortColumns.Clear();
                FillingSearchGrid?.Invoke(grdSearch, vwSearch);
                loadingSelection = false;
                if (rows.Rows.Count > dbController.MaxSearchRecords && dbController.MaxSearchRecords > 0)
                    Trace.Trc("{0}: more than {1} records found, the first are listed", Name, dbController.MaxSearchRecords);
                dbController.Clear(); // the records shown were left: the first found is loaded, also when it was shown
                if (vwSearch.RowCount > 0)
                {
                    vwSearch.FocusedRowHandle = 0;
                    SearchSelectionChanged();
                }
                else
                {
                    SelectionChanged?.Invoke();
                }
            }
            finally
            {
                loadingSelection = false;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows a new, empty record.
        /// </summary>
        public virtual void ActionInsert()
        {
            if (!EnableToolbarInsert || !DiscardModifiedFormData())
                return;
            dbController.Clear();
            LockReadOnlySelection(false);
            SelectionChanged?.Invoke(); // nothing of the list is selected; the new record follows
            dbController.AddRecord(0);
        }

        /// <summary>
        /// Saves the records shown; false when nothing was saved.
        /// </summary>
        public virtual bool ActionUpdate()
        {
            // A new record is checked by BeforeActionInsert when it is saved, a loaded one by BeforeActionUpdate.
            bool isNew = DbController.Records(dbController.SelectedRecords).Any(dbController.IsNew);
            if (!EnableToolbarUpdate || dbController.SelectedRecords.RecordCount == 0 || !CommitGridRows(this) || !Allowed(isNew ? BeforeActionInsert : BeforeActionUpdate))
                return false;
            Validate();
            int[] saved = dbController.Update();
            if (saved.Length == 0)
                return false;
            if (!string.IsNullOrEmpty(dbController.DbTableName)) // a form of grids only has no table to announce
                TableModified?.Invoke(dbController.DbTableName);
            RefreshUpdatedRecords(saved);
            SelectionChanged?.Invoke();
            return true;
        }

        /// <summary>
        /// Deletes the records shown after asking.
        /// </summary>
        public virtual void ActionDelete()
        {
            if (!EnableToolbarDelete || dbController.SelectedRecords.RecordCount == 0 || !Allowed(BeforeActionDelete))
                return;
            if (QUAVORIXMessageBox.Show(this, Trl.T("Do you want to delete the selected records?"), Trl.T("Delete"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            var ids = DbController.Records(dbController.SelectedRecords).Where(r => r.FieldPresent(dbController.DbPrimaryKeyFieldName)).Select(r => SafeConvert.ToInt32(r[dbController.DbPrimaryKeyFieldName])).ToList();
            if (dbController.Delete() == 0)
                return;
            TableModified?.Invoke(dbController.DbTableName);
            if (grdSearch.DataSource is DataTable rows)
            {
                loadingSelection = true;
                foreach (DataRow row in rows.Rows.Cast<DataRow>().Where(r => ids.Contains(SafeConvert.ToInt32(r[0]))).ToList())
                    rows.Rows.Remove(row);
                loadingSelection = false;
            }
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// Shows the records as they were loaded.
        /// </summary>
        public virtual void ActionUndo()
        {
            if (!EnableToolbarUndo || !Allowed(BeforeActionUndo))
                return;
            dbController.Undo();
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// Empties the search list only (the editors keep their values).
        /// </summary>
        public void ClearSearchGrid()
        {
            loadingSelection = true;
            grdSearch.DataSource = null;
            loadingSelection = false;
        }

        /// <summary>
        /// Empties the editors (to type search values) and the search list.
        /// </summary>
        public virtual void ActionClear()
        {
            if (!EnableToolbarClean || !CommitGridRows(this) || !Allowed(BeforeActionClear) || !DiscardModifiedFormData())
                return;
            loadingSelection = true;
            grdSearch.DataSource = null;
            loadingSelection = false;
            dbController.Clear();
            LockReadOnlySelection(false);
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// The action of a header button the form adds itself; the base form has none.
        /// </summary>
        public virtual void ActionCustom(string action)
        {
            Trace.Trc("{0}: no action {1}", Name, action);
        }

        /// <summary>
        /// Whether the header button of a form's own action is enabled; the base form has none.
        /// </summary>
        public virtual bool GetButtonEnabled(string action)
        {
            return false;
        }

        /// <summary>
        /// Called when the main form has refreshed its action buttons: the editors are drawn again
        /// with the state the buttons show.
        /// </summary>
        public virtual void OnAfterRefreshActionButtonsRouted()
        {
            pnlControls.Invalidate(true);
        }

        /// <summary>
        /// Commits the row each grid under parent holds in edit (its open editor, a changed or new
        /// focused row), as a move to another row does, so its ValidateRow and RowUpdated run; false
        /// when a row stays invalid.
        /// </summary>
        private static bool CommitGridRows(Control parent)
        {
            foreach (Control child in parent.Controls)
                if (child is GridControl grid && grid.MainView is ColumnView view && !view.UpdateCurrentRow() || !CommitGridRows(child))
                    return false;
            return true;
        }

        /// <summary>
        /// Before leaving the records shown: the grids' rows in edit are committed first; when the
        /// records were changed, asks whether to save them (not on a form whose Update is off: it
        /// saves its data itself, or not at all).
        /// False when the user cancels (or the save failed, or a grid's row stays invalid).
        /// </summary>
        public bool DiscardModifiedFormData()
        {
            if (!CommitGridRows(this))
                return false;
            bool modified = EnableToolbarUpdate && dbController.SelectedRecords.RecordCount > 0 && dbController.IsDataModified(SkipDisabledControlsCheck ? DisabledFieldNames() : null);
            BeforeLeaveRow?.Invoke(ref modified);
            if (!modified)
                return true;
            switch (QUAVORIXMessageBox.Show(this, Trl.T("The data was modified. Do you want to save the changes?"), Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    return ActionUpdate();
                case DialogResult.No:
                    dbController.Undo();
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        #region Search list
        private void SearchSelectionChanged()
        {
            if (loadingSelection || !(grdSearch.DataSource is DataTable))
                return;
            loadingSelection = true;
            try
            {
                var ids = SelectedSearchRows().Select(r => SafeConvert.ToInt32(r[0])).Distinct().ToList();
                if (!dbController.MultipleSelection && ids.Count > 1)
                    ids = ids.Take(1).ToList();
                var shown = DbController.Records(dbController.SelectedRecords).Where(r => r.FieldPresent(dbController.DbPrimaryKeyFieldName)).Select(r => SafeConvert.ToInt32(r[dbController.DbPrimaryKeyFieldName])).ToList();
                if (ids.SequenceEqual(shown))
                    return;
                if (!DiscardModifiedFormData())
                    return;
                dbController.LoadRecords(ids);
                LockReadOnlySelection(IsSelectionReadOnly());
                SelectionChanged?.Invoke();
            }
            finally
            {
                loadingSelection = false;
            }
        }

        /// <summary>
        /// Locks the editors of the records shown when they are read-only for the operator, and
        /// unlocks those it locked when they are not.
        /// </summary>
        private void LockReadOnlySelection(bool readOnlySelection)
        {
            selectionReadOnly = readOnlySelection;
            foreach (BaseEdit edit in lockedEditors)
                edit.ReadOnly = false;
            lockedEditors.Clear();
            if (!SelectionLocked)
                return;
            foreach (IDbControl control in dbController.GetDbControls())
                if (control.Control is BaseEdit edit && !edit.ReadOnly)
                {
                    edit.ReadOnly = true;
                    lockedEditors.Add(edit);
                }
        }

        private StringCollection DisabledFieldNames()
        {
            var names = new StringCollection();
            foreach (IDbControl control in dbController.GetDbControls())
                if (!string.IsNullOrEmpty(control.DbFieldName) && !control.Control.Enabled && !names.Contains(control.DbFieldName))
                    names.Add(control.DbFieldName);
            return names;
        }

        private List<DataRow> SelectedSearchRows()
        {
            var handles = vwSearch.GetSelectedRows().Where(h => h >= 0).ToList();
            if (handles.Count == 0 && vwSearch.FocusedRowHandle >= 0)
                handles.Add(vwSearch.FocusedRowHandle);
            return handles.Select(h => vwSearch.GetDataRow(h)).Where(r => r != null).ToList();
        }

        /// <summary>
        /// True when a record shown is read-only for the operator (its READONLY column in the search
        /// list is 1).
        /// </summary>
        public bool IsSelectionReadOnly()
        {
            return SelectedSearchRows().Any(r => r.Table.Columns.Contains("READONLY") && SafeConvert.ToString(r["READONLY"]).Trim() == "1");
        }

        private void VwSearch_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            DataRow row = vwSearch.GetDataRow(e.RowHandle);
            if (row == null)
                return;
            if (row.Table.Columns.Contains("READONLY") && SafeConvert.ToString(row["READONLY"]).Trim() == "1")
                e.Appearance.BackColor = ReadOnlyColor;
            if (CustomizeSearchGridRowCellStyle != null)
                CustomizeSearchGridRowCellStyle(row.Table.DefaultView.Cast<DataRowView>().FirstOrDefault(v => v.Row == row), e, vwSearch);
        }

        public GridView GetSearchGridView()
        {
            return vwSearch;
        }

        /// <summary>
        /// Sorts the search list by the column, alphanumerically ("A2" before "A10"), within the
        /// columns sorted so before it in this search (a till code within its shop's code).
        /// </summary>
        public void ApplySpecialSortToSearchGrid(string columnName, DbSortMode sortMode = DbSortMode.Alphanumeric)
        {
            if (sortMode != DbSortMode.Alphanumeric || !(grdSearch.DataSource is DataTable rows) || !rows.Columns.Contains(columnName))
                return;
            specialSortColumns.Add(columnName);
            var order = rows.Rows.Cast<DataRow>().OrderBy(r => 0);
            foreach (string column in specialSortColumns)
                order = order.ThenBy(r => SafeConvert.ToString(r[column]), AlphanumComparer.Instance);
            var sorted = order.Select(r => r.ItemArray).ToList();
            loadingSelection = true;
            rows.Rows.Clear();
            foreach (object[] values in sorted)
                rows.Rows.Add(values);
            loadingSelection = false;
        }

        /// <summary>
        /// Reads the saved records' rows of the search list again (new ones are added and focused).
        /// </summary>
        public void RefreshUpdatedRecords(int[] recordIDs)
        {
            if (!(grdSearch.DataSource is DataTable rows) || recordIDs.Length == 0 || dbController.SearchStatement == null)
                return;
            var parser = new QUAVORIX.DbHelper.SqlParser(dbController.SearchStatement);
            string alias = dbController.SearchTableAlias();
            parser.AdditionalConditions += " AND " + alias + "." + dbController.DbPrimaryKeyFieldName + " IN (" + string.Join(",", recordIDs) + ")";
            var fresh = new MemDataTable(Globals.GetCompressedLookupValues(parser.ToString()), false);
            loadingSelection = true;
            try
            {
                DataRow added = null;
                foreach (DataRow row in fresh.Rows)
                {
                    DataRow old = rows.Rows.Cast<DataRow>().FirstOrDefault(r => SafeConvert.ToInt32(r[0]) == SafeConvert.ToInt32(row[0]));
                    if (old != null)
                        old.ItemArray = row.ItemArray;
                    else if (rows.Columns.Count == fresh.Columns.Count)
                        added = rows.Rows.Add(row.ItemArray);
                }
                if (added != null)
                {
                    vwSearch.RefreshData(); // the saved record's new row is focused (the view takes it at once)
                    vwSearch.FocusedRowHandle = vwSearch.LocateByValue(rows.Columns[0].ColumnName, added[0]);
                }
            }
            finally
            {
                loadingSelection = false;
            }
        }

        private void ApplyColumnWidths()
        {
            if (columnWidths == null || AutomaticColumnWidths)
                return;
            for (int i = 0; i < vwSearch.Columns.Count && i < columnWidths.Length; i++)
                if (columnWidths[i] > 0)
                    vwSearch.Columns[i].Width = columnWidths[i];
        }
        #endregion

        #region Controls
        /// <summary>
        /// The tables other windows changed since this form last refreshed its lists; the lists
        /// reading them are filled again when the form is activated.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StringCollection ModifiedTables { get; } = new StringCollection();

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (ModifiedTables.Count == 0 || Globals.Server == null)
                return;
            var tables = new StringCollection();
            foreach (string table in ModifiedTables)
                tables.Add(table);
            ModifiedTables.Clear();
            try
            {
                dbController.RefreshTableRelatedControls(tables);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// True while a form's controller writes its editors: the editors' change events then
        /// come from the program, not from the operator.
        /// </summary>
        public static bool IsCalledByAQuavorixRoutine()
        {
            return DbController.RoutineRunning;
        }

        /// <summary>
        /// Translates the form's texts again into the current language.
        /// </summary>
        public void Translate()
        {
            Globals.TranslateForm(this);
        }

        /// <summary>
        /// Puts the focus on the list of the records found.
        /// </summary>
        public void FocusSearchList()
        {
            if (grdSearch.Visible)
                grdSearch.Focus();
        }

        /// <summary>
        /// Shows the next page of the form's first tab control (after the last, the first).
        /// </summary>
        public void SelectNextTab()
        {
            var tabs = Find<XtraTabControl>(pnlControls);
            if (tabs == null || tabs.TabPages.Count == 0)
                return;
            int index = tabs.TabPages.IndexOf(tabs.SelectedTabPage);
            for (int step = 1; step <= tabs.TabPages.Count; step++)
            {
                XtraTabPage page = tabs.TabPages[(index + step) % tabs.TabPages.Count];
                if (page.PageVisible)
                {
                    tabs.SelectedTabPage = page;
                    return;
                }
            }
        }

        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T found)
                    return found;
                if (Find<T>(child) is T inner)
                    return inner;
            }
            return null;
        }

        /// <summary>
        /// The names of the controls under parent (all levels), added to names when given.
        /// </summary>
        public static List<string> GetNamesOfControls(Control parent, List<string> names)
        {
            names = names ?? new List<string>();
            foreach (Control child in parent.Controls)
            {
                if (!string.IsNullOrEmpty(child.Name) && !names.Contains(child.Name))
                    names.Add(child.Name);
                GetNamesOfControls(child, names);
            }
            return names;
        }

        /// <summary>
        /// The control with this name anywhere in the form.
        /// </summary>
        public Control GetControlByName(string name)
        {
            return string.IsNullOrEmpty(name) ? null : Controls.Find(name, true).FirstOrDefault();
        }

        /// <summary>
        /// Shows the tab pages holding the control and focuses it.
        /// </summary>
        public void FocusControl(Control control)
        {
            for (Control c = control; c != null; c = c.Parent)
                if (c is XtraTabPage page && page.Parent is XtraTabControl tabs)
                    tabs.SelectedTabPage = page;
            control?.Focus();
        }

        /// <summary>
        /// Asks the main form to open another form at a record.
        /// </summary>
        public void OpenForm(Type formType, int recordID = 0)
        {
            OpenMdiForm?.Invoke(formType, recordID);
        }

        /// <summary>
        /// Shows the wait form over the owner until this form is shown.
        /// </summary>
        public void ShowWaitForm(Form owner)
        {
            ShowWaitForm(owner, null);
        }

        /// <summary>
        /// Shows the wait form with the caption over the owner until CloseWaitForm, or until this
        /// form is shown or closed.
        /// </summary>
        public void ShowWaitForm(Form owner, string caption)
        {
            CloseWaitForm();
            waitForm = new WaitingForm();
            if (caption != null)
                waitForm.SetCaption(caption);
            waitForm.Show(owner);
            waitForm.Refresh();
        }

        public void CloseWaitForm()
        {
            if (waitForm != null && !waitForm.IsDisposed)
                waitForm.Close();
            waitForm = null;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            CloseWaitForm();
        }

        /// <summary>
        /// A form whose records were changed asks before it closes, as Clear and Search do (Cancel
        /// keeps it open); once it closes, its search list's changes load nothing.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!e.Cancel && !DesignMode && Globals.Server != null && !DiscardModifiedFormData())
                e.Cancel = true;
            base.OnFormClosing(e);
            loadingSelection = !e.Cancel;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            CloseWaitForm();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Puts a plug-in's tab into a form: the tab page tabName of a new T is moved into the
        /// form's tab control tabControlName and its editors are bound to the form's controller.
        /// </summary>
        public static void InjectControl<T>(string tabName, FormBase form, string tabControlName) where T : FormBase, new()
        {
            T control = null;
            InjectControl(tabName, form, tabControlName, ref control);
        }

        /// <summary>
        /// Moves the tab page tabName of control (a new T when null) into the tab control of form, or
        /// another control into a panel, and binds its editors to form's controller; gives the page, or
        /// null when either is missing.
        /// </summary>
        public static Control InjectControl<T>(string tabName, FormBase form, string tabControlName, ref T control) where T : FormBase, new()
        {
            if (control == null)
                control = new T();
            var page = control.GetControlByName(tabName);
            var tabs = form.GetControlByName(tabControlName);
            if (page == null || tabs == null || page is XtraTabPage != tabs is XtraTabControl)
            {
                Trace.Trc("InjectControl: {0} or {1} not found", tabName, tabControlName);
                return null;
            }
            if (page is XtraTabPage tabPage)
            {
                (page.Parent as XtraTabControl)?.TabPages.Remove(tabPage);
                ((XtraTabControl)tabs).TabPages.Add(tabPage);
            }
            else
                tabs.Controls.Add(page); // a group box into a panel
            Rebind(page, control.dbController, form.dbController);
            control.dbController = form.dbController; // the plug-in's code reads the form's records
            if (form.dbController.SelectedRecords.RecordCount > 0)
                form.dbController.AssignControls();
            return page;
        }

        private static void Rebind(Control parent, DbController from, DbController to)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is IDbControl db && (db.DbController == from || db.DbController == null && !string.IsNullOrEmpty(db.DbFieldName)))
                    db.DbController = to;
                if (c is DbGrid grid && grid.DbController == from)
                    grid.DbController = to;
                Rebind(c, from, to);
            }
        }
        #endregion
    }
}
