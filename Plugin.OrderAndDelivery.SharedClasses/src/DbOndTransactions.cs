/*
 * Maps one order row of ond_transactions: identifiers, shop, customer and operator links, order
 * and kitchen times, total, barcode, the transaction stored as a string, status, and the flags and
 * timestamps for kitchen printing, auto-invoicing, auto-billing and pickup. The order type is held
 * twice, as text in OrderType and as the OrderTypes enum in OrderTypeEnum. Subsidy id, amount and
 * count close the record.
 */
using System;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.SharedClasses;


namespace Plugin.OrderAndDelivery.SharedClasses
{
    [Serializable]
    [DbTable("ond_transactions")]
    public class DbOndTransactions : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        // Universally unique identifier
        [DbField("guid")]
        public string Guid;

        [DbField("code")]
        public string Code;

        [DbField("shop_id")]
        public int ShopId;

        /// <summary>
        /// The concept store, operator, customer, delivery operator and subsidy links all use 0 as
        /// their null value, so 0 in any of these fields means no link.
        /// </summary>
        [DbField("concept_store_id", Nullable = true, NullValue = 0)]
        public int ConceptStoreID;

        [DbField("operator_id", Nullable = true, NullValue = 0)]
        public int OperatorID;

        [DbField("customer_id", Nullable = true, NullValue = 0)]
        public int CustomerID;

        [DbField("order_datetime")]
        public DateTime DateTime;

        [DbField("order_kitchen_datetime")]
        public DateTime KitchenDatetime;

        [DbField("total_amount")]
        public decimal TotalAmount;

        [DbField("barcode")]
        public string Barcode;

        [DbField("transaction_data")]
        public string CompressedTransaction;

        [DbField("status")]
        public OrderStatuses Status;

        [DbField("creation_timestamp")]
        public DateTime CreationTimestamp;

        [DbField("last_update_timestamp")]
        public DateTime LastUpdateTimestamp;

        [DbField("kitchen_printed")]
        public bool KitchenPrinted;

        [DbField("preparation_weight")]
        public decimal OrderWeight;

        [DbField("can_be_modified")]
        public bool CanBeModified;

        [DbField("deliver_operator_id", Nullable = true, NullValue = 0)]
        public int DeliverOperatorId;

        /// <summary>
        /// Marked Obsolete, so every use raises a compiler warning, while the column mapping stays
        /// in place.
        /// </summary>
        [DbField("ond_cust_address_id", Nullable = true, NullValue = 0)]
        [Obsolete]
        public int CustomerAddressId;

        [DbField("trans_comment", Nullable = true, NullValue = "")]
        public string TransComment;        

        /// <summary>
        /// A text value here can be turned into the enum form with OrderTypeString.TypeFromString,
        /// which accepts names such as "takeaway" or digits from -1 to 3.
        /// </summary>
        [DbField("order_type")]
        public string OrderType;

        [DbField("order_type_enum")]
        public OrderTypes OrderTypeEnum;

        /// <summary>
        /// Each auto flag is paired with a timestamp column that follows it: invoiced, then billed.
        /// </summary>
        [DbField("auto_invoiced")]
        public bool PrintAutoInvoiced;

        [DbField("auto_invoiced_timestamp")]
        public DateTime PrintAutoInvoicedTimestamp;

        [DbField("auto_billed")]
        public bool PrintAutoBilled;

        [DbField("auto_billed_timestamp")]
        public DateTime PrintAutoBilledTimestamp;

        [DbField("delivery_pickup_timestamp")]
        public DateTime DeliveryPickupTimestamp;

        [DbField("subsidy_id", Nullable = true, NullValue = 0)]
        public int SubsidyId;

        [DbField("subsidy_amount", Nullable = true, NullValue = 0)]
        public decimal SubsidyAmount;

        /// <summary>
        /// The member SubsidyPassages is bound to the num_subsidies column; a NULL value reads as
        /// 0, the same as SubsidyId and SubsidyAmount.
        /// </summary>
        [DbField("num_subsidies", Nullable = true, NullValue =0)]
        public int SubsidyPassages;
    }
}
