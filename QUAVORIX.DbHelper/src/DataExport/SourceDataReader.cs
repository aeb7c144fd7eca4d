/*
 * Reads rows from a source database according to export rules and gathers them into one DataSet.
 * For each rule, GetEquivalentSql either takes the rule's custom SQL or builds one SELECT per
 * matching table. Each SELECT keeps the filtered columns, left-joins every foreign-key target with
 * columns chosen by GetForeignKeysForCurrentRule, and appends extra values and fields.
 * ReadSourceDatabase runs those statements into uniquely named tables between the rule's pre- and
 * post-processing SQL. It then links tables with nested relations built from the foreign keys that
 * GetEquivalentSql stored on the rule. ConvertDataSetToCsvList flattens the result into one
 * comma-separated block per table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;

namespace QUAVORIX.DbHelper.DataExport
{
    public abstract class SourceDataReader
    {

        /// <summary>
        /// Set once by a constructor; every schema lookup, query and pre- or post-processing
        /// statement in this class goes through its DataAccess.
        /// </summary>
        public DbUtils.DB SourceDb { get; private set; }

        protected SourceDataReader(string dbalias)
        {
            SourceDb = new DbUtils.DB(dbalias);
        }

        protected SourceDataReader(GenericDbConnection dbConnection)
        {
            SourceDb = new DbUtils.DB(dbConnection);
        }




        /// <summary>
        /// Builds one WHERE fragment by prefixing the clause with the alias and wrapping it in
        /// parentheses, adding an " AND ( ... ) " wrapper when buildingWhereClause already has
        /// text. Example: ("", "STATUS = 1", "t1") gives "    (t1.STATUS = 1)", while a non-empty
        /// first argument with alias "fk2" gives " AND (    (fk2.STATUS = 1)) ". Because the alias
        /// is glued to the start of the clause, the clause must begin with a column of that table.
        /// </summary>
        private static string WhereClauseParser(string buildingWhereClause, string originalWhereClauseToAdd, string tableAlias)
        {
            var whereSql = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(buildingWhereClause))
            {
                whereSql.Append(" AND (");
            }
            if (!string.IsNullOrWhiteSpace(originalWhereClauseToAdd) && !string.IsNullOrEmpty(tableAlias))
            {
                whereSql.AppendFormat("    ({1}.{0})", originalWhereClauseToAdd.Trim(), tableAlias);
            }
            if (!string.IsNullOrWhiteSpace(buildingWhereClause))
            {
                whereSql.Append(") ");
            }

            return whereSql.ToString();
        }

        /// <summary>
        /// Returns the rule's CustomSql alone when it is set; otherwise returns one SELECT for each
        /// table from GetEquivalentTables that still has columns after filtering. As a side effect,
        /// the processed foreign keys are appended to rule.ForeignKeys, which ReadSourceDatabase
        /// later reads to build relations.
        /// </summary>
        protected List<string> GetEquivalentSql(TableRule rule)
        {
            var sqls = new List<string>();

            if (!string.IsNullOrWhiteSpace(rule.CustomSql))
            {
                sqls.Add(rule.CustomSql);
            }
            else
            {
                foreach (var tablename in GetEquivalentTables(rule))
                {
                    // Fetched once and passed on, so foreign-key columns are dropped from the
                    // plain column list and come back only through the joins below.
                    var tableFK = DbUtils.GetForeignKeys(tablename, SourceDb.DataAccess);
                    var finalFields = GetTableAvailableFields(tablename, rule, tableFK);

                    // A table left with no columns produces no statement at all.
                    if (finalFields.Count > 0)
                    {
                        var finalFk = GetForeignKeysForCurrentRule(rule, tableFK);

                        rule.ForeignKeys.AddRange(finalFk);

                        var sql = new StringBuilder();
                        var sqlWhere = new StringBuilder();
                        var sqlJoins = new StringBuilder();

                        sql.AppendFormat(" SELECT {0}", string.Join(", ", finalFields.Cast<string>().Select(ff => ("t1." + ff)).ToArray()));

                        sql.AppendLine();

                        // Add the where clause of the FK
                        // the tableAlias could be parametrized in future, actually is fixed to "t1"
                        if (!string.IsNullOrWhiteSpace(rule.WhereClause))
                        {
                            // sqlWhere is still empty here, so the rule's own clause goes in
                            // without a leading AND.
                            sqlWhere.AppendLine(WhereClauseParser(sqlWhere.ToString(), rule.WhereClause, "t1"));
                        }

                        int iref = 0;
                        foreach (var refernced in finalFk)
                        {
                            if (refernced.ReferencedTableFields.Count > 0)
                            {
                                // The counter moves only for foreign keys that bring columns, so
                                // aliases run fk1, fk2, ... without gaps. The same number names
                                // the joined table, its selected columns and its subqueries.
                                var fkTableAlias = iref = iref + 1;
                                var reffield = refernced.FieldName;

                                // The 18-character cut applies only to the column aliases; the
                                // join below still uses the full FieldName.
                                if (reffield.Length > 18)
                                {
                                    reffield = reffield.Remove(18);
                                }

                                var fkFields = new List<string>();

                                // Counts repeats of an alias: the first use keeps the bare tag and
                                // later ones get 1, 2, ... appended, so three identical tags
                                // become TAG, TAG1, TAG2.
                                var fkFieldHash = new Dictionary<string, int>();

                                foreach (var fkf in refernced.ReferencedTableFields)
                                {
                                    // Entries marked "#sql#" are subquery expressions from
                                    // GetForeignKeysForCurrentRule and are emitted separately
                                    // below; plain entries become fkN.column AS tag.
                                    if (!fkf.StartsWith("#sql#"))
                                    {
                                        var f = $"fk{fkTableAlias}.{fkf}" + " as ";
                                        var nftag = DbUtils.ShortenFieldName(new string[] { reffield, "_" + fkf }, true);

                                        if (fkFieldHash.Keys.Contains(nftag))
                                        {
                                            fkFieldHash[nftag]++;
                                            nftag = nftag + fkFieldHash[nftag];
                                        }
                                        else
                                        {
                                            fkFieldHash.Add(nftag, 0);
                                        }

                                        fkFields.Add(f + nftag);
                                    }
                                }

                                if (fkFields.Count > 0)
                                {
                                    sql.AppendFormat("        ,{0} ", string.Join(", ", fkFields));
                                    sql.AppendLine();
                                }

                                // ADD THE JOIN ON SQL BUILDER
                                sqlJoins.AppendFormat("   LEFT JOIN {0} fk{1} ON fk{1}.{2} = t1.{3} ", refernced.ReferencedTableName, iref, refernced.ReferencedFieldName, refernced.FieldName);
                                // The join is LEFT, so t1 rows whose key is null or unmatched are
                                // still returned, with null joined columns.
                                sqlJoins.AppendLine();

                                foreach (var fkfsql in refernced.ReferencedTableFields.Where(ffk => ffk.StartsWith("#sql#")).ToArray())
                                {
                                    // Traced with alias 2, "#sql# (select name from CITY where ID
                                    // = #tablealias#.c_id) as #CITY_name" becomes " (select name
                                    // from CITY where ID = fk2.c_id) as #CITY_name". The text
                                    // after the '#' is then split off as "CITY_name", leaving a
                                    // statement that ends in "as ".
                                    var sqlStatement = fkfsql.Replace("#sql#", "").Replace("#tablealias#", "fk" + fkTableAlias);
                                    var partdesc = "";
                                    if (sqlStatement.Contains('#'))
                                    {
                                        var idsep = sqlStatement.IndexOf('#');
                                        // A '#' at position 0 is not split, so partdesc stays
                                        // empty and the '#' remains in the statement.
                                        if (idsep > 0)
                                        {
                                            partdesc = sqlStatement.Substring(idsep + 1);
                                            sqlStatement = sqlStatement.Remove(idsep);
                                        }
                                    }

                                    var nftag = DbUtils.ShortenFieldName(partdesc + "_" + reffield, true);
                                    sql.AppendFormat("        ,{0} {1}", sqlStatement, DbUtils.ShortenFieldName(nftag, true));
                                    sql.AppendLine();
                                }

                                if (!string.IsNullOrWhiteSpace(refernced.WhereClause))
                                {
                                    // Later clauses see the text already gathered, so each one is
                                    // joined with AND.
                                    sqlWhere.Append(WhereClauseParser(sqlWhere.ToString(), refernced.WhereClause, string.Format("fk{0}", iref)));
                                }
                            }
                        }

                        // Each extra value becomes a quoted string constant with single quotes
                        // doubled, so O'Neil gives 'O''Neil' AS KEY. A null value yields the empty
                        // literal ''.
                        foreach (var extraValue in rule.ExtraValues)
                        {
                            sql.AppendFormat("        , '{0}' AS {1} ", extraValue.Value?.Replace("'", "''"), extraValue.Key);
                            sql.AppendLine();
                        }

                        // ExtraFields go in verbatim: the value is an SQL expression and the key
                        // is its alias.
                        foreach (var extraField in rule.ExtraFields)
                        {
                            sql.AppendFormat("        , {0} {1} ", extraField.Value, extraField.Key);
                            sql.AppendLine();
                        }

                        sql.AppendFormat(" FROM {0} t1 ", tablename.ToUpper());
                        sql.AppendLine();

                        if (sqlJoins.Length > 0)
                        {
                            sql.AppendLine(sqlJoins.ToString());
                        }

                        if (sqlWhere.Length > 0)
                        {
                            sql.AppendLine(" WHERE " + sqlWhere.ToString());
                        }

                        // The whole statement is upper-cased, including subquery text and the
                        // ExtraValues literals, so 'abc' is selected as 'ABC'.
                        sqls.Add(sql.ToString().ToUpper());
                    }
                }
            }

            return sqls;
        }

        /// <summary>
        /// Turns each foreign key into a FieldData that lists what to pull from the referenced
        /// table. That list holds the columns allowed by the matching reference rule, found by
        /// case-insensitive table name or else TableRule.DefaultReference. It also holds one
        /// "#sql#" subquery for each included foreign-key column of that table, and the reference
        /// rule's WhereClause is carried along. A null FK list yields an empty result.
        /// </summary>
        protected List<DbUtils.FieldData> GetForeignKeysForCurrentRule(TableRule rule, List<DbUtils.FieldData> FK)
        {
            var finalFk = new List<DbUtils.FieldData>();

            if (FK != null)
            {


                foreach (var realFk in FK)
                {
                    var currentReferenceRule = rule.References == null ? TableRule.DefaultReference : rule.References.Where(rr => rr.ReferencedTable.TableName.ToUpper() == realFk.ReferencedTableName.ToUpper()).FirstOrDefault() ?? TableRule.DefaultReference;


                    var currentRule = currentReferenceRule.ReferencedTable;

                    // Passing null makes the callee look up the referenced table's own foreign
                    // keys and drop those columns; they return only through the subqueries below.
                    var availFields = GetTableAvailableFields(realFk.ReferencedTableName, currentRule, null);     // FIELDS LKUP from LOOKUP CURRENT TABLE/FIELDS
                    var availFKfields = GetTableAvailableForeignKeysFields(realFk.ReferencedTableName, currentRule, null);


                    foreach (var fkFields in availFKfields)
                    {
                        var partFields = string.Join(", ", fkFields.ReferencedTableFields);
                        
                        // Example: FieldName C_ID pointing to CITY.ID with fields [NAME] gives
                        // "#sql# (select name from CITY where ID = #tablealias#.c_id) as
                        // #CITY_name", and GetEquivalentSql later fills in the alias placeholder.
                        var ss = $"#sql# (select {partFields.ToLower()} from {fkFields.ReferencedTableName} where {fkFields.ReferencedFieldName} = #tablealias#.{fkFields.FieldName.ToLower()}) as #{fkFields.ReferencedTableName}_{partFields.ToLower()}";

                        availFields.Add(ss);
                    }
                        

                    var fd = new DbUtils.FieldData(realFk.TableName, realFk.FieldName, realFk.ReferencedTableName, realFk.ReferencedFieldName, realFk.FkName, availFields);

                    fd.WhereClause = currentRule.WhereClause;


                    finalFk.Add(fd);
                }
            }

            return finalFk;
        }

        /// <summary>
        /// Tables matching TableName are filtered by the tables that hold a foreign key to
        /// ReferencedTableName, minus references marked IsExcluded. Either list is used alone when
        /// only one name is set, and the method returns null when neither is set.
        /// </summary>
        protected List<string> GetEquivalentTables(TableRule rule)
        {
            List<string> tables = null;

            if (!string.IsNullOrWhiteSpace(rule.TableName))
            {
                tables = DbUtils.GetTablesWithThisName(rule.TableName, SourceDb.DataAccess);
            }

            if (!string.IsNullOrWhiteSpace(rule.ReferencedTableName))
            {
                var fktables = DbUtils.GetTablesThatHaveAForeignKeyOn(rule.ReferencedTableName, SourceDb.DataAccess);

                List<string> excludedTables = rule.References == null ? new List<string>() : rule.References.Where(rr => rr.IsExcluded).Select(rr => rr.ReferencedTable.TableName.ToUpper()).ToList();

                fktables = fktables.Where(tn => !excludedTables.Contains(tn.ToUpper())).ToList();

                if (tables == null)
                {
                    tables = fktables;
                }
                else
                {
                    tables = tables.Where(t => fktables.Contains(t.ToUpper())).ToList();
                }
            }

            return tables;
        }

        /// <summary>
        /// Keeps the lower-cased columns that pass the include list (all columns when it is empty),
        /// are not excluded and are not foreign-key columns, then appends any MandatoryFields not
        /// already present. Mandatory fields are added even when excluded and are compared
        /// case-sensitively with the lower-cased names. They are skipped entirely when the table
        /// reports no columns.
        /// </summary>
        protected List<string> GetTableAvailableFields(string tablename, TableRule rule, List<DbUtils.FieldData> FK = null)
        {
            var aFields = new List<string>();
            var fieldlist = DbUtils.GetAllTableFields(tablename, SourceDb.DataAccess);

            if (FK == null)
            {
                FK = DbUtils.GetForeignKeys(tablename, SourceDb.DataAccess);
            }

            if (fieldlist.Count > 0)
            {
                aFields = fieldlist.Cast<DbUtils.FieldData>().Where(
                    f =>
                    {
                        if ((
                            rule.IncludeFields == null ||
                            rule.IncludeFields.Length == 0 ||
                            rule.IncludeFieldsUpperCase.Contains(f.FieldName.ToUpper())))
                        {
                            return
                            (
                                rule.ExcludeFields == null ||
                                rule.ExcludeFields.Length == 0 ||
                                    (
                                    !rule.ExcludeFieldsUpperCase.Contains(f.FieldName.ToUpper())
                                    )
                            )
                            // Remove fields with reference, because their will be filled in get equivalent Sql in TableRule.References enumeration
                            && (
                            FK == null ||
                            FK.Count == 0 ||
                            !FK.Cast<DbUtils.FieldData>().Select(fork => fork.FieldName.ToUpper()).Contains(f.FieldName.ToUpper())
                            );

                        }

                        return false;

                    }
                    ).Select(f => f.FieldName.ToLower()).ToList();

                if (rule.MandatoryFields != null)
                {
                    foreach (var mfName in rule.MandatoryFields)
                    {
                        if (!aFields.Contains(mfName))
                        {
                            aFields.Add(mfName);
                        }
                    }
                }
            }

            return aFields;
        }

        /// <summary>
        /// Returns only the foreign keys whose column is named in the include list, so a missing or
        /// empty include list gives none. When a reference rule exists for the target table, its
        /// IncludeFields replace that key's ReferencedTableFields, narrowing what the subquery
        /// selects.
        /// </summary>
        protected List<DbUtils.FieldData> GetTableAvailableForeignKeysFields(string tablename, TableRule rule, List<DbUtils.FieldData> FK = null)
        {
            var aFields = new List<DbUtils.FieldData>();

            if (FK == null)
            {
                FK = DbUtils.GetForeignKeys(tablename, SourceDb.DataAccess);
            }

            if (rule.IncludeFields != null && rule.IncludeFields.Length > 0)
            {

                foreach (var fk in FK)
                {
                    if (rule.IncludeFieldsUpperCase.Contains(fk.FieldName.ToUpper()))
                    {
                        var refIncludeFields =
                            rule.References?
                            .Where(refer => refer.ReferencedTable.TableName.ToUpper() == fk.ReferencedTableName.ToUpper())
                            .Select(refer => refer.ReferencedTable.IncludeFields).FirstOrDefault();

                        if (refIncludeFields != null)
                        {
                            fk.ReferencedTableFields = new List<string>(refIncludeFields);
                        }

                        aFields.Add(fk);
                    }

                }
            }

            return aFields;
        }

        /// <summary>
        /// Runs every rule in order into one DataSet; an unconnected source raises DbException
        /// before anything runs.
        /// </summary>
        public DataSet ReadSourceDatabase(ExportRules exrules, string dataSetName = null)
        {
            DataSet ds = new DataSet();


            if (!SourceDb.IsConnected)
            {
                throw new DbException("Source DB is not connected");
            }

            foreach (var rule in exrules.Rules)
            {
                Trace.TrcFull("SourceDataReader, reading rule {0}", rule.RuleName);

                // The statements are generated before PreProcessingSql executes and are then kept
                // on the rule as SqlEquivalent.
                var sqlEquivalent = GetEquivalentSql(rule);

                if (!string.IsNullOrEmpty(rule.PreProcessingSql))
                {
                    SourceDb.DataAccess.ExecuteSql(rule.PreProcessingSql);
                }

                rule.SqlEquivalent = sqlEquivalent.ToArray();

                foreach (var sql in sqlEquivalent)
                {
                    try
                    {
                        Trace.TrcFull("SourceDataReader, reading rule {0}, sql:\n{1}", rule.RuleName, sql);

                        var dt = SourceDb.DataAccess.SelectDataTable(sql);
                        dt.TableName = DbUtils.GetTableNameFromQuery(sql);

                        // A duplicate name gets a suffix starting at 2, so a second T becomes T_2
                        // and a third becomes T_3.
                        int iTableName = 1;

                        var tableName = dt.TableName;

                        // Make sure no tables have the same name adding index
                        while (ds.Tables.Contains(dt.TableName))
                        {
                            dt.TableName = tableName + "_" + (++iTableName);
                        }

                        ds.Tables.Add(dt.Copy());
                    }
                    catch (Exception e)
                    {
                        // The failure is logged with its statement and rethrown, which ends the
                        // whole read; this rule's PostProcessingSql does not run.
                        Trace.Trc("SourceDataReader, Error while reading data for rule {0}, sql:\n{1}", rule.RuleName, sql);
                        Trace.LogException(e);
                        throw;
                    }
                }

                try
                {
                    if (rule.ForeignKeys.Count > 0)
                    {
                        // A relation is made only when the parent table is already in the DataSet,
                        // and that table may come from an earlier rule.
                        foreach (var trForeignKey in rule.ForeignKeys)
                        {
                            if (ds.Tables[trForeignKey.ReferencedTableName] != null)
                            {
                                // Takes the first key for the same table pair, so repeated pairs
                                // reuse one column mapping.
                                var foreignKeyMap = rule.ForeignKeys.Find(fk => fk.TableName.ToUpper() == trForeignKey.TableName.ToUpper() && fk.ReferencedTableName.ToUpper() == trForeignKey.ReferencedTableName.ToUpper());

                                if (foreignKeyMap != null)
                                {
                                    var parentColumn = ds.Tables[trForeignKey.ReferencedTableName]?.Columns[foreignKeyMap.ReferencedFieldName];
                                    var childColumn = ds.Tables[trForeignKey.TableName]?.Columns[foreignKeyMap.FieldName];

                                    // Add the relation just the first time
                                    if (parentColumn != null && childColumn != null && !ds.Relations.Contains(trForeignKey.ReferencedTableName + "-" + trForeignKey.TableName))
                                    {
                                        // The parent table's name must equal the rule's
                                        // ReferencedTableName exactly, case included.
                                        if (rule.ReferencedTableName == parentColumn.Table.TableName)
                                        {
                                            var dataRelation = ds.Relations.Add(parentColumn, childColumn);

                                            dataRelation.RelationName = trForeignKey.ReferencedTableName + "-" + trForeignKey.TableName;
                                            // Nested relations make the DataSet's XML output place
                                            // child rows inside their parent row.
                                            dataRelation.Nested = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Trace.Trc("SourceDataReader, Error while reading data for rule {0}", rule.RuleName);
                    Trace.LogException(e);
                    throw;
                }

                if (!string.IsNullOrEmpty(rule.PostProcessingSql))
                {
                    SourceDb.DataAccess.ExecuteSql(rule.PostProcessingSql);
                }
            }

            if (!string.IsNullOrEmpty(dataSetName))
            {
                ds.DataSetName = dataSetName;
            }

            return ds;
        }

        /// <summary>
        /// Builds one text block per table: the table name, a header line, then one line per row.
        /// Row values come from ToString and are joined by commas without quoting, so DBNull gives
        /// an empty field and a comma inside a value adds a column.
        /// </summary>
        public static List<string> ConvertDataSetToCsvList(DataSet dataToExport)
        {
            var allData = new List<string>();

            foreach (DataTable table in dataToExport.Tables)
            {
                var script = new StringBuilder();
                script.AppendLine(table.TableName);

                var cols = table.Columns.Cast<DataColumn>().Select(column => column.ColumnName);
                script.AppendLine(string.Join(",", cols));

                foreach (DataRow row in table.Rows)
                {
                    var fields = row.ItemArray.Select(field => field.ToString());
                    script.AppendLine(string.Join(",", fields));
                }

                allData.Add(script.ToString());
            }

            return allData;
        }

    }

}
