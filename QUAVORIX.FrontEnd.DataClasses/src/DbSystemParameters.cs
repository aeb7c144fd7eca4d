/*
 * Maps the system_parameters table to DbSystemParameters, the global settings row for display,
 * numbers, dates, times, log retention, barcodes and payment rounding. It also defines the
 * country, date, time and rounding enums that DbRegion uses. Alongside the column fields it
 * carries lists of related records that have no column mapping of their own. AddTaxes decides
 * whether taxes are added on top of prices for a country and price level. GetCompliantTaxingModes
 * builds on AddTaxes to list the taxing modes allowed for a country.
 */
using System;
using System.Collections.Generic;
using QUAVORIX.DbHelper;
using QUAVORIX.FrontEnd.DataClasses.Utilities;
using QUAVORIX.Serialization;
using QUAVORIX.Translation;
using System.Collections.Specialized;

namespace QUAVORIX.FrontEnd.DataClasses
{
	/// <summary>
	/// Pairs the property name PayRoundFactor with the private field payRoundFactor, which is the
	/// member that carries the pay_round_factor column attribute.
	/// </summary>
	[DbTable("system_parameters")]
	[FieldNameConversionMapping("PayRoundFactor", "payRoundFactor")]
	public class DbSystemParameters : LocalDBClassBase
	{
		[DbField("id")]						public int ID;
		[DbField("show_credit_card_num")]	public bool ShowCreditCardNum;
		[DbField("show_prepay_card_num")]	public bool ShowPrepayCardNum;
		[DbField("show_credit_balance")]	public bool ShowCreditBalance;
		[DbField("show_prepay_balance")]	public bool ShowPrepayBalance;
		[DbField("show_customer_name")]		public bool ShowCustomerName;
		[DbField("local_currency_description")]	public string SystemCurrency;
		[DbField("system_currency_symbol")]	public string CurrencySymbol;
		[DbField("round_factor")]			public decimal RoundFactor;
		[DbField("country")]				public CountryCodes Country;
		[DbField("multi_country")]			public bool MultiCountry;

		[DbField("num_decimals")]			public int NumDecimals;
		[DbField("optional_decimals")]		public int OptionalDecimals;
		[DbField("decimal_separator")]		public string DecimalSeparator;
		[DbField("thousand_separator")]		public string ThousandSeparator;
		[DbField("decimals_allowed")]		public bool DecimalsAllowed;

		[DbField("date_format")]			public DateFormats DateFormat;
		[DbField("date_separator")]			public string DateSeparator = ".";
		[DbField("time_format")]			public TimeFormats TimeFormat;
		[DbField("time_separator")]			public string TimeSeparator = ":";

		[DbField("voucher_difference_article_id")] public int VoucherDifferenceArticleID;
		[DbField("incomplete_menu_article_id")]	public int IncompleteMenuArticleID;
		[DbField("voucher_invoice_vat_id")]		public int VoucherInvoiceVatID;
		[DbField("cashback_payment_id")]		public int CashbackPaymentID;
		[DbField("printout_data_days")]			public int PrintoutDataDays;
		[DbField("activity_log_days", Nullable = true, NullValue = 0)] public int ActivityLogDays;
		[DbField("expired_placeholder_conv_days")] public int ExpiredPlaceholderConvDays;
		[DbField("log_login_logout")]			public bool LogLoginLogout;
		[DbField("admin_log_days", Nullable = true, NullValue = 0)]	public int AdminLogDays;
		[DbField("log_active_operators")]		public bool LogActiveOperators;
		[DbField("articles_auto_number", Nullable = true, NullValue = "")] public string ArticlesAutoNumber;
		[DbField("auto_refresh")]				public int AutoRefresh;
		[DbField("expense_note_article_id", Nullable = true, NullValue = 0)]	public int ExpenseNoteArticleID;
		[DbField("display_currency_symbol")]	public DisplayCurrencyMode DisplayCurrency = DisplayCurrencyMode.Leading;
		[DbField("pay_difference_article_id", Nullable = true, NullValue = 0)]	public int PayDifferenceArticleId;
		[DbField("pay_diff_article_vat_free")]	public bool PayDifferenceArticleVATFree;
		[DbField("pay_difference_discount_id", Nullable = true, NullValue = 0)]	public int PayDifferenceDiscountId;
		[DbField("time_zone_id", Nullable = true, NullValue = 0)] public int TimeZoneId;
		public decimal TimeZoneOffset;
		public int State;

