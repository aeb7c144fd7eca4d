using Plugin.CALRAFEN.App.SharedClasses.DbObjects;
using Plugin.CALRAFEN.App.SharedClasses.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using QUAVORIX.App.Plugin.FrontEnd;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;
using Valnotia.Diagnostic;

namespace Plugin.CALRAFEN.App.SharedClasses.Extensions
{
    public static class Extension
    {
        public static readonly string DELIVERY_SHOP_ID = "delivery_shop_id";
        public static String TRANS_ARTICLE_IS_FROM_WEB = "web";
        public static readonly string CUSTOMER_TYPE_ID = "customer_type_id";
        public static readonly string ORIGINAL_CARD_TYPE = "original_card_type";
        public static readonly string ANCARD_ACTIVATION_DATE = "ancard_activation_date";
        public static readonly string HALL_IS_FOR_RIDER_DELIVERY = "hall_is_for_rider_delivery";

        #region transaction

        #region transaction customer

        #region points

        /// <summary>
        /// Load the current transaction customer points from the database
        /// </summary>
        /// <param name="bl">the instance of <see cref="BLogic"/></param>
        public static void LoadTransCustomerPoints(this BLogic bl)
        {
            if (bl.CurrentTransaction != null)
            {
                if (bl.CurrentTransaction.Customer != null)
                {
                    bl.LoadTransCustomerPoints(bl.CurrentTransaction.Customer, false);
                }
                else
                {
                    Trace.Trc("LoadCustomerPoints", "the trans customer items is not present in transaction");
                }
            }
            else
            {
                Trace.Trc("LoadCustomerPoints", "the Current transaction is null");
            }
        }

        /// <summary>
        /// Load the transation customere points from the database
        /// </summary>
        /// <param name="bl">the instance of <see cref="BLogic"/></param>
        /// <param name="transCustomer"><see cref="TransCustomer"/>to be filled with server points</param>
        /// <param name="forceLoad">the load will be done if [IPointsBalance_<#=campaingId#> is NULL or force Load is true</param>
        public static void LoadTransCustomerPoints(this BLogic bl, TransCustomer transCustomer, bool forceLoad = false)
        {
            List<KeyValuePair<int, int>> customerPoints = bl.GetCustomerPoints(transCustomer.Data);

            foreach (KeyValuePair<int, int> points in customerPoints)
            {
                // Int32.MinValue is the "not loaded" marker returned by PointsBalanceByCampaignID.
                // Without forceLoad, a balance that is already set is kept, even if the server
                // value differs.
                if (forceLoad || transCustomer.PointsBalanceByCampaignID(points.Key) == Int32.MinValue)
                {
                    transCustomer.PointsBalanceByCampaignID(points.Key, points.Value);
                }
            }
        }

        #endregion points

        #endregion transaction customer

        #endregion transaction

        #region Customer Points

        /// <summary>
        /// Load the customer points from the database
        /// </summary>
        /// <param name="bl">the instance of <see cref="BLogic"/></param>
        public static void LoadCustomerPoints(this BLogic bl)
        {
            if (bl.CurrentTransaction != null)
            {
                if (bl.CurrentTransaction.Customer != null)
                {
                    bl.LoadCustomerPoints(bl.CurrentTransaction.Customer.Data, false);
                }
                else
                {
                    Trace.Trc("LoadCustomerPoints", "the trans customer items is not present in transaction");
                }
            }
            else
            {
                Trace.Trc("LoadCustomerPoints", "the Current transaction is null");
            }
        }

        /// <summary>
        /// Load the customer points from the database
        /// </summary>
        /// <param name="bl">the instance of <see cref="BLogic"/></param>
        /// <param name="customer">the customer to be filled with server points</param>
        /// <param name="forceLoad">the load will be done if the balance is not set or force Load is true</param>
        public static void LoadCustomerPoints(this BLogic bl, DbCustomer customer, bool forceLoad = false)
        {
            // Campaigns not returned by the query keep whatever balance the customer already
            // holds. Nothing is cleared.
            List<KeyValuePair<int, int>> customerPoints = bl.GetCustomerPoints(customer);

            foreach (KeyValuePair<int, int> points in customerPoints)
            {
                // Same rule as the trans customer overload: only unset balances (Int32.MinValue)
                // are filled unless forceLoad is true.
                if (forceLoad || customer.PointsBalanceByCampaignID(points.Key) == Int32.MinValue)
                {
                    customer.PointsBalanceByCampaignID(points.Key, points.Value);
                }
            }
        }

