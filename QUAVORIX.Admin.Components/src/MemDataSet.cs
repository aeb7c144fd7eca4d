using QUAVORIX.SharedData.DbData;
using System;
using System.Collections.Generic;
using System.Data;

namespace QUAVORIX.Admin.Components
{
    /// <summary> Utility class for manage dataset for detail-master table. </summary>
    public class MemDataSet : DataSet
    {
        /// <summary>
        /// Index 0 is always the master table; MasterTable and the relation parent column rely on
        /// that order.
        /// </summary>
        readonly TableStructure[] structures;
        readonly List<DbDataTable> dbTables;
        private event GetForeignKeyEvent GetForeignKey;

        /// <summary> Dataset main data table. </summary>
        public DataTable MasterTable { get { var tn = structures[0].TableName; return Tables[tn]; } }

        /// <summary> Dataset main db data table. </summary>
        public DbDataTable DbDataTable { get { return dbTables[0]; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="mainTable">Database main table.</param>
        /// <param name="structures"> Database tables definitions.</param>
        /// <param name="getForeignKey"> Method invoked when a new record will inserted in db. </param>
        public MemDataSet(DbDataTable mainTable, TableStructure[] structures, GetForeignKeyEvent getForeignKey)
        {
            this.GetForeignKey = getForeignKey;

            // Init db tables.
            this.dbTables = new List<DbDataTable>();
            // The main table goes first so DbDataTable (dbTables[0]) is always the master.
            this.dbTables.Add(mainTable);
            this.structures = structures;

            // Create main memory dataset table for manage main dbtable.
            var t = new MemDataTable(mainTable, structures[0]);
            // The master must be in Tables before any child table, because GetDatasetTable relates
            // children to MasterTable's ID column.
            Tables.Add(t);

            // Create and fill all child memory dataset tables and relative datarelations if present in main table.
            foreach (DbDataRecord rec in mainTable)
            {
                for (var i = 0; i < rec.TablesCount; i++)
                {
                    // Get Structure for the current table
                    DbDataTable tbl = rec.GetTable(i);
                    // GetStructure returns null for a table name absent from structures; the
                    // constructors below then throw on that null.
                    TableStructure structure = GetStructure(tbl.DbTableName);
                    // Check if DbDataTable is already expanded else create it.
                    DataTable mtbl = GetDatasetTable(tbl, structure);

                    // Build DataTable from DbDataTable
                    var validRows = new MemDataTable(tbl, structure);
                    // A detail table of one master record is appended to the shared dataset table,
                    // so each detail table ends up holding the rows of every master record.
                    for (var j = 0; j < validRows.Rows.Count; j++)
                    {
                        var newRow = mtbl.NewRow();
                        // Copying ItemArray moves values only; this is valid because both tables
                        // come from the same DbDataTable and structure, so column order matches.
                        newRow.ItemArray = validRows.Rows[j].ItemArray;
                        mtbl.Rows.Add(newRow);
                    }
                }
            }
        }

        /// <summary>
        /// Search the tablename within the structures array and return if present.
        /// </summary>
        /// <param name="tableName">the table name</param>
        /// <returns>Returns structures table[name]</returns>
        TableStructure GetStructure(string tableName)
        {
            foreach (var ts in structures)
                if (ts.TableName == tableName)
                    return ts;
            // Null means the name is not in structures; callers use the result without checking
            // it.
            return null;
        }

        /// <summary>
        /// fetch/create the datatable with tablename
        /// </summary>
        /// <returns>a datatable</returns>
        public DataTable GetDatasetTable(DbDataTable table, TableStructure structure)
        {
            var dTable = Tables[table.DbTableName];
            // DataTableCollection's string indexer returns null for an unknown name, which is how
            // the first detail table of each name is detected.
            if (dTable == null)
            {
                // The first DbDataTable seen for a name is kept as a template; AddRecord copies
                // its shape for masters that lack that detail table.
                this.dbTables.Add(table);
                dTable = new MemDataTable(table, structure);
                // Rows are cleared because the constructor loads this first table's rows; the
                // caller adds the rows of every master record itself.
                dTable.Rows.Clear();
                Tables.Add(dTable);
                var parentCol = MasterTable.Columns["ID"];
                var childCol = dTable.Columns[structure.ForeignKeyField];
                // The relation is named after the detail table and links master ID to the
                // structure's foreign key field, so each child table needs that key field.
                Relations.Add(table.DbTableName, parentCol, childCol);
            }
            return dTable;
        }

        /// <summary>
        /// Add a new record to the database table or relative detail table. 
        /// This method is called by MemDataRow.OnRowChanged only when a record is present in datatable but not in dbtable.
        /// </summary>
        /// <param name="record">The dbDataRecord to be added to the respective table</param>
        /// <param name="row">The datarow used this method to get the dbDataTable</param>
        public void AddRecord(DbDataRecord record, DataRow row)
        {
            // Check if the db record have to be added to main table or a table in a relation 
            if (record.DbTableName == this.DbDataTable.DbTableName)
            {
                this.DbDataTable.AddRecord(record);
                return;
            }

            // Get structure for the table
            TableStructure structure = GetStructure(record.DbTableName);
            // A detail row added with no master key gets one from GetForeignKey; it is written
            // back to the row too so the grid and record agree.
            if (record[structure.ForeignKeyField] is System.DBNull)// Set the master code.
            {
                if (null != this.GetForeignKey)
                {
                    // With no GetForeignKey handler the field stays DBNull, and the record is
                    // then not stored.
                    record[structure.ForeignKeyField] = this.GetForeignKey();
                }
                row[structure.ForeignKeyField] = record[structure.ForeignKeyField];
                if (record[structure.ForeignKeyField] is System.DBNull)
                    return;
            }
            // The master key must be an int ID held in the master DbDataTable; if no such master
            // exists the record is silently not stored.
            int masterID = Convert.ToInt32(record[structure.ForeignKeyField]);
            DbDataRecord masterRecord = this.DbDataTable.GetRecordByID(masterID); // Get the master record.
            if (null != masterRecord)
            {
                var dbTable = masterRecord.GetTable(record.DbTableName); // Get the dbDatatable where add the record.
                if (null == dbTable)
                {
                    foreach (var tbl in this.dbTables)
                    {
                        if (tbl.DbTableName == record.DbTableName)
                        {
                            // Copy(false, false) takes the template's shape for a master that has
                            // no detail table of this name yet.
                            dbTable = tbl.Copy(false, false);
                            masterRecord.AddTable(dbTable);
                            break;
                        }
                    }
                }
                if (null != dbTable)
                {
                    dbTable.AddRecord(record); // Add the record at the table.
                }
            }
        }

        /// <summary>
        /// Return a record filtered for id and tablename.
        /// </summary>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="recordID">ID of record.</param>
        /// <returns></returns>
        public DbDataRecord GetRecord(string tableName, int recordID)
        {
            // Search the record for id and tablename and return it if present.
            if (this.DbDataTable.DbTableName == tableName)
            {
                return this.DbDataTable.GetRecordByID(recordID);
            }
            else
            {
                // Detail tables hang off each master record, so a detail ID is found by walking
                // every master; the first match wins.
                foreach (DbDataRecord rec in this.DbDataTable)
                {
                    var dbTable = rec.GetTable(tableName);
                    if (null != dbTable)
                    {
                        var masterRecord = dbTable.GetRecordByID(recordID);
                        if (null != masterRecord)
                        {
                            return masterRecord;
                        }
                    }
                }
            }

            // If not found the record return null.
            return null;
        }

        /// <summary>
        /// Delete the current DbDataRecord for tablename and recordid.
        /// </summary>
        /// <param name="tableName">The name of table.</param>
        /// <param name="recordID">The comparer id.</param>
        public void DeleteRecord(string tableName, int recordID)
        {
            if (this.DbDataTable.DbTableName == tableName)
            {
                this.DbDataTable.DeleteRecord(recordID);
            }
            else
            {
                // Only the first master holding the ID loses the record, matching GetRecord's
                // first-match rule.
                foreach (DbDataRecord rec in this.DbDataTable)
                {
                    var dbTable = rec.GetTable(tableName);
                    if (dbTable != null && dbTable.GetRecordByID(recordID) != null)
                    {
                        dbTable.DeleteRecord(recordID);
                        return;
                    }
                }
            }
        }
    }
}