		/// <summary>
		/// Retention counts start at 180, 90 and 7 and keep those values unless a loaded row sets
		/// them.
		/// </summary>
		[DbField("journal_days")]				public int JournalDays = 180;
		[DbField("transaction_days")]			public int TransactionDays = 90;
		[DbField("trace_days")]					public int TraceDays = 7;
		[DbField("pay_rounding_method")]		public RoundingMethod PayRoundingMethod = RoundingMethod.Mathematical;
		/// <summary>
		/// Kept private so the PayRoundFactor property can replace the -1 sentinel; a NULL column
		/// reads as -1.
		/// </summary>
		[DbField("pay_round_factor", Nullable = true, NullValue = -1)] 
		private decimal payRoundFactor = decimal.MinusOne;

		[DbField("age_check_from_Card")]		public bool AgeCheckFromCard;
		[DbField("keyboardlayout2_id")]			public int KeyboardLayoutId;
		public string RegionsList;
        [DbField("save_serialized_trans")]      public bool SaveSerializedTrans;
        [DbField("partial_reversal_multishop")]      public bool DeleteAndResumeMultishop;
		[DbField("barcode_type")]				public int BarcodeType;
		[DbField("barcode_prefix")]				public string BarcodePrefix;
		[DbField("barcode_counter")]			public uint BarcodeCounter;
		[DbField("barcode_is_substitute")]		public bool BarcodeIsSubstitute;
        [DbField("price_change_by_bookdate")]   public bool PriceChangeByBookkeepingDate;
		[DbField("multisplit_columns")] public int MultiSplitColumns;
		[DbField("multisplit_rows")] public int MultiSplitRows;



		/// <summary>
		/// Reads -1 as 0.01, so an unset or NULL factor yields 0.01 while any other stored value, 0
		/// included, passes through; the setter stores what it is given, so assigning -1 reads back
		/// as 0.01.
		/// </summary>
		public decimal PayRoundFactor
		{
			get { return payRoundFactor == -1M ? 0.01M : payRoundFactor; }
			set { payRoundFactor = value; }
		}

		/// <summary>
		/// Default (-1) means not set and lets GetCountryByRegionId fall back to a parent region or
		/// the global value, while Other (0) is a real choice. Only SV and ES carry
		/// FiscalCertification(true).
		/// </summary>
		public enum CountryCodes
		{
			[Trl_T("Argentina")]			AR = 32,
			[Trl_T("Australia")]			AU = 36,
			[Trl_T("Austria")]				AT = 40,
			[Trl_T("Belgium")]				BE = 56,
			[Trl_T("Brazil")]				BR = 76,
			[Trl_T("Canada")]				CA = 124,
			[Trl_T("Chile")]				CL = 152,
			[Trl_T("China")]				CN = 156,
			[Trl_T("Colombia")]				CO = 170,
			[Trl_T("Czech Republic")]		CZ = 203,
			[Trl_T("Denmark")]				DK = 208,
			[Trl_T("Ecuador")]				EC = 218,
			[Trl_T("El Salvador"), FiscalCertification(true)]
											SV = 222,
			[Trl_T("Finland")]				FI = 246,
			[Trl_T("France")]				FR = 250,
			[Trl_T("Germany")]				DE = 276,
			[Trl_T("Hungary")]				HU = 348,
			[Trl_T("Italy")]				IT = 380,
			[Trl_T("Japan")]				JP = 392,
			[Trl_T("Luxembourg")]			LU = 442,
			[Trl_T("Mexico")]				MX = 484,
			[Trl_T("Monaco")]				MC = 492,
			[Trl_T("Netherlands")]			NL = 528,
			[Trl_T("Norway")]				NO = 578,
			[Trl_T("Panama")]				PA = 591,
			[Trl_T("Philippines")]			PH = 608,
			[Trl_T("Poland")]				PL = 616,
			[Trl_T("Portugal")]				PT = 620,
			[Trl_T("Puerto Rico")]			PR = 630,
			[Trl_T("Romania")]				RO = 642,
			[Trl_T("Saudi Arabia")]			SA = 682,
			[Trl_T("Singapore")]			SG = 702,			
			[Trl_T("Vietnam")]				VT = 704,
			[Trl_T("Slovenia")]				SI = 705,
            [Trl_T("Spain"), FiscalCertification(true)]		
											ES = 724,
			[Trl_T("Sweden")]				SE = 752,
			[Trl_T("Switzerland")]			CH = 756,
			[Trl_T("Thailand")]				TH = 764,
			[Trl_T("United Kingdom")]		GB = 826,
			[Trl_T("United States")]		US = 840,
			[Trl_T("Venezuela")]			VE = 862,
			[Trl_T("Other")]				Other = 0,
			[Trl_T("Default")]				Default = -1,
		}

