/*
 * Models one app order as a row of APP_ORDERS, plus in-memory children that are not DbFields: line
 * items, promotions and address or invoice data. Integer columns for state, paid and till-notified
 * are exposed as an enum and bools through wrapper properties. SerializeToPrinter writes the
 * order, then each item, then the address data as one app_order XML element. SetOrderID copies a
 * new ID into the order and every child present at the time of the call, so it must run after all
 * items and promotions are added. OrderFields lists the column names; lowercased, they also serve
 * as the XML element names.
 */
using Plugin.CALRAFEN.App.SharedClasses.Enums;
using Plugin.CALRAFEN.App.SharedClasses.Extensions;
using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic;
using QUAVORIX.Translation;

namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    [Serializable]
    [DbTable("APP_ORDERS")]
    public class Order : LocalDBClassBase
    {
        protected const string codeNullValue = "---";

        [DbField("ID", IsUniqueKeyMember = true, Nullable = false)]
        public int ID;

        [DbField("SHOP_ID")]
        public int ShopID;

        [DbField("CUSTOMER_ID")]
        public int CustomerID;

        [DbField("HALL_NUM")]
        public int HallNum;

        [DbField("TABLE_NUM")]
        public int TableNum;

        [DbField("DELIVERY_DATE")]
        public DateTime DeliveryDate;

        [DbField("ORDER_STATE")]
        public int OrderState;

        [DbField("PAYMENT_TRANSACTION_ID")]
        public string PaymentTransactionID;

        [DbField("TOTAL_AMOUNT")]
        public decimal TotalAmount;

        [DbField("PAYMENT_DATE")]
        public DateTime PaymentDate;

        [DbField("CREATION_DATE")]
        public DateTime CreationDate;

        [DbField("LOCK_TILL_ID")]
        public int LockTillID;

        [DbField("LOCK_TIMESTAMP")]
        public DateTime LockTimeStamp;

        [DbField("LOCK_GUID")]
        public string LockGuid;

        [DbField("ORDER_IS_PAID")]
        public int OrderIsPaid;

        [DbField("VERIFICATION_CODE")]
        public string VerificationCode;

        [DbField("PAYPAL_TOKEN")]
        public string PaypalToken;

        [DbField("TILL_NOTIFIED")]
        public int TillIsNotified;

        /// <summary>
        /// A nullable int; GetGenericData converts it through the Nullable branch, so a DBNull
        /// leaves it null instead of 0.
        /// </summary>
        [DbField("PAYMENT_CODE", Nullable = true)]
        public int? PaymentCode;

        [DbField("PRINT_INVOICE", Nullable = false, NullValue = false)]
        public bool PrintInvoice;

        /// <summary>
        /// Dati per la fatturazione o consegna dell'ordine.
        /// </summary>
        public OrderAddressAndInvoice AddressAndInvoiceInfo;

        /// <summary>
        /// Items and Promotions have no DbField attribute, so GetGenericData never fills them; the
        /// constructor starts both as empty lists.
        /// </summary>
        public List<OrderItem> Items;

        public List<OrderPromotion> Promotions;

        /// <summary>
        /// Il cliente associato all'ordine.
        /// </summary>
        public DbCustomer Customer { get; private set; }

        /// <summary>
        /// Gets la descrizione del cliente.
        /// </summary>
        public string CustomerName
        {
            get
            {
                // The fallback order runs from the weakest source to the strongest: the ID, then
                // Customer.Description, then the address names. Example: CustomerID 42, no
                // Customer and all address names empty gives "42"; first name "Anna" with an empty
                // last name gives "Anna".
                string customerName = CustomerID.ToString();

                if (Customer != null)
                {
                    customerName = Customer.Description;
                }

                if (AddressAndInvoiceInfo != null)
                {

                    // Both names together win; otherwise the last name, then the first name, then
                    // the bell name. Each step only runs when every earlier one found an empty
                    // value.
                    if (!string.IsNullOrEmpty(AddressAndInvoiceInfo.CustomerFirstName) && !string.IsNullOrEmpty(AddressAndInvoiceInfo.CustomerLastName))
                    {
                        customerName = string.Format("{0} {1}", AddressAndInvoiceInfo.CustomerFirstName, AddressAndInvoiceInfo.CustomerLastName);
                    }
                    else if (!string.IsNullOrEmpty(AddressAndInvoiceInfo.CustomerLastName))
                    {
                        customerName = AddressAndInvoiceInfo.CustomerLastName;
                    }
                    else if (!string.IsNullOrEmpty(AddressAndInvoiceInfo.CustomerFirstName))
                    {
                        customerName = AddressAndInvoiceInfo.CustomerFirstName;
                    }
                    else if (!string.IsNullOrEmpty(AddressAndInvoiceInfo.CustomerBellname))
                    {
                        customerName = AddressAndInvoiceInfo.CustomerBellname;
                    }
                }

                return customerName;
            }
        }

        public string PhoneNumber
        {
            get
            {
                // A fixed English literal returned when no address data or phone is present; it is
                // not passed through Trl.
                string phoneNumber = "Unspecified";

                if ((AddressAndInvoiceInfo != null) && (!string.IsNullOrEmpty(AddressAndInvoiceInfo.CustomerPhone)))
                {
                    phoneNumber = AddressAndInvoiceInfo.CustomerPhone;
                }

                return phoneNumber;
            }
        }

        public OrderStatus OrderStateAsEnum
        {
            get
            {
                OrderStatus orderStatus = OrderStatus.EveryOne;

                try
                {
                    orderStatus = (OrderStatus)this.OrderState;
                }
                catch (Exception)
                {

                }

                return orderStatus;
            }
            set
            {
                // Stores the enum's integer value, so the mapped ORDER_STATE column stays an int.
                this.OrderState = (int)value;
            }
        }

        public bool OrderPaid
        {
            get
            {
                // Only exactly 1 counts as paid; any other stored value, such as 2 or -1, reads as
                // false.
                return this.OrderIsPaid == 1;
            }

            set
            {
                // Writes only 0 or 1, so a round trip through this setter normalises any other
                // stored value.
                this.OrderIsPaid = value ? 1 : 0;
            }
        }

        public bool TillNotified
        {
            get
            {
                // Same 1-means-true rule as OrderPaid, applied to the TILL_NOTIFIED column.
                return this.TillIsNotified == 1;
            }

            set
            {
                this.TillIsNotified = value ? 1 : 0;
            }
        }

        public Order()
        {
            // GetGenericData builds instances through this constructor before setting fields, so
            // the children start non-null. CreationDate keeps this local time only when the
            // CREATION_DATE column is DBNull.
            this.AddressAndInvoiceInfo = new OrderAddressAndInvoice();
            this.Promotions = new List<OrderPromotion>();
            this.Items = new List<OrderItem>();
            this.CreationDate = DateTime.Now;
        }

        public void SetCustomer(DbCustomer customer)
        {
            this.Customer = customer;
        }

        public virtual void SerializeToPrinter(XmlStringWriter writer)
        {
            // The same mask is passed for both DeliveryDate and PaymentDate.
            string emptyStringMask = "__\\__\\____";
            // Element names are the OrderFields constants lowercased: "SHOP_ID" becomes "shop_id".
            writer.WriteStartElement("app_order");
            writer.WriteElement(OrderFields.ID.ToLower(), ID);
            writer.WriteElement(OrderFields.ShopID.ToLower(), ShopID);
            writer.WriteElement(OrderFields.CustomerID.ToLower(), CustomerID);
            writer.WriteElement(OrderFields.HallNum.ToLower(), HallNum);
            writer.WriteElement(OrderFields.TableNum.ToLower(), TableNum);

            writer.WriteElement(OrderFields.DeliveryDate.ToLower(), DeliveryDate, emptyStringMask);

            // Compared with local time. A past delivery date, or an unset DateTime.MinValue, adds
            // delivery_action = immediately; a future date leaves the element out.
            if (DeliveryDate <= DateTime.Now)
            {
                writer.WriteElement("delivery_action", "immediately");
            }

            // The state is written as its translated enum text, not as the stored number.
            writer.WriteElement(OrderFields.OrderState.ToLower(), Trl.TrlEnum(OrderStateAsEnum));
            writer.WriteElement(OrderFields.PaymentTransactionID.ToLower(), PaymentTransactionID);
            // The "0.00" format always gives two decimals, e.g. 12.5 becomes "12.50"; the decimal
            // separator follows the current culture.
            writer.WriteElement(OrderFields.TotalAmount.ToLower(), string.Format("{0:0.00}", TotalAmount));
            writer.WriteElement(OrderFields.PaymentDate.ToLower(), PaymentDate, emptyStringMask);
            
            // Each item writes its own XML inside app_order, in list order, before the address
            // block.
            if (Items != null && Items.Count > 0)
            {
                foreach (OrderItem item in Items)
                {
                    item.SerializeToPrinter(writer);
                }
            }

            if (this.AddressAndInvoiceInfo != null)
            {
                this.AddressAndInvoiceInfo.SerializeToPrinter(writer);
            }

            // Only canceled orders get the extra DELETED_LABEL element, holding the translation of
            // "ELIMINATO".
            if (this.OrderStateAsEnum == OrderStatus.Canceled)
            {
                writer.WriteElement("DELETED_LABEL", Trl.T("ELIMINATO"));
            }

            // Closes app_order, so every child write must come before this call.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Imposta l'ID dell'ordine per se stesso, per gli items associati e per le promo.
        /// </summary>
        /// <param name="orderId">The order id.</param>
        public void SetOrderID(int orderId)
        {
            // Items or promotions added after this call keep their old OrderID. The loops and the
            // final line require Items, Promotions and AddressAndInvoiceInfo to be non-null, as
            // the constructor leaves them.
            this.ID = orderId;

            foreach (var item in this.Items)
            {
                item.OrderID = orderId;
            }

            foreach (var promo in this.Promotions)
            {
                promo.OrderID = orderId;
            }

            this.AddressAndInvoiceInfo.OrderID = orderId;
        }
    }

    /// <summary>
    /// Declares the APP_ORDERS table fields.
    /// </summary>
    public class OrderFields
    {
        /// <summary>
        /// The table name.
        /// </summary>
        public const string TableName = "app_orders";

        /// <summary>
        /// These values match the DbField names on Order. TableName is lowercase while the DbTable
        /// attribute uses APP_ORDERS.
        /// </summary>
        public const string ID = "ID";
        public const string ShopID = "SHOP_ID";
        public const string CustomerID = "CUSTOMER_ID";
        public const string HallNum = "HALL_NUM";
        public const string TableNum = "TABLE_NUM";
        public const string DeliveryDate = "DELIVERY_DATE";
        public const string OrderState = "ORDER_STATE";
        public const string PaymentTransactionID = "PAYMENT_TRANSACTION_ID";
        public const string TotalAmount = "TOTAL_AMOUNT";
        public const string PaymentDate = "PAYMENT_DATE";
        public const string CreationDate = "CREATION_DATE";
        public const string LockTillID = "LOCK_TILL_ID";
        public const string LockTimeStamp = "LOCK_TIMESTAMP";
        public const string LockGuid = "LOCK_GUID";
        public const string OrderIsPaid = "ORDER_IS_PAID";
        public const string VerificationCode = "VERIFICATION_CODE";
        public const string PayPalToken = "PAYPAL_TOKEN";
        public const string TillNotified = "TILL_NOTIFIED";
        public const string PaymentCode = "PAYMENT_CODE";
        public const string PrintInvoice = "PRINT_INVOICE";
    }
}
