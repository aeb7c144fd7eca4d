using System;
using System.Collections.Generic;
using System.Collections.Specialized;
#pragma warning disable 1591

namespace QUAVORIX.Core.DataClasses {
	[QUAVORIX.Serialization.XMLs.FieldNameConversionMappingAttribute("PayRoundFactor", "payRoundFactor")]
	[DbTableAttribute("system_parameters")] [QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbSystemParameters-19d97a0f-4789-4fbc-8e6e-10fe2d18c0d6"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSystemParameters")] 	public class DbSystemParameters : LocalDBClassBase {
		
		[DbField("id")]
		public int ID;
		[DbField("show_credit_card_num")]
		public bool ShowCreditCardNum;
		[DbField("show_prepay_card_num")]
		public bool ShowPrepayCardNum;
		[DbField("show_credit_balance")]
		public bool ShowCreditBalance;
		[DbField("show_prepay_balance")]
		public bool ShowPrepayBalance;
		[DbField("show_customer_name")]
		public bool ShowCustomerName;
		[DbField("display_currency_symbol")]
		public DisplayCurrencyMode DisplayCurrency=
			DisplayCurrencyMode.Leading;
		
		[DbField("local_currency_description")]
		public string SystemCurrency;
		[DbField("system_currency_symbol")]
		public string CurrencySymbol;
		[DbField("round_factor")]
		public decimal RoundFactor;
		[DbField("country")]
		public DbSystemParameters.CountryCodes Country;
		[DbField("multi_country")]
		public bool MultiCountry;
		[DbField("num_decimals")]
		public int NumDecimals;
		[DbField("optional_decimals")]
		public int OptionalDecimals;
		[DbField("decimal_separator")]
		public string DecimalSeparator;
		[DbField("thousand_separator")]
		public string ThousandSeparator;
		[DbField("decimals_allowed")]
		public bool DecimalsAllowed;
		[DbField("date_format")]
		public DbSystemParameters.DateFormats DateFormat;
		
		[DbField("time_format")]
		public DbSystemParameters.TimeFormats TimeFormat;
		[DbField("date_separator")]
		public string DateSeparator=".";
		[DbField("time_separator")]
		public string TimeSeparator=":";
		[DbField("timezone")]
		public string TimeZoneID;
		[DbField("journal_days")]
		public int JournalDays=180;
		[DbField("transaction_days")]
		public int TransactionDays=90;
		[DbField("trace_days")]
		public int TraceDays=7;
		[DbField("serialized_transactions_days")]
		public int SerializedTransactionsDays=365;
		[DbField("voucher_difference_article_id")]
		public int VoucherDifferenceArticleID;
		[DbField("incomplete_menu_article_id")]
		public int IncompleteMenuArticleID;
		[DbField("voucher_invoice_vat_id")]
		public int VoucherInvoiceVatID;
		[DbField("cashback_payment_id")]
		public int CashbackPaymentID;
		[DbField("pay_rounding_method")]
		public DbSystemParameters.RoundingMethod PayRoundingMethod=
			DbSystemParameters.RoundingMethod.Mathematical;
		
		[DbField("printout_data_days")]
		public int PrintoutDataDays;
		[DbField("activity_log_days",Nullable=true,NullValue=0)]
		public int ActivityLogDays;
		[DbField("expired_placeholder_conv_days")]
		public int ExpiredPlaceholderConvDays;
		[DbField("log_login_logout")]
		public bool LogLoginLogout;
		[DbField("admin_log_days",Nullable=true,NullValue=0)]
		public int AdminLogDays;
		
		[DbField("coupon_whitelist_days")]
		public int CouponWhitelistDays;
		[DbField("housekeeping_time")]
		public int HousekeepingTime;
		[DbField("cashflow_start_time")]
		public int CashflowStartTime;
		[DbField("cashflow_end_time")]
		public int CashflowEndTime;
		[DbField("cashflow_interval")]
		public int CashflowInterval;
		[DbField("log_active_operators")]
		public bool LogActiveOperators;
		[DbField("articles_auto_number",NullValue="",Nullable=true)]
		public string ArticlesAutoNumber;
		
		[DbField("auto_refresh")]
		public int AutoRefresh;
		
		[DbField("expense_note_article_id",Nullable=true,NullValue=0)]
		public int ExpenseNoteArticleID;
		[DbField("pay_difference_article_id",Nullable=true,NullValue=0)]
		public int PayDifferenceArticleId;
		[DbField("split_balance_article_id",Nullable=true,NullValue=0)]
		public int SplitBalanceArticleId;
		[DbField("pay_diff_article_vat_free")]
		public bool PayDifferenceArticleVATFree;
		
		[DbField("pay_round_factor",NullValue=-1,Nullable=true)]
		private decimal payRoundFactor=-1;
		public decimal PayRoundFactor {
			get { return (payRoundFactor == -1) ? .01m : payRoundFactor; }
			set { payRoundFactor = value; }
		}
		public string TransactionIDBarcodePrefix = "666";
		[DbField("pay_difference_discount_id",NullValue=0,Nullable=true)]
		public int PayDifferenceDiscountId;
		
		public int State = States.Undefined;
		/// <summary>State values that name no state of the country (the regions' default, -1).</summary>
		public static class States { public const int Undefined = -1; }
		public decimal BaseCurrencyRatio = 1;
		public Dictionary<int,DbVat[]> StateTaxes = new Dictionary<int,DbVat[]>();
		public List<DbSysParamRoundedPayments> RoundedPayments = new List<DbSysParamRoundedPayments>();
		public List<DbRegion> Regions = new List<DbRegion>();
		public string RegionsList {
			get {
				string res = "0";
				foreach(DbRegion region in Regions) {
					res = res +","+ region.ID.ToString();
				}
				return res;
			}
		}
		[DbField("age_check_from_Card")]
		public bool AgeCheckFromCard;
		[DbField("keyboardlayout2_id")]
		public int KeyboardLayoutId;
		[DbField("save_serialized_trans")]
		public bool SaveSerializedTrans;
		[DbField("partial_reversal_multishop")]
		public bool DeleteAndResumeMultishop;
		[DbField("barcode_type")]
		public int BarcodeType;
		[DbField("barcode_prefix")]
		public string BarcodePrefix;
		[DbField("barcode_counter")]
		public long BarcodeCounter;
		[DbField("barcode_is_substitute")]
		public bool BarcodeIsSubstitute;
		[DbField("price_change_by_bookdate")]
		public bool PriceChangeByBookkeepingDate;
		
		[DbField("multisplit_columns")]
		public int MultiSplitColumns;
		[DbField("multisplit_rows")]
		public int MultiSplitRows;
		
			[DbField("dev_chk_seconds_interval")]
			public int DeviceCheckHealthInterval;
		[DbField("distr_group_file_prefix")]
		public string DistributionGroupFilePrefix;
		[DbField("dietary_allergens_id")]
		public int DietaryAllergensId;
		[DbField("dietary_properties_id")]
		public int DietaryPropertiesId;
		[DbField("dietary_nutr_values_id")]
		public int DietaryNutrValuesId;
		[DbField("dietary_other_info_id")]
		public int DietaryOtherInformationId;
		[DbField("enable_images_reminders")]
		public bool EnableImagesReminders;
		[DbField("consider_seat_number")]
		public bool ConsiderSeatNumber;
		[DbField("rep_hr_show_code_only")]
		public bool ReportHeaderUseCodeOnly;
		[DbField("supplements_to_bottom")]
		public bool SupplementsToBottom;
		
		[DbField("check_signature_plugin")]
		public DbSystemParameters.SignatureCheckTypes CheckSignaturePlugin;
		[DbField("check_mode")]
		public bool CheckMode;
		
		//subsidie payment setting
		[DbField("use_P2P_subsidies")]
		public bool UseP2PForSubsidies=true;
		public const bool WasEmptyDrawerCountDiscardable = true;
		public const string OptionalFieldNameIsEmptyDrawerCountDiscardable = "empty_drawer_count_is_dummy";
		[DbField("empty_drawer_count_is_dummy")]
		protected bool _isEmptyDrawerCountDiscardable = true;
		///<summary>
		///Tells if EmptyDrawerCount field can be discarded, as stored in the system parameters.
		///</summary>
		public bool IsEmptyDrawerCountDiscardable { get { return _isEmptyDrawerCountDiscardable; } }
		
		/// <summary>
		/// Defines if the tax should be added to the amount or be already included (subtract the tax amount from the parameter amount)
		/// </summary>
		/// <param name="country">System tax country</param>
		/// <param name="pricelevel">Target convention</param>
		/// <returns>True if the tax should be added to the amount, False if it should be subtracted from the amount.</returns>
		public static bool AddTaxes(CountryCodes country, DbPricelevel pricelevel) {
			if(pricelevel != null && pricelevel.TaxMode == DbPricelevel.TaxingMode.NotAvailable) {
				pricelevel.TaxMode = DbPricelevel.TaxingMode.Any; //DB accepts unset, set to any to not break legacy code
			}
			return ((pricelevel == null) || (pricelevel.TaxMode == DbPricelevel.TaxingMode.Any)) ? 
				(country == CountryCodes.US || country == CountryCodes.CA || 
				country == CountryCodes.AU || country == CountryCodes.ES || 
				country == CountryCodes.EC || country == CountryCodes.BO ||
				(country == CountryCodes.SG && (pricelevel == null || pricelevel.ServicePercent >= 0))
				)
			:
				pricelevel.TaxMode != DbPricelevel.TaxingMode.IncludedVAT;
		}
		
		public static StringCollection GetCompliantTaxingModes(CountryCodes country, DbPricelevel.TaxingMode taxMode, out List<DbPricelevel.TaxingMode> compliantTaxingModes) {
			DbPricelevel.TaxingMode defaultMode = (AddTaxes(country,null) 
				 ? DbPricelevel.TaxingMode.ExcludedGST 
				: DbPricelevel.TaxingMode.IncludedVAT);
			compliantTaxingModes = new List<DbPricelevel.TaxingMode>() { DbPricelevel.TaxingMode.Any };
			if(country == CountryCodes.Default) { //Accept any if Context is Any & TaxingMode is specific
				if(taxMode != DbPricelevel.TaxingMode.Any) {
					compliantTaxingModes.Add(taxMode);
				}
			} else {
				if(taxMode == DbPricelevel.TaxingMode.Any) {
					compliantTaxingModes.Add(defaultMode);
				} else {
					compliantTaxingModes.Add(taxMode);
				}
			}
			StringCollection colComplientTaxingModes = new StringCollection();
			foreach(DbPricelevel.TaxingMode mode in compliantTaxingModes) {
				colComplientTaxingModes.Add(((int)mode).ToString());
			}
			return colComplientTaxingModes;
		}
		#region Setting Types
		
		[QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbSystemParameters+SignatureCheckTypes-70b17d87-00b6-4d04-bedc-c342cbdc1939"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSystemParameters+SignatureCheckTypes")] 		public enum SignatureCheckTypes {
			NoCheck = 0,
			AnyCertificate = 1,
			QuavorixCertificate = 2,
			AllAuthorizedIssuers = 3
		}
		
		[QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbSystemParameters+RoundingMethod-bbe85f43-ff87-4f99-8fd9-c5e5931e48d5"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSystemParameters+RoundingMethod")] 		public enum RoundingMethod {
			Mathematical = 1,
			Up = 2,
			Down = 3
		}
		
		
		[QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbSystemParameters+CountryCodes-05808bf0-7548-4dda-a3e7-13aefe3d0bd8"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSystemParameters+CountryCodes")] 		public enum CountryCodes {
			[QUAVORIX.Translation.Trl_TAttribute("Argentina")] AR = 32,
			[QUAVORIX.Translation.Trl_TAttribute("Australia")] AU = 36,
			[QUAVORIX.Translation.Trl_TAttribute("Austria")] AT = 40,
			[FiscalCertificationAttribute(true)][QUAVORIX.Translation.Trl_TAttribute("Belgium")] BE = 56,
			[QUAVORIX.Translation.Trl_TAttribute("Bolivia")] BO = 68,
			[QUAVORIX.Translation.Trl_TAttribute("Brazil")] BR = 76,
			[QUAVORIX.Translation.Trl_TAttribute("Canada")] CA = 124,
			[QUAVORIX.Translation.Trl_TAttribute("Chile")] CL = 152,
			[QUAVORIX.Translation.Trl_TAttribute("China")] CN = 156,
			[QUAVORIX.Translation.Trl_TAttribute("Colombia")] CO = 170,
			[QUAVORIX.Translation.Trl_TAttribute("Czech Republic")] CZ = 203,
			[QUAVORIX.Translation.Trl_TAttribute("Denmark")] DK = 208,
			[QUAVORIX.Translation.Trl_TAttribute("Ecuador")] EC = 218,
			[FiscalCertificationAttribute(true)][QUAVORIX.Translation.Trl_TAttribute("El Salvador")] SV = 222,
			[QUAVORIX.Translation.Trl_TAttribute("Finland")] FI = 246,
			[FiscalCertificationAttribute(true)][QUAVORIX.Translation.Trl_TAttribute("France")] FR = 250,
			[QUAVORIX.Translation.Trl_TAttribute("Germany")] DE = 276,
			[QUAVORIX.Translation.Trl_TAttribute("Hungary")] HU = 348,
			[QUAVORIX.Translation.Trl_TAttribute("Italy")] IT = 380,
			[QUAVORIX.Translation.Trl_TAttribute("Japan")] JP = 392,
			[QUAVORIX.Translation.Trl_TAttribute("Luxembourg")] LU = 442,
			[QUAVORIX.Translation.Trl_TAttribute("Mexico")] MX = 484,
			[QUAVORIX.Translation.Trl_TAttribute("Monaco")] MC = 492,
			[QUAVORIX.Translation.Trl_TAttribute("Netherlands")] NL = 528,
			[QUAVORIX.Translation.Trl_TAttribute("Norway")] NO = 578,
			[QUAVORIX.Translation.Trl_TAttribute("Panama")] PA = 591,
			[QUAVORIX.Translation.Trl_TAttribute("Philippines")] PH = 608,
			[QUAVORIX.Translation.Trl_TAttribute("Poland")] PL = 616,
			[FiscalCertificationAttribute(true)][QUAVORIX.Translation.Trl_TAttribute("Portugal")] PT = 620,
			[QUAVORIX.Translation.Trl_TAttribute("Puerto Rico")] PR = 630,
			[QUAVORIX.Translation.Trl_TAttribute("Romania")] RO = 642,
			[QUAVORIX.Translation.Trl_TAttribute("Saudi Arabia")] SA = 682,
			[QUAVORIX.Translation.Trl_TAttribute("Singapore")] SG = 702,
			[QUAVORIX.Translation.Trl_TAttribute("Vietnam")] VT = 704,
			[QUAVORIX.Translation.Trl_TAttribute("Slovenia")] SI = 705,
			[FiscalCertificationAttribute(true)][QUAVORIX.Translation.Trl_TAttribute("Spain")] ES = 724,
			[QUAVORIX.Translation.Trl_TAttribute("Sweden")] SE = 752,
			[QUAVORIX.Translation.Trl_TAttribute("Switzerland")] CH = 756,
			[QUAVORIX.Translation.Trl_TAttribute("Thailand")] TH = 764,
			[QUAVORIX.Translation.Trl_TAttribute("United Kingdom")] GB = 826,
			[QUAVORIX.Translation.Trl_TAttribute("United States")] US = 840,
			[QUAVORIX.Translation.Trl_TAttribute("Venezuela")] VE = 862,
			
			[QUAVORIX.Translation.Trl_TAttribute("Other")] Other = 0,
			[QUAVORIX.Translation.Trl_TAttribute("Default")] Default = -1,
			France = FR,
			Canada = CA,
			Sweden = SE,
			Thailand = TH,
			Finland = FI,
			CountryCode_756 = CH,
			BELGIUM_380 = BE,
			None = Other,
			UNKNOWN = Other,
			INVALID = Other,
			Italy = IT,
			HR = 191
		}
		
		[QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbSystemParameters+TimeFormats-56d9f1e4-4e24-44f7-9929-652c2ca2d900"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSystemParameters+TimeFormats")] 		public enum TimeFormats {
			DoNotChange = 0,
			_24Hours = 1,
			_AMPM = 2,
			NONE = DoNotChange,
			OFTDAY_12_HOUR = _AMPM,
			h12 = _AMPM
		}
		
		[QUAVORIX.Serialization.XMLs.SerializationMapAttribute("DbSystemParameters+DateFormats-663df8a7-d4a5-4938-a154-1fcc2dffdbb7"), QUAVORIX.Serialization.XMLs.SerializationCompatibilityMapAttribute("QUAVORIX.FrontEnd.DataClasses.DbSystemParameters+DateFormats")] 		public enum DateFormats {
			DoNotChange = 0,
			ddMMyyyy = 1,
			MMddyyyy = 2,
			yyyyMMdd = 3,
			NONE = DoNotChange,
			MMDDYYYY = MMddyyyy,
			YYYYMMDD = yyyyMMdd,
			French = ddMMyyyy,
			German = ddMMyyyy
		}
		#endregion
		public List<DbDiscount> DiscountsOnNet = new List<DbDiscount>();
	}
}
