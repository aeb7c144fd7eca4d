/*
 * Holds a list of DbDataRecord rows, an index from positive primary-key values to list positions,
 * a list of rows removed through DeleteRecord, and parallel lists of upper-case column names and
 * their TypeCodes. AddRecord, the removal methods and SetRecord keep the index in step with the
 * list, shifting positions left after each removal, and key lookups use the index before falling
 * back to a linear scan. DeleteRecord moves a row into deletedRecords, which makes the table count
 * as modified, while RemoveRecord and RemoveRecordAt drop a row silently. Copy rebuilds a table
 * with the same layout and Merge folds in another table of the same name and layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Collections;
using QUAVORIX.SharedData.DbData.Exceptions;
using SafeConvert = QUAVORIX.Utilities.SafeConvert;

namespace QUAVORIX.SharedData.DbData
{
    [Serializable()]
    public class DbDataTable
    {
        /// <summary>
        /// Primary-key value to index in records; only keys above zero are added by AddRecord, and
        /// a duplicate key keeps the position of its first row.
        /// </summary>
        private readonly Dictionary<int, int> _recordPositions;
        private readonly List<DbDataRecord> records;
        /// <summary>
        /// Rows removed through DeleteRecord; their presence alone makes IsDataModified return
        /// true.
        /// </summary>
        private readonly List<DbDataRecord> deletedRecords;
        /// <summary>
        /// fieldTypes[i] is the TypeCode of fieldNames[i]; these describe the columns and are not
        /// checked against the rows' fields.
        /// </summary>
        private readonly List<string> fieldNames;
        private readonly List<TypeCode> fieldTypes;
        private readonly string dbTableName;
        public string ForeignKeyField;

        private string primaryKeyFieldName = "ID";

        public string PrimaryKeyFieldName
        {
            get { return primaryKeyFieldName; }
            // Set this before adding rows: AddRecord builds the index from this name, and the
            // index is not rebuilt when the name changes.
            set { primaryKeyFieldName = value.ToUpper(); }
        }

        public string DbTableName
        {
            get { return dbTableName; }
        }

        public DbDataTable()
        {
            _recordPositions = new Dictionary<int, int>();
            records = new List<DbDataRecord>();
            deletedRecords = new List<DbDataRecord>();
            fieldNames = new List<string>();
            fieldTypes = new List<TypeCode>();
            ForeignKeyField = "";
        }

        public DbDataTable(string tableName)
            : this()
        {
            dbTableName = tableName.ToUpper();
        }

        public bool IsDataModified(StringCollection disabledFieldList, bool ignoreTemporaryFields = false)
        {
            return IsDataModified(disabledFieldList, null, null, ignoreTemporaryFields);
        }

        public bool IsDataModified(StringCollection disabledFieldList, SortedList<string, List<int>> ignoreChildTableIds, int? masterRecordId, bool ignoreTemporaryFields = false)
        {
            // The key is the upper-case table name and the master id joined by "_", e.g. table
            // LINES with master 12 gives "LINES_12"; a row is hidden only when both ignore
            // arguments are given and the list for that key holds its ID.
            bool CanNotifyDataModified(int id)
            {
                var key = $"{dbTableName?.ToUpper()}_{(masterRecordId ?? 0)}";
                return ignoreChildTableIds == null || masterRecordId == null ||
                       !ignoreChildTableIds.ContainsKey(key) || !ignoreChildTableIds[key].Contains(id);
            }

            foreach (var rec in records)
            {
                // A row counts as changed when it has an ID field holding zero or less (not yet
                // saved) or when its own fields or children changed; && binds tighter than ||.
                if (rec.FieldPresent(DbDataRecord.DefaultIDField) && rec.ID <= 0 ||
                    rec.IsDataModified(disabledFieldList, ignoreTemporaryFields))
                {
                    if (CanNotifyDataModified(rec.ID))
                    {
                        return true;
                    }
                }
            }

            // When no visible row changed, a pending deletion still marks the table modified.
            return deletedRecords.Count > 0;
        }

        public object this[string fieldName]
        {
            get
            {
                // An empty table reads as DBNull and one row returns its value directly; with
                // several rows the first value is returned only if every row agrees by
                // EqualValues, else null, so QTY 2, 2.0, 2 gives 2 and 2, 3 gives null.
                if (records.Count == 0)
                    return DBNull.Value;
                if (records.Count == 1)
                    return records[0][fieldName];
                var firstField = records[0].GetField(fieldName);
                if (firstField != null)
                {
                    for (var i = 1; i < records.Count; i++)
                        if (!DbDataField.EqualValues(firstField.NewValue, GetRecord(i)[fieldName]))
                            return null;
                    return firstField.NewValue;
                }
                else
                    return null;
            }
            set
            {
                // Writes the value to every row, adding the field to rows that lack it.
                foreach (var rec in records)
                    rec[fieldName] = value;
            }
        }

        public DbDataTable GetTable(string tableName)
        {
            // Child tables are reachable only when the table has exactly one row; otherwise the
            // result is null.
            if (records.Count == 1)
                return records[0].GetTable(tableName);
            return null;
        }

        public object GetPrimaryKey()
        {
            // Follows the indexer's rule, so several rows with different keys give null.
            return this[PrimaryKeyFieldName];
        }

        public void Clear()
        {
            // ClearRecords on its own keeps the deleted list, so pending deletions survive it.
            ClearRecords();
            deletedRecords.Clear();
        }

        public void ClearRecords()
        {
            _recordPositions.Clear();
            records.Clear();
        }

        public void ClearDeleted()
        {
            deletedRecords.Clear();
        }

        public void Undo()
        {
            // Reverts the current rows only; deleted or removed rows do not come back.
            foreach (var rec in records)
                rec.Undo();
        }

        internal void ClearDeletedRecordsList()
        {
            deletedRecords.Clear();
        }

        public DbDataTable Copy(bool withRecords, bool includeDeletedRecords = false)
        {
            var ret = new DbDataTable(DbTableName);
            ret.ForeignKeyField = ForeignKeyField;
            // FieldType turns each TypeCode into a Type and AddFieldType turns it back, so every
            // TypeCode, Object and Empty included, comes through unchanged.
            for (var i = 0; i < fieldNames.Count; i++)
                ret.AddFieldType(fieldNames[i], FieldType(i));
            if (withRecords)
            {
                for (var i = 0; i < records.Count; i++)
                    ret.AddRecord(GetRecord(i).Copy());
                if (includeDeletedRecords)
                {
                    for (var i = 0; i < deletedRecords.Count; i++)
                        ret.deletedRecords.Add(GetDeletedRecord(i));
                }
            }
            return ret;
        }

        public void Merge(DbDataTable table)
        {
            // A null table, or any difference in table name, column count, or a column's name or
            // TypeCode, makes Merge do nothing.
            if (table == null)
                return;

            if (dbTableName != table.DbTableName)
                return;
            if (FieldCount != table.FieldCount)
                return;
            for (var i = 0; i < fieldNames.Count; i++)
                if (fieldNames[i] != table.FieldName(i) || fieldTypes[i] != Type.GetTypeCode(table.FieldType(i)))
                    return;
            for (var i = 0; i < table.RecordCount; i++)
            {
                var r1 = table.GetRecord(i);
                // Unsaved rows (ID <= 0) and rows whose ID is not here are appended as copies; a
                // row with a matching ID is updated in place, and every incoming row needs an ID
                // field.
                if (r1.ID <= 0)
                {
                    AddRecord(r1.Copy());
                    continue;
                }
                var r = GetRecordByID(r1.ID);
                if (r == null)
                {
                    AddRecord(r1.Copy());
                }
                else
                {
                    // Only new values are written onto the matching row, so its original values
                    // stay and the change shows as Modified; a field missing from that row makes
                    // GetField throw.
                    for (var j = 0; j < r1.FieldCount; j++)
                    {
                        var f1 = r1.GetField(j);
                        var f2 = r.GetField(f1.DbFieldName);
                        if (f2 == null)
                            return; //Errore
                        if (f1.NewValue != f2.OriginalValue)
                            f2.NewValue = f1.NewValue;
                    }
                }
            }
            for (var i = 0; i < table.DeletedRecordCount; i++)
            {
                var r = table.GetDeletedRecord(i);
                if (r.ID > 0)
                    deletedRecords.Add(r);
            }
        }

        public void AddRecord(DbDataRecord record)
        {
            // The row is always appended but indexed only if its key field exists, is not DBNull,
            // is above zero and is not yet indexed; a second row with ID 5 stays in the list while
            // lookups by 5 find the first.
            records.Add(record);

            if (!record.HasValidPrimaryKey(PrimaryKeyFieldName))
                return;

            var primaryKeyValue = record.GetPrimaryKey(PrimaryKeyFieldName);

            if (primaryKeyValue <= 0 || _recordPositions.ContainsKey(primaryKeyValue))
                return;

            _recordPositions.Add(primaryKeyValue, records.Count - 1);
        }

        public void DeleteRecord(int recordID)
        {
            // Finds the row by key, then takes its position from the index or, for a row that is
            // not indexed, by searching the list for it.
            var record = GetRecordByID(recordID);
            if (record != null)
            {
                int position;

                if (_recordPositions.TryGetValue(recordID, out position))
                {
                    _recordPositions.Remove(recordID);
                }
                else
                {
                    position = records.IndexOf(record);
                }

                RemoveAndShiftLeftRecordPositions(position);
            }
        }

        /// <summary>
        /// Removes the row and lowers every stored position at or above it by one, so removing
        /// index 1 from rows keyed 10, 20, 30 leaves 10 at 0 and 30 at 1; callers take the row's
        /// own key out first, or it would shift too.
        /// </summary>
        private void RemoveAndShiftLeftRecordPositions(int position, bool addToDeletedRecords = true)
        {
            var keysToUpdate = new List<int>();
            var removedRecord = records[position];
            records.RemoveAt(position);

            // Keys are collected first because a Dictionary cannot be changed while it is being
            // enumerated.
            foreach (var recordPosition in _recordPositions)
            {
                if (recordPosition.Value >= position)
                {
                    keysToUpdate.Add(recordPosition.Key);
                }
            }

            foreach (var r in keysToUpdate)
            {
                _recordPositions[r]--;
            }

            if (addToDeletedRecords)
                deletedRecords.Add(removedRecord);
        }

        public void DeleteRecord(DbDataRecord record)
        {
            if (record == null)
                return;
            // Rows with a valid key go through the key path and others are found in the list;
            // either way the row lands in deletedRecords.
            if (record.HasValidPrimaryKey(PrimaryKeyFieldName))
                DeleteRecord(record.GetPrimaryKey(PrimaryKeyFieldName));
            else
            {
                var position = records.IndexOf(record);
                if (position >= 0)
                    RemoveAndShiftLeftRecordPositions(position);
            }
        }

        public void RemoveRecordAt(int index)
        {
            var record = records[index];

            if (record.HasValidPrimaryKey(PrimaryKeyFieldName))
            {
                _recordPositions.Remove(record.GetPrimaryKey(PrimaryKeyFieldName));
            }

            // Unlike DeleteRecord, this does not add the row to deletedRecords, so the row simply
            // leaves the table.
            RemoveAndShiftLeftRecordPositions(index, false);
        }

        public void RemoveRecord(DbDataRecord record)
        {
            int position = -1;

            // Position comes from the index when the key is valid and indexed, otherwise from a
            // search of the list; -1 means the row is not here and nothing happens.
            if (!record.HasValidPrimaryKey(PrimaryKeyFieldName) ||
                !_recordPositions.TryGetValue(record.GetPrimaryKey(PrimaryKeyFieldName), out position))
            {
                position = records.IndexOf(record);
            }
            else
            {
                _recordPositions.Remove(record.GetPrimaryKey(PrimaryKeyFieldName));
            }

            if (position >= 0)
                RemoveAndShiftLeftRecordPositions(position, false);
        }

        public int RecordCount
        {
            get { return records.Count; }
        }

        public int DeletedRecordCount
        {
            get { return deletedRecords.Count; }
        }

        public DbDataRecord GetRecord(int index)
        {
            return records[index];
        }

        public int GetRecordIndex(int primaryKeyValue)
        {
            // -1 for keys that are not indexed, such as zero or negative keys.
            if (_recordPositions.TryGetValue(primaryKeyValue, out var index))
                return index;
            return -1;
        }

        public void SetRecord(int index, DbDataRecord record)
        {
            // A key of 0 means no key: a missing key field leaves 0, and 0 is never indexed. When
            // the key changes, the old key's entry is dropped and the new key is indexed here
            // unless used already; when it stays the same but was not indexed, it is added.
            var oldPK = 0;
            var newPK = 0;
            var oldRec = records[index];
            if (oldRec.FieldPresent(PrimaryKeyFieldName))
                oldPK = SafeConvert.ToInt32(oldRec[PrimaryKeyFieldName]);
            if (record.FieldPresent(PrimaryKeyFieldName))
                newPK = SafeConvert.ToInt32(record[PrimaryKeyFieldName]);
            if (oldPK != newPK)
            {
                _recordPositions.Remove(oldPK);
                if (newPK != 0 && !_recordPositions.ContainsKey(newPK))
                    _recordPositions.Add(newPK, index);
            }
            else if (newPK != 0 && !_recordPositions.ContainsKey(newPK))
            {
                _recordPositions.Add(newPK, index);
            }
            records[index] = record;
        }

        public DbDataRecord GetDeletedRecord(int index)
        {
            return deletedRecords[index];
        }

        public DbDataRecord GetRecordByID(string keyFieldName, int recordID)
        {
            // The index is used only when asking for this table's own key field, compared without
            // case; a miss with a positive ID returns null at once, while zero or less goes on to
            // the scan because such keys are never indexed.
            if (keyFieldName.Equals(PrimaryKeyFieldName,
                StringComparison.InvariantCultureIgnoreCase))
            {
                if (_recordPositions.TryGetValue(recordID, out var index))
                {
                    return records[index];
                }
                else if (recordID > 0) // records without [ID] field will have recordID = 0
                {
                    return null;
                }
            }

            foreach (var rec in records)
                if (rec.GetPrimaryKey(keyFieldName) == recordID)
                    return rec;
            return null;
        }

        public DbDataRecord GetRecordByID(int recordID)
        {
            return GetRecordByID(PrimaryKeyFieldName, recordID);
        }

        public DbDataRecord GetRecordByFieldValue(string lookupFieldName, object lookupFieldValue)
        {
            foreach (var rec in records)
                if (DbDataField.EqualValues(rec[lookupFieldName], lookupFieldValue))
                    return rec;
            return null;
        }

        public DbDataRecord GetRecordByKeys(KeyValuePair<string, object>[] keyValuePairs)
        {
            // A row matches when every pair matches by EqualValues; an empty array matches the
            // first row, since All is true on an empty sequence.
            return (from record in records where keyValuePairs.All(kv => DbDataField.EqualValues(record[kv.Key], kv.Value)) select record).FirstOrDefault();
        }

        public DbDataRecord GetRecordByKey(TableStructure tableStructure, string key)
        {
            // Compares with the "|"-joined string from GetUniqueKeyValue, so key must be built the
            // same way, trailing "|" included.
            foreach (var rec in records)
                if (rec.GetUniqueKeyValue(tableStructure) == key)
                    return rec;
            return null;
        }

        public void AddFieldType(string fieldName, Type fieldType)
        {
            // Names are stored upper-case and not checked for duplicates.
            fieldNames.Add(fieldName.ToUpper());
            fieldTypes.Add(Type.GetTypeCode(fieldType));
        }

        public bool OverwriteFieldType(string fieldName, Type fieldType)
        {
            for (var i = 0; i < fieldNames.Count; i++)
                if (fieldNames[i].Equals(fieldName, StringComparison.CurrentCultureIgnoreCase))
                {
                    fieldTypes[i] = Type.GetTypeCode(fieldType);
                    return true;
                }
            return false;
        }

        public string FieldName(int fieldIndex)
        {
            return fieldNames[fieldIndex];
        }

        public bool FieldPresent(string fieldName)
        {
            return fieldNames.Contains(fieldName.ToUpper());
        }

        public Type FieldType(int fieldIndex)
        {
            // Reverse of Type.GetTypeCode for the types used here: TypeCode.Object is read back as
            // byte[], and Empty gives null.
            switch (fieldTypes[fieldIndex])
            {
                case TypeCode.Boolean:
                    return typeof(Boolean);
                case TypeCode.Byte:
                    return typeof(Byte);
                case TypeCode.Char:
                    return typeof(Char);
                case TypeCode.DateTime:
                    return typeof(DateTime);
                case TypeCode.DBNull:
                    return typeof(DBNull);
                case TypeCode.Decimal:
                    return typeof(Decimal);
                case TypeCode.Double:
                    return typeof(Double);
                case TypeCode.Int16:
                    return typeof(Int16);
                case TypeCode.Int32:
                    return typeof(Int32);
                case TypeCode.Int64:
                    return typeof(Int64);
                case TypeCode.Object:
                    return typeof(Byte[]);
                case TypeCode.SByte:
                    return typeof(sbyte);
                case TypeCode.Single:
                    return typeof(Single);
                case TypeCode.String:
                    return typeof(String);
                case TypeCode.UInt16:
                    return typeof(UInt16);
                case TypeCode.UInt32:
                    return typeof(UInt32);
                case TypeCode.UInt64:
                    return typeof(UInt64);
                default:
                    return null;
            }
        }

        public int FieldCount { get { return fieldNames.Count; } }

        public bool FieldModified(string fieldName)
        {
            // True if any row changed the field; every row must have it, since GetField throws
            // otherwise.
            for (var i = 0; i < RecordCount; i++)
                if (GetRecord(i).FieldModified(fieldName))
                    return true;
            return false;
        }

        public List<string> GetFieldNameColumns()
        {
            // Returns a new list, so callers can change it without touching the table's columns.
            return fieldNames.ToList();
        }

        public bool Equals(DbDataTable table, List<string> skipFields)
        {
            // Rows are compared pairwise in order; beyond their count, the columns' names and
            // types are not compared.
            if (table.DbTableName != DbTableName)
                return false;
            if (table.FieldCount != FieldCount)
                return false;
            if (table.RecordCount != RecordCount)
                return false;
            for (var i = 0; i < RecordCount; i++)
                if (!table.GetRecord(i).Equals(GetRecord(i), skipFields))
                    return false;
            return true;
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(DbTableName))
                return "Table: " + DbTableName;
            return base.ToString();
        }

        /// <summary>
        /// foreach works through this public method by pattern; the items are typed object unless
        /// the loop names DbDataRecord as its type.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new TableEnumerator(this);
        }

        private class TableEnumerator : IEnumerator
        {
            private int position;
            private readonly DbDataTable table;

            public TableEnumerator(DbDataTable dbTable)
            {
                table = dbTable;
                position = -1;
            }

            public void Reset()
            {
                position = -1;
            }

            public object Current
            {
                // Reads the live table by index with no version check, so changes during a loop
                // are not detected.
                get { return table.GetRecord(position); }
            }

            public bool MoveNext()
            {
                position++;
                return (position < table.RecordCount);
            }
        }
    }
}
