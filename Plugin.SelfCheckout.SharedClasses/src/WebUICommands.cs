/*
 * Defines the command names a web UI sends to the self-checkout plugin, as string constants so
 * that sender and handler use the same spelling. Most values are the constant name in lower camel
 * case, but some are shortened or spelled differently. Code that uses a constant always gets its
 * value, so renaming a constant leaves the text that is sent unchanged.
 */
using Plugin.SelfCheckout.SharedClasses.Enums;
using System;




namespace Plugin.SelfCheckout.SharedClasses
{
    public static class WebUICommands
    {
        /// <summary>
        /// Commands that switch readers on and off, in enable and disable pairs for each reader
        /// kind, plus EnableReaders and DisableReaders, which name no reader kind.
        /// </summary>
        public const String EnableCardReaders = "enableCardReaders";
        public const String DisableCardReaders = "disableCardReaders";
        public const String DisableBarcodeReaders = "disableBarcodeReaders";
        public const String EnableBarcodeReaders = "enableBarcodeReaders";
        public const string EnableReaders = "enableReaders";
        public const string DisableReaders = "disableReaders";

        public const string GetParameters = "getParameters";


        /// <summary>
        /// The value shortens the name to addTransCausal; the value is the text that is used, so
        /// keep it exactly as written.
        /// </summary>
        public const string AddTransactionCausal = "addTransCausal";

        public const string AddArticle = "addArticle";
        /// <summary>
        /// Works together with GetAddScaleArticleStatus and CancelAddScaleArticle further down.
        /// </summary>
        public const string StartAddScaleArticle = "startAddScaleArticle";

        public const string GetArticles = "getArticles";

        /// <summary>
        /// As with AddTransactionCausal, the value is shortened to getTransCausals.
        /// </summary>
        public const string GetTransactionCausals = "getTransCausals";

        public const string AddMenu = "addMenu";

        public const string GetMenus = "getMenus";

        public const string CancelTransaction = "cancelTransaction";
        public const string CloseProgram = "closeProgram";
        public const string RemoveItem = "removeItem";
        public const string RemoveCustomer = "removeCustomer";

        public const String AddCustomerByCardNum = "addCustomerByCardNum";
        public const String AddCustomerByEmailAddress = "addCustomerByEmailAddress";

        public const string ReadBarcodeManualInput = "readBarcodeManualInput";

        public const string StartCreditCardPayment = "startCreditCardPayment";
        /// <summary>
        /// The value spells prepaid as "prepayed"; code that uses this constant gets exactly that
        /// text.
        /// </summary>
        public const string StartPrepaidCardLoadWithCreditCard = "startPrepayedCardLoadWithCreditCard";

        public const string GetCreditCardPaymentStatus = "getCreditCardPaymentStatus";

        public const string CancelPayment = "cancelPayment";

        public const string CancelAddScaleArticle = "cancelAddScaleArticle";

        public const string GetCurrentTransaction = "getCurrentTransaction";

        public const string GetStatus = "getStatus";

        /// <summary>
        /// Marked Obsolete with a pointer to GetStatus, so any use raises an obsolete warning at
        /// build time; the value stays available for callers of the older API.
        /// </summary>
        [Obsolete("Backward compatibility with legacy API. For new API use GetStatus instead.")]
        public const String GetKioskStatus = "getKioskStatus";

        public const string TryUnlockPrinter = "tryUnlockPrinter";

        public const String ExecuteAdminFunction = "executeAdminFunction";

        public const string SetLanguage = "setLanguage";
        public const string GetLanguage = "getLanguage";

        public const string GetPaymentsAvailability = "getPaymentsAvailability";

        public const string CheckRandomControl = "checkRandomControl";

        public const string SwitchToPreviousLayer = "switchToPreviousLayer";
        public const string SwitchToTotalLayer = "switchToTotalLayer";

        /// <summary>
        /// EFT status uses a start command and a separate get command, in the same way as the card
        /// payment pairs.
        /// </summary>
        public const string StartEFTStatus = "startEFTStatus";
        public const string GetEFTStatus = "getEFTStatus";

        public const string CheckOutOfOrder = "checkOutOfOrder";

        public const string AskForHelp = "askForHelp";
        public const string CancelAskForHelp = "cancelAskForHelp";

        public const string GetArticleByCode = "getArticleByCode";

        public const string SendToTrace = "sendToTrace";

        /// <summary>
        /// There are two card-payment command families: the credit-card commands above and these
        /// general card commands. Each start command has a matching status getter.
        /// </summary>
        public const string StartCardPayment = "startCardPayment";
        public const string GetCardPaymentStatus = "getCardPaymentStatus";

        public const string GetAddScaleArticleStatus = "getAddScaleArticleStatus";

        public const string SuspendTransaction = "suspendTransaction";

        public const string CalculateTransaction = "calculateTransaction";

        public const string CreateTransaction = "createTransaction";

        public const string SendMessage = "sendMessage";

        public const string ReprintLastBill = "reprintLastBill";

        /// <summary>
        /// These switch the barcode reader of the web app and are separate from
        /// EnableBarcodeReaders and DisableBarcodeReaders above.
        /// </summary>
        public const string EnableBarcodeReaderWebApp = "enableBarcodeReaderWebApp";
        public const string DisableBarcodeReaderWebApp = "disableBarcodeReaderWebApp";

        /// <summary>
        /// A promotion can be set either by its code or by its barcode.
        /// </summary>
        public const string SetPromotionByCode = "setPromotionByCode";
        public const string SetPromotionByBarcode = "setPromotionByBarcode";
    }
}
