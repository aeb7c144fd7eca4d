using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.ServiceModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Binds the Db* editors of a form to the records of one table: it builds the search query from
    /// the editors' search values, loads the selected records (with their language texts and the
    /// tables of their grids), shows them in the editors, writes the editors back into the records
    /// and saves them through the data server. The form's code takes part through the events.
    /// </summary>
    public class DbController : Component
    {
        /// <summary>
        /// The colour of the labels of the fields that take part in a search.
        /// </summary>
        public static Color SearchLabelColor = Color.Navy;

        private string dbTableName;
        private string dbLanguageTableName;
        private string dbPrimaryKeyFieldName = "ID";
        private readonly Dictionary<IDbControl, object> assignedValues = new Dictionary<IDbControl, object>();
        private readonly SortedList<string, List<int>> codeAddedRows = new SortedList<string, List<int>>();
        private readonly ConditionalWeakTable<DbDataRecord, DbDataRecord> createdRecords = new ConditionalWeakTable<DbDataRecord, DbDataRecord>();

        public DbController()
        {
            SelectedRecords = new DbDataTable();
        }

        public DbController(IContainer container) : this()
        {
            container?.Add(this);
        }

        #region Properties
        [Category("QUAVORIX Admin"), Description("The table whose records the form edits")]
        public string DbTableName
        {
            get { return dbTableName; }
            set { dbTableName = value?.ToUpper(); SelectedRecords = new DbDataTable(dbTableName ?? ""); }
        }

        [Category("QUAVORIX Admin"), Description("The table of the texts per language (parent_id, language_id, field_name, description)")]
        public string DbLanguageTableName
        {
            get { return dbLanguageTableName; }
            set { dbLanguageTableName = string.IsNullOrEmpty(value) ? null : value.ToUpper(); }
        }

        [Category("QUAVORIX Admin"), Description("The alias of the table in the search statement")]
        public string DbSearchTableAlias { get; set; }

        [Category("QUAVORIX Admin"), Description("The primary key of the table; empty when the table has none"), DefaultValue("ID")]
        public string DbPrimaryKeyFieldName
        {
            get { return dbPrimaryKeyFieldName; }
            set { dbPrimaryKeyFieldName = value == null ? "" : value.ToUpper(); }
        }

        [Category("QUAVORIX Admin"), Description("The search statement; its first field is the primary key")]
        public string[] SearchStatement { get; set; }

        [Category("QUAVORIX Admin"), Description("The captions of the search grid columns (from the second field on)")]
        public string[] SearchColumnNames { get; set; }

        [Category("QUAVORIX Admin"), DefaultValue(true)]
        public bool MultipleSelection { get; set; } = true;

        [Category("QUAVORIX Admin"), DefaultValue(1000)]
        public int MaxSearchRecords { get; set; } = 1000;

        /// <summary>
        /// The form whose controls the controller binds.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control OwnerForm { get; set; }

        /// <summary>
        /// The records shown in the form: loaded, or new ones not saved yet.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DbDataTable SelectedRecords { get; private set; }

        /// <summary>
        /// True while the records are being written into the editors.
        /// </summary>
        [Browsable(false)]
        public bool AssignControlsInProgress
        {
            get { return assignControlsInProgress; }
            private set
            {
                if (value != assignControlsInProgress)
                    routinesRunning += value ? 1 : -1;
                assignControlsInProgress = value;
            }
        }

        private bool assignControlsInProgress;

        /// <summary>
        /// How many controllers of the thread are writing their editors now (the editors' change
        /// events then come from the program, not from the operator).
        /// </summary>
        [ThreadStatic]
        private static int routinesRunning;

        internal static bool RoutineRunning => routinesRunning > 0;
        #endregion

        #region Events
        public event CheckUserInputEvent CheckUserInput;
        public event CheckUserInputEvent BeforeInsert;
        public event CheckUserInputEvent BeforeUpdate;
        public event CheckUserInputEvent BeforeDelete;
        public event RecordHandlingEvent LoadExtraRecordData;
        public event RecordHandlingEvent SaveExtraRecordData;
        public event RecordHandlingEvent AfterInsert;
        public event RecordHandlingEvent AfterUpdate;
        public event TableHandlingEvent AssignUnboundedControls;
        public event SimpleEvent ClearExtraControls;
        public event SimpleEvent UndoExtraControls;
        public event SimpleEvent AfterSetupControls;
        public event CustomizeSearch CustomizeSearch;
        public event TableModifiedEvent OnRefreshControls;
        #endregion

        #region Controls
        /// <summary>
        /// The editors bound to this controller, found in the form's controls (an editor made of
        /// other editors counts once).
        /// </summary>
        public List<IDbControl> GetDbControls()
        {
            var result = new List<IDbControl>();
            if (OwnerForm != null)
                Collect(OwnerForm, result, c => c is IDbControl db && db.DbController == this, c => c is IDbControl || c is DbGrid);
            return result.Cast<IDbControl>().ToList();
        }

        internal List<DbGrid> GetDbGrids()
        {
            var grids = new List<DbGrid>();
            if (OwnerForm != null)
                Collect(OwnerForm, grids, c => c is DbGrid g && g.DbController == this && !string.IsNullOrEmpty(g.DbTableName), c => c is IDbControl || c is DbGrid);
            return grids;
        }

        private static void Collect<T>(Control parent, List<T> result, Func<Control, bool> take, Func<Control, bool> stop)
        {
            foreach (Control c in parent.Controls)
            {
                if (take(c))
                    result.Add((T)(object)c);
                if (!stop(c))
                    Collect(c, result, take, stop);
            }
        }

        /// <summary>
        /// Fills the combo boxes (an editor of a column that may hold NULL may be emptied: its
        /// combo gets the empty item), colours the labels of the search fields and tells the form
        /// the controls are ready (AfterSetupControls).
        /// </summary>
        public void SetupControls()
        {
            TableStructure structure = string.IsNullOrEmpty(DbTableName) ? null : Globals.GetTableStructure(DbTableName);
            foreach (IDbControl control in GetDbControls())
            {
                if (structure != null && !string.IsNullOrEmpty(control.DbFieldName) && structure.IndexOf(control.DbFieldName) >= 0 && structure[control.DbFieldName].Nullable)
                    control.Nullable = true;
                // A text editor takes its column's length, unless its designer gave one.
                if (structure != null && control is DevExpress.XtraEditors.TextEdit edit && edit.Properties.MaxLength == 0 && !string.IsNullOrEmpty(control.DbFieldName) && structure.IndexOf(control.DbFieldName) >= 0)
                    edit.Properties.MaxLength = structure[control.DbFieldName].StringSize;
                if (control.SearchMode != DbSearchMode.None && control.LabelControl != null)
                    control.LabelControl.ForeColor = SearchLabelColor;
                try
                {
                    (control as DbSearchComboBox)?.SetupComboBox(); // its button opening ToOpenFormName
                    (control as IDbComboBox)?.FillComboBox();
                }
                catch (Exception ex)
                {
                    Trace.Trc("DbController: combo {0} not filled: {1}", control.DbFieldName, ex.Message);
                }
            }
            foreach (DbGrid grid in GetDbGrids())
                grid.Setup();
            AfterSetupControls?.Invoke();
        }

        /// <summary>
        /// Writes the selected records into the editors; a field that differs between the records
        /// shows empty.
        /// </summary>
        public void AssignControls()
        {
            AssignControls(true);
        }

        /// <summary>
        /// A new record (unbounded false) leaves the form's own controls, and the editors of its
        /// empty fields, as Clear left them.
        /// </summary>
        private void AssignControls(bool unbounded)
        {
            AssignControlsInProgress = true;
            try
            {
                assignedValues.Clear();
                foreach (IDbControl control in GetDbControls())
                {
                    if (string.IsNullOrEmpty(control.DbFieldName))
                        continue;
                    if (control is IMultiLanguageComponent multi)
                        multi.MultilanguageTable = SelectedRecords.RecordCount == 1 && DbLanguageTableName != null ? SelectedRecords.GetRecord(0).GetTable(DbLanguageTableName) : null;
                    if (!HasField(control.DbFieldName))
                        continue;
                    object value = SelectedRecords[control.DbFieldName] ?? DBNull.Value;
                    if (unbounded || !(value is DBNull))
                        control.DbValue = value;
                    assignedValues[control] = control.DbValue;
                }
                foreach (DbGrid grid in GetDbGrids())
                    grid.ShowRecordTables(SelectedRecords);
                foreach (DbDataRecord record in SelectedRecords)
                    LoadExtraRecordData?.Invoke(record);
                foreach (DbGrid grid in GetDbGrids())
                    grid.ShowRecordValues();
                if (unbounded)
                    AssignUnboundedControls?.Invoke(SelectedRecords);
            }
            finally
            {
                AssignControlsInProgress = false;
            }
        }

        /// <summary>
        /// Empties the editors (and the search fields) and forgets the selected records.
        /// </summary>
        public void Clear()
        {
            SelectedRecords = new DbDataTable(DbTableName ?? "");
            codeAddedRows.Clear();
            assignedValues.Clear();
            AssignControlsInProgress = true;
            try
            {
                foreach (IDbControl control in GetDbControls())
                {
                    if (control is IMultiLanguageComponent multi)
                        multi.MultilanguageTable = null;
                    control.DbValue = null;
                }
                foreach (DbGrid grid in GetDbGrids())
                    grid.ShowRecordTables(SelectedRecords);
            }
            finally
            {
                AssignControlsInProgress = false;
            }
            ClearExtraControls?.Invoke();
        }

        /// <summary>
        /// Shows the records as they were loaded (or a new record as it was created).
        /// </summary>
        public void Undo()
        {
            if (SelectedRecords.RecordCount == 1 && IsNew(SelectedRecords.GetRecord(0)))
            {
                Clear();
                AddRecord(0);
            }
            else
            {
                SelectedRecords.Undo();
                codeAddedRows.Clear();
                AssignControls();
            }
            UndoExtraControls?.Invoke();
        }

        /// <summary>
        /// The controls inside the container that are not bound to a field of the table get the
        /// record's values of their fields.
        /// </summary>
        public void CopyToUnboundedControls(Control container, DbDataRecord record)
        {
            foreach (IDbControl control in Unbound(container))
                if (record != null && record.FieldPresent(control.DbFieldName))
                    control.DbValue = record[control.DbFieldName];
        }

        public void ClearUnboundedControls(Control container)
        {
            foreach (IDbControl control in Unbound(container))
                control.DbValue = DBNull.Value;
        }

        private IEnumerable<IDbControl> Unbound(Control container)
        {
            var result = new List<IDbControl>();
            Collect(container, result, c => c is IDbControl db && !string.IsNullOrEmpty(db.DbFieldName) && (db.DbController != this || !HasField(db.DbFieldName)), c => c is IDbControl);
            return result;
        }

        /// <summary>
        /// Tells the form's parts that depend on these tables to refresh (OnRefreshControls).
        /// </summary>
        public void RefreshTableRelatedControls(StringCollection tableNames)
        {
            foreach (string tableName in tableNames)
                OnRefreshControls?.Invoke(tableName);
        }

        /// <summary>
        /// A row that the code (not the user) added to a child table of a record: it does not make
        /// the record count as modified.
        /// </summary>
        public void AddCodeAddedRow(string tableName, int parentID, int rowID)
        {
            string key = tableName.ToUpper() + "_" + parentID;
            if (!codeAddedRows.TryGetValue(key, out List<int> ids))
                codeAddedRows.Add(key, ids = new List<int>());
            ids.Add(rowID);
        }
        #endregion

        #region Records
        /// <summary>
        /// Loads the records into SelectedRecords (their language texts and the tables of their
        /// grids with them) and shows them.
        /// </summary>
        public void LoadRecords(IEnumerable<int> recordIDs)
        {
            SelectedRecords = ReadRecords(recordIDs);
            codeAddedRows.Clear();
            AssignControls();
        }

        /// <summary>
        /// Adds a record to the selection: the record with this ID, or a new one for 0.
        /// </summary>
        public void AddRecord(int recordID)
        {
            if (SelectedRecords.RecordCount == 0 || SelectedRecords.DbTableName != DbTableName)
                SelectedRecords = new DbDataTable(DbTableName ?? "");
            if (recordID == 0)
            {
                DbDataRecord record = NewRecord();
                SelectedRecords.AddRecord(record);
                AssignControls(false);
                foreach (IDbControl control in GetDbControls())
                    if (control.DbDefaultValue != null && !(control.DbDefaultValue is DBNull) && !string.IsNullOrEmpty(control.DbFieldName))
                        control.DbValue = control.DbDefaultValue;
                CopyControlsToRecords(); // the new record holds what the editors show
                createdRecords.Add(record, record.Copy()); // what it is as long as nothing is changed
                return;
            }
            DbDataTable loaded = ReadRecords(new[] { recordID });
            foreach (DbDataRecord record in loaded)
                SelectedRecords.AddRecord(record);
            AssignControls();
        }

        private DbDataTable ReadRecords(IEnumerable<int> recordIDs)
        {
            string ids = string.Join(",", recordIDs.Select(id => id.ToString()));
            if (ids == "")
                return new DbDataTable(DbTableName);
            DbDataTable table = Globals.SelectTable(DbTableName, string.Format("SELECT * FROM {0} WHERE {1} IN ({2})", DbTableName, DbPrimaryKeyFieldName, ids));
            table.PrimaryKeyFieldName = DbPrimaryKeyFieldName;
            foreach (DbDataRecord record in table)
            {
                if (DbLanguageTableName != null)
                {
                    DbDataTable texts = Globals.SelectTable(DbLanguageTableName, string.Format("SELECT * FROM {0} WHERE parent_id = {1}", DbLanguageTableName, record.GetPrimaryKey(DbPrimaryKeyFieldName)));
                    texts.ForeignKeyField = "PARENT_ID";
                    record.AddOrReplaceTable(texts);
                }
                foreach (DbGrid grid in GetDbGrids())
                    grid.LoadRecordTable(record);
            }
            return table;
        }

        /// <summary>
        /// A new record of the table: every field NULL but the ID 0 (so that setting a value counts as a change),
        /// an empty language table and empty grid tables.
        /// </summary>
        public DbDataRecord NewRecord()
        {
            // A form of grids only (no table of its own): the record just carries the grids' rows.
            DbDataRecord record = string.IsNullOrEmpty(DbTableName) ? new DbDataRecord("") : EmptyRecord(Globals.SelectTable(DbTableName, "SELECT * FROM " + DbTableName + " WHERE 1=0"));
            if (!string.IsNullOrEmpty(DbPrimaryKeyFieldName) && record.FieldPresent(DbPrimaryKeyFieldName))
                record[DbPrimaryKeyFieldName] = 0; // the ID of a record not saved yet
            if (DbLanguageTableName != null)
            {
                DbDataTable texts = Globals.SelectTable(DbLanguageTableName, "SELECT * FROM " + DbLanguageTableName + " WHERE 1=0");
                texts.ForeignKeyField = "PARENT_ID";
                record.AddTable(texts);
            }
            foreach (DbGrid grid in GetDbGrids())
                grid.LoadRecordTable(record);
            return record;
        }

        /// <summary>
        /// A record with the fields of the table, all NULL.
        /// </summary>
        public static DbDataRecord EmptyRecord(DbDataTable structure)
        {
            var record = new DbDataRecord(structure.DbTableName);
            for (int i = 0; i < structure.FieldCount; i++)
                record[structure.FieldName(i)] = DBNull.Value;
            return record;
        }

        /// <summary>
        /// True when the fields, language texts or grid rows of a record were changed (rows added by
        /// code do not count); a new record, when it differs from the record AddRecord created.
        /// </summary>
        public bool IsDataModified(StringCollection disabledFieldList)
        {
            PostGridEditors();
            CopyControlsToRecords();
            foreach (DbDataRecord record in SelectedRecords)
            {
                if (IsNew(record))
                {
                    var skipFields = Enumerable.Range(0, record.FieldCount).Select(record.GetField).Where(f => f.Temporary).Select(f => f.DbFieldName).Concat(disabledFieldList?.Cast<string>() ?? new string[0]).ToList();
                    if (!createdRecords.TryGetValue(record, out DbDataRecord created) || !record.Equals(created, skipFields))
                        return true;
                    continue;
                }
                int? id = string.IsNullOrEmpty(DbPrimaryKeyFieldName) || !record.FieldPresent(DbPrimaryKeyFieldName) ? 0 : record.GetPrimaryKey(DbPrimaryKeyFieldName); // a form without a table has no key: its grids' rows added by code are kept under 0
                if (record.IsDataModified(disabledFieldList, codeAddedRows, id, true))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the selected records hold the field (a table filled record by record knows
        /// its fields only through its records).
        /// </summary>
        private bool HasField(string fieldName)
        {
            return SelectedRecords.RecordCount > 0 && (SelectedRecords.FieldPresent(fieldName) || SelectedRecords.GetRecord(0).FieldPresent(fieldName));
        }

        internal bool IsNew(DbDataRecord record)
        {
            // A key never read from the database (a record of NewRecord) is new; a stored record may have ID 0.
            return !string.IsNullOrEmpty(DbPrimaryKeyFieldName) && record.FieldPresent(DbPrimaryKeyFieldName)
                && (SafeConvert.ToInt32(record[DbPrimaryKeyFieldName]) < 0 || record.GetField(DbPrimaryKeyFieldName).OriginalValue is DBNull);
        }

        /// <summary>
        /// Writes the editors into the records. With several records only the editors the user
        /// changed are written, so the other fields keep each record's own value; of the editors of
        /// one field (a plug-in may add one beside the form's own) the one the user changed counts;
        /// an editor left as loaded keeps its stored record's unchanged value (a combo lacking it reads NULL).
        /// </summary>
        public void CopyControlsToRecords()
        {
            var controls = GetDbControls().Where(c => !string.IsNullOrEmpty(c.DbFieldName) && HasField(c.DbFieldName)).ToList();
            Func<IDbControl, bool> unchanged = c => assignedValues.TryGetValue(c, out object assigned) && DbDataField.EqualValues(assigned ?? DBNull.Value, c.DbValue ?? DBNull.Value);
            foreach (IDbControl control in controls)
            {
                object value = control.DbValue ?? DBNull.Value;
                if (unchanged(control) && (SelectedRecords.RecordCount > 1 || controls.Any(c => c != control && string.Equals(c.DbFieldName, control.DbFieldName, StringComparison.OrdinalIgnoreCase) && !unchanged(c))
                    || SelectedRecords.RecordCount == 1 && !IsNew(SelectedRecords.GetRecord(0)) && SelectedRecords.GetRecord(0).FieldPresent(control.DbFieldName) && !SelectedRecords.GetRecord(0).FieldModified(control.DbFieldName)))
                    continue;
                foreach (DbDataRecord record in SelectedRecords)
                    if (!DbDataField.EqualValues(record[control.DbFieldName], value))
                        record[control.DbFieldName] = value;
            }
        }

        /// <summary>
        /// The value in a grid's open cell editor goes into its row, and the row into the records;
        /// at a save also a grid the form fills itself (not a DbGrid) gets its open row into its data
        /// source, which the form's SaveExtraRecordData saves (the Update button leaves the row open).
        /// False when a grid's row stays invalid.
        /// </summary>
        private bool PostGridEditors(bool save = false)
        {
            var grids = new List<GridControl>(GetDbGrids());
            if (save && OwnerForm != null)
                Collect(OwnerForm, grids, c => c is GridControl && !(c is DbGrid), c => c is IDbControl || c is GridControl);
            return grids.All(grid => grid.MainView?.UpdateCurrentRow() != false);
        }

        /// <summary>
        /// Saves the selected records: the form checks the input (CheckUserInput), may stop the save
        /// (BeforeInsert, BeforeUpdate) and adds its own data (SaveExtraRecordData); new records are
        /// inserted, changed ones updated. Returns the IDs saved, none when the save was stopped or
        /// failed.
        /// </summary>
        public int[] Update()
        {
            if (!PostGridEditors(true))
                return new int[0];
            CopyControlsToRecords(); // the input check reads what the screen holds
            if (CheckUserInput != null && CheckUserInput.GetInvocationList().Any(h => !((CheckUserInputEvent)h)()))
                return new int[0];
            bool anyNew = Records(SelectedRecords).Any(IsNew);
            bool anyOld = Records(SelectedRecords).Any(r => !IsNew(r));
            if (anyNew && !Allowed(BeforeInsert) || anyOld && !Allowed(BeforeUpdate))
                return new int[0];
            CopyControlsToRecords(); // BeforeInsert and BeforeUpdate may set editors
            foreach (DbDataRecord record in SelectedRecords)
                SaveExtraRecordData?.Invoke(record);
            var saved = new List<int>();
            try
            {
                for (int i = 0; i < SelectedRecords.RecordCount; i++)
                {
                    DbDataRecord record = SelectedRecords.GetRecord(i);
                    if (string.IsNullOrEmpty(DbTableName))
                    {
                        for (int t = 0; t < record.TablesCount; t++)
                            if (!GetDbGrids().Any(g => string.Equals(g.DbTableName, record.GetTable(t).DbTableName, StringComparison.OrdinalIgnoreCase) && g.DataSource != record.GetTable(t)))
                                Globals.UpdateTable(record.GetTable(t)); // not the rows of a grid emptied since (Clear, then Update: the rows are read again)
                        foreach (DbGrid grid in GetDbGrids())
                            grid.LoadRecordTable(record); // the grids show their rows as stored now
                        saved.Add(0);
                        continue;
                    }
                    if (IsNew(record))
                    {
                        Globals.InsertRecord(ref record, true);
                        SelectedRecords.SetRecord(i, record);
                        AfterInsert?.Invoke(record);
                    }
                    else
                    {
                        Globals.UpdateRecord(ref record);
                        SelectedRecords.SetRecord(i, record);
                        AfterUpdate?.Invoke(record);
                    }
                    saved.Add(string.IsNullOrEmpty(DbPrimaryKeyFieldName) ? 0 : record.GetPrimaryKey(DbPrimaryKeyFieldName));
                }
            }
            catch (Exception ex) when (ex is DbException || ex is DbRecordLockException || ex is FaultException<DbFaultRecordLockException> || ex is FaultException<DbFaultException>)
            {
                ShowException(ex);
                return new int[0];
            }
            codeAddedRows.Clear();
            AssignControls();
            return saved.ToArray();
        }

        /// <summary>
        /// Deletes the selected records from the database (after BeforeDelete); returns how many
        /// were deleted.
        /// </summary>
        public int Delete()
        {
            if (!Allowed(BeforeDelete))
                return 0;
            int count = 0;
            try
            {
                foreach (DbDataRecord record in SelectedRecords)
                    if (!IsNew(record))
                        count += Globals.DeleteRecord(record);
            }
            catch (Exception ex) when (ex is DbException || ex is FaultException<DbFaultException>)
            {
                ShowException(ex);
            }
            Clear();
            return count;
        }

        /// <summary>
        /// The records of a table.
        /// </summary>
        public static IEnumerable<DbDataRecord> Records(DbDataTable table)
        {
            return Enumerable.Range(0, table.RecordCount).Select(table.GetRecord);
        }

        private static bool Allowed(CheckUserInputEvent handlers)
        {
            return handlers == null || handlers.GetInvocationList().All(h => ((CheckUserInputEvent)h)());
        }

        private void ShowException(Exception ex)
        {
            Trace.Trc("DbController {0}: {1}", DbTableName, ex.Message);
            if (Globals.BatchMode)
                return;
            var handling = new DbExceptionHandling(OwnerForm);
            if (ex is DbRecordLockException lockException)
                handling.DbRecordLockException(lockException);
            else if (ex is FaultException<DbFaultRecordLockException> faultLock)
                handling.DbFaultRecordLockException(faultLock.Detail);
            else
                handling.DbException(ex as DbException ?? new DbException(((FaultException<DbFaultException>)ex).Detail.Message));
        }
        #endregion

        #region Search
        /// <summary>
        /// The form's table as its search names it: DbSearchTableAlias where set, else the alias the search
        /// statement gives it (FROM admin_modification_log log), else the table name.
        /// </summary>
        public string SearchTableAlias()
        {
            if (!string.IsNullOrEmpty(DbSearchTableAlias))
                return DbSearchTableAlias;
            Match match = Regex.Match(string.Join(" ", SearchStatement ?? new string[0]), @"(?:\bFROM|\bJOIN|,)\s*" + Regex.Escape(DbTableName ?? "") + @"\s+(?:AS\s+)?(?!(?:WHERE|ORDER|GROUP|LEFT|RIGHT|INNER|FULL|CROSS|JOIN|ON|UNION)\b)(\w+)", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : DbTableName;
        }

        /// <summary>
        /// The search statement with a condition for every search field that has a value (Equal: the
        /// value, Like: contains it, case-insensitive; * and ? are wildcards) and what the form adds
        /// (CustomizeSearch): the rows the search matches.
        /// </summary>
        public SqlParser ParsedSearch()
        {
            SqlParser parser = new SqlParser(SearchStatement);
            string alias = SearchTableAlias();
            foreach (IDbControl control in GetDbControls())
            {
                string value = control.SearchMode == DbSearchMode.None || string.IsNullOrEmpty(control.DbFieldName) ? null : control.SearchValue;
                if (value == null)
                    continue;
                string field = (string.IsNullOrEmpty(parser.Union) ? alias + "." : "") + control.DbFieldName; // a union's conditions go on its outer query
                if (value == "")
                    parser.AdditionalConditions += " AND " + field + " IS NULL";
                else if (control.SearchMode == DbSearchMode.Like)
                    parser.AdditionalConditions += " AND UPPER(" + field + ") LIKE " + SqlHelper.QuoteConvertWildcards("*" + value.Trim('\'').ToUpper() + "*");
                else
                    parser.AdditionalConditions += " AND " + field + " = " + (value.StartsWith("'") || value.StartsWith("TO_DATE(") ? value : SqlHelper.Quote(value));
            }
            CustomizeSearch?.Invoke(parser);
            return parser;
        }

        /// <summary>
        /// The search query: the rows the search matches (ParsedSearch), at most MaxSearchRecords.
        /// </summary>
        public string Search()
        {
            SqlParser parser = ParsedSearch();
            if (MaxSearchRecords > 0 && MaxSearchRecords < int.MaxValue)
                parser.AdditionalConditions += " AND ROWNUM <= " + (MaxSearchRecords + 1);
            return parser.ToString();
        }
        #endregion
    }
}