        /// <summary>
        /// Get the customer points from the database
        /// </summary>
        /// <param name="bl">the instance of <see cref="BLogic"/></param>
        /// <param name="customer">the customer where is necessaty to get the points </param>
        /// <returns><see cref="List{KeyValuePair{int, int}}"/>the list of customer point by key = campaing id and value = point balance</returns>
        public static List<KeyValuePair<int, int>> GetCustomerPoints(this BLogic bl, DbCustomer customer)
        {
            List<KeyValuePair<int, int>> points = new List<KeyValuePair<int, int>>();

            if (bl.DBM.Online)
            {
                // Online, balances are summed from the central trans_point_campaigns rows: only
                // unused, unexpired, undeleted rows count, grouped per campaign. Example: gained
                // 100, spent 30 and gained 20, spent 0 for campaign 5 gives the pair (5, 90).
                string sql = $@"
                SELECT 
                point_campaign_id, SUM(points_gained-points_spent) AS points_balance
                FROM trans_point_campaigns 
                WHERE points_card_num = {SqlHelper.Quote(customer.CardNum)} AND completely_used = 0 AND points_expiration_date >= TRUNCDATE(GETDATE()) AND trans_deleted IS NULL 
                GROUP BY point_campaign_id";

                DataTable dataTable = bl.DB.CentralDbSelectDataTable(sql);

                foreach (DataRow row in dataTable.Rows)
                {
                    int campaignId = Convert.ToInt32(row[0]);
                    int balance = Convert.ToInt32(row[1]);
                    points.Add(new KeyValuePair<int, int>(campaignId, balance));
                }
            }
            else if (bl.DB.TableExists("point_balances"))
            {
                string sql = $"SELECT point_campaign_id, i_points_balance FROM point_balances WHERE points_card_num = {SqlHelper.Quote(customer.CardNum)} ";

                DataTable dataTable = bl.DB.ExecuteDataTable(sql);

                foreach (DataRow row in dataTable.Rows)
                {
                    // A NULL campaign id or balance becomes 0, so a row with a NULL campaign id is
                    // reported under campaign 0.
                    int campaignId = 0;
                    if (row["point_campaign_id"] != null && row["point_campaign_id"] != DBNull.Value)
                    {
                        campaignId = Convert.ToInt32(row["point_campaign_id"]);
                    }
                    int balance = 0;
                    if (row["i_points_balance"] != null && row["i_points_balance"] != DBNull.Value)
                    {
                        balance = Convert.ToInt32(row["i_points_balance"]);
                    }
                    points.Add(new KeyValuePair<int, int>(campaignId, balance));
                }
            }

            return points;
        }

        #endregion Customer Points

        #region Printer

        /// <summary>
        /// Get the template for order data
        /// </summary>
        /// <param name="bl">the instance of <see cref="BLogic"/></param>
        /// <returns>If the template isn't null, is a <see cref="DbPrintoutTemplate"/> otherwise is null</returns>
        public static DbPrintoutTemplate GetOrderTemplate(this BLogic bl)
        {
            DbPrintoutTemplate template = null;
            // A missing, NULL or zero template id means no template is configured, and null is
            // returned.
            if ((bl.DB.Shop["PRINT_ORDER_TEMPLATE_ID"] != null) && bl.DB.Shop["PRINT_ORDER_TEMPLATE_ID"] != DBNull.Value)
            {
                int printOrderTemplate = SafeConvert.ToInt32(bl.DB.Shop["PRINT_ORDER_TEMPLATE_ID"]);
                if (printOrderTemplate != 0)
                {
                    template = bl.DB.GetPrintoutTemplateByID(printOrderTemplate);
                }
            }
            return template;
        }

        /// <summary>
        /// Get the template for order invoice
        /// </summary>
        /// <param name="bl">the instance of <see cref="BLogic"/></param>
        /// <returns>If the template isn't null, is a <see cref="DbPrintoutTemplate"/> otherwise is null</returns>
        public static DbPrintoutTemplate OrderInvoiceTemplate(this BLogic bl)
        {
            DbPrintoutTemplate template = null;
            // Same rule as GetOrderTemplate, but it reads the invoice template id.
            if ((bl.DB.Shop["PRINT_ORDER_INV_TEMPLATE_ID"] != null) && bl.DB.Shop["PRINT_ORDER_INV_TEMPLATE_ID"] != DBNull.Value)
            {
                int printOrderTemplate = SafeConvert.ToInt32(bl.DB.Shop["PRINT_ORDER_INV_TEMPLATE_ID"]);
                if (printOrderTemplate != 0)
                {
                    template = bl.DB.GetPrintoutTemplateByID(printOrderTemplate);
                }
            }
            return template;
        }

        /// <summary>
        /// print data of order
        /// </summary>
        /// <param name="bl">the instance of <see cref="BLogic"/></param>
        /// <param name="order"><see cref="Order"/> data to be printed</param>
        public static void PrintOrder(this BLogic bl, Order order, DbPrintoutTemplate printoutTemplate)
        {
            Trace.TrcStartMethod("PrintOrder");

            XmlStringWriter orderDataToBePrinted = new XmlStringWriter();
            // The order is serialized to XML and then transformed with the template. The result is
            // run as a UI script through the coordinator event, not sent to a printer directly.
            order.SerializeToPrinter(orderDataToBePrinted);
            Trace.Trc("PrintOrder", "XML data to print: {0}", orderDataToBePrinted.ToString());
            // printoutTemplate must not be null. The two callers check this before calling.
            Trace.Trc("PrintOrder", "Template: {0}", printoutTemplate.Template);

            string formattedDataToPrint = bl.TransformXmlData(orderDataToBePrinted.ToString(), printoutTemplate.Template);
            Trace.Trc("PrintOrder", "data to print: {0}", formattedDataToPrint);

            bl.CoordinEvent(BLogic.BLogicEvents.UIRunScript, formattedDataToPrint);

            Trace.TrcEndMethod("PrintOrder");
        }

