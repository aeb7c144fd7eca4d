/*
 * Represents one row as an ordered list of DbDataField objects plus child tables, with a
 * dictionary from each lower-cased field name to its list index. Writing an unknown name through
 * the indexer appends a field, so a record is built up by assignment. Each child table added is
 * paired with a snapshot copy at the same index in originalChildTables; Undo resets every field
 * and rebuilds the children from those snapshots. IsDataModified walks the fields and then the
 * child tables recursively, and Copy, Equals and the unique-key helpers rely on field order and
 * the dictionary staying in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Runtime.Serialization;

namespace QUAVORIX.SharedData.DbData
{
    [Serializable()]
    [KnownType(typeof(DBNull))]
    public class DbDataRecord
    {
        /// <summary>
        /// Lower-cased field name to index in fields; the two must change together, as the indexer
        /// setter and Copy do.
        /// </summary>
        private readonly Dictionary<string, int> _fieldPositions;
        private readonly List<DbDataField> fields;
        private readonly List<DbDataTable> childTables;
        /// <summary>
        /// Parallel to childTables: the snapshot at index i belongs to childTables[i].
        /// </summary>
        private readonly List<DbDataTable> originalChildTables;
        private readonly string dbTableName;
        private bool loggingEnabled;
        internal const string DefaultIDField = "ID";

        /// <summary>
        /// Changed only by SetPrimaryKey; ID, GetHashCode and Equals work on DefaultIDField
        /// whatever this holds.
        /// </summary>
        private string currentPrimaryKeyFieldName = "ID";

        /// <summary>
        /// Leaves every collection unset; only the tableName constructor creates them.
        /// </summary>
        public DbDataRecord()
        {
        }

        public string DbTableName
        {
            get { return dbTableName; }
        }

        public bool LoggingEnabled
        {
            get => loggingEnabled;
            set => loggingEnabled = value;
        }

        public DbDataRecord(string tableName)
        {
            dbTableName = tableName.ToUpper();
            fields = new List<DbDataField>();
            _fieldPositions = new Dictionary<string, int>();
            childTables = new List<DbDataTable>();
            originalChildTables = new List<DbDataTable>();
            LoggingEnabled = true;
        }

        public bool HasValidPrimaryKey(string primaryKeyName)
        {
            // True when the field exists and is not DBNull; a null value still counts as a valid
            // key here.
            return FieldPresent(primaryKeyName) && this[primaryKeyName] != DBNull.Value;
        }

        public object this[string fieldName]
        {
            get
            {
                // Names are matched without case because both storing and lookup lower-case them.
                if (_fieldPositions.TryGetValue(fieldName.ToLower(), out var index))
                {
                    return GetField(index).NewValue;
                }

                throw new ArgumentException("Field " + fieldName + " not present in DbDataTable " + DbTableName);
            }
            set
            {
                if (_fieldPositions.TryGetValue(fieldName.ToLower(), out var index))
                {
                    GetField(index).NewValue = value;
                }
                else
                {
                    // An unknown name adds a field whose original and new values are both the
                    // assigned value, so the new field does not count as modified.
                    fields.Add(new DbDataField(fieldName, value));
                    _fieldPositions.Add(fieldName.ToLower(), fields.Count - 1);
                }
            }
        }

        public bool FieldPresent(string fieldName)
        {
            // Linear scan comparing the stored upper-case names without case.
            for (var i = 0; i < FieldCount; i++)
                if (GetField(i).DbFieldName.Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        public DbDataField GetField(int index)
        {
            return fields[index];
        }

        public DbDataField GetField(string fieldName)
        {
            if (_fieldPositions.TryGetValue(fieldName.ToLower(), out var index))
            {
                return GetField(index);
            }

            throw new ArgumentException("Field " + fieldName + " not present in DbDataTable " + DbTableName);
        }

        public int FieldCount
        {
            get { return fields.Count; }
        }

        public void AddTable(DbDataTable table)
        {
            childTables.Add(table);
            // The snapshot copies the rows but not the deleted rows, and is taken now, so later
            // edits to table leave it as it was.
            originalChildTables.Add(table.Copy(true, false));
        }

        public void RemoveTable(DbDataTable table)
        {
            var index = childTables.IndexOf(table);
            if (index < 0)
                return;
            childTables.RemoveAt(index);
            // The bound check keeps removal working when the snapshots were detached or replaced
            // by a shorter list.
            if (index < originalChildTables.Count)
                originalChildTables.RemoveAt(index);
        }

        public void AddOrReplaceTable(DbDataTable table)
        {
            for (var i = 0; i < childTables.Count; i++)
                if (childTables[i].DbTableName == table.DbTableName)
                {
                    childTables[i] = table;
                    // The original slot gets a snapshot copy, so Undo can revert later edits.
                    originalChildTables[i] = table.Copy(true, false);
                    return;
                }
            AddTable(table);
        }

        public void ClearTables()
        {
            childTables.Clear();
            originalChildTables.Clear();
        }

        public DbDataTable GetTable(string tableName)
        {
            // First child table whose name matches without case, or null when none does.
            return (from t in childTables where string.Equals(t.DbTableName, tableName, StringComparison.OrdinalIgnoreCase) select t).FirstOrDefault();
        }

        public DbDataTable GetTable(int index)
        {
            return childTables[index];
        }

        public int TablesCount
        {
            get { return childTables.Count; }
        }

        public bool IsDataModified(StringCollection disabledFieldList, bool ignoreTemporaryFields = false)
        {
            return IsDataModified(disabledFieldList, null, null, ignoreTemporaryFields);
        }

        public bool IsDataModified(StringCollection disabledFieldList, SortedList<string, List<int>> ignoreChildTableIds, int? masterRecordId, bool ignoreTemporaryFields = false)
        {
            // A field counts when it is Modified, not skipped as temporary, and not listed in
            // disabledFieldList; the list is searched with case, so it must hold upper-case names.
            foreach (var field in fields)
                if ((!ignoreTemporaryFields || !field.Temporary) && field.Modified)
                    if (disabledFieldList == null || !disabledFieldList.Contains(field.DbFieldName))
                        return true;
            // Children are checked after the fields with the same exclusions, so any modified
            // descendant makes this record modified.
            for (var i = 0; i < TablesCount; i++)
                if (GetTable(i).IsDataModified(disabledFieldList, ignoreChildTableIds, masterRecordId, ignoreTemporaryFields))
                    return true;
            return false;
        }

        public bool FieldModified(string fieldName)
        {
            return GetField(fieldName).Modified;
        }

        public void RemoveUnmodifiedSubRecords() //Used to keep only modified records when saving data
        {
            for (var i = 0; i < childTables.Count; i++)
            {
                var dpTable = childTables[i];
                // Walks backwards so removals do not shift rows still to be visited; only saved
                // rows (ID > 0) with no change are dropped, and every child row must have an ID
                // field for rec.ID to read.
                for (var r = dpTable.RecordCount - 1; r >= 0; r--)
                {
                    var rec = dpTable.GetRecord(r);
                    if (rec.ID > 0 && !rec.IsDataModified(null, true))
                        dpTable.RemoveRecordAt(r);
                }
            }
        }

        public void Undo()
        {
            foreach (var field in fields)
                field.Undo();
            // Children are replaced by fresh copies of the snapshots, so the snapshots stay intact
            // for a later Undo; originalChildTables must have at least as many entries as
            // childTables.
            for (var i = 0; i < childTables.Count; i++)
                childTables[i] = originalChildTables[i].Copy(true);
        }

        public DbDataRecord Copy()
        {
            // Fields are copied straight into the lists instead of through the indexer, which
            // would make every copied field start unmodified.
            var ret = new DbDataRecord(DbTableName);
            foreach (var field in fields)
            {
                ret.fields.Add(field.Copy());
                ret._fieldPositions.Add(field.DbFieldName.ToLower(), ret.fields.Count - 1);
            }

            foreach (var table in childTables)
            {
                // Child tables are copied and AddTable snapshots the copies, so Undo on the copy
                // goes back to this record's current child state, not to its snapshots.
                ret.AddTable(table.Copy(true));
            }

            return ret;
        }

        public string GetUniqueKeyValue(UniqueKey key, string foreignKeyField)
        {
            var ret = "";
            // Joins the current values of the key columns, each followed by "|", skipping the
            // foreign key column (matched with case); key (ID_MASTER, CODE, NUM) with foreign key
            // ID_MASTER and values "A", 7 gives "A|7|".
            for (var j = 0; j < key.Count; j++)
                if (key[j] != foreignKeyField)
                    ret += this[key[j]].ToString() + "|";
            return ret;
        }

        public string GetUniqueKeyValue(TableStructure tableStructure)
        {
            var ret = "";
            // Goes over every unique key in order, so a column that is in two keys appears twice.
            foreach (var key in tableStructure.UniqueKeys)
                foreach (var columnName in key)
                    if (columnName != tableStructure.ForeignKeyField)
                        ret += this[columnName].ToString() + "|";
            return ret;
        }

        public int ID
        {
            // The indexer throws if there is no ID field; a DBNull value makes Convert.ToInt32
            // throw, and a null value reads as 0.
            get { return Convert.ToInt32(this[DefaultIDField]); }
            set { this[DefaultIDField] = Convert.ToInt32(value); }
        }

        public int GetPrimaryKey(string primaryKeyFieldName)
        {
            return Convert.ToInt32(this[primaryKeyFieldName]);
        }

        public void SetPrimaryKey(string primaryKeyFieldName, int newValue)
        {
            this[primaryKeyFieldName] = newValue;
            currentPrimaryKeyFieldName = primaryKeyFieldName;
        }

        public string CurrentPrimaryKeyFieldName
        {
            get { return currentPrimaryKeyFieldName; }
        }

        public override int GetHashCode()
        {
            // Equal records have matching ID values, since Equals compares the ID field with the
            // others, so they share a hash.
            return ID;
        }

        public override bool Equals(Object obj)
        {
            var tar = obj as DbDataRecord;

            // Object equality compares every field and child table, skipping none.
            return tar != null && Equals(tar, null);
        }

        public bool Equals(DbDataRecord rec, List<string> skipFields)
        {
            // Counts are checked first so the positional loops below stay in range.
            if (rec.FieldCount != FieldCount)
                return false;
            if (rec.TablesCount != TablesCount)
                return false;
            for (var i = 0; i < FieldCount; i++)
            {
                var f1 = GetField(i);
                if (skipFields == null || !skipFields.Contains(f1.DbFieldName))
                {
                    // Fields are matched by position and name, so the same fields in a different
                    // order make the records unequal.
                    if (rec.GetField(i).DbFieldName != f1.DbFieldName) return false;
                    if (!DbDataField.EqualValues(this[f1.DbFieldName], rec[f1.DbFieldName])) return false;
                }
            }

            for (var t = 0; t < TablesCount; t++)
            {
                var t1 = GetTable(t);
                var t2 = rec.GetTable(t);
                // Child tables are compared by position and name, then row by row in order,
                // recursing with the same skip list.
                if (t1.DbTableName != t2.DbTableName)
                    return false;
                if (t1.RecordCount != t2.RecordCount)
                    return false;
                for (var i = 0; i < t1.RecordCount; i++)
                {
                    var r1 = t1.GetRecord(i);
                    var r2 = t2.GetRecord(i);
                    if (!r1.Equals(r2, skipFields))
                        return false;
                }
            }

            return true;
        }

        public void AttachOriginalChildTables(List<DbDataTable> tables)
        {
            // Replaces the snapshots wholesale; the list must line up index for index with
            // childTables for Undo and RemoveTable.
            originalChildTables.Clear();
            originalChildTables.AddRange(tables);
        }

        public List<DbDataTable> DetachOriginalChildTables()
        {
            // Hands back the snapshots and leaves the record with none, so they must be attached
            // again before an Undo on a record with child tables.
            var ret = new List<DbDataTable>(originalChildTables);
            originalChildTables.Clear();
            return ret;
        }
    }
}
