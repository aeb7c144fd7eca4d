/*
 * Holds the table name and column names of app_order_addressandinvoice as constants.
 * OrderAddressAndInvoice uses them in its DbTable and DbField attributes and in the SQL text its
 * helpers build. Lower-cased, they also become the XML tag names written for the printer, so
 * changing a value renames the column in all of these at once. Declaration order here has no
 * effect on placeholder indexes.
 */
namespace Plugin.CALRAFEN.App.SharedClasses.DbObjects
{
    /// <summary>
    /// String fields contains table name and keys
    /// </summary>
    public class OrderAddressAndInvoiceFields
    {
        /// <summary>
        /// Used by the DbTable attribute and as the target table of both generated statements.
        /// </summary>
        public const string TableName = "app_order_addressandinvoice";
        public const string ID = "ID";
        public const string OrderId = "ORDER_ID";
        public const string CustomerFirstname = "CUSTOMER_FIRSTNAME";
        public const string CustomerLastname = "CUSTOMER_LASTNAME";
        public const string CustomerAddress = "CUSTOMER_ADDRESS";
        public const string CustomerCivic = "CUSTOMER_CIVIC";
        public const string CustomerInternal = "CUSTOMER_INTERNAL";
        public const string CustomerCity = "CUSTOMER_CITY";
        public const string CustomerProvince = "CUSTOMER_PROVINCE";
        public const string CustomerCAP = "CUSTOMER_CAP";
        public const string CustomerStair = "CUSTOMER_STAIR";
        public const string CustomerBellname = "CUSTOMER_BELLNAME";
        public const string CustomerFloor = "CUSTOMER_FLOOR";
        public const string CustomerPhone = "CUSTOMER_PHONE";
        public const string CustomerNote = "CUSTOMER_NOTE";
        public const string CompanyName = "COMPANY_NAME";
        public const string CompanyVatcode = "COMPANY_VATCODE";
        public const string CompanyAddress = "COMPANY_ADDRESS";
        public const string CompanyCivic = "COMPANY_CIVIC";
        public const string CompanyCity = "COMPANY_CITY";
        public const string CompanyProvince = "COMPANY_PROVINCE";
    }
}
