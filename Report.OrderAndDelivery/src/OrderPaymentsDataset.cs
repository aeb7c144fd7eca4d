using System;
using System.Data;

namespace Report.OrderAndDelivery
{
    /// <summary>
    /// Data of the order payments report: table OrderPayments, one row per payment of an order (the
    /// form splits orders paid in several payments into one row each).
    /// </summary>
    public class OrderPaymentsDataset : DataSet
    {
        public OrderPaymentsDataset()
        {
            DataSetName = "OrderPaymentsDataset";
            OrderPayments = new OrderPaymentsDataTable();
            Tables.Add(OrderPayments);
        }

        public OrderPaymentsDataTable OrderPayments { get; private set; }

        public class OrderPaymentsDataTable : DataTable, System.Collections.IEnumerable
        {
            public OrderPaymentsDataTable() : base("OrderPayments")
            {
                Columns.Add("OrderId", typeof(long));
                Columns.Add("ShopCode", typeof(string));
                Columns.Add("ShopDesc", typeof(string));
                Columns.Add("ShopCodeDesc", typeof(string));
                Columns.Add("ConceptStoreCode", typeof(string));
                Columns.Add("ConceptStoreDesc", typeof(string));
                Columns.Add("ConceptStoreCodeDesc", typeof(string));
                Columns.Add("PaymentCode", typeof(string));
                Columns.Add("PaymentDesc", typeof(string));
                Columns.Add("PaymentCodeDesc", typeof(string));
                Columns.Add("OrderTypeCode", typeof(string));
                Columns.Add("OrderTypeDesc", typeof(string));
                Columns.Add("OrderTypeCodeDesc", typeof(string));
                Columns.Add("OrderStatusDesc", typeof(string));
                Columns.Add("TotalAmount", typeof(decimal));
                Columns.Add("TransactionData", typeof(string));
            }

            public OrderPaymentsRow this[int index]
            {
                get { return (OrderPaymentsRow)Rows[index]; }
            }

            public OrderPaymentsRow AddOrderPaymentsRow(long orderId, string shopCode, string shopDesc, string shopCodeDesc, string conceptStoreCode, string conceptStoreDesc, string conceptStoreCodeDesc, string paymentCode, string paymentDesc, string paymentCodeDesc, string orderTypeCode, string orderTypeDesc, string orderTypeCodeDesc, string orderStatusDesc, decimal totalAmount, string transactionData)
            {
                OrderPaymentsRow row = (OrderPaymentsRow)NewRow();
                row["OrderId"] = orderId;
                row["ShopCode"] = shopCode;
                row["ShopDesc"] = shopDesc;
                row["ShopCodeDesc"] = shopCodeDesc;
                row["ConceptStoreCode"] = conceptStoreCode;
                row["ConceptStoreDesc"] = conceptStoreDesc;
                row["ConceptStoreCodeDesc"] = conceptStoreCodeDesc;
                row["PaymentCode"] = paymentCode;
                row["PaymentDesc"] = paymentDesc;
                row["PaymentCodeDesc"] = paymentCodeDesc;
                row["OrderTypeCode"] = orderTypeCode;
                row["OrderTypeDesc"] = orderTypeDesc;
                row["OrderTypeCodeDesc"] = orderTypeCodeDesc;
                row["OrderStatusDesc"] = orderStatusDesc;
                row["TotalAmount"] = totalAmount;
                row["TransactionData"] = transactionData;
                Rows.Add(row);
                return row;
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(OrderPaymentsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new OrderPaymentsRow(builder);
            }
        }

        public class OrderPaymentsRow : DataRow
        {
            internal OrderPaymentsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public long OrderId
            {
                get { return (long)this["OrderId"]; }
                set { this["OrderId"] = value; }
            }

            public bool IsOrderIdNull()
            {
                return IsNull("OrderId");
            }

            public string ShopCode
            {
                get { return (string)this["ShopCode"]; }
                set { this["ShopCode"] = value; }
            }

            public bool IsShopCodeNull()
            {
                return IsNull("ShopCode");
            }

            public string ShopDesc
            {
                get { return (string)this["ShopDesc"]; }
                set { this["ShopDesc"] = value; }
            }

            public bool IsShopDescNull()
            {
                return IsNull("ShopDesc");
            }

            public string ShopCodeDesc
            {
                get { return (string)this["ShopCodeDesc"]; }
                set { this["ShopCodeDesc"] = value; }
            }

            public bool IsShopCodeDescNull()
            {
                return IsNull("ShopCodeDesc");
            }

            public string ConceptStoreCode
            {
                get { return (string)this["ConceptStoreCode"]; }
                set { this["ConceptStoreCode"] = value; }
            }

            public bool IsConceptStoreCodeNull()
            {
                return IsNull("ConceptStoreCode");
            }

            public string ConceptStoreDesc
            {
                get { return (string)this["ConceptStoreDesc"]; }
                set { this["ConceptStoreDesc"] = value; }
            }

            public bool IsConceptStoreDescNull()
            {
                return IsNull("ConceptStoreDesc");
            }

            public string ConceptStoreCodeDesc
            {
                get { return (string)this["ConceptStoreCodeDesc"]; }
                set { this["ConceptStoreCodeDesc"] = value; }
            }

            public bool IsConceptStoreCodeDescNull()
            {
                return IsNull("ConceptStoreCodeDesc");
            }

            public string PaymentCode
            {
                get { return (string)this["PaymentCode"]; }
                set { this["PaymentCode"] = value; }
            }

            public bool IsPaymentCodeNull()
            {
                return IsNull("PaymentCode");
            }

            public string PaymentDesc
            {
                get { return (string)this["PaymentDesc"]; }
                set { this["PaymentDesc"] = value; }
            }

            public bool IsPaymentDescNull()
            {
                return IsNull("PaymentDesc");
            }

            public string PaymentCodeDesc
            {
                get { return (string)this["PaymentCodeDesc"]; }
                set { this["PaymentCodeDesc"] = value; }
            }

            public bool IsPaymentCodeDescNull()
            {
                return IsNull("PaymentCodeDesc");
            }

            public string OrderTypeCode
            {
                get { return (string)this["OrderTypeCode"]; }
                set { this["OrderTypeCode"] = value; }
            }

            public bool IsOrderTypeCodeNull()
            {
                return IsNull("OrderTypeCode");
            }

            public string OrderTypeDesc
            {
                get { return (string)this["OrderTypeDesc"]; }
                set { this["OrderTypeDesc"] = value; }
            }

            public bool IsOrderTypeDescNull()
            {
                return IsNull("OrderTypeDesc");
            }

            public string OrderTypeCodeDesc
            {
                get { return (string)this["OrderTypeCodeDesc"]; }
                set { this["OrderTypeCodeDesc"] = value; }
            }

            public bool IsOrderTypeCodeDescNull()
            {
                return IsNull("OrderTypeCodeDesc");
            }

            public string OrderStatusDesc
            {
                get { return (string)this["OrderStatusDesc"]; }
                set { this["OrderStatusDesc"] = value; }
            }

            public bool IsOrderStatusDescNull()
            {
                return IsNull("OrderStatusDesc");
            }

            public decimal TotalAmount
            {
                get { return (decimal)this["TotalAmount"]; }
                set { this["TotalAmount"] = value; }
            }

            public bool IsTotalAmountNull()
            {
                return IsNull("TotalAmount");
            }

            public string TransactionData
            {
                get { return (string)this["TransactionData"]; }
                set { this["TransactionData"] = value; }
            }

            public bool IsTransactionDataNull()
            {
                return IsNull("TransactionData");
            }
        }
    }
}
