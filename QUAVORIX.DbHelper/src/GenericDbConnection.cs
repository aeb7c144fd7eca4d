/*
 * Wraps an ADO.NET IDbConnection for one of several database providers, chosen either from a
 * resolved alias or from an explicit provider and connection string. Construction records the
 * timeout, Unicode and read-only settings, then builds the provider's connection object. Provider
 * types are loaded by reflection once per process and cached in static fields, which CreateAdapter
 * also reads. Commands and transactions are created through this wrapper, so they carry its
 * timeout and a reference back to it. Helpers open the connection with retries, draw primary keys
 * from provider-specific sequences, and read server and user details.
 */
using System;
using System.Data;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using System.Linq;
using System.IO;
using System.Reflection;

namespace QUAVORIX.DbHelper
{
	public class GenericDbConnection : IDisposable
	{
		public IDbConnection iConnection;
		protected ProviderType provider;
        protected bool unicodeLiterals;
		public bool ReadOnly;
		/// <summary>
		/// -1 means CreateCommand leaves the provider's own command timeout unchanged; any value of
		/// zero or more is copied onto each new command.
		/// </summary>
		protected int commandTimeout = -1;
        public string LastStatement = "";
        private bool _disposed = false;

        public GenericDbConnection(string dbAlias)
        {
            var alias = AliasManager.AliasResolution(dbAlias);
            if (alias == null)
                throw new DbException("Invalid database alias " + dbAlias);

            DbAlias = dbAlias;
            this.commandTimeout = alias.CommandTimeout;
            this.provider = alias.Provider;
            this.unicodeLiterals = alias.UnicodeLiterals;
            this.ReadOnly = alias.ReadOnly;
            CreateConnection(alias.ConnectionString);
        }

        public GenericDbConnection(string dbAlias, string dbAliasFileName)
        {
            // Assigns a static setting on AliasManager, so this file name stays in effect for
            // alias resolutions made after this constructor, not only for this one.
            AliasManager.DbAliasesFilename = dbAliasFileName;

            var alias = AliasManager.AliasResolution(dbAlias);
            if (alias == null)
                throw new DbException("Invalid database alias " + dbAlias);

            DbAlias = dbAlias;
            this.commandTimeout = alias.CommandTimeout;
            this.provider = alias.Provider;
            this.unicodeLiterals = alias.UnicodeLiterals;
            this.ReadOnly = alias.ReadOnly;
            CreateConnection(alias.ConnectionString);
        }

        /// <summary>
        /// The connection string itself is parsed by AliasData, which supplies the timeout, Unicode
        /// and read-only settings and the string handed to the provider; DbAlias stays null, and
        /// the provider comes only from the argument.
        /// </summary>
        public GenericDbConnection(ProviderType dbProvider, string connectionString)
		{
			provider = dbProvider;
            var alias = new AliasManager.AliasData(connectionString);
            commandTimeout = alias.CommandTimeout;
            unicodeLiterals = alias.UnicodeLiterals;			
            ReadOnly = alias.ReadOnly;
            CreateConnection(alias.ConnectionString);
		}

        /// <summary>
        /// The finalizer passes false, which only marks the object disposed; the underlying
        /// connection is released only through Dispose().
        /// </summary>
        ~GenericDbConnection()
        {
            Dispose(false);
        }
        public string DbAlias { get; }

        public ProviderType Provider => provider;

		#region Primarykeygeneration

		public int SelectNextval(string tableName)
		{
			// Dispose rolls back the transaction when the select fails.
			using (var trans = BeginTransaction())
			{
				int result = SelectNextval(trans, tableName);
				trans.Commit();
				return result;
			}
		}

