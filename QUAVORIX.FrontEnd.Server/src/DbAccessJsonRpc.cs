/*
 * Serves a DbAccess service over JSON-RPC. ManageRequest overrides the JsonRpcListener hook: it
 * takes a method name and a parsed JsonObject of parameters, reads the shared dbAlias and tillID
 * fields, and dispatches on the exact method name to one DbAccess call. Each case reads its own
 * arguments from the parameter object, converting Base64 strings, enum names and nested serialized
 * objects as needed. Most cases write a JSON answer through WriteObjectPairs, while Snapshot,
 * CustomSnapshot and ProcessSnapshot return raw bytes in binaryAnswer. The only state is the
 * DbAccess instance given at construction, used by every case, and unknown method names raise
 * ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Collections.Specialized;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate.Shared.Models;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.FrontEnd.DataClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Serialization.JSONs;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// Adapter between the JSON-RPC listener and DbAccess that keeps no per-request state, so each
    /// answer depends only on the method name, its parameters and what the service returns.
    /// </summary>
    public class DbAccessJsonRpc : JsonRpcListener
    {
        /// <summary>
        /// Target of every dispatched call, assigned once in the constructor and readonly
        /// afterwards. A null service passes the constructor and only fails, with
        /// NullReferenceException, at the first request that reaches a named case.
        /// </summary>
        private readonly DbAccess service;

        /// <summary>
        /// The URL and the two thread-pool bounds go straight to the JsonRpcListener base
        /// constructor; only the service reference is kept here.
        /// </summary>
        public DbAccessJsonRpc(string serviceUrl, int minPoolThreads, int maxPoolThreads, DbAccess service)
            : base(serviceUrl, minPoolThreads, maxPoolThreads)
        {
            this.service = service;
        }

        /// <summary>
        /// Both out values must be assigned on return: jsonAnswer holds the reply for most methods,
        /// and binaryAnswer holds raw bytes for the three byte-only snapshot cases. Exceptions from
        /// reading parameters or from the service are not caught here, so they propagate to whoever
        /// invoked this override.
        /// </summary>
        protected override void ManageRequest(string methodName, JsonObject p, out JsonSerializer jsonAnswer, out byte[] binaryAnswer)
        {
            // Both out parameters get values before the switch, so each case only sets what it
            // returns. Cases that fill binaryAnswer leave this serializer empty, and JSON cases
            // leave binaryAnswer null.
            jsonAnswer = new JsonSerializer();
            binaryAnswer = null;

            // dbAlias and tillID are read once for every request, even for methods that ignore
            // them such as GetServerDate. An absent dbAlias becomes null and an absent tillID
            // becomes 0, and both are passed to the service unchanged.
            string dbAlias = p.ContainsField("dbAlias") ? p.GetString("dbAlias") : null;
            int tillID = p.ContainsField("tillID") ? p.GetInt("tillID") : 0;

            // A C# switch on a string compares ordinally, so method names must match case exactly;
            // for example "savetransaction" falls to the default case and throws.
            switch(methodName)
            {
            // The "data" field is read as a string and Base64-decoded here, so a malformed Base64
            // string throws FormatException before the service is called. SaveTransaction2 reads
            // the same key with GetBytes instead.
            case "SaveTransaction":
                {
                    InsertResult result = this.service.SaveTransaction(dbAlias, Convert.FromBase64String(p.GetString("data")), p.GetBool("isOffline"));
                    // WriteObjectPairs is called with the name "result" and then alternating keys
                    // and values; here the InsertResult goes under the key "result". Every JSON
                    // case below follows this argument layout.
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            // Uses the same manual Base64 decoding of "data" as SaveTransaction, but takes no
            // offline flag.
            case "SaveWithdrawalTransaction":
                {
                    InsertResult result = this.service.SaveWithdrawalTransaction(dbAlias, Convert.FromBase64String(p.GetString("data")));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            // Takes no parameters, so the dbAlias and tillID read above go unused.
            // GetDatabaseDate, by contrast, asks the database named by dbAlias.
            case "GetServerDate":
                {
                    DateTime serverDate = this.service.GetServerDate();
                    jsonAnswer.WriteObjectPairs("result", "serverDate", serverDate);
                    break;
                }
            case "GetDatabaseDate":
                {
                    DateTime databaseDate = this.service.GetDatabaseDate(dbAlias);
                    jsonAnswer.WriteObjectPairs("result", "databaseDate", databaseDate);
                    break;
                }
            // The reply is the raw byte array alone: nothing is written to jsonAnswer, so the
            // empty serializer created at the top is what accompanies the bytes.
            case "Snapshot":
                {
                    binaryAnswer = this.service.Snapshot(p.GetObject<SnapshotRequest>("request"));
                    break;
                }
            case "CustomSnapshot":
                {
                    binaryAnswer = this.service.CustomSnapshot(p.GetObject<CustomSnapshotRequest>("request"));
                    break;
                }
            // Unlike Snapshot, the bytes travel inside the JSON answer under "byteArray". This is
            // because the reply must also carry the last sequence number reported through the out
            // parameter, and binaryAnswer holds only one byte array.
            case "DeltaSnapshot":
                {
                    long deltaDbLastSequence;
                    byte[] data = this.service.DeltaSnapshot(p.GetObject<DeltaSnapshotRequest>("request"), out deltaDbLastSequence);
                    jsonAnswer.WriteObjectPairs("result", "byteArray", data, "deltaDbLastSequence", deltaDbLastSequence);
                    break;
                }
            // Passes the shared tillID plus the till's offline and invalid transaction counts and
            // a timestamp, and writes the returned DataSet whole under "dataset". SendTillAlive
            // takes the same four values but returns nothing.
            case "GetServerPushEvents":
                {
                    DataSet ds = this.service.GetServerPushEvents(dbAlias, tillID, p.GetInt("numOfflineTransactions"), p.GetInt("numInvalidTransactions"), p.GetDateTime("timestamp"));
                    jsonAnswer.WriteObjectPairs("result", "dataset", ds);
                    break;
                }
            // Service methods with no return value still call WriteObjectPairs with only the name
            // "result", so the JSON reply carries no values.
            case "DeleteExecFunctionRecord":
                {
                    this.service.DeleteExecFunctionRecord(dbAlias, p.GetInt("recordID"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            // The record arrives as a string under "record" and is turned into a LocalDBClassBase
            // by the listener's Deserialize. InsertRecordTrace reads the same key with GetObject
            // instead, so the two expect differently shaped payloads.
            case "InsertRecord":
                {
                    int inserted = this.service.InsertRecord(dbAlias, this.Deserialize<LocalDBClassBase>(p.GetString("record")), p.GetBool("nonStandardFields"));
                    jsonAnswer.WriteObjectPairs("result", "inserted", inserted);
                    break;
                }
            // Reads the record from "serializedRecord", not from "record" as InsertRecord does.
            case "InsertComplexRecord":
                {
                    int[] inserted = this.service.InsertComplexRecord(dbAlias, this.Deserialize<DbComplexRecord>(p.GetString("serializedRecord")), p.GetBool("nonStandardFields"));
                    // The int[] from the service is sent as strings: {12, 7} becomes {"12", "7"}.
                    // A null array from the service would make Array.ConvertAll throw
                    // ArgumentNullException.
                    jsonAnswer.WriteObjectPairs("result", "inserted", Array.ConvertAll(inserted, i => i.ToString()));
                    break;
                }
            case "InsertRecordCheckDuplicated":
                {
                    // id is filled by the service's out parameter and returned under the
                    // upper-case key "ID" next to the boolean; InsertPresenceOperation writes its
                    // id under lower-case "id".
                    int id;
                    bool res = this.service.InsertRecordCheckDuplicated(dbAlias, this.Deserialize<LocalDBClassBase>(p.GetString("serializedRecord")), out id);
                    jsonAnswer.WriteObjectPairs("result", "result", res, "ID", id);
                    break;
                }
            // Decodes the record from "serializedRecord" like the other record cases and forwards
            // nonStandardFields. DeleteRecord and InsertRecordCheckDuplicated take no such flag.
            case "UpdateRecord":
                {
                    bool result = this.service.UpdateRecord(dbAlias, this.Deserialize<LocalDBClassBase>(p.GetString("serializedRecord")), p.GetBool("nonStandardFields"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "DeleteRecord":
                {
                    bool result = this.service.DeleteRecord(dbAlias, this.Deserialize<LocalDBClassBase>(p.GetString("serializedRecord")));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            // Identifies the till only by the shared tillID. LoginOperator additionally needs
            // operatorID and a timestamp.
            case "LogoutOperator":
                {
                    this.service.LogoutOperator(dbAlias, tillID);
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "LoginOperator":
                {
                    this.service.LoginOperator(dbAlias, p.GetInt("operatorID"), tillID, p.GetDateTime("timestamp"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            // Here "data" is read with GetBytes rather than Base64-decoded by hand as in
            // SaveTransaction, so the wire format of this field depends on GetBytes.
            case "SaveMasterDetail":
                {
                    InsertResult result = this.service.SaveMasterDetail(dbAlias, p.GetBytes("data"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            // The log bytes come through GetBytes together with the program version string and a
            // timestamp, and the answer carries no values.
            case "SaveConfigurationLog":
                {
                    this.service.SaveConfigurationLog(dbAlias, tillID, p.GetString("programVersion"), p.GetBytes("logData"), p.GetDateTime("timestamp"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "GetShifts":
                {
                    DbShift[] shifts;
                    // Enum.Parse with ignoreCase true accepts any casing of a member name and also
                    // numeric strings. A string that is neither throws ArgumentException before
                    // the service is called.
                    this.service.GetShifts(dbAlias, p.GetInt("shopID"), tillID, (DbShift.ClosingType)Enum.Parse(typeof(DbShift.ClosingType), p.GetString("primaryClosingType"), true), out shifts);
                    // The out array goes through SerializeArray before it is written, as with the
                    // other Db* arrays returned below.
                    jsonAnswer.WriteObjectPairs("result", "shifts", SerializeArray(shifts));
                    break;
                }
            case "InsertShift":
                {
                    DbShift shift = p.GetObject<DbShift>("shift");
                    bool openingDateUpdated;
                    // shift is passed by ref and serialized only after the call, so any change the
                    // service makes to it reaches the client; openingDateUpdated comes back
                    // through the out flag.
                    this.service.InsertShift(dbAlias, ref shift, out openingDateUpdated);
                    jsonAnswer.WriteObjectPairs("result", "shift", Serialize(shift), "openingDateUpdated", openingDateUpdated);
                    break;
                }
            // Same request and reply shape as InsertShift; only the service method differs.
            case "UpdateShift":
                {
                    DbShift shift = p.GetObject<DbShift>("shift");
                    bool openingDateUpdated;
                    this.service.UpdateShift(dbAlias, ref shift, out openingDateUpdated);
                    jsonAnswer.WriteObjectPairs("result", "shift", Serialize(shift), "openingDateUpdated", openingDateUpdated);
                    break;
                }
            case "SelectDataTable":
                {
                    // The "sql" string goes to the service as given, and the whole DataTable
                    // result is written under "datatable".
                    DataTable result = this.service.SelectDataTable(dbAlias, p.GetString("sql"));
                    jsonAnswer.WriteObjectPairs("result", "datatable", result);
                    break;
                }
            case "SelectDataTableWithPaging":
                {
                    // pageInitialRow and queryPageSize are passed through unchanged; the paging
                    // itself happens in the service.
                    DataTable result = this.service.SelectDataTableWithPaging(dbAlias, p.GetString("sql"), p.GetInt("pageInitialRow"), p.GetInt("queryPageSize"));
                    jsonAnswer.WriteObjectPairs("result", "datatable", result);
                    break;
                }
            case "GetLastPresenceOperation":
                {
                    DbPresenceOperation presenceOperation = this.service.GetLastPresenceOperation(dbAlias, p.GetInt("operatorID"));
                    // The single object is wrapped with Serialize before it is written, so the
                    // client receives it in that serialized form under "presenceOperation".
                    jsonAnswer.WriteObjectPairs("result", "presenceOperation", Serialize(presenceOperation));
                    break;
                }
            case "GetLastCountersForTill":
                {
                    // A fresh LocalCountersData is created and passed by ref for the service to
                    // fill. The boolean and the counters are written together, so the counters are
                    // sent whatever the boolean is.
                    LocalCountersData lastCounters = new LocalCountersData();
                    bool result = this.service.GetLastCountersForTill(dbAlias, tillID, ref lastCounters);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "lastCounters", Serialize(lastCounters));
                    break;
                }
            case "CreateCreditCard":
                {
                    DbCreditCard creditCard = this.service.CreateCreditCard(dbAlias, p.GetString("cardIdentifier"), p.GetString("cardNumber"));
                    jsonAnswer.WriteObjectPairs("result", "creditCard", Serialize(creditCard));
                    break;
                }
            case "IncrementProductionCenterOrderNum":
                {
                    // The order number comes back from the service as a string, not an int, and is
                    // written as it is.
                    string orderNum = this.service.IncrementProductionCenterOrderNum(dbAlias, p.GetInt("productionCenterID"));
                    jsonAnswer.WriteObjectPairs("result", "orderNum", orderNum);
                    break;
                }
            case "GetPricesByArticleID":
                {
                    DbPrice[] prices;
                    // roundFactor is read as decimal and bookkeepingDate as DateTime. The prices
                    // arrive through the out parameter rather than the return value.
                    this.service.GetPricesByArticleID(dbAlias, p.GetInt("articleID"), p.GetInt("priceLevelID"), p.GetInt("shopID"), p.GetString("visibilityList"), p.GetDateTime("bookkeepingDate"), p.GetDecimal("roundFactor"), out prices);
                    jsonAnswer.WriteObjectPairs("result", "prices", SerializeArray(prices));
                    break;
                }
            case "GetArticlesByCode":
                {
                    // tillDate is optional here: without it the server's DateTime.Today is used,
                    // which is the server's local date at midnight. GetPartialDBArticleData, by
                    // contrast, always reads tillDate.
                    DbArticle[] articles = this.service.GetArticlesByCode(dbAlias, p.GetString("articleCode"), p.GetString("regionsList"), p.GetInt("shopID"), p.GetString("visibilityList"), p.ContainsField("tillDate") ? p.GetDateTime("tillDate") : DateTime.Today);
                    jsonAnswer.WriteObjectPairs("result", "articles", SerializeArray(articles));
                    break;
                }
            case "GetArticleByID":
                {
                    DbArticle article = this.service.GetArticleByID(dbAlias, p.GetInt("articleID"));
                    jsonAnswer.WriteObjectPairs("result", "article", Serialize(article));
                    break;
                }
            case "GetArticleCodeByID":
                {
                    string articleCode = this.service.GetArticleCodeByID(dbAlias, p.GetInt("articleID"));
                    jsonAnswer.WriteObjectPairs("result", "articleCode", articleCode);
                    break;
                }
            case "GetTillCount":
                {
                    // tillType is read as a plain int, with no enum parsing, unlike the closing
                    // type in GetShifts.
                    int tillCount = this.service.GetTillCount(dbAlias, p.GetInt("tillType"));
                    jsonAnswer.WriteObjectPairs("result", "tillCount", tillCount);
                    break;
                }
            case "GetRegion":
                {
                    // countryID and stateCode are both read as ints, and the region comes back as
                    // an int under "regionID".
                    int regionID = this.service.GetRegion(dbAlias, p.GetInt("countryID"), p.GetInt("stateCode"));
                    jsonAnswer.WriteObjectPairs("result", "regionID", regionID);
                    break;
                }
            case "GetRegionTree":
                {
                    // The region tree is returned as an array built from the given regionID and
                    // serialized with SerializeArray.
                    DbRegion[] regionTree = this.service.GetRegionTree(dbAlias, p.GetInt("regionID"));
                    jsonAnswer.WriteObjectPairs("result", "regionTree", SerializeArray(regionTree));
                    break;
                }
            case "GetCustomerAndSuspensionByCardNum":
                {
                    byte[] customerSuspension;
                    int suspensionShopID;
                    // Three values leave the service: the customer as the return value, and the
                    // suspended transaction bytes plus the shop of that suspension through out
                    // parameters. All three go back in one answer, with the bytes written
                    // unserialized.
                    DbCustomer customer = this.service.GetCustomerAndSuspensionByCardNum(dbAlias, p.GetString("cardNum"), p.GetInt("shopID"), p.GetString("visibilityList"), out customerSuspension, out suspensionShopID);
                    jsonAnswer.WriteObjectPairs("result", "customer", Serialize(customer), "suspendedTransaction", customerSuspension, "suspensionShopID", suspensionShopID);
                    break;
                }
            case "GetCustomerByCardNum":
                {
                    DbCustomer customer = this.service.GetCustomerByCardNum(dbAlias, p.GetString("cardNum"));
                    jsonAnswer.WriteObjectPairs("result", "customer", Serialize(customer));
                    break;
                }
            case "GetCustomerByID":
                {
                    DbCustomer customer = this.service.GetCustomerByID(dbAlias, p.GetInt("customerID"));
                    jsonAnswer.WriteObjectPairs("result", "customer", Serialize(customer));
                    break;
                }
            case "GetCustomersByDescription":
                {
                    // Returns code/description pairs. GetCustomerDetailsByDescription takes
                    // identical parameters but returns full DbCustomer objects.
                    DbCodeDescription[] codeDescriptions = this.service.GetCustomersByDescription(dbAlias, p.GetString("description"), p.GetBool("includeNoManualInput"), p.GetString("visibilityList"));
                    jsonAnswer.WriteObjectPairs("result", "codeDescriptions", SerializeArray(codeDescriptions));
                    break;
                }
            case "GetCustomerDetailsByDescription":
                {
                    DbCustomer[] customers = this.service.GetCustomerDetailsByDescription(dbAlias, p.GetString("description"), p.GetBool("includeNoManualInput"), p.GetString("visibilityList"));
                    jsonAnswer.WriteObjectPairs("result", "customers", SerializeArray(customers));
                    break;
                }
            case "GetCostCentersByDescription":
                {
                    // Reads the shop under "shopId", unlike the "shopID" key used by
                    // GetArticlesByCode and other cases, so clients must send the key as spelled
                    // here.
                    DbCodeDescription[] codeDescriptions = this.service.GetCostCentersByDescription(dbAlias, p.GetString("description"), p.GetInt("shopId"));
                    jsonAnswer.WriteObjectPairs("result", "codeDescriptions", SerializeArray(codeDescriptions));
                    break;
                }
            case "GetSubsidyPassagesSpent":
                {
                    // numPassages and amountSpent are read from the request and passed by ref. The
                    // client's values are therefore the starting values, and whatever the service
                    // leaves in them is returned.
                    int numPassages = p.GetInt("numPassages");
                    decimal amountSpent = p.GetDecimal("amountSpent");
                    this.service.GetSubsidyPassagesSpent(dbAlias, p.GetInt("subsidyID"), p.GetString("cardNum"), p.GetDateTime("startDate"), ref numPassages, ref amountSpent);
                    jsonAnswer.WriteObjectPairs("result", "numPassages", numPassages, "amountSpent", amountSpent);
                    break;
                }
            case "GetSubsidyPassagesSpentInTimeSlot":
                {
                    int numPassages = p.GetInt("numPassages");
                    decimal amountSpent = p.GetDecimal("amountSpent");
                    // Uses the same ref handling as GetSubsidyPassagesSpent, with a window given
                    // by two integer values, startTimeSeconds and endTimeSeconds.
                    this.service.GetSubsidyPassagesSpentInTimeSlot(dbAlias, p.GetInt("subsidyID"), p.GetString("cardNum"), p.GetDateTime("startDate"), p.GetInt("startTimeSeconds"), p.GetInt("endTimeSeconds"), ref numPassages, ref amountSpent);
                    jsonAnswer.WriteObjectPairs("result", "numPassages", numPassages, "amountSpent", amountSpent);
                    break;
                }
            case "InsertUpdatePrintJob":
                {
                    // The job payload is the string under "xmlData", forwarded with the shared
                    // tillID, the transaction number and both dates.
                    this.service.InsertUpdatePrintJob(dbAlias, p.GetString("xmlData"), p.GetDateTime("transactionDate"), tillID, p.GetInt("transNum"), p.GetDateTime("bookkeepingDate"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "InsertUpdateSerializedData":
                {
                    // Same parameters as InsertUpdatePrintJob except bookkeepingDate.
                    this.service.InsertUpdateSerializedData(dbAlias, p.GetString("xmlData"), p.GetDateTime("transactionDate"), tillID, p.GetInt("transNum"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "GetNotCountedShifts":
                {
                    // "level" is parsed into DbShift.ShiftLevel with the same case-insensitive
                    // Enum.Parse rules as GetShifts.
                    DbShift[] shifts = this.service.GetNotCountedShifts(dbAlias, (DbShift.ShiftLevel)Enum.Parse(typeof(DbShift.ShiftLevel), p.GetString("level"), true), p.GetInt("operatorID"), p.GetInt("shopID"));
                    jsonAnswer.WriteObjectPairs("result", "shifts", SerializeArray(shifts));
                    break;
                }
            case "CheckActiveOperatorsInShift":
                {
                    int operators = this.service.CheckActiveOperatorsInShift(dbAlias, p.GetDateTime("openingDate"), tillID, p.GetInt("currentOperatorID"));
                    jsonAnswer.WriteObjectPairs("result", "operators", operators);
                    break;
                }
            case "ResumeSuspendedCustomerTransaction":
                {
                    int shopID = p.GetInt("shopID");
                    // shopID is passed by ref, so the shop value the service leaves is returned
                    // next to the suspended bytes; the client's shopID is only the starting value.
                    byte[] suspendedCustomerTransaction = this.service.ResumeSuspendedCustomerTransaction(dbAlias, p.GetString("cardNum"), ref shopID);
                    jsonAnswer.WriteObjectPairs("result", "result", suspendedCustomerTransaction, "shopID", shopID);
                    break;
                }
            case "GetSuspendedCustomerTransactions":
                {
                    // The jagged byte array is written directly, without SerializeArray.
                    byte[][] result = this.service.GetSuspendedCustomerTransactions(dbAlias, p.GetInt("shopID"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "SuspendCustomerTransaction":
                {
                    this.service.SuspendCustomerTransaction(dbAlias, p.GetString("cardNum"), p.GetBytes("transData"), p.GetInt("shopID"), p.GetDateTime("timestamp"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "ClearSuspendedCustomer":
                {
                    bool suspendedCustomerTransaction = this.service.ClearSuspendedCustomer(dbAlias, p.GetString("cardNum"), p.GetInt("shopID"));
                    jsonAnswer.WriteObjectPairs("result", "result", suspendedCustomerTransaction);
                    break;
                }
            case "GetMaxAutomaticCardNumber":
                {
                    string cardNum = this.service.GetMaxAutomaticCardNumber(dbAlias);
                    jsonAnswer.WriteObjectPairs("result", "cardNum", cardNum);
                    break;
                }
            case "GetLogInfo":
                {
                    // logDays and deleteOldLogs are forwarded together with the table name, and
                    // the returned DataTable is written under "datatable".
                    DataTable dt = this.service.GetLogInfo(dbAlias, tillID, p.GetString("tableName"), p.GetInt("logDays"), p.GetBool("deleteOldLogs"));
                    jsonAnswer.WriteObjectPairs("result", "datatable", dt);
                    break;
                }
            case "GetLogSize":
                {
                    int fileSize;
                    // fileSize comes from the out parameter and is written whatever the boolean
                    // result is.
                    bool result = this.service.GetLogSize(dbAlias, tillID, p.GetString("tableName"), p.GetDateTime("date"), out fileSize);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "fileSize", fileSize);
                    break;
                }
            case "AddLogFile":
                {
                    // fileSize is read as a long here, while GetLogSize reports the size as an
                    // int.
                    this.service.AddLogFile(dbAlias, tillID, p.GetString("tableName"), p.GetDateTime("fileDate"), p.GetLong("fileSize"), p.GetBytes("fileData"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            // This and the next three cases each take one id key, "transactionId" or
            // "withdrawalID", call the service once and return an answer with no values.
            case "DeleteDelTransRecord":
                {
                    this.service.DeleteDelTransRecord(dbAlias, p.GetInt("transactionId"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "DeleteDelWithdrawalRecord":
                {
                    this.service.DeleteDelWithdrawalRecord(dbAlias, p.GetInt("withdrawalID"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "IncDelTransRecordRetry":
                {
                    this.service.IncDelTransRecordRetry(dbAlias, p.GetInt("transactionId"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "IncDelWithdrawalRecordRetry":
                {
                    this.service.IncDelWithdrawalRecordRetry(dbAlias, p.GetInt("withdrawalID"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "ExecuteNonQuery":
                {
                    // rowsNum is the int the service returns for the statement in "sql".
                    int rowsNum = this.service.ExecuteNonQuery(dbAlias, p.GetString("sql"));
                    jsonAnswer.WriteObjectPairs("result", "rowsNum", rowsNum);
                    break;
                }
            case "GetNextVal":
                {
                    // The table name is the only parameter besides dbAlias, and the int result
                    // goes under "nextVal".
                    int nextVal = this.service.GetNextVal(dbAlias, p.GetString("tableName"));
                    jsonAnswer.WriteObjectPairs("result", "nextVal", nextVal);
                    break;
                }
            case "GetFailedCardLoads":
                {
                    DbFailedCardLoads failedCardLoads = this.service.GetFailedCardLoads(dbAlias, tillID);
                    jsonAnswer.WriteObjectPairs("result", "failedCardLoads", Serialize(failedCardLoads));
                    break;
                }
            case "DeleteTemporaryOperatorTableGroup":
                {
                    this.service.DeleteTemporaryOperatorTableGroup(dbAlias, p.GetInt("operatorID"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "GetVisibilityListForTillID":
                {
                    string visibilityList = this.service.GetVisibilityListForTillID(dbAlias, tillID);
                    jsonAnswer.WriteObjectPairs("result", "visibilityList", visibilityList);
                    break;
                }
            case "GetServerVersions":
                {
                    string v;
                    AdditionalServerVersion[] av;
                    // Needs no dbAlias: the main version string and the additional versions come
                    // through two out parameters. GetWCFServerVersions uses the same reply shape.
                    this.service.GetServerVersions(out v, out av);
                    jsonAnswer.WriteObjectPairs("result", "mainVersion", v, "additionalVersions", SerializeArray(av));
                    break;
                }
            case "GetWCFServerVersions":
                {
                    string v;
                    AdditionalServerVersion[] av;
                    this.service.GetWCFServerVersions(out v, out av);
                    jsonAnswer.WriteObjectPairs("result", "mainVersion", v, "additionalVersions", SerializeArray(av));
                    break;
                }
            case "UpdateSharedCounterValue":
                {
                    this.service.UpdateSharedCounterValue(dbAlias, p.GetInt("counterID"), p.GetInt("lastUsedValue"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "GetSharedCounterByID":
                {
                    DbSharedCounter sharedCounter = this.service.GetSharedCounterByID(dbAlias, p.GetInt("counterID"));
                    jsonAnswer.WriteObjectPairs("result", "sharedCounter", Serialize(sharedCounter));
                    break;
                }
            case "SaveAndSendSupportData":
                {
                    // The support data arrives as bytes together with shop code, till code and
                    // file name strings, and nothing is returned.
                    this.service.SaveAndSendSupportData(dbAlias, p.GetString("shopCode"), p.GetString("tillCode"), p.GetString("fileName"), p.GetBytes("data"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "ChangeArticlePrice":
                {
                    // The price level key is "pricelevelID" here, spelled differently from
                    // "priceLevelID" in GetPricesByArticleID, so clients must send it exactly as
                    // written in this case.
                    this.service.ChangeArticlePrice(dbAlias, p.GetInt("articleID"), p.GetInt("pricelevelID"), p.GetDecimal("newPrice"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "ChangeOperatorAlphanumericPasswordExpiry":
                {
                    this.service.ChangeOperatorAlphanumericPasswordExpiry(dbAlias, p.GetInt("operatorID"), p.GetString("newPasswordHash"), p.GetDateTime("newExpiryDate"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "SelectDataSet":
                {
                    // "queries" is read as a string array, and the service returns a single
                    // DataSet covering them.
                    DataSet ds = this.service.SelectDataSet(dbAlias, p.GetStringArray("queries"));
                    jsonAnswer.WriteObjectPairs("result", "dataset", ds);
                    break;
                }
            case "SelectDataSetWithNames":
                {
                    // Each KeyValue item is converted into a KeyValuePair<string, string> in the
                    // same order. If GetObject yields null, calling ConvertAll on it throws
                    // NullReferenceException.
                    DataSet ds = this.service.SelectDataSetWithNames(dbAlias, p.GetObject<List<QUAVORIX.Utilities.KeyValue>>("queries").ConvertAll(q => new KeyValuePair<string, string>(q.Key, q.Value)));
                    jsonAnswer.WriteObjectPairs("result", "dataset", ds);
                    break;
                }
            case "SuspendedTransactionsOnCard":
                {
                    bool result = this.service.SuspendedTransactionsOnCard(dbAlias, p.GetString("cardNum"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "SuspendedMoneyLoadsOnCard":
                {
                    bool result = this.service.SuspendedMoneyLoadsOnCard(dbAlias, p.GetString("cardNum"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "SendTillAlive":
                {
                    // Takes the same four values as GetServerPushEvents, but the answer carries no
                    // values.
                    this.service.SendTillAlive(dbAlias, tillID, p.GetInt("numOfflineTransactions"), p.GetInt("numInvalidTransactions"), p.GetDateTime("timestamp"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "ProcessSnapshot":
                {
                    // Like Snapshot, the reply is the raw byte array alone, with jsonAnswer left
                    // empty.
                    binaryAnswer = this.service.ProcessSnapshot(p.GetObject<ProcessSnapshotRequest>("request"));
                    break;
                }
            case "GetTillFieldCount":
                {
                    int tillCount = this.service.GetTillFieldCount(dbAlias, p.GetString("fieldName"));
                    jsonAnswer.WriteObjectPairs("result", "tillFieldCount", tillCount);
                    break;
                }
            case "InsertRecordTrace":
                {
                    // The record comes from GetObject, not from the string-plus-Deserialize route
                    // InsertRecord uses. The int result is written under "result" rather than
                    // "inserted".
                    int inserted = this.service.InsertRecordTrace(dbAlias, p.GetObject<LocalDBClassBase>("record"), p.GetBool("nonStandardFields"), p.GetBool("traceExceptions"));
                    jsonAnswer.WriteObjectPairs("result", "result", inserted);
                    break;
                }
            case "GetShopCount":
                {
                    // The service's count is written under "shopCount".
                    int tillCount = this.service.GetShopCount(dbAlias);
                    jsonAnswer.WriteObjectPairs("result", "shopCount", tillCount);
                    break;
                }
            case "GetCPUUsage":
                {
                    int availableSnapshotSlotsCount;
                    // Needs no dbAlias: the float usage value and the count of available snapshot
                    // slots from the out parameter are returned together.
                    float cpu = this.service.GetCPUUsage(out availableSnapshotSlotsCount);
                    jsonAnswer.WriteObjectPairs("result", "CPUUsage", cpu, "availableSnapshotSlotsCount", availableSnapshotSlotsCount);
                    break;
                }
            case "VerifyBetaKey":
                {
                    // No database alias is used; both inputs are plain strings.
                    bool result = this.service.VerifyBetaKey(p.GetString("betaKeyText"), p.GetString("clientID"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "CalculateCardBalance":
                {
                    // transType is parsed with the case-insensitive Enum.Parse, so an unknown name
                    // throws before the service is reached. The customer from the request and
                    // emulateOnly are passed in, and the RecalcCustomer the service returns is
                    // serialized back.
                    CalcBalanceTransactionTypes transType = (CalcBalanceTransactionTypes)Enum.Parse(typeof(CalcBalanceTransactionTypes), p.GetString("transType"), true);
                    RecalcCustomer customer = this.service.CalculateCardBalance(dbAlias, p.GetDateTime("startDate"), transType, p.GetObject<RecalcCustomer>("customer"), p.GetBool("emulateOnly"));
                    jsonAnswer.WriteObjectPairs("result", "customer", Serialize(customer));
                    break;
                }
            case "CalculateCardsBalance":
                {
                    CalcBalanceTransactionTypes transType = (CalcBalanceTransactionTypes)Enum.Parse(typeof(CalcBalanceTransactionTypes), p.GetString("transType"), true);
                    // Takes a visibilityCriteria string instead of customer objects, and the
                    // answer carries no values.
                    this.service.CalculateCardsBalance(dbAlias, p.GetDateTime("startDate"), transType, p.GetString("visibilityCriteria"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "CalculateCustomersCardsBalance":
                {
                    CalcBalanceTransactionTypes transType = (CalcBalanceTransactionTypes)Enum.Parse(typeof(CalcBalanceTransactionTypes), p.GetString("transType"), true);
                    // Here the customers come as a List<RecalcCustomer> read with GetObject; a
                    // null list is passed on as it is.
                    this.service.CalculateCustomersCardsBalance(dbAlias, p.GetDateTime("startDate"), transType, p.GetObject<List<RecalcCustomer>>("customers"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "SendMail":
                {
                    bool result = this.service.SendMail(p.GetObject<MailRequest>("request"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "PutFileChunk":
                {
                    // The distribution calls take directory and file names but no dbAlias.
                    // fileSize, chunkNumber and chunkSize are forwarded with the chunk bytes, and
                    // the service's result is written whatever its type.
                    var result = this.service.PutFileChunk(p.GetString("directoryName"), p.GetString("fileName"), p.GetLong("fileSize"), p.GetInt("chunkNumber"), p.GetBytes("chunkData"), p.GetInt("chunkSize"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "DeleteDistributionFile":
                {
                    bool result = this.service.DeleteDistributionFile(p.GetString("directoryName"), p.GetString("fileName"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "GetFileChunk":
                {
                    FileDistributionManager.DistributionServer.GetFileResults result;
                    byte[] chunkData;
                    int chunkSize;
                    // The result, chunk bytes and chunk size all go into the JSON answer; the
                    // bytes are not sent through binaryAnswer.
                    result = this.service.GetFileChunk(p.GetString("directoryName"), p.GetString("fileName"), p.GetInt("chunkNumber"), out chunkData, out chunkSize);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "chunkData", chunkData, "chunkSize", chunkSize);
                    break;
                }
            case "GetNewDistributionDirectory":
                {
                    string directory = this.service.GetNewDistributionDirectory();
                    jsonAnswer.WriteObjectPairs("result", "directory", directory);
                    break;
                }
            case "GetPartialDBArticleData":
                {
                    DataSet ds = this.service.GetPartialDBArticleData(dbAlias, p.GetString("articleCode"), p.GetInt("shopID"), p.GetString("visibilityList"), p.GetDateTime("tillDate"));
                    jsonAnswer.WriteObjectPairs("result", "dataset", ds);
                    break;
                }
            case "GetPartialDBCustomerData":
                {
                    // Uses the same pattern as GetPartialDBArticleData, keyed by card number
                    // instead of article code, and also requires tillDate.
                    DataSet ds = this.service.GetPartialDBCustomerData(dbAlias, p.GetString("cardNum"), p.GetString("visibilityList"), p.GetDateTime("tillDate"));
                    jsonAnswer.WriteObjectPairs("result", "dataset", ds);
                    break;
                }
            case "SaveTransaction2":
                {
                    InsertSignatureError signatureError;
                    // "data" is read through GetBytes, and the out signatureError is written next
                    // to the InsertResult.
                    InsertResult result = this.service.SaveTransaction2(dbAlias, p.GetBytes("data"), p.GetBool("isOffline"), out signatureError);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "signatureError", signatureError);
                    break;
                }
            case "GetDatabaseUtcDate":
                {
                    DateTime utcTime, localTime;
                    // The database call yields both the UTC and the local time through out
                    // parameters. GetServerUtcDate returns the same pair for the server, without
                    // dbAlias.
                    this.service.GetDatabaseUtcDate(dbAlias, out utcTime, out localTime);
                    jsonAnswer.WriteObjectPairs("result", "utcTime", utcTime, "localTime", localTime);
                    break;
                }
            case "GetServerUtcDate":
                {
                    DateTime utcTime, localTime;
                    this.service.GetServerUtcDate(out utcTime, out localTime);
                    jsonAnswer.WriteObjectPairs("result", "utcTime", utcTime, "localTime", localTime);
                    break;
                }
            case "UpdateComplexRecord":
                {
                    // Converts the int[] to strings the same way as InsertComplexRecord, and
                    // writes the result under "updated".
                    int[] updated = this.service.UpdateComplexRecord(dbAlias, this.Deserialize<DbComplexRecord>(p.GetString("serializedRecord")), p.GetBool("nonStandardFields"));
                    jsonAnswer.WriteObjectPairs("result", "updated", Array.ConvertAll(updated, i => i.ToString()));
                    break;
                }
            case "InsertPresenceOperation":
                {
                    int id;
                    // The operation is read with GetObject, and the id from the out parameter is
                    // written under lower-case "id" next to the boolean.
                    bool result = this.service.InsertPresenceOperation(dbAlias, p.GetObject<DbPresenceOperation>("operation"), out id);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "id", id);
                    break;
                }
            case "GetCustomersByDescriptionAndAdditionalConditions":
                {
                    // Adds an additionalConditions string to the parameters of
                    // GetCustomersByDescription.
                    DbCodeDescription[] codeDescriptions = this.service.GetCustomersByDescriptionAndAdditionalConditions(dbAlias, p.GetString("description"), p.GetBool("includeNoManualInput"), p.GetString("visibilityList"), p.GetString("additionalConditions"));
                    jsonAnswer.WriteObjectPairs("result", "codeDescriptions", SerializeArray(codeDescriptions));
                    break;
                }
            case "ExecuteParametrizedNonQuery":
                {
                    // "dict" holds a flat array of alternating names and values. A null from
                    // GetObject becomes an empty array, in which case the service receives an
                    // empty dictionary.
                    object[] pairs = p.GetObject<object[]>("dict") ?? new object[0];
                    var parameters = new Dictionary<string, object>();
                    // A pair is read only while a value follows the name. For five elements,
                    // indexes 0–1 and 2–3 become parameters and the lone element at index 4 is
                    // dropped. A repeated name keeps the later value, a non-string name throws
                    // InvalidCastException, and a null name makes the indexer throw
                    // ArgumentNullException.
                    for (int i = 0; i + 1 < pairs.Length; i += 2)
                        parameters[(string)pairs[i]] = pairs[i + 1];
                    int rowsNum = this.service.ExecuteParametrizedNonQuery(dbAlias, p.GetString("sql"), parameters);
                    jsonAnswer.WriteObjectPairs("result", "rowsNum", rowsNum);
                    break;
                }
            case "DefragmentOperatorShifts":
                {
                    this.service.DefragmentOperatorShifts(dbAlias);
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "GetProviderType":
                {
                    // The service's return value is written directly, without Serialize.
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.GetProviderType(dbAlias));
                    break;
                }
            case "GetComponentsDbVersions":
                {
                    jsonAnswer.WriteObjectPairs("result", "datatable", this.service.GetComponentsDbVersions(dbAlias));
                    break;
                }
            case "UpdateDbStructure":
                {
                    // The "sqlXmls" strings are passed as one array, and the returned
                    // ComponentVersion array is serialized for the reply.
                    ComponentVersion[] versions = this.service.UpdateDbStructure(dbAlias, p.GetStringArray("sqlXmls"));
                    jsonAnswer.WriteObjectPairs("result", "result", SerializeArray(versions));
                    break;
                }
            case "IsColumnIdentity":
                {
                    // The column name is read before the table name and passed in that order.
                    jsonAnswer.WriteObjectPairs("result", "isIdentity", this.service.IsColumnIdentity(dbAlias, p.GetString("columnName"), p.GetString("tableName")));
                    break;
                }
            case "GetRecalcCustomersList":
                {
                    CalcBalanceTransactionTypes transType = (CalcBalanceTransactionTypes)Enum.Parse(typeof(CalcBalanceTransactionTypes), p.GetString("transType"), true);
                    // transType is parsed as in the other recalculation cases. The returned list
                    // is wrapped with Serialize as a single object, not with SerializeArray.
                    List<RecalcCustomer> customers = this.service.GetRecalcCustomersList(dbAlias, transType, p.GetString("visibilityCriteria"), p.GetString("cardNum"));
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(customers));
                    break;
                }
            case "GetRecalcData":
                {
                    int numCards, numDone, numThreads;
                    // stopRecalculation is forwarded, and three counters come back through out
                    // parameters.
                    this.service.GetRecalcData(p.GetBool("stopRecalculation"), out numCards, out numDone, out numThreads);
                    jsonAnswer.WriteObjectPairs("result", "numCards", numCards, "numDone", numDone, "numThreads", numThreads);
                    break;
                }
            case "ExistsRemoteFile":
                {
                    // These file helpers take no dbAlias and write the service's result directly
                    // under "result".
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.ExistsRemoteFile(p.GetString("directoryName"), p.GetString("fileName")));
                    break;
                }
            case "DownloadFile":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.DownloadFile(p.GetString("sourceUrl"), p.GetString("destinationFileName")));
                    break;
                }
            case "UploadFile":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.UploadFile(p.GetString("sourceFileName"), p.GetString("destinationUrl")));
                    break;
                }
            case "GetFileNames":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.GetFileNames(p.GetString("remoteDirectory")));
                    break;
                }
            case "GetFullVisibilityID":
                {
                    // The visibility calls write the service value under "result". The parameter
                    // key is "visibilityID" for IsFullVisibility, GetVisibilityInfo and
                    // GetVisibilityInfoAndEntities, but "visibilityId" for the
                    // compatible-visibility and shop-visibility calls.
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.GetFullVisibilityID(dbAlias));
                    break;
                }
            case "IsFullVisibility":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.IsFullVisibility(dbAlias, p.GetString("visibilityID")));
                    break;
                }
            case "GetCompatibleVisibilities":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.GetCompatibleVisibilities(dbAlias, p.GetString("visibilityId")));
                    break;
                }
            case "GetCompatibleVisibilitiesReadWrite":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.GetCompatibleVisibilitiesReadWrite(dbAlias, p.GetString("visibilityId")));
                    break;
                }
            case "GetCompatibleVisibilitiesByIds":
                {
                    // visibilityIds is read as a List<string> through GetObject.
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.GetCompatibleVisibilitiesByIds(dbAlias, p.GetObject<List<string>>("visibilityIds")));
                    break;
                }
            case "GetShopIDMacroFromVisibility":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.GetShopIDMacroFromVisibility(dbAlias, p.GetString("visibilityId")));
                    break;
                }
            case "GetShopIDsVisibility":
                {
                    // This case writes under "collection" and wraps the value in Serialize.
                    jsonAnswer.WriteObjectPairs("result", "collection", Serialize(this.service.GetShopIDsVisibility(dbAlias, p.GetString("visibilityId"))));
                    break;
                }
            case "GetShopVisibilityInfo":
                {
                    // shopID is read as a string here, not as an int as in the other shop-based
                    // cases.
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(this.service.GetShopVisibilityInfo(dbAlias, p.GetString("shopID"))));
                    break;
                }
            case "GetShopListVisibilityInfo":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(this.service.GetShopListVisibilityInfo(dbAlias, p.GetObject<List<string>>("shopIDs"))));
                    break;
                }
            case "GetShopTypesAndOwnerVisibilityInfo":
                {
                    // Shop types and owners arrive as StringCollections and locationID as an int;
                    // the result is serialized.
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(this.service.GetShopTypesAndOwnerVisibilityInfo(dbAlias, p.GetInt("locationID"), p.GetObject<StringCollection>("shopTypes"), p.GetObject<StringCollection>("shopOwners"))));
                    break;
                }
            case "GetVisibilityInfo":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(this.service.GetVisibilityInfo(dbAlias, p.GetString("visibilityID"), p.GetBool("includeDerivedEntities"))));
                    break;
                }
            case "GetVisibilityInfoAndEntities":
                {
                    StringCollection readOnlyPriclevelIDs = p.GetObject<StringCollection>("readOnlyPriclevelIDs");
                    Dictionary<string, StringCollection> entities;
                    // readOnlyPriclevelIDs is read from the request and passed by ref, so the
                    // collection written under "collection" is whatever the service leaves in it.
                    // The info dictionary goes under "result".
                    StringDictionary info = this.service.GetVisibilityInfoAndEntities(dbAlias, p.GetString("visibilityID"), p.GetBool("includeDerivedEntities"), ref readOnlyPriclevelIDs, out entities);
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(info), "collection", Serialize(readOnlyPriclevelIDs));
                    break;
                }
            case "VisibilityCompatibilityCheck":
                {
                    // Both visibility IDs are read as ints here, unlike the string IDs of the
                    // calls above.
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.VisibilityCompatibilityCheck(dbAlias, p.GetInt("containedVisibilityID"), p.GetInt("containerVisibilityID")));
                    break;
                }
            case "ShopVisibilityCompatibilityCheck":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.ShopVisibilityCompatibilityCheck(dbAlias, p.GetInt("locationID"), p.GetObject<StringCollection>("shopOwnerIDs"), p.GetObject<StringCollection>("shopTypeIDs"), p.GetInt("visibilityToCheckID")));
                    break;
                }
            case "CheckTemporaryLicense":
                {
                    int licenseDays;
                    // The request keys are "p" and "codeB". licenseDays from the out parameter is
                    // written under the key "dummy".
                    bool result = this.service.CheckTemporaryLicense(dbAlias, p.GetBool("p"), p.GetString("codeB"), out licenseDays);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "dummy", licenseDays);
                    break;
                }
            case "CheckLicense":
                {
                    CheckCurrentNumbers currentNumbers;
                    // The RPC name CheckLicense maps to the service's CheckLicense2, and the
                    // result and current numbers are serialized separately.
                    CheckLicenseResult result = this.service.CheckLicense2(dbAlias, out currentNumbers);
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(result), "currentNumbers", Serialize(currentNumbers));
                    break;
                }
            case "GetLicenseInfo":
                {
                    // The RPC name GetLicenseInfo likewise maps to the service's GetLicenseInfo2.
                    jsonAnswer.WriteObjectPairs("result", "licenseInfo", Serialize(this.service.GetLicenseInfo2(dbAlias)));
                    break;
                }
            case "GetLicenseData":
                {
                    jsonAnswer.WriteObjectPairs("result", "licenseData", Serialize(this.service.GetLicenseData(dbAlias)));
                    break;
                }
            case "GetCurrentCodeB":
                {
                    jsonAnswer.WriteObjectPairs("result", "codeB", this.service.GetCurrentCodeB(dbAlias));
                    break;
                }
            case "GetDemoLicenseNumeratorCheck":
                {
                    // The single int parameter is read from the key "n", and no dbAlias is used.
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.GetDemoLicenseNumeratorCheck(p.GetInt("n")));
                    break;
                }
            case "CheckZMenuLicense":
                {
                    LicenseManager.ZMenuLicenseData licenseData;
                    // isItalianDB is forwarded, and the result and the out licenseData are
                    // serialized separately.
                    LicenseManager.CheckZMenuLicenseResult result = this.service.CheckZMenuLicense(dbAlias, p.GetBool("isItalianDB"), out licenseData);
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(result), "licenseData", Serialize(licenseData));
                    break;
                }
            case "RenewLease3":
                {
                    string leaseUsername, leaseComputer;
                    DateTime leaseExpiration;
                    // The identifiers and sessionEnded are forwarded, and three out values
                    // describing the lease are written next to the boolean.
                    bool result = this.service.RenewLease3(dbAlias, p.GetString("franchiseeIdentifier"), p.GetString("computerID"), p.GetString("computerName"), p.GetString("userName"), p.GetBool("sessionEnded"), out leaseUsername, out leaseComputer, out leaseExpiration);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "leaseUsername", leaseUsername, "leaseComputer", leaseComputer, "leaseExpiration", leaseExpiration);
                    break;
                }
            case "RemoveLease":
                {
                    this.service.RemoveLease(dbAlias, p.GetString("franchiseeIdentifier"), p.GetString("computerID"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "GetLeaseData":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", this.service.GetLeaseData(dbAlias));
                    break;
                }
            case "RefreshLicenseData":
                {
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(this.service.RefreshLicenseData(dbAlias)));
                    break;
                }
            case "LoginOnAuthorizationServer":
                {
                    AuthenticationLoginData loginData = p.GetObject<AuthenticationLoginData>("loginData");
                    // loginData is passed by ref and serialized after the call, so the client
                    // receives the service's changes to it along with the call result.
                    Licensing.LicenseServerCallResult result = this.service.LoginOnAuthorizationServer(ref loginData);
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(result), "loginData", Serialize(loginData));
                    break;
                }
            case "ChangePassOnAuthenticationServer":
                {
                    // Takes no dbAlias, only the user and the two key strings.
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(this.service.ChangePassOnAuthenticationServer(p.GetString("user"), p.GetString("oldKey"), p.GetString("newKey"))));
                    break;
                }
            case "RequestInternalLicense":
                {
                    string errorMessage;
                    // requestedModules is read as a SortedList<string, int>, and the errorMessage
                    // out value is written whatever the result is.
                    Licensing.LicenseServerCallResult result = this.service.RequestInternalLicense(dbAlias, p.GetString("user"), p.GetString("key"), p.GetObject<SortedList<string, int>>("requestedModules"), out errorMessage);
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(result), "errorMessage", errorMessage);
                    break;
                }
            case "UpdateLicenseDataOnDb":
                {
                    // Takes no dbAlias; the license data object read from the request is the only
                    // argument.
                    jsonAnswer.WriteObjectPairs("result", "result", Serialize(this.service.UpdateLicenseDataOnDb(p.GetObject<LicenseData>("licenseData"))));
                    break;
                }
            case "PurgeCacheServerService":
                {
                    jsonAnswer.WriteObjectPairs("result", "purgeCacheServerService", this.service.PurgeCacheServerService(dbAlias));
                    break;
                }
            case "IsAuthenticationEnabled":
                {
                    jsonAnswer.WriteObjectPairs("result", "isAuthenticationEnabled", this.service.IsAuthenticationEnabled());
                    break;
                }
            case "GetUrlIdentityService":
                {
                    jsonAnswer.WriteObjectPairs("result", "identityService", this.service.GetUrlIdentityService(dbAlias));
                    break;
                }
            case "SetClientPublicKey":
                {
                    // Public key payloads are strings: SetClientPublicKey keys on clientIdentifier
                    // and SetTillPublicKey on the till and shop codes.
                    this.service.SetClientPublicKey(dbAlias, p.GetString("clientIdentifier"), p.GetString("payLoad"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "SetTillPublicKey":
                {
                    this.service.SetTillPublicKey(dbAlias, p.GetString("tillCode"), p.GetString("shopCode"), p.GetString("payLoad"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "RevokeTillClient":
                {
                    // Reads the till from "tillId", a key separate from the shared "tillID" read
                    // at the top, so the shared value is not used here or in the two registration
                    // cases.
                    this.service.RevokeTillClient(dbAlias, p.GetInt("tillId"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "AddRegistrationRequest":
                {
                    DateTime gracePeriod = p.GetDateTime("gracePeriod");
                    // A gracePeriod equal to DateTime.MinValue is passed to the service as null;
                    // any other date is passed as a value.
                    bool result = this.service.AddRegistrationRequest(dbAlias, p.GetInt("tillId"), p.GetInt("registrationStatus"), gracePeriod == DateTime.MinValue ? null : gracePeriod);
                    jsonAnswer.WriteObjectPairs("result", "addRegistrationResult", result);
                    break;
                }
            case "AddAutoRegistrationRequest":
                {
                    this.service.AddAutoRegistrationRequest(dbAlias, p.GetInt("tillId"), p.GetString("oneTimePassword"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "GetPendingIdentityServiceRegistrationRequestOTP":
                {
                    // The one-time password for the shop and till codes is returned under
                    // "requestOTP".
                    jsonAnswer.WriteObjectPairs("result", "requestOTP", this.service.GetPendingIdentityServiceRegistrationRequestOTP(dbAlias, p.GetString("shopCode"), p.GetString("tillCode")));
                    break;
                }
            default:
                {
                    // Any name not matched above ends here. The out parameters were already set,
                    // but the exception means no answer is produced, and its message includes the
                    // received name.
                    throw new ArgumentException("Invalid method name " + methodName);
                }
            }
        }
    }
}
