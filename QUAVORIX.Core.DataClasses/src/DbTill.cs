/*
 * Maps one row of the tills table onto public fields, with each DbField attribute naming the
 * column a field is read from and written to, and Nullable/NullValue pairs saying how a null
 * column is turned into a field value. A few fields carry no attribute and hold runtime-only
 * values next to the stored ones. The read-only properties compute their results from stored
 * fields (Code, TillType, ForcePricelevel, DefaultPricelevelID) on each access, so they need no
 * call order and keep no state of their own. The nested enums supply the types of several columns,
 * and each carries fixed serialization map keys like the class itself.
 */
using System;

using QUAVORIX.Utilities;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Translation;


namespace QUAVORIX.Core.DataClasses
{
    /// <summary>
    /// Row of the "tills" table; the serialization map key and the compatibility name must stay
    /// fixed so previously stored data keeps resolving to this class.
    /// </summary>
    [DbTable("tills")]
    [Serializable]
    [SerializationMap("DbTill-d4ee5bc0-04cc-41de-95d3-be5d64c156d2")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTill")]
    public class DbTill : LocalDBClassBase
    {
        // *** DATABASE FIELDS ***

        [DbField("id")]                                  public int        ID;
        /// <summary>
        /// Code and ShopId together form the unique key, so the same code may repeat across shops
        /// but not within one.
        /// </summary>
        [DbField("code",                IsUniqueKeyMember = true)]         public string     Code;
        /// <summary>
        /// Plain string column with no Nullable marking, so the empty-string mapping used for
        /// MacAddress does not apply to it.
        /// </summary>
        [DbField("description")]                         public string     Description;
        /// <summary>
        /// Second member of the unique key next to Code. It is not marked Nullable, so no 0-as-none
        /// mapping is declared for it, unlike the template and counter ids.
        /// </summary>
        [DbField("shop_id",             IsUniqueKeyMember = true)]         public int        ShopId;
        /// <summary>
        /// Header and footer text are separate columns, and neither has a NullValue substitution.
        /// </summary>
        [DbField("bill_header")]                         public string     BillHeader;
        [DbField("bill_footer")]                         public string     BillFooter;
        /// <summary>
        /// The column names say "closed", "sale" and "operator" while the field names say Init,
        /// Sale and User. Storage follows the attribute string, so a field can be renamed without
        /// touching the table, but the quoted column name cannot be changed.
        /// </summary>
        [DbField("display_customer_closed1")]            public string     DisplayCustInit1;
        [DbField("display_customer_closed2")]            public string     DisplayCustInit2;
        [DbField("display_customer_sale1")]              public string     DisplayCustSale1;
        [DbField("display_customer_sale2")]              public string     DisplayCustSale2;
        /// <summary>
        /// Operator-side pair, stored under display_operator_sale1 and display_operator_sale2.
        /// </summary>
        [DbField("display_operator_sale1")]              public string     DisplayUserSale1;
        [DbField("display_operator_sale2")]              public string     DisplayUserSale2;
        /// <summary>
        /// Holds a Types value. Because several Types names share a number, comparing against an
        /// alias such as Types.POS is the same test as comparing against TouchScreen.
        /// </summary>
        [DbField("till_type")]                           public Types      TillType;
        /// <summary>
        /// For this and the other Nullable fields with NullValue 0, a database null reads as 0 and
        /// 0 is written back as null, so 0 means "none" rather than a real id.
        /// </summary>
        [DbField("till_template_id", Nullable = true, NullValue = 0)]
                                                         public int        TillTemplateID;
        /// <summary>
        /// Follows the same 0-means-none convention as TillTemplateID above.
        /// </summary>
        [DbField("plugin_set_id",    Nullable = true, NullValue = 0)]
                                                         public int        PluginSetID;
        /// <summary>
        /// Single free-text column with no parsing or validation in this class.
        /// </summary>
        [DbField("text_parameters")]                     public string     TextParameters;
        /// <summary>Not stored: when this till last sent its transactions (MinValue: not yet).</summary>
                                                         public DateTime   LastTransmission;
        /// <summary>
        /// Not nullable, so 0 here is an ordinary stored value and not a "none" marker.
        /// </summary>
        [DbField("default_layer")]                       public int        DefaultLayer;
        /// <summary>
        /// A new instance starts at OnStartup (0), the first member of DefaultLayerReturnModes,
        /// because the field has no initializer.
        /// </summary>
        [DbField("default_layer_return")]                public DefaultLayerReturnModes DefaultLayerReturn;
        [DbField("default_pricelevel_id", Nullable = true, NullValue = 0)]
                                                         public int        DefaultPricelevelID;
        /// <summary>
        /// Stored under no_drawer. The field name adds "Check", so search by the column string when
        /// tracing it in the database.
        /// </summary>
        [DbField("no_drawer")]                           public bool       NoDrawerCheck;
        /// <summary>
        /// Starts at CodeAndPassword (0) on a new instance because there is no initializer.
        /// </summary>
        [DbField("login_mode")]                          public LoginModes LoginMode;
        [DbField("fast_logout")]                         public bool       FastLogout;
        [DbField("no_subsidies")]                        public bool       NoSubsidies;
        [DbField("suspend_operator")]                    public bool       SuspendOperator;
        [DbField("dump_transaction")]                    public bool       DumpTransaction;
        [DbField("dump_closing")]                        public bool       DumpClosing;
        /// <summary>
        /// Stored in the inactivity_timeout column even though the field is called
        /// ReconnectInterval. Keep the attribute string when renaming either side.
        /// </summary>
        [DbField("inactivity_timeout")]                  public int        ReconnectInterval;
        /// <summary>
        /// The three timeouts below are plain ints with matching column names, and this class
        /// applies no range check to any of them.
        /// </summary>
        [DbField("logout_timeout")]                      public int        LogoutTimeout;
        [DbField("pause_timeout")]                       public int        PauseTimeout;
        [DbField("total_timeout")]                       public int        TotalTimeout;
        /// <summary>
        /// A null column maps to -1 here, while a new instance starts at 999999.99, so code reading
        /// this field has to handle -1 as well as the default.
        /// </summary>
        [DbField("max_line_amount",  Nullable = true, NullValue = -1)]
                                                         public decimal    MaxLineAmount       = 999999.99M;
        /// <summary>
        /// Four amount slots and four prepay slots are kept as separate numbered columns, not as a
        /// collection. Adding a fifth slot means adding both a field and a column.
        /// </summary>
        [DbField("amount_value1")]                       public int        AmountValue1;
        [DbField("amount_value2")]                       public int        AmountValue2;
        [DbField("amount_value3")]                       public int        AmountValue3;
        [DbField("amount_value4")]                       public int        AmountValue4;
        [DbField("prepay_value1")]                       public int        PrepayValue1;
        [DbField("prepay_value2")]                       public int        PrepayValue2;
        [DbField("prepay_value3")]                       public int        PrepayValue3;
        [DbField("prepay_value4")]                       public int        PrepayValue4;
        /// <summary>
        /// Three independent flags, one each for articles, transactions and cards. This class does
        /// not tie them together.
        /// </summary>
        [DbField("local_db_articles")]                   public bool       LocalDbArt;
        [DbField("local_db_transactions")]               public bool       LocalDbTrans;
        [DbField("local_db_cards")]                      public bool       LocalDbCard;
        /// <summary>
        /// Stored under p2p_database_minutes, a column name that shares no words with
        /// MaxDatabaseAge.
        /// </summary>
        [DbField("p2p_database_minutes")]                public int        MaxDatabaseAge;
        /// <summary>
        /// This block of template and counter ids all use NullValue 0, so a till with no bill
        /// template holds 0.
        /// </summary>
        [DbField("bill_template_id",           Nullable = true, NullValue = 0)]
                                                         public int        BillTemplateID;
        [DbField("fiscal_template_id",         Nullable = true, NullValue = 0)]
                                                         public int        FiscalBillTemplateID;
        /// <summary>
        /// Invoice template and invoice counter are separate ids, so either can be set without the
        /// other.
        /// </summary>
        [DbField("invoice_template_id",        Nullable = true, NullValue = 0)]
                                                         public int        InvoiceTemplateID;
        [DbField("invoice_counter_id",         Nullable = true, NullValue = 0)]
                                                         public int        InvoiceCounterID;
        [DbField("receipt_template_id",        Nullable = true, NullValue = 0)]
                                                         public int        ReceiptTemplateID;
        [DbField("receipt_counter_id",         Nullable = true, NullValue = 0)]
                                                         public int        ReceiptCounterID;
        /// <summary>
        /// Counter id that has no paired template field in this class.
        /// </summary>
        [DbField("production_centers_counter_id", Nullable = true, NullValue = 0)]
                                                         public int        ProductionCentersCounterID;
        [DbField("journal_template_id",        Nullable = true, NullValue = 0)]
                                                         public int        JournalTemplateID;
        [DbField("job_template_id",            Nullable = true, NullValue = 0)]
                                                         public int        JobTemplateID;
        /// <summary>
        /// Plain bool column, false on a new instance.
        /// </summary>
        [DbField("printout_mandatory")]                  public bool       PrintoutMandatory;
        [DbField("print_joined")]                        public bool       PrintJoined;
        /// <summary>
        /// -1 stands for a null column and is also the initial value, so a new till carries "not
        /// set" rather than zero guests.
        /// </summary>
        [DbField("default_guests_num",         Nullable = true, NullValue = -1)]
                                                         public int        DefaultGuestNum     = -1;
        /// <summary>
        /// The field Notes maps to the column notes1.
        /// </summary>
        [DbField("notes1")]                              public string     Notes;
        /// <summary>
        /// ShowTablesForm and ForceTableUsage are stored independently, and nothing in this class
        /// stops ForceTableUsage being true while ShowTablesForm is false.
        /// </summary>
        [DbField("show_tables_form")]                    public bool       ShowTablesForm;
        [DbField("force_table_usage")]                   public bool       ForceTableUsage;
        /// <summary>
        /// Defaults to OldTouchScreen (0) on a new instance.
        /// </summary>
        [DbField("table_form_user_interface")]           public TablesFormUIModes TablesFormUI;
        /// <summary>
        /// Defaults to Never (0), which the aliases No and NoAsk also name.
        /// </summary>
        [DbField("ask_guests_number")]                   public AskGuestNumberTypes AskGuestNumber;
        /// <summary>
        /// Starts false on a new instance, so a till built in code is disabled until this is set.
        /// </summary>
        [DbField("enabled")]                             public bool       Enabled;
        /// <summary>
        /// Read by ForcePricelevelID together with DefaultPricelevelID. With this false, that
        /// property returns null.
        /// </summary>
        [DbField("force_pricelevel")]                    public bool       ForcePricelevel;
        [DbField("save_item_pricelevel")]                public bool       SaveItemPricelevel;
        [DbField("dev_health_check_enabled")]            public bool       DeviceHealthCheckEnabled;
        [DbField("show_course_order")]                   public bool       ShowCourseOrder;
        [DbField("course_display_mode")]                 public bool       CourseDisplayModeActive;
        /// <summary>
        /// Stored, unlike SeatsDisplayModeActive declared just below it.
        /// </summary>
        [DbField("show_seat_number")]                    public bool       ShowSeatNumbers;
        /// <summary>
        /// Has no DbField attribute, so this value is never loaded from or saved to the table.
        /// </summary>
        public    bool                             SeatsDisplayModeActive;
        [DbField("show_articles_number")]                public bool       ShowArticlesNumber;
        [DbField("multiple_item_quantity_mode")]         public bool       MultipleItemQuantityMode;
        /// <summary>
        /// Card loader settings. IsCardLoader reports whether TillType is one of the card loader
        /// kinds these fields apply to.
        /// </summary>
        [DbField("cardloader_withdrawal_id",   Nullable = true, NullValue = 0)]
                                                         public int        CardloaderWithdrawalID;
        /// <summary>
        /// Defaults to DoNotPrint (0) on a new instance.
        /// </summary>
        [DbField("cardloader_printmode")]                public CardloaderPrintmodes CardloaderPrintmode;
        [DbField("cardloader_closing_template_id", Nullable = true, NullValue = 0)]
                                                         public int        CardloaderClosingTemplateID;
        /// <summary>
        /// A null column reads as an empty string, so callers see "" rather than null for a missing
        /// value.
        /// </summary>
        [DbField("mac_address",                Nullable = true, NullValue = "")]
                                                         public string     MacAddress;
        /// <summary>
        /// Uses the same empty-string mapping for a null column as MacAddress.
        /// </summary>
        [DbField("fiscal_register_id",         Nullable = true, NullValue = "")]
                                                         public string     FiscalRegisterId;
        /// <summary>
        /// Defaults to DontPrint (0) on a new instance.
        /// </summary>
        [DbField("monitor_printbills")]                  public MonitorPrintBillsTypes MonitorPrintBills;
        [DbField("monitor_template_id",        Nullable = true, NullValue = 0)]
                                                         public int        MonitorTemplateID;
        /// <summary>
        /// Plain int, unlike the nullable monitor template id above it.
        /// </summary>
        [DbField("monitor_warntimeout")]                 public int        MonitorWarnTimeout;
        [DbField("monitor_hide_empty")]                  public bool       MonitorHideEmpty;
        [DbField("monitor_show_onhold")]                 public bool       MonitorShowOnHold;
        [DbField("monitor_divide_arts")]                 public bool       MonitorDivideArticles;
        [DbField("monitor_show_courses")]                public bool       MonitorShowCourses;
        /// <summary>
        /// Same 0-as-none rule as the other id fields.
        /// </summary>
        [DbField("vending_vat_id",             Nullable = true, NullValue = 0)]
                                                         public int        VendingVATid;
        /// <summary>
        /// The four pay-at-table ids (two templates, two payments) each allow 0 for "none" on their
        /// own.
        /// </summary>
        [DbField("pat_preprint_template_id",   Nullable = true, NullValue = 0)]
                                                         public int        PayAtTablePreprintTemplateID;
        [DbField("pat_bill_template_id",       Nullable = true, NullValue = 0)]
                                                         public int        PayAtTableBillTemplateID;
        [DbField("pat_cash_payment_id",        Nullable = true, NullValue = 0)]
                                                         public int        PayAtTableCashPaymentID;
        [DbField("pat_credit_payment_id",      Nullable = true, NullValue = 0)]
                                                         public int        PayAtTableCreditPaymentID;
        [DbField("credit_card_tip_article_id", Nullable = true, NullValue = 0)]
                                                         public int        CreditCardTipArticleID;
        /// <summary>
        /// Not marked Nullable, unlike MacAddress, so it has no "" substitution for a null column.
        /// </summary>
        [DbField("p2p_ip_address")]                      public string     P2PIpAddress;
        [DbField("inv_fisc_data_mandatory")]             public bool       InvFiscDataMandatory;
        /// <summary>
        /// Paired with BillRcptRestartNumMode on the next line. The number itself defaults to 0.
        /// </summary>
        [DbField("billrcpt_restart_number")]             public int        BillRcptRestartNum;
        /// <summary>
        /// Initialized to LastAvailableNumberReached, so a new till does not reset on a bookkeeping
        /// date change unless set otherwise.
        /// </summary>
        [DbField("billrcpt_restart_number_mode")]        public BillRcptResetCounterMode BillRcptRestartNumMode = BillRcptResetCounterMode.LastAvailableNumberReached;
        /// <summary>
        /// Plain bool column, false on a new instance.
        /// </summary>
        [DbField("is_order_taking_only")]                public bool       IsOrderTakingOnly;
        [DbField("dont_print_empty_transactions")]       public bool       DontPrintEmptyTransactions;
        /// <summary>
        /// Nullable through the type itself rather than through NullValue, so a missing value stays
        /// null instead of being mapped to a sentinel.
        /// </summary>
        [DbField("concept_store_id")]                    public int?       ConceptStoreId;
        /// <summary>
        /// Same 0-as-none convention as the other counter ids.
        /// </summary>
        [DbField("transnum_counter_id",        Nullable = true, NullValue = 0)]
                                                         public int        TransnumCounterID;
        [DbField("auto_swap")]                           public bool       AutoSwap;
        /// <summary>
        /// A string field named Guid. Inside this class an expression such as Guid.NewGuid() binds
        /// to this field, so the System type has to be written as System.Guid there.
        /// </summary>
        [DbField("guid")]                                public string     Guid;

        /// <summary>
        /// Derived from Code on every read and not stored, so it tracks any change to Code.
        /// </summary>
        public int    CodeNumeric            { get { return DataHelper.MapCodeToInteger(Code); } }
        /// <summary>
        /// True only for the values 3 and 5. No alias in Types maps to either number, so no other
        /// name makes this true.
        /// </summary>
        public bool   IsCardLoader           { get { return TillType == Types.CardLoader || TillType == Types.CardLoaderTouch; } }
        /// <summary>
        /// Uses the non-short-circuit | on two bools; the result matches || and both comparisons
        /// always run.
        /// </summary>
        public bool   IsPocketPC             { get { return TillType == Types.PocketPC | TillType == Types.EnhancedPocketPC; } }
        /// <summary>
        /// Returns the default price level id only when ForcePricelevel is set; otherwise null,
        /// even when DefaultPricelevelID is non-zero.
        /// </summary>
        public int?   ForcePricelevelID     { get { return ForcePricelevel ? DefaultPricelevelID : null; } }        

        // *** ENUMERATORS ***

        [SerializationMap("DbTill+Types-99a244a3-246f-4b11-8d69-2d3361f73bff")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTill+Types")]
        public enum Types
        {
            /// <summary>
            /// The numeric values are stored in till_type and have gaps at 8 and 10, so existing
            /// numbers must not be renumbered.
            /// </summary>
            [Trl_T("Touch screen"        )]   TouchScreen         =  1,
            /// <summary>
            /// Each of the values from 1 to 13 carries a Trl_T attribute with display text.
            /// </summary>
            [Trl_T("Vending machine"     )]   VendingMachine      =  2,
            [Trl_T("Card loader"         )]   CardLoader          =  3,
            [Trl_T("Pocket PC"           )]   PocketPC            =  4,
            [Trl_T("Card loader touch"   )]   CardLoaderTouch     =  5,
            [Trl_T("Monitor"             )]   Monitor             =  6,
            [Trl_T("Touch screen enhanced")]  EnhancedTouch       =  7,
            [Trl_T("Pocket PC enhanced"  )]   EnhancedPocketPC    =  9,
            [Trl_T("Virtual till"        )]   VirtualTill         = 11,
            [Trl_T("Card info terminal"  )]   CardInfoTerminal    = 12,
            [Trl_T("Self Ordering"       )]   SelfOrdering        = 13,
            /// <summary>
            /// From 14 on, members have no Trl_T attribute. The numbering also skips 27, 35 and 36,
            /// and those gaps must stay as well.
            /// </summary>
            AVAddToSales = 14,
            Advisor = 15,
            B2C = 16,
            Bar = 17,
            Comfort = 18,
            CreditSales = 19,
            DebitSales = 20,
            ESC_POS_Printer_Touch = 21,
            FastFood = 22,
            FastTerminal = 23,
            Floating = 24,
            FloatingAdvanced = 25,
            Frontend = 26,
            Kds = 28,
            MobileTakeAway = 29,
            MobileWirelessClerk = 30,
            OnlineBackoffice = 31,
            OnlineMaster = 32,
            OrderTaking = 33,
            POC = 34,
            Review = 37,
            Server = 38,
            ShopTablet = 39,
            SmartScreen = 40,
            SplitBonprint = 41,
            Splitter = 42,
            TableOrdering = 43,
            Terminal = 44,
            TillSelfCheckout = 45,
            TouchPad = 46,
            WaiterMobile = 47,
            /// <summary>
            /// Every member from here on is an alias. It adds a name but no new stored number, and
            /// Enum.ToString on such a number may return either name.
            /// </summary>
            POS = TouchScreen,
            POS_Old = EnhancedTouch,
            Touch = TouchScreen,
            Handheld = EnhancedPocketPC,
            /// <summary>
            /// PocketPos and Handheld_Old both equal PocketPC (4), and Handheld equals
            /// EnhancedPocketPC (9). IsPocketPC is therefore true for all of these names.
            /// </summary>
            Handheld_Old = PocketPC,
            /// <summary>
            /// RestApiClient is the number 2, so a till stored with till_type 2 compares equal to
            /// both RestApiClient and VendingMachine.
            /// </summary>
            RestApiClient = VendingMachine,
            PocketPos = PocketPC,
            /// <summary>
            /// KitchenMonitor and Monitor are both 6. MonitorPrintBills and the other monitor
            /// fields can be read for either name.
            /// </summary>
            KitchenMonitor = Monitor,
            InfoTerminal = CardInfoTerminal,
            Virtual = VirtualTill,
        }


        /// <summary>
        /// The stored integer values are persisted, so they must not change.
        /// </summary>
        [SerializationMap("DbTill+AskGuestNumberTypes-5ccc4c25-b7b4-46a1-acc6-a663734328b4")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTill+AskGuestNumberTypes")]
        public enum AskGuestNumberTypes
        {
            /// <summary>
            /// Only three distinct numbers exist. No and NoAsk equal Never, and EveryTime equals
            /// Always.
            /// </summary>
            Never = 0,
            Always = 1,
            OnTableSelection = 2,
            No = Never,
            NoAsk = Never,
            EveryTime = Always
        }


        /// <summary>
        /// A new DbTill holds OldTouchScreen (0) in TablesFormUI until set.
        /// </summary>
        [SerializationMap("DbTill+TablesFormUIModes-c3fea307-a69f-4f8c-854c-e03d4386bcc8")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTill+TablesFormUIModes")]
        public enum TablesFormUIModes
        {
            OldTouchScreen         = 0,
            MultiTouch             = 1,
            AutomaticDetection     = 2
        }


        /// <summary>
        /// Values 0 to 5 are contiguous with no aliases, so each name has its own stored number.
        /// </summary>
        [SerializationMap("DbTill+DefaultLayerReturnModes-b41bd651-6326-4f98-89b8-861eeadb3488")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTill+DefaultLayerReturnModes")]
        public enum DefaultLayerReturnModes
        {
            OnStartup         = 0,
            AfterLogin        = 1,
            AfterTransaction  = 2,
            AUWFarLayerAtLogin = 3,
            AUWFarLayerReturn = 4,
            ToWeekday = 5
        }


        /// <summary>
        /// Unlike the aliases in other enums, every member here has its own number.
        /// </summary>
        [SerializationMap("DbTill+BillRcptResetCounterMode-35bb9cf3-f4b2-444a-93f1-326091930696")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTill+BillRcptResetCounterMode")]
        public enum BillRcptResetCounterMode
        {
            /// <summary>
            /// Value 0 is the default for an uninitialized enum, but the field initializer in
            /// DbTill sets 1 instead.
            /// </summary>
            BookkeepingDateChangeOrLastAvailableNumberReached     = 0,
            LastAvailableNumberReached                            = 1,
            DoNotRestart = 2,
            /// <summary>
            /// No (3) and DoNotRestart (2) are different numbers, so a comparison against one does
            /// not match the other.
            /// </summary>
            No = 3
        }


        /// <summary>
        /// A new DbTill holds DontPrint (0) until set.
        /// </summary>
        [SerializationMap("DbTill+MonitorPrintBillsTypes-2c7b4cad-b562-4f3c-89e4-08c06078b14a")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTill+MonitorPrintBillsTypes")]
        public enum MonitorPrintBillsTypes
        {
            DontPrint               = 0,
            PrintSingleArticle      = 1,
            PrintGroupedArticles    = 2
        }


        /// <summary>
        /// Here No, None and OFF are three distinct numbers (6, 7 and 8) rather than aliases of one
        /// value.
        /// </summary>
        [SerializationMap("DbTill+LoginModes-1a467869-1d6d-43d1-84fe-7ce9a4ceff9d")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTill+LoginModes")]
        public enum LoginModes
        {
            /// <summary>
            /// 0 is the value a till gets when login_mode carries no other setting.
            /// </summary>
            CodeAndPassword      = 0,
            FastLogin            = 1,
            FastLoginAndPassword = 2,
            WithPassword = 3,
            WithoutPassword = 4,
            Keyboard = 5,
            No = 6,
            None = 7,
            OFF = 8,
            /// <summary>
            /// Alias of FastLogin, so both names read and write the number 1.
            /// </summary>
            FastLoginWithoutPassword = FastLogin
        }


        /// <summary>
        /// Values 0 to 3 with no aliases. A new DbTill holds DoNotPrint.
        /// </summary>
        [SerializationMap("DbTill+CardloaderPrintmodes-8e5cae32-4415-4490-b5ba-a9e12b8736bd")]
        [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbTill+CardloaderPrintmodes")]
        public enum CardloaderPrintmodes
        {
            DoNotPrint            = 0,
            Print                 = 1,
            PrintAlways           = 2,
            PrintAlwaysCreditCard = 3
        }

        /// <summary>
        /// Has no DbField attribute, so it is not a column; it starts empty instead of null.
        /// </summary>
        public string TillLocalSetupParameters = "";

    } // class
} // namespace
