using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;

using QUAVORIX.Debug;
using QUAVORIX.Utilities;
using QUAVORIX.DbHelper;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using QUAVORIX.Translation;


namespace QUAVORIX.FrontEnd.DataClasses 
{
    /// <summary>
    /// One till drawer count, with sold, prepay, withdrawal, deposit, counted and difference
    /// amounts per payment medium.
    /// </summary>
    [Serializable]
    [DbTable("drawer_counts")]
    public class DbDrawerCount : LocalDBClassBase 
    {
        [DbField("id")]
        public int ID;

        [DbField("closing_id")]
        public int ClosingID;

        /// <summary>
        /// A null operator column is read as 0, so 0 here means no operator.
        /// </summary>
        [DbField("operator_id", Nullable = true, NullValue = 0)]
        public int OperatorID;

        [DbField("is_init_drawer_count")]
        public bool IsInitDrawerCount;

        [DbField("timestamp")]
        public DateTime TimeStamp;

        [DbField("retries")]
        public int CurrentRetries;

        [DbField("drawer_count_amount")]
        public decimal NewCashAmount;

        /// <summary>
        /// Not mapped to a column, so it is never read from or written to the table and holds only
        /// an in-memory value.
        /// </summary>
        public decimal OldCashAmount;

        public decimal NotesAmount;
        public decimal CoinsAmount;
        
        /// <summary>
        /// Every nullable amount reads as 0 when the column is null, so the derived totals below
        /// never meet a null.
        /// </summary>
        [DbField("prepay_cash_amount", Nullable = true, NullValue = 0)]
        public decimal PrepayCashAmount;

        [DbField("prepay_cash_amount_pre", Nullable = true, NullValue = 0)]
        public decimal PrepayCashAmountPreCollected;
        /// <summary>
        /// Pre-collected prepay cash already taken before this count, so the remainder is what was
        /// collected after it; for example 120 prepaid with 80 pre-collected leaves 40.
        /// </summary>
        public decimal PrepayCashAmountPostCollected { get { return PrepayCashAmount - PrepayCashAmountPreCollected; } }

        [DbField("prepay_creditcards_amount", Nullable = true, NullValue = 0)]
        public decimal PrepayCreditcardsAmount;

        [DbField("prepay_creditcards_amount_pre", Nullable = true, NullValue = 0)]
        public decimal PrepayCreditcardsAmountPreCollected;
        public decimal PrepayCreditcardsAmountPostCollected { get { return PrepayCreditcardsAmount - PrepayCreditcardsAmountPreCollected; } }

        [DbField("prepay_cheques_amount", Nullable = true, NullValue = 0)]
        public decimal PrepayChequesAmount;

        [DbField("prepay_cheques_amount_pre", Nullable = true, NullValue = 0)]
        public decimal PrepayChequesAmountPreCollected;
        public decimal PrepayChequesAmountPostCollected { get { return PrepayChequesAmount - PrepayChequesAmountPreCollected; } }

        [DbField("prepay_vouchers_amount", Nullable = true, NullValue = 0)]
        public decimal PrepayVouchersAmount;

        [DbField("prepay_vouchers_amount_pre", Nullable = true, NullValue = 0)]
        public decimal PrepayVouchersAmountPreCollected;
        public decimal PrepayVouchersAmountPostCollected { get { return PrepayVouchersAmount - PrepayVouchersAmountPreCollected; } }

        [DbField("sold_cash_amount", Nullable = true, NullValue = 0)]
        public decimal SoldCashAmount;

        [DbField("sold_currencies_amount", Nullable = true, NullValue = 0)]
        public decimal SoldCurrenciesAmount;

        [DbField("sold_creditcards_amount", Nullable = true, NullValue = 0)]
        public decimal SoldCreditCardsAmount;

        [DbField("sold_vouchers_amount", Nullable = true, NullValue = 0)]
        public decimal SoldVouchersAmount;

        [DbField("sold_cheques_amount", Nullable = true, NullValue = 0)]
        public decimal SoldChequesAmount;

        [DbField("sold_debitors_amount", Nullable = true, NullValue = 0)]
        public decimal SoldDebitorsAmount;

        [DbField("sold_subsidies_amount", Nullable = true, NullValue = 0)]
        public decimal SoldSubsidiesAmount;

        [DbField("sold_customercards_amount", Nullable = true, NullValue = 0)]
        public decimal SoldCustomercardsAmount;

        [DbField("sold_customercards_amount_pre", Nullable = true, NullValue = 0)]
        public decimal SoldCustomercardsAmountPreCollected;
        public decimal SoldCustomercardsAmountPostCollected { get { return SoldCustomercardsAmount - SoldCustomercardsAmountPreCollected; } }

        [DbField("counted_cash_amount", Nullable = true, NullValue = 0)]
        public decimal CountedCashAmount;

        [DbField("added_cash_input")]
        public bool AddedCashInput;

        [DbField("counted_currencies_amount", Nullable = true, NullValue = 0)]
        public decimal CountedCurrenciesAmount;
        /// <summary>
        /// Per-currency amounts keyed by an integer, presumably a currency identifier; none of
        /// these dictionaries are mapped to columns.
        /// </summary>
        public Dictionary<int, decimal> InitialCurrencies;
        public Dictionary<int, decimal> SoldCurrencies;
        public Dictionary<int, decimal> WithdrawalCurrencyAmounts;
        public Dictionary<int, decimal> DepositCurrencies;
        public Dictionary<int, decimal> CountedCurrencies;
        public Dictionary<int, decimal> DifferenceCurrencies;

