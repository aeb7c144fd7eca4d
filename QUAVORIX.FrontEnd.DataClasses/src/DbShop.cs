/*
 * Maps one row of the shops table: identity, drawer-count rules, closing settings, VAT and
 * discount links, address and cashflow schedule. Most link columns are nullable ints declared with
 * NullValue 0. Two flags are computed from day counts rather than stored. The one method queries
 * the database to find the shop's country through its location and region.
 */
using System;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.DataClasses.Interfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.DataClasses
{
	[DbTable("shops")]
	public class DbShop : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;

		[DbField("code", IsUniqueKeyMember = true)]
		public int Code;

		[DbField("drawer_count_retries")]
		public int DrawerCountRetries;

		[DbField("description")]
		public string Description;

		[DbField("notes1", Nullable = true)]
		public string Notes1;

		[DbField("notes2", Nullable = true)]
		public string Notes2;

		[DbField("is_open")]
		public bool IsOpen;

		[DbField("end_of_day_offset")]
		public double EndOfDayOffset;

		[DbField("primary_closing_type")]
		public DbShift.ClosingType PrimaryShiftType;

		[DbField("secondary_closing_type")]
		public DbShift.ClosingType SecondaryShiftType;

		[DbField("interval_24hours_closing")]
		public int MinInterval24HoursClosing;

		[DbField("alert_24hours_closing")]
		public int Alert24HoursClosing;

		[DbField("reopen_24hours_closing")]
		public int Reopen24HoursClosing;

		[DbField("force_24hours_closing")]
		public int Force24HoursClosing;

		[DbField("allow_no_network_closings")]
		public YesAskNo NoNetworkClosings;

		[DbField("operator_closings_period")]
		public DbSubsidy.ScalingPeriod OperatorClosingsPeriod;

		[DbField("prepay_cash_reval_id", Nullable = true, NullValue = 0)]
		public int PrepayCashRevaluationDiscountID;

		[DbField("prepay_voucher_reval_id", Nullable = true, NullValue = 0)]
		public int PrepayVoucherRevaluationDiscountID;

		[DbField("prepay_credit_card_reval_id", Nullable = true, NullValue = 0)]
		public int PrepayCreditCardRevaluationDiscountID;

		/// <summary>
		/// True only when PartialLocalDBArticleDays is above 0; a count of 0, the number declared
		/// for a null column, or a negative count gives false.
		/// </summary>
		public bool PartialLocalDBArticles
		{
			get { return PartialLocalDBArticleDays > 0; }
		}

		/// <summary>
		/// Same rule, based on PartialLocalDBCustomerDays.
		/// </summary>
		public bool PartialLocalDBCustomers
		{
			get { return PartialLocalDBCustomerDays > 0; }
		}

		[DbField("prepay_vat_id", Nullable = true, NullValue = 0)]
		public int PrepayVatID;

		[DbField("location_id")]
		public int LocationID;

		[DbField("drawer_creditcards_details")]
		public bool DrawerCreditCardsDetails;

		[DbField("drawer_cheques_details")]
		public bool DrawerChequesDetails;

		[DbField("drawer_filter_payments")]
		public bool DrawerFilterPayments;

		[DbField("drawer_cash_mode")]
		public DrawerCashCountModes DrawerCashCountMode;

		/// <summary>
		/// Starts at -1, the same number the attribute declares as NullValue, rather than the
		/// decimal default 0.
		/// </summary>
		[DbField("max_cash_difference", Nullable = true, NullValue = -1)]
		public decimal MaxCashDifference = -1;

		[DbField("final_drawer_count_mandatory")]
		public bool FinalDrawerCountMandatory;

		[DbField("initial_drawer_count_mandatory")]
		public bool InitialDrawerCountMandatory;

		[DbField("drawer_count_template_id", Nullable = true, NullValue = 0)]
		public int DrawerCountTemplateID;

		[DbField("service_type")]
		public ServiceTypes ServiceType;

		[DbField("cover_article_id", Nullable = true, NullValue = 0)]
		public int CoverArticleID;

		[DbField("operator_multiple_login")]
		public bool OperatorMultipleLogin;

		[DbField("approve_price_change")]
		public bool ApprovePriceChange;

		[DbField("use_p2p_static_addresses")]
		public bool UseP2PStaticAddresses;

		[DbField("mobile_devices_send_db")]
		public bool MobiledevicesSendDB;

		/// <summary>
		/// Declared int? unlike the other optional ints here, so the field itself can hold null
		/// instead of a number.
		/// </summary>
		[DbField("tcp_connection_timeout")]
		public int? TCPConnectionTimeout;

		[DbField("partial_localdb_art_days", Nullable = true, NullValue = 0)]
		public int PartialLocalDBArticleDays;

		[DbField("partial_localdb_cust_days", Nullable = true, NullValue = 0)]
		public int PartialLocalDBCustomerDays;

		[DbField("print_transaction_barcode")]
		public bool PrintTransactionBarcode;

		[DbField("default_vat_id", Nullable = true, NullValue = 0)]
		public int DefaultVatID;

		[DbField("prepay_recharge_vat_id", Nullable = true, NullValue = 0)]
		public int PrepayRechargeVatID;

		[DbField("voucher_invoice_vat_id", Nullable = true, NullValue = 0)]
		public int VoucherInvoiceVatId;

		[DbField("prepay_article_mode")]
		public PrepayArticleModes VATExemptionMode;

		[DbField("prepay_article_vat_id", Nullable = true, NullValue = 0)]
		public int ExemptedArticleVatID;

		/// <summary>
		/// Detailed is 0, so a new object starts with that mode.
		/// </summary>
		public enum DrawerCashCountModes
		{
			Detailed,
			OnlyAdded,
			Choose
		}

		/// <summary>
		/// NoService is 0 and so the starting value of ServiceType.
		/// </summary>
		public enum ServiceTypes
		{
			NoService,
			CalculateOnNet,
			CalculateOnGross,
			FixedSupplement,
			VariableSupplement
		}

		/// <summary>
		/// Ask is declared first, so it is 0 and the starting value of NoNetworkClosings.
		/// </summary>
		public enum YesAskNo
		{
			[Trl_T("Ask")]
			Ask,
			[Trl_T("Yes")]      
			Yes,
			[Trl_T("No")]
			No
		}

		/// <summary>
		/// EqualAndBelowVAT is 0 and so the starting value of VATExemptionMode.
		/// </summary>
		public enum PrepayArticleModes
		{
			EqualAndBelowVAT,                              
			WithException                        
		}

		public const string FldNameAddress = "address";
		[DbField("address", Nullable = true)]
		public string Address;

		public const string FldNameZipCode = "zip_code";
		[DbField("zip_code", Nullable = true)]
		public string ZipCode;

		public const string FldNameCity = "city";
		[DbField("city", Nullable = true)]
		public string City;

		public const string FldNameCountry = "country";
		[DbField("country", Nullable = true)]
		public string Country;

		/// <summary>
		/// Joins shops to locations on location_id and reads the location's region_id as a scalar.
		/// It converts that value with SafeConvert.ToInt32 and passes it to
		/// DbRegion.GetCountryByRegionId, which gives the result.
		/// </summary>
		public static DbSystemParameters.CountryCodes GetCountryByShopID(IDataAccess myDataAccess, int shopID)
		{
			int regionID = SafeConvert.ToInt32(myDataAccess.ExecuteScalar(
				"SELECT l.region_id region_id FROM locations l, shops s WHERE l.id = s.location_id AND s.id= " + shopID));

			return DbRegion.GetCountryByRegionId(myDataAccess,regionID);
		}

		public const string FldNameCashFlowTime = "cashflow_time";
		[DbField("cashflow_time", Nullable = true)]
		public int CashFlowTime;


		public const string FldNameCashFlowWeeklyDay = "cashflow_weekly_day";
		/// <summary>
		/// Stored as an int and cast both ways by CashFlowWeeklyDay; the cast passes any int
		/// through unchanged, whether or not Days names it.
		/// </summary>
		[DbField("cashflow_weekly_day", Nullable = true)]
		private int valueOfCashFlowWeeklyDay;
		public Days CashFlowWeeklyDay
		{
			get { return (Days)valueOfCashFlowWeeklyDay; }
			set { valueOfCashFlowWeeklyDay = (int)value; }
		}


		public const string FldNameCashFlowMonthlyDay = "cashflow_monthly_day";
		[DbField("cashflow_monthly_day", Nullable = true)]
		public int CashFlowMonthlyDay;

		public const string FldNameCashFlowAnnualDay = "cashflow_annual_day";
		[DbField("cashflow_annual_day", Nullable = true)]
		public int CashFlowAnnualDay;

		public const string FldNameCashFlowEnabled = "cashflow_enabled";
		[DbField("cashflow_enabled")]
		public bool CashFlowEnabled;

		public const string FldNameCashFlowEnableTime = "cashflow_enable_time";
		[DbField("cashflow_enable_time", Nullable = true)]
		public DateTime CashFlowEnabledTimestamp;
	}
}
