/*
 * TransOrder is a transaction item that carries an order's delivery data: type, status, dates,
 * invoice, driver and auto-print flags. Its address and deposit managers are created on first
 * access and re-pointed at this order whenever their owner is null. SerializeToPrinter writes a
 * "trans-order-delivery" element with localized dates, an optional time slot and a box count
 * summed over the owning transaction's articles, then hands off to the base item.
 * ManageOrderAddresses replaces or adds addresses and stops at the first error.
 * RemoveSupplementsInOrder clears the menu cache and then deletes every supplement article linked
 * to an article.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Plugin.OrderAndDelivery.SharedClasses.Address;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    public class TransOrder : TransItem
    {
        public OrderTypes   OrderType;
        public OrderStatuses OrderStatus { get; set; }
        public DateTime     DeliveryDate;
        public DateTime     KitchenPreparationDate;

        public Dictionary<int, decimal> OrderWeightsPerProductionCenter = new Dictionary<int, decimal>(); // Used not in database and in BO to keep track of order articles weight per production center

        private string _comment;

        public string Comment
        {
            get => _comment;
            set => _comment = value.Truncate(512);
        }

        public string Code;
        public string Barcode;
        public decimal OrderWeight;
        public string Guid;
        public int InvoiceNumber;
        public DateTime InvoiceTimestamp;
        /// <summary>
        /// Stays at DateTime.MinValue unless the type/status constructor is given InDelivery, which
        /// stamps it with DateTime.Now.
        /// </summary>
        public DateTime DeliveryPickupTimestamp = DateTime.MinValue;
        public bool CanBeModified;
        public int DriverID;
        public bool KitchenPrinted;

        public bool PrintAutoBilled;
        public bool PrintAutoInvoiced;
        public DateTime PrintAutoBilledTimestamp;
        public DateTime PrintAutoInvoicedTimestamp;
        public int? ConceptStoreId;

        #region Deposit
        private WebDepositManagement _deposit;
        public WebDepositManagement Deposit
        {
            // Built on first read with this order as owner; if something later clears OwnerOrder,
            // the next read attaches this order again.
            get
            {
                if (_deposit == null)
                {
                    _deposit = new WebDepositManagement(this);
                }

                if (_deposit.OwnerOrder == null)
                {
                    _deposit.OwnerOrder = this;
                }
                return _deposit;
            }
        }
        #endregion


        #region Addresses
        private OrderAddressManager _addresses;
        /// <summary>
        /// The customer-override lookup runs only when the manager is first built here. Orders made
        /// through the type/status constructor already have a manager, so this lookup is skipped
        /// for them and runs only for parameterless-constructed orders.
        /// </summary>
        public OrderAddressManager GetAddresses(BLogic bl)
        {
            if (_addresses == null)
            {
                _addresses = new OrderAddressManager(this);

                // The override is used only when the customer has the custom field
                // "ond_overridden_delivery_address_id"; a null customer or a missing field leaves
                // the manager empty.
                if (OwnerTransaction.Customer != null && OwnerTransaction.Customer.GetCustomField("ond_overridden_delivery_address_id") != null) // Get delivery address from customer
                {
                    // The field value goes through SafeConvert.ToInt32 before formatting, so the
                    // query text holds an integer id.
                    string addrQuery = string.Format("SELECT * FROM ond_customer_addresses WHERE id = {0}", SafeConvert.ToInt32(OwnerTransaction.Customer.GetCustomField("ond_overridden_delivery_address_id")));
                    DBOrderAddress[] addrArray = bl.DB.SelectObjectArray<DBOrderAddress>(addrQuery);
                    // A null result array gives a null custAddr, and only the first row is used.
                    DBOrderAddress custAddr = addrArray?.ToList().FirstOrDefault();

                    if (custAddr != null)
                    {
                        // Each added address gets a fresh transaction item ID from the shared
                        // counters.
                        TransOrderAddress ta = new TransOrderAddress(custAddr, bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID, bl.CurrentOperator, bl.DB.Till.ID);
                        _addresses.Add(bl, ta);
                    }
                }
            }

            if (_addresses.OwnerOrder == null)
            {
                _addresses.OwnerOrder = this;
            }

            return _addresses;
        }
        #endregion

        /// <summary>
        /// Null when the order has no owning transaction.
        /// </summary>
        public TransCustomer Customer => OwnerTransaction?.Customer;

        public HashSet<int> TcAppCustomerIdsList = new HashSet<int>(); // Used a lot in updates from webservices and app. Prevents O(n*m) complexity in phone number checks.

        public TransOrder() { }

        public TransOrder(OrderTypes type, OrderStatuses status)
        {
            // Orders are positioned absolutely and start modifiable, with an empty address manager
            // owned by this order.
            OrderType = type;
            Positioning = ItemPositioning.Absolute;
            OrderStatus = status;
            if (status == OrderStatuses.InDelivery)
            {
                DeliveryPickupTimestamp = DateTime.Now;
            }
            CanBeModified = true;
            _addresses = new OrderAddressManager(this);

        }

        public TransOrder(int itemID, int tillID, DbOperator dbOperator, int creationTillID, BLogic BL, OrderTypes orderType)
            : this(orderType, OrderStatuses.New)
        {
            Init(itemID, tillID, dbOperator, creationTillID);
            // default(DateTime) equals DateTime.MinValue, so GetDescription leaves out the
            // delivery-date line for a newly created order.
            DeliveryDate = default(DateTime); // year 1;
        }

        /// <summary>
        /// Overridden as a no-op, so freezing requests never change an order.
        /// </summary>
        public override void SetFrozen(bool value) { /* do nothing */ }

        private static readonly List<DbSystemParameters.CountryCodes> _autoPrintCountryCodesAllowedWhenClosedOrOrdered = new List<DbSystemParameters.CountryCodes>
        {
            DbSystemParameters.CountryCodes.CountryCode_756 //Switzerland
        };
        /// <summary>
        /// True only for country codes in the list above, which holds one entry, 756.
        /// </summary>
        public static bool AutoPrintBillAllowedWhenClosedOrOrdered(DbSystemParameters.CountryCodes country)
        {
            return _autoPrintCountryCodesAllowedWhenClosedOrOrdered.Contains(country);
        }

        public override string GetDescription(BLogic bl)
        {
            // Example: with DeliveryDate at MinValue and an empty Comment, the {2} and {3}
            // placeholders become empty strings, leaving just the type and status lines.
            return Trl.T("Order type: {0}\nStatus: {1}{2}{3}",
                OrderTypeString.GetTypeDescription(OrderType),
                OrderStatusString.GetStatusDescription(OrderStatus),
                ((DeliveryDate != DateTime.MinValue) ? "\nDelivery Date: " + DeliveryDate.ToString("d", Trl.LocalFormat) + " " + DeliveryDate.ToString("T", Trl.LocalFormat) : ""),
                ((!string.IsNullOrEmpty(Comment)) ? "\n" + Comment : "")
            );
        }

        public override void SerializeToDB(BLogic bl, XmlStringWriter writer)
        {
            // Only the base data is written; none of the order's own fields are added here.
            base.SerializeToDB(bl, writer);
        }

        public override void SerializeToPrinter(BLogic bl, XmlStringWriter writer)
        {
            // The time slot is looked up from the shop, delivery date and order type; a null
            // result leaves out the time-slot element.
            var timeSlot = OnDUtils.GetTimeSlotForDateTime(bl.DB, bl.DB.Shop.ID, DeliveryDate, OrderType);

            writer.WriteStartElement("trans-order-delivery");
            writer.WriteField("type", OrderTypeString.GetTypeDescription(OrderType));
            writer.WriteField("order-status", OrderStatusString.GetStatusDescription(OrderStatus));
            writer.WriteField("delivery-date", DeliveryDate.ToString("d", Trl.LocalFormat));
            writer.WriteField("delivery-time", DeliveryDate.ToString("t", Trl.LocalFormat));
            if (timeSlot != null)
            {
                writer.WriteStartElement("time-slot");
                // Slot times are minutes from midnight added to year 1, so only the time of day is
                // formatted; for example, 570 prints as 09:30 under the "t" format.
                writer.WriteElement("start-time", (new DateTime()).Add(TimeSpan.FromMinutes(timeSlot.StartTime)).ToString("t", Trl.LocalFormat));
                writer.WriteElement("end-time", (new DateTime()).Add(TimeSpan.FromMinutes(timeSlot.EndTime)).ToString("t", Trl.LocalFormat));
                writer.WriteEndElement();
            }
            writer.WriteField("kitchen-preparation-date", KitchenPreparationDate.ToString("d", Trl.LocalFormat));
            writer.WriteField("kitchen-preparation-time", KitchenPreparationDate.ToString("t", Trl.LocalFormat));
            writer.WriteField("order-code", Code);
            writer.WriteField("order-barcode", Barcode);
            writer.WriteField("order-weight", OrderWeight);
            writer.WriteField("order-comment", Comment);
            // The same DeliveryPickupTimestamp is written under both the "deliver-pickup" and
            // "order-pickup" field names.
            writer.WriteField("deliver-pickup-date", DeliveryPickupTimestamp.ToString("d", Trl.LocalFormat));
            writer.WriteField("deliver-pickup-time", DeliveryPickupTimestamp.ToString("t", Trl.LocalFormat));

            writer.WriteField("order-pickup-date", DeliveryPickupTimestamp.ToString("d", Trl.LocalFormat));
            writer.WriteField("order-pickup-time", DeliveryPickupTimestamp.ToString("t", Trl.LocalFormat));

            writer.WriteField("invoice-number", InvoiceNumber);
            writer.WriteField("invoice-date", InvoiceTimestamp.ToString("d", Trl.LocalFormat));
            writer.WriteField("invoice-time", InvoiceTimestamp.ToString("t", Trl.LocalFormat));

            writer.AddOperatorInfo(bl.DB, DriverID, "driver");

            var ownerTrm = OwnerTransaction;
            if (ownerTrm != null)
            {
                // Each article's "ond_boxes_count" value is converted and summed; for example,
                // articles holding 2 and 3 give 5. Without an owning transaction the field is left
                // out.
                int boxesCount = ownerTrm.GetTransactionItems<TransArticle>()
                                         .Sum(x => SafeConvert.ToInt32(x.Data["ond_boxes_count"]));
                writer.WriteField("boxes-count", boxesCount);
            }

            // The order element is closed before the base serializer runs, so the base output
            // follows it as a sibling.
            writer.WriteEndElement();

            base.SerializeToPrinter(bl, writer);
        }

        public bool IsClosed()
        {
            // Five statuses count as closed, including Deleted, Contested and ClosedNotDelivered.
            return (OrderStatus == OrderStatuses.Deleted ||
                    OrderStatus == OrderStatuses.Closed ||
                    OrderStatus == OrderStatuses.ClosedAndTransaction ||
                    OrderStatus == OrderStatuses.Contested ||
                    OrderStatus == OrderStatuses.ClosedNotDelivered);
        }

        public void ManageOrderAddresses(BLogic bl, List<DBOrderAddress> addresses, out ErrorCode errorCode)
        {
            // The error code is initialized first, so a null or empty list returns an initialized
            // code with nothing changed.
            errorCode = ErrorCode.Init();

            if (addresses == null || !addresses.Any())
            {
                return;
            }

            // Entries are applied in order, and a break does not undo earlier replacements or
            // additions.
            foreach (var address in addresses)
            {
                // Entries with a positive ID replace an existing address with that ID; all others
                // are treated as new addresses.
                if (address.ID > 0)
                {
                    if (!GetAddresses(bl).ReplaceById(address.ID, address, out var replaceErr))
                    {
                        errorCode.Set(WebErrorCodes.ApiErrorCodes.ErrorInvalidField).Params("ID").Concat(replaceErr);
                        break;
                    };
                    // A failed replace stops the loop; after a successful one the remaining
                    // entries in the list are still handled.
                    continue;
                }
                // The check also sees addresses added earlier in this same loop, so a list with
                // two new addresses of one type fails on the second.
                if (GetAddresses(bl).IsTypeAlreadyInTheOrder(address.AddressType))
                {
                    errorCode.Set(WebErrorCodes.ApiErrorCodes.ErrorInvalidField)
                             .Params("type").Concat($"There is already an address with type {address.AddressType} in the order.");
                    break;
                }
                GetAddresses(bl).Add(bl, new TransOrderAddress(address, bl.DB.Counters.GetNextTransItemID(), bl.DB.Till.ID,
                    bl.CurrentOperator, bl.DB.Till.ID));
            }
        }

        public void RemoveSupplementsInOrder(BLogic bl)
        {
            // Does nothing without an owning transaction; the supplements cache is cleared before
            // any supplement is deleted.
            if (OwnerTransaction == null)
            {
                return;
            }

            bl.SupplementsManager.CleanTransactionMenusCache(OwnerTransaction);

            RemoveSupplements(bl, OwnerTransaction);
        }


        #region Private Methods

        private void RemoveSupplements(BLogic bl, Transaction trn)
        {
            foreach (var article in trn.GetTransactionItems<TransArticle>())
            {
                // ToList takes a snapshot of the supplements before any links are removed, so
                // editing article.DependantItems does not disturb this enumeration. Only
                // TransArticle items whose IS_SUPPLEMENT value converts to 1 are selected.
                foreach (var supplement in article.DependantItems.Select(x => trn.GetItem(x)).OfType<TransArticle>().Where(t => t.ItemType == ItemTypes.TransArticle && SafeConvert.ToInt32(t.Data["IS_SUPPLEMENT"]) == 1).ToList())
                {
                    // The dependency links are removed in both directions before the supplement is
                    // deleted from the transaction.
                    supplement.DependantItems.Remove(article.ID);
                    article.DependantItems.Remove(supplement.ID);
                    trn.DeleteItem(bl, supplement);
                }
            }
        }

        #endregion
    }
}
