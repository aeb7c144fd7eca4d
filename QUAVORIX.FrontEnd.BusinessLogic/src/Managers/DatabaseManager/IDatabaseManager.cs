using System;
using System.Collections.Specialized;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager.Dtos;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.DatabaseManager
{
	/// <summary>
	/// Provides methods to abtstract native local/online Database access in a combined manner.
	/// </summary>
	public interface IDatabaseManager
	{
		/// <summary>
		/// Raised when an activity log has been created.
		/// </summary>
		event EventHandler<ActivityLogCreatedArgs> ActivityLogCreated;

		/// <summary>
		/// Raised when the license has been invalidated.
		/// </summary>
		event EventHandler<EventArgs> LicenseInvalidated;

		/// <summary>
		/// Raised when loading has completed.
		/// </summary>
		event EventHandler<LoadedArgs> Loaded;

		/// <summary>
		/// here we log in a centralized way the errors happening when accessing local db
		/// </summary>
		void CheckLocalDBAccess();

		/// <summary>
		/// Discards the cached JWT so that the next authenticated call has to obtain a new one.
		/// </summary>
		void InvalidateJwt();

		/// <summary>
		/// Must be called before use; the delegate supplies the current transaction on demand
		/// instead of holding a fixed instance.
		/// </summary>
		void Init(Func<Transaction> funcGetTransaction);

		/// <summary>
		/// Clears the stored till identity.
		/// </summary>
		void ResetIdentity();

		/// <summary>
		/// Declared here directly; the interface does not inherit IDisposable, so using-blocks
		/// cannot take it.
		/// </summary>
		void Dispose();

		/// <summary>
		/// Writes the data to a backup file, appending it when append is true and replacing the
		/// file otherwise.
		/// </summary>
		void WriteBackupFile(string fileName, string data, bool append);

        #region Properties

        /// <summary>
        /// Get or set the flag that indicates if the local db is refreshing
        /// </summary>
        bool LocalDbToRefresh { get; set; }

		/// <summary>
		/// Get or set the flag that indicates if the local db is refreshing
		/// </summary>
		bool RefreshingLocalDB { get; set; }

		/// <summary>
		/// Gets or sets the flag that indicates if an access to the local db is in progress.
		/// </summary>
		bool AccessToLocalDBInProgress { get; set; }

		/// <summary>
		/// Gets or sets the flag that indicates if a configuration refresh is in progress.
		/// </summary>
		bool RefreshConfigurationInProgress { get; set; }

		/// <summary>
		/// Gets or sets the flag that indicates if a communication with the server is in progress.
		/// </summary>
		bool ServerCommunicationInProgress { get; set; }

		/// <summary>
		/// Gets or sets the flag that indicates if a database snapshot is available.
		/// </summary>
		bool DatabaseSnapshotAvailable { get; set; }

		/// <summary>
		/// Gets or sets the timestamp of the pending snapshot.
		/// </summary>
		DateTime? PendingSnapshotTimestamp { get; set; }

		/// <summary>
		/// Gets the flag that indicates if unit tests are running.
		/// </summary>
		bool UnitTestRunning { get; }

		/// <summary>
		/// Gets the secret manager.
		/// </summary>
		FileSystemSecretManager SecretManager { get; }


		/// <summary>
		/// Gets the RAS dial string property value.
		/// </summary>
		/// <value>The ras dial string property value.</value>
		string RasDialString { get; set; }


		/// <summary>
		/// Log's the last error timestamp.
		/// </summary>
		/// <value>The last error timestamp.</value>
		DateTime LastErrorTimestamp { get;  }

		/// <summary>
		/// Gets or sets the configuration path.
		/// </summary>
		/// <value>The configuration path.</value>
		string ConfigurationPath { get; set; }

		/// <summary>
		/// Gets or sets the shop code.
		/// </summary>
		/// <value>The shop code.</value>
		string ShopCode { get; set; }

		/// <summary>
		/// Gets or sets the till code.
		/// </summary>
		/// <value>The till code.</value>
		string TillCode { get; set; }

		/// <summary>
		/// Gets or sets the name of the SQLite file. This instance method exists for mockability, better use the static method.
		/// </summary>
		/// <value>The name of the SQLite file.</value>
		string SqliteFileName { get;  }

		/// <summary>
		/// Gets the name of the original SQLite file.
		/// </summary>
		string OriginalSqliteFileName { get; }

		/// <summary>
		/// Gets the name of the tmp SQLite file.
		/// </summary>
		string TmpSqliteFileName { get; }

		/// <summary>
		/// Gets the name of the tmp SQLite lock file.
		/// </summary>
		string TmpLockFileName { get; }

		/// <summary>
		/// Set the SQLite filename
		/// </summary>
		/// <param name="path"></param>
		void SetSQLiteFileName(string path);

		/// <summary>
		/// Gets or sets the fidelity server.
		/// </summary>
		/// <value>The fidelity server.</value>
		IFrontEndDbAccess Server { get; }

		/// <summary>
		/// Gets the fallback server property value.
		/// </summary>
		/// <value>The fallback server property value.</value>
		string FallbackServer { get; }

		/// <summary>
		/// Gets the connect send status property value.
		/// </summary>
		/// <value>The connect send status property value.</value>
		string ConnectSendStatus { get; }

		/// <summary>
		/// The set connect send status.
		/// </summary>
		/// <param name="bl">
		/// The bl.
		/// </param>
		/// <param name="value">
		/// The value.
		/// </param>
		void SetConnectSendStatus(BLogic bl, string value);

		/// <summary>
		/// Gets the current server version.
		/// </summary>
		/// <value>The current server version.</value>
		string FrontEndServerVersion { get; }

		/// <summary>
		/// Gets the current local db timestamp
		/// </summary>
		/// <value>The current local db tmestamp</value>
		DateTime LocalDBTimestamp { get; }

		/// <summary>
		/// Gets the connect and send status flag property value.
		/// </summary>
		/// <value>The connect and send status flag property value.</value>
		bool ConnectSendActive { get; }

		/// <summary>
		/// Gets the online property value.
		/// </summary>
		/// <value>The online property value.</value>
		bool Online { get; }

		/// <summary>
		/// Allow the system to synchronize time from Front End Server.
		/// </summary>
		bool DontSyncDateTime { get; set; }

		/// <summary>
		/// Gets the online property value.
		/// </summary>
		/// <value>The online property value.</value>
		bool OnlineSend { get; }

		/// <summary>
		/// Gets or sets a flag that indicates if P2P should attempt connections using WLan
		/// If false, a connection will not be attempted if the terminal is connected by cable
		/// </summary>
		bool TryWLan { get; set; }

		/// <summary>
		/// Get's or Sets the flag that indicates if the a BackupServer Servers is Online.
		/// </summary>
		bool BackupOnline { get; }

		/// <summary>
		/// Gets the backup database dir property value.
		/// </summary>
		/// <value>The backup database dir property value.</value>
		string BackupDir { get; }

		/// <summary>
		/// Gets the preferred backup database path.
		/// If BackupDir = "" it will check if there is an entry with the key BackupPath.
		/// If the BackupDir != "" it will return the BackupDir.
		/// </summary>
		/// <value>The preferred backup database path.</value>
		string BackupPath { get; set; }

		/// <summary>
		/// Gets the files path property value.
		/// </summary>
		/// <value>The files path property value.</value>
		string FilesPath { get; }

		/// <summary>
		/// Gets the stop application property value.
		/// </summary>
		/// <value>The stop application property value.</value>
		bool StopApplication { get; }

		/// <summary>
		/// Gets the activity log dir property value.
		/// </summary>
		/// <value>The activity log dir property value.</value>
		string ActivityLogDir { get; }

		/// <summary>
		/// Gets the last sync date time.
		/// </summary>
		/// <value>The last sync date time.</value>
		DateTime LastSyncDateTime { get; }

		/// <summary>
		/// Gets the database alias property.
		/// </summary>
		/// <value>The Database Alias.</value>
		string DbAlias { get; }

		/// <summary>
		/// Gets the local database directory property value.
		/// </summary>
		/// <value>The local database directory property value.</value>
		string LocalDbDirectory { get; }

		/// <summary>
		/// Gets the temporary objects dir property value.
		/// </summary>
		/// <value>The temporary objects dir property value.</value>
		string TemporaryObjectsDir { get; }

		/// <summary>
		/// Gets the dat to send dir property value.
		/// </summary>
		/// <value>The dat to send dir property value.</value>
		string DataToSendBaseDir { get; }

		/// <summary>
		/// Gets the offline transactions dir property value.
		/// </summary>
		/// <value>The offline transactions dir property value.</value>
		string OfflineTransactionsBaseDir { get; }

		/// <summary>
		/// Gets the xml errors dir property value.
		/// </summary>
		/// <value>The xml errors dir property value.</value>
		string XmlErrorsDir { get; }

		/// <summary>
		/// Gets the xml figurazioni dir property value.
		/// </summary>
		/// <value>The xml figurazioni dir property value.</value>
		string JournalsBaseDir { get; }

		/// <summary>
		/// Gets the last transaction transmission property value.
		/// </summary>
		/// <value>The last transaction transmission property value.</value>
		DateTime LastTransactionTransmission { get; set; }

		/// <summary>
		/// Gets the connection string property value.
		/// </summary>
		/// <value>The connection string property value.</value>
		string ConnectionString { get; set; }

		/// <summary>
		/// Gets the current connection string property value.
		/// Chdue to adaptive connection parameters the connection
		/// String can change if such connection parameters are used.
		/// </summary>
		/// <value>The current connection string property value.</value>
		string CurrentConnectionString { get; }

		/// <summary>
		/// Gets the extra database names.
		/// </summary>
		/// <value>The extra database name's.</value>
		StringCollection ExtraDatabaseNames { get; }

		/// <summary>
		/// Gets the connection parameter.
		/// </summary>
		/// <value>The connection parameter.</value>
		QUAVORIX.Utilities.ConnectionParameters ConnectionParameter { get; set; }

		/// <summary>
		/// Gets the current connection parameter. Chnaging the protocols thie value
		/// can be different from the ConnectionParameter value.
		/// </summary>
		/// <value>The current connection parameter.</value>
		QUAVORIX.Utilities.ConnectionParameters CurrentConnectionParameter { get; }

		/// <summary>
		/// Gets the connection pool.
		/// </summary>
		/// <value>The connection pool.</value>
		ConnectionPool ConnectionPool { get; }

		/// <summary>
		/// Gets the suspensions.
		/// </summary>
		/// <value>The suspensions.</value>
		SuspensionsManager Suspensions { get; set; }
        #endregion

        #region Connection Stuff

        /// <summary>
        /// Creates the fidelity server object.
        /// </summary>
        /// <param name="connParameter">The conn parameter.</param>
        /// <returns>IFidelityServer.</returns>
        IFrontEndDbAccess CreateServerObject(QUAVORIX.Utilities.ConnectionParameters connParameter);
        /// <summary>
        /// Sends the till public key using the one-time password and returns whether the send
        /// succeeded.
        /// </summary>
        bool SendTillPublicKey(string otp);

        /// <summary>
        /// Creates a direct connection to the given database file.
        /// </summary>
        /// <param name="databaseFileName">The database file name.</param>
        /// <param name="create">if set to <c>true</c> the database is created.</param>
        /// <param name="synchronous">if set to <c>true</c> the connection is synchronous.</param>
        /// <returns>The connection.</returns>
        GenericDbConnection CreateDirectConnection(string databaseFileName, bool create = false, bool synchronous = true);


		/// <summary>
		/// Check if the application is online or not and do all the necessary things if online status switches.
		/// </summary>
		/// <param name="bl">
		/// The businesslogic.
		/// </param>
		/// <param name="transaction">
		/// The current transaction.
		/// </param>
		/// <param name="showOfflineDialog">
		/// True if should display offline warning dialog.
		/// </param>
		/// <param name="forceServerConnection">
		/// Force a connection to server to get the error message in case of exception.
		/// </param>
		/// <returns>
		/// True if online.
		/// </returns>
		bool CheckServerConnection(BLogic bl, ref Transaction transaction, bool showOfflineDialog, bool forceServerConnection);
        #endregion

        #region Manage Data

        /// <summary>
        /// Synchronize time with server.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="timeZoneID"></param>
        /// <param name="hasSaleItemsDefined">if set to <c>true</c> [has sale items defined].</param>
        /// <param name="skipTransactionCheck">if set to <c>true</c> [skip transaction check]. default = false.</param>
        void SyncServerDate(BLogic bl, string timeZoneID, bool? hasSaleItemsDefined, bool skipTransactionCheck = false);

        /// <summary>
        /// Changes the system date and time.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="date"></param>
        /// <param name="timeZoneID"></param>
        /// <param name="receivedViaP2P"></param>
        /// <returns></returns>
        bool ChangeDateTime(BLogic bl, ref DateTime date, string timeZoneID, bool receivedViaP2P = false);

        /// <summary>
        /// Download all configuration data from the server which are uses in other tills.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="timeZoneID"></param>
        /// <param name="checkNewVersion"></param>
        /// <param name="notifyOtherTills"></param>
        void ConnectAndSend(BLogic bl, ref Transaction transaction, string timeZoneID, bool checkNewVersion, bool notifyOtherTills);

        /// <summary>
        /// Connects to the server and downloads configuration data.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="timeZoneID"></param>
        /// <param name="doNotDial"></param>
        /// <param name="checkNewVersion"></param>
        /// <param name="notifyOtherTills"></param>
        /// <param name="forceSynchronous"></param>
        void ConnectAndSend(BLogic bl, ref Transaction transaction, string timeZoneID, bool doNotDial,
            bool checkNewVersion, bool notifyOtherTills, bool forceSynchronous);


        /// <summary>
        /// Writes the specified data to a file.
        /// </summary>
        /// <param name="fileName">
        /// Path for αrticle decoded EAN output file
        /// </param>
        /// <param name="data">
        /// The data to be stored in file.
        /// </param>
        void WriteFile(string fileName, string data);



        /// <summary>
        /// Writes the specified data to a file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="data">The data.</param>
        void WriteFile(string fileName, byte[] data);

        /// <summary>
        /// Writes the specified data to a file.
        /// </summary>
        /// <param name="fileName">Path for αrticle decoded EAN output file</param>
        /// <param name="data">The data to be stored in file.</param>
        /// <param name="append"></param>
        void WriteFile(string fileName, string data, bool append);


        /// <summary>
        /// Writes a part of an extra local database.
        /// </summary>
        void WriteExtraLocalDb(DateTime fileTimestamp, string databaseName, byte[] data, long startPosition, int partNum, int numParts, uint fileCrc);

        /// <summary>
        /// Downloads the snapshot.
        /// </summary>
        /// <param name="bl">
        /// The bl.
        /// </param>
        /// <param name="transaction">
        /// The transaction.
        /// </param>
        /// <param name="timeZoneID">
        /// The time zone id.
        /// </param>
        /// <param name="data">
        /// </param>
        /// <returns>
        /// </returns>
        bool DownloadSnapshot(BLogic bl, Transaction transaction, string timeZoneID, DownloadSnapshotData data);

        /// <summary>
        /// Downloads the snapshot in background.
        /// </summary>
        /// <param name="bl">
        /// The bl.
        /// </param>
        /// <param name="transaction">
        /// The transaction.
        /// </param>
        /// <param name="timeZoneID">
        /// The time zone id.
        /// </param>
        /// <param name="data">
        /// </param>
        /// <param name="skipMessages">Skip the Warning windows</param>
        /// <returns>
        /// The download snapshot background.
        /// </returns>
        bool DownloadSnapshotBackground(BLogic bl, Transaction transaction, string timeZoneID, DownloadSnapshotData data, bool skipMessages = false);

        /// <summary>
        /// Downloads the (extra) snapshot.
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="systemTime"></param>
        /// <param name="queries"></param>
        void DownloadExtraDatabase(string databaseName, DateTime systemTime, string[] queries);

        /// <summary>
        /// Replaces the database with the extra database.
        /// The extra database needs to be locked exclusively.
        /// </summary>
        void ReplaceExtraDb();

        /// <summary>
        ///  Disconnects from server.
        /// </summary>
        /// <param name="bl"></param>
        void DisconnectServer(BLogic bl);

        /// <summary>
        /// Try to reconnect to online state after an error occured.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        void TryReconnectToServer(BLogic bl, ref Transaction transaction);

        /// <summary>
        /// Reconnects to the server.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        void ReconnectServerImmediate(BLogic bl, ref Transaction transaction);
        #endregion

        #region CustomerOffers
        /// <summary>
        /// Load a new snapshot
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="timeZoneID"></param>
        bool RefreshSnapshotFromFile(BLogic bl, ref Transaction transaction, string timeZoneID);

        #endregion

        #region LocalDB

        /// <summary>
        /// Attaches a database a DbCommand.
        /// </summary>
        /// <param name="cmd">
        /// command.
        /// </param>
        /// <param name="extraDBName">
        /// The extra DB Name.
        /// </param>
        /// <param name="fileName">
        /// File name of database to attach.
        /// </param>
        /// <param name="extraKey"></param>
        /// <returns>
        /// The attach extra database.
        /// </returns>
        bool AttachExtraDatabase(GenericDbCommand cmd, string extraDBName, string fileName, string extraKey = null);

        /// <summary>
        /// Validates the subscription local DB is valid.
        /// </summary>
        /// <param name="dbVersion">
        /// The db version.
        /// </param>
        /// <param name="bl">
        /// The bl.
        /// </param>
        /// <param name="errorMessage">
        /// The error Message.
        /// </param>
        /// <returns>
        /// The is local db valid.
        /// </returns>
        DatabaseManager.LocalDbStatus IsLocalDbValid(BLogic bl, out string dbVersion, out string errorMessage);

        /// <summary>
        /// Validates the subscription local DB is valid.
        /// </summary>
        /// <param name="bl">
        /// The bl.
        /// </param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="dbVersion">
        /// The db version.
        /// </param>
        /// <param name="errorMessage">
        /// The error Message.
        /// </param>
        /// <returns>
        /// The is local db valid.
        /// </returns>
        DatabaseManager.LocalDbStatus IsLocalDbValid(BLogic bl, string fileName, out string dbVersion, out string errorMessage);

        /// <summary>
        /// Activates the local DB.
        /// </summary>
        /// <param name="bl">
        /// The bl.
        /// </param>
        /// <param name="transaction">
        /// The transaction.
        /// </param>
        /// <param name="timeZoneID"></param>
        /// <returns>
        /// The activate local DB.
        /// </returns>
        bool ActivateLocalDB(BLogic bl, ref Transaction transaction, string timeZoneID);

        /// <summary>
        /// Called when database connection switch to offline
        /// </summary>
        /// <param name="bl"></param>
        void OnLocalDbOffline(BLogic bl);

        /// <summary>
        /// Called when database connection switch to online
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        Transaction OnLocalDbOnline(BLogic bl, Transaction transaction);

        /// <summary>
        /// Check if local db is up to date. If it is not,
        /// return false and notify the user of warnings.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="createRetryThread"></param>
        /// <returns></returns>
        bool CheckDeltaLocalDB(BLogic bl, Transaction transaction, bool createRetryThread);

        /// <summary>
        /// Checks if the local db is up to date.
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="transaction"></param>
        /// <param name="createRetryThread"></param>
        /// <returns></returns>
        bool ReplaceLocalDb(BLogic bl, Transaction transaction, bool createRetryThread = true);

        /// <summary>
        /// Gets the LocalDb data
        /// </summary>
        /// <param name="databaseName">DatabaseName (used to determine whether it is the main local database or an extra database like "Translation")</param>
        /// <param name="startPosition"></param>
        /// <param name="chunkSize"></param>
        /// <param name="fileLength"></param>
        /// <param name="CRC"></param>
        /// <param name="lockKey">Returns the Key to close the lock again</param>
        /// <returns></returns>
        string GetLocalDbString(string databaseName, long startPosition, int chunkSize, out long fileLength, out uint CRC, out string lockKey);

        /// <summary>
        /// Check that the running version can run this LocalDb. The version of the LocalDB needs to be equal or greater
        /// then this system's version.
        /// </summary>
        /// <param name="endpointVersionString">The LocalDB's version string.</param>
        /// <param name="localVersionString">This system's version string.</param>
        /// <param name="allowGreaterEndPointVersion">Reserved.</param>
        /// <returns>True if compatible</returns>
        bool CompareSoftwareVersions(string endpointVersionString, string localVersionString, bool allowGreaterEndPointVersion = true);


        /// <summary>
        /// New data have been received from P2P
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="deltaDBData"></param>
        /// <param name="deltaDbLastSequence"></param>
        /// <param name="receiveFromP2P"></param>
        /// <returns></returns>
        [Obsolete("Use UpdateDatabaseWithDeltaDbDetailed")]
        System.Collections.Generic.List<string> UpdateDatabaseWithDeltaDb(BLogic bl, byte[] deltaDBData, long deltaDbLastSequence, bool receiveFromP2P);

        /// <summary>
        /// New data have been received from P2P
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="deltaDBData"></param>
        /// <param name="deltaDbLastSequence"></param>
        /// <param name="receiveFromP2P"></param>
        /// <returns></returns>
        System.Collections.Generic.List<DeltaDbTableChanged> UpdateDatabaseWithDeltaDbDetailed(BLogic bl, byte[] deltaDBData, long deltaDbLastSequence, bool receiveFromP2P);
        #endregion
        #region Error Management
        /// <summary>
        /// Moves the file to failed to send.
        /// </summary>
        /// <param name="directoryName">
        /// Name of the directory.
        /// </param>
        /// <param name="offlineTransFileName">
        /// Name of the file.
        /// </param>
        void MoveToFailedToSend(string directoryName, string offlineTransFileName);

        /// <summary>
        /// Deletes from failed to send.
        /// </summary>
        /// <param name="offlineTransFileName">
        /// Name of the offline transaction file.
        /// </param>
        void DeleteFromFailedToSend(string offlineTransFileName);

        /// <summary>
        /// Go to offline and notify the user.
        /// </summary>
        /// <param name="bl">
        /// The BL.
        /// </param>
        /// <param name="e">
        /// The Exception.
        /// </param>
        /// <param name="showDialog">
        /// The show dialog.
        /// </param>
        void GoOffline(BLogic bl, Exception e, bool showDialog = true);

        /// <summary>
        /// Sets the last error timestamp.
        /// </summary>
        /// <param name="value">The value.</param>
        void SetLastErrorTimestamp(DateTime value);
        #endregion

        #region P2P
        /// <summary>
        /// Moves to failed to send not resend.
        /// </summary>
        /// <param name="directoryName">Name of the directory.</param>
        /// <param name="fileName">Name of the file.</param>
        void MoveToFailedToSendNotResend(string directoryName, string fileName);

        /// <summary>
        /// Re-establishes the connection after a protocol change; oldConnection is the connection
        /// that was in use before the change.
        /// </summary>
        void ModifyProtocolConnection(BLogic bl, ref Transaction transaction, string oldConnection);
        #endregion

        /// <summary>
        /// Reads a file's bytes; removeInfos decides whether the information parts are stripped
        /// from the result.
        /// </summary>
        byte[] ReadFileData(string fileName, bool removeInfos);

        /// <summary>
        /// Sets the files directory, which FilesPath then returns.
        /// </summary>
        void SetFilesPath(BLogic bl, string path);

        /// <summary>
        /// Runs a pending till registration, if one exists.
        /// </summary>
        void CheckAndPerformPendingRegistration(BLogic bl);

        /// <summary>
        /// True when the identity service can currently be used to authenticate.
        /// </summary>
        bool CanAuthenticateOnIdentityService();

        /// <summary>
        /// True when authentication is turned on in the configuration.
        /// </summary>
        bool IsAuthenticationEnabled();
    }
}