		/// <summary>
		/// DoNotChange is 0, the value a NULL date_format or time_format column in DbRegion reads
		/// as; TimeFormats below follows the same rule.
		/// </summary>
		public enum DateFormats
		{
			DoNotChange = 0,
			ddMMyyyy,
			MMddyyyy,
			yyyyMMdd,
		}

		public enum TimeFormats
		{
			DoNotChange = 0,
			_24Hours,
			_AMPM,
		}

		/// <summary>
		/// Numbering starts at 1, so 0 is not a named member; both this class and DbRegion start at
		/// Mathematical.
		/// </summary>
		public enum RoundingMethod
		{
			Mathematical = 1,
			Up,
			Down,
		}

		/// <summary>
		/// These members, like TimeZoneOffset, State and RegionsList above, have no DbField
		/// attribute; the collections below start empty rather than null.
		/// </summary>
		public string TransactionIDBarcodePrefix = "666";
		public decimal BaseCurrencyRatio = 1m;
		/// <summary>
		/// Has a side effect: a non-null price level whose TaxMode is NotDefined is switched to Any
		/// before the decision and stays that way for the caller.
		/// </summary>
		public static bool AddTaxes(CountryCodes country, DbPricelevel pricelevel)
		{
			if (pricelevel != null && pricelevel.TaxMode == DbPricelevel.TaxingMode.NotDefined)
			{
				pricelevel.TaxMode = DbPricelevel.TaxingMode.Any;
			}
			// With no price level, or mode Any, only US, CA, AU and EC add taxes, plus SG when
			// there is no price level or its ServicePercent is 0 or more. With any other mode,
			// taxes are added unless the mode is IncludedVAT. Example: DE with Any gives false, DE
			// with AddedVAT gives true, SG with Any and ServicePercent -1 gives false.
			return (pricelevel == null || pricelevel.TaxMode == DbPricelevel.TaxingMode.Any) ? 
				((country == CountryCodes.US || country == CountryCodes.CA || country == CountryCodes.AU || country == CountryCodes.EC ||
					(country == CountryCodes.SG && (pricelevel == null || pricelevel.ServicePercent >= 0M)))) :
				(pricelevel.TaxMode != DbPricelevel.TaxingMode.IncludedVAT);
		}
		public Dictionary<int, DbVat[]> StateTaxes = new Dictionary<int, DbVat[]>();
		public List<DbSysParamRoundedPayments> RoundedPayments = new List<DbSysParamRoundedPayments>();
		public List<DbRegion> Regions = new List<DbRegion>();
		public List<DbTaxfreeList> TaxfreeLists = new List<DbTaxfreeList>();
		public List<DbDiscount> DiscountsOnNet = new List<DbDiscount>();


		public static StringCollection GetCompliantTaxingModes(CountryCodes country, DbPricelevel.TaxingMode taxMode, out List<DbPricelevel.TaxingMode> compliantTaxingModes)
		{
			// Calls AddTaxes with no price level, so only the country matters: AddedVAT for US,
			// CA, AU, EC and SG, IncludedVAT for every other country.
			DbPricelevel.TaxingMode defaultTaxingMode = AddTaxes(country, null) ? 
					DbPricelevel.TaxingMode.AddedVAT : DbPricelevel.TaxingMode.IncludedVAT;

			// Any is always the first entry, so the list ends up with one or two modes.
			compliantTaxingModes = new List<DbPricelevel.TaxingMode>() { DbPricelevel.TaxingMode.Any };

			// For Default, the given mode is kept and Any is not added twice; for a real country,
			// Any is replaced by that country's default. Example: US with Any gives Any and
			// AddedVAT, while Default with Any gives only Any.
			if (country == CountryCodes.Default)
			{
				if (taxMode != DbPricelevel.TaxingMode.Any)
				{
					compliantTaxingModes.Add(taxMode);
				}
			}
			else
			{
				if (taxMode == DbPricelevel.TaxingMode.Any)
				{
					compliantTaxingModes.Add(defaultTaxingMode);
				}
				else
				{
					compliantTaxingModes.Add(taxMode);
				}
			}
			// The returned strings are the modes' integer values, in the same order as the out
			// list.
			StringCollection retval = new StringCollection();
			foreach (DbPricelevel.TaxingMode selectable in compliantTaxingModes)
			{
				retval.Add(((int)selectable).ToString());
			}
			return retval;
		}

	}

}
