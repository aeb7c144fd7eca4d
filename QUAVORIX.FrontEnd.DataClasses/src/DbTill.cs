/*
 * Maps one row of the tills table: a till's identity, display texts, timeouts, print templates,
 * counters and many feature switches. Most optional links to templates, counters, payments and
 * articles are nullable ints declared with NullValue 0, while DefaultGuestNum and MaxLineAmount
 * declare -1. Two computed properties, IsCardLoader and IsPocketPC, group values of the Types
 * enum. SeatsDisplayModeActive has no DbField attribute, so it is a plain field rather than a
 * column. The class is marked Serializable, unlike the other table classes in this document.
 */
using System;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.DataClasses.Interfaces;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.DataClasses
{
	[Serializable]
	[DbTable("tills")]
	public class DbTill : LocalDBClassBase
	{
		/// <summary>
		/// Code and ShopId are both flagged as unique key members, whereas DbShop and DbLocation
		/// flag Code alone.
		/// </summary>
		[DbField("id")]
		public int ID;

		[DbField("code", IsUniqueKeyMember = true)]
		public int Code;

		[DbField("description")]
		public string Description;

		[DbField("shop_id", IsUniqueKeyMember = true)]
		public int ShopId;

		[DbField("bill_header")]
		public string BillHeader;

		[DbField("bill_footer")]
		public string BillFooter;

		[DbField("display_customer_closed1")]
		public string DisplayCustInit1;

		[DbField("display_customer_closed2")]
		public string DisplayCustInit2;

		[DbField("display_customer_sale1")]
		public string DisplayCustSale1;

		[DbField("display_customer_sale2")]
		public string DisplayCustSale2;

		[DbField("display_operator_sale1")]
		public string DisplayUserSale1;

		[DbField("display_operator_sale2")]
		public string DisplayUserSale2;

		[DbField("till_type")]
		public Types TillType;

		/// <summary>
		/// The numbers are set explicitly and skip 8 and 10. No member is 0, so a new object, whose
		/// TillType starts at 0, matches no named type, and both IsCardLoader and IsPocketPC return
		/// false.
		/// </summary>
		public enum Types
		{
			[Trl_T("Touch screen")]
			TouchScreen = 1,
			[Trl_T("Vending machine")]
			VendingMachine = 2,
			[Trl_T("Card loader")]
			CardLoader = 3,
			[Trl_T("Pocket PC")]
			PocketPC = 4,
			[Trl_T("Card loader touch")]
			CardLoaderTouch = 5,
			[Trl_T("Monitor")]
			Monitor = 6,
			[Trl_T("Touch screen enhanced")]
			EnhancedTouch = 7,
			[Trl_T("Pocket PC enhanced")]
			EnhancedPocketPC = 9,
			[Trl_T("Virtual till")]
			VirtualTill = 11,
			[Trl_T("Card info terminal")]
			CardInfoTerminal = 12,
			[Trl_T("Self Ordering")]
			SelfOrdering = 13
		}

		/// <summary>
		/// Like the other links below, this is an int declared with NullValue 0; the field cannot
		/// hold null, so an absent link can only appear here as a number.
		/// </summary>
		[DbField("till_template_id", Nullable = true, NullValue = 0)]
		public int TillTemplateID;

		[DbField("text_parameters")]
		public string TextParameters;

		[DbField("default_layer")]
		public int DefaultLayer;

		/// <summary>
		/// OnStartup is 0 and so the starting value of DefaultLayerReturn.
		/// </summary>
		public enum DefaultLayerReturnModes
		{
			OnStartup,
			AfterLogin,
			AfterTransaction,
		}

		[DbField("default_layer_return")]
		public DefaultLayerReturnModes DefaultLayerReturn;

		[DbField("default_pricelevel_id", Nullable = true, NullValue = 0)]
		public int DefaultPricelevelID;

		[DbField("no_drawer")]
		public bool NoDrawerCheck;

		/// <summary>
		/// CodeAndPassword is 0 and so the starting login mode.
		/// </summary>
		public enum LoginModes
		{
			CodeAndPassword,
			FastLogin,
			FastLoginAndPassword,
		}

		[DbField("login_mode")]
		public LoginModes LoginMode;

		[DbField("fast_logout")]
		public bool FastLogout;

		[DbField("no_subsidies")]
		public bool NoSubsidies;

		[DbField("suspend_operator")]
		public bool SuspendOperator;

		[DbField("dump_transaction")]
		public bool DumpTransaction;

		[DbField("inactivity_timeout")]
		public int ReconnectInterval;

		[DbField("logout_timeout")]
		public int LogoutTimeout;

		[DbField("pause_timeout")]
		public int PauseTimeout;

		[DbField("total_timeout")]
		public int TotalTimeout;

		/// <summary>
		/// A new object starts at 999999.99, while the attribute's NullValue is a separate number,
		/// -1.
		/// </summary>
		[DbField("max_line_amount", Nullable = true, NullValue = -1)]
		public decimal MaxLineAmount = 999999.99m;

		[DbField("amount_value1")]
		public int AmountValue1;

		[DbField("amount_value2")]
		public int AmountValue2;

		[DbField("amount_value3")]
		public int AmountValue3;

		[DbField("amount_value4")]
		public int AmountValue4;

		[DbField("prepay_value1")]
		public int PrepayValue1;

		[DbField("prepay_value2")]
		public int PrepayValue2;

		[DbField("prepay_value3")]
		public int PrepayValue3;

		[DbField("prepay_value4")]
		public int PrepayValue4;

		[DbField("local_db_articles")]
		public bool LocalDbArt;

		[DbField("local_db_transactions")]
		public bool LocalDbTrans;

		[DbField("local_db_cards")]
		public bool LocalDbCard;

		[DbField("p2p_database_minutes")]
		public int MaxDatabaseAge;

		[DbField("bill_template_id", Nullable = true, NullValue = 0)]
		public int BillTemplateID;

		[DbField("fiscal_template_id", Nullable = true, NullValue = 0)]
		public int FiscalBillTemplateID;

		[DbField("invoice_template_id", Nullable = true, NullValue = 0)]
		public int InvoiceTemplateID;

		[DbField("invoice_counter_id", Nullable = true, NullValue = 0)]
		public int InvoiceCounterID;

		[DbField("receipt_template_id", Nullable = true, NullValue = 0)]
		public int ReceiptTemplateID;

		[DbField("receipt_counter_id", Nullable = true, NullValue = 0)]
		public int ReceiptCounterID;

		[DbField("production_centers_counter_id", Nullable = true, NullValue = 0)]
		public int ProductionCentersCounterID;

		[DbField("journal_template_id", Nullable = true, NullValue = 0)]
		public int JournalTemplateID;

		[DbField("job_template_id", Nullable = true, NullValue = 0)]
		public int JobTemplateID;

		[DbField("printout_mandatory")]
		public bool PrintoutMandatory;

		[DbField("print_joined")]
		public bool PrintJoined;

		[DbField("notes1")]
		public string Notes;

		[DbField("show_tables_form")]
		public bool ShowTablesForm;

		[DbField("force_table_usage")]
		public bool ForceTableUsage;

		/// <summary>
		/// OldTouchScreen is 0 and so the starting value of TablesFormUI.
		/// </summary>
		public enum TablesFormUIModes
		{
			OldTouchScreen,
			MultiTouch,
			AutomaticDetection
		}

		[DbField("table_form_user_interface")]
		public TablesFormUIModes TablesFormUI;

		/// <summary>
		/// Never is 0, so AskGuestNumber starts as Never.
		/// </summary>
		public enum AskGuestNumberTypes
		{
			Never,
			Always,
			OnTableSelection
		}

		[DbField("ask_guests_number")]
		public AskGuestNumberTypes AskGuestNumber;

		/// <summary>
		/// Starts at -1, the same number declared as NullValue, rather than the int default 0.
		/// </summary>
		[DbField("default_guests_num", Nullable = true, NullValue = -1)]
		public int DefaultGuestNum = -1;

		[DbField("enabled")]
		public bool Enabled;

		[DbField("force_pricelevel")]
		public bool ForcePricelevel;

		[DbField("save_item_pricelevel")]
		public bool SaveItemPricelevel;

		[DbField("show_course_order")]
		public bool ShowCourseOrder;

		[DbField("course_display_mode")]
		public bool CourseDisplayModeActive;

		[DbField("show_seat_number")]
		public bool ShowSeatNumbers;

		/// <summary>
		/// Has no DbField attribute, unlike CourseDisplayModeActive and ShowSeatNumbers above, so
		/// it is not tied to any column.
		/// </summary>
		public bool SeatsDisplayModeActive;

		[DbField("show_articles_number")]
		public bool ShowArticlesNumber;

		[DbField("multiple_item_quantity_mode")]
		public bool MultipleItemQuantityMode;

		[DbField("cardloader_withdrawal_id", Nullable = true, NullValue = 0)]
		public int CardloaderWithdrawalID;

		/// <summary>
		/// DoNotPrint is 0 and so the starting value of CardloaderPrintmode.
		/// </summary>
		public enum CardloaderPrintmodes
		{
			DoNotPrint,
			Print,
			PrintAlways,
			PrintAlwaysCreditCard
		}

		[DbField("cardloader_printmode")]
		public CardloaderPrintmodes CardloaderPrintmode;

		[DbField("cardloader_closing_template_id", Nullable = true, NullValue = 0)]
		public int CardloaderClosingTemplateID;

		/// <summary>
		/// These two string columns declare an empty string as NullValue, where the int links use
		/// 0.
		/// </summary>
		[DbField("mac_address", Nullable = true, NullValue = "")]
		public string MacAddress;

		[DbField("fiscal_register_id", Nullable = true, NullValue = "")]
		public string FiscalRegisterId;

		/// <summary>
		/// DontPrint is 0 and so the starting value of MonitorPrintBills.
		/// </summary>
		public enum MonitorPrintBillsTypes
		{
			DontPrint,
			PrintSingleArticle,
			PrintGroupedArticles
		}

		[DbField("monitor_printbills")]
		public MonitorPrintBillsTypes MonitorPrintBills;

		[DbField("monitor_template_id", Nullable = true, NullValue = 0)]
		public int MonitorTemplateID;

		[DbField("monitor_warntimeout")]
		public int MonitorWarnTimeout;

		[DbField("monitor_hide_empty")]
		public bool MonitorHideEmpty;

		[DbField("monitor_show_onhold")]
		public bool MonitorShowOnHold;

		[DbField("monitor_divide_arts")]
		public bool MonitorDivideArticles;

		[DbField("monitor_show_courses")]
		public bool MonitorShowCourses;

		[DbField("vending_vat_id", Nullable = true, NullValue = 0)]
		public int VendingVATid;

		[DbField("pat_preprint_template_id", Nullable = true, NullValue = 0)]
		public int PayAtTablePreprintTemplateID;

		[DbField("pat_bill_template_id", Nullable = true, NullValue = 0)]
		public int PayAtTableBillTemplateID;

		[DbField("pat_cash_payment_id", Nullable = true, NullValue = 0)]
		public int PayAtTableCashPaymentID;

		[DbField("pat_credit_payment_id", Nullable = true, NullValue = 0)]
		public int PayAtTableCreditPaymentID;

		[DbField("credit_card_tip_article_id", Nullable = true, NullValue = 0)]
		public int CreditCardTipArticleID;

		[DbField("p2p_ip_address")]
		public string P2PIpAddress;

		[DbField("inv_fisc_data_mandatory")]
		public bool InvFiscDataMandatory;

		/// <summary>
		/// The first mode is 0 and so the starting value of BillRcptRestartNumMode.
		/// </summary>
		public enum BillRcptResetCounterMode
		{
			BookkeepingDateChangeOrLastAvailableNumberReached,
			LastAvailableNumberReached
		}

		[DbField("billrcpt_restart_number")]
		public int BillRcptRestartNum;

		[DbField("billrcpt_restart_number_mode")]
		public BillRcptResetCounterMode BillRcptRestartNumMode;

		/// <summary>
		/// True for CardLoader (3) and CardLoaderTouch (5) only; any other value, including 0,
		/// gives false.
		/// </summary>
		public bool IsCardLoader
		{
			get
			{
				return this.TillType == Types.CardLoader ||
				this.TillType == Types.CardLoaderTouch;
			}
		}

		/// <summary>
		/// True for PocketPC (4) and EnhancedPocketPC (9) only; EnhancedTouch (7) and all other
		/// types give false.
		/// </summary>
		public bool IsPocketPC
		{
			get
			{
				return this.TillType == Types.PocketPC ||
				this.TillType == Types.EnhancedPocketPC;
			}
		}

		[DbField("dont_print_empty_transactions")]
		public bool DontPrintEmptyTransactions;

		[DbField("auto_swap")]
		public bool AutoSwap;
	}
}
