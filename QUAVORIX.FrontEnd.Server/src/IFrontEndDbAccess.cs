/*
 * Declares the WCF service contract that front-end clients call on this server: database record
 * writes, snapshots, transaction saving, shifts, suspensions, visibility lookups, raw SQL, chunked
 * file transfer and licensing. Many operations take a dbAlias string as their first argument,
 * while the server date, file distribution and several licensing calls take none. Operations
 * marked FaultContract(typeof(DbFaultException)) can return that type as a typed SOAP fault, which
 * the client catches as FaultException<DbFaultException>; the rest can report errors only as
 * untyped faults. Out and ref parameters travel as extra parts of the reply, so a ref value goes
 * to the server and comes back replaced.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using System.Collections.Specialized;
using QUAVORIX.DbUpdate.Shared.Models;
using QUAVORIX.DbUpdate.Shared;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.FrontEnd.Server.FileDistributionManager;


namespace QUAVORIX.FrontEnd.Server
{
	/// <summary>
	/// ServiceKnownType(typeof(DBNull)) registers DBNull with the serializer for the whole
	/// contract, so an object-typed slot can carry DBNull.Value, such as the ExecuteScalar result
	/// or a value in the ExecuteParametrizedNonQuery dictionary. Without it, serializing DBNull in
	/// such a slot fails at run time.
	/// </summary>
	[ServiceContract]
	[ServiceKnownType(typeof(DBNull))]
	public interface IFrontEndDbAccess
	{
		#region Server information

		/// <summary>
		/// Both version calls return nothing directly and hand back a main version string plus an
		/// array of additional versions through out parameters, so a client must supply variables
		/// for both.
		/// </summary>
		[OperationContract]
		void GetServerVersions(out string mainVersion, out AdditionalServerVersion[] additionalVersions);

		/// <summary>
		/// Has the same shape as GetServerVersions, so a client can query either version source
		/// with identical handling.
		/// </summary>
		[OperationContract]
		void GetWCFServerVersions(out string mainVersion, out AdditionalServerVersion[] additionalVersions);

		#endregion

		#region Particular tables

		/// <summary>
		/// The operation-level ServiceKnownType lets DbFailedCardLoad instances be serialized
		/// inside the DbFailedCardLoads result even where the declared element type does not name
		/// them.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		[ServiceKnownType(typeof(DbFailedCardLoad))]
		DbFailedCardLoads GetFailedCardLoads(string dbAlias, int tillID);

		#endregion

		#region Identity Service

		/// <summary>
		/// None of the identity operations declare a DbFaultException fault, so a client cannot
		/// catch a typed database fault from them.
		/// </summary>
		[OperationContract]
		string GetUrlIdentityService(string dbAlias);

		[OperationContract]
		void SetClientPublicKey(string dbAlias, string clientIdentifier, string publicKey);

		[OperationContract]
		void SetTillPublicKey(string dbAlias, string tillCode, string shopCode, string publicKey);

		/// <summary>
		/// Identifies the till by its numeric id, whereas SetTillPublicKey identifies it by till
		/// and shop codes.
		/// </summary>
		[OperationContract]
		void RevokeTillClient(string dbAlias, int tillId);

		/// <summary>
		/// Takes no dbAlias, so the answer does not depend on which database a caller targets.
		/// </summary>
		[OperationContract]
		bool IsAuthenticationEnabled();

		/// <summary>
		/// A null gracePeriod is sent as an absent value, so callers can register without a grace
		/// period.
		/// </summary>
		[OperationContract]
		bool AddRegistrationRequest(string dbAlias, int tillId, int registrationStatus, DateTime? gracePeriod);

		/// <summary>
		/// Carries a one-time password with the till id;
		/// GetPendingIdentityServiceRegistrationRequestOTP returns an OTP string for a shop and
		/// till code pair.
		/// </summary>
		[OperationContract]
		void AddAutoRegistrationRequest(string dbAlias, int tillId, string oneTimePassword);

		[OperationContract]
		string GetPendingIdentityServiceRegistrationRequestOTP(string dbAlias, string shopCode, string tillCode);

		#endregion

		#region DbData

		/// <summary>
		/// The record is declared as LocalDBClassBase, so a derived record instance crosses the
		/// wire only when the serializer knows its concrete type; otherwise the call fails during
		/// serialization.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int InsertRecord(string dbAlias, LocalDBClassBase record, bool nonStandardFields);
		
		/// <summary>
		/// Takes the same arguments as InsertRecord plus a traceExceptions flag, and likewise
		/// returns an int.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int InsertRecordTrace(string dbAlias, LocalDBClassBase record, bool nonStandardFields, bool traceExceptions);

		/// <summary>
		/// Returns an int array for one complex record, whereas InsertRecord returns a single int.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int[] InsertComplexRecord(string dbAlias, DbComplexRecord record, bool nonStandardFields);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int[] UpdateComplexRecord(string dbAlias, DbComplexRecord record, bool nonStandardFields);

		/// <summary>
		/// The bool result and the out ID come back together, so callers must read both to use the
		/// outcome.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool InsertRecordCheckDuplicated(string dbAlias, LocalDBClassBase record, out int ID);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool UpdateRecord(string dbAlias, LocalDBClassBase record, bool nonStandardFields);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool DeleteRecord(string dbAlias, LocalDBClassBase record);

		/// <summary>
		/// Obsolete only makes the compiler warn client code that calls it; the operation is still
		/// exposed and callable over the wire.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		[Obsolete("Use GetDatabaseUtcDate")]
		DateTime GetDatabaseDate(string dbAlias);

		/// <summary>
		/// Returns the database time twice, as UTC and as local time, through out parameters,
		/// replacing the single value of GetDatabaseDate.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void GetDatabaseUtcDate(string dbAlias, out DateTime utcTime, out DateTime localTime);

		/// <summary>
		/// Neither server date call takes a dbAlias or declares a typed fault, unlike the database
		/// date calls above.
		/// </summary>
		[OperationContract]
		DateTime GetServerDate();

		[OperationContract]
		void GetServerUtcDate(out DateTime utcTime, out DateTime localTime);

		#endregion

		#region DB Snapshot
		
		///<summary>
		/// Returns average server CPU usage
		///</summary>
		///<param name="snapshotRequestsCount">How many snapshot requests are processing now</param>
		[OperationContract]
		float GetCPUUsage(out int snapshotRequestsCount);

		/// <summary>
		/// The snapshot calls return raw byte arrays, so large results are bounded by the binding's
		/// message size and reader quotas on both ends; a payload over those limits fails the call.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		byte[] Snapshot(SnapshotRequest request);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		byte[] CustomSnapshot(CustomSnapshotRequest request);

		/// <summary>
		/// Besides the payload, returns a long sequence value through an out parameter that the
		/// caller receives alongside the delta bytes.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		byte[] DeltaSnapshot(DeltaSnapshotRequest request, out long deltaDbLastSequence);

		/// <summary>
		/// Returns an untyped DataSet, so the tables and columns a caller reads are fixed only at
		/// run time.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DataSet GetPartialDBArticleData(string dbAlias, string articleCode, int shopID, string visibilityList, DateTime tillDate);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DataSet GetPartialDBCustomerData(string dbAlias, string cardNum, string visibilityList, DateTime tillDate);

		#endregion

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbCreditCard CreateCreditCard(string dbAlias, string cardIdentifier, string cardNumber);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		string IncrementProductionCenterOrderNum(string dbAlias, int productionCenterID);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void LogoutOperator(string dbAlias, int tillID);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void LoginOperator(string dbAlias, int operatorID, int tillID, DateTime timestamp);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void ChangeOperatorAlphanumericPasswordExpiry(string dbAlias, int operatorID,
				string newPasswordHash, DateTime newExpiryDate);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void ChangeArticlePrice(string dbAlias, int articleID, int pricelevelID, decimal newPrice);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void UpdateSharedCounterValue(string dbAlias, int counterID, int lastUsedValue);

		/// <summary>
		/// The counters object is passed by ref: the caller's instance is sent and the server's
		/// version replaces it in the reply; no typed fault is declared.
		/// </summary>
		[OperationContract]
		bool GetLastCountersForTill(string dbAlias, int tillID, ref LocalCountersData lastCounters);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int GetRegion(string dbAlias, int countryID, int stateCode);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		string GetMaxAutomaticCardNumber(string dbAlias);

		/// <summary>
		/// numPassages and amountSpent are ref, so their starting values go to the server and the
		/// returned values overwrite them; the time slot is given as two int bounds beside a start
		/// date.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void GetSubsidyPassagesSpentInTimeSlot(string dbAlias, int subsidyID, string cardNum, DateTime startDate, int startTimeSeconds, int endTimeSeconds, ref int numPassages, ref decimal amountSpent);

		/// <summary>
		/// Same as GetSubsidyPassagesSpentInTimeSlot with an added endDate, so a range of days can
		/// be passed instead of a single start date.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void GetSubsidyPassagesSpentInTimeSlot2(string dbAlias, int subsidyID, string cardNum, DateTime startDate, DateTime endDate, int startTimeSeconds, int endTimeSeconds, ref int numPassages, ref decimal amountSpent);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void InsertUpdatePrintJob(string dbAlias, string xmlData, DateTime transactionDate, int tillID, int transNum, DateTime bookkeepingDate);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void InsertUpdateSerializedData(string dbAlias, string xmlData, DateTime transactionDate, int tillID, int transNum);

		/// <summary>
		/// Transaction content arrives as an opaque byte array; isOffline is a separate flag beside
		/// the payload.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		InsertResult SaveTransaction(string dbAlias, byte[] data, bool isOffline);

		/// <summary>
		/// Adds an out InsertSignatureError to SaveTransaction, so a caller gets a signature error
		/// value alongside the InsertResult.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		InsertResult SaveTransaction2(string dbAlias, byte[] data, bool isOffline, out InsertSignatureError signatureError);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		InsertResult SaveMasterDetail(string dbAlias, byte[] data);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		InsertResult SaveWithdrawalTransaction(string dbAlias, byte[] data);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int CheckActiveOperatorsInShift(string dbAlias, DateTime openingDate, int tillID, int currentOperatorID);

		/// <summary>
		/// The shifts come back only through the out array, since the operation returns void.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void GetShifts(string dbAlias, int dBID, int tillID, DbShift.ClosingType closingType, out DbShift[] shifts);

		/// <summary>
		/// The shift is passed by ref so changes made on the server replace the caller's copy, and
		/// the out flag reports whether the opening date changed.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void UpdateShift(string dbAlias, ref DbShift shift, out bool openingDateUpdated);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbShift[] GetNotCountedShifts(string dbAlias, DbShift.ShiftLevel level, int operatorID, int dbID);

		/// <summary>
		/// Mirrors UpdateShift's parameters, so callers handle the ref shift and openingDateUpdated
		/// flag the same way after an insert.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void InsertShift(string dbAlias, ref DbShift shift, out bool openingDateUpdated);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void DefragmentOperatorShifts(string dbAlias);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void DeleteTemporaryOperatorTableGroup(string dbAlias, int operatorID);

		#region Suspension

		/// <summary>
		/// shopID is ref: the caller sends one value and may get a different shop id back along
		/// with the serialized transaction bytes.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		byte[] ResumeSuspendedCustomerTransaction(string dbAlias, string cardNum, ref int shopID);

		///<summary>
		/// Returns array of customer suspended transactions serialized.
		///</summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		byte[][] GetSuspendedCustomerTransactions(string dbAlias, int shopID);

		/// <summary>
		/// Stores transaction bytes keyed by card number and shop id;
		/// ResumeSuspendedCustomerTransaction and ClearSuspendedCustomer take the same keys.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void SuspendCustomerTransaction(string dbAlias, string cardNum, byte[] transData, int shopID, DateTime timestamp);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool ClearSuspendedCustomer(string dbAlias, string cardNum, int shopID);

		#endregion

		#region Log files

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DataTable GetLogInfo(string dbAlias, int tillID, string tableName, int logDays, bool deleteOldLogs);

		/// <summary>
		/// The bool result and the out file size are returned together for one till, table name and
		/// date.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool GetLogSize(string dbAlias, int tillID, string tableName, DateTime date, out int fileSize);

		/// <summary>
		/// Takes the file contents as one byte array, so its size is bounded by the binding's
		/// message limits.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void AddLogFile(string dbAlias, int tillID, string tableName, DateTime fileDate, long fileSize, byte[] fileData);

		#endregion

		#region Server data

		/// <summary>
		/// Takes the same till id, offline and invalid counts and timestamp as SendTillAlive, but
		/// returns a DataSet instead of nothing.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DataSet GetServerPushEvents(string dbAlias, int tillID, int numOfflineTransactions, int numInvalidTransactions, DateTime timestamp);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void DeleteDelTransRecord(string dbAlias, int transactionId);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void DeleteDelWithdrawalRecord(string dbAlias, int withdrawalID);

		/// <summary>
		/// The retry-increment calls take the same ids as their delete counterparts, so a caller
		/// either deletes a record or bumps its retry count.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void IncDelTransRecordRetry(string dbAlias, int transactionId);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void IncDelWithdrawalRecordRetry(string dbAlias, int withdrawalID);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void DeleteExecFunctionRecord(string dbAlias, int recordID);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void SendTillAlive(string dbAlias, int tillId, int numOfflineTransactions, int numInvalidTransactions, DateTime timestamp);

		#endregion

		#region Recalc customer

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		List<RecalcCustomer> GetRecalcCustomersList(string dbAlias, CalcBalanceTransactionTypes transType, string visibilityCriteria, string cardNum);

		/// <summary>
		/// emulateOnly is passed with the customer, and the RecalcCustomer result comes back as a
		/// separate object rather than by ref.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		RecalcCustomer CalculateCardBalance(string dbAlias, DateTime startDate, CalcBalanceTransactionTypes transType, RecalcCustomer customer, bool emulateOnly);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void CalculateCardsBalance(string dbAlias, DateTime startDate, CalcBalanceTransactionTypes transType, string visibilityCriteria);

		/// <summary>
		/// Takes no dbAlias; the stopRecalculation input travels with three out counters in the
		/// same call, so polling and stopping share one operation.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void GetRecalcData(bool stopRecalculation, out int numCards, out int numDone, out int numThreads);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void CalculateCustomersCardsBalance(string dbAlias, DateTime startDate, CalcBalanceTransactionTypes transType, List<RecalcCustomer> customers);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool SuspendedTransactionsOnCard(string dbAlias, string cardNum);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool SuspendedMoneyLoadsOnCard(string dbAlias, string cardNum);

		#endregion

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void SaveConfigurationLog(string dbAlias, int tillId, string programVersion, byte[] logData, DateTime timestamp);

		/// <summary>
		/// Declares no typed fault, unlike SaveConfigurationLog beside it, so errors reach the
		/// client only as untyped faults.
		/// </summary>
		[OperationContract]
		void SaveAndSendSupportData(string dbAlias, string shopCode, string tillCode, string fileName, byte[] data);

		/// <summary>
		/// Takes a single MailRequest and no dbAlias.
		/// </summary>
		[OperationContract]
		bool SendMail(MailRequest request);

		#region  SQL

		/// <summary>
		/// The SQL operations take query text as plain strings and return untyped DataTable,
		/// DataSet, int or object results.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DataTable SelectDataTable(string dbAlias, string sql);

		/// <summary>
		/// pageInitialRow and queryPageSize are passed with the query so only one page of rows is
		/// returned per call.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DataTable SelectDataTableWithPaging(string dbAlias, string sql, int pageInitialRow, int queryPageSize);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DataSet SelectDataSet(string dbAlias, string[] queries);

		/// <summary>
		/// Each pair carries a name with a query, unlike SelectDataSet, which takes bare query
		/// strings.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DataSet SelectDataSetWithNames(string dbAlias, List<KeyValuePair<string, string>> queries);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int ExecuteNonQuery(string dbAlias, string sql);

		/// <summary>
		/// Parameter values are typed object, so each value's runtime type must be serializable as
		/// a known type; primitives, strings and the contract-level DBNull qualify.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int ExecuteParametrizedNonQuery(string dbAlias, string sql, Dictionary<string, object> parameters);

		/// <summary>
		/// The object result can be DBNull.Value, which serializes because of the contract-level
		/// known type.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		object ExecuteScalar(string dbAlias, string sql);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int GetNextVal(string dbAlias, string tableName);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool IsColumnIdentity(string dbAlias, string columnName, string tableName);


        #endregion

        #region File Distribuition

        /// <summary>
        /// A file is sent in numbered chunks, each call carrying the total file size as a long and
        /// the chunk length as an int. No file distribution operation takes a dbAlias or declares a
        /// typed fault.
        /// </summary>
        [OperationContract]
        FileDistributionManager.DistributionServer.PutFileResults PutFileChunk(string directoryName, string fileName, long fileSize, int chunkNumber, byte[] chunkData, int chunkSize);

        [OperationContract]
        bool DeleteDistributionFile(string directoryName, string fileName);

        [OperationContract]
        bool ExistsRemoteFile(string remoteDirectory, string remoteFileName);

        /// <summary>
        /// The chunk bytes and their length come back through out parameters, while the
        /// GetFileResults value is the direct return.
        /// </summary>
        [OperationContract]
        FileDistributionManager.DistributionServer.GetFileResults GetFileChunk(string directoryName, string fileName, int chunkNumber, out byte[] chunkData, out int chunkSize);

        /// <summary>
        /// DownloadFile and UploadFile take a URL and a file name in opposite order, matching the
        /// direction of transfer.
        /// </summary>
        [OperationContract]
        FileDistributionManager.DistributionServer.GetFileResults DownloadFile(string sourceUrl, string destinationFileName);

        [OperationContract]
        FileDistributionManager.DistributionServer.PutFileResults UploadFile(string sourceFileName, string destinationUrl);

        [OperationContract]
        string GetNewDistributionDirectory();

        [OperationContract]
        string[] GetFileNames(string remoteDirectory);

        #endregion

        #region Visibility

		///<summary>
		/// Restituisce una lista CSV delle shopID
		///</summary>
        [OperationContract]
        [FaultContract(typeof(DbFaultException))]
        string GetShopIDMacroFromVisibility(string dbAlias, string visibilityId);

        /// <summary>
        /// Returns a StringCollection, whereas GetShopIDMacroFromVisibility returns a single
        /// string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DbFaultException))]
        StringCollection GetShopIDsVisibility(string dbAlias, string visibilityId);

		///<summary>
		/// Restituisce una struttura con le liste visibilityID, SHOP, SHOPOWNER, SHOPTYPE, PL per la visibilityID passata
		///</summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		StringDictionary GetVisibilityInfo(string dbAlias, string visibilityID, bool includeDerivedEntities);

		///<summary>
		/// Restituisce le info di visibilità di un singolo shop
		///</summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		StringDictionary GetShopVisibilityInfo(string dbAlias, string shopID);

		///<summary>
		/// Restituisce le info di visibilità di una lista di shop
		///</summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		StringDictionary GetShopListVisibilityInfo(string dbAlias, IEnumerable<string> shopIDs);

		///<summary>
		/// Restituisce le info di visibilità per una lista di tipi e proprietari di shop
		///</summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		StringDictionary GetShopTypesAndOwnerVisibilityInfo(string dbAlias, int locationID, StringCollection shopTypes, StringCollection shopOwners);

		/// <summary>
		/// readOnlyPriclevelIDs is ref, so the caller's collection is sent and replaced by the
		/// server's; entities comes back only as an out dictionary of string collections.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		StringDictionary GetVisibilityInfoAndEntities(string dbAlias, string visibilityID, bool includeDerivedEntities, ref StringCollection readOnlyPriclevelIDs, out Dictionary<string, StringCollection> entities);

		///<summary>
		/// Risponde alla domanda: containerVisibilityID è compatibile con containedVisibilityID?
		///</summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool VisibilityCompatibilityCheck(string dbAlias, int containedVisibilityID, int containerVisibilityID);

		///<summary>
		/// Determina se una specificata visibilità è compatibile con la visibilità di un dato shop
		///</summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool ShopVisibilityCompatibilityCheck(string dbAlias, int locationID, StringCollection shopOwnerIDs, StringCollection shopTypeIDs, int visibilityToCheckID);

		///<summary>
		/// Determina l'ID della visibilità FULL
		///</summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int GetFullVisibilityID(string dbAlias);

		/// <summary>
		/// Takes the visibility id as a string, while GetFullVisibilityID returns an int, so
		/// callers convert between the two.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool IsFullVisibility(string dbAlias, string visibilityID);

        ///<summary>
        /// Ottiene la lista di visibilityID compatibili con la visibilità passata, come ID separati da virgole
        ///</summary>
        [OperationContract]
        [FaultContract(typeof(DbFaultException))]
        string GetCompatibleVisibilities(string dbAlias, string visibilityId);

		/// <summary>
		/// Accepts several visibility ids at once and returns a single string, like
		/// GetCompatibleVisibilities.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		string GetCompatibleVisibilitiesByIds(string dbAlias, IEnumerable<string> visibilityIds);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		string GetCompatibleVisibilitiesReadWrite(string dbAlias, string visibilityId);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		string GetVisibilityListForTillID(string dbAlias, int tillID);
        #endregion
        #region Region functions

        ///<summary>
        /// Restituisce un array piatto di DbRegion comprendente la regione passata ed i suoi figli.
        ///</summary>
        [OperationContract]
        [FaultContract(typeof(DbFaultException))]
        DbRegion[] GetRegionTree(string dbAlias, int regionId);

		#endregion

        #region Pricing functions

		/// <summary>
		/// Prices come back only through the out array; roundFactor is passed as a decimal with the
		/// bookkeeping date.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
        void GetPricesByArticleID(string dbAlias,
			int articleId,
			int priceLevelId,
			int shopId,
            string visibilityList,
            DateTime currentBookkeepingDate,
            decimal roundFactor,
			out DbPrice[] pricesArray);

		#endregion

		#region Getting data

		/// <summary>
		/// Returns an array, so a single article code can yield several DbArticle entries for the
		/// given regions, shop and visibility.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbArticle[] GetArticlesByCode(string dbAlias, string articleCode, string regionsList, int shopID, string visibilityList, DateTime tillDate);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbArticle GetArticleByID(string dbAlias, int articleID);

		/// <summary>
		/// Returns just the code string for an article id, where GetArticleByID returns the full
		/// DbArticle.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		string GetArticleCodeByID(string dbAlias, int articleID);

		///<summary>
		/// Returns customer given card number
		///</summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbCustomer GetCustomerAndSuspensionByCardNum(string dbAlias, string cardNum, int shopID, string visibilityList,
			out byte[] suspendedTransaction, out int suspensionShopID);

		///<summary>
		/// Restituisce il cliente avente il campo Card1Code uguale a quello passato
		///</summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbCustomer GetCustomerByCardNum(string dbAlias, string cardNum);

		///<summary>
		/// Restituisce il cliente avente il campo CustomerID uguale a quello passato
		///</summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbCustomer GetCustomerByID(string dbAlias, int customerID);

		/// <summary>
		/// Returns full DbCustomer entries, whereas GetCustomersByDescription returns
		/// DbCodeDescription items for the same arguments.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbCustomer[] GetCustomerDetailsByDescription(string dbAlias, string description2, bool includeNoManualInput, string visibilityList);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbCodeDescription[] GetCustomersByDescription(string dbAlias, string description2, bool includeNoManualInput, string visibilityList);

        /// <summary>
        /// Adds an additionalConditions string to GetCustomersByDescription's parameters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DbFaultException))]
        DbCodeDescription[] GetCustomersByDescriptionAndAdditionalConditions(string dbAlias, string description2, bool includeNoManualInput, string visibilityList, string additionalConditions);

        [OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbCodeDescription[] GetCostCentersByDescription(string dbAlias, string description, int shopId);

		#endregion

		#region Shared Counters

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbSharedCounter GetSharedCounterByID(string dbAlias, int counterID);

		#endregion

		#region Operators presences

		/// <summary>
		/// The bool result comes with the id through an out parameter.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool InsertPresenceOperation(string dbAlias, DbPresenceOperation operation, out int id);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbPresenceOperation GetLastPresenceOperation(string dbAlias, int operatorID);

		#endregion

		/// <summary>
		/// Returns the ProviderType bound to the given dbAlias.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		ProviderType GetProviderType(string dbAlias);

		#region Db purge
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool PurgeCacheServerService(string dbAlias);
		#endregion

		#region Envelope secure

		/// <summary>
		/// Takes no arguments at all, so it does not target any particular database.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void InvalidateJWT();

		#endregion

		#region DbUpdate
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DataTable GetComponentsDbVersions(string dbAlias);

		/// <summary>
		/// Takes an array of SQL XML strings and returns a ComponentVersion array.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		ComponentVersion[] UpdateDbStructure(string dbAlias, string[] sqlXmls);
        #endregion

        #region Schedule LicenseServer REST
        /// <summary>
        /// None of these count and code operations declare a typed fault, so database errors reach
        /// the client untyped.
        /// </summary>
        [OperationContract]
        int GetTillCount(string dbAlias, int tillType);

        [OperationContract]
        int GetShopCount(string dbAlias);

        [OperationContract]
        int GetTillFieldCount(string dbAlias, string fieldName);

        [OperationContract]
        string GetCurrentCodeB(string dbAlias);
        #endregion

        #region LicenseManager
        [OperationContract]
        [FaultContract(typeof(DbFaultException))]
        LicenseData GetLicenseData(string dbAlias);

        [OperationContract]
        [FaultContract(typeof(DbFaultException))]
        LicenseInfo GetLicenseInfo2(string dbAlias);

        [OperationContract]
        string GetDemoLicenseNumeratorCheck(int n);

        /// <summary>
        /// Returns a bool plus the lease username, computer and expiration through three out
        /// parameters that the caller must supply.
        /// </summary>
        [OperationContract]
        bool RenewLease3(string dbAlias, string franchiseeIdentifier, string computerId, string computerName, string userName,
            bool sessionEnded, out string leaseUsername, out string leaseComputer, out DateTime leaseExpiration);

        [OperationContract]
        void RemoveLease(string dbAlias, string franchiseeIdentifier, string computerId);

        [OperationContract]
        DataTable GetLeaseData(string dbAlias);

        [OperationContract]
        bool VerifyBetaKey(string betaKeyText, string clientId);

        [OperationContract]
        CheckLicenseResult CheckLicense2(string dbAlias, out CheckCurrentNumbers currentNumbers);

        [OperationContract]
        QUAVORIX.FrontEnd.Server.Licensing.LicenseServerCallResult RefreshLicenseData(string dbAlias);

        [OperationContract]
        QUAVORIX.FrontEnd.Server.Licensing.LicenseServerCallResult RequestInternalLicense(string dbAlias, string user, string key, System.Collections.Generic.SortedList<string, int> requestedModules, out string errorMessage);

        /// <summary>
        /// The login data is passed by ref, so the server's version replaces the caller's object in
        /// the reply.
        /// </summary>
        [OperationContract]
        QUAVORIX.FrontEnd.Server.Licensing.LicenseServerCallResult LoginOnAuthorizationServer(ref AuthenticationLoginData loginData);

        [OperationContract]
        QUAVORIX.FrontEnd.Server.Licensing.ChangePassOnAuthenticationServerResult ChangePassOnAuthenticationServer(string user, string oldKey, string newKey);

        /// <summary>
        /// Receives the current validity flag and code as inputs and returns a day count through an
        /// out parameter with the bool result.
        /// </summary>
        [OperationContract]
        bool CheckTemporaryLicense(string dbAlias, bool currentLicenseValid, string codeB, out int licenseDays);

        /// <summary>
        /// Both the result type and the out licenseData type are nested inside LicenseManager.
        /// </summary>
        [OperationContract]
        LicenseManager.CheckZMenuLicenseResult CheckZMenuLicense(string dbAlias, bool isItalianDB, out LicenseManager.ZMenuLicenseData licenseData);
        #endregion

        #region Shared
        /// <summary>
        /// Takes only a LicenseData object and no dbAlias, unlike the licensing calls above.
        /// </summary>
        [OperationContract]
        UpdateLicenseDataOnDbResult UpdateLicenseDataOnDb(LicenseData licenseData);
        #endregion
    }
}