        [DbField("counted_creditcards_amount", Nullable = true, NullValue = 0)]
        public decimal CountedCreditCardsAmount;

        [DbField("counted_vouchers_amount", Nullable = true, NullValue = 0)]
        public decimal CountedVouchersAmount;

        [DbField("counted_cheques_amount", Nullable = true, NullValue = 0)]
        public decimal CountedChequesAmount;

        [DbField("difference_cash_amount", Nullable = true, NullValue = 0)]
        public decimal DifferenceCashAmount;

        [DbField("difference_currencies_amount", Nullable = true, NullValue = 0)]
        public decimal DifferenceCurrenciesAmount;

        [DbField("difference_creditcards_amount", Nullable = true, NullValue = 0)]
        public decimal DifferenceCreditCardsAmount;

        [DbField("difference_vouchers_amount", Nullable = true, NullValue = 0)]
        public decimal DifferenceVouchersAmount;

        [DbField("difference_cheques_amount", Nullable = true, NullValue = 0)]
        public decimal DifferenceChequesAmount;

        [DbField("initial_cash_amount", Nullable = true, NullValue = 0)]
        public decimal InitialCashAmount;

        [DbField("initial_currencies_amount", Nullable = true, NullValue = 0)]
        public decimal InitialCurrenciesAmount;