		/// <summary>
		/// Runs inside the given transaction, and the caller commits or rolls it back. The branch
		/// is picked from this instance's Provider, while the command comes from the transaction's
		/// connection. Any failure, and any result of zero or less, ends in an ApplicationException
		/// naming the table, with the caught exception as its inner exception.
		/// </summary>
		public int SelectNextval(GenericDbTransaction transaction, string tableName)
		{
			var result = 0;
			Exception exc = null;
			try
			{
				using (var cmd = transaction.Connection.CreateCommand())
				{
					cmd.Transaction = transaction;
					switch (Provider)
					{
						case ProviderType.Oracle:
						case ProviderType.Postgres:
							// Oracle and Postgres both call a get_unique_key function with the
							// quoted table name.
							cmd.CommandText = ("SELECT get_unique_key(" + SqlHelper.Quote(tableName) + ") FROM DUAL");
							result = Convert.ToInt32(cmd.ExecuteScalar());
							break;

						case ProviderType.SQLite:
							// The name is upper-cased before quoting so that callers using
							// different letter case share one ad_sequences row; this reassigned,
							// quoted name is also the one shown in the error message.
							tableName = SqlHelper.Quote(tableName.ToUpper());
							cmd.CommandText = ("UPDATE ad_sequences SET currval=currval+1 WHERE table_name=" + tableName);
							// Example: the first call for "orders" updates no row, so a row ORDERS
							// with currval 1 is inserted and 1 is returned; the next call updates
							// it to 2 and returns 2.
							if (cmd.ExecuteNonQuery() == 0)
							{
								cmd.CommandText =
									$"INSERT INTO ad_sequences(table_name, currval) VALUES ({tableName},1)";
								cmd.ExecuteNonQuery();
							}
							cmd.CommandText = ("SELECT currval FROM ad_sequences WHERE table_name=" + tableName);
							result = Convert.ToInt32(cmd.ExecuteScalar());
							break;

						default:
							// Other providers, such as SqlServer and DB2, call the make_unique_key
							// stored procedure with the table name as input and read the key from
							// an Int32 output parameter.
							cmd.CommandText = "make_unique_key";
							cmd.CommandType = CommandType.StoredProcedure;

							GenericDbDataParameter param = cmd.CreateParameter();
							param.ParameterName = cmd.MakeParamName("table_name");
							param.DbType = DbType.String;
							param.Value = tableName;
							cmd.AddParameter(param);
							param = cmd.CreateParameter();
							// DB2 names the output parameter uniqueID; the others name it nextval.
							if (Provider == ProviderType.DB2)
								param.ParameterName = cmd.MakeParamName("uniqueID");
							else
								param.ParameterName = cmd.MakeParamName("nextval");
							param.DbType = DbType.Int32;
							param.Direction = ParameterDirection.Output;
							cmd.AddParameter(param);
							cmd.ExecuteNonQuery();
							result = Convert.ToInt32(param.Value);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				exc = ex;
			}
			// A thrown exception leaves result at 0, so it is reported here, wrapped, rather than
			// rethrown by the next check.
			if (result <= 0)
				throw new ApplicationException("Cannot get primary key for table " + tableName, exc);
			if (exc != null)
				throw exc;
			return result;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns null when no underlying connection exists; otherwise the wrapper keeps this
		/// instance as its connection, so transaction.Connection.CreateCommand comes back through
		/// this object and its timeout.
		/// </summary>
		public GenericDbTransaction BeginTransaction()
		{
			if (iConnection == null)
				return null;
			return new GenericDbTransaction() { iTransaction = iConnection.BeginTransaction(), iConnection = this };
		}

		public GenericDbCommand CreateCommand()
		{
			if (iConnection == null)
				return null;
			var result = new GenericDbCommand() { iCommand = iConnection.CreateCommand(), Connection = this };
			if (commandTimeout >= 0)
				result.CommandTimeout = commandTimeout;
			return result;
		}

		public ConnectionState State
		{
			// Reports Closed instead of failing when no underlying connection exists.
			get { return iConnection == null ? ConnectionState.Closed : iConnection.State; }
		}

		public string ConnectionString
		{
			get { return iConnection.ConnectionString; }
			set { iConnection.ConnectionString = value; }
		}

		#endregion

        #region Methods

		/// <summary>
		/// Opens only if not already open. For SQLite, an error whose message contains "malformed"
		/// is swallowed and the open is retried, up to three attempts in all; any other error is
		/// rethrown at once. Trace: attempt 0 fails and attempts becomes 1, attempt 1 fails and it
		/// becomes 2, then attempt 2 fails with attempts at 2 and is thrown.
		/// </summary>
		public void Open()
		{
			var attempts = 0;
			do
			{
				try
				{
					if (iConnection.State != ConnectionState.Open)
						iConnection.Open();
				}
				catch (Exception ex)
				{
					if (Provider != ProviderType.SQLite || ex.Message.IndexOf("malformed") < 0 || attempts >= 2)
						throw;
				}
				attempts++;

				// A successful open stops the loop at once.
				if (iConnection.State == ConnectionState.Open)
                    break;

            } while (attempts < 3);
		}

		public void Close()
		{
			if (iConnection != null) 
				iConnection.Close();
		}

		public string Database { get { return iConnection == null ? "" : iConnection.Database; } }
        public int ConnectionTimeout { get { return iConnection == null ? 0 : iConnection.ConnectionTimeout; } }
		public bool UnicodeLiterals { get { return unicodeLiterals; } }

		/// <summary>
		/// Fills the out values on a best-effort basis: on any failure the exception is only
		/// logged, and the strings keep whatever was read before it, starting as empty. Only
		/// Oracle, SqlServer and Postgres are queried; other providers just get dbType.
		/// </summary>
		public void GetAliasInfo(out string dbServerName, out string dbUserName, out ProviderType dbType)
		{
			dbServerName = "";
			dbUserName = "";
			dbType = this.Provider;
			
			try
			{
				// The finally block closes the connection even if it was already open before this
				// call.
				this.Open();
				try
				{
					using (var cmd = CreateCommand())
					{
						switch (this.Provider)
						{
							case ProviderType.Oracle:
								cmd.CommandText = "SELECT sys_context('USERENV','SERVER_HOST') FROM dual";

								dbServerName = SafeConvert.ToString(cmd.ExecuteScalar());
								cmd.CommandText = "SELECT sys_context('USERENV', 'SESSION_USER') FROM dual";
								dbUserName = SafeConvert.ToString(cmd.ExecuteScalar());
								break;
							case ProviderType.SqlServer:
								cmd.CommandText = "";
                                try
                                {
									// If SERVERPROPERTY fails, the @@SERVERNAME query is used
									// instead.
									cmd.CommandText = "SELECT SERVERPROPERTY('ServerName')"; dbServerName = SafeConvert.ToString(cmd.ExecuteScalar());
								} catch
								{
									cmd.CommandText = "SELECT @@SERVERNAME"; dbServerName = SafeConvert.ToString(cmd.ExecuteScalar());
								}
								// For SqlServer, dbUserName receives the current database name;
								// for Postgres, below, it receives the current schema.
								cmd.CommandText = "SELECT DB_NAME()"; dbUserName = SafeConvert.ToString(cmd.ExecuteScalar());
								break;
							case ProviderType.Postgres:
								cmd.CommandText = "SELECT boot_val FROM pg_settings WHERE name='listen_addresses'"; 
								dbServerName = SafeConvert.ToString(cmd.ExecuteScalar());
								cmd.CommandText = "SELECT current_schema()"; 
								dbUserName = SafeConvert.ToString(cmd.ExecuteScalar());
								break;
						}
					}
				}
				finally
				{
					Close();
				}
			}
			catch (Exception exc)
			{
				Trace.LogException(exc);
			}
		}

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Guarded by _disposed, so repeated calls dispose the connection at most once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing) // Dispose managed objects.
                {
                    if (iConnection != null)
                        iConnection.Dispose();
                }
                this._disposed = true;
            }
        }

