/*
 * Defines numeric error codes, each paired through a DescriptionAttribute with its message text,
 * plus a reflection helper that turns an enum value into that text. StringValueOfEnum finds the
 * field whose name matches the value, reads its Description, and falls back to the value's name
 * when the field has no attribute. Codes are grouped by hundreds into categories. Many messages
 * contain composite-format placeholders such as {0} and {1}, which a caller must fill, for example
 * with string.Format, before showing the text.
 */
using System;

namespace Plugin.OrderAndDelivery.SharedClasses
{
    /// <summary>
    /// Static holder for the lookup helper and the nested enum, so the enum is referred to as
    /// WebErrorCodes.ApiErrorCodes.
    /// </summary>
    public static class WebErrorCodes
    {
        /**
          * Returns the string value of the attribute associated with the enum value
          */
        public static string StringValueOfEnum(Enum value)
        {
            // This will return an array of 1 item, as we didn't allow multiple.
            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])value.GetType()
                .GetField(value.ToString())
                .GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            // Every ApiErrorCodes member carries a DescriptionAttribute, so this branch only
            // applies to other enum types passed in.
            if (attributes.Length == 0)
            {
                // Enum.ToString gives the member name, so an enum without descriptions yields its
                // names unchanged.
                return value.ToString();
            }
            else
            {
                // The raw text comes back with its placeholders unfilled. MissingShopId yields
                // "Shop Id field missing." as is, while NotExistShopId still needs the id
                // formatted into {0}.
                return attributes[0].Description;
            }
        }

        /// <summary>
        /// Backed explicitly by int, so (int)ApiErrorCodes.TokenExpired is 13 and an integer casts
        /// back to a member. Every value is assigned explicitly, so reordering members changes no
        /// code and gaps between values are allowed.
        /// </summary>
        public enum ApiErrorCodes : int
        {
            /// <summary>
            /// Ok is 0, the default of the enum, so an uninitialised ApiErrorCodes field reads as
            /// Ok. Because Ok has a Description, StringValueOfEnum returns the attribute text and
            /// not the name "Ok".
            /// </summary>
            [System.ComponentModel.Description("")]
            Ok = 0,

            /// <summary>
            /// Codes 1 to 20 hold general failures: exceptions, request rules and token checks.
            /// </summary>
            [System.ComponentModel.Description("Generic Error.")]
            GenericError = 1,

            /// <summary>
            /// The exception codes 2 to 4 split failures by kind, and their texts have no
            /// placeholders.
            /// </summary>
            [System.ComponentModel.Description("Exception Error.")]
            ExceptionError = 2,

            [System.ComponentModel.Description("DB Exception.")]
            ExceptionDbError = 3,

            [System.ComponentModel.Description("NullReference Exception.")]
            ExceptionNullReferenceError = 4,

            /// <summary>
            /// ExceptionJsonReader reports malformed input. The later MissingField code at 218 is
            /// the variant that names a field.
            /// </summary>
            [System.ComponentModel.Description("Invalid JSON format.")]
            ExceptionJsonReader = 5,

            [System.ComponentModel.Description("Missing field Exception.")]
            ExceptionMissingField = 6,

            /// <summary>
            /// RequestNotAllowed starts at 10, and no member has a value from 7 to 9.
            /// </summary>
            [System.ComponentModel.Description("Request not allowed.")]
            RequestNotAllowed = 10,

            /// <summary>
            /// The server-level license code needs no argument, unlike MissingLicenseShop below.
            /// </summary>
            [System.ComponentModel.Description("Missing License on the server.")]
            MissingLicenseServer = 11,

            /// <summary>
            /// {0} receives the shop id, so formatting with 42 yields "Missing License on shop with
            /// id = 42.".
            /// </summary>
            [System.ComponentModel.Description("Missing License on shop with id = {0}.")]
            MissingLicenseShop = 12,

            [System.ComponentModel.Description("Token expired.")]
            TokenExpired = 13,

            /// <summary>
            /// The token codes at 13 to 16 and 19 to 20 all have plain texts without placeholders.
            /// </summary>
            [System.ComponentModel.Description("Token and id does not correspond.")]
            TokenAndIdNotCorrespond = 14,

            [System.ComponentModel.Description("Superuser token not valid.")]
            TokenSuperNotValid = 15,

            [System.ComponentModel.Description("Token not found.")]
            TokenNotFound = 16,

            /// <summary>
            /// UnknownRequest takes 18 among the token codes, and no member uses 17.
            /// </summary>
            [System.ComponentModel.Description("Unknown request.")]
            UnknownRequest = 18,

            [System.ComponentModel.Description("Token Integrity Fails.")]
            TokenIntegrityFails = 19,  

            /// <summary>
            /// TokenDecryptionFails is the last general code before the configuration block at 100.
            /// </summary>
            [System.ComponentModel.Description("Token Decryption Fails.")]
            TokenDecryptionFails = 20,

            // Superuser Configuration error ---------------------------------------------- All 100
            [System.ComponentModel.Description("Order and delivery parameters not available.")]
            ConfErrorOndParameters = 100,
            /// <summary>
            /// The configuration block starts at 100 with ConfErrorOndParameters. This entry covers
            /// the web variant of those parameters.
            /// </summary>
            [System.ComponentModel.Description("Web Order and delivery parameters not available.")]
            ConfErrorZensaroParameters = 101,

            /// <summary>
            /// {0} is the shop id, so formatting with 3 yields "The default OND till is not
            /// configured on shop 3", with no closing period.
            /// </summary>
            [System.ComponentModel.Description("The default OND till is not configured on shop {0}")]
            ConfErrorDefaultTill = 102,

            /// <summary>
            /// Like the entry above, this takes the shop id in {0} and concerns the shop's default
            /// till.
            /// </summary>
            [System.ComponentModel.Description("Kitchen print type is not configured for the default OND till of shop {0}")]
            ConfErrorKitchenPrinter = 103,

            /// <summary>
            /// The shop id fills {0}. The text has no closing period.
            /// </summary>
            [System.ComponentModel.Description("No virtual till configured for shop id = {0}")]
            ConfErrorNoVirtualTillForShop = 104,

            /// <summary>
            /// Takes the shop id in {0} and concerns the timeslot set of the shop's default till.
            /// </summary>
            [System.ComponentModel.Description("No timeslot set is configured for the default till of shop id = {0}")]
            ConfErrorNoTimeslotForShop = 105,

            [System.ComponentModel.Description("Dietary settings are not configured.")]
            ConfErrorDietarySettings = 106,

            [System.ComponentModel.Description("Zensaro Discount is not properly configured.")]
            ConfErrorZensaroDiscount = 107,

            /// <summary>
            /// {0} follows a comma at the end of the text, so whatever detail is passed is appended
            /// after the sentence.
            /// </summary>
            [System.ComponentModel.Description("ZENSARO default operator parameter not configured, {0}")]
            ConfErrorNoZensaroOperator = 108,

            /// <summary>
            /// This entry reports a disabled flag rather than missing parameters, but it shares the
            /// 100 range.
            /// </summary>
            [System.ComponentModel.Description("Flag verify via e-mail disabled.")]
            ConfErrorVerifyEmailDisabled = 109,
         
            /// <summary>
            /// The name has no ConfError prefix, but grouping by value range places
            /// WorkOnlyConnectedShop among the configuration errors at 110.
            /// </summary>
            [System.ComponentModel.Description("Error, this method is not usable without connecting to the shop.")]
            WorkOnlyConnectedShop = 110,

            /// <summary>
            /// Codes 111 and 112 cover the two payment ids that must be configured, for credit card
            /// and for customer payment.
            /// </summary>
            [System.ComponentModel.Description("Credit Card payment ID not configured.")]
            ConfErrorZensaroCreditCardPayment = 111,

            [System.ComponentModel.Description("Customer payment ID not configured.")]
            ConfErrorZensaroCustomerPayment = 112,

            /// <summary>
            /// {0} is the shop id of the shop that is set to work online.
            /// </summary>
            [System.ComponentModel.Description("Shop with id {0} is configured to work online.")]
            ConfErrorShopOnlyOnline = 113,

            /// <summary>
            /// {0} here is a till id, not a shop id as in most neighbouring entries.
            /// </summary>
            [System.ComponentModel.Description("Default pricelvel not configured for till with id = {0}")]
            ConfErrorTillDefaultPricelevel = 114,

            /// <summary>
            /// Codes 115 and 116 cover the main and the backup mail parameter sets. Code 117 below
            /// names the single missing field.
            /// </summary>
            [System.ComponentModel.Description("Zensaro mail parameters not set.")]
            ConfErrorZensaroMailParametersNotSet = 115,

            [System.ComponentModel.Description("Backup mail parameters not set.")]
            ConfErrorZensaroBackupMailParametersNotSet = 116,

            /// <summary>
            /// The quotes wrap {0}, so the field name passed in is shown quoted, for example "Zensaro
            /// mail parameters 'host' not set." when formatted with "host".
            /// </summary>
            [System.ComponentModel.Description("Zensaro mail parameters '{0}' not set.")]
            ConfErrorZensaroMailParametersFieldNotSet = 117,


            // Missing field ------------------------------------------ All 200
            [System.ComponentModel.Description("Field data not found within the request.")]
            MissingTransactionData = 200,
             
            /// <summary>
            /// The 200 range begins with MissingTransactionData at 200. Here the date field name
            /// fills {0} and is shown in quotes.
            /// </summary>
            [System.ComponentModel.Description("Date field '{0}' not found.")]
            MissingDateField = 201,

            /// <summary>
            /// The codes from 202 to 210 each name one specific missing field and take no
            /// arguments.
            /// </summary>
            [System.ComponentModel.Description("Customer ID is mandatory.")]
            MissingCustomerId = 202,

            [System.ComponentModel.Description("Email field missing.")]
            MissingEmail = 203,

            [System.ComponentModel.Description("Card num field missing.")]
            MissingCardNum = 204,

            /// <summary>
            /// The text names three alternatives, so this code fits a request that carries none of
            /// the e-mail, card number or code.
            /// </summary>
            [System.ComponentModel.Description("The request must have at least a valid eMail, card number or code.")]
            MissingEmailOrCardNumOrCode = 205,

            [System.ComponentModel.Description("Shop Id field missing.")]
            MissingShopId = 206,

            [System.ComponentModel.Description("Token field not specified.")]
            MissingToken = 207,

            [System.ComponentModel.Description("Order Guid field missing.")]
            MissingOrderGuid = 208,

            [System.ComponentModel.Description("Operation not specified.")]
            MissingOrderOperation = 209,

            [System.ComponentModel.Description("Password not specified.")]
            MissingPassword = 210,

            /// <summary>
            /// This entry is raised for a transaction that has neither a table nor a customer, as
            /// its text states.
            /// </summary>
            [System.ComponentModel.Description("Transaction must have at least table or customer.")]
            MissingTableOrCustomer = 211,

            [System.ComponentModel.Description("Variable part of the promotion barcode is missing.")]
            MissingVariablePartBarcode = 212,

            /// <summary>
            /// Pairs with InvalidDiscountValuesFound at 609: this code covers neither discount
            /// field being set, and that one covers both.
            /// </summary>
            [System.ComponentModel.Description("discountValue or discountPercent must have a value for a discount.")]
            MissingDiscountValues = 213,

            /// <summary>
            /// {0} is the id of the article comment that has no text.
            /// </summary>
            [System.ComponentModel.Description("Article comment text not specified. Article comment id = {0}.")]
            MissingCommentText = 214,

            [System.ComponentModel.Description("Missing guid field.")]
            MissingGuid = 215,

            /// <summary>
            /// {0} receives one string that lists the accepted parameter names. For example "email,
            /// cardNum" yields "One of the following search parameters (email, cardNum) is
            /// mandatory.".
            /// </summary>
            [System.ComponentModel.Description("One of the following search parameters ({0}) is mandatory.")]
            MissingSearchParameter = 216,

            [System.ComponentModel.Description("Missing itemList field")]
            MissingItemListField = 217,

            /// <summary>
            /// MissingField is the generic form with the field name in quotes. The codes above give
            /// fixed texts for particular fields.
            /// </summary>
            [System.ComponentModel.Description("Missing '{0}' field")]
            MissingField = 218,

            /// <summary>
            /// WeightArticleQuantityMissing is 219. No member has a value from 220 to 223, and the
            /// block resumes at 224.
            /// </summary>
            [System.ComponentModel.Description("Weight article quantity missing.")]
            WeightArticleQuantityMissing = 219,

            [System.ComponentModel.Description("Missing table lock unique id.")]
            MissingTableLockUniqueId = 224,

            /// <summary>
            /// Asks for either identifier, which makes it the combined form of MissingCustomerId
            /// and MissingTableLockUniqueId.
            /// </summary>
            [System.ComponentModel.Description("Missing customer id or table lock unique id.")]
            MissingCustomerIdOrTableLockUniqueId = 225,

            [System.ComponentModel.Description("Customer token not specified.")]
            MissingCustomerToken = 226,

            /// <summary>
            /// CustomerTokenExpired sits in the 200 block at 227 next to MissingCustomerToken. It
            /// is kept apart from the general TokenExpired at 13.
            /// </summary>
            [System.ComponentModel.Description("Customer token expired.")]
            CustomerTokenExpired = 227,

            // Not Exist Entries --------------------------------------  All 300
            [System.ComponentModel.Description("Article with id = {0} not found.")]
            NotExistArticleId = 300,

            /// <summary>
            /// The 300 range begins with NotExistArticleId at 300. Most texts here take the
            /// looked-up id in {0}.
            /// </summary>
            [System.ComponentModel.Description("Pricelevel with id = {0} not found.")]
            NotExistPriceLevelId = 301,

            [System.ComponentModel.Description("Menu with id = {0} not found.")]
            NotExistMenuId = 302,

            [System.ComponentModel.Description("Discount with id = {0} not found.")]
            NotExistDiscount = 303,

            [System.ComponentModel.Description("Article comment with id = {0} not found.")]
            NotExistComment = 304,

            [System.ComponentModel.Description("Shop with id = {0} not exists.")]
            NotExistShopId = 305,

            /// <summary>
            /// {0} gets the payment id and {1} its type. Formatting with 7 and "card" yields
            /// "Payment with id = 7 and type = card  not found.", and the double space comes from
            /// the text.
            /// </summary>
            [System.ComponentModel.Description("Payment with id = {0} and type = {1}  not found.")]
            NotExistPaymentId = 306,

            [System.ComponentModel.Description("Payments of type = {1}  not found.")]
            NotExistPaymentsOfType = 307,

            /// <summary>
            /// NotExistCustomer takes no argument. NotExistCustomerParam below takes the search
            /// field in {0} and its value in {1}, so "code" and "X12" give "Customer with code =
            /// X12 not found.".
            /// </summary>
            [System.ComponentModel.Description("Customer not found.")]
            NotExistCustomer = 308,

            [System.ComponentModel.Description("Customer with {0} = {1} not found.")]
            NotExistCustomerParam = 309, 

            [System.ComponentModel.Description("Cost Center with id {0} not found.")]
            NotExistCostCenterId = 310,

            /// <summary>
            /// Codes 311 and 312 separate a missing registration request from a missing
            /// registration guid.
            /// </summary>
            [System.ComponentModel.Description("Registration request not found.")]
            NotExistRegistrationRequest = 311,

            [System.ComponentModel.Description("Registration guid not found.")]
            NotExistRequestGuid = 312,

            /// <summary>
            /// The invoice number goes in {0} and the shop id in {1}. Order matters because
            /// string.Format fills placeholders by index.
            /// </summary>
            [System.ComponentModel.Description("Invoice number {0} not found in shop with ID {1}.")]
            NotExistInvoiceNumber = 313,

            /// <summary>
            /// {0} is the lookup field and {1} its value, as in NotExistCustomerParam.
            /// </summary>
            [System.ComponentModel.Description("Unable to find the order with {0} = {1}.")]
            NotExistOrderTransaction = 314,

            /// <summary>
            /// The table id goes first and the operator id second. One code covers both a missing
            /// table and a table the operator cannot access.
            /// </summary>
            [System.ComponentModel.Description("The table with id = {0} does not exists or the operator with id = {1} does not have access to this table.")]
            NoExistTableIdOperator = 315,

            [System.ComponentModel.Description("Table with id {0} not found.")]
            NotExistTableId = 316,

            [System.ComponentModel.Description("Transaction causal with id {0} not found.")]
            NotExistTransactionCausalId = 317,

            /// <summary>
            /// {0} is the invoice file path that could not be found.
            /// </summary>
            [System.ComponentModel.Description("Unable to find invoice file {0}.")]
            NotExistInvoiceFilePath = 318,

            [System.ComponentModel.Description("Promotion with id = {0} not exist.")]
            NotExistPromotionId = 319,

            /// <summary>
            /// The table is looked up by guid here, while NotExistTableId at 316 looks it up by
            /// numeric id.
            /// </summary>
            [System.ComponentModel.Description("Table Guid {0} not found.")]
            NotExistTableGuid = 320,

            [System.ComponentModel.Description("Group with id = {0} not exists.")]
            NotExistGroupId = 321,

            /// <summary>
            /// {0} is the article code and {1} the visibility id. The barcode variant at 324 uses
            /// the same order.
            /// </summary>
            [System.ComponentModel.Description("Article with code = {0} and visibility id = {1} not found.")]
            NotExistArticleCodeVisibility = 322,

            /// <summary>
            /// This code reports an article that exists but is not usable, even though it sits in
            /// the not-exist range. {0} is the field and {1} the value.
            /// </summary>
            [System.ComponentModel.Description("Article with {0} = {1} cannot be use on the web site.")]
            ValidArticleNotUsable = 323,

            [System.ComponentModel.Description("Article with barccode = {0} and visibility id = {1} not found.")]
            NotExistArticleBarcodeVisibility = 324,

            [System.ComponentModel.Description("Transaction with id = {0} not exists.")]
            NotExistTransactionId = 325,

            /// <summary>
            /// NotExistCompanyId at 326 is the last not-exist code, and the block ends there.
            /// </summary>
            [System.ComponentModel.Description("Company with id = {0} not exists.")]
            NotExistCompanyId = 326,
          

            // Error DB ------------------------------------------ All 400
            [System.ComponentModel.Description("Error while retrieving data from: {0}.")]
            DbErrorRetrieveData = 400,

            /// <summary>
            /// The 400 range begins with DbErrorRetrieveData at 400. Every code in it takes the
            /// table or source name in {0}.
            /// </summary>
            [System.ComponentModel.Description("Error while deleting record from table {0}.")]
            DbErrorDeleteRecordFromTable = 401,

            [System.ComponentModel.Description("Error while inserting record to table {0}.")]
            DbErrorInsertRecordToTable = 402,

            [System.ComponentModel.Description("Error while updating record to table {0}.")]
            DbErrorUpdateRecordToTable = 403,

            /// <summary>
            /// DbErrorSequenceData at 404 closes the DB block with the table name whose sequence
            /// could not be read.
            /// </summary>
            [System.ComponentModel.Description("Error retrieving sequence from table {0}.")]
            DbErrorSequenceData = 404,


            // Error 500 Connection error -------------------------- All 500
            [System.ComponentModel.Description("Server offline. {0} not available in offline mode.")]
            ConnectionWorkOnlyOnline = 500,

            /// <summary>
            /// The 500 range begins with ConnectionWorkOnlyOnline at 500, whose {0} names the
            /// unavailable feature. In this entry {0} is the shop id.
            /// </summary>
            [System.ComponentModel.Description("Unable to reach the shop id = {0}")]
            ConnectionShopUnreachable = 501,

            [System.ComponentModel.Description("Connection with shop with id = {0} not setup, retry in a moment.")]
            ConnectionShopNotSetup = 502,

            /// <summary>
            /// ConnectionTimeout takes the remote shop id. ConnectionServerError below takes no
            /// argument, although its text also reports a timeout.
            /// </summary>
            [System.ComponentModel.Description("Timeout while waiting for answer from remote shop with id = {0}.")]
            ConnectionTimeout = 503,

            [System.ComponentModel.Description("Timeout while waiting for answer from server.")]
            ConnectionServerError = 504,
            
            /// <summary>
            /// Takes the shop id in {0} and the till id in {1}, so it is the till-level form of
            /// ConnectionShopUnreachable.
            /// </summary>
            [System.ComponentModel.Description("Unable to reach the shop id = {0} and till id = {1}")]
            ConnectionShopTillUnreachable = 505,

            // Other Error ----------------------------------------------- ALL 600
            [System.ComponentModel.Description("Error in switch shop context for shop id = {0}.")]
            ErrorSetContextShop = 600,

            /// <summary>
            /// The 600 range begins with ErrorSetContextShop at 600 and holds validation and
            /// business-rule failures. This entry has no placeholder.
            /// </summary>
            [System.ComponentModel.Description("Date is smaller than today")]
            ErrorDateSmallerToday = 601,

            [System.ComponentModel.Description("Unable to convert date field '{0}'.")]
            ErrorConvertDate = 602,

            /// <summary>
            /// There are three placeholders: item kind, item id and order type. For example
            /// "article", 12 and "delivery" yield "Unable to add article with id 12 to a delivery
            /// order.".
            /// </summary>
            [System.ComponentModel.Description("Unable to add {0} with id {1} to a {2} order.")]
            ErrorItemNotValidForOrderType = 603,

            [System.ComponentModel.Description("Field '{0}' must be empty.")]
            ErrorFieldMustBeEmpty = 604,

            [System.ComponentModel.Description("The e-mail address does not have a valid format.")]
            ErrorEmailFormat = 605,

            /// <summary>
            /// {0} is the field name and {1} the maximum length. For example "name" and 50 give the
            /// name in quotes followed by 50.
            /// </summary>
            [System.ComponentModel.Description("Field '{0}' is too long, maximum lenght is {1}")]
            ErrorFieldLength = 606,

            [System.ComponentModel.Description("Unable to convert Order Type {0}.")]
            ErrorConvertOrderType = 607,

            [System.ComponentModel.Description("Invalid field '{0}'.")]
            ErrorInvalidField = 608,

            /// <summary>
            /// This is the counterpart of MissingDiscountValues at 213. Together the two codes
            /// require exactly one of discountValue and discountPercent.
            /// </summary>
            [System.ComponentModel.Description("Only one between discountValue and discountPercent can have a value for a discount.")]
            InvalidDiscountValuesFound = 609,

            /// <summary>
            /// {0} names the request kind and {1} the article id with the open price.
            /// </summary>
            [System.ComponentModel.Description("Can't have open priced items on {0} request. Article id {1}")]
            ErrorOpenPrice = 610,

            [System.ComponentModel.Description("Invalid promotion barcode {0}.")]
            InvalidPromotionBarcode = 611,

            [System.ComponentModel.Description("Invalid promotion variable barcode {0}.")]
            InvalidVariablePromotionBarcode = 612,

            /// <summary>
            /// Codes 611 to 613 cover bad promotion barcodes: the fixed part, the variable part and
            /// the checksum.
            /// </summary>
            [System.ComponentModel.Description("Invalid promotion checksum.")]
            InvalidPromotionChecksum = 613,

            /// <summary>
            /// {0:d} applies the standard short date format specifier. A DateTime argument
            /// therefore shows as a date only, in the current culture's short date pattern.
            /// </summary>
            [System.ComponentModel.Description("The promotion voucher is expired on {0:d}.")]
            PromotionExpired = 614,

            [System.ComponentModel.Description("This promotion voucher is already present in the transaction.")]
            PromotionAlreadyPresent = 615,

            /// <summary>
            /// PromotionAlreadyPresent covers a voucher repeated within one transaction.
            /// PromotionAlreadyUsed covers a voucher used before.
            /// </summary>
            [System.ComponentModel.Description("This promotion voucher was already used.")]
            PromotionAlreadyUsed = 616,

            [System.ComponentModel.Description("Discount with id {0} is not valid.")]
            DiscountNotValid = 617,

            [System.ComponentModel.Description("Customer not enabled on ZENSARO.")]
            CustomerNotValidZensaro = 618,

            /// <summary>
            /// This is the opposite of CustomerNotValidZensaro at 618. One reports that the
            /// customer is not enabled, the other that the customer already is.
            /// </summary>
            [System.ComponentModel.Description("Customer is already enabled on ZENSARO.")]
            CustomerValidZensaro = 619,

            [System.ComponentModel.Description("Invalid payment for selected voucher")]
            InvalidPaymentVoucher = 620,

            [System.ComponentModel.Description("Cannot use customer payment for identification customers.")]
            InvalidPaymentIdentCustomer = 621,

            /// <summary>
            /// Pairs with InvalidNewBalanceHigher at 648. The new balance is compared to the
            /// minimum here and to the maximum there.
            /// </summary>
            [System.ComponentModel.Description("Customer new balance will be lower than the minimun balance.")]
            InvalidNewBalance = 622,

            [System.ComponentModel.Description("Invalid payment for selected currency")]
            InvalidPaymentForCurrency = 623,

            [System.ComponentModel.Description("Currency not valid.")]
            CurrencyNotValid = 624,

            /// <summary>
            /// {0} is the customer type the customer was expected to have.
            /// </summary>
            [System.ComponentModel.Description("Customer type not valid. Customer is not of type {0}.")]
            CustomerTypeInvalid = 625,

            [System.ComponentModel.Description("Customer has balance on card.")]
            CustomerHasBalanceOnCard = 626,

            [System.ComponentModel.Description("One or more articles are locked")]
            ArticlesLocked = 627,

            [System.ComponentModel.Description("Transaction can't have additions without article owner.")]
            AdditionWithoutOwner = 628,

            [System.ComponentModel.Description("Shop closed for the selected date")]
            ShopClosedHoliday = 629,

            /// <summary>
            /// The text does not say which of the two credentials was wrong.
            /// </summary>
            [System.ComponentModel.Description("Wrong username or password.")]
            WrongUserOrPsw = 630,

            [System.ComponentModel.Description("Customer is not valid.")]
            InvalidCustomer = 631,

            [System.ComponentModel.Description("Image id is not valid.")]
            InvalidImageId = 632,

            [System.ComponentModel.Description("Unknown image type = {0}.")]
            InvalidImageType = 633,

            /// <summary>
            /// {0} is the field checked for uniqueness and {1} its value, as in
            /// NotExistCustomerParam.
            /// </summary>
            [System.ComponentModel.Description("Customer with {0} = {1} already exist.")]
            CustomerAlreadyExist = 634,

            [System.ComponentModel.Description("The e-mail not correspond to the customer e-mail.")]
            CustomerEmailNotCorrespond = 635,

            [System.ComponentModel.Description("Payment of type {0} is not supported.")]
            PaymentNotSupported = 636,

            /// <summary>
            /// {0} names what was being deserialized and {1} holds the error text.
            /// </summary>
            [System.ComponentModel.Description("Error in deserialize {0}. Error : {1}")]
            ErrorDeserializeData = 637,

            [System.ComponentModel.Description("Customer card {0} is expired.")]
            CustomerCardExpired = 638,

            [System.ComponentModel.Description("The table is locked.")]
            TableIsLocked = 639,

            [System.ComponentModel.Description("It is not allowed to modify this transaction.")]
            ItemsNotModifiable = 640,

            [System.ComponentModel.Description("Menu is not fully specified.")]
            MenuNotFullySpecified = 641,

            /// <summary>
            /// {0} is the id of the weight article that is rejected.
            /// </summary>
            [System.ComponentModel.Description("Weight articles are not valid. Article id {0}")]
            ErrorWeightArticles = 642,

            [System.ComponentModel.Description("Customer card {0} already exist.")]
            CustomerCardAlreadyExist = 643,

            [System.ComponentModel.Description("Promotion not valid. Only {0} promotions are valid. ")]
            ErrorPromotionActivationMode = 644,

            /// <summary>
            /// {0} is the dietary attribute id with the invalid value.
            /// </summary>
            [System.ComponentModel.Description("Invalid dietary value. Attribute Id = {0}  .")]
            InvalidCustomerDietaryValue = 645,

            [System.ComponentModel.Description("Not counted articles are not supported, except weight articles. Article id {0}")]
            NotCountedArticlesNotSupported = 646,

            /// <summary>
            /// The field name leads the text, so formatting with "cardNum" yields "cardNum cannot
            /// be updated using the UpdateCustomer method.".
            /// </summary>
            [System.ComponentModel.Description("{0} cannot be updated using the UpdateCustomer method.")]
            InvalidFieldAsUpdateField = 647,

            [System.ComponentModel.Description("Customer new balance will be higher than the maximum balance.")]
            InvalidNewBalanceHigher = 648,

            /// <summary>
            /// This entry rejects a second customer card payment in one transaction.
            /// </summary>
            [System.ComponentModel.Description("Only one customer card payment is allowed.")]
            MultipleCustomerCardPayments = 649,
            [System.ComponentModel.Description("Menu of type 'price from menu' but no price specified.")]
            PriceFromMenuButNoPrice = 650,
            /// <summary>
            /// The value is 652, and no member uses 651.
            /// </summary>
            [System.ComponentModel.Description("Same priority has been specified for more that one subsidy associated to a customer")]
            ErrorDuplicateCustomerSubsidyPriority = 652,

            // Deposit errors ----------------------------------------------------- 700
            [System.ComponentModel.Description("Deposit management is not enabled for shop code = {0}")]
            DepositNotEnabledShop = 700,

            /// <summary>
            /// The 700 range begins with DepositNotEnabledShop at 700, whose {0} is a shop code
            /// rather than an id. This entry has no placeholder.
            /// </summary>
            [System.ComponentModel.Description("A valid email address is mandatory to proceed with the deposit.")]
            DepositNotCustomer = 701,

            /// <summary>
            /// {0} is the deposit already paid and {1} the transaction total.
            /// </summary>
            [System.ComponentModel.Description("Deposit already paid {0} is greater than the total amount of the transaction {1}")]
            DepositGreaterThanTotal = 702,

            /// <summary>
            /// The \n escape puts the second sentence on its own line once the text is shown.
            /// </summary>
            [System.ComponentModel.Description("Transaction is already paid. \nDeposit is not allowed.")]
            DepositNotAllowTransactionAlreadyPaid = 703,

            /// <summary>
            /// Three amounts fill the text in order: the new deposit, the amount already paid and
            /// the total. With 30, 50 and 70 it reports that 30 plus the 50 already paid exceeds
            /// 70.
            /// </summary>
            [System.ComponentModel.Description("It is not possible to add a deposit of {0} to the transaction. \nThe sum of this payment plus the amount already paid in the transaction {1} \nis greater than the total amount of the transaction {2}")]
            DepositAmountNotAllowed = 704,

            [System.ComponentModel.Description("A deposit is required. \nThe minimum deposit is {0}.")]
            DepositRequired = 705,

            /// <summary>
            /// DepositMinimumNotReach takes the offered deposit and the minimum.
            /// DepositMaximumExceed below takes the offered deposit and the maximum.
            /// </summary>
            [System.ComponentModel.Description("It is not possible to add a deposit of {0} to the transaction. \nThe minimum deposit is {1}.")]
            DepositMinimumNotReach = 706,

            [System.ComponentModel.Description("It is not possible to add a deposit of {0} to the transaction. \nThe maximum deposit is {1}.")]
            DepositMaximumExceed = 707,

            [System.ComponentModel.Description("Unable to close the deposit transaction.")]
            DepositUnableCloseTransaction = 708,

            [System.ComponentModel.Description("Error retrieving the order")]
            DepositErrorRetrieveOrder = 709,

            [System.ComponentModel.Description("Deposit transaction doesn't contain a deposit article.")]
            DepositTransNotContainDepositArticle = 710,

            [System.ComponentModel.Description("Deposit transaction has not been paid.")]
            DepositTransactionNotPaid = 711,

            [System.ComponentModel.Description("Error retrieving deposit parameters.")]
            DepositParametersError = 712,

            /// <summary>
            /// The deposit transaction belongs to a different order guid than the one in the
            /// request.
            /// </summary>
            [System.ComponentModel.Description("Deposit transaction doesn't correspond with this order.")]
            DepositTransactionDifferentGuid = 713,

            [System.ComponentModel.Description("Error during closing void transaction.")]
            DepositUnableCloseVoidTransaction = 714,

            /// <summary>
            /// {0} is the void amount and {1} the total of deposits in the order. The two are
            /// expected to match.
            /// </summary>
            [System.ComponentModel.Description("Void deposit amount {0} is different than the total amount of deposits in the order {1}.")]
            DepositVoidAmountError = 715,

            [System.ComponentModel.Description("Unable to delete transaction. Transaction contains deposits that must be voided.")]
            DepositDeleteVoidRequired = 716,

            /// <summary>
            /// {0} is the deposit paid and {1} the amount still missing.
            /// </summary>
            [System.ComponentModel.Description("Unable to modify transaction. Deposit is not fully specified. The deposit paid is {0} and the amount missing is {1}.")]
            DepositRequiredModifyOrderNotAllowed = 717,

            /// <summary>
            /// {0} is the deposit paid and {1} the order total that it exceeds.
            /// </summary>
            [System.ComponentModel.Description("Unable to modify transaction. The deposit paid {0} is greater than the total amount {1}.")]
            DepositExceedModifyOrderNotAllowed = 718,

            /// <summary>
            /// This is a generic code that takes two field names, so "a" and "b" give "Only one
            /// between a and b can be specified". It is numbered in the deposit range.
            /// </summary>
            [System.ComponentModel.Description("Only one between {0} and {1} can be specified")]
            OnlyOneBetweenTwoCanBeSpecified = 719,        

            // Order transaction error --------------------------------- All 800

            [System.ComponentModel.Description("Order with {0} = {1} not found.")]
            OrderNotFound = 800,

            /// <summary>
            /// The 800 range begins with OrderNotFound at 800, whose {0} and {1} are the lookup
            /// field and its value.
            /// </summary>
            [System.ComponentModel.Description("Order not found within the transaction.")]
            OrderNotFoundTransaction = 801,

            [System.ComponentModel.Description("Unable to update the order.")]
            OrderUpdateError = 802,

            [System.ComponentModel.Description("Unable to retrieve the order.")]
            OrderRetrieveError = 803,

            [System.ComponentModel.Description("Unable to modify the order.")]
            OrderUnableModify = 804,

            [System.ComponentModel.Description("Unable to create order.")]
            OrderUnableCreate = 805,

            /// <summary>
            /// {0} is the timeslot that is already full.
            /// </summary>
            [System.ComponentModel.Description("Not possible to prepare the order for the selected timeslot because it is full. Timeslot : {0}")]
            OrderTimeslotFull = 806,

            /// <summary>
            /// Pairs with the next code. With a payment of 25 against 20 to pay the higher variant
            /// applies, and with 15 against 20 the lower one applies.
            /// </summary>
            [System.ComponentModel.Description("Unable to close transaction. The new payment {0} is higher than the amount to pay {1}.")]
            OrderUnableCloseOrderPaymentHigher = 807,

            [System.ComponentModel.Description("Unable to close transaction. The new payment {0} is lower than the amount to pay {1}.")]
            OrderUnableCloseOrderPaymentLower = 808,

            [System.ComponentModel.Description("Unable to close transaction.")]
            OrderUnableToCloseTransaction = 809,

            [System.ComponentModel.Description("Order already deleted.")]
            OrderAlreadyDeleted = 810,

            [System.ComponentModel.Description("Unable to find shop linked to the order with guid = {0}.")]
            OrderShopNotFound = 811,

            [System.ComponentModel.Description("Unexpected error during the deletion of the order.")]
            OrderDeleteError = 812,

            [System.ComponentModel.Description("Unable to resume the transaction.")]
            OrderUnableResumeTransaction = 813,

            [System.ComponentModel.Description("Transaction is already closed.")]
            OrderAlreadyClosed = 814,

            [System.ComponentModel.Description("Unable to suspend the new order, retry the operation.")]
            OrderErrorSuspend = 815,

            /// <summary>
            /// The text ties the rule to Operation=T, a future order date and subsidies in the
            /// transaction, all holding together.
            /// </summary>
            [System.ComponentModel.Description("Cannot confirm an order with Operation=T, if order date is in future, and transaction contains subsidies")]
            OrderErrorCannotConfirmInFutureWithSubsidies = 816,

            [System.ComponentModel.Description("Cannot split an order if there are payments in original order")]
            OrderErrorCannotSplitWithPayments = 817,

            [System.ComponentModel.Description("Could not find in original order items to transfer")]
            OrderErrorCannotSplitItemsNotFound = 818,

            [System.ComponentModel.Description("Cannot split because original order results empty")]
            OrderErrorCannotSplitEmptyTransaction = 819,

            [System.ComponentModel.Description("Cannot split an order if there are frozen items")]
            OrderErrorCannotSplitWithFrozenItems = 820,

            /// <summary>
            /// Each split item gives either a quantity or an amount to move. The next code requires
            /// that value to be positive.
            /// </summary>
            [System.ComponentModel.Description("To split items specify quantity to transfer or amount to transfer, but not both")]
            OrderErrorCannotSplitSpecifyQuantityOrAmount = 821,

            [System.ComponentModel.Description("Quantities or amounts to move must be positive numbers")]
            OrderErrorCannotSplitQuantityOrAmountNegative = 822,

            /// <summary>
            /// After 822 the split codes resume at 829, and no member has a value from 823 to 828.
            /// </summary>
            [System.ComponentModel.Description("Cannot split an order if transfer guest num is invalid")]
            OrderErrorCannotSplitTransferGuestInvalid = 829, 
            
            /// <summary>
            /// Pairs with the entry above: one rejects an invalid guest number, the other a number
            /// larger than the original guest count.
            /// </summary>
            [System.ComponentModel.Description("Cannot split an order if transfer guest num is grather than original transaction guests num")]
            OrderErrorCannotSplitTransferGuestNumGrather = 830,
          
            // Prepayment error codes ------------------------ ALL 900

            [System.ComponentModel.Description("Prepayment could not be done: PrepaymentManager not ready.")]
            PrepaymentNotReady = 900,

            /// <summary>
            /// The 900 range begins with PrepaymentNotReady at 900. All prepayment codes here have
            /// placeholder-free texts.
            /// </summary>
            [System.ComponentModel.Description("An error occurred creating prepay transaction.")]
            PrepaymentErrorCreateTransaction = 901,

            [System.ComponentModel.Description("Unable to create customer.")]
            UnableCreateCustomer = 902,

            [System.ComponentModel.Description("Unable to send an email.")]
            UnableSendEmail = 903,

            [System.ComponentModel.Description("Error while generating invoice.")]
            ErrorGenerateInvoice = 904,

            /// <summary>
            /// ResetPrepayBalanceError at 905 is the highest value in the enum.
            /// </summary>
            [System.ComponentModel.Description("An error occurred resetting the prepay balance.")]
            ResetPrepayBalanceError = 905,
        }
    }
}
