using System;
using QUAVORIX.Translation;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;

namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Represent the Database's record of the same name.
    /// </summary>
    [SerializationMap("DbShop-fd4e8934-a295-4a4f-af68-6067687d5356")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShop")]
    [DbTable("shops")]
    public class DbShop : LocalDBClassBase
    {
        #region Nested types
        /// <summary>
        /// Stored as the enum's integer value, so Ask must stay 0; reordering or inserting members
        /// changes the meaning of rows already saved.
        /// </summary>
        [SerializationMap("DbShop+YesAskNo-c699e4ef-b484-4bc4-957a-b9454465d93c")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShop+YesAskNo")]
        public enum YesAskNo
        {
            /// <summary>
            /// Ask is the zero value, so a record that never set this field behaves as Ask.
            /// </summary>
            [Trl_T("Ask")]
            Ask = 0,
            [Trl_T("Yes")]
            Yes,
            [Trl_T("No")]
            No
        }

        /// <summary>
        /// Persisted by integer value: NoService is 0 and the rest follow in order (CalculateOnNet
        /// 1 … VariableSupplement 4), so new members belong at the end.
        /// </summary>
        [SerializationMap("DbShop+ServiceTypes-57f74e70-04ff-4429-8395-6ea6d99ebc11")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShop+ServiceTypes")]
        public enum ServiceTypes : int
        {
            NoService = 0,
            CalculateOnNet,
            CalculateOnGross,
            FixedSupplement,
            VariableSupplement,
            Alcoholic = 5,
            EmbeddedServiceInHTSC = 6,
            ExtraHTSC = 7,
            Normal = 8,
            Service = 9,
            ServiceAmount = 10,
            ServiceAmountEditable = 11,
            SupplementArticle = 12,
            SupplementArticleFlatPercentX = 13,
            Tip = 14,
            absoluteAmount = 15,
            percent = 16,
            Percentage = percent
        }

        /// <summary>
        /// The explicit values are what the prepay_article_mode column holds; keep them fixed when
        /// adding modes.
        /// </summary>
        [SerializationMap("DbShop+PrepayArticleModes-599f7e13-8695-421a-8ac5-504c8b10b10d")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShop+PrepayArticleModes")]
        public enum PrepayArticleModes : int
        {
            EqualAndBelowVAT = 0,
            WithException = 1,
            ApplyExemptedArticleVat = 2,
            FollowShopVATIfBelowLimit = 3,
            ForAllExceptFree = 4,
            ForPayable = 5
        }

        /// <summary>
        /// Describe the different behaviours available for the shop drawer.
        /// </summary>
        [SerializationMap("DbShop+DrawerCashCountModes-6f0bf29b-182a-48b2-bbc2-89d859e79562")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbShop+DrawerCashCountModes")]
        public enum DrawerCashCountModes : int
        {
            /// <summary>
            /// The system must display every banknote and coin, working like the denomination buttons count mode.
            /// </summary>
            Detailed = 0,

            /// <summary>
            /// The system only must display a text field which the operator will type the cash amount as
            /// indicated in the CashCountTypingMode field - decimal or integer. He can also type the integer amount
            /// of cents, if the selected mode is decimal, and the system will convert it to decimal format.
            /// </summary>
            OnlyAdded = 1,

            /// <summary>
            /// Like the OnlyAdded mode, but the operator is allowed to select the mode, to allow
            /// a choice between faster counting of integral amounts and more precise decimal numbers.
            /// </summary>
            Choose = 2,
            Coins = 3,
            DirectTotal = 4,
            NOTES = 5,
            NOTES_PLUS_TOTAL = 6,
            Notes = 7,
            OnlyNotesAndCoins = 8,
            TOTAL = 9,
            OnlyDetailed = Detailed,
            OnlyFixedAmount = OnlyAdded,
            DetailedOrFixedAmount = Choose,
            Select = Choose
        }
        #endregion

        /// <summary>
        /// The code cannot be changed as it's also used to generate invoice numbers.
        /// So we keep partially the old length of the code which began at 3 digits and should remain unique.
        /// Also the idFactor for encoding vouchers has to start after this 1000.
        /// </summary>
        [DbField("id")]
        public int ID;

        /// <summary>
        /// The code is padded to 4 spaces.
        /// You cannot use it for 5 numerical digits.
        /// </summary>
        [DbField("code", IsUniqueKeyMember = true)]
        public string Code;

        /// <summary>
        /// Number of retries allowed for the drawer count; stored as a plain integer with no range
        /// enforced here.
        /// </summary>
        [DbField("drawer_count_retries")]
        public int DrawerCountRetries;

        [DbField("description")]
        public string Description;

        [DbField("notes1", Nullable = true)]
        public string Notes1;

        [DbField("notes2", Nullable = true)]
        public string Notes2;

        [DbField("address", Nullable = true)]
        public string Address;

        /// <summary>
        /// Column-name constants must match the DbField names they sit next to; change both
        /// together.
        /// </summary>
        public const string FldNameAddress = "address";
        [DbField("zip_code", Nullable = true)]
        public string ZipCode;

        public const string FldNameZipCode = "zip_code";
        [DbField("city", Nullable = true)]
        public string City;

        public const string FldNameCity = "city";
        [DbField("country", Nullable = true)]
        public string Country;

        public const string FldNameCountry = "country";
        [DbField("is_open")]
        public bool IsOpen;

        /// <summary>
        /// Set automatically to the next 15 minutes (900 seconds) each time a new shift is opened.
        /// </summary>
        [DbField("end_of_day_offset")]
        public double EndOfDayOffset;

        /// <summary>
        /// Primary and secondary closing types are independent; the 24-hour interval, alert, reopen
        /// and force settings apply when either one is the 24-hour type.
        /// </summary>
        [DbField("primary_closing_type")]
        public DbShift.ClosingType PrimaryShiftType;

        [DbField("secondary_closing_type")]
        public DbShift.ClosingType SecondaryShiftType;

        /// <summary>
        /// Controls the interval of 24h closing if the PrimaryShiftType or the SecondaryShiftType is 24hours.
        /// </summary>
        [DbField("interval_24hours_closing")]
        public int MinInterval24HoursClosing;

        /// <summary>
        /// Specify the number of minutes BEFORE the hour specified by the "interval_24hours_closing" field.
        /// When this alarm fires, the system will advise the operator that the next scheduled 24hours closing
        /// is about to start.
        /// 0 = no alarm.
        /// </summary>
        [DbField("alert_24hours_closing")]
        public int Alert24HoursClosing;

        /// <summary>
        /// Specify the number of minutes AFTER the hour specified by the "interval_24hours_closing" field.
        /// When this sudden death period expires, the system will automatically close the shift:
        /// a new shift will start and the invoices printer will print a Z closing for the
        /// previous one, even if the operator did not take action.
        /// If the operator takes control and is still performing a closing operation, the
        /// system gives him more time to finish the job before the sudden death.
        /// </summary>
        [DbField("reopen_24hours_closing")]
        public int Reopen24HoursClosing;

        /// <summary>
        /// Specify the number of minutes AFTER the hour specified by the "interval_24hours_closing" field.
        /// When this alarm fires, the system will:
        /// * If the operator is performing a closing operation, remove him and close the shift. He'll be back with the
        /// next operator;
        /// * If the operator is working with the front-end, the system will close the shift;
        /// * If the manager is working with the backoffice, the system will not take any action instead of closing
        ///   the shift.
        /// </summary>
        [DbField("force_24hours_closing")]
        public int Force24HoursClosing;

        /// <summary>
        /// Defaults to Ask, the zero member, so a new record asks before allowing a closing without
        /// network.
        /// </summary>
        [DbField("allow_no_network_closings", Nullable = false)]
        public YesAskNo NoNetworkClosings = YesAskNo.Ask;

        /// <summary>
        /// Specify what time frame will be taken to calculate the number of unregistered closings in order to
        /// determine if the user can or cannot do that operation.
        /// </summary>
        [DbField("operator_closings_period")]
        public DbSubsidy.ScalingPeriod OperatorClosingsPeriod;

        /// <summary>
        /// Discount ID for cash revaluation.
        /// </summary>
        [DbField("prepay_cash_reval_id", Nullable = true, NullValue = 0)]
        public int PrepayCashRevaluationDiscountID;

        /// <summary>
        /// Discount ID for voucher revaluation.
        /// </summary>
        [DbField("prepay_voucher_reval_id", Nullable = true, NullValue = 0)]
        public int PrepayVoucherRevaluationDiscountID;

        /// <summary>
        /// Discount ID for credit card revaluation.
        /// </summary>
        [DbField("prepay_credit_card_reval_id", Nullable = true, NullValue = 0)]
        public int PrepayCreditCardRevaluationDiscountID;

        /// <summary>
        /// VAT ID for prepayment transactions.
        /// </summary>
        [DbField("prepay_vat_id", Nullable = true, NullValue = 0)]
        public int PrepayVatID;

        /// <summary>
        /// Required location reference; unlike the optional IDs here it has no NullValue, so no 0
        /// sentinel mapping applies.
        /// </summary>
        [DbField("location_id")]
        public int LocationID;

        /// <summary>
        /// Display the operators' drawer details.
        /// </summary>
        [DbField("drawer_creditcards_details")]
        public bool DrawerCreditCardsDetails = false;

        /// <summary>
        /// Display cheques' total in the operators' drawer and allow the user to enter the amount instead
        /// of the quantity for each cheque type.
        /// </summary>
        [DbField("drawer_cheques_details")]
        public bool DrawerChequesDetails = false;

        /// <summary>
        /// Enable the filter by payment method.
        /// </summary>
        [DbField("drawer_filter_payments")]
        public bool DrawerFilterPayments = false;

        /// <summary>
        /// How the cash operators count should behave.
        /// </summary>
        [DbField("drawer_cash_mode")]
        public DrawerCashCountModes DrawerCashCountMode;

        /// <summary>
        /// Indicates if the user must fetch the final drawer count.
        /// </summary>
        [DbField("final_drawer_count_mandatory")]
        public bool FinalDrawerCountMandatory;

        /// <summary>
        /// Indicates if the user must fetch the initial drawer count.
        /// </summary>
        [DbField("initial_drawer_count_mandatory")]
        public bool InitialDrawerCountMandatory;

        /// <summary>
        /// Template to use for printing Drawer count. If empty, defaults to "Drawer_Count".
        /// </summary>
        [DbField("drawer_count_template_id", Nullable = true, NullValue = 0)]
        public int DrawerCountTemplateID;

        /// <summary>
        /// Template to use for printing Drawer count logs. If empty, defaults to "Drawer_CountLog".
        /// </summary>
        [DbField("drawer_journal_template_id", Nullable = true, NullValue = 0)]
        public int DrawerCountJournalTemplateID;

        /// <summary>
        /// Defines how the service should apply for this shop.
        /// </summary>
        [DbField("service_type")]
        public ServiceTypes ServiceType = ServiceTypes.NoService;

        /// <summary>
        /// Supplement Article ID.
        /// </summary>
        [DbField("cover_article_id", Nullable = true, NullValue = 0)]
        public int CoverArticleID;

        /// <summary>
        /// Whether one operator may be logged in on several sessions at once.
        /// </summary>
        [DbField("operator_multiple_login")]
        public bool OperatorMultipleLogin;

        [DbField("approve_price_change")]
        public bool ApprovePriceChange;

        [DbField("p2p_protocol_type")]
        public P2PProtocolType P2PProtocolType;

        [DbField("use_p2p_static_addresses")]
        public bool UseP2PStaticAddresses;

        [DbField("mobile_devices_send_db")]
        public bool MobiledevicesSendDB;

        /// <summary>
        /// Nullable int, so a missing timeout is kept as null rather than mapped to 0.
        /// </summary>
        [DbField("tcp_connection_timeout")]
        public int? TCPConnectionTimeout;

        /// <summary>
        /// Enables local db for articles and if > 0, defines the retention period with a positive integer (number of days).
        /// </summary>
        [DbField("partial_localdb_art_days", Nullable = true, NullValue = 0)]
        public int PartialLocalDBArticleDays = 0;

        /// <summary>
        /// Is LocalDBArticles enabled.
        /// </summary>
        public bool PartialLocalDBArticles => PartialLocalDBArticleDays > 0;

        /// <summary>
        /// Enables local db for customers and defines the retention period with a positive integer (number of days).
        /// </summary>
        [DbField("partial_localdb_cust_days", Nullable = true, NullValue = 0)]
        public int PartialLocalDBCustomerDays = 0;

        /// <summary>
        /// Customers' local db is enabled only by a positive day count; 0 or a negative value
        /// counts as disabled.
        /// </summary>
        public bool PartialLocalDBCustomers => PartialLocalDBCustomerDays > 0;

        [DbField("print_transaction_barcode")]
        public bool PrintTransactionBarcode;

        /// <summary>
        /// A null column is read as -1, which is also the field default; callers must treat -1 as a
        /// sentinel rather than as a real cash limit.
        /// </summary>
        [DbField("max_cash_difference", Nullable = true, NullValue = -1)]
        public decimal MaxCashDifference = -1;

        /// <summary>
        /// If the article does not have a VAT ID, this VAT ID will be used to calculate values.
        /// </summary>
        [DbField("default_vat_id", Nullable = true, NullValue = 0)]
        public int DefaultVatID;

        /// <summary>
        /// Custom seed for tomorrow numbers (for cards creation before the shop day begins)
        /// </summary>
        [DbField("card_advanced_generation")]
        public bool CardAdvancedGeneration;

        [DbField("deny_modification_template")]
        public bool DenyModificationTemplate;

        /// <summary>
        /// Stored as an int even though the name reads like a flag; values beyond 0/1 are kept as
        /// they are.
        /// </summary>
        [DbField("enable_images_reminders")]
        public int EnableImagesReminders;

        [DbField("dietary_disable_buttons")]
        public bool DietaryDisableButtons;

        /// <summary>
        /// If the article does not have a VAT ID, this VAT ID will be used to calculate values for a Prepay recharge.
        /// </summary>
        [DbField("prepay_recharge_vat_id", Nullable = true, NullValue = 0)]
        public int PrepayRechargeVatID = 0;

        /// <summary>
        /// VAT ID used for vouchers invoices.
        /// </summary>
        [DbField("voucher_invoice_vat_id", Nullable = true, NullValue = 0)]
        public int VoucherInvoiceVatId = 0;

        /// <summary>
        /// Indicates if Prepay articles are supposed to be exempted of VAT or to be assigned only to the configured VAT.
        /// </summary>
        [DbField("prepay_article_mode")]
        public PrepayArticleModes VATExemptionMode = PrepayArticleModes.EqualAndBelowVAT;

        /// <summary>
        /// If this article is specified, the prepayments Vat posting won't be done directly.
        /// Instead, this article will be used to do things smarter.
        /// </summary>
        [DbField("prepay_vatcoll_article_id", Nullable = true, NullValue = 0)]
        public int PrecollectedPrepaymentArticleId = 0;

        /// <summary>
        /// How a voucher's leftover difference is handled when recharging.
        /// </summary>
        [DbField("voucher_diff_recharge")]
        public VoucherDifferenceRecharge VoucherDifferenceBehaviour;

        /// <summary>
        /// If no article of the invoice is supposed to have no VAT, and this value is not 0,
        /// this VAT will be used for the invoice and the exemption article will be used.
        /// </summary>
        [DbField("prepay_article_vat_id", Nullable = true, NullValue = 0)]
        public int VATExemptionID;

        /// <summary>
        /// Prepayment VAT exemption Article ID. Obsolete.
        /// </summary>
        [Obsolete("ExemptedArticleVatID is deprecated, please use VATExemptionID instead.", true)]
        public int ExemptedArticleVatID
        {
            // Plain alias of VATExemptionID; the Obsolete error flag stops new code compiling
            // against it while both names refer to the same value.
            get { return VATExemptionID; }
            set { VATExemptionID = value; }
        }

        /// <summary>
        /// VAT exemption prioritiy for invoice. When possible, the system will replace an existing Prepay article
        /// and will use VAT assigned to it instead of VATExemptionID.
        /// </summary>
        [DbField("vat_exemption_priority")]
        public VatSuspensionPriority VATExemptionPriority;

        /// <summary>
        /// A null column maps to 0, meaning no VAT ID is set for voucher balance prepayments.
        /// </summary>
        [DbField("voucher_balance_vat_id", Nullable = true, NullValue = 0)]
        public int VoucherBalancePrepayVatId = 0;

        /// <summary>
        /// Specify the hour of day in seconds when the operator must execute the cash flow task.
        /// </summary>
        [DbField("cashflow_time", Nullable = false)]
        public int CashFlowTime = 0;

        /// <summary>
        /// Specify the weekday when Cash Flow task should be scheduled for. If this property is not set, Cash Flow won't run on weekly basis.
        /// </summary>
        [DbField("cashflow_weekly_day", Nullable = true)]
        private int valueOfCashFlowWeeklyDay;

        /// <summary>
        /// Wraps the raw column in the Days type; a value read from the database is cast as is, so
        /// an out-of-range integer produces an undefined Days value rather than an error.
        /// </summary>
        public Days CashFlowWeeklyDay
        {
            get { return (Days) valueOfCashFlowWeeklyDay; }
            set { valueOfCashFlowWeeklyDay = (int) value; }
        }

        /// <summary>
        /// Specify the day when Cash Flow task should be scheduled for. If this property is not set, Cash Flow won't run on monthly basis.
        /// </summary>
        [DbField("cashflow_monthly_day", Nullable = true)]
        public int CashFlowMonthlyDay;

        /// <summary>
        /// Specify the day when Cash Flow task should be scheduled for. If this property is not set, Cash Flow won't run on annual basis.
        /// </summary>
        [DbField("cashflow_annual_day", Nullable = true)]
        public int CashFlowAnnualDay;

        /// <summary>
        /// Activate the Cash Flow engine.
        /// </summary>
        [DbField("cashflow_enabled")]
        public bool CashFlowEnabled = false;

        /// <summary>
        /// Specify the hour when the cash flow task should be ENABLED again.
        /// </summary>
        [DbField("cashflow_enable_time", Nullable = true)]
        public DateTime CashFlowEnabledTimestamp;

        /// <summary>
        /// Numeric form of Code, derived on each read, so it follows any change to Code.
        /// </summary>
        public int CodeNumeric => DataHelper.MapCodeToInteger(Code);

        /// <summary>
        /// Parameterless constructor needed so records can be created when loading and
        /// deserializing.
        /// </summary>
        public DbShop()
        {}
    }
}
