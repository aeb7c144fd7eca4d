using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using Plugin.OrderAndDelivery.SharedClasses.Address;
using QUAVORIX.Compression;
using QUAVORIX.Concentrator;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.LocalDatabase;
using QUAVORIX.Serialization;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Utilities;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// Shared order-and-delivery helpers and the settings the plug-in loads once (order and web
    /// parameters, language mapping, price levels by order type, status effects).
    /// </summary>
    public static class OnDUtils
    {
        public static DbOrderAndDeliveryParameters Parameters { get; set; }
        public static DBWebOrderAndDeliveryParameters WebParameters { get; set; }
        public static List<DbZensaroLanguageMapping> WebLanguageMapping { get; set; }
        public static Dictionary<OrderTypes, int> OrderTypePriceLevelParameters { get; set; }
        public static List<OrderStatusEntry> OrderStatusData { get; set; }

        public static TransOrder GetTransOrder(Transaction transaction) => transaction?.GetFirstItemOf<TransOrder>();

        /// <summary>
        /// Loads the status effects of this shop and till (rows without shop or till apply to all) with their filters.
        /// </summary>
        public static void LoadOrderStatusData(BLogic bl)
        {
            if (bl?.DB == null) return;
            var filters = bl.DB.SelectObjectArray<DbOrderFilter>("SELECT * FROM ond_order_filters");
            var entries = bl.DB.SelectObjectArray<OrderStatusEntry>("SELECT * FROM ond_change_status_effects")
                .Where(e => (!e.ShopID.HasValue || e.ShopID == 0 || e.ShopID == bl.DB.Shop.ID) && (!e.TillID.HasValue || e.TillID == 0 || e.TillID == bl.DB.Till.ID)).ToList();
            foreach (var entry in entries)
            {
                entry.Filter = entry.FilterID.HasValue ? filters.FirstOrDefault(f => f.Id == entry.FilterID.Value) : null;
                entry.Status = Enum.GetName(typeof(OrderStatuses), entry.StatusCode);
            }
            OrderStatusData = entries;
        }

        /// <summary>
        /// Reads a stored order transaction (base64 of the compressed XML); with afterDeserialization
        /// the items are linked to the till's data. detailFailed tells a partly read transaction.
        /// </summary>
        public static Transaction DeserializeData(BLogic bl, string data, bool afterDeserialization, out bool detailFailed)
        {
            detailFailed = false;
            if (string.IsNullOrEmpty(data)) return null;
            try
            {
                var xml = (string)CompressionHelper.DecompressObject(Convert.FromBase64String(data));
                var transaction = new QUAVORIX.Serialization.XMLs.Serializator().DeserializeFromString<Transaction>(xml, out DeserializationResult info);
                detailFailed = info != DeserializationResult.OK;
                if (transaction != null && afterDeserialization && bl != null)
                    transaction.AfterDeserialization(bl, false);
                return transaction;
            }
            catch (Exception ex)
            {
                Trace.LogException(ex);
                detailFailed = true;
                return null;
            }
        }

        public static Transaction DeserializeData(BLogic bl, string data, bool afterDeserialization) => DeserializeData(bl, data, afterDeserialization, out bool _);

        /// <summary>
        /// Stores the order's transaction again in ond_transactions.transaction_data, found by the order's guid.
        /// </summary>
        public static bool UpdateTransactionDataInOrderByGuid(DBConnection conn, TransOrder transOrder, out string errorMessage)
        {
            errorMessage = null;
            if (conn == null || transOrder?.OwnerTransaction == null) return false;
            string data = CompressTransaction(transOrder.OwnerTransaction);
            return conn.ExecuteNonQuery($"UPDATE ond_transactions SET transaction_data = {SqlHelper.Quote(data)} WHERE guid = {SqlHelper.Quote(transOrder.Guid)}",
                false, out int rows, out errorMessage) && rows > 0;
        }

        private static string CompressTransaction(Transaction transaction) =>
            Convert.ToBase64String(CompressionHelper.CompressObject(new QUAVORIX.Serialization.XMLs.Serializator().SerializeToString(transaction), CompressionLevel.Fastest));

        /// <summary>
        /// The ond_transactions row of an existing order, filled from the order as InsertOrder fills a new one.
        /// </summary>
        public static DbOndTransactions GetOndTransactionsUpdateRecord(BLogic bl, TransOrder transOrder, int shopId, int transOrderId)
        {
            var transaction = transOrder.OwnerTransaction;
            var subsidy = transaction.Subsidy;
            bool storeSubsidy = ShouldStoreSubsidies(subsidy, transOrder.OrderStatus);
            var record = new DbOndTransactions
            {
                ID = transOrderId,
                Guid = transOrder.Guid,
                Code = string.IsNullOrEmpty(transOrder.Code) ? "0" : transOrder.Code,
                OperatorID = transaction.OperatorID,
                CustomerID = transaction.Customer?.Data.ID ?? 0,
                DateTime = transOrder.DeliveryDate,
                KitchenDatetime = transOrder.KitchenPreparationDate,
                KitchenPrinted = transOrder.KitchenPrinted,
                TotalAmount = transaction.Total,
                Barcode = transOrder.Barcode,
                CompressedTransaction = CompressTransaction(transaction),
                Status = transOrder.OrderStatus,
                CreationTimestamp = transaction.BeginningTimestamp,
                LastUpdateTimestamp = DateTime.Now.AddHours(GetShopTimeZoneOffset(bl.DB, shopId)),
                OrderWeight = transOrder.OrderWeight,
                CanBeModified = transOrder.CanBeModified,
                TransComment = transOrder.Comment,
                OrderType = OrderTypeString.GetTypeDescription(transOrder.OrderType),
                OrderTypeEnum = transOrder.OrderType,
                ShopId = shopId,
                DeliverOperatorId = transOrder.DriverID,
                PrintAutoBilled = transOrder.PrintAutoBilled,
                PrintAutoBilledTimestamp = transOrder.PrintAutoBilledTimestamp,
                PrintAutoInvoiced = transOrder.PrintAutoInvoiced,
                PrintAutoInvoicedTimestamp = transOrder.PrintAutoInvoicedTimestamp,
                DeliveryPickupTimestamp = transOrder.DeliveryPickupTimestamp,
                ConceptStoreID = transOrder.ConceptStoreId ?? 0,
                SubsidyId = storeSubsidy ? subsidy.GetData(bl).ID : 0,
                SubsidyAmount = storeSubsidy ? subsidy.Amount : 0,
                SubsidyPassages = storeSubsidy ? subsidy.NumPassages : 0
            };
            foreach (string k in transaction.GetCustomFieldNames().OfType<string>().Where(k => k.StartsWith(WebOrderAndDelivderyConst.CustomFieldOrderPrefix)))
                record[k.Substring(WebOrderAndDelivderyConst.CustomFieldOrderPrefix.Length)] = transaction.GetCustomField(k);
            return record;
        }

        /// <summary>
        /// The UPDATE of an order's ond_transactions row for the relay mode (no server to take a record);
        /// the creation time and shop stay as stored.
        /// </summary>
        public static string GetOndTransactionsUpdateSql(BLogic bl, TransOrder transOrder, int transOrderId)
        {
            var record = GetOndTransactionsUpdateRecord(bl, transOrder, bl.DB.Shop.ID, transOrderId);
            var fields = typeof(DbOndTransactions).GetFields();
            var attributes = LocalDBClassBase.GetDbAttributes(fields);
            var sets = new List<string>();
            for (int i = 0; i < fields.Length; i++)
            {
                var name = attributes[i]?.FieldName;
                if (name == null || name == "id" || name == "creation_timestamp" || name == "shop_id" || name == "ond_cust_address_id") continue;
                sets.Add(name + " = " + ToSqlLiteral(DataMgr.SubstituteDbNullValues(fields[i].GetValue(record), attributes[i])));
            }
            foreach (var field in record.OtherFields)
                sets.Add(field.Name + " = " + ToSqlLiteral(field.Value));
            return $"UPDATE ond_transactions SET {string.Join(", ", sets)} WHERE id = {transOrderId}";
        }

        /// <summary>
        /// INSERT of a record's columns that the table definition knows, without the excluded ones
        /// (upper-case names); values are the record's, custom fields from customFields when given.
        /// </summary>
        public static bool PrepareInsertStatement(TableDefinition tableDefinition, LocalDBClassBase record, Dictionary<string, object> customFields,
            List<string> excludedFields, out string sql, out string errorMessage)
        {
            sql = null;
            if (!CollectValues(tableDefinition, record, customFields, excludedFields, out var values, out errorMessage)) return false;
            sql = $"INSERT INTO {record.GetTableName()} ({string.Join(", ", values.Keys)}) VALUES ({string.Join(", ", values.Values)})";
            return true;
        }

        /// <summary>
        /// UPDATE ... SET of a record's columns the table definition knows, without the id; the caller adds the WHERE.
        /// </summary>
        public static bool PrepareUpdateStatement(TableDefinition tableDefinition, LocalDBClassBase record, Dictionary<string, object> customFields,
            out string sql, out string errorMessage)
        {
            sql = null;
            if (!CollectValues(tableDefinition, record, customFields, new List<string> { "ID" }, out var values, out errorMessage)) return false;
            sql = $"UPDATE {record.GetTableName()} SET {string.Join(", ", values.Select(v => v.Key + " = " + v.Value))}";
            return true;
        }

        private static bool CollectValues(TableDefinition tableDefinition, LocalDBClassBase record, Dictionary<string, object> customFields,
            List<string> excludedFields, out Dictionary<string, string> values, out string errorMessage)
        {
            values = new Dictionary<string, string>();
            errorMessage = null;
            if (tableDefinition == null || record == null)
            {
                errorMessage = "Missing table definition or record";
                return false;
            }
            var known = new HashSet<string>(tableDefinition.Fields.Select(f => f.FieldName));
            var fields = record.GetType().GetFields();
            var attributes = LocalDBClassBase.GetDbAttributes(fields);
            for (int i = 0; i < fields.Length; i++)
            {
                var name = attributes[i]?.FieldName?.ToUpper();
                if (name == null || !known.Contains(name) || (excludedFields?.Contains(name) ?? false)) continue;
                values[name.ToLower()] = ToSqlLiteral(DataMgr.SubstituteDbNullValues(fields[i].GetValue(record), attributes[i]));
            }
            if (customFields != null)
                foreach (var field in customFields.Where(f => known.Contains(f.Key.ToUpper()) && !(excludedFields?.Contains(f.Key.ToUpper()) ?? false)))
                    values[field.Key.ToLower()] = ToSqlLiteral(field.Value);
            if (values.Count == 0)
            {
                errorMessage = $"No field of {record.GetTableName()} is in the table definition";
                return false;
            }
            return true;
        }

        private static string ToSqlLiteral(object value)
        {
            if (value == null || value == DBNull.Value) return "NULL";
            if (value is string s) return SqlHelper.Quote(s);
            if (value is DateTime d) return d == DateTime.MinValue ? "NULL" : SqlHelper.TO_DATE(d, false);
            if (value is decimal m) return SqlHelper.TO_NUMBER(m);
            if (value is bool b) return b ? "1" : "0";
            if (value is Enum) return Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Hours to add to the till's clock to get the shops' time (the time zone of the system parameters).
        /// </summary>
        public static double GetShopTimeZoneOffset(LocalDB db, int shopId)
        {
            var zoneId = db?.SystemParameters?.TimeZoneID;
            if (string.IsNullOrEmpty(zoneId)) return 0;
            try
            {
                var now = DateTime.UtcNow;
                return (TimeZoneInfo.FindSystemTimeZoneById(zoneId).GetUtcOffset(now) - TimeZoneInfo.Local.GetUtcOffset(now)).TotalHours;
            }
            catch (Exception ex)
            {
                Trace.Trc("Time zone {0} of shop {1} not found: {2}", zoneId, shopId, ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// The time slot (of the order type, or of all types) holding the time of day of the date: a slot of
        /// that date first, else one of that week day.
        /// </summary>
        public static TimeSlot GetTimeSlotForDateTime(LocalDB db, int shopId, DateTime date, OrderTypes orderType)
        {
            var slots = db.SelectObjectArray<DbTimeSlot>("SELECT * FROM ond_time_slots", int.MaxValue, false);
            int minutes = (int)date.TimeOfDay.TotalMinutes;
            int day = ((int)date.DayOfWeek + 6) % 7 + 1;
            Func<DbTimeSlot, bool> inSlot = s => s.StartTime <= minutes && minutes < s.EndTime && (s.OrderType == 0 || s.OrderType == (int)orderType);
            var slot = slots.FirstOrDefault(s => s.BookkeepingDate.Date == date.Date && inSlot(s))
                       ?? slots.FirstOrDefault(s => s.BookkeepingDate == DateTime.MinValue && (int)s.DayOfWeek == day && inSlot(s));
            return slot == null ? null : new TimeSlot(slot.StartTime, slot.EndTime, slot.PrintTime, slot.Value, slot.Id, new List<ProductionCenterTimeSlot>(), slot.OrderType);
        }

        public static string GetLockAdditionalKeyFromCustomerId(int customerId) => "ondcustomer" + customerId;

        /// <summary>
        /// Subsidies are stored on orders still open; deleted or closed ones count no more (closed ones
        /// are counted by their transaction).
        /// </summary>
        public static bool ShouldStoreSubsidies(TransSubsidy subsidy, OrderStatuses status)
        {
            return subsidy != null && status != OrderStatuses.Deleted && status != OrderStatuses.DeletedAndReplaced && status != OrderStatuses.AutomaticallyDeleted
                   && status != OrderStatuses.Closed && status != OrderStatuses.ClosedAndTransaction && status != OrderStatuses.ClosedNotDelivered;
        }

        /// <summary>
        /// An addition added by the web order is flagged as added automatically with its article.
        /// </summary>
        public static void SetAdditionAsAutoAdded(TransArticle transArticle)
        {
            if (transArticle?.Data != null && transArticle.Data.IsAddition)
                transArticle.SetCustomField(WebOrderAndDelivderyConst.CustomFieldAutoAdded, true);
        }

        /// <summary>
        /// An article can be ordered when it is in its validity period and, where web validities
        /// (zensaro_article_validitites) are set for it, now lies in one of them.
        /// </summary>
        public static bool IsArticleValid(BLogic bl, OrderTypes orderType, DbArticle article, int shopId)
        {
            if (article == null) return false;
            var now = DateTime.Now;
            if (article.ValidFrom > now || article.ValidTo < now) return false;
            DataTable dt;
            try { dt = bl.DB.ExecuteDataTable($"SELECT * FROM zensaro_article_validitites WHERE article_id = {article.ID}"); }
            catch (Exception) { return true; }
            if (dt == null || dt.Rows.Count == 0) return true;
            foreach (DataRow row in dt.Rows)
            {
                var from = SafeConvert.ToDate(row["date_from"]);
                var to = SafeConvert.ToDate(row["date_to"]);
                if (from != DateTime.MinValue && now.Date < from.Date || to != DateTime.MinValue && now.Date > to.Date) continue;
                bool fromOk = !TimeSpan.TryParse(SafeConvert.ToString(row["time_from"]), out var timeFrom) || now.TimeOfDay >= timeFrom;
                bool toOk = !TimeSpan.TryParse(SafeConvert.ToString(row["time_to"]), out var timeTo) || timeTo == TimeSpan.Zero || now.TimeOfDay <= timeTo;
                if (fromOk && toOk) return true;
            }
            return false;
        }

        /// <summary>
        /// A menu can be ordered when it exists and, if web menus are listed (zensaro_menu_validitites), it is listed.
        /// </summary>
        public static bool IsMenuValid(BLogic bl, OrderTypes orderType, DbMenu menu, int shopId)
        {
            if (menu == null) return false;
            DataTable dt;
            try { dt = bl.DB.ExecuteDataTable("SELECT menu_id FROM zensaro_menu_validitites"); }
            catch (Exception) { return true; }
            return dt == null || dt.Rows.Count == 0 || dt.Rows.Cast<DataRow>().Any(r => SafeConvert.ToInt32(r["menu_id"]) == menu.ID);
        }

        /// <summary>
        /// Fills the address from an order address of the web request (camel-case names, or the
        /// column names).
        /// </summary>
        public static DBOrderAddress DeserializeAddressFromJson(DBOrderAddress address, JsonObject json)
        {
            address = address ?? new DBOrderAddress();
            Func<string, string, string, string> text = (camel, column, old) =>
                json.ContainsField(camel) ? json.GetString(camel) : json.ContainsField(column) ? json.GetString(column) : old;
            if (Enum.TryParse(json.GetString("type", ""), true, out DBOrderAddress.AddressTypes type)) address.AddressType = type;
            if (json.ContainsField("id")) address.ID = json.GetInt("id");
            address.CustomerName = text("customerName", "customer_name", address.CustomerName);
            address.Street = text("street", "street", address.Street);
            address.ZipCode = text("zipCode", "zip_code", address.ZipCode);
            address.City = text("city", "city", address.City);
            address.State = text("state", "state", address.State);
            address.Country = text("country", "country", address.Country);
            address.Phone = text("phone", "phone", address.Phone);
            address.Landmark = text("landmark", "landmark", address.Landmark);
            address.OtherInfo1 = text("otherInfos1", "other_infos1", address.OtherInfo1);
            address.OtherInfo2 = text("otherInfos2", "other_infos2", address.OtherInfo2);
            address.OtherInfo3 = text("otherInfos3", "other_infos3", address.OtherInfo3);
            if (json.ContainsField("areaZoneId")) address.AreaZoneId = json.GetInt("areaZoneId");
            return address;
        }

        /// <summary>
        /// The card authorization a web credit card payment brings (credit card, authorization number,
        /// date, terminal); with checkCreditCard the credit card must exist.
        /// </summary>
        public static bool GetCreditCardPaymentAuthorizationDetails(BLogic bl, WebPayments payment, bool checkCreditCard,
            out CreditCardAuthorization authorization, ref ErrorCode errorCode)
        {
            authorization = null;
            int creditCardId = payment.PaymentDetailID != 0 ? payment.PaymentDetailID : WebParameters?.CreditCardID ?? 0;
            var creditCard = creditCardId != 0 ? bl.DB.GetCreditCardByID(creditCardId) : null;
            if (checkCreditCard && creditCard == null)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.ConfErrorZensaroCreditCardPayment);
                return false;
            }
            var authDate = SafeConvert.ToDate(payment.GetPaymentField(WebPayments.CustomFieldsPayments.CustomFieldAuthorizationDate));
            authorization = new CreditCardAuthorization
            {
                Amount = payment.PaymentAmount,
                CreditCardID = creditCardId,
                CreditCardCode = creditCard?.Code ?? 0,
                CreditCardDescription = creditCard?.Description,
                AuthorizationNumber = SafeConvert.ToString(payment.GetPaymentField(WebPayments.CustomFieldsPayments.CustomFieldNotes)),
                AuthorizationDateTime = authDate == DateTime.MinValue ? DateTime.Now : authDate,
                TerminalCode = SafeConvert.ToString(payment.GetPaymentField(WebPayments.CustomFieldsPayments.CustomFieldTerminalCode)),
                CardType = SafeConvert.ToString(payment.GetPaymentField(WebPayments.CustomFieldsPayments.CustomFieldProviderName))
            };
            return true;
        }

        /// <summary>
        /// Adds the web payments to the transaction: a payment by id, or the payment the web parameters
        /// set for its type (else the first of that type); card payments carry their authorization.
        /// </summary>
        public static bool OrderAddPayments(BLogic bl, Transaction transaction, List<WebPayments> payments, out ErrorCode errorCode)
        {
            errorCode = ErrorCode.Init();
            foreach (var payment in payments)
            {
                DbPayment dbPayment = payment.IsPaymentById ? bl.DB.GetPaymentByID(payment.PaymentID) : GetPaymentOfType(bl, payment.PaymentType);
                if (dbPayment == null)
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.NotExistPaymentId).Params(payment.PaymentID, payment.PaymentType);
                    return false;
                }
                CreditCardAuthorization authorization = null;
                if (dbPayment.Type == DbPayment.PaymentType.CreditCard && !GetCreditCardPaymentAuthorizationDetails(bl, payment, false, out authorization, ref errorCode))
                    return false;
                var result = transaction.AddPayment(bl, dbPayment.Code, payment.PaymentAmount);
                if (!result.IsSuccessful || result.ResultObject == null)
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.PaymentNotSupported).Params(dbPayment.Type).AddOnlyTrcFull(result.ResultMessage);
                    return false;
                }
                if (authorization != null)
                    result.ResultObject.CreditCardAuthorization = authorization;
                var notes = SafeConvert.ToString(payment.GetPaymentField(WebPayments.CustomFieldsPayments.CustomFieldNotes));
                if (!string.IsNullOrEmpty(notes))
                    result.ResultObject.SetCustomField(DbOrderAndDeliveryParameters.OrderDeliveryPrintedPaymentEFTNotes, notes);
            }
            return true;
        }

        private static DbPayment GetPaymentOfType(BLogic bl, WebPaymentType type)
        {
            int configured;
            switch (type)
            {
                case WebPaymentType.CustomerCard: configured = WebParameters?.CustomerPaymentID ?? 0; break;
                case WebPaymentType.CreditCard: configured = WebParameters?.CreditCardPaymentID ?? 0; break;
                case WebPaymentType.Voucher: configured = WebParameters?.VoucherPaymentID ?? 0; break;
                case WebPaymentType.Cheque: configured = WebParameters?.ChequePaymentID ?? 0; break;
                case WebPaymentType.Debitor: configured = WebParameters?.DebitorPaymentID ?? 0; break;
                default: configured = 0; break;
            }
            return configured != 0 ? bl.DB.GetPaymentByID(configured) : bl.DB.GetPayments((DbPayment.PaymentType)(int)type).FirstOrDefault();
        }
    }
}
