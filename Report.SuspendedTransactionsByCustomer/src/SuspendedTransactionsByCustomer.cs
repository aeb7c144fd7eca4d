/*
 * Declares two data holders made only of public fields: TillInfo groups a till's code and
 * description with its shop, and ReportRow flattens till, shop, customer and transaction details
 * into one row.
 */
using System;

namespace Report.SuspendedTransactionsByCustomer
{
    public class TillInfo
    {
        public string TillCode;
        public string TillDescription;
        public int ShopID;
        public string ShopCode;
        public string ShopDescription;
    }
    public class ReportRow
    {
        public int TillID;
        public int ShopID;
        public string TillCode;
        public string ShopCode;
        public string TillDescription;
        public string ShopDescription;
        public string CustomerCode;
        public string CustomerCardNum;
        public string CustomerDescription;
        /// <summary>
        /// Nullable, so a row can exist with no transaction date.
        /// </summary>
        public DateTime? TransDate;
        public decimal TotalAmount;
    }
}