        [DbField("withdrawals_total", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsTotal;

        [DbField("withdrawals_currencies", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsCurrencies;

        [DbField("withdrawals_creditcards", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsCreditCards;

        [DbField("withdrawals_vouchers", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsVouchers;

        [DbField("withdrawals_cheques", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsCheques;

        [DbField("withdrawals_debitors", Nullable = true, NullValue = 0)]
        public decimal WithdrawalsDebitors;

        [DbField("deposits_total", Nullable = true, NullValue = 0)]
        public decimal DepositsTotal;

        [DbField("deposits_currencies", Nullable = true, NullValue = 0)]
        public decimal DepositsCurrencies;

        [DbField("print_at_next_logon")]
        public bool PrintAtNextLogon;
        public List<int> UsedCoins;
        public bool FilterUnusedCoins;
        public List<int> UsedCreditCards;
        public bool FilterUnusedCreditCards;
        public List<int> UsedVouchers;
        public bool FilterUnusedVouchers;
        public List<int> UsedCheques;
        public bool FilterUnusedCheques;

        /// <summary>
        /// Sums sold and prepay amounts across media, but leaves out debitors, subsidies and
        /// customer cards even though those are stored too; for example cash 100, vouchers 20 and
        /// prepay cash 30 give 150.
        /// </summary>
        public decimal TotalAmountSold{ get { return	SoldCashAmount +
														SoldCurrenciesAmount +
														SoldCreditCardsAmount +
														SoldVouchersAmount +
														SoldChequesAmount +
														PrepayCashAmount +
														PrepayVouchersAmount +
														PrepayChequesAmount +
														PrepayCreditcardsAmount;
									} 
		}

		/// <summary>
		/// WithdrawalsDebitors is stored but not part of this total; for example a general
		/// withdrawal of 50 plus 10 in currencies gives 60.
		/// </summary>
		public decimal TotalWithdrawals{ get { return 	WithdrawalsTotal + 
														WithdrawalsCurrencies + 
														WithdrawalsCreditCards +
														WithdrawalsCheques +
														WithdrawalsVouchers;
										}
		}

        public decimal TotalDeposits { get { return DepositsTotal + DepositsCurrencies; } }
        
        /// <summary>
        /// All lists and dictionaries start empty so callers can add to them without null checks,
        /// including on a freshly built record before it is loaded.
        /// </summary>
        public DbDrawerCount()
        {
            UsedCoins = new List<int>();
            UsedCreditCards = new List<int>();
            UsedVouchers = new List<int>();
            UsedCheques = new List<int>();
            InitialCurrencies = new Dictionary<int, decimal>();
            SoldCurrencies = new Dictionary<int, decimal>();
            WithdrawalCurrencyAmounts = new Dictionary<int, decimal>();
            DepositCurrencies = new Dictionary<int, decimal>();
            CountedCurrencies = new Dictionary<int, decimal>();
            DifferenceCurrencies = new Dictionary<int, decimal>();
        
        }
    }

    /// <summary>
    /// One counted line of a drawer count, linked to its parent through DrawerCountID.
    /// </summary>
    [DbTable("drawer_count_items")]
    [Serializable]
    public class DbDrawerCountItem : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("drawer_count_id", IsReferenceField = true)]
        public int DrawerCountID;

        [DbField("count_type")]
        public CountType Type;
        
        [DbField("count_ident", Nullable = true, NullValue = 0)]
        public int CountID;

        [DbField("voucher_id", Nullable = true, NullValue = 0)]
        public int VoucherID;
        
        [DbField("credit_card_id", Nullable = true, NullValue = 0)]
        public int CreditCardID;
        
        [DbField("currency_id", Nullable = true, NullValue = 0)]
        public int CurrencyID;

        [DbField("quantity")]
        public decimal NewQuantity;

        public decimal OldQuantity;

        [DbField("value")]
        public decimal NewValue;

        public decimal OldValue;

        public decimal CurrencyValue;

		[DbField("currency_difference")]
		public decimal? CurrencyDifference;

        /// <summary>
        /// Equal if TYPE and IDENT are identical.
        /// Type cast checks will fail if objects are not of same type.
        /// </summary>

        public override bool Equals(object obj)
        {
            DbDrawerCountItem item = obj as DbDrawerCountItem;
            if ( item != null)
            {
                if (item.Type != this.Type) return false;
                if (item.CountID != this.CountID) return false;
                if (item.CreditCardID != this.CreditCardID) return false;
                if (item.CurrencyID != this.CurrencyID) return false;
                if (item.VoucherID != this.VoucherID) return false;

                // identical
                return true;
            }

            // not identical
            return false;
        }

        /// <summary>
        /// The hash uses the same fields that Equals compares, so equal items hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = (int)this.Type;
                hash = hash * 31 + this.CountID;
                hash = hash * 31 + this.CreditCardID;
                hash = hash * 31 + this.CurrencyID;
                hash = hash * 31 + this.VoucherID;
                return hash;
            }
        }

        public string Description = "";

        public List<DbDrawerCountItemsCurrencies> CurrenciesDetails = new List<DbDrawerCountItemsCurrencies>();

        /// <summary>
        /// The numbers are stored in count_type, so existing values must keep their numbers; 2, 6
        /// and 7 are not used.
        /// </summary>
        public enum CountType
        {
            CustomValue = -1,

            TotalDrawer = 0,
            NotesCoins = 1,
            CreditCards = 3,
            Vouchers = 4,
            Cheques = 5,

            Currencies = 8,
        }
    }

    /// <summary>
    /// Per-denomination detail for a currency count line.
    /// </summary>
    [DbTable("drawer_count_items_curr")]
    [Serializable]
    public class DbDrawerCountItemsCurrencies : LocalDBClassBase
    {
        [DbField("id")]
        public int ID;

        [DbField("drawer_count_items_id", IsReferenceField = true)]
        public int DrawerCountItemID;

        [DbField("count_ident", Nullable = true, NullValue = 0)]
        public int CountID;

        [DbField("quantity")]
        public decimal NewQuantity;

        public decimal OldQuantity;

        [DbField("value")]
        public decimal NewValue;

        public decimal OldValue;

        /// <summary>
        /// Items match on parent item and count identifier only; quantities and values are not
        /// compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            DbDrawerCountItemsCurrencies item = obj as DbDrawerCountItemsCurrencies;
            if (item != null)
            {
                if (item.DrawerCountItemID != this.DrawerCountItemID) return false;
                if (item.CountID != this.CountID) return false;

                // identical
                return true;
            }

            // not identical
            return false;
        }

        /// <summary>
        /// Uses the parent item and CountID, the same fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return unchecked(this.DrawerCountItemID * 397) ^ this.CountID;
        }
    }

    /// <summary>
    /// Warning and error limits for count differences per shop, count type and currency.
    /// </summary>
    [Serializable]
    [DbTable("drawer_count_tolerances")]
    public class DbDrawerCountTolerance : LocalDBClassBase
    {
		[DbField("id")]
		public int ID;

		[DbField("shop_id")]
		public int ShopID;

		[DbField("count_type")]
		public DbDrawerCountItem.CountType Type;

		[DbField("currency_id")]
		public int CurrencyID;

		public string CurrencyCode;

		[DbField("enabled")]
		public bool Enabled;

		[DbField("warning_tolerance")]
		public decimal WarningTolerance;

		[DbField("error_tolerance")]
		public decimal ErrorTolerance;

		/// <summary>
		/// Disabled is 0, so a default value of this enum means no tolerance check.
		/// </summary>
		public enum ToleranceLevel
		{
			Disabled = 0,
			Ok = 1,
			Warning = 2,
			Error = 3,
		}
    }


	
	/// <summary>
	/// Preset printout information from/to common db
	/// </summary>

	[DbTable("shared_printers")]
	public class DbSharedPrinter: LocalDBClassBase
	{
		//____________________________________________________________________
		/// <summary>
		/// Database Identificator 
		/// </summary>

		[DbField("id")]
		public int ID;

		/// <summary>
		/// Printout code
		/// </summary>

		[DbField("code", IsUniqueKeyMember=true)]
		public int Code;

		/// <summary>
		/// Printout description
		/// </summary>

		[DbField("description")]
		public string Description;

		/// <summary>
		/// Visibility criteria
		/// </summary>

		[DbField("visibility_criteria_id")]
		public int VisibilityCriteriaID;

		/// <summary>
		/// Printer port
		/// </summary>

		[DbField("printer_port")] 
		public string PrinterPort;

		/// <summary>
		/// Printer model 
		/// </summary>

		[DbField("printer_model")]
		public PrinterModels PrinterModel;

		/// <summary>
		/// Additional parameters (plugin dependant)
		/// </summary>

		[DbField("additional_parameters")]
		public string AdditionalParameters;

		/// <summary>
		/// Queue polling interval
		/// </summary>

		[DbField("queue_polling_delay")] 
		public int QueuePollingInterval;

		/// <summary>
		/// Queue Timeout
		/// </summary>

		[DbField("queue_timeout")] 
		public int QueueTimeout;

		/// <summary>
		/// File despool retry interval
		/// </summary>

		[DbField("job_despool_interval")] 
		public int JobDespoolInterval;

		/// <summary>
		/// Job despool timeout
		/// </summary>

		[DbField("job_despool_timeout")] 
		public int JobDespoolTimeout;

		/// <summary>
		/// Determines if printer is enabled
		/// </summary>

		public bool IsEnabled=true;

		/// <summary>
		/// Determines if printer has spooling
		/// </summary>

		public bool SpoolingEnabled
		{
			// Spooling needs a non-local model and both despool settings above zero; a zero
			// interval or timeout turns it off.
			get { return PrinterModel!=PrinterModels.LocalPrinter &&
						JobDespoolInterval>0 &&
						JobDespoolTimeout>0
				;}
		}

		/// <summary>
		/// Determines if printer is fiscal
		/// </summary>

		public bool IsFiscal
		{
			// Any model numbered 100 or higher counts as fiscal, so a new fiscal model needs a
			// number at or above PD_215 and a non-fiscal one must stay below it.
			get { return (PrinterModel>=PrinterModels.PD_215);}
		}

		/// <summary>
		/// Returns printer description
		/// </summary>
		/// <returns></returns>

		public override string ToString()
		{
			// Builds a space-separated key=value line for the printer setup from this record.
			string ret;

			if (IsFiscal)
			{
				ret="FISCAL_PRINTER ";
			}
			else
			{
				ret="PRINTER ";
			}

			// windows printer->fiscal (name only) ;network based->fiscal (ip:port);

			// plugin or internal ?

			if (PrinterModel.ToString().ToLower().EndsWith("dll"))
			{
				// print model is a dll (plugin)
				ret+=" Type="+ PrinterModel.ToString().Replace("_",".");
			}
			else  // internal
			{
				// standard; replace _ by -
				ret+=" Type="+ PrinterModel.ToString().Replace("_","-");
			}

			// name or port?

			if (PrinterModel==PrinterModels.WindowsBill)
			{
				// windows; name yes
				ret+=" Name="+PrinterPort;
			} 
			else if (!string.IsNullOrEmpty(PrinterPort))
			{
				// not windows
				ret+=" Port="+PrinterPort;
			}

			// polling delay and jobtimeout for network printers and raw events (pipe)

			if (PrinterPort!=null)
			{
				// raw printer
				if (PrinterPort.StartsWith("\\\\") || PrinterPort.ToLower().StartsWith("raw://")) 
				{
					// supply data
					ret+=String.Format(" PollingDelay={0} JobTimeout={1} ",
						this.QueuePollingInterval,
						this.QueueTimeout*1000	// ini is in msec, db in sec
						);
				}
			}

			// spooling disable yes/no

			if (SpoolingEnabled)
			{
				// can disable spool
				ret+=" CanDisable=Spool ";
			}
			else
			{
				// no chance on disabling
				ret+=" CanDisable=yes ";
			}

			// force parameters ?

			if (!String.IsNullOrEmpty(AdditionalParameters))
			{
				// Extra parameters go last, appended without any check.
				ret+=AdditionalParameters+" ";
			}

			return ret;
		}

		/// <summary>
		/// Equal if ID is identical.
		/// Type cast checks will fail if objects are not Dbsharedprinters.
		/// </summary>

		public override bool Equals(object obj)
		{
			// Printers are equal by ID alone, which matches the ID hash below.
			DbSharedPrinter item = obj as DbSharedPrinter;
			return (item != null) && (item.ID == this.ID);
		}

		/// <summary>
		/// Hash code is the ID
		/// </summary>
		/// <returns></returns>

		public override int GetHashCode()
		{
			return this.ID;
		}


		#region printer models

		/// <summary>
		/// Values are stored in printer_model; IsFiscal depends on their order, so renumbering
		/// changes which printers count as fiscal.
		/// </summary>
		public enum PrinterModels
		{
			[Trl_T("The system printer")]  LocalPrinter=0,

			[Trl_T("Windows GDI printer.")] WindowsBill=1,

			[Trl_T("Epson thermal printer TM-T88")] TM_T88=2,
			[Trl_T("Epson dot-matrix printer TM-U210")] TM_U210=3,
			[Trl_T("Epson dot-matrix printer TM-U300")] TM_U300=4,
			[Trl_T("Epson dot-matrix printer TM-U230")] TM_U230=5,
			[Trl_T("TM-T88 in graphical mode")] BITMAPTM_T88=6,
			[Trl_T("Toshiba B-EP")] TOSHIBAB_EP=7,

			[Trl_T("IBM/Custom PD215 fiscal printer")] PD_215=100,

			[Trl_T("Networked Epson FP90III")] Plugin_EpsonFP90III_dll=101
	
		}
			#endregion
	}

	/// <summary>
	/// Bitmaps that are loaded to the printer with
	/// an index number.
	/// </summary>

	[DbTable("till_printer_bitmaps")]
	public class DbTillPrinterBitmap : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;

		[DbField("bitmap_id")]
		public int BitmapID;

		[DbField("bitmap_index")]
		public int BitmapIndex;
	}

	/// <summary>
	/// Production center unit
	/// </summary>
	/// <remarks>
	/// 
	/// Printout at table opening		: the choosen printer only
	/// Printout of items tranferred	: production center of origin get a precoix printout
	/// 								  production center of destination selected (from menu ?)
	/// 								  
	/// 
	/// </remarks>

	[Serializable]
	[DbTable("production_centers")]
	public class DbProductionCenter : LocalDBClassBase
	{
		//____________________________________________________________________
		/// <summary>
		/// Database Identificator 
		/// </summary>
		
		[DbField("id")]
		public int ID;

		/// <summary>
		/// Visibility criteria
		/// </summary>
		
		[DbField("visibility_criteria_id", IsUniqueKeyMember=true)]
		public int VisibilityCriteriaID;

		/// <summary>
		/// Production center code
		/// </summary>

		[DbField("code", IsUniqueKeyMember=true)]
		public int Code;

		/// <summary>
		/// Production center description
		/// </summary>

		[DbField("description")]
		public string Description;

		/// <summary>
		/// Other informations
		/// </summary>

		[DbField("notes1")]
		public string Notes1;

		/// <summary>
		/// Printer identification
		/// </summary>

		[DbField("printer1_id")]
		public int Printer1ID;

		/// <summary>
		/// Choosen printer template
		/// </summary>

		[DbField("printer1_template_id")]
		public int Printer1TemplateID;

		/// <summary>
		/// Printer identification
		/// </summary>

		[DbField("printer2_id")]
		public int Printer2ID;

		/// <summary>
		/// Choosen printer template (second physical printer)
		/// </summary>
		
		[DbField("printer2_template_id")] 
		public int Printer2TemplateID;

		/// <summary>
		/// Printing behavior when creating articles
		/// </summary>

		[DbField("article_creation_behavior")]
		public ProductionCenterPrintout ArticleCreationBehavior;

		/// <summary>
		/// Printing behavior when calling courses
		/// </summary>

		[DbField("course_call_behavior")]
		public ProductionCenterPrintout CourseCallBehavior;

		/// <summary>
		/// Removes double printouts
		/// </summary>

		[DbField("remove_double_printouts")]
		public bool RemoveDoublePrintouts;

		/// <summary>
		/// Drink dispenser ID
		/// </summary>

		[DbField("drink_dispenser_iD", Nullable = true, NullValue = 0)]
		public int DrinkDispenserID;

        /// <summary>
        /// Print only notifies
        /// </summary>

        [DbField("print_only_notifies")]
        public bool PrintOnlyNotifies;

        /// <summary>
        /// Max order num
        /// </summary>

        [DbField("max_order_num")]
        public int MaxOrderNum;

        /// <summary>
        /// Last order num
        /// </summary>

        [DbField("last_order_num")]
        public int LastOrderNum;

        /// <summary>
        /// Print all articles
        /// </summary>

        [DbField("print_joined")]
        public ProductionCenterPrintJoinTypes PrintJoined;
        
        /// <summary>
        /// Join comments
        /// </summary>
        
        [DbField("join_comments")]
        public bool JoinComments;
        
        /// <summary>
        /// Notifications
        /// </summary>

        public DbProductionCenterNotification[] Notifications;

		/// <summary>
		/// Current Order Num
		/// </summary>

		public string CurrentOrderNum;

		/// <summary>
		/// Not mapped to a column, so it lives only in memory.
		/// </summary>
		public bool IsBackup;
	}

	/// <summary>
	/// Production center pool friend entry
	/// </summary>
	
	[DbTable("production_center_notifies")]
	public class DbProductionCenterNotification : LocalDBClassBase
	{
		[DbField("id")] 
		public int ID;

		[DbField("production_center_id")]
		public int ProductionCenterID;

		[DbField("prodcenter_notify_id")]
		public int ProductionCenterNotifyID;
	}


	//============================================================================
	/// <summary>
	/// Override the default production center selection criteria for a printout if
    /// the printout is done from a till which is in a special production center selection criterymode.
	/// </summary>
	
	public class DbTillProductionCenterOverride : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;

		[DbField("till_id")]
		public int TillID;

		[DbField("from_prod_center_id")]
		public int FromProductionCenterID;

		[DbField("to_prod_center_id")]
		public int ToProductionCenterID;
	}

	//============================================================================
	/// <summary>
	/// Override the default production center selection criteria for a printout if
    /// the printout is done from a table which is in a special production center selection criterymode.
	/// </summary>
	
	public class DbHallProductionCenterOverride : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;

		[DbField("hall_id")]
		public int HallID;

		[DbField("from_prod_center_id")]
		public int FromProductionCenterID;

		[DbField("to_prod_center_id")]
		public int ToProductionCenterID;
	}
	
