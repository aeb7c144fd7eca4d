using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using QUAVORIX.FrontEnd.DataClasses;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Serialization.JSONs;

namespace QUAVORIX.FrontEnd.Server
{
    public class DbAccessJsonRpc : JsonRpcListener
    {
        private readonly DbAccess service;

        public DbAccessJsonRpc(string serviceUrl, int minPoolThreads, int maxPoolThreads, DbAccess service)
            : base(serviceUrl, minPoolThreads, maxPoolThreads)
        {
            this.service = service;
        }

        protected override void ManageRequest(string methodName, JsonObject p, out JsonSerializer jsonAnswer, out byte[] binaryAnswer)
        {
            jsonAnswer = new JsonSerializer();
            binaryAnswer = null;

            string dbAlias = p.ContainsField("dbAlias") ? p.GetString("dbAlias") : null;
            int tillID = p.ContainsField("tillID") ? p.GetInt("tillID") : 0;

            switch(methodName)
            {
            case "SaveTransaction":
                {
                    InsertResult result = this.service.SaveTransaction(dbAlias, Convert.FromBase64String(p.GetString("data")), p.GetBool("isOffline"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "SaveWithdrawalTransaction":
                {
                    InsertResult result = this.service.SaveWithdrawalTransaction(dbAlias, Convert.FromBase64String(p.GetString("data")));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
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
            case "DeltaSnapshot":
                {
                    long deltaDbLastSequence;
                    byte[] data = this.service.DeltaSnapshot(p.GetObject<DeltaSnapshotRequest>("request"), out deltaDbLastSequence);
                    jsonAnswer.WriteObjectPairs("result", "byteArray", data, "deltaDbLastSequence", deltaDbLastSequence);
                    break;
                }
            case "GetServerPushEvents":
                {
                    DataSet ds = this.service.GetServerPushEvents(dbAlias, tillID, p.GetInt("numOfflineTransactions"), p.GetInt("numInvalidTransactions"));
                    jsonAnswer.WriteObjectPairs("result", "dataset", ds);
                    break;
                }
            case "DeleteExecFunctionRecord":
                {
                    this.service.DeleteExecFunctionRecord(dbAlias, p.GetInt("recordID"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "InsertRecord":
                {
                    int inserted = this.service.InsertRecord(dbAlias, this.Deserialize<LocalDBClassBase>(p.GetString("record")), p.GetBool("nonStandardFields"));
                    jsonAnswer.WriteObjectPairs("result", "inserted", inserted);
                    break;
                }
            case "InsertComplexRecord_S":
                {
                    int[] inserted = this.service.InsertComplexRecord_S(dbAlias, p.GetString("serializedRecord"), p.GetBool("nonStandardFields"));
                    jsonAnswer.WriteObjectPairs("result", "inserted", inserted);
                    break;
                }
            case "InsertRecordCheckDuplicated_S":
                {
                    int id;
                    bool res = this.service.InsertRecordCheckDuplicated_S(dbAlias, p.GetString("serializedRecord"), out id);
                    jsonAnswer.WriteObjectPairs("result", "result", res, "ID", id);
                    break;
                }
            case "UpdateRecord_S":
                {
                    bool result = this.service.UpdateRecord_S(dbAlias, p.GetString("serializedRecord"), p.GetBool("nonStandardFields"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "DeleteRecord_S":
                {
                    bool result = this.service.DeleteRecord_S(dbAlias, p.GetString("serializedRecord"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "LogoutOperator":
                {
                    this.service.LogoutOperator(dbAlias, tillID);
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "LoginOperator":
                {
                    this.service.LoginOperator(dbAlias, p.GetInt("operatorID"), tillID);
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "SaveMasterDetail":
                {
                    InsertResult result = this.service.SaveMasterDetail(dbAlias, p.GetBytes("data"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "SaveConfigurationLog":
                {
                    this.service.SaveConfigurationLog(dbAlias, tillID, p.GetString("programVersion"), p.GetBytes("logData"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "GetShifts_S":
                {
                    string[] shifts;
                    this.service.GetShifts_S(dbAlias, p.GetInt("shopID"), tillID, p.GetString("primaryClosingType"), out shifts);
                    jsonAnswer.WriteObjectPairs("result", "shifts", shifts);
                    break;
                }
            case "InsertShift_S":
                {
                    string shift = p.GetString("shift");
                    bool openingDateUpdated;
                    this.service.InsertShift_S(dbAlias, ref shift, out openingDateUpdated);
                    jsonAnswer.WriteObjectPairs("result", "shift", shift, "openingDateUpdated", openingDateUpdated);
                    break;
                }
            case "UpdateShift_S":
                {
                    string shift = p.GetString("shift");
                    bool openingDateUpdated;
                    this.service.UpdateShift_S(dbAlias, ref shift, out openingDateUpdated);
                    jsonAnswer.WriteObjectPairs("result", "shift", shift, "openingDateUpdated", openingDateUpdated);
                    break;
                }
            case "CheckConvention44":
                {
                    ConventionManager.ConventionInfoData44 conventionData;
                    int currentChildConventionsNum, currentAuxiliaryConventionsNum, currentMealConventionNum, currentValueConventionNum, currentChildLockedConventions, currentExtraConventions;
                    ConventionManager.CheckConventionResult44 result = this.service.CheckConvention44(dbAlias, out conventionData, out currentChildConventionsNum, out currentAuxiliaryConventionsNum, out currentMealConventionNum, out currentValueConventionNum, out currentChildLockedConventions, out currentExtraConventions);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "data", Serialize((object)conventionData),
                        "currentChildConventionsNum", currentChildConventionsNum, "currentAuxiliaryConventionsNum", currentAuxiliaryConventionsNum, "currentMealConventionNum", currentMealConventionNum, "currentValueConventionNum", currentValueConventionNum,
                        "currentChildLockedConventions", currentChildLockedConventions, "currentExtraConventions", currentExtraConventions);
                    break;
                }
            case "SelectDataTable":
                {
                    DataTable result = this.service.SelectDataTable(dbAlias, p.GetString("sql"));
                    jsonAnswer.WriteObjectPairs("result", "datatable", result);
                    break;
                }
            case "SelectDataTableWithPaging":
                {
                    DataTable result = this.service.SelectDataTableWithPaging(dbAlias, p.GetString("sql"), p.GetInt("pageInitialRow"), p.GetInt("queryPageSize"));
                    jsonAnswer.WriteObjectPairs("result", "datatable", result);
                    break;
                }
            case "GetLastPresenceOperation_S":
                {
                    string presenceOperation = this.service.GetLastPresenceOperation_S(dbAlias, p.GetInt("operatorID"));
                    jsonAnswer.WriteObjectPairs("result", "presenceOperation", presenceOperation);
                    break;
                }
            case "GetLastCountersForTill":
                {
                    LocalCountersData lastCounters = new LocalCountersData();
                    bool result = this.service.GetLastCountersForTill(dbAlias, tillID, ref lastCounters);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "lastCounters", Serialize(lastCounters));
                    break;
                }
            case "CreateCreditCard_S":
                {
                    string creditCard = this.service.CreateCreditCard_S(dbAlias, p.GetString("cardIdentifier"), p.GetString("cardNumber"));
                    jsonAnswer.WriteObjectPairs("result", "creditCard", creditCard);
                    break;
                }
            case "IncrementProductionCenterOrderNum":
                {
                    string orderNum = this.service.IncrementProductionCenterOrderNum(dbAlias, p.GetInt("productionCenterID"));
                    jsonAnswer.WriteObjectPairs("result", "orderNum", orderNum);
                    break;
                }
            case "GetArticleAndPrices":
                {
                    DbArticle article;
                    DbPrice[] prices;
                    bool result = this.service.GetArticleAndPrices(dbAlias, p.GetString("articleCode"), p.GetInt("pricelevelId"), p.GetInt("shopID"),
                        p.GetString("visibilityList"), p.GetDateTime("currentBookkeepingDate"), p.GetInt("languageID"), p.GetObjectArray<DbRegion>("regionTree"), out article, out prices);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "article", Serialize(article), "prices", SerializeArray(prices));
                    break;
                }
            case "GetPricesByArticleID":
                {
                    DbPrice[] prices;
                    this.service.GetPricesByArticleID(dbAlias, p.GetInt("articleID"), p.GetInt("priceLevelID"), p.GetInt("shopID"), p.GetString("visibilityList"), p.GetDateTime("bookkeepingDate"), p.GetDecimal("roundFactor"), out prices);
                    jsonAnswer.WriteObjectPairs("result", "prices", SerializeArray(prices));
                    break;
                }
            case "GetArticlesByCode":
                {
                    DbArticle[] articles = this.service.GetArticlesByCode(dbAlias, p.GetString("articleCode"), p.GetString("regionsList"), p.GetInt("shopID"), p.GetString("visibilityList"));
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
                    int tillCount = this.service.GetTillCount(dbAlias, p.GetInt("tillType"));
                    jsonAnswer.WriteObjectPairs("result", "tillCount", tillCount);
                    break;
                }
            case "GetRegion":
                {
                    int regionID = this.service.GetRegion(dbAlias, p.GetInt("countryID"), p.GetInt("stateCode"));
                    jsonAnswer.WriteObjectPairs("result", "regionID", regionID);
                    break;
                }
            case "GetRegionTree_S":
                {
                    string[] regionTree = this.service.GetRegionTree_S(dbAlias, p.GetInt("regionID"));
                    jsonAnswer.WriteObjectPairs("result", "regionTree", regionTree);
                    break;
                }
            case "GetConventionData44":
                {
                    DbConventionData44 conventionData44 = this.service.GetConventionData44(dbAlias);
                    jsonAnswer.WriteObjectPairs("result", "conventionData44", Serialize(conventionData44));
                    break;
                }
            case "GetCustomerAndSuspensionByCardNum":
                {
                    byte[] customerSuspension;
                    int suspensionShopID;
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
            case "GetCustomersByDescription_S":
                {
                    string[] codeDescriptions = this.service.GetCustomersByDescription_S(dbAlias, p.GetString("description"), p.GetBool("includeNoManualInput"), p.GetString("visibilityList"));
                    jsonAnswer.WriteObjectPairs("result", "codeDescriptions", codeDescriptions);
                    break;
                }
            case "GetCustomerDetailsByDescription_S":
                {
                    string[] customers = this.service.GetCustomerDetailsByDescription_S(dbAlias, p.GetString("description"), p.GetBool("includeNoManualInput"), p.GetString("visibilityList"));
                    jsonAnswer.WriteObjectPairs("result", "customers", customers);
                    break;
                }
            case "GetCostCentersByDescription_S":
                {
                    string[] codeDescriptions = this.service.GetCostCentersByDescription_S(dbAlias, p.GetString("description"));
                    jsonAnswer.WriteObjectPairs("result", "codeDescriptions", codeDescriptions);
                    break;
                }
            case "GetSubsidyPassagesSpent":
                {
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
                    this.service.GetSubsidyPassagesSpentInTimeSlot(dbAlias, p.GetInt("subsidyID"), p.GetString("cardNum"), p.GetDateTime("startDate"), p.GetInt("startTimeSeconds"), p.GetInt("endTimeSeconds"), ref numPassages, ref amountSpent);
                    jsonAnswer.WriteObjectPairs("result", "numPassages", numPassages, "amountSpent", amountSpent);
                    break;
                }
            case "InsertUpdatePrintJob":
                {
                    this.service.InsertUpdatePrintJob(dbAlias, p.GetString("xmlData"), p.GetDateTime("transactionDate"), tillID, p.GetInt("transNum"), p.GetDateTime("bookkeepingDate"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "InsertUpdateSerializedData":
                {
                    this.service.InsertUpdateSerializedData(dbAlias, p.GetString("xmlData"), p.GetDateTime("transactionDate"), tillID, p.GetInt("transNum"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "GetNotCountedShifts_S":
                {
                    string[] shifts = this.service.GetNotCountedShifts_S(dbAlias, p.GetString("level"), p.GetInt("operatorID"), p.GetInt("shopID"));
                    jsonAnswer.WriteObjectPairs("result", "shifts", shifts);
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
                    byte[] suspendedCustomerTransaction = this.service.ResumeSuspendedCustomerTransaction(dbAlias, p.GetString("cardNum"), ref shopID);
                    jsonAnswer.WriteObjectPairs("result", "result", suspendedCustomerTransaction, "shopID", shopID);
                    break;
                }
            case "GetSuspendedCustomerTransactions":
                {
                    byte[][] result = this.service.GetSuspendedCustomerTransactions(dbAlias, p.GetInt("shopID"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "SuspendCustomerTransaction":
                {
                    this.service.SuspendCustomerTransaction(dbAlias, p.GetString("cardNum"), p.GetBytes("transData"), p.GetInt("shopID"));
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
                    DataTable dt = this.service.GetLogInfo(dbAlias, tillID, p.GetString("tableName"), p.GetInt("logDays"), p.GetBool("deleteOldLogs"));
                    jsonAnswer.WriteObjectPairs("result", "datatable", dt);
                    break;
                }
            case "GetLogSize":
                {
                    int fileSize;
                    bool result = this.service.GetLogSize(dbAlias, tillID, p.GetString("tableName"), p.GetDateTime("date"), out fileSize);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "fileSize", fileSize);
                    break;
                }
            case "AddLogFile":
                {
                    this.service.AddLogFile(dbAlias, tillID, p.GetString("tableName"), p.GetDateTime("fileDate"), p.GetLong("fileSize"), p.GetBytes("fileData"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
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
                    int rowsNum = this.service.ExecuteNonQuery(dbAlias, p.GetString("sql"));
                    jsonAnswer.WriteObjectPairs("result", "rowsNum", rowsNum);
                    break;
                }
            case "GetNextVal":
                {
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
            case "GetSharedCounterByID_S":
                {
                    string sharedCounter = this.service.GetSharedCounterByID_S(dbAlias, p.GetInt("counterID"));
                    jsonAnswer.WriteObjectPairs("result", "sharedCounter", sharedCounter);
                    break;
                }
            case "SaveAndSendSupportData":
                {
                    this.service.SaveAndSendSupportData(dbAlias, p.GetInt("shopCode"), p.GetInt("tillCode"), p.GetString("fileName"), p.GetBytes("data"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "ChangeArticlePrice":
                {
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
                    DataSet ds = this.service.SelectDataSet(dbAlias, p.GetStringArray("queries"));
                    jsonAnswer.WriteObjectPairs("result", "dataset", ds);
                    break;
                }
            case "SelectDataSetWithNames":
                {
                    DataSet ds = this.service.SelectDataSetWithNames(dbAlias, p.GetObject<List<KeyValuePair<string, string>>>("queries"));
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
                    this.service.SendTillAlive(dbAlias, p.GetInt("p"), p.GetInt("numOfflineTransactions"), p.GetInt("numInvalidTransactions"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "CheckTemporaryConvention":
                {
                    int dummy;
                    bool result = this.service.CheckTemporaryConvention(dbAlias, p.GetBool("p"), p.GetString("conventionCustomerCode"), out dummy);
                    jsonAnswer.WriteObjectPairs("result", "result", result, "dummy", dummy);
                    break;
                }
            case "ProcessSnapshot":
                {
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
                    int inserted = this.service.InsertRecordTrace(dbAlias, p.GetObject<LocalDBClassBase>("record"), p.GetBool("nonStandardFields"), p.GetBool("traceExceptions"));
                    jsonAnswer.WriteObjectPairs("result", "result", inserted);
                    break;
                }
            case "GetShopCount":
                {
                    int tillCount = this.service.GetShopCount(dbAlias);
                    jsonAnswer.WriteObjectPairs("result", "shopCount", tillCount);
                    break;
                }
            case "GetCPUUsage":
                {
                    int availableSnapshotSlotsCount;
                    float cpu = this.service.GetCPUUsage(out availableSnapshotSlotsCount);
                    jsonAnswer.WriteObjectPairs("result", "CPUUsage", cpu, "availableSnapshotSlotsCount", availableSnapshotSlotsCount);
                    break;
                }
            case "GetCurrentConventionCustomerCode":
                {
                    string convention = this.service.GetCurrentConventionCustomerCode(dbAlias);
                    jsonAnswer.WriteObjectPairs("result", "convention", convention);
                    break;
                }
            case "GetConventionCollectionCustomerCode":
                {
                    string convention = this.service.GetConventionCollectionCustomerCode(p.GetObject<ConventionManager.ConventionInfoCollectionData>("data"));
                    jsonAnswer.WriteObjectPairs("result", "convention", convention);
                    break;
                }
            case "VerifyBetaKey":
                {
                    bool result = this.service.VerifyBetaKey(p.GetString("betaKeyText"), p.GetString("clientID"));
                    jsonAnswer.WriteObjectPairs("result", "result", result);
                    break;
                }
            case "CalculateCardBalance":
                {
                    CalcBalanceTransactionTypes transType = (CalcBalanceTransactionTypes)Enum.Parse(typeof(CalcBalanceTransactionTypes), p.GetString("transType"), true);
                    RecalcCustomer customer = this.service.CalculateCardBalance(dbAlias, p.GetDateTime("startDate"), transType, p.GetObject<RecalcCustomer>("customer"), p.GetBool("emulateOnly"));
                    jsonAnswer.WriteObjectPairs("result", "customer", Serialize((object)customer));
                    break;
                }
            case "CalculateCardsBalance":
                {
                    CalcBalanceTransactionTypes transType = (CalcBalanceTransactionTypes)Enum.Parse(typeof(CalcBalanceTransactionTypes), p.GetString("transType"), true);
                    this.service.CalculateCardsBalance(dbAlias, p.GetDateTime("startDate"), transType, p.GetString("visibilityCriteria"));
                    jsonAnswer.WriteObjectPairs("result");
                    break;
                }
            case "CalculateCustomersCardsBalance":
                {
                    CalcBalanceTransactionTypes transType = (CalcBalanceTransactionTypes)Enum.Parse(typeof(CalcBalanceTransactionTypes), p.GetString("transType"), true);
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
                    DistributionServer.GetFileResults result;
                    byte[] chunkData;
                    int chunkSize;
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
                    DataSet ds = this.service.GetPartialDBCustomerData(dbAlias, p.GetString("cardNum"), p.GetString("visibilityList"), p.GetDateTime("tillDate"));
                    jsonAnswer.WriteObjectPairs("result", "dataset", ds);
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
