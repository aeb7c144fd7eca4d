/*
 * Gives the order-and-delivery code one gateway to its database, working in one of two modes fixed
 * when the object is built: online, where SQL and record calls go to a front-end server object and
 * an order-and-delivery access service, and offline, where statements are relayed through a
 * concentrator client by database name. Init stores the server, probes it with a trivial query
 * and, on its first success, starts a timer whose MaintenanceConnection callback keeps the links
 * alive and raises or clears IsOnlineWithServerService. Several data methods call
 * ReconnectIfNeeded first and return no data while that flag is down. Order, slot, customer,
 * address and subsidy methods build on the low-level ExecuteNonQuery, ExecuteScalar,
 * SelectDataTable and GetNextSequenceNum calls, which hide the mode switch. Some of them also copy
 * each change into the local database through BL.DB.
 */
using System;
using System.ServiceModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using QUAVORIX.Concentrator;
using QUAVORIX.Concentrator.Client;
using QUAVORIX.Core.Debug;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win.Soap;
using QUAVORIX.Serialization;
using QUAVORIX.FrontEnd.Server;
using System.Collections.Generic;
using QUAVORIX.RemotingHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.DbHelper;
using QUAVORIX.Compression;
using Plugin.OrderAndDelivery.SharedClasses.Address;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Globalization;
using QUAVORIX.FrontEnd.BusinessLogic.Managers;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// One connection context per database name. IsOnline is set only in Init within this class, so
    /// the branch each method takes is fixed for the life of an instance.
    /// IsOnlineWithServerService, in contrast, changes at run time: the maintenance timer and
    /// failing selects update it, and ReconnectIfNeeded reacts to it.
    /// </summary>
    public class DBConnection
    {
        /// <summary>
        /// Either the literal ONLINE marker or the concentrator address handed to
        /// ConcentratorClient. In offline mode the maintenance timer reuses it to build a fresh
        /// client after the status check reports Unavailable.
        /// </summary>
        private string _url;
        /// <summary>
        /// Database name passed to every concentrator call, including relayed statements, selects,
        /// counters and sequences. The online path identifies its target by _dbAlias instead.
        /// </summary>
        protected internal string _dbName;
        /// <summary>
        /// Built by Init and replaced by MaintenanceConnection only in offline mode. In online mode
        /// this class never creates it, so offline-only branches reached in that mode end in their
        /// missing-concentrator messages.
        /// </summary>
        protected ConcentratorClient _concentrator;
        /// <summary>
        /// Front-end database access supplied to Init. It stays null until Init gets past its
        /// online check, and Terminate clears it again, which is why most methods test it before
        /// use.
        /// </summary>
        protected IFrontEndDbAccess _server;
        /// <summary>
        /// Set only by the plain-URI branch of ConnectOnDDbAccess. Keeping it lets a later call to
        /// that branch abort the previous factory before creating a new one.
        /// </summary>
        private ChannelFactory<IOnDDbAccess> factory;
        /// <summary>
        /// Started once by Init on its first success. Its non-null value is what stops Init,
        /// including the calls MaintenanceConnection makes, from starting a second timer. Only
        /// Terminate disposes it.
        /// </summary>
        private Timer _maintenanceConnectionTimer = null;
        /// <summary>
        /// Order-and-delivery access obtained by ConnectOnDDbAccess, as a JSON client, remoting
        /// proxy, WCF channel or in-process instance. GetNextCounter reads from it in online mode,
        /// and MaintenanceConnection keeps retrying the connection while it is null.
        /// </summary>
        protected IOnDDbAccess _ondServer;
        /// <summary>
        /// Alias sent with every _server call. Init sets it from its argument, but
        /// ConnectOnDDbAccess then overwrites it with the alias parsed from a non-empty connection
        /// string.
        /// </summary>
        protected string _dbAlias;
        /// <summary>
        /// True when the URL was the ONLINE marker: statements then go to _server directly. False
        /// means offline mode, where statements are relayed through the concentrator.
        /// </summary>
        public bool IsOnline;
        /// <summary>
        /// Health flag for online mode. MaintenanceConnection sets it from BL.DBM.Online after a
        /// successful re-Init, and it is cleared when a maintenance tick or a paged select throws.
        /// While it is false, ReconnectIfNeeded attempts a reconnect, and ExecuteScalar,
        /// SelectDataTable, SelectScalar and InsertRecord return no result.
        /// </summary>
        public bool IsOnlineWithServerService
        {
            get;
            set;
        }
        /// <summary>
        /// Raised by Terminate so that a timer callback already queued returns at once instead of
        /// working on fields that have just been cleared.
        /// </summary>
        private bool _isShutDown;

        /// <summary>
        /// Only records the settings. Init must still be called with a server before any online
        /// data access can succeed.
        /// </summary>
        public DBConnection(string DBName, string url, BLogic bl = null)
        {
            Init(DBName, url, bl);
        }

        /// <summary>
        /// Creates DBConnection with special behavior related to isDefaultConfiguration parameter
        /// </summary>
        /// <param name="DBName"></param>
        /// <param name="url"></param>
        /// <param name="isDefaultConfiguration">if it is set to true, the disabling of OND configuration and IsOnline feature is disabled.</param>
        public DBConnection(string DBName, string url, bool isDefaultConfiguration, BLogic bl = null)
        {
            // With isDefaultConfiguration true, the URL argument is ignored and the instance is
            // always in online mode.
            Init(DBName, url, bl, isDefaultConfiguration);
        }

        /// <summary>
        /// Business logic used for the connection manager (BL.DBM), the local database (BL.DB) and
        /// reconnects. Online Init reads BL.DBM without a null check, so online instances need it
        /// set before Init is called.
        /// </summary>
        public BLogic BL;

        /// <summary>
        /// Makes no connection. The mode test upper-cases the URL, so "online" and "Online" both
        /// select online mode. A null URL throws at ToUpper unless isDefaultConfiguration replaces
        /// it.
        /// </summary>
        private void Init(string DBName, string url, BLogic bl = null, bool isDefaultConfiguration = false)
        {
            BL = bl;
            _dbName = DBName;
            _url = isDefaultConfiguration ? "ONLINE" : url;
            _isShutDown = false;
            IsOnline = _url.ToUpper() == "ONLINE";
        }

        public void Terminate()
        {
            if (_maintenanceConnectionTimer != null)
            {
                _maintenanceConnectionTimer.Dispose();
                // The shutdown flag is raised only when a timer existed, since without a timer
                // there is no callback that needs stopping.
                _isShutDown = true;
            }

            // Once the references are cleared, online calls fail their null-server checks and
            // offline calls report a missing concentrator until Init runs again.
            _concentrator = null;
            _server = null;
            _ondServer = null;
        }

        /// <summary>
        /// Chooses the transport for _ondServer from the server URI parsed out of the connection
        /// string. A null or empty string skips parsing and leaves the URI empty, which leads to
        /// the in-process branch; MaintenanceConnection calls it that way. If no branch assigns a
        /// value, _ondServer keeps whatever it already held.
        /// </summary>
        private void ConnectOnDDbAccess(string connectionString)
        {
            string serverURI = "";
            bool useSSL = false;
            int port = -1;
            if (!string.IsNullOrEmpty(connectionString))
            {
                // Normalization returns the alias, URI, SSL flag and port through out parameters,
                // so _dbAlias is replaced here with the value held in the connection string.
                UriHelper.NomalizeConnectionString(connectionString, out this._dbAlias, out serverURI, out useSSL, out port);
                Trace.Trc("Connection String: {0}, DbAlias: {1}, serverURI: {2}", connectionString, this._dbAlias, serverURI);
            }

            if (!string.IsNullOrWhiteSpace(serverURI))//GAB-Quavorix-30290 Check if it is local
            {
                if (serverURI.StartsWith("jhttp"))
                {
                    string url = serverURI.Substring(1) + VersionHelper.AddVersion("/QUAVORIX.OrderAndDeliveryRPC/");
                    Trace.Trc("Connected to the OND JSON DBAccess service at {0}", url);
                    _ondServer = new OnDJsonDbAccess(url);

                }
                else if (serverURI.StartsWith("tcp"))
                {
                    Trace.Trc("Connected to the OND server at {0}", serverURI);
                    // The client channel is registered first, with the parsed SSL flag and port,
                    // so the remoting proxy created on the next line can reach the tcp endpoint.
                    ChannelHelper.CreateClientChannel(serverURI, useSSL, port);
                    _ondServer = (IOnDDbAccess)Activator.GetObject(typeof(IOnDDbAccess), serverURI + "/QUAVORIX.OrderAndDelivery.DbAccess");
                }
                else
                {
                    // Any other non-empty URI, including a plain http one, is treated as a WCF
                    // endpoint. The test order matters: jhttp is checked before this fallback.
                    string url = serverURI + VersionHelper.AddVersion("/QUAVORIX.OrderAndDelivery.DbAccess/");
                    Trace.Trc("Connected to the OND WCF DBAccess service at {0}",url);
                    // Each instance keeps its own channel factory; a reconnect closes the previous one.
                    factory?.Abort();
                    factory = ChannelFactoryHelper.CreateChannelFactory<IOnDDbAccess>(url, useSSL);
                    _ondServer = factory.CreateChannel();
                }
            }
            else if( BL != null && BL.DB.ContextTrace == null )
            {
                // The in-process route is taken only when a business-logic object is present and
                // its database has no context trace. If either condition fails, _ondServer is left
                // unchanged.
                Trace.Trc("Connected to the Local OrderAndDelivery DBAccess service");
                // The plugin assembly is looked for beside the process's entry assembly, not in
                // the current working directory.
                var startLocation = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

                if (!string.IsNullOrEmpty(startLocation))
                {
                    var _ondAssemblyName = (startLocation.Trim() + @"\OrderAndDelivery.ServicePlugin.dll");
                    if (File.Exists(_ondAssemblyName))
                    {
                        var ondAssembly = Assembly.LoadFile(_ondAssemblyName);
                        // If the type name is not found, GetType returns null and CreateInstance
                        // throws. Init and MaintenanceConnection both catch and log that
                        // exception.
                        var ondTypes = ondAssembly.GetType("OrderAndDelivery.ServicePlugin.OnDDbAccess");

                        //den Modul erstellen
                        _ondServer = (IOnDDbAccess)Activator.CreateInstance(ondTypes);                      
                    }
                }
            }
        }

        /// <summary>
        /// Connects to the given server and, in offline mode, to the concentrator. Returns true
        /// when either the server probe or the concentrator status succeeds. In online mode, a
        /// connection manager that reports offline makes the method return false before anything is
        /// stored. The first true result also starts the maintenance timer.
        /// </summary>
        public bool Init(IFrontEndDbAccess server, String dbAlias, string connectionString)
        {
            bool success = false;
            try
            {
                if (server != null)
                {
                    // This check runs before any field is assigned, so an early false leaves the
                    // previous _server and alias in place.
                    if (IsOnline && !BL.DBM.Online)
                    {
                        return false;
                    }

                    _server = server;
                    _dbAlias = dbAlias;
                    try
                    {
                        // If connecting the OnD access throws, the catch below logs it and the
                        // probe is skipped, leaving success false.
                        ConnectOnDDbAccess(connectionString);

                        // Success means only that the probe returned a table. The probe uses the
                        // alias passed in, which can differ from _dbAlias after ConnectOnDDbAccess
                        // has parsed the connection string.
                        success = _server.SelectDataTable(dbAlias, "SELECT 1 FROM dual") != null; //GAB-QUAVORIX-31787
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex);
                    }
                }
                // Offline mode builds a new concentrator client on every call. This block can only
                // turn success to true, never back to false, so offline success means either the
                // server probe or the concentrator answered.
                if (!IsOnline)
                {
                    _concentrator = new ConcentratorClient(_url);
                    ServerStatuses status;
                    string msg = "";
                    if (_concentrator.GetServerStatus(out status, out msg))
                    {
                        // The status is used only when GetServerStatus itself returns true, and
                        // then any value other than Unavailable counts as reachable.
                        if (status != ServerStatuses.Unavailable)//GAB-QUAVORIX-31787 we check the status if comes from central db
                        {
                            success = true;
                        }
                    }
                }
                return success;
            }
            finally // in CICO that function could never be called again, thus the timer is never (re)created, that's why we need to also try (re)create it in the finally block
            {
                // Running in finally makes the check apply to every return path. The callback
                // first runs after 30 000 ms and then every 20 000 ms, and the null test keeps one
                // timer per instance.
                if (success && _maintenanceConnectionTimer == null)
                {
                    _maintenanceConnectionTimer = new Timer(MaintenanceConnection, null, 30000, 20000);
                }
            }
        }

        /// <summary>
        /// Timer callback that keeps the links alive. Synchronized locks on the instance, so a slow
        /// tick delays the next one instead of running beside it. Online with the service flag up,
        /// it pings the server and retries the in-process OnD connection if that is missing. Online
        /// with the flag down, it re-runs Init with the connection manager's current server, alias
        /// and connection string. Offline, it rebuilds the concentrator client when the status
        /// reports Unavailable.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void MaintenanceConnection(object state)
        {
            try
            {
                if (_isShutDown)
                {
                    Trace.Trc("************ MaintenanceConnection Thread is forcibly closed ************");
                    return;
                }
                if (IsOnline)
                {
                    if (_server != null)
                    {
                        if (IsOnlineWithServerService)
                        {
                            // A ping result other than 1 does nothing here. Only a missing OnD
                            // access triggers a reconnect, and passing null sends
                            // ConnectOnDDbAccess straight to its in-process branch.
                            if (SafeConvert.ToInt32(_server.ExecuteScalar(_dbAlias, "SELECT 1 FROM dual")) == 1 && _ondServer == null)
                            {
                                //GAB-QUAVORIX-31788
                                ConnectOnDDbAccess(null);
                            }
                        }
                        else if (BL != null)
                        {
                            // The server object is taken fresh from the connection manager on
                            // every tick, so a server it has replaced in the meantime is picked
                            // up.
                            IFrontEndDbAccess currentServer = BL.DBM.Server;

                            // A false result leaves the flag down, so the next tick tries again.
                            // On success the server connection is checked once more, and the
                            // manager's Online value becomes the new flag.
                            if (Init(currentServer, BL.DBM.DbAlias, BL.DBM.ConnectionString))
                            {
                                BL.DBM.CheckServerConnection(BL, ref BL.CurrentTransaction, false, false);
                                IsOnlineWithServerService = BL.DBM.Online;
                            }
                        }
                    }
                }
                else
                {
                    ServerStatuses status;
                    string msg;
                    // The client is replaced only when the status call fails and reports
                    // Unavailable. A failed call with any other status keeps the old client.
                    if (!_concentrator.GetServerStatus(out status, out msg))
                    {
                        if (status == ServerStatuses.Unavailable)
                        {
                            _concentrator = new ConcentratorClient(_url);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Aborts and interrupts on the timer thread are reset so later ticks keep running,
                // unless Terminate has already asked for shutdown, in which case the callback just
                // returns.
                if (ex is ThreadAbortException ||
                    ex is ThreadInterruptedException)
                {
                    Trace.Trc("************ MaintenanceConnection Thread was aborted or interrupted ************");
                    if (_isShutDown)
                    {
                        Trace.Trc("************ MaintenanceConnection Thread is forcibly closed ************");
                        return;
                    }
                    Thread.ResetAbort();
                }
                else
                {
                    // Any other failure clears the service flag. The next tick then takes the
                    // re-Init branch, and ReconnectIfNeeded starts asking the manager to
                    // reconnect.
                    IsOnlineWithServerService = false;
                    Trace.LogException(ex);
                }

            }
        }

        /// <summary>
        /// Upsert in two statements. The update is accepted only when it touches exactly one row;
        /// zero rows or more than one runs the insert, which must itself affect exactly one row.
        /// Example: an update matching 0 rows followed by an insert of 1 row returns true. A
        /// failing update returns false without trying the insert.
        /// </summary>
        public bool UpdateOrInsertQuery(string sqlUpdate, bool alsoOnCentralDB, string sqlInsert, out string errorMsg)
        {
            int affectedRows = 0;
            if (ExecuteNonQuery(sqlUpdate, alsoOnCentralDB, out affectedRows, out errorMsg))
            {
                if (affectedRows == 1)
                {
                    return true;
                }
                else
                {
                    if (ExecuteNonQuery(sqlInsert, alsoOnCentralDB, out affectedRows, out errorMsg))
                    {
                        return affectedRows == 1;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Shorthand that never mirrors the statement into the local database.
        /// </summary>
        public bool ExecuteNonQuery(string sql, bool alsoOnCentralDB, out int recordAffected, out string errorMsg)
        { return ExecuteNonQuery(sql, alsoOnCentralDB, false, out recordAffected, out errorMsg); }

        /// <summary>
        /// Normally set to true, but if an exception is thrown during the startup where it fails to reconnect, it should be set to false, in such a way that at the next update of an order it will retry to connect
        /// </summary>
        public bool TryToRecconnectToServerServiceIfNeeded { get; set; }

        /// <summary>
        /// Asks the connection manager for an immediate reconnect only in online mode, only while
        /// the service flag is down, and only when the retry property allows it. Any exception is
        /// swallowed, so the calling data method carries on and fails on its own checks. The
        /// transaction passed by ref is a throwaway null local.
        /// </summary>
        private void ReconnectIfNeeded()
        {
            if (IsOnline && !IsOnlineWithServerService && TryToRecconnectToServerServiceIfNeeded)
            {
                try
                {
                    Transaction tmp = null;
                    BL.DBM.ReconnectServerImmediate(BL, ref tmp);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Routes a statement by mode. Online, it runs on _server and optionally on the local
        /// database. Offline, the server step is a no-op, the local database runs only when
        /// alsoOnCentralDB and alsoOnLocalDB are both set, and the concentrator relay decides the
        /// result. Example, offline with both flags true: the local database runs first, then the
        /// concentrator.
        /// </summary>
        public bool ExecuteNonQuery(string sql, bool alsoOnCentralDB, bool alsoOnLocalDB, out int recordAffected, out string errorMsg)
        {
            recordAffected = 0;
            errorMsg = "";

            ReconnectIfNeeded();

            // KDT-76317 regardless from the concentrator availability, we should do the ExecuteNonQuery against the local database, so that this contains up-to-date data.
            if (IsOnline | alsoOnCentralDB)
            {
                // The inner overload returns true even when the server threw, placing the message
                // in errorMsg instead, so the error text is checked separately on the next line.
                if (!ExecuteNonQuery(sql, out recordAffected, out errorMsg)) { return false; }
                if (!string.IsNullOrEmpty(errorMsg)) { return false; }
                // The local copy runs only after the server accepted the statement, and its result
                // is not examined.
                if (alsoOnLocalDB)
                    BL.DB.ExecuteNonQuery(sql);
            }

            // Online mode stops here, so the concentrator is reached only offline.
            if (IsOnline) { return true; }

            // If we are not online, we have to update the concentrator, that will relay the update to the central database.
            return ExecuteNonQueryOnConcentrator(sql, ref recordAffected, out errorMsg);
        }

        /// <summary>
        /// Relays a statement through the concentrator after a status check. recordAffected is
        /// taken by ref but overwritten by the relay call. Returns false when no client exists or
        /// when the status call fails with Unavailable; otherwise the relay's own result is
        /// returned.
        /// </summary>
        internal bool ExecuteNonQueryOnConcentrator(string sql, ref int recordAffected, out string errorMsg)
        {
            if (_concentrator == null)
            {
                errorMsg = Trl.T("Error getting data from Concentrator.\nPlease check the Concentrator service.");
                Trace.Trc(errorMsg);
                return false;
            }

            bool connectionFailure = false;
            ServerStatuses status;
            if (!_concentrator.GetServerStatus(out status, out errorMsg))
            {
                if (status == ServerStatuses.Unavailable)
                {
                    connectionFailure = true;
                }
            }
            // A status message is traced even when the status itself was acceptable.
            if (errorMsg != "") Trace.Trc(errorMsg);

            if (connectionFailure)
            {
                errorMsg = Trl.T("Local shop is not properly connected to the DB.\nOperation aborted.");
                return false;
            }

            // The database name, not the alias, identifies the target on the concentrator side.
            return _concentrator.ExecuteNonQuery(_dbName, sql, true, out recordAffected, out errorMsg);
        }

        /// <summary>
        /// Server-only execution. Offline it does nothing and reports success with zero rows, which
        /// the routing overload relies on. Exceptions from the server are caught: errorMsg carries
        /// the message, but the method still returns true, so callers must test errorMsg.
        /// </summary>
        public bool ExecuteNonQuery(string sql, out int recordAffected, out string errorMsg)
        {
            recordAffected = 0;
            errorMsg = "";
            if (!IsOnline) { return true; }

            ReconnectIfNeeded();

            if (_server == null)
            {
                errorMsg = Trl.T("Error getting data from Server.\nPlease check the local shop connection.");
                Trace.Trc(errorMsg);
                return false;
            }
            try
            {
                // The row count comes straight from the server. When the call throws, it stays 0.
                recordAffected = _server.ExecuteNonQuery(_dbAlias, sql);
            }
            catch (Exception exc)
            {
                errorMsg = exc.Message;
                Trace.LogException(exc);
            }
            return true;
        }

        /// <summary>
        /// In online mode no concentrator is consulted: the method returns true with serverStatus
        /// left at Unavailable, so callers in that mode should read the return value rather than
        /// the status. Offline, it returns false when there is no client or when the status call
        /// fails with Unavailable.
        /// </summary>
        public bool GetConcentratorStatus(out ServerStatuses serverStatus, out string errorMsg)
        {
            serverStatus = ServerStatuses.Unavailable;
            errorMsg = "";

            if (!IsOnline)
            {
                if (_concentrator == null)
                {
                    errorMsg = "Error getting data from Concentrator.\nPlease check the Concentrator service.";
                    Trace.Trc(errorMsg);
                    return false;
                }

                if (!_concentrator.GetServerStatus(out serverStatus, out errorMsg))
                {
                    if (serverStatus == ServerStatuses.Unavailable)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Inserts a record on the server and returns its positive result, which
        /// InsertRecordInCentralAndLocalDB treats as the new id. It works only with a server, in
        /// online mode and with the service flag up. Otherwise it returns 0 with a message, which
        /// also happens in online mode while the service is down. The reconnect attempt runs before
        /// the flag is tested.
        /// </summary>
        public int InsertRecord(LocalDBClassBase record, out string errorMessage, bool nonStandardFields = false)
        {
            errorMessage = string.Empty;
            ReconnectIfNeeded(); // KDT-85091
            if (_server != null && IsOnline && IsOnlineWithServerService) //GAB-KDT-58606 Check if we are not online with server service
            {
                // KDT-86376
                int insertResult = _server.InsertRecord(_dbAlias, record, nonStandardFields);
                // Any result of 0 or below is reported as a failed insert, so callers can test for
                // a positive id.
                if (insertResult <= 0)
                {
                    errorMessage = Trl.T("Unable to insert the order in the DB");
                    return 0;
                }

                return insertResult;
            }

            errorMessage = Trl.T("InsertRecord function is not available when using concentrator");
            return 0;
        }

        /// <summary>
        /// This overload passes true for nonStandardFields, while InsertRecord defaults to false.
        /// </summary>
        public bool UpdateRecord(LocalDBClassBase record)
        {
            return UpdateRecord(record, true);
        }

        /// <summary>
        /// Unlike InsertRecord, it needs only a server object, not online mode or the service flag.
        /// </summary>
        public bool UpdateRecord(LocalDBClassBase record, bool nonStandardFields)
        {
            if (_server != null)
            {
                ReconnectIfNeeded();
                return _server.UpdateRecord(_dbAlias, record, nonStandardFields);
            }
            Trace.Trc("UpdateRecord function is not available when using concentrator");
            return false;
        }

        /// <summary>
        /// Returns the first column of the first row, or null when there is no row. Online with a
        /// server, it reads through _server.SelectDataTable and returns null while the service flag
        /// is down; exceptions are caught and their message is returned in errorMsg. Every other
        /// case, including online mode without a server, takes the concentrator path.
        /// </summary>
        public object ExecuteScalar(string sql, out string errorMsg)
        {
            errorMsg = "";
            if (IsOnline && _server != null)
            {
                // we manage the execption so we can ignore the failed connection and try to reconnect next time
                ReconnectIfNeeded();

                // Checked after the reconnect attempt, so a reconnect that restored the flag lets
                // this call proceed.
                if (!IsOnlineWithServerService)//GAB-QUAVORIX-31788
                {
                    return null;
                }

                if (_server != null)
                {
                    try
                    {
                        var dt = _server.SelectDataTable(_dbAlias, sql);
                        if (dt != null && dt.Rows.Count > 0)
                            return dt.Rows[0][0];
                        return null;
                    }
                    catch (Exception ex)
                    {
                        errorMsg = ex.Message;
                        Trace.LogException(ex);
                        Trace.TrcFull("Error while updating order. SQL: {0}", sql);
                        return null;
                    }
                }
                else
                {
                    Trace.TrcFull("Server not available");
                    return null;
                }                
            }
            else
            {
                if (_concentrator == null)
                {
                    errorMsg = "Error getting data from Concentrator.\nPlease check the Concentrator service.";
                    Trace.Trc(errorMsg);
                    return false;
                }

                bool connectionFailure = false;
                ServerStatuses status;
                if (!_concentrator.GetServerStatus(out status, out errorMsg))
                {
                    if (status == ServerStatuses.Unavailable)
                    {
                        connectionFailure = true;
                    }
                }

                if (connectionFailure)
                {
                    return false;
                }

                // The status text is traced only after the connection test has passed.
                if (errorMsg != "") Trace.Trc(errorMsg);
                System.Data.DataTable dataTable;
                // The relay result, the table and its row count must all be good; otherwise null
                // is returned.
                if (_concentrator.SelectDataTable(_dbName, sql, out dataTable, out errorMsg)
                    && dataTable != null && dataTable.Rows.Count > 0)
                    return dataTable.Rows[0][0];
                return null;
            }
        }

        /// <summary>
        /// Selects the desired part of a DataTable.
        /// </summary>
        /// <param name="sql">SQL Select prepared to be used with subqueries of limit type</param>
        /// <param name="pageInitialRow">Page Initial index starting from 0</param>
        /// <param name="queryPageSize">Query page size</param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public System.Data.DataTable SelectDataTable(string sql, int pageInitialRow, int queryPageSize, out string errorMsg)
        {
            // Online, this needs a server and the service flag, and pages through
            // SelectDataTableWithPaging starting at pageInitialRow. Offline, the concentrator
            // receives the SQL as given, so paging is up to the statement itself.
            errorMsg = "";
            if (IsOnline)
            {
                ReconnectIfNeeded();
                try
                {
                    if (_server == null || !IsOnlineWithServerService)//GAB-QUAVORIX-31788 Check if we are not online with server service
                    {
                        errorMsg = Trl.T("Error getting data from Server.\nPlease check the local shop connection.");
                        Trace.Trc("Error getting data from Server. Server instance is null.");
                        return null;
                    }
                    return _server.SelectDataTableWithPaging(_dbAlias, sql, pageInitialRow, queryPageSize);
                }
                catch (Exception ex)
                {
                    errorMsg = ex.Message;
                    Trace.LogException(ex);
                    Trace.TrcFull("Error while updating order. SQL: {0}", sql);

                    //GAB-QUAVORIX-31788
                    errorMsg = Trl.T("The till is offline from the central DB");
                    // The connection manager is told to go offline, skipped when BL is null.
                    // Clearing the flag on the next line then lets ReconnectIfNeeded try again on
                    // the next call.
                    BL?.DBM.GoOffline(BL, ex); // GAB-76338
                    IsOnlineWithServerService = false;
                    return null;
                }
            }
            else
            {
                if (_concentrator == null)
                {
                    errorMsg = Trl.T("Error retrieving data.\nThe Order & Delivery service is not reachable.");
                    Trace.Trc(errorMsg);
                    return null;
                }

                bool connectionFailure = false;
                ServerStatuses status;
                if (!_concentrator.GetServerStatus(out status, out errorMsg))
                {
                    if (status == ServerStatuses.Unavailable)
                    {
                        connectionFailure = true;
                    }
                }

                if (connectionFailure)
                {
                    errorMsg = Trl.T("Error retrieving data.\nThe Order & Delivery service is not reachable.");
                    return null;
                }

                DataTable dataTable;
                // pageInitialRow and queryPageSize are not passed on. The whole result comes back,
                // and a relay failure shows only in errorMsg and in a null table.
                _concentrator.SelectDataTable(_dbName, sql, out dataTable, out errorMsg);
                if (errorMsg != "") Trace.Trc(errorMsg);
                return dataTable;
            }
        }

        /// <summary>
        /// Unpaged select: calls the paging overload from row 0 with Int32.MaxValue as page size,
        /// which means every row. Online with the flag down, it returns null with the offline
        /// message before the paging overload and its reconnect attempt are reached.
        /// </summary>
        public System.Data.DataTable SelectDataTable(string sql, out string errorMsg)
        {
            System.Data.DataTable result = null;

            if (IsOnlineWithServerService || !IsOnline)
            {
                result = SelectDataTable(sql, 0, Int32.MaxValue, out errorMsg);
            }
            else
            {
                errorMsg = Trl.T("The till is offline from the central DB");
            }

            return result;
        }

        /// <summary>
        /// Returns the scalar converted to int. It gives 0 both when the value is 0 and when the
        /// till is offline, so errorMsg is what tells the two apart. The reconnect attempt runs
        /// before the flag is checked.
        /// </summary>
        public int SelectScalar(string sql, out string errorMsg)
        {
            int result = 0;
            errorMsg = string.Empty;
            ReconnectIfNeeded();

            if (!IsOnlineWithServerService && IsOnline)
            {
                errorMsg = Trl.T("The till is offline from the central DB");
                return result;
            }

            return SafeConvert.ToInt32(_server.ExecuteScalar(_dbAlias, sql));
        }

        /// <summary>
        /// Online, the counter comes from the order-and-delivery access (_ondServer), not from
        /// _server. If that object was never connected, the call throws, which lands in the catch
        /// and returns false with the message. Offline, the concentrator is asked for the counter
        /// by database name.
        /// </summary>
        public bool GetNextCounter(string counterIdentifier, int maxValue, out int nextValue, out string errorMessage)
        {
            nextValue = 0;

            if (IsOnline)
            {
                ReconnectIfNeeded();

                try
                {
                    _ondServer.GetNextCounter(_dbAlias, counterIdentifier, maxValue, out nextValue);
                    errorMessage = "";
                    return true;
                }
                catch (Exception exc)
                {
                    errorMessage = exc.Message;
                    Trace.LogException(exc);
                    return false;
                }
            }
            else
            {
                if (_concentrator == null)
                {
                    errorMessage = Trl.T("Error getting data from Concentrator.\nPlease check the Concentrator service.");
                    Trace.Trc("Error getting data from Concentrator.\nPlease check the Concentrator service.");
                    return false;
                }
                return _concentrator.GetNextCounter(_dbName, counterIdentifier, maxValue, out nextValue, out errorMessage);
            }
        }

        /// <summary>
        /// sequenceNum stays -1 on any failure. Online, the next value comes from
        /// _server.GetNextVal with the alias; offline, from the concentrator. The offline insert
        /// paths in this class call it to obtain their id before building INSERT statements.
        /// </summary>
        public bool GetNextSequenceNum(string tableName, out int sequenceNum, out string errorMessage)
        {
            sequenceNum = -1;
            if (IsOnline)
            {


                ReconnectIfNeeded();

                try
                {
                    if (_server != null)
                    {
                        Trace.TrcFull("GetNextSequenceNum for table " + tableName);
                        sequenceNum = _server.GetNextVal(_dbAlias, tableName);
                        Trace.TrcFull("GetNextSequenceNum finished");
                        errorMessage = "";
                        return true;
                    }

                    errorMessage = Trl.T("Error getting data from Server.\nPlease check the local shop connection.");
                    Trace.Trc(errorMessage);
                    return false;
                }
                catch (Exception exc)
                {
                    errorMessage = exc.Message;
                    Trace.LogException(exc);
                    return false;
                }
            }
            else
            {
                if (_concentrator == null)
                {
                    errorMessage = Trl.T("Error getting data from Concentrator.\nPlease check the Concentrator service.");
                    Trace.Trc(errorMessage);
                    return false;
                }
                return _concentrator.GetNextSequenceNum(_dbName, tableName, out sequenceNum, out errorMessage);
            }
        }

        /// <summary>
        /// Reads only from the local database. A result that converts to 0 triggers the fallback to
        /// the order-type map in OnDUtils, and 0 from both gives null. Example: till 3, order type
        /// 2, no row and a map entry 2 → 5 loads price level 5.
        /// </summary>
        public DbPricelevel GetPriceLevelTillByOrderType(int tillId, int orderType, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                int priceLevelId = SafeConvert.ToInt32(BL.DB.ExecuteScalar("SELECT pricelevel_id FROM ond_till_prclvl_ot WHERE till_id = " + tillId + " AND order_type = " + orderType));

                if (priceLevelId == 0 && OnDUtils.OrderTypePriceLevelParameters != null && OnDUtils.OrderTypePriceLevelParameters.ContainsKey((OrderTypes)orderType))
                {
                    priceLevelId = OnDUtils.OrderTypePriceLevelParameters[(OrderTypes)orderType];
                }

                if (priceLevelId == 0)
                {
                    return null;
                }

                return BL.DB.GetPricelevelByID(priceLevelId);
            }
            catch (Exception exc)
            {
                errorMsg = exc.Message;
                Trace.LogException(exc);
                Trace.TrcFull("Error while retrieving price level by order type.");
                return null;
            }
        }

        /// <summary>
        /// Returns -1 for an error text, an exception, or an id of 0 or below, so callers only need
        /// to test for a positive value.
        /// </summary>
        public int GetTransOrderIDByGUID(string guid, out string errorMessage)
        {
            errorMessage = ""; string sql = "";
            try
            {
                int retVal = SafeConvert.ToInt32(ExecuteScalar("SELECT id FROM ond_transactions WHERE guid = " + SqlHelper.Quote(guid), out errorMessage));//GAB-QUAVORIX-31787

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    return -1;//GAB-QUAVORIX-31787
                }

                if (retVal > 0)
                {
                    return retVal;
                }
                return -1;
            }
            catch (Exception exc)
            {
                Trace.TrcFull("Error while updating order. SQL: {0}\n{1}", sql, exc.Message);
                errorMessage = exc.Message;
                return -1;
            }
        }

        /// <summary>
        /// Writes the changed order back to ond_transactions and, only when a row was updated,
        /// rewrites its addresses and production-center rows. Any exception is caught into
        /// errorCode and gives false.
        /// </summary>
        public bool UpdateOrder(BLogic bl, Transaction transaction, int shopId, int transOrderId, out ErrorCode errorCode, OrderStatuses? expectedOldStatus = null)
        {
            errorCode = ErrorCode.Init();

            try
            {
                if (transOrderId <= 0)
                {
                    string errorMessage;
                    // A missing id is resolved through the GUID of the transaction's first
                    // TransOrder item. If that also fails, the method returns false without
                    // setting errorCode.
                    transOrderId = GetTransOrderIDByGUID(transaction.GetFirstItemOf<TransOrder>().Guid, out errorMessage);
                }

                if (transOrderId <= 0)
                {
                    return false;
                }

                var transOrder = OnDUtils.GetTransOrder(transaction);
                
                if(transOrder == null)
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.OrderNotFoundTransaction);
                    return false;
                }

                // If the stored status differs from the expected one, the in-memory order takes
                // the stored status, so this update writes that status back instead of the
                // caller's. Example: expected status A but stored Deleted means the order is saved
                // as Deleted. A status that cannot be read leaves the order unchanged.
                if (expectedOldStatus.HasValue) // e.g. to prevent from CANC order being updated by the ONLA agent
                {
                    OrderStatuses? currentDBStatus = GetCurrentOrderStatus(transOrderId);
                    if (currentDBStatus.HasValue)
                    {
                        if (currentDBStatus.Value != expectedOldStatus.Value)
                        {
                            transOrder.OrderStatus = currentDBStatus.Value;
                        }
                    }
                }

                //update ond_transactions
                string sql;
                int rowsAffected;

                // Online, the whole record goes through UpdateRecord, with the result reduced to 1
                // or 0 rows. Offline, a SQL UPDATE is relayed.
                if (IsOnline)
                {
                    ReconnectIfNeeded();

                    var record4Update = OnDUtils.GetOndTransactionsUpdateRecord(bl, transOrder, shopId, transOrderId);
                    rowsAffected = UpdateRecord(record4Update) ? 1 : 0;
                }
                else
                {
                    sql = OnDUtils.GetOndTransactionsUpdateSql(BL, transOrder, transOrderId);

                    // alsoOnCentralDB is false, so offline the statement goes only to the
                    // concentrator. The error text is written into the sql variable, which the
                    // error code then carries.
                    if (!ExecuteNonQuery(sql, false, out rowsAffected, out sql))
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorUpdateRecordToTable).Params("ond_transactions").AddOnlyTrcFull(sql);
                        return false;
                    }
                }
                bool res = rowsAffected > 0;


                // Dependent rows are touched only when ond_transactions changed. An update that
                // matched nothing returns false with no further writes.
                if (rowsAffected > 0)
                {
                    // delivery and invoice addresses
                    if (!UpdateOrderDeliveryAddresses(transOrder, out errorCode))
                    {
                        return false;
                    }

                    if (!ManageOndProductionCenters(transOrderId, transOrder, out errorCode))
                    {
                        return false;
                    }
                }

                return res;
            }
            catch (Exception ex)
            {
                Trace.TrcFull("Error while updating order.\n{0}", ex.Message);
                errorCode.SetException(ex);
                return false;
            }

        }

        /// <summary>
        /// Online, a status that converts to 0 or less gives null. Offline, any value that is
        /// neither null nor DBNull is cast, including 0. Errors from ExecuteScalar are not
        /// reported.
        /// </summary>
        public OrderStatuses? GetCurrentOrderStatus(int transOrderID)
        {
            if (IsOnline)
            {
                var orderStatusInDB = SafeConvert.ToInt32(ExecuteScalar($"SELECT status FROM ond_transactions WHERE id = {transOrderID}", out var errorMessage));
                if (orderStatusInDB > 0)
                {
                    return (OrderStatuses)orderStatusInDB;
                }
            }
            else
            {
                var orderStatusInDBAlias = ExecuteScalar($"SELECT status FROM ond_transactions WHERE id = {transOrderID}", out var errorMessage);
                if (orderStatusInDBAlias != null && orderStatusInDBAlias != DBNull.Value)
                {
                    return (OrderStatuses)SafeConvert.ToInt32(orderStatusInDBAlias);
                }
            }

            return null;
        }

        /// <summary>
        /// One order as loaded by GetShopOrdersForDayTimeSlots: its id, total preparation weight
        /// and type, plus one production-center entry per joined row.
        /// </summary>
        public class TimeSlotOrder
        {
            public int Id;
            public decimal PreparationWeight;

            public OrderTypes orderType;
            public List<ProductionCenterOrder> ProductionCenterOrders = new List<ProductionCenterOrder>();
        }

        /// <summary>
        /// Weight an order places on one production center, summed per center in
        /// GetSlotAvailability.
        /// </summary>
        public class ProductionCenterOrder
        {
            public int Id;
            public decimal PreparationWeight;
        }

        /// <summary>
        /// One summed block from ond_slot_blocked_values. A ProductionCenterId of 0 marks a block
        /// on the slot as a whole, counted against its order type; any other id is counted against
        /// that center.
        /// </summary>
        public class SlotBlockedValue
        {
            public int ProductionCenterId;
            public decimal Value;
            public int OrderType;
        }

        /// <summary>
        /// Inserts a new order into ond_transactions and then its addresses and production-center
        /// rows. The full transaction is stored as XML, compressed and Base64-encoded, which is the
        /// form GetOldTransaction reads back. ondTransactionId receives the server's result online
        /// or the sequence value offline, and a value of 0 or less means no order was created.
        /// </summary>
        public bool InsertOrder(BLogic bl, Transaction transaction, int shopId, out int ondTransactionId, out ErrorCode errorCode)
        {
            ondTransactionId = 0;
            errorCode = ErrorCode.Init();

            try
            {
                var transOrder = OnDUtils.GetTransOrder(transaction);

                if (transOrder == null)
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.OrderNotFoundTransaction);
                    return false;
                }

                //insert ond_transactions
                var currentTime = DateTime.Now;
                // Shop-local time is the machine clock shifted by the shop's offset in hours, and
                // it is stored as the last-update time. The creation time uses the unshifted
                // clock. Example: 10:00 with an offset of -1 gives 09:00.
                DateTime shopCurTime = currentTime.AddHours(OnDUtils.GetShopTimeZoneOffset(bl.DB, shopId));

                string compressedOndTransaction = Convert.ToBase64String(CompressionHelper.CompressObject(new QUAVORIX.Serialization.XMLs.Serializator().SerializeToString(transaction), CompressionLevel.Fastest)); //GAB-CQN-13377
                // An empty code is replaced by "0" before either insert path reads it.
                if (string.IsNullOrEmpty(transOrder.Code))
                {
                    transOrder.Code = "0";
                }

                string sql;
                string errorMessage;

                var subsidy = transaction.Subsidy;

                if (IsOnline)
                {
                    var operatorID = transaction.OperatorID;

                    // Online mode rejects an order with a negative operator id before any write.
                    if (operatorID < 0)
                    {
                        // GAB-76339
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.ConfErrorNoZensaroOperator).Params("Order not inserted.");
                        return false;
                    }
                    // The customer id falls back to 0 when the transaction has no customer. The
                    // address id and delivery operator are 0, and a null concept store becomes 0.
                    var record2store = new DbOndTransactions
                    {
                        Guid = transOrder.Guid,
                        Code = transOrder.Code,
                        OperatorID = operatorID,
                        CustomerID = transaction.Customer?.Data.ID ?? 0,
                        CustomerAddressId = 0,
                        DateTime = transOrder.DeliveryDate,
                        KitchenDatetime = transOrder.KitchenPreparationDate,
                        KitchenPrinted = transOrder.KitchenPrinted,
                        TotalAmount = transaction.Total,
                        Barcode = transOrder.Barcode,
                        CompressedTransaction = compressedOndTransaction,
                        Status = transOrder.OrderStatus,
                        CreationTimestamp = DateTime.Now,
                        LastUpdateTimestamp = shopCurTime,
                        OrderWeight = transOrder.OrderWeight,
                        CanBeModified = transOrder.CanBeModified,
                        TransComment = transOrder.Comment,
                        OrderType = OrderTypeString.GetTypeDescription(transOrder.OrderType),
                        OrderTypeEnum = transOrder.OrderType,
                        ShopId = shopId,
                        DeliverOperatorId = 0,
                        PrintAutoBilled = transOrder.PrintAutoBilled,
                        PrintAutoInvoiced = transOrder.PrintAutoInvoiced,
                        ConceptStoreID = transOrder.ConceptStoreId == null ? 0 : (int)transOrder.ConceptStoreId
                    };
                    // Subsidy fields are filled only when OnDUtils says subsidies are stored for
                    // this status; otherwise they keep their defaults.
                    if (OnDUtils.ShouldStoreSubsidies(subsidy, transOrder.OrderStatus))
                    {
                        record2store.SubsidyId = subsidy.GetData(BL).ID;
                        record2store.SubsidyAmount = subsidy.Amount;
                        record2store.SubsidyPassages = subsidy.NumPassages;
                    }

                    //Add custom fields to the ond_transactions
                    foreach (string k in transaction.GetCustomFieldNames().OfType<String>().Where(
                        k => k.StartsWith("WONDORDER_")))
                    {
                        // Custom fields named WONDORDER_x are written to column x of the record,
                        // so a field WONDORDER_NOTE goes to the NOTE column.
                        string fieldName = k.Substring("WONDORDER_".Length);
                        record2store[fieldName] = transaction.GetCustomField(k);
                    }

                    // The result is the new id. 0 means the insert failed, and errorMessage then
                    // holds the reason.
                    ondTransactionId = InsertRecord(record2store, out errorMessage, true);
                }
                else
                {
                    // Offline, the id is taken from the sequence first, because the relayed INSERT
                    // must carry it explicitly.
                    if (!GetNextSequenceNum("ond_transactions", out ondTransactionId, out sql))
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorSequenceData).Params("ond_transactions").AddOnlyTrcFull(sql);
                        return false;
                    }

                    // This column order must match the value order built below, including the
                    // custom-field columns appended with the same prefix filter in both loops.
                    sql = "INSERT INTO ond_transactions (id, guid, code, operator_id, customer_id, order_datetime, order_kitchen_datetime, total_amount, barcode, transaction_data, status, creation_timestamp, last_update_timestamp, preparation_weight, can_be_modified, trans_comment, shop_id, concept_store_id, kitchen_printed, order_type, order_type_enum, delivery_pickup_timestamp, auto_invoiced_timestamp, auto_billed_timestamp, auto_invoiced, auto_billed, deliver_operator_id, subsidy_id, subsidy_amount, num_subsidies";
                    //Add custom fields to the ond_transactions
                    foreach (string k in transaction.GetCustomFieldNames().OfType<String>().Where(
                        k => k.StartsWith("WONDORDER_")))
                    {
                        sql += ", " + k.Substring("WONDORDER_".Length);
                    }
                    sql += " )";

                    var conceptStoreIdString = transOrder.ConceptStoreId == null ? "NULL" : transOrder.ConceptStoreId.ToString();
                    // Values follow the column list one for one. A missing customer becomes null,
                    // timestamps equal to DateTime.MinValue become NULL, deliver_operator_id is
                    // always NULL, and the three subsidy values are NULL unless subsidies are
                    // stored.
                    sql = sql + " VALUES ("
                          + $"{ondTransactionId},"
                          + SqlHelper.Quote(transOrder.Guid)
                          + ","
                          + SqlHelper.Quote(transOrder.Code)
                          + ","
                          + $"{transaction.OperatorID},"
                          + $"{transaction.Customer?.Data.ID.ToString() ?? "null"}"
                          + ","
                          + SqlHelper.TO_DATE(transOrder.DeliveryDate, false) //GAB-QUAVORIX-31780
                          + ", "
                          + SqlHelper.TO_DATE(transOrder.KitchenPreparationDate, false) //GAB-QUAVORIX-31780
                          + ", "
                          + SqlHelper.TO_NUMBER(transaction.Total)
                          + ", "
                          + SqlHelper.Quote(transOrder.Barcode)
                          + ", "
                          + SqlHelper.Quote(compressedOndTransaction) //GAB-CQN-13377
                          + ", "
                          + $"{SafeConvert.ToInt32(transOrder.OrderStatus)}, "
                          + SqlHelper.TO_DATE(DateTime.Now, false) //GAB-QUAVORIX-31780
                          + ","
                          + SqlHelper.TO_DATE(shopCurTime, false) //GAB-QUAVORIX-31780
                          + ", "
                          + $"{SqlHelper.TO_NUMBER(transOrder.OrderWeight)},{SafeConvert.ToInt32(transOrder.CanBeModified)}, "
                          + SqlHelper.Quote(transOrder.Comment)
                          + ", "
                          + $"{shopId}, "
                          + conceptStoreIdString
                          + ", "
                          + $"{(transOrder.KitchenPrinted ? 1 : 0)}, "
                          + SqlHelper.Quote(OrderTypeString.GetTypeDescription(transOrder.OrderType))
                          + ", "
                          + $"{(int)transOrder.OrderType},"
                          + (transOrder.DeliveryPickupTimestamp == DateTime.MinValue ? "NULL" : SqlHelper.TO_DATE(transOrder.DeliveryPickupTimestamp, false))
                          + ", "
                          + (transOrder.PrintAutoInvoicedTimestamp == DateTime.MinValue ? "NULL" : SqlHelper.TO_DATE(transOrder.PrintAutoInvoicedTimestamp, false))
                          + ", "
                          + (transOrder.PrintAutoBilledTimestamp == DateTime.MinValue ? "NULL" : SqlHelper.TO_DATE(transOrder.PrintAutoBilledTimestamp, false))
                          + ", "
                          + $"{SafeConvert.ToInt32(transOrder.PrintAutoInvoiced)}, "
                          + $"{SafeConvert.ToInt32(transOrder.PrintAutoBilled)}, "
                          + $"NULL, "
                          + ((OnDUtils.ShouldStoreSubsidies(subsidy, transOrder.OrderStatus)) ? subsidy.GetData(bl).ID.ToString() : "NULL")
                          + ", "
                          + ((OnDUtils.ShouldStoreSubsidies(subsidy, transOrder.OrderStatus)) ? SqlHelper.TO_NUMBER(subsidy.Amount) : "NULL")
                          + ", "
                          + ((OnDUtils.ShouldStoreSubsidies(subsidy, transOrder.OrderStatus)) ? subsidy.NumPassages.ToString() : "NULL")
                          + " ";

                    foreach (string am in transaction.GetCustomFieldNames().OfType<String>().Where(
                        k => k.StartsWith("WONDORDER_")))
                    {
                        // Custom values are rendered by ToSqlLiteral, so their types decide
                        // quoting and formatting.
                        sql += ", " + ToSqlLiteral(transaction.GetCustomField(am));
                    }

                    sql += " )";

                    int recordAffected = 0;
                    // Sent straight to the concentrator, bypassing the routing overload.
                    if (!ExecuteNonQueryOnConcentrator(sql, ref recordAffected, out errorMessage))
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorInsertRecordToTable).Params("ond_transactions").AddOnlyTrcFull(errorMessage);
                        return false;
                    }
                }

                // Offline, a successful relay leaves the sequence value here, so the result tracks
                // the id obtained, not a row count.
                bool res = ondTransactionId > 0;

                if (res)
                {
                    // delivery address
                    if (!UpdateOrderDeliveryAddresses(transOrder, out errorCode))
                    {
                        return false;
                    }

                    if (!ManageOndProductionCenters(ondTransactionId, transOrder, out errorCode))
                    {
                        return false;
                    }
                }
                else
                {
                    // Only reached when no id was obtained; the last insert error text goes into
                    // the trace details.
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.OrderUnableCreate).AddOnlyTrcFull(errorMessage);
                }
                return res;
            }
            catch (Exception ex)
            {
                Trace.TrcFull("Error while inserting order.\n{0}", ex.Message);
                errorCode.SetException(ex);
                return false;
            }
        }

        /// <summary>
        /// Maps a custom field value to a SQL literal: null or DBNull gives NULL, strings are
        /// quoted, DateTime goes through TO_DATE, decimal through TO_NUMBER, and bool becomes 1 or
        /// 0. Anything else uses invariant text. Example: a double 2.5 becomes 2.5 even where the
        /// culture writes a comma.
        /// </summary>
        private static string ToSqlLiteral(object value)
        {
            if (value == null || value == DBNull.Value) return "NULL";
            if (value is string) return SqlHelper.Quote((string)value);
            if (value is DateTime) return SqlHelper.TO_DATE((DateTime)value, false);
            if (value is decimal) return SqlHelper.TO_NUMBER((decimal)value);
            if (value is bool) return ((bool)value) ? "1" : "0";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Replaces the production-center rows of one order: it deletes all existing rows, then
        /// inserts one row per entry of OrderWeightsPerProductionCenter. Example: weights {1: 2.5,
        /// 4: 1.0} leave two rows. The first failing insert stops the loop and returns false, and
        /// rows already inserted stay.
        /// </summary>
        private bool ManageOndProductionCenters(int ondTransactionID, TransOrder transOrder, out ErrorCode errorCode)
        {
            int recordAffected = default;
            string errorMsg = default;

            errorCode = ErrorCode.Init();

            //remove old data
            string ondDeleteSql, errorMessage;
            if (IsOnline)
            {
                // Online, a single DELETE by order id runs on the server. alsoOnCentralDB is
                // false, which makes no difference in online mode.
                ondDeleteSql = $"DELETE FROM ond_transaction_prod_cntrs WHERE ond_transaction_id={ondTransactionID}";
                if (!ExecuteNonQuery(ondDeleteSql, false, out recordAffected, out errorMessage))
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorDeleteRecordFromTable).Params("ond_transaction_prod_cntrs").AddOnlyTrcFull(errorMessage);
                    return false;
                }
            }
            else
            {
                // Offline, the rows are first listed through the concentrator and then deleted one
                // id at a time. The result of each delete is not checked.
                string ondIDsSQl = $"SELECT id FROM ond_transaction_prod_cntrs WHERE ond_transaction_id={ondTransactionID}";
                _concentrator.SelectDataTable(_dbName, ondIDsSQl, out System.Data.DataTable productionCenterTable, out errorMessage);
                if (productionCenterTable == null || !string.IsNullOrEmpty(errorMessage))
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorDeleteRecordFromTable).Params("ond_transaction_prod_cntrs").AddOnlyTrcFull(errorMessage);
                    return false;
                }

                foreach (DataRow row in productionCenterTable.Rows)
                {
                    _concentrator.ExecuteNonQuery(_dbName, $"DELETE FROM ond_transaction_prod_cntrs WHERE id={SafeConvert.ToInt32(row["id"])}", true, out recordAffected, out errorMsg);
                }
            }

            //add new data(OrderWeightsPerProductionCenter)
            foreach (var pcID_weight in transOrder.OrderWeightsPerProductionCenter)
            {
                if (IsOnline)
                {
                    DbOndProdCnters newRecord = new DbOndProdCnters
                    {
                        OndTransactionId = ondTransactionID,
                        ProductionCenterId = pcID_weight.Key,
                        PreparationWeight = pcID_weight.Value
                    };

                    // The online insert goes through InsertRecord, so it needs the service flag up
                    // and reports failure as 0 or below.
                    if (InsertRecord(newRecord, out errorMessage) <= 0)
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorInsertRecordToTable).Params("ond_transaction_prod_cntrs").AddOnlyTrcFull(errorMessage);
                        return false;
                    }
                }
                else
                {
                    // Each offline row needs its own sequence value before its INSERT is relayed.
                    if (!GetNextSequenceNum("ond_transaction_prod_cntrs", out int newSequenceValue, out errorMessage))
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorSequenceData).Params("ond_transaction_prod_cntrs").AddOnlyTrcFull(errorMessage);
                        return false;
                    }

                    string sqlProdCenters = "INSERT INTO ond_transaction_prod_cntrs(id, ond_transaction_id, production_center_id, preparation_weight) " +
                                            $"VALUES ({newSequenceValue}, {ondTransactionID}, {pcID_weight.Key}, {SqlHelper.TO_NUMBER(pcID_weight.Value)})";

                    if (!ExecuteNonQuery(sqlProdCenters, false, out recordAffected, out errorMessage))
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorInsertRecordToTable).Params("ond_transaction_prod_cntrs").AddOnlyTrcFull(errorMessage);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reverses the storage done by InsertOrder: Base64 decode, decompress, then deserialize
        /// the XML into a Transaction. Returns null on an error text or when no row has that id.
        /// </summary>
        public Transaction GetOldTransaction(QUAVORIX.Serialization.XMLs.Serializator s, int transactionId, out string errorMessage)
        {
            DataTable dt = SelectDataTable("SELECT transaction_data FROM ond_transactions WHERE id = " + transactionId, out errorMessage);
            if (!string.IsNullOrEmpty(errorMessage) || dt.Rows.Count <= 0)
            {
                return null;
            }
            var encodedRecord = (string)dt.Rows[0]["transaction_data"];
            return s.DeserializeFromString<Transaction>((string)CompressionHelper.DecompressObject(Convert.FromBase64String(encodedRecord)));
        }

        /// <summary>
        /// Gets all time slots that are full in a specific time range
        /// </summary>
        /// <param name="orderFromTime">The lower bound of the range</param>
        /// <param name="orderToTime">The upper bound of the range</param>
        /// <param name="shopID">The shop identifier</param>
        /// <param name="timeSlotOrderType">The time slot order type identifier</param>
        /// <param name="alreadyUsedSlotAmountPerOrderType">Return the date that is already used on all order types</param>
        /// <param name="errorMessage">Returns if an error happen</param>
        /// <returns>True if no error happen, false otherwise</returns>
        public bool CheckSlotAvailability(DateTime orderFromTime, DateTime orderToTime, int shopID, int timeSlotId, int timeSlotOrderType, bool getProductionCentersValues,
            string ExcludedOrderGUID,
            out Dictionary<int, decimal> alreadyUsedSlotAmountPerOrderType, out Dictionary<int, decimal> usedSlotAmountsPerProdCenter, out string errorMessage)
        {
            // Sums the preparation weight already booked between the two times for the shop, per
            // order type and optionally per production center, then adds the blocked values of the
            // given slot. Deleted orders and the order with ExcludedOrderGUID are left out, so an
            // order being edited does not count against itself. A timeSlotOrderType of 0 means all
            // types. Returns false as soon as a query reports an error.
            Trace.TrcFull("CheckSlotAvailability started");

            alreadyUsedSlotAmountPerOrderType = new Dictionary<int, decimal>();
            usedSlotAmountsPerProdCenter = new Dictionary<int, decimal>();

            // A whole-minute end is widened to its last second so that orders inside the final
            // minute are included: 12:30:00 becomes 12:30:59.
            if (orderToTime.Second == 0)
            {
                orderToTime = orderToTime.AddSeconds(59);
            }

            string sqlUsedSlotValues = "SELECT SUM(COALESCE(preparation_weight, 0)) preparation_weight, order_type_enum FROM ond_transactions WHERE order_datetime >= " + SqlHelper.TO_DATE(orderFromTime) +
                                       " AND order_datetime <= " + SqlHelper.TO_DATE(orderToTime) + " " + $"AND shop_id = {shopID} " + (timeSlotOrderType != 0 ? $"AND order_type_enum = {timeSlotOrderType}" : string.Empty) +
                          " " + (ExcludedOrderGUID != null ? "AND guid != " + SqlHelper.Quote(ExcludedOrderGUID) : string.Empty)
                          + " " + $"AND status != {(int)OrderStatuses.Deleted} GROUP BY order_type_enum";

            System.Data.DataTable dt = SelectDataTable(sqlUsedSlotValues, out errorMessage);

            Trace.TrcFull("CheckSlotAvailability executed orders query");

            if (!string.IsNullOrEmpty(errorMessage))
            {
                return false;
            }

            // Each order type appears once because the query groups by it, so Add cannot collide.
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                alreadyUsedSlotAmountPerOrderType.Add(Convert.ToInt32(dr["order_type_enum"]), Convert.ToDecimal(dr["preparation_weight"]));
            }

            if (getProductionCentersValues)
            {
                string sqlOrderTransactionDateTime = "SELECT otpc.production_center_id production_center_id, SUM(COALESCE(otpc.preparation_weight, 0)) preparation_weight FROM ond_transactions ot "
                                                     + "JOIN ond_transaction_prod_cntrs otpc on otpc.ond_transaction_id = ot.id "
                                                     + "WHERE ot.order_datetime >= " + SqlHelper.TO_DATE(orderFromTime) +
                                                     " AND ot.order_datetime <= " + SqlHelper.TO_DATE(orderToTime) + " " + $"AND ot.shop_id = {shopID} "
                                                     + "AND ot.guid != " + SqlHelper.Quote(ExcludedOrderGUID) + " " + $"AND ot.status != {(int)OrderStatuses.Deleted} "
                                                     + (timeSlotOrderType != 0 ? $"AND ot.order_type_enum IN ({timeSlotOrderType})" : string.Empty) +
                                                     "GROUP BY otpc.production_center_id";

                dt = SelectDataTable(sqlOrderTransactionDateTime, out errorMessage);

                Trace.TrcFull("CheckSlotAvailability executed production center orders query");

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    return false;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    // Grouping by center keeps these keys unique in the same way.
                    usedSlotAmountsPerProdCenter.Add(Convert.ToInt32(dr["production_center_id"]), Convert.ToDecimal(dr["preparation_weight"]));
                }
            }

            // blocked slots
            var shopBlockedSlotResult = GetShopBlockedSlotValues(orderFromTime.Date, orderToTime.Date, shopID, timeSlotId, out errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                return false;
            }

            // Only blocks for the requested slot are applied. Example: 4.0 booked for type 1 plus
            // a whole-slot block of 2.0 for type 1 gives 6.0. A block with center 7 is added to
            // center 7 only when production-center values were requested.
            if (shopBlockedSlotResult.ContainsKey(timeSlotId))
            {
                foreach (var blockedValue in shopBlockedSlotResult[timeSlotId])
                {
                    if (blockedValue.ProductionCenterId == 0)
                    {
                        if (alreadyUsedSlotAmountPerOrderType.ContainsKey(blockedValue.OrderType))
                        {
                            alreadyUsedSlotAmountPerOrderType[blockedValue.OrderType] += blockedValue.Value;
                        }
                        else
                        {
                            alreadyUsedSlotAmountPerOrderType.Add(blockedValue.OrderType, blockedValue.Value);
                        }
                    }
                    else if (getProductionCentersValues)
                    {
                        if (usedSlotAmountsPerProdCenter.ContainsKey(blockedValue.ProductionCenterId))
                        {
                            usedSlotAmountsPerProdCenter[blockedValue.ProductionCenterId] += blockedValue.Value;
                        }
                        else
                        {
                            usedSlotAmountsPerProdCenter.Add(blockedValue.ProductionCenterId, blockedValue.Value);
                        }
                    }
                }
            }

            Trace.TrcFull("CheckSlotAvailability finished");
            return true;
        }

        /// <summary>
        /// Builds occupancy for every time slot of one day from one order query and one
        /// blocked-value query. An order counts toward a slot when its datetime falls in the slot's
        /// range and its type matches; it is then removed, so each order counts once. A closed day
        /// keeps the counts but reports a total capacity of 0.
        /// </summary>
        public bool GetSlotAvailability(DateTime date, List<TimeSlot> dayTimeSlots, int shopId, bool closed, out List<OccupancyTimeSlot> result, out string errorMessage)
        {
            var fromTime = date.Date.AddMinutes(dayTimeSlots.Min(ts => ts.StartTime));
            // Slot times are minutes from midnight. A slot whose start is after its end runs past
            // midnight, so 1440 is added to its end. Example: 1320 to 60 becomes 22:00 to 01:00
            // next day, minute 1500.
            var toTime = date.Date.AddMinutes(dayTimeSlots.Max(ts => ts.StartTime > ts.EndTime ? ts.EndTime + (60 * 24) : ts.EndTime));
            toTime = toTime.AddSeconds(59);

            var orders = GetShopOrdersForDayTimeSlots(shopId, dayTimeSlots, fromTime, toTime, out errorMessage);

            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                Trace.Trc("Error :\n{0}", errorMessage);
                result = null;
                return false;
            }

            result = new List<OccupancyTimeSlot>();

            // This call sees only fromTime.Date, because the query compares bookkeeping_date with
            // the start date alone. An overnight slot's blocked values are therefore read from the
            // first day. A query error is reported to the caller.
            var shopBlockedSlotResult = GetShopBlockedSlotValues(fromTime.Date, toTime.Date, shopId, null, out errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                Trace.Trc("Error :\n{0}", errorMessage);
                result = null;
                return false;
            }

            // Slots are taken in descending order type, so a type-0 slot, which accepts every
            // type, comes after the slots with positive types and sees only the orders they left.
            foreach (var ts in dayTimeSlots.OrderByDescending(t => t.OrderType))
            {
                Dictionary<int, decimal> usedSlotAmountsPerProdCenter = new Dictionary<int, decimal>();
                var timeSlot = new OccupancyTimeSlot
                {
                    Id = ts.Id,
                    FromTime = date.Date.AddMinutes(ts.StartTime),
                    ToTime = date.Date.AddMinutes(ts.StartTime > ts.EndTime ? ts.EndTime + (60 * 24) : ts.EndTime),
                    TotalSlots = closed ? 0 : ts.Value,
                    OrderType = ts.OrderType,
                    UsedSlots = 0
                };

                // FromTime and ToTime come from whole minutes, so this always adds 59 seconds to
                // include the last minute.
                if (timeSlot.ToTime.Second == 0)
                {
                    timeSlot.ToTime = timeSlot.ToTime.AddSeconds(59);
                }

                var orderFromTime = timeSlot.FromTime;
                var orderToTime = timeSlot.ToTime;
                var elementToRemoveFromAllOrders = new Dictionary<DateTime, List<TimeSlotOrder>>();

                // Order keys are the order datetimes, and both bounds are inclusive. An order at a
                // shared boundary can fall in two slots but is counted by the first and removed.
                foreach (var dayOrders in orders.Where(k => k.Key >= orderFromTime && k.Key <= orderToTime))
                {
                    if (dayOrders.Value.Any())
                    {
                        foreach (TimeSlotOrder order in dayOrders.Value.OrderByDescending(t => t.orderType))
                        {
                            if ((int)order.orderType == timeSlot.OrderType || timeSlot.OrderType == 0)
                            {
                                timeSlot.UsedSlots += order.PreparationWeight;

                                foreach (var d in order.ProductionCenterOrders)
                                {
                                    if (!usedSlotAmountsPerProdCenter.ContainsKey(d.Id))
                                    {
                                        usedSlotAmountsPerProdCenter.Add(d.Id, d.PreparationWeight);
                                    }
                                    else
                                    {
                                        usedSlotAmountsPerProdCenter[d.Id] += d.PreparationWeight;
                                    }

                                }

                                // Matches are collected and removed after the loop, since removing
                                // from a list while enumerating it would throw.
                                if (elementToRemoveFromAllOrders.ContainsKey(dayOrders.Key))
                                {
                                    elementToRemoveFromAllOrders[dayOrders.Key].Add(order);
                                }
                                else
                                {
                                    elementToRemoveFromAllOrders[dayOrders.Key] = new List<TimeSlotOrder> { order };
                                }
                            }
                        }
                    }
                }

                if (elementToRemoveFromAllOrders.Any())
                {
                    foreach (var elementsToRemoveForDay in elementToRemoveFromAllOrders)
                    {
                        foreach (var order in elementsToRemoveForDay.Value)
                        {
                            orders[elementsToRemoveForDay.Key].Remove(order);
                        }
                    }
                }

                if (shopBlockedSlotResult.ContainsKey(ts.Id))
                {
                    foreach (var blockedValue in shopBlockedSlotResult[ts.Id])
                    {
                        // A whole-slot block counts only for a slot of the same order type, and
                        // the total is capped at capacity at that point. Usage from orders alone
                        // is not capped.
                        if (blockedValue.ProductionCenterId == 0)
                        {
                            if (timeSlot.OrderType == blockedValue.OrderType)
                            {
                                timeSlot.UsedSlots += blockedValue.Value;
                                timeSlot.UsedSlots = Math.Min(timeSlot.UsedSlots, timeSlot.TotalSlots);
                            }
                        }
                        else
                        {
                            if (usedSlotAmountsPerProdCenter.ContainsKey(blockedValue.ProductionCenterId))
                            {
                                usedSlotAmountsPerProdCenter[blockedValue.ProductionCenterId] += blockedValue.Value;
                            }
                            else
                            {
                                usedSlotAmountsPerProdCenter.Add(blockedValue.ProductionCenterId, blockedValue.Value);
                            }
                        }
                    }
                }

                // Per-center usage is capped at that center's capacity. Centers with no usage keep
                // the default UsedSlots of the new object.
                foreach (var pc in ts.ProductionCenterTimeSlots)
                {
                    var occupancyTimeSlotPerProductionCenter = new OccupancyTimeSlotPerProductionCenter
                    {
                        ProductionCenterCode = pc.ProductionCenterCode,
                        ProductionCenterDescription = pc.ProductionCenterDescription,
                        ProductionCenterID = pc.ProductionCenterID,
                        TotalSlots = closed ? 0 : pc.Value
                    };

                    if (usedSlotAmountsPerProdCenter.ContainsKey(pc.ProductionCenterID))
                    {
                        occupancyTimeSlotPerProductionCenter.UsedSlots =
                            Math.Min(usedSlotAmountsPerProdCenter[pc.ProductionCenterID], occupancyTimeSlotPerProductionCenter.TotalSlots);
                    }

                    timeSlot.OccupanciesPerProductionCenter.Add(occupancyTimeSlotPerProductionCenter);
                }
                result.Add(timeSlot);
            }

            return true;
        }

        /// <summary>
        /// Loads the non-deleted orders of the shop in the range, grouped by order datetime. The
        /// LEFT JOIN returns one row per order and production center, so an order can appear in
        /// several rows: the first creates the TimeSlotOrder, and each row adds its center weight.
        /// Returns null when the select reports an error.
        /// </summary>
        public Dictionary<DateTime, List<TimeSlotOrder>> GetShopOrdersForDayTimeSlots(int shopId, List<TimeSlot> dayTimeSlots, DateTime fromTime, DateTime toTime, out string errorMessage)
        {
            Trace.TrcFull("GetShopOrdersForDayTimeSlots start");

            var result = new Dictionary<DateTime, List<TimeSlotOrder>>();

            string sql = "SELECT ot.id order_id, ot.order_datetime, ot.preparation_weight preparation_weight, ot.order_type_enum, otpc.production_center_id production_center_id, otpc.preparation_weight pc_preparation_weight FROM ond_transactions ot "
                        + "LEFT JOIN ond_transaction_prod_cntrs otpc on otpc.ond_transaction_id = ot.id "
                        + "WHERE ot.order_datetime >= " + SqlHelper.TO_DATE(fromTime) +
                        " AND ot.order_datetime <= " + SqlHelper.TO_DATE(toTime) + " " + $"AND ot.shop_id = {shopId} "
                        + $"AND ot.status != {(int)OrderStatuses.Deleted}";

            var dt = SelectDataTable(sql, out errorMessage);

            Trace.Trc("GetShopOrdersForDayTimeSlots query executed");

            if (!string.IsNullOrEmpty(errorMessage))
            {
                return null;
            }

            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    DateTime orderDateTime = Convert.ToDateTime(dr["order_datetime"].ToString());
                    int orderId = Convert.ToInt32(dr["order_id"]);
                    int orderType = Convert.ToInt32(dr["order_type_enum"]);
                    decimal orderWeight = SafeConvert.ToDecimal(dr["preparation_weight"]);

                    TimeSlotOrder elementAlreadyAdded;
                    if (!result.ContainsKey(orderDateTime))
                    {
                        elementAlreadyAdded = new TimeSlotOrder
                        {
                            Id = orderId,
                            PreparationWeight = SafeConvert.ToDecimal(dr["preparation_weight"]),
                            orderType = (OrderTypes)SafeConvert.ToInt32(dr["order_type_enum"])
                        };
                        result.Add(orderDateTime, new List<TimeSlotOrder> { elementAlreadyAdded });
                    }
                    else
                    {
                        // Orders that share a datetime are kept apart by id within the list.
                        elementAlreadyAdded = result[orderDateTime].FirstOrDefault(o => o.Id == orderId);

                        if (elementAlreadyAdded == null)
                        {
                            elementAlreadyAdded = new TimeSlotOrder
                            {
                                Id = orderId,
                                PreparationWeight = SafeConvert.ToDecimal(dr["preparation_weight"]),
                                orderType = (OrderTypes)SafeConvert.ToInt32(dr["order_type_enum"])
                            };
                            result[orderDateTime].Add(elementAlreadyAdded);
                        }
                    }

                    // Rows whose center id converts to 0 add no production-center entry.
                    var productionCenterId = SafeConvert.ToInt32(dr["production_center_id"].ToString());

                    if (productionCenterId != 0)
                    {
                        var productionCenterOrder = new ProductionCenterOrder
                        {
                            Id = productionCenterId,
                            PreparationWeight = SafeConvert.ToDecimal(dr["pc_preparation_weight"].ToString())
                        };

                        elementAlreadyAdded.ProductionCenterOrders.Add(productionCenterOrder);
                    }
                }
            }

            Trace.TrcFull($"GetShopOrdersForDayTimeSlots finished: loaded {result.Count} elements");

            return result;
        }

        /// <summary>
        /// Time slot id and list of blocked values
        /// </summary>
        /// <param name="orderDateFrom"></param>
        /// <param name="orderDateTo"></param>
        /// <param name="shopId"></param>
        /// <param name="filterTimeSlotId"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public Dictionary<int, List<SlotBlockedValue>> GetShopBlockedSlotValues(DateTime orderDateFrom, DateTime orderDateTo, int shopId,
                                                                                int? filterTimeSlotId, out string errorMessage)
        {
            // Returns blocked values summed per slot, production center and order type, keyed by
            // slot id. Only rows whose bookkeeping date equals the from date are read, and
            // filterTimeSlotId restricts the result to one slot. Returns null on an error text and
            // an empty map when no table came back.
            Trace.TrcFull("GetShopBlockedSlotValues start");

            var result = new Dictionary<int, List<SlotBlockedValue>>();

            string sql = "SELECT ond_time_slot_id, production_center_id, SUM(osbv.value) valueAlias, ots.order_type FROM ond_slot_blocked_values osbv "
                       + "INNER JOIN ond_time_slots ots ON ots.id = osbv.ond_time_slot_id "
                       + "WHERE osbv.bookkeeping_date = " + SqlHelper.TO_DATE(orderDateFrom.Date) + " "
                       + $"AND shop_id = {shopId} "
                       + (!filterTimeSlotId.HasValue ? string.Empty : $"AND ond_time_slot_id = {filterTimeSlotId.Value} ")
                       + "GROUP BY ond_time_slot_id, production_center_id, ots.order_type ";

            var dt = SelectDataTable(sql, out errorMessage);

            Trace.TrcFull("GetShopBlockedSlotValues query executed");

            if (!string.IsNullOrEmpty(errorMessage))
            {
                return null;
            }

            if (dt == null)
            {
                return result;
            }

            foreach (DataRow dr in dt.Rows)
            {
                int timeSlotId = Convert.ToInt32(dr["ond_time_slot_id"]);

                if (!result.ContainsKey(timeSlotId))
                {
                    result.Add(timeSlotId, new List<SlotBlockedValue>());
                }

                var currentBlockedValue = new SlotBlockedValue { ProductionCenterId = SafeConvert.ToInt32(dr["production_center_id"]), Value = SafeConvert.ToDecimal(dr["valueAlias"]), OrderType = SafeConvert.ToInt32(dr["order_type"]) };

                result[timeSlotId].Add(currentBlockedValue);
            }

            Trace.TrcFull($"GetShopBlockedSlotValues finished: loaded {result.Count} element");

            return result;
        }

        /// <summary>
        /// Returns the stored compressed transaction text and id for a GUID. Error means the select
        /// reported a problem or threw, TransactionNotFound means no row, and OK fills both outputs
        /// from the first row.
        /// </summary>
        public GetTransactionResults GetTransactionByGUID(string orderGUID, out string compressedTransaction, out int transactionID, out string errorMessage)
        {
            compressedTransaction = null;
            errorMessage = "";
            transactionID = -1;

            try
            {
                string sql = "SELECT id, transaction_data FROM ond_transactions WHERE guid = " + SqlHelper.Quote(orderGUID);
                System.Data.DataTable dataTable = SelectDataTable(sql, out errorMessage);

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    return GetTransactionResults.Error;
                }
                if (dataTable == null || dataTable.Rows.Count == 0)
                {
                    errorMessage = "Transaction with GUID " + orderGUID + " not found";
                    return GetTransactionResults.TransactionNotFound;
                }

                compressedTransaction = dataTable.Rows[0]["transaction_data"].ToString();
                transactionID = SafeConvert.ToInt32(dataTable.Rows[0]["id"]);

                return GetTransactionResults.OK;
            }
            catch (Exception exc)
            {
                errorMessage = exc.Message;
                return GetTransactionResults.Error;
            }
        }

        /// <summary>
        /// Three outcomes, so callers of the GUID lookup and the delete request can tell a missing
        /// order from a failure.
        /// </summary>
        public enum GetTransactionResults
        {
            OK,
            TransactionNotFound,
            Error
        };

        /// <summary>
        /// Checks that the order exists and is not already deleted; with setTheStatus false, that
        /// check is all. Otherwise it sets the status to Deleted and flips kitchen_printed: 1
        /// becomes 0, and any other value becomes 1, so 0 → 1 and 2 → 1. The UPDATE repeats the
        /// not-deleted condition, so an order deleted in between is left alone.
        /// </summary>
        public GetTransactionResults SetOrderDelete(int orderId, bool setTheStatus, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                string query = $"SELECT COUNT(*) FROM ond_transactions WHERE id = {orderId} AND status != {(int)OrderStatuses.Deleted}";

                // Any count that converts to 0 is reported as not found.
                int numberOfColumn = SafeConvert.ToInt32(ExecuteScalar(query, out errorMessage));
                if (numberOfColumn == 0)
                {
                    return GetTransactionResults.TransactionNotFound;
                }

                if (!setTheStatus)
                {
                    return GetTransactionResults.OK;
                }

                string sql = string.Format("SELECT kitchen_printed FROM ond_transactions WHERE id = {0}", orderId);
                System.Data.DataTable dataTable = SelectDataTable(sql, out errorMessage);

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    return GetTransactionResults.TransactionNotFound;
                }

                if (dataTable == null || dataTable.Rows.Count == 0)
                {
                    errorMessage = Trl.T("Transaction with order identifier = [{0}] not found", orderId);
                    return GetTransactionResults.TransactionNotFound;
                }

                var newKitchenPrintedValue = SafeConvert.ToInt32(dataTable.Rows[0]["kitchen_printed"]);
                newKitchenPrintedValue = newKitchenPrintedValue == 1 ? 0 : 1;

                sql = string.Format("UPDATE ond_transactions SET status = {0}, kitchen_printed = {1} WHERE id = {2} and status != {3} ",
                    (int)OrderStatuses.Deleted, newKitchenPrintedValue, orderId, (int)OrderStatuses.Deleted);

                return ExecuteNonQuery(sql, false, out int recordAffected, out errorMessage) ? GetTransactionResults.OK : GetTransactionResults.Error;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                return GetTransactionResults.Error;
            }
        }

        /// <summary>
        /// Reads the language flagged as main. Any error text is discarded.
        /// </summary>
        public int GetQuavorixMainLanguageID()
        {
            string sql = "SELECT language_id FROM system_languages WHERE main_language = 1";
            return SafeConvert.ToInt32(ExecuteScalar(sql, out string _));
        }

        /// <summary>
        /// Needs only a server object; without one it traces and returns false.
        /// </summary>
        public bool IsColumnIdentity(string columnName, string tableName)
        {
            if (_server != null)
            {
                // The call goes to _server.
                return _server.IsColumnIdentity(_dbAlias, columnName, tableName);
            }
            Trace.Trc("IsColumnIdentity function is not available when using concentrator");
            return false;
        }

        #region BContext 

        /// <summary>
        /// Builds one UPDATE from a column-to-value map for the row with the given id. Strings are
        /// quoted, DateTime values go through TO_DATE, and anything else is written as invariant
        /// text. Example: {status: 5, weight: 1.5} with id 7 gives UPDATE t SET status = 5,weight =
        /// 1.5 WHERE id = 7.
        /// </summary>
        public bool UpdateTableFieldDatabase(string table, Dictionary<string, object> fieldsData, int recordId, BLogic bl, bool alsoInLocalDb, out string errorMessage)
        {
            string sql = $"UPDATE {table} SET ";

            foreach (string fieldName in fieldsData.Keys)
            {
                if (fieldsData[fieldName] is string)
                {
                    sql = sql + fieldName + " = " + SqlHelper.Quote(SafeConvert.ToString(fieldsData[fieldName])) + ",";
                }
                else if (fieldsData[fieldName] is DateTime)
                {
                    sql = sql + fieldName + " = " +
                          SqlHelper.TO_DATE(SafeConvert.ToDate(fieldsData[fieldName]), false) + //GAB-QUAVORIX-31780
                          ",";
                }
                else
                {
                    // Values other than strings and dates are written as they are formatted.
                    // Numbers use invariant formatting.
                    sql = sql + fieldName + " = " + Convert.ToString(fieldsData[fieldName], CultureInfo.InvariantCulture) + ",";
                }
            }

            // Drops the comma after the last assignment.
            sql = sql.TrimEnd(',');
            sql = sql + $" WHERE id = {recordId}";

            try
            {
                // alsoOnCentralDB is false, so offline the statement is relayed only through the
                // concentrator. The boolean result is not checked; only the row count decides the
                // return value.
                ExecuteNonQuery(sql, false, out var recordAffected, out errorMessage);

                // The local copy runs after the routed statement whatever its result was.
                if (alsoInLocalDb)
                {
                    bl.DB.ExecuteNonQuery(sql);
                }

                return recordAffected > 0;
            }
            catch (Exception exc)
            {
                errorMessage = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Totals the subsidy amount and passages already taken by the customer's pending orders
        /// for one subsidy between two dates, optionally limited to a time of day. Deleted and
        /// closed orders are excluded, and so is the reference order whose GUID is held in the
        /// customer's ond_reference_order_guid field. Select errors leave both outputs at 0;
        /// exceptions are logged and rethrown.
        /// </summary>
        public void GetSubsidyPassagesInPendingOrders(DbSubsidy mySubsidy, DbCustomer myCustomer, DateTime startDate, DateTime endDate, int startTimeSeconds, int endTimeSeconds, out int numPassages, out decimal amountSpent)
        {
            Stopwatch sw = Stopwatch.StartNew();
            string forbiddenOrderGUID = myCustomer["ond_reference_order_guid"] as string;
            string referenceOrderSelectPart = string.IsNullOrEmpty(forbiddenOrderGUID) ? "" : "AND ot.guid <> " + SqlHelper.Quote(forbiddenOrderGUID) + " ";
            numPassages = 0;
            amountSpent = 0;
            Trace.Trc("GetSubsidyPassagesInPendingOrders SubsidyID={0}, CustomerId='{1}', StartDate={2}, EndDate={3}, startTime={4}{5}", mySubsidy.ID, myCustomer.ID, startDate, endDate, new DateTime().AddSeconds(startTimeSeconds).TimeOfDay, endTimeSeconds > 0 ? ", endTime=" + new DateTime().AddSeconds(endTimeSeconds).TimeOfDay : string.Empty);

            try
            {
                // GAB-KDT-46588 count passages in KDS view (try to hide the database type logic)
                string timeFilter = null;
                // Both bounds at 0 mean no time-of-day filter.
                if (startTimeSeconds != 0 || endTimeSeconds != 0)
                {
                    // Each provider gets an expression for the seconds since midnight of
                    // order_datetime. Oracle uses the day fraction times 86 400; SQL Server takes
                    // DATEDIFF against the date part; SQLite subtracts epoch seconds; Postgres
                    // adds up hour, minute and second. Other providers get no filter and a warning
                    // trace.
                    switch (BL.DB.ServerProviderType)
                    {
                        case ProviderType.Oracle:
                            timeFilter = $"MOD((ot.order_datetime - TRUNC(ot.order_datetime)) * {24 * 60 * 60}, {24 * 60 * 60})";
                            break;
                        case ProviderType.SqlServer:
                            timeFilter = $"DATEDIFF(second, CONVERT(date, ot.order_datetime), ot.order_datetime) % {24 * 60 * 60}";
                            break;
                        case ProviderType.SQLite:
                            timeFilter = $"(strftime('%s', ot.order_datetime) - strftime('%s', date(ot.order_datetime))) % {24 * 60 * 60}";
                            break;
                        case ProviderType.Postgres:
                            timeFilter = $@"(DATE_PART('hour', ot.order_datetime) * 60 + DATE_PART('minute', ot.order_datetime)) * 60 + DATE_PART('second', ot.order_datetime)";
                            break;
                        default:
                            timeFilter = null;
                            Trace.TrcFull($"Warning: time constraint not applied to subsidy usage calculation");
                            break;
                    }

                    if (!string.IsNullOrEmpty(timeFilter))
                    {
                        // Example results: start 36000 and end 50400 give (expr >= 36000 AND expr
                        // <= 50400). Start 79200 and end 7200 wrap midnight and give (expr >=
                        // 79200 OR expr <= 7200). Start 0 and end 7200 give (1 = 1 AND expr <=
                        // 7200).
                        timeFilter = $" AND ({(startTimeSeconds > 0 ? $"{timeFilter} >= {startTimeSeconds}" : "1 = 1")}"
                            + (endTimeSeconds > 0 ?
                                startTimeSeconds <= endTimeSeconds
                                  ? $" AND {timeFilter} <= {endTimeSeconds}" // normal time limitation
                                  : $" OR {timeFilter} <= {endTimeSeconds}" // exception: start is greater than end, the subsidy is considered from start time to the midnight or from midnight to the end limit
                                : "")
                            + ")";
                    }
                }

                // if no elements are in the db the query returns 0
                string query = $@"SELECT COALESCE(SUM(ot.subsidy_amount), 0) subsidy_amount, 
                               COALESCE(SUM(ot.num_subsidies), 0) num_subsidies
                        FROM ond_transactions ot 
                        WHERE ot.customer_id = {myCustomer.ID} 
                        AND ot.subsidy_id = {mySubsidy.ID} {referenceOrderSelectPart} 
                        AND TRUNCDATE(ot.order_datetime) >= {SqlHelper.TO_DATE(startDate)}
                        AND TRUNCDATE(ot.order_datetime) <= {SqlHelper.TO_DATE(endDate)} 
                        AND ot.status NOT IN ({(int)OrderStatuses.Deleted}, {(int)OrderStatuses.DeletedAndReplaced}, {(int)OrderStatuses.AutomaticallyDeleted}, {(int)OrderStatuses.Closed})  
                        AND ot.status NOT IN ({(int)OrderStatuses.ClosedAndTransaction}, {(int)OrderStatuses.ClosedNotDelivered})  
                        {timeFilter}";

                string errorMessage;
                // The error text is not checked. A failed select returns no table, and the outputs
                // stay 0.
                var dt = SelectDataTable(query, out errorMessage);

                if (dt != null && dt.Rows.Count > 0)
                {
                    amountSpent = Convert.ToDecimal(dt.Rows[0]["subsidy_amount"]);
                    numPassages = Convert.ToInt32(dt.Rows[0]["num_subsidies"]);
                }
            }
            catch (Exception exc)
            {
                Trace.LogException(exc);
                throw;
            }
            Trace.Trc("GetSubsidyPassagesInPendingOrders SubsidyID={0}, CustomerId='{1}' end in {2} ms", mySubsidy.ID, myCustomer.ID, sw.ElapsedMilliseconds);
        }

        /// <summary>
        /// Reads the email parameters for a transaction type from the local database. The subject
        /// and body come from the translation rows for the language when present, otherwise from
        /// the default columns. Returns the first row converted, or null when there is none.
        /// </summary>
        public DBZensaroEmailParameters GetZensaroEmailParameters(DBZensaroEmailParameters.ZensaroEmailTransType transactionType, int languageId)
        {
            string query = $@"SELECT wep.template_id, wep.template_mail_id, COALESCE(lss.description, wep.mail_subject) AS mail_subject,COALESCE(lsb.description, wep.message_body) AS message_body FROM zensaro_email_parameters wep
                    LEFT JOIN lan_zensaro_email_params lss ON(lss.field_name = 'MAIL_SUBJECT' AND lss.language_id = {languageId} AND lss.parent_id = wep.id) 
                    LEFT JOIN lan_zensaro_email_params lsb ON(lsb.field_name = 'MESSAGE_BODY' AND lsb.language_id = {languageId} AND lsb.parent_id = wep.id) 
                    WHERE wep.trans_type = {(int)transactionType}";
            DataTable result = BL.DB.ExecuteDataTable(query);
            if (result == null || result.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return LocalDBClassBase.ConvertDataRow<DBZensaroEmailParameters>(result.Rows[0]);
            }
        }

        /// <summary>
        /// Forces the central read: the customer row comes from the central database, and balances
        /// are not overlaid separately.
        /// </summary>
        public DbCustomer GetCustomerByIDCentralDB(int id, out string errorMessage, bool getAdditionalCards = true)
        {
            return GetCustomerByIDInternal(id, out errorMessage, true, false, getAdditionalCards);
        }

        /// <summary>
        /// Reads the customer from the local database, optionally overlaying balances from the
        /// central one.
        /// </summary>
        public DbCustomer GetCustomerByID(int id, out string errorMessage, bool getBalanceUpdated, bool getAdditionalCards = true)
        {
            return GetCustomerByIDInternal(id, out errorMessage, false, getBalanceUpdated, getAdditionalCards);
        }

        /// <summary>
        /// The central path takes the customer only when exactly one row matches, and refreshes its
        /// subsidies when online with the service flag up. The local path reads through BL.DB. A
        /// missing customer sets a not-found message and returns null. Additional cards are loaded
        /// through SelectDataTable when requested, and exceptions give null with the message.
        /// </summary>
        private DbCustomer GetCustomerByIDInternal(int id, out string errorMessage, bool forceDataInCentralDb, bool getBalanceUpdated, bool getAdditionalCards)
        {
            DbCustomer customerData = null;
            errorMessage = string.Empty;

            try
            {
                if (forceDataInCentralDb)
                {
                    // The select's error text goes to a separate variable and is not reported.
                    System.Data.DataTable dt = SelectDataTable($"SELECT * FROM customers WHERE id = {id}", out string errorMessage2); //GAB-KDT-71829
                    if (dt != null && dt.Rows.Count == 1)
                    {
                        customerData = LocalDBClassBase.ConvertDataRow<DbCustomer>(dt.Rows[0]);

                        // GAB-KDT-71829 refresh also the list of subsidies
                        if (customerData != null && IsOnline && IsOnlineWithServerService)
                        {
                            customerData.Subsidies = CustomerSubsidies.Get(BL, BL.DB.CentralDbAccess, customerData);
                        }
                    }
                }
                else
                {
                    customerData = BL.DB.GetCustomerByID(id);
                }

                if (customerData == null)
                {
                    errorMessage = $"Customer with id = {id} not found.";
                }
                else
                {
                    if (getAdditionalCards)
                    {
                        customerData.AdditionalCardsNumbers = SelectCustomerAdditionalCards(id);
                    }

                    // Balances are overlaid only on the local path, in online mode with the
                    // service flag up, because they are read from the central database.
                    if (!forceDataInCentralDb && getBalanceUpdated
                        && IsOnline && IsOnlineWithServerService) // these info must be from central
                    {
                        System.Data.DataTable dt = BL.DB.CentralDbSelectDataTable("SELECT card_num, prepay_balance_cash, prepay_balance_voucher, prepay_balance_bonus, prepay_limit_low, prepay_limit_high, prepay_balance_warning, credit_balance, credit_limit, valid_from, valid_to FROM customers "
                                                        + $"WHERE id = {customerData.ID}");
                        if (dt != null && dt.Rows.Count == 1)
                        {
                            customerData.PrepayBalanceCash = SafeConvert.ToDecimal(dt.Rows[0]["prepay_balance_cash"]);
                            customerData.PrepayBalanceVoucher = SafeConvert.ToDecimal(dt.Rows[0]["prepay_balance_voucher"]);
                            customerData.PrepayBalanceBonus = SafeConvert.ToDecimal(dt.Rows[0]["prepay_balance_bonus"]);
                            customerData.CreditBalance = SafeConvert.ToDecimal(dt.Rows[0]["credit_balance"]);
                            customerData.PrepayWarningBalance = SafeConvert.ToNullableDecimal(dt.Rows[0]["prepay_balance_warning"]);

                            var prepayLimitLow = SafeConvert.ToNullableDecimal(dt.Rows[0]["prepay_limit_low"]);
                            var prepayLimitHigh = SafeConvert.ToNullableDecimal(dt.Rows[0]["prepay_limit_high"]);
                            var creditLimitHigh = SafeConvert.ToNullableDecimal(dt.Rows[0]["credit_limit"]);
                            // Limits fall back in order: the central value, then the web
                            // parameter, then the DbCustomer null constant. Example: no central
                            // high limit and a web parameter of 50 gives 50.
                            customerData.PrepayLimitHigh = prepayLimitHigh ?? OnDUtils.WebParameters.PrepayLimitHigh ?? DbCustomer.PrepayLimitHighNullValue;
                            customerData.PrepayLimitLow = prepayLimitLow ?? OnDUtils.WebParameters.PrepayLimitLow ?? DbCustomer.PrepayLimitLowNullValue;
                            customerData.CreditLimitHigh = creditLimitHigh ?? OnDUtils.WebParameters.CreditLimitHigh ?? DbCustomer.CreditLimitHighNullValue;

                            customerData.CardNum = SafeConvert.ToString(dt.Rows[0]["card_num"]);
                            // The validity dates pass MaxValue and MinValue as fallbacks for empty
                            // columns.
                            customerData.ValidFrom = SafeConvert.ToDate(dt.Rows[0]["valid_from"], DateTime.MaxValue);
                            customerData.ValidTo = SafeConvert.ToDate(dt.Rows[0]["valid_to"], DateTime.MinValue);
                        }
                    }
                }
                return customerData;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                Trace.LogException(ex);
                Trace.TrcFull($"Error while retrieving customer with id: {id}");
                return null;
            }
        }

        /// <summary>
        /// Returns every additional card of the customer, with valid_to converted using
        /// DateTime.MaxValue as fallback. Select errors give an empty list.
        /// </summary>
        public List<DbCustomerAdditionalCards> SelectCustomerAdditionalCards(int customerId)
        {
            var additionalCards = new List<DbCustomerAdditionalCards>();
            string sql = "SELECT * FROM customer_additional_cards " +
                          $"WHERE customer_id = {customerId} ";
            DataTable dt = SelectDataTable(sql, out string errorMessage);
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    var additionalCard = LocalDBClassBase.ConvertDataRow<DbCustomerAdditionalCards>(row);
                    additionalCard["valid_to"] = SafeConvert.ToDate(row["valid_to"], DateTime.MaxValue);

                    additionalCards.Add(additionalCard);
                }
            }

            return additionalCards;
        }

        /// <summary>
        /// Update the dietaries attributes related to the customer who came from an external application
        /// </summary>
        /// <param name="customerData"></param>
        /// <param name="isCustomerInsert"></param>
        public void UpdateCustomerDietariesItems(BLogic bl, DbCustomer customerData, bool isCustomerInsert)
        {
            // For an existing customer, each dietary attribute first tries an UPDATE; if that
            // touched a row, the same SQL runs locally and the attribute is done. Otherwise the
            // attribute is inserted centrally, through InsertRecord online or a sequence id plus
            // relayed INSERT offline, and then locally when that reported success. A failed
            // sequence read stops the remaining attributes, and exceptions are logged and
            // swallowed.
            try
            {
                foreach (var dietaryAttribute in customerData.DietaryAttributes)
                {
                    string sql;
                    int record_affected;
                    string err_msg;

                    if (!isCustomerInsert)
                    {
                        sql = "UPDATE custom_attr_data SET custom_attribute_value = " + SqlHelper.Quote(dietaryAttribute.Value) + " " +
                               $"WHERE customer_id = {customerData.ID} " +
                               $"AND custom_attribute_id = {dietaryAttribute.ID} ";
                        // Offline this goes to the concentrator. The row count decides between
                        // update and insert.
                        ExecuteNonQuery(sql, false, out record_affected, out err_msg);

                        if (record_affected >= 1)
                        {
                            bl.DB.ExecuteNonQuery(sql); // execute attribute data in local database
                            continue;
                        }
                    }

                    if (IsOnline)
                    {
                        var insertRecordInLocal = new DbCustomAttributeData
                        {
                            CustomAttributeId = dietaryAttribute.ID,
                            CustomAttributeValue = dietaryAttribute.Value,
                            CustomerId = customerData.ID
                        };
                        // InsertRecord returns the new id, so 1 or more means the central insert
                        // worked.
                        int rowsAffected = InsertRecord(insertRecordInLocal, out err_msg);
                        if (rowsAffected >= 1)
                        {
                            bl.DB.InsertRecord(insertRecordInLocal, false, true);
                        }
                    }
                    else if (GetNextSequenceNum("custom_attr_data", out int newValue, out err_msg))
                    {
                        string dietarySql =
                            "INSERT INTO custom_attr_data (ID, custom_attribute_id, custom_attribute_value, customer_id) " +
                            $"VALUES({newValue}, {dietaryAttribute.ID}, {SqlHelper.Quote(dietaryAttribute.Value)}, {customerData.ID})";

                        ExecuteNonQuery(dietarySql, false, out record_affected, out err_msg);

                        if (record_affected >= 1)
                        {
                            bl.DB.ExecuteNonQuery(dietarySql);
                        }
                    }
                    else
                    {
                        Trace.Trc("Error during the get of new custom_attribute_data ID");
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
        }

        /// <summary>
        /// Saves a customer address: an ID above 0 updates, otherwise it inserts. Online, both the
        /// central and local copies are written. Offline, SQL is relayed, and a new id comes from
        /// the sequence and is written into address.ID. Exceptions are logged and give false.
        /// </summary>
        public bool CreateUpdateDeliveryAddress(DbCustomerAddress address, out string errorMsg)
        {
            errorMsg = string.Empty;
            if (address == null)
            {
                errorMsg = "Address not initialized";
                return false;
            }

            // AreaZoneId is nullable here, so only an explicit 0 is rejected; null passes and is
            // written as NULL.
            if (address.AreaZoneId == 0)
            {
                errorMsg = Trl.T("Invalid area zone");
                return false;
            }

            if (address.CustomerId == 0)
            {
                errorMsg = Trl.T("Invalid customer");
                return false;
            }

            bool edit = address.ID > 0;

            try
            {
                if (IsOnline)
                {
                    if (edit)
                    {
                        if (!UpdateRecordInCentralAndLocalDB(address, false))
                        {
                            errorMsg = $"Error while updating address with id = {address.ID}";
                            return false;
                        }
                    }
                    else
                    {
                        if (!InsertRecordInCentralAndLocalDB(address, out string errorMessage, false))
                        {
                            errorMsg = $"Error while inserting address. Address -> Street:{address.Street} - City:{address.City} - Country:{address.Country} \nError message = {errorMessage}";
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    string sql;

                    if (edit)
                    {
                        sql = $"UPDATE ond_customer_addresses set street = {SqlHelper.Quote(address.Street)}, ond_area_zone_id = {(address.AreaZoneId.HasValue ? SafeConvert.ToString(address.AreaZoneId.Value) : "NULL")}, zip_code = {SqlHelper.Quote(address.ZipCode)}, city = {SqlHelper.Quote(address.City)}, "
                            + $"state = {SqlHelper.Quote(address.State)}, country = {SqlHelper.Quote(address.Country)}, phone = {SqlHelper.Quote(address.Phone)}, landmark = {SqlHelper.Quote(address.Landmark)}, other_infos1 = {SqlHelper.Quote(address.OtherInfo1)}, other_infos2 = {SqlHelper.Quote(address.OtherInfo2)}, "
                            + $"other_infos3 = {SqlHelper.Quote(address.OtherInfo3)} "
                            + $"WHERE id = {address.ID}";
                    }
                    else
                    {
                        // Besides the return value, a non-empty error text also counts as failure.
                        if (!GetNextSequenceNum("OND_CUSTOMER_ADDRESSES", out address.ID, out errorMsg) || !string.IsNullOrEmpty(errorMsg))
                        {
                            errorMsg = Trl.T("Unable to obtain the next id for a new address.\n" + errorMsg);
                            return false;
                        }

                        sql = $"INSERT INTO ond_customer_addresses (id, customer_id, street, ond_area_zone_id, zip_code, city, state, country, phone, landmark, other_infos1, other_infos2, other_infos3) VALUES ("
                            + $"{address.ID}, {address.CustomerId}, {SqlHelper.Quote(address.Street)}, {(address.AreaZoneId.HasValue ? SafeConvert.ToString(address.AreaZoneId.Value) : "NULL")}, {SqlHelper.Quote(address.ZipCode)}, {SqlHelper.Quote(address.City)}, {SqlHelper.Quote(address.State)}, "
                            + $"{SqlHelper.Quote(address.Country)}, {SqlHelper.Quote(address.Phone)}, {SqlHelper.Quote(address.Landmark)}, {SqlHelper.Quote(address.OtherInfo1)}, {SqlHelper.Quote(address.OtherInfo2)}, {SqlHelper.Quote(address.OtherInfo3)})";
                    }

                    if (!string.IsNullOrEmpty(sql))
                    {
                        return ExecuteNonQuery(sql, false, out int rowsAffected, out errorMsg);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }

            return false;
        }

        /// <summary>
        /// Lists all addresses of a customer with an extra area_zone column made from the zone code
        /// and description joined by a space with ||. Errors give an empty list with errorMsg set.
        /// </summary>
        public List<DbCustomerAddress> SelectDeliveryAddresses(int customerId, out string errorMsg)
        {
            var result = new List<DbCustomerAddress>();

            var sql =
                "SELECT oca.*, oaz.code || ' ' || oaz.description as area_zone FROM ond_customer_addresses oca LEFT JOIN ond_area_zones oaz ON (oca.ond_area_zone_id = oaz.id)" +
                $"WHERE customer_id = {customerId}";

            var dataTable = SelectDataTable(sql, out errorMsg);

            if (dataTable != null)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    result.Add(LocalDBClassBase.ConvertDataRow<DbCustomerAddress>(dataRow));
                }
            }

            return result;
        }

        /// <summary>
        /// Brings ond_order_addresses in line with the order's address collection. The steps run in
        /// order: apply a delete-all flag, then a comma list of ids to delete, then insert or
        /// update every address flagged for update, and finally clear the flags and store the
        /// transaction data again. A null address collection means nothing to do.
        /// </summary>
        public bool UpdateOrderDeliveryAddresses(TransOrder transOrder, out ErrorCode errorCode)
        {
            int recordAffected = default;
            string errorMsg = default;

            errorCode = ErrorCode.Init();

            if (transOrder.GetAddresses(BL) == null)
            {
                return true;
            }

            //delete old addresses
            if (SafeConvert.ToBoolean(transOrder.GetCustomField(OrderAddressManager.ToDeleteAllAddressesCustomField)))
            {
                // Delete-all removes every address row for the order GUID, and the flag is cleared
                // so it is not applied twice.
                DeleteOrderAddressesByGuid(transOrder.Guid);
                transOrder.DeleteCustomField(OrderAddressManager.ToDeleteAllAddressesCustomField);
            }
            if (!string.IsNullOrEmpty(SafeConvert.ToString(transOrder.GetCustomField(OrderAddressManager.ToDeleteCustomField))))
            {
                string deleteSql, deleteErrorMsg;
                if (IsOnline)
                {
                    List<int> idsToDelete;
                    try
                    {
                        // The list holds comma-separated ids, for example "12,15". Any entry that
                        // is not an integer aborts with false before anything is deleted.
                        idsToDelete = Array.ConvertAll(SafeConvert.ToString(transOrder.GetCustomField(OrderAddressManager.ToDeleteCustomField)).Split(','), s => int.Parse(s)).ToList();
                    }
                    catch (Exception e)
                    {
                        Trace.LogException(e);
                        return false;
                    }
                    deleteSql = "DELETE FROM ond_order_addresses where id IN (" + string.Join(",", idsToDelete) + " )";
                    // Online, the delete goes to the server and the local database in one
                    // statement.
                    ExecuteNonQuery(deleteSql, true, true, out recordAffected, out deleteErrorMsg);
                }
                else
                {
                    if (_concentrator == null)
                    {
                        return false;
                    }
                    try
                    {
                        foreach (int id in Array.ConvertAll(SafeConvert.ToString(transOrder.GetCustomField(OrderAddressManager.ToDeleteCustomField)).Split(','), s => int.Parse(s)).ToList())
                        {
                            // Offline, each id is deleted separately and the results are not
                            // checked.
                            _concentrator.ExecuteNonQuery(_dbName, $"DELETE FROM ond_order_addresses where id={id}", true, out recordAffected, out deleteErrorMsg);
                        }
                    }
                    catch (Exception e)
                    {
                        Trace.LogException(e);
                        return false;
                    }
                }

                transOrder.DeleteCustomField(OrderAddressManager.ToDeleteCustomField);

                // update transaction data in ond_transactions
                if (transOrder.GetAddresses(BL).Count == 0)
                {
                    // With no addresses left, the order's stored transaction data is rewritten
                    // here, because the method returns right after.
                    if (!OnDUtils.UpdateTransactionDataInOrderByGuid(this, transOrder, out string errorMessage) && !string.IsNullOrEmpty(errorMessage))
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorUpdateRecordToTable).Params("ond_transactions").AddOnlyTrcFull(errorMessage);
                        return false;
                    }
                }
            }

            // if no addresses remaining, return
            if (transOrder.GetAddresses(BL).Count == 0)
            {
                return true;
            }

            // for save addresses
            TableDefinition tableDefinition = null;
            // Offline statements are built from the concentrator's table definition, which is
            // fetched once before the loop.
            if (!IsOnline)
            {
                if (!_concentrator.GetTableDefinition(this._dbName, "ond_order_addresses", out tableDefinition, out string errorMessage))
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorInsertRecordToTable).Params("ond_order_addresses").AddOnlyTrcFull(errorMessage);
                    return false;
                }
            }

            //iterate addresses
            foreach (TransOrderAddress address in transOrder.GetAddresses(BL).All)
            {
                // Only addresses carrying the update flag are written.
                if (SafeConvert.ToBoolean(address.GetCustomField(OrderAddressManager.AddressToUpdateCustomField)))
                {
                    DBOrderAddress dbOrderAddress = address.Address;
                    // The address is linked to the order by GUID before it is saved.
                    dbOrderAddress.OndGuid = transOrder.Guid;

                    if (IsOnline)
                    {
                        if (dbOrderAddress.ID <= 0)
                        {
                            if (!InsertRecordInCentralAndLocalDB(dbOrderAddress, out var errorMessage, false))
                            {
                                errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorInsertRecordToTable).Params("ond_order_addresses").AddOnlyTrcFull(errorMessage);
                                return false;
                            }
                        }
                        else
                        {
                            if (!UpdateRecordInCentralAndLocalDB(dbOrderAddress, false))
                            {
                                errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorUpdateRecordToTable).Params("ond_order_addresses");
                                return false;
                            }
                        }
                    }
                    else
                    {
                        // Offline, a sequence value is read for every flagged address, but it is
                        // used only when the address has no id yet.
                        if (!GetNextSequenceNum("ond_order_addresses", out int newID, out var errorMessage))
                        {
                            errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorSequenceData).Params("ond_order_addresses").AddOnlyTrcFull(errorMessage);
                            return false;
                        }

                        if (dbOrderAddress.ID <= 0)
                        {
                            dbOrderAddress.ID = newID;
                            if (!OnDUtils.PrepareInsertStatement(tableDefinition, dbOrderAddress, null,
                                new List<string> { "OND_AREA_ZONE_ID" }, out string insertSql, out errorMessage))
                            {
                                errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorInsertRecordToTable).Params("ond_order_addresses").AddOnlyTrcFull(errorMessage);
                                return false;
                            }

                            Trace.TrcFull($"Insert order address query: {insertSql}");

                            if (!ExecuteNonQuery(insertSql, false, out recordAffected, out errorMessage))
                            {
                                errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorInsertRecordToTable).Params("ond_order_addresses").AddOnlyTrcFull(errorMessage);
                                return false;
                            }
                        }
                        else
                        {
                            if (!OnDUtils.PrepareUpdateStatement(tableDefinition, dbOrderAddress, null, out string updateSql, out errorMessage))
                            {
                                errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorUpdateRecordToTable).Params("ond_order_addresses").AddOnlyTrcFull(errorMessage);
                                return false;
                            }

                            // The row is targeted by appending the id condition to the prepared
                            // statement.
                            updateSql += $" WHERE id = {dbOrderAddress.ID}";

                            Trace.TrcFull($"Update order address query: {updateSql}");

                            if (!ExecuteNonQuery(updateSql, false, out recordAffected, out errorMessage))
                            {
                                errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorUpdateRecordToTable).Params("ond_order_addresses").AddOnlyTrcFull(errorMessage);
                                return false;
                            }
                        }
                    }
                }
            }

            // update transaction data in ond_transactions
            foreach (TransOrderAddress address in transOrder.GetAddresses(BL).All)
            {
                address.DeleteCustomField(OrderAddressManager.AddressToUpdateCustomField);
            }
            // A false result counts as failure only when an error text came back.
            if (!OnDUtils.UpdateTransactionDataInOrderByGuid(this, transOrder, out string newErrorMessage) && !string.IsNullOrEmpty(newErrorMessage))
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorUpdateRecordToTable).Params("ond_transactions").AddOnlyTrcFull(newErrorMessage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Online, one DELETE by GUID runs on the server and the local database. Offline, the ids
        /// are listed through the concentrator and deleted one by one; individual results are
        /// ignored, and true is returned once the list was read.
        /// </summary>
        public bool DeleteOrderAddressesByGuid(string guid)
        {
            string selectSql;
            DataTable dt;
            string errorMessage;

            if (IsOnline)
            {
                string deleteSql = "DELETE FROM ond_order_addresses where ond_guid = " + SqlHelper.Quote(guid);
                if (!ExecuteNonQuery(deleteSql, true, true, out var recordAffected, out var errorMsg))
                {
                    return false;
                }
                return true;
            }
            else
            {
                if (_concentrator == null)
                {
                    return false;
                }

                selectSql = "SELECT id FROM ond_order_addresses where ond_guid = " + SqlHelper.Quote(guid);
                _concentrator.SelectDataTable(_dbName, selectSql, out dt, out errorMessage);
                if (dt == null || !string.IsNullOrEmpty(errorMessage))
                {
                    return false;
                }

                foreach (DataRow row in dt.Rows)
                {
                    _concentrator.ExecuteNonQuery(_dbName, $"DELETE FROM ond_order_addresses where id={SafeConvert.ToInt32(row["id"])}", true, out var recordAffected, out var errorMsg);
                }

                return true;
            }
        }

        /// <summary>
        /// Both flags are set: online, the delete runs on the server and then locally; offline, it
        /// runs locally first and then through the concentrator.
        /// </summary>
        public bool DeleteCustomerSubsidy(DbOndCustomerSubsidy subsidy, out string errorMessage)
        {
            errorMessage = "";

            string deleteSql = $"DELETE FROM customer_subsidies WHERE id = {subsidy.ID}";
            if (!ExecuteNonQuery(deleteSql, true, true, out var _, out errorMessage))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Online, the whole record is updated centrally and locally. Offline, only the priority
        /// column is relayed, and the local database is not touched.
        /// </summary>
        public bool UpdateCustomerSubsidy(DbOndCustomerSubsidy subsidy, out string errorMessage)
        {
            errorMessage = "";
            if (IsOnline)
            {
                // The result of the central update is returned.
                return UpdateRecordInCentralAndLocalDB(subsidy, false);
            }

            string sql = $"UPDATE customer_subsidies SET priority = {subsidy.Priority} WHERE id = {subsidy.ID}";

            // In relay mode the update is sent through the concentrator.
            return ExecuteNonQuery(sql, false, out var _, out errorMessage);
        }

        /// <summary>
        /// Online, the insert goes central then local with the returned id. Offline, the id comes
        /// from the sequence into subsidy.ID, and the INSERT is relayed without a local copy.
        /// </summary>
        public bool InsertCustomerSubsidy(DbOndCustomerSubsidy subsidy, out string errorMessage)
        {
            errorMessage = "";
            if (IsOnline)
            {
                return InsertRecordInCentralAndLocalDB(subsidy, out errorMessage, false);
            }

            if (!GetNextSequenceNum("CUSTOMER_SUBSIDIES", out subsidy.ID, out errorMessage) || !string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = Trl.T("Unable to obtain the next id for customer subsidies.\n" + errorMessage);
                return false;
            }

            var query = "INSERT INTO customer_subsidies (id, customer_id, subsidy_id, priority) " +
                                         $"values ({subsidy.ID}, {subsidy.CustomerId}, {subsidy.SubsidyId}, {subsidy.Priority})";


            // In relay mode the insert is sent through the concentrator.
            return ExecuteNonQuery(query, false, out var recordAffected, out errorMessage);
        }

        /// <summary>
        /// Act as the one used in InsertRecord but also inserts the data in the local database when the central one is inserted.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="errorMessage"></param>
        /// <param name="nonStandardFields"></param>
        /// <returns></returns>
        private bool InsertRecordInCentralAndLocalDB(LocalDBClassBase data, out string errorMessage, bool nonStandardFields)
        {
            // The central insert must succeed first. Its result is the id, which is set on the
            // record so the local copy carries the same id.
            int insertResult = InsertRecord(data, out errorMessage, nonStandardFields);
            if (insertResult <= 0)
            {
                return false;
            }

            data.SetID(insertResult);

            // The local insert runs in its own transaction on a fresh command. If it throws, the
            // commit is skipped, the command is closed in finally, and the exception reaches the
            // caller while the central row remains.
            using (GenericDbCommand command = BL.DB.CreateCommand(null))
            {
                try
                {
                    command.Transaction = command.Connection.BeginTransaction();
                    command.InsertRecord(data, nonStandardFields, false);
                    command.Transaction.Commit();
                }
                finally
                {
                    BL.DB.CloseCommand(command);
                }
            }

            return true;
        }

        /// <summary>
        /// Act as the one used in UpdateRecord but also updates the data in the local database when the central one is updated.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="nonStandardFields"></param>
        /// <returns></returns>
        private bool UpdateRecordInCentralAndLocalDB(LocalDBClassBase data, bool nonStandardFields)
        {
            // The central update runs first. The local update runs only when it succeeded, and its
            // own result is not checked.
            if (!UpdateRecord(data, nonStandardFields))
            {
                return false;
            }

            BL.DB.UpdateRecord(data, nonStandardFields);
            return true;
        }

        #endregion
    }
}
