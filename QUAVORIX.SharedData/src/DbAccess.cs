/*
 * Defines shared enumerations and the WCF service contract that clients call to read and write a
 * database chosen by an alias string. Most operations take that alias first, and record and table
 * writes also carry an operator ID, a terminal name and an optional authenticated user. Most
 * operations declare DbFaultException as their fault, UpdateRecord declares
 * DbFaultRecordLockException instead, and several declare none. FontStyle and DBNull are
 * registered as known types so they can be serialized where a declared type such as object does
 * not name them.
 */
using System;
using System.Data;
using System.Collections.Generic;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization;
using System.Drawing;
using QUAVORIX.DbHelper;
using System.ServiceModel;

namespace QUAVORIX.SharedData
{
	/// <summary>
	/// No member has an explicit value, so each ordinal follows declaration order from 0 (ADMIN =
	/// 0, AD_PM = 1, and so on); inserting a member shifts every later number and changes any
	/// stored or transmitted integer form.
	/// </summary>
	public enum QUAVORIXModules
	{
		ADMIN, AD_PM, AD_DM,
		FRONT, FE_DB, FECCM, FEPRM, FEPPM, FE_PM, FEKSM, FE_DM, FESPL,
		DROID,
		SSERV, CONCX,
	}
}

namespace QUAVORIX.SharedData.DbData
{
	/// <summary>
	/// Ordinals run in declaration order, from Int = 0 through Image = 9, so new kinds belong at
	/// the end if the numeric values are persisted or exchanged.
	/// </summary>
	public enum FieldTypes
	{
		Int,
		Currency,
		String,
		Bool,
		Date,
		DateTime,
		TimeMinutes,
		TimeSeconds,
		Float,
		Image,
	}

	#region IAdminDbAccess
	/// <summary>
	/// This interface defines the features that are accessed
	/// in Admin and Frontend.
	/// </summary>
	// DON'T CHANGE SERVICE NAME 
	[ServiceContract()]
	[ServiceKnownType(typeof(FontStyle))]
	[ServiceKnownType(typeof(System.DBNull))]
	public interface IAdminDbAccess
	{
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		ProviderType GetProviderType(string dbAlias);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool IsDatabaseReadonly(string dbAlias);

		/// <summary>
		/// Takes no alias and declares no fault contract; both results come back through out
		/// parameters, which WCF returns in the reply message.
		/// </summary>
		[OperationContract]
		void GetRunningServerVersions(out string mainVersion, out GenericAdditionalServerVersion[] additionalVersions);

		[OperationContract]
		void SyncSequences(string dbAlias);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int SelectNextval(string dbAlias, string tableName);

		/// <summary>
		/// Returns an array where SelectNextval returns a single int, so one call can yield several
		/// values for the table.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int[] SelectNextvalGivenSeqNum(string dbAlias, string tableName, int sequenceNum);

		/// <summary>
		/// The record is passed by ref, so the instance the service holds when the call ends
		/// replaces the caller's instance in the reply.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void InsertRecord(string dbAlias, int operatorID, string terminalName, ref DbDataRecord record, bool getID, string authenticatedUser = null);

		/// <summary>
		/// Declares only the record-lock fault, so a client that catches
		/// FaultException&lt;DbFaultException&gt; around other writes must also handle
		/// FaultException&lt;DbFaultRecordLockException&gt; here.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultRecordLockException))]
		void UpdateRecord(string dbAlias, int operatorID, string terminalName, ref DbDataRecord record, string authenticatedUser = null);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int DeleteRecord(string dbAlias, int operatorID, string terminalName, DbDataRecord record, string authenticatedUser = null);

		/// <summary>
		/// Takes the table as a byte array rather than a DbDataTable; it is the compressed
		/// counterpart of UpdateTable below.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void UpdateCompressedTable(string dbAlias, int operatorID, string terminalName, byte[] table, string authenticatedUser = null);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void UpdateTable(string dbAlias, int operatorID, string terminalName, DbDataTable table, string authenticatedUser = null);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		TableStructure GetTableStructure(string dbAlias, string tableName);

		/// <summary>
		/// Besides the byte array, the partialData flag and the numRecords count return as out
		/// values alongside the maxRecords limit the caller supplied.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		byte[] GetCompressedLookupValues(string dbAlias, string sql, int maxRecords, out bool partialData, out int numRecords);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool HasDataDefined(string dbAlias, string sql);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool TableExists(string dbAlias, string tableName);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		int ExecuteSql(string dbAlias, string sql);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		object ExecuteScalar(string dbAlias, string sql);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void ApplyPriceModifications(string dbAlias, DateTime toDate, int operatorId, string terminalName, string authenticatedUser = null);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void ApplyRegionCurrencies(string dbAlias, DateTime toDate, int operatorID, string terminalName, string authenticatedUser = null);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void ApplyKeySchedulings(string dbAlias, DateTime toDate, int operatorID, string terminalName, string authenticatedUser = null);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		string GetFirstAvailableCode(string dbAlias, string tableName, string pattern);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		string GetFirstAvailableValue(string dbAlias, string tableName, string fieldName, string pattern, int startCode, int suffixLength, List<string> exclusionList);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbDataTable SelectTable(string dbAlias, string sql, string tableName, bool clearOriginalValues);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		byte[] SelectCompactDataset(string dbAlias, string queries);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DataTable SelectDataTable(string dbAlias, string sqlStatement);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		DbDataRecord SelectRecord(string dbAlias, string sql);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		void SaveConfigurationLog(string dbAlias, string terminalName, byte[] logData, DateTime timestamp);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool ExportDatabase(string dbAlias, bool sendSupportEmails, out byte[] zippedOutputData, out string returnMessage, out int tablesExported);

		[OperationContract]
		[FaultContract(typeof(DbFaultException))]
		bool ExportDatabaseFilterDate(string dbAlias, bool sendSupportEmails, DateTime filterDateFrom, DateTime filterDateTo, string shopIDList, out byte[] zippedOutputData, out string returnMessage, out int tablesExported);

		[OperationContract]
		bool GetExportParameterFile(out string exportParameters, out string returnMessage);

		[OperationContract]
		bool SetExportParameterFile(string exportParameters, out string returnMessage);

		/// <summary>
		/// The expiration is a nullable DateTime, so it may come back with no value.
		/// </summary>
		[OperationContract]
		void EnableRemoteSupportAccess(string dbAlias, int numHours, out DateTime? remoteSupportExpiration);

		[OperationContract]
		void DisableRemoteSupportAccess(string dbAlias);

		[OperationContract]
		bool IsRemoteSupportEnabled(string dbAlias, out DateTime? remoteSupportExpiration);

		/// <summary>
		/// Returns a value tuple whose element names exist only at compile time; callers on both
		/// sides rely on the element order.
		/// </summary>
		[OperationContract]
		(bool ok, Guid handShake, string terminalName) IntroduceMyself(string dbAlias, string jsonBadgeId);

		[OperationContract]
		(bool canAccessDatadase, string dbAlias) Ping(string dbAlias);
	}
	#endregion
}
