namespace QUAVORIX.FrontEnd.BusinessLogic
{
    /// <summary>
    /// Constants shared by the business logic.
    /// </summary>
    public static class BLogicConst
    {
        /// <summary>
        /// Function parameters of the "Remove item type" key (KeyData.KeyRemoveItemType): the kind
        /// of transaction item the key removes.
        /// </summary>
        public static class BarcodeEvent
        {
            public const int CmdDeleteCustomer = 1;
            public const int CmdDeleteSubsidy = 2;
            public const int CmdDeleteTable = 3;
            public const int CmdDeleteDiscount = 4;
            public const int CmdDeleteManualPromotion = 5;
            public const int CmdDeleteTransactionCausal = 6;
            public const int CmdDeleteCourse = 7;
            public const int CmdDeletePayment = 8;
        }
    }
}
