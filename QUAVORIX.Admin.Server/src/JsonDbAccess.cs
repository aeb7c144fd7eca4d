/*
 * Implements the admin database access interface as a JSON-RPC client. Every public method calls
 * the inherited InvokeMethod with the remote method name and a flat object array of alternating
 * parameter names and values. It then reads its return values from the returned JsonObject by key.
 * Records, tables and string lists are turned into strings with Serializator before sending, while
 * byte arrays, dates and scalars go into the array as they are. Out and ref parameters are filled
 * from further keys of the same response. The class keeps no state of its own: server URL,
 * timeout, password and identity go to the base constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using QUAVORIX.Admin.Server;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.RemotingHelper;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedLogic;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Identity;

namespace QUAVORIX.Admin.Server
{
    public class JsonDbAccess : JsonRpcClient, QUAVORIX.SharedData.DbData.IAdminDbAccess
    {
        //- C O N S T R U C T O R -------------------------------------------------

        public JsonDbAccess(string serverUrl, int timeout, string password) : base(serverUrl, timeout, password)
        {
        }
        /// <summary>
        /// Passes clientIdentity through to the base; the shorter overload above leaves it out.
        /// </summary>
        public JsonDbAccess(string serverUrl, int timeout, string password, AdminIdentity clientIdentity) : base(serverUrl, timeout, password, clientIdentity)
        {
        }
        //- P U B L I C -----------------------------------------------------------
        public void ApplyKeySchedulings(string dbAlias, System.DateTime toDate, int operatorID, string terminalName, string authenticatedUser = null)
        {
            // Fire-and-forget from the caller's side: the response is not read. authenticatedUser
            // is still sent as a named pair when it is null.
            InvokeMethod("ApplyKeySchedulings",
                new object[] { "dbAlias", dbAlias, "toDate", toDate, "operatorID", operatorID, "terminalName", terminalName, "authenticatedUser", authenticatedUser });
        }

        public void ApplyPriceModifications(string dbAlias, System.DateTime toDate, int operatorID, string terminalName, string authenticatedUser = null)
        {
            InvokeMethod("ApplyPriceModifications",
                new object[] { "dbAlias", dbAlias, "toDate", toDate, "operatorID", operatorID, "terminalName", terminalName, "authenticatedUser", authenticatedUser });
        }

        public void ApplyRegionCurrencies(string dbAlias, System.DateTime toDate, int operatorID, string terminalName, string authenticatedUser = null)
        {
            InvokeMethod("ApplyRegionCurrencies",
                new object[] { "dbAlias", dbAlias, "toDate", toDate, "operatorID", operatorID, "terminalName", terminalName, "authenticatedUser", authenticatedUser });
        }

        public int DeleteRecord(string dbAlias, int operatorID, string terminalName, QUAVORIX.SharedData.DbData.DbDataRecord @record, string authenticatedUser = null)
        {
            // The record travels under the key serializedRecord, while InsertRecord and
            // UpdateRecord use record, so each key must match what the server reads for that
            // method.
            JsonObject jsonObject = InvokeMethod("DeleteRecord",
                new object[] { "dbAlias", dbAlias, "operatorID", operatorID, "terminalName", terminalName, "serializedRecord", Serializator.SerializeString(@record), "authenticatedUser", authenticatedUser });

            return (jsonObject.GetInt("result"));
        }

        public void DisableRemoteSupportAccess(string dbAlias)
        {
            JsonObject jsonObject = InvokeMethod("DisableRemoteSupportAccess",
                new object[] { "dbAlias", dbAlias });
        }

        public void EnableRemoteSupportAccess(string dbAlias, int numHours, out System.Nullable<System.DateTime> remoteSupportExpiration)
        {
            JsonObject jsonObject = InvokeMethod("EnableRemoteSupportAccess",
                new object[] { "dbAlias", dbAlias, "numHours", numHours });

            // The expiration is read as a nullable DateTime, so the out value can be null when the
            // response carries none.
            remoteSupportExpiration = (jsonObject.GetObject<System.Nullable<System.DateTime>>("remoteSupportExpiration"));
        }

        public object ExecuteScalar(string dbAlias, string sql)
        {
            JsonObject jsonObject = InvokeMethod("ExecuteScalar",
                new object[] { "dbAlias", dbAlias, "sql", sql });

            // The scalar comes back as an untyped object built from the JSON value, so callers
            // must convert it themselves.
            return (jsonObject.GetObject<object>("result"));
        }

        public int ExecuteSql(string dbAlias, string sql)
        {
            JsonObject jsonObject = InvokeMethod("ExecuteSql",
                new object[] { "dbAlias", dbAlias, "sql", sql });

            return (jsonObject.GetInt("result"));
        }

        public bool ExportDatabase(string dbAlias, bool sendSupportEmails, out byte[] zippedOutputData, out string returnMessage, out int tablesExported)
        {
            JsonObject jsonObject = InvokeMethod("ExportDatabase",
                new object[] { "dbAlias", dbAlias, "sendSupportEmails", sendSupportEmails });

            // All three out values are assigned from the response before the result flag is read,
            // so they are set even when result is false.
            zippedOutputData = (jsonObject.GetBytes("zippedOutputData"));
            returnMessage = (jsonObject.GetString("returnMessage"));
            tablesExported = (jsonObject.GetInt("tablesExported"));
            return (jsonObject.GetBool("result"));
        }

        public bool ExportDatabaseFilterDate(string dbAlias, bool sendSupportEmails, System.DateTime filterDateFrom, System.DateTime filterDateTo, string shopIDList, out byte[] zippedOutputData, out string returnMessage, out int tablesExported)
        {
            JsonObject jsonObject = InvokeMethod("ExportDatabaseFilterDate",
                new object[] { "dbAlias", dbAlias, "sendSupportEmails", sendSupportEmails, "filterDateFrom", filterDateFrom, "filterDateTo", filterDateTo, "shopIDList", shopIDList });

            zippedOutputData = (jsonObject.GetBytes("zippedOutputData"));
            returnMessage = (jsonObject.GetString("returnMessage"));
            tablesExported = (jsonObject.GetInt("tablesExported"));
            return (jsonObject.GetBool("result"));
        }

        public byte[] GetCompressedLookupValues(string dbAlias, string sql, int maxRecords, out bool partialData, out int numRecords)
        {
            JsonObject jsonObject = InvokeMethod("GetCompressedLookupValues",
                new object[] { "dbAlias", dbAlias, "sql", sql, "maxRecords", maxRecords });

            // partialData and numRecords come from their own keys, and the payload bytes come from
            // result through GetBytes, unlike SelectCompactDataset, which decodes base64 itself.
            partialData = (jsonObject.GetBool("partialData"));
            numRecords = (jsonObject.GetInt("numRecords"));
            return (jsonObject.GetBytes("result"));
        }

        public bool GetExportParameterFile(out string exportParameters, out string returnMessage)
        {
            // An empty array sends no parameters, because this call works on the export parameters
            // alone and takes no database alias.
            JsonObject jsonObject = InvokeMethod("GetExportParameterFile",new object[] { });
            exportParameters = (jsonObject.GetString("exportParameters"));
            returnMessage = (jsonObject.GetString("returnMessage"));
            return (jsonObject.GetBool("result"));
        }

        public string GetFirstAvailableCode(string dbAlias, string tableName, string pattern)
        {
            JsonObject jsonObject = InvokeMethod("GetFirstAvailableCode",
                new object[] { "dbAlias", dbAlias, "tableName", tableName, "pattern", pattern });

            return (jsonObject.GetString("result"));
        }

        public string GetFirstAvailableValue(string dbAlias, string tableName, string fieldName, string pattern, int startCode, int suffixLength, System.Collections.Generic.List<string> exclusionList)
        {
            // The exclusion list is serialized to one string by Serializator rather than being
            // sent as an array.
            JsonObject jsonObject = InvokeMethod("GetFirstAvailableValue",
                new object[] { "dbAlias", dbAlias, "fieldName", fieldName, "tableName", tableName, "pattern", pattern, "startCode", startCode, "suffixLength", suffixLength, "exclusionList", Serializator.SerializeString(exclusionList) });

            return (jsonObject.GetString("result"));
        }

        public QUAVORIX.DbHelper.ProviderType GetProviderType(string dbAlias)
        {
            JsonObject jsonObject = InvokeMethod("GetProviderType",
                new object[] { "dbAlias", dbAlias });

            // The server returns the enum name as text. Parsing ignores case, and Enum.Parse
            // throws if the text names no ProviderType member or is null.
            return (QUAVORIX.DbHelper.ProviderType)System.Enum.Parse(typeof(QUAVORIX.DbHelper.ProviderType), jsonObject.GetString("result"), true);
        }

        public void GetRunningServerVersions(out string mainVersion, out QUAVORIX.SharedData.DbData.GenericAdditionalServerVersion[] additionalVersions)
        {
            JsonObject jsonObject = InvokeMethod("GetRunningServerVersions", new object[] { });

            mainVersion = (jsonObject.GetString("mainVersion"));
            // The additional versions are deserialized as an array of
            // GenericAdditionalServerVersion from their own key.
            additionalVersions = (jsonObject.GetObjectArray<QUAVORIX.SharedData.DbData.GenericAdditionalServerVersion>("additionalVersions"));
        }

        public QUAVORIX.SharedData.DbData.TableStructure GetTableStructure(string dbAlias, string tableName)
        {
            JsonObject jsonObject = InvokeMethod("GetTableStructure",
                new object[] { "dbAlias", dbAlias, "tableName", tableName });

            // This reply uses the key tableStructure rather than result.
            return (jsonObject.GetObject<QUAVORIX.SharedData.DbData.TableStructure>("tableStructure"));
        }

        public bool HasDataDefined(string dbAlias, string sql)
        {
            JsonObject jsonObject = InvokeMethod("HasDataDefined",
                new object[] { "dbAlias", dbAlias, "sql", sql });

            return (jsonObject.GetBool("result"));
        }

        public void InsertRecord(string dbAlias, int operatorID, string terminalName, ref QUAVORIX.SharedData.DbData.DbDataRecord @record, bool getID, string authenticatedUser = null)
        {
            JsonObject jsonObject = InvokeMethod("InsertRecord",
                new object[] { "dbAlias", dbAlias, "operatorID", operatorID, "terminalName", terminalName, "record", Serializator.SerializeString(@record), "getID", getID, "authenticatedUser", authenticatedUser });

            // The caller's reference is replaced by the record deserialized from the response, so
            // values set by the server become visible; the instance passed in is not changed in
            // place.
            record = (jsonObject.GetObject<QUAVORIX.SharedData.DbData.DbDataRecord>("record"));
        }

        public bool IsDatabaseReadonly(string dbAlias)
        {
            JsonObject jsonObject = InvokeMethod("IsDatabaseReadonly",
                new object[] { "dbAlias", dbAlias });

            return (jsonObject.GetBool("result"));
        }

        public bool IsRemoteSupportEnabled(string dbAlias, out System.Nullable<System.DateTime> remoteSupportExpiration)
        {
            JsonObject jsonObject = InvokeMethod("IsRemoteSupportEnabled",
                new object[] { "dbAlias", dbAlias });

            // As in EnableRemoteSupportAccess, the expiration may be null. The flag comes from
            // result.
            remoteSupportExpiration = (jsonObject.GetObject<System.Nullable<System.DateTime>>("remoteSupportExpiration"));
            return (jsonObject.GetBool("result"));
        }

        public void SaveConfigurationLog(string dbAlias, string terminalName, byte[] logData, System.DateTime timestamp)
        {
            // logData goes into the array as a raw byte array; converting it for transport is left
            // to InvokeMethod.
            InvokeMethod("SaveConfigurationLog",
                new object[] { "dbAlias", dbAlias, "terminalName", terminalName, "logData", logData, "timestamp", timestamp });
        }

        public byte[] SelectCompactDataset(string dbAlias, string queries)
        {
            JsonObject jsonObject = InvokeMethod("SelectCompactDataset",
                new object[] { "dbAlias", dbAlias, "queries", queries });

            // The payload arrives as a base64 string and is decoded here. Convert.FromBase64String
            // throws FormatException on malformed text and ArgumentNullException on null.
            return (Convert.FromBase64String(jsonObject.GetString("result")));
        }

        public System.Data.DataTable SelectDataTable(string dbAlias, string sqlStatement)
        {
            JsonObject jsonObject = InvokeMethod("SelectDataTable",
                new object[] { "dbAlias", dbAlias, "sqlStatement", sqlStatement });

            // The table is read under the key datatable through GetDataTable.
            return (jsonObject.GetDataTable("datatable"));
        }

        public int SelectNextval(string dbAlias, string tableName)
        {
            JsonObject jsonObject = InvokeMethod("SelectNextval",
                new object[] { "dbAlias", dbAlias, "tableName", tableName });

            return (jsonObject.GetInt("result"));
        }

        public int[] SelectNextvalGivenSeqNum(string dbAlias, string tableName, int sequenceNum)
        {
            JsonObject jsonObject = InvokeMethod("SelectNextvalGivenSeqNum",
                new object[] { "dbAlias", dbAlias, "tableName", tableName, "sequenceNum", sequenceNum });

            // The sequence numbers arrive as strings, so each is parsed in turn. For example,
            // ["17", "18"] becomes [17, 18], an empty array gives an empty result, and a
            // non-numeric entry makes int.Parse throw FormatException.
            string[] consts = jsonObject.GetStringArray("result");
            int[] ret = new int[consts.Length];
            for (int cnt = 0; cnt < consts.Length; cnt++)
            {
                ret[cnt] = int.Parse(consts[cnt]);
            }
            return ret;
        }

        public QUAVORIX.SharedData.DbData.DbDataRecord SelectRecord(string dbAlias, string sql)
        {
            JsonObject jsonObject = InvokeMethod("SelectRecord",
                new object[] { "dbAlias", dbAlias, "sql", sql });

            // The record is deserialized from result; what an empty query returns depends on that
            // deserialization.
            return (jsonObject.GetObject<QUAVORIX.SharedData.DbData.DbDataRecord>("result"));
        }

        public QUAVORIX.SharedData.DbData.DbDataTable SelectTable(string dbAlias, string sql, string tableName, bool clearOriginalValues)
        {
            JsonObject jsonObject = InvokeMethod("SelectTable",
                new object[] { "dbAlias", dbAlias, "sql", sql, "tableName", tableName, "clearOriginalValues", clearOriginalValues });

            // clearOriginalValues is only forwarded; the table returned in result is deserialized
            // as the server built it.
            return (jsonObject.GetObject<QUAVORIX.SharedData.DbData.DbDataTable>("result"));
        }

        public bool SetExportParameterFile(string exportParameters, out string returnMessage)
        {
            // Like GetExportParameterFile, this takes no database alias. Success and message come
            // back separately.
            JsonObject jsonObject = InvokeMethod("SetExportParameterFile",
                new object[] { "exportParameters", exportParameters });

            returnMessage = (jsonObject.GetString("returnMessage"));
            return (jsonObject.GetBool("result"));
        }

        public void SyncSequences(string dbAlias)
        {
            // Only the alias is sent and nothing is read back.
            InvokeMethod("SyncSequences",
                new object[] { "dbAlias", dbAlias });
        }

        public bool TableExists(string dbAlias, string tableName)
        {
            JsonObject jsonObject = InvokeMethod("TableExists",
                new object[] { "dbAlias", dbAlias, "tableName", tableName });

            return (jsonObject.GetBool("result"));
        }

        public void UpdateCompressedTable(string dbAlias, int operatorID, string terminalName, byte[] table, string authenticatedUser = null)
        {
            // The compressed table is sent as raw bytes, unlike UpdateTable, which serializes a
            // DbDataTable to a string first.
            InvokeMethod("UpdateCompressedTable",
                new object[] { "dbAlias", dbAlias, "operatorID", operatorID, "terminalName", terminalName, "table", table, "authenticatedUser", authenticatedUser });
        }

        public void UpdateRecord(string dbAlias, int operatorID, string terminalName, ref QUAVORIX.SharedData.DbData.DbDataRecord @record, string authenticatedUser = null)
        {
            JsonObject jsonObject = InvokeMethod("UpdateRecord",
                new object[] { "dbAlias", dbAlias, "operatorID", operatorID, "terminalName", terminalName, "record", Serializator.SerializeString(@record), "authenticatedUser", authenticatedUser });

            // As in InsertRecord, the ref parameter is swapped for the record the server sends
            // back.
            record = (jsonObject.GetObject<QUAVORIX.SharedData.DbData.DbDataRecord>("record"));
        }

        public void UpdateTable(string dbAlias, int operatorID, string terminalName, QUAVORIX.SharedData.DbData.DbDataTable table, string authenticatedUser = null)
        {
            // The table is serialized to a string, and the response is not read.
            InvokeMethod("UpdateTable",
                new object[] { "dbAlias", dbAlias, "operatorID", operatorID, "terminalName", terminalName, "table", Serializator.SerializeString(table), "authenticatedUser", authenticatedUser });
        }

        public (bool ok, Guid handShake, string terminalName) IntroduceMyself(string dbAlias, string jsonBadgeId)
        {
            JsonObject jsonObject = InvokeMethod("IntroduceMyself",
                new object[] { "dbAlias", dbAlias, "jsonBadgeId", jsonBadgeId });

            // A null or empty handShake maps to Guid.Empty; any other text goes to the Guid
            // constructor, which throws FormatException if the text is not in a GUID format.
            string handShake = jsonObject.GetString("handShake");
            return (jsonObject.GetBool("ok"), string.IsNullOrEmpty(handShake) ? Guid.Empty : new Guid(handShake), jsonObject.GetString("terminalName"));
        }

        public (bool canAccessDatadase, string dbAlias) Ping(string dbAlias)
        {
            JsonObject jsonObject = InvokeMethod("Ping",
                new object[] { "dbAlias", dbAlias });

            // The key text canAccessDatadase matches the tuple element name and must match the key
            // the server writes. The alias read back comes from the response, not from the
            // argument.
            return (jsonObject.GetBool("canAccessDatadase"), jsonObject.GetString("dbAlias"));
        }
    }
}
