/*
 * Holds one regions row: code, owner region, currency and number, date and time formats, rounding,
 * special-purpose article IDs and retention day counts. Many columns are nullable, and each one
 * declares through NullValue which in-memory value a database null becomes. Several fields also
 * have initializers, which hold only for objects that have not been loaded.
 */
using System;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Rappresenta la tabella Regioni del database
    /// </summary>
    [Serializable]
    [DbTable("regions")]
    [QUAVORIX.Serialization.XMLs.SerializationMap("DbRegion-4de52d8e-a6b9-480c-aae6-1f8095b84e2c")]
    [QUAVORIX.Serialization.XMLs.SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbRegion")]
    public class DbRegion : LocalDBClassBase
    {
        [QUAVORIX.Serialization.XMLs.SerializationMap("DbRegion+PayDifferenceArticleVATFreeMode-30002a92-03f8-4265-8d91-88c24590fdc2")]
        [QUAVORIX.Serialization.XMLs.SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbRegion+PayDifferenceArticleVATFreeMode")]
        public enum PayDifferenceArticleVATFreeMode
        {
            /// <summary>
            /// Use the default that is the values in "Magazzino e IVA"
            /// </summary>
            UseDefault = 1,
            VATFree = 2,
            NotVATFree = 3,
            /// <summary>
            /// NoVat and WithVat are aliases of VATFree and NotVATFree, so a stored 2 or 3 can be
            /// read by either name.
            /// </summary>
            NoVat = VATFree,
            WithVat = NotVATFree
        }

        [DbField("id")]
        public int ID;

        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;

        [DbField("description")]
        public string Description;

        /// <summary>
        /// A null owner_region_id reads as 0, so code checks for no owner with zero rather than
        /// null.
        /// </summary>
        [DbField("owner_region_id", Nullable = true, NullValue = 0)]
        public int OwnerRegionID;

        [DbField("local_currency_description")]
        public string SystemCurrency;

        [DbField("local_currency_symbol")]
        public string CurrencySymbol;

        /// <summary>
        /// A null column becomes DisplayCurrencyMode.NotDefined.
        /// </summary>
        [DbField("display_currency_symbol", Nullable = true, NullValue = DisplayCurrencyMode.NotDefined)]
        public DisplayCurrencyMode DisplayCurrency;

        [DbField("state")]
        public int State;

        /// <summary>
        /// -1 serves as both the null mapping and the initializer, so -1 marks "not set" here, as
        /// it does for RoundFactor, OptionalDecimals and PayRoundFactor.
        /// </summary>
        [DbField("num_decimals", Nullable = true, NullValue = -1)]
        public int NumDecimals = -1;

        [DbField("decimal_separator")]
        public string DecimalSeparator;

        [DbField("thousand_separator")]
        public string ThousandSeparator;

        /// <summary>
        /// A null date_format reads as the DateFormats value 0; time_format is mapped the same way.
        /// </summary>
        [DbField("date_format", Nullable = true, NullValue = 0)]
        public DbSystemParameters.DateFormats DateFormat;

        [DbField("date_separator")]
        public string DateSeparator;

        [DbField("time_format", Nullable = true, NullValue = 0)]
        public DbSystemParameters.TimeFormats TimeFormat;

        [DbField("time_separator")]
        public string TimeSeparator;

        /// <summary>
        /// PayDifferenceArticleId, PayDifferenceDiscountId, KeyboardLayoutId and CashbackPaymentId
        /// fold null into 0, unlike the int? IDs further down, which keep null.
        /// </summary>
        [DbField("pay_difference_article_id", Nullable = true, NullValue = 0)]
        public int PayDifferenceArticleId;

        [DbField("pay_diff_article_vat_mode")]
        public PayDifferenceArticleVATFreeMode PayDifferenceArticleVATMode;

        [DbField("pay_difference_discount_id", Nullable = true, NullValue = 0)]
        public int PayDifferenceDiscountId;

        [DbField("keyboardlayout2_id", Nullable = true, NullValue = 0)]
        public int KeyboardLayoutId;

        [DbField("timezone")]
        public string TimeZoneID;

        [DbField("cashback_payment_id", Nullable = true, NullValue = 0)]
        public int CashbackPaymentId;

        [DbField("round_factor", Nullable = true, NullValue = -1)]
        public decimal RoundFactor = -1;

        /// <summary>
        /// This and the later int? and bool? fields map a null column to null rather than to a
        /// sentinel value.
        /// </summary>
        [DbField("printout_data_days", Nullable = true, NullValue = null)]
        public int? PrintoutDataDays = null;

        /// <summary>
        /// Defaults to CountryCodes.Default and declares no null mapping.
        /// </summary>
        [DbField("country")]
        public DbSystemParameters.CountryCodes Country = DbSystemParameters.CountryCodes.Default;

        [DbField("optional_decimals", Nullable = true, NullValue = -1)]
        public int OptionalDecimals = -1;

        //INFO: direct conversion: local = number * ratio_numerator / ratio_denumemerator;
        //INFO: inverse conversion: number = local * ratio_numerator / ratio_denumemerator;
        [DbField("currency_ratio_numerator")]
        public decimal CurrencyRatioNumerator = 1;

        /// <summary>
        /// Example with the formula above: numerator 3, denominator 2 and number 10 give local 10 ×
        /// 3 / 2 = 15. The defaults of 1 and 1 leave amounts unchanged.
        /// </summary>
        [DbField("currency_ratio_denumerator")]
        public decimal CurrencyRatioDenumerator = 1;

        /// <summary>
        /// Mathematical is the initializer; the column declares no null mapping.
        /// </summary>
        [DbField("pay_rounding_method")]
        public DbSystemParameters.RoundingMethod PayRoundingMethod = DbSystemParameters.RoundingMethod.Mathematical;

        [DbField("pay_round_factor", Nullable = true, NullValue = -1)]
        public decimal PayRoundFactor = -1;

        [DbField("price_change_by_bookdate", Nullable = true, NullValue = null)]
        public bool? PriceChangeByBookkeepingDate = null;

        [DbField("partial_reversal_multishop", Nullable = true, NullValue = null)]
        public bool? DeleteAndResumeMultishop = null;

        /// <summary>
        /// The initializers 180, 90 and 7 hold only for objects not loaded. A null column sets
        /// JournalDays, TransactionDays and TraceDays to null, not to these numbers.
        /// </summary>
        [DbField("journal_days", Nullable = true, NullValue = null)]
        public int? JournalDays = 180;

        [DbField("transaction_days", Nullable = true, NullValue = null)]
        public int? TransactionDays = 90;

        [DbField("trace_days", Nullable = true, NullValue = null)]
        public int? TraceDays = 7;

        [DbField("save_serialized_trans", Nullable = true, NullValue = null)]
        public bool? SaveSerializedTrans = null;

        [DbField("voucher_difference_article_id", Nullable = true, NullValue = null)]
        public int? VoucherDifferenceArticleID = null;

        [DbField("incomplete_menu_article_id", Nullable = true, NullValue = null)]
        public int? IncompleteMenuArticleID = null;

        [DbField("expense_note_article_id", Nullable = true, NullValue = null)]
        public int? ExpenseNoteArticleID = null;

        [DbField("voucher_invoice_vat_id", Nullable = true, NullValue = null)]
        public int? VoucherInvoiceVatID = null;


    }
}