	/// <summary>
	/// A card load that failed, with the transaction number of its recovery; a null recovery column
	/// reads as 0.
	/// </summary>
	[Serializable]
	[DbTable("failed_card_loads")]
	public class DbFailedCardLoad : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;

		[DbField("failure_date")]
		public DateTime FailureDate;

		[DbField("till_id")]
		public int TillID;

		[DbField("card_num")]
		public string CardNum;

		[DbField("note_value")]
		public decimal NoteValue;

		[DbField("failure_trans_num")]
		public int             FailureTransNum;

		[DbField("recovery_trans_num", Nullable = true, NullValue = 0)]
		public int             RecoveryTransNum;

		/// <summary>
		/// Not mapped, so the flag is in-memory only and a record loaded from the table starts as
		/// false.
		/// </summary>
		public bool ModifiedOffline = false;
	}
	
	/// <summary>
	/// An untyped list that accepts only DbFailedCardLoad through Add; the indexer casts on read.
	/// </summary>
	[Serializable]
	public class DbFailedCardLoads
	{
		#region members
		//====================================================================================

		private readonly ArrayList items;

		#endregion

		//============================================================================
		#region Items

		#region public functions
		//===========================================================================
		public DbFailedCardLoads()
		{
			items = new ArrayList();
		}

		//===========================================================================
		public void Add(DbFailedCardLoad item)
		{
			this.items.Add(item);
		}

	
		#endregion

