/*
 * Builds a point-of-sale Transaction from a JSON order payload and turns the result back into JSON
 * or a dictionary. A caller creates the object with a BLogic, calls one of the Init overloads to
 * set Trans and the management type, then calls DeserializeData. DeserializeData sets the date,
 * customer, price level, items, order record, prepayments and addresses in a fixed order, then
 * recalculates promotions, subsidy and totals. Items are created by the static Add* methods from
 * Add*Params trees built by the private Translate*Json methods; nested params reach their owner
 * through OwnerCreationParam.CreatedItem, so a parent must be added before its children. Serialize
 * and ToDictionary share WriteTransaction, whose helpers write to a JsonSerializer or to
 * dictionaries depending on the runtime type they are given, and Dispose detaches the prompt
 * handlers that the DBConnection constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using QUAVORIX.Compression.Checksums;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.InputManager;
using QUAVORIX.FrontEnd.BusinessLogic.Result;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.UserInterface;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using Plugin.OrderAndDelivery.SharedClasses.Address;
using QUAVORIX.Promotion.Interop;
using QUAVORIX.Serialization.JSONs;
using QUAVORIX.Utilities;
using static QUAVORIX.FrontEnd.BusinessLogic.BLogic;
using static QUAVORIX.Serialization.JSONs.JsonSerializer;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// Holds one Transaction (Trans) plus the settings that steer how a payload is applied to it.
    /// An instance is used for one payload and one response. It implements IDisposable because one
    /// constructor subscribes instance handlers to BLogic events, and those subscriptions keep the
    /// instance reachable until Dispose removes them.
    /// </summary>
    public class WebTransaction : IDisposable
    {
        /// <summary>
        /// Static, so it is shared by every instance in the process. Keys are internal custom field
        /// names and values are their JSON names. TranslateArticleJson reads a JSON key that
        /// matches a value and stores it under the key, and WriteCustomFields writes a key back out
        /// under its value.
        /// </summary>
        public static Dictionary<string, string> CustomFieldAccepted = new Dictionary<string, string>();

        /// <summary>
        /// Backing field for BL. DeserializeOrderAddresses reads _bl directly while the rest of the
        /// class goes through BL; both refer to the same object.
        /// </summary>
        private BLogic _bl;

        /// <summary>
        /// Assigned only by the constructor that takes a DBConnection; the other constructors leave
        /// it null. AddCustomer, DeserializeOrderAddresses, the order-type price level lookup and
        /// the variable-barcode usage query all call through it, so those paths need that
        /// constructor.
        /// </summary>
        private readonly DBConnection _dbConn;

        public BLogic BL { get => _bl; set => _bl = value; }

        /// <summary>
        /// My transaction
        /// </summary>
        public Transaction Trans;

        /// <summary>
        /// Fixed at construction. DeserializeData copies its inverse into TransOrder.CanBeModified,
        /// so a locked instance produces orders marked as not modifiable.
        /// </summary>
        private readonly bool _lockedOrder;

        /// <summary>
        /// Flags whether the voucher has already been selected in prepayment
        /// </summary>
        public bool VoucherSelectedInPrepayment;

        /// <summary>
        /// When non-empty, AddCustomer places this value on the customer as the
        /// "ond_reference_order_guid" custom field for the duration of Trans.AddCustomer and the
        /// subsidy step.
        /// </summary>
        public string ReferenceOrderGuid;
        /// <summary>
        /// Set by DeserializeData before anything else reads it: the method argument first, then
        /// replaced by the payload "orderType" when present. The price level lookups by concept
        /// store and by order type, and the per-item validity checks in AddArticle and AddMenu, use
        /// it.
        /// </summary>
        public OrderTypes OrderType;
        /// <summary>
        /// Both fields are set by AddTranslations. Only the first Init overload clears the flag, so
        /// AddTranslations must be called after that Init. While the flag is false,
        /// GetMultiLangItemTranslations returns no translations and no lan_* keys are written.
        /// </summary>
        private bool _addedTranslations;
        private int _languageTranslationsId;
        /// <summary>
        /// Set by both Init overloads. It decides which parts of DeserializeData run, it is copied
        /// into every Add*Params built by the Translate*Json methods, and WriteTransaction uses it
        /// to choose between the prepayment and the order output.
        /// </summary>
        private ManageOrderType _managementType;
        /// <summary>
        /// Set from the payload "operation" field when the type is ResetPrepayBalance.
        /// PrepayResetAmount reads it to decide whether the voucher balance is added to the cash
        /// balance.
        /// </summary>
        public ResetPrepaymentMode ResetPrepaymentMode;
        /// <summary>
        /// Set from the payload "amount" when the type is ResetPrepayBalance. When it has a value,
        /// PrepayResetAmount returns it directly and the customer balances are not consulted.
        /// </summary>
        private decimal? _forcedResetPrepayAmount;

        public ManageOrderType ManagementType => _managementType;

        /// <summary>
        /// True for CreatePrepayment and ResetPrepayBalance. In those modes the transaction date
        /// comes from the clock rather than the payload, and no item list, TransOrder or addresses
        /// are processed.
        /// </summary>
        private bool IsPrepayRelated => _managementType == ManageOrderType.CreatePrepayment || _managementType == ManageOrderType.ResetPrepayBalance;

        /// <summary>
        /// Amount to reset for a ResetPrepayBalance request, or null when it does not apply. A
        /// forced amount from the payload wins. Otherwise, with a customer attached, cash balance
        /// 20 and voucher balance 5 give 25 in Total mode and 20 in Cash or Free mode. Any other
        /// management type, or no customer, yields null.
        /// </summary>
        public decimal? PrepayResetAmount
        {
            get
            {
                if (_forcedResetPrepayAmount.HasValue)
                    return _forcedResetPrepayAmount.Value;
                if (_managementType == ManageOrderType.ResetPrepayBalance && Trans != null && Trans.Customer != null)
                {
                    var result = Trans.Customer.Data.PrepayBalanceCash;
                    if (ResetPrepaymentMode == ResetPrepaymentMode.Total)
                        result += Trans.Customer.Data.PrepayBalanceVoucher;

                    return result;
                }

                return null;
            }
        }

        /// <summary>
        /// Read from the payload "codePrefix" in DeserializeData; a null value from the JSON is
        /// stored as an empty string.
        /// </summary>
        public string CodePrefix = "";

        /// <summary>
        /// While non-zero, ChoiceGridHandler answers every choice grid with the credit card of this
        /// ID, ahead of any other rule.
        /// </summary>
        private int nextCreditCardID;

        /// <summary>
        /// Leaves BL, Trans and _dbConn unset and registers no handlers. BL and an Init call are
        /// needed before DeserializeData can run.
        /// </summary>
        public WebTransaction()
        {
        }

        /// <summary>
        /// Builds Trans at once, using the next transaction item ID from the BLogic counters, the
        /// current till ID for both till arguments and the current operator. It registers no prompt
        /// handlers and leaves _dbConn null, so the DB-backed deserialization paths cannot be used
        /// with it.
        /// </summary>
        public WebTransaction(int itemID,
            int tillID,
            DbOperator dbOperator,
            int creationTillID,
            BLogic bl,
            bool lockedOrder)
        {
            BL = bl;
            _lockedOrder = lockedOrder;
            Trans = new Transaction(BL.DB.Counters.GetNextTransItemID(),
                BL.DB.Till.ID,
                BL.CurrentOperator,
                BL.DB.Till.ID,
                BL);
        }

        /// <summary>
        /// The constructor used for payload processing. It subscribes four handlers so that keypad
        /// and choice prompts raised while items are added get fixed answers instead of waiting for
        /// input. Because the handlers are attached to the BLogic, Dispose must be called to detach
        /// them once the instance is finished.
        /// </summary>
        public WebTransaction(BLogic bl, DBConnection dbConn, bool lockedOrder, bool registerEvents = true)
        {
            BL = bl;
            _lockedOrder = lockedOrder;

            BL.KeypadManager.NumericKeypadCallback +=
                NumericKeypadHandler;
            BL.KeypadManager.AlphaKeypadCallback +=
                AlphaKeypadHandler;
            BL.ChoiceGrid +=
                ChoiceGridHandler;
            BL.ChoiceList +=
                ChoiceListHandler;

            _dbConn = dbConn;
        }

        /// <summary>
        /// Replaces Trans with a new empty Transaction from the current counters, till and
        /// operator, sets the management type and clears the translation flag. Any earlier Trans is
        /// dropped, so this must run before DeserializeData and before AddTranslations.
        /// </summary>
        public void Init(int itemID,
            int tillID,
            DbOperator dbOperator,
            int creationTillID,
            ManageOrderType type)
        {
            Trans = new Transaction(
                BL.DB.Counters.GetNextTransItemID(),
                BL.DB.Till.ID,
                BL.CurrentOperator,
                BL.DB.Till.ID,
                BL);
            _managementType = type;
            _addedTranslations = false;
        }

        /// <summary>
        /// Turns on translated output for the serializers. languageId selects which translation
        /// becomes the default "description"/"text" value in GetMultiLangItemTranslations.
        /// </summary>
        public void AddTranslations(int languageId)
        {
            _addedTranslations = true;
            _languageTranslationsId = languageId;
        }

        /// <summary>
        /// Uses an existing transaction instead of creating one. Unlike the other overload it
        /// leaves the translation flag and language ID unchanged.
        /// </summary>
        public void Init(ManageOrderType type, Transaction transaction)
        {
            Trans = transaction;
            _managementType = type;
        }

        /// <summary>
        /// Answers any numeric keypad prompt: it logs the prompt message and returns true with 1 in
        /// both DecimalValue and IntValue, a null object and an empty string.
        /// </summary>
        private bool NumericKeypadHandler(KeypadParameters p, out KeypadResult result)
        {
            Trace.Log("[WEB-ORDERDELIVERY SERVICE]: numeric keypad trapped:\n{0}", p.Message);
            result = new KeypadResult();
            result.DecimalValue = 1;
            result.IntValue = 1;
            result.ObjectValue = null;
            result.StringValue = "";
            return true;
        }

        /// <summary>
        /// Answers any alpha keypad prompt: it returns true with DecimalValue 999999, IntValue 1, a
        /// null object and a single space as StringValue. The single space makes the string
        /// non-empty.
        /// </summary>
        private bool AlphaKeypadHandler(KeypadParameters p, out KeypadResult result)
        {
            Trace.Log("[WEB-ORDERDELIVERY SERVICE]: alpha keypad trapped:\n{0}", p.Message);
            result = new KeypadResult();
            result.DecimalValue = 999999;
            result.IntValue = 1;
            result.ObjectValue = null;
            result.StringValue = " ";
            return true;
        }

        /// <summary>
        /// Chooses an answer for a choice grid in a fixed order. A preset credit card ID wins.
        /// Otherwise, during CreatePrepayment, the first voucher grid is answered once. Every other
        /// grid gets null.
        /// </summary>
        private object ChoiceGridHandler(ChoiceGridParameters p)
        {
            Trace.Log("[WEB-ORDERDELIVERY SERVICE]: choice grid trapped:\n{0}", p.Message);
            if (nextCreditCardID != 0)
            {
                return BL.DB.GetCreditCardByID(nextCreditCardID);
            }

            // Only a grid whose first entry is a DbVoucher qualifies, and only while
            // VoucherSelectedInPrepayment is false. Setting the flag means later voucher grids of
            // the same instance fall through to null.
            if (_managementType == ManageOrderType.CreatePrepayment && p.IDs.Count > 0 && p.IDs[0] is DbVoucher &&
                !VoucherSelectedInPrepayment)
            {
                VoucherSelectedInPrepayment = true;
                foreach (var i in p.IDs)
                {
                    // A voucher whose Value equals decimal.MinValue is preferred; if the list has
                    // none, the first entry is returned.
                    if (((DbVoucher) i).Value == decimal.MinValue)
                        return i;
                }

                return p.IDs[0];
            }

            return null;
        }

        /// <summary>
        /// Logs the prompt and returns the DataObject of the entry at index 1 of CellLines, the
        /// second line. The result is null when CellLines is null.
        /// </summary>
        private object ChoiceListHandler(ChoiceListParameters p)
        {
            Trace.Log("[WEB-ORDERDELIVERY SERVICE]: choice list trapped:\n{0}", p.Message);
            return p.CellLines?[1]?.DataObject;
        }

        /// <summary>
        ///  To set every time the Is Modifiable Custom Field of every item to False
        /// </summary>
        /// <param name="isModifiable"></param>
        public void SetIsModifiableCustomField(bool isModifiable)
        {
            // Sets "WONDJSON_is_modifiable" to the argument on TransArticle and TransMenu items.
            // Comments, discounts and promotions are not touched. Because of the WONDJSON_ prefix,
            // WriteCustomFields includes this field in the serialized output.
            Trans.GetTransactionItems<TransArticle>()
                .ForEach(t => t.SetCustomField("WONDJSON_is_modifiable", isModifiable));
            Trans.GetTransactionItems<TransMenu>()
                .ForEach(t => t.SetCustomField("WONDJSON_is_modifiable", isModifiable));
        }

        /// <summary>
        /// Returns false for a null array. Each element is dispatched on the first key it contains,
        /// checked in the order article, menu, discount, promotion; an element with none of these
        /// keys is skipped. Processing stops at the first failure, and items already added stay on
        /// Trans.
        /// </summary>
        public bool DeserializeItemList(JsonArray jsItems, ref ErrorCode errorCode, int ownerCustomerId = 0)
        {
            if (jsItems == null) return false;
            foreach (JsonObject jsItem in jsItems)
            {
                if (jsItem.ContainsField("article"))
                {
                    // Articles and menus are added with Trans as their owner, the instance
                    // OrderType, and the customer ID that DeserializeData passes in for the
                    // owner-customer custom field.
                    if (!DeserializeArticle(
                        jsItem.GetObject("article"),
                        Trans,
                        OrderType, ref errorCode, ownerCustomerId))
                        return false;
                }
                else if (jsItem.ContainsField("menu"))
                {
                    if (!DeserializeMenu(jsItem.GetObject("menu"), Trans, OrderType, ref errorCode,
                        ownerCustomerId))
                        return false;
                }
                else if (jsItem.ContainsField("discount"))
                {
                    if (!DeserializeDiscount(jsItem.GetObject("discount"), Trans, ref errorCode))
                        return false;
                }
                else if (jsItem.ContainsField("promotion"))
                {
                    if (!DeserializeManualPromotions(jsItem.GetObject("promotion"), Trans, ref errorCode))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Loads the customer through _dbConn and attaches it to Trans. An unknown ID fails with
        /// NotExistCustomerParam, carrying the ID. After the customer is attached, any subsidy is
        /// applied. The method can still end with no customer on Trans: see the AfterCustomerAdded
        /// check below.
        /// </summary>
        public bool AddCustomer(int customerId, ref ErrorCode errorCode)
        {
            var customer = _dbConn.GetCustomerByID(customerId, out string trc, true);
            if (customer == null)
            {
                errorCode = ErrorCode.Init(WebErrorCodes.ApiErrorCodes.NotExistCustomerParam)
                    .Params("id", customerId);
                return false;
            }

            // MacroID is cleared on the loaded customer object before it is attached, and the
            // CustomerAdd event is raised before Trans.AddCustomer runs.
            customer.MacroID = 0;
            BL.CoordinEvent(BLogicEvents.CustomerAdd, 0, false);

            //create the card info. Not important
            var cardInfo = new CardInfo
            {
                CardNum = customer.CardNum
            };
            // The reference GUID is stored as a custom field only around Trans.AddCustomer and
            // ApplySubsidy. The finally block deletes it even when those calls throw, so the
            // loaded customer object does not keep it afterwards.
            if (!string.IsNullOrEmpty(ReferenceOrderGuid))
            {
                customer["ond_reference_order_guid"] = ReferenceOrderGuid;
            }

            try
            {
                // Subsidy handling must follow AddCustomer, because ApplySubsidy works on
                // Trans.Subsidy as it stands once the customer is attached.
                Trans.AddCustomer(BL, customer, cardInfo, false);

                //add subsidy if customer has subsidy available
                ApplySubsidy(Trans);
            }
            finally
            {
                customer.DeleteCustomField("ond_reference_order_guid");
            }

            // When BL.PM.AfterCustomerAdded returns true, the customer is removed from Trans
            // again. The method returns true either way, so callers that need to know must look at
            // Trans.Customer.
            if (BL.PM.AfterCustomerAdded(Trans.Customer))
                Trans?.RemoveCustomer(BL, true);
            return true;
        }

        /// <summary>
        /// An explicit customerIdToAdd overrides the payload's "customerId". For example, an
        /// argument of 0 with a payload value of 42 loads customer 42. An ID of zero or below means
        /// no customer, and the method then succeeds without changing anything.
        /// </summary>
        public bool DeserializeCustomer(JsonObject jCustomer, ref ErrorCode errorCode, int customerIdToAdd = 0)
        {
            var customerId = customerIdToAdd != 0
                ? customerIdToAdd
                : jCustomer.GetInt("customerId");
            if (customerId > 0)
            {
                return AddCustomer(customerId, ref errorCode);
            }

            return true;
        }

        /// <summary>
        /// Deserialize the order addresses.
        /// `orderAddresses` (optional) could be an array of addresses, which form is the same of `orderAddress` object, it  contains both, delivery address and billing address.
        /// If `orderAddresses` missing, `deliveryAddressId` (optional) could be the customer address id, from passed customer, associated to the order in webservice parameters.
        /// </summary>
        /// <param name="jData"></param>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public bool DeserializeOrderAddresses(JsonObject jData, ref ErrorCode errorCode)
        {
            // The customer's delivery addresses are loaded lazily, at most once per call, and
            // shared by every "orderAddresses" entry that refers to a customer address.
            List<DbCustomerAddress> customerAddresses = null;
            // The addresses hang off the TransOrder, so the method returns false, without setting
            // an error, when Trans has none. DeserializeData adds the TransOrder before calling
            // this method.
            var transOrder = OnDUtils.GetTransOrder(Trans);
            if (transOrder == null) return false;
            // Two payload shapes are accepted. "orderAddresses" is an array of typed addresses and
            // takes precedence. Otherwise "deliveryAddressId" takes one customer address and uses
            // it for both delivery and billing.
            if (jData.ContainsField("orderAddresses"))
            {
                var addresses = jData.GetArray("orderAddresses");
                foreach (JsonObject jOrderAddress in addresses)
                {
                    // Every entry needs "type". The error text names the entry by its
                    // customerAddressId if present, otherwise by its customerName, otherwise it
                    // adds nothing.
                    if (!jOrderAddress.ContainsField("type"))
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.MissingField).Params("type")
                            .Concat($"Missing address type for deliveryAddress {(jOrderAddress.ContainsField("customerAddressId") ? $"with customerAddressId = {jOrderAddress.GetInt("customerAddressId")}" : jOrderAddress.ContainsField("customerName") ? "with customer name = " + jOrderAddress.GetString("customerName") : "")}");
                        return false;
                    }

                    var newOrderAddress = new DBOrderAddress();

                    //Json body has "customerAddressId", then it must be an address of the customer
                    if (jOrderAddress.ContainsField("customerAddressId"))
                    {
                        // Referring to a stored customer address requires a customer on Trans.
                        // Without one, the call fails with MissingField for "customerId".
                        if (Trans.Customer == null)
                        {
                            errorCode.Set(WebErrorCodes.ApiErrorCodes.MissingField).Params("customerId")
                                .Concat("You cannot use customerAddressId without a customer.");
                            return false;
                        }

                        var deliveryAddressId = jOrderAddress.GetInt("customerAddressId");
                        if (customerAddresses == null)
                        {
                            customerAddresses = _dbConn.SelectDeliveryAddresses(Trans.Customer.Data.ID, out var trc);
                            // A null or empty address list for the customer is reported as a
                            // retrieval error on ond_customer_addresses, and the DB trace is
                            // attached.
                            if (customerAddresses == null || customerAddresses.Count <= 0)
                            {
                                errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorRetrieveData)
                                    .Params("ond_customer_addresses")
                                    .AddOnlyTrcFull(trc);
                                return false;
                            }
                        }

                        // The ID must be among the customer's own addresses. An existing address
                        // of another customer is not found here and fails the same way as an
                        // unknown ID.
                        var customerAddress =
                            customerAddresses.FirstOrDefault(address => address.ID == deliveryAddressId);
                        if (customerAddress == null)
                        {
                            errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorRetrieveData)
                                .Params("ond_customer_addresses")
                                .Concat(
                                    $"Delivery Address with id = {deliveryAddressId} doesn't found or it is not associated to the customer with id = {Trans.Customer.Data.ID}");
                            return false;
                        }

                        if (!jOrderAddress.ContainsField("type"))
                        {
                            errorCode.Set(WebErrorCodes.ApiErrorCodes.MissingField).Params("type")
                                .Concat(
                                    $"Missing address type for the deliveryAddress with customerAddressId = {deliveryAddressId}"
                                );
                            return false;
                        }

                        // The type is parsed case-insensitively into DBOrderAddress.AddressTypes;
                        // an unrecognized name fails with ErrorInvalidField.
                        if (Enum.TryParse(jOrderAddress.GetString("type"), true,
                            out DBOrderAddress.AddressTypes type))
                        {
                            newOrderAddress.AddressType = type;
                        }
                        else
                        {
                            errorCode.Set(WebErrorCodes.ApiErrorCodes.ErrorInvalidField).Params("type");
                            return false;
                        }

                        // Each address becomes its own TransOrderAddress with a new transaction
                        // item ID, built from the stored customer address and customer data under
                        // the order GUID. The continue then skips the free-form path.
                        transOrder.GetAddresses(_bl).Add(_bl, new TransOrderAddress(
                            DBOrderAddress.FromCustomerAddress(transOrder.Guid, type, customerAddress, Trans.Customer.Data),
                            _bl.DB.Counters.GetNextTransItemID(),
                            _bl.DB.Till.ID,
                            _bl.CurrentOperator,
                            _bl.DB.Till.ID));
                        continue;
                    }

                    // A free-form entry is read field by field from the JSON. ID is then reset to
                    // 0, so an id in the payload is not carried onto the order address.
                    newOrderAddress = OnDUtils.DeserializeAddressFromJson(newOrderAddress, jOrderAddress);
                    newOrderAddress.ID = 0;
                    transOrder.GetAddresses(_bl).Add(_bl, new TransOrderAddress(
                        newOrderAddress,
                        _bl.DB.Counters.GetNextTransItemID(),
                        _bl.DB.Till.ID,
                        _bl.CurrentOperator,
                        _bl.DB.Till.ID));
                }
            }
            else if (jData.ContainsField("deliveryAddressId"))
            {
                // Same rule as the customerAddressId case: deliveryAddressId without a customer
                // fails with MissingField.
                if (Trans.Customer == null)
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.MissingField).Params("customerId")
                        .Concat("You cannot use deliveryAddressId without a customer.");
                    return false;
                }

                var deliveryAddressId = jData.GetInt("deliveryAddressId");

                //If selected AddressId doesn't belong to selected customer DbErrorRetrieveData
                customerAddresses =
                    _dbConn.SelectDeliveryAddresses(Trans.Customer.Data.ID, out var trc);
                if (customerAddresses == null || customerAddresses.Count <= 0)
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorRetrieveData)
                        .Params("ond_customer_addresses")
                        .AddOnlyTrcFull(trc);
                    return false;
                }

                var customerAddress = customerAddresses.FirstOrDefault(address => address.ID == deliveryAddressId);
                if (customerAddress == null)
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorRetrieveData)
                        .Params("ond_customer_addresses")
                        .Concat(
                            $"Delivery Address with id = {deliveryAddressId} doesn't found or it is not associated to the customer with id = {Trans.Customer.Data.ID}");
                    return false;
                }

                // The chosen address is added twice, as a Delivery address and as a Billing
                // address, and each copy gets its own transaction item ID.
                transOrder.GetAddresses(BL).Add(BL,
                    new TransOrderAddress(
                        DBOrderAddress.FromCustomerAddress(transOrder.Guid,
                            DBOrderAddress.AddressTypes.Delivery,
                            customerAddress,
                            Trans.Customer.Data),
                        BL.DB.Counters.GetNextTransItemID(),
                        BL.DB.Till.ID,
                        BL.CurrentOperator,
                        BL.DB.Till.ID));
                transOrder.GetAddresses(BL).Add(BL,
                    new TransOrderAddress(
                        DBOrderAddress.FromCustomerAddress(transOrder.Guid,
                            DBOrderAddress.AddressTypes.Billing,
                            customerAddress,
                            Trans.Customer.Data),
                        BL.DB.Counters.GetNextTransItemID(),
                        BL.DB.Till.ID,
                        BL.CurrentOperator,
                        BL.DB.Till.ID));
            }

            // A payload with neither field succeeds and leaves the order without addresses.
            return true;
        }

        /// <summary>
        /// Applies a whole payload to Trans. The steps run in dependency order: date, customer,
        /// price level, second date pass, causal, items, comment, TransOrder, prepayments,
        /// addresses, then promotions and totals. Any false return leaves whatever was already
        /// added on Trans. Exceptions are logged and turned into an exception error code.
        /// </summary>
        public bool DeserializeData(JsonObject jData, bool checkData, out ErrorCode errorCode, OrderTypes orderType = OrderTypes.None)
        {
            // errorCode starts in its no-error state. Each failing step sets it and returns false.
            // In CreatePrepayment mode, DeserializePayments replaces it with a new object later
            // on.
            errorCode = ErrorCode.Init();


            try
            {
                // OrderType must be settled before the price level lookups and item creation,
                // because both read it.
                OrderType = orderType;
                if (jData.ContainsField("orderType"))
                {
                    OrderType = OrderTypeString.TypeFromString(jData.GetString("orderType"));
                }

                if (jData.ContainsField("codePrefix"))
                    CodePrefix = jData.GetString("codePrefix") ?? "";

                // The date is set first, because item pricing below may depend on it. In order
                // modes a date more than two minutes before the shop's current time fails the
                // request.
                if (!SetTransDate(checkData, errorCode, jData))
                    return false;
                // A price level already on Trans is logged and cleared, so the selection below
                // always starts from none.
                if (Trans.Pricelevel != null)
                {
                    Trace.Trc("DeserializeData: pricelevel not null before applying pricelevel logic. Value: " +
                                       Trans.Pricelevel.Description);
                    Trans.SetPricelevel(BL, null);
                }

                // The customer is attached before the price level is chosen. Each selection step
                // below runs only while Trans.Pricelevel is null, so a price level present on
                // Trans after AddCustomer is kept.
                if (jData.ContainsField("customerId"))
                {
                    if (!DeserializeCustomer(jData, ref errorCode))
                        return false;
                }

                #region looking for pricelevel

                // The price level is chosen by the first step that yields one: payload
                // priceLevelId, concept store plus order type, till plus order type, the table's
                // hall, then the till default. Each step records its source as a
                // zensaro_pricelevel_set_by_* custom field. Only an explicit priceLevelId that
                // does not exist is an error; the later steps just fall through.
                if (Trans.Pricelevel == null && jData.ContainsField("priceLevelId"))
                {
                    var plid = jData.GetInt("priceLevelId");
                    var pricelevel = BL.DB.GetPricelevelByID(plid);
                    if (pricelevel == null)
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.NotExistPriceLevelId).Params(plid);
                        return false;
                    }

                    Trans.SetCustomField("zensaro_pricelevel_set_by_payload", true);
                    Trans.SetPricelevel(BL, pricelevel);
                }

                if (Trans.Pricelevel == null && jData.ContainsField("conceptStoreId"))
                {
                    var csId = jData.GetInt("conceptStoreId");
                    // Looks up the concept store's price level for the current OrderType in
                    // ond_cstore_prclvl_ot. Both values interpolated into the SQL are ints. A
                    // lookup that yields no price level moves on to the next step.
                    var plId = SafeConvert.ToInt32(BL.DB.ExecuteScalar(
                        "SELECT pricelevel_id FROM ond_cstore_prclvl_ot " +
                        $"WHERE concept_store_id = {csId} " +
                        $"AND order_type = {(int) OrderType}"));
                    var pricelevel = BL.DB.GetPricelevelByID(plId);
                    if (pricelevel != null)
                    {
                        Trans.SetCustomField("zensaro_pricelevel_set_by_conceptstore", true);
                        Trans.SetPricelevel(BL, pricelevel);
                    }
                }

                if (Trans.Pricelevel == null && OrderType != OrderTypes.None)
                {
                    var pricelevel = _dbConn.GetPriceLevelTillByOrderType(BL.DB.Till.ID, (int) OrderType, out _);
                    if (pricelevel != null)
                    {
                        Trans.SetCustomField("zensaro_pricelevel_set_by_ordertype", true);
                        Trans.SetPricelevel(BL, pricelevel);
                    }
                }

                if (Trans.Pricelevel == null && Trans.Table != null && Trans.Table.Hall != null &&
                    Trans.Table.Hall.PricelevelID != 0)
                {
                    var pricelevel = BL.DB.GetPricelevelByID(Trans.Table.Hall.PricelevelID);
                    if (pricelevel != null)
                    {
                        Trans.SetCustomField("zensaro_pricelevel_set_by_hall", true);
                        Trans.SetPricelevel(BL, pricelevel);
                    }
                }

                // The till default is the last resort. If it yields nothing, the request fails
                // with ConfErrorTillDefaultPricelevel, reporting the till ID.
                if (Trans.Pricelevel == null)
                    Trans.SetPricelevel(BL, BL.DB.GetPricelevelByID(BL.DB.Till.DefaultPricelevelID));

                if (Trans.Pricelevel == null)
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.ConfErrorTillDefaultPricelevel)
                        .Params(BL.DB.Till.ID);
                    return false;
                }

                #endregion

                // Sets the date again from "date", the same way as SetTransDate but without the
                // shop-time check. Prepayment modes always use the current time. Without "date",
                // the current time is used, and when checkData is true the request fails with
                // MissingDateField.
                if (!IsPrepayRelated)
                {
                    if (jData.ContainsField("date"))
                    {
                        // The date string is written back to the payload in upper case before it
                        // is parsed, matching SetTransDate.
                        jData["date"] = jData.GetString("date", "").ToUpper();
                        var date = jData.GetDateTime("date");
                        Trans.SetTransDate(date);
                        Trans.BookkeepingDate = date.Date;
                    }
                    else
                    {
                        Trans.SetTransDate(DateTime.Now);
                        Trans.BookkeepingDate = DateTime.Today;
                        if (checkData)
                        {
                            errorCode.Set(WebErrorCodes.ApiErrorCodes.MissingDateField).Params("date");
                            return false;
                        }
                    }
                }
                else
                {
                    Trans.SetTransDate(DateTime.Now);
                    Trans.BookkeepingDate = DateTime.Today;
                }

                // Only a positive transactionCausalId is looked up. Zero or a negative value is
                // ignored, and an ID that does not exist fails with NotExistTransactionCausalId.
                if (jData.ContainsField("transactionCausalId"))
                {
                    var zensaroTransCausalId = jData.GetInt("transactionCausalId");
                    if (zensaroTransCausalId > 0)
                    {
                        var transactionCausal = BL.DB.GetTransactionCausalByID(zensaroTransCausalId);
                        if (transactionCausal == null)
                        {
                            errorCode.Set(WebErrorCodes.ApiErrorCodes.NotExistTransactionCausalId).Params("transactionCausalId");
                            return false;
                        }

                        Trans.AddTransactionCausal(BL, transactionCausal);
                    }
                }

                // Prepayment modes skip the item list. For orders, each item gets the attached
                // customer's ID, or 0 when there is no customer, as its owner customer ID.
                if (!IsPrepayRelated)
                {
                    var jsItems = jData.GetArray("itemList");
                    if (!DeserializeItemList(jsItems, ref errorCode, Trans.Customer?.Data.ID ?? 0))
                        return false;
                }

                if (jData.ContainsField("transactionComment"))
                {
                    Trans.Comment = jData.GetString("transactionComment");
                }

                //create order open
                TransOrder transOrder;
                // Order modes add a TransOrder with a new item ID and the current OrderType. Its
                // delivery date is the transaction date, its status is Draft unless the payload
                // names another, and it is modifiable unless the instance is locked.
                if (!IsPrepayRelated)
                {
                    transOrder = new TransOrder(BL.DB.Counters.GetNextTransItemID(),
                        BL.DB.Till.ID,
                        BL.CurrentOperator,
                        BL.DB.Till.ID,
                        BL, OrderType);
                    // The TransOrder must be added to Trans before DeserializeOrderAddresses,
                    // which finds it through OnDUtils.GetTransOrder.
                    Trans.AddItem(BL, transOrder);
                    transOrder.DeliveryDate = Trans.GetTransDate(BL);
                    transOrder.OrderStatus = OrderStatuses.Draft;
                    transOrder.CanBeModified = !_lockedOrder;

                    // A non-blank transactionComment is copied onto the order as well as the
                    // transaction.
                    if (!string.IsNullOrWhiteSpace(Trans.Comment))
                    {
                        transOrder.Comment = Trans.Comment;
                    }

                    // Barcode promotions are added with Trans as owner only after the items, so a
                    // duplicate variable barcode is checked against the manual promotions that are
                    // already present.
                    if (jData.ContainsField("promotionBarcodes"))
                    {
                        if (!DeserializeBarcodePromotions(jData.GetArray("promotionBarcodes"), Trans, ref errorCode))
                            return false;
                    }

                    // orderItemId and conceptStoreId are copied onto the order when present;
                    // without them the order keeps the values it was created with.
                    if (jData.ContainsField("orderItemId"))
                        transOrder.ID = jData.GetLong("orderItemId");

                    if (jData.ContainsField("conceptStoreId"))
                        transOrder.ConceptStoreId = jData.GetInt("conceptStoreId");

                    // "orderStatus" is preferred over "statusValue". The value is parsed
                    // case-insensitively into OrderStatuses, and a name that does not parse leaves
                    // the order in Draft instead of failing.
                    if (jData.ContainsField("orderStatus") || jData.ContainsField("statusValue"))
                    {
                        string statusValue;
                        if (!jData.ContainsField("orderStatus"))
                        {
                            statusValue = jData.GetString("statusValue");
                        }
                        else
                        {
                            statusValue = jData.GetString("orderStatus");
                        }

                        if (Enum.TryParse(statusValue, true, out OrderStatuses status))
                        {
                            transOrder.OrderStatus = status;
                        }
                    }
                }
                else
                {
                    transOrder = null;
                }

                // A prepayment must add up. For example, total 50 with prepayments 30 and 20
                // passes, while 30 and 15 fails with ErrorInvalidField and a message giving both
                // sums. The sum covers every TransZensaroPrepayment on Trans, not only those in
                // this payload.
                if (_managementType == ManageOrderType.CreatePrepayment)
                {
                    var total = jData.GetDecimal("total");
                    var payments = DeserializePayments(jData.GetArray("prepaymentList"),
                        Trans.Customer?.Data.ID, out errorCode);
                    // DeserializePayments returns through its out parameter a fresh ErrorCode,
                    // which replaces the one this method started with.
                    if (errorCode.HasError())
                        return false;

                    foreach (var item in payments)
                    {
                        Trans.AddItem(BL, new TransZensaroPrepayment(item));
                    }

                    var depositTotal = Trans.GetTransactionItems<TransZensaroPrepayment>().Sum(t => t.Amount);
                    if (!total.Equals(depositTotal))
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.ErrorInvalidField)
                            .Params("prepaymentList - total")
                            .Concat($"Sum of prepayments {depositTotal} doesn't equal to total parameter {total}.");
                        return false;
                    }
                    
                } else if (_managementType == ManageOrderType.ResetPrepayBalance)
                {
                    // The operation letter is compared in lower case: "a" selects Cash, "b" Total
                    // and "c" Free. Any other value, or a missing field, fails with
                    // MissingOrderOperation.
                    if (jData.ContainsField("operation"))
                    {
                        switch (jData.GetString("operation").ToLower())
                        {
                            case "a":
                                ResetPrepaymentMode = ResetPrepaymentMode.Cash;
                                break;
                            case "b":
                                ResetPrepaymentMode = ResetPrepaymentMode.Total;
                                break;
                            case "c":
                                ResetPrepaymentMode = ResetPrepaymentMode.Free;
                                break;
                            default:
                                errorCode.Set(WebErrorCodes.ApiErrorCodes.MissingOrderOperation).Concat("Operation value not recognized");
                                return false;
                        }
                    }
                    else
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.MissingOrderOperation);
                        return false;
                    }
                    // In reset mode "paymentNotes" becomes the transaction comment, replacing any
                    // transactionComment set earlier.
                    if (jData.ContainsField("paymentNotes"))
                        Trans.Comment = jData.GetString("paymentNotes");
                    // A negative amount fails. Zero or more is stored as the forced reset amount,
                    // which PrepayResetAmount returns in place of the customer's balances.
                    if (jData.ContainsField("amount"))
                    {
                        var amount = jData.GetDecimal("amount");
                        if (amount < 0)
                        {
                            errorCode.Set(WebErrorCodes.ApiErrorCodes.ErrorInvalidField).Params("amount");
                            return false;
                        }
                        _forcedResetPrepayAmount = amount >= 0 ? amount : null;
                    }

                    // An optional single "payment" object is converted like a prepayment list
                    // entry and added to Trans as a prepayment item.
                    if (jData.ContainsField("payment"))
                    {
                        var payment = jData.GetObject("payment");
                        var deserializedPayment = DeserializeWebPayment(payment, Trans.Customer?.Data?.ID);
                        if (deserializedPayment != null)
                        {
                            Trans.AddItem(BL, new TransZensaroPrepayment(deserializedPayment));
                        }
                    }
                }

                // Addresses are read only in order modes, and only after the TransOrder exists.
                if (!IsPrepayRelated && !DeserializeOrderAddresses(jData, ref errorCode))
                {
                    return false;
                }

                // Promotions are evaluated only when the transaction has a date. CalculateOrder
                // runs the promotion calculation at once; the other types mark all promotions for
                // recalculation. Both paths then call CheckPromotionsToRecalculate.
                if (Trans.GetTransDate(BL) != DateTime.MinValue)
                {
                    if (_managementType == ManageOrderType.CalculateOrder)
                    {
                        BL.PRM.CalculatePromotions(Trans, true);
                    }
                    else
                    {
                        Trans.SetCalculateAllPromotions(BL, true);
                    }
                    BL.PRM.CheckPromotionsToRecalculate(Trans);
                }

                // Subsidy flags are refreshed before the total is calculated, and subsidy amounts
                // are checked after it, because that check works on the new totals.
                Trans.Customer?.Subsidy?.RefreshSubsidizedFlags(BL);
                Trans.CalculateTransTotal(BL);
                Trans.Customer?.Subsidy?.CheckSubsidyAmounts(BL);
                return true;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                errorCode.SetException(e);
                return false;
            }
        }

        /// <summary>
        /// Sets the transaction and bookkeeping dates for DeserializeData. Prepayment modes use the
        /// current time. Otherwise "date" is required when checkData is true, and a payload date
        /// must not lie more than two minutes before the shop's current time.
        /// </summary>
        private bool SetTransDate(bool checkData, ErrorCode errorCode, JsonObject jData)
        {
            if (!IsPrepayRelated)
            {
                if (jData.ContainsField("date"))
                {
                    jData["date"] = jData.GetString("date", "").ToUpper();
                    var date = jData.GetDateTime("date");
                    Trans.SetTransDate(date);
                    Trans.BookkeepingDate = date.Date;

                    //check if datetime is related to a proper date (not lower than today)
                    int shopId = jData.GetInt("shopId");
                    // Shop time is the local clock plus the shop's time zone offset in hours, with
                    // the shop taken from the payload "shopId". For example, local 10:00 with
                    // offset +1 gives 11:00, so 10:57 is rejected and 10:59 is accepted.
                    var shopTimeZoneOffset = OnDUtils.GetShopTimeZoneOffset(BL.DB, shopId);
                    var shopNow = DateTime.Now.AddHours(shopTimeZoneOffset);
                    if (date < shopNow.AddMinutes(-2))
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.ErrorDateSmallerToday);
                        return false;
                    }
                }
                else
                {
                    Trans.SetTransDate(DateTime.Now);
                    Trans.BookkeepingDate = DateTime.Today;
                    // Without a date the clock is used, and the request fails only when checkData
                    // is true.
                    if (checkData)
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.MissingDateField).Params("date");
                        return false;
                    }
                }
            }
            else
            {
                Trans.SetTransDate(DateTime.Now);
                Trans.BookkeepingDate = DateTime.Today;
            }

            return true;
        }

        /// <summary>
        /// Does nothing when the transaction has no subsidy. If AddSubsidyArticles reports failure,
        /// the subsidy item is deleted from the transaction; otherwise its subsidized flags are
        /// refreshed.
        /// </summary>
        private void ApplySubsidy(Transaction transaction)
        {
            if (transaction.Subsidy == null)
                return;

            //If is not possible to use subsidy with such customer, then delete it
            if (!transaction.Subsidy.AddSubsidyArticles(BL))
            {
                transaction.DeleteItem(BL, transaction.Subsidy);
                return;
            }

            transaction.Subsidy.RefreshSubsidizedFlags(BL);
        }

        /// <summary>
        /// Turns each "barcode" entry into a TransManualPromotion added to owner. The target
        /// transaction is the owner's OwnerTransaction, or owner itself when it is a Transaction.
        /// The first failing barcode stops processing, and promotions already added stay on owner.
        /// </summary>
        private bool DeserializeBarcodePromotions(JsonArray jBarcodes, TransItem owner, ref ErrorCode errorCode)
        {
            try
            {
                var transaction = owner.OwnerTransaction;
                if (owner is Transaction owningTransaction)
                    transaction = owningTransaction;

                foreach (JsonObject item in jBarcodes)
                {
                    // Entries without a barcode, or with an empty one, are skipped silently.
                    var barcode = item.GetString("barcode");
                    if (!string.IsNullOrEmpty(barcode))
                    {
                        var info = new BarcodeInfo(barcode) { ManualInput = true };
                        DbPromotion promo = null;
                        DbPromotionBarcode promoBarcode = null;
                        //Check if there such barcode in the table 
                        if (!BL.DB.GetPromotionActivationRecordByBarcode(info, out promo, out promoBarcode))
                        {
                            //if the barcode is not present return error
                            errorCode.Set(WebErrorCodes.ApiErrorCodes.InvalidPromotionBarcode).Params(barcode);
                            // A barcode with no matching promotion activation record fails with
                            // InvalidPromotionBarcode and the barcode.
                            return false;
                        }

                        //Add promotion manually
                        var manualPromo = new TransManualPromotion(
                            BL.DB.Counters.GetNextTransItemID(),
                            BL.DB.Till.ID,
                            BL.CurrentOperator,
                            BL.DB.Till.ID,
                            BL.PermissionsSupervisor != null ? BL.PermissionsSupervisor.ID : 0,
                            transaction,
                            promo);

                        // A barcode that parses as GS1 follows the variable-barcode rules below.
                        // Any other barcode is stored as a plain ActivationBarcode with no further
                        // checks.
                        if (info.GS1 != null)
                        {
                            //in case of variable barcode check the data
                            var variablePostfix = info.GS1.GetString(91);
                            // The variable part is the GS1 value at 91. Without it the barcode
                            // fails with MissingVariablePartBarcode.
                            if (string.IsNullOrEmpty(variablePostfix))
                            {
                                errorCode.Set(WebErrorCodes.ApiErrorCodes
                                    .MissingVariablePartBarcode);
                                return false;
                            }

                            if (info.GS1.ExpirationDate != null)
                            {
                                // An expiration date counts as expired only when it falls before
                                // today; a barcode expiring today is accepted.
                                if (info.GS1.ExpirationDate.Value.Date < DateTime.Now.Date)
                                {
                                    errorCode.Set(WebErrorCodes.ApiErrorCodes
                                        .PromotionExpired).Params(info.GS1.ExpirationDate.Value);
                                    return false;
                                }
                            }

                            // The same variable part may not be activated twice in one
                            // transaction: each manual promotion already there is compared with
                            // it.
                            foreach (TransManualPromotion presentPromotion in transaction.GetItems(
                                TransItem.ItemTypes.TransManualPromotion))
                            {
                                if (presentPromotion.ActivationVariableBarcode == variablePostfix)
                                {
                                    errorCode.Set(WebErrorCodes.ApiErrorCodes.PromotionAlreadyPresent);
                                    return false;
                                }
                            }

                            // The variable part must be exactly 13 characters long. The first 10
                            // are the payload and the last 3 hold the check value.
                            if (variablePostfix.Length != 13)
                            {
                                errorCode.Set(WebErrorCodes.ApiErrorCodes.InvalidVariablePromotionBarcode)
                                    .Params(variablePostfix);
                                return false;
                            }

                            //check if barcode is valid (by checking if the checksum of first 10 chars are matching with the checksum value of those char)
                            string firstChars = variablePostfix.Substring(0, 10);
                            // crcStr takes the characters from position 10 to the end, which is
                            // three characters given the length check above.
                            string crcStr = variablePostfix.Substring(10);
                            var promoCrc32 = new Crc32();
                            byte[] buffer = Encoding.UTF8.GetBytes(firstChars);
                            promoCrc32.Update(buffer, 0, buffer.Length);
                            // The CRC-32 of the first ten characters, taken as UTF-8 bytes, is
                            // reduced modulo 1000 and must equal the last three characters read as
                            // an integer. For example, a CRC value of 123456789 leaves 789, so the
                            // barcode must end in "789".
                            if (promoCrc32.Value % 1000 != SafeConvert.ToInt32(crcStr))
                            {
                                errorCode.Set(WebErrorCodes.ApiErrorCodes.InvalidPromotionChecksum);
                                return false;
                            }

                            // Offline, a variable barcode is accepted only when the promotion sets
                            // AcceptVariableBarcodeInOffline; the usage check below runs only when
                            // online.
                            if (!BL.DBM.Online && !promo.AcceptVariableBarcodeInOffline)
                            {
                                errorCode.Set(WebErrorCodes.ApiErrorCodes.ConnectionWorkOnlyOnline)
                                    .Params("Variable barcode promotions");
                                return false;
                            }

                            // Counts earlier uses of this variable part in transactions with a
                            // bookkeeping date within the past year. Deleted transactions and
                            // transactions that appear in transaction_links, as child or as
                            // parent, are not counted. Any use found fails with
                            // PromotionAlreadyUsed.
                            if (BL.DBM.Online)
                            {
                                //check double usage of variable barcode
                                string trc;
                                DataTable dt;
                                try
                                {
                                    string sqlSelectUsageCount =
                                        "SELECT COUNT(*) c FROM trans_promotions tp, transactions t WHERE t.id = tp.transaction_id AND tp.activation_variablepart = "
                                        + SqlHelper.Quote(variablePostfix)
                                        + " AND t.bookkeeping_date > "
                                        + SqlHelper.TO_DATE(DateTime.Now.Date.AddYears(-1), false)
                                        + " AND t.delete_operator_id IS NULL" +
                                        " AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE transaction_id = t.id)"
                                        + " AND NOT EXISTS (SELECT NULL FROM transaction_links WHERE parent_trans_date=t.trans_date AND parent_till_id=t.till_id)";
                                    dt = _dbConn.SelectDataTable(sqlSelectUsageCount, out trc);
                                }
                                catch (Exception e)
                                {
                                    errorCode.SetException(e);
                                    return false;
                                }

                                // A non-empty trace from the query is treated as a retrieval
                                // failure on trans_promotions, even when a table came back.
                                if (!string.IsNullOrWhiteSpace(trc))
                                {
                                    errorCode.Set(WebErrorCodes.ApiErrorCodes.DbErrorRetrieveData)
                                        .Params("trans_promotions").AddOnlyTrcFull(trc);
                                    return false;
                                }

                                if (dt != null && dt.Rows.Count > 0 && SafeConvert.ToInt32(dt.Rows[0]["c"]) > 0)
                                {
                                    errorCode.Set(WebErrorCodes.ApiErrorCodes.PromotionAlreadyUsed);
                                    return false;
                                }
                            }

                            //Promo ok, add it
                            manualPromo.ActivationVariableBarcode = variablePostfix;

                            //check for discounts
                            var discount = info.GS1.GetNumber(390);
                            // When the barcode carries a number at 390 and the promotion takes its
                            // discount from the barcode, that number is attached as a FixedAmount
                            // variable discount to the first Fixed or Percent action. Without such
                            // an action, no discount is attached.
                            if (discount.HasValue && promo.DiscountInBarcode && promo.Actions != null)
                            {
                                //get promoaction object
                                var actionId = 0;
                                foreach (var action in promo.Actions)
                                {
                                    if (action.Action == DbPromotionAction.ActivationActions.Fixed ||
                                        action.Action == DbPromotionAction.ActivationActions.Percent)
                                    {
                                        actionId = action.ID;
                                        break;
                                    }
                                }

                                if (actionId != 0)
                                {
                                    manualPromo.AddVariableDiscount(actionId, discount.Value,
                                        DbDiscount.DiscountType.FixedAmount);
                                }
                            }
                        }
                        else
                        {
                            manualPromo.ActivationBarcode = barcode;
                        }

                        // A configured web operator ID replaces the operator on the promotion;
                        // otherwise the current operator from creation is kept.
                        if (OnDUtils.WebParameters != null && OnDUtils.WebParameters.OperatorID > 0)
                            manualPromo.OperatorID = OnDUtils.WebParameters.OperatorID;
                        manualPromo.SetCustomField("ZENSARO_ITEM", true);
                        // The activation record is copied onto the promotion rather than shared.
                        // The serializer later writes its ActivationBarcode as "promotionBarcode".
                        if (promoBarcode != null)
                            manualPromo.ActivationBarcodeRecord = (DbPromotionBarcode)promoBarcode.GetACopy();

                        owner.AddItem(BL, manualPromo);
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                errorCode.SetException(e);
                return false;
            }
        }

        /// <summary>
        /// A null object succeeds with nothing added. The promotion ID is read from the JSON and
        /// added through AddPromotion; any exception is logged and recorded.
        /// </summary>
        private bool DeserializeManualPromotions(JsonObject jPromotion, TransItem owner, ref ErrorCode errorCode)
        {
            try
            {
                if (jPromotion == null)
                    return true;
                var addParams = TranslatePromotionJson(jPromotion, owner, null, ref errorCode);
                if (errorCode.Code != WebErrorCodes.ApiErrorCodes.Ok)
                    return false;
                if (!AddPromotion(BL, addParams, ref errorCode))
                    return false;

                return true;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                errorCode.SetException(e);
                return false;
            }
        }

        /// <summary>
        /// A null object succeeds with nothing added. TranslateMenuJson builds the whole parameter
        /// tree first, and AddMenu runs only if translation left errorCode at Ok, so a bad nested
        /// article stops the menu before anything is created.
        /// </summary>
        private bool DeserializeMenu(JsonObject jMenu, TransItem owner, OrderTypes orderType, ref ErrorCode errorCode, int ownerCustomerId = 0)
        {
            try
            {
                if (jMenu == null)
                    return true;
                var addParams = TranslateMenuJson(
                    jMenu,
                    owner,
                    orderType,
                    ownerCustomerId,
                    ref errorCode);
                if (errorCode.Code != WebErrorCodes.ApiErrorCodes.Ok)
                {
                    return false;
                }

                if (!AddMenu(BL, addParams, ref errorCode))
                    return false;
                return true;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                errorCode.SetException(e);
                return false;
            }
        }

        /// <summary>
        /// A null object succeeds with nothing added. Unlike the other Deserialize* methods, an
        /// exception is reported as ErrorDeserializeData for "discount" with the exception message,
        /// not as an exception error code.
        /// </summary>
        private bool DeserializeDiscount(JsonObject jDiscount, TransItem owner, ref ErrorCode errorCode)
        {
            try
            {
                if (jDiscount == null)
                    return true;
                var addParams = TranslateDiscountJson(
                    jDiscount,
                    owner,
                    null,
                    ref errorCode);

                if (!AddDiscount(BL, addParams, ref errorCode))
                    return false;
                return true;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                errorCode.Set(WebErrorCodes.ApiErrorCodes.ErrorDeserializeData)
                    .Params("discount", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Converts every entry and returns the list, which is empty for a null array. The returned
        /// errorCode is always in its initial no-error state; an entry that cannot be converted
        /// throws instead, and DeserializeData's catch reports it.
        /// </summary>
        public static List<WebPayments> DeserializePayments(JsonArray jPayments, int? customerId, out ErrorCode errorCode)
        {
            var webPayments = new List<WebPayments>();
            errorCode = ErrorCode.Init();
            if (jPayments != null)
            {
                foreach (JsonObject jItem in jPayments)
                {
                    webPayments.Add(DeserializeWebPayment(jItem, customerId));
                }
            }

            return webPayments;
        }

        /// <summary>
        /// Absent fields default to None, 0 or 0m, and the customer ID defaults to 0. paymentType
        /// is parsed case-insensitively by name into DbPayment.PaymentType and then cast by numeric
        /// value to WebPaymentType. An unknown name makes Enum.Parse throw.
        /// </summary>
        private static WebPayments DeserializeWebPayment(JsonObject jItem, int? customerId)
        {
            var paymentType = jItem.ContainsField("paymentType")
                ? (WebPaymentType) Enum.Parse(typeof(DbPayment.PaymentType), jItem.GetString("paymentType"), true)
                : WebPaymentType.None;
            var paymentId = jItem.ContainsField("paymentId") ? jItem.GetInt("paymentId") : 0;
            var paymentDetailId = jItem.ContainsField("paymentDetailId") ? jItem.GetInt("paymentDetailId") : 0;
            var paymentAmount = jItem.ContainsField("paymentAmount") ? jItem.GetDecimal("paymentAmount") : 0;
            var result = new WebPayments
            {
                PaymentType = paymentType,
                PaymentID = paymentId,
                PaymentDetailID = paymentDetailId,
                PaymentAmount = paymentAmount,
                CustomerId = customerId ?? 0
            };

            // "paymentNotes" is preferred over "authorizationNumber"; either one is stored as the
            // notes field. Empty values are not stored.
            var customFieldPaymentNotes = jItem.ContainsField("paymentNotes")
                ? jItem.GetString("paymentNotes")
                : jItem.ContainsField("authorizationNumber")
                    ? jItem.GetString("authorizationNumber")
                    : string.Empty;
            if (!string.IsNullOrEmpty(customFieldPaymentNotes))
            {
                result.AddPaymentField(WebPayments.CustomFieldsPayments.CustomFieldNotes, customFieldPaymentNotes);
            }

            // authDate, terminalCode and providerName are each stored as their own payment field,
            // and only when non-empty.
            var customFieldAuthorizationDate = jItem.ContainsField("authDate")
                ? jItem.GetString("authDate")
                : string.Empty;
            if (!string.IsNullOrEmpty(customFieldAuthorizationDate))
            {
                result.AddPaymentField(WebPayments.CustomFieldsPayments.CustomFieldAuthorizationDate,
                    customFieldAuthorizationDate);
            }

            var customFieldTerminalCode = jItem.ContainsField("terminalCode")
                ? jItem.GetString("terminalCode")
                : string.Empty;
            if (!string.IsNullOrEmpty(customFieldTerminalCode))
            {
                result.AddPaymentField(WebPayments.CustomFieldsPayments.CustomFieldTerminalCode,
                    customFieldTerminalCode);
            }

            var customFieldProviderName = jItem.ContainsField("providerName")
                ? jItem.GetString("providerName")
                : string.Empty;
            if (!string.IsNullOrEmpty(customFieldProviderName))
            {
                result.AddPaymentField(WebPayments.CustomFieldsPayments.CustomFieldProviderName,
                    customFieldProviderName);
            }

            return result;
        }

        /// <summary>
        /// Copies each pair onto the item as a custom field; a null list is ignored. The SortedList
        /// overload below does the same for string values.
        /// </summary>
        private static void AddCustomFields(TransItem transItem,
            List<KeyValuePair<string, object>> customFieldsToAdd)
        {
            if (customFieldsToAdd != null)
            {
                foreach (var customField in customFieldsToAdd)
                {
                    transItem.SetCustomField(customField.Key, customField.Value);
                }
            }
        }


        private static void AddCustomFields(TransItem transItem,
            SortedList<string, string> customFieldsToAdd)
        {
            if (customFieldsToAdd != null)
            {
                foreach (var customField in customFieldsToAdd)
                {
                    transItem.SetCustomField(customField.Key, customField.Value);
                }
            }
        }

        /// <summary>
        /// Adds a variable discount built from the configured discount to addParams.Owner. Exactly
        /// one of value or percent must be given: a value above 0, or a percent above 0 and at most
        /// 100. For example, value 5 gives a fixed discount of 5, percent 150 fails, and both
        /// together fail with InvalidDiscountValuesFound.
        /// </summary>
        public static bool AddDiscount(BLogic BL,
            AddDiscountParams addParams,
            ref ErrorCode errorCode)
        {
            if (addParams.DiscountValue == null && addParams.DiscountPercent == null)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.MissingDiscountValues);
                return false;
            }

            if (addParams.DiscountValue != null && addParams.DiscountPercent != null)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.InvalidDiscountValuesFound);
                return false;
            }

            if (addParams.DiscountValue != null && addParams.DiscountValue.Value <= 0)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.ErrorInvalidField).Params("discountValue")
                    .Concat("Must be greater than zero.");
                return false;
            }

            if (addParams.DiscountPercent != null &&
                (addParams.DiscountPercent.Value <= 0 || addParams.DiscountPercent.Value > 100))
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.ErrorInvalidField).Params("discountPercent")
                    .Concat("Must be greater than zero and less than 100.");
                return false;
            }

            int discountId;
            // two options. Fixed or percent discount
            if (OnDUtils.WebParameters == null || OnDUtils.WebParameters.ZensaroDiscountId == 0)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.ConfErrorZensaroDiscount);
                return false;
            }
            discountId = OnDUtils.WebParameters.ZensaroDiscountId;

            var discountDb = BL.DB.GetDiscountByID(discountId);
            if (discountDb == null)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.NotExistDiscount).Params(discountId);
                return false;
            }

            if (!discountDb.IsValid)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.DiscountNotValid).Params(discountId);
                return false;
            }

            // The loaded discount is changed in memory to be variable, unrestricted and applicable
            // to promoted items. It applies to the transaction when the owner is a Transaction and
            // to an article otherwise, and it is fixed-amount when a value is given and percent
            // otherwise.
            discountDb.IsVariable = true;
            discountDb.UsageRestriction = DbDiscount.UsageRestrictions.None;
            discountDb.NonPromotedItemsOnly = false;
            discountDb.AppliedOn = addParams.Owner is Transaction
                ? DbDiscount.ApplicationType.Transaction
                : discountDb.AppliedOn = DbDiscount.ApplicationType.Article;
            discountDb.Type = addParams.DiscountValue != null
                ? DbDiscount.DiscountType.FixedAmount
                : discountDb.Type = DbDiscount.DiscountType.Percent;
            // A single discount value is supplied: the fixed amount or the percentage, tied to the
            // owning transaction's price level. Owner must therefore belong to a transaction that
            // already has a price level.
            var discountValue = new DbDiscountValue[1];
            discountValue[0] =
                new DbDiscountValue
                {
                    Discount = addParams.DiscountValue ?? addParams.DiscountPercent.Value,
                    DiscountID = discountDb.ID,
                    PricelevelID = addParams.Owner.OwnerTransaction.Pricelevel.ID,
                    Threshold = 9999999999

                };

            var result = TransDiscount.CreateTransDiscount(
                BL,
                addParams.Owner,
                discountDb,
                discountValue,
                discountValue[0].Discount);

            // CreateTransDiscount's result is passed through the ResultManager to get the item.
            // The item is marked with the order-and-delivery discount custom field, and it takes
            // the payload orderItemId when one is given.
            var discountItem = BL.ResultManager.Manage(result).ResultObject;
            discountItem.SetCustomField(DbOrderAndDeliveryParameters.OrderDeliveryZensaroDiscount, true);
            if (addParams.OrderItemId.HasValue)
            {
                discountItem.ID = addParams.OrderItemId.Value;
            }
            addParams.Owner.AddItem(BL, discountItem);

            addParams.CreatedItem = discountItem;
            return true;
        }

        /// <summary>
        /// Adds a comment item from the comment catalogue to addParams.Owner. For editable comments
        /// a non-null Text replaces the description, and an empty Text fails with
        /// MissingCommentText. A null Text keeps the catalogue text.
        /// </summary>
        public static bool AddComment(BLogic BL,
            AddCommentParams addParams,
            ref ErrorCode errorCode)
        {
            var commentDb = BL.DB.GetArticleCommentByID(addParams.CommentId);
            if (commentDb == null)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.NotExistComment).Params(addParams.CommentId);
                return false;
            }

            if (commentDb.Editable && addParams.Text != null)
            {
                string commentText = addParams.Text;
                if (string.IsNullOrEmpty(commentText))
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.MissingCommentText).Params(addParams.CommentId);
                    return false;
                }

                commentDb.Description = commentText;
            }

            // The comment is created with quantity 1. The requested quantity is applied after it
            // has been added to the owner.
            var commentItem = new TransArticleComment(
                    BL.DB.Counters.GetNextTransItemID(),
                    BL.DB.Till.ID,
                    BL.CurrentOperator,
                    BL.DB.Till.ID,
                    addParams.Owner,
                    commentDb,
                    1
                );
            addParams.CreatedItem = commentItem;

            if (addParams.OrderItemId.HasValue)
            {
                commentItem.ID = addParams.OrderItemId.Value;
            }

            // Custom fields are copied before AddItem, so they are present when the owner receives
            // the comment.
            AddCustomFields(commentItem, addParams.CustomFields);
            addParams.Owner.AddItem(BL, commentItem);
            // Quantity and the ZENSARO_ITEM marker are set through the owner's last
            // TransArticleComment after AddItem.
            addParams.Owner.GetLastItemOf<TransArticleComment>().SetQuantity(BL, addParams.Quantity);
            addParams.Owner.GetLastItemOf<TransArticleComment>().SetCustomField("ZENSARO_ITEM",
                true);
            return true;
        }
        
        /// <summary>
        /// Builds a TransMenu, checks it, fills its menu items from ItemParams, and adds it to the
        /// owner only if every step succeeds. An early return leaves nothing on the owner, but
        /// articles already added to menu items stay on those items.
        /// </summary>
        public static bool AddMenu(BLogic BL, AddMenuParams addParams, ref ErrorCode errorCode)
        {

            // Menus are built against a transaction. Owner is used directly when it is a
            // Transaction; otherwise its OwnerTransaction is used.
            var realOwner = addParams.Owner?.OwnerTransaction;
            if (addParams.Owner is Transaction)
                realOwner = (Transaction)addParams.Owner;

            var menu = BL.DB.GetMenuByID(addParams.MenuId);
            if (menu == null)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.NotExistMenuId).Params(addParams.MenuId);
                return false;
            }

            var prices = BL.DB.GetMenuPricesByMenuID(realOwner,
                addParams.MenuId, BL.BookkeepingDate);
            // A menu with no prices for the bookkeeping date can still be added, unless its price
            // type is Fixed or FromArticles and the payload gives neither price nor totalPrice.
            if ((prices == null) || (prices.Length == 0))
            {
                //atm there are not prices for this menu..check if manual price has been passed
                if ((menu.PriceType == DbMenu.Prices.Fixed || menu.PriceType == DbMenu.Prices.FromArticles) &&
                    (addParams.TotalPrice == null && addParams.Price == null))
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.PriceFromMenuButNoPrice).Params(addParams.MenuId);
                    return false;
                }
            }
            

            // Quantity defaults to 1 when the payload gives none.
            var transMenu = new TransMenu(
                    BL.DB.Counters.GetNextTransItemID(),
                    BL.DB.Till.ID,
                    BL.CurrentOperator,
                    BL.DB.Till.ID,
                    BL,
                    realOwner,
                    menu,
                    addParams.Quantity ?? 1
            );
            addParams.CreatedItem = transMenu;

            // totalPrice takes precedence over price; only one of them is applied.
            if (addParams.TotalPrice != null)
            {
                transMenu.SetTotalPrice(addParams.TotalPrice.Value);
            } else 
            if (addParams.Price != null)
            {
                transMenu.SetMenuPrice(addParams.Price.Value);
            }

            if (OnDUtils.WebParameters != null && OnDUtils.WebParameters.OperatorID > 0)
                transMenu.OperatorID = OnDUtils.WebParameters.OperatorID;

            if (addParams.OwnerCustomerId > 0)
            {
                transMenu.SetCustomField("zensaro_owner_customer_id", addParams.OwnerCustomerId);
            }
            transMenu.SetCustomField("ZENSARO_ITEM", true);

            // Validity for the order type and shop is checked after creation but before the menu
            // is added, so an invalid menu is dropped.
            if (!OnDUtils.IsMenuValid(
                BL,
                addParams.OrderType,
                menu,
                BL.DB.Shop.ID))
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.ErrorItemNotValidForOrderType)
                    .Params("menu", addParams.MenuId, addParams.OrderType.ToString());
                return false;
            }

            // WONDJSON_ fields from the payload are copied onto the menu. TranslateMenuJson always
            // provides the list.
            foreach (var customField in addParams.CustomFields)
            {
                transMenu.SetCustomField(customField.Key, customField.Value);
            }

            if (addParams.OrderItemId.HasValue)
            {
                // backward id for existing orders
                transMenu.ID = addParams.OrderItemId.Value;
            }
            // An explicit menu price level applies only for CalculateOrder, ModifyOrder,
            // CreateOrder and CreatePrepayment, and it must exist. For other types it is ignored.
            if (addParams.ManagementType == ManageOrderType.CalculateOrder || addParams.ManagementType == ManageOrderType.ModifyOrder || addParams.ManagementType == ManageOrderType.CreateOrder || addParams.ManagementType == ManageOrderType.CreatePrepayment)
            {
                if (addParams.PricelevelId != null)
                {
                    var pricelevel = addParams.PricelevelId.Value;
                    var plObj = BL.DB.GetPricelevelByID(pricelevel);
                    if (plObj == null)
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.NotExistPriceLevelId)
                            .Params(pricelevel, $"Unable to add menu with id = {transMenu.ID}.");
                        return false;
                    }
                    transMenu.SetForcedPricelevelID(BL, pricelevel);
                }
            }

            // The new menu's own TransMenuItem entries, in their order, are the targets for
            // ItemIndex. For example, lineNum 2 in the payload gives ItemIndex 1, the second menu
            // item. An index outside the list throws, which DeserializeMenu records as an
            // exception.
            var articleReferences = new List<TransItem>();
            foreach (var menuItem in transMenu.GetTransactionItems<TransMenuItem>())
            {
                articleReferences.Add(menuItem);
            }
            foreach (var menuItem in addParams.ItemParams)
            {
                if (menuItem.OrderItemId != null)
                {
                    articleReferences[menuItem.ItemIndex].ID = menuItem.OrderItemId.Value;
                }
                foreach (var article in menuItem.Articles)
                {
                    // Articles are attached to the chosen menu item, which replaces the menu-level
                    // owner that TranslateMenuJson set. A menu item's discount is attached to the
                    // menu itself.
                    article.Owner = articleReferences[menuItem.ItemIndex];
                    if (!AddArticle(BL, article, ref errorCode))
                        return false;
                }

                if (menuItem.Discount != null)
                {
                    menuItem.Discount.Owner = transMenu;
                    if (!AddDiscount(BL, menuItem.Discount, ref errorCode))
                        return false;
                }
            }

            // Outside CreatePrepayment the menu must be fully specified after its items are
            // filled, or it fails with MenuNotFullySpecified.
            if (addParams.ManagementType != ManageOrderType.CreatePrepayment && !transMenu.GetFullySpecified(BL))
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.MenuNotFullySpecified);
                return false;
            }

            // The finished menu is added with AddItemNoCheck.
            addParams.Owner.AddItemNoCheck(BL, transMenu);
            return true;
        }

        /// <summary>
        /// Adds the promotion as a TransManualPromotion to the owner. The transaction is taken as
        /// in DeserializeBarcodePromotions. The promotion must exist, and only promotions with the
        /// WithForce activation mode are accepted; others fail with ErrorPromotionActivationMode.
        /// </summary>
        public static bool AddPromotion(BLogic BL, AddPromotionParams addParams, ref ErrorCode errorCode)
        {
            var transaction = addParams.Owner.OwnerTransaction;
            if (addParams.Owner is Transaction owningTransaction)
                transaction = owningTransaction;
            var promotionId = addParams.PromotionId;
            if (promotionId == 0)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.NotExistPromotionId).Params(promotionId);
            }
            var promotion = BL.DB.GetPromotionByID(promotionId);

            if (promotion == null)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.NotExistPromotionId).Params(promotionId);
                return false;
            }

            if (promotion.ActivationMode != DbPromotion.ActivationModes.WithForce)
            {
                errorCode.Set(WebErrorCodes.ApiErrorCodes.ErrorPromotionActivationMode).Params("manual");
                return false;
            }

            var manualPromotion = new TransManualPromotion(
                BL.DB.Counters.GetNextTransItemID(),
                BL.DB.Till.ID,
                BL.CurrentOperator,
                BL.DB.Till.ID,
                BL.PermissionsSupervisor != null ? BL.PermissionsSupervisor.ID : 0,
                transaction,
                promotion);

            // The configured web operator replaces the operator, and ZENSARO_ITEM marks the item
            // as coming from the web payload.
            if (OnDUtils.WebParameters != null && OnDUtils.WebParameters.OperatorID > 0)
                manualPromotion.OperatorID = OnDUtils.WebParameters.OperatorID;
            manualPromotion.SetCustomField("ZENSARO_ITEM", true);
            addParams.CreatedItem = manualPromotion;
            addParams.Owner.AddItem(BL, manualPromotion);
            return true;
        }

        /// <summary>
        /// Creates a TransArticle under addParams.Owner with price, VAT, quantity and custom
        /// fields, then adds its sub-articles, comments and discounts recursively. The first
        /// failure returns false, and items already added stay in place.
        /// </summary>
        public static bool AddArticle(BLogic BL, AddArticleParams addParams, ref ErrorCode errorCode)
        {
            var article = BL.DB.GetArticleByID(addParams.ArticleId);
            if (article == null)
            {
                errorCode = ErrorCode.Init(WebErrorCodes.ApiErrorCodes.NotExistArticleId)
                    .Params(addParams.ArticleId);
                return false;
            }

            // Only Decimal and Int measure units are accepted. Decimal units set isCountedArticle
            // and take the weight path below; any other unit type fails with
            // NotCountedArticlesNotSupported.
            var measureUnit = BL.DB.GetMeasureUnitByID(article.MeasureUnitID);
            var isCountedArticle = false;

            if (measureUnit.Type == DbMeasureUnit.MeasureUnitTypes.Decimal)
            {
                isCountedArticle = true;
            }
            else if (measureUnit.Type != DbMeasureUnit.MeasureUnitTypes.Int)
            {
                errorCode = ErrorCode.Init(WebErrorCodes.ApiErrorCodes.NotCountedArticlesNotSupported)
                    .Params(addParams.ArticleId);
                return false;
            }

            // Int-unit articles default to quantity 1. Decimal-unit articles need an explicit
            // quantity or fail with WeightArticleQuantityMissing.
            var quantity = 1M;
            if (addParams.Quantity != null)
                quantity = addParams.Quantity.Value;
            else if (isCountedArticle)
            {
                errorCode = ErrorCode.Init(WebErrorCodes.ApiErrorCodes.WeightArticleQuantityMissing)
                    .Params(addParams.ArticleId);
                return false;
            }

            TransArticle transArticle;
            // With a payload price the article is created at that price. Without one it is created
            // from its price list, and an exception from either creation is reported as
            // NotExistArticleId.
            if (addParams.Price != null)
            {
                try
                {
                    transArticle =
                        addParams.Owner.OwnerTransaction.CreateTransArticle(BL, addParams.Owner, addParams.ArticleId,
                            addParams.Price.Value);
                }
                catch (Exception)
                {
                    errorCode = ErrorCode.Init(WebErrorCodes.ApiErrorCodes.NotExistArticleId)
                        .Params(addParams.ArticleId);
                    return false;
                }
            }
            else
            {
                try
                {
                    transArticle = addParams.Owner.OwnerTransaction.CreateTransArticle(BL, addParams.Owner,
                        addParams.ArticleId);
                }
                catch (Exception)
                {
                    errorCode = ErrorCode.Init(WebErrorCodes.ApiErrorCodes.NotExistArticleId)
                        .Params(addParams.ArticleId);
                    return false;
                }

                // An article with no prices is accepted only by CalculateOrder, which marks it
                // with "zensaro_open_price" so the serializer reports openPrice. Other types fail
                // with ErrorOpenPrice.
                if (transArticle != null && transArticle.Prices.Length == 0)
                {
                    if (addParams.ManagementType == ManageOrderType.CalculateOrder)
                    //open price
                    {
                        transArticle.SetCustomField("zensaro_open_price", true);
                    }
                    else
                    {
                        errorCode = ErrorCode.Init(WebErrorCodes.ApiErrorCodes.ErrorOpenPrice)
                            .Params(addParams.ManagementType.ToString(), addParams.ArticleId);
                        return false;
                    }
                } else if (transArticle != null) {
                    // A forced price level is applied only for CalculateOrder, ModifyOrder,
                    // CreateOrder and CreatePrepayment, and only on the price-list path. A payload
                    // price skips it.
                    if (addParams.ManagementType == ManageOrderType.CalculateOrder || addParams.ManagementType == ManageOrderType.ModifyOrder || addParams.ManagementType == ManageOrderType.CreateOrder || addParams.ManagementType == ManageOrderType.CreatePrepayment)
                    {
                        if (addParams.PricelevelId != null)
                        {
                            var pricelevel = addParams.PricelevelId.Value;
                            if (BL.DB.GetPricelevelByID(pricelevel) == null)
                            {
                                errorCode = ErrorCode.Init(WebErrorCodes.ApiErrorCodes.NotExistPriceLevelId)
                                    .Params(pricelevel, $"Unable to add article with id = {addParams.ArticleId}.");
                                return false;
                            }
                            transArticle.SetForcedPricelevelID(BL, pricelevel);
                        }
                    }
                }
            }

            if (transArticle == null)
            {
                errorCode = ErrorCode.Init(WebErrorCodes.ApiErrorCodes.NotExistArticleId)
                    .Params(addParams.ArticleId);
                return false;
            }

            addParams.CreatedItem = transArticle;
            
            // The printed status from the payload is applied when given.
            if (addParams.PrintedStatus != null)
                transArticle.SetPrintedStatus(BL, addParams.PrintedStatus.Value);
            // For CalculateOrder, CreateOrder and ModifyOrder, a vatIndex from 1 to 4 is forced
            // directly. Otherwise a vatID is forced after RecalcOriginalVATIndex is set to the
            // first non-zero of the article's forced index, the transaction's forced index and the
            // transaction's VAT index. For example, vatIndex 2 forces index 2, while vatIndex 0
            // with vatID 7 forces VAT ID 7.
            if (addParams.ManagementType == ManageOrderType.CalculateOrder ||
                addParams.ManagementType == ManageOrderType.CreateOrder ||
                addParams.ManagementType == ManageOrderType.ModifyOrder)
            {
                const int invalidVatIndex = int.MinValue;
                const int invalidVatId = int.MinValue;

                var forcedVatIndex = invalidVatIndex;
                var forcedVatId = invalidVatId;

                if (addParams.VatIndex != null)
                {
                    forcedVatIndex = addParams.VatIndex.Value;
                }

                if (addParams.VatId != null)
                {
                    forcedVatId = addParams.VatId.Value;
                }

                if (forcedVatIndex > 0 && forcedVatIndex < 5)
                {
                    transArticle.ForcedVATIndex = forcedVatIndex;
                }
                else if (forcedVatId != invalidVatId)
                {
                    transArticle.RecalcOriginalVATIndex = transArticle.ForcedVATIndex != 0
                        ? transArticle.ForcedVATIndex
                        : addParams.Owner.OwnerTransaction.ForceVATIndex != 0
                            ? addParams.Owner.OwnerTransaction.ForceVATIndex
                            : addParams.Owner.OwnerTransaction.VatIndex;
                    transArticle.ForceVatID(forcedVatId);
                }
            }

            if (addParams.OwnerCustomerId > 0)
            {
                transArticle.SetCustomField("zensaro_owner_customer_id", addParams.OwnerCustomerId);
            }

            // When the transaction carries "items_to_be_confirmed", new articles start in
            // WaitingFeedback preparation status.
            if (SafeConvert.ToBoolean(addParams.Owner.OwnerTransaction.GetCustomField("items_to_be_confirmed")))
                transArticle.PreparationStatus =
                    ArticlePreparationStatuses.WaitingFeedback;

            if (OnDUtils.WebParameters != null && OnDUtils.WebParameters.OperatorID > 0)
                transArticle.OperatorID = OnDUtils.WebParameters.OperatorID;
            transArticle.SetCustomField("ZENSARO_ITEM", true);
            // Price and price level are recorded as custom fields here. The quantity, unit price
            // and total price from the payload are applied further down, after these values are
            // captured.
            transArticle.SetCustomField(DbOrderAndDeliveryParameters.OrderDeliveryArticlePriceCustomField,
                transArticle.GetTotalPrice(BL));
            transArticle.SetCustomField(DbOrderAndDeliveryParameters.OrderDeliveryArticlePriceLevelCustomField,
                transArticle.GetPricelevelID(BL));
            OnDUtils.SetAdditionAsAutoAdded(transArticle);

            // An article that is not valid for the order type and shop fails before it is added to
            // any owner.
            if (!OnDUtils.IsArticleValid(
                BL,
                addParams.OrderType,
                transArticle.Data,
                BL.DB.Shop.ID))
            {
                errorCode = ErrorCode.Init(WebErrorCodes.ApiErrorCodes.ErrorItemNotValidForOrderType)
                    .Params("article", addParams.ArticleId, addParams.OrderType.ToString());
                return false;
            }

            // A non-addition article whose owner is a TransArticle, and which is not marked
            // HasOwner, goes directly onto the transaction. Additions, and sub-articles translated
            // with HasOwner, go under their owner.
            if (!transArticle.Data.IsAddition && addParams.Owner is TransArticle && !addParams.HasOwner)
            {
                addParams.Owner.OwnerTransaction.AddItem(BL, transArticle);
            }
            else
            {
                addParams.Owner.AddItem(BL, transArticle);
            }

            // Custom fields and orderItemId are applied after the article has been added, so
            // values set by AddItem are overwritten by the payload.
            AddCustomFields(transArticle, addParams.CustomFields);

            if (addParams.OrderItemId.HasValue)
            {
                // backward id for existing orders
                transArticle.ID = addParams.OrderItemId.Value;
            }

            if (!string.IsNullOrWhiteSpace(addParams.SeatName))
            {
                transArticle.SeatNumber = addParams.SeatName;
            }

            if (addParams.Price != null)
            {
                transArticle.SetUnitPrice(addParams.Price.Value);
            }

            // Decimal-unit articles take the quantity minus tare divided by the unit's input
            // factor, with tare as weight input mode. For example, quantity 1.5, tare 200 and
            // factor 1000 give 1.3.
            if (isCountedArticle)
            {
                transArticle.SetNotCountedQty(BL, quantity - transArticle.Data.Tare / transArticle.GetMeasureUnit(BL).InputFactor);
                transArticle.WeightInput = TransArticle.WeightInputMode.Tare;
            }
            else
                transArticle.SetQuantity(BL, quantity);

            // A payload totalPrice is applied last, after quantity and unit price.
            if (addParams.TotalPrice != null)
            {
                transArticle.SetTotalPrice(addParams.TotalPrice.Value);
            }
            // Sub-articles in the payload are paired with additions that were added automatically,
            // by article ID and quantity. Each pair is removed from both lists, so an addition is
            // not created twice. For example, an auto-added addition 12 with quantity 1 absorbs a
            // payload sub-article 12 with quantity 1, but not one with quantity 2.
            var additions = transArticle
                .GetTransactionItems<TransArticle>()
                .Where(s => s.IsAddition)
                .ToList();
            while (true)
            {
                var subItem = addParams
                    .SubArticles
                    .Where(sa => additions
                        .Any(a =>
                            a.Data.ID == sa.ArticleId &&
                            a.GetQuantity(BL) == sa.Quantity))
                    .FirstOrDefault();
                if (subItem == null)
                    break;
                var autoAdd = additions
                    .Where(a =>
                        a.Data.ID == subItem.ArticleId &&
                        a.GetQuantity(BL) == subItem.Quantity)
                    .FirstOrDefault();
                if (autoAdd == null)
                    break;
                // The pairing removes entries from addParams.SubArticles itself, so the caller's
                // params are changed.
                addParams.SubArticles.Remove(subItem);
                additions.Remove(autoAdd);
            }

            // The remaining sub-articles resolve their Owner to this article through
            // OwnerCreationParam.CreatedItem, which was set above, and are added recursively.
            foreach (var subarticle in addParams.SubArticles)
            {
                if (!AddArticle(BL, subarticle, ref errorCode))
                    return false;
            }

            foreach (var comment in addParams.Comments)
            {
                if (!AddComment(BL, comment, ref errorCode))
                    return false;
            }

            foreach (var discount in addParams.Discounts)
            {
                if (!AddDiscount(BL, discount, ref errorCode))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Common base for the item parameters. Owner is either set directly, or resolved from the
        /// parent's CreatedItem once the parent has been added. The Add* methods store what they
        /// create in CreatedItem.
        /// </summary>
        public class AddItemParams
        {
            public AddItemParams OwnerCreationParam;
            public long? OrderItemId;

            public TransItem CreatedItem;

            protected TransItem _owner;
            public ManageOrderType ManagementType;

            /// <summary>
            /// An explicitly set owner wins. Without one, the owner is the item created from
            /// OwnerCreationParam, which is null until that parent's Add* call has run.
            /// </summary>
            public TransItem Owner
            {
                get
                {
                    if (_owner == null && OwnerCreationParam != null)
                    {
                        return OwnerCreationParam.CreatedItem;
                    }

                    return _owner;
                }
                set
                {
                    _owner = value;
                }
            }

            public AddItemParams(ManageOrderType managementType)
            {
                ManagementType = managementType;
            }
        }


        /// <summary>
        /// Identifies the promotion to add manually; AddPromotion looks up PromotionId.
        /// </summary>
        public class AddPromotionParams : AddItemParams
        {
            public int PromotionId;

            public AddPromotionParams(ManageOrderType managementType) : base(managementType)
            {
            }
        }

        /// <summary>
        /// ItemIndex is zero-based into the new menu's TransMenuItem list. OrderItemId, when set,
        /// replaces that menu item's ID.
        /// </summary>
        public class AddMenuItemParams
        {
            public int ItemIndex;
            public long? OrderItemId;

            public List<AddArticleParams> Articles = new List<AddArticleParams>();
            public AddDiscountParams Discount;
        }

        /// <summary>
        /// Built by TranslateMenuJson. Price and TotalPrice are alternatives, and TotalPrice wins
        /// when both are given. CustomFields holds the payload's WONDJSON_ keys.
        /// </summary>
        public class AddMenuParams : AddItemParams
        {
            public int MenuId;
            public OrderTypes OrderType;
            public long OwnerCustomerId;

            public decimal? Quantity = null;
            public decimal? Price = null;
            public decimal? TotalPrice = null;

            public int? PricelevelId;
            public SortedList<string, string> CustomFields = new SortedList<string, string>();
            public List<AddMenuItemParams> ItemParams = new List<AddMenuItemParams>();

            public AddMenuParams(ManageOrderType managementType) : base(managementType)
            {
            }
        }

        /// <summary>
        /// Built by TranslateArticleJson. HasOwner marks sub-articles so that AddArticle keeps them
        /// under their parent article. SubArticles, Comments and Discounts become children of the
        /// created article.
        /// </summary>
        public class AddArticleParams : AddItemParams
        {
            public int ArticleId;
            public OrderTypes OrderType;
            public int OwnerCustomerId;
            public bool HasOwner;
            public decimal? Quantity = null;
            public decimal? Price = null;
            public decimal? TotalPrice = null;
            public string SeatName;
            public int? PricelevelId;
            public int? VatIndex;
            public int? VatId;
            public TransArticle.PrintedStatuses? PrintedStatus;
            public SortedList<string, string> CustomFields = new SortedList<string, string>();
            public List<AddArticleParams> SubArticles = new List<AddArticleParams>();

            public List<AddCommentParams> Comments = new List<AddCommentParams>();

            public List<AddDiscountParams> Discounts = new List<AddDiscountParams>();

            public AddArticleParams(ManageOrderType managementType) : base(managementType)
            {
            }
        }

        /// <summary>
        /// Quantity defaults to 1. A null Text keeps the catalogue description, and CustomFields
        /// may be null.
        /// </summary>
        public class AddCommentParams : AddItemParams
        {
            public int CommentId;
            public int Quantity = 1;
            public string Text;
            public List<KeyValuePair<string, object>> CustomFields;

            public AddCommentParams(ManageOrderType managementType) : base(managementType)
            {
            }
        }

        /// <summary>
        /// At most one of the two values should be set; AddDiscount enforces this.
        /// </summary>
        public class AddDiscountParams : AddItemParams
        {
            public decimal? DiscountValue;
            public decimal? DiscountPercent;

            public AddDiscountParams(ManageOrderType managementType) : base(managementType)
            {
            }
        }

        /// <summary>
        /// ownerParam is preferred over owner when both are given. errorCode is never set here; a
        /// JSON object without either value produces params that AddDiscount rejects.
        /// </summary>
        private AddDiscountParams TranslateDiscountJson(JsonObject jDiscount,
            TransItem owner, AddItemParams ownerParam, ref ErrorCode errorCode)
        {
            var addParameters = new AddDiscountParams(_managementType);
            if (ownerParam != null)
            {
                addParameters.OwnerCreationParam = ownerParam;
            }
            else if (owner != null)
            {
                addParameters.Owner = owner;
            }

            if (jDiscount.ContainsField("discountValue"))
            {
                addParameters.DiscountValue = jDiscount.GetDecimal("discountValue");
            }

            if (jDiscount.ContainsField("discountPercent"))
            {
                addParameters.DiscountPercent = jDiscount.GetDecimal("discountPercent");
            }

            return addParameters;
        }

        /// <summary>
        /// Reads the comment id, quantity, text and orderItemId. An owner parameter, when given,
        /// takes precedence over a direct owner.
        /// </summary>
        private AddCommentParams TranslateCommentJson(JsonObject jComment,
            TransItem owner, AddItemParams ownerParam, ref ErrorCode errorCode)
        {
            var addParameters = new AddCommentParams(_managementType);
            addParameters.CommentId = jComment.GetInt("id");
            if (ownerParam != null)
            {
                addParameters.OwnerCreationParam = ownerParam;
            }
            else if (owner != null)
            {
                addParameters.Owner = owner;
            }

            if (jComment.ContainsField("quantity"))
            {
                addParameters.Quantity = jComment.GetInt("quantity");
            }

            if (jComment.ContainsField("text"))
            {
                addParameters.Text = jComment.GetString("text");
            }

            if (jComment.ContainsField("orderItemId"))
            {
                addParameters.OrderItemId = jComment.GetLong("orderItemId");
            }


            return addParameters;
        }

        /// <summary>
        /// Builds the menu parameters, including one AddMenuItemParams per itemList entry. Nested
        /// articles get the menu params as their owner parameter, which AddMenu later replaces with
        /// the matching menu item. Returns null when a nested article or discount fails to
        /// translate.
        /// </summary>
        private AddMenuParams TranslateMenuJson(JsonObject jMenu, TransItem owner, OrderTypes orderType,
            int ownerCustomerId, ref ErrorCode errorCode)
        {
            var addParameters = new AddMenuParams(_managementType);
            addParameters.MenuId = jMenu.GetInt("id");
            addParameters.Owner = owner;
            addParameters.OwnerCustomerId = ownerCustomerId;

            addParameters.OrderType = orderType;

            if (jMenu.ContainsField("quantity"))
            {
                addParameters.Quantity = jMenu.GetDecimal("quantity");
            }

            if (jMenu.ContainsField("price"))
            {
                addParameters.Price = jMenu.GetDecimal("price");
            }

            if (jMenu.ContainsField("totalPrice"))
            {
                addParameters.TotalPrice = jMenu.GetDecimal("totalPrice");
            }
                        
            // Every key starting with "WONDJSON_" is copied with its string value into the menu's
            // custom fields.
            var keys = jMenu.Keys.Where(k => k.StartsWith("WONDJSON_"));
            foreach (var key in keys)
            {
                addParameters.CustomFields.Add(key, jMenu.GetString(key));
            }
            
            if (jMenu.ContainsField("orderItemId"))
            {
                addParameters.OrderItemId = jMenu.GetLong("orderItemId");
            }

            if (jMenu.ContainsField("priceLevelId"))
            {
                addParameters.PricelevelId = jMenu.GetInt("priceLevelId");
            }

            if (jMenu.ContainsField("itemList"))
            {
                var jList = jMenu.GetArray("itemList");
                if (jList != null)
                {
                    foreach (JsonObject jMenuItem in jList)
                    {
                        var menuParam = new AddMenuItemParams();
                        addParameters.ItemParams.Add(menuParam);

                        if (jMenuItem.ContainsField("lineNum"))
                        {
                            // lineNum is one-based in the payload. Without it the entry targets
                            // index 0, the first menu item.
                            menuParam.ItemIndex = jMenuItem.GetInt("lineNum") - 1;
                        }

                        if (jMenuItem.ContainsField("orderItemId"))
                        {
                            menuParam.OrderItemId = jMenuItem.GetLong("orderItemId");
                        }

                        //multiple items for menuitem
                        if (jMenuItem.ContainsField("itemList"))
                        {
                            // A menu line may list several articles in its own itemList. Entries
                            // without "article" are ignored there.
                            foreach (JsonObject jListItem in jMenuItem.GetArray("itemList"))
                            {
                                if (jListItem.ContainsField("article"))
                                {
                                    var article = TranslateArticleJson(jListItem.GetObject("article"), null,
                                        addParameters, orderType, 0, false, ref errorCode);
                                    if (article == null || errorCode.Code != WebErrorCodes.ApiErrorCodes.Ok)
                                    {
                                        return null;
                                    }

                                    menuParam.Articles.Add(article);
                                }
                            }
                        }
                        else
                        {
                            //single item for menuitem
                            if (jMenuItem.ContainsField("article"))
                            {
                                // A single-article line takes precedence over a discount line. A
                                // line with neither is kept with no articles.
                                var article = TranslateArticleJson(jMenuItem.GetObject("article"), null,
                                    addParameters, orderType, 0, false, ref errorCode);
                                if (article == null || errorCode.Code != WebErrorCodes.ApiErrorCodes.Ok)
                                {
                                    return null;
                                }

                                menuParam.Articles.Add(article);
                            }
                            else if (jMenuItem.ContainsField("discount"))
                            {
                                var discount = TranslateDiscountJson(jMenuItem.GetObject("discount"), null,
                                    addParameters, ref errorCode);
                                if (discount == null || errorCode.Code != WebErrorCodes.ApiErrorCodes.Ok)
                                {
                                    return null;
                                }

                                menuParam.Discount = discount;
                            }
                        }
                    }
                }
            }

            return addParameters;
        }

        /// <summary>
        /// Carries only the promotion id, an owner parameter and an owner; no other promotion
        /// fields are read from the JSON.
        /// </summary>
        private AddPromotionParams TranslatePromotionJson(JsonObject jPromotion, TransItem owner,
            AddItemParams ownerParam, ref ErrorCode errorCode)
        {
            var addParameters = new AddPromotionParams(_managementType);
            addParameters.PromotionId = jPromotion.GetInt("id");
            addParameters.OwnerCreationParam = ownerParam;
            addParameters.Owner = owner;
            return addParameters;
        }

        /// <summary>
        /// Reads an article and its nested itemList into AddArticleParams. Nested articles get
        /// HasOwner true and this params object as their owner parameter, which resolves once
        /// AddArticle has created this article. Returns null when a nested article or comment fails
        /// to translate.
        /// </summary>
        private AddArticleParams TranslateArticleJson(JsonObject jArticle, TransItem owner, AddItemParams ownerParam,
            OrderTypes orderType, int ownerCustomerId, bool hasOwner, ref ErrorCode errorCode)
        {
            var addParameters = new AddArticleParams(_managementType);
            addParameters.ArticleId = jArticle.GetInt("id");
            addParameters.OrderType = orderType;
            addParameters.OwnerCustomerId = ownerCustomerId;
            addParameters.HasOwner = hasOwner;
            
            addParameters.OwnerCreationParam = ownerParam;
            addParameters.Owner = owner;

            if (jArticle.ContainsField("quantity"))
            {
                addParameters.Quantity = jArticle.GetDecimal("quantity");
            }

            if (jArticle.ContainsField("price"))
            {
                addParameters.Price = jArticle.GetDecimal("price");
            }

            if (jArticle.ContainsField("seatName"))
            {
                addParameters.SeatName = jArticle.GetString("seatName");
            }

            if (jArticle.ContainsField("priceLevelId"))
            {
                addParameters.PricelevelId = jArticle.GetInt("priceLevelId");
            }

            if (jArticle.ContainsField("vatIndex"))
            {
                addParameters.VatIndex = jArticle.GetInt("vatIndex");
            }

            if (jArticle.ContainsField("vatID"))
            {
                addParameters.VatId = jArticle.GetInt("vatID");
            }

            if (jArticle.ContainsField("orderItemId"))
            {
                addParameters.OrderItemId = jArticle.GetLong("orderItemId");
            }

            // check also if the key is the value ;-)
            foreach (var customField in jArticle.Keys.Where(k => k.StartsWith("WONDJSON_") || CustomFieldAccepted.ContainsValue(k)))
            {
                // A JSON key matching a value in CustomFieldAccepted is stored under the
                // dictionary key. For example, with an entry "X" → "y", JSON key "y" becomes
                // custom field "X". A WONDJSON_ key is stored under its own name.
                string customFieldRealName = customField;
                if(CustomFieldAccepted.ContainsValue(customField))
                {
                    var customFieldObject = CustomFieldAccepted.FirstOrDefault(x => x.Value == customField);
                    customFieldRealName = customFieldObject.Key;
                }

                addParameters.CustomFields.Add(customFieldRealName, jArticle.GetString(customField));
            }

            // Each itemList entry is read as an article, else as a comment, else as a discount. An
            // entry with none of these keys is ignored.
            if (jArticle.ContainsField("itemList"))
            {
                var jList = jArticle.GetArray("itemList");
                if (jList != null)
                {
                    foreach (JsonObject jListItem in jList)
                    {
                        if (jListItem.ContainsField("article"))
                        {
                            // With a lineNum, the sub-article gets WONDJSON_line_num and, when
                            // found, WONDJSON_popup_id. Both are written back to the JSON output
                            // by WriteCustomFields.
                            if (jListItem.ContainsField("lineNum"))
                            {
                                var jListItemCustomFieldsSubItem = new SortedList<string, string>() { { "WONDJSON_line_num", jListItem.GetInt("lineNum").ToString() } };

                                var jListItemArticle = jListItem.GetObject("article");
                                if (jListItemArticle == null)
                                {
                                    continue;
                                }
                                // Queries the central database for a popup layer linked both to
                                // the parent article and to this sub-article; both interpolated
                                // values are ints. No row leaves the popup id out.
                                var jPopupLayer = BL.DB.CentralDbExecuteScalar($@"SELECT apl.popup_layer_id
                                                                     FROM article_popup_layers apl
                                                                     INNER JOIN zensaro_popup_items wpi ON apl.popup_layer_id = wpi.popup_layer_id
                                                                     WHERE apl.article_id = {addParameters.ArticleId} AND wpi.article_id = {jListItemArticle.GetInt("id")}");
                                if (jPopupLayer != null)
                                    jListItemCustomFieldsSubItem.Add("WONDJSON_popup_id", jPopupLayer.ToString());

                                var jArticleSubItem = TranslateArticleJson(jListItemArticle, null, addParameters, orderType, 0, true, ref errorCode);

                                if (jArticleSubItem != null)
                                {
                                    if (jArticleSubItem.CustomFields == null)
                                        jArticleSubItem.CustomFields = new SortedList<string, string>();
                                    foreach (KeyValuePair<string, string> k in jListItemCustomFieldsSubItem)
                                    {
                                        jArticleSubItem.CustomFields.Add(k.Key, k.Value);
                                    }
                                    addParameters.SubArticles.Add(jArticleSubItem);
                                }
                                else
                                {
                                    return null;
                                }
                            }
                            else
                            {
                                var articleSubItem = TranslateArticleJson(jListItem.GetObject("article"), null,
                                    addParameters,
                                    orderType, 0, true, ref errorCode);
                                if (articleSubItem != null)
                                {
                                    addParameters.SubArticles.Add(articleSubItem);
                                }
                                else
                                {
                                    return null;
                                }
                            }
                        }
                        else if (jListItem.ContainsField("comment"))
                        {
                            if (jListItem.ContainsField("lineNum"))
                            {
                                // Comment sub-items get the same line number and popup lookup,
                                // stored as object values, with the popup matched by comment ID
                                // instead of article ID.
                                var jListItemCustomFieldsSubItem = new List<KeyValuePair<string, object>>() { new KeyValuePair<string, object>("WONDJSON_line_num", jListItem.GetInt("lineNum")) };
                                var jListItemComment = jListItem.GetObject("comment");
                                if (jListItemComment == null)
                                {
                                    continue;
                                }
                                var jPopupLayer = BL.DB.CentralDbExecuteScalar($@"SELECT apl.popup_layer_id
                                                                     FROM article_popup_layers apl
                                                                     INNER JOIN zensaro_popup_items wpi ON apl.popup_layer_id = wpi.popup_layer_id
                                                                     WHERE apl.article_id = {addParameters.ArticleId} AND wpi.comment_id = {jListItemComment.GetInt("id")}");
                                if (jPopupLayer != null)
                                    jListItemCustomFieldsSubItem.Add(new KeyValuePair<string, object>("WONDJSON_popup_id", jPopupLayer));
                                var jCommentSubItem = TranslateCommentJson(jListItemComment, null, addParameters, ref errorCode);
                                if (jCommentSubItem != null)
                                {
                                    // The line and popup fields replace the comment's custom field
                                    // list. TranslateCommentJson does not set one.
                                    jCommentSubItem.CustomFields = jListItemCustomFieldsSubItem;

                                    addParameters.Comments.Add(jCommentSubItem);
                                }
                                else
                                {
                                    return null;
                                }
                            }
                            else
                            {
                                var comment = TranslateCommentJson(jListItem.GetObject("comment"), null,
                                    addParameters, ref errorCode);
                                if (comment != null)
                                {
                                    addParameters.Comments.Add(comment);
                                }
                                else
                                {
                                    return null;
                                }
                            }
                        }
                        else if (jListItem.ContainsField("discount"))
                        {
                            // A discount inside an article's itemList gets the article params as
                            // its owner parameter, so AddArticle attaches it to the created
                            // article.
                            var discount = TranslateDiscountJson(jListItem.GetObject("discount"), null,
                                addParameters, ref errorCode);
                            if (discount != null)
                            {
                                addParameters.Discounts.Add(discount);
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
            }

            return addParameters;
        }

        /// <summary>
        /// A null object succeeds with nothing added. Translation of the whole article tree
        /// finishes before AddArticle runs; exceptions are logged and recorded.
        /// </summary>
        private bool DeserializeArticle(JsonObject jArticle, TransItem owner, OrderTypes orderType, ref ErrorCode errorCode, int ownerCustomerId = 0, bool hasOwner = false)
        {
            try
            {
                if (jArticle == null)
                    return true;
                var addParams = TranslateArticleJson(
                    jArticle,
                    owner,
                    null,
                    orderType,
                    ownerCustomerId, 
                    hasOwner,
                    ref errorCode);
                if (errorCode.Code != WebErrorCodes.ApiErrorCodes.Ok)
                {
                    return false;
                }

                if (!AddArticle(BL, addParams, ref errorCode))
                    return false;
                return true;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                errorCode.SetException(e);
                return false;
            }
        }

        /// <summary>
        /// Same pattern as DeserializeArticle for a single comment attached to an existing
        /// TransArticle.
        /// </summary>
        private bool DeserializeComment(JsonObject jComment, TransArticle owner, ref ErrorCode errorCode)
        {
            try
            {
                if (jComment == null)
                    return true;
                var addParams = TranslateCommentJson(
                    jComment,
                    owner,
                    null,
                    ref errorCode);

                if (!AddComment(BL, addParams, ref errorCode))
                    return false;
                return true;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                errorCode.SetException(e);
                return false;
            }
        }

        #region Create the Json to return

        /// <summary>
        /// Success form: error code 0 and no message, so the result is "OK".
        /// </summary>
        public string Serialize(BLogic bl, string functionName)
        {
            return Serialize(bl, functionName, 0, "");
        }

        /// <summary>
        /// Writes the numeric value of the error code and its message into the response.
        /// </summary>
        public string Serialize(BLogic bl, string functionName, ErrorCode errorCode)
        {
            return Serialize(bl, functionName, (int) errorCode.Code, errorCode.Message);
        }

        /// <summary>
        /// Produces {functionName: {result, errorCode?, message?, data: {...}}}. Any non-zero code
        /// gives "ERROR", but "errorCode" is written only for positive codes. The whole JSON is
        /// traced before it is returned.
        /// </summary>
        public string Serialize(BLogic bl, string functionName, int errorCode, string resultMsg)
        {
            var jSerializer = new JsonSerializer();

            jSerializer.WriteName(functionName);
            jSerializer.WriteStartObject();
            jSerializer.WritePair("result", errorCode == 0 ? "OK" : "ERROR");
            if (errorCode > 0)
                jSerializer.WritePair("errorCode", errorCode);
            if (!string.IsNullOrEmpty(resultMsg))
                jSerializer.WritePair("message", resultMsg);
            jSerializer.WriteName("data");
            jSerializer.WriteStartObject();

            WriteTransaction(bl, jSerializer);

            jSerializer.WriteEndObject();
            jSerializer.WriteEndObject();
            var json = jSerializer.Close();

            Trace.TrcFull(json);
            return json;
        }

        /// <summary>
        /// Same content as the "data" object of Serialize, written into a dictionary; WritePair
        /// adds to it directly.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> ToDictionary(BLogic bl)
        {
            System.Collections.Generic.Dictionary<string, object> dic = new System.Collections.Generic.Dictionary<string, object>();

            WriteTransaction(bl, dic);
            return dic;
        }

        /// <summary>
        /// Fill the result Dictionary.
        /// If the parameter serializeObj is JsonSerializer use the JsonSerializer version. Otherwise use Dictionary version
        /// </summary>
        /// <param name="bl"></param>
        /// <param name="serializeObj"></param>
        private void WriteTransaction(BLogic bl, object serializerObj)
        {
            // Prepayment transactions write only the prepayment list and the transaction key. The
            // order, total, VAT, customer, price level and item output below is skipped for them.
            if (_managementType == ManageOrderType.CreatePrepayment)
            {
                this.WritePrepaymentArray(serializerObj, this.Trans);
            }
            else
            {
                // Order fields are written only when a TransOrder with a non-empty GUID exists.
                // The date is left out when the delivery date is MinValue.
                var transOrder = OnDUtils.GetTransOrder(Trans);
                if (transOrder != null && !string.IsNullOrEmpty(transOrder.Guid))
                {
                    WritePair(serializerObj, "guid", transOrder.Guid);
                    WritePair(serializerObj, "code", transOrder.Code);
                    WritePair(serializerObj, "barcode", transOrder.Barcode);
                    WritePair(serializerObj, "orderItemId", transOrder.ID);
                    if (transOrder.DeliveryDate != DateTime.MinValue)
                    {
                        WritePair(serializerObj, "date", transOrder.DeliveryDate);
                    }

                    WritePair(serializerObj, "depositTotal", transOrder.Deposit.TotalDepositPayments(bl));
                    WritePair(serializerObj, "statusValue", transOrder.OrderStatus);

                    if (transOrder.GetAddresses(BL).Count > 0)
                    {
                        WriteOrderAddressesArray(serializerObj, transOrder);
                    }

                    if (transOrder.ConceptStoreId != null)
                    {
                        WritePair(serializerObj, "conceptStoreId", transOrder.ConceptStoreId);
                    }
                }

                // "total" is the amount still to pay and "transactionTotal" is the transaction's
                // total.
                WritePair(serializerObj, "total", Trans.AmountToPay());
                WritePair(serializerObj, "transactionTotal", Trans.Total);
                // VAT details are recalculated and stored on Trans before output, so the figures
                // reflect the current items.
                Trans.VatDetails = Trans.CalculateVatAmounts(BL);
                if (Trans?.ArticleCausal != null)
                {
                    WriteArticleCausal(Trans.ArticleCausal, serializerObj);
                }

                // VAT rows with ID 0 are left out, both from "vatCodes" and from "vatTotal". For
                // example, rows with VAT 1.50 and 0.50 and one ID-0 row give a vatTotal of 2.00.
                if (Trans?.VatDetails?.Count > 0)
                {
                    var vats = new List<Dictionary<string, object>>();
                    foreach (var vd in Trans?.VatDetails)
                    {
                        if ((vd?.Data?.ID ?? 0) != 0)
                        {
                            var dicVd = new Dictionary<string, object>();
                            dicVd.Add("vatId", vd?.Data?.ID);
                            dicVd.Add("vatPercent", vd?.Data?.Percent);
                            dicVd.Add("vatAmount", vd?.GetVatAmount(bl));
                            dicVd.Add("netAmount", vd?.GetNetAmount(bl));
                            dicVd.Add("grossAmount", vd?.GrossAmount);
                            vats.Add(dicVd);
                        }
                    }

                    var tVats = new Dictionary<string, object>();
                    tVats.Add("vatTotal", Trans?.VatDetails?.Where(x => x.Data.ID != 0)?.Sum(x => x.GetVatAmount(bl)));
                    tVats.Add("vatCodes", vats);
                    WritePair(serializerObj, "transVats", tVats);
                }

                if (Trans.Customer != null)
                {
                    WritePair(serializerObj, "customerId", Trans.Customer.Data.ID);
                    if (Trans.Customer.CostCenter != null)
                        WritePair(serializerObj, "costCenterId", Trans.Customer.CostCenter.ID);
                }
                if (Trans.Subsidy != null)
                {
                    WritePair(serializerObj, "subsidyId", Trans.Subsidy.GetData(bl).ID);
                }
            }
            // shopId is written in every mode; priceLevelId is skipped for prepayments.
            WritePair(serializerObj, "shopId", bl.DB.Shop.ID);
            if (_managementType != ManageOrderType.CreatePrepayment)
            {
                WritePair(serializerObj, "priceLevelId", Trans.Pricelevel.ID);
            }
            // The transaction's own WONDJSON_ and accepted custom fields are written at the data
            // level, next to the other fields.
            WriteCustomFields(Trans, serializerObj);

            if (_managementType != ManageOrderType.CreatePrepayment)
            {
                WriteSubItems(serializerObj, Trans);
            }
        }


        /// <summary>
        /// Write the prepayment list and the json: 
        ///        "transaction": {   <--------------------this function
        /// "till_id ":"1",
        /// "trans_date": "09/01/2011 14:51:40",
        /// "trans_num": "1054" },
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="owner"></param>
        private bool WritePrepaymentArray(object serializer, TransItem owner)
        {
            // Each prepayment is written with its paymentId when it was given by ID, and with its
            // paymentType name otherwise.
            var prepaymentList = new List<Dictionary<string, object>>();
            foreach (var prepayment in owner.GetTransactionItems<TransZensaroPrepayment>())
            {
                var dicObject = new Dictionary<string, object>();
                if (!prepayment.IsPaymentById)
                    dicObject.Add("paymentType", prepayment.Payment.PaymentType.ToString());
                else
                    dicObject.Add("paymentId", prepayment.Payment.PaymentID.ToString());
                dicObject.Add("paymentAmount", prepayment.Amount);
                // Optional fields are written only when they hold data: a non-zero detail ID,
                // non-empty notes and terminal code, and an authorization date that converts to
                // something other than MinValue.
                if (prepayment.Payment.PaymentDetailID != 0)
                    dicObject.Add("paymentDetailId", prepayment.Payment.PaymentDetailID);
                if (!String.IsNullOrEmpty(SafeConvert.ToString(prepayment.Payment.GetPaymentField(WebPayments.CustomFieldsPayments.CustomFieldNotes))))
                {
                    dicObject.Add("paymentNotes", SafeConvert.ToString(prepayment.Payment.GetPaymentField(WebPayments.CustomFieldsPayments.CustomFieldNotes)));
                }
                if (SafeConvert.ToDate(prepayment.Payment.GetPaymentField(WebPayments.CustomFieldsPayments.CustomFieldAuthorizationDate)) != DateTime.MinValue)
                {
                    dicObject.Add("authDate", SafeConvert.ToDate(prepayment.Payment.GetPaymentField(WebPayments.CustomFieldsPayments.CustomFieldAuthorizationDate)));
                }
                if (!String.IsNullOrEmpty(SafeConvert.ToString(prepayment.Payment.GetPaymentField(WebPayments.CustomFieldsPayments.CustomFieldTerminalCode))))
                {
                    dicObject.Add("terminalCode", SafeConvert.ToString(prepayment.Payment.GetPaymentField(WebPayments.CustomFieldsPayments.CustomFieldTerminalCode)));
                }
                

                prepaymentList.Add(dicObject);
            }

            WritePair(serializer, "prepaymentList", prepaymentList);

            // Identifies the stored transaction by till, date and number. The date uses
            // yyyyMMddHHmmss, so 9 Jan 2011 14:51:40 becomes "20110109145140".
            var transaction = new Dictionary<string, object>()
            {
                { "till_id", Trans.TillID},
                { "trans_date", Trans.GetTransDate(BL).ToString("yyyyMMddHHmmss")},
                { "trans_num", Trans.TransNum}
            };
            WritePair(serializer, "transaction", transaction);
            return true;
        }

        /// <summary>
        /// Write the json: 
        /// "transactionDetail": {    <------- this function is called two time. first for the whole transaction,
        ///     "total":60.4,         <------- after insideWriteSubItems--> this is the another call
        ///     "vatsTotal":11.19,
        ///     "discount":{       begin write array
        ///       "value":10
        ///     }                  end array
        /// }
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="owner"></param>
        private bool WriteDiscountsArray(object serializer, TransItem owner)
        {
            // Collects the owner's TransDiscount and TransPromotion items as "discount" entries
            // under "discounts". The overloads are chosen by static type, so promotions use the
            // TransPromotion writer. A failing entry returns false before anything is written.
            var dicDiscounts = new List<KeyValuePair<string, object>>();

            //search for transaction discounts
            foreach (TransItem ti in owner.GetItems(typeof(TransItem)))
            {
                switch (ti.ItemType)
                {
                    case TransItem.ItemTypes.TransDiscount:
                        if (!WriteTransDiscount((TransDiscount) ti, dicDiscounts)) return false;
                        break;
                    case TransItem.ItemTypes.TransPromotion:
                        if (!WriteTransPromotion((TransPromotion) ti, dicDiscounts)) return false;
                        break;
                }
            }

            WritePair(serializer, "discounts", dicDiscounts);

            return true;
        }

        /// <summary>
        ///"transactionDetail": {
        ///     "total":60.4,
        ///     "vatsTotal":11.19,
        ///     "discount":{
        ///       "value":10
        ///     }
        ///      "itemList": [{    <----BEGIN ARRAY
        ///         "article": {
        ///              "id":"39"
        ///          } 
        ///      }]                  <-END ARRAY 
        /// }
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="owner"></param>
        private bool WriteItemListsArray(object serializer, TransItem owner)
        {
            // Collects articles, comments, menus and menu items, each wrapped under its own key,
            // into "itemList". Other item types are skipped.
            var dicItems = new List<KeyValuePair<string, object>>();
            //search for articles, menus, deposits, ...
            foreach (TransItem ti in owner.GetItems(typeof(TransItem)))
            {
                switch (ti.ItemType)
                {
                    case TransItem.ItemTypes.TransArticle:
                        if (!WriteTransArticle((TransArticle) ti, dicItems)) return false;
                        break;
                    case TransItem.ItemTypes.TransArticleComment:
                        if (!WriteTransArticleComment((TransArticleComment) ti, dicItems)) return false;
                        break;
                    case TransItem.ItemTypes.TransMenu:
                        if (!WriteTransMenu((TransMenu) ti, dicItems)) return false;
                        break;
                    case TransItem.ItemTypes.TransMenuItem:
                        if (!WriteTransMenuItem((TransMenuItem) ti, dicItems)) return false;
                        break;
                }
            }

            WritePair(serializer, "itemList", dicItems);

            return true;
        }

        /// <summary>
        ///"transactionDetail": {
        ///     "total":60.4,
        ///     "vatsTotal":11.19,
        ///     "discount":{
        ///       "value":10
        ///     }
        ///     "itemList": [{    
        ///         "article": {
        ///              "id":"39"
        ///          } 
        ///     }],              
        ///     "paymentsList": [] 
        /// }
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="owner"></param>
        private bool WritePaymentsArray(object serializer, TransItem owner)
        {
            // Collects the owner's TransPayment items as "payment" entries under "paymentsList".
            var dicPayments = new List<KeyValuePair<string, object>>();
            foreach (TransItem ti in owner.GetItems(typeof(TransItem)))
            {
                if (ti.ItemType == TransItem.ItemTypes.TransPayment)
                {
                    if (!WriteTransPayment((TransPayment) ti, dicPayments)) return false;
                }
            }

            WritePair(serializer, "paymentsList", dicPayments);

            return true;
        }

        private bool WriteOrderAddressesArray(object serializer, TransOrder owner)
        {
            // Writes nothing when the order has no addresses. Otherwise each address writes its
            // own dictionary.
            if (owner.GetAddresses(BL).Count <= 0)
            {
                return true;
            }

            var jsonOrderAddresses =
                owner.GetAddresses(BL)
                    .All.Select(item => item.WriteInDic()).ToList();
            WritePair(serializer, "orderAddresses", jsonOrderAddresses);
            return true;
        }


        /// <summary>
        ///"transactionDetail": {
        ///     "total":60.4,
        ///    "vatsTotal":11.19,
        ///    "discount":{       <-BEGIN ARRAY
        ///       "value":10
        ///     }
        ///      "itemList": [{    <-BEGIN ARRAY
        ///         "article": {
        ///              "id":"39"
        ///          } 
        ///      }]                  <-END ARRAY
        ///      "paymentsList": []  <-END ARRAY
        /// }
        /// </summary>
        /// <param name="serializer"></param>
        /// <param name="owner"></param>
        private bool WriteSubItems(object serializer, TransItem owner)
        {
            // Writes the discount, item and payment lists for any owner (transaction, article,
            // promotion, menu item or menu), so item output nests recursively. A list key appears
            // only when the owner has matching items. Exceptions are logged and rethrown, so the
            // per-item writers catch them and return null.
            try
            {
                if (owner.GetTransactionItems<TransPromotion>(false).Count > 0 ||
                    owner.GetTransactionItems<TransDiscount>(false).Count > 0)
                {
                    WriteDiscountsArray(serializer, owner);
                }

                if (owner.GetTransactionItems<TransArticle>(false).Count > 0 ||
                    owner.GetTransactionItems<TransMenu>(false).Count > 0 ||
                    owner.GetTransactionItems<TransMenuItem>(false).Count > 0 ||
                    owner.GetTransactionItems<TransArticleComment>(false).Count > 0)
                {
                    WriteItemListsArray(serializer, owner);
                }

                if (owner.GetTransactionItems<TransPayment>(false).Count > 0)
                {
                    WritePaymentsArray(serializer, owner);
                }

                return true;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                throw;
            }
        }

        /// <summary>
        /// [WONDJSON_]+ DATA        // Return the field DATA. If prefix exits
        /// If Not exits return all the field
        /// </summary>
        /// <param name="item"></param>
        /// <param name="serializeObj"></param>
        private void WriteCustomFields(TransItem item, object serializeObj)
        {
            try
            {
                // A field is written if it starts with "WONDJSON_" or is a key of
                // CustomFieldAccepted. The prefix is cut off, or the mapped JSON name from the
                // dictionary is used, and the name is passed through CamelCase. Exceptions are
                // logged and swallowed, so earlier fields stay written.
                var customFields = item.GetCustomFieldNames();

                foreach (var itemCF in customFields)
                {
                    if (itemCF.StartsWith("WONDJSON_") || CustomFieldAccepted.ContainsKey(itemCF))
                    {
                        string jsonname = itemCF.Substring("WONDJSON_".Length);

                        if (CustomFieldAccepted.ContainsKey(itemCF))
                            jsonname = CustomFieldAccepted[itemCF];
                        jsonname = CamelCase(jsonname);
                        WritePair(serializeObj, jsonname, item.GetCustomField(itemCF));
                    }
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e);
            }
        }

        /// <summary>
        ///"transactionDetail": {
        ///     "total":60.4,
        ///     "vatsTotal":11.19,
        ///     "discount":{         <-------------------------BEGIN and END
        ///       "value":10
        ///     }
        ///      "itemList": [{    <--------------------BEGIN and END
        ///         "article": {
        ///              "id":"39"
        ///          } 
        ///      }]          
        ///      "paymentsList": []  <----------------BEGIN and END
        /// }
        /// </summary>
        /// <param name="serializeObj"></param>
        /// <param name="fieldName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool WritePair(object serializeObj, string fieldName, object value)
        {
            // Writes to a JsonSerializer or adds to a Dictionary, and ignores any other target.
            // Dictionary.Add throws on a duplicate name.
            if (serializeObj is JsonSerializer jsonSerializer)
            {
                jsonSerializer.WritePair(fieldName, value);
            }
            else if (serializeObj is Dictionary<string, object> dic)
            {
                dic.Add(fieldName, value);
            }

            return true;
        }


        /// <summary>
        ///      "itemList":[
        ///         {"article":
        ///              {"id":"39", 
        ///               "quantity" :"3",
        ///               "price":"3.00",
        ///                priceLevelId
        ///                vatID
        ///             }
        ///       },
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="dicItem"></param>
        /// <param name="js"></param>
        /// <returns></returns>
        public bool AddItemToJs(string fieldName, Dictionary<string, object> dicItem, JsonSerializer js)
        {
            // Each item becomes its own object, {fieldName: dicItem}. A null item, from a writer
            // that failed, is skipped.
            if (dicItem != null)
            {
                js.WriteStartObject();
                js.WritePair(fieldName, dicItem);
                js.WriteEndObject();
            }

            return true;
        }

        private bool AddItemToListDic(string fieldName, Dictionary<string, object> dicItem,
            List<KeyValuePair<string, object>> dic)
        {
            if (dicItem != null)
            {
                dic.Add(new KeyValuePair<string, object>(fieldName, dicItem));
            }

            return true;
        }


        private bool AddItemToDic(string fieldName, Dictionary<string, object> dicItem, Dictionary<string, object> dic)
        {
            if (dicItem != null)
            {
                dic.Add(fieldName, dicItem);
            }

            return true;
        }


        /// <summary>
        /// Fill the result Dictionary with the data about fieldName
        /// How the data is added depending of the type of serializeObj.
        /// If is Type: 
        ///     - JsonSerializer: js = serializeObj
        ///     - KeyValuePair<string, object>: list = serializeObj
        ///     - Dictionary: dic = serializeObj
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="dicItem"></param>
        /// <param name="serializeObj"></param>
        private bool WriteItem(string fieldName, Dictionary<string, object> dicItem, object serializeObj)
        {
            // Dispatches on the target's runtime type. A list of pairs collects array entries, and
            // a dictionary nests the item under fieldName. Any other type returns false.
            if (serializeObj is JsonSerializer js)
            {
                return AddItemToJs(fieldName, dicItem, js);
            }

            if (serializeObj is List<KeyValuePair<string, object>> dicS)
            {
                return AddItemToListDic(fieldName, dicItem, dicS);
            }

            if (serializeObj is Dictionary<string, object> dic)
            {
                return AddItemToDic(fieldName, dicItem, dic);
            }

            return false;
        }

        /// <summary>
        ///   "article":
        ///  {  "id":"39",
        ///  "quantity" :"3",
        ///  "price":"3.00",
        ///    priceLevelId
        ///   vatID
        ///}
        /// </summary>
        /// <param name="article"></param>
        /// <param name="js"></param>
        private bool WriteTransArticle(TransArticle article, object serializer)
        {
            var dicArticle = WriteTransArticle(article);
            return WriteItem("article", dicArticle, serializer);
        }

        /// <summary>
        ///  "article":
        ///  {  "id":"39",
        ///  "quantity" :"3",
        ///  "price":"3.00",
        ///    priceLevelId
        ///   vatID
        ///}
        /// </summary>
        /// <param name="article"></param>
        /// <returns></returns>
        private Dictionary<string, object> WriteTransArticle(TransArticle article)
        {
            try
            {
                // Quantity comes from GetQuantity for counted articles and GetNotCountedQty
                // otherwise. linePrice is that quantity times the unit price, rounded; for
                // example, 3 at 2.50 gives 7.50.
                var dicArticle = new Dictionary<string, object>
                {
                    {"id", article.Data.ID},
                    {
                        "quantity",
                        article.GetIsCountedArticle(BL) ? article.GetQuantity(BL) : article.GetNotCountedQty(BL)
                    },
                    {"price", article.GetUnitPrice(BL)},
                    {
                        "linePrice",
                        (BL.Round(article.GetUnitPrice(BL) * (article.GetIsCountedArticle(BL) ? article.GetQuantity(BL) : article.GetNotCountedQty(BL))))
                    },
                    {"discountedPrice", article.GetTotalDiscountedPrice(BL)}
                };
                if (article.Course != null)
                {
                    dicArticle.Add("courseId", article.Course.ID);
                }

                // openPrice takes precedence over manualPrice, and only one of the two flags is
                // written.
                if (SafeConvert.ToBoolean(article.GetCustomField("zensaro_open_price")) == true)
                {
                    dicArticle.Add("openPrice", 1);
                }
                else if (article.ManualPrice)
                {
                    dicArticle.Add("manualPrice", 1);
                }

                // "deleted" appears only for deleted articles, always as true.
                if (article.DeleteOperatorID > 0)
                {
                    dicArticle.Add("deleted", article.DeleteOperatorID > 0);
                }

                if (article.GetCustomField("ond-locked") != null)
                {
                    dicArticle.Add("locked",
                        SafeConvert.ToBoolean(article.GetCustomField("ond-locked")));
                }

                dicArticle.Add("orderItemId", article.ID);
                dicArticle.Add("seatName", article.SeatNumber);
                if (article.GetPricelevelID(BL) > 0)
                {
                    dicArticle.Add("priceLevelId", article.GetPricelevelID(BL));
                }

                dicArticle.Add("vatId", article.GetVatID(BL));
                // A VAT percent of decimal.MinValue is written as null.
                var vatPercent = article.GetVatPercent(BL);
                if (vatPercent != decimal.MinValue)
                {
                    dicArticle.Add("vatPercent", vatPercent);
                }
                else
                {
                    dicArticle.Add("vatPercent", null);
                }

                // A forced VAT index takes precedence over a forced VAT ID, and at most one of the
                // two is written.
                if (article.ForcedVATIndex > 0)
                {
                    dicArticle.Add("forceVatIndex", article.ForcedVATIndex);
                }
                else if (article.GetForcedVatID() > 0)
                {
                    dicArticle.Add("forceVatID", article.GetForcedVatID());
                }

                WriteCustomFields(article, dicArticle);
                // preparationStatus is written only when the transaction has a table.
                // isCoverArticle is written only when the article is a cover article and the guest
                // count is above zero.
                if (article.OwnerTransaction.Table != null)
                {
                    dicArticle.Add("preparationStatus", article.PreparationStatus.ToString());
                    if (article.OwnerTransaction.GuestsNum > 0 && article.IsCoverArticle)
                    {
                        dicArticle.Add("isCoverArticle", true);
                    }
                }

                if (article.ArticleCausal != null)
                {
                    WriteArticleCausal(article.ArticleCausal, dicArticle);
                }

                // WriteSubItems returns true or throws. Its exceptions land in the catch below,
                // which returns null, and WriteItem then drops the article.
                return WriteSubItems(dicArticle, article) ? dicArticle : null;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }

        /// <summary>
        ///   "causal":
        ///  {
        ///   code
        ///   description
        ///   type
        /// }
        /// </summary>
        /// <param name="articleCausal"></param>
        /// <param name="dicArticle"></param>
        /// <returns></returns>
        private bool WriteArticleCausal(ArticleCausalData articleCausal, object serializer)
        {
            var dicDiscount = WriteArticleCausal(articleCausal);
            return WriteItem("causal", dicDiscount, serializer);
        }

        private Dictionary<string, object> WriteArticleCausal(ArticleCausalData articleCausal)
        {
            try
            {
                // Without translations, description is the causal's own description and no
                // "lan_text" is written.
                var dicTranslations = GetMultiLangItemTranslations(articleCausal.Causal,
                    "description", articleCausal.Causal.Description,
                    out string description);

                var dicCausal = new Dictionary<string, object>
                {
                    {"code", articleCausal.Causal.Code},
                    {"description", description},
                    {"type", articleCausal.Causal.CausalType.ToString()}
                };
                if (_addedTranslations)
                {
                    dicCausal.Add("lan_text", dicTranslations);
                }

                return dicCausal;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }

        /// <summary>
        ///   "comment":
        ///  {
        ///   quantity
        ///   text
        /// }
        /// </summary>
        /// <param name="extraItem"></param>
        /// <param name="js"></param>
        private bool WriteTransArticleComment(TransArticleComment commentItem, object serializer)
        {
            var dicComment = WriteTransArticleComment(commentItem);
            return WriteItem("comment", dicComment, serializer);
        }

        private Dictionary<string, object> WriteTransArticleComment(TransArticleComment comment)
        {
            try
            {
                // The comment's text is its current description, replaced by the translation for
                // the chosen language when translations are on.
                var dicTranslations = GetMultiLangItemTranslations(comment.Data,
                    "description", comment.GetDescription(_bl),
                    out string description);

                var dicComment = new Dictionary<string, object>
                {
                    {"id", comment.Data.ID},
                    {"quantity", comment.Quantity},
                    {"text", description},
                    {"orderItemId", comment.ID}
                };

                if (comment.DeleteOperatorID > 0)
                {
                    dicComment.Add("deleted", comment.DeleteOperatorID > 0);
                }

                if (_addedTranslations)
                {
                    dicComment.Add("lan_text", dicTranslations);
                }

                WriteCustomFields(comment, dicComment);
                return dicComment;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }

        /// <summary>
            ///   "discount":
            ///  {
            ///  "value":"30",
            ///  "sign":"-"
            ///}
            ///or 
            /// {
            /// "value":"",
        ///  "sign":"-"
        ///}
            /// </summary>
            /// <param name="discountItem"></param>
            /// <param name="dicDisc"></param>
            /// <param name="got_discount"></param>
            /// <returns></returns>
        private bool WriteTransDiscount(TransDiscount commentItem, object serializer)
        {
            var dicDiscount = WriteTransDiscount(commentItem);
            return WriteItem("discount", dicDiscount, serializer);
        }

        private Dictionary<string, object> WriteTransDiscount(TransDiscount discount)
        {
            try
            {
                // sign is 1 for a positive total discount and -1 otherwise, including zero.
                var dicDiscount = new Dictionary<string, object>
                {
                    {"id", discount.Data.ID},
                    {"code", discount.Data.Code},
                    {"description", discount.Data.Description},
                    {"value", discount.TotalDiscount},
                    {"sign", discount.TotalDiscount > 0 ? 1 : -1},
                    {"orderItemId", discount.ID}
                };
                WriteCustomFields(discount, dicDiscount);
                return dicDiscount;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }

        private bool WriteTransPromotion(TransManualPromotion manualPromoItem, object serializer)
        {
            var dicPromotion = WriteTransPromotion(manualPromoItem);
            return WriteItem("discount", dicPromotion, serializer);
        }

        /// <summary>
        /// Sums Discount and Amount over every TransPromotion of the owning transaction that has
        /// the same promotion ID, and writes non-zero results as "value".
        /// </summary>
        private Dictionary<string, object> WriteTransPromotion(TransManualPromotion promo)
        {
            try
            {
                var dicDiscount = new Dictionary<string, object>
                {
                    {"id", promo.Data.ID},
                    {"code", promo.Data.Code},
                    {"description", promo.Data.Description},
                    {"isPromotion", true}
                };
                var discountVal = 0M;
                var amountVal = 0M;
                foreach (var transPromotion in promo.OwnerTransaction.GetTransactionItems<TransPromotion>())
                {
                    if (transPromotion.Data.ID == promo.Data.ID)
                    {
                        discountVal += transPromotion.Discount;
                        amountVal += transPromotion.Amount;
                    }
                }

                if (discountVal != 0)
                {
                    dicDiscount.Add("value", discountVal);
                }

                if (amountVal != 0)
                {
                    dicDiscount.Add("value", amountVal);
                }

                dicDiscount.Add("orderItemId", promo.ID);
                WriteCustomFields(promo, dicDiscount);
                return dicDiscount;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }

        private bool WriteTransPromotion(TransPromotion promoItem, object serializer)
        {
            var dicPromotion = WriteTransPromotion(promoItem);
            return WriteItem("discount", dicPromotion, serializer);
        }

        /// <summary>
        /// The promotion's description can be translated. Discount and Amount are written when
        /// non-zero, and the writer recurses into the promotion's own sub-items.
        /// </summary>
        private Dictionary<string, object> WriteTransPromotion(TransPromotion promo)
        {
            try
            {
                var dicTranslations = GetMultiLangItemTranslations(promo.Data, "description",
                    promo.Data.Description, out string description);

                var dicPromotion = new Dictionary<string, object>
                {
                    {"id", promo.Data.ID},
                    {"code", promo.Data.Code},
                    {"description", description},
                    {"isPromotion", true}
                };
                if (_addedTranslations)
                {
                    dicPromotion.Add("lan_description", dicTranslations);
                }

                // sign is written only together with a non-zero discount: 1 for positive, -1 for
                // negative.
                if (promo.Discount != 0)
                {
                    dicPromotion.Add("value", promo.Discount);
                    dicPromotion.Add("sign", promo.Discount > 0 ? 1 : -1);
                }

                if (promo.Amount != 0)
                {
                    dicPromotion.Add("value", promo.Amount);
                }

                dicPromotion.Add("orderItemId", promo.ID);
                WriteCustomFields(promo, dicPromotion);

                // A promotion activated by a barcode record also reports that record's activation
                // barcode.
                if (promo.ActivationBarcodeRecord != null)
                    dicPromotion.Add("promotionBarcode", promo.ActivationBarcodeRecord.ActivationBarcode);

                return WriteSubItems(dicPromotion,
                    promo)
                    ? dicPromotion
                    : null;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }

        /// <summary>
        ///        "menuItem":
        ///         {"lineNum":"3"
        ///         }, 
        /// </summary>
        /// <param name="menuItem"></param>
        /// <param name="js"></param>
        private bool WriteTransMenuItem(TransMenuItem menuItem, object serializer)
        {
            var dicMenuitem = WriteTransMenuItem(menuItem);
            return WriteItem("menuItem", dicMenuitem, serializer);
        }

        private Dictionary<string, object> WriteTransMenuItem(TransMenuItem menuItem)
        {
            try
            {
                // lineNum is the menu item's OrderNum from its data, and popup_id is written only
                // when non-zero.
                var dicMenu = new Dictionary<string, object> {{"lineNum", menuItem.Data.OrderNum}};
                if (menuItem.Data.PopupID != 0)
                {
                    dicMenu.Add("popup_id", menuItem.Data.PopupID);
                }

                dicMenu.Add("orderItemId", menuItem.ID);


                WriteCustomFields(menuItem, dicMenu);
                return WriteSubItems(dicMenu, menuItem) ? dicMenu : null;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }


        /// <summary>
        /// "menu":
        /// {  
        ///     "id" :"88",
        ///      "quantity":"4",
        ///      "price":"",
        ///      "itemList":
        ///      [
        ///         {"lineNum":"3"}, 
        ///         {"article":
        ///              {"id":"39", 
        ///               "quantity" :"3",
        ///               "price":"3.00" 
        ///              }
        ///       }
        ///       ]
        ///     
        /// }
        /// </summary>
        /// <param name="menuItem"></param>
        /// <param name="js"></param>
        private bool WriteTransMenu(TransMenu menuItem, object serializer)
        {
            var dicMenu = WriteTransMenu(menuItem);
            return WriteItem("menu", dicMenu, serializer);
        }

        /// <summary>
        /// "menu":
        /// {  
        ///     "id" :"88",
        ///      "quantity":"4",
        ///      "price":"",
        ///      "itemList":
        ///      [
        ///         {"lineNum":"3"}, 
        ///         {"article":
        ///              {"id":"39",
        ///               "quantity" :"3",
        ///               "price":"3.00" 
        ///              }
        ///       }
        ///       ]
        ///     
        /// }
        /// </summary>
        /// <param name="menuItem"></param>
        /// <param name="js"></param>
        private Dictionary<string, object> WriteTransMenu(TransMenu menu)
        {
            try
            {
                // "price" is the menu's total price, not a unit price. priceLevelId appears only
                // when the menu has a price level.
                var dicMenuItem = new Dictionary<string, object>
                {
                    {"id", menu.Data.ID},
                    {"quantity", menu.GetQuantity(BL)},
                    {"price", menu.GetTotalPrice(BL)}
                };
                if (menu.DeleteOperatorID > 0)
                {
                    dicMenuItem.Add("deleted", menu.DeleteOperatorID > 0);
                }

                if (menu.GetPricelevel(BL) != null)
                {
                    dicMenuItem.Add("priceLevelId", menu.GetPricelevel(BL).ID);
                }

                dicMenuItem.Add("orderItemId", menu.ID);
                dicMenuItem.Add("seatName", menu.SeatNumber);
                
                if (menu.ArticleCausal != null)
                {
                    WriteArticleCausal(menu.ArticleCausal, dicMenuItem);
                }
                
                WriteCustomFields(menu, dicMenuItem);
                return WriteSubItems(dicMenuItem, menu) ? dicMenuItem : null;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }


        /// <summary>
        ///"payments":   //no object--> it is a root element of array
        ///[
        /// { paymentID: 1,
        ///   paymentAmount: 50.00}
        ///]
        /// </summary>
        /// <param name="item"></param>
        /// <param name="js"></param>
        private bool WriteTransPayment(TransPayment paymentItem, object serializer)
        {
            var dicPayment = WriteTransPayment(paymentItem);
            return WriteItem("payment", dicPayment, serializer);
        }

        private Dictionary<string, object> WriteTransPayment(TransPayment paymentItem)
        {
            try
            {
                // The payment type name is used as the description and is replaced by its
                // translation when translations are on.
                var dicTranslations = GetMultiLangItemTranslations(paymentItem.Data, "description",
                    paymentItem.Data.Type.ToString(), out string description);

                var dicPayment = new Dictionary<string, object>
                {
                    {"paymentType", description},
                    {"paymentId", paymentItem.Data.ID},
                    {"paymentAmount", paymentItem.Amount}
                };
                if (_addedTranslations)
                {
                    dicPayment.Add("lan_payment_type", dicTranslations);
                }

                // Adds the type-specific fields: credit card authorization details when present,
                // voucher ID and quantity, or currency data for cash in a foreign currency. Other
                // types add nothing more.
                switch (paymentItem.Data.Type)
                {
                    case DbPayment.PaymentType.CreditCard:
                        if (paymentItem.CreditCardAuthorization != null)
                        {
                            dicPayment.Add("credit_card_id",
                                paymentItem.CreditCardAuthorization.CreditCardID);
                            dicPayment.Add("credit_card_authorization_date",
                                paymentItem.CreditCardAuthorization.AuthorizationDateTime);
                            dicPayment.Add("credit_card_authorization_num",
                                paymentItem.CreditCardAuthorization.AuthorizationNumber);
                            dicPayment.Add("credit_card_terminal_code",
                                paymentItem.CreditCardAuthorization.TerminalCode);
                            dicPayment.Add("credit_card_manual_input",
                                paymentItem.CreditCardAuthorization.ManualAuthorization);
                        }

                        break;

                    case DbPayment.PaymentType.Voucher:
                        dicPayment.Add("voucher_id",
                            SafeConvert.ToInt32(paymentItem.VoucherData.ID));
                        dicPayment.Add("voucher_quantity", paymentItem.VoucherQuantity);
                        break;

                    case DbPayment.PaymentType.Cash:
                        if (paymentItem.CurrencyData != null)
                        {
                            dicPayment.Add("currency_id",
                                SafeConvert.ToInt32(paymentItem.CurrencyData.ID));
                            dicPayment.Add("currency_amount", paymentItem.CurrencyAmount);
                            dicPayment.Add("currency_ratio", paymentItem.CurrencyData.ChangeRatio);
                        }

                        break;
                }

                return dicPayment;
            }
            catch (Exception e)
            {
                Trace.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Without the translation flag, or without data, fieldValue comes back unchanged and no
        /// dictionary is returned. Otherwise missing translations are loaded once, the default
        /// takes the translation for the chosen language, and the dictionary maps each web language
        /// ISO code to its translation. A missing translation falls back to the default.
        /// </summary>
        private Dictionary<string, object> GetMultiLangItemTranslations(LocalDBClassBase itemData,
            string fieldName, string fieldValue, out string defaultValue)
        {
            if (!_addedTranslations || itemData == null)
            {
                defaultValue = fieldValue;
                return null;
            }

            if (itemData.Translations == null)
            {
                BL.DB.CheckItemMultiLanguage(itemData);
            }

            if (itemData.Translations == null)
            {
                defaultValue = fieldValue;
                return null;
            }

            defaultValue = itemData.Translations.FirstOrDefault(t =>
                string.Equals(t.FieldName, fieldName, StringComparison.OrdinalIgnoreCase) &&
                t.LanguageID == _languageTranslationsId)?.Description ?? fieldValue;

            var dicTranslations = new Dictionary<string, object>();
            var lanZensaroMappings = OnDUtils.WebLanguageMapping?.Select(lan => lan.IsoCode).ToList();
            foreach (var lanZensaroCode in lanZensaroMappings ?? new List<string>())
            {
                // Each ISO code is mapped to its internal language ID through WebLanguageMapping
                // and then converted to a language code and back to a hash, so that it can be
                // compared with the translation's LanguageID.
                var lanTrans = QUAVORIX.Translation.Trl.HashToLanguageCode(SafeConvert.ToInt32(OnDUtils.WebLanguageMapping
                    ?.Find(t => string.Equals(t.IsoCode, lanZensaroCode, StringComparison.CurrentCultureIgnoreCase))?.QuavorixLanId));
                var defaultDescription = defaultValue;
                dicTranslations.Add(lanZensaroCode,
                    itemData.Translations.FirstOrDefault(t =>
                            string.Equals(t.FieldName, fieldName, StringComparison.OrdinalIgnoreCase) &&
                            t.LanguageID == QUAVORIX.Translation.Trl.LanguageCodeToHash(lanTrans))
                        ?.Description ??
                    defaultDescription);
            }

            return dicTranslations;
        }

        #endregion

        /// <summary>
        /// Removes the four prompt handlers added by the DBConnection constructor. Removing
        /// handlers that were never added leaves the events unchanged, so calling this on instances
        /// from the other constructors does nothing harmful.
        /// </summary>
        public void Dispose()
        {
            if (BL != null)
            {
                BL.KeypadManager.NumericKeypadCallback -= NumericKeypadHandler;
                BL.KeypadManager.AlphaKeypadCallback -= AlphaKeypadHandler;
                BL.ChoiceGrid -= ChoiceGridHandler;
                BL.ChoiceList -= ChoiceListHandler;
            }
        }
    }
}
