/*
 * Maps a row of the payments table to fields through DbField attributes and defines the enums that
 * those fields store: how the amount is entered, the drawer mode, the payment type, how the
 * payment combines with others, and the printout. IsValidAmount compares an amount with MinAmount
 * and MaxAmount and builds a translated message. When currency data is given, that message also
 * shows the limit converted into the other currency. The enums and field defaults have no
 * behaviour of their own; they only describe the stored payment.
 */
namespace QUAVORIX.Core.DataClasses
{
    using System;

    using QUAVORIX.Serialization.XMLs;
    using QUAVORIX.Translation;
    using QUAVORIX.Utilities;

    /// <summary>
    /// Payment method definition. Enum numeric values are stored in the database, so existing
    /// values must not be renumbered.
    /// </summary>
    [DbTable("payments")]
    [SerializationMap("DbPayment-b22bb99a-85a7-4974-a441-868e4dfea7d8")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPayment")]
    public class DbPayment
        : LocalDBClassBase
    {
        #region Constructors

        /// <summary>
        /// Does nothing itself; the field initializers supply the defaults, such as ID 0,
        /// KeepDefault printout, MultiplePayments and IsValid true.
        /// </summary>
        public DbPayment()
        {
        }

        #endregion
        #region Constants

        /// <summary>
        /// Values start at 1, so 0 is not a named member; AmountInput has no initializer, so a new
        /// object holds that unnamed 0 until it is loaded.
        /// </summary>
        [SerializationMap("DbPayment+AmountSpecification-cba3c69b-1b11-4c63-866e-2044df13fba3")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPayment+AmountSpecification")]
        public enum AmountSpecification
        {
            [Trl_T("Not paid")]
            NotPaid = 1,
            [Trl_T("Ask with default")]
            AskWithDefault = 2,
            [Trl_T("Ask without default")]
            AskWithoutDefault = 3,
            /// <summary>
            /// The members from here to the end carry no Trl_T attribute, unlike the three above.
            /// </summary>
            BlankDisplay = 4,
            CorrectValue = 5,
            Enter = 6,
            FixedTender = 7,
            None = 8,
            ScaleOnly = 9,
            TenderAsNeeded = 10
        }

        /// <summary>
        /// Two underlying values only, 1 and 2, carry more than one name; the last three members
        /// are aliases.
        /// </summary>
        [SerializationMap("DbPayment+PaymentDrawerModes-48732811-2344-47b5-ba4c-fe3edc748942")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPayment+PaymentDrawerModes")]
        public enum PaymentDrawerModes
        {
            Default = 0,
            ForceOpening = 1,
            DontOpen = 2,
            /// <summary>
            /// Aliases share a value with an earlier member, so a stored 1 or 2 cannot tell which
            /// name was used, and Enum.ToString does not define which of the shared names it
            /// returns.
            /// </summary>
            AlwaysOpen = ForceOpening,
            DontOpenDrawer = DontOpen,
            NoOpen = DontOpen
        }

        /// <summary>
        /// Values 1 to 8 carry display text; 9 to 23 do not; every member from CASH onward reuses
        /// one of the first eight values.
        /// </summary>
        [SerializationMap("DbPayment+PaymentType-7f7fd987-aafc-45b9-9855-a9dbf3b6eb73")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPayment+PaymentType")]
        public enum PaymentType
        {
            [Trl_T("Cash")]
            Cash = 1,
            [Trl_T("Customer card")]
            CustomerCard = 2,
            [Trl_T("Credit card")]
            CreditCard = 3,
            [Trl_T("Voucher")]
            Voucher = 4,
            [Trl_T("Cheque")]
            Cheque = 5,
            [Trl_T("Debitor")]
            Debitor = 6,
            [Trl_T("Subsidy")]
            Subsidy = 7,
            [Trl_T("Digital")]
            Digital = 8,
            BuyVouchers = 9,
            Card = 10,
            Countess = 11,
            Credit = 12,
            Currency = 13,
            CustomPay = 14,
            Deposit = 15,
            KindOfCashPayment = 16,
            Manual = 17,
            Movements = 18,
            None = 19,
            Normal = 20,
            Other = 21,
            Prepayment = 22,
            StornoAllowed = 23,
            /// <summary>
            /// Name lookup in Enum.Parse is case-sensitive by default, so these upper-case and
            /// plural spellings exist as separate names; DEBTOR, Debitors and Debitor all resolve
            /// to 6.
            /// </summary>
            CASH = Cash,
            CREDITCARD = CreditCard,
            CUSTOMER = CustomerCard,
            Cheques = Cheque,
            DEBTOR = Debitor,
            Debitors = Debitor,
            DIGITAL = Digital,
            SUBSIDY = Subsidy,
            VOUCHER = Voucher,
        }

        /// <summary>
        /// Values 0 to 4 are distinct; the last two names reuse 1 and 2.
        /// </summary>
        [SerializationMap("DbPayment+PaymentUseModes-c6cb7a47-cfbc-45c6-b803-c40688076072")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPayment+PaymentUseModes")]
        public enum PaymentUseModes
        {
            // allowed for all
            [Trl_T("Multiple payments")]
            MultiplePayments = 0,
            // not allowed for two paid payments
            [Trl_T("One per transaction")]
            OnePerTransaction = 1,
            // no other payments allowed
            [Trl_T("No other payments")]
            NoOtherPayments = 2,
            /// <summary>
            /// ExcludePayments and PaymentWithoutPositiveBalance add new values 3 and 4 without
            /// display text.
            /// </summary>
            ExcludePayments = 3,
            PaymentWithoutPositiveBalance = 4,
            UseOnlyOne = OnePerTransaction,
            UsedAloneOnly = NoOtherPayments
        }

        /// <summary>
        /// Several spellings map to one stored value: Bill, BILL and bill all equal 2.
        /// </summary>
        [SerializationMap("DbPayment+PrintoutType-bdb3d6cb-8e40-4711-98d6-786e1d6c021d")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbPayment+PrintoutType")]
        public enum PrintoutType
        {
            [Trl_T("Keep default")]
            KeepDefault = 0,
            [Trl_T("No printout")]
            NoPrintout = 1,
            [Trl_T("Bill")]
            Bill = 2,
            [Trl_T("Receipt")]
            Receipt = 3,
            [Trl_T("Invoice")]
            Invoice = 4,
            /// <summary>
            /// These three values carry no display text and have no aliases.
            /// </summary>
            SlipRG = 5,
            SlipRS = 6,
            itcert = 7,
            BILL = Bill,
            bill = Bill,
            INVOICE = Invoice,
            invoice = Invoice,
            RECEIPT = Receipt,
            receipt = Receipt,
            KEEP_DEFAULT = KeepDefault,
            /// <summary>
            /// None and none alias NoPrintout (1), not KeepDefault (0).
            /// </summary>
            None = NoPrintout,
            none = NoPrintout
        }

        #endregion

        #region Members

        [DbField("id")]
        public int ID = 0;
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code = null;
        [DbField("description")]
        public string Description = null;
        [DbField("notes1")]
        public string Notes = null;
        [DbField("printout_type")]
        public PrintoutType Printer = PrintoutType.KeepDefault;
        /// <summary>
        /// No initializer, so a new object holds 0, which is not a named PaymentType.
        /// </summary>
        [DbField("payment_type")]
        public PaymentType Type;
        [DbField("amount_input")]
        public AmountSpecification AmountInput;
        [DbField("overtendering_allowed")]
        public bool OvertenderingAllowed;
        [DbField("ask_signature")]
        public bool AskSignature = false;
        [DbField("comment_required")]
        public bool CommentRequired = false;
        [DbField("causal_required")]
        public bool CausalRequired = false;
        [DbField("payment_use_mode")]
        public PaymentUseModes UseMode = PaymentUseModes.MultiplePayments;
        [DbField("open_drawer")]
        public PaymentDrawerModes OpenDrawer = PaymentDrawerModes.Default;
        [DbField("authorization_immediate")]
        public bool AuthorizationImmediate = false;
        [DbField("is_valid")]
        public bool IsValid = true;
        /// <summary>
        /// A null column reads back as 0, not as the decimal.MaxValue default, so a row with a null
        /// max_amount rejects any amount other than zero.
        /// </summary>
        [DbField("max_amount", Nullable = true, NullValue = 0)]
        public decimal MaxAmount = decimal.MaxValue;
        /// <summary>
        /// The defaults make the limits open only for objects that were never loaded with a value.
        /// </summary>
        [DbField("min_amount", Nullable = true, NullValue = 0)]
        public decimal MinAmount = decimal.MinValue;
        [DbField("is_vat_exempted")]
        public bool IsVATExempted = false;
        /// <summary>Name of the image the till shows for the payment (the prepay rules look for "logo_PSDKASSA").</summary>
        [DbField("payment_type_graphics", Nullable = true)]
        public string PaymentTypeGraphics;

        #endregion

        #region Functions

        /// <summary>
        /// The comparison uses the absolute amount, so refunds (negative amounts) are limited like
        /// sales. suggestedAbsoluteAmount is the violated limit as a positive value.
        /// </summary>
        public bool IsValidAmount(decimal amountToCheck, string systemCurrencyLabel, DbCurrency otherCurrencyData, out string errorMessage, out decimal? suggestedAbsoluteAmount)
        {
            // Both outputs start null, so an amount inside the limits returns with no message and
            // no suggested amount.
            errorMessage = null;
            suggestedAbsoluteAmount = null;
            // The maximum is tested first, so if both limits could be broken only the maximum is
            // reported. Example: MaxAmount 500 and amount -600 gives Math.Abs 600 > 500, a failure
            // with suggestion 500.
            if (Math.Abs(amountToCheck) > this.MaxAmount)
            {
                suggestedAbsoluteAmount = this.MaxAmount;
                // With currency data the system-currency limit is divided by ChangeRatio and
                // rounded up with RoundFactor. Example: MaxAmount 100 and ChangeRatio 2 give 50
                // before rounding, shown beside 100 and systemCurrencyLabel. Without currency
                // data, {0:C} formats with the current culture's currency.
                errorMessage = otherCurrencyData != null
                        ? Trl.T(
                        "The maximum amount for this currency is {0:N} (Code {1}-{2})\nThat correspond to {3:N} {4}",
                        Util.Round(this.MaxAmount / otherCurrencyData.ChangeRatio, otherCurrencyData.RoundFactor, Util.RoundingMethod.AlwaysRoundUp),
                        otherCurrencyData.Code,
                        otherCurrencyData.Description,
                        this.MaxAmount,
                        systemCurrencyLabel)
                        : Trl.T("The maximum amount for this payment is {0:C}", MaxAmount);
            }
            else if (Math.Abs(amountToCheck) < this.MinAmount)
            {
                // Example: MinAmount 5 and amount -3 gives Math.Abs 3 < 5, so the check fails and
                // the suggested amount is 5. The decimal.MinValue default never fails here,
                // because an absolute value is never negative.
                suggestedAbsoluteAmount = this.MinAmount;
                // Builds the same two message forms as the maximum branch, with MinAmount in place
                // of MaxAmount.
                errorMessage =
                    otherCurrencyData != null
                        ? Trl.T(
                            "The minimum amount for this currency is {0:N} (Code {1}-{2})\nThat correspond to {3:N} {4}",
                            Util.Round(this.MinAmount / otherCurrencyData.ChangeRatio, otherCurrencyData.RoundFactor, Util.RoundingMethod.AlwaysRoundUp),
                            otherCurrencyData.Code,
                            otherCurrencyData.Description,
                            this.MinAmount,
                            systemCurrencyLabel)
                        : Trl.T("The minimum amount for this payment is {0:C}", this.MinAmount);
            }

            // Valid exactly when no limit produced a message.
            return string.IsNullOrEmpty(errorMessage);
        }

        #endregion
    }
}