		//============================================================================
		//
		public int Count
		{
			get
			{
				return this.items.Count;
			}
		}

		//============================================================================
		//
		public DbFailedCardLoad this[int i]
		{
			get
			{
				return (DbFailedCardLoad)this.items[i];
			}
			set
			{
				this.items[i] = value;
			}
		}

		//============================================================================
		//
		public bool ModifiedOffline
		{
			// The collection reports modified offline if any one item is; an empty collection
			// returns false.
			get
			{
				for (int i = 0; i < Count; ++i)
				{
					if (this[i].ModifiedOffline)
					{
						// an item has been modified offline => the whole table is offline
						return true;
					}
				}

				// all items are online
				return false;
			}
		}
		#endregion
	}

	//======================================================================
	/// <summary>
	/// Restaurant hall
	/// </summary>

	[DbTable("restaurant_halls")]
	public class DbHall : LocalDBClassBase
	{
		//____________________________________________________________________
		/// <summary> 
		/// Database Identificator 
		/// </summary>

		[DbField("id")]
		public int	ID;
		
		/// <summary>
		/// Hall code
		/// </summary>

		[DbField("code", IsUniqueKeyMember=true)] 
		public int	Code;

		/// <summary>
		/// Hall description
		/// </summary>

		[DbField("description")]
		public string Description;

