/*
 * Runs the licensing work of the front-end server: when a license-server address is configured, a
 * timer periodically gathers the database aliases to license, migrates their older license tables
 * into the newer ones, builds per-alias company data and asks the remote server for license data.
 * Results are written back through the shared DbAccess, which gets a reference to this manager,
 * and pending EULA approvals are sent after each server answer. Public methods refresh one alias
 * on demand, request an internal license and forward login and password-change calls. All of these
 * rely on the communication object built in the constructor, and the periodic cycle is serialized
 * by a Monitor held on the timer object.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Server.Licensing.LicenseServer
{
	public class LicenseServiceManager : ILicenseServiceManager
	{

		#region Properties
		// Used only by POS Configurator to force a separate INI value
		public static string IniLicenseServerAddress = null;

		// Used only by POS Configurator to force a separate INI value
		public static string IniLicenseActiveDbaliases = null;

		// Used only by POS Configurator to force a separate INI value
		public static int IniLicenseServerWaitTimeoutSeconds = 0;

		// Used only by POS Configurator to force a separate INI value
		public static bool IniLicenseEnableServerConnection = false;
		/// <summary>
		/// One day expressed in seconds (86400); the constructor multiplies it by 1000, so the
		/// timer period is 86,400,000 ms.
		/// </summary>
		private int pollingTimeSeconds = (int)new TimeSpan(1, 0, 0, 0, 0).TotalSeconds;
		/// <summary>
		/// Number of passes the periodic cycle makes over aliases whose server call could not
		/// connect; the first call counts as a pass.
		/// </summary>
		private int maxRetriesOnCommunicationError = 3;
		/// <summary>
		/// 300 seconds are slept after each pass that still leaves aliases to retry, including the
		/// last pass, so one cycle can sleep up to three times.
		/// </summary>
		private int retryIntervalSeconds = 5 * 1 * 60;// Default 5*1*60 = 5 minuti
		#endregion

		// Variabili connesse al timer
		private System.Threading.Timer mainLicenseCheckTimer;
		/// <summary>
		/// Created only by the constructor and only when an address is available; GetLicense, the
		/// login, password and internal-license methods check it for null before use.
		/// </summary>
		private LicenseServerCommunication quavorixLicenseServer;
		private readonly DbAccess frontEndServer;

		private static readonly object dbLocker = new object();

		/// <summary>
		/// Gets the QUAVORIX license server address.
		/// </summary>
		/// <value>The QUAVORIX license server address.</value>
		private string QuavorixLicenseServerAddress
		{
			get
			{
				// Cambia il tasto per bypassare il server online della licenza
				// Se attivato viene cambiata la modalita' d'uso
				string licenseServerAddress = null;
				// Only the exact string "true" disables the connection; a missing or differently
				// written value leaves it enabled.
				bool nolicenseserver = ConfigurationManager.AppSettings["license-disable-server-connection"] == "true";
				licenseServerAddress = ConfigurationManager.AppSettings["license-server-address"];
				// Both conditions must allow the connection: the app setting must not disable it
				// and the static flag, false unless set, must be true. Otherwise null is returned,
				// and the constructor then creates neither the communication object nor the timer.
				if (nolicenseserver || !IniLicenseEnableServerConnection)
				{
					return null;
				}
				else
				{
					// Precedence is the app setting, then the static value, then the built-in
					// default.
					return licenseServerAddress ??
					   IniLicenseServerAddress ??// default
					   "https://licensing.example:443/Licenses/";
				}
			}
		}

		/// <summary>
		/// Returns true if the database needs migration.
		/// </summary>
		/// <param name="dbAlias"></param>
		/// <returns></returns>
		private bool CheckLicenseMigration(string dbAlias)
		{
			// The result only says whether both license info tables exist; it is true even when no
			// migration was needed. CreateAliasesLicensesList treats false as a failed alias and
			// drops it.
			bool ret = false;
			string TABLE_LICENSE_INFO_FROM = "ad_license_info2";
			string TABLE_LICENSE_INFO_TO = "ad_license_info46";
			string TABLE_LICENSE_DETAILS_TO = "ad_license_details46";
			if (this.frontEndServer.TableExists(dbAlias, TABLE_LICENSE_INFO_TO)
					&& this.frontEndServer.TableExists(dbAlias, TABLE_LICENSE_INFO_FROM))
			{
				// First case: the new info table is empty while the old one has rows, so info,
				// details, shops and tills are all migrated in that order, details before the
				// tables that reference their ids.
				if (SafeConvert.ToInt32(this.frontEndServer.ExecuteScalar(
						dbAlias,
						"SELECT count(*) FROM " + TABLE_LICENSE_INFO_TO
					)) == 0
					&& SafeConvert.ToInt32(this.frontEndServer.ExecuteScalar(
						dbAlias,
						"SELECT count(*) FROM " + TABLE_LICENSE_INFO_FROM
					)) > 0)
				{
					this.MigrateLicenseInfo(dbAlias);
					this.MigrateLicenseDetails(dbAlias);
					this.MigrateLicenseDetailsShop(dbAlias);
					this.MigrateLicenseDetailsTills(dbAlias);
				}
				else if (SafeConvert.ToInt32(this.frontEndServer.ExecuteScalar(
						dbAlias,
						"SELECT count(*) FROM " + TABLE_LICENSE_INFO_TO
					)) > 0
					&& SafeConvert.ToInt32(this.frontEndServer.ExecuteScalar(
						dbAlias,
						"SELECT count(*) FROM " + TABLE_LICENSE_INFO_FROM
					)) > 0
					&& SafeConvert.ToInt32(this.frontEndServer.ExecuteScalar(
						dbAlias,
						"SELECT count(*) FROM " + TABLE_LICENSE_DETAILS_TO
					)) == 0)
				{
					this.MigrateLicenseDetails(dbAlias);
					this.MigrateLicenseDetailsShop(dbAlias);
					this.MigrateLicenseDetailsTills(dbAlias);
				}
				ret = true;
			}
			return ret;
		} // CheckLicenseMigration


		private void MigrateLicenseInfo(string dbAlias)
		{
			try
			{
				string TABLE_LICENSE_INFO_FROM = "ad_license_info2";
				string TABLE_LICENSE_INFO_TO = "ad_license_info46";
				// Only the first row of the old table is copied, always with id 0, the id
				// CreateCompanyData later reads. The caller checked that the old table has rows,
				// so Rows[0] exists there; any failure is logged and not rethrown.
				DataTable tableFrom = this.frontEndServer.SelectDataTable(
						dbAlias,
						"SELECT license_id, license_owner FROM " + TABLE_LICENSE_INFO_FROM
					);

				string statement = String.Empty;
				statement += "INSERT INTO " + TABLE_LICENSE_INFO_TO + " (id, license_id, license_owner)";
				statement += " VALUES(" +
					"0" +
					", " + SqlHelper.Quote(tableFrom.Rows[0]["license_id"].ToString()) +
					", " + SqlHelper.Quote(tableFrom.Rows[0]["license_owner"].ToString()) +
					")";
				this.frontEndServer.ExecuteNonQuery(dbAlias, statement);

				// Explicit ids are inserted, so the sequence of the target table is realigned
				// afterwards.
				this.SynchronizeSequence(dbAlias, TABLE_LICENSE_INFO_TO);
			}
			catch (Exception exc)
			{
				Trace.LogException(exc);
			}
		} // MigrateLicenseInfo

		private void MigrateLicenseDetailsShop(string dbAlias)
		{
			String TABLE_LICENSE_DET_SHOP_FROM = "ad_license_det_shops";
			String TABLE_LICENSE_DET_SHOP_TO = "ad_license_det_shops46";
			// No try block here: an exception escapes through CheckLicenseMigration to
			// CreateAliasesLicensesList, which marks the alias as failed, and the tills migration
			// for that alias is not reached.
			DataTable tableFrom = this.frontEndServer.SelectDataTable(
					dbAlias,
					"SELECT * FROM " + TABLE_LICENSE_DET_SHOP_FROM
				);
			DataTable tableTo = this.frontEndServer.SelectDataTable(
					dbAlias,
					"SELECT * FROM " + TABLE_LICENSE_DET_SHOP_TO
				);
			// Only rows the merge leaves in Added or Modified state are written back; Added rows
			// become INSERTs keeping the source id, Modified rows UPDATEs matched by id, and every
			// other row state is skipped.
			tableTo.Merge(tableFrom);
			foreach (DataRow row in tableTo.Rows)
			{
				switch (row.RowState)
				{
					case DataRowState.Added:
						String stat = string.Empty;
						stat += "INSERT INTO " + TABLE_LICENSE_DET_SHOP_TO + " (id, license_detail_id, shop_id)";
						stat += String.Format(" VALUES({0}, {1}, {2})", row["id"], row["license_detail_id"], row["shop_id"]);
						this.frontEndServer.ExecuteNonQuery(dbAlias, stat);
						break;
					case DataRowState.Modified:
						String update = string.Empty;
						update += "UPDATE " + TABLE_LICENSE_DET_SHOP_TO + " "
							+ String.Format(" SET license_detail_id={0} , shop_id={1} ", row["license_detail_id"], row["shop_id"])
							+ String.Format("WHERE id={0}", row["id"]);
						this.frontEndServer.ExecuteNonQuery(dbAlias, update);
						break;
				}
			}
			// A false result only produces a trace message; the migrated rows stay in place.
			if (!this.SynchronizeSequence(dbAlias, TABLE_LICENSE_DET_SHOP_TO))
			{
				Trace.Trc("Sequence of " + TABLE_LICENSE_DET_SHOP_FROM + " and " + TABLE_LICENSE_DET_SHOP_TO + " are not sync");
			}
		} // MigrateLicenseDetailsShop

		private bool SynchronizeSequence(string dbAlias, string tableNameTarget)
		{
			// The provider type chooses how the database-side sequence routine is called; a
			// provider not listed in the switch runs nothing and still yields true.
			ProviderType dbType = this.GetDatabaseType(dbAlias);
			bool result = false;
			try
			{
				switch (dbType)
				{
					// This branch calls the stored procedure by name with the target table as its
					// only string parameter.
					case ProviderType.Oracle:
						#region Firebird
						GenericDbCommand cmd = this.frontEndServer.CreateCommand(dbAlias);
						cmd.CommandText = "SYNC_SEQUENCES";
						cmd.CommandType = System.Data.CommandType.StoredProcedure;
						GenericDbDataParameter param = new GenericDbDataParameter();
						param.DbType = System.Data.DbType.String;
						param.ParameterName = "tableNameParameter";
						param.Value = tableNameTarget;
						cmd.Parameters.Add(param);
						try
						{
							cmd.ExecuteNonQuery();
						}
						catch (Exception ex)
						{
							// The failure is logged with the alias and rethrown; the finally block
							// still closes the command, and the outer catch logs again and leaves
							// the result false.
							Trace.LogException(ex, "Database alias: " + dbAlias);
							throw;
						}
						finally
						{
							this.frontEndServer.CloseCommand(cmd);
						}
						#endregion
						break;
					case ProviderType.Postgres:
						#region PostgreSql
						// The same routine is invoked as a function for PostgreSQL and as a
						// procedure with a Unicode literal for SQL Server.
						this.frontEndServer.ExecuteNonQuery(dbAlias,
								"SELECT sync_sequences('" + tableNameTarget + "')"
							);
						#endregion
						break;
					case ProviderType.SqlServer:
						#region Sql
						this.frontEndServer.ExecuteNonQuery(dbAlias,
								"EXECUTE sync_sequences N'" + tableNameTarget + "'"
							);
						#endregion
						break;
				}
				// Reached only when the selected branch did not throw.
				result = true;
			}
			catch (Exception exc)
			{
				Trace.LogException(exc);
			}
			return result;
		} // SynchronizeSequence

		private void MigrateLicenseDetailsTills(string dbAlias)
		{
			try
			{
				String TABLE_LICENSE_DET_TILLS_FROM = "ad_license_det_tills";
				String TABLE_LICENSE_DET_TILLS_TO = "ad_license_det_tills46";

				DataTable tableFrom = this.frontEndServer.SelectDataTable(
						dbAlias,
						"SELECT * FROM " + TABLE_LICENSE_DET_TILLS_FROM
					);
				DataTable tableTo = this.frontEndServer.SelectDataTable(
						dbAlias,
						"SELECT * FROM " + TABLE_LICENSE_DET_TILLS_TO
					);
				tableTo.Merge(tableFrom);
				foreach (DataRow row in tableTo.Rows)
				{
					// Each row has its own try, so one failing INSERT or UPDATE is logged and the
					// remaining rows are still written.
					try
					{
						switch (row.RowState)
						{
							case DataRowState.Added:
                                string stat = string.Empty;
								stat += "INSERT INTO " + TABLE_LICENSE_DET_TILLS_TO + " (id, license_detail_id, till_id)";
								stat += String.Format(" VALUES({0}, {1}, {2})", row["id"], row["license_detail_id"], row["till_id"]);
								this.frontEndServer.ExecuteNonQuery(dbAlias, stat);
								break;
							case DataRowState.Modified:
								String update = string.Empty;
								update += string.Format(
										"UPDATE {0} SET license_detail_id={1} , till_id={2} WHERE id={3}",
										TABLE_LICENSE_DET_TILLS_TO,
										row["license_detail_id"], row["till_id"], row["id"]
									);
								this.frontEndServer.ExecuteNonQuery(dbAlias, update);
								break;
						}
					}
					catch (Exception exc)
					{
						Trace.LogException(exc);
					}
				}
				// The sequence is synchronized even if some rows failed above.
				if (!this.SynchronizeSequence(dbAlias, TABLE_LICENSE_DET_TILLS_TO))
				{
					Trace.Trc("Sequence of " + TABLE_LICENSE_DET_TILLS_FROM + " and " + TABLE_LICENSE_DET_TILLS_TO + " are not sync");
				}
			}
			catch (Exception exc)
			{
				Trace.LogException(exc);
			}
		} // MigrateLicenseDetailsTills

		private void MigrateLicenseDetails(string dbAlias)
		{
			try
			{
				String TABLE_LICENSE_DETAILS_FROM = "ad_license_details";
				String TABLE_LICENSE_DETAILS_TO = "ad_license_details46";
				// Both the old and the new details table must exist; otherwise the method does
				// nothing.
				if (this.frontEndServer.TableExists(dbAlias, TABLE_LICENSE_DETAILS_FROM)
						&& this.frontEndServer.TableExists(dbAlias, TABLE_LICENSE_DETAILS_TO))
				{

					DataTable tableFrom = this.frontEndServer.SelectDataTable(
										dbAlias,
										"SELECT * FROM " + TABLE_LICENSE_DETAILS_FROM
								);
					DataTable tableTo = this.frontEndServer.SelectDataTable(
										dbAlias,
										"SELECT * FROM " + TABLE_LICENSE_DETAILS_TO
								);
					var dbType = this.GetDatabaseType(dbAlias);
					// For Oracle and PostgreSQL the row states are forced before the merge, so old
					// rows count as Added and existing target rows as Modified; for other
					// providers the states come from the merge alone.
					if (dbType == ProviderType.Oracle || dbType == ProviderType.Postgres)
					{
						//we need the SetModified of all the rows resulting in
						//an update by the following merge call
						foreach (DataRow r in tableFrom.Rows)
						{
							r.SetAdded();
						}
						foreach (DataRow r in tableTo.Rows)
						{
							r.SetModified();
						}
					}
					tableTo.Merge(tableFrom);
					foreach (DataRow row in tableTo.Rows)
					{
						switch (row.RowState)
						{
							case DataRowState.Added:
								String st = string.Empty;
								// Text columns go through SqlHelper.Quote, while numeric and flag
								// columns are formatted as they are.
								st += "INSERT INTO " + TABLE_LICENSE_DETAILS_TO + " (id, module_id, module_description, is_global, license_mode, till_type_filter, global_active, num_tills, show_extra_number, extra_number)";
								st += String.Format(" VALUES( {0},\r\n" +
														 "                                   {1},\r\n" +
														 "                                   {2},\r\n" +
														 "                                   {3}, {4},\r\n" +
														 "                                   {5},\r\n" +
														 "                                   {6},\r\n" +
														 "                                   {7},\r\n" +
														 "                                   {8},\r\n" +
														 "                                   {9})",
										row["id"], SqlHelper.Quote(row["module_id"]?.ToString()), SqlHelper.Quote(row["module_description"]?.ToString()), row["is_global"], row["license_mode"],
										SqlHelper.Quote(row["till_type_filter"]?.ToString()), row["global_active"], row["num_tills"], row["show_extra_number"], row["extra_number"]);
								this.frontEndServer.ExecuteNonQuery(dbAlias, st);
								break;
							// Modified rows are matched on module_id rather than on id, and the id
							// column itself is overwritten with the merged value.
							case DataRowState.Modified:
								String update = string.Empty;
								update += "UPDATE " + TABLE_LICENSE_DETAILS_TO;
								update += String.Format("   SET id              = {0},\r\n" +
														"                                  module_description = {1},\r\n" +
														"                                  is_global          = {2},\r\n" +
														"                                  license_mode       = {3},\r\n" +
														"                                  till_type_filter   = {4},\r\n" +
														"                                  global_active      = {5},\r\n" +
														"                                  num_tills          = {6},\r\n" +
														"                                  show_extra_number  = {7},\r\n" +
														"                                  extra_number       = {8}",
													row["id"], SqlHelper.Quote(row["module_description"]?.ToString()), row["is_global"], row["license_mode"],
													SqlHelper.Quote(row["till_type_filter"]?.ToString()), row["global_active"], row["num_tills"], row["show_extra_number"], row["extra_number"]
										);
								update += " WHERE module_id =" + SqlHelper.Quote(row["module_id"]?.ToString());
								this.frontEndServer.ExecuteNonQuery(dbAlias, update);
								break;
						}
					}
					if (!this.SynchronizeSequence(dbAlias, TABLE_LICENSE_DETAILS_TO))
					{
						Trace.Trc("Sequence of " + TABLE_LICENSE_DETAILS_FROM + " and " + TABLE_LICENSE_DETAILS_TO + " are not sync");
					}
				} // if
			}
			catch (Exception exc)
			{
				Trace.LogException(exc);
			}
		} // MigrateLicenseDetails

		/// <summary>
		/// Called only during configuration.
		/// </summary>
		/// <param name="dbalias"></param>
		/// <returns></returns>
		public bool EnableLicenseServerCheck(string dbalias)
		{
			try
			{
				// Reads the connect_to_ls flag of the alias; GetLicense contacts the server only
				// when it converts to true.
				return SafeConvert.ToBoolean(this.frontEndServer.ExecuteScalar(dbalias,
						"SELECT connect_to_ls FROM system_parameters"
						));
			}
			catch
			{
				throw;
			}
		} // EnableLicenseServerCheck

		/// <summary>
		/// When skipCheckOnInternalLicense is true the short-circuit skips the query and the result
		/// is false. Otherwise the count of license_data values containing the internal-license
		/// marker is converted with SafeConvert.ToBoolean.
		/// </summary>
		public bool IsInternalLicense(string dbalias, bool skipCheckOnInternalLicense)
		{
			// 1 - lavoro in locale
			// 2 - controllo se la licenza e' interna
			return !skipCheckOnInternalLicense
					&& SafeConvert.ToBoolean(this.frontEndServer.ExecuteScalar(dbalias,
							"select COUNT(*) from ad_license_info46 where license_data like '%<InternalLicense>true%'"
						));
		} // IsInternalLicense

		/// <summary>
		/// Constructor di default
		/// </summary>
		public LicenseServiceManager(DbAccess frontEndServer)
		{
			this.frontEndServer = frontEndServer;
			// Registers this manager on the DbAccess, so the database layer can reach it.
			this.frontEndServer.LicenseServiceManager = this;
			// Without a server address neither the communication object nor the timer is created;
			// quavorixLicenseServer then stays null, which the login, password and internal-license
			// methods check for.
			if (!String.IsNullOrEmpty(this.QuavorixLicenseServerAddress))
			{
				Trace.Log("Init QUAVORIX license server communication");
				#region Inizio timeout tra i due tentativi
				int defaultWaitTimeout = 100;
				// The static wait timeout wins when it is positive; otherwise the value converted
				// from the app setting is used.
				defaultWaitTimeout = SafeConvert.ToInt32(ConfigurationManager.AppSettings["license-server-wait-timeout-seconds"]);
				int waitTimeout = LicenseServiceManager.IniLicenseServerWaitTimeoutSeconds > 0 ?
						LicenseServiceManager.IniLicenseServerWaitTimeoutSeconds :
						defaultWaitTimeout; // default 
				this.quavorixLicenseServer = new LicenseServerCommunication(this.QuavorixLicenseServerAddress, waitTimeout);

				#endregion Fine timeout tra i due tentativi

				#region Inizio Timer
				// The first check runs 50 ms after construction, then once per polling period, on
				// a thread-pool thread.
				this.mainLicenseCheckTimer = new System.Threading.Timer(
								new TimerCallback(this.PeriodicRetrieveOfLicense),
								null,
								50,
								this.pollingTimeSeconds * 1000
						);
				#endregion Fine Timer
			}
		} // LicenseServiceManager

		/// <summary>
		/// Returns license data only for aliases that passed the migration check and produced data
		/// valid for a license request.
		/// </summary>
		private ConcurrentBag<LicenseCompanyData> CreateAliasesLicensesList()
		{
			List<string> aliases = null;
			ConcurrentBag<LicenseCompanyData> companyDataList = new ConcurrentBag<LicenseCompanyData>();

			// The static alias list wins over the app setting; both are comma-separated. Only when
			// neither is set is the array empty, and then all aliases known to AliasManager are
			// used. For example, "A, B,A" becomes A and B after trimming and removing duplicates.
			string[] configAliases =
				(LicenseServiceManager.IniLicenseActiveDbaliases ?? ConfigurationManager.AppSettings["license-active-dbaliases"])
						?.Split(',') ?? new string[0];
			if (configAliases.Length > 0)
			{
				configAliases = configAliases.Select(a => a.Trim()).ToArray();
				aliases = new List<string>(configAliases.Distinct());
			}
			else
			{
				aliases = AliasManager.GetAllAliases();
			}

			List<string> badAliases = new List<string>();
			foreach (string alias in aliases)
			{
				try
				{
					// The empty branch keeps the alias; a false result or any exception marks it
					// as failed.
					if (this.CheckLicenseMigration(alias)) { }
					else
					{
						badAliases.Add(alias);
					}
				}
				catch (Exception exc)
				{
					badAliases.Add(alias);
					Trace.LogException(exc);
				}
			}

			// Rimuove come prima cosa gli aliases che hanno fallito la migrazione DB
			aliases.RemoveAll(a => badAliases.Contains(a));
			HardwareInfo hi = new HardwareInfo();
			// Company data is built concurrently for all remaining aliases, which is why a
			// ConcurrentBag collects the results; the HardwareInfo instance is shared by all
			// iterations, and the order of the bag is not the alias order.
			Parallel.ForEach(aliases, alias =>
			{
				LicenseCompanyData companyData = CreateCompanyData(hi, alias);
				if (companyData != null && companyData.IsValidForLicenseRequest)
				{
					companyDataList.Add(companyData);
				}
			});
			return companyDataList;
		}

		private LicenseCompanyData CreateCompanyData(HardwareInfo hi, string alias)
		{
			// Reads the row with id 0, the one MigrateLicenseInfo writes.
			string sqlLicenseInfo = "SELECT license_id, license_owner FROM ad_license_info46 WHERE id=0";
			LicenseCompanyData companyData = null;

			try
			{
				// Null is returned for an invalid alias, for a database with no info row, and
				// after any exception, which is logged with the alias.
				if (AliasManager.IsValidAlias(alias))
				{
					DataTable infoLicense = null;
					infoLicense = this.frontEndServer.SelectDataTable(alias, sqlLicenseInfo);
					string serverHost;
					string serverPort;
					ProviderType providerType;
					using (GenericDbConnection dbconn = new GenericDbConnection(alias))
					{
						// Host, port and provider of the alias are taken from its connection
						// settings and stored in the company data.
						dbconn.GetAliasInfo(out serverHost, out serverPort, out providerType);
					}
					if (infoLicense?.Rows?.Count > 0) // count==0 caso di database fresco installato
					{
						string licenseId = SafeConvert.ToString(infoLicense.Rows[0]["license_id"]);
						string licenseOwner = SafeConvert.ToString(infoLicense.Rows[0]["license_owner"]);
						// The hardware-derived code is computed per alias, because the machine
						// identifier depends on the alias.
						string codeB = this.GetCodeB(alias, hi);
						companyData = new LicenseCompanyData(
								alias, licenseId, licenseOwner,
								codeB, serverHost, serverPort, providerType.ToString());
					}
				}
			}
			catch (Exception exc)
			{
				Trace.LogException(exc, "Error while checking db alias " + alias);
			}

			return companyData;
		}

		/// <summary>
		/// Chiamata ciclica per verificare la licenza
		/// </summary>
		/// <param name="state"></param>
		private void PeriodicRetrieveOfLicense(object state)
		{
			// A cycle can outlast the timer period because of the retry sleeps; TryEnter waits at
			// most 500 ms and then skips this tick instead of running two cycles at once. The
			// timer object itself serves as the lock.
			if (!Monitor.TryEnter(this.mainLicenseCheckTimer, 500))
			{
				return;
			}
			try
			{
				// Raccogli gli alias da considerare per la poll licenze
				// Usa gli alias configurati (se specificati), altrimenti tutti gli alias validi
				List<LicenseCompanyData> companiesDataList = this.CreateAliasesLicensesList().ToList();

				// Usa un numero ben definito di tentativi - Se comunque 
				// si esce dal doppio ciclo esegue la richiesta licenza all'orario prestabilito
				// COMPORTAMENTO ATTUALE: Se ci sono almeno una alias non aggiornato, prova di nuovo fino al numero di tentativi determinato
				for (int retryCount = 0; companiesDataList.Count > 0 && retryCount < this.maxRetriesOnCommunicationError; retryCount++)
				{
					// The message is shown only before the final pass, and only in DEBUG builds
					// because ConsoleDebugMessage is conditional.
					if (this.maxRetriesOnCommunicationError > 1 && retryCount == maxRetriesOnCommunicationError - 1)
						LicenseServiceManager.ConsoleDebugMessage(String.Format("Richiesta poll con relativi tentativi. Tentativo {0}. Ultimo.", (retryCount + 1)));

					try
					{
						List<LicenseCompanyData> companiesDataToRetryList = new List<LicenseCompanyData>();
						foreach (LicenseCompanyData companyData in companiesDataList)
						{
							try
							{
								GetLicenseResult result = GetLicense(companyData);

								// Se il comando fallisce perche' non e' riuscito a contattare il server e' necessario
								// riprovare successivamente
								if (result.License != null)
								{
									if (!result.License.CanConnectToServer)
									{
										companiesDataToRetryList.Add(companyData);
									}
								}
							}
							catch (Exception exc)
							{
								Trace.LogException(exc);
							}
						}

						// The next pass works only on the aliases collected for retry.
						companiesDataList = new List<LicenseCompanyData>(companiesDataToRetryList);
						// Se ci sono aliases da riprovare, attende ancora
						if (companiesDataList.Count > 0)
						{
							// The sleep runs on the timer thread while the monitor is held, so
							// ticks arriving meanwhile are skipped.
							Thread.Sleep(this.retryIntervalSeconds * 1000);
						}
					}
					catch (Exception exc)
					{
						Trace.LogException(exc);
					}

				} // for retryCount
			}
			catch (Exception exc)
			{
				Trace.LogException(exc);
			}
			finally
			{
				Monitor.Exit(this.mainLicenseCheckTimer);
			}
		} // PeriodicRetrieveOfLicense

		/// <summary>
		/// Returns NoOperation with a null license unless the alias is not internal (or the check
		/// is skipped), its connect_to_ls flag is true and the communication object exists.
		/// Exceptions from those checks reach the caller.
		/// </summary>
		private GetLicenseResult GetLicense(LicenseCompanyData companyData, bool skipCheckOnInternalLicense = false)
		{
			LicenseData licenseData = null;
			var updateDbResult = UpdateLicenseDataOnDbResult.NoOperation;

			if (!this.IsInternalLicense(companyData.DbAlias, skipCheckOnInternalLicense)
				&& this.EnableLicenseServerCheck(companyData.DbAlias)
								&& this.quavorixLicenseServer != null)
			{
				licenseData = this.quavorixLicenseServer.GetLicenseDataFromServer(companyData);

				// After a connection the result is stored and the server commands are run only
				// when the server reports no error. The EULA is sent in both cases, and a failed
				// connection yields NoAccessToServer.
				if (licenseData.CanConnectToServer)
				{
					if (!licenseData.IsErrorOnServer)
					{
						updateDbResult = this.frontEndServer.UpdateLicenseDataOnDb(licenseData);
						LicenseServerCommands commands = new LicenseServerCommands(
								this.quavorixLicenseServer,
								companyData,
								this.frontEndServer);
						commands.ExecuteCommands(licenseData.CommandsXml);
					}
					else
					{
						Trace.Log("License Server: " + licenseData.ErrorMessage);
					}

					this.SendEulaToLicenseServer(companyData);
				}
				else
				{
					updateDbResult = UpdateLicenseDataOnDbResult.NoAccessToServer;
				}
			}

			return new GetLicenseResult() { License = licenseData, UpdateDbResult = updateDbResult };
		}

		/// <summary>
		/// Sends the most recent EULA approval of the alias once; success is recorded in eula_data
		/// so later cycles skip it.
		/// </summary>
		private void SendEulaToLicenseServer(LicenseCompanyData companyData)
		{
			// Verifica che non ci siano parametri nulli
			if (companyData != null
					&& !string.IsNullOrEmpty(companyData.LicenseId)
					&& !string.IsNullOrEmpty(companyData.LicenseName)
					&& !string.IsNullOrEmpty(companyData.DbAlias)
					&& this.frontEndServer != null)
			{
				// Stays -1 when the read fails, so only a positive id read from the table leads to
				// a send.
				int maxId = -1;

				try
				{
					// Legge il max id su tabella eula
					maxId = SafeConvert.ToInt32(
						frontEndServer.ExecuteScalar(companyData.DbAlias, "SELECT MAX(id) FROM eula_data"));
				}
				catch (Exception exc)
				{
					Trace.LogException(exc, "SendEulaToLicenseServer: error while reading data from DB");
				}

				if (maxId > 0)
				{
					string sqlCmd = string.Format(@"
            SELECT ed.version as eulaversion,
                   ed.approval_date,
                   CAST(o.code AS VARCHAR(20)) || ' - ' || o.description AS operatordata,
                   ed.managed_server_service as alreadymanaged
            FROM eula_data ed
            INNER JOIN operators o ON o.id = ed.approval_operator_id
            WHERE ed.id = {0}", maxId);

					// Se c'e', la legge
					DataTable dtEula = null;
					try
					{
						dtEula = frontEndServer.SelectDataTable(companyData.DbAlias, sqlCmd);
					}
					catch (Exception exc)
					{
						Trace.LogException(exc, "SendEulaToLicenseServer: error while reading data from DB");
					}

					// Se c'e' e non e' gia' stato gestito, lo  invia
					if (dtEula != null
							&& dtEula.Rows.Count > 0
							&& !SafeConvert.ToBoolean(dtEula.Rows[0]["alreadymanaged"]))
					{
						string licenseId = companyData.LicenseId;
						string licenseOwner = companyData.LicenseName;
						string eulaVersion = SafeConvert.ToString(dtEula.Rows[0]["eulaversion"]);
						string opData = SafeConvert.ToString(dtEula.Rows[0]["operatordata"]);
						// The approval date falls back to today's date when the stored value
						// cannot be converted.
						DateTime approvalDate = SafeConvert.ToDate(dtEula.Rows[0]["approval_date"],
							DateTime.Now.Date
							);

						bool sendRes = false;
						string sendAns = "";

						try
						{
							// Reached only from GetLicense after the server answered, which
							// requires the communication object to exist. Exceptions are logged so
							// the caller's loop over aliases continues.
							sendRes = quavorixLicenseServer.SendEulaData(
									licenseId,
									licenseOwner,
									eulaVersion,
									opData,
									approvalDate,
									out sendAns);
						}
						catch (Exception exc)
						{
							Trace.LogException(exc, "SendEulaData: Error while sending data to license server");
							// Eccezione non rilanciata per non bloccare il ciclo sugli altri alias,
							// o comunque evitare che la configurazione dia' errore in caso di problemi di rete
						}

						// The row is marked as managed only after a successful send, so a failed
						// send is attempted again on the next server answer.
						if (sendRes)
						{
							// Se all'invio ha risposto nel modo atteso marca come gestito in tabella EULA
							string updateSqlCmd = string.Format(
								"UPDATE eula_data SET managed_server_service = 1 WHERE id = {0}", maxId
									);

							try
							{
								frontEndServer.ExecuteNonQuery(companyData.DbAlias, updateSqlCmd);
							}
							catch (Exception exc)
							{
								Trace.LogException(exc, "SendEulaToLicenseServer: error while writing data to DB");
							}
						}
						else
						{
							Trace.Log("SendEulaToLicenseServer: send data error " + sendAns);
						}
					}
				}
			}
			else
			{
				Trace.Log("SendEulaToLicenseServer error: argument null or empty");
			}
		}

		public AuthenticationLoginData LoginOnAuthenticationServer(string user, string key)
		{
			Trace.Trc("LoginOnAuthenticationServer for " + user);

			// Returns null without any network call when no communication object exists; the trace
			// shows either the server error or the user, remote-assistance and internal-license
			// flags.
			AuthenticationLoginData auth_data = quavorixLicenseServer != null ? quavorixLicenseServer.AuthenticationLogin(user, key) : null;

			if (auth_data != null)
			{
				Trace.Trc(auth_data.IsServerError
                        ? "Server error: " + auth_data.ErrorMessage
                        : $"LoginOnAuthenticationServer '{auth_data.User}' exists:{auth_data.UserExists}; remote assistance:{auth_data.RemoteAssistanceEnabled}; internal license:{auth_data.InternalLicenseEnabled}");
			}
			else
			{
				Trace.Trc("Could not get authentication login data");
			}

			return auth_data;
		}

		public bool ChangePassOnAuthenticationServer(string user, string oldKey, string newKey, ref string errorMessage)
		{
			// Without a communication object the change is reported as failed and errorMessage is
			// left unchanged.
			if (quavorixLicenseServer == null) return false;

			return quavorixLicenseServer.AuthenticationsChangePass(user, oldKey, newKey, ref errorMessage);
		}

		public GetLicenseResult GetInternalLicense(string user, string key, IDictionary<string, int> requestedModules, string dbAlias)
		{
			HardwareInfo hi = new HardwareInfo();
			// Unlike RefreshLicenseData, the IsValidForLicenseRequest flag is not checked here;
			// only a null result causes the exception below.
			LicenseCompanyData companyData = this.CreateCompanyData(hi, dbAlias);
			if (companyData != null)
			{
				// Module versions are sent as strings, e.g. admin mapped to 1 becomes admin mapped
				// to "1"; a null dictionary throws in ToDictionary.
				Dictionary<string, string> requestedModuleVersions = requestedModules.ToDictionary(e => e.Key, e => e.Value.ToString());
				LicenseData licenseData = quavorixLicenseServer != null ? quavorixLicenseServer.GetInternalLicense(user, key, requestedModuleVersions, companyData) : null;

				UpdateLicenseDataOnDbResult dbResult = UpdateLicenseDataOnDbResult.NoOperation;
				// The license is stored only when the server was reached and reported no error;
				// otherwise the result carries NoOperation.
				if (licenseData != null && licenseData.CanConnectToServer && !licenseData.IsErrorOnServer)
				{
					dbResult = this.frontEndServer.UpdateLicenseDataOnDb(licenseData);
				}
				return new GetLicenseResult() { License = licenseData, UpdateDbResult = dbResult };
			}
			else
			{
				throw new System.Exception("Error while checking db alias " + dbAlias + " for internal license (Wrong db alias?)");
			}
		}


		public string GetCodeB(string dbAlias, HardwareInfo hi)
		{
			// Sostituite chiamate hardcoded
			string codeB = hi.GetHashValue(
								hi.GetMachineIdentifier(
									dbAlias,
									AliasManager.DbAliasesFilename));
			return codeB;
		} // GetCodeB

		/// <summary>
		/// Calls to this method are dropped from builds without the DEBUG symbol, and its body is
		/// empty.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void ConsoleDebugMessage(String msg) { }

		/// <summary>
		/// Returns true if the license data of the specified dbAlias has been update successfully.
		/// </summary>
		/// <param name="dbAlias"></param>
		/// <returns></returns>
		public LicenseServerCallResult RefreshLicenseData(string dbAlias)
		{
			try
			{
				HardwareInfo hi = new HardwareInfo();
				LicenseCompanyData companyData = this.CreateCompanyData(hi, dbAlias);
				// DbAliasNotFound covers invalid aliases, missing license info rows, conversion
				// errors and data that is not valid for a request.
				if(companyData == null || !companyData.IsValidForLicenseRequest)
				{
					return LicenseServerCallResult.DbAliasNotFound;
				}
				// Passing true skips the internal-license check, so an on-demand refresh contacts
				// the server even for internal licenses.
				GetLicenseResult refreshRes = this.GetLicense(companyData, true);
				// Viene usato l'id per identificare la causa dell'errore
				switch (refreshRes.UpdateDbResult)
				{
					case UpdateLicenseDataOnDbResult.InvalidCodeC:
						return LicenseServerCallResult.LicenseInvalidCodeC;
					case UpdateLicenseDataOnDbResult.InvalidSignature:
						return LicenseServerCallResult.LicenseInvalidSignature;
					case UpdateLicenseDataOnDbResult.LicenseDataNotOk:
						return LicenseServerCallResult.LicenseLicenseDataNotOk;
					case UpdateLicenseDataOnDbResult.NoOperation:
						return LicenseServerCallResult.LicenseNoOperation;
					case UpdateLicenseDataOnDbResult.NoAccessToServer:
						return LicenseServerCallResult.NoAccessToLicenseServer;
					// Any database result not listed above counts as success.
					default: // Caso successo
						return LicenseServerCallResult.Success;
				}
			}
			catch (Exception exc)
			{
				Trace.LogException(exc);
				// Exceptions, for example from reading connect_to_ls, are logged and reported as a
				// server-service failure instead of being rethrown.
				return LicenseServerCallResult.ExceptionOnServerService;
			}
		}

		/// <summary>
		/// Debug-only exercise of the public calls against one alias: refresh, internal license,
		/// two logins, then a password change followed by the reverse change, so the test user
		/// keeps its starting password.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public void TestLicenseServer(LicenseCompanyData lcdTest)
		{
			if (null != lcdTest)
			{
				if (System.Diagnostics.Debugger.IsAttached)
					System.Diagnostics.Debugger.Break();

				try
				{
					SortedList<string, int> modules = new SortedList<string, int>();
					modules["admin"] = 1;
					modules["frontend"] = 5;
					modules["testmodule"] = 6;

					this.RefreshLicenseData(lcdTest.DbAlias);
					this.GetInternalLicense(
							user: "pippo",
							key: AuthenticationLoginData.GetKeyFromPass("1701"),
							requestedModules: modules,
							dbAlias: lcdTest.DbAlias);

					this.LoginOnAuthenticationServer("testuser", AuthenticationLoginData.GetKeyFromPass("1701"));
					this.LoginOnAuthenticationServer("pluto", AuthenticationLoginData.GetKeyFromPass("1702"));

					string pwdChangeError = "";
					this.ChangePassOnAuthenticationServer("pippo", AuthenticationLoginData.GetKeyFromPass("1701"), AuthenticationLoginData.GetKeyFromPass("1702"), ref pwdChangeError);
					this.ChangePassOnAuthenticationServer("pippo", AuthenticationLoginData.GetKeyFromPass("1702"), AuthenticationLoginData.GetKeyFromPass("1701"), ref pwdChangeError);
				}
				catch (Exception)
				{
					if (System.Diagnostics.Debugger.IsAttached)
						System.Diagnostics.Debugger.Break();
				}
			}
		}

		private ProviderType GetDatabaseType(string dbAlias)
		{
			// A connection object is created only to read its provider type and is then disposed.
			var dbconn = new GenericDbConnection(dbAlias);
			ProviderType rs = dbconn.Provider;
			dbconn.Dispose();
			return rs;
		} // GetDatabaseType
	} // LicenseServiceManager
} // ns QUAVORIX.FrontEnd.Server.Licensing.LicenseServer