        #endregion
        #region Connection creation

        /// <summary>
        /// Assembly, namespace and type names for the two Oracle client libraries, composed from
        /// their base names; CreateOracleConnection looks the types up by these names through
        /// reflection.
        /// </summary>
        public static class OracleConstants
        {
            public const string ManagedDataAccess = "Oracle.ManagedDataAccess";
            public const string DataAccess = "Oracle.DataAccess";

            public static readonly string ManagedDataAccessDll = $"{ManagedDataAccess}.dll";
            public static readonly string DataAccessDll = $"{DataAccess}.dll";

            public static readonly string ManagedDataAccessClient = $"{ManagedDataAccess}.Client";
            public static readonly string DataAccessClient = $"{DataAccess}.Client";

            public static readonly string ManagedDataAccessClientConnection = $"{ManagedDataAccessClient}.OracleConnection";
            public static readonly string DataAccessClientConnection = $"{DataAccessClient}.OracleConnection";

            public static readonly string ManagedDataAccessClientDataAdapter = $"{ManagedDataAccessClient}.OracleDataAdapter";
            public static readonly string DataAccessClientDataAdapter = $"{DataAccessClient}.OracleDataAdapter";

            public static readonly string ManagedDataAccessClientDbType = $"{ManagedDataAccessClient}.OracleDbType";
            public static readonly string DataAccessClientDbType = $"{DataAccessClient}.OracleDbType";
        }