		/// <summary>
		/// Visibility criteria
		/// </summary>

		[DbField("visibility_criteria_id")]
		public int	VisibilitaCriteriaID;
		
		/// <summary>
		/// Pricelevel identificator
		/// </summary>

		[DbField("pricelevel_id", NullValue = 0, Nullable = true)]
		public int	PricelevelID;
		
		/// <summary>
		/// Show freetable borders
		/// </summary>

		[DbField("show_freetable_borders")]
		public bool ShowFreetableBorders;
		
		/// <summary>
		/// Fill occupied table
		/// </summary>

		[DbField("fill_occupied_table")]
		public bool FillOccupiedTable;

		/// <summary>
		/// Free table color
		/// </summary>

		[DbField("freetable_color")]
		public int	FreeTableColor;

		/// <summary>
		/// Occupied table color
		/// </summary>

		[DbField("occuptable_color")]
		public int	OccupiedTableColor;

		/// <summary>
		/// Other operators table color
		/// </summary>

		[DbField("othertable_color")]
		public int	OtherTableColor;

		/// <summary>
		/// Opened but locked table gui color
		/// </summary>
		
		[DbField("lockedtable_color")]
		public int LockedTableColor;
		
		/// <summary>
		/// Not served table gui color
		/// </summary>

		[DbField("notserved_color")]
		public int	NotServedTableColor;

		/// <summary>
		/// Not served table timeout to highlight gui color
		/// </summary>

		[DbField("notserved_timeout")]
		public int	NotServedTableTimeout;

		/// <summary>
		/// Confirm table closing
		/// </summary>

		[DbField("confirm_table_closing")]
		public bool ConfirmTableClosing;

		/// <summary>
		/// Floor icon IDentificator
		/// </summary>

		[DbField("floor_icon_id", NullValue = 0, Nullable = true)]
		public int	FloorIconID;

		/// <summary>
		/// Show monitor messages
		/// </summary>

		[DbField("show_monitor_messages")]
		public bool ShowMonitorMessages;
		
		//============================================================================
	}

	//==============================================================================
	/// <summary>
	/// Mapping of restaurant halls used by the till
	/// </summary>

	[DbTable("till_halls")]
	public class DbTillHalls : LocalDBClassBase
	{
		#region members
		//==========================================================================
		/// <summary> 
		/// Database Identificator 
		/// </summary>

		[DbField("id")]
		public int ID;
		
		/// <summary>
		/// Till Identificator
		/// </summary>

		[DbField("till_id", IsUniqueKeyMember=true)]
		public int TillID;

		/// <summary>
		/// Hall identificator
		/// </summary>

		[DbField("hall_id",IsUniqueKeyMember=true)] 
		public int HallID;

		/// <summary>
		/// Database used type
		/// </summary>

		[DbField("used")] 
		public TillHallsUsedTypes Used;
		#endregion

		#region enums
		//==============================================================================
		/// <summary>
		/// Hall usage types
		/// </summary>

