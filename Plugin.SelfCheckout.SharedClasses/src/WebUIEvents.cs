/*
 * Defines the event names the plugin raises toward the web UI: status changes, messages, customer
 * and article updates, refresh requests, age checks, suggested sales, scale weighing and barcode
 * reads.
 */
using System;

namespace Plugin.SelfCheckout.SharedClasses
{
    public static class WebUIEvents
    {
        public const string UnblockStatus = "unblockStatus";
        public const String AdministrativeFormRequest = "administrativeFormRequest";
        public const string ChangeStatus = "changeStatus";
        public const String ShowMessage = "showMessage";

        public const string CustomerAdded = "customerAdded";
        public const string ArticleAddedByBarcode = "articleAddedByBarcode";

        /// <summary>
        /// RefreshNeeded and RefreshDataNeeded are separate values, and a receiver can tell them
        /// apart only by this text.
        /// </summary>
        public const string RefreshNeeded = "refreshNeeded";

        public const string CustomerAgeCheckRequired = "customerAgeCheckRequired";

        public const string RefreshDataNeeded = "refreshDataNeeded";

        public const string SuggestedSalesList = "suggestedSalesList";
        public const string WeightReady = "weightReady";
        public const string ScaleProblem = "scaleProblem";
        public const string AddingWeightedArticle = "addingWeightedArticle";

        public const string BarcodeRead = "barcodeRead";
    }
}