        /// <summary>
        /// Picks the factory for the provider and stores its result in iConnection; an unknown
        /// provider throws a bare Exception. Every constructor calls this last, after the settings
        /// are stored.
        /// </summary>
        protected void CreateConnection(string connectionString)
		{
			switch (provider)
			{
				case ProviderType.SqlServer:
					iConnection = CreateSqlServerConnection(connectionString);
					break;
				case ProviderType.SQLite:
					iConnection = CreateSQLiteConnection(connectionString);
					break;
				case ProviderType.Oracle:
					iConnection = CreateOracleConnection(connectionString);
					break;
				case ProviderType.DB2:
					iConnection = CreateDB2Connection(connectionString);
					break;
				case ProviderType.Postgres:
					iConnection = CreatePostgresConnection(connectionString);
					break;
				default:
					throw new Exception();
			}
		}

		private IDbConnection CreateSqlServerConnection(string connectionString)
		{
			// SQL Server is constructed directly; the other providers go through reflection on
			// cached Type objects.
			return new System.Data.SqlClient.SqlConnection(connectionString);
		}

		private IDbConnection CreateConnection(Type connectionType, string connectionString)
		{
			try
			{
				// Activator wraps exceptions thrown by the provider's constructor in
				// TargetInvocationException; the inner exception is rethrown so callers see the
				// provider's own error, such as one about a bad connection string.
				return (IDbConnection)Activator.CreateInstance(connectionType, connectionString);
			}
			catch (Exception exc)
			{
				if (exc.InnerException != null && exc is System.Reflection.TargetInvocationException)
					throw exc.InnerException;
				else
					throw;
			}
		}

		/// <summary>
		/// Looks first in the application's base directory, then in the current directory and each
		/// PATH entry in order, and loads the first file found. It returns null when nothing
		/// matches, letting the caller try the next source.
		/// </summary>
		private Assembly LoadAssemblyFromPath(string assemblyFileName)
		{
			var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			var assemblyFile = directory.EnumerateFiles(assemblyFileName, SearchOption.TopDirectoryOnly).FirstOrDefault();

			if (assemblyFile != null && assemblyFile.Exists)
			{
				var assembly = Assembly.LoadFrom(assemblyFile.FullName);
				Trace.Trc("Loaded assembly {0} from {1}", assembly.FullName, assembly.CodeBase);
				return assembly;
			}

			// PATH is split on ';', and "." is placed first so the current directory is searched
			// before any PATH entry.
			var envPath = "." + ";" + Environment.GetEnvironmentVariable("PATH");
			var paths = envPath.Split(';');

			foreach (var path in paths)
			{
				var pathAssemblyFile = Path.Combine(path.Trim(), assemblyFileName);
				if (!File.Exists(pathAssemblyFile))
					continue;

				var assembly = Assembly.LoadFrom(pathAssemblyFile);
				Trace.Trc("Loaded assembly {0} from {1}", assembly.FullName, assembly.CodeBase);
				return assembly;
			}

			return null;
		}

		private Assembly LoadAssemblyFromGac(string assemblyName)
		{
			// Resolves by partial name, so whichever installed version the runtime finds is used;
			// a miss throws FileNotFoundException instead of returning null.
			var assembly = Assembly.LoadWithPartialName(assemblyName);
			if (assembly == null)
				throw new FileNotFoundException("Assembly file " + assemblyName + " not installed");

			Trace.Trc("Loaded assembly {0} from the GAC", assembly.FullName);
			return assembly;
		}

