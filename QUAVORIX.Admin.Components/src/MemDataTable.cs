using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Compression;
using System.Globalization;
using QUAVORIX.DbHelper;              // GenericDataReader
using QUAVORIX.Utilities;             // SafeConvert
using QUAVORIX.Translation;           // Trl

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// Custom DataTable
    /// </summary>
    public class MemDataTable : DataTable
    {
        /// <summary>
        /// Shared by every instance: new rows get -2, -3, and so on, so temporary IDs stay negative
        /// and never repeat within the process.
        /// </summary>
        static int newID = -1; // incremental id

        /// <summary>     Properietary dbdatatable property.     </summary>
        public DbDataTable DbDataTable
        {
            get { return this.ownerTable; }
        }

        /// <summary>     Get or set the primary key of dbtable.    </summary>
        public string PrimaryKeyFieldName
        {
            // Names are stored uppercase; assigning null throws.
            set { this.ownerTable.PrimaryKeyFieldName = value.ToUpper(); }
            get { return this.ownerTable.PrimaryKeyFieldName; }
        }
        
        /// <summary>
        /// default constructor
        /// </summary>
        public MemDataTable() : base() { }

        /// <summary>
        /// Create a new mem table from a compressed array.
        /// </summary>
        /// <param name="dataBytes">Table encoded as compressed byte array.</param>
        /// <param name="nullable">Insert a NULL fist row.</param>
        /// <param name="nullDescription">If nullable is true insert this description in the first col of the null row.</param>
        public MemDataTable(byte[] dataBytes, bool nullable = false, string nullDescription = "")
            : base()
        {
            var decimalField = new List<bool>();
            var dateField = new List<bool>();
            // Layout used below: one "NAME,...,TypeName\n" line per column, a char 4 ending the
            // header, then rows of fields each closed by char 3, each row closed by char 4.
            var data = CompressionHelper.GZipArrayToString(dataBytes);
            var j = 0;
            // Assumes at least one column line and a char 4 terminator; an empty or truncated
            // payload throws out of range.
            while (data[j] != 4)
            {
                int i;
                var dc = new DataColumn();
                i = data.IndexOf(',', j);
                dc.ColumnName = data.Substring(j, i - j).ToUpper();
                j = i + 1;
                i = data.IndexOf('\n', j);
                // Moves j to the last comma of the line, so the type name is the text after it and
                // any middle parts are skipped.
                j += data.Substring(j - 1, i - j + 1).LastIndexOf(',');
                // Type.GetType returns null for a name it cannot resolve; the column then keeps
                // DataColumn's default string type and is not parsed.
                var type = Type.GetType(data.Substring(j, i - j));
                if (type == null)
                {
                    decimalField.Add(false);
                    dateField.Add(false);
                }
                else
                {
                    dc.DataType = type;
                    decimalField.Add(dc.DataType.Name == "Decimal");
                    dateField.Add(dc.DataType.Name == "DateTime");
                }
                j = i + 1;
                base.Columns.Add(dc);
            }
            // Skips the char 4 after the header.
            j++;
            if (nullable)
                AddNullRow(nullDescription);
            while (j < data.Length)
            {
                var dr = this.NewRow();
                int k = 0;
                do
                {
                    int i = data.IndexOf('\x0003', j);
                    var f = data.Substring(j, i - j);
                    // An empty field becomes DBNull, so empty strings cannot be told from nulls.
                    if (f == "")
                        dr[k] = DBNull.Value;
                    else
                    {
                        if (decimalField[k])
                            dr[k] = decimal.Parse(f, NumberFormatInfo.InvariantInfo);
                        else
                            if (dateField[k])
                            dr[k] = DateTime.Parse(f, DateTimeFormatInfo.InvariantInfo);
                        else
                            dr[k] = f;
                    }
                    j = i + 1;
                    k++;
                } while (data[j] != 4);
                this.Rows.Add(dr);
                // Skips the char 4 ending the row; the loop ends when j reaches the end of data.
                j++;
            }
        }

        readonly DbDataTable ownerTable; // owner DbDataTable.
        readonly FieldTypes[] fieldTypes;// field types of current db table

        /// <summary>
        /// Constructor, fills this table at once from given dbdatatable
        /// </summary>
        /// <param name="table">Database table.</param>
        /// <param name="structure"> Database table definition.</param>
        public MemDataTable(DbDataTable table, TableStructure structure)
            : base()
        {
            fieldTypes = new FieldTypes[table.FieldCount];
            for (int i = 0; i < table.FieldCount; i++)
            {
                // Fields are matched to the structure by name; a missing one, or one whose query gives
                // text values (e.g. a description in place of an id), falls back to string.
                int j = structure.IndexOf(table.FieldName(i));
                if (j >= 0 && !(table.FieldType(i) == typeof(string) && Enumerable.Range(0, table.RecordCount).Select(table.GetRecord).Any(r => r.FieldPresent(table.FieldName(i)) && r[table.FieldName(i)] is string)))
                    fieldTypes[i] = structure[j].Type;
                else
                    fieldTypes[i] = FieldTypes.String; // Table view modification received: real type not found in Structure, using string.

                var c = new DataColumn();
                c.ColumnName = table.FieldName(i);
                switch (fieldTypes[i])
                {
                    // FT_SHORT holds minutes since midnight and FT_LONG seconds, shown as a time
                    // on the fixed day 1 Jan 2000.
                    case FieldTypes.TimeMinutes: c.DataType = typeof(DateTime); break;
                    case FieldTypes.TimeSeconds: c.DataType = typeof(DateTime); break;
                    case FieldTypes.Bool: c.DataType = typeof(Boolean); break;
                    case FieldTypes.Int: c.DataType = typeof(Int32); break;
                    // String1 columns are byte arrays in this table.
                    case FieldTypes.Image: c.DataType = typeof(Byte[]); break;
                    default: c.DataType = table.FieldType(i); break;
                }
                Columns.Add(c);
            }

            for (int j = 0; j < table.RecordCount; j++)
            {
                var rec = table.GetRecord(j);
                var row = NewRow();
                // By name: a record added by code may hold its fields in another order, or more.
                for (int i = 0; i < table.FieldCount; i++)
                {
                    object val = rec.FieldPresent(table.FieldName(i)) ? rec.GetField(table.FieldName(i)).NewValue : null;
                    if (val == null || val is DBNull)
                        row[i] = DBNull.Value;
                    else if (fieldTypes[i] == FieldTypes.TimeMinutes)
                    {
                        var min = Convert.ToInt32(val);
                        // E.g. 615 minutes becomes 10:15. Values of 1440 or more give hour 24 and
                        // throw.
                        row[i] = new DateTime(2000, 1, 1, min / 60, min % 60, 0);
                    }
                    else if (fieldTypes[i] == FieldTypes.TimeSeconds)
                    {
                        var sec = Convert.ToInt32(val);
                        // E.g. 3725 seconds becomes 01:02:05.
                        row[i] = new DateTime(2000, 1, 1, sec / 3600, (sec % 3600) / 60, sec % 60);
                    }
                    else if (fieldTypes[i] == FieldTypes.Bool)
                    {
                        var dVal = Convert.ToInt32(val);
                        // Any non-zero value reads as true.
                        row[i] = Convert.ToBoolean(dVal);
                    }
                    else if (fieldTypes[i] == FieldTypes.Int)
                    {
                        row[i] = Convert.ToInt32(val);
                    }
                    else
                        row[i] = val;
                }
                Rows.Add(row);
            }
            // ownerTable is set only after the loading loop, so filling rows does not fire record
            // updates in the change handlers.
            this.ownerTable = table;
            this.TableName = structure.TableName;
        }

        /// <summary>
        /// Constructor, fills this table at once
        /// </summary>
        /// <param name="reader">Gemeric datareader.</param>
        /// <param name="nullable">Insert a NULL fist row.</param>
        /// <param name="nullDescription">If nullable is true insert this description in the first col of the null row.</param>
        public MemDataTable(GenericDataReader reader, bool nullable = false, string nullDescription = "")
            : base()
        {
            var count = reader.FieldCount;
            // construct columns
            for (var i = 0; i < count; i++)
            {
                var dc = new DataColumn();
                dc.ColumnName = reader.GetName(i).ToUpper();
                dc.DataType = reader.GetFieldType(i);
                Columns.Add(dc);
            }
            if (nullable)
                AddNullRow(nullDescription);
            // copy data
            while (reader.Read())
            {
                var row = this.NewRow();
                for (var i = 0; i < count; i++)
                    row[i] = reader[i];
                this.Rows.Add(row);
            }
        }

        /// <summary>
        /// Insert a Null Row
        /// </summary>
        /// <param name="nullDescription">Description for first col.</param>
        public void AddNullRow(string nullDescription)
        {
            var row = this.NewRow();
            // The null row's first column is 0; IsNullRowPresent depends on that, so column 0 must
            // accept the value 0.
            row[0] = 0;
            // Use "None" when no description is passed.
            object val = Trl.T(String.IsNullOrEmpty(nullDescription) ? "None" : nullDescription);
            for (var i = 1; i < this.Columns.Count; i++)
            {
                if (this.Columns[i].DataType.Name.EndsWith("String"))
                {
                    row[i] = val;
                    // Only the first string column gets the description; later ones are DBNull.
                    val = DBNull.Value;
                }
                else
                    row[i] = DBNull.Value;
            }
            this.Rows.Add(row);
        }
        /// <summary>
        /// Check if current mem table have a null row.
        /// </summary>
        public bool IsNullRowPresent
        {
            get
            {
                foreach (DataRow row in this.Rows)
                    if (row.RowState != DataRowState.Deleted && SafeConvert.ToInt32(row[0], -1) == 0)
                        return true;
                return false;
            }
        }

        // Aggiornamento del dbDataRecord a seguito del cambio di un campo in Datatable.
        private void UpdateRecordInTable(DataRow row)
        {
            var ds = (MemDataSet)DataSet;
            // Tables without a primary key name are never written back to records.
            if (string.IsNullOrEmpty(this.ownerTable?.PrimaryKeyFieldName))
                return;

            var isNewRecord = false;

            DbDataRecord record;
            if (row[this.ownerTable.PrimaryKeyFieldName] is System.DBNull)
            {
                // Setting the key fires OnColumnChanged again before this call returns; that
                // nested call finds a non-null key, looks the record up, finds none yet and does
                // nothing.
                row[this.ownerTable.PrimaryKeyFieldName] = --newID;
                record = new DbDataRecord(this.ownerTable.DbTableName);
                isNewRecord = true;
            }
            else
            {
                int id = Convert.ToInt32(row[this.ownerTable.PrimaryKeyFieldName]);
                // Inside a MemDataSet detail records live under master records, so the lookup goes
                // through the dataset.
                record = ds == null ? this.ownerTable.GetRecordByID(id) : ds.GetRecord(this.ownerTable.DbTableName, id);
            }
            if (null != record)
            {
                // Fields map by index to fieldTypes and by name to row columns, so the row must
                // contain every owner field.
                for (int i = 0; i < this.ownerTable.FieldCount; i++)
                {
                    var name = this.ownerTable.FieldName(i);
                    object val = row[name];
                    if (this.fieldTypes[i] == FieldTypes.TimeMinutes && val is DateTime)
                    {
                        DateTime t = (DateTime)val;
                        // The reverse of the load: only the time of day is kept, e.g. 10:15
                        // becomes 615.
                        record[name] = t.Hour * 60 + t.Minute;
                    }
                    else if (this.fieldTypes[i] == FieldTypes.TimeSeconds && val is DateTime)
                    {
                        DateTime t = (DateTime)val;
                        record[name] = t.Hour * 3600 + t.Minute * 60 + t.Second;
                    }
                    else
                        record[name] = val;
                }
                if (isNewRecord)
                {
                    // Only a new record is added; existing ones were changed in place above.
                    if (ds == null)
                        this.ownerTable.AddRecord(record);
                    else
                        ds.AddRecord(record, row);
                }
            }
        }

        // Cancellazione del dbDataRecord a seguito di Datatable.Row.Delete.
        void DeleteRecordInTable(DataRow row)
        {
            string primaryKeyFieldName;
            if (this.ownerTable != null)
            {
                if (string.IsNullOrEmpty(this.ownerTable.PrimaryKeyFieldName))
                    return;
                primaryKeyFieldName = this.ownerTable.PrimaryKeyFieldName;
            }
            else
            {
                // Without an owner table nothing is deleted, whatever this name holds.
                primaryKeyFieldName = "ID";
                return;
            }

            // A row whose key was never set has no record to delete.
            if (row[primaryKeyFieldName] != DBNull.Value)
            {
                var ds = (MemDataSet)DataSet;
                var id = Convert.ToInt32(row[primaryKeyFieldName]);
                if (this.ownerTable != null)
                {
                    if (ds != null)
                        ds.DeleteRecord(this.ownerTable.DbTableName, id);
                    else
                        this.ownerTable.DeleteRecord(id);
                }
            }
        }

        /// <summary>
        /// When a value in an existing column changes.
        /// </summary> 
        protected override void OnColumnChanged(DataColumnChangeEventArgs e)
        {
            // Every cell edit writes the whole row back to the record. A row not yet in the table
            // (a grid's new row) gets its record when it is added: a new row cancelled leaves none.
            base.OnColumnChanged(e);
            if (null != this.ownerTable && e.Row.RowState != DataRowState.Detached)
                UpdateRecordInTable(e.Row);
        }

        /// <summary>
        /// When a row of the DataTable is modified.
        /// </summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e)
        {
            base.OnRowChanged(e);
            if (null != this.ownerTable)
                switch (e.Action)
                {
                    case DataRowAction.Change:
                    case DataRowAction.Add: UpdateRecordInTable(e.Row); break;
                    // Delete is also handled in OnRowDeleting; a second delete of the same ID is
                    // the db table's concern.
                    case DataRowAction.Delete: DeleteRecordInTable(e.Row); break;
                }
        }

        /// <summary>
        /// When a row of the DataTable is delete.
        /// </summary>
        protected override void OnRowDeleting(DataRowChangeEventArgs e)
        {
            // Runs before the base call, while the row's key values can still be read.
            DeleteRecordInTable(e.Row);
            base.OnRowDeleting(e);
        }
    }
}