		public enum TillHallsUsedTypes
		{
			/// <summary>
			/// Values are stored in the used column, so they must keep their numbers.
			/// </summary>
			NotServed	= 0,
			Served		= 1,
			Default		= 2
		}
		#endregion
	}

	//=========================================================================================
	/// <summary> Restaurant table </summary>

	[DbTable("restaurant_tables")]
	public class DbTable : LocalDBClassBase
	{
		//____________________________________________________________________
		/// <summary>
		/// Database Identificator 
		/// </summary>
		[DbField("id")] 
		public int	 ID;

		/// <summary>
		/// Table code
		/// </summary>
		[DbField("code", IsUniqueKeyMember=true)] 
		public string Code;

		/// <summary>
		/// Table description
		/// </summary>
		[DbField("description")] 
		public string Description;

		/// <summary>
		/// Hall identificator
		/// </summary>
		[DbField("hall_id")] 
		public int HallID;

		/// <summary>
		/// Default bills num
		/// </summary>
		[DbField("default_bills_num")] 
		public int	 DefaultBillsNum;

		/// <summary>
		/// Lock used table
		/// </summary>
		[DbField("lock_used_table")] 
		public bool LockTable;

		/// <summary>
		/// Shared table
		/// </summary>
		[DbField("shared_table")] 
		public bool SharedTable;

		/// <summary>
		/// Table group id
		/// </summary>
		[DbField("table_group_id", NullValue = 0, Nullable = true)] 
		public int   TableGroupId;
	}

	/// <summary> Restaurant table group </summary>

	[DbTable("table_groups")]
	public class DbTableGroup : LocalDBClassBase
	{
		//____________________________________________________________________
		/// <summary>
		/// Database Identificator 
		/// </summary>
		[DbField("id")] 
		public int ID;

		/// <summary>
		/// Table group code
		/// </summary>
		[DbField("code")] 
		public int Code;

		/// <summary>
		/// Table group description
		/// </summary>
		[DbField("description")] 
		public string Description;

		/// <summary>
		/// Visibility criteria
		/// </summary>
		[DbField("visibility_criteria_id")] 
		public int   VisibilitaCriteriaID;
	}

	/// <summary>
	/// Adds groups/tables associations for an operator.
	/// </summary>

	[Serializable]
	[DbTable("operator_tablegroups")]
	public class DbOperatorTableGroup : LocalDBClassBase
	{
		//____________________________________________________________________
		/// <summary>
		/// Database Identificator 
		/// </summary>
		
		[DbField("id")] 
		public int	ID;

		/// <summary>
		/// Operator identifier
		/// </summary>

		[DbField("operator_id")] 
		public int	OperatorID;

		/// <summary>
		/// Table group identifier
		/// </summary>

		[DbField("table_group_id")] 
		public int	TableGroupID;

		/// <summary>
		/// Temporary relation between operator and table group until he closes the table
		/// </summary>
		[DbField("temporary_opergroup")] 
		public bool TemporaryOperatorGroup;
	}


	//============================================================================
	// Overview elements


	//============================================================================
	/// <summary>
	/// Table element
	/// (Overview)
	/// </summary>

	[DbTable("tables_elements")]
	public class DbTableElement : LocalDBClassBase
	{
		#region members
		//============================================================================
		/// <summary> 
		/// Database Identificator 
		/// </summary>

		[DbField("id")]
		public int ID;

		/// <summary>
		/// IDentificator of corresponding table
		/// </summary>

		[DbField("table_id",IsUniqueKeyMember=true)]
		public int TableID;

		/// <summary>
		/// Icon identifier
		/// </summary>

		[DbField("icon_id")]
		public int IconID;

		/// <summary>
		/// X table position
		/// </summary>

		[DbField("position_x")]
		public int X;
		
		/// <summary>
		/// Y table position
		/// </summary>
		
		[DbField("position_y")]
		public int Y;

		/// <summary>
		/// Element width
		/// </summary>

		[DbField("position_width")]
		public int Width;

		/// <summary>
		/// Element height
		/// </summary>

		[DbField("position_height")]
		public int Height;
		#endregion
	}

	//============================================================================
	/// <summary>
	/// Table text
	/// (Overview)
	/// </summary>

	[DbTable("tables_texts")]
	public class DbTableText : LocalDBClassBase
	{
		#region Enums
		//============================================================================
		/// <summary>
		/// Types of texts that can be linked to a table
		/// </summary>

		public enum TableTextTypes
		{
			/// <summary>
			/// Values are stored in text_type, so existing numbers must stay as they are; new types
			/// go on the end.
			/// </summary>
			TableNumber   = 1,
			Description   = 2,
			OpenedBills   = 3,
			CurrentOperatorCode        = 4,
			CurrentOperatorCodeDescription = 5,

			SubtotalRounded = 6,
			Subtotal        = 7,

			CustomerName     = 8,
			CreationTableDate = 9,
			CreationTableTime = 10,
			NumGuests         = 11,

			Custom1          = 12,
			Custom2          = 13,
			Custom3          = 14,
			Custom4          = 15,
			Custom5          = 16,

			SubtotalRoundedAfterPromo = 17,
			SubtotalAfterPromo = 18,

		}
		#endregion

		#region Members
		/// <summary> 
		/// Database Identificator 
		/// </summary>

		[DbField("id")]
		public int ID;

		/// <summary>
		/// IDentificator of corresponding table
		/// </summary>