        /// <summary>
        /// print data of order
        /// </summary>
        /// <param name="bl">the instance of <see cref="BLogic"/></param>
        /// <param name="order"><see cref="Order"/> data to be printed</param>
        public static void PrintOrderData(this BLogic bl, Order order)
        {
            Trace.TrcStartMethod("PrintOrderData");

            DbPrintoutTemplate template = bl.GetOrderTemplate();
            // When no template is configured, nothing is printed and only a trace line is written.
            if (template != null)
            {
                bl.PrintOrder(order, template);
            }
            else
            {
                Trace.Trc("PrintOrderData", "the template for order data has not been set in Shops :: Take Away page");
            }

            Trace.TrcEndMethod("PrintOrderData");
        }

        /// <summary>
        /// print data of order
        /// </summary>
        /// <param name="bl">the instance of <see cref="BLogic"/></param>
        /// <param name="order"><see cref="Order"/> data to be printed</param>
        public static void PrintOrderInvoiceData(this BLogic bl, Order order)
        {
            Trace.TrcStartMethod("PrintOrderInvoiceData");

            DbPrintoutTemplate template = bl.OrderInvoiceTemplate();
            if (template != null)
            {
                bl.PrintOrder(order, template);
            }
            else
            {
                Trace.Trc("PrintOrderInvoiceData", "the template for order invoice data has not been set in Shops :: Take Away page");
            }

            Trace.TrcEndMethod("PrintOrderInvoiceData");
        }

        #endregion Printer

        /// <summary>
        /// Points balance per campaign id
        /// </summary>
        /// <param name="customer"><see cref="DbCustomer"/></param>
        /// <param name="campaignID">campaign id</param>
        /// <returns>Int32.MinValue if [IPointsBalance_<#=campaignID#>] filed is NULL or DBNull</returns>
        public static int PointsBalanceByCampaignID(this DbCustomer customer, int campaignID)
        {
            // The balance for each campaign lives in a dynamic customer field named by campaign
            // id, for example campaign 7 maps to "points_balance_7". Reader and writer must build
            // the same name.
            string customerField = $"points_balance_{campaignID}";
            if ((customer[customerField] != null) && customer[customerField] != DBNull.Value)
            {
                return Convert.ToInt32(customer[customerField]);
            }

            // Int32.MinValue means the field is missing or NULL. It is not a real balance, and the
            // load methods test for it exactly.
            return int.MinValue;
        }

        /// <summary>
        /// Set the points balance per campaign id
        /// </summary>
        /// <param name="customer"><see cref="DbCustomer"/></param>
        /// <param name="campaignID">campaign id</param>
        /// <param name="value">the value to be set</param>
        public static void PointsBalanceByCampaignID(this DbCustomer customer, int campaignID, int value)
        {
            string customerField = $"points_balance_{campaignID}";
            customer[customerField] = value;
        }

        public static int OriginalCardType(this DbCustomer customer)
        {
            OriginalCardType originalCardType = Enums.OriginalCardType.NoOne;
            try
            {
                // A value that is not a defined enum member is cast without error. Only a
                // conversion failure falls back to UnknownCard.
                originalCardType = (OriginalCardType)(SafeConvert.ToInt32(customer[ORIGINAL_CARD_TYPE]));
            }
            catch (Exception)
            {
                originalCardType = Enums.OriginalCardType.UnknownCard;
            }

            return (int)originalCardType;
        }

        public static void OriginalCardType(this DbCustomer customer, Enums.OriginalCardType originalCardType)
        {
            customer[ORIGINAL_CARD_TYPE] = (int)originalCardType;
        }

        public static DateTime AnCardActivationDate(this DbCustomer customer)
        {
            return SafeConvert.ToDate(customer[ANCARD_ACTIVATION_DATE]);
        }

        #region Promotion

        public static bool GETIsForWebOrder(this DbPromotion promotion)
        {
            string isForWebOrderFiled = "is_for_web_order";
            bool value = ((promotion[isForWebOrderFiled]) != null && promotion[isForWebOrderFiled] != DBNull.Value) && Convert.ToBoolean(promotion[isForWebOrderFiled]);
            return value;
        }

        #endregion Promotion

        #region till

