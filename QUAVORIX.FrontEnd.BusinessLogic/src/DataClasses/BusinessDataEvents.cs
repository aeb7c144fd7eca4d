namespace QUAVORIX.FrontEnd.BusinessLogic.DataClasses
{
    /// <summary>
    /// Key codes that plug-ins compare with <c>KeyData.FunctionCode</c> in their key events.
    /// </summary>
    public static class BusinessDataEvents
    {
        /// <summary>
        /// The numbers of this key set are recorded nowhere. They start above every KeyData code, so
        /// no key of the till's own set is taken for one of them.
        /// </summary>
        public enum InActionCodes
        {
            InKEY_DATAOK = 10001,
            InKEY_DELSALESITEM,
            InKEY_PAYMENT,
            InKEY_PAYMENT_NO_UNDO,
            InKEY_PAYMENTBYINDEX,
            InKEY_CUST_DLG_RELEASE,
            InKEY_COUPON,
            InKEY_CASHIER_COUPON,
            InKEY_CASHIER_COUPON_TOPUP,
            InKEY_CASHIER_COUPON_COST,
            InKEY_REMOVE_COUPON,
            InKEY_QUIT,
            InKEY_STATUS_CHANGE,
            InKEY_CHANGEUSER,
            InKEY_ITEMTYPESPECIFIC,
            InKEY_BACKSPACE,
            InKEY_CUST_SEARCH,
            InKEY_CUST_ADD,
            InKEY_CUST_EDIT,
            InKEY_CUST_DELETE,
            InKEY_DUPLICATE,
            InKEY_PLUDIRECTION,
            InKEY_POSCOMMAND,
            InKEY_INTERNALDISCOUNT,
            InKEY_EXTERNALDISCOUNT,
            InKEY_ARTICLE_GROUP_MODIFIER,
            InKEY_BACKDATE,
            InKEY_ORDER_POS,
            InKEY_ORDER_FOLLOW,
            InKEY_ORDER_CANCEL,
            InKEY_ORDER_HEAD,
            InKEY_SALES_OPTION
        }

        /// <summary>
        /// Payment groups a payment-by-index key names in its parameter (0 names none). Recorded
        /// nowhere either; numbered from 1.
        /// </summary>
        public enum PaymentGroup
        {
            Coupon = 1,
            SVA
        }
    }
}
