/*
 * Implements IFrontEndDbAccess on the client side by turning database, shift, licensing,
 * visibility and file-distribution operations into JSON-RPC calls. Most methods build a flat
 * object array of alternating parameter names and values. They pass it with a remote method name
 * to the inherited InvokeMethod or InvokeObjectMethod, then read typed fields out of the returned
 * JsonObject by key. Complex arguments go through the inherited Serialize first, and enum results
 * arrive as strings that are parsed ignoring case. Bulk SQL calls and the full and custom
 * snapshots also pass the inherited longRequestTimeout. SelectDataTable and ExecuteScalar reuse
 * SelectDataTableWithPaging instead of building their own request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate.Shared.Models;
using static QUAVORIX.FrontEnd.Server.FileDistributionManager.DistributionServer;
using QUAVORIX.FrontEnd.Server.Licensing;
using QUAVORIX.Serialization.JSONs;
using static System.Net.Mime.MediaTypeNames;
using System.Collections.Specialized;
using QUAVORIX.Utilities;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.Utilities.Identity;
using System.Linq;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// Declares no fields; the only state touched here, ClientJwt and longRequestTimeout, is
    /// inherited from JsonRpcClient. Remote method names and parameter keys are literal strings
    /// that form the call contract. GetLicenseInfo2, CheckLicense2 and
    /// GetSubsidyPassagesSpentInTimeSlot2 invoke a remote name that differs from their own C# name,
    /// so renaming a wrapper does not change what it calls.
    /// </summary>
    public class JsonDbAccess : JsonRpcClient, IFrontEndDbAccess
    {
        /// <summary>
        /// Forwards the URL, timeout and password unchanged to the base constructor, without
        /// supplying an identity.
        /// </summary>
        public JsonDbAccess(string serverUrl, int timeout, string password) : base(serverUrl, timeout, password) { }

        /// <summary>
        /// Same as the overload above, but also hands frontEndIdentity to the base constructor.
        /// </summary>
        public JsonDbAccess(string serverUrl, int timeout, string password, IIdentity frontEndIdentity) : base(serverUrl, timeout, password, frontEndIdentity) { }
        /// <summary>
        /// Sends the serialized record under the key "record", while UpdateRecord and DeleteRecord
        /// use "serializedRecord". It returns the integer the response holds under "inserted". Keep
        /// each key exactly as written when editing these calls.
        /// </summary>
        public int InsertRecord(string dbAlias, LocalDBClassBase record, bool nonStandardFields)
        {
            return InvokeMethod("InsertRecord",
                                new object[] { "dbAlias", dbAlias, "record", Serialize(record),
                                               "nonStandardFields", nonStandardFields }).GetInt("inserted");
        }

        /// <summary>
        /// The response carries the new values as strings under "inserted", and each one is
        /// converted with int.Parse in server order. For example ["12","15"] becomes [12, 15], and
        /// an empty array gives an empty result. A non-numeric entry throws FormatException, and a
        /// value beyond int range throws OverflowException, so a bad entry aborts the whole call
        /// with no partial array returned.
        /// </summary>
        public int[] InsertComplexRecord(string dbAlias, DbComplexRecord record, bool nonStandardFields)
        {
            string[] resultStrings = InvokeMethod("InsertComplexRecord",
                                                  new object[] { "dbAlias", dbAlias, "serializedRecord",
                                                                 Serialize(record), "nonStandardFields", nonStandardFields })
                                     .GetStringArray("inserted");
            // One slot per returned string, so the output length always equals the response array
            // length.
            int[] result = new int[resultStrings.Length];
            for (int idx = 0; idx < resultStrings.Length; idx++)
            {
                // int.Parse uses the current culture, so the strings must be plain integer text
                // for that culture.
                result[idx] = int.Parse(resultStrings[idx]);
            }
            return result;
        }

        /// <summary>
        /// Mirrors InsertComplexRecord, but calls the remote update and reads the "updated" string
        /// array. The same parse loop follows, with the same failure cases on bad entries.
        /// </summary>
        public int[] UpdateComplexRecord(string dbAlias, DbComplexRecord record, bool nonStandardFields)
        {
            string[] resultStrings = InvokeMethod("UpdateComplexRecord",
                                                  new object[] { "dbAlias", dbAlias, "serializedRecord",
                                                                 Serialize(record), "nonStandardFields", nonStandardFields })
                                     .GetStringArray("updated");
            // Sized from the response, not from the record, so the count is whatever the server
            // reports.
            int[] result = new int[resultStrings.Length];
            for (int idx = 0; idx < resultStrings.Length; idx++)
            {
                result[idx] = int.Parse(resultStrings[idx]);
            }
            return result;
        }

        /// <summary>
        /// Both outputs come from one response. ID is assigned from "ID" before the "result" flag
        /// is returned, so the out value is set even when the flag is false; its meaning in that
        /// case is decided remotely.
        /// </summary>
        public bool InsertRecordCheckDuplicated(string dbAlias, LocalDBClassBase record, out int ID)
        {
            JsonObject result = InvokeMethod("InsertRecordCheckDuplicated",
                new object[] { "dbAlias", dbAlias, "serializedRecord", Serialize(record) });
            ID = result.GetInt("ID");
            return result.GetBool("result");
        }

        /// <summary>
        /// Returns the "result" flag only. The passed record is serialized but never refreshed from
        /// the response, so any values the server changes are not reflected in the caller's object.
        /// </summary>
        public bool UpdateRecord(string dbAlias, LocalDBClassBase record, bool nonStandardFields)
        {
            return InvokeMethod("UpdateRecord", new object[]  { "dbAlias", dbAlias, "serializedRecord",
                                                              Serialize(record),
                                                              "nonStandardFields", nonStandardFields })
                   .GetBool("result");
        }

        /// <summary>
        /// Sends the whole serialized record rather than just an identifier, and reports the
        /// outcome through the "result" flag.
        /// </summary>
        public bool DeleteRecord(string dbAlias, LocalDBClassBase record)
        {
            return InvokeMethod("DeleteRecord", new object[] { "dbAlias", dbAlias, "serializedRecord",
                                                             Serialize(record) })
                   .GetBool("result");
        }


        /// <summary>
        /// Returns a single "databaseDate" value; GetDatabaseUtcDate below fetches UTC and local
        /// time together.
        /// </summary>
        [Obsolete]
        public DateTime GetDatabaseDate(string dbAlias)
        {
            return InvokeMethod("GetDatabaseDate", new object[] { "dbAlias", dbAlias }).GetDateTime("databaseDate");
        }

        /// <summary>
        /// Both times are read from one response, so they come from a single round trip rather than
        /// two requests taken at different moments.
        /// </summary>
        public void GetDatabaseUtcDate(string dbAlias, out DateTime utcTime, out DateTime localTime)
        {
            JsonObject result = InvokeMethod("GetDatabaseUtcDate", new object[] { "dbAlias", dbAlias });
            utcTime = result.GetDateTime("utcTime");
            localTime = result.GetDateTime("localTime");
        }


        /// <summary>
        /// Takes no dbAlias and reads one "serverDate" value; GetServerUtcDate is the two-value
        /// form.
        /// </summary>
        [Obsolete]
        public DateTime GetServerDate()
        {
            return InvokeMethod("GetServerDate").GetDateTime("serverDate");
        }

        /// <summary>
        /// Same response shape as GetDatabaseUtcDate, but with no parameters, so only the remote
        /// method name differs.
        /// </summary>
        public void GetServerUtcDate(out DateTime utcTime, out DateTime localTime)
        {
            JsonObject result = InvokeMethod("GetServerUtcDate");
            utcTime = result.GetDateTime("utcTime");
            localTime = result.GetDateTime("localTime");
        }

        /// <summary>
        /// Goes through InvokeObjectMethod with longRequestTimeout and casts the raw result to
        /// byte[]. A null result passes through the cast as null, while any non-byte[] object
        /// throws InvalidCastException.
        /// </summary>
        public byte[] Snapshot(SnapshotRequest request)
        {
            return (byte[])InvokeObjectMethod(longRequestTimeout, "Snapshot", new object[] { "request", Serialize(request) });
        }

        /// <summary>
        /// Same long-timeout path and cast as Snapshot; only the request type and remote name
        /// differ.
        /// </summary>
        public byte[] CustomSnapshot(CustomSnapshotRequest request)
        {
            return (byte[])InvokeObjectMethod(longRequestTimeout, "CustomSnapshot", new object[] { "request", Serialize(request) });
        }

        /// <summary>
        /// Unlike Snapshot and CustomSnapshot, this uses InvokeMethod without longRequestTimeout
        /// and reads a JsonObject. deltaDbLastSequence is filled from the response before the
        /// "byteArray" payload is returned.
        /// </summary>
        public byte[] DeltaSnapshot(DeltaSnapshotRequest request, out long deltaDbLastSequence)
        {
            var result = InvokeMethod("DeltaSnapshot", new object[] { "request", Serialize(request) });
            deltaDbLastSequence = result.GetLong("deltaDbLastSequence");
            return result.GetBytes("byteArray");
        }

        /// <summary>
        /// The identifier and number are sent as separate string parameters, and the "creditCard"
        /// field is deserialized into a new DbCreditCard.
        /// </summary>
        public DbCreditCard CreateCreditCard(string dbAlias, string cardIdentifier, string cardNumber)
        {
            return InvokeMethod("CreateCreditCard", new object[]     { "dbAlias", dbAlias,
                                                                     "cardIdentifier", cardIdentifier,
                                                                     "cardNumber", cardNumber })
                   .GetObject<DbCreditCard>("creditCard");
        }

        /// <summary>
        /// The order number comes back as a string under "orderNum", not as an int, so its format
        /// is whatever the response contains.
        /// </summary>
        public string IncrementProductionCenterOrderNum(string dbAlias, int productionCenterID)
        {
            return InvokeMethod("IncrementProductionCenterOrderNum", new object[] { "dbAlias", dbAlias,
                                                                                  "productionCenterID", productionCenterID })
                   .GetString("orderNum");
        }

        /// <summary>
        /// Only the till identifies the logout. Nothing is read from the response, so failure can
        /// only surface as an exception from InvokeMethod.
        /// </summary>
        public void LogoutOperator(string dbAlias, int tillID)
        {
            InvokeMethod("LogoutOperator", new object[] { "dbAlias", dbAlias, "tillID", tillID });
        }

        /// <summary>
        /// The timestamp is the caller's value, forwarded as given rather than taken from a clock
        /// here.
        /// </summary>
        public void LoginOperator(string dbAlias, int operatorID, int tillID, DateTime timestamp)
        {
            InvokeMethod("LoginOperator", new object[] { "dbAlias", dbAlias, "operatorID", operatorID, "tillID", tillID, "timestamp", timestamp });
        }

        /// <summary>
        /// Although void, this returns its data through the out array read from "prices".
        /// roundFactor and bookkeepingDate are only forwarded, and no rounding is done in this
        /// method. The C# parameters articleId and priceLevelId are sent under "articleID" and
        /// "priceLevelID".
        /// </summary>
        public void GetPricesByArticleID(string dbAlias, int articleId, int priceLevelId, int shopId, string visibilityList,
                                         DateTime bookkeepingDate, decimal roundFactor, out DbPrice[] pricesArray)
        {
            // All inputs are sent as named pairs in one request; the order of the pairs in the
            // array is fixed by this list.
            JsonObject result = InvokeMethod("GetPricesByArticleID", new object[] { "dbAlias", dbAlias,
                                                                                    "articleID", articleId,
                                                                                    "priceLevelID", priceLevelId,
                                                                                    "shopID", shopId,
                                                                                    "visibilityList", visibilityList,
                                                                                    "bookkeepingDate", bookkeepingDate,
                                                                                    "roundFactor", roundFactor });
            pricesArray = result.GetObjectArray<DbPrice>("prices");
        }

        /// <summary>
        /// This overload adds a "tillDate" pair to the request.
        /// </summary>
        public DbArticle[] GetArticlesByCode(string dbAlias, string articleCode, string regionsList, int shopID, string visibilityList, DateTime tillDate)
        {
            return InvokeMethod("GetArticlesByCode",
                                new object[] { "dbAlias", dbAlias, "articleCode", articleCode,
                                               "regionsList", regionsList, "shopID", shopID,
                                               "visibilityList", visibilityList, "tillDate", tillDate })
                   .GetObjectArray<DbArticle>("articles");
        }

        /// <summary>
        /// Omits the "tillDate" key entirely instead of sending a default date, so the two
        /// overloads send different parameter sets to the same remote method.
        /// </summary>
        public DbArticle[] GetArticlesByCode(string dbAlias, string articleCode, string regionsList, int shopID, string visibilityList)
        {
            return InvokeMethod("GetArticlesByCode",
                                new object[] { "dbAlias", dbAlias, "articleCode", articleCode,
                                               "regionsList", regionsList, "shopID", shopID,
                                               "visibilityList", visibilityList })
                   .GetObjectArray<DbArticle>("articles");
        }

        /// <summary>
        /// Deserializes the "article" field into a single DbArticle.
        /// </summary>
        public DbArticle GetArticleByID(string dbAlias, int articleID)
        {
            return InvokeMethod("GetArticleByID", new object[] { "dbAlias", dbAlias, "articleID", articleID })
                   .GetObject<DbArticle>("article");
        }

        /// <summary>
        /// Returns only the code string from "articleCode" rather than the full article.
        /// </summary>
        public string GetArticleCodeByID(string dbAlias, int articleID)
        {
            return InvokeMethod("GetArticleCodeByID", new object[] { "dbAlias", dbAlias, "articleID", articleID })
                   .GetString("articleCode");
        }

        /// <summary>
        /// Returns a whole DataSet from "dataset", so the table and column layout is defined by the
        /// response, not by this class.
        /// </summary>
        public DataSet GetPartialDBArticleData(string dbAlias, string articleCode, int shopID, string visibilityList, DateTime tillDate)
        {
            return InvokeMethod("GetPartialDBArticleData", new object[] { "dbAlias", dbAlias, "articleCode", articleCode,
                                                                          "shopID", shopID, "visibilityList", visibilityList,
                                                                          "tillDate", tillDate }).GetDataSet("dataset");
        }

        /// <summary>
        /// Customer counterpart of GetPartialDBArticleData, keyed by card number and read from the
        /// same "dataset" field.
        /// </summary>
        public DataSet GetPartialDBCustomerData(string dbAlias, string cardNum, string visibilityList, DateTime tillDate)
        {
            return InvokeMethod("GetPartialDBCustomerData", new object[] { "dbAlias", dbAlias, "cardNum", cardNum,
                                                                           "visibilityList", visibilityList, "tillDate", tillDate })
                   .GetDataSet("dataset");
        }

        /// <summary>
        /// Returns the integer under "regionID" for the given country and state code.
        /// </summary>
        public int GetRegion(string dbAlias, int countryID, int stateCode)
        {
            return InvokeMethod("GetRegion", new object[] { "dbAlias", dbAlias, "countryID", countryID, "stateCode", stateCode })
                   .GetInt("regionID");
        }

        /// <summary>
        /// The DbRegion array keeps the order in which the response lists it under "regionTree".
        /// </summary>
        public DbRegion[] GetRegionTree(string dbAlias, int regionID)
        {
            return InvokeMethod("GetRegionTree", new object[] { "dbAlias", dbAlias, "regionID", regionID })
                   .GetObjectArray<DbRegion>("regionTree");
        }


        /// <summary>
        /// Fills both out values before deserializing the customer, so all three results come from
        /// the same response. suspendedTransaction is raw bytes that this class passes through
        /// without interpreting.
        /// </summary>
        public DbCustomer GetCustomerAndSuspensionByCardNum(string dbAlias, string cardNum, int shopID,
                                                            string visibilityList, out byte[] suspendedTransaction, out int suspensionShopID)
        {
            JsonObject result = InvokeMethod("GetCustomerAndSuspensionByCardNum", new object[] { "dbAlias", dbAlias, "cardNum", cardNum,
                                                                                                 "shopID", shopID, "visibilityList", visibilityList });
            suspendedTransaction = result.GetBytes("suspendedTransaction");
            suspensionShopID = result.GetInt("suspensionShopID");
            return result.GetObject<DbCustomer>("customer");
        }

        /// <summary>
        /// Lookup by card number only, with no shop or visibility filter, unlike
        /// GetCustomerAndSuspensionByCardNum.
        /// </summary>
        public DbCustomer GetCustomerByCardNum(string dbAlias, string cardNum)
        {
            return InvokeMethod("GetCustomerByCardNum", new object[] { "dbAlias", dbAlias, "cardNum", cardNum })
                   .GetObject<DbCustomer>("customer");
        }

        /// <summary>
        /// Lookup by numeric ID, deserialized from "customer".
        /// </summary>
        public DbCustomer GetCustomerByID(string dbAlias, int customerID)
        {
            return InvokeMethod("GetCustomerByID", new object[] { "dbAlias", dbAlias, "customerID", customerID })
                   .GetObject<DbCustomer>("customer");
        }

        /// <summary>
        /// includeNoManualInput and visibilityList are forwarded as filters. The results are
        /// DbCodeDescription entries; GetCustomerDetailsByDescription returns full DbCustomer
        /// objects for the same inputs.
        /// </summary>
        public DbCodeDescription[] GetCustomersByDescription(string dbAlias, string description, bool includeNoManualInput, string visibilityList)
        {
            return InvokeMethod("GetCustomersByDescription", new object[]  { "dbAlias", dbAlias, "description", description,
                                                                           "includeNoManualInput", includeNoManualInput, "visibilityList", visibilityList })
                   .GetObjectArray<DbCodeDescription>("codeDescriptions");
        }
        /// <summary>
        /// Same request as GetCustomersByDescription plus an "additionalConditions" string that is
        /// passed through untouched.
        /// </summary>
        public DbCodeDescription[] GetCustomersByDescriptionAndAdditionalConditions(string dbAlias, string description, bool includeNoManualInput, string visibilityList, string additionalConditions)
        {
            return InvokeMethod("GetCustomersByDescriptionAndAdditionalConditions", new object[]  { "dbAlias", dbAlias, "description", description,
                                                                           "includeNoManualInput", includeNoManualInput, "visibilityList", visibilityList,
                                                                           "additionalConditions", additionalConditions })
                   .GetObjectArray<DbCodeDescription>("codeDescriptions");
        }

        /// <summary>
        /// Same parameters as GetCustomersByDescription, but the "customers" field is deserialized
        /// into full DbCustomer objects.
        /// </summary>
        public DbCustomer[] GetCustomerDetailsByDescription(string dbAlias, string description, bool includeNoManualInput, string visibilityList)
        {
            return InvokeMethod("GetCustomerDetailsByDescription", new object[]  { "dbAlias", dbAlias, "description", description,
                                                                                "includeNoManualInput", includeNoManualInput, "visibilityList", visibilityList })
                   .GetObjectArray<DbCustomer>("customers");
        }

        /// <summary>
        /// The key here is "shopId" with a lowercase d, unlike "shopID" in most other calls; keep
        /// the casing as written.
        /// </summary>
        public DbCodeDescription[] GetCostCentersByDescription(string dbAlias, string description, int shopId)
        {
            return InvokeMethod("GetCostCentersByDescription", new object[]  { "dbAlias", dbAlias, "description", description, "shopId", shopId })
                   .GetObjectArray<DbCodeDescription>("codeDescriptions");
        }

        /// <summary>
        /// Sends the caller's current numPassages and amountSpent as inputs, then overwrites both
        /// ref parameters with the response values, so whatever was passed in is replaced.
        /// </summary>
        [Obsolete("Please use GetSubsidyPassagesSpentInTimeSlot")]
        public void GetSubsidyPassagesSpent(string dbAlias, int subsidyID, string cardNum, DateTime startDate, ref int numPassages, ref decimal amountSpent)
        {
            JsonObject result = InvokeMethod("GetSubsidyPassagesSpent", new object[] { "dbAlias", dbAlias, "subsidyID", subsidyID,
                                                                                     "cardNum", cardNum, "startDate", startDate,
                                                                                     "numPassages", numPassages, "amountSpent", amountSpent });
            numPassages = result.GetInt("numPassages");
            amountSpent = result.GetDecimal("amountSpent");
        }

        /// <summary>
        /// Adds a time window given as startTimeSeconds and endTimeSeconds to the older call, with
        /// the same send-then-overwrite handling of the ref values.
        /// </summary>
        [Obsolete("Please use overloaded version")]
        public void GetSubsidyPassagesSpentInTimeSlot(string dbAlias, int subsidyID, string cardNum, DateTime startDate, int startTimeSeconds, int endTimeSeconds, ref int numPassages, ref decimal amountSpent)
        {
            JsonObject result = InvokeMethod("GetSubsidyPassagesSpentInTimeSlot", new object[] { "dbAlias", dbAlias, "subsidyID", subsidyID,
                                                                                     "cardNum", cardNum, "startDate", startDate,
                                                                                     "startTimeSeconds", startTimeSeconds,
                                                                                     "endTimeSeconds", endTimeSeconds,
                                                                                     "numPassages", numPassages, "amountSpent", amountSpent });
            numPassages = result.GetInt("numPassages");
            amountSpent = result.GetDecimal("amountSpent");
        }

        /// <summary>
        /// Invokes the remote GetSubsidyPassagesSpentInTimeSlot rather than a name ending in 2, and
        /// adds an "endDate" key. The C# names differ from the wire keys: startSeconds and
        /// endSeconds travel as "startTimeSeconds" and "endTimeSeconds", and amountUsed is sent and
        /// read back under "amountSpent".
        /// </summary>
        public void GetSubsidyPassagesSpentInTimeSlot2(string dbAlias, int subsidyID, string cardNum, DateTime startDate, DateTime endDate, int startSeconds, int endSeconds, ref int numPassages, ref decimal amountUsed)
        {
            JsonObject result = InvokeMethod("GetSubsidyPassagesSpentInTimeSlot", new object[] { "dbAlias", dbAlias, "subsidyID", subsidyID,
                                                                                     "cardNum", cardNum, "startDate", startDate, "endDate", endDate,
                                                                                     "startTimeSeconds", startSeconds,
                                                                                     "endTimeSeconds", endSeconds,
                                                                                     "numPassages", numPassages, "amountSpent", amountUsed });
            numPassages = result.GetInt("numPassages");
            amountUsed = result.GetDecimal("amountSpent");
        }

        /// <summary>
        /// Forwards the XML string as-is with its till, transaction number and dates; nothing is
        /// read from the response.
        /// </summary>
        public void InsertUpdatePrintJob(string dbAlias, string xmlData, DateTime transactionDate, int tillID, int transNum, DateTime bookkeepingDate)
        {
            InvokeMethod("InsertUpdatePrintJob", new object[] { "dbAlias", dbAlias, "xmlData", xmlData, "transactionDate", transactionDate,
                                                              "tillID", tillID, "transNum", transNum, "bookkeepingDate", bookkeepingDate });
        }

        /// <summary>
        /// Same as InsertUpdatePrintJob without bookkeepingDate.
        /// </summary>
        public void InsertUpdateSerializedData(string dbAlias, string xmlData, DateTime transactionDate, int tillID, int transNum)
        {
            InvokeMethod("InsertUpdateSerializedData", new object[] { "dbAlias", dbAlias, "xmlData", xmlData, "transactionDate", transactionDate,
                                                                    "tillID", tillID, "transNum", transNum });
        }

        /// <summary>
        /// "result" is parsed into InsertResult with ignoreCase true, so casing differences still
        /// match. A numeric string such as "3" is accepted as (InsertResult)3 even if no member has
        /// that value. A name that matches no member throws ArgumentException.
        /// </summary>
        [Obsolete("Use public InsertResult SaveTransaction2(string dbAlias, byte[] data, bool isOffline, out InsertSignatureError signatureError)")]
        public InsertResult SaveTransaction(string dbAlias, byte[] data, bool isOffline)
        {
            JsonObject result = InvokeMethod("SaveTransaction", new object[] { "dbAlias", dbAlias, "data", data, "isOffline", isOffline });
            return (InsertResult)Enum.Parse(typeof(InsertResult), result.GetString("result"), true);
        }

        /// <summary>
        /// signatureError is parsed before the main result, so an unparsable "signatureError"
        /// string throws before "result" is read at all.
        /// </summary>
        public InsertResult SaveTransaction2(string dbAlias, byte[] data, bool isOffline, out InsertSignatureError signatureError)
        {
            JsonObject result = InvokeMethod("SaveTransaction2", new object[] { "dbAlias", dbAlias, "data", data, "isOffline", isOffline });
            signatureError = (InsertSignatureError)Enum.Parse(typeof(InsertSignatureError), result.GetString("signatureError"), true);
            return (InsertResult)Enum.Parse(typeof(InsertResult), result.GetString("result"), true);
        }

        /// <summary>
        /// Sends the raw data bytes and parses "result" the same way as SaveTransaction.
        /// </summary>
        public InsertResult SaveMasterDetail(string dbAlias, byte[] data)
        {
            JsonObject result = InvokeMethod("SaveMasterDetail", new object[] { "dbAlias", dbAlias, "data", data });
            return (InsertResult)Enum.Parse(typeof(InsertResult), result.GetString("result"), true);
        }

        /// <summary>
        /// Same shape as SaveMasterDetail under a different remote name.
        /// </summary>
        public InsertResult SaveWithdrawalTransaction(string dbAlias, byte[] data)
        {
            JsonObject result = InvokeMethod("SaveWithdrawalTransaction", new object[] { "dbAlias", dbAlias, "data", data });
            return (InsertResult)Enum.Parse(typeof(InsertResult), result.GetString("result"), true);
        }

        /// <summary>
        /// Void with an out array filled from "shifts". primaryClosingType is handed to
        /// InvokeMethod as the enum value, so its encoding is left to the base class.
        /// </summary>
        public void GetShifts(string dbAlias, int shopID, int tillID, DbShift.ClosingType primaryClosingType, out DbShift[] closings)
        {
            JsonObject result = InvokeMethod("GetShifts", new object[] { "dbAlias", dbAlias, "shopID", shopID, "tillID", tillID,
                                                                       "primaryClosingType", primaryClosingType });
            closings = result.GetObjectArray<DbShift>("shifts");
        }

        /// <summary>
        /// level is sent as the enum value, like primaryClosingType in GetShifts.
        /// </summary>
        public DbShift[] GetNotCountedShifts(string dbAlias, DbShift.ShiftLevel level, int operatorID, int shopID)
        {
            return InvokeMethod("GetNotCountedShifts", new object[]  { "dbAlias", dbAlias, "level", level,
                                                                      "operatorID", operatorID, "shopID", shopID })
                   .GetObjectArray<DbShift>("shifts");
        }

        /// <summary>
        /// The caller's shift reference is replaced by a new object deserialized from "shift", so
        /// the object originally passed in is left as it was. openingDateUpdated comes from the
        /// same response.
        /// </summary>
        public void InsertShift(string dbAlias, ref DbShift shift, out bool openingDateUpdated)
        {
            JsonObject result = InvokeMethod("InsertShift", new object[] { "dbAlias", dbAlias, "shift", Serialize(shift) });
            shift = result.GetObject<DbShift>("shift");
            openingDateUpdated = result.GetBool("openingDateUpdated");
        }

        /// <summary>
        /// Takes only the alias and reads nothing back.
        /// </summary>
        public void DefragmentOperatorShifts(string dbAlias)
        {
            InvokeMethod("DefragmentOperatorShifts", new object[] { "dbAlias", dbAlias });
        }

        /// <summary>
        /// Same replace-the-reference pattern as InsertShift, under the remote update call.
        /// </summary>
        public void UpdateShift(string dbAlias, ref DbShift shift, out bool openingDateUpdated)
        {
            JsonObject result = InvokeMethod("UpdateShift", new object[] { "dbAlias", dbAlias, "shift", Serialize(shift) });
            shift = result.GetObject<DbShift>("shift");
            openingDateUpdated = result.GetBool("openingDateUpdated");
        }

        /// <summary>
        /// Returns the integer under "operators"; currentOperatorID is forwarded with the till and
        /// opening date.
        /// </summary>
        public int CheckActiveOperatorsInShift(string dbAlias, DateTime openingDate, int tillID, int currentOperatorID)
        {
            return InvokeMethod("CheckActiveOperatorsInShift", new object[]   { "dbAlias", dbAlias, "openingDate", openingDate,
                                                                              "tillID", tillID, "currentOperatorID", currentOperatorID })
                   .GetInt("operators");
        }

        /// <summary>
        /// shopID is ref: the caller's value is sent, then overwritten with "shopID" from the
        /// response, so the shop reported back can differ from the one requested. The transaction
        /// bytes come from "result".
        /// </summary>
        public byte[] ResumeSuspendedCustomerTransaction(string dbAlias, string cardNum, ref int shopID)
        {
            JsonObject result = InvokeMethod("ResumeSuspendedCustomerTransaction", new object[] { "dbAlias", dbAlias,
                                                                                                "cardNum", cardNum, "shopID", shopID });
            shopID = result.GetInt("shopID");
            return result.GetBytes("result");
        }

        /// <summary>
        /// Returns a jagged array read from "result", one byte[] per entry in the response.
        /// </summary>
        public byte[][] GetSuspendedCustomerTransactions(string dbAlias, int shopID)
        {
            return InvokeMethod("GetSuspendedCustomerTransactions", new object[] { "dbAlias", dbAlias, "shopID", shopID })
                   .GetBytesArray("result");
        }

        /// <summary>
        /// transData goes out as a raw byte[] together with the caller-supplied timestamp.
        /// </summary>
        public void SuspendCustomerTransaction(string dbAlias, string cardNum, byte[] transData, int shopID, DateTime timestamp)
        {
            InvokeMethod("SuspendCustomerTransaction", new object[] { "dbAlias", dbAlias, "cardNum", cardNum, "transData", transData,
                                                                    "shopID", shopID, "timestamp", timestamp });
        }

        /// <summary>
        /// Returns the "result" flag for clearing the card's suspension at the given shop.
        /// </summary>
        public bool ClearSuspendedCustomer(string dbAlias, string cardNum, int shopID)
        {
            return InvokeMethod("ClearSuspendedCustomer", new object[] { "dbAlias", dbAlias, "cardNum", cardNum, "shopID", shopID })
                   .GetBool("result");
        }

        /// <summary>
        /// logDays and deleteOldLogs are only forwarded; the DataTable is read from "datatable".
        /// </summary>
        public DataTable GetLogInfo(string dbAlias, int tillID, string tableName, int logDays, bool deleteOldLogs)
        {
            return InvokeMethod("GetLogInfo", new object[] { "dbAlias", dbAlias, "tillID", tillID, "tableName", tableName,
                                                             "logDays", logDays, "deleteOldLogs", deleteOldLogs })
                   .GetDataTable("datatable");
        }

        /// <summary>
        /// fileSize is assigned before the "result" flag is returned. It is read as int, while
        /// AddLogFile sends sizes as long.
        /// </summary>
        public bool GetLogSize(string dbAlias, int tillID, string tableName, DateTime date, out int fileSize)
        {
            JsonObject result = InvokeMethod("GetLogSize", new object[] { "dbAlias", dbAlias, "tillID", tillID, "tableName", tableName,
                                                                        "date", date });
            fileSize = result.GetInt("fileSize");
            return result.GetBool("result");
        }

        /// <summary>
        /// File content and size travel as separate parameters, so fileSize is not derived from
        /// fileData.Length here.
        /// </summary>
        public void AddLogFile(string dbAlias, int tillID, string tableName, DateTime fileDate, long fileSize, byte[] fileData)
        {
            InvokeMethod("AddLogFile", new object[] { "dbAlias", dbAlias, "tillID", tillID, "tableName", tableName, "fileDate", fileDate,
                                                    "fileSize", fileSize, "fileData", fileData });
        }

        /// <summary>
        /// The transaction and withdrawal delete calls differ only in remote name and key
        /// ("transactionId" versus "withdrawalID").
        /// </summary>
        public void DeleteDelTransRecord(string dbAlias, int transactionId)
        {
            InvokeMethod("DeleteDelTransRecord", new object[] { "dbAlias", dbAlias, "transactionId", transactionId });
        }

        public void DeleteDelWithdrawalRecord(string dbAlias, int withdrawalID)
        {
            InvokeMethod("DeleteDelWithdrawalRecord", new object[] { "dbAlias", dbAlias, "withdrawalID", withdrawalID });
        }

        /// <summary>
        /// The retry-increment pair follows the same pattern as the delete pair above, with
        /// matching keys.
        /// </summary>
        public void IncDelTransRecordRetry(string dbAlias, int transactionId)
        {
            InvokeMethod("IncDelTransRecordRetry", new object[] { "dbAlias", dbAlias, "transactionId", transactionId });
        }

        public void IncDelWithdrawalRecordRetry(string dbAlias, int withdrawalID)
        {
            InvokeMethod("IncDelWithdrawalRecordRetry", new object[] { "dbAlias", dbAlias, "withdrawalID", withdrawalID });
        }

        /// <summary>
        /// Sends the log bytes with the program version string and caller timestamp; nothing is
        /// read back.
        /// </summary>
        public void SaveConfigurationLog(string dbAlias, int tillID, string programVersion, byte[] logData, DateTime timestamp)
        {
            InvokeMethod("SaveConfigurationLog", new object[] { "dbAlias", dbAlias, "tillID", tillID, "programVersion", programVersion,
                                                              "logData", logData, "timestamp", timestamp });
        }

        /// <summary>
        /// Shorthand for SelectDataTableWithPaging from row 0 with int.MaxValue as page size, so
        /// the whole result is asked for in one page.
        /// </summary>
        public DataTable SelectDataTable(string dbAlias, string sql)
        {
            return SelectDataTableWithPaging(dbAlias, sql, 0, int.MaxValue);
        }

        /// <summary>
        /// Passes longRequestTimeout and forwards both paging values unchanged. For example,
        /// pageInitialRow 100 and queryPageSize 50 send exactly those numbers, and the server
        /// decides what rows they select.
        /// </summary>
        public DataTable SelectDataTableWithPaging(string dbAlias, string sql, int pageInitialRow, int queryPageSize)
        {
            return InvokeMethod(longRequestTimeout, "SelectDataTableWithPaging",
                                new object[] { "dbAlias", dbAlias, "sql", sql, "pageInitialRow", pageInitialRow, "queryPageSize", queryPageSize }).
                   GetDataTable("datatable");
        }

        /// <summary>
        /// Also passes longRequestTimeout and returns the integer under "rowsNum".
        /// </summary>
        public int ExecuteNonQuery(string dbAlias, string sql)
        {
            return InvokeMethod(longRequestTimeout, "ExecuteNonQuery", new object[] { "dbAlias", dbAlias, "sql", sql }).GetInt("rowsNum");
        }

        /// <summary>
        /// Unlike ExecuteNonQuery, this call does not pass longRequestTimeout. The parameters are
        /// sent under the key "dict" as a single string rather than as separate JSON values.
        /// </summary>
        public int ExecuteParametrizedNonQuery(string dbAlias, string sql, Dictionary<string, object> parameters)
        {
            // Two slots per entry, one for the key and one for the value. A null dictionary throws
            // NullReferenceException here, and an empty one yields a zero-length array.
            object[] paramArray = new object[2 * parameters.Count];
            int index = 0;
            // Entries are written in the dictionary's enumeration order; for example {"@id": 5,
            // "@name": "x"} becomes ["@id", 5, "@name", "x"].
            foreach (string key in parameters.Keys)
            {
                paramArray[index++] = key;
                paramArray[index++] = parameters[key];
            }
            // The flattened array is turned into one string by ToStringXML.
            string dictString = paramArray.ToStringXML();

            return InvokeMethod("ExecuteParametrizedNonQuery", new object[] { "dbAlias", dbAlias, "sql", sql, "dict", dictString }).GetInt("rowsNum");
        }

        /// <summary>
        /// Builds on SelectDataTable, so it uses the long timeout and the unlimited page, then
        /// keeps only the first cell.
        /// </summary>
        public object ExecuteScalar(string dbAlias, string sql)
        {
            DataTable dataTable = SelectDataTable(dbAlias, sql);
            // A null table and a table with zero rows both give null, so the caller cannot tell
            // them apart.
            if (dataTable == null || dataTable.Rows.Count == 0)
            {
                return null;
            }
            // Returns row 0, column 0 as stored in the table. A table with rows but no columns
            // throws IndexOutOfRangeException here.
            return dataTable.Rows[0][0];
        }

        /// <summary>
        /// Returns the integer under "nextVal" for the named table.
        /// </summary>
        public int GetNextVal(string dbAlias, string tableName)
        {
            return InvokeMethod("GetNextVal", new object[] { "dbAlias", dbAlias, "tableName", tableName }).GetInt("nextVal");
        }

        /// <summary>
        /// Returns the "isIdentity" flag for the column and table pair.
        /// </summary>
        public bool IsColumnIdentity(string dbAlias, string columnName, string tableName)
        {
            return InvokeMethod("IsColumnIdentity", new object[] { "dbAlias", dbAlias, "columnName", columnName, "tableName", tableName })
                   .GetBool("isIdentity");
        }

        /// <summary>
        /// Deserializes a single DbFailedCardLoads object for the till.
        /// </summary>
        public DbFailedCardLoads GetFailedCardLoads(string dbAlias, int tillID)
        {
            return InvokeMethod("GetFailedCardLoads", new object[] { "dbAlias", dbAlias, "tillID", tillID }).GetObject<DbFailedCardLoads>("failedCardLoads");
        }

        /// <summary>
        /// The card number comes back as a string under "cardNum", so leading zeros or letters are
        /// kept.
        /// </summary>
        public string GetMaxAutomaticCardNumber(string dbAlias)
        {
            return InvokeMethod("GetMaxAutomaticCardNumber", new object[] { "dbAlias", dbAlias }).GetString("cardNum");
        }

        /// <summary>
        /// Takes only the operator ID and reads nothing back.
        /// </summary>
        public void DeleteTemporaryOperatorTableGroup(string dbAlias, int operatorID)
        {
            InvokeMethod("DeleteTemporaryOperatorTableGroup", new object[] { "dbAlias", dbAlias, "operatorID", operatorID });
        }

        /// <summary>
        /// Same pattern as InsertRecordCheckDuplicated: the out id is set from "id" before the
        /// "result" flag is returned.
        /// </summary>
        public bool InsertPresenceOperation(string dbAlias, DbPresenceOperation operation, out int id)
        {
            JsonObject result = InvokeMethod("InsertPresenceOperation",
                                             new object[] { "dbAlias", dbAlias, "operation", Serialize(operation) });
            id = result.GetInt("id");
            return result.GetBool("result");
        }

        /// <summary>
        /// Deserializes the operator's DbPresenceOperation from "presenceOperation".
        /// </summary>
        public DbPresenceOperation GetLastPresenceOperation(string dbAlias, int operatorID)
        {
            return InvokeMethod("GetLastPresenceOperation", new object[] { "dbAlias", dbAlias, "operatorID", operatorID })
                   .GetObject<DbPresenceOperation>("presenceOperation");
        }

        /// <summary>
        /// Returns a DataTable from "datatable" with no paging or long timeout.
        /// </summary>
        public DataTable GetComponentsDbVersions(string dbAlias)
        {
            return InvokeMethod("GetComponentsDbVersions", new object[] { "dbAlias", dbAlias }).GetDataTable("datatable");
        }

        /// <summary>
        /// sqlXmls goes out as a plain string array, not through Serialize. The returned
        /// ComponentVersion array is read from "result".
        /// </summary>
        public ComponentVersion[] UpdateDbStructure(string dbAlias, string[] sqlXmls)
        {
            return InvokeMethod("UpdateDbStructure", new object[] { "dbAlias", dbAlias, "sqlXmls", sqlXmls })
                   .GetObjectArray<ComponentVersion>("result");
        }

        /// <summary>
        /// Takes only the record ID and reads nothing back.
        /// </summary>
        public void DeleteExecFunctionRecord(string dbAlias, int recordID)
        {
            InvokeMethod("DeleteExecFunctionRecord", new object[]   { "dbAlias", dbAlias, "recordID", recordID });
        }

        /// <summary>
        /// Returns the visibility list as a string from "visibilityList".
        /// </summary>
        public string GetVisibilityListForTillID(string dbAlias, int tillID)
        {
            return InvokeMethod("GetVisibilityListForTillID", new object[] { "dbAlias", dbAlias, "tillID", tillID })
                   .GetString("visibilityList");
        }

        /// <summary>
        /// Takes no dbAlias. Both outputs come from one response: the main version string and the
        /// additional versions array.
        /// </summary>
        public void GetServerVersions(out string mainVersion, out AdditionalServerVersion[] additionalVersions)
        {
            JsonObject result = InvokeMethod("GetServerVersions");
            mainVersion = result.GetString("mainVersion");
            additionalVersions = result.GetObjectArray<AdditionalServerVersion>("additionalVersions");
        }

        /// <summary>
        /// Same response shape as GetServerVersions; only the remote method name differs.
        /// </summary>
        public void GetWCFServerVersions(out string mainVersion, out AdditionalServerVersion[] additionalVersions)
        {
            JsonObject result = InvokeMethod("GetWCFServerVersions");
            mainVersion = result.GetString("mainVersion");
            additionalVersions = result.GetObjectArray<AdditionalServerVersion>("additionalVersions");
        }

        /// <summary>
        /// lastUsedValue is sent as given. No read-modify-write happens in this method, so the
        /// caller supplies the value to store.
        /// </summary>
        public void UpdateSharedCounterValue(string dbAlias, int counterID, int lastUsedValue)
        {
            InvokeMethod("UpdateSharedCounterValue", new object[]  { "dbAlias", dbAlias, "counterID", counterID, "lastUsedValue", lastUsedValue });
        }

        /// <summary>
        /// Deserializes the DbSharedCounter from "sharedCounter".
        /// </summary>
        public DbSharedCounter GetSharedCounterByID(string dbAlias, int counterID)
        {
            return InvokeMethod("GetSharedCounterByID", new object[] { "dbAlias", dbAlias, "counterID", counterID })
                   .GetObject<DbSharedCounter>("sharedCounter");
        }

        /// <summary>
        /// The file bytes are sent with their name and the shop and till codes as plain strings.
        /// </summary>
        public void SaveAndSendSupportData(string dbAlias, string shopCode, string tillCode, string fileName, byte[] data)
        {
            InvokeMethod("SaveAndSendSupportData", new object[] { "dbAlias", dbAlias, "shopCode", shopCode, "tillCode", tillCode,
                                                                "fileName", fileName, "data", data });
        }

        /// <summary>
        /// The price is sent as a decimal with its article and price level IDs; the key is
        /// "pricelevelID" in lowercase l.
        /// </summary>
        public void ChangeArticlePrice(string dbAlias, int articleID, int pricelevelID, decimal newPrice)
        {
            InvokeMethod("ChangeArticlePrice", new object[]   { "dbAlias", dbAlias, "articleID", articleID,
                                                              "pricelevelID", pricelevelID, "newPrice", newPrice });
        }

        /// <summary>
        /// newPasswordHash is forwarded exactly as passed; no hashing is done here.
        /// </summary>
        public void ChangeOperatorAlphanumericPasswordExpiry(string dbAlias, int operatorID, string newPasswordHash, DateTime newExpiryDate)
        {
            InvokeMethod("ChangeOperatorAlphanumericPasswordExpiry", new object[] { "dbAlias", dbAlias, "operatorID", operatorID,
                                                                                  "newPasswordHash", newPasswordHash, "newExpiryDate", newExpiryDate });
        }

        /// <summary>
        /// queries is sent as a raw string array with longRequestTimeout, and one DataSet is read
        /// from "dataset".
        /// </summary>
        public DataSet SelectDataSet(string dbAlias, string[] queries)
        {
            return InvokeMethod(longRequestTimeout, "SelectDataSet", new object[] { "dbAlias", dbAlias, "queries", queries }).
                   GetDataSet("dataset");
        }

        /// <summary>
        /// Each KeyValuePair is copied into a KeyValue object in list order before serializing. For
        /// example ("Articles", "SELECT ...") becomes KeyValue { Key = "Articles", Value = "SELECT
        /// ..." }. A null list throws ArgumentNullException from Select.
        /// </summary>
        public DataSet SelectDataSetWithNames(string dbAlias, List<KeyValuePair<string, string>> queries)
        {
            List<KeyValue> kvs = queries.Select(x => new KeyValue() { Key = x.Key, Value = x.Value }).ToList();
            return InvokeMethod(longRequestTimeout, "SelectDataSetWithNames", new object[] { "dbAlias", dbAlias, "queries", Serialize(kvs) }).
                   GetDataSet("dataset");
        }

        /// <summary>
        /// Returns the "result" flag for the card's suspended transactions.
        /// </summary>
        public bool SuspendedTransactionsOnCard(string dbAlias, string cardNum)
        {
            return InvokeMethod("SuspendedTransactionsOnCard", new object[] { "dbAlias", dbAlias, "cardNum", cardNum })
                   .GetBool("result");
        }

        /// <summary>
        /// Same shape as SuspendedTransactionsOnCard, for money loads.
        /// </summary>
        public bool SuspendedMoneyLoadsOnCard(string dbAlias, string cardNum)
        {
            return InvokeMethod("SuspendedMoneyLoadsOnCard", new object[] { "dbAlias", dbAlias, "cardNum", cardNum })
                   .GetBool("result");
        }

        /// <summary>
        /// Sends the same till status fields as SendTillAlive, but also returns a DataSet from
        /// "dataset".
        /// </summary>
        public DataSet GetServerPushEvents(string dbAlias, int tillID, int numOfflineTransactions, int numInvalidTransactions, DateTime timestamp)
        {
            return InvokeMethod("GetServerPushEvents", new object[] { "dbAlias", dbAlias, "tillID", tillID, "numOfflineTransactions", numOfflineTransactions,
                                                                    "numInvalidTransactions", numInvalidTransactions, "timestamp", timestamp })
                   .GetDataSet("dataset");
        }

        /// <summary>
        /// Same parameters as GetServerPushEvents, with nothing read back.
        /// </summary>
        public void SendTillAlive(string dbAlias, int tillID, int numOfflineTransactions, int numInvalidTransactions, DateTime timestamp)
        {
            InvokeMethod("SendTillAlive", new object[] { "dbAlias", dbAlias, "tillID", tillID, "numOfflineTransactions", numOfflineTransactions,
                                                       "numInvalidTransactions", numInvalidTransactions, "timestamp", timestamp });
        }

        /// <summary>
        /// Like InsertRecord, it uses the "record" key, plus a traceExceptions flag. It reads its
        /// integer from "result" instead of "inserted".
        /// </summary>
        public int InsertRecordTrace(string dbAlias, LocalDBClassBase record, bool nonStandardFields, bool traceExceptions)
        {
            return InvokeMethod("InsertRecordTrace", new object[] { "dbAlias", dbAlias, "record", Serialize(record),
                                                                  "nonStandardFields", nonStandardFields, "traceExceptions", traceExceptions })
                   .GetInt("result");
        }

        /// <summary>
        /// availableSnapshotSlotsCount is set before the float "CPUUsage" is returned, both from
        /// one response.
        /// </summary>
        public float GetCPUUsage(out int availableSnapshotSlotsCount)
        {
            JsonObject result = InvokeMethod("GetCPUUsage");
            availableSnapshotSlotsCount = result.GetInt("availableSnapshotSlotsCount");
            return result.GetFloat("CPUUsage");
        }

        /// <summary>
        /// lastCounters is serialized out, then replaced by the object deserialized from the
        /// response. The bool "result" is returned separately.
        /// </summary>
        public bool GetLastCountersForTill(string dbAlias, int tillID, ref LocalCountersData lastCounters)
        {
            JsonObject result = InvokeMethod("GetLastCountersForTill", new object[] { "dbAlias", dbAlias, "tillID", tillID,
                                                                                     "lastCounters", Serialize(lastCounters) });
            lastCounters = result.GetObject<LocalCountersData>("lastCounters");
            return result.GetBool("result");
        }

        /// <summary>
        /// The whole list is deserialized at once from "result" as List&lt;RecalcCustomer&gt;.
        /// </summary>
        public List<RecalcCustomer> GetRecalcCustomersList(string dbAlias, CalcBalanceTransactionTypes transType, string visibilityCriteria, string cardNum)
        {
            return InvokeMethod("GetRecalcCustomersList", new object[] { "dbAlias", dbAlias, "transType", transType,
                                                                       "visibilityCriteria", visibilityCriteria, "cardNum", cardNum })
                   .GetObject<List<RecalcCustomer>>("result");
        }

        /// <summary>
        /// The customer is sent serialized and a new RecalcCustomer is returned; the object passed
        /// in is not updated. emulateOnly is only forwarded.
        /// </summary>
        public RecalcCustomer CalculateCardBalance(string dbAlias, DateTime startDate, CalcBalanceTransactionTypes transType, RecalcCustomer customer, bool emulateOnly)
        {
            return InvokeMethod("CalculateCardBalance", new object[] { "dbAlias", dbAlias, "startDate", startDate,
                                                                     "transType", transType, "customer", Serialize(customer),
                                                                     "emulateOnly", emulateOnly })
                   .GetObject<RecalcCustomer>("customer");
        }

        /// <summary>
        /// Starts the calculation for a visibility criterion and reads nothing back.
        /// </summary>
        public void CalculateCardsBalance(string dbAlias, DateTime startDate, CalcBalanceTransactionTypes transType, string visibilityCriteria)
        {
            InvokeMethod("CalculateCardsBalance", new object[] { "dbAlias", dbAlias, "startDate", startDate, "transType", transType, "visibilityCriteria", visibilityCriteria });
        }

        /// <summary>
        /// Sends stopRecalculation, then reads three counters from the same response.
        /// </summary>
        public void GetRecalcData(bool stopRecalculation, out int numCards, out int numDone, out int numThreads)
        {
            var result = InvokeMethod("GetRecalcData", new object[] { "stopRecalculation", stopRecalculation });
            numCards = result.GetInt("numCards");
            numDone = result.GetInt("numDone");
            numThreads = result.GetInt("numThreads");
        }

        /// <summary>
        /// The customer list is serialized as a whole under "customers"; nothing is read back.
        /// </summary>
        public void CalculateCustomersCardsBalance(string dbAlias, DateTime startDate, CalcBalanceTransactionTypes transType, List<RecalcCustomer> customers)
        {
            InvokeMethod("CalculateCustomersCardsBalance", new object[] { "dbAlias", dbAlias, "startDate", startDate, "transType", transType, "customers", Serialize(customers) });
        }

        /// <summary>
        /// Takes no dbAlias and returns the "result" flag.
        /// </summary>
        public bool SendMail(MailRequest request)
        {
            return InvokeMethod("SendMail", new object[] { "request", Serialize(request) }).GetBool("result");
        }

        /// <summary>
        /// Sends one chunk per call, with its number and size alongside the total fileSize.
        /// "result" is parsed into PutFileResults ignoring case, and an unknown name throws.
        /// </summary>
        public PutFileResults PutFileChunk(string directoryName, string fileName, long fileSize, int chunkNumber, byte[] chunkData, int chunkSize)
        {
            var result = InvokeMethod("PutFileChunk", new object[] { "directoryName", directoryName, "fileName", fileName, "fileSize", fileSize, "chunkNumber", chunkNumber, "chunkData", chunkData, "chunkSize", chunkSize });
            return (PutFileResults)Enum.Parse(typeof(PutFileResults), result.GetString("result"), true);
        }

        /// <summary>
        /// Returns the "result" flag for the named file in the directory.
        /// </summary>
        public bool DeleteDistributionFile(string directoryName, string fileName)
        {
            return InvokeMethod("DeleteDistributionFile", new object[] { "directoryName", directoryName, "fileName", fileName }).GetBool("result");
        }

        /// <summary>
        /// Returns the "result" flag; no local file system access happens here.
        /// </summary>
        public bool ExistsRemoteFile(string directoryName, string fileName)
        {
            return InvokeMethod("ExistsRemoteFile", new object[] { "directoryName", directoryName, "fileName", fileName }).GetBool("result");
        }

        /// <summary>
        /// chunkData and chunkSize are read from the response before "result" is parsed into
        /// GetFileResults.
        /// </summary>
        public GetFileResults GetFileChunk(string directoryName, string fileName, int chunkNumber, out byte[] chunkData, out int chunkSize)
        {
            var result = InvokeMethod("GetFileChunk", new object[] { "directoryName", directoryName, "fileName", fileName, "chunkNumber", chunkNumber });
            chunkData = result.GetBytes("chunkData");
            chunkSize = result.GetInt("chunkSize");
            return (GetFileResults)Enum.Parse(typeof(GetFileResults), result.GetString("result"), true);
        }

        /// <summary>
        /// Both names are sent as strings, and only the parsed GetFileResults comes back; no local
        /// file is written by this method.
        /// </summary>
        public GetFileResults DownloadFile(string sourceUrl, string destinationFileName)
        {
            var result = InvokeMethod("DownloadFile", new object[] { "sourceUrl", sourceUrl, "destinationFileName", destinationFileName });
            return (GetFileResults)Enum.Parse(typeof(GetFileResults), result.GetString("result"), true);
        }

        /// <summary>
        /// Mirror of DownloadFile; the outcome is parsed into PutFileResults.
        /// </summary>
        public PutFileResults UploadFile(string sourceFileName, string destinationUrl)
        {
            var result = InvokeMethod("UploadFile", new object[] { "sourceFileName", sourceFileName, "destinationUrl", destinationUrl });
            return (PutFileResults)Enum.Parse(typeof(PutFileResults), result.GetString("result"), true);
        }

        /// <summary>
        /// Returns the string array under "result" for the remote directory.
        /// </summary>
        public string[] GetFileNames(string remoteDirectory)
        {
            return InvokeMethod("GetFileNames", new object[] { "remoteDirectory", remoteDirectory }).GetStringArray("result");
        }

        /// <summary>
        /// Takes no parameters and returns the "directory" string.
        /// </summary>
        public string GetNewDistributionDirectory()
        {
            return InvokeMethod("GetNewDistributionDirectory").GetString("directory");
        }

        /// <summary>
        /// The provider name is parsed into ProviderType ignoring case, with the same numeric and
        /// unknown-name behaviour as the other Enum.Parse calls here.
        /// </summary>
        public ProviderType GetProviderType(string dbAlias)
        {
            var result = InvokeMethod("GetProviderType", new object[] { "dbAlias", dbAlias });
            return (ProviderType)Enum.Parse(typeof(ProviderType), result.GetString("result"), true);
        }

        /// <summary>
        /// Returns a string from "result" for the visibility ID.
        /// </summary>
        public string GetShopIDMacroFromVisibility(string dbAlias, string visibilityId)
        {
            return InvokeMethod("GetShopIDMacroFromVisibility", new object[] { "dbAlias", dbAlias, "visibilityId", visibilityId }).GetString("result");
        }

        /// <summary>
        /// Deserializes a StringCollection from "collection" rather than "result".
        /// </summary>
        public StringCollection GetShopIDsVisibility(string dbAlias, string visibilityId)
        {
            return InvokeMethod("GetShopIDsVisibility", new object[] { "dbAlias", dbAlias, "visibilityId", visibilityId }).GetObject<StringCollection>("collection");
        }

        /// <summary>
        /// includeDerivedEntities is forwarded, and the StringDictionary is read from "result".
        /// </summary>
        public StringDictionary GetVisibilityInfo(string dbAlias, string visibilityID, bool includeDerivedEntities)
        {
            return InvokeMethod("GetVisibilityInfo", new object[] { "dbAlias", dbAlias, "visibilityID", visibilityID, "includeDerivedEntities", includeDerivedEntities }).GetObject<StringDictionary>("result");
        }

        public StringDictionary GetShopVisibilityInfo(string dbAlias, string shopID)
        {
            return InvokeMethod("GetShopVisibilityInfo", new object[] { "dbAlias", dbAlias, "shopID", shopID }).GetObject<StringDictionary>("result");
        }

        /// <summary>
        /// Both StringCollection arguments are serialized before sending, and locationID goes as a
        /// plain int.
        /// </summary>
        public StringDictionary GetShopTypesAndOwnerVisibilityInfo(string dbAlias, int locationID, StringCollection shopTypes, StringCollection shopOwners)
        {
            return InvokeMethod("GetShopTypesAndOwnerVisibilityInfo", new object[] { "dbAlias", dbAlias, "locationID", locationID, "shopTypes", Serialize(shopTypes), "shopOwners", Serialize(shopOwners) }).GetObject<StringDictionary>("result");
        }

        /// <summary>
        /// Three results come from one call. readOnlyPriclevelIDs is sent, then replaced by
        /// "collection", entities is built from "entities", and the returned dictionary comes from
        /// "result".
        /// </summary>
        public StringDictionary GetVisibilityInfoAndEntities(string dbAlias, string visibilityID, bool includeDerivedEntities, ref StringCollection readOnlyPriclevelIDs, out Dictionary<string, StringCollection> entities)
        {
            JsonObject result = InvokeMethod("GetVisibilityInfoAndEntities", new object[] { "dbAlias", dbAlias, "visibilityID", visibilityID, "includeDerivedEntities", includeDerivedEntities, "readOnlyPriclevelIDs", Serialize(readOnlyPriclevelIDs) });
            readOnlyPriclevelIDs = result.GetObject<StringCollection>("collection");
            entities = result.GetObject<Dictionary<string, StringCollection>>("entities");
            return result.GetObject<StringDictionary>("result");
        }

        /// <summary>
        /// Returns the "result" flag; both visibility IDs are sent as ints.
        /// </summary>
        public bool VisibilityCompatibilityCheck(string dbAlias, int containedVisibilityID, int containerVisibilityID)
        {
            return InvokeMethod("VisibilityCompatibilityCheck", new object[] { "dbAlias", dbAlias, "containedVisibilityID", containedVisibilityID, "containerVisibilityID", containerVisibilityID }).GetBool("result");
        }

        /// <summary>
        /// Serializes both StringCollection arguments, as GetShopTypesAndOwnerVisibilityInfo does.
        /// </summary>
        public bool ShopVisibilityCompatibilityCheck(string dbAlias, int locationID, StringCollection shopOwnerIDs, StringCollection shopTypeIDs, int visibilityToCheckID)
        {
            return InvokeMethod("ShopVisibilityCompatibilityCheck", new object[] { "dbAlias", dbAlias, "locationID", locationID, "shopOwnerIDs", Serialize(shopOwnerIDs), "shopTypeIDs", Serialize(shopTypeIDs), "visibilityToCheckID", visibilityToCheckID }).GetBool("result");
        }

        /// <summary>
        /// Returns the integer under "result".
        /// </summary>
        public int GetFullVisibilityID(string dbAlias)
        {
            return InvokeMethod("GetFullVisibilityID", new object[] { "dbAlias", dbAlias }).GetInt("result");
        }

        /// <summary>
        /// Here the visibility ID is a string, while VisibilityCompatibilityCheck takes ints.
        /// </summary>
        public bool IsFullVisibility(string dbAlias, string visibilityID)
        {
            return InvokeMethod("IsFullVisibility", new object[] { "dbAlias", dbAlias, "visibilityID", visibilityID }).GetBool("result");
        }

        /// <summary>
        /// Returns the compatible visibilities as one string from "result".
        /// </summary>
        public string GetCompatibleVisibilities(string dbAlias, string visibilityId)
        {
            return InvokeMethod("GetCompatibleVisibilities", new object[] { "dbAlias", dbAlias, "visibilityId", visibilityId }).GetString("result");
        }

        /// <summary>
        /// Same as GetCompatibleVisibilities, but the ID sequence is serialized into one parameter.
        /// </summary>
        public string GetCompatibleVisibilitiesByIds(string dbAlias, IEnumerable<string> visibilityIds)
        {
            return InvokeMethod("GetCompatibleVisibilitiesByIds", new object[] { "dbAlias", dbAlias, "visibilityIds", Serialize(visibilityIds) }).GetString("result");
        }

        /// <summary>
        /// Read-write counterpart of GetCompatibleVisibilities, with the same request shape.
        /// </summary>
        public string GetCompatibleVisibilitiesReadWrite(string dbAlias, string visibilityId)
        {
            return InvokeMethod("GetCompatibleVisibilitiesReadWrite", new object[] { "dbAlias", dbAlias, "visibilityId", visibilityId }).GetString("result");
        }

        /// <summary>
        /// The shop ID sequence is serialized, and the StringDictionary is read from "result".
        /// </summary>
        public StringDictionary GetShopListVisibilityInfo(string dbAlias, IEnumerable<string> shopIDs)
        {
            return InvokeMethod("GetShopListVisibilityInfo", new object[] { "dbAlias", dbAlias, "shopIDs", Serialize(shopIDs) }).GetObject<StringDictionary>("result");
        }

        /// <summary>
        /// The public key travels under the key "payLoad", not "publicKey".
        /// </summary>
        public void SetClientPublicKey(string dbAlias, string clientIdentifier, string publicKey)
        {
            InvokeMethod("SetClientPublicKey", new object[] { "dbAlias", dbAlias, "clientIdentifier", clientIdentifier, "payLoad", publicKey });
        }

        /// <summary>
        /// Same "payLoad" key as SetClientPublicKey, with the till identified by till and shop
        /// codes.
        /// </summary>
        public void SetTillPublicKey(string dbAlias, string tillCode, string shopCode, string publicKey)
        {
            InvokeMethod("SetTillPublicKey", new object[] { "dbAlias", dbAlias, "tillCode", tillCode, "shopCode", shopCode, "payLoad", publicKey });
        }

        /// <summary>
        /// Identifies the till by its numeric ID and reads nothing back.
        /// </summary>
        public void RevokeTillClient(string dbAlias, int tillId)
        {
            InvokeMethod("RevokeTillClient", new object[] { "dbAlias", dbAlias, "tillId", tillId });
        }

        /// <summary>
        /// Takes no dbAlias and returns the "isAuthenticationEnabled" flag.
        /// </summary>
        public bool IsAuthenticationEnabled()
        {
            return InvokeMethod("IsAuthenticationEnabled").GetBool("isAuthenticationEnabled");
        }


        /// <summary>
        /// The response flag is read from "addRegistrationResult".
        /// </summary>
        public bool AddRegistrationRequest(string dbAlias, int tillId, int registrationStatus, DateTime? gracePeriod)
        {
            // A null gracePeriod is sent as DateTime.MinValue, so on the wire it looks the same as
            // an explicit MinValue.
            return InvokeMethod("AddRegistrationRequest",
                new object[] { "dbAlias", dbAlias, "tillId", tillId, "registrationStatus", registrationStatus,
                    "gracePeriod", gracePeriod ?? DateTime.MinValue }).GetBool("addRegistrationResult");
        }

        /// <summary>
        /// Sends the one-time password as a plain string, with nothing read back.
        /// </summary>
        public void AddAutoRegistrationRequest(string dbAlias, int tillId, string oneTimePassword)
        {
            InvokeMethod("AddAutoRegistrationRequest", new object[] { "dbAlias", dbAlias, "tillId", tillId, "oneTimePassword", oneTimePassword });
        }

        /// <summary>
        /// Returns the string under "requestOTP" for the shop and till codes.
        /// </summary>
        public string GetPendingIdentityServiceRegistrationRequestOTP(string dbAlias, string shopCode, string tillCode)
        {
            return InvokeMethod("GetPendingIdentityServiceRegistrationRequestOTP",
                new object[] { "dbAlias", dbAlias, "shopCode", shopCode, "tillCode", tillCode }).
                GetString("requestOTP");
        }

        /// <summary>
        /// Returns the string under "identityService".
        /// </summary>
        public string GetUrlIdentityService(string dbAlias)
        {
            return InvokeMethod("GetUrlIdentityService", new object[] { "dbAlias", dbAlias }).
                GetString("identityService");
        }

        /// <summary>
        /// Returns the flag under "purgeCacheServerService".
        /// </summary>
        public bool PurgeCacheServerService(string dbAlias)
        {
            return InvokeMethod("PurgeCacheServerService", new object[] { "dbAlias", dbAlias }).
                GetBool("purgeCacheServerService");
        }


        /// <summary>
        /// Only clears the inherited ClientJwt and makes no remote call; what happens on the next
        /// InvokeMethod without a token is left to the base class.
        /// </summary>
        public void InvalidateJWT()
        {
            ClientJwt = null;
        }

        /// <summary>
        /// tillType is sent as an int, and the count comes from "tillCount".
        /// </summary>
        public int GetTillCount(string dbAlias, int tillType)
        {
            return InvokeMethod("GetTillCount",
                                new object[] { "dbAlias", dbAlias, "tillType", tillType }).GetInt("tillCount");
        }

        /// <summary>
        /// Returns the integer under "shopCount".
        /// </summary>
        public int GetShopCount(string dbAlias)
        {
            return InvokeMethod("GetShopCount",
                                new object[] { "dbAlias", dbAlias }).GetInt("shopCount");
        }

        /// <summary>
        /// fieldName is a string forwarded as given; the count comes from "tillFieldCount".
        /// </summary>
        public int GetTillFieldCount(string dbAlias, string fieldName)
        {
            return InvokeMethod("GetTillFieldCount",
                                new object[] { "dbAlias", dbAlias, "fieldName", fieldName }).GetInt("tillFieldCount");
        }

        /// <summary>
        /// Invokes the remote "GetLicenseInfo" despite the 2 in this method's name.
        /// </summary>
        public LicenseInfo GetLicenseInfo2(string dbAlias)
        {
            return InvokeMethod("GetLicenseInfo",
                                new object[] { "dbAlias", dbAlias }).GetObject<LicenseInfo>("licenseInfo");
        }

        /// <summary>
        /// Deserializes LicenseData from "licenseData".
        /// </summary>
        public LicenseData GetLicenseData(string dbAlias)
        {
            return InvokeMethod("GetLicenseData",
                                new object[] { "dbAlias", dbAlias }).GetObject<LicenseData>("licenseData");
        }

        /// <summary>
        /// Returns the string under "codeB".
        /// </summary>
        public string GetCurrentCodeB(string dbAlias)
        {
            return InvokeMethod("GetCurrentCodeB",
                                new object[] { "dbAlias", dbAlias }).GetString("codeB");
        }

        /// <summary>
        /// Sends n under the key "n" with no dbAlias and returns the "result" string.
        /// </summary>
        public string GetDemoLicenseNumeratorCheck(int n)
        {
            return InvokeMethod("GetDemoLicenseNumeratorCheck",
                                new object[] { "n", n }).GetString("result");
        }

        /// <summary>
        /// Four results come from one response: leaseUsername, leaseComputer and leaseExpiration
        /// are set before the "result" flag is returned.
        /// </summary>
        public bool RenewLease3(string dbAlias, string franchiseeIdentifier, string computerID, string computerName, string userName, bool sessionEnded, out string leaseUsername, out string leaseComputer, out DateTime leaseExpiration)
        {
            JsonObject result = InvokeMethod("RenewLease3", new object[] { "dbAlias", dbAlias, "franchiseeIdentifier", franchiseeIdentifier, "computerID", computerID, "computerName", computerName, "userName", userName, "sessionEnded", sessionEnded });
            leaseUsername = result.GetString("leaseUsername");
            leaseComputer = result.GetString("leaseComputer");
            leaseExpiration = result.GetDateTime("leaseExpiration");
            return result.GetBool("result");
        }

        /// <summary>
        /// Identifies the lease by franchisee and computer ID, with nothing read back.
        /// </summary>
        public void RemoveLease(string dbAlias, string franchiseeIdentifier, string computerID)
        {
            InvokeMethod("RemoveLease",
                new object[] { "dbAlias", dbAlias, "franchiseeIdentifier", franchiseeIdentifier, "computerID", computerID });
        }

        /// <summary>
        /// The lease table is read from "result", not "datatable" as in the other DataTable calls.
        /// </summary>
        public DataTable GetLeaseData(string dbAlias)
        {
            return InvokeMethod("GetLeaseData",
                new object[] { "dbAlias", dbAlias }).GetDataTable("result");
        }

        /// <summary>
        /// Takes no dbAlias and returns the "result" flag.
        /// </summary>
        public bool VerifyBetaKey(string betaKeyText, string clientID)
        {
            return InvokeMethod("VerifyBetaKey",
                new object[] { "betaKeyText", betaKeyText, "clientID", clientID }).GetBool("result");
        }

        /// <summary>
        /// Invokes the remote "CheckLicense". currentNumbers is filled before the
        /// CheckLicenseResult object is returned.
        /// </summary>
        public CheckLicenseResult CheckLicense2(string dbAlias, out CheckCurrentNumbers currentNumbers)
        {
            JsonObject result = InvokeMethod("CheckLicense",
                                             new object[] { "dbAlias", dbAlias });
            currentNumbers = result.GetObject<CheckCurrentNumbers>("currentNumbers");
            return result.GetObject<CheckLicenseResult>("result");
        }

        /// <summary>
        /// Deserializes a LicenseServerCallResult from "result".
        /// </summary>
        public LicenseServerCallResult RefreshLicenseData(string dbAlias)
        {
            return InvokeMethod("RefreshLicenseData", new object[] { "dbAlias", dbAlias }).GetObject<LicenseServerCallResult>("result");
        }

        /// <summary>
        /// Takes no dbAlias; the license data is serialized into the only parameter.
        /// </summary>
        public UpdateLicenseDataOnDbResult UpdateLicenseDataOnDb(LicenseData licenseData)
        {
            return InvokeMethod("UpdateLicenseDataOnDb", new object[] { "licenseData", Serialize(licenseData) }).GetObject<UpdateLicenseDataOnDbResult>("result");
        }

        /// <summary>
        /// loginData is serialized out, then the ref is replaced by the deserialized "loginData",
        /// so the caller receives a new object.
        /// </summary>
        public LicenseServerCallResult LoginOnAuthorizationServer(ref AuthenticationLoginData loginData)
        {
            JsonObject result = InvokeMethod("LoginOnAuthorizationServer", new object[] { "loginData", Serialize(loginData)});
            loginData = result.GetObject<AuthenticationLoginData>("loginData");
            return result.GetObject<LicenseServerCallResult>("result");
        }

        /// <summary>
        /// user, oldKey and newKey are sent as given, and the typed result is deserialized from
        /// "result".
        /// </summary>
        public ChangePassOnAuthenticationServerResult ChangePassOnAuthenticationServer(string user, string oldKey, string newKey)
        {
            return InvokeMethod("ChangePassOnAuthenticationServer", new object[] { "user", user, "oldKey", oldKey, "newKey", newKey })
                   .GetObject<ChangePassOnAuthenticationServerResult>("result");
        }

        /// <summary>
        /// requestedModules is serialized as a SortedList. errorMessage is set from the response
        /// before the result object is returned.
        /// </summary>
        public LicenseServerCallResult RequestInternalLicense(string dbAlias, string user, string key, SortedList<string, int> requestedModules, out string errorMessage)
        {
            JsonObject result = InvokeMethod("RequestInternalLicense",
                                             new object[] { "dbAlias", dbAlias, "user", user, "key", key, "requestedModules", Serialize(requestedModules) });
            errorMessage = result.GetString("errorMessage");
            return result.GetObject<LicenseServerCallResult>("result");
        }

        /// <summary>
        /// p is sent under "p" and codeB under "codeB". The out value comes from "dummy" and the
        /// bool from "result".
        /// </summary>
        public bool CheckTemporaryLicense(string dbAlias, bool p, string codeB, out int dummy)
        {
            JsonObject result = InvokeMethod("CheckTemporaryLicense",
                                             new object[] { "dbAlias", dbAlias, "p", p, "codeB", codeB });
            dummy = result.GetInt("dummy");
            return result.GetBool("result");
        }

        /// <summary>
        /// Both the result and licenseData use types nested in LicenseManager, and isItalianDB is
        /// forwarded as a flag. licenseData is set before the result is returned.
        /// </summary>
        public LicenseManager.CheckZMenuLicenseResult CheckZMenuLicense(string dbAlias, bool isItalianDB, out LicenseManager.ZMenuLicenseData licenseData)
        {
            JsonObject result = InvokeMethod("CheckZMenuLicense",
                                             new object[] { "dbAlias", dbAlias, "isItalianDB", isItalianDB });
            licenseData = result.GetObject<LicenseManager.ZMenuLicenseData>("licenseData");
            return result.GetObject<LicenseManager.CheckZMenuLicenseResult>("result");
        }
    }
}
