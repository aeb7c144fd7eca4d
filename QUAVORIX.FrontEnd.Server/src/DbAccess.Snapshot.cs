/*
 * Reports database and server clock readings, computes a load figure that mixes CPU use with
 * snapshot slot use, and decides whether a snapshot request runs on this server or is passed to a
 * load-balanced peer. Snapshot asks SnapshotSlotAvailable for a route, then either forwards
 * through DoSnapshot or runs TrySnapshot locally, retrying some failures. CopyTable copies one
 * source table into a local SQLite database: it builds a CREATE TABLE from the reader schema, then
 * inserts every row in one transaction. The slot counters, the balancer, the slot lock and the set
 * of tables whose column defaults are copied are shared across these methods.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using QUAVORIX.Compression;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.Serialization;
using QUAVORIX.Sqlite;

namespace QUAVORIX.FrontEnd.Server
{
    public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
   {
      public void GetDatabaseUtcDate(string dbAlias, out DateTime utcTime, out DateTime localTime)
      {
         Trace.TrcFull("UtcDateTime requested. Alias={0}", dbAlias);

         GenericDbCommand cm = null;
         try
         {
            // The query text depends on the provider: SqlServer and Postgres get their own SQL,
            // and every other provider gets the Oracle form that selects from dual.
            cm = CreateCommand(dbAlias);
            if(cm.Connection.Provider == ProviderType.SqlServer)
               cm.CommandText = "SELECT GETUTCDATE(), GETDATE()";
            else if (cm.Connection.Provider == ProviderType.Postgres)
               cm.CommandText = "SELECT CAST(current_timestamp AT TIME ZONE 'UTC' AS TIMESTAMP), CAST(current_timestamp AS TIMESTAMP)";
            else
               cm.CommandText = "SELECT CAST(sys_extract_utc(SYSTIMESTAMP) AS DATE),  CAST(SYSTIMESTAMP AS DATE) FROM dual";
            // Only the first row is read; column 0 holds the UTC value and column 1 the
            // database-local value.
            System.Data.DataTable res = cm.ExecuteDataTable();
            // SpecifyKind DateTimeKind.Utc: it is the resulta of sys_extract_utc, it needs no conversion
            // to ToLocalTime, in the client PC
            utcTime = DateTime.SpecifyKind((DateTime)res.Rows[0][0], DateTimeKind.Utc);
            // SpecifyKind DateTimeKind.local: it is in the time zone of the server PC that is
            // the time zone of the database
            localTime = DateTime.SpecifyKind((DateTime)res.Rows[0][1], DateTimeKind.Local);
         }
         catch (Exception ex)
         {
            // The alias is added to the log entry, and the exception is rethrown so the caller
            // still sees the failure.
            Trace.LogException(ex, @"Database alias: " + dbAlias);
            throw;
         }
         finally
         {
            // Runs on success and on failure, so the command is closed even when the query throws.
            CloseCommand(cm);
         }
      }

      [Obsolete("Use GetServerUtcDate")]
      public DateTime GetServerDate()
      {
         // Returns the server's local clock with DateTimeKind.Local.
         return DateTime.Now;
      }

      public void GetServerUtcDate(out DateTime utcTime, out DateTime localTime)
      {
         // in this case both local and utc time are closest to what we assume. 
         // if they move the server to a different time zone, they might get an inconsistent time..
         utcTime = DateTime.SpecifyKind(DateTime.UtcNow, DateTimeKind.Unspecified);
         // Both values are marked Unspecified, so they carry no zone marker and the caller has to
         // know which one is UTC.
         localTime = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified);
      }


      /// <summary>
      /// Return the CPU usage consided the local usage and the simultaneous copy to sqlite availability
      /// </summary>
      /// <param name="availableSnapshotSlotsCount"></param>
      /// <returns></returns>
      public float GetCPUUsage(out int availableSnapshotSlotsCount)
      {
         // A negative count is possible if the request count is above the maximum; nothing here
         // clamps it.
         availableSnapshotSlotsCount = _maxConcurrentSnapshots - _concurrentSnapshotRequestsCount;
         // Snapshot load contributes up to 30 points: with 4 of 10 slots in use it is 4 / 10 * 30
         // = 12. With a maximum of zero it adds nothing, which also avoids dividing by zero.
         float snapshotCPUUsage = _maxConcurrentSnapshots != 0 ? (_concurrentSnapshotRequestsCount / (float)_maxConcurrentSnapshots) * 30.0f : 0;
         // Balancer CPU is scaled to 70 percent, so 50 percent CPU with 4 of 10 slots busy gives
         // 35 + 12 = 47.
         return balancer.GetCPUUsage() * 70.0f / 100.0f + snapshotCPUUsage;
      }

      /// <summary>
      /// Checks if there is a slot availble or can be routed to a load balanced server
      /// </summary>
      /// <param name="routeToServer"></param>
      /// <returns></returns>
      private bool SnapshotSlotAvailable(out IFrontEndDbAccess routeToServer)
      {
         // The lock keeps the slot count and the balancer's routing choice consistent for
         // concurrent callers of this method.
         lock (_lockSnapshotAvailable)
         {
            routeToServer = null;
            int availableSlotsCount = _maxConcurrentSnapshots - _concurrentSnapshotRequestsCount;
            // The balancer receives the local free-slot count; it returns a peer to route to, or
            // null to keep the request here.
            routeToServer = balancer.GetBalancedServer(availableSlotsCount);

            if (routeToServer != null)
            {
               Trace.Trc("Snapshot request routed to load balanced server");
               return true;
            }

            // A local run is accepted only when at least one local slot is free; with no peer and
            // no slot the request is refused.
            if (routeToServer == null && availableSlotsCount > 0)
            {
               Trace.Trc($"Snapshot request managed by current server, available slots are {availableSlotsCount}");
               return true;
            }
            return false;
         }
      }

      private int CopyTable(GenericDbConnection db, SqliteConnection localDb, RequestTableSnapshotData data, string dynamicFilter, bool disableTrace)
      {
         string[] excl;
         if (data.ExcludedFields != null)
         {
            // Entries are used exactly as split, with no trimming or case change, yet they are
            // compared with upper-cased column names.
            excl = data.ExcludedFields.Split(new char[] { ',' });
            // Sorting is required because excluded columns are later found with
            // Array.BinarySearch.
            Array.Sort(excl);
         }
         else
            excl = new string[0];  // empty list

         GenericDataReader dataReader = null;
         GenericDbCommand cm = null;
         Microsoft.Data.Sqlite.SqliteCommand sqlCreateTable = null;
         Microsoft.Data.Sqlite.SqliteCommand sqlInsert = null;
         try
         {
            cm = db.CreateCommand();

            if (data.SkipIfTableNotPresent)
            {
               // Check if the table exists
               cm.CommandText = "SELECT COUNT(*) FROM user_tables WHERE table_name=" + SqlHelper.Quote(data.TableName.ToUpper());
               // The existence check compares against the upper-cased table name and returns 0
               // rows copied when the table is absent.
               object countTable = cm.ExecuteScalar();

               if (Convert.ToInt32(countTable) <= 0)
               { // Table doesn't exist
                  return 0;
               }
               
               // The flag is cleared on the request object, so a later call with the same data
               // skips this check.
               data.SkipIfTableNotPresent = false;
            }

            System.Data.DataTable columnData = null;

            // Column defaults are read only for tables listed in _tablesWithDefaults. If that
            // lookup fails, the error is logged and the table is created without defaults.
            if (_tablesWithDefaults.Contains(data.TableName))
            {
               try
               {
                  switch (db.Provider)
                  {
                     case ProviderType.Oracle:
                        {
                           cm.InitialLONGFetchSize = -1; // to avoid "long causes truncation" error
                           cm.CommandText = "SELECT column_name, data_default FROM user_tab_columns WHERE table_name = " + SqlHelper.Quote(data.TableName.ToUpper()) + " AND data_default IS NOT NULL";
                           columnData = cm.ExecuteDataTable();
                           break;
                        }
                     case ProviderType.SqlServer:
                     case ProviderType.Postgres:
                        {
                           cm.CommandText = "SELECT column_name, column_default AS data_default FROM INFORMATION_SCHEMA.COLUMNS WHERE table_name = " + SqlHelper.Quote(data.TableName) + " AND column_default IS NOT NULL";
                           columnData = cm.ExecuteDataTable();
                           break;
                        }
                     default:
                        {
                           Trace.Trc("Provider not recognised");
                           break;
                        }
                  }
               }
               catch (Exception ex)
               {
                  // just ignore, default values will not be created.
                  Trace.LogException(ex);
               }
            }

            // just like TableSnapshot 
            SqlParser sq = new SqlParser(data.ActiveSelectSQL);
            // The select gets the provider-specific extra clauses plus the caller's dynamic filter
            // before it is turned into SQL.
            sq.AdditionalQueryClauses = data.GetActiveAdditionalQueryClausesForProvider(db.Provider).Select(x => x.Clause).ToList();
            sq.AdditionalConditions = dynamicFilter;

            cm.CommandText = sq.ToString();
            dataReader = cm.ExecuteReader();
            // The fetch buffer is sized to about 1000 rows of the command's row size.
            dataReader.FetchSize = 1000 * cm.RowSize;
            System.Data.DataTable schemaTable = dataReader.GetSchemaTable();

            if (schemaTable == null)
               throw new NullReferenceException("Schema is null for table " + data.TableName);

            sqlCreateTable = localDb.CreateCommand();
            sqlInsert = localDb.CreateCommand();

            // create table...
            StringBuilder create = new StringBuilder();
            StringBuilder insert = new StringBuilder();
            StringBuilder insertvalues = new StringBuilder();
            create.Append("CREATE TABLE " + data.TableName.ToUpper() + " (\n");
            insert.Append("INSERT INTO " + data.TableName.ToUpper() + " (\n");
            // copy the schema 1:1
            bool[] exclMask = new bool[dataReader.FieldCount];
            int paramCount = 0;
            for (int i = 0; i < dataReader.FieldCount; i++)
            {
               System.Data.DataRow dr = schemaTable.Rows[i];
               string colNm = dr["ColumnName"].ToString().ToUpper();
               if (Array.BinarySearch<string>(excl, colNm) >= 0)
               { // excluded field...
                  exclMask[i] = true;
                  continue;
               }

               // Parameters are numbered only for kept columns, so with three columns and the
               // middle one excluded the names are @1 and @2.
               string paramName = "@" + (++paramCount).ToString();
               create.Append(colNm + " ");
               insert.Append(colNm + ",");
               insertvalues.Append(paramName + ",");
               Microsoft.Data.Sqlite.SqliteParameter newParam = sqlInsert.CreateParameter();
               newParam.ParameterName = paramName;
               switch (dr["DataType"].ToString())
               {
                  case "System.Int16":
                     create.Append("SMALLINT");
                     newParam.DbType = System.Data.DbType.Int16;
                     break;
                  case "System.Int32":
                     create.Append("INTEGER");
                     newParam.DbType = System.Data.DbType.Int32;
                     break;
                  case "System.Int64":
                     create.Append("LONGINT");
                     newParam.DbType = System.Data.DbType.Int64;
                     break;
                  case "System.Byte":
                     create.Append("SMALLINT");
                     newParam.DbType = System.Data.DbType.Byte;
                     break;
                  case "System.Boolean":
                     // Booleans are stored as SMALLINT and bound as Byte.
                     create.Append("SMALLINT");
                     newParam.DbType = System.Data.DbType.Byte;
                     break;
                  case "System.Decimal":
                     // A decimal with scale 0, or any column starting with I_, is treated as an
                     // integer. Scale 0 with precision 4 gives SMALLINT, precision 9 gives
                     // INTEGER, and I_QTY with scale 2 still gives INTEGER. All of these bind as
                     // Int32.
                     if (Convert.ToInt16(dr["NumericScale"]) == 0 || colNm.StartsWith("I_"))
                     { // no fixed notation: integer field
                        if (colNm.StartsWith("I_"))
                        { // forced integer by convention, since this are internal fields
                           create.Append("INTEGER");
                        }
                        else if (Convert.ToInt32(dr["NumericPrecision"]) < 5)
                        {
                           create.Append("SMALLINT");
                        }
                        else
                        {
                           create.Append("INTEGER");
                        }
                        newParam.DbType = System.Data.DbType.Int32;
                     }
                     else
                     { // decimal field
                        create.Append("DOUBLE");
                        newParam.DbType = System.Data.DbType.Decimal;
                     }
                     break;
                  case "System.Double":
                     create.Append("DOUBLE");
                     newParam.DbType = System.Data.DbType.Double;
                     break;
                  case "System.Single":
                     create.Append("FLOAT");
                     newParam.DbType = System.Data.DbType.Single;
                     break;
                  case "System.DateTime":
                     create.Append("DATETIME");
                     newParam.DbType = System.Data.DbType.DateTime;
                     break;
                  case "System.String":
                     int colMaxSize = Convert.ToInt32(dr["ColumnSize"]);
                     // For example, a size of 40 gives TEXT(40), while 300 gives plain TEXT.
                     if (colMaxSize < 255)
                     {
                        create.AppendFormat("TEXT({0})", colMaxSize);
                     }
                     else
                     {
                        create.Append("TEXT");
                     }
                     newParam.DbType = System.Data.DbType.String;
                     break;
                  case "System.Byte[]":
                     create.Append("BLOB");
                     newParam.DbType = System.Data.DbType.Binary;
                     break;
                  default:
                     // Any CLR type not listed stops the copy, and the message names both the
                     // table and the column.
                     throw new ApplicationException(string.Format("Unhandled type {0} during .sqlite creation:\n", dr["DataType"]) + "Table=" + data.TableName + ", Column=" + colNm);
               }

               // The first matching default row, compared by upper-cased column name, is appended
               // as a DEFAULT clause after normalizing it for the provider.
               if (_tablesWithDefaults.Contains(data.TableName) && columnData != null && columnData.Rows.Count > 0)
               {
                  foreach(System.Data.DataRow drDefaults in columnData.Rows)
                     if(drDefaults["column_name"].ToString().ToUpper() == colNm)
                     {
                        create.Append(" DEFAULT " + NormalizeDefaultValueString(db.Provider, drDefaults["data_default"].ToString()));
                        break;
                     }

               }


               // A missing AllowDBNull value is treated as nullable; only an explicit false adds
               // NOT NULL.
               if (dr["AllowDBNull"] == DBNull.Value || (bool)dr["AllowDBNull"])
               {
                  create.Append(",\n");
               }
               else
               {
                  create.Append(" NOT NULL,\n");
               }

               sqlInsert.Parameters.Add(newParam);
            }

            // Removes the last ,
            create.Length -= 2;
            create.Append("\n)");

            sqlCreateTable.CommandText = create.ToString();
            sqlCreateTable.ExecuteNonQuery();

            // finish building insert query
            insert.Length--;
            insertvalues.Length--;
            insert.Append(") VALUES (");
            insert.Append(insertvalues);
            insert.Append(")");

            // insert data
            sqlInsert.CommandText = insert.ToString();
            // All inserts run in one SQLite transaction and are committed only after the last row,
            // so a failure before Commit leaves the rows uncommitted.
            sqlInsert.Transaction = localDb.BeginTransaction();
            int recordedInserted = 0;
            object[] values = new object[dataReader.FieldCount];
            while (dataReader.Read())
            {
               dataReader.GetValues(values);
               // prepare parameters for the non excluded columns..
               int valuesIndex = 0;
               // Values are copied in reader order, skipping masked positions, so values[0] goes
               // to @1 and values[2] goes to @2 when column 1 is excluded.
               for (int j = 0; j < values.Length; j++)
                  if (!exclMask[j])
                     sqlInsert.Parameters[valuesIndex++].Value = values[j];

               // insert the data into the table
               sqlInsert.ExecuteNonQuery();
               recordedInserted++;
            }

            sqlInsert.Transaction.Commit();

            return recordedInserted;
         }
         catch (Exception ex)
         {
            // disableTrace suppresses only logging; the exception is rethrown in either case.
            if(!disableTrace) 
                Trace.LogException(ex);
            throw;
         }
         finally
         {
            dataReader?.Dispose();
            cm.Dispose();
            sqlCreateTable?.Dispose();
            sqlInsert?.Dispose();
         }

      }

      /// <summary>
      /// Normalize the values of column default depending on the providers.
      /// </summary>
      /// <param name="provider"></param>
      /// <param name="defaultValueString"></param>
      /// <returns>Check https://sqlite.org/lang_createtable.html </returns>
      private string NormalizeDefaultValueString(ProviderType provider, string defaultValueString)
      {
         var returnValue = defaultValueString;

         switch (provider)
         {
            case ProviderType.Oracle:
               {
                  // Oracle defaults have every space and newline removed, so "'A' \n" becomes
                  // "'A'".
                  returnValue = defaultValueString.Replace(" ", "").Replace("\n", "");
                  break;
               }
            case ProviderType.SqlServer:
               {
                  // SQL Server wraps defaults in parentheses; removing all of them turns "((0))"
                  // into "0".
                  returnValue = defaultValueString.Replace("(", "").Replace(")", "");
                  break;
               }
            case ProviderType.Postgres:
               {
                  // The Postgres cast suffix is stripped, so "'X'::character varying" becomes
                  // "'X'".
                  returnValue = defaultValueString.Replace("::character varying", "");
                  break;
               }
            default:
               {
                  Trace.Trc("Provider not recognised");
                  break;
               }
         }

         return returnValue;
      }

      public byte[] Snapshot(SnapshotRequest request)
      {
         LogConfiguration(request.DbAlias);

         // sleep is a retry counter, not a delay. Retryable errors add 1, any other error sets it
         // to 1000, and a value above 5 rethrows. The sixth retryable failure therefore ends the
         // loop, while other errors end it on the first attempt.
         int sleep = 0;
         // Try forver until it is succeded or faied 5 times.
         // In case it fails inside because of minor problem try
         // the next n retries..
         // It fails right away for any other exceptions

         while (true)
         {
            try
            {
               // Availability is checked again on every pass of the loop. When there is no route
               // and no free slot, an empty array is returned instead of an exception.
               if (!SnapshotSlotAvailable(out var server))
               {
                  Trace.Trc($"Snapshot request for till {request.TillCode} / shop {request.ShopCode} not queued, no free slots available");
                  return new byte[0];
               }

               if (server != null)
               {
                  byte[] ret = DoSnapshot(server, request);
                  // A null result means the peer failed with an ApplicationException and was taken
                  // offline; the request then runs here only if a local slot is free.
                  if (ret == null && _concurrentSnapshotRequestsCount < _maxConcurrentSnapshots) //If the server is no reachable anymore try in the current one.
                  {
                     Trace.Trc("Snapshot request managed by current server");
                     ret = TrySnapshot(request);
                  }

                  return ret;
               }

               return TrySnapshot(request);
            }
            catch (Exception ex)
            {
               // IO ERROR is usually because of sqlite cannot delete file now
               // cannot create new file when still not free last one
               // Possible cause: antivirus interfered on SQlite attempted operation
               // Quick solution: add an antivirus exception for directory where files are created, or disable them
               if (ex as IOException != null)
               {
                  sleep++;
               }

               else if (ex.Message.IndexOf("malformed", StringComparison.OrdinalIgnoreCase) >= 0)
               {
                  sleep++;
               }
               else if (ex.Message.IndexOf("database is full", StringComparison.OrdinalIgnoreCase) >= 0)
               {
                  sleep++;
                  // Only this case actually waits, for 10 seconds, before the next attempt; the
                  // IOException and "malformed" cases retry at once.
                  Thread.Sleep(10000); // Wait for the backoffice to clean something up
               }
               else
               {
                  sleep = 1000;
               }

               if (sleep > 5)
               {
                  throw;
               }
            }
         }
      }

        /// <summary>
        /// Forwards the request to a balanced peer. An ApplicationException from the peer marks it
        /// offline and yields null, and any other exception reaches the caller's retry handling.
        /// </summary>
        private byte[] DoSnapshot(IFrontEndDbAccess server, SnapshotRequest request)
        {
            byte[] ret = null;
            if (server != null)
                try { ret = server.Snapshot(request); } catch (ApplicationException){ balancer.GoOffline(server); }
            return ret;
        }

        /// <summary>
        /// Works the same way for custom snapshots: an ApplicationException takes the peer offline
        /// and returns null.
        /// </summary>
        private byte[] DoCustomSnapshot(IFrontEndDbAccess server, CustomSnapshotRequest request)
        {
            byte[] ret = null;
            if (server != null)
                try { ret = server.CustomSnapshot(request); } catch (ApplicationException) { balancer.GoOffline(server); }
            return ret;
        }
    }
}