		[DbField("table_id")]
		public int TableID;

		/// <summary>
		/// Text type
		/// </summary>

		[DbField("text_type")]
		public TableTextTypes TextType;

		/// <summary>
		/// X text position
		/// </summary>

		[DbField("position_x")]
		public int X;
		
		/// <summary>
		/// Y text position
		/// </summary>
		
		[DbField("position_y")]
		public int Y;

		#endregion
	}

	//============================================================================
	/// <summary>
	/// Table icon
	/// (Overview)
	/// </summary>

	[DbTable("table_icons")]
	public class DbTableIcon : LocalDBClassBase
	{
		#region Enums

		public enum IconTypes
		{
			/// <summary>
			/// Values are stored in icon_type, so their numbers must not change.
			/// </summary>
			SimpleTable   = 1,
			ComplexTable  = 2,
			Decorative    = 3,
			WallPattern   = 4,
		}
		#endregion

		#region Members

		/// <summary> 
		/// Database Identificator 
		/// </summary>

		[DbField("id")]
		public int ID;

		/// <summary> 
		/// Icon code 
		/// </summary>

		[DbField("code")]
		public int Code;

		/// <summary> 
		/// Icon description 
		/// </summary>

		[DbField("description")]
		public string Description;

		/// <summary> 
		/// Transparent
		/// </summary>

		[DbField("transparent")]
		public bool Transparent;

		/// <summary>
		/// Type of the icon
		/// </summary>

		[DbField("icon_type")]
		public IconTypes IconType;

		/// <summary>
		/// CRC32 of the icon file containing the header and the bitmap (24bit)
		/// </summary>

		[DbField("file_crc")]
		public int FileCrc;

		/// <summary>
		/// File with icons.
		/// Each bitmapinfoheader and array pixels is saved in a separate file:
		/// [guid]_header.dat and [guid]_pixels.dat
		/// </summary>

		[DbField("bitmap_file")]
		public byte[] BitmapFile;
		#endregion
	}

	//============================================================================
	//
	

	//============================================================================
	// Drink dispensers
	//============================================================================

	public class DbDrinkDispenser : LocalDBClassBase
	{
		[DbField("id")]
		public int ID;

		[DbField("code")]
		public int Code;

		[DbField("description")]
		public string Description;

		[DbField("can_disable")]
		public bool CanDisable;
	}


	public class DbDrinkDispenserArticle : LocalDBClassBase
	{
		/// <summary>
		/// This class has no id field and no table attribute, unlike the others.
		/// </summary>
		[DbField("drink_dispenser_id")]
		public int DrinkDispenserID;

		[DbField("dispenser_article_code")]
		public int DispenserArticleCode;

		[DbField("converted_article_code")]
		public string ConvertedArticleCode;

		/// <summary>
		/// Whole-number factor that the name links to the dispensed quantity.
		/// </summary>
		[DbField("quantity_factor")]
		public int Factor;
	}

	[Serializable]
	[DbTable("drink_dispenser_errors")]
	public class DbDrinkDispenserError : LocalDBClassBase
	{
		#region Enums
		//============================================================================

		public enum ErrorTypes
		{
			/// <summary>
			/// Values are stored in error_type and start at 1, so 0 is not a valid error type.
			/// </summary>
			ArticleNotFound = 1,
			OperatorNotFound = 2,
			ArticleNotValid = 3,
		};
		#endregion

		#region Members

		[DbField("id")]
		public int ID;

		[DbField("drink_dispenser_id")]
		public int DrinkDispenserID;

		[DbField("dispenser_article_code")]
		public int DispenserArticleCode;

		[DbField("quantity")]
		public int Quantity;

		[DbField("dispenser_operator_code")]
		public int DispenserOperatorCode;

		[DbField("error_date")]
		public DateTime ErrorDate;

		[DbField("error_type")]
		public ErrorTypes ErrorType;

		#endregion
	}


	/// <summary>
	/// Stores messages sent to clients (out) or from clients (in).
	/// </summary>

	[Serializable]
	[DbTable("trans_interfaces")]
	public class DbTransInterfaces : LocalDBClassBase
	{
		/// <summary>
		/// Serial number of a transaction.
		/// </summary>
		
		[DbField("transaction_id")]
		public int TransactionID;

		/// <summary>
		/// Date and time of creation of the transaction.
		/// </summary>
		
		[DbField("creation_timestamp")]
		public DateTime CreationTimestamp;

		/// <summary>
		/// GetHashCode() of the object that initiated this transaction.
		/// </summary>

		[DbField("owner_hash_code", Nullable = true)]
		public int OwnerHashCode;

		/// <summary>
		/// Indicates the type of message. It can be one of the following:
		///    "WriteToLocalDBHasFinished"
		///    "TransactionReady."
		///    "TransDisableDataEvents"
		///    "TransEnableDataEvents"
        ///    "PluginMessage"
		/// </summary>
		
		[DbField("message_type")]
		public string MessageType;

        /// <summary>
        /// Gets or sets the name of the plugin for PluginMessage
        /// </summary>

        [DbField("plugin_name")]
        public string PluginName;

        /// <summary>
        /// Gets or sets the text of the plugin message.
        /// </summary>

        [DbField("plugin_message")]
        public string PluginMessage;
	}
}