        /// <summary>
        /// It's true iff the auto process order is set and it's the same of till configuration
        /// </summary>
        /// <param name="till"><see cref="DbTill"/> to be checked</param>
        /// <param name="bl"><see cref="BLogic"/></param>
        /// <returns>bool</returns>
        public static bool IsAutoProcessOrderTill(this DbTill till, BLogic bl)
        {
            bool isAutoProcessOrderSetted = false;
            // A null BLogic or shop gives false. An unset till id reads as 0 and matches only a
            // till whose ID is 0.
            if (bl != null && bl.DB.Shop != null)
            {
                isAutoProcessOrderSetted = (bl.DB.Shop.AutoProcessOrdersTillID() == till.ID);
            }

            return isAutoProcessOrderSetted;
        }

        #endregion till

        #region hall

        /// <summary>
        /// It's true iff the hall is to be used for rider delivery
        /// </summary>
        /// <param name="hall"><see cref="DbHall"/> to be checked</param>
        /// <returns>bool</returns>
        public static bool HallIsForRiderDelivery(this DbHall hall)
        {
            return SafeConvert.ToBoolean(hall[HALL_IS_FOR_RIDER_DELIVERY]);
        }

        public static void IsForDelivery(this DbHall hall, bool value)
        {
            hall[HALL_IS_FOR_RIDER_DELIVERY] = value;
        }

        #endregion hall

        /// <summary>
        /// Getting the insert statement of current <see cref="LocalDBClassBase"/> object
        /// </summary>
        /// <param name="dbObject">target to be used</param>
        /// <returns>String</returns>
        public static string GetInsertStatement(this LocalDBClassBase dbObject)
        {
            StringBuilder query = new StringBuilder();
            StringBuilder fieldsData = new StringBuilder();

            var fieldsAttribute = dbObject.GetFieldsAttribute();

            // Field order follows the dictionary from GetFieldsAttribute, so the column list and
            // the values list stay aligned one to one.
            query.AppendFormat("INSERT INTO {0} (", dbObject.GetTableName());

            string separator = string.Empty;
            for (int i = 0; i < fieldsAttribute.Count; i++)
            {
                FieldInfo field = fieldsAttribute.Keys.ElementAt(i);
                DbFieldAttribute dbFieldAttribute = fieldsAttribute[field];

                query.AppendFormat("{0}{1}", separator, dbFieldAttribute.FieldName);
                // Each value is rendered by ToCharNull and joined with the same separator as its
                // column name. The first pair gets no leading comma.
                fieldsData.Append(separator + SqlHelper.ToCharNull(field.GetValue(dbObject)));
                separator = ",";
            }
            query.Append(")");

            query.Append(" values (");
            query.Append(fieldsData.ToString());
            query.Append(")");

            return query.ToString();
        }

        /// <summary>
        /// Getting the update statement of current <see cref="LocalDBClassBase"/> object
        /// </summary>
        /// <param name="dbObject">target to be used</param>
        /// <returns>String</returns>
        public static string GetUpdateStatement(this LocalDBClassBase dbObject, string[] includedFieldList)
        {
            StringBuilder query = new StringBuilder();
            StringBuilder fieldsWhereData = new StringBuilder();

            var fieldsAttribute = dbObject.GetFieldsAttribute();

            query.AppendFormat("UPDATE {0} SET ", dbObject.GetTableName());

            string separator = string.Empty;
            string whereSeparator = string.Empty;
            for (int i = 0; i < fieldsAttribute.Count; i++)
            {
                FieldInfo field = fieldsAttribute.Keys.ElementAt(i);
                DbFieldAttribute dbFieldAttribute = fieldsAttribute[field];

                // Unique key members are always included, because they form the WHERE clause. A
                // null includedFieldList includes every mapped field.
                if (dbFieldAttribute.IsUniqueKeyMember || includedFieldList == null || includedFieldList.Contains(dbFieldAttribute.FieldName))
                {
                    string fieldValue = SqlHelper.ToCharNull(field.GetValue(dbObject));
                    // Booleans are written as the literals 1 and 0 instead of the ToCharNull
                    // rendering.
                    if (field.FieldType.FullName == typeof(Boolean).FullName)
                    {
                        fieldValue = Convert.ToBoolean(field.GetValue(dbObject)) ? "1" : "0";
                    }

                    // Key members go only to WHERE, joined with AND. The other fields go to SET,
                    // joined with commas. Example: key id=4 and name gives "UPDATE t SET  name =
                    // 'x' WHERE  id = 4".
                    if (!dbFieldAttribute.IsUniqueKeyMember)
                    {
                        query.AppendFormat("{0} {1} = {2}", separator, dbFieldAttribute.FieldName, fieldValue);
                        separator = ",";
                    }
                    else
                    {
                        fieldsWhereData.AppendFormat("{0} {1} = {2}", whereSeparator, dbFieldAttribute.FieldName, fieldValue);
                        whereSeparator = " AND ";
                    }
                }
            }

            // WHERE is always appended. If the object has no key member the clause is left empty.
            query.Append(" WHERE ");
            query.Append(fieldsWhereData.ToString());

            return query.ToString();
        }

