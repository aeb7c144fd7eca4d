/*
 * Reads table, column and foreign-key metadata through an IDataAccess, picking one SQL text per
 * provider (Oracle, SQL Server or Postgres) from DbProviderType. It also runs parameterized
 * non-queries whose {n} placeholders are replaced by provider parameter names. The nested DB class
 * opens a connection, creates one command on it and wraps that command in a DbDataAccess, and it
 * closes them only when it opened the connection itself. ColumnsSchema is built from a reader's
 * schema table and trims string values to the column size before they are written. The remaining
 * string helpers reshape SQL text: a no-row variant for schema reads, statement splitting and
 * table-name extraction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.Common;

using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;



namespace QUAVORIX.DbHelper.DataExport {

    public class DbUtils {

        /// <summary>
        /// Upper bound used by ShortenFieldName; longer names are cut to their first 29 characters.
        /// </summary>
        public const int maxFieldNameLenghtAllowed = 29;

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example
        /// it's becomes it''s. Null is returned as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value) {
            return value != null ? value.Replace("'", "''") : value;
        }

        #region ***** GetTablesThatHaveAForeignKeyOn ******************
        /// <summary>
        /// Lists the tables holding a foreign key that references the given table. The SQL Server
        /// text compares the name as given, while the Oracle and Postgres texts compare upper-cased
        /// names; Postgres also returns the names upper-cased and without duplicates. For any other
        /// provider no query is run and null is returned, not an empty list.
        /// </summary>
        public static List<string> GetTablesThatHaveAForeignKeyOn(string tablename, IDataAccess dataAccess){
            tablename = EscapeSqlLiteral(tablename);
			string SqlSqlServer = string.Format(@"
            SELECT  tab1.name AS [table]
            FROM sys.foreign_key_columns fkc
              INNER JOIN sys.tables tab1  ON tab1.object_id = fkc.parent_object_id
              INNER JOIN sys.tables tab2  ON tab2.object_id = fkc.referenced_object_id
            WHERE tab2.name  = '{0}'", tablename);

			string SqlOracle = string.Format(@"
            SELECT ac.table_name 
            FROM all_constraints ac
              INNER JOIN all_constraints fk ON fk.constraint_name = ac.r_constraint_name
            WHERE fk.table_name = upper('{0}')
              AND ac.constraint_type = 'R'", tablename);

			var sqlPostgres = string.Format(@"
          SELECT DISTINCT(UPPER(tc.table_name))
            FROM information_schema.table_constraints tc
            JOIN information_schema.constraint_column_usage ccu ON ccu.constraint_name = tc.constraint_name
           WHERE tc.constraint_type = 'FOREIGN KEY'
             AND UPPER(ccu.table_name) = UPPER('{0}')", tablename);

            string sql = null;
            switch(dataAccess.DbProviderType){
                case ProviderType.Oracle: sql = SqlOracle; break;
                case ProviderType.SqlServer: sql = SqlSqlServer; break;
                case ProviderType.Postgres: sql = sqlPostgres; break;
            }

            List<string> tables = null;
            if(sql != null){
                // Column 0 of each result row holds the referencing table's name, converted to a
                // string by SafeConvert.
                tables = dataAccess.SelectDataTable(sql).Rows.Cast<DataRow>().Select(row => SafeConvert.ToString(row[0])).ToList();
            }

            return tables;
        }
		#endregion




        #region ***** GetTablesWithThisName ******************
        /// <summary>
        /// Queries the Oracle data dictionary view user_tab_columns whatever the provider is, so it
        /// finds only tables of the current Oracle schema. The name is upper-cased and used with
        /// LIKE, so '%' and '_' act as wildcards, and each matching table appears once,
        /// upper-cased.
        /// </summary>
        public static List<string> GetTablesWithThisName(string tablename, IDataAccess dataAccess) {
            tablename = EscapeSqlLiteral(tablename);
			string Sql = string.Format(@"
          select distinct(table_name) from user_tab_columns 
          where table_name like upper('{0}')", tablename);


			List<string> tables = null;
            if(Sql != null) {
                tables = dataAccess.SelectDataTable(Sql).Rows.Cast<DataRow>().Where(row => row[0] != null).Select(row => SafeConvert.ToString(row[0]).ToUpper()).ToList();
            }

            return tables;
        }
		#endregion




        #region ***** GetAllTableFields ******************
        /// <summary>
        /// Returns one FieldData per column of every table matching the upper-cased LIKE pattern,
        /// ordered by table and then by the columns' defined position (column_id). Like
        /// GetTablesWithThisName it reads user_tab_columns and does not branch on the provider.
        /// </summary>
        public static List<FieldData> GetAllTableFields(string tablename, IDataAccess dataAccess) {
            tablename = EscapeSqlLiteral(tablename);
			string Sql = string.Format("select table_name, column_name from user_tab_columns where table_name like upper('{0}') order by table_name, column_id", tablename);
            return dataAccess.SelectDataTable(Sql).Rows.Cast<DataRow>().Select(row => new FieldData(SafeConvert.ToString(row["table_name"]), SafeConvert.ToString(row["column_name"]))).ToList();
        }
        /// <summary>
        /// Answers whether any column returned by GetAllTableFields has the given name, compared
        /// case-insensitively; for example EMAIL matches a column stored as email. The loop stops
        /// at the first match and false is returned when none matches.
        /// </summary>
        public static bool FieldExists(string tableName, string fieldName, IDataAccess dataAccess) {
            bool retval = false;
            List<FieldData> fields = GetAllTableFields(tableName, dataAccess);
            if(fields != null) {
                foreach(FieldData fd in fields) {
                    if(string.Compare(fd.FieldName, fieldName, true) == 0) {
                        retval = true;
                        break;
                    }
                }
            }
            return retval;
        }
		#endregion




        #region ***** GetForeignKeys ******************
        /// <summary>
        /// Returns one FieldData per foreign-key column of the given table, pairing the source
        /// table and column with the referenced table and column and the constraint name. Unlike
        /// GetTablesThatHaveAForeignKeyOn, an unknown provider yields an empty list rather than
        /// null, and ReferencedTableFields is null on every result.
        /// </summary>
        public static List<FieldData> GetForeignKeys(string tablename, IDataAccess dataAccess) {


            List<FieldData> fkFieldData = new List<FieldData>();
            tablename = EscapeSqlLiteral(tablename);

            string SqlSqlServer = string.Format(@"
              SELECT  
                  OBJECT_NAME(fk.parent_object_id) as source_table,
                  cp.name source_column,
                  OBJECT_NAME(fk.referenced_object_id) destination_table,
                  cr.name destination_column,
                  fk.name as FK
              FROM sys.foreign_keys fk
                INNER JOIN	sys.foreign_key_columns fkc ON fkc.constraint_object_id = fk.object_id
                INNER JOIN	sys.columns cp ON fkc.parent_column_id = cp.column_id AND fkc.parent_object_id = cp.object_id
                INNER JOIN	sys.columns cr ON fkc.referenced_column_id = cr.column_id AND fkc.referenced_object_id = cr.object_id
              WHERE OBJECT_NAME(fk.parent_object_id) = '{0}'", tablename);


            // For multi-column keys each source column is paired with the referenced column at the
            // same position; the LEFT JOIN keeps a source column even when no referenced column
            // row is found. Only constraints whose names match the LIKE pattern 'FK_%' are
            // returned.
            string SqlOracle= string.Format(@"
              SELECT uc.table_name AS source_table, 
                c.column_name AS source_column, 
                r.TABLE_NAME AS destination_table,
                r.column_name AS destination_column, 
                uc.constraint_name as FK 
              FROM user_constraints uc
                INNER JOIN user_cons_columns c ON c.constraint_name = uc.constraint_name
                LEFT JOIN user_cons_columns r ON r.constraint_name = uc.r_constraint_name AND r.position = c.position
              WHERE uc.constraint_type = 'R' AND uc.table_name = UPPER('{0}')
              AND uc.constraint_name LIKE 'FK_%'", tablename);
            
            
            // Every returned column is upper-cased, in line with the upper-case names the Oracle
            // text returns.
            var sqlPostgres = string.Format(
            @"
              SELECT UPPER(tc.table_name) as source_table,
                UPPER(kcu.column_name) source_column,
                UPPER(ccu.table_name) destination_table,
                UPPER(ccu.column_name) destination_column,
                UPPER(tc.constraint_name) as FK
              FROM information_schema.table_constraints AS tc
              JOIN information_schema.key_column_usage AS kcu ON tc.constraint_name = kcu.constraint_name
              JOIN information_schema.constraint_column_usage AS ccu ON ccu.constraint_name = tc.constraint_name
              WHERE constraint_type = 'FOREIGN KEY' AND UPPER(tc.table_name) = UPPER('{0}')"
          , tablename);

            string sql = null;
            switch(dataAccess.DbProviderType) {
                case ProviderType.Oracle: sql = SqlOracle; break;
                case ProviderType.SqlServer: sql = SqlSqlServer; break;
                case ProviderType.Postgres: sql = sqlPostgres; break;
            }

            if(sql != null) {
                fkFieldData = dataAccess.SelectDataTable(sql).Rows.Cast<DataRow>().Select(row => 
                    new FieldData(SafeConvert.ToString(row["source_table"]), SafeConvert.ToString(row["source_column"]), 
                                  SafeConvert.ToString(row["destination_table"]), SafeConvert.ToString(row["destination_column"]), SafeConvert.ToString(row["FK"]), null)).ToList();
            }

            return fkFieldData;
        }
		#endregion




        #region ***** GetTableSchema ******************
        /// <summary>
        /// Runs the query on the shared command and maps each row of the reader's schema table to a
        /// ColumnsSchema, whose constructor upper-cases the column name. The lock keeps another
        /// thread that locks the same command from replacing CommandText between assignment and
        /// execution. Feeding it the text from GetSqlForColumnsStructure yields the columns without
        /// fetching rows.
        /// </summary>
        public static List<ColumnsSchema> GetTableSchema(string sql, GenericDbCommand cmd) {
            List<ColumnsSchema> schema = null;
            lock(cmd) {
                cmd.CommandText = sql;
                GenericDataReader dr = null;

                dr = cmd.ExecuteReader();
                schema = dr.GetSchemaTable().Rows.Cast<DataRow>().Select(row => new ColumnsSchema(row["ColumnName"], row["ColumnSize"],
                                                             row["NumericPrecision"], row["NumericScale"], row["DataType"], row["AllowDBNull"])).ToList();
                // Closing the reader before the lock is released frees the command for the next
                // caller.
                dr.Close();
            }
            return schema;
        }
		#endregion


        /// <summary>
        /// Owns one connection, one command created on it and a DbDataAccess over that command. The
        /// constructors connect at once and only log failures, so IsConnected is the way to check
        /// the outcome.
        /// </summary>
        public class DB {
            /// <summary>
            /// True only when this object opened the connection from a database alias;
            /// DisconnetDatabase releases resources only then, so a connection passed in by the
            /// caller stays open and remains the caller's to close.
            /// </summary>
            private bool dbConnectionEstablishedInternally;

            public DB(string dbAlias) {
                ConnectDatabase(dbAlias);
            }

            public DB(GenericDbConnection dbConnection) {
                ConnectDatabase(dbConnection);
            }


            /// <summary>
            /// Calls DisconnetDatabase during finalization; after an explicit call the properties
            /// are already null, so nothing is closed twice.
            /// </summary>
            ~DB() {
                DisconnetDatabase();
            }

            //----------------

            public GenericDbConnection DbConnection {
                get;
                set;
            }

            public GenericDbCommand DbCommand {
                get;
                set;
            }

            public IDataAccess DataAccess {
                get;
                set;
            }

            public bool IsConnected {
                get {
                    // All four parts must exist and both the connection and the data access must
                    // report an open state; a failed connect leaves some of them null or closed.
                    return (DbConnection != null && DbConnection.State == ConnectionState.Open && DbCommand != null && DataAccess != null && DataAccess.IsOpenConnection());
                }
            }


            #region ***** Connect functions ******************
            /// <summary>
            /// Builds a connection from the alias and opens it through the other overload, which
            /// resets dbConnectionEstablishedInternally to false. Setting the flag afterwards from
            /// the result marks the connection as owned only when the whole connect succeeded.
            /// </summary>
            private bool ConnectDatabase(string dbAlias) {
                bool retval = true;

                try {
                    DbConnection = new GenericDbConnection(dbAlias);

                    retval = ConnectDatabase(DbConnection);
                } catch(Exception e) {
                    Trace.LogException(e);
                    retval = false;
                }
                dbConnectionEstablishedInternally = retval;
                return retval;
            }



            /// <summary>
            /// Opens the connection, creates the command on it and then opens a DbDataAccess built
            /// on that command, in that order because each step uses the previous one. Any
            /// exception is logged and false is returned, leaving whichever properties were already
            /// assigned in place.
            /// </summary>
            private bool ConnectDatabase(GenericDbConnection dbConnection) {
                dbConnectionEstablishedInternally = false;
                bool retval = true;

                try {
                    DbConnection = dbConnection;

                    DbConnection.Open();
                    DbCommand = DbConnection.CreateCommand();

                    DataAccess = new DbDataAccess(DbCommand);
                    DataAccess.OpenConnection();
                } catch(Exception e) {
                    Trace.LogException(e);
                    retval = false;
                }
                return retval;
            }
            #endregion



            #region ***** DisconnectDatabase ******************
            /// <summary>
            /// Releases the data access, the command and the connection in that order, the reverse
            /// of how they were built, each in its own try so one failure does not stop the others.
            /// Each property is set to null afterwards, so a repeated call does nothing.
            /// </summary>
            public void DisconnetDatabase() {
                try {
                    if(dbConnectionEstablishedInternally) {
                        if(DataAccess != null) {
                            try {
                                DataAccess.CloseConnection();
                            } catch(Exception e) {
                                Trace.LogException(e);
                            };
                            DataAccess = null;
                        }
                        if(DbCommand != null) {
                            try {
                                DbCommand.Dispose();
                            } catch(Exception e) {
                                Trace.LogException(e);
                            };
                            DbCommand = null;
                        }
                        if(DbConnection != null) {
                            try {
                                DbConnection.Close();
                            } catch(Exception e) {
                                Trace.LogException(e);
                            };
                            DbConnection = null;
                        }
                    }
                } catch(Exception e) {
                    Trace.LogException(e);
                }
            }
            #endregion
        }



        #region ***** ExecuteParametrizedNonQuery ******************
        /// <summary>
        /// Turns a composite-format query into a parameterized command: each value becomes a
        /// parameter named by MakeParamName from p0, p1 and so on, and those names replace {0}, {1}
        /// in the text. For example UPDATE T SET A={0} WHERE B={1} with values 5 and x gets two
        /// parameters, with the provider's names for p0 and p1 in place of the placeholders.
        /// Because string.Format is used, literal braces in the query must be doubled. Returns the
        /// affected row count.
        /// </summary>
        public static int ExecuteParametrizedNonQuery(GenericDbCommand cmd, string query, params object[] parvalues) {
            // Clearing first keeps parameters from an earlier call on the same command from being
            // sent again.
            cmd.ClearParameters();

            object[] realTokens = new object[parvalues.Length];
            for(int i = 0; i < parvalues.Length; i++) {
                var param = cmd.CreateParameter();
                param.ParameterName = cmd.MakeParamName("p" + i.ToString());
                param.Value = parvalues[i];
                cmd.AddParameter(param);
                realTokens[i] = param.ParameterName;
            }
            cmd.CommandText = string.Format(query, realTokens);

            return cmd.ExecuteNonQuery();
        }



        /// <summary>
        /// Creates a fresh command on an already open connection and runs the query through the
        /// command overload.
        /// </summary>
        public static int ExecuteParametrizedNonQuery(GenericDbConnection connection, string query, params object[] parvalues) {
            var command = connection.CreateCommand();
            return ExecuteParametrizedNonQuery(command, query, parvalues);           
        }



        /// <summary>
        /// Opens a connection from the alias for this one statement and closes and disposes it in
        /// the finally block whether or not the statement succeeds. Any failure, including one from
        /// the query, is rethrown as a DbException wrapping the original exception.
        /// </summary>
        public static int ExecuteParametrizedNonQuery(string dbalias, string query, params object[] parvalues) {
            GenericDbConnection connection = null;
            try {
                connection = new GenericDbConnection(dbalias);
                connection.Open();
                return ExecuteParametrizedNonQuery(connection, query, parvalues);
            } catch(Exception e) {
                throw new DbException(null, e);
            } finally {
                if(connection != null) {
                    connection.Close();
                    connection.Dispose();
                }
            }
        }


        #endregion


        

        #region ***** General Utils ******************
        /// <summary>
        /// Lower-cases the name, optionally drops a trailing _ID (checked case-insensitively) and
        /// cuts the result to maxFieldNameLenghtAllowed characters. For example CUSTOMER_ADDRESS_ID
        /// with removeIdFromName becomes customer_address, while a name that is exactly _ID is
        /// kept. Null returns null.
        /// </summary>
        public static string ShortenFieldName(string fieldname, bool removeIdFromName = false) {
            string sfn = null;
            if(fieldname != null) {
                sfn = fieldname.ToLower();
                if(removeIdFromName && sfn.ToUpper().EndsWith("_ID") && sfn.Length > 3) {
                    sfn = sfn.Remove(sfn.Length - 3);
                }
                if(sfn.Length > maxFieldNameLenghtAllowed) {
                    sfn = sfn.Remove(maxFieldNameLenghtAllowed);
                }
            }
            return sfn;
        }

        /// <summary>
        /// Removes a trailing _ID from each token when asked, joins the tokens with no separator
        /// and passes the result to the single-name overload with removeIdFromName false, so the
        /// joined name is lower-cased and truncated but not stripped again. For example ORDER_ID
        /// and LINE_ID give orderline.
        /// </summary>
        public static string ShortenFieldName(string[] fieldtokens, bool removeIdFromName = false) {
            StringBuilder sb = new StringBuilder();
            foreach(string token in fieldtokens) {
                if(removeIdFromName && token.ToUpper().EndsWith("_ID") && token.Length > 3) {
                    sb.Append(token.Remove(token.Length - 3));
                } else {
                    sb.Append(token);
                }
            }
            return ShortenFieldName(sb.ToString(), false);
        }


        /// <summary>
        /// Describes one column and, when it is a foreign key, the referenced table, column and
        /// constraint name; ToString prints it as table.field --&gt; table.field.
        /// </summary>
        public class FieldData {
            public string TableName;
            public string FieldName;

            public string ReferencedTableName;
            public List<string> ReferencedTableFields = new List<string>();
            public string ReferencedFieldName;

            public string FkName;

            public string WhereClause;

            public const int MinCharLen = 16;

            public FieldData() { }

            public FieldData(string TableName, string FieldName) {
                this.TableName = TableName;
                this.FieldName = FieldName;
                this.ReferencedTableName = null;
                this.ReferencedFieldName = null;
                this.FkName = null;
            }

            /// <summary>
            /// Assigns refTableFields directly, so the default empty ReferencedTableFields list is
            /// replaced, and becomes null when the argument is omitted.
            /// </summary>
            public FieldData(string TableName, string FieldName, string ReferencedTableName, string ReferencedFieldName, string FkName, List<string> refTableFields = null) {
                this.TableName = TableName;
                this.FieldName = FieldName;
                this.ReferencedTableName = ReferencedTableName;
                this.ReferencedFieldName = ReferencedFieldName;
                this.FkName = FkName;
                this.ReferencedTableFields = refTableFields;
            }

            public override string ToString() {
                return string.Format("{0}.{1} --> {2}.{3}", TableName, FieldName, ReferencedTableName, ReferencedFieldName);
            }
        }

        
        #endregion



        #region ***** Class ColumnsSchema ******************
        /// <summary>
        /// Holds one column's metadata from a reader's schema table and adapts values so they fit
        /// that column when written.
        /// </summary>
        public class ColumnsSchema {
            public string ColumnName;
            public int? ColumnSize;
            public int? NumericPrecision;
            public int? NumericScale;
            public Type DataType;
            public bool AllowDBNul;


            #region ***** constructors ******************
            public ColumnsSchema() { }



            /// <summary>
            /// Takes raw schema-table values: the name is upper-cased, DBNull sizes become null,
            /// and DataType and AllowDBNul are cast directly. When ColumnName is null every field
            /// keeps its default. If a cast or conversion throws, the raw values are traced and the
            /// exception is rethrown.
            /// </summary>
            public ColumnsSchema(object ColumnName, object ColumnSize, 
                                 object NumericPrecision, object NumericScale, 
                                 object DataType, object AllowDBNul) {
                try {
                    if(ColumnName != null) {
                        this.ColumnName = ((string)ColumnName).ToUpper();
                        this.ColumnSize = ColumnSize == DBNull.Value ? null : SafeConvert.ToInt32(ColumnSize);
                        this.NumericPrecision = NumericPrecision == DBNull.Value ? null : SafeConvert.ToInt32(NumericPrecision);
                        this.NumericScale = NumericScale == DBNull.Value ? null : SafeConvert.ToInt32(NumericScale);
                        this.DataType = (Type)DataType;
                        this.AllowDBNul = (bool)AllowDBNul;
                    }
                } catch(Exception) {
                    Trace.Trc("Error creating ColumnsSchema; ColumnName: {0}; ColumnSize: {1}; NumericPrecision: {2}; NumericScale: {3}; DataType: {4}; AllowDBNul: {5}",
                        SafeConvert.ToString(ColumnName), SafeConvert.ToString(ColumnSize), SafeConvert.ToString(NumericPrecision), SafeConvert.ToString(NumericScale), SafeConvert.ToString(DataType), SafeConvert.ToString(AllowDBNul));
                    throw;
                }
            }
            #endregion


            public override string ToString() {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0}, {1}: sz:{2}, np:{3}, ns: {4}", ColumnName ?? "", 
                                DataType != null ? DataType.Name: "", 
                                ColumnSize.GetValueOrDefault(), NumericPrecision.GetValueOrDefault(), NumericScale.GetValueOrDefault());
                return sb.ToString();
            }


            /// <summary>
            /// Column size for string columns; 0 for every other type or when the size is missing.
            /// </summary>
            public int StringSize {
                get {
                    int retval = 0;
                    if(DataType == typeof(string)) {
                        retval = ColumnSize.GetValueOrDefault();
                    }
                    return retval;
                }
            }

            public bool IsString {
                get {
                    return DataType == typeof(string);
                }
            }

            /// <summary>
            /// A string column whose size is int.MaxValue or negative counts as unbounded; for
            /// non-string columns StringSize is 0, so this is false.
            /// </summary>
            public bool IsClob {
                get {
                    return (StringSize == int.MaxValue || StringSize < 0);
                }
            }


            // truncate strings to the column size if needed
            public object ConvertFrom(object o) {
                // Null becomes DBNull and DBNull passes through unchanged. Any other value bound
                // for a string column is converted with ToString and cut to the column size; for
                // example abcdefg with size 5 gives abcde. Values for non-string columns are
                // returned unchanged.
                object retval = o;
                if(o != DBNull.Value) {
                    if(o == null) {
                        retval = DBNull.Value;
                    } else if(IsString) {
                        string str = o.ToString();
                        // The HasValue check keeps a string column with no known size, whose
                        // StringSize is 0, from being emptied.
                        if(!IsClob && ColumnSize.HasValue && str.Length > StringSize) {
                            str = str.Remove(StringSize);
                        }
                        retval = str;
                    }
                }
                return retval;
            }
        }
        #endregion





        #region ***** Data Transformation ******************
        /// <summary>
        /// Rewrites a query so it returns its columns but no rows, by adding the always-false
        /// condition 1=2. With a WHERE clause, select a from t where x=1 or y=2 becomes select a
        /// from t WHERE 1=2 AND x=1 OR 1=2 AND y=2; since AND binds tighter than OR, each OR branch
        /// is false as well. Without WHERE the condition goes before GROUP BY, otherwise before
        /// ORDER BY, otherwise at the end. Blank input returns null.
        /// </summary>
        public static string GetSqlForColumnsStructure(string sql) {
            string retval = null;

            if(!string.IsNullOrWhiteSpace(sql)) {
                // find out if the selection clause has a where clause
                if(sql.ToUpper().Contains("WHERE")) {
                    // Every spelling of "where" is normalised to upper case.
                    sql = Regex.Replace(sql, "where", "WHERE", RegexOptions.IgnoreCase);
                    retval = sql.Replace("WHERE", "WHERE 1=2 AND");
                    retval = Regex.Replace(retval, @"\bOR\b", "OR 1=2 AND", RegexOptions.IgnoreCase);

                } else if(sql.ToUpper().Contains("GROUP BY")) {
                    sql = sql.Replace("group by", "GROUP BY");
                    retval = sql.Replace("GROUP BY", "WHERE 1=2 GROUP BY");

                } else if(sql.ToUpper().Contains("ORDER BY")) {
                    sql = sql.Replace("order by", "ORDER BY");
                    retval = sql.Replace("ORDER BY", "WHERE 1=2 ORDER BY");

                } else {
                    retval = sql + " WHERE 1=2 ";
                }
            }
            return retval;
        }


        /// <summary>
        /// Splits a script on semicolons and on a GO line between CRLF pairs, drops blank pieces
        /// and replaces each CR and LF with a space so every statement is one line. For example A;
        /// followed by a line break and B yields A and B preceded by two spaces. Blank input gives
        /// an empty array.
        /// </summary>
        public static string[] GetSingleSqlStatements(string sql) {
            string[] retval = new string[0];
            if(!string.IsNullOrWhiteSpace(sql)) {
                retval = sql.Split(new string[] { ";", "\r\nGO\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            }

            retval = retval.Cast<string>().Where(line => !string.IsNullOrWhiteSpace(line)).
                                           Select(line => (line.Contains('\r') || line.Contains('\n')) ? line.Replace('\r', ' ').Replace('\n', ' ') : line ).ToArray();


            return retval;
        }




        // this function deletes the query inner blocks (keeping it easier to find the table name)
        // example: "SELECT * FROM (SELECT * FROM MYTABLE)" --> "SELECT * FROM "
        public static string RemoveInnerBlocks(string input, string startDelimiter, string endDelimiter) {
            // Starts from the last start delimiter, so the innermost block goes first; for example
            // a (b (c) d) e becomes a (b  d) e and then a  e. Replace removes every identical copy
            // of the block at once. The recursion ends when no start delimiter remains or none is
            // followed by an end delimiter.
            int startPos = input.LastIndexOf(startDelimiter);
            if(startPos >= 0) {
                int endPos = input.IndexOf(endDelimiter, startPos);
                if(endPos > 0) {
                    string toRemove = input.Substring(startPos, (endPos - startPos) + 1);
                    input = input.Replace(toRemove, "");

                    return RemoveInnerBlocks(input, startDelimiter, endDelimiter);      // recursion
                }
            }
            return input;
        }





        /// <summary>
        /// Removes parenthesised blocks, then takes the word after the last upper-case FROM and a
        /// space, up to the next space or the end of the text; for example SELECT * FROM MYTABLE
        /// WHERE x=1 gives MYTABLE. The marker match is case-sensitive, so a lower-case from yields
        /// null, as does blank input.
        /// </summary>
        public static string GetTableNameFromQuery(string query) {
            string tablename = null;
            if(!string.IsNullOrWhiteSpace(query)) {
                query = RemoveInnerBlocks(query, "(", ")"); // remove inner blocks (keeping it easier to find)
                const string tblmarker = "FROM ";
                int markerpos = query.LastIndexOf(tblmarker);
                int tablestartpos = markerpos + tblmarker.Length;
                if(markerpos >= 0) {
                    int tableendpos = query.IndexOf(" ", tablestartpos);
                    if(tableendpos <= 0) tableendpos = query.Length;
                    tablename = query.Substring(tablestartpos, tableendpos - tablestartpos);
                }
            }
            return tablename;
        }
        #endregion
    }
}