		/// <summary>
		/// The managed client from disk is preferred; otherwise the other client is loaded from
		/// disk or the GAC. Type lookups pass true, so a missing type throws. The resolved
		/// connection and adapter types are cached in static fields, so the search runs only for
		/// the first Oracle connection in the process.
		/// </summary>
		private IDbConnection CreateOracleConnection(string connectionString)
		{
			if (oracleConnection == null)
			{
				// 1st choice: ManagedDataAccess from path
				var assembly = LoadAssemblyFromPath(OracleConstants.ManagedDataAccessDll);
				if (assembly != null)
				{
					oracleConnection = assembly.GetType(OracleConstants.ManagedDataAccessClientConnection, true);
					oracleDataAdapter = assembly.GetType(OracleConstants.ManagedDataAccessClientDataAdapter, true);
				}
				else
				{
					// 2nd choice: DataAccess from path or GAC
					assembly = (LoadAssemblyFromPath(OracleConstants.DataAccessDll)) ??
							   LoadAssemblyFromGac("Oracle.DataAccess");

					if (assembly == null)
						throw new FileNotFoundException("Assembly file Oracle.DataAccess or Oracle.ManagedDataAccess not installed");

					oracleConnection = assembly.GetType(OracleConstants.DataAccessClientConnection, true);
					oracleDataAdapter = assembly.GetType(OracleConstants.DataAccessClientDataAdapter, true);
                }
			}

			return CreateConnection(oracleConnection, connectionString);
		}

		private IDbConnection CreateDB2Connection(string connectionString)
		{
			if (db2Connection == null)
			{
				// DB2 types come only from the GAC.
				var loadIBM = LoadAssemblyFromGac("IBM.Data.DB2");
				db2Connection = loadIBM.GetType("IBM.Data.DB2.DB2Connection", true);
				db2DataAdapter = loadIBM.GetType("IBM.Data.DB2.DB2DataAdapter", true);
			}

			return CreateConnection(db2Connection, connectionString);
		}

		private IDbConnection CreatePostgresConnection(string connectionString)
		{
			if (postgresConnection == null)
			{
				// DateTime parameters (DbType.DateTime) are local times for timestamp columns, as
				// with the older Npgsql; set before Npgsql is first used.
				AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
				postgresConnection = typeof(Npgsql.NpgsqlConnection);
				postgresDataAdapter = typeof(Npgsql.NpgsqlDataAdapter);
			}

			return CreateConnection(postgresConnection, connectionString);
		}

		private IDbConnection CreateSQLiteConnection(string connectionString)
		{
			if (sqliteConnection == null)
			{
				// SQLite types are looked up by name in the executing assembly.
				sqliteConnection = Assembly.GetExecutingAssembly().GetType("QUAVORIX.Sqlite.SqliteConnection", true);
				sqliteDataAdapter = Assembly.GetExecutingAssembly().GetType("QUAVORIX.Sqlite.SqliteDataAdapter", true);
			}

			return CreateConnection(sqliteConnection, connectionString);
		}

        /// <summary>
        /// Relies on the static adapter types cached when a connection of the same provider was
        /// created; any provider not listed, Oracle among them, falls to the Oracle adapter type.
        /// </summary>
        public virtual IDbDataAdapter CreateAdapter()
        {
            switch (provider)
            {
                case ProviderType.SqlServer:
                    return new System.Data.SqlClient.SqlDataAdapter();
                case ProviderType.SQLite:
                    return (IDbDataAdapter)Activator.CreateInstance(sqliteDataAdapter);
                case ProviderType.DB2:
                    return (IDbDataAdapter)Activator.CreateInstance(db2DataAdapter);
                case ProviderType.Postgres:
                    return (IDbDataAdapter)Activator.CreateInstance(postgresDataAdapter);
                default:
                    return (IDbDataAdapter)Activator.CreateInstance(oracleDataAdapter);
            }
        }

        /// <summary>
        /// Shared by all instances and set lazily by the Create...Connection methods; each stays
        /// null until the first connection of its provider is created.
        /// </summary>
        private static Type oracleConnection = null;
		private static Type oracleDataAdapter = null;
		private static Type db2Connection = null;
		private static Type db2DataAdapter = null;
		private static Type postgresConnection = null;
		private static Type postgresDataAdapter = null;
		private static Type oracleMsConnection = null;
		private static Type sqliteConnection = null;
		private static Type sqliteDataAdapter = null;

		#endregion
    }
}
