using System;
using System.Data;

namespace Report.OrderAndDelivery
{
    /// <summary>
    /// Data of the orders report: OrderData, one row per order read from the database, and the
    /// articles (ArticleData) and payments (PaymentData) the form reads out of each order's stored
    /// transaction, related to their order by OrderId.
    /// </summary>
    public class OrdersDataset : DataSet
    {
        public OrdersDataset()
        {
            DataSetName = "OrdersDataset";
            OrderData = new OrderDataDataTable();
            Tables.Add(OrderData);
            ArticleData = new ArticleDataDataTable();
            Tables.Add(ArticleData);
            PaymentData = new PaymentDataDataTable();
            Tables.Add(PaymentData);
            Relations.Add("TransactionData_TransArticleData", OrderData.Columns["OrderId"], ArticleData.Columns["OrderId"], false);
            Relations.Add("TransactionData_TransPaymentData", OrderData.Columns["OrderId"], PaymentData.Columns["OrderId"], false);
        }

        public OrderDataDataTable OrderData { get; private set; }

        public ArticleDataDataTable ArticleData { get; private set; }

        public PaymentDataDataTable PaymentData { get; private set; }

        public class OrderDataDataTable : DataTable, System.Collections.IEnumerable
        {
            public OrderDataDataTable() : base("OrderData")
            {
                Columns.Add("OrderId", typeof(long));
                Columns.Add("OrderDate", typeof(DateTime));
                Columns.Add("TotalAmount", typeof(decimal));
                Columns.Add("TransactionData", typeof(string));
                Columns.Add("ShopCode", typeof(string));
                Columns.Add("ShopDesc", typeof(string));
                Columns.Add("TillCode", typeof(string));
                Columns.Add("TillDesc", typeof(string));
                Columns.Add("OperatorCode", typeof(string));
                Columns.Add("OperatorDesc", typeof(string));
                Columns.Add("PricelevelCode", typeof(string));
                Columns.Add("PricelevelDesc", typeof(string));
                Columns.Add("ConceptStoreCode", typeof(string));
                Columns.Add("ConceptStoreDesc", typeof(string));
                Columns.Add("CustomerCode", typeof(string));
                Columns.Add("CustomerDesc", typeof(string));
                Columns.Add("OrderTypeCode", typeof(string));
                Columns.Add("OrderTypeDesc", typeof(string));
                Columns.Add("StatusDesc", typeof(string));
            }

