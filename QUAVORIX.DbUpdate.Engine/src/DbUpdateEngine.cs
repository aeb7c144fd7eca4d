/*
 * Applies versioned database update packages, given as serialized XML, to the connected database
 * and tries to record each executed SQL chunk in the ad_db_versions table. UpdateDbStructure
 * deserializes the packages and reorders them against the installed component versions.
 * UpdatePackages then runs each package's statements, reading the installed versions again before
 * each package. Each chunk runs in its own transaction via ExecuteSqlChunk, and LogResult writes a
 * row for it. The installed version of a component is read back from those rows, ignoring versions
 * that logged any error. One shared command object carries every query, so its CommandText,
 * Transaction and parameters are overwritten at each step and calls must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate.Shared.Models;
using QUAVORIX.DbUpdate.Shared.Utils;
using QUAVORIX.SqlScriptBuilder;
using QUAVORIX.SqlScriptBuilder.XmlDataClasses;
using QUAVORIX.Utilities;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.DbUpdate.Engine
{
    public class DbUpdateEngine
    {
        #region VARIABLES

        /// <summary>
        /// Shared by every method, so each query replaces the CommandText left by the previous one.
        /// </summary>
        private readonly GenericDbCommand _cmd;
        /// <summary>
        /// Set once from the connection provider; it picks the catalog query in TableExists and the
        /// SQL dialect XmlParser generates.
        /// </summary>
        private readonly DbTypes _dbType;

        #endregion

        #region CONSTRUCTORS...
        public DbUpdateEngine(GenericDbCommand cmd)
        {
            _cmd = cmd;
            _dbType = GetDbType(_cmd);

            // SkipUserInteraction is set on the class, not on an instance, so it affects every
            // other use of XmlParser in the process too.
            XmlParser.SkipUserInteraction = true;
        }
        #endregion

        #region METHODS

        #region PUBLIC...
        /// <summary>
        /// Returns one row per component with its highest installed version, creating
        /// ad_db_versions first if it does not exist.
        /// </summary>
        public DataTable GetComponentsDbVersions()
        {
            // Check that the table exists
            if (!TableExists("ad_db_versions"))
            {
                InitializeAdDbVersionsTable();
            }

            // We select the maximum version in each Component for those versions without errors, to give room for executing
            // a lower version that was failing in DB Update execution.
            _cmd.CommandText = "SELECT t.component Component, MAX(t.version) CurrentVersion\r\n" +
                               "        FROM (SELECT component, version FROM ad_db_versions WHERE skip_stmt = 0 GROUP BY component, version HAVING SUM(execution_error) = 0) t\r\n" +
                               "        GROUP BY t.component";
            // For example, if core logged 1.0 with no errors and 1.1 with one failed chunk,
            // CurrentVersion for core is 1.0, so 1.1 can be run again. Rows with skip_stmt set are
            // excluded.
            var dt = _cmd.ExecuteDataTable();

            return dt;
        }

        /// <summary>
        /// Returns the components that failed, whether from SQL errors or from dependencies the
        /// reordering could not satisfy.
        /// </summary>
        public ComponentVersion[] UpdateDbStructure(string[] sqlXmls)
        {
            // Deserialize Database packages
            var databasePackages = new List<Database>();
            foreach (var sqlxml in sqlXmls)
            {
                // Packages that deserialize to null are dropped without any report.
                var impPackage = TsxsSerializer.Deserialize<Database>(sqlxml);
                if (impPackage != null)
                    databasePackages.Add(impPackage);
            }

            // Reorder dependencies for those database packages which don't meet them. In this way, we keep the same order but we just move
            // those packages that are declared after their own dependencies
            var reorderedDependencies = DbUpdateUtils.ReorderPackageExecution(
                                                DbUpdateUtils.PrepareCurrentComponentsVersionsList(GetComponentsDbVersions()), databasePackages, out var failDependencies);

            // Union drops entries that compare equal, so a package reported by both sources
            // appears once.
            return UpdatePackages(reorderedDependencies.Select(p => p.Package).ToList()).Union(failDependencies).ToArray();
        }

        // Executes an array of Database sqls, ordered by their corresponding packages
        private ComponentVersion[] UpdatePackages(List<Package> packages)
        {
            var fails = new List<ComponentVersion>();
            for (var i = 0; i < packages.Count; i++)
            {
                var package = packages[i];
                var packageData = new ComponentVersion(package.Name, new Version(package.Version));

                // Check if Dependency is meet
                var currentComponentsVersions = DbUpdateUtils.PrepareCurrentComponentsVersionsList(GetComponentsDbVersions());
                // A package with no dependencies passes, because All over an empty sequence is
                // true.
                if (!package.Dependencies.Select(packageDependency => new ComponentVersion(packageDependency.Name, new Version(packageDependency.Minver))).All
                        (dependencyComponentVersion => DbUpdateUtils.IsComponentVersionInstalled(currentComponentsVersions, dependencyComponentVersion)))
                {
                    // Once a package's dependencies are unmet, it and every package after it are
                    // reported as failed. A 5-package list failing at index 2 reports 3 packages.
                    // The later ones are not run.
                    fails.AddRange(packages.GetRange(i, (packages.Count - i)).Select(p => new ComponentVersion(p.Name, new Version(p.Version))));
                    break;
                }
                else
                {
                    foreach (var sqlStatement in package.Statements)
                    {
                        var sqlStatementContent = TsxsSerializer.SerializeStatement(sqlStatement);
                        var success = false;

                        var sqlList = XmlParser.XmlToListOfSql(sqlStatementContent, _dbType, ref success, false, false);
                        foreach (var sql in sqlList)
                        {
                            // A failing chunk does not stop the package; later chunks still run
                            // and are logged.
                            var executionError = ExecuteSqlChunk(sql, package);
                            if (executionError)
                            {
                                // A package is listed once, however many of its chunks fail.
                                if (!fails.Contains(packageData))
                                    fails.Add(packageData);
                            }
                        }
                    }
                }
            }

            // Packages stopped by unmet dependencies get the same SQL-error message here.
            foreach (var fail in fails)
            {
                Trace.Trc($"DB UPDATE: the component '{fail.Name}' was not updated at version {fail.Version} " +
                          "because there were errors running the SQL statements.");
            }

            return fails.ToArray();
        }
        #endregion

        #region PRIVATE...
        /// <summary>
        /// Returns true when the chunk failed. A blank chunk returns false without opening a
        /// transaction or writing a log row.
        /// </summary>
        private bool ExecuteSqlChunk(string sqlChunk, Package package)
        {
            if (string.IsNullOrWhiteSpace(sqlChunk))
                return false;

            var errorMessage = string.Empty;
            var executionError = true;

            // Each chunk gets its own transaction, so a failure rolls back only that chunk, and
            // chunks committed earlier remain applied.
            using (_cmd.Transaction = _cmd.Connection.BeginTransaction())
            {
                try
                {
                    _cmd.CommandText = sqlChunk;
                    _cmd.ExecuteNonQuery();
                    _cmd.Transaction.Commit();
                    executionError = false;
                }
                catch (Exception ex)
                {
                    _cmd.Transaction.Rollback();
                    Trace.LogException(ex);
                    errorMessage = ex.Message;
                    executionError = true;
                }
                finally
                {
                    // Runs after the commit or rollback, so the log row records both outcomes and
                    // is not undone by a rollback.
                    LogResult(package.Name, package.Version, sqlChunk, errorMessage, executionError);
                }
            }

            return executionError;
        }

        /// <summary>
        /// Any exception is traced and swallowed, so a logging problem never changes the chunk's
        /// reported result.
        /// </summary>
        private void LogResult(string packageName, string packageVersion, string sqlChunk, string sqlExecutionResult, bool executionError)
        {
            try
            {
                if (TableExists("ad_db_versions"))
                {
                    var nextId = _cmd.Connection.SelectNextval("ad_db_versions");

                    // Parameters
                    _cmd.ClearParameters();

                    var parm = _cmd.CreateParameter();
                    parm.ParameterName = _cmd.MakeParamName("sqlChunk");
                    parm.Value = sqlChunk;
                    _cmd.AddParameter(parm);

                    // The chunk text, which may contain quotes and line breaks, goes in as a
                    // parameter; the other values are quoted inline. execution_error is stored as
                    // 0 or 1, and GetComponentsDbVersions sums it.
                    _cmd.CommandText =
                        "INSERT INTO ad_db_versions (id, component, version, sql_chunk, sql_execution_result, execution_error, execution_date_time) VALUES " +
                        $"({nextId}, {SqlHelper.Quote(packageName)}, {SqlHelper.Quote(packageVersion)}, {parm.ParameterName}, {SqlHelper.Quote(sqlExecutionResult)}, " +
                        $"{SafeConvert.ToInt32(executionError)}, {SqlHelper.TO_DATE(DateTime.Now, false)})";

                    _cmd.ExecuteNonQuery();
                    _cmd.ClearParameters();
                }
                else
                {
                    // When the table is missing, no row is written for this chunk; only later
                    // chunks get logged.
                    InitializeAdDbVersionsTable();
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Builds the table from an embedded XML resource converted to the current dialect, then
        /// seeds a 'core' row. Errors are traced and swallowed.
        /// </summary>
        private void InitializeAdDbVersionsTable()
        {
            try
            {
                // Create TABLE
                var success = false;
                foreach (var sql in XmlParser.XmlToListOfSql(Resources.AdDbVersionsTable, _dbType, ref success, false, false))
                {
                    _cmd.CommandText = sql;
                    _cmd.ExecuteNonQuery();
                }

                // Insert first version
                if (TableExists("ad_db_versions"))
                {
                    _cmd.CommandText = "SELECT version FROM ad_versions WHERE till_id IS NULL";
                    var version = DbUpdateUtils.GetVersionObject(SafeConvert.ToString(_cmd.ExecuteScalar()));
                    var quavoRixVersion = $"{version.Major:D2}.{version.Minor:D2}.{version.Build:D2}.{version.Revision:D4}";
                    // The seed row gives GetComponentsDbVersions a current core version right
                    // after the table is created.
                    _cmd.CommandText = "INSERT INTO ad_db_versions (id, component, version) VALUES " +
                                       $"({_cmd.Connection.SelectNextval("ad_db_versions")}, 'core', {SqlHelper.Quote(quavoRixVersion)})";
                    _cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }
        /// <summary>
        /// Postgres matches the lower-cased name in the current schema only, Oracle matches the
        /// upper-cased name in user_tables, and SQL Server matches the name as given in any schema.
        /// </summary>
        private bool TableExists(string tableName)
        {
            // Queries the catalog of the current database type.
            switch (_dbType)
            {
                case DbTypes.SqlServer:
                    _cmd.CommandText = $"SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME={SqlHelper.Quote(tableName)}";
                    break;
                case DbTypes.Postgres:
                    _cmd.CommandText = $"SELECT COUNT(*) FROM information_schema.tables WHERE table_schema=current_schema() AND table_name={SqlHelper.Quote(tableName.ToLower())}";
                    break;
                default:
                    _cmd.CommandText = $"SELECT COUNT(*) FROM user_tables WHERE table_name={SqlHelper.Quote(tableName.ToUpper())}";
                    break;
            }
            return SafeConvert.ToInt32(_cmd.ExecuteScalar()) > 0;
        }

        /// <summary>
        /// Any provider other than Postgres or SqlServer is treated as Oracle.
        /// </summary>
        private DbTypes GetDbType(GenericDbCommand cmd)
        {
            switch (cmd.Connection.Provider)
            {
                case ProviderType.Postgres:
                    return DbTypes.Postgres;
                case ProviderType.SqlServer:
                    return DbTypes.SqlServer;
                default:
                    return DbTypes.Oracle;
            }
        }

        #endregion
        #endregion
    }
}
