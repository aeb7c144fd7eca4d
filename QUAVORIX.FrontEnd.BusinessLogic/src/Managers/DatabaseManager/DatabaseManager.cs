using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Compression;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager.Dtos;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.JournalManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.P2PManager;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server.Authentication;
using QUAVORIX.FrontEnd.Server.Authentication.Registration;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Translation;
using QUAVORIX.Update.Components;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Identity;
using QUAVORIX.Win32Api;
using QUAVORIX.FrontEnd.BusinessLogic.Adapters.Repositories;
using Trace = QUAVORIX.Core.Debug.Trace;
using ConnectionParameters = QUAVORIX.Utilities.ConnectionParameters;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager
{
    /// <summary>
    /// The static connectionParameter and stopApplication fields are shared by every instance. The
    /// server object, the snapshot and delta state and all file paths belong to the instance, and
    /// the paths depend on SetFilesPath having run.
    /// </summary>
    public class DatabaseManager : IDatabaseManager, IDisposable
    {
        /// <summary>
        /// Raised after a new local database has been put in place or activated. Handlers receive
        /// the current transaction in LoadedArgs and may replace it, and every caller here reads
        /// args.Transaction back afterwards.
        /// </summary>
        public event EventHandler<LoadedArgs> Loaded;
        /// <summary>
        /// Results of IsLocalDbValid. Only FileOk counts as fully valid. DownloadSnapshot's file
        /// branch also accepts InvalidVersion and InvalidServerServiceVersion, and ReplaceLocalDb
        /// additionally accepts TillDisabled, so a mismatched or disabled database can still
        /// replace the live file and be reported afterwards.
        /// </summary>
        public enum LocalDbStatus { FileOk, FileNotFound, InvalidData, InvalidVersion, TillDisabled, InvalidServerServiceVersion, ImageMalformed };

        /// <summary>
        /// Pool of connections to the live local database. ReplaceLocalDb locks this instance and
        /// closes its connections before moving files, and GetLocalDbString disables it around
        /// reads of an extra database file.
        /// </summary>
        private readonly ConnectionPool connectionPool = new ConnectionPool();

        public ConnectionPool ConnectionPool
        {
            get { return connectionPool; }
        }

        private readonly string temporaryObjectsDir;

        // Primary key field names
        private const string _pkRecordId = "record_id";
        /// <summary>
        /// record_id is the column that holds deleted ids in the delta DEL_ tables read by
        /// DeleteData; id is the key used in the WHERE clauses of UpdateData and in the per-row
        /// bitmaps copy.
        /// </summary>
        private const string _pkId = "id";

        /// <summary>
        /// Supplied by Init. The retry threads call it to fetch the transaction that is current
        /// when they wake up, and a null delegate simply yields a null transaction.
        /// </summary>
        private Func<Transaction> _funcGetTransaction;

        /// <summary>
        /// Decrypted key of the live database, read lazily by GetDBKey. ReplaceLocalDb sets it back
        /// to null after moving a new lock file in, so the next read picks up the new key. It is
        /// volatile because retry threads and P2P chunk requests read it as well.
        /// </summary>
        private volatile string _lockKey;
        /// <summary>
        /// Guards the check-and-set in TryBeginLocalDbAccess so only one caller at a time can take
        /// local DB access.
        /// </summary>
        private readonly object instanceLocker = new object();
        /// <summary>
        /// Non-null while a RetryReplaceLocalDb thread runs. ReplaceLocalDb starts a new one only
        /// when this is null, and the thread clears it when it ends.
        /// </summary>
        private Thread replaceDatabaseThread;

        private volatile int tillTransmittingP2P = 0;

        private DateTime lastTransmitP2P = DateTime.MinValue;

        /// <summary>
        /// Parameters behind the Server object currently built. CreateServerObject sets it, so it
        /// can point at a fallback or secondary address while connectionParameter still holds the
        /// configured primary one.
        /// </summary>
        private ConnectionParameters currentConnectionParameter;

        /// <summary>
        /// Filled by GetServerVersions in CheckSecondaryServers with the version reported by the
        /// server last queried.
        /// </summary>
        private string frontendServerVersion;
        private DateTime lastForcedP2PConnDisc;
        private string configurationPath;

        private readonly IConfigurationRepository _cr;
        private readonly IP2PManager _p2pm;
        private readonly IMsgBoxManager _mbm;
        private readonly IJournalManager _jm;

        /// <summary>
        /// True while CheckDeltaLocalDB is fetching and applying a server delta. It blocks a second
        /// server fetch and causes deltas that arrive over P2P to be skipped.
        /// </summary>
        private bool _deltaSnapshotInProgress;
        /// <summary>
        /// Last identity service URL read by IsAuthenticationEnabled;
        /// CanAuthenticateOnIdentityService uses it to request a token.
        /// </summary>
        private string _identityServiceUrl;

        protected virtual void OnLoaded(LoadedArgs args)
        {
            if (Loaded != null)
                Loaded(this, args);
        }

        public event EventHandler<EventArgs> LicenseInvalidated;

        protected virtual void OnLicenseInvalidated(EventArgs args)
        {
            if (LicenseInvalidated != null)
                LicenseInvalidated(this, args);
        }

        public event EventHandler<ActivityLogCreatedArgs> ActivityLogCreated;

        protected virtual void OnActivityLogCreated(ActivityLogCreatedArgs args)
        {
            if (ActivityLogCreated != null)
                ActivityLogCreated(this, args);
        }

        /// <summary>
        /// Relative directory name with a trailing separator; it is not combined with FilesPath
        /// here.
        /// </summary>
        public string ActivityLogDir
        {
            get;
        } = "ActivityLogs" + Path.DirectorySeparatorChar;

        public string XmlErrorsDir
        {
            get;
        }

        /// <summary>
        /// Remote access object for the server service. SetLastErrorTimestamp replaces it after an
        /// error on Auto connections, ConnectToServer replaces it after a successful probe, and
        /// ModifyProtocolConnection replaces it after a connection change; under unit tests the
        /// ConnectionParameter setter also rebuilds it.
        /// </summary>
        public IFrontEndDbAccess Server { get; private set; }

        /// <summary>
        /// Reset to DateTime.MinValue whenever a connection is established or ConnectAndSend
        /// starts; the constructor seeds it from the till configuration.
        /// </summary>
        public DateTime LastTransactionTransmission { get; set; } = DateTime.MinValue;

        /// <summary>
        /// SyncServerDate sets it to the start of the current hour plus one minute, so a sync at
        /// 14:37 stores 14:01 of the same day.
        /// </summary>
        public DateTime LastSyncDateTime { get; private set; } = DateTime.MinValue;
        public bool DatabaseSnapshotAvailable { get; set; }
        /// <summary>
        /// DateTime.Now marks a snapshot request that failed or timed out and is to be retried.
        /// DateTime.MaxValue means nothing is pending, which includes the time while a P2P snapshot
        /// is awaited.
        /// </summary>
        public DateTime? PendingSnapshotTimestamp { get; set; }

        /// <summary>
        /// Rebuilt by CreateServerObject for the current shop, till and database alias, and by
        /// CheckServerConnection when no connection string is configured.
        /// </summary>
        public FileSystemSecretManager SecretManager { get; private set; }

        public bool TryWLan { get; set; }
        /// <summary>
        /// When set, Online is always false and the server is used only through OnlineSend during
        /// ConnectAndSend. ConnectAndSendSync parses it as entry/phone@user, with both the phone
        /// and user parts optional.
        /// </summary>
        public string RasDialString { get; set; }
        /// <summary>
        /// ReplaceLocalDb polls every two seconds while this is true, before it touches any file.
        /// </summary>
        public bool RefreshConfigurationInProgress { get; set; } = false;
        /// <summary>
        /// Exclusive flag for work on the local database files. TryBeginLocalDbAccess sets it
        /// atomically, DownloadSnapshot and ReplaceLocalDb clear it in finally blocks, and
        /// CheckLocalDBAccess waits for it to drop.
        /// </summary>
        public bool AccessToLocalDBInProgress { get; set; }
        /// <summary>
        /// Names of extra databases stored next to the main file as name.sqlite. After a main
        /// database replacement, ReplaceExtraDb moves each one's pending .tmp file into place.
        /// </summary>
        public StringCollection ExtraDatabaseNames { get; } = new StringCollection();
        public SuspensionsManager Suspensions { get; set; }

        public string BackupPath { get; set; }
        public bool DontSyncDateTime { get; set; }

        #region Get DB Filenames
        /// <summary>
        /// Built from filesPath, which SetFilesPath must have set. The path is concatenated as is,
        /// so filesPath needs a trailing separator.
        /// </summary>
        public string LocalDbDirectory { get { return filesPath + "LocalDB" + Path.DirectorySeparatorChar; } }
        private string _sqliteFileNamePath;
        /// <summary>
        /// The path set by SetSQLiteFileName wins; otherwise the name is LocalDB.sqlite in
        /// LocalDbDirectory. All temporary, lock and extra database names derive from this value.
        /// </summary>
        public string SqliteFileName { get { return _sqliteFileNamePath ?? LocalDbDirectory + "LocalDB.sqlite"; } }
        /// <summary>
        /// The lock files hold the key text that ReadLockFile decrypts; a database without a lock
        /// file is opened without a key.
        /// </summary>
        private string LockFileName { get { return SqliteFileName + ".lock"; } }
        public string TmpSqliteFileName { get { return SqliteFileName + ".tmp"; } }
        public string TmpLockFileName { get { return TmpSqliteFileName + ".lock"; } }
        /// <summary>
        /// Pristine copy of the last accepted snapshot. ReplaceLocalDb refreshes it, delta merges
        /// update it too, GetLocalDbString serves it to peers, and its write time is
        /// LocalDBTimestamp.
        /// </summary>
        public string OriginalSqliteFileName { get { return LocalDbDirectory + "OriginalLocalDB.sqlite"; } }
        /// <summary>
        /// Separate database holding the image tables. CopyBitmapsDatabase rebuilds it or carries
        /// it over, and ComputeBitmapsChecksum sums it.
        /// </summary>
        private string sqliteBitmapsFileName { get { return LocalDbDirectory + "LocalDB.Bitmaps.sqlite"; } }
        private string ConfigurationFileNamePattern { get { return "s" + ShopCode + "_type*.exp"; } }    //Corresponds to "s"+shop+"_type"+file_type.ToString()+".exp"
        #endregion

        #region Get paths
        /// <summary>
        /// Null until both codes are set. With till 3 and shop 7 the result is the normalised
        /// BackupPath, then a separator and BackupT3S, then another separator and 7.
        /// </summary>
        public string BackupDir
        {
            get
            {
                if (TillCode == null || ShopCode == null)
                    return null;
                return string.Format("{0}{1}BackupT{2}S{1}{3}", StringExtension.NormalizePath(BackupPath),
                    Path.DirectorySeparatorChar, TillCode, ShopCode);
            }
        }
        public string FrontEndServerVersion
        {
            get { return frontendServerVersion; }
        }
        public string DataToSendBaseDir
        {
            get { return filesPath + "DataToSend" + Path.DirectorySeparatorChar; }
        }
        public string JournalsBaseDir
        {
            get { return filesPath + "Journals" + Path.DirectorySeparatorChar; }
        }
        public string OfflineTransactionsBaseDir
        {
            get { return filesPath + "OfflineTransactions" + Path.DirectorySeparatorChar; }
        }
        public string TemporaryObjectsDir
        {
            get { return LocalDbDirectory + temporaryObjectsDir; }
        }
        #endregion

        /// <summary>
        /// Setting this builds new ConnectionParameters, but the ConnectionParameter setter keeps
        /// only the first value, so later assignments change nothing outside unit tests.
        /// </summary>
        public string ConnectionString
        {
            get { return ConnectionParameter == null ? string.Empty : ConnectionParameter.ConnectionString; }
            set { ConnectionParameter = new ConnectionParameters(value); }
        }
        /// <summary>
        /// Static, so every instance shares the configured primary connection.
        /// </summary>
        private static ConnectionParameters connectionParameter;
        public ConnectionParameters ConnectionParameter
        {
            get { return connectionParameter; }
            // Only the first value is stored. Under unit tests every assignment, ignored ones
            // included, rebuilds Server from the stored parameter.
            set
            {
                if (ConnectionParameter == null)
                {
                    Trace.TrcFull("Connection string set to initial value: {0}", value.ConnectionString);
                    connectionParameter = value;
                }

                if (UnitTestRunning)
                    Server = CreateServerObject(connectionParameter);
            }
        }

        [Obsolete("Obsolete from version 4.5.13, use CurrentConnectionParameter.ConnectionString", true)]
        public string CurrentConnectionString
        {
            get { return currentConnectionParameter == null ? string.Empty : currentConnectionParameter.ConnectionString; }
        }

        public ConnectionParameters CurrentConnectionParameter { get { return currentConnectionParameter; } }

        [Obsolete("Obsolete from version 4.5.13, use CurrentConnectionParameter.FallbackServer", true)]
        public string FallbackServer
        {
            get { return CurrentConnectionParameter.FallbackServer; }
        }

        /// <summary>
        /// True only while ConnectAndSendSync runs. It makes RefreshingLocalDB and
        /// ServerCommunicationInProgress read true, enables OnlineSend and lets
        /// SetConnectSendStatus publish progress.
        /// </summary>
        private bool connectSendActive;

        public bool ConnectSendActive
        {
            get { return connectSendActive; }
        }

        private string connectSendStatus;

        /// <summary>
        /// Returns null outside a ConnectAndSend run, even if a stale status string remains.
        /// </summary>
        public string ConnectSendStatus
        {
            get { return connectSendActive ? connectSendStatus : null; }
        }

        private string dbAlias;

        public string DbAlias
        {
            get { return dbAlias; }
        }

        private string filesPath;

        public string FilesPath
        {
            get { return filesPath; }
        }

        private bool refreshingLocalDB;

        /// <summary>
        /// Clearing it also clears serverCommunicationInProgress, so a finished or aborted refresh
        /// ends both indicators.
        /// </summary>
        public bool RefreshingLocalDB
        {
            get { return refreshingLocalDB || connectSendActive; }
            set
            {
                refreshingLocalDB = value;

                if (!value)
                    serverCommunicationInProgress = false;
            }
        }

        private bool serverCommunicationInProgress;

        public bool ServerCommunicationInProgress
        {
            get { return serverCommunicationInProgress || connectSendActive; }
            set { serverCommunicationInProgress = value; }
        }

        /// <summary>
        /// Set to true after every successful ReplaceLocalDb.
        /// </summary>
        private bool localDbToRefresh;
        public bool LocalDbToRefresh
        {
            get { return localDbToRefresh; }
            set { localDbToRefresh = value; }
        }

        private string tillCode;
        /// <summary>
        /// Accepted only while no till code is stored; later assignments are ignored. Each accepted
        /// value refreshes the JsonDbAccess client id as shop,till: shop 7 and till 3 give 7,3, and
        /// a till code set before the shop code gives ,3 until the shop code arrives.
        /// </summary>
        public string TillCode
        {
            get { return tillCode; }
            set
            {
                if (string.IsNullOrEmpty(tillCode))
                {
                    tillCode = value;
                    JsonDbAccess jsonDbAccess = Server as JsonDbAccess;
                    if (jsonDbAccess != null)
                    {
                        jsonDbAccess.ClientID = string.Format("{0},{1}", ShopCode, TillCode);
                    }
                }
            }
        }

        private string shopCode;
        /// <summary>
        /// Same write-once rule as TillCode, refreshing the client id with whichever codes are
        /// known at that moment.
        /// </summary>
        public string ShopCode
        {
            get { return shopCode; }
            set
            {
                if (string.IsNullOrEmpty(shopCode))
                {
                    shopCode = value;
                    JsonDbAccess jsonDbAccess = Server as JsonDbAccess;
                    if (jsonDbAccess != null)
                    {
                        jsonDbAccess.ClientID = string.Format("{0},{1}", ShopCode, TillCode);
                    }
                }
            }
        }

        /// <summary>
        /// Static. It is set when CreateServerObject cannot build a server object, after which
        /// CheckServerConnection reports a configuration error instead of trying the fallback.
        /// </summary>
        private static bool stopApplication;
        public bool StopApplication
        {
            get { return stopApplication; }
        }


        /// <summary>
        /// Set by DisconnectServer and cleared by ReconnectServerImmediate. While true, Online is
        /// false and TryReconnectToServer makes no attempt.
        /// </summary>
        private bool forceOffline = false;
        /// <summary>
        /// True when the entry assembly's location ends with UnitTests.exe; false when there is no
        /// entry assembly.
        /// </summary>
        public bool UnitTestRunning
        {
            get
            {
                Assembly ea = Assembly.GetEntryAssembly();
                return (ea != null) && (ea.Location.EndsWith("UnitTests.exe"));
            }
        }

        /// <summary>
        /// DateTime.MinValue means no connection error since the last success. Any other value is
        /// the time of the last failure and drives the reconnect interval.
        /// </summary>
        private DateTime _lastErrorTimestamp;
        /// <summary>
        /// Connection type reported by the shared helper. Auto makes SetLastErrorTimestamp rebuild
        /// Server after an error, and WinTcp makes ConnectToServer check for secondary servers.
        /// </summary>
        private ServerConnectionTypes currentConnectionType = ServerConnectionTypes.Auto;
        public DateTime LastErrorTimestamp { get { return _lastErrorTimestamp; } }
        /// <summary>
        /// Last online state seen, so OnLocalDbOnline and OnLocalDbOffline do their journal, plugin
        /// and audit work once per transition.
        /// </summary>
        private bool prevCheckOnline;
        /// <summary>
        /// Ensures suspended customers are copied once after startup, even when the first online
        /// check happened during application initialisation.
        /// </summary>
        private bool _suspensionsCheckedAtStartup;
        /// <summary>
        /// DateTime.MinValue while the backup path works; otherwise the time of the last backup
        /// write failure.
        /// </summary>
        private DateTime backupErrorTimestamp;

        /// <summary>
        /// False without a server object, when forced offline, or whenever a RAS dial string is
        /// configured; otherwise online exactly when no error timestamp is set.
        /// </summary>
        public bool Online
        {
            get
            {
                if (Server == null || forceOffline || RasDialString != null) return false;
                return LastErrorTimestamp == DateTime.MinValue;
            }
        }

        /// <summary>
        /// Online state for dial-up use: true only while ConnectAndSend is active with a dial
        /// string configured and no error stamped.
        /// </summary>
        public bool OnlineSend
        {
            get
            {
                if (Server == null || !(RasDialString != null && connectSendActive)) return false;
                return LastErrorTimestamp == DateTime.MinValue;
            }
        }

        public bool BackupOnline
        {
            get { return BackupPath != null && backupErrorTimestamp == DateTime.MinValue; }
        }

        /// <summary>
        /// Write time of the original copy, not of the live file; ActivateLocalDB compares it with
        /// the till's maximum database age.
        /// </summary>
        public DateTime LocalDBTimestamp
        {
            get { return StringExtension.GetFileTimestamp(OriginalSqliteFileName); }
        }

        public string ConfigurationPath
        {
            get { return StringExtension.NormalizePath(configurationPath); }
            set { configurationPath = value; }
        }

        internal FrontEndIdentity ClientIdentity { get; private set; }

        /// <summary>
        /// Seeds LastTransactionTransmission from the till configuration only when both the system
        /// parameters and the till are loaded.
        /// </summary>
        public DatabaseManager(IConfigurationRepository cr, IP2PManager p2pm, IMsgBoxManager mbm,
            IJournalManager jm)
        {
            _cr = cr;
            _p2pm = p2pm;
            _mbm = mbm;
            _jm = jm;
            if (_cr.SystemParameters != null && _cr.Till != null)
                this.LastTransactionTransmission = _cr.Till.LastTransmission;
        }

        /// <summary>
        /// Must be called before any retry thread runs, since those threads take the current
        /// transaction from this delegate.
        /// </summary>
        public void Init(Func<Transaction> funcGetTransaction)
        {
            _funcGetTransaction = funcGetTransaction;
        }

        /// <summary>
        /// Synchronises the clock only when a server is reachable, DontSyncDateTime is off, and
        /// either the check is skipped or the transaction has no sale items. A null
        /// hasSaleItemsDefined counts as no sale. Any failure goes offline with the default dialog.
        /// </summary>
        public void SyncServerDate(BLogic bl, string timeZoneID, bool? hasSaleItemsDefined, bool skipTransactionCheck = false)
        {
            if (Online || OnlineSend)
            {
                if (skipTransactionCheck || !hasSaleItemsDefined.HasValue || !hasSaleItemsDefined.Value)
                {
                    if (!DontSyncDateTime)
                    {
                        try
                        {
                            Trace.Trc("SyncServerDate");
                            DateTime utcSystemTime, localSystemTime;
                            Server.GetDatabaseUtcDate(dbAlias, out utcSystemTime, out localSystemTime);
                            Trace.Trc("SyncServerDate - Date received from the server is UTC {0:o}, local {1:o}", utcSystemTime, localSystemTime);
                            Trace.Trc("Current time zone: {0}, expected is {1}", TimeZoneInfo.Local.Id, timeZoneID);
                            // ChangeDateTime rewrites utcSystemTime through the ref into local
                            // time, so peers are notified with the converted value, and only when
                            // the change was not vetoed.
                            if (ChangeDateTime(bl, ref utcSystemTime, timeZoneID) && bl.MSP != null)
                                bl.MSP.NotifyNewSystemTime(utcSystemTime);
                            // This is to avoid unnecessary calls to the database
                            LastSyncDateTime = DateTime.Now.Date.AddHours(DateTime.Now.Hour).AddMinutes(1);
                        }
                        catch (Exception ex)
                        {
                            GoOffline(bl, ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Steps run in this order: plugin veto; then, for values not received over P2P, a Windows
        /// Time Service check, a time zone change and UTC-to-local conversion; then the clock is
        /// set only if it differs by more than two seconds. A server time of 10:00:03 against a
        /// local 10:00:00 sets the clock, while a two-second gap leaves it. Returns true also when
        /// no change was needed, and false on veto, time service or error.
        /// </summary>
        public bool ChangeDateTime(BLogic bl, ref DateTime date, string timeZoneID, bool receivedViaP2P = false)
        {
            bool skipAction;
            bl.PM.BeforeChangeDateTime(ref date, out skipAction);
            if (skipAction)
            {
                Trace.Trc("Synchronizing date skipped due to plugin");
                return false;
            }

            if (!receivedViaP2P)
            {
                if (IsTimeServiceSyncing())
                {
                    Trace.Trc("The local timing synchronization with the server is skipped, because the 'Windows Time Service' is running on the local operating system.");
                    return false;
                }
            }

            try
            {
                if (!receivedViaP2P)
                {
                    if (!string.IsNullOrEmpty(timeZoneID) && timeZoneID != TimeZoneInfo.Local.Id)
                    {
                        Trace.Trc("Changing the local time zone. Desired is {0}, current is {1}",
                            timeZoneID, TimeZoneInfo.Local.Id);
                        // The time zone change result is only traced; a failure does not stop the
                        // clock adjustment below.
                        int exitStatus = Win32.SetTimeZone(timeZoneID);
                        if (exitStatus != 0)
                            Trace.Trc("tzutil.exe error: {0}", exitStatus);
                    }
                    date = date.ToLocalTime();
                }

                TimeSpan timeDifference = date - DateTime.Now;
                if (Math.Abs(timeDifference.TotalSeconds) > 2)
                {
                    Trace.Trc("Synchronizing date. Server date: {0}, current local date: {1}",
                         date.ToString("dd.MM.yyyy HH:mm:ss"), DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"));
                    uint err = Win32.SetDateTime(date);
                    if (err != 0)
                        Trace.Trc("Last kernel error: {0}", err);
                }
            }
            catch (Exception ex)
            {
                GoOffline(bl, ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false when data is null, a plugin aborts, the server path times out or returns
        /// nothing, the file path has no usable directory or files, or an exception occurs. After a
        /// server or file load the new database waits as the .tmp file for ReplaceLocalDb.
        /// RefreshingLocalDB then stays true until ReplaceLocalDb clears it once the file is in
        /// place.
        /// </summary>
        public bool DownloadSnapshot(BLogic bl, Transaction transaction, string timeZoneID, DownloadSnapshotData data)
        {
            if (data == null)
            {
                return false;
            }

            Trace.Trc("DownloadSnapshot - Start");

            var fileDownload = data.DownloadMode == SnapshotDownloadMode.File;
            var centralDbDownload = data.DownloadMode == SnapshotDownloadMode.CentralDB;
            if (!data.BitmapsChecksum.HasValue)
            {
                // The checksum is computed once and written back into data, so a caller reusing
                // the same data object sends the same value. The value -1 marks a missing or
                // incomplete bitmaps database.
                data.BitmapsChecksum = ComputeBitmapsChecksum();
            }
            var checkSum = data.BitmapsChecksum.GetValueOrDefault();
            // Plugins may change both mode flags and the checksum. When both flags end up true
            // CentralDB wins, and when neither is set the mode becomes NotSpecified.
            var proceed = bl.PM.BeforeDownloadSnapshot(ref fileDownload, ref centralDbDownload, ref checkSum);
            if (!proceed)
            {
                Trace.Trc("DownloadSnapshot - Aborted by plugin.");
                return false;
            }

            if (centralDbDownload)
            {
                data.DownloadMode = SnapshotDownloadMode.CentralDB;
            }
            else if (fileDownload)
            {
                data.DownloadMode = SnapshotDownloadMode.File;
            }
            else
            {
                data.DownloadMode = SnapshotDownloadMode.NotSpecified;
            }

            data.BitmapsChecksum = checkSum;

            // Both flags go up before any work. Every early exit below clears RefreshingLocalDB
            // itself, and the finally block clears ServerCommunicationInProgress.
            RefreshingLocalDB = true;
            ServerCommunicationInProgress = true;

            if (data.DownloadMode != SnapshotDownloadMode.File)
                bl.CoordinEvent(BLogic.BLogicEvents.RefreshStatusbar, null, null);

            try
            {
                Trace.Log("DownloadSnapshot - Beginning DB synchronization activities");

                if (data.DownloadMode != SnapshotDownloadMode.File)
                {
                    // In every mode except File, the server connection is checked and the clock
                    // synced first. A failure here goes offline without throwing, so the P2P or
                    // server branch below decides what happens next.
                    CheckServerConnection(bl, ref transaction, true, false);
                    SyncServerDate(bl, timeZoneID, transaction?.GetHasSaleItemsDefined(bl));
                }

                // Raised on every download attempt, before the local files are touched.
                OnLicenseInvalidated(new EventArgs());

                // Waits in five-second steps for exclusive access and holds it only while the
                // previous .tmp file is deleted, so a stale snapshot cannot be taken for the new
                // one.
                while (!TryBeginLocalDbAccess())
                    Thread.Sleep(5000);

                Trace.Log("DownloadSnapshot - Accessing to local DB");
                try
                {
                    FileHelper.DeleteWithRetry(_mbm, TmpSqliteFileName, "DownloadSnapshot");
                }
                finally
                {
                    AccessToLocalDBInProgress = false;
                    Trace.Log("DownloadSnapshot - Exit from local DB access");
                }

                // Every mode except CentralDB, File included, first asks peers over P2P. If a peer
                // accepts, the method returns true at once with nothing written yet, and the
                // snapshot arrives later through the P2P channel.
                if (data.DownloadMode != SnapshotDownloadMode.CentralDB && _p2pm.RequestLocalDatabaseP2P(bl))
                {
                    Trace.Log("DownloadSnapshot - The snapshot will be retrieved over the P2P");
                    PendingSnapshotTimestamp = DateTime.MaxValue;
                    RefreshingLocalDB = false;
                    return true;
                }
                else if ((Online || OnlineSend) && data.DownloadMode != SnapshotDownloadMode.File)
                {
                    var sw = Stopwatch.StartNew();
                    // The request runs on a task so the wait can be bounded. A failure inside
                    // Server.Snapshot surfaces from Wait or Result as an AggregateException, which
                    // the catch below handles.
                    var task = Task.Factory.StartNew(() =>
                    {
                        Trace.Log("DownloadSnapshot - Sending request to the server");
                        var request = new SnapshotRequest
                        {
                            DbAlias = dbAlias,
                            ShopCode = shopCode,
                            TillCode = tillCode,
                            TillDate = bl.SystemTime,
                            BitmapsChecksum = data.BitmapsChecksum.Value
                        };
                        return Server.Snapshot(request);
                    });

                    // After 30 minutes without a reply the attempt is given up, and
                    // PendingSnapshotTimestamp is set to now so a new request is made later.
                    if (!task.Wait(TimeSpan.FromMinutes(30)))
                    {
                        Trace.Log("DownloadSnapshot - Timeout of 30 minutes expired. Enqueuing new request");
                        PendingSnapshotTimestamp = DateTime.Now;
                        RefreshingLocalDB = false;
                        return false;
                    }

                    var snapshot = task.Result;

                    if (snapshot == null || snapshot.Length == 0)
                    {
                        Trace.Log("DownloadSnapshot - Empty response from server. Enqueuing new request");
                        PendingSnapshotTimestamp = DateTime.Now;
                        RefreshingLocalDB = false;
                        return false;
                    }

                    Trace.Trc("DownloadSnapshot - Database snapshot downloaded in {0:G2} seconds",
                        sw.ElapsedMilliseconds / 1000.0f);
                    if (!WriteLocalDBFile(snapshot))
                    {
                        PendingSnapshotTimestamp = DateTime.Now;
                        RefreshingLocalDB = false;
                        return false;
                    }
                    // Extra databases are fetched only after the main snapshot was written
                    // successfully.
                    bl.PM?.DownloadExtraDatabases();
                    DatabaseSnapshotAvailable = true;
                    PendingSnapshotTimestamp = DateTime.MaxValue;
                }
                else
                {
                    // The file branch reads each export matching s<shop>_type*.exp in full, writes
                    // it as the temporary database and validates it. The first file that is valid,
                    // or only version-mismatched, is kept and the loop stops. When none qualifies
                    // the user is warned, and the method still reaches its final return true.
                    if (data.DownloadMode == SnapshotDownloadMode.File)
                    {
                        if (!Directory.Exists(ConfigurationPath))
                        {
                            _mbm.MsgError(Trl.T("The configuration path specified is not valid: {0}",
                                ConfigurationPath));
                            RefreshingLocalDB = false;
                            return false;
                        }

                        var fileNames = Directory.GetFiles(ConfigurationPath, ConfigurationFileNamePattern);
                        if (fileNames.Length == 0)
                        {
                            _mbm.MsgError(Trl.T("Configuration files not found in path {0}", ConfigurationPath));
                            RefreshingLocalDB = false;
                            return false;
                        }

                        _mbm.WarningInformation(Trl.T("Local database copy in progress..."));
                        var filesFound = false;
                        foreach (var fileName in fileNames)
                        {
                            Trace.Log("DownloadSnapshot - Loading from file: {0}", fileName);
                            byte[] localDbBytes;
                            FileStream fileStream = null;
                            BinaryReader reader = null;
                            try
                            {
                                 fileStream = new FileStream(fileName, FileMode.Open);
                                 reader = new BinaryReader(fileStream);
                                 localDbBytes = new byte[fileStream.Length];
                                 // The whole file is read in one call, so its length must fit in
                                 // an int.
                                 reader.Read(localDbBytes, 0, (int)fileStream.Length);
                            }
                            finally
                            {
                                reader?.Close();
                                fileStream?.Close();
                            }

                            Trace.Log("Database snapshot refreshed: compressed size={0}k", localDbBytes.Length / 1024);
                            if (!WriteLocalDBFile(localDbBytes))
                                continue;
                            var result = IsLocalDbValid(bl, TmpSqliteFileName, out var dbVersion, out var dbMessage);
                            if (result != LocalDbStatus.FileOk && result != LocalDbStatus.InvalidVersion &&
                                result != LocalDbStatus.InvalidServerServiceVersion)
                                continue;

                            DatabaseSnapshotAvailable = true;
                            PendingSnapshotTimestamp = DateTime.MaxValue;
                            filesFound = true;
                            break;
                        }

                        _mbm.WarningClose();
                        if (!filesFound)
                        {
                            _mbm.MsgWarning(Trl.T("No valid file found in path {0}", ConfigurationPath));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // ArgumentException messages reach the user directly, also when an
                // AggregateException wraps exactly one. In those cases GoOffline is called without
                // the dialog so the error appears once. The inner exception, when present, is the
                // one logged.
                Boolean handled = false;
                RefreshingLocalDB = false;

                if (ex is ArgumentException)
                {
                    _mbm.MsgError(ex.Message);
                    handled = true;
                }
                else
                {
                    var xEx = ex as AggregateException;
                    if ((xEx != null)
                        && (xEx.InnerExceptions.Count == 1)
                        && (xEx.InnerExceptions[0] is ArgumentException))
                    {
                        _mbm.MsgError(xEx.InnerExceptions[0].Message);
                        handled = true;
                    }
                }
                GoOffline(bl, ex.InnerException ?? ex, !handled);
                return false;
            }
            finally
            {
                // Runs for every outcome, early returns included. Plugins are notified, the
                // digital signature manager and audit log are reinitialised against the database
                // now in use, and a DataImport entry is logged. Its text is No connection string
                // without parameters, empty for a blank string, and otherwise Connection: followed
                // by the string.
                ServerCommunicationInProgress = false;
                bl.PM?.AfterDownloadSnapshot();
                Trace.Trc("DownloadSnapshot - Completed");
                bl.DSM.Init();
                bl.AuditLogManager.Init(bl.DSM);
                if (bl.DB != null)
                    bl.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.DataImport, connectionParameter != null ? string.IsNullOrWhiteSpace(connectionParameter.ConnectionString) ? "" : "Connection: " + connectionParameter.ConnectionString : "No connection string", bl.CurrentOperator?.ID, bl.GetProductVersion());
                if (data.DownloadMode != SnapshotDownloadMode.File)
                    bl.CoordinEvent(BLogic.BLogicEvents.RefreshStatusbar, null, null);
            }

            return true;
        }

        /// <summary>
        /// Refuses when offline and the only way forward would be the server: CentralDB mode, a
        /// MaxDatabaseAge of 0, or no P2P network port. Otherwise, online or offline, it starts a
        /// below-normal background thread and returns true once the thread has started, not when
        /// the download finishes. A refresh already running makes it return false.
        /// </summary>
        public bool DownloadSnapshotBackground(BLogic bl, Transaction transaction, string timeZoneID, DownloadSnapshotData data, bool skipMessages = false)
        {
            if (!Online)
            {
                if (data.DownloadMode == SnapshotDownloadMode.CentralDB || _cr.Till.MaxDatabaseAge == 0 ||
                    bl.MSP.NetworkPort == 0)
                {
                    var message = Trl.T("The till is not online, configuration download not possible.");
                    if (skipMessages)
                        Trace.Log("DownloadSnapshot message: {0}", message);
                    else
                        _mbm.MsgWarning(message);
                    return false;
                }
                if (!skipMessages)
                {
                    var message = Trl.T("The till is not online and it's not possible to download\nthe configuration from the central server.\nLooking for a new database on other tills in the network.");
                    _mbm.MsgWarning(message);
                }
            }

            if (RefreshingLocalDB)
            {
                var message = Trl.T("The local database is already refreshing.");
                if (skipMessages)
                    Trace.Log("DownloadSnapshot message: {0}", message);
                else
                    _mbm.MsgWarning(message);
                return false;
            }

            Thread thread = new Thread(o => DownloadSnapshotBackground(bl, transaction, timeZoneID, o))
            {
                Name = "SnapshotThread",
                Priority = ThreadPriority.BelowNormal,
                IsBackground = true
            };
            thread.Start(data);

            return true;
        }

        /// <summary>
        /// Thread body that downloads and then replaces the live file. If the replacement worked
        /// and the passed transaction has no data, Loaded is raised with it; if it had data, the
        /// current transaction is fetched again and Loaded is raised only when that one has none. A
        /// failed replacement, which may have started a retry thread, triggers asynchronous
        /// distribution set and group downloads instead. Exceptions are logged, never rethrown.
        /// </summary>
        private void DownloadSnapshotBackground(BLogic bl, Transaction transaction, string timeZoneID, object o)
        {
            bool isSetWrongParameter()
            {
                bool isTransaction = transaction != null;
                bool isSnapShotData = o is DownloadSnapshotData;

                if (!isTransaction && transaction != null)
                {
                    Trace.Trc("DownloadSnapshotBackground - Data passed as parameter is not Transaction");
                    return true;
                }

                if (!isSnapShotData && o != null)
                {
                    Trace.Trc("DownloadSnapshotBackground - Data passed as parameter is not DownloadSnapshotData");
                    return true;
                }

                return false;
            }

            Trace.Trc("Starting download of the DB snapshot in backgrond thread");

            if (isSetWrongParameter())
            {
                return;
            }

            var data = o as DownloadSnapshotData;
            if (o == null)
            {
                Trace.Trc("DownloadSnapshotBackground - Data passed as parameter is not DownloadSnapshotData");
                return;
            }

            try
            {
                if (!DownloadSnapshot(bl, transaction, timeZoneID, data))
                {
                    return;
                }

                if (ReplaceLocalDb(bl, transaction, true))
                {
                    if (transaction == null || !transaction.HasDataDefined)
                    {
                        // Check if sale is in progress
                        var args = new LoadedArgs(transaction);
                        OnLoaded(args);
                        transaction = args.Transaction;
                    }
                    else
                    {
                        transaction = _funcGetTransaction?.Invoke();
                        if (transaction == null || !transaction.HasDataDefined)
                        {
                            // Check transaction in progress
                            var args = new LoadedArgs(transaction);
                            OnLoaded(args);
                            transaction = args.Transaction;
                        }
                    }
                }
                else
                {
                    bl.CoordinEvent(BLogic.BLogicEvents.DownloadDistributionSetsAsync, null, null);
                    bl.CoordinEvent(BLogic.BLogicEvents.DownloadDistributionGroupAsync, null, null);
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }
        }

        /// <summary>
        /// Convenience overload that dials when needed and runs asynchronously.
        /// </summary>
        public void ConnectAndSend(BLogic bl, ref Transaction transaction, string timeZoneID, bool checkNewVersion, bool notifyOtherTills)
        {
            ConnectAndSend(bl, ref transaction, timeZoneID, false, checkNewVersion, notifyOtherTills, false);
        }

        /// <summary>
        /// Does nothing unless a dial string or WLAN is configured and no run is active. Error
        /// messages are always hidden in the parameters passed on. In the asynchronous path the
        /// transaction is captured in a local copy, so changes made by the worker do not reach the
        /// caller's variable.
        /// </summary>
        public void ConnectAndSend(BLogic bl, ref Transaction transaction, string timeZoneID, bool doNotDial, bool checkNewVersion, bool notifyOtherTills, bool forceSynchronous)
        {
            if (RasDialString != null || TryWLan)
            {
                if (!connectSendActive)
                {
                    if (forceSynchronous)
                    {
                        ConnectAndSendSync(bl, ref transaction, timeZoneID, new object[] { doNotDial, true, checkNewVersion, notifyOtherTills });
                        Trace.Trc("ConnectAndSend in Syncronoue mode");
                    }
                    else
                    {
                        var tmpTransaction = transaction;
                        ThreadPool.QueueUserWorkItem(o => ConnectAndSendSync(bl, ref tmpTransaction, timeZoneID, o), new object[] { doNotDial, true, checkNewVersion, notifyOtherTills });
                        Trace.Trc("ConnectAndSend in Asyncronoue mode");
                    }
                }
            }
        }

        /// <summary>
        /// The state object is an object array of doNotDial, hideErrorMessages, checkNewVersion and
        /// an optional notifyOtherTills; a null state throws. The whole run is skipped while a
        /// shift is being closed. The finally block undoes WLAN and dial-up and clears the active
        /// flag on every exit.
        /// </summary>
        private void ConnectAndSendSync(BLogic bl, ref Transaction transaction, string timeZoneID, object o)
        {
            if (o == null)
            {
                throw new ApplicationException("Parameter object must be set.");
            }

            if (bl.IsCloseShiftInProgress)
            {
                Trace.Trc("Connect And Send skipped because a shift closing is in progress");
                return;
            }

            var parameters = (object[])o;
            var doNotDial = Convert.ToBoolean(parameters[0]);
            var hideErrorMessages = Convert.ToBoolean(parameters[1]);
            var checkNewVersion = Convert.ToBoolean(parameters[2]);
            var notifyOtherTills = false;
            if (parameters.Length > 3)
            {
                notifyOtherTills = Convert.ToBoolean(parameters[3]);
            }
            Trace.Trc("ConnectAndSend procedure started. RasDial={0} WLanOnly={1} HideErrorMessages={2} CheckNewVersion={3} NotifyOtherTills={4}",
                RasDialString, doNotDial, hideErrorMessages, checkNewVersion, notifyOtherTills);

            IntPtr rasConnHandle = IntPtr.Zero;
            try
            {
                // The active flag must be set first, because it enables OnlineSend for the server
                // calls and lets SetConnectSendStatus publish progress. Clearing the error
                // timestamp makes OnlineSend true before any connection is made.
                connectSendActive = true;

                SetLastErrorTimestamp(DateTime.MinValue);
                LastTransactionTransmission = DateTime.MinValue;
                bl.CoordinEvent(BLogic.BLogicEvents.RefreshStatusbar, null, null);

                if (!string.IsNullOrEmpty(RasDialString) || TryWLan)
                {
                    var wlanIpAddressFound = false;
                    // WLAN is tried before dial-up, and an address counts only if the IP check
                    // succeeded. With doNotDial and no WLAN address the run ends here.
                    if (TryWLan)
                    {
                        SetConnectSendStatus(bl, "Enabling WLan...");
                        if ((bool)bl.CoordinEvent(BLogic.BLogicEvents.EnableWLAN, null, null))
                            wlanIpAddressFound = IPAddressUtils.LastCheckIpAddressWasValid;
                        if (!wlanIpAddressFound && doNotDial)
                            return;
                    }

                    if (!wlanIpAddressFound && !string.IsNullOrEmpty(RasDialString))
                    {
                        // Splits the dial string. For Work/123@usr, the text after the last @
                        // gives user usr and leaves Work/123. The slash position, 4, is taken from
                        // the full string, giving phone 123 and entry Work, so the phone part has
                        // to come before the user part.
                        var entryName = RasDialString;
                        var phoneNumber = "";
                        var userName = "";
                        var slashIndex = entryName.LastIndexOf('@');
                        if (slashIndex >= 0)
                        {
                            userName = entryName.Substring(slashIndex + 1);
                            entryName = entryName.Substring(0, slashIndex);
                        }
                        slashIndex = RasDialString.IndexOf('/');
                        if (slashIndex >= 0)
                        {
                            phoneNumber = entryName.Substring(slashIndex + 1);
                            entryName = entryName.Substring(0, slashIndex);
                        }

                        SetConnectSendStatus(bl, "Dialing...");
                        var errMsg = string.Empty;
                        // A zero handle means the dial failed; the finally block hangs up any
                        // non-zero handle.
                        rasConnHandle = Win32.RasDial(entryName, phoneNumber, userName, out errMsg);
                        if (rasConnHandle == IntPtr.Zero)
                        {
                            _mbm.MsgError(Trl.T("Cannot dial the database server:\n{0}", errMsg));
                            return;
                        }
                    }
                }

                SetConnectSendStatus(bl, "Connecting with server");
                if (!CheckServerConnection(bl, ref transaction, true, false))
                {
                    _mbm.MsgError(Trl.T("Connect and Send\nServer is not reachable"));
                    return;
                }

                // Up to four attempts to reach the server. The first three failures wait 200 ms
                // (no valid IP) or 500 ms (exception) and retry; the fourth goes offline and ends
                // the run.
                var errorCount = 0;
                while (true)
                {
                    try
                    {
                        if (IPAddressUtils.LastCheckIpAddressWasValid)
                        {
                            Server.GetServerDate();
                            break;
                        }

                        // if the thread with IPAddressChecker fails, GetAtLeastOneIpAddress will set LastCheckIpAddressWasValid to false
                        // without throwing an exception, thus we retry to access the server for a few times and then give up
                        errorCount++;
                        Thread.Sleep(200);
                        if (errorCount > 3)
                        {
                            GoOffline(bl, null);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        errorCount++;
                        Thread.Sleep(500);
                        if (errorCount > 3)
                        {
                            GoOffline(bl, ex);
                            return;
                        }
                    }
                }

                bl.CoordinEvent(BLogic.BLogicEvents.LogConfiguration, null, null);
                SetConnectSendStatus(bl, "Downloading local database");
                // The download result is not checked. ReplaceLocalDb validates whatever .tmp file
                // exists and returns false if it cannot replace, which ends the run.
                DownloadSnapshot(bl, transaction, timeZoneID, new DownloadSnapshotData());
                Trace.Log("Replace local database via ConnectAndSend");
                if (!ReplaceLocalDb(bl, transaction, true))
                {
                    // Could not replace the local DB
                    return;
                }

                if (transaction == null || !transaction.HasDataDefined)
                {
                    // Check if sale is in progress
                    var args = new LoadedArgs(transaction);
                    OnLoaded(args);
                    transaction = args.Transaction;
                }

                // Peers are asked to run the same procedure with the same dial, message and
                // version options.
                if (notifyOtherTills)
                    bl.MSP.NotifyConnectSend(doNotDial, hideErrorMessages, checkNewVersion);

                // Distribution sets and group files are fetched only when the live database is
                // fully valid; otherwise its message is shown unless messages are hidden.
                string dbVersion, msg;
                if (IsLocalDbValid(bl, out dbVersion, out msg) != LocalDbStatus.FileOk)
                {
                    if (!hideErrorMessages)
                        _mbm.MsgError(msg);
                }
                else
                {
                    SetConnectSendStatus(bl, "Downloading distribution sets");
                    bl.CoordinEvent(BLogic.BLogicEvents.DownloadDistributionSetsSync, null, null);
                    SetConnectSendStatus(bl, "Downloading distribution group files");
                    bl.CoordinEvent(BLogic.BLogicEvents.DownloadDistributionGroupSync, null, null);
                }

                // The auto-update step runs only when the coordinator returns an Updater. A
                // downloaded version is handed back to the coordinator, and a failed download
                // reports an error.
                var result = bl.CoordinEvent(BLogic.BLogicEvents.GetAutoUpdateComponent, null, null);
                if (result == null || !(result is Updater))
                    return;

                if (checkNewVersion)
                {
                    var autoUpdate = result as Updater;
                    SetConnectSendStatus(bl, "Checking auto-update");
                    if (autoUpdate.CheckForUpdates())
                    {
                        var updateResult = autoUpdate.DownloadNewVersionSync();
                        if (updateResult == UpdateResult.Error)
                        {
                            _mbm.MsgError(Trl.T("A new version was available but failed to download"));
                            return;
                        }
                        bl.CoordinEvent(BLogic.BLogicEvents.AutoUpdateDownloadComplete, updateResult, null);
                        return;
                    }
                }
            }
            finally
            {
                // The status is cleared before the active flag, because SetConnectSendStatus does
                // nothing once the flag is false; the status bar refresh then shows the final
                // state.
                if (TryWLan)
                    bl.CoordinEvent(BLogic.BLogicEvents.DisableWLAN, null, null);
                if (rasConnHandle != IntPtr.Zero)
                    Win32.RasHangUp(rasConnHandle);

                SetConnectSendStatus(bl, null);
                connectSendActive = false;
                bl.CoordinEvent(BLogic.BLogicEvents.RefreshStatusbar, null, null);
                Trace.Trc("ConnectAndSend procedure terminated");
            }
        }

        /// <summary>
        /// Startup activation. Under dial-up, or when the live file is not fully valid, it first
        /// tries to get a new database. That means a synchronous download from the server when
        /// reachable (with a dial string, only during ConnectAndSend), a synchronous ConnectAndSend
        /// when dial-up has no valid file, or a thread-pool background download when dial-up has a
        /// valid file. Returns false, after showing why, when no usable database results.
        /// </summary>
        public bool ActivateLocalDB(BLogic bl, ref Transaction transaction, string timeZoneID)
        {
            var noDatabase = false;
            LocalDbStatus validStatus;
            string dbVersion,  dbMessage;
            validStatus = IsLocalDbValid(bl, out dbVersion, out dbMessage);
            if (RasDialString != null || validStatus != LocalDbStatus.FileOk)
            {
                if (Online || OnlineSend)
                {
                    Trace.Log(string.Format("Local Database is not valid (status: {0}). Requesting SYNCHRONOUS snapshot.", validStatus));
                    if (DownloadSnapshot(bl, transaction, timeZoneID, new DownloadSnapshotData()))
                    {
                        Trace.Log("Replace local database via connection to the server");
                        noDatabase = ReplaceLocalDb(bl, transaction, true);
                    }
                }
                else if (RasDialString != null)
                {
                    if (validStatus != LocalDbStatus.FileOk)
                    {
                        ConnectAndSendSync(bl, ref transaction, timeZoneID, new object[] { false, true, false, false });
                        noDatabase = true;
                    }
                    else
                    {
                        // Try to connect by rasdial new connection but we have local db.
                        var localTransaction = transaction;
                        Trace.Log("Download and replace local database in background with rasdial");
                        ThreadPool.QueueUserWorkItem(o => DownloadSnapshotBackground(bl, localTransaction, timeZoneID, o), new DownloadSnapshotData());
                    }
                }
            }

            // After a replacement the status is checked again, so the switch below judges the new
            // file rather than the old one.
            if (noDatabase)
            {
                validStatus = IsLocalDbValid(bl, out dbVersion, out dbMessage);
            }

            // FileNotFound, InvalidData and TillDisabled stop the start. Version mismatches only
            // warn for 30 seconds. A malformed image triggers one more download and replacement,
            // and the start fails if either step fails.
            switch (validStatus)
            {
                case LocalDbStatus.FileNotFound:
                case LocalDbStatus.InvalidData:
                    var message = Trl.T("The local database file is not available.\nProgram can't start.");
                    _mbm.MsgError(message);
                    return false;
                case LocalDbStatus.TillDisabled:
                    message = Trl.T("Till {0} of Shop {1} is currently disabled", TillCode, ShopCode);
                    _mbm.MsgError(message);
                    return false;
                case LocalDbStatus.InvalidVersion:
                    message = Trl.T("The local database file version {0}\ndoes not match program version {1}\nSoftware malfunctioning are possible, call the assistance!",
                        dbVersion, bl.GetVersion(2, true));
                    _mbm.MsgWarning(message, 30);
                    break;
                case LocalDbStatus.InvalidServerServiceVersion:
                    message = Trl.T("The server service version\ndoes not match program version {0}\nSoftware malfunctioning are possible, call the assistance!",
                        bl.GetVersion(2, true));
                    _mbm.MsgWarning(message, 30);
                    break;
                case LocalDbStatus.ImageMalformed:
                    message = Trl.T("The local database is corrupted\nNew local database will be downloaded");
                    _mbm.MsgWarning(message, 30);
                    {
                        if (DownloadSnapshot(bl, transaction, timeZoneID, new DownloadSnapshotData()))
                        {
                            Trace.Log("Replace local database via connection to the server");
                            if (!ReplaceLocalDb(bl, transaction, true))
                            {
                                return false;
                            }
                        }
                        else return false;
                    }
                    break;
            }


            // Loaded is raised on every successful activation, with or without a new database.
            var args = new LoadedArgs(transaction);
            OnLoaded(args);
            transaction = args.Transaction;

            // With an untouched valid database, no snapshot is scheduled while the original copy
            // is younger than MaxDatabaseAge minutes. With 60 minutes and a copy written 20
            // minutes ago, PendingSnapshotTimestamp becomes MaxValue; otherwise it keeps its
            // value.
            if (!noDatabase && validStatus == LocalDbStatus.FileOk)
            {
                if (LocalDBTimestamp > DateTime.Now.AddMinutes(-_cr.Till.MaxDatabaseAge))
                {
                    Trace.Log("Snapshot creation SKIPPED because existing DB is within configured validity range");
                    this.PendingSnapshotTimestamp = DateTime.MaxValue;
                }
            }
            return true;
        }
        //From the menu - Refresh from file
        public bool RefreshSnapshotFromFile(BLogic bl, ref Transaction transaction, string timeZoneID)
        {
            // When online, the user is offered a server refresh instead, started in the
            // background; declining returns false.
            if (Online)
            {
                if (_mbm.MsgQuestion(Trl.T("Till currently online, perform refresh from database?")))
                {
                    DownloadSnapshotBackground(bl, transaction, timeZoneID, new DownloadSnapshotData(), false);
                    return true;
                }

                return false;
            }

            if (!Directory.Exists(ConfigurationPath))
            {
                _mbm.MsgWarning(Trl.T("The configuration path specified is not valid: {0}", ConfigurationPath));
                return false;
            }

            if (RefreshingLocalDB)
            {
                _mbm.MsgWarning(Trl.T("The local database is already refreshing."));
                return false;
            }

            // File mode runs synchronously here. The replacement result is not checked, and the
            // validation below reads the live file whether or not it was replaced.
            if (!DownloadSnapshot(bl, transaction, timeZoneID, new DownloadSnapshotData { DownloadMode = SnapshotDownloadMode.File }))
            {
                return false;
            }

            Trace.Log("Replace local database via file");
            ReplaceLocalDb(bl, transaction, true);
            string dbVersion, dbMessage;

            // Version mismatches only warn. Any other failure shows an error and returns false
            // without raising Loaded.
            var result = IsLocalDbValid(bl, out dbVersion, out dbMessage);
            switch (result)
            {
                case LocalDbStatus.FileOk:
                    break;
                case LocalDbStatus.InvalidVersion:
                case LocalDbStatus.InvalidServerServiceVersion:
                    _mbm.MsgWarning(dbMessage);
                    break;
                default:
                    _mbm.MsgError(dbMessage);
                    return false;
            }

            var args = new LoadedArgs(transaction);
            OnLoaded(args);
            transaction = args.Transaction;
            return true;
        }

        /// <summary>
        /// Returns true when the Windows Time Service is running and keeps the clock synced itself:
        /// domain sync (NT5DS or AllSync), or NTP with a first configured server that answers an
        /// SNTP query. A stopped service, another sync type or an unreachable NTP server returns
        /// false, so the server time is used. Any error while checking returns true.
        /// </summary>
        protected bool IsTimeServiceSyncing()
        {
            try
            {
                using (var tss = new System.ServiceProcess.ServiceController("W32time"))
                {
                    if (tss.Status != System.ServiceProcess.ServiceControllerStatus.Running)
                    {
                        return false;
                    }
                }

                var regValue = Microsoft.Win32.Registry.GetValue(
                    @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\W32Time\Parameters", "Type", "");
                var syncType = SafeConvert.ToString(regValue);
                Trace.Trc("NTP Synchronization Setting is {0}", syncType);
                if (syncType == "NT5DS" || syncType == "AllSync")
                {
                    return true;
                }

                if (syncType == "NTP")
                {
                    regValue = Microsoft.Win32.Registry.GetValue(
                        @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\W32Time\Parameters", "NtpServer", null);
                    if (regValue != null)
                    {
                        // NtpServer may list several comma-separated entries; only the first is
                        // queried.
                        var fields = SafeConvert.ToString(regValue).Split(',');
                        if (fields.Length > 0 && !string.IsNullOrEmpty(fields[0]))
                        {
                            var cl = new SNTPClient
                            {
                                RemoteSNTPServer = new RemoteSNTPServer(fields[0])
                            };

                            if (cl.QueryServer(true).Succeeded)
                                return true;

                            Trace.Trc("NTP Protocol is active but it's not possible to contact the NTP Server {0}", fields[0]);
                            Trace.Trc("Using ServerService Time Synchronization");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Could not verify the configuration of the NTP Service. We assume it is active and syncing", false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The name is added to ExtraDatabaseNames so ReplaceExtraDb installs it later. The server
        /// runs the given queries into one gzip-compressed database, which is unpacked to
        /// name.sqlite.tmp beside the main database file; a name of promo gives promo.sqlite.tmp.
        /// </summary>
        public void DownloadExtraDatabase(string databaseName, DateTime systemTime, string[] queries)
        {
            if (!ExtraDatabaseNames.Contains(databaseName))
            {
                ExtraDatabaseNames.Add(databaseName);
                Trace.Trc("Not yet notified extra database '{0}' added to extra databases list.", databaseName);
            }

            var request = new CustomSnapshotRequest
            {
                DbAlias = dbAlias,
                ShopCode = ShopCode,
                TillCode = TillCode,
                TillDate = systemTime,
                Selects = queries
            };

            var singleLocalDB = Server.CustomSnapshot(request);
            var filename = string.Format("{0}{1}{2}.sqlite.tmp",
                Path.GetDirectoryName(SqliteFileName), Path.DirectorySeparatorChar, databaseName);
            CompressionHelper.GZipArrayToFile(singleLocalDB, filename, false);
        }

        /// <summary>
        /// A real error time on an Auto connection aborts the current server channel and builds a
        /// fresh one from currentConnectionParameter, so later calls get a new channel. The cast
        /// requires Server to be a WCF communication object. DateTime.MinValue only clears the
        /// error.
        /// </summary>
        public void SetLastErrorTimestamp(DateTime value)
        {
            if (value != DateTime.MinValue &&
                currentConnectionParameter != null &&
                !string.IsNullOrEmpty(currentConnectionParameter.ConnectionString) &&
                currentConnectionType == ServerConnectionTypes.Auto)
            {
                if (Server != null)
                    ((System.ServiceModel.ICommunicationObject)Server).Abort();
                Server = CreateServerObject(currentConnectionParameter);
            }

            _lastErrorTimestamp = value;
        }

        /// <summary>
        /// Ignored unless ConnectAndSend is active; each change refreshes the status bar.
        /// </summary>
        public void SetConnectSendStatus(BLogic bl, string value)
        {
            if (!connectSendActive)
                return;

            connectSendStatus = value;
            Trace.TrcFull("RASDIAL: {0}", connectSendStatus);
            bl.CoordinEvent(BLogic.BLogicEvents.RefreshStatusbar, null, null);
        }

        /// <summary>
        /// Applies a connection change queued for this till in ad_connections_changes. The new
        /// string built by UriHelper is probed with GetDatabaseUtcDate. The till switches Server,
        /// goes through an offline-online transition and deletes the queued rows only if the
        /// coordinator also rewrites the ini file. An unchanged connection just deletes the rows;
        /// any failure is traced and the rows stay for the next attempt.
        /// </summary>
        public void ModifyProtocolConnection(BLogic bl, ref Transaction transaction, string oldConnection)
        {
            if (!Online || string.IsNullOrWhiteSpace(oldConnection))
            {
                return;
            }

            var newConnection = "";
            var otherTillSql = $"DELETE FROM ad_connections_changes WHERE till_id = {_cr.Till.ID}";

            var sql = $"SELECT protocol, host, port, url FROM ad_connections_changes WHERE till_id = {_cr.Till.ID}";

            try
            {
                var dataTable = Server.SelectDataTable(DbAlias, sql);

                if (!UriHelper.ConvertConnection(dataTable, oldConnection, ref newConnection))
                {
                    return;
                }

                if (oldConnection.ToLower() != newConnection.ToLower())
                {
                    Trace.Trc("ConnectToServer. Try a connection by the connection string : {0}",
                        newConnection);

                    var connParameter = new ConnectionParameters(newConnection);
                    var newServer = CreateServerObject(connParameter);

                    // checks if there is connection between this till and the server
                    newServer.GetDatabaseUtcDate(DbAlias, out var utcSystemTime, out var localSystemTime);

                    // The offline call resets prevCheckOnline, so OnLocalDbOnline repeats its
                    // transition work, suspended transaction sync included, against the new
                    // server.
                    if ((bool)bl.CoordinEvent(BLogic.BLogicEvents.ReplaceIniFileConnection, oldConnection, newConnection))
                    {
                        OnLocalDbOffline(bl);
                        Server = newServer;
                        bl.DBM.ConnectionParameter.ConnectionString = newConnection;
                        transaction = OnLocalDbOnline(bl, transaction);

                        Server.ExecuteNonQuery(DbAlias, otherTillSql);
                    }
                    else
                    {
                        Trace.Trc("Change connection : Ini not changed");
                    }
                }
                else
                {
                    Server.ExecuteNonQuery(DbAlias, otherTillSql);
                }

                bl.CoordinEvent(BLogic.BLogicEvents.LogConfiguration, true, null);

                Trace.Trc("Changed connection from: {0} to: {1}",
                    oldConnection, newConnection);
            }
            catch
            {
                Trace.Trc("ConnectToServer failed: {0}", newConnection);
            }
        }
        
        /// <summary>
        /// Builds a server object and, as side effects, sets currentConnectionParameter, dbAlias,
        /// SecretManager and ClientIdentity for the current shop and till, so even a probe changes
        /// this state. If the shared helper fails, stopApplication is set and an exception is
        /// thrown.
        /// </summary>
        public IFrontEndDbAccess CreateServerObject(ConnectionParameters connParameter)
        {
            currentConnectionParameter = connParameter;
            UriHelper.NomalizeConnectionString(connParameter.ConnectionString,
                out dbAlias, out var protocol, out var isHttps, out var port);

            SecretManager = FileSystemSecretManager.Create(FilesPath, ShopCode, TillCode, dbAlias);
            ClientIdentity = new FrontEndIdentity(SecretManager)
            {
                ShopCode = ShopCode,
                TillCode = TillCode
            };

            // The shared connection helper takes its own copy of the parameters class.
            var sharedParameter = new QUAVORIX.SharedLogic.ConnectionParameters(connParameter.Description, connParameter.ConnectionString,
                connParameter.Compressed, connParameter.Encrypted, connParameter.FallbackServer, null);
            if (!ConnectionHelper.CreateFrontEndServerObject(sharedParameter, ClientIdentity, out var obj, out currentConnectionType, out dbAlias))
            {
                stopApplication = true;
                throw new Exception("WARNING!!! Connection failure.");
            }
            return obj;
        }

        /// <summary>
        /// The temporary key is read from its lock file on every call. The live key is cached in
        /// _lockKey until ReplaceLocalDb resets it.
        /// </summary>
        private string GetDBKey(bool isTemporaryDB)
        {
            if (isTemporaryDB)
                return ReadLockFile(true);
            if (_lockKey == null)
                _lockKey = ReadLockFile(false);
            return _lockKey;
        }

        /// <summary>
        /// Appends ;EncryptionKey= and the key only when the key is not blank; otherwise the string
        /// is returned unchanged.
        /// </summary>
        internal string CheckEncryption(string connectionString, bool isTemporaryDB)
        {
            var key = GetDBKey(isTemporaryDB);
            return (!string.IsNullOrWhiteSpace(key)) ? connectionString + ";EncryptionKey=" + key : connectionString;
        }

        /// <summary>
        /// Returns an open connection, which the caller must close.
        /// </summary>
        public GenericDbConnection CreateDirectConnection(string databaseFileName, bool create = false, bool synchronous = true)
        {
            string connStr = ComposeLocalDbConnectionString(databaseFileName, create, synchronous);
            GenericDbConnection conn = new GenericDbConnection(ProviderType.SQLite, connStr);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// For D.sqlite.tmp with create true and synchronous false, the result is Data
        /// Source=D.sqlite.tmp;Create=true;Synchronous=OFF plus the key from the temporary lock
        /// file, chosen by the .tmp suffix in any case. A name containing memory is used verbatim
        /// as the data source part.
        /// </summary>
        private string ComposeLocalDbConnectionString(string databaseFileName, bool create = false, bool synchronous = true, bool skipEncryption = false)
        {
            string connStr = databaseFileName.Contains("memory") ? databaseFileName : "Data Source=" + databaseFileName;
            if (create)
                connStr += ";Create=true";
            if (!synchronous)
                connStr += ";Synchronous=OFF";
            if (!skipEncryption)
            {
                bool isTemporaryDB = databaseFileName.EndsWith(".tmp", StringComparison.CurrentCultureIgnoreCase);
                connStr = CheckEncryption(connStr, isTemporaryDB);
            }
            return connStr;
        }

        /// <summary>
        /// Issues ATTACH DATABASE with the file name in quotes and the alias as given, adding a
        /// quoted KEY clause unless the key is empty. Without an explicit key the live database key
        /// is used. Returns false, logging the error, when the file is missing or the statement
        /// fails.
        /// </summary>
        public bool AttachExtraDatabase(GenericDbCommand cmd, string extraDBName, string fileName, string extraKey = null)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    Trace.TrcFull("Extra database '{0}' file '{1}' does not exists", extraDBName, fileName);
                    return false;
                }

                cmd.CommandText = "ATTACH DATABASE '" + fileName + "' AS " + extraDBName + " ";

                if (extraKey == null)
                {
                    extraKey = GetDBKey(false);
                }

                if (!string.IsNullOrEmpty(extraKey))
                {
                    cmd.CommandText += "KEY " + SqlHelper.Quote(extraKey) + " ";
                }

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Error attaching extra DB '" + extraDBName + "' from " + fileName, false);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Serves one chunk of a database to a peer as base64 of gzip data. An empty name selects
        /// the original copy; otherwise the name must be a plain file name, it selects name.sqlite,
        /// and the pool is disabled during reads. The lock key goes out only with the last chunk:
        /// for 1000 bytes in 400-byte chunks, that is the chunk starting at 800. Returns null for a
        /// bad name or missing file, and an empty string after five failed attempts 100 ms apart.
        /// </summary>
        public string GetLocalDbString(string databaseName, long startPosition, int chunkSize, out long fileLength, out uint CRC, out string lockKey)
        {
            CRC = 0;
            fileLength = 0;
            lockKey = "";

            Byte[] bytesSend = null;
            var fileName = string.Empty;
            bool _skipLock = true;
            if (string.IsNullOrEmpty(databaseName))
            {
                fileName = OriginalSqliteFileName;
            }
            else
            {
                if (!IsPlainDatabaseName(databaseName))
                {
                    Trace.Trc("Invalid extra database name '{0}'", databaseName);
                    return null;
                }
                fileName = string.Format("{0}{1}{2}.sqlite",
                    Path.GetDirectoryName(SqliteFileName), Path.DirectorySeparatorChar, databaseName);
                _skipLock = false;
            }

            if (!File.Exists(fileName)) return null;
            const int maxAttempts = 5;
            var attemptCount = 0;
            bool success;
            do
            {
                try
                {
                    if (!_skipLock) connectionPool.Disable();

                    var crc32 = new Crc32();
                    // The CRC and length describe the whole file and are sent with every chunk, so
                    // the receiver can check the assembled file after the last part.
                    crc32.Update(fileName);
                    CRC = (uint)crc32.Value;
                    var fi = new FileInfo(fileName);
                    fileLength = fi.Length;
                    bytesSend = CompressionHelper.GZipFileToArray(fileName, startPosition, chunkSize);
                    success = true;

                    if (startPosition + chunkSize > fileLength)
                    {
                        lockKey = _lockKey;
                    }
                }
                catch (IOException)
                {
                    Trace.Log(string.Format("Could not access file {0} because it's temporarily in use (attempt {1} of 5)", fileName, attemptCount + 1));
                    Thread.Sleep(100);
                    success = false;
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex);
                    Thread.Sleep(100);
                    success = false;
                }
                finally
                {
                    if (!_skipLock) connectionPool.Enable();
                }
                if (!success)
                {
                    attemptCount += 1;
                }
            } while (!success && attemptCount < maxAttempts);

            return bytesSend == null ? "" : Convert.ToBase64String(bytesSend);

        }

        /// <summary>
        /// Checks the live file.
        /// </summary>
        public LocalDbStatus IsLocalDbValid(BLogic bl, out string dbVersion, out string errorMessage)
        {
            return IsLocalDbValid(bl, SqliteFileName, out dbVersion, out errorMessage);
        }

        public LocalDbStatus IsLocalDbValid(BLogic bl, string fileName, out string dbVersion, out string errorMessage)
        {
            GenericDbConnection connection = null;
            GenericDbCommand cmd = null;
            dbVersion = "";
            if (!File.Exists(fileName))
            {
                errorMessage = Trl.T("The local database file is not available.\nProgram can't start.");
                return LocalDbStatus.FileNotFound;
            }

            try
            {
                connection = CreateDirectConnection(fileName);
                cmd = connection.CreateCommand();
                cmd.CommandText = "PRAGMA quick_check";
                var integrityCheck = cmd.ExecuteScalar();
                
                // quick_check returns ok on a sound file; any other first row, or no row at all,
                // means corruption.
                if (integrityCheck == null || !integrityCheck.ToString().ToLowerInvariant().Contains("ok"))
                {
                    Trace.Trc("Local database is corrupted, integrity check result is {0}", integrityCheck?.ToString());
                    errorMessage = Trl.T("Local database is corrupted");
                    return LocalDbStatus.ImageMalformed;
                }

                // The two till-code constants select special modes. For the vending-machine
                // constant the file needs at least one till of type 2, and for the multi-till
                // constant any till; otherwise the configured shop and till must exist and be
                // enabled.
                if (TillCode == DbAccessConstants.VendingMachineMagicNumber)
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM tills t WHERE till_type=2";
                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                    {
                        errorMessage = Trl.T("The local database file does not contain any vending machine.\nProgram can't start.");
                        return LocalDbStatus.InvalidData;
                    }
                }
                else if (tillCode == DbAccessConstants.MultiTillAppMagicNumber)
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM tills";
                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                    {
                        errorMessage = Trl.T("The local database file does not contain any till.\nProgram can't start.");
                        return LocalDbStatus.InvalidData;
                    }
                }
                else
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM tills t, shops s WHERE s.code=" + SqlHelper.Quote(ShopCode) + " AND t.shop_id=s.id AND t.code=" + SqlHelper.Quote(TillCode);
                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                    {
                        errorMessage = Trl.T("The local database file is not for another cash register.\nProgram can't start.");
                        return LocalDbStatus.InvalidData;
                    }

                    cmd.CommandText = string.Format("SELECT enabled FROM tills t, shops s WHERE s.code={0} AND t.shop_id=s.id AND t.code={1}", SqlHelper.Quote(ShopCode), SqlHelper.Quote(TillCode));
                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                    {
                        errorMessage = Trl.T("Till {0} of Shop {1} is currently disabled", TillCode, ShopCode);
                        return LocalDbStatus.TillDisabled;
                    }
                }

                // Index creation is deferred to the till. Each row's first column holds a
                // statement that is executed at lowest thread priority, and dropping the table
                // makes this run once per downloaded file.
                cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE UPPER(type)='TABLE' AND UPPER(name)='LOCALDB_INDEXES'";
                if (Convert.ToInt32(cmd.ExecuteScalar()) == 1)
                {
                    var priority = Thread.CurrentThread.Priority;
                    Thread.CurrentThread.Priority = ThreadPriority.Lowest;
                    var sw = Stopwatch.StartNew();
                    cmd.CommandText = "SELECT * FROM localdb_indexes";
                    foreach (DataRow row in cmd.ExecuteDataTable().Rows)
                    {
                        cmd.CommandText = row[0].ToString();
                        cmd.ExecuteNonQuery();
                    }
                    cmd.CommandText = "DROP TABLE localdb_indexes";
                    cmd.ExecuteNonQuery();
                    Trace.Log("Indexes created in local database in {0} seconds", sw.ElapsedMilliseconds / 1000.0M);
                    Thread.CurrentThread.Priority = priority;
                }

                // The row without a till id holds the database version, accepted when equal to or
                // newer than the program. The row with till id -1 holds the server version, which
                // must equal the program version string exactly. An empty database version fails.
                cmd.CommandText = "SELECT version FROM ad_versions WHERE till_id IS NULL";
                dbVersion = SafeConvert.ToString(cmd.ExecuteScalar());

                var localVersion = bl.GetVersion(2, false);
                if (!CompareSoftwareVersions(dbVersion, localVersion))
                {
                    errorMessage = Trl.T("The local database file version {0}\ndoes not match program version {1}\nSoftware malfunctioning are possible, call the assistance!", dbVersion, bl.GetVersion(2, true));
                    return LocalDbStatus.InvalidVersion;
                }

                cmd.CommandText = "SELECT version FROM ad_versions WHERE till_id = -1";
                var serverVersion = SafeConvert.ToString(cmd.ExecuteScalar());
                if (serverVersion != bl.GetVersion(2, true))
                {
                    errorMessage = Trl.T("The server version {0}\ndoes not match program version {1}\nSoftware malfunctioning are possible, call the assistance!", serverVersion, bl.GetVersion(2, true));
                    return LocalDbStatus.InvalidServerServiceVersion;
                }
            }
            catch (FileNotFoundException)
            {
                // happens when System.Data.SQLite.dll is not found
                throw;
            }
            catch (DllNotFoundException)
            {
                // happens when native SQLite engine is not found
                throw;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Error checking local database", false);
                errorMessage = Trl.T("The local database file is not valid.\nProgram can't start.");
                return LocalDbStatus.InvalidData;
            }
            finally
            {
                cmd?.Dispose();
                connection?.Close();
            }

            errorMessage = null;
            return LocalDbStatus.FileOk;
        }

        /// <summary>
        /// Sums file_crc over the five image tables of the bitmaps database, so sums of 10, 20, 0,
        /// 5 and 7 give 42. A missing file, a missing table (even after earlier sums) or any error
        /// gives -1.
        /// </summary>
        private long ComputeBitmapsChecksum()
        {
            long bitmapsChecksum;
            GenericDbCommand cmd = null;
            GenericDbConnection bitmapsConnection = null;
            try
            {
                string[] imageTables = new string[] { "bitmaps", "table_icons", "article_images", "menu_images", "promotion_images" };
                bitmapsChecksum = 0;
                if (File.Exists(sqliteBitmapsFileName))
                {
                    bitmapsConnection = CreateDirectConnection(sqliteBitmapsFileName);
                    cmd = bitmapsConnection.CreateCommand();
                    foreach (string table in imageTables)
                    {
                        cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE UPPER(type) = 'TABLE' AND UPPER(name)=" + SqlHelper.Quote(table.ToUpper());
                        if (SafeConvert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            cmd.CommandText = "SELECT SUM(file_crc) l_sum FROM " + table + " ";
                            bitmapsChecksum += SafeConvert.ToInt64(cmd.ExecuteScalar());
                        }
                        else
                        {
                            bitmapsChecksum = -1;
                            break;
                        }
                    }
                }
                else
                {
                    bitmapsChecksum = -1;
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Error computing bitmaps checksum", false);
                bitmapsChecksum = -1;
            }
            finally
            {
                cmd?.Dispose();
                bitmapsConnection?.Close();
            }
            return bitmapsChecksum;
        }

        /// <summary>
        /// A blank endpoint version, or one that fails to parse, is a mismatch. Otherwise the
        /// versions match when the version type's Equals with arguments 2 and true holds, or when
        /// the endpoint is greater and allowGreaterEndPointVersion is true.
        /// </summary>
        public bool CompareSoftwareVersions(string endpointVersionString, string localVersionString, bool allowGreaterEndPointVersion = true)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(endpointVersionString))
                {
                    return false;
                }

                var endPointVersion = new QUAVORIXVersion(endpointVersionString);
                var localVersion = new QUAVORIXVersion(localVersionString);

                return endPointVersion.Equals(localVersion, 2, true) || (allowGreaterEndPointVersion && endPointVersion > localVersion);
            }
            catch (Exception ex)
            {
                // if server version is 0.0.0.0 then this code fails
                Trace.Trc("CompareSoftwareVersions - Invalid version string: DB(" + endpointVersionString + ") - Program(" + localVersionString + ")");
                Trace.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Moves the validated .tmp snapshot over the live file. An acceptable .tmp that cannot be
        /// moved now (local access busy, sale open, connections still open) leaves succeded false
        /// and starts one background retry thread. An unusable .tmp clears RefreshingLocalDB: on a
        /// first call no retry thread starts, and on a retry call it returns true so the retry loop
        /// ends. Success sets LocalDbToRefresh.
        /// </summary>
        public bool ReplaceLocalDb(BLogic bl, Transaction transaction, bool createRetryThread = true)
        {
            while (RefreshConfigurationInProgress)
            {
                Thread.Sleep(2000);
            }

            var succeded = false;

            if (createRetryThread)
                Trace.Trc("ReplaceLocalDb: Replace local database file.");
            else
                Trace.Trc("ReplaceLocalDb: Retry replacing local database file by secondary thread.");

            string dbVersion, dbMsg;

            try
            {
                var validCode = IsLocalDbValid(bl, TmpSqliteFileName, out dbVersion, out dbMsg);
                switch (validCode)
                {
                    case LocalDbStatus.FileOk:
                    case LocalDbStatus.InvalidVersion:
                    case LocalDbStatus.TillDisabled:
                    case LocalDbStatus.InvalidServerServiceVersion:
                        // The busy conditions are checked before the flag is taken, and
                        // TryBeginLocalDbAccess repeats the first check atomically.
                        if (AccessToLocalDBInProgress)
                        {
                            Trace.Trc("ReplaceLocalDb: AccesToLocalDBInProgress; cannot replace local db now");
                        }
                        else if (transaction != null && transaction.GetHasSaleItemsDefined(bl))
                        {
                            Trace.Trc("ReplaceLocalDb: Ongoing sale transaction; cannot replace local db now");
                        }
                        else if (!TryBeginLocalDbAccess())
                        {
                            Trace.Trc("ReplaceLocalDb: AccesToLocalDBInProgress; cannot replace local db now");
                        }
                        else
                        {
                            Trace.Log("ReplaceLocalDb: Access to local DB");
                            try
                            {
                                // closes all the connection pool;
                                // this will also allow us to re"pool" the newly copied db
                                var closeThreshold = 120;
                                // The pool lock is held across the bitmaps copy, the connection
                                // closing and the file moves. CopyBitmapsDatabase must run first
                                // because it reads the .tmp file, which the move below consumes.
                                lock (connectionPool)
                                {
                                    CopyBitmapsDatabase();
                                    // Connections still open after closing with threshold 120
                                    // abort the replacement. The break leaves the switch, the
                                    // finally block clears the access flag, and the retry thread
                                    // takes over.
                                    var connections = connectionPool.CloseConnections(closeThreshold);
                                    if (connections != 0)
                                    {
                                        Trace.Trc("ReplaceLocalDb: Could not close all database connections: {0} still open", connections);
                                        break;
                                    }

                                    try
                                    {
                                        // Refreshing the original copy is attempted, but a failure
                                        // does not stop the move of the live file.
                                        DataCollectorHelper.CopyFileRetry(TmpSqliteFileName, OriginalSqliteFileName, 100);
                                    }
                                    catch (Exception ex)
                                    {
                                        Trace.LogException(ex, "ReplaceLocalDb: Error while replacing local database files", false);
                                        Thread.Sleep(100);
                                    }

                                    // The lock file follows the database. A new .tmp.lock replaces
                                    // the live one; when none exists the live lock file is
                                    // deleted, so the unencrypted database is opened without a
                                    // key.
                                    var success = FileHelper.MoveWithRetry(_mbm, TmpSqliteFileName, SqliteFileName, "ReplaceLocalDb");
                                    if (success)
                                    {
                                        if (File.Exists(TmpLockFileName))
                                            success = FileHelper.MoveWithRetry(_mbm, TmpLockFileName, LockFileName, "ReplaceLocalDb");
                                        else
                                        //new database is not encrypted so lockfile must be deleted
                                            File.Delete(LockFileName);
                                    }

                                    if (success)
                                    {
                                        // Clearing the cached key makes the next GetDBKey read the
                                        // new lock file, and the extra databases are installed in
                                        // the same step.
                                        _lockKey = null;
                                        ReplaceExtraDb();
                                        succeded = true;
                                        RefreshingLocalDB = false;
                                        Trace.Trc("ReplaceLocalDb: Local db replaced");
                                        if (_cr.Till != null)
                                        {
                                            var localDbRefreshedLog = new DbActivityLog(_cr.Till.ID);
                                            localDbRefreshedLog.SetLocalDBRefreshed();
                                            OnActivityLogCreated(new ActivityLogCreatedArgs(transaction?.GUID, localDbRefreshedLog));
                                        }
                                    }
                                    else
                                    {
                                        Trace.Trc("ReplaceLocalDb: Could not replace local database (file locked?)");
                                    }
                                }
                            }
                            finally
                            {
                                AccessToLocalDBInProgress = false;
                                Trace.Log("ReplaceLocalDb: Exit");
                                bl.CoordinEvent(BLogic.BLogicEvents.RefreshStatusbar, null, null);
                            }
                        }

                        break;
                    default:
                        RefreshingLocalDB = false;
                        bl.CoordinEvent(BLogic.BLogicEvents.RefreshStatusbar, null, null);
                        if (!createRetryThread)
                            return true;
                        createRetryThread = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
            }

            // At most one retry thread exists at a time.
            if (!succeded && createRetryThread && replaceDatabaseThread == null)
            {
                replaceDatabaseThread = new Thread(() => RetryReplaceLocalDb(bl))
                {
                    Name = "RetryReplaceLocalDbThread",
                    IsBackground = true
                };
                replaceDatabaseThread.Start();
            }

            if (succeded)
                LocalDbToRefresh = true;

            return succeded;
        }

        /// <summary>
        /// Retries every second, with the transaction current at that moment, until ReplaceLocalDb
        /// returns true, then raises Loaded. The field is cleared in finally so a later failure can
        /// start a new thread.
        /// </summary>
        private void RetryReplaceLocalDb(BLogic bl)
        {
            try
            {
                var transaction = _funcGetTransaction?.Invoke();
                do
                {
                    Thread.Sleep(1000);


                    transaction = _funcGetTransaction?.Invoke();
                } while (!ReplaceLocalDb(bl, transaction, false));

                var args = new LoadedArgs(transaction);
                OnLoaded(args);
                transaction = args.Transaction;
            }
            finally
            {
                replaceDatabaseThread = null;
            }
        }

        /// <summary>
        /// Moves each pending name.sqlite.tmp over name.sqlite while holding a monitor on the name
        /// string. If the monitor is held elsewhere it waits ten seconds and tries again, up to
        /// five times. After one move attempt the loop ends whether the move worked or not.
        /// </summary>
        public void ReplaceExtraDb()
        {
            foreach (string dbName in ExtraDatabaseNames)
            {
                var dest = string.Format("{0}{1}{2}.sqlite",
                                                Path.GetDirectoryName(SqliteFileName), Path.DirectorySeparatorChar, dbName);
                var tmp = dest + ".tmp";
                if (File.Exists(tmp))
                {
                    int iterations = 0;
                    while (iterations < 5)
                    {
                        if (!Monitor.TryEnter(dbName))
                        {
                            iterations += 1;
                            Thread.Sleep(10000);
                        }
                        else
                        {
                            try
                            {
                                FileHelper.MoveWithRetry(_mbm, tmp, dest, "ReplaceExtraDb");
                            }
                            finally
                            {
                                Monitor.Exit(dbName);
                                iterations = 5;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Atomic check-and-set of AccessToLocalDBInProgress. A caller that gets true must clear
        /// the flag itself, normally in a finally block.
        /// </summary>
        private bool TryBeginLocalDbAccess()
        {
            lock (instanceLocker)
            {
                if (AccessToLocalDBInProgress)
                    return false;
                AccessToLocalDBInProgress = true;
                return true;
            }
        }

        /// <summary>
        /// Waits without taking the flag. It polls every 500 ms, traces every 120 polls (about once
        /// a minute, so 2 minutes at poll 240) and throws DbException after 10 minutes of waiting.
        /// </summary>
        public void CheckLocalDBAccess()
        {
            DateTime start = DateTime.Now;
            int iterations = 0;
            int minutesLimit = 10;

            while (AccessToLocalDBInProgress)
            {
                Thread.Sleep(500);
                if (iterations % 120 == 0)
                {
                    Trace.Log("CheckLocalDBAccess: Waiting for local db access for {0} minutes", iterations / 120);
                }
                iterations += 1;
                if ((DateTime.Now - start).TotalMinutes >= minutesLimit)
                {
                    throw new DbException(string.Format("CheckLocalDBAccess: Cannot get access to local DB after {0} minutes", minutesLimit));
                }
            }
        }

        /// <summary>
        /// Prepares the bitmaps database before the .tmp snapshot goes live. For a download with
        /// images (one that has table_icons), the image tables are copied into a new bitmaps
        /// database that replaces the old one. For a download without images, the tables and rows
        /// of the existing bitmaps database are copied into it, and the old bitmaps file is then
        /// deleted unless the temporary and live keys are equal. The .tmp connection uses
        /// Synchronous=OFF.
        /// </summary>
        private void CopyBitmapsDatabase()
        {
            Trace.Trc("CopyBitmapsDatabase: start");
            GenericDbConnection mainConnection = null;
            try
            {
                string[] imageTables = new string[] { "bitmaps", "table_icons", "article_images", "menu_images", "promotion_images" };
                mainConnection = CreateDirectConnection(TmpSqliteFileName, false, false);
                GenericDbCommand cmd = mainConnection.CreateCommand();
                cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE UPPER(type)='TABLE' AND UPPER(name)='TABLE_ICONS'";
                if (Convert.ToInt32(cmd.ExecuteScalar()) == 1)   // downloaded db with images
                {
                    string tmpBitmapsDbPath = sqliteBitmapsFileName + ".tmp";
                    // Starts from an empty temporary file, so rows from an earlier run cannot be
                    // mixed in.
                    FileHelper.DeleteWithRetry(_mbm, tmpBitmapsDbPath, "CopyBitmapsDatabase");
                    
                    //create a new temporary bitmaps database
                    GenericDbConnection newBitmapsConn = CreateDirectConnection(tmpBitmapsDbPath, true);
                    GenericDbCommand newDbCommand = newBitmapsConn.CreateCommand();
                    foreach (string table in imageTables)
                    {
                        // create tmp bitmaps empty tables
                        cmd.CommandText = "SELECT sql FROM sqlite_master WHERE lower(tbl_name)='" + table + "' ORDER BY type DESC";
                        // Ordering by type descending returns the table row before its index rows,
                        // so CREATE TABLE runs before CREATE INDEX.
                        foreach (DataRow row in cmd.ExecuteDataTable().Rows)
                        {
                            newDbCommand.CommandText = row[0].ToString();
                            newDbCommand.ExecuteNonQuery();
                        }
                    }
                    newBitmapsConn.Close();

                    // now copy data file in main db with imags. Attach tmp bitmaps db to do that.

                    AttachExtraDatabase(cmd, "bitmaps_db", tmpBitmapsDbPath, GetDBKey(tmpBitmapsDbPath.EndsWith(".tmp")));
                    
                    // The new file was created with the temporary key, because its name ends in
                    // .tmp, and is attached under that key. A table that fails to copy is skipped
                    // without a trace.
                    foreach (string table in imageTables)
                    {
                        try
                        {
                            cmd.CommandText = "INSERT INTO bitmaps_db." + table + " SELECT * FROM " + table;
                            cmd.ExecuteNonQuery();
                        }
                        catch
                        {
                        }
                    }
                    
                    // Detached before the move, so this connection no longer holds the file open.
                    cmd.CommandText = "DETACH DATABASE bitmaps_db";
                    cmd.ExecuteNonQuery();
                    
                    // Overwrite old with new
                    FileHelper.MoveWithRetry(_mbm, tmpBitmapsDbPath, sqliteBitmapsFileName, "CopyBitmapsDatabase");
                }
                else if (File.Exists(sqliteBitmapsFileName)) // downloaded db without images: copy from the previous bitmaps SQLite file (if exists)
                {
                    // The existing bitmaps file holds the only copy of the images here, so its
                    // schemas and rows are written into the new download before the file may be
                    // deleted.
                    GenericDbConnection bitmapsConnection = CreateDirectConnection(sqliteBitmapsFileName);
                    GenericDbCommand cmdBitmaps = bitmapsConnection.CreateCommand();
                    try
                    {
                        foreach (string table in imageTables)
                        {
                            cmdBitmaps.CommandText = "SELECT sql FROM sqlite_master WHERE lower(tbl_name)='" + table + "' ORDER BY type DESC";
                            foreach (DataRow row in cmdBitmaps.ExecuteDataTable().Rows)
                            {
                                cmd.CommandText = row[0].ToString();
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    catch
                    {
                        bitmapsConnection.Close();
                        throw;
                    }

                    try
                    {
                        foreach (string table in imageTables)
                        {
                            try
                            {
                                cmdBitmaps.CommandText = "SELECT id FROM " + table + " ORDER BY id ";
                                // The id list is read into a DataTable first, so reusing
                                // cmdBitmaps for the per-row select does not disturb the loop.
                                // Each row is inserted in its own transaction, and a failure stops
                                // only that table.
                                foreach (DataRow row in cmdBitmaps.ExecuteDataTable().Rows)
                                {
                                    cmdBitmaps.CommandText = string.Format("SELECT * FROM {0} WHERE id = {1}", table, row[_pkId]);
                                    var rec = cmdBitmaps.SelectRecord<DbGenericRecord>();
                                    rec.SetTableName(table);
                                    cmd.Transaction = cmd.Connection.BeginTransaction();
                                    cmd.InsertRecord(rec, true, false);
                                    cmd.Transaction.Commit();
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.LogException(ex, "Error during bitmaps copy to main db", false);
                    }
                    finally
                    {
                        bitmapsConnection.Close();
                    }

                    // If the dbs are the same then don't delete the bitmaps db
                    if (ReadLockFile(true) != _lockKey)
                    {
                        FileHelper.DeleteWithRetry(_mbm, sqliteBitmapsFileName, "CopyBitmapsDatabase");
                    }
                }

            }
            finally
            {
                mainConnection?.Close();
                Trace.Trc("CopyBitmapsDatabase: end");
            }
        }

        /// <summary>
        /// Non-null while a RetryApplyDeltaDb thread runs, which limits retries to one thread.
        /// </summary>
        private Thread _applyDeltaDbThread;

        /// <summary>
        /// Serialises delta merges on the live and original files;
        /// UpdateDatabaseWithDeltaDbDetailed waits at most 30 seconds for it.
        /// </summary>
        private readonly object deltaDBLock = new object();

        /// <summary>
        /// Polls every second until CheckDeltaLocalDB returns true, which it does as soon as no
        /// sale blocks it, errors included.
        /// </summary>
        private void RetryApplyDeltaDb(BLogic bl)
        {
            try
            {
                var transaction = _funcGetTransaction?.Invoke();
                do
                {
                    Thread.Sleep(1000);
                    transaction = _funcGetTransaction?.Invoke();
                } while (!CheckDeltaLocalDB(bl, transaction, false));
            }
            finally
            {
                _applyDeltaDbThread = null;
            }
        }

        private bool DeltaDbIsInstalled(BLogic bl)
        {
            return bl.DB.TableExists("ad_delta_modification_log");
        }

        private bool IsTillAllowedToQueryDeltaDb(BLogic bl)
        {
            return SafeConvert.ToBoolean(bl.DB.Till["ddb_query_enabled"]);
        }

        /// <summary>
        /// Fetches and applies the server delta. Returns true when there is nothing to do, when the
        /// till is not allowed, after applying and after errors. It returns false only when a sale
        /// is open, which keeps the retry thread polling.
        /// </summary>
        public bool CheckDeltaLocalDB(BLogic bl, Transaction transaction, bool createRetryThread)
        {
            if (!DeltaDbIsInstalled(bl))
            {
                Trace.Trc("CheckDeltaLocalDB: delta db is not installed");
                return true;
            }

            if (_deltaSnapshotInProgress || !Online || bl.DB.Shop == null || bl.DB.Till == null || !IsTillAllowedToQueryDeltaDb(bl))
            {
                // Only the permission case is traced; the other skip reasons return silently.
                if (bl.DB.Till != null && !IsTillAllowedToQueryDeltaDb(bl))
                    Trace.Trc("This till is not allowed to query server for DeltaDB data!");
                return true;
            }

            if (RefreshingLocalDB)
            {
                Trace.Trc("Local DB refreshing in progress. Download delta DB skipped");
                return true;
            }

            if (transaction != null && transaction.GetHasSaleItemsDefined(bl))
            {
                Trace.Trc("CheckDeltaLocalDB: Ongoing sale transaction; cannot update local db now");
                if (createRetryThread && _applyDeltaDbThread == null)
                {
                    _applyDeltaDbThread = new Thread(() => RetryApplyDeltaDb(bl))
                    {
                        Name = "RetryApplyDeltaDbThread",
                        IsBackground = true
                    };
                    _applyDeltaDbThread.Start();
                }
                return false;
            }

            try
            {
                _deltaSnapshotInProgress = true;
                // The sequence in ad_delta_modification_log is the last change already merged, and
                // the server sends what comes after it.
                long lastSequence = Convert.ToInt64(bl.DB.ExecuteScalar("SELECT last_delta_sequence FROM ad_delta_modification_log"));

                var request = new DeltaSnapshotRequest
                {
                    DbAlias = DbAlias,
                    ShopCode = bl.DB.Shop.Code,
                    TillCode = bl.DB.Till.Code,
                    LastModificationSequence = lastSequence
                };
                var deltaDbLastSequence = 0L;
                var deltaDBData = Server.DeltaSnapshot(request, out deltaDbLastSequence);
                if (deltaDBData == null || deltaDBData.Length == 0)
                {
                    return true;
                }

                // A one-byte reply is a signal rather than data: 0 is only traced, and 1 starts a
                // full CentralDB snapshot in the background.
                if (deltaDBData.Length == 1)
                {
                    switch (deltaDBData[0])
                    {
                        case 0:
                            Trace.Trc("Too many records in delta database");
                            break;
                        case 1:
                            Trace.Trc("Too many records in delta database: force full download");
                            DownloadSnapshotBackground(bl, transaction, bl.DB.SystemParameters?.TimeZoneID, new DownloadSnapshotData { DownloadMode = SnapshotDownloadMode.CentralDB });
                            break;
                    }

                    return true;
                }

                // The merged delta is forwarded to peers only when a P2P network port is
                // configured.
                UpdateDatabaseWithDeltaDbDetailed(bl, deltaDBData, deltaDbLastSequence, false);
                if (bl.MSP != null && bl.MSP.NetworkPort != 0)
                {
                    bl.MSP.SendDeltaDbMessage(deltaDBData, deltaDbLastSequence);
                }

                return true;
            }
            catch (Exception ex)
            {
                GoOffline(bl, ex);
                return true;
            }
            finally
            {
                _deltaSnapshotInProgress = false;
            }
        }

        /// <summary>
        /// Maps changed table names to cache refreshes. Names arrive in upper case from the delta
        /// query, hence the lower-casing. Any table starting with promotion refreshes promotions,
        /// and a menus change also clears the generic menus cache.
        /// </summary>
        private void DeltaDbCleanupDataStructures(BLogic bl, List<DeltaDbTableChanged> changedTables)
        {
            var tableList = changedTables.Select(x => x.TableName.ToLower()).Distinct().ToList();
            if (tableList.Contains("barcodes"))
                bl.DB.RefreshCachedEntity(LocalDB.CachedEntity.Barcodes);
            if (tableList.Any(t => t.StartsWith("promotion")))    //promotions_menus and promotion_barcodes could also require to change the menu item and barcode cache...
                bl.DB.RefreshCachedEntity(LocalDB.CachedEntity.Promotions);
            if (tableList.Contains("menus"))
            {
                bl.DB.DbCache.Clear("menus");           //this can denote a shift, discount descent, etc, so we have to refresh everything that could have changed..
                bl.DB.RefreshCachedEntity(LocalDB.CachedEntity.Menus);
            }
            if (tableList.Contains("operators"))
                bl.DB.DbCache.Clear("operators");
            if (tableList.Contains("customers"))
                bl.DB.DbCache.Clear("customers");
            if (tableList.Contains("articles"))
            {
                bl.DB.DbCache.CacheArticlesByCode.Clear();
            }
            if (tableList.Contains("prices"))
            {
                bl.DB.DbCache.CacheArticlePrices.Clear();
            }
            if (tableList.Contains("menu_barcodes"))
            {
                bl.DB.RefreshCachedEntity(LocalDB.CachedEntity.MenuBarcodes);
            }
            if (tableList.Contains("promotion_barcodes"))
            {
                bl.DB.RefreshCachedEntity(LocalDB.CachedEntity.PromotionBarcodes);
            }
        }

        [Obsolete("Use UpdateDatabaseWithDeltaDbDetailed")]
        public List<string> UpdateDatabaseWithDeltaDb(BLogic bl, byte[] deltaDBData, long deltaDbLastSequence, bool receiveFromP2P)
        {
            // Reduces the detailed result to distinct table names.
            return UpdateDatabaseWithDeltaDbDetailed(bl, deltaDBData, deltaDbLastSequence, receiveFromP2P).Select(x => x.TableName).Distinct().ToList();
        }

        //updates the main db AND the original copy of the local db.
        public List<DeltaDbTableChanged> UpdateDatabaseWithDeltaDbDetailed(BLogic bl, byte[] deltaDBData, long deltaDbLastSequence, bool receiveFromP2P)
        {
            // The live file is merged first, and only its result drives cache cleanup and plugin
            // notifications. The original copy, when present, gets the same delta, so peers served
            // from it and later replacements stay current. Plugins are notified twice, once with
            // names and once with details.
            List<DeltaDbTableChanged> ret = UpdateDatabaseWithDeltaDbDetailed(bl, SqliteFileName, deltaDBData, deltaDbLastSequence, receiveFromP2P);

            if (File.Exists(OriginalSqliteFileName))
            {
                UpdateDatabaseWithDeltaDbDetailed(bl, OriginalSqliteFileName, deltaDBData, deltaDbLastSequence, receiveFromP2P);
            }
            if (ret.Count > 0)
            {
                //When a plugin function depends on a datastructure that ends up being invalidated... it's a mess..
                DeltaDbCleanupDataStructures(bl, ret);
                bl.PM.AfterDeltaDbUpdate(ret.Select(x => x.TableName).Distinct().ToList());
                bl.PM.AfterDeltaDbUpdate(ret);
            }

            return ret;
        }

        private List<DeltaDbTableChanged> UpdateDatabaseWithDeltaDbDetailed(BLogic bl, string databaseFileName, byte[] deltaDBData, long deltaDbLastSequence, bool receiveFromP2P)
        {
            var changedTables = new List<DeltaDbTableChanged>();
            // Skips while a full refresh runs, and skips P2P deltas while a server delta is being
            // applied.
            if (RefreshingLocalDB)
            {
                Trace.Trc("Local DB refreshing in progress. Update delta DB skipped");
                return changedTables;
            }
            if (_deltaSnapshotInProgress && receiveFromP2P)
            {
                Trace.Trc("Delta DB refreshing in progress. Update delta DB from P2P skipped");
                return changedTables;
            }
            GenericDbConnection connection = null, deltaConnection = null;
            var dt = DateTime.Now;
            FileInfo fi = null;
            bool lockTaken = false;
            try
            {
                GenericDbCommand cmd = null;
                try
                {
                    var sw = Stopwatch.StartNew();
                    Trace.Trc("Updating local database {0} with DeltaDB", databaseFileName);
                    // The file's write time is saved here and restored in the outer finally, so a
                    // merge does not make the database look newer; for the original copy that time
                    // is LocalDBTimestamp.
                    fi = new FileInfo(databaseFileName);
                    dt = fi.LastWriteTime;

                    // Waits at most 30 seconds for the delta lock; lockTaken ensures only an
                    // acquired lock is released.
                    if (!Monitor.TryEnter(deltaDBLock, 30000))
                    {
                        Trace.Trc("WARNING: unable to acquire lock on delta db within the timeout, aborting the procedure");
                        return changedTables;
                    }
                    lockTaken = true;
                    connection = CreateDirectConnection(databaseFileName, false, true);
                    cmd = connection.CreateCommand();
                    cmd.CommandText = "SELECT last_delta_sequence FROM ad_delta_modification_log";
                    var modLogLastSequence = Convert.ToInt64(cmd.ExecuteScalar());
                    // Sequence numbers make the merge idempotent: with a local 150 and a delta
                    // last of 150, nothing happens.
                    if (modLogLastSequence >= deltaDbLastSequence)
                    {
                        Trace.Trc("The local database has already been updated - LocalDB seq#={0}, DeltaDB seq#={1}",
                            modLogLastSequence, deltaDbLastSequence);
                        return changedTables;
                    }
                    Trace.Trc("Executing merge: LocalDB seq#={0}, DeltaDB seq#={1}",
                            modLogLastSequence, deltaDbLastSequence);

                    var tmpDeltaDBFile = LocalDbDirectory + "DeltaDB.sqlite";
                    File.Delete(tmpDeltaDBFile);

                    // Dump bytes to local file
                    CompressionHelper.GZipArrayToFile(deltaDBData, tmpDeltaDBFile, false);

                    // Create connection to destination
                    var connStr = ComposeLocalDbConnectionString(tmpDeltaDBFile, false, true, true);
                    deltaConnection = new GenericDbConnection(ProviderType.SQLite, connStr);
                    deltaConnection.Open();

                    // Read from source and write to destination
                    var deltaCmd = deltaConnection.CreateCommand();
                    long firstSequence, lastSequence;
                    //select the database tables
                    using (deltaCmd)
                    {
                        deltaCmd.CommandText = "SELECT first_delta_sequence, last_delta_sequence FROM ad_delta_modification_log";
                        var logDT = deltaCmd.ExecuteDataTable();
                        firstSequence = Convert.ToInt64(logDT.Rows[0]["first_delta_sequence"]);
                        lastSequence = Convert.ToInt64(logDT.Rows[0]["last_delta_sequence"]);

                        // The delta covers first to last. With a local 120, first 100 and last 150
                        // the merge runs; with a local 90 and first 100 there is a gap, and the
                        // merge is skipped.
                        if (modLogLastSequence < firstSequence)
                        {
                            Trace.Trc("DeltaDB received has gaps: update is skipped. Current id={0}, received id={1}", modLogLastSequence, firstSequence);
                            return changedTables;
                        }

                        // The transaction starts after the gap check, so the early returns above
                        // leave nothing open. All tables, the sequence update and the commit share
                        // it, and any failure below rolls back.
                        cmd.CommandText = "BEGIN TRANSACTION";
                        cmd.ExecuteNonQuery();

                        // Tables starting with DEL_ hold deleted ids and those starting with AD_D
                        // are delta bookkeeping; everything else is data to upsert. Every data
                        // table needs a DEL_ partner, since DeleteData reads one for each.
                        deltaCmd.CommandText =
                            @" SELECT UPPER(name) table_name 
                                        FROM sqlite_master 
                                        WHERE UPPER(type)='TABLE' 
                                          AND UPPER(SUBSTR(name,1,4)) NOT IN ('DEL_', 'AD_D')
                                        ORDER BY table_name";
                        foreach (DataRow row in deltaCmd.ExecuteDataTable().Rows)
                        {
                            var table = row["table_name"].ToString();
                            var changed = new DeltaDbTableChanged { TableName = table };

                            // For each table, deletes run before upserts and the table's cache is
                            // cleared between them; insert and update rows join the same change
                            // entry.
                            var deleteChanges = DeleteData(cmd, deltaConnection, table);
                            if (deleteChanges != null && deleteChanges.Count() > 0)
                            {
                                changed.Rows.AddRange(deleteChanges);
                                changedTables.Add(changed);
                            }

                            bl.DB.DbCache.Clear(table);

                            var updateChanges = UpdateData(connection, deltaConnection, table);
                            if (updateChanges != null && updateChanges.Count() > 0)
                            {
                                changed.Rows.AddRange(updateChanges);
                                if (!changedTables.Contains(changed))
                                    changedTables.Add(changed);
                            }
                        }
                    }

                    cmd.CommandText = $"UPDATE ad_delta_modification_log SET last_delta_sequence={lastSequence}";
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "COMMIT";
                    cmd.ExecuteNonQuery();

                    Trace.Trc(string.Format("DeltaDB for {0} records applied in {1}ms", lastSequence - firstSequence, sw.ElapsedMilliseconds), lastSequence - firstSequence, sw.ElapsedMilliseconds);

                    // The central database is told the new sequence for this till after the local
                    // commit.
                    bl.DB.CentralDbExecuteNonQuery($"UPDATE ad_delta_till_sequences SET modification_sequence={lastSequence} WHERE till_id={bl.DB.Till.ID}");
                }
                catch (Exception ex)
                {
                    Trace.LogException(ex, false);
                    try
                    {
                        if (cmd != null)
                        {
                            cmd.CommandText = "ROLLBACK";
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex1)
                    {
                        Trace.Trc("DeltaDB - Rollback execution failed");
                        Trace.LogException(ex1);
                    }
                }
                finally
                {
                    cmd?.Dispose();
                }
            }
            finally
            {
                try
                {
                    deltaConnection?.Close();
                    connection?.Close();
                }
                catch (Exception ex)
                {
                    Trace.Trc("Exception during Close, ignored ({0})", ex.Message);
                }
                // Restoring the write time is tried five times, 100 ms apart; failures are only
                // traced.
                if (fi != null)
                {
                    int i = 5;
                    bool done = false;
                    do
                    {
                        try
                        {
                            fi.LastWriteTime = dt;
                            done = true;
                        }
                        catch (Exception ex)
                        {
                            Trace.Trc("Error setting date of {0} - {1}", fi.Name, ex.Message);
                            Thread.Sleep(100);
                            i--;
                        }
                    } while (i > 0 && !done);
                }
                if (lockTaken)
                    Monitor.Exit(deltaDBLock);
            }
            // Tables whose change lists ended empty are dropped.
            return changedTables.Where(ct => ct.Rows.Any()).ToList();
        }

        /// <summary>
        /// Upserts every delta row. It builds a parameterised UPDATE of all non-key columns by id
        /// and an INSERT of all columns, runs the UPDATE per row, and runs the INSERT only when the
        /// UPDATE touched no row. For columns name, id, price the UPDATE parameters are name, price
        /// and then id last. The table needs an id column.
        /// </summary>
        private IEnumerable<DeltaDbChangedRow> UpdateData(GenericDbConnection db, GenericDbConnection deltaDB, string tableName)
        {
            var changes = new List<DeltaDbChangedRow>();
            using (var cmd = db.CreateCommand())
            using (var cmdSel = db.CreateCommand())
            using (var cmdRow = deltaDB.CreateCommand())
            {
                cmdRow.CommandText = "SELECT * FROM " + tableName;
                using (var reader = cmdRow.ExecuteReader())
                {
                    cmd.Parameters.Clear();
                    cmdSel.Parameters.Clear();

                    var pkOrdinal = reader.GetOrdinal(_pkId);

                    var sqlIns = "INSERT INTO " + tableName + " (";
                    string insRows = string.Empty;
                    var sqlUpd = "UPDATE " + tableName + " SET ";

                    string paramName;
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        paramName = string.Empty;

                        // Get field name
                        string fieldName = reader.GetName(i);

                        // Get field DB type
                        DbType type;
                        var typeName = reader.GetFieldType(i).Name;
                        if (typeName == "Byte[]")
                        {
                            type = DbType.Binary;
                        }
                        else
                        {
                            // Enum.Parse maps the .NET type name to the DbType of the same name,
                            // such as Int64 or String; a type name with no DbType of that name
                            // throws.
                            type = (DbType)Enum.Parse(typeof(DbType), typeName, true);
                        }

                        // The primary key is not updated, it is used in the WHERE clause
                        if (i != pkOrdinal)
                        {
                            paramName = cmdSel.CreateAndAddParameter(fieldName, type);
                            sqlUpd += fieldName + "=" + paramName + ",";
                        }

                        paramName = cmd.CreateAndAddParameter(fieldName, type);
                        sqlIns += fieldName + ",";
                        insRows += paramName + ",";
                    }

                    cmd.CommandText = sqlIns.TrimEnd(',') + ") VALUES (" + insRows.TrimEnd(',') + ")";

                    paramName = cmdSel.CreateAndAddParameter(_pkId, DbType.Int32);

                    cmdSel.CommandText = sqlUpd.TrimEnd(',') + " WHERE id=" + paramName;

                    var values = new object[reader.FieldCount];

                    while (reader.Read())
                    {
                        reader.GetValues(values);

                        int index = 0;
                        for (int i = 0; i < values.Length; i++)
                        {
                            if (i != pkOrdinal)
                            {
                                cmdSel.GetParameter(index).Value = values[i];
                                index += 1;
                            }
                        }
                        // The key is bound last, matching its parameter's position after all
                        // non-key columns.
                        cmdSel.GetParameter(index).Value = values[pkOrdinal];

                        if (cmdSel.ExecuteNonQuery() == 0)
                        {
                            for (int i = 0; i < values.Length; i++)
                            {
                                cmd.GetParameter(i).Value = values[i];
                            }
                            cmd.ExecuteNonQuery();
                            changes.Add(new DeltaDbChangedRow { RecordId = SafeConvert.ToInt32(reader[_pkId]), OperationType = Abstract.Enums.DeltaDbChangedRecordType.Insert });
                        }
                        else
                        {
                            changes.Add(new DeltaDbChangedRow { RecordId = SafeConvert.ToInt32(reader[_pkId]), OperationType = Abstract.Enums.DeltaDbChangedRecordType.Update });
                        }
                    }
                }
            }

            return changes;
        }

        /// <summary>
        /// Deletes the ids listed in DEL_&lt;table&gt;.record_id from the main table in one
        /// statement; ids 4 and 9 give DELETE FROM T WHERE id IN (4,9). Returns one Delete entry
        /// per listed id.
        /// </summary>
        private IEnumerable<DeltaDbChangedRow> DeleteData(GenericDbCommand cmd, GenericDbConnection deltaDB, string tableName)
        {
            var changes = new List<DeltaDbChangedRow>();
            using (var cmdRow = deltaDB.CreateCommand())
            {
                cmdRow.CommandText = "SELECT * FROM DEL_" + tableName;
                using (var reader = cmdRow.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        changes.Add(new DeltaDbChangedRow { RecordId = SafeConvert.ToInt32(reader[_pkRecordId]), OperationType = Abstract.Enums.DeltaDbChangedRecordType.Delete });
                    }
                    cmd.CommandText = "DELETE FROM " + tableName + " WHERE id IN (" + string.Join(",", changes.Where(u => u.OperationType == Abstract.Enums.DeltaDbChangedRecordType.Delete).Select(r => r.RecordId)) + ")";
                    cmd.ExecuteNonQuery();
                }
            }
            return changes;
        }

        /// <summary>
        /// Must run before any path property is used. The path is concatenated directly, so a root
        /// of D:\pos\ gives D:\pos\LocalDB\. Creates the local DB, offline transaction, journal and
        /// temporary directories; the first call creates the suspensions manager, and later calls
        /// create its directories.
        /// </summary>
        public void SetFilesPath(BLogic bl, string path)
        {
            filesPath = path;

            // create paths
            Directory.CreateDirectory(LocalDbDirectory);
            Directory.CreateDirectory(OfflineTransactionsBaseDir);
            Directory.CreateDirectory(JournalsBaseDir);
            Directory.CreateDirectory(TemporaryObjectsDir);

            if (Suspensions == null)
            {
                Suspensions = new SuspensionsManager(bl);
            }
            else
            {
                Suspensions.CreateDefaultDirectories();
            }
        }

        public void SetSQLiteFileName(string path)
        {
            _sqliteFileNamePath = path;
        }

        /// <summary>
        /// Opens and truncates the file once, then retries only the write: 21 attempts, 100 ms
        /// apart, before the last error is rethrown.
        /// </summary>
        public void WriteFile(string fileName, byte[] data)
        {
            var stream = new FileStream(fileName, FileMode.Create);
            int attempt = 0;

            while (true)
            {
                try
                {
                    stream.Write(data, 0, data.Length);
                    stream.Close();
                    break;
                }
                catch
                {
                    attempt++;
                    Thread.Sleep(100);
                    if (attempt > 20)
                    {
                        stream.Close();
                        throw;
                    }
                }
            }
        }

        public void WriteFile(string fileName, string data)
        {
            WriteFile(fileName, data, false);
        }

        /// <summary>
        /// Creates the directory first. A non-append write goes to name.tmp and is then moved over
        /// the target, so readers never see a half-written file; an append writes in place. Makes
        /// 21 attempts, 100 ms apart, and traces only the first failure.
        /// </summary>
        public void WriteFile(string fileName, string data, bool append)
        {
            var i = 0;
            while (true)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName) ?? ".");
                    if (append)
                    {
                        using (var writer = File.AppendText(fileName))
                        {
                            writer.Write(data);
                        }
                    }
                    else
                    {
                        using (var writer = File.CreateText(fileName + ".tmp"))
                        {
                            writer.Write(data);
                        }
                        FileHelper.MoveWithRetry(_mbm, fileName + ".tmp", fileName, "WriteFile");
                    }
                    break;
                }
                catch
                {
                    if (i == 0) Trace.Trc("Error writing file " + fileName);
                    i++;
                    Thread.Sleep(100);
                    if (i > 20)
                        throw;
                }
            }
        }

        /// <summary>
        /// Moves the file into a FailedToSend subfolder of the given directory, keeping its name.
        /// </summary>
        public void MoveToFailedToSend(string directoryName, string offlineTransFileName)
        {
            string destFolder = Path.Combine(directoryName, "FailedToSend");
            Directory.CreateDirectory(destFolder);
            string destPath = destFolder + Path.DirectorySeparatorChar + Path.GetFileName(offlineTransFileName);

            FileHelper.MoveWithRetry(_mbm, offlineTransFileName, destPath, "MoveToFailedToSend");
        }

        /// <summary>
        /// The destination is DataToSend\&lt;directoryName&gt;\FailedToSendNotResend under
        /// FilesPath, created when missing.
        /// </summary>
        public void MoveToFailedToSendNotResend(string directoryName, string fileName)
        {
            var destFolder = filesPath + "DataToSend" + Path.DirectorySeparatorChar + directoryName +
                             Path.DirectorySeparatorChar + "FailedToSendNotResend";
            Directory.CreateDirectory(destFolder);
            var destPath = destFolder + Path.DirectorySeparatorChar + Path.GetFileName(fileName);
            FileHelper.MoveWithRetry(_mbm, fileName, destPath, "MoveToFailedToSendNotResend");
        }

        /// <summary>
        /// Writes only while the backup path is online. A failure shows an error and stamps
        /// backupErrorTimestamp, which turns BackupOnline off until TryReconnectToServer succeeds
        /// with its ping file.
        /// </summary>
        public void WriteBackupFile(string fileName, string data, bool append)
        {
            if (!BackupOnline || fileName == null)
                return;
            try
            {
                if (!string.IsNullOrEmpty(BackupDir))
                    WriteFile(BackupDir + fileName, data, append);
            }
            catch
            {
                _mbm.MsgError(
                    Trl.T("Cannot write on the backup file\n{0}\nCheck the connections and the network", fileName));
                backupErrorTimestamp = DateTime.Now;
            }
        }

        /// <summary>
        /// Returns the raw file bytes, or, with removeInfos, an XML rewrite without whitespace and
        /// without elements whose names start with an underscore:
        /// &lt;a&gt;&lt;_x&gt;1&lt;/_x&gt;&lt;b&gt;2&lt;/b&gt;&lt;/a&gt; becomes
        /// &lt;a&gt;&lt;b&gt;2&lt;/b&gt;&lt;/a&gt;. Makes 21 attempts, 100 ms apart.
        /// </summary>
        public byte[] ReadFileData(string fileName, bool removeInfos)
        {
            byte[] dataBytes;
            var attempt = 0;
            while (true)
            {
                try
                {
                    if (removeInfos)
                    {
                        using (var reader = new XmlTextReader(new StreamReader(fileName, Encoding.UTF8, false)))
                        {
                            reader.XmlResolver = null;
                            reader.WhitespaceHandling = WhitespaceHandling.None;
                            var ms = new MemoryStream(4096);
                            var writer = new XmlTextWriter(ms, Encoding.UTF8);
                            writer.Formatting = Formatting.None;
                            writer.Indentation = 0;
                            while (reader.Read())
                            {
                                switch (reader.NodeType)
                                {
                                    case XmlNodeType.Element:
                                        if (reader.Name.StartsWith("_"))
                                        {
                                            // A skipped element's content is read up to the next
                                            // end tag, so a skipped element is taken to hold only
                                            // text.
                                            if (!reader.IsEmptyElement)
                                            {
                                                while (reader.Read())
                                                {
                                                    if (reader.NodeType == XmlNodeType.EndElement) break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            writer.WriteStartElement(reader.Name);
                                            writer.WriteAttributes(reader, false);
                                            if (reader.IsEmptyElement)
                                                writer.WriteEndElement();
                                        }

                                        break;
                                    case XmlNodeType.Text:
                                        writer.WriteString(reader.Value);
                                        break;
                                    case XmlNodeType.CDATA:
                                        writer.WriteCData(reader.Value);
                                        break;
                                    case XmlNodeType.EndElement:
                                        if (!reader.Name.StartsWith("_"))
                                            writer.WriteEndElement();
                                        break;
                                }
                            }

                            writer.Flush();
                            // Encoding.UTF8 makes the writer emit a three-byte byte order mark,
                            // which is cut off here.
                            dataBytes = new byte[ms.Length - 3];
                            ms.Position = 3;
                            ms.Read(dataBytes, 0, dataBytes.Length);
                        }
                    }
                    else
                    {
                        using (var reader =
                            new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                        {
                            dataBytes = new byte[reader.BaseStream.Length];
                            reader.Read(dataBytes, 0, dataBytes.Length);
                        }
                    }
                    break;
                }
                catch
                {
                    Thread.Sleep(100);
                    attempt++;
                    if (attempt > 20)
                        throw;
                }
            }

            return dataBytes;
        }

        /// <summary>
        /// A missing lock file yields no key, which CheckEncryption treats as unencrypted. The
        /// stored text is decrypted with this device's identifier.
        /// </summary>
        private string ReadLockFile(bool isTemporaryDB)
        {
            string key = "";
            var lockFile = isTemporaryDB ? TmpLockFileName : LockFileName;
            if (File.Exists(lockFile))
            {
                key = File.ReadAllText(lockFile);
                Exception exception;
                key = Encryption.DecryptString(key, out exception, HardwareInfo.GetDeviceIdentifier());
            }
            return key;
        }
        /// <summary>
        /// Rejects names containing any character invalid in a file name, path separators included,
        /// so the name cannot point outside the database directory; empty names pass.
        /// </summary>
        private static bool IsPlainDatabaseName(string databaseName)
        {
            return string.IsNullOrEmpty(databaseName) ||
                   databaseName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Reassembles an extra database sent in chunks into name.sqlite.tmp. A first chunk, or one
        /// whose start does not match the current file length, deletes the partial file first; each
        /// chunk is then unpacked and appended. After the last part, the file gets the sender's
        /// timestamp only if its CRC matches. Errors are logged.
        /// </summary>
        public void WriteExtraLocalDb(DateTime fileTimestamp, string databaseName, Byte[] data, long startPosition,
                                      int partNum, int numParts, uint fileCrc)
        {
            if (!IsPlainDatabaseName(databaseName))
            {
                Trace.Trc("Invalid extra database name '{0}'", databaseName);
                return;
            }
            var fileName = string.Format("{0}{1}{2}.sqlite.tmp",
                Path.GetDirectoryName(SqliteFileName), Path.DirectorySeparatorChar, databaseName);
            try
            {
                FileInfo fi = new FileInfo(fileName);
                if (fi.Exists && (startPosition == 0 || fi.Length != startPosition))
                {
                    File.Delete(fileName);
                }
                CompressionHelper.GZipArrayToFile(data, fileName, startPosition > 0);
                fi = new FileInfo(fileName);
                if (partNum == numParts)
                {
                    var crc32 = new Crc32();
                    crc32.Update(fileName);
                    if (crc32.Value == fileCrc)
                    {
                        fi = new FileInfo(fileName);
                        fi.LastWriteTime = fileTimestamp;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, "Cannot write downloaded extra sqlite file", false);
            }
        }
        /// <summary>
        /// The payload ends with a 512-byte trailer holding the lock text in UTF-8, padded with
        /// null characters. The trailer goes to the temporary lock file, and the gzip data before
        /// it is unpacked into the temporary database. An IOException returns false; other errors
        /// reach the caller.
        /// </summary>
        private bool WriteLocalDBFile(byte[] localDbBytes)
        {
            Trace.Log("Database snapshot downloaded: compressed size={0} KB", localDbBytes.Length / 1024);
            // Write to temp file
            try
            {
                byte[] lockBytes = new byte[512];
                Array.Copy(localDbBytes, localDbBytes.Length - 512, lockBytes, 0, 512);
                var lockStr = Encoding.UTF8.GetString(lockBytes);
                lockStr = lockStr.Replace("\0", "");  // Remove null chars at end.
                FileHelper.WriteLockFile(TmpLockFileName, lockStr);
                CompressionHelper.GZipArrayToFile(localDbBytes, localDbBytes.Length - 512, TmpSqliteFileName, false);
                return true;
            }
            catch (IOException)
            {
                Trace.Log("Download aborted because LocalDB.sqlite.tmp is being used by another process.");
                return false;
            }
        }

        /// <summary>
        /// Deletes the failed copy of an offline transaction or, when no exact copy exists, its
        /// numbered variants. For T123.xml the search is T123+*.xml: T123+1.xml is deleted, while
        /// T123+a+b.xml is kept because its text up to the last plus differs.
        /// </summary>
        public void DeleteFromFailedToSend(string offlineTransFileName)
        {
            var path = OfflineTransactionsBaseDir + "FailedToSend";
            var file = path + Path.DirectorySeparatorChar + Path.GetFileName(offlineTransFileName);
            if (Directory.Exists(path))
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                    Trace.Trc("File {0} deleted.", file);
                }
                else
                {
                    var sourceName = Path.GetFileName(offlineTransFileName);
                    var search = sourceName.Substring(0, sourceName.LastIndexOf(".")) + "+";
                    foreach (var fileName in Directory.EnumerateFiles(path, search + "*.xml"))
                    {
                        var destFileName = Path.GetFileName(fileName);
                        if (destFileName.Contains("+") &&
                            destFileName.Substring(0, destFileName.LastIndexOf("+") + 1) == search)
                        {
                            File.Delete(fileName);
                            Trace.Trc("File {0} deleted.", fileName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks for a server that matches the program version. Versions are read with a 10-second
        /// limit, and the current object is kept if that fails. If the primary version is not an
        /// exact match, the first additional server that matches is used, with its * replaced by
        /// the current host name, and its versions are read again (failures only traced). Null is
        /// returned only after an unexpected error, which also goes offline.
        /// </summary>
        private IFrontEndDbAccess CheckSecondaryServers(BLogic bl, IFrontEndDbAccess current)
        {
            if (current == null)
                return null;

            var target = current;
            try
            {
                Trace.Trc("CheckSecondaryServers");
                string productVersion = bl.GetProductVersion();
                AdditionalServerVersion[] additional = null;
                try
                {
                    if (!Task.Run(() => target.GetServerVersions(out frontendServerVersion, out additional)).Wait(TimeSpan.FromSeconds(10)))
                    {
                        throw new InvalidOperationException("Connection took more than 10 seconds, operation aborted");
                    }
                }
                catch (Exception ex)
                {
                    Trace.Log("*** Unable to check primary server versions:\n{0}", ex.Message);
                    return target;
                }

                if (!CompareSoftwareVersions(frontendServerVersion, productVersion, false))
                {
                    Trace.Log("*** VERSION MISMATCH. Server version: {0}, FrontEnd version: {1}", FrontEndServerVersion, productVersion);
                    // we have to switch to a secondary server service
                    // find a suitable connection URL that matches the client version
                    foreach (AdditionalServerVersion ver in additional)
                    {
                        if (ver != null && CompareSoftwareVersions(ver.Version, productVersion, false))
                        {
                            // replace the hostname with our value, to preserve any existing connection string parameter
                            var newAddress = ver.ConnectionString.Replace("*",
                                UriHelper.GetHostname(currentConnectionParameter.ConnectionString));
                            Trace.Log("*** Alternate version found: Redirecting to {0}, version {1}",
                                newAddress, ver.Version);
                            var newParam = new ConnectionParameters(dbAlias + "@" + newAddress, currentConnectionParameter);
                            Trace.TrcFull("Connecting to secondary server: {0} (primary: {1})", newParam.ConnectionString, connectionParameter.ConnectionString);
                            target = CreateServerObject(newParam);
                            try
                            {
                                if (!Task.Run(() => target.GetServerVersions(out frontendServerVersion, out additional)).Wait(TimeSpan.FromSeconds(10)))
                                {
                                    throw new InvalidOperationException("Connection took more than 10 seconds, operation aborted");
                                }
                            }
                            catch (Exception ex)
                            {
                                Trace.Log("*** Unable to check secondary server versions:\n{0}", ex.Message);
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GoOffline(bl, ex);
                return null;
            }

            return target;
        }

        /// <summary>
        /// When the suspension manager merges the current transaction with its suspended copy in
        /// the central database, the items are refreshed and the user is told; otherwise the
        /// transaction is returned unchanged.
        /// </summary>
        private Transaction CheckTransactionMustSynchronizedWithCentralDB(BLogic bl, ref Transaction transaction)
        {
            (bool sucess, Transaction transaction) synchSuspendTransaction = Suspensions.SyncTransaction(ref transaction);
            if (synchSuspendTransaction.sucess == true)
            {
                transaction = synchSuspendTransaction.transaction;
                bl.RefreshTransactionItems(false);
                _mbm.MsgInfo(Trl.T("The current customer transaction has been merged with the suspended\none that is stored in the central database."));
                return transaction;
            }
            return transaction;
        }

        /// <summary>
        /// Transition work runs only when the till was previously offline: journal entry, plugin
        /// notice, suspended transaction sync, signature manager setup, article caches cleared for
        /// partial local databases, and an audit entry. Suspended customers are copied on that
        /// transition, or once after startup, never during application initialisation.
        /// </summary>
        public Transaction OnLocalDbOnline(BLogic bl, Transaction transaction)
        {
            if (!prevCheckOnline)
            {
                _jm.JournalTime(bl, "*** Local DB Online");
                bl.PM?.OnlineOffline();
                transaction = CheckTransactionMustSynchronizedWithCentralDB(bl, ref transaction);

                if (!bl.DSM.IsDigitalSignatureInitialized())
                {
                    bl.DSM.Init();
                    bl.AuditLogManager.Init(bl.DSM);
                }
                if (bl.DB != null)
                {
                    if (bl.DB.Shop?.PartialLocalDBArticles ?? false)
                    {
                        bl.DB.DbCache.CacheArticlesByCode.Clear();
                        bl.DB.DbCache.CacheArticlePrices.Clear();
                    }

                    bl.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.Online, "Change status Online", bl.CurrentOperator?.ID, bl.GetProductVersion());
                }
            }

            if (!bl.InitializeApplicationInProgress && bl.DB != null && Suspensions != null)
            {
                if (!prevCheckOnline || !_suspensionsCheckedAtStartup)
                {
                    _suspensionsCheckedAtStartup = true;
                    Suspensions.CopySuspendCustomer();
                }
            }
            prevCheckOnline = true;
            bl.CoordinEvent(BLogic.BLogicEvents.RefreshStatusbar, null, null);
            return transaction;
        }

        /// <summary>
        /// Runs periodically, retrying the backup path and the server once ReconnectInterval
        /// seconds have passed since their last failure; with an interval of 30 and the last server
        /// error 20 seconds ago, nothing happens. The backup test writes and deletes ping.txt, and
        /// the server test forces a new connection.
        /// </summary>
        public void TryReconnectToServer(BLogic bl, ref Transaction transaction)
        {
            if (BackupPath != null && !BackupOnline && _cr.Till != null)
            {
                // if backup path is not online, try to reconnect every ReconnectInterval seconds
                TimeSpan d = DateTime.Now - backupErrorTimestamp;
                if (d.TotalSeconds > _cr.Till.ReconnectInterval)
                {
                    Trace.Trc("TryReconnectToBackupPath");
                    // BackupPath is a network path, it is enough to test whether a file can be written
                    try
                    {
                        string testFileName = BackupDir + "ping.txt";
                        Directory.CreateDirectory(BackupDir);
                        using (var writer = File.CreateText(testFileName))
                        {
                            writer.Write("");
                        }
                        File.Delete(testFileName);
                        backupErrorTimestamp = DateTime.MinValue;
                        Trace.Trc("Backup path reconnected");
                    }
                    catch
                    {
                        // reconnection failed, keeping offline mode
                        backupErrorTimestamp = DateTime.Now;
                    }
                }
            }

            if (!forceOffline && !Online && _cr.Till != null && connectionParameter != null && connectionParameter.ConnectionString != null)
            {
                if ((DateTime.Now - LastErrorTimestamp).TotalSeconds > _cr.Till.ReconnectInterval)
                {
                    Trace.Trc("TryReconnectToServer");
                    CheckServerConnection(bl, ref transaction, true, true);
                }
            }
        }

        /// <summary>
        /// Connects to one address and reports success, the error and the transaction after the
        /// online transition; an empty address counts as success. A new server object is built only
        /// when forced or when the address differs from the current one. Either way, it is probed
        /// with GetDatabaseUtcDate within 10 seconds before it becomes Server.
        /// </summary>
        private (bool succeeded, Exception ex, Transaction resultTransaction) ConnectToServer(BLogic bl, Transaction transaction, string requestedConnection, bool forceServerConnection, bool isFallback)
        {
            if (string.IsNullOrEmpty(requestedConnection))
                return (true, null, transaction);

            requestedConnection = requestedConnection.ToLower();
            Trace.Trc("Connecting to " + (isFallback ? "Fallback" : "Main") + " Service URL: {0}", requestedConnection);

            ConnectionParameters oldConnectionParameter = currentConnectionParameter;
            IFrontEndDbAccess target = Server;
            try
            {
                if (forceServerConnection ||
                                requestedConnection.Equals(currentConnectionParameter.ConnectionString,
                                    StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    var newParam = new ConnectionParameters(requestedConnection, connectionParameter);
                    target = CreateServerObject(newParam);
                    if (currentConnectionType == ServerConnectionTypes.WinTcp)
                    {
                        target = CheckSecondaryServers(bl, target);
                        if (target == null)
                        {
                            Trace.Trc("*** Unable to get server versions, aborting connection");
                            throw new Exception("Unable to get server versions, aborting connection");
                        }
                    }
                }

                // we need to execute to check current Connection
                //throws exception if the connection doesn't work
                if (!Task.Run(() =>
                {
                    target.GetDatabaseUtcDate(dbAlias, out var serverSystemTime, out var _);
                }).Wait(TimeSpan.FromSeconds(10)))
                {
                    throw new InvalidOperationException("Connection took more than 10 seconds, operation aborted");
                }

                if (connectionParameter.ConnectionString.Equals(currentConnectionParameter.ConnectionString, StringComparison.InvariantCultureIgnoreCase))
                    Trace.Trc("Database connected to " + currentConnectionParameter);
                else if (isFallback)
                    Trace.Trc("Database connected to FALLBACK server {0}", currentConnectionParameter);
                else Trace.Trc("Database connected to secondary server {0} (primary {1})", currentConnectionParameter, connectionParameter);

                SetLastErrorTimestamp(DateTime.MinValue);
                LastTransactionTransmission = DateTime.MinValue;

                //change global server object here
                Server = target;

                return (true, null, OnLocalDbOnline(bl, transaction));
            }
            catch (Exception ex)
            {
                Trace.Trc("ConnectToServer failed: {0}.\nResuming original values. Failed connection: {1}\nResumed connection: {2}", ex.Message, currentConnectionParameter, oldConnectionParameter);

                // currentConnectionParameter is restored before the error is stamped, because
                // SetLastErrorTimestamp rebuilds Server from it on Auto connections.
                currentConnectionParameter = oldConnectionParameter;

                SetLastErrorTimestamp(DateTime.Now);

                return (false, ex, transaction);
            }
        }

        /// <summary>
        /// Tries the configured primary address, then the fallback built as dbAlias@fallback.
        /// Returns false without a configured connection, after a failed object creation (showing a
        /// configuration error), and when both addresses fail (going offline). Returns true when
        /// either connects, with the transaction updated from the online transition.
        /// </summary>
        public bool CheckServerConnection(BLogic bl, ref Transaction transaction, bool showOfflineDialog, bool forceServerConnection)
        {
            if (connectionParameter == null || connectionParameter.ConnectionString == null)
            {
                SecretManager = FileSystemSecretManager.Create(FilesPath, ShopCode, TillCode, DbAlias);
                return false;
            }

            (bool success, Exception ex, Transaction postTransaction) connectionStatus;
            try
            {
                connectionStatus = ConnectToServer(bl, transaction, connectionParameter.ConnectionString, forceServerConnection, false);
                // ConnectToServer reports failures instead of throwing; rethrowing here moves
                // control to the fallback handling.
                if (connectionStatus.ex != null)
                    throw new Exception("Main ServerService " + connectionParameter + " is not reachable", connectionStatus.ex);
            }
            catch (Exception ex)
            {
                if (StopApplication)
                {
                    _mbm.MsgError(Trl.T("WARNING!!!\nThe configuration is not correct.\nChecks if the FrontEnd can connect with the Quavorix server service.", 10000));
                    return false;
                }
                if (string.IsNullOrEmpty(connectionParameter.FallbackServer))
                {
                    GoOffline(bl, ex, showOfflineDialog);
                    return false;
                }

                try
                {
                    connectionStatus = ConnectToServer(bl, transaction, dbAlias + "@" + connectionParameter.FallbackServer, forceServerConnection, true);
                    if (connectionStatus.ex != null)
                        throw new Exception("Fallback ServerService " + connectionParameter + " is not reachable", connectionStatus.ex);
                }
                catch (Exception ex1)
                {
                    GoOffline(bl, ex1, showOfflineDialog);
                    return false;
                }
            }

            transaction = connectionStatus.success ? connectionStatus.postTransaction ?? transaction : transaction;
            return true;
        }

        /// <summary>
        /// Forces offline until ReconnectServerImmediate is called; errors of the offline
        /// transition are only logged.
        /// </summary>
        public void DisconnectServer(BLogic bl)
        {
            forceOffline = true;
            Trace.Trc("DisconnectServer - ForceOffline: true. From now on, till won't try to go online until ReconnectServerImmediate (903 or equivalent command is given)");
            try
            {
                OnLocalDbOffline(bl);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
            }
        }

        public void ReconnectServerImmediate(BLogic bl, ref Transaction transaction)
        {
            try
            {
                forceOffline = false;
                Trace.Trc("ReconnectServerImmediate - ForceOffline: false. Till will try to go online");
                CheckServerConnection(bl, ref transaction, true, true);
            }
            catch (Exception ex)
            {
                Trace.LogException(ex, false);
            }
        }

        /// <summary>
        /// Journals and notifies plugins only on the online-to-offline transition; the status bar
        /// is refreshed every time.
        /// </summary>
        public void OnLocalDbOffline(BLogic bl)
        {
            if (prevCheckOnline)
            {
                _jm.JournalTime(bl, "*** Local DB Offline");
                bl.PM?.OnlineOffline();
            }

            prevCheckOnline = false;
            bl.CoordinEvent(BLogic.BLogicEvents.RefreshStatusbar, null, null);
        }

        /// <summary>
        /// Called on server failures. Online is read before the error is stamped, so the exception
        /// dialog appears only when the till was online, and repeated failures while offline stay
        /// quiet. Token errors show a warning with the payload and then check for a pending
        /// registration.
        /// </summary>
        public void GoOffline(BLogic bl, Exception e, bool showDialog = true)
        {
            // Refreshing DB is interrupted because we got a connection failure in the middle of the procedure.
            RefreshingLocalDB = false;
            var wasOnline = Online;
            SetLastErrorTimestamp(DateTime.Now);

            OnLocalDbOffline(bl);
            if (e != null)
            {
                if (e is JWTRequestException)
                {
                    Trace.Log(e.Message);
                    bl.MsgWarning(Trl.T("Authentication is enabled.An error occurred while retrieving an access token.\r\n{0}", ((JWTRequestException)e).PayloadError));
                }
                else
                {
                    Trace.LogException(e, showDialog && wasOnline);
                }
            }

            if (!bl.DSM.IsDigitalSignatureInitialized())
            {
                bl.DSM.Init();
                bl.AuditLogManager.Init(bl.DSM);
            }
            if (bl.DB != null)
            {
                bl.AuditLogManager.Log(null, null, null, LogActivityType.FrontEnd, LogActivity.Offline, string.Empty, bl.CurrentOperator?.ID, bl.GetProductVersion());
            }

            if (e is JWTRequestException)
            {
                CheckAndPerformPendingRegistration(bl);
            }
        }

        /// <summary>
        /// Closes pooled connections with threshold 0.
        /// </summary>
        public void Dispose()
        {
            if (ConnectionPool != null)
            {
                ConnectionPool.CloseConnections(0);
            }
        }

        public void InvalidateJwt()
        {
            Server.InvalidateJWT();
        }

        public void ResetIdentity()
        {
            ClientIdentity.ResetIdentity();
        }

        /// <summary>
        /// A null URL becomes an empty string. ApplicationException is logged and rethrown; other
        /// exceptions pass through.
        /// </summary>
        private string GetUrlIdentityService()
        {
            var result = string.Empty;

            try
            {
                var url = Server.GetUrlIdentityService(dbAlias);
                result = url == null ? string.Empty : url.ToString();
            }
            catch (ApplicationException ex)
            {
                Trace.LogException(ex);

                throw;
            }

            return result;
        }

        /// <summary>
        /// False when offline. When online, true if an identity service URL is configured and the
        /// server reports authentication enabled, and also true when either call throws
        /// ApplicationException.
        /// </summary>
        public bool IsAuthenticationEnabled()
        {
            var result = Online;

            if (Online)
            {
                try
                {
                    _identityServiceUrl = GetUrlIdentityService()?.Trim() ?? _identityServiceUrl;

                    result = !string.IsNullOrEmpty(_identityServiceUrl) && Server.IsAuthenticationEnabled();
                }
                catch (ApplicationException ex)
                {
                    Trace.LogException(ex, false);

                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// True only when a non-empty access token is obtained from the stored identity service
        /// URL; errors are logged and give false.
        /// </summary>
        public bool CanAuthenticateOnIdentityService()
        {
            try
            {
                if (string.IsNullOrEmpty(JsonRpcClient.GetJwtAccessToken(_identityServiceUrl, ClientIdentity)))
                {
                    // authentication not available or not configured
                    return false;
                }

                // ok, identity check completed successfully
                return true;
            }
            catch (Exception ex)
            {
                // e.g. identity service can't be reached because it has been stopped
                Trace.LogException(ex, false);
            }

            return false;
        }

        /// <summary>
        /// Does nothing without a pending one-time password. Otherwise a key pair is generated and
        /// saved, and on success the server connection is forced anew with a fresh, unused
        /// transaction object.
        /// </summary>
        public void CheckAndPerformPendingRegistration(BLogic bl)
        {
            var otp = Server.GetPendingIdentityServiceRegistrationRequestOTP(dbAlias, ShopCode, TillCode);
            if (string.IsNullOrEmpty(otp))
            {
                return;
            }

            if (bl.GenerateAndSavePublicKey(otp, false))
            {
                var t = new Transaction();
                ReconnectServerImmediate(bl, ref t);
            }
        }

        /// <summary>
        /// With authentication enabled, the till first registers on the identity service using the
        /// one-time password, resetting its identity first if it can already authenticate; a
        /// missing service URL or a registration error throws. The public key is then sent to the
        /// server by till GUID when known, otherwise by till and shop code. Returns true or throws.
        /// </summary>
        public bool SendTillPublicKey(string otp)
        {
            if (Server.IsAuthenticationEnabled())
            {
                // if authentication is enabled, we need to register the till on the
                // identity service as well

                if (CanAuthenticateOnIdentityService())
                {
                    Trace.Log("Even if till can already authenticate to the Identity Service, its identity will be reset in order to complete the registration request");
                    ClientIdentity.ResetIdentity();
                }

                var identityServiceBaseUrl = Server.GetUrlIdentityService(dbAlias);
                var clientName = $"DbAlias={dbAlias};TillCode={tillCode};ShopCode={ShopCode}";

                if (string.IsNullOrEmpty(identityServiceBaseUrl))
                {
                    throw new Exception($"The IdentityService Base Url is empty, the till {clientName} cannot be registered.");
                }

                var result = RegisterTillToIdentityService(identityServiceBaseUrl, clientName, otp);

                if (result.IsError)
                {
                    // the error messages returned from service API are quite generic, inform the user
                    // that the onboarding (registration) failed
                    throw new AccountRegistrationException($"An error has occured during account registration. {result.Error}", result);
                }
            }

            if ((_cr.Till != null && !string.IsNullOrWhiteSpace(_cr.Till.Guid)))
            {
                Server.SetClientPublicKey(dbAlias, _cr.Till.Guid, ClientIdentity.PublicKey);
            }
            else
            {
                Server.SetTillPublicKey(dbAlias, tillCode, ShopCode, ClientIdentity.PublicKey);
            }
            

            return true;
        }

        /// <summary>
        /// Register this till's public key on the identity service
        /// </summary>
        private IRegistrationResult RegisterTillToIdentityService(string identityServiceUrl, string clientName, string otp)
        {
            // A new identity service client is created for each call, and ClientIdentity supplies
            // the key being registered.
            var identityService = new IdentityService(identityServiceUrl);

            return identityService.RegisterClient(ClientIdentity, clientName, otp);
        }
    }
}