            public OrderDataRow this[int index]
            {
                get { return (OrderDataRow)Rows[index]; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(OrderDataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new OrderDataRow(builder);
            }
        }

        public class OrderDataRow : DataRow
        {
            internal OrderDataRow(DataRowBuilder builder) : base(builder)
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

            public DateTime OrderDate
            {
                get { return (DateTime)this["OrderDate"]; }
                set { this["OrderDate"] = value; }
            }

            public bool IsOrderDateNull()
            {
                return IsNull("OrderDate");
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

            public string TillCode
            {
                get { return (string)this["TillCode"]; }
                set { this["TillCode"] = value; }
            }

            public bool IsTillCodeNull()
            {
                return IsNull("TillCode");
            }

            public string TillDesc
            {
                get { return (string)this["TillDesc"]; }
                set { this["TillDesc"] = value; }
            }

            public bool IsTillDescNull()
            {
                return IsNull("TillDesc");
            }

            public string OperatorCode
            {
                get { return (string)this["OperatorCode"]; }
                set { this["OperatorCode"] = value; }
            }

            public bool IsOperatorCodeNull()
            {
                return IsNull("OperatorCode");
            }

            public string OperatorDesc
            {
                get { return (string)this["OperatorDesc"]; }
                set { this["OperatorDesc"] = value; }
            }

            public bool IsOperatorDescNull()
            {
                return IsNull("OperatorDesc");
            }

            public string PricelevelCode
            {
                get { return (string)this["PricelevelCode"]; }
                set { this["PricelevelCode"] = value; }
            }

            public bool IsPricelevelCodeNull()
            {
                return IsNull("PricelevelCode");
            }

            public string PricelevelDesc
            {
                get { return (string)this["PricelevelDesc"]; }
                set { this["PricelevelDesc"] = value; }
            }

            public bool IsPricelevelDescNull()
            {
                return IsNull("PricelevelDesc");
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

            public string CustomerCode
            {
                get { return (string)this["CustomerCode"]; }
                set { this["CustomerCode"] = value; }
            }

            public bool IsCustomerCodeNull()
            {
                return IsNull("CustomerCode");
            }

            public string CustomerDesc
            {
                get { return (string)this["CustomerDesc"]; }
                set { this["CustomerDesc"] = value; }
            }

            public bool IsCustomerDescNull()
            {
                return IsNull("CustomerDesc");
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

            public string StatusDesc
            {
                get { return (string)this["StatusDesc"]; }
                set { this["StatusDesc"] = value; }
            }

            public bool IsStatusDescNull()
            {
                return IsNull("StatusDesc");
            }
        }

        public class ArticleDataDataTable : DataTable, System.Collections.IEnumerable
        {
            public ArticleDataDataTable() : base("ArticleData")
            {
                Columns.Add("OrderId", typeof(long));
                Columns.Add("ArticleCode", typeof(string));
                Columns.Add("ArticleDesc", typeof(string));
                Columns.Add("Quantity", typeof(decimal));
                Columns.Add("Amount", typeof(decimal));
            }

            public ArticleDataRow this[int index]
            {
                get { return (ArticleDataRow)Rows[index]; }
            }

            public ArticleDataRow AddArticleDataRow(OrderDataRow parent, string articleCode, string articleDesc, decimal quantity, decimal amount)
            {
                ArticleDataRow row = (ArticleDataRow)NewRow();
                row["OrderId"] = parent["OrderId"];
                row["ArticleCode"] = articleCode;
                row["ArticleDesc"] = articleDesc;
                row["Quantity"] = quantity;
                row["Amount"] = amount;
                Rows.Add(row);
                return row;
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(ArticleDataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ArticleDataRow(builder);
            }
        }

        public class ArticleDataRow : DataRow
        {
            internal ArticleDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public long OrderId
            {
                get { return (long)this["OrderId"]; }
                set { this["OrderId"] = value; }
            }

            public string ArticleCode
            {
                get { return (string)this["ArticleCode"]; }
                set { this["ArticleCode"] = value; }
            }

            public string ArticleDesc
            {
                get { return (string)this["ArticleDesc"]; }
                set { this["ArticleDesc"] = value; }
            }

            public decimal Quantity
            {
                get { return (decimal)this["Quantity"]; }
                set { this["Quantity"] = value; }
            }

            public decimal Amount
            {
                get { return (decimal)this["Amount"]; }
                set { this["Amount"] = value; }
            }
        }

        public class PaymentDataDataTable : DataTable, System.Collections.IEnumerable
        {
            public PaymentDataDataTable() : base("PaymentData")
            {
                Columns.Add("OrderId", typeof(long));
                Columns.Add("PaymentCode", typeof(string));
                Columns.Add("PaymentDesc", typeof(string));
                Columns.Add("PaymentType", typeof(string));
                Columns.Add("Amount", typeof(decimal));
            }

            public PaymentDataRow this[int index]
            {
                get { return (PaymentDataRow)Rows[index]; }
            }

            public PaymentDataRow AddPaymentDataRow(OrderDataRow parent, string paymentCode, string paymentDesc, string paymentType, decimal amount)
            {
                PaymentDataRow row = (PaymentDataRow)NewRow();
                row["OrderId"] = parent["OrderId"];
                row["PaymentCode"] = paymentCode;
                row["PaymentDesc"] = paymentDesc;
                row["PaymentType"] = paymentType;
                row["Amount"] = amount;
                Rows.Add(row);
                return row;
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(PaymentDataRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PaymentDataRow(builder);
            }
        }

        public class PaymentDataRow : DataRow
        {
            internal PaymentDataRow(DataRowBuilder builder) : base(builder)
            {
            }

            public long OrderId
            {
                get { return (long)this["OrderId"]; }
                set { this["OrderId"] = value; }
            }

            public string PaymentCode
            {
                get { return (string)this["PaymentCode"]; }
                set { this["PaymentCode"] = value; }
            }

            public string PaymentDesc
            {
                get { return (string)this["PaymentDesc"]; }
                set { this["PaymentDesc"] = value; }
            }

            public string PaymentType
            {
                get { return (string)this["PaymentType"]; }
                set { this["PaymentType"] = value; }
            }

            public decimal Amount
            {
                get { return (decimal)this["Amount"]; }
                set { this["Amount"] = value; }
            }
        }
    }
}
