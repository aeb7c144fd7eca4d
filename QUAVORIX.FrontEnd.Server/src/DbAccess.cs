/*
 * Registers till public keys and registration states in each database alias, and validates JSON
 * Web Tokens against an identity service. SetTillPublicKey resolves a till's guid and hands off to
 * SetClientPublicKey, which reads the client row, checks it, marks it registered, inserts the key,
 * drops that client's cache entries and deletes its pending auto-registration rows. Client info,
 * public keys and security parameters are cached in lock-guarded dictionaries for ten minutes, and
 * till identifiers are cached with no expiry. The identity server's OpenID configuration and
 * signing key sit in a memory cache for five minutes. Every database method opens a command with
 * CreateCommand and closes it with CloseCommand in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Caching;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using QUAVORIX.Compression;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server.Authentication;
using QUAVORIX.FrontEnd.Server.Licensing.LicenseServer;
using QUAVORIX.Serialization;
using QUAVORIX.SharedData;
using QUAVORIX.Utilities;
using Microsoft.IdentityModel.Tokens;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities.Win;
using QUAVORIX.DbUpdate.Shared;
using System.Security.Cryptography;
using QUAVORIX.RemotingHelper;
using System.Dynamic;
using Microsoft.Win32;

namespace QUAVORIX.FrontEnd.Server
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true, AddressFilterMode = AddressFilterMode.Any)]
    public partial class DbAccess : MarshalByRefObject, IFrontEndDbAccess
    {
        /// <summary>
        /// Tags the ad_till_execfunction rows that carry a till's one-time registration password.
        /// AddAutoRegistrationRequest writes them, GetPendingIdentityServiceRegistrationRequestOTP
        /// reads their parameters column, and DeletePendingRequests removes them once a key is
        /// stored, so all three depend on this one value.
        /// </summary>
        private const int AutoRegistrationFunctionCode = 9;

        public string TemporaryDataDirectory;
        public string ParametersDirectory;
        public bool KeepTemporaryFiles;
        public bool DbSnapshotInMemory;
        public string SupportDataDirectory;
        private readonly string frontendServerVersion;
        private readonly LoadBalancer balancer;
        internal readonly FrontEndPluginManager PM;
        private readonly LicenseServiceManager LM;

        private bool _enableExecuteStatements;

        private readonly int _maxConcurrentSnapshots;
        private volatile int _concurrentSnapshotRequestsCount;
        
        private int MagicNumberDBIndex;

        protected int recalcCustomers;
        protected uint recalcCustomersDone;
        protected int runningThreads;

        protected CardBalanceUpdater cardBalanceUpdater;
        private MailServerData mailServer;
        private FileSystemWatcher _userTablesWatcher;
        
        private const string licenseDetails46 = "ad_license_details46";
        private const string licenseArchive46 = "ad_license_archive46";
        private const string licenseInfo46 = "ad_license_info46";
        private const string licenseDetShops46 = "ad_license_det_shops46";
        private const string licenseDetTills46 = "ad_license_det_tills46";

        private Licensing.ILicenseServiceManager _licenseServiceManager;

        /// <summary>
        /// Win32 import that reports free and total disk space in bytes. It returns false on
        /// failure, and SetLastError lets Marshal.GetLastWin32Error read the cause.
        /// </summary>
        [DllImportAttribute("kernel32.dll", SetLastError = true, CharSet = System.Runtime.InteropServices.CharSet.Auto)]

        [return: MarshalAsAttribute(UnmanagedType.Bool)]
        private static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out long lpFreeBytesAvailable, out long lpTotalNumberOfBytes, out long lpTotalNumberOfFreeBytes);

        /// <summary>
        /// The client-info and public-key caches are emptied for every alias, not just the one
        /// given. Security parameters are dropped for the given alias only and then reloaded at
        /// once.
        /// </summary>
        public bool PurgeCacheServerService(string dbAlias)
        {
            bool PurgeCacheClientInfo(string aDbAlias)
            {
                try
                {
                    lock (this._clientInfo)
                        this._clientInfo?.Clear();
                }
                catch (Exception e)
                {
                    Trace.Trc(e.Message);
                    return false;
                }

                return true;
            }

            bool PurgeCacheSecurityParameterPerDbAlias(string aDbAlias)
            {
                try
                {
                    lock (this._securityParametersPerDbAlias)
                    {
                        // A null or empty alias removes nothing. The whitespace check below also
                        // skips the reload for an alias made only of blanks.
                        if (string.IsNullOrEmpty(aDbAlias) == false)
                        {
                            // The alias is tried in upper case, lower case and as given, so any
                            // of those spellings is removed.
                            if (this._securityParametersPerDbAlias?.ContainsKey(aDbAlias?.ToUpper()) == true ||
                                this._securityParametersPerDbAlias?.ContainsKey(aDbAlias?.ToLower()) == true)
                            {
                                this._securityParametersPerDbAlias?.Remove(aDbAlias?.ToUpper());
                                this._securityParametersPerDbAlias?.Remove(aDbAlias?.ToLower());
                            }
                            this._securityParametersPerDbAlias?.Remove(aDbAlias);

                        }

                        if (string.IsNullOrWhiteSpace(aDbAlias) == false)
                        {
                            // Reloads and re-caches the parameters under the alias as given. This
                            // is done while the lock is already held, which works because Monitor
                            // locks are re-entrant on the same thread.
                            this.GetSecurityParametersPerDbAlias(aDbAlias);
                        }
                    }
                }
                catch (Exception e)
                {
                    Trace.Trc(e.Message);
                    return false;
                }

                return true;
            }


            bool PurgeCacheClientPublicKey(string aDbAlias)
            {
                try
                {
                    lock (this._clientPublicKeys) 
                        this._clientPublicKeys?.Clear();
                }
                catch (Exception e)
                {
                    Trace.Trc(e.Message);
                    return false;
                }

                return true;
            }

            // The non-short-circuit & makes all three purges run even when an earlier one fails.
            // The result is true only if every purge succeeded.
            return PurgeCacheClientInfo(dbAlias) & PurgeCacheClientPublicKey(dbAlias) & PurgeCacheSecurityParameterPerDbAlias(dbAlias);
        }

        /// <summary>
        /// SetClientPublicKey function is used to register client public key on Server database
        /// </summary>
        public void SetClientPublicKey(string dbAlias, string clientIdentifier, string publicKey)
        {
            // connect to server database
            GenericDbCommand cmd = CreateCommand(dbAlias);
            // The order matters. CheckRegistrationValidity throws before any write, so a refused
            // key leaves the client's status and key rows untouched. The cache is invalidated only
            // after the new key is stored, so a following GetClientPublicKeys call reloads it.
            try
            {
                // check if the client has pending requests
                DbSSClient clientInfo = GetClientInfoPerDbAlias(cmd, clientIdentifier);

                // check till registration validity
                CheckRegistrationValidity(dbAlias, clientInfo, clientIdentifier, publicKey);

                // update database for row security status = 'processing'
                UpdateClientStatus(clientInfo, cmd);

                // perform actual public key registration
                StoreClientPublicKey(cmd, clientInfo, publicKey);

                // invalidate cache for current client
                InvalidateCacheForClient(clientInfo.ID);

                //Delete pending auto requests from database
                DeletePendingRequests(cmd, clientInfo);
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// _clientInfo is keyed by alias and till id, so entries are found by the ss_clients id
        /// inside the cached value. _clientPublicKeys is keyed as "alias-ssClientId", so a suffix
        /// match is used; for id 5, the key "MAIN-5" matches. Only the first match in each cache is
        /// removed.
        /// </summary>
        private void InvalidateCacheForClient(int clientInfoId)
        {
            lock (_clientInfo)
            {
                var clientInfoCacheRecord = _clientInfo.FirstOrDefault(x => x.Value.Value.ID == clientInfoId);
                // FirstOrDefault on a dictionary yields a default KeyValuePair with a null Key
                // when nothing matches, so this check means no entry was found.
                if (clientInfoCacheRecord.Key != null)
                {
                    _clientInfo.Remove(clientInfoCacheRecord.Key);
                }
            }

            lock (_clientPublicKeys)
            {
                var clientInfoCacheRecord = _clientPublicKeys.FirstOrDefault(x => x.Key.EndsWith("-" + clientInfoId.ToString()));
                if (clientInfoCacheRecord.Key != null)
                {
                    _clientPublicKeys.Remove(clientInfoCacheRecord.Key);
                }
            }
        }

        /// <summary>
        /// The till id is looked up from the client's guid. Every auto-registration row for that
        /// till is then deleted, so any one-time passwords still waiting for it are discarded.
        /// </summary>
        private void DeletePendingRequests(GenericDbCommand cmd, DbSSClient clientInfo)
        {
            //get till id
            cmd.CommandText = "SELECT id FROM tills WHERE guid = " + SqlHelper.Quote(clientInfo.ClientIdentifier);
            int tillId = SafeConvert.ToInt32(cmd.ExecuteScalar());

            cmd.CommandText = $@"
DELETE FROM ad_till_execfunction 
WHERE function_code = {AutoRegistrationFunctionCode} 
  AND till_id = {tillId}";
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Fetch returns an empty DbSSClient with ID 0 when no row joins, so an ID of 0 is treated
        /// as "not found". A blocked or late client has the offered key deleted through
        /// RevokeClientKey before the exception is raised.
        /// </summary>
        private void CheckRegistrationValidity(string dbAlias, DbSSClient clientInfo, string clientIdentifier, string publicKey)
        {
            if (clientInfo == null || clientInfo.ID == 0)
            {
                throw new Exception("Client with id " + clientIdentifier + " has not pending registration requests");
            }

            if (clientInfo.SecurityStatus == DbSSClient.SecurityStatuses.NotRegistered)
            {
                Trace.Trc("The till is blocked. Refusing public key.");
                RevokeClientKey(dbAlias, clientIdentifier, publicKey);
                throw new Exception("The till is blocked. Refusing public key.");
            }

            // Today is midnight of the current date, so a limit on the 10th is still accepted on
            // the 10th and refused from the 11th on.
            if (clientInfo.SecurityRegistrationLimit.HasValue && DateTime.Today > clientInfo.SecurityRegistrationLimit.Value)
            {
                Trace.Trc("Till registration arrived beyond the grace period limit. Refusing it.");
                RevokeClientKey(dbAlias, clientIdentifier, publicKey);
                throw new Exception("Till registration arrived beyond the grace period limit. Refusing it.");
            }
        }

        /// <summary>
        /// Only the status changes to Registered. The existing registration limit is written back
        /// unchanged, or as NULL when there is none. Every ss_clients row with this client
        /// identifier is updated.
        /// </summary>
        private void UpdateClientStatus(QUAVORIX.Core.DataClasses.DbSSClient clientInfo, GenericDbCommand cmd)
        {
            // update status
            clientInfo.SecurityStatus = QUAVORIX.Core.DataClasses.DbSSClient.SecurityStatuses.Registered;

            var grace = (clientInfo.SecurityRegistrationLimit.HasValue ? SqlHelper.TO_DATE(clientInfo.SecurityRegistrationLimit.Value, false) : "NULL");

            cmd.CommandText = $@"UPDATE ss_clients SET 
                security_status = {(int) clientInfo.SecurityStatus},
                security_registration_limit = {grace}
              WHERE client_identifier = {SqlHelper.Quote(clientInfo.ClientIdentifier)}";

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The key text is sent as a bound parameter rather than inlined into the SQL. Older keys
        /// are left in place, so a client can hold several. issue_date records the time of insert,
        /// and GetClientPublicKeys uses it to put the newest key first.
        /// </summary>
        private void StoreClientPublicKey(GenericDbCommand cmd, QUAVORIX.Core.DataClasses.DbSSClient clientInfo, string publicKey)
        {
            int newid = cmd.Connection.SelectNextval("ss_client_keys");

            var param = cmd.CreateParameter();
            param.ParameterName = cmd.MakeParamName("PublicKey");
            param.Value = publicKey;

            cmd.CommandText = $@"
INSERT INTO ss_client_keys(
  id, 
  ss_client_id, 
  issue_date, 
  public_key_xml) 
VALUES (
  {newid}, 
  {clientInfo.ID}, 
  {SqlHelper.TO_DATE(DateTime.Now, false)}, 
  {param.ParameterName}
)";
            cmd.AddParameter(param);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Till and shop codes are compared as VARCHAR(20) casts, so the string arguments match
        /// whatever type the code columns have. This outer command stays open while
        /// SetClientPublicKey opens its own.
        /// </summary>
        public void SetTillPublicKey(string dbAlias, string tillCode, string shopCode, string publicKey)
        {
            GenericDbCommand cmd = CreateCommand(dbAlias);
            try
            {
                cmd.CommandText = "SELECT t.guid FROM tills t JOIN shops s ON t.shop_id = s.id \r\n" +
                                  "WHERE CAST(t.code AS VARCHAR(20)) = " + SqlHelper.Quote(tillCode) + " " +
                                  "AND CAST(s.code AS VARCHAR(20)) = " + SqlHelper.Quote(shopCode);
                string tillIdenntifier = SafeConvert.ToString(cmd.ExecuteScalar());
                if (string.IsNullOrWhiteSpace(tillIdenntifier))
                {
                    Trace.Trc("WARING!! SetTillPublicKey: Could not find till with till code " + tillCode + " and shop code " + shopCode);

                    //we are not registering public key for till because till was not found.
                    //this is necessary for synchronisastion because server has been updated but tills still have the old version
                    return;
                }

                SetClientPublicKey(dbAlias, tillIdenntifier, publicKey);
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Removes the ss_clients row found through the till's guid. Its ss_client_keys rows are
        /// not touched here. The cache is invalidated after the delete so the next read goes back
        /// to the database.
        /// </summary>
        public void RevokeTillClient(string dbAlias, int tillId)
        {
            GenericDbCommand cmd = CreateCommand(dbAlias);
            try
            {
                cmd.CommandText = $"SELECT id FROM ss_clients WHERE client_identifier = (SELECT guid FROM tills WHERE id = {tillId})";
                int clientId = SafeConvert.ToInt32(cmd.ExecuteScalar());

                cmd.CommandText = $"DELETE FROM ss_clients WHERE id = {clientId}";
                cmd.ExecuteNonQuery();

                InvalidateCacheForClient(clientId);
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Deletes only the key row whose stored text exactly equals the offered key. It uses its
        /// own command, separate from the caller's.
        /// </summary>
        private void RevokeClientKey(string dbAlias, string clientIdentifier, string tillPublicKey)
        {
            GenericDbCommand cmd = CreateCommand(dbAlias);
            try
            {
                cmd.CommandText = $"SELECT id FROM ss_clients WHERE client_identifier = {SqlHelper.Quote(clientIdentifier)}";
                int clientId = SafeConvert.ToInt32(cmd.ExecuteScalar());

                cmd.CommandText = $@"
DELETE FROM ss_client_keys 
WHERE ss_client_id = {clientId} 
  AND public_key_xml = {SqlHelper.Quote(tillPublicKey)}";
                cmd.ExecuteNonQuery();

                InvalidateCacheForClient(clientId);
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        public string GetUrlIdentityService(string dbAlias)
        {
            // Goes through the ten-minute cache. The shown loader always returns an object, whose
            // URL is null when security_parameters has no row.
            return GetSecurityParametersPerDbAlias(dbAlias).SecurityWebServiceUrl;
        }

        public bool IsAuthenticationEnabled()
        {
            // Reports false unconditionally.
            return false;
        }

        /// <summary>
        /// Works as an upsert: it first updates the ss_clients row for the till's guid, and inserts
        /// a new row only when no row was updated. Any exception is logged and turns into false.
        /// The client-info cache is not invalidated here, so a cached status can persist for up to
        /// ten minutes.
        /// </summary>
        public bool AddRegistrationRequest(string dbAlias, int tillId, int registrationStatus, DateTime? gracePeriod)
        {
            GenericDbCommand cmd = CreateCommand(dbAlias);
            try
            {
                var grace = (gracePeriod.HasValue ? SqlHelper.TO_DATE(gracePeriod.Value, false) : "NULL");

                cmd.CommandText = $"SELECT guid FROM tills WHERE id = {tillId}";
                string clientId = Convert.ToString(cmd.ExecuteScalar());

                //try con patch registration request
                cmd.CommandText = $@"UPDATE ss_clients SET 
                security_status = {registrationStatus},
                security_registration_limit = {grace}
              WHERE client_identifier = {SqlHelper.Quote(clientId)}";
                if (cmd.ExecuteNonQuery() == 0)
                {
                    //if not updated, insert new
                    var newid = cmd.Connection.SelectNextval("ss_clients");
                    cmd.CommandText = $@"INSERT INTO ss_clients(id, client_identifier, security_status, security_registration_limit) 
VALUES ({newid}, {SqlHelper.Quote(clientId)}, {registrationStatus}, {grace})";
                    cmd.ExecuteNonQuery();
                }

                return true;

            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
            finally
            {
                CloseCommand(cmd);
            }
            return false;
        }

        /// <summary>
        /// Every call inserts a new row, and earlier rows for the same till are left in place.
        /// </summary>
        public void AddAutoRegistrationRequest(string dbAlias, int tillId, string oneTimePassword)
        {
            GenericDbCommand cmd = CreateCommand(dbAlias);
            try
            {
                DateTime now = DateTime.Now;
                int newid = cmd.Connection.SelectNextval("AD_TILL_EXECFUNCTION");

                cmd.CommandText = $@"
INSERT INTO ad_till_execfunction (id, till_id, function_code, function_date, parameters) 
VALUES (
  {newid}, 
  {tillId}, 
  {AutoRegistrationFunctionCode}, 
  {SqlHelper.TO_DATE(now, false)}, 
  {SqlHelper.Quote(oneTimePassword)})
";
                cmd.ExecuteNonQuery();
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Returns the one-time password stored by AddAutoRegistrationRequest for the till found by
        /// shop and till code. ExecuteScalar yields the first returned row's value.
        /// </summary>
        public string GetPendingIdentityServiceRegistrationRequestOTP(string dbAlias, string shopCode, string tillCode)
        {

            GenericDbCommand cmd = CreateCommand(dbAlias);
            try
            {
                // get till id
                cmd.CommandText = @"
SELECT t.id 
FROM tills t 
JOIN shops s ON t.shop_id = s.id 
WHERE CAST(t.code AS VARCHAR(20)) = " + SqlHelper.Quote(tillCode) + @" 
  AND CAST(s.code AS VARCHAR(20)) = " + SqlHelper.Quote(shopCode);
                int tillId = SafeConvert.ToInt32(cmd.ExecuteScalar());

                // get till password
                cmd.CommandText = $@"
SELECT parameters FROM ad_till_execfunction
WHERE function_code = {AutoRegistrationFunctionCode}
  AND till_id = {tillId}";
                string info = SafeConvert.ToString(cmd.ExecuteScalar());

                return info;
            }
            finally
            {
                CloseCommand(cmd);
            }
        }

        /// <summary>
        /// Uncached lookup by guid, so registration always checks the current database state rather
        /// than a cached copy.
        /// </summary>
        private DbSSClient GetClientInfoPerDbAlias(GenericDbCommand cmd, string identifier)
        {
            return Fetch(cmd, "t.guid = " + SqlHelper.Quote(identifier));
        }

        /// <summary>
        /// Cached for ten minutes under "alias-tillId". For example, an entry cached at 12:00 is
        /// still returned at 12:10, while at 12:10:01 it is removed and reloaded. A not-found
        /// result with ID 0 is cached too. The lock is held during the query, so concurrent callers
        /// wait on one another.
        /// </summary>
        public DbSSClient GetClientInfoPerDbAlias(string dbAlias, int tillId)
        {
            lock (this._clientInfo)
            {
                var keySet = $"{dbAlias}-{tillId}";

                if (_clientInfo.ContainsKey(keySet))
                {
                    var data = _clientInfo[keySet];

                    if (DateTime.Now.Subtract(data.Key).TotalMinutes <= 10)
                        return data.Value;

                    _clientInfo.Remove(keySet);
                }

                GenericDbCommand cmd = CreateCommand(dbAlias);

                DbSSClient ret;

                try
                {
                    ret = Fetch(cmd, $"t.id = {tillId}");
                }
                finally
                {
                    CloseCommand(cmd);
                }

                _clientInfo.Add(keySet, new KeyValuePair<DateTime, DbSSClient>(DateTime.Now, ret));
                return ret;
            }
        }

        /// <summary>
        /// whereCondition is appended as raw SQL. The join returns a row only when a till with the
        /// matching guid exists. Only the first row is read, and when there is none the returned
        /// object keeps its defaults, including ID 0.
        /// </summary>
        private DbSSClient Fetch(GenericDbCommand command, string whereCondition)
        {
            DbSSClient ret = new DbSSClient();

            command.CommandText = "SELECT sc.id, sc.client_identifier, sc.security_status, sc.security_registration_limit\r\n" +
                                  "FROM ss_clients sc\r\n" +
                                  "JOIN tills t ON sc.client_identifier = t.guid\r\n" +
                                  "WHERE " + whereCondition;
            GenericDataReader reader = command.ExecuteReader();
            if (reader.Read())
            {
                ret.ID = Convert.ToInt32(reader["id"]);
                ret.ClientIdentifier = Convert.ToString(reader["client_identifier"]);
                ret.SecurityStatus = (DbSSClient.SecurityStatuses)Convert.ToInt32(reader["security_status"]);
                if (reader["security_registration_limit"] != DBNull.Value)
                {
                    ret.SecurityRegistrationLimit = Convert.ToDateTime(reader["security_registration_limit"]);
                }
            }
            reader.Close();
            return ret;
        }

        /// <summary>
        /// Gets a list of all the public keys of the client with respect to the db alias it belongs to
        /// </summary>
        /// <param name="dbAlias">The db alias the server install is linked to</param>
        /// <param name="ssClientId">The ss_client table primary key value. Generic identifier for client, till and password</param>
        /// <returns>Returns a list of public keys</returns>
        public IEnumerable<string> GetClientPublicKeys(string dbAlias, int ssClientId)
        {
            lock (this._clientPublicKeys)
            {
                var set = $"{dbAlias}-{ssClientId}";
                if (_clientPublicKeys.ContainsKey(set))
                {
                    var data = _clientPublicKeys[set];
                    if (DateTime.Now.Subtract(data.Key).TotalMinutes <= 10)
                        return data.Value;
                    _clientPublicKeys.Remove(set);
                }

                List<string> list = new List<string>();

                GenericDbCommand cmd = CreateCommand(dbAlias);
                try
                {
                    cmd.CommandText = $@"
SELECT public_key_xml 
FROM ss_client_keys 
WHERE ss_client_id = {ssClientId}
  AND public_key_xml IS NOT NULL 
ORDER BY issue_date DESC";

                    GenericDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        list.Add(Convert.ToString(reader["public_key_xml"]));
                    }
                    reader.Close();
                }
                finally
                {
                    CloseCommand(cmd);
                }

                _clientPublicKeys.Add(set, new KeyValuePair<DateTime, IEnumerable<string>>(DateTime.Now, list));
                return list;
            }
        }

        public string SecurityServiceWebApiUrl(string dbAlias)
        {
            var securitySettings = GetSecurityParametersPerDbAlias(dbAlias);
            return securitySettings?.SecurityWebServiceUrl;
        }

        private const string defaultPathUrlOpenIdConfiguration = "/.well-known/openid-configuration";

        /// <summary>
        /// The cache key is a constant, not tied to any alias. The configuration fetched through
        /// the first factory is therefore reused by every caller until it expires after five
        /// minutes.
        /// </summary>
        public IdentityServiceConfiguration GetIdentityServerConfiguration(System.Func<HttpClient> clientFactory)
        {
            return GetFromCache(IdentityServiceOpenIdConfigurationKey, () => clientFactory.RunAndDispose(c => c.Get<IdentityServiceConfiguration>(defaultPathUrlOpenIdConfiguration)));
        }

        private const string IdentityServiceOpenIdConfigurationKey = "IdentityServiceOpenIdConfigurationKey";
        private const string IdentityServiceJwTksCacheKey = "IdentityServiceJwTksCacheKey";

        /// <summary>
        /// Contains and Add are not atomic, so two threads may both run feed. MemoryCache.Add
        /// leaves an existing entry in place and returns false, so the first stored value wins.
        /// Entries expire five minutes after they are added.
        /// </summary>
        private T GetFromCache<T>(string key, Func<T> feed)
        {
            if (_identityServerCache.Contains(key))
            {
                return (T)_identityServerCache.Get(key);
            }
            else
            {
                var obj = feed();
                _identityServerCache.Add(key, obj, new CacheItemPolicy() { AbsoluteExpiration = DateTime.Now.AddMinutes(5) });
                return obj;
            }
        }

        /// <summary>
        /// Cached under "alias-shop-till" with no expiry. An empty result is stored and reused as
        /// well, so a till added later is not seen under that key until the cache is cleared.
        /// </summary>
        public string GetTillUniqueIdentifier(string dbAlias, string tillCode, string shopCode)
        {
            lock (this._tillUniqueIdentifiers)
            {
                var pk = $"{dbAlias}-{shopCode}-{tillCode}";
                if (_tillUniqueIdentifiers.ContainsKey(pk))
                {
                    return _tillUniqueIdentifiers[pk];
                }
                else
                {
                    var val = Convert.ToString(ExecuteScalar(dbAlias,
                                          "SELECT t.guid \r\n" +
                                          "FROM tills t JOIN shops s ON t.shop_id = s.id \r\n" +
                                          "WHERE CAST(t.code AS VARCHAR(20)) = " + SqlHelper.Quote(tillCode) + "\r\n" +
                                          "AND CAST(s.code AS VARCHAR(20)) = " + SqlHelper.Quote(shopCode)));
                    _tillUniqueIdentifiers.Add(pk, val);
                    return val;
                }
            }
        }

        public JsonWebKey GetIdentityServicePublicKey(Func<HttpClient> clientFactory, string requestUriWellKnownJwks)
        {
            // Only the first key of the key set is used, and it is cached under one constant key
            // for five minutes, like the configuration.
            return GetFromCache(IdentityServiceJwTksCacheKey, () => JsonWebKey.Create(clientFactory.RunAndDispose(client => client.Get<JsonKeys>(requestUriWellKnownJwks).Keys.First().ToString())));
        }

        /// <summary>
        /// Maps each failure kind to its own result. The specific exception types are caught before
        /// the general one, since a general catch placed first would turn them all into Exception.
        /// Tokens must carry the audience "ServerService", an expiry and a signature from the
        /// cached key. A five-minute clock skew is allowed.
        /// </summary>
        public JwtValidationResult ValidateJwt(string signedJwt, string dbAlias)
        {
            if (String.IsNullOrEmpty(signedJwt))
                return JwtValidationResult.NotFound;

            // The trailing slash is trimmed so that joining "/.well-known/openid-configuration"
            // does not produce a double slash. A missing URL is reported as Exception, before any
            // HTTP call is made.
            var baseUrlIdentityServer = SecurityServiceWebApiUrl(dbAlias)?.TrimEnd('/');
            if (string.IsNullOrEmpty(baseUrlIdentityServer))
                return JwtValidationResult.Exception;

            Func<HttpClient> clientFactory = () => baseUrlIdentityServer.CreateClient();

            var ics = GetIdentityServerConfiguration(clientFactory);

            var jwkey = GetIdentityServicePublicKey(clientFactory, ics.JWKSUri);

            var validationParameters = new TokenValidationParameters
            {
                ClockSkew = new TimeSpan(0, 5, 0),
                RequireAudience = true,
                ValidAudience = "ServerService",
                RequireExpirationTime = true,
                RequireSignedTokens = true,
                ValidIssuer = ics.Issuer,
                IssuerSigningKey = jwkey
            };

            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
            SecurityToken validatedToken;
            try
            {
                handler.ValidateToken(signedJwt, validationParameters, out validatedToken);
            }
            catch (SecurityTokenExpiredException)
            {
                return JwtValidationResult.Expired;
            }
            catch (SecurityTokenInvalidAudienceException)
            {
                return JwtValidationResult.AudienceNotValid;
            }
            catch (SecurityTokenInvalidSignatureException)
            {
                return JwtValidationResult.InvalidSignature;
            }
            catch (SecurityTokenInvalidIssuerException)
            {
                return JwtValidationResult.IssuerNotValid;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                return JwtValidationResult.Exception;
            }

            // A token that validated but is not a JwtSecurityToken is reported as NotFound rather
            // than Valid.
            if ((validatedToken is JwtSecurityToken) == false)
                return JwtValidationResult.NotFound;

            return JwtValidationResult.Valid;
        }

        
        /// <summary>
        /// Returning null gives the remoting object an infinite lease, so its caches live until the
        /// application domain unloads.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        
        /// <summary>
        /// Reads only the first row of security_parameters and caches it for ten minutes. With no
        /// row, the URL stays null and the other fields keep their defaults. The result is stored
        /// under the alias exactly as passed, so different spellings of an alias get separate
        /// entries.
        /// </summary>
        public DbSecurityParameters GetSecurityParametersPerDbAlias(string dbAlias)
        {
            lock (this._securityParametersPerDbAlias)
            {
                if (_securityParametersPerDbAlias.ContainsKey(dbAlias))
                {
                    var val = _securityParametersPerDbAlias[dbAlias];
                    if (DateTime.Now.Subtract(val.Key).TotalMinutes <= 10)
                        return val.Value;
                    
                    _securityParametersPerDbAlias.Remove(dbAlias);
                }
                
                DbSecurityParameters ret = new DbSecurityParameters {SecurityWebServiceUrl = null};

                GenericDbCommand cmd = CreateCommand(dbAlias);
                try
                {
                    cmd.CommandText = "SELECT * FROM security_parameters";
                    GenericDataReader reader = cmd.ExecuteReader();
                    if (reader.Read())
                    {
                        ret.ID = Convert.ToInt32(reader["ID"]);
                        ret.SecurityWebServiceUrl = SafeConvert.ToString(reader["security_webservice_url"]);
                        ret.TransactionSigningRequired = SafeConvert.ToBoolean(reader["transaction_signing_required"]);
                    }

                    reader.Close();
                }
                finally
                {
                    CloseCommand(cmd);
                }

                _securityParametersPerDbAlias.Add(dbAlias, new KeyValuePair<DateTime, DbSecurityParameters>(DateTime.Now, ret));
                return ret;
            }
        }
    }
}