        /// <summary>
        /// Getting the update statement of current <see cref="LocalDBClassBase"/> object
        /// </summary>
        /// <param name="dbObject">target to be used</param>
        /// <returns>String</returns>
        public static string GetUpdateStatement(this LocalDBClassBase dbObject)
        {
            // A null field list means every mapped field is updated.
            return dbObject.GetUpdateStatement(null);
        }

        /// <summary>
        /// Get the array of <see cref="FieldInfo"/> by current <see cref="LocalDBClassBase"/> object
        /// </summary>
        /// <param name="dbObject">current <see cref="LocalDBClassBase"/> object</param>
        /// <returns>Array of <see cref="FieldInfo"/></returns>
        public static FieldInfo[] GetFields(this LocalDBClassBase dbObject)
        {
            var fields = dbObject.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.GetField);
            return fields;
        }

        /// <summary>
        /// Get the list of <see cref="DbFieldAttribute"/> and associated to <see cref="FieldInfo"/> by current <see cref="LocalDBClassBase"/> object
        /// </summary>
        /// <param name="dbObject">current <see cref="LocalDBClassBase"/> object</param>
        /// <returns>Array of <see cref="FieldInfo"/></returns>
        public static Dictionary<FieldInfo, QUAVORIX.Core.DataClasses.DbFieldAttribute> GetFieldsAttribute(this LocalDBClassBase dbObject)
        {
            var fields = dbObject.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.GetField);

            Dictionary<FieldInfo, QUAVORIX.Core.DataClasses.DbFieldAttribute> fieldsAttribute = new Dictionary<FieldInfo, QUAVORIX.Core.DataClasses.DbFieldAttribute>();
            foreach (var field in fields)
            {
                // Inherited attributes are included. Only the first DbFieldAttribute found on a
                // field is used, and fields without one are not mapped.
                var attribute = field.GetCustomAttributes(typeof(QUAVORIX.Core.DataClasses.DbFieldAttribute), true);
                if (attribute != null && attribute.Length > 0)
                {
                    if ((attribute[0] as QUAVORIX.Core.DataClasses.DbFieldAttribute) is QUAVORIX.Core.DataClasses.DbFieldAttribute customAttribute)
                    {
                        fieldsAttribute.Add(field, customAttribute);
                    }
                }
            }

