using System;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Admin.Server;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.SharedData.DbData;
using DbAccess = QUAVORIX.Admin.Server.DbAccess;

namespace QUAVORIX.ServerService
{
    /// <summary>
    /// Serves the Admin's DbAccess over JSON-RPC (the Admin's jhttp://, /QUAVORIX.AdminRPC/): each
    /// call of 117's JsonDbAccess, with the parameter names it sends and the answer members it reads.
    /// </summary>
    public class AdminDbAccessJsonRpc : JsonRpcListener
    {
        private readonly DbAccess service;

        public AdminDbAccessJsonRpc(string serviceUrl, int minPoolThreads, int maxPoolThreads, DbAccess service)
            : base(serviceUrl, minPoolThreads, maxPoolThreads)
        {
            this.service = service;
        }

        protected override void ManageRequest(string methodName, JsonObject p, out JsonSerializer jsonAnswer, out byte[] binaryAnswer)
        {
            jsonAnswer = new JsonSerializer();
            binaryAnswer = null;

            string dbAlias = p.ContainsField("dbAlias") ? p.GetString("dbAlias") : null;
            string authenticatedUser = p.ContainsField("authenticatedUser") ? p.GetString("authenticatedUser") : null;

            switch (methodName)
            {
            case "ApplyKeySchedulings":
                {
                    this.service.ApplyKeySchedulings(dbAlias, p.GetDateTime("toDate"), p.GetInt("operatorID"), p.GetString("terminalName"), authenticatedUser);
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "ApplyPriceModifications":
                {
                    this.service.ApplyPriceModifications(dbAlias, p.GetDateTime("toDate"), p.GetInt("operatorID"), p.GetString("terminalName"), authenticatedUser);
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "ApplyRegionCurrencies":
                {
                    this.service.ApplyRegionCurrencies(dbAlias, p.GetDateTime("toDate"), p.GetInt("operatorID"), p.GetString("terminalName"), authenticatedUser);
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "DeleteRecord":
                {
                    int result = this.service.DeleteRecord(dbAlias, p.GetInt("operatorID"), p.GetString("terminalName"), this.Deserialize<DbDataRecord>(p.GetString("serializedRecord")), authenticatedUser);
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "DisableRemoteSupportAccess":
                {
                    this.service.DisableRemoteSupportAccess(dbAlias);
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "EnableRemoteSupportAccess":
                {
                    DateTime? remoteSupportExpiration;
                    this.service.EnableRemoteSupportAccess(dbAlias, p.GetInt("numHours"), out remoteSupportExpiration);
                    jsonAnswer.WriteObjectPairs("result", "remoteSupportExpiration", Serialize(remoteSupportExpiration));
                    break;
                }
            case "ExecuteScalar":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(this.service.ExecuteScalar(dbAlias, p.GetString("sql"))));
                    break;
                }
            case "ExecuteSql":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.ExecuteSql(dbAlias, p.GetString("sql")));
                    break;
                }
            case "ExportDatabase":
                {
                    byte[] zippedOutputData;
                    string returnMessage;
                    int tablesExported;
                    bool result = this.service.ExportDatabase(dbAlias, p.GetBool("sendSupportEmails"), out zippedOutputData, out returnMessage, out tablesExported);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "zippedOutputData", zippedOutputData, "returnMessage", returnMessage, "tablesExported", tablesExported);
                    break;
                }
            case "ExportDatabaseFilterDate":
                {
                    byte[] zippedOutputData;
                    string returnMessage;
                    int tablesExported;
                    bool result = this.service.ExportDatabaseFilterDate(dbAlias, p.GetBool("sendSupportEmails"), p.GetDateTime("filterDateFrom"), p.GetDateTime("filterDateTo"), p.GetString("shopIDList"),
                        out zippedOutputData, out returnMessage, out tablesExported);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "zippedOutputData", zippedOutputData, "returnMessage", returnMessage, "tablesExported", tablesExported);
                    break;
                }
            case "GetCompressedLookupValues":
                {
                    bool partialData;
                    int numRecords;
                    byte[] result = this.service.GetCompressedLookupValues(dbAlias, p.GetString("sql"), p.GetInt("maxRecords"), out partialData, out numRecords);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "partialData", partialData, "numRecords", numRecords);
                    break;
                }
            case "GetExportParameterFile":
                {
                    string exportParameters;
                    string returnMessage;
                    bool result = this.service.GetExportParameterFile(out exportParameters, out returnMessage);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "exportParameters", exportParameters, "returnMessage", returnMessage);
                    break;
                }
            case "GetFirstAvailableCode":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.GetFirstAvailableCode(dbAlias, p.GetString("tableName"), p.GetString("pattern")));
                    break;
                }
            case "GetFirstAvailableValue":
                {
                    string result = this.service.GetFirstAvailableValue(dbAlias, p.GetString("tableName"), p.GetString("fieldName"), p.GetString("pattern"), p.GetInt("startCode"), p.GetInt("suffixLength"),
                        this.Deserialize<List<string>>(p.GetString("exclusionList")));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "GetProviderType":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.GetProviderType(dbAlias));
                    break;
                }
            case "GetRunningServerVersions":
                {
                    string mainVersion;
                    GenericAdditionalServerVersion[] additionalVersions;
                    this.service.GetRunningServerVersions(out mainVersion, out additionalVersions);
                    jsonAnswer.WriteObjectPairs("result", "mainVersion", mainVersion, "additionalVersions", SerializeArray(additionalVersions ?? new GenericAdditionalServerVersion[0]));
                    break;
                }
            case "GetTableStructure":
                {
                    jsonAnswer.WriteObjectPairs("result", "tableStructure", Serialize(this.service.GetTableStructure(dbAlias, p.GetString("tableName"))));
                    break;
                }
            case "HasDataDefined":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.HasDataDefined(dbAlias, p.GetString("sql")));
                    break;
                }
            case "InsertRecord":
                {
                    DbDataRecord record = this.Deserialize<DbDataRecord>(p.GetString("record"));
                    this.service.InsertRecord(dbAlias, p.GetInt("operatorID"), p.GetString("terminalName"), ref record, p.GetBool("getID"), authenticatedUser);
                    jsonAnswer.WriteObjectPairs("result", "record", Serialize(record));
                    break;
                }
            case "IsDatabaseReadonly":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.IsDatabaseReadonly(dbAlias));
                    break;
                }
            case "IsRemoteSupportEnabled":
                {
                    DateTime? remoteSupportExpiration;
                    bool result = this.service.IsRemoteSupportEnabled(dbAlias, out remoteSupportExpiration);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "remoteSupportExpiration", Serialize(remoteSupportExpiration));
                    break;
                }
            case "SaveConfigurationLog":
                {
                    this.service.SaveConfigurationLog(dbAlias, p.GetString("terminalName"), p.GetBytes("logData"), p.GetDateTime("timestamp"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "SelectCompactDataset":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.SelectCompactDataset(dbAlias, p.GetString("queries")));
                    break;
                }
            case "SelectDataTable":
                {
                    DataTable result = this.service.SelectDataTable(dbAlias, p.GetString("sqlStatement"));
                    jsonAnswer.WriteObjectPairs("result", "datatable", result);
                    break;
                }
            case "SelectNextval":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.SelectNextval(dbAlias, p.GetString("tableName")));
                    break;
                }
            case "SelectNextvalGivenSeqNum":
                {
                    int[] result = this.service.SelectNextvalGivenSeqNum(dbAlias, p.GetString("tableName"), p.GetInt("sequenceNum"));
                    jsonAnswer.WriteObjectPairs("result", "result", Array.ConvertAll(result, i => i.ToString()));
                    break;
                }
            case "SelectRecord":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(this.service.SelectRecord(dbAlias, p.GetString("sql"))));
                    break;
                }
            case "SelectTable":
                {
                    DbDataTable result = this.service.SelectTable(dbAlias, p.GetString("sql"), p.GetString("tableName"), p.GetBool("clearOriginalValues"));
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(result));
                    break;
                }
            case "SetExportParameterFile":
                {
                    string returnMessage;
                    bool result = this.service.SetExportParameterFile(p.GetString("exportParameters"), out returnMessage);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "returnMessage", returnMessage);
                    break;
                }
            case "SyncSequences":
                {
                    this.service.SyncSequences(dbAlias);
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "TableExists":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.TableExists(dbAlias, p.GetString("tableName")));
                    break;
                }
            case "UpdateCompressedTable":
                {
                    this.service.UpdateCompressedTable(dbAlias, p.GetInt("operatorID"), p.GetString("terminalName"), p.GetBytes("table"), authenticatedUser);
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "UpdateRecord":
                {
                    DbDataRecord record = this.Deserialize<DbDataRecord>(p.GetString("record"));
                    this.service.UpdateRecord(dbAlias, p.GetInt("operatorID"), p.GetString("terminalName"), ref record, authenticatedUser);
                    jsonAnswer.WriteObjectPairs("result", "record", Serialize(record));
                    break;
                }
            case "UpdateTable":
                {
                    this.service.UpdateTable(dbAlias, p.GetInt("operatorID"), p.GetString("terminalName"), this.Deserialize<DbDataTable>(p.GetString("table")), authenticatedUser);
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "IntroduceMyself":
                {
                    var result = this.service.IntroduceMyself(dbAlias, p.GetString("jsonBadgeId"));
                    jsonAnswer.WriteObjectPairs("result", "ok", result.ok, "handShake", result.handShake, "terminalName", result.terminalName);
                    break;
                }
            case "Ping":
                {
                    var result = this.service.Ping(dbAlias);
                    jsonAnswer.WriteObjectPairs("result", "canAccessDatadase", result.canAccessDatadase, "dbAlias", result.dbAlias);
                    break;
                }
            default:
                {
                    throw new ArgumentException("Invalid method name " + methodName);
                }
            }
        }
    }
}
