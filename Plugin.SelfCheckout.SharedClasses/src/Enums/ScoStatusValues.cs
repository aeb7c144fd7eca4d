/*
 * Lists the states a self-checkout station can report, numbered from Free = 0 upward in
 * declaration order. Each Trl_T attribute passes the English label of a state to the QUAVORIX
 * translation attribute, and Constants.GetListSCOStatus returns every value in this order.
 */
using QUAVORIX.Translation;

namespace Plugin.SelfCheckout.SharedClasses.Enums
{
    public enum ScoStatusValues
    {
        /// <summary>
        /// Free is pinned to 0, so a default or zero-initialised ScoStatusValues reads as Free.
        /// </summary>
        [Trl_T("Free")]
        Free = 0,

        [Trl_T("In use")]
        InUse,

        [Trl_T("Random control")]
        RandomControl,

        [Trl_T("Check customer age")]
        CheckCustomerAge,

        [Trl_T("Timeout")]
        Timeout,

        [Trl_T("Barcode not found")]
        BarcodeNotFound,

        [Trl_T("Article denied")]
        ArticleDenied,

        [Trl_T("Operator article")]
        OperatorArticle,

        [Trl_T("Ask customer signature")]
        AskCustomerSignature,

        [Trl_T("Printer error")]
        PrinterError,

        [Trl_T("Out of order")]
        OutOfOrder,

        [Trl_T("Ask for help")]
        AskForHelp,

        [Trl_T("Paper near end")]
        PaperNearEnd,

        [Trl_T("Configuration Needed")]
        ConfigurationNeeded
    }
}