            return fieldsAttribute;
        }

        #region shop

        public static bool IsTakeAwayEnabled(this DbShop shop)
        {
            bool isTakeAwayEnbaleFieldLocal = false;
            // Only a null field is skipped here. Conversion errors are traced and the setting
            // reads as false.
            if (shop["TAKEWAY_ENABLED"] != null)
            {
                try
                {
                    isTakeAwayEnbaleFieldLocal = SafeConvert.ToBoolean(shop["TAKEWAY_ENABLED"]);
                }
                catch (Exception ex)
                {
                    Trace.TrcException("IsTakeAwayEnabled", ex);
                }
            }

            return isTakeAwayEnbaleFieldLocal;
        }

        public static bool IsAutoProcessOrder(this DbShop shop)
        {
            bool isAutoProcessOrder = false;
            if (shop["AUTO_PROCESS_ORDERS"] != null)
            {
                try
                {
                    isAutoProcessOrder = SafeConvert.ToBoolean(shop["AUTO_PROCESS_ORDERS"]);
                }
                catch (Exception ex)
                {
                    Trace.TrcException("IsAutoProcessOrder", ex);
                }
            }

            return isAutoProcessOrder;
        }

        public static int AutoProcessOrdersTillID(this DbShop shop)
        {
            int autoProcessOrdersTill = 0;
            // Returns 0 when the field is absent or cannot be converted.
            if (shop["AUTO_PROCESS_ORDERS_TILL_ID"] != null)
            {
                try
                {
                    autoProcessOrdersTill = SafeConvert.ToInt32(shop["AUTO_PROCESS_ORDERS_TILL_ID"]);
                }
                catch (Exception ex)
                {
                    Trace.TrcException("AutoProcessOrdersTillID", ex);
                }
            }

            return autoProcessOrdersTill;
        }

        public static bool IsAnCardEnable(this DbShop shop)
        {
            bool isAnCardEnableFieldLocal = false;
            if (shop["IS_ANCARD_ENABLE"] != null)
            {
                try
                {
                    isAnCardEnableFieldLocal = SafeConvert.ToBoolean(shop["IS_ANCARD_ENABLE"]);
                }
                catch (Exception ex)
                {
                    Trace.TrcException("IsAnCardEnable", ex);
                }
            }

            return isAnCardEnableFieldLocal;
        }

        public static int VoiceOrderRiderHall(this DbShop shop)
        {
            // Returns 0 when the hall id is not set.
            return SafeConvert.ToInt32(shop["rider_delivery_hall_id"], 0);
        }

        public static int VoiceOrderSelfHall(this DbShop shop)
        {
            return SafeConvert.ToInt32(shop["self_delivery_hall_id"], 0);
        }

        public static string AppDescription(this DbShop shop)
        {
            string appDescription = SafeConvert.ToString(shop["app_description"]);
            // An empty app description falls back to the shop's standard description.
            if (string.IsNullOrEmpty(appDescription))
            {
                appDescription = shop.Description;
            }
            return appDescription;
        }

        public static string[] AddressLines(this DbShop shop)
        {
            // Always returns exactly three entries, one for each address field, in order.
            string[] addressLines = new List<string>()
            {
                SafeConvert.ToString(shop["address1"]),
                SafeConvert.ToString(shop["address2"]),
                SafeConvert.ToString(shop["address3"]),
            }
            .ToArray();
            return addressLines;
        }

        public static string Phone(this DbShop shop)
        {
            return SafeConvert.ToString(shop["phone"]);
        }

        public static string Email(this DbShop shop)
        {
            return SafeConvert.ToString(shop["email"]);
        }

        #endregion shop

        public static int DeliveryShopID(this DbCustomer customer)
        {
            return SafeConvert.ToInt32(customer[DELIVERY_SHOP_ID], 0);
        }

        public static void DeliveryShopID(this DbCustomer customer, int value)
        {
            customer[DELIVERY_SHOP_ID] = value;
        }

        public static int CustomerTypeID(this DbCustomer customer)
        {
            return SafeConvert.ToInt32(customer[CUSTOMER_TYPE_ID], 0);
        }

        public static void CustomerTypeID(this DbCustomer customer, int value)
        {
            customer[CUSTOMER_TYPE_ID] = value;
        }

        public static DbCustomerType CustomerType(this DbCustomer customer, Library library)
        {
            DbCustomerType type = null;
            // Type id 0 means no customer type, and null is returned. The type is also null when
            // no library entry matches the id.
            if (customer != null && customer.CustomerTypeID() != 0)
            {
                type = library.CustomerTypes.FirstOrDefault(x => (x.ID == customer.CustomerTypeID()));
            }

            return type;
        }

        public static bool IsValuePromotion(this DbPromotion promotion)
        {
            bool isValuePromo = false;
            // True if any action is one of the listed value-giving actions. The loop goes on after
            // a match, but the result stays true.
            if (promotion.Actions != null && promotion.Actions.Length > 0)
            {
                foreach (QUAVORIX.Core.DataClasses.DbPromotionAction promotionAction in promotion.Actions)
                {
                    switch (promotionAction.Action)
                    {
                        case QUAVORIX.Core.DataClasses.DbPromotionAction.ActivationActions.DonateArticle1:
                        case QUAVORIX.Core.DataClasses.DbPromotionAction.ActivationActions.DonateArticle2:
                        case QUAVORIX.Core.DataClasses.DbPromotionAction.ActivationActions.DonateMoney:
                        case QUAVORIX.Core.DataClasses.DbPromotionAction.ActivationActions.NumberOneFreePerTrans:
                        case QUAVORIX.Core.DataClasses.DbPromotionAction.ActivationActions.NumberOneFreePerTransFromPool:
                        case QUAVORIX.Core.DataClasses.DbPromotionAction.ActivationActions.ReductionPercentage:
                        case QUAVORIX.Core.DataClasses.DbPromotionAction.ActivationActions.PriceReduction:
                            {
                                isValuePromo = true;
                                break;
                            }
                        default:
                            break;
                    }
                }
            }

            return isValuePromo;
        }

        #region Strings

        /// <summary>
        /// Cut the string to a maximum of size
        /// </summary>
        /// <param name="s">the source string</param>
        /// <param name="maxlen">the maximum size to be set</param>
        /// <returns></returns>
        public static string TrimAt(this string s, int maxlen)
        {
            // Null and empty strings are returned as they are. A negative maxlen on a longer
            // string makes Substring throw.
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }

            if (s.Length <= maxlen)
            {
                return s;
            }

            return s.Substring(0, maxlen);
        }

        /// <summary>
        /// Convert the string in a short value
        /// </summary>
        /// <param name="toConvert">string</param>
        /// <returns>converted short value</returns>
        public static short ToInt16(this string toConvert)
        {
            short res;
            if (short.TryParse(toConvert, out res))
            {
                return res;
            }

            // Parsing uses the current culture. Null, empty or out-of-range input throws instead
            // of returning a default.
            throw new Exception(string.Format("cannot convert the string value {0} to short", toConvert));
        }

        /// <summary>
        /// Convert the string in a int value
        /// </summary>
        /// <param name="toConvert">string</param>
        /// <returns>converted int value</returns>
        public static int ToInt32(this string toConvert)
        {
            int res;
            if (int.TryParse(toConvert, out res))
            {
                return res;
            }

            throw new Exception(string.Format("cannot convert the string value {0} to integer", toConvert));
        }

        /// <summary>
        /// Convert the string in a long value
        /// </summary>
        /// <param name="toConvert">string</param>
        /// <returns>converted long value</returns>
        public static long ToInt64(this string toConvert)
        {
            long res;
            if (long.TryParse(toConvert, out res))
            {
                return res;
            }

            throw new Exception(string.Format("cannot convert the string value {0} to long", toConvert));
        }

        /// <summary>
        /// Convert the string in a datetime
        /// </summary>
        /// <param name="toConvert">string</param>
        /// <returns>converted datetime value</returns>
        public static DateTime ToDateTime(this string toConvert, DateTime? defaultValue = null)
        {
            // A string that cannot be parsed returns defaultValue when one is supplied, and
            // throws otherwise.
            DateTime res = defaultValue ?? DateTime.MinValue.Date;
            if (DateTime.TryParse(toConvert, out res))
            {
                return res;
            }

            if (defaultValue.HasValue)
            {
                return defaultValue.Value;
            }

            throw new Exception("the string value has not a valid datetime format");
        }

        /// <summary>
        /// Convert the string in a decimal
        /// </summary>
        /// <param name="toConvert">string</param>
        /// <returns>converted decimal value</returns>
        public static decimal ToDecimal(this string toConvert)
        {
            try
            {
                // The invariant culture is used, so "1.5" parses as 1.5 on any machine and "1,5"
                // does not.
                return decimal.Parse(toConvert, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new Exception(string.Format("cannot convert the string value {0} to decimal", toConvert));
            }
        }

        /// <summary>
        /// Convert the string in a bool
        /// </summary>
        /// <param name="toConvert">string</param>
        /// <returns>converted bool value</returns>
        public static bool ToBoolean(this string toConvert)
        {
            bool res;
            // bool.TryParse accepts only "true" or "false" in any case, with surrounding spaces.
            // Values like "1" throw.
            if (bool.TryParse(toConvert, out res))
            {
                return res;
            }

            throw new Exception(string.Format("cannot convert the string value {0} to boolena", toConvert));
        }

        /// <summary>
        /// checks if the target and value string are equals but compliant to upper case, no case sensitive and tim to empty space
        /// </summary>
        /// <param name="value">the value used to be equal to</param>
        /// <param name="valueToCompare">the value to be compared</param>
        /// <returns></returns>
        public static bool EqualsTrimNoCase(this string value, string valueToCompare)
        {
            // Both sides must be non-null. ToUpper uses the current culture.
            return value.ToUpper().Trim().Equals(valueToCompare.ToUpper().Trim());
        }

        #endregion Strings

        #region Regex

        /// <summary>
        /// Test if current string is encoded in base64
        /// </summary>
        /// <param name="s">current string to be checke</param>
        /// <returns>true only if it is a base64 sptring</returns>
        public static bool IsBase64String(this string s)
        {
            s = s.Trim();
            // This checks shape only: the length must be a multiple of 4, with up to two
            // trailing '=' characters. Example: "QUJD" passes. Whitespace inside the string fails
            // the check.
            return (s.Length % 4 == 0) && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,2}$", RegexOptions.None);
        }

        public static string Base64Encode(this string plainText)
        {
            if (!string.IsNullOrEmpty(plainText))
            {
                var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(plainTextBytes);
            }
            // Null and empty input both give null, not an empty string.
            return null;
        }

        public static string Base64Decode(this string base64EncodedData)
        {
            if (!string.IsNullOrEmpty(base64EncodedData))
            {
                // Input that is not valid base64 makes FromBase64String throw a FormatException.
                var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
                return Encoding.UTF8.GetString(base64EncodedBytes);
            }
            return null;
        }

        public static object FromBase64(this string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                Serializator serializator = new Serializator();
                // The value is decoded from base64 to UTF-8 XML first, and the XML is then
                // deserialized.
                string xml = value.Base64Decode();
                object toReturn = serializator.DeserializeFromString<object>(xml);
                return toReturn;
            }

            return null;
        }

        public static string[] GetIpAddress(this string value)
        {
            List<string> toReturn = new List<string>();
            Regex regex = new Regex(@"\b\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\b");
            MatchCollection matches = regex.Matches(value);
            if (matches != null && matches.Count > 0)
            {
                foreach (Match match in matches)
                {
                    toReturn.Add(match.Value);
                }
            }

            return toReturn.ToArray();
        }

        #endregion Regex

        #region transaction

        #region trans_article

        #region is_from_web

        public static bool IsFromWeb(this TransArticle transArticle)
        {
            bool isFromWeb = false;

            object obj = transArticle.GetCustomField(TRANS_ARTICLE_IS_FROM_WEB);
            if (!obj.IsNullOrDbNull())
            {
                isFromWeb = SafeConvert.ToBoolean(obj);
            }

            return isFromWeb;
        }

        public static void IsFromWeb(this TransArticle transArticle, bool value)
        {
            transArticle.SetCustomField(TRANS_ARTICLE_IS_FROM_WEB, value);
        }

        #endregion is_from_web

        #endregion trans_article

        /// <summary>
        /// Getting an array of web order from the current transactions
        /// </summary>
        /// <param name="transaction">current <see cref="Transaction"/> to be cheked</param>
        /// <returns>arra<see cref="TransAppOrder"/> if the transaction contains an array of web order, null otherwise</returns>
        public static bool IsWebTransaction(this Transaction transaction, out TransAppOrder[] orders)
        {
            // A transaction counts as web only when it holds at least one TransAppOrder. orders
            // can be null when the item query returns null.
            orders = transaction.GetTransactionItems<TransAppOrder>()?.ToArray();
            return orders != null && orders.Length > 0;
        }

        /// <summary>
        /// Check iff the current transaction contains TransAppOrder field
        /// </summary>
        /// <param name="transaction">current <see cref="Transaction"/> to be checked</param>
        /// <returns>true only if the transaction is a web transaction</returns>
        public static bool IsWebTransaction(this Transaction transactio)
        {
            return transactio.IsWebTransaction(out TransAppOrder[] orders);
        }

        /// <summary>
        /// if the transaction isn't a web transaction is ok any kink of modify
        /// otherwise if the current transction contains a promotion equal to variable promotionID is needed to remove all the manual applied promo
        /// </summary>
        /// <param name="transaction">target to be modified</param>
        /// <param name="promotionID">the that will be added toggher</param>
        /// <returns>true iif can be modified othwerwise false</returns>
        public static bool CheckCanModifiy(this Transaction transaction, int promotionID)
        {
            // Non-web transactions, and a promotionID of 0, can always be modified.
            if (!transaction.IsWebTransaction(out TransAppOrder[] orders) || promotionID == 0)
            {
                return true;
            }

            foreach (TransAppOrder order in orders)
            {
                if (order.AppliedPromoID == promotionID)
                {
                    // When the promotion was already applied on the web order, every manual
                    // promotion is removed and the method reports that modification is not
                    // allowed.
                    transaction.GetTransactionItems<TransManualPromotion>().ForEach(transaction.RemoveItem);
                    Trace.Trc("CheckCanModifiy", "the transaction {0} has been modified compliant with promotion {1} applied via web", transaction.ID, promotionID);

                    return false;
                }
            }

            Trace.Trc("CheckCanModifiy", "the transaction {0} has not an online origin and can be modified", transaction.ID);
            return true;
        }

        #region original amount to pay

        public static void SaveOriginalAmountToPay(this Transaction transaction) 
        {
            decimal? originalAmount = transaction.OriginalAmountToPay();
            // The original amount is set only once. A second call throws, so callers must check
            // OriginalAmountToPay first.
            if (!originalAmount.HasValue)
            {
                originalAmount = transaction.AmountToPay();

                transaction.SetCustomField("OriginalAmountToPay", originalAmount.Value);
            }
            else
            {
                throw new Exception("The original amount to pay is already present in the transaction");
            }
        }

        public static decimal? OriginalAmountToPay(this Transaction transaction)
        {
            decimal? originalAmount = null;

            // A missing custom field gives null, which is the "not saved yet" state that
            // SaveOriginalAmountToPay relies on.
            if (transaction.GetCustomField("OriginalAmountToPay") != null)
            {
                originalAmount = Convert.ToDecimal(transaction.GetCustomField("OriginalAmountToPay"));
            }

            return originalAmount;
        }

        #endregion orignial amount to pay

        /// <summary>
        /// Check if the promotion can be added
        /// </summary>
        /// <param name="transaction">target to be checked</param>
        /// <returns>bool</returns>
        public static bool PromotionAdditionIsEnabled(this Transaction transaction)
        {
            bool enablePromoAddition = true;
            List<TransAppOrder> transAppOrders = QUAVORIX.FrontEnd.BusinessLogic.Extensions.ArrayListExtension.ToList<TransAppOrder>(transaction.GetItems<TransAppOrder>());
            foreach (TransAppOrder order in transAppOrders)
            {
                // A paid order, or any saved original amount that differs from an order's amount,
                // blocks adding promotions. No transAppOrders means additions are allowed.
                if (order.IsPaid)
                {
                    Trace.Trc("IsEnablePromotionAddition", "the order {0} is paid. Is not possible to add new promotions", order.ID);
                    enablePromoAddition = false;
                }

                decimal? orignalAmount = transaction.OriginalAmountToPay();
                if (orignalAmount.HasValue && (orignalAmount != order.OrderAmount))
                {
                    Trace.Trc("IsEnablePromotionAddition", "the order {0} will be added of a web promotion due to a different between original amount to pay {1} and total order {2}", order.ID, orignalAmount.Value, order.OrderAmount);
                    enablePromoAddition = false;
                }
            }

            return enablePromoAddition;
        }

        #region loyalty

        #region trans_customer

        public static int PointsBalanceByCampaignID(this TransCustomer transCustomer, int campaignID)
        {
            // Delegates to the DbCustomer field, so it returns Int32.MinValue when the balance is
            // not set.
            return transCustomer.Data.PointsBalanceByCampaignID(campaignID);
        }

        public static void PointsBalanceByCampaignID(this TransCustomer customer, int campaignID, int value)
        {
            customer.Data.PointsBalanceByCampaignID(campaignID, value);
        }

        #endregion trans_customer

        #endregion loyalty

        #endregion transaction
    }
}
